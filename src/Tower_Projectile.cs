/*
 * A tower projectile that collects objects whose tag matches its target tag while they are inside
 * its trigger, and shows an alert effect when activated. On deactivation it sends Hit to the
 * collected targets within AttackRange, then plays its hit effect and sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tower_Projectile : Projectile
{
    public EffectType elert_effect_type;
    public EffectType attack_effect_type;

    List<GameObject> lst_target;
    public float AttackRange = 2;

    // Use this for initialization
    void Start()
    {
        if (lst_target == null)
            lst_target = new List<GameObject>();

        lst_target.Clear();
    }

    void OnTriggerEnter(Collider col)
    {
        // Tags are compared in lower case, so a target tag of Enemy matches an object tagged
        // enemy.
        if (targetTag.ToString().ToLower() != col.tag.ToLower())
            return;

        // An object with several trigger colliders enters more than once. Keeping a single entry
        // means it receives Hit only once.
        if (lst_target.Contains(col.gameObject))
            return;

        lst_target.Add(col.gameObject);
    }

    void OnTriggerStay(Collider col)
    {

    }

    void OnTriggerExit(Collider col)
    {
        if (targetTag.ToString().ToLower() != col.tag.ToLower())
            return;

        if (lst_target.Contains(col.gameObject))
            lst_target.Remove(col.gameObject);
    }
    
    public override void Activate(Hit_Data data, Vector3 dir)
    {
        base.Activate(data, dir);

        Vector3 vPos = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);

        EffectManager.instance.Fetch(elert_effect_type, vPos, Quaternion.identity, true);
    }

    void Update()
    {

    }

    /// <summary>
    /// Only targets still inside the trigger and within AttackRange of the centre are hit. Any list
    /// entry destroyed before this point is skipped.
    /// </summary>
    public override void Deactivate()
    {
        for (int i = 0; i < lst_target.Count;i++)
        {
            if( lst_target[i] != null && Vector3.Distance(lst_target[i].transform.position, transform.position) <= AttackRange )
            {
                // DontRequireReceiver lets targets without a Hit method be skipped without an
                // error.
                lst_target[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
        }

        EffectManager.instance.Fetch(attack_effect_type, transform.position, Quaternion.identity, true);
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));

        base.Deactivate();
    }
}
