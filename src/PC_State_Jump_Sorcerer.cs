/*
 * Sorcerer jump with the same flow as the other integer-parameter jump states. Entry turns monster
 * colliders off and sets the slope limit to 90. Once JumpStart passes 70%, the parameter becomes 2
 * and the controller is re-enabled; an attack press sets 3. The state returns to IDLE when JumpEnd
 * ends on the ground or when JumpAttack reaches 85%. Exit resets the parameter to 0, unhooks the
 * attack button for manual characters, and restores the colliders and the slope limit. HitEnemys
 * sends "Hit" directly to targets tagged gadget, and to the parent of every other target.
 */
using UnityEngine;


public class PC_State_Jump_Sorcerer : PC_AbstractState
{
    int jumpState = 0;
    /// <summary>
    /// Holds the slope limit from before the jump; the attack and the exit both write it back.
    /// </summary>
    float m_slopeLimit = 0f;

    public override void ActivateState()
    {
        base.ActivateState();
        // Collisions with monsters stay off until the attack starts or the state ends.
        con.SetMonsterCollider(false);

        LogMgr.Log(LogEnum.Default, "PC_State_Jump_Macho ActivateState");

        jumpState = 1;
        animator.SetInteger(stateMgr.unit.hashData.paramJump, jumpState);

        if (!con.isAutoChar)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnJumpAttack;
        }

        CharacterController controller = gameObject.GetComponent<CharacterController>();
        ;
        m_slopeLimit = controller.slopeLimit;
        // A limit of 90 lets the controller climb any slope while airborne.
        controller.slopeLimit = 90f;


    }
    public override void DeactivateState()
    {
        base.DeactivateState();

        jumpState = 0;
        animator.SetInteger(stateMgr.unit.hashData.paramJump, jumpState);

        if (!con.isAutoChar)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnJumpAttack;
        }
        con.SetMonsterCollider(true);

        CharacterController controller = gameObject.GetComponent<CharacterController>();
        controller.slopeLimit = m_slopeLimit;


    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(info.IsName("Jump.JumpStart"), info.normalizedTime);

        if (info.IsName("Jump.JumpStart") && info.normalizedTime >= 0.7f)
        {
            jumpState = 2;
            animator.SetInteger(hashData.paramJump, jumpState);
            CharacterController controller = gameObject.GetComponent<CharacterController>();
            ;
            // Re-enables the controller once the rise is mostly over.
            controller.enabled = true;
        }
        else if (info.IsName("Jump.JumpEnd") && info.normalizedTime >= 1)
        {
            // If the character has not landed when JumpEnd ends, the state waits and checks again
            // next frame.
            if (stateMgr.unit.IsGround())
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
        else if (info.IsName("Jump.JumpAttack") && info.normalizedTime >= 0.85f)
        {
            // Finishes at 85% of JumpAttack, a later point than Macho's 70%.
            weaponArea.TargetTriggerOff();
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    private void BtnJumpAttack(GameObject btn)
    {
        // Once the attack has begun, further presses are ignored.
        if (jumpState == 3)
            return;

        con.SetMonsterCollider(true);
        jumpState = 3;
        animator.SetInteger(hashData.paramJump, jumpState);
        weaponArea.TargetsTriggerOn();
        CharacterController controller = gameObject.GetComponent<CharacterController>();
        controller.slopeLimit = m_slopeLimit;
    }

    public void CameraShake()
    {
        if (GlobalUtil.GetUseFreeCamera())
        {
            MainCameraManager.instance.OnShake(10, 0.05f, false);
        }
        else
        {
            CameraManager.instance.OnShake(10, 0.05f, false);

        }

    }

    public void HitEnemys()
    {
        if (weaponArea == null)
            return;

        GameObject[] targets = weaponArea.GetTargets(360f);


        Hit_Data data = new Hit_Data(unitData, gameObject, 1001, false);
        for (int i = 0, count = targets.Length; i < count; i++)
        {
            // Lower-casing before CompareTo makes the test case-insensitive, so "Gadget", "GADGET"
            // and "gadget" all match and receive the hit on themselves.
            if (targets[i].tag.ToLower().CompareTo("gadget") == 0)
            {
                (targets[i].transform).SendMessage("Hit", data, SendMessageOptions.DontRequireReceiver); //발경하면 맞는 상대에 입히는 대미지, 상태이상 수치
            }
            else
            {
                // Other targets need a parent to receive the hit; targets without one are skipped.
                if (targets[i].transform.parent == null)
                    continue;
                (targets[i].transform.parent).SendMessage("Hit", data, SendMessageOptions.DontRequireReceiver); //발경하면 맞는 상대에 입히는 대미지, 상태이상 수치
            }
        }

    }
    public void FXJumpAttackEffect()
    {
        Vector3 vec3 = transform.position;
        vec3.y += 0.1f;

        EffectManager.instance.Fetch(EffectType.SWAP_SHOW, vec3, transform.rotation);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_LAND));
    }
}
