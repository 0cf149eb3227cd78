/*
 * Dashes the player toward the target enemy. On activation the state plays the Dash animation,
 * places a pooled dash effect under skillEffectParent, and sets the NavMeshAgent to the battle
 * dash speed. Each frame UpdateCustom counts time against dash_max_time and aims the agent at the
 * target. It switches to ATTACK when that time is used up or when CheckEnabledAttack returns -1.
 * Deactivation stops and disables the agent, restores walkSpeed, and hides the effect for reuse.
 */
using UnityEngine;

/// <summary>
/// 대쉬
/// </summary>
public class PC_State_Dash : PC_AbstractState
{
    Transform target;                       // 타겟

    /// <summary>
    /// Fetched on the first activation and kept, so later dashes reuse it; DeactivateState only
    /// hides it.
    /// </summary>
    Transform dasheffect;                   // 대쉬 이펙트

    float cur_dash_time = 0f;               // 해당 스테이트 유지 시간

    public override void ActivateState()
    {
        base.ActivateState();
        cur_dash_time = 0f;
        animator.Play("Dash");

        // 대쉬 이펙트 출력
        if (dasheffect == null)
        {
            var dashObj = EffectManager.instance.Fetch(EffectType.WARRIOR_DASH, true);
            if (dashObj != null) { dasheffect = dashObj.transform; }
        }
        if (null != dasheffect)
        {
            dasheffect.position = unitData.skillEffectParent.position;
            dasheffect.rotation = unitData.skillEffectParent.rotation;
            dasheffect.name = "dash";
            dasheffect.parent = unitData.skillEffectParent;
            dasheffect.gameObject.SetActive(true);
        }

        // 에니메이션 속도
        animator.speed = 1;
        // Dash speed and acceleration hold only for this state; DeactivateState puts walkSpeed
        // back.
        navMeshAgent.speed = unitData.battleDashSpeed;
        navMeshAgent.acceleration = unitData.battleAccel;

        navMeshAgent.enabled = true;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        // 시간 초기화
        cur_dash_time = 0f;

        // 이동 중지
        if (navMeshAgent.enabled)
        {
            navMeshAgent.Stop();
        }

        animator.speed = 1f;
        navMeshAgent.speed = unitData.walkSpeed;

        // 이동 봉인
        navMeshAgent.enabled = false;

        // 시간 초기화
        cur_dash_time = 0f;

        // 대쉬 이펙트 회수
        if (dasheffect != null) { dasheffect.gameObject.SetActive(false); }
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();

        // 유지시간이 경과했다면 Attack으로
        if (cur_dash_time < unitData.dash_max_time)
        {
            // With dash_max_time 0.5 at 60 fps, about 30 frames build up time before the next
            // frame switches to ATTACK.
            cur_dash_time += Time.deltaTime;
        }
        else
        {
            SetState(E_PC_State.ATTACK);
            return;
        }


        // 모션이 끝났다면 State를 변경한다.
        var animInfo = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animInfo.IsName("Base Layer.Dash"), animInfo.normalizedTime);

        // 공격할 수 있는 적이 있으면
        if (con.targetCon.CheckEnabledAttack(con.targetCon.targetEnemy, unitData.dashDis_MIN, unitData.dashDis_MAX) == -1)
        {
            // 공격하는데 타겟이 없다..무슨일이지..
            SetState(E_PC_State.ATTACK);
        }
        else
        {
            if (con.targetCon.targetEnemy == null) con.targetCon.targetEnemy = con.targetCon.FindNearEnemy();

            // 회전시킴
            con.targetCon.UpdateCharacterDirection();

            // The agent is enabled just long enough to set the destination, then its earlier
            // enabled flag is restored.
            var used = navMeshAgent.enabled;
            navMeshAgent.enabled = true;
            navMeshAgent.destination = con.targetCon.targetEnemy.transform.position;
            navMeshAgent.enabled = used;
        }
    }

    public override void Move()
    {
        base.Move();
    }
}
