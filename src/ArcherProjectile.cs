/*
 * Projectile skill effect that counts aliveTime down each frame. Once it drops below zero, it
 * clears its target list and returns its object to EffectManager under the prefab name with any
 * "(Clone)" suffix removed.
 */
using UnityEngine;

public class ArcherProjectile : SkillObject
{
    public override void Fire(int _skill_grade = 0)
    {
    }

    protected override void Update()
    {
        base.Update();
        aliveTime -= Time.deltaTime;
        if (aliveTime < 0)
        {
            Release();
        }
    }

    public virtual void Release()
    {
        string name;

        if (transform.name.EndsWith("(Clone)"))
        {
            int foo1 = transform.name.IndexOf("(Clone)");
            name = transform.name.Substring(0, foo1);
        }
        else
        {
            name = transform.name;
        }
        lst_targets.Clear();
        EffectManager.instance.Release(name, gameObject);
    }
}
