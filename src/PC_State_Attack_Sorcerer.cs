/*
 * Runs the sorcerer's basic attack combo as a player state: it advances the combo from the attack
 * animator state's progress, turns the character to face a target or the input direction, deals
 * hits from animation events, and handles damage taken while attacking. Activation sets the combo
 * fields and, for manual characters, hooks the attack button; UpdateCustom then reads layer 0 each
 * frame to queue the next combo or return to IDLE. BtnAttack and NextAttack only queue a step by
 * setting nextCombo and isNext; NextCombo spends that queue, pushing the combo number to the
 * animator. Animation events call AttackEnemys, AddEffect or AttackEffects, PlaySoundFx and
 * SlowTime, all keyed off currentCombo.
 */
#define ENABLE_LOGS2

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PC_State_Attack_Sorcerer : PC_AbstractState
{
    [Header("Manual Attack Config.")]
    [Tooltip("수동 평타 공격 각도.")]
    public float backHoldAngle      = 130f;
    [Tooltip("수동 평타 공격 유지거리값.")]
    public float backHoldDistance   = 5f;
    [Tooltip("방향 자동/수동 전환 토글.")]
    public bool autoDirection       = true;
    
    // 공격 콤보 설정.
    private int currentCombo;
    /// <summary>
    /// Combo number that NextCombo will apply next; always currentCombo + 1 when set.
    /// </summary>
    private int nextCombo;
    /// <summary>
    /// True while a next step is queued; BtnAttack and NextAttack refuse a second request until
    /// NextCombo clears it.
    /// </summary>
    private bool isNext;

    private Transform effectPosT;
    private Transform nomarlAttackPos;

    private void Awake()
    {
        // transform.Find searches children by path, so these stay null if the prefab lacks these
        // children.
        effectPosT = transform.Find("EffectPos");
        nomarlAttackPos = transform.Find("EffectPos/AttackPos");
    }

    public override void ActivateState()
    {
        base.ActivateState();
        // Multiplies rather than assigns, so DeactivateState must reset the speed to 1 or the
        // scaling would compound on every activation.
        stateMgr.unit.animator.speed *= unitData.attackSpeed;
        
        if (con.IsControll_AI)
        {
            // The AI path starts already in combo 1 with combo 2 queued, so the first advance
            // comes at Attack1's threshold without any input.
            currentCombo = 1;
            nextCombo = currentCombo + 1;
            isNext = true;

            // 방향 갱신.
            AI_UpdateAttackDirection();
        }
        else
        {
            // Starting at 0 with nextCombo 1 lets NextCombo below perform the first step,
            // including the SpAction check; if SpAction fails, currentCombo stays 0.
            currentCombo = 0;
            nextCombo = currentCombo + 1;
            isNext = true;

            NextCombo();
        }

        // 수동일 경우 버튼 이벤트 등록.
        if (con.isAutoChar == false)
        {
            // Subscribed here and removed in DeactivateState; the two must stay paired or
            // BtnAttack would fire on every click after leaving the state.
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnAttack;
        }
    }

    public override void DeactivateState()
    {
        // Reset before the base call, undoing the attackSpeed multiplier from ActivateState.
        stateMgr.unit.animator.speed = 1f;
        base.DeactivateState();

        currentCombo = 0;
        nextCombo = 0;
        // Combo parameter 0 puts the animator back to its first-combo value for the next entry.
        animator.SetInteger(hashData.paramCombo, 0);

        // 수동일 경우 버튼 이벤트 해제.
        if (con.isAutoChar == false)
        {
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnAttack;
        }
    }

    // 업데이트 작업.
    public override void UpdateCustom()
    {
        AnimatorStateInfo current = animator.GetCurrentAnimatorStateInfo(0);
        // IsName matches the full "Attack.AttackN" path from GetCurrentComboName, so this is true
        // only while the current combo's own clip plays.
        CheckPlayingAniMotion(current.IsName(GetCurrentComboName(currentCombo)), current.normalizedTime);

        // 계속 공격중일 경우.
        if (current.IsName(GetCurrentComboName(currentCombo)) && current.normalizedTime >= GetAttackTime(currentCombo) && isNext)
        {
            // Advances only past the combo's threshold and only if a step was queued; e.g. in
            // combo 1 with a press queued, at normalizedTime 0.6 the combo parameter becomes 2.
            NextCombo();

            // AI 작동 중일 경우.
            if (con.ai_con.isPlayAI)
            {
                // 공격 자동 실행.
                BtnAttack(null);
            }

        }
        // 일반 공격이 끝났을 경우
        else if (current.IsName(GetCurrentComboName(currentCombo)) || GetCurrentCombo(currentCombo) == 0)
        {
            // Reached when no step is queued, or when currentCombo is outside 1 to 5
            // (GetCurrentCombo returns 0, e.g. after SpAction refused the first step); the state
            // ends once the clip reaches 1.0.
            if (current.normalizedTime >= 1f)
            {
                con.IsBTypeAttack = false;
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // 이펙트
        if (!con.m_EffectHitObj.activeSelf)
        {
            // The hit effect coroutine starts only when the hit effect object is inactive, so
            // repeated hits do not restart it.
            StartCoroutine(_Hiteffect());
        }

        // 데미지 계산을 하고 애니메이션 조정함.
        int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        // The animator receives a damage level derived from the amount, letting it pick a hit
        // reaction.
        animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

        // 속성 데미지 연출 시작.
        List<AttibuteDamage> lstAttibute = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(lstAttibute);

        unitData.HitDamage(damage);
        stateMgr.unit.UpdateUIDamage(damage, false);

        if (con.isAutoChar == false)
        {
            // Player-controlled characters update the main HP display; auto characters only update
            // the sub display, and only in story stages.
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP)
                .event_param.param = this.gameObject;
        }
        else if (Main.stageType == E_StageEventType.STORY)
        {
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP_Sub)
                .event_param.param = this.gameObject;
        }

        if (0 >= unitData.hp)
        {
            // Entering DIE at zero or below; Die is then called by name two seconds later.
            stateMgr.SetState(E_PC_State.DIE);

            //임시로 넣어둔다. 애니매이션 이벤트를 받았을 시 죽는 걸로
            Invoke("Die", 2);
        }
    }

    private void BtnAttack(GameObject obj)
    {
        // Ignores presses once the combo count reaches the unit's normal-attack maximum, e.g. with
        // maximum 3 a press during combo 3 does nothing.
        if (currentCombo >= unitData.GetNormalAttackMaxCount())
        {
            return;
        }

        // A step is already queued; extra presses are not buffered.
        if (isNext)
        {
            return;
        }

        nextCombo = currentCombo + 1;
        isNext = true;
    }

    // 현재 콤보에 대한 애니메이션 이름.
    private string GetCurrentComboName(int combo)
    {
        switch (combo)
        {
            // These names must match the animator's Attack sub-state machine states, since
            // UpdateCustom compares them through IsName.
            case 1: return "Attack.Attack1";
            case 2: return "Attack.Attack2";
            case 3: return "Attack.Attack3";
            case 4: return "Attack.Attack4";
            case 5: return "Attack.Attack5";

            default:
                // Any combo outside 1 to 5 returns an empty name, which matches no animator state.
                return string.Empty;
        }
    }

    // 현재 콤보에 대한 애니메이션 Hash.
    private int GetCurrentCombo(int combo)
    {
        switch (combo)
        {
            case 1: return stateMgr.unit.hashData.stateAttack01;
            case 2: return stateMgr.unit.hashData.stateAttack02;
            case 3: return stateMgr.unit.hashData.stateAttack03;
            case 4: return stateMgr.unit.hashData.stateAttack04;
            case 5: return stateMgr.unit.hashData.stateAttack05;
            default:
                // Returns 0 for combos outside 1 to 5; UpdateCustom treats that 0 as a signal that
                // the attack has finished.
                LogMgr.LogWarning(LogEnum.Default, "no hash");
                return 0;
        }
    }

    // 다음 콤보 작업.
    private void NextCombo()
    {
        // 다음 콤보 작업.
        if (isNext)
        {
            // 콤보가 들어갔음을 알려줘야 한다.
            if (false == unitData.SpAction(E_PC_State.ATTACK))
            {
                // When SpAction refuses the attack, the queued step is dropped and the combo does
                // not advance.
                isNext = false;
                return;
            }

            // 방향 갱신.
            UpdateAttackDirection();

            // 첫번째 콤보 할 때만 combo 0으로 세팅
            if (1 == nextCombo)
                animator.SetInteger(hashData.paramCombo, 0);
            else
                animator.SetInteger(hashData.paramCombo, nextCombo);

            // currentCombo changes only after the animator parameter is set, so later events read
            // the new combo.
            currentCombo = nextCombo;
        }

        // Cleared in both branches so a new press is needed for the next step.
        isNext = false;
    }

    // 콤보별 다음 콤보로 넘어가기 까지 시간.
    private float GetAttackTime(int combo)
    {
        switch (combo)
        {
            case 1:
                // Thresholds are normalized clip time; combos 1 and 2 allow the next step after 60
                // percent of the clip, later combos after 90 percent.
                return 0.6f;
            case 2:
                return 0.6f;
            case 3:
                return 0.9f;
            default:
                return 0.9f;
        }
    }

    // 콤보별 공격 범위.
    private float GetAttackAngle(int combo)
    {
        switch (combo)
        {
            // Angles are passed to weaponArea.GetTargets; combo 3 sweeps 160 degrees, combos 4 and
            // above 120.
            case 1: return 90f;
            case 2: return 90f;
            case 3: return 160f;
            default: return 120f;
        }
    }

    // 공격 방향으로 전환 시킴.
    private void UpdateAttackDirection()
    {
        // 스킬 평타 추가 또는 방향을 수동 전환할 경우 호출.
        if (false == autoDirection) {
            // With autoDirection off, the character faces the input direction instead of the
            // nearest target.
            UpdateAttackDirectionManual();
            return;
        }

        // 무기 콜라이더가 없을 경우 리턴.
        if (null == weaponArea)
        {
            return;
        }

        // 이동 입력 중이면 리턴.
        if(true == con.MoveInput())
        {
            // Moving input takes priority, so no auto-aim turn happens while the player steers.
            return;
        }

        // 180도에 적이 있는지 검색.
        Transform target = weaponArea.GetShortDistanceTargetTransform(transform, 180f);

        if (null == target)
        {
            // 전체 방위에 적이 있는지 검색.
            target = weaponArea.GetShortDistanceTargetTransform(transform);

            // 적이 없을 경우.
            if (null == target)
            {
                return;
            }
        }

        Vector3 dir = target.position - transform.position;
        // Flattening y keeps the rotation level even if the target stands higher or lower.
        dir.y = 0f;

        transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
    }

    private void UpdateAttackDirectionManual()
    {
        // 무기 콜라이더가 없을 경우 리턴.
        if (null == weaponArea)
        {
            return;
        }

        // 이동 방향으로 돌림.
        Vector2 direction = stateMgr.unit.GetInputDirection();
        
        // No input leaves the current facing unchanged.
        if(direction == Vector2.zero)
        {
            return;
        }

        // Input x and y map to world x and z, giving a flat facing direction.
        transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.y), Vector3.up);
    }

    public void AttackEffects(int combo)
    {
        // B타입이면 이펙트 소환 안함.
        if (true == con.IsBTypeAttack)
        {
            // B-type attacks spawn no effect; UpdateCustom clears this flag when returning to
            // IDLE.
            return;
        }

        AddEffect(combo);
    }

    // 공격에 대한 이펙트 표시.
    public void AddEffect(int combo)
    {
        // The combo argument is not read; the effect follows currentCombo, and nothing spawns for
        // combo 0 or beyond the unit's maximum.
        if (0 == currentCombo || unitData.GetNormalAttackMaxCount() < currentCombo)
        {
            return;
        }

        AddEffect(GetEffectType(currentCombo));
    }

    private void AddEffect(EffectType type)
    {
        var go = EffectManager.instance.Fetch(type);
        if(null != go)
        {
            if(currentCombo <= 3)
            {
                // Combos 1 to 3 copy the AttackPos world position and the character's rotation
                // into the effect's local transform.
                go.transform.localPosition = nomarlAttackPos.position;
                go.transform.localRotation = Quaternion.identity;
                // Replaces the identity set on the line above, so the effect ends up with the
                // character's rotation.
                go.transform.localRotation = transform.rotation;
            }
            else if(4 <= currentCombo)
            {
                // Combos 4 and 5 are parented to EffectPos at its origin, so they move with the
                // character.
                go.transform.parent = effectPosT;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
            }
        }
    }

    #region Effects

    // 타입별 이펙트.
    private EffectType GetEffectType(int _combo)
    {
        switch (_combo)
        {
            case 1: return EffectType.SORCERER_ATTACK_1;
            case 2: return EffectType.SORCERER_ATTACK_2;
            case 3: return EffectType.SORCERER_ATTACK_3;
            case 4: return EffectType.SORCERER_ATK004;
            case 5: return EffectType.SORCERER_ATK005;
            // Any other combo falls back to the first attack effect.
            default: return EffectType.SORCERER_ATTACK_1;
        }
    }

    private void EffectRotation(GameObject obj)
    {
        switch (currentCombo)
        {
            case 1:
                obj.transform.localRotation = Quaternion.Euler(new Vector3(transform.rotation.x, 0, 0));
                break;
            case 2:
                obj.transform.localRotation = Quaternion.Euler(new Vector3(transform.rotation.x, 0, 0));
                break;
            case 3:
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, -20));
                break;
        }
    }

    #endregion

    public void PlaySoundFx()
    {
        if (currentCombo == 1)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_1), 0);
        }
        else if (currentCombo == 2)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_2), 0);
        }
        else if (currentCombo == 3)
        {
            // Combo 3 plays the ATTACK_4 clip; combos 4 and 5 play no sound here.
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_4), 0);
        }
    }

    // 애니메이션에 Attack Event.
    public void AttackEnemys()
    {
        // 무기 콜라이더가 없을 경우 리턴.
        if (null == weaponArea)
        {
            return;
        }

        // 콤보별 공격 각도 설정.
        float angle = GetAttackAngle(currentCombo);

        // Set only for Enemy and Player hits, so Gadget hits alone play no hit sound.
        bool isHit = false;

        // 콤보방향에 적들을 가져옴.
        GameObject[] targets = weaponArea.GetTargets(angle);

        // One Hit_Data carries the combo and is reused for every target, with obj reassigned
        // before each send.
        Hit_Data hitData = new Hit_Data(unitData, null);
        hitData.combo = currentCombo;

        for (int i = 0; i < targets.Length; ++i)
        {
            if ("Enemy" == targets[i].tag)
            {
                // 데미지 입는 놈에게 메시지 전송.
                // 여기서 회피 상태 체크하여 있으면 무시.
                MonsterStateManager target_state = targets[i].GetComponentInParent<MonsterStateManager>();
                if (null != target_state)
                {
                    // 죽었을 경우 처리하지 않음.
                    if (E_MonsterState.DIE == target_state.curState)
                    {
                        continue;
                    }

                    if (target_state.unit.unitData.CheckAvoid())
                    {
                        continue;
                    }

                    hitData.obj = targets[i];
                    // Monsters receive Hit on the target's parent transform, while players and
                    // gadgets receive it on the target object itself.
                    targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    // 상대방이 플레이어일 경우.
                    PC_StateManager pc_state = targets[i].GetComponentInParent<PC_StateManager>();
                    if(null == pc_state)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name);
                        continue;
                    }

                    // 죽었을 경우 처리하지 않음.
                    if (E_PC_State.DIE == pc_state.state)
                    {
                        continue;
                    }

                    if (pc_state.unit.unitData.CheckAvoid())
                    {
                        continue;
                    }

                    hitData.obj = targets[i];
                    targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }

                // Counts a hit once the target has not been skipped as dead, evading or missing
                // its manager.
                isHit = true;
            }
            else if (0 == targets[i].tag.CompareTo("Gadget"))
            {
                hitData.obj = targets[i];
                targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            else if ("Player" == targets[i].tag)
            {
                PC_StateManager target_state = targets[i].GetComponentInParent<PC_StateManager>();
                if (null == target_state)
                {
                    LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name);
                    continue;
                }

                // 죽었을 경우 처리하지 않음.
                if (E_PC_State.DIE == target_state.state)
                {
                    continue;
                }

                if (target_state.unit.unitData.CheckAvoid())
                {
                    continue;
                }

                hitData.obj = targets[i];
                targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);

                isHit = true;
            }
        }

        if (true == isHit)
        {
            // A single hit sound per attack event, no matter how many targets were hit.
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0);
        }
    }

    // 공격 적중시 슬로우 모션.
    public void SlowTime()
    {
        // 무기 콜라이더가 없을 경우 리턴.
        if (null == weaponArea)
        {
            return;
        }

        // Iterating backwards keeps indices valid while dead targets are removed.
        for (int i = weaponArea.lst_target.Count - 1; i >= 0; --i)
        {
            UnitData target = weaponArea.lst_target[i].GetComponentInParent<UnitData>();

            if (0 >= target.hp)
            {
                weaponArea.lst_target.RemoveAt(i);
            }
        }
        // No live target left means no shake and no pause.
        if (0 == weaponArea.lst_target.Count)
        {
            return;
        }

        // 여기서 슬로우 모션 임시 처리
        if (GlobalUtil.GetUseFreeCamera())
        {
            MainCameraManager.instance.OnSlowTimeShake();
        }
        else
        {
            CameraManager.instance.OnSlowTimeShake();
        }

        StartCoroutine(TimeSleep());
    }

    // UI 연출 때문에 시간을 일시 멈춤.
    private IEnumerator TimeSleep()
    {
        // Skips the pause if time is already slowed or stopped, so pauses never stack.
        if (1f > Time.timeScale)
        {
            yield break;
        }

        // Time freezes for five end-of-frame waits; these still run at timeScale 0.
        Time.timeScale = 0;

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Restores only if still 0, so a scale set elsewhere during the pause is kept.
        if (0 == Time.timeScale)
        {
            Time.timeScale = 1;
        }
    }


    // AI 기능.
    public override void AI_ActivateState()
    {
        base.AI_ActivateState();
        // The AI path scales by the magnification's attack speed instead of the unit data's.
        stateMgr.unit.animator.speed *= stateMgr.unit.magnification.attackSpeed;

        currentCombo = 1;
        nextCombo = currentCombo + 1;
        isNext = true;


        // 방향 갱신.
        AI_UpdateAttackDirection();
    }

    public override void AI_DeactivateState()
    {
        stateMgr.unit.animator.speed = 1f;
        base.AI_DeactivateState();

        currentCombo = 0;
        nextCombo = 0;
        animator.SetInteger(hashData.paramCombo, 0);
    }

    // AI 연결.
    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo current = animator.GetCurrentAnimatorStateInfo(0);

        // 계속 공격중일 경우.
        if (current.IsName(GetCurrentComboName(currentCombo)) && current.normalizedTime >= GetAttackTime(currentCombo) && isNext)
        {
            NextCombo();
            // Same as BtnAttack: queues the following step right after advancing unless the
            // maximum is reached.
            NextAttack();
        }
        // 일반 공격이 끝났을 경우
        else if (current.IsName(GetCurrentComboName(currentCombo)) || GetCurrentCombo(currentCombo) == 0)
        {
            if (current.normalizedTime >= 1f)
            {
                con.IsBTypeAttack = false;
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    private void NextAttack()
    {
        if (currentCombo >= unitData.GetNormalAttackMaxCount())
        {
            return;
        }

        if (isNext)
        {
            return;
        }

        nextCombo = currentCombo + 1;
        isNext = true;
    }

    private void AI_UpdateAttackDirection()
    {
        // 스킬 평타 추가 또는 방향을 수동 전환할 경우 호출.
        if (false == autoDirection)
        {
            AI_UpdateAttackDirectionManual();
            return;
        }

        // 무기 콜라이더가 없을 경우 리턴.
        if (null == weaponArea)
        {
            return;
        }

        // 180도에 적이 있는지 검색.
        Transform target = weaponArea.GetShortDistanceTargetTransform(transform, 180f);

        if (null == target)
        {
            // 전체 방위에 적이 있는지 검색.
            target = weaponArea.GetShortDistanceTargetTransform(transform);

            // 적이 없을 경우.
            if (null == target)
            {
                return;
            }
        }

        Vector3 dir = target.position - transform.position;
        dir.y = 0f;

        transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
    }

    private void AI_UpdateAttackDirectionManual()
    {
        // 무기 콜라이더가 없을 경우 리턴.
        if (null == weaponArea)
        {
            return;
        }

        // Facing in manual AI mode is delegated to the target controller.
        con.targetCon.UpdateCharacterDirection();
    }
}
