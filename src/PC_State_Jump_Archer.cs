/*
 * Archer jump driven by an integer jump parameter. The value 1 starts the jump, 2 is set once
 * JumpStart passes 70% and turns the CharacterController back on, and 3 is the jump attack chosen
 * with the attack button. While the character jumps, monster colliders are off and the
 * controller's slope limit is 90; the attack and the exit both restore them. The state returns to
 * IDLE after JumpEnd finishes on the ground or after JumpAttack finishes. CameraShake, HitEnemys,
 * AniEventArcherJumpAttack and FXJumpAttackEffect are public, and nothing in this class calls
 * them.
 */
using UnityEngine;

public class PC_State_Jump_Archer : PC_AbstractState
{
    /// <summary>
    /// 0 outside the state, 1 for the jump start, 2 after the start clip, 3 while attacking. The
    /// value is mirrored into the animator's jump parameter.
    /// </summary>
    int jumpState = 0;
    float m_slopeLimit = 0f;
    Vector3 ground_position = Vector3.zero;

    public override void ActivateState()
    {
        base.ActivateState();
        con.SetMonsterCollider(false);

        jumpState = 1;
        animator.SetInteger(stateMgr.unit.hashData.paramJump, jumpState);

        if (!con.isAutoChar)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnJumpAttack;
        }

        CharacterController controller = gameObject.GetComponent<CharacterController>(); ;
        // The original slope limit is saved so that DeactivateState and BtnJumpAttack can put it
        // back.
        m_slopeLimit = controller.slopeLimit;
        controller.slopeLimit = 90f;



        // Height at take-off. AniEventArcherJumpAttack uses it to place the blast at ground level
        // instead of at the airborne arrow's height.
        ground_position = transform.position;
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
            CharacterController controller = gameObject.GetComponent<CharacterController>(); ;
            controller.enabled = true;
        }
        else if (info.IsName("Jump.JumpEnd") && info.normalizedTime >= 1)
        {
            // If the character is still airborne when JumpEnd ends, the check runs again next
            // frame until it lands.
            if (stateMgr.unit.IsGround())
            {
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
        else if (info.IsName("Jump.JumpAttack") && info.normalizedTime >= 1)
        {
            weaponArea.TargetTriggerOff();
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    private void BtnJumpAttack(GameObject btn)
    {
        // Once the attack has started, further presses change nothing.
        if (jumpState == 3)
            return;

        // Monster collisions come back as soon as the attack begins, before landing.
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


        Hit_Data data;   //히트값 판정 타입
        data = new Hit_Data() ;   //히트값 판정 타입
        data.unitData = unitData;
        data.obj = gameObject;
        data.isKnock = 1;

        for (int i = 0, count = targets.Length; i < count; i++)
        {
            // Targets without a parent are skipped. The KnockDownHit message goes to the parent
            // with isKnock 1.
            if (targets[i].transform.parent == null)
                continue;
            (targets[i].transform.parent).SendMessage("KnockDownHit", data, SendMessageOptions.DontRequireReceiver); //발경하면 맞는 상대에 입히는 대미지, 상태이상 수치
        }
    }

    public void AniEventArcherJumpAttack()
    {
        Transform startTarget = transform.Find("EffectPos/JumpAttackArrow");
        // Takes the arrow marker's x and z but keeps the take-off y.
        Vector3 pos = new Vector3(startTarget.position.x, ground_position.y, startTarget.position.z);
        GameObject obj = EffectManager.instance.Fetch(EffectType.ARCHER_JUMP_ATTACK_BLAST, pos, Quaternion.identity);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_LAND));
        if (obj != null)
        {
            JumpAttack_Blast blast = obj.GetComponent<JumpAttack_Blast>();
            if (blast != null)
            {
                blast.Activate(unitData);
                blast.Fire(0);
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
