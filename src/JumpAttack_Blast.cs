/*
 * Waits 0.2 s after Fire, then sends one Hit to the parent of every target in lst_targets, and
 * sends no more until the next Fire resets its timer and flag.
 */
using UnityEngine;

public class JumpAttack_Blast : ArcherProjectile
{
    private const float blast_time = 0.2f;
    private float life_time;
    private bool attacked;

    public JumpAttack_Blast()
    {
        
    }

    protected override void Update()
    {
        life_time += Time.deltaTime;

        if (life_time >= blast_time)
        {
            if (attacked == false)
            {
                Hit_Data hit_data = new Hit_Data(unitData, gameObject, 1001, false);

                for (int i = 0; i < lst_targets.Count; i++)
                {
                    // Each target must have a parent transform, since the hit is sent to it.
                    lst_targets[i].transform.parent.SendMessage("Hit", hit_data, SendMessageOptions.DontRequireReceiver);
                }

                attacked = true;
            }
        }
    }

    public override void Fire(int _skill_grade = 0)
    {
        life_time = 0;
        attacked = false;

        base.Fire(0);
    }

    public override void Activate(UnitData data)
    {
        base.Activate(data);

        // The blast radius copies the owner's sphere collider, searched on the owner, then its
        // children, then its parents; if either collider is missing, the radius is left unchanged.
        SphereCollider col = data.GetComponent<SphereCollider>();

        if (col == null)
            col = data.GetComponentInChildren<SphereCollider>();

        if (col == null)
            col = data.GetComponentInParent<SphereCollider>();

        if (col == null)
            return;

        SphereCollider col2 = GetComponent<SphereCollider>();

        if (col2 == null)
            return;

        col2.radius = col.radius;
    }
}
