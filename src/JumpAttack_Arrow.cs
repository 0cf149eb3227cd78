/*
 * Moves forward until it drops to the target height, then spawns a jump-attack blast there and
 * releases itself.
 */
using UnityEngine;

public class JumpAttack_Arrow : ArcherProjectile
{
    private Vector3 target_pos;

    public JumpAttack_Arrow()
    {
        
    }

    protected override void Update()
    {
        transform.Translate(transform.forward * moveSpeed * Time.deltaTime, Space.World);

        // Until SetTargetPos is called, the target height is 0.
        if (transform.position.y <= target_pos.y)
        {
            EffectManager.instance.Fetch(EffectType.ARCHER_JUMP_ATTACK_BLAST, transform.position, Quaternion.identity, true);

            Release();
        }
    }

    public void SetTargetPos(Vector3 pos_)
    {
        target_pos = pos_;
    }
}
