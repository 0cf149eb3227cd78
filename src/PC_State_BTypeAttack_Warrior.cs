/*
 * Runs the warrior's charge-button combo as a state. Activation plays the first step, and each
 * extra CHARGE press while a step plays queues one more step, up to the unit's max combo count.
 * Every frame, UpdateCustom reads the clip playing on animator layer 0. It moves to the queued
 * step once that clip passes the step's attack time, or returns to IDLE with the charge cooldown
 * saved when the clip ends with nothing queued. Clip-driven callbacks (AttackEffects, PlaySoundFx,
 * BTypeAttackEnemys) pick their effect, sound or hit by currentCombo, and SlowTime freezes time
 * for surviving targets. Hits taken in this state are applied here and can move the unit to DIE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PC_State_BTypeAttack_Warrior : PC_AbstractState
{
    /// <summary>
    /// Step now playing. It is 0 only before the first NextCombo of an activation, and it is the
    /// value the effect, sound and hit methods read.
    /// </summary>
    int currentCombo = 0;	//현재콤보
    /// <summary>
    /// Step that NextCombo switches to when isNext is set.
    /// </summary>
    int nextCombo = 0;		//다음콤보
    /// <summary>
    /// Set by a queued press and consumed by NextCombo, so one press advances at most one step.
    /// </summary>
    bool isNext = false;    //연속어택 중?
    /// <summary>
    /// Anchor for the step 1 and step 2 effects. It is found once in Awake and is null if the child
    /// is absent.
    /// </summary>
    Transform effectPosT;
    /// <summary>
    /// Both back-hold limits are read only by GetBackHoldTarget.
    /// </summary>
    public float backHoldAngle = 130;
    public float backHoldDistance = 5;
    public bool autoDirection = true;

    void Awake()
    {
        effectPosT = transform.Find("EffectPos");
    }

    #region AbstractState


    /// <summary>
    /// Starts at step 0 with step 1 already queued, so the NextCombo call below plays step 1 at
    /// once and leaves nothing queued. The CHARGE handler is added only for a player-controlled
    /// unit.
    /// </summary>
    public override void ActivateState()
    {
        base.ActivateState();

        currentCombo = 0;
        nextCombo = currentCombo + 1;
        isNext = true;

        NextCombo();

        if (!con.isAutoChar)
        {
            //CS 040 조작의 공격버튼 추가
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += BtnAttack;
        }

        //튜토리얼 체크
        if (TutorialManager.instance != null)
        {
            if (TutorialManager.instance.IsTutorial())
                TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
        }
    }

    public override void DeactivateState()
    {
        // Animator playback speed goes back to normal before the base teardown.
        stateMgr.unit.animator.speed = 1f;
        base.DeactivateState();

        currentCombo = 0;
        nextCombo = 0;
        // Clears the combo parameter so the animator, like the fields above, starts from 0 on the
        // next activation.
        animator.SetInteger(hashData.paramBTypeCombo, 0);

        // Same condition as in ActivateState, so the handler is added and removed in pairs. This
        // pairing holds only if isAutoChar keeps its value while the state is active.
        if (!con.isAutoChar)
        {
            //CS 040 조작의 공격버튼 제거
            UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= BtnAttack;
        }

        if (TutorialManager.instance != null)
        {
            if (TutorialManager.instance.IsTutorial())
                TutorialManager.instance.SuccessCheckOff();
        }
    }

    public override void UpdateCustom()
    {


        // Only layer 0 is checked, and the current step's clip is matched by its full state name.
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        CheckPlayingAniMotion(stateInfo.IsName(GetCurrentComboName(currentCombo)), stateInfo.normalizedTime);

        // Advance path, checked every frame. For example, on step 1 with a press queued, step 2
        // starts once Attack1_1 reaches 0.6 of its length, without waiting for the clip to end. A
        // press made later, say at 0.8, advances on that same frame.
        if (stateInfo.IsName(GetCurrentComboName(currentCombo)) && stateInfo.normalizedTime >= GetAttackTime(currentCombo) && isNext)
        {
            NextCombo();
        }
        else if (stateInfo.IsName(GetCurrentComboName(currentCombo)) || GetCurrentCombo(currentCombo) == 0)
        {
            // End path. It is reached when the current clip plays with nothing queued, or when
            // currentCombo has no hash (GetCurrentCombo returns 0), in which case whatever clip
            // layer 0 plays is timed instead. At normalizedTime 1 the attack flag is cleared, the
            // cooldown is stored from this moment and the state goes to IDLE.
            if (stateInfo.normalizedTime >= 1f)
            {
                con.IsBTypeAttack = false;
                NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
                stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    /// <summary>
    /// Applies a hit taken during the combo. Damage is computed from the attacker's data against
    /// this unit's, then shown, subtracted and sent to the HP display before the death check.
    /// </summary>
    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);


        if (!con.m_EffectHitObj.activeSelf)
            StartCoroutine(_Hiteffect());

        // The int cast truncates the fractional damage, so the animator, the race-damage UI, HP
        // and the damage UI all use the same whole number.
        int damage = (int)hitData.unitData.GetDamage(1, unitData,
             hitData.unitData.GetCriticalDamage(),hitData.skill_id);
        animator.SetFloat(hashData.paramDamage, GetDamageState(damage));


        List<AttibuteDamage> damageAttri = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(damageAttri);       

        unitData.HitDamage(damage);
        stateMgr.unit.UpdateUIDamage(damage);
        
        // The player-controlled unit raises SetUserInfoHP. An auto unit raises SetUserInfoHP_Sub,
        // and only in STORY stages. Both pass this GameObject as the event parameter.
        if (!con.isAutoChar)
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
        else
        {
            if (Main.stageType == E_StageEventType.STORY)
                EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP_Sub, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
        }

        // At 0 HP or below the state switches to DIE at once, and Invoke calls this component's
        // Die method by name two seconds later, so renaming Die breaks this without a compile
        // error.
        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);
            Invoke("Die", 2);
        }
    }

    #endregion

    /// <summary>
    /// Queues one more step, ignoring the press when a step is already queued or the current step
    /// is the max count. For example, with a max of 4, the last step that can be queued is
    /// 4.
    /// </summary>
    void BtnAttack(GameObject obj)
    {
        if (currentCombo >= unitData.GetBTypeComboMaxCount() || isNext)
            return;
        nextCombo = currentCombo + 1;
        isNext = true;
    }

    /// <summary>
    /// Maps a step to the animator state name used with IsName. Steps outside 1–3 get an empty
    /// name.
    /// </summary>
    string GetCurrentComboName(int _combo)
    {
        switch (_combo)
        {
            case 1:
                return "Attack.Attack1_1";
            case 2:
                return "Attack.Attack2_1";
            case 3:
                return "Attack.Attack3_1";

            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Returns the animator state hash for a step, or 0 with a logged warning for any other step.
    /// UpdateCustom uses the 0 result to time whatever clip layer 0 is playing.
    /// </summary>
    private int GetCurrentCombo(int combo)
    {
        switch (combo)
        {
            case 1:
                return stateMgr.unit.hashData.stateBAttack01;
            case 2:
                return stateMgr.unit.hashData.stateBAttack02;
            case 3:
                return stateMgr.unit.hashData.stateBAttack03;
            default:
                LogMgr.LogWarning(LogEnum.Default, "no hash");
                return 0;
        }
    }
    /// <summary>
    /// When a step is queued, turns toward the nearest target, sets the animator's combo parameter
    /// to the queued step, makes it current and runs the unit's combo cooldown check. isNext is
    /// cleared either way, so another step needs another press.
    /// </summary>
    void NextCombo()
    {
        if (isNext)
        {
            UpdateAttackDirection();
            animator.SetInteger(hashData.paramBTypeCombo, nextCombo);
            currentCombo = nextCombo;
            stateMgr.unit.CheckComboCoolTime(nextCombo);
        }
        isNext = false;
    }

    /// <summary>
    /// Normalized clip time after which a queued step may start; for example, 0.7 means 70% into
    /// Attack2_1. Any other step gives 0.
    /// </summary>
    float GetAttackTime(int combo)
    {
        switch (combo) 
        {
            case 1: return 0.6f;
            case 2: return 0.7f;
            case 3: return 0.5f;
            default: return 0f;
        }
    }

    /// <summary>
    /// Sector width in degrees passed to weaponArea.GetTargets. Step 3 uses 360, so it reaches all
    /// around, and other steps fall back to 160.
    /// </summary>
    float GetAttackAngle(int combo)
    {
        switch (combo) 
        {
            case 1: return 140f;
            case 2: return 140f;
            case 3: return 360f;
            default: return 160f;
        }
    }

    /// <summary>
    /// Turns the unit toward a target before a step starts. It keeps the current facing when there
    /// is no weapon area or the player is giving move input.
    /// </summary>
    void UpdateAttackDirection()
    {
        if (weaponArea == null)
            return;

        if (con.MoveInput())
            return;

        // 180도 각도 밖이면, 가장 가까운 넘에 각도를 체크하는 방범이 나아보임. 
        Transform t = weaponArea.GetShortDistanceTargetTransform(transform, 180f);
        // If no target lies within 180 degrees, the nearest target at any angle is used, and if
        // there is none the facing stays as it is.
        if (null == t)
        {
            t = weaponArea.GetShortDistanceTargetTransform(transform);
            if (null == t)
                return;
        }

        Vector3 dir = t.position - transform.position;
        // Zeroing y limits the turn to yaw, so a target above or below never tilts the unit.
        dir.y = 0f;

        transform.rotation = Quaternion.LookRotation(dir, Vector3.up);

    }

    /// <summary>
    /// Faces the stick direction, mapping input x to world x and input y to world z. Zero input
    /// leaves the facing unchanged.
    /// </summary>
    void UpdateAttackDirectionManual()
    {
        if (weaponArea == null)
            return;

        Vector2 input = stateMgr.unit.GetInputDirection();
        if (input == Vector2.zero)
            return;

        transform.rotation = Quaternion.LookRotation(new Vector3(input.x, 0, input.y), Vector3.up);
    }

    Transform GetBackHoldTarget()
    {
        if (weaponArea == null)
            return null;

        // The target list is refreshed before the nearest target is chosen.
        weaponArea.UpdateTargets();

        Transform t = weaponArea.GetShortDistanceTargetTransform(transform);
        if (null == t)
            return null;

        // 타겟의 위치와 방향으로 각도 계산
        float targetToPC = Vector3.Angle(transform.position - t.position, t.forward);
        // 적과의 거리 계산
        float targetDistane = Vector3.Distance(transform.position, t.position);

        // 특정 각도(130도)를 벗어나거나, 적과의 거리가 5보다 멀면 null 리턴
        if (backHoldAngle > targetToPC || backHoldDistance <= targetDistane)
            return null;

        // The angle is between the target's forward and the direction from the target to this
        // unit: 0 means in front of it and 180 means straight behind. For example, a unit 3 units
        // directly behind gives 180 ≥ 130 and 3 < 5, so the target is returned; a unit at its side
        // (90) gets null.
        return t;
    }

    #region Effect

    // 에니메이션 클립에 이벤트로 설정되어있다.
    public void AttackEffects(int combo)
    {
        // No effect is spawned once IsBTypeAttack is false, for example after UpdateCustom has
        // ended the attack.
        if (!con.IsBTypeAttack)
            return;
        AddEffect(currentCombo);
    }


    /// <summary>
    /// 이펙트 추가 4타에 이펙트가 있어서 수정하려면 배열로 바꾸는게 옳음
    /// </summary> 
    /// <param name="combo"></param>
    public void AddEffect(int combo)
    {
        //누적 콤보 값으로 이펙트 추가 - 1.2.3타
        switch (currentCombo)
        {
            // Switches on the currentCombo field rather than the argument, and steps other than
            // 1–3 spawn nothing.
            case 1:
                AddEffect(EffectType.WARRIOR_BTYPEATTACK_1);
                break;
            case 2:
                AddEffect(EffectType.WARRIOR_BTYPEATTACK_2);
                break;            
            case 3:
                AddEffect(EffectType.WARRIOR_BTYPEATTACK_3);
                break;
        }
    }


    /// <summary>
    /// 호출한 이펙트에 따라 위치를 설정해줌 - 4타에 이펙트가 있어서 수정하려면 배열로 바꾸는게 옳음
    /// </summary>
    /// <param name="type">호출할 이펙트의 asset 번호</param>
    private void AddEffect(EffectType type)
    {
        // Nothing happens if the effect manager returns no object.
        GameObject obj = EffectManager.instance.Fetch(type);
        if (null != obj)
        {
            if (type != EffectType.WARRIOR_BTYPEATTACK_3)
            {
                // Steps 1 and 2 are parented to EffectPos with zero offset, so they move and turn
                // with that anchor.
                obj.transform.parent = effectPosT;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
            }
            else if (type == EffectType.WARRIOR_BTYPEATTACK_3)
            {
                // Step 3 is not reparented. Its local position and rotation are set to the unit's
                // world position and rotation at this moment.
                obj.transform.localPosition = gameObject.transform.position;
                obj.transform.localRotation = gameObject.transform.rotation;
            }
            //특정 이펙트에 따라 위치를 조절해줘야하기 때문에 함수 분리해서 사용
            EffectTransRotation(obj);
        }
    }

    /// <summary>
    /// 특정 이펙트에 따라 위치를 조절해줌
    /// </summary>
    /// <param name="obj"></param>
    private void EffectTransRotation(GameObject obj)
    {
        // Per-step adjustments applied after the placement above, so for steps 1 and 2 they are
        // relative to EffectPos.
        switch (currentCombo)
        {
            //1타
            case 1:
                obj.transform.localRotation *= Quaternion.Euler(new Vector3(19.2f, -148f, -177.5f));
                break;
            //2타
            case 2:
                obj.transform.localPosition = obj.transform.localPosition + new Vector3(0.0f, -0.5f, 0.0f);
                break;
            //3타
            case 3:
                obj.transform.localPosition = obj.transform.localPosition + new Vector3(0.0f, 1.2f, 0.0f);
                obj.transform.localRotation *= Quaternion.Euler(new Vector3(90, -90, 0f));
                break;
            default:
                break;

        }
    }

    #endregion

    /// <summary>
    /// Plays the swing sound for the current step. Step 3 uses ATTACK_4, and any other step plays
    /// nothing.
    /// </summary>
    public void PlaySoundFx()
    {
        //1타
        if (currentCombo == 1)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_1));
        else if(currentCombo == 2)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_2));
        else if(currentCombo == 3)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ATTACK_4));

    }

    #region MonsterHitFuncs
    //에니메이션 클립에서 호출된다.
    public void BTypeAttackEnemys()
    {
        // Sends a hit to each target in the current step's sector.
        if (weaponArea == null)
            return;

        float angle = GetAttackAngle(currentCombo);
        bool hit = false;

        GameObject[] targets = weaponArea.GetTargets(angle);

        // One Hit_Data is shared by all targets. Its obj is overwritten per target, and isKnock,
        // once set to 2, stays set for the rest of the loop.
        Hit_Data hitData = new Hit_Data(unitData);
        hitData.combo = currentCombo;

        for (int i = 0; i < targets.Length; i++)
        {
            // Only Enemy-tagged objects receive a message, but other tags still set hit below.
            if (targets[i].tag == "Enemy")
            {
                MonsterStateManager enemy = targets[i].GetComponentInParent<MonsterStateManager>();
                if (enemy != null)
                {
                    // Dead monsters are skipped, and continue also skips hit = true.
                    if(enemy.curState == E_MonsterState.DIE)
                        continue;

                    hitData.obj = targets[i];

                    // Step 1 sends a plain Hit, and later steps send KnockDownHit with isKnock 2.
                    // Monsters get the message on the target's parent transform.
                    if (currentCombo < 2)
                    {
                        targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        hitData.isKnock = 2;
                        targets[i].transform.parent.SendMessage("KnockDownHit", hitData, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // Anything that isn't a monster is treated as a player unit and messaged on
                    // the target object itself. A target with neither component is logged and
                    // still messaged.
                    PC_StateManager player = targets[i].GetComponentInParent<PC_StateManager>();
                    if (null == player)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].name);
                    }
                    else if (player.state == E_PC_State.DIE)
                    {
                        continue;
                    }

                    hitData.obj = targets[i];

                    if (currentCombo < 2)
                    {
                        targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        hitData.isKnock = 2;
                        targets[i].SendMessage("KnockDownHit", hitData, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            hit = true;
        }
        if (hit)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

    }
    #endregion

    public void SlowTime()
    {
        if (weaponArea == null)
            return;

        // Removes dead targets in place. The i-- after Remove keeps the element that shifted into
        // slot i from being skipped: with [dead, alive], index 0 is removed, i returns to 0, and
        // the alive one is checked next.
        for (int i = 0; i < weaponArea.lst_target.Count; i++)
        {
            var data = weaponArea.lst_target[i].GetComponentInParent<UnitData>();
            if (data.hp <= 0)
            {
                weaponArea.lst_target.Remove(weaponArea.lst_target[i]);
                i--;
            }
        }
        //히트 한넘이 없으면 연출을 스킵
        if (weaponArea.lst_target.Count == 0)
            return;

        // Stage2에서 사용하는 free 카메라 체크
        if (GlobalUtil.GetUseFreeCamera() == true)
            MainCameraManager.instance.OnSlowTimeShake();
        else
            CameraManager.instance.OnSlowTimeShake();

        // The freeze runs as a coroutine on this component, so deactivating or destroying this
        // GameObject stops it before time is restored.
        StartCoroutine(TimeSleep());
    }

    IEnumerator TimeSleep()
    {
        // TimeSleep이 중복 실행되고 절대 원래의 TimeScale으로 복귀 하지 않는것을 방지
        // TimeScale 이 1보다 작으면 이미 슬로우모션중이므로 연출 취소
        if (Time.timeScale < 1.0f)
            yield break; 

        // WaitForEndOfFrame is not scaled by timeScale, so the freeze lasts five rendered frames
        // rather than a fixed time.
        Time.timeScale = 0f;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // TimeScale이 일시정지 상태가 아니면 원래대로 복귀하지 않는다
        if (Time.timeScale != 0f)
            yield break;

        // Sets the scale to exactly 1, so a scale above 1 on entry is not brought back.
        Time.timeScale = 1f;
    }
}
