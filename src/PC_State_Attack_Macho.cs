/*
 * Runs a character's normal-attack combo as a state. Activation resets the combo counters and
 * starts the first hit: the player path goes through NextCombo, and the AI path sets combo 1
 * directly and faces a target. An attack press only queues the next hit by setting nextCombo and
 * isNext. UpdateCustom then polls animator layer 0 each frame, starts the queued hit in NextCombo
 * once the current clip passes GetAttackTime, and returns to IDLE when a clip ends. AttackEffects,
 * PlaySoundFx, AttackEnemys and SlowTime read currentCombo and subComboForEffect. StateHit applies
 * incoming damage and switches to DIE at zero HP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PC_State_Attack_Macho : PC_AbstractState
{
    /// <summary>
    /// One-based index of the hit now playing, from 1 to 5, or 0 when no hit has started; AddEffect
    /// does nothing while it is 0.
    /// </summary>
    int currentCombo;
    /// <summary>
    /// Counts the effects spawned during the current hit, reset to 0 each time the combo advances.
    /// EffectPosition, EffectScale, EffectRotation, GetEffectType and GetAttackAngle use it to pick
    /// a per-effect variant.
    /// </summary>
    int subComboForEffect;
    int nextCombo;
    /// <summary>
    /// True while a next hit is queued. BtnAttack ignores presses while it is set, and NextCombo
    /// clears it whether or not the combo advanced.
    /// </summary>
    bool isNext;
    /// <summary>
    /// When true, each hit turns toward the nearest target from weaponArea; when false, it turns
    /// toward the input direction (player) or defers to targetCon (AI).
    /// </summary>
    public bool autoDirection = true;
    /// <summary>
    /// Anchor that AddEffect temporarily parents spawned effects to, so their local offsets are
    /// measured from it.
    /// </summary>
    Transform effectPosT;

    public PC_State_Attack_Macho()
    {

    }
    void Awake()
    {
        // Transform.Find matches a child by name; this is the only place effectPosT is assigned.
        effectPosT = transform.Find("EffectPos");
    }
    #region 기본 함수 구현
    public override void ActivateState()
    {
        // The animator speed is multiplied rather than set, so it scales whatever speed is
        // current; DeactivateState puts it back to 1.
        base.ActivateState();

        // 공속 버프를 추가할 부분
        stateMgr.unit.animator.speed *= unitData.attackSpeed;

        //어택 인덱스는 여기서 초기화 함으로 1,2,3타로 고정
        if (con.IsControll_AI)
        {
            // The AI path starts at combo 1 without calling NextCombo, so there is no SpAction
            // check and no paramCombo write here. nextCombo 2 with isNext true already queues the
            // second hit.
            currentCombo = 1;
            subComboForEffect = 0;

            nextCombo = currentCombo + 1;
            isNext = true;

            AI_UpdateAttackDirection();
        }
        else
        {
            // With currentCombo 0, nextCombo 1 and isNext true, the NextCombo call below
            // immediately starts hit 1, unless SpAction returns false.
            currentCombo = 0;
            subComboForEffect = 0;

            nextCombo = currentCombo + 1;
            isNext = true;

            NextCombo();
        }

        // Only non-auto characters subscribe; DeactivateState unsubscribes under the same
        // condition, so both checks must stay in step.
        if (con.isAutoChar == false)
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnAttack;
    }

    public override void DeactivateState()
    {
        // Undoes the attack-speed multiplication from ActivateState before the base deactivation
        // runs.
        stateMgr.unit.animator.speed = 1.0f;
        base.DeactivateState();
        currentCombo = 0;
        subComboForEffect = 0;
        nextCombo = 0;
        // Resets the animator combo parameter along with the fields, so the next activation starts
        // from combo 0.
        animator.SetInteger(hashData.paramCombo, 0);

        if (con.isAutoChar == false)
            UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnAttack;
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo animatorState = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animatorState.IsName(GetAttackName()), animatorState.normalizedTime);

        // Advances only when the clip named for currentCombo has reached GetAttackTime and a hit
        // is queued. Example: Attack2 at normalizedTime 0.92 with isNext true calls NextCombo and
        // starts hit 3.
        if (animatorState.IsName(GetAttackName()) && (animatorState.normalizedTime >= GetAttackTime(currentCombo)) && isNext == true)
        {
            NextCombo();

            // For AI-played units, BtnAttack runs right after each advance and queues the
            // following hit. The AI therefore chains hits until GetNormalAttackMaxCount stops
            // BtnAttack.
            if (con.ai_con.isPlayAI)
            {
                BtnAttack(null);
            }
        }
        else
        {
            // Without a queued hit, the state returns to IDLE once the current attack clip reaches
            // normalizedTime 1. For a currentCombo outside 1 to 5, GetCurrentCombo logs a warning
            // and returns 0, so IDLE follows once whatever state layer 0 is in finishes.
            if(animatorState.IsName(GetAttackName()) || (GetCurrentCombo(currentCombo) == 0))
            {
                if (animatorState.normalizedTime >= 1.0f)
                {
                    // IsBTypeAttack is cleared before leaving; AttackEffects spawns nothing while
                    // it is set.
                    con.IsBTypeAttack = false;
                    stateMgr.SetState(E_PC_State.IDLE);
                }
            }
            else
            {
                if (animatorState.IsName(GetAttackName()))
                {
                    if (animatorState.normalizedTime >= 1.0f)
                    {
                        con.IsBTypeAttack = false;
                        stateMgr.SetState(E_PC_State.IDLE);
                    }
                }
            }
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // The hit-effect coroutine starts only when the effect object is inactive, so overlapping
        // hits don't stack it.
        if (con.m_EffectHitObj.activeSelf == false)
        {
            StartCoroutine(_Hiteffect());
        }

        // The attacker's unitData computes the damage against this unit's data, and the cast to
        // int truncates the result.
        int damage = (int)hitData.unitData.GetDamage(1,unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

        //속성 데미지 체크. 데미지에서 속성 방어력일 빼고 1이하이면 1로 세팅
        List<AttibuteDamage> lst_attibuteDamage = hitData.unitData.GetRaceDamage(damage, unitData);
        stateMgr.unit.UIRaceDamage(lst_attibuteDamage);

        // HP is reduced before the UI and HP events fire, so they report the new value.
        unitData.HitDamage(damage);
        stateMgr.unit.UpdateUIDamage(damage);
        // Non-auto characters raise SetUserInfoHP. Auto characters raise SetUserInfoHP_Sub, and
        // only in STORY stages.
        if (con.isAutoChar == false)
        {          
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP).event_param.param = gameObject;
        }
        else
        {
            if (Main.stageType == E_StageEventType.STORY)
            {
                EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetUserInfoHP_Sub).event_param.param = gameObject;
            }
        }

        // At zero or negative HP the state becomes DIE, and Die is invoked by name two seconds
        // later, so renaming that method needs this string changed too.
        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);            
            Invoke("Die", 2.0f);
        }
    }
    #endregion

    void BtnAttack(GameObject obj)
    {        
        // Presses are ignored once the combo is at its maximum or a hit is already queued.
        // Example: with a maximum of 3 and currentCombo 2, a press queues 3; at 3, presses do
        // nothing.
        if (currentCombo >= unitData.GetNormalAttackMaxCount() || isNext == true)
            return;

        nextCombo = currentCombo + 1;
        isNext = true;
    }

    #region 유틸리티 함수
    /// <summary>
    /// Maps combo 1 to 5 to the animator state hashes; any other value logs a warning and returns
    /// 0, which UpdateCustom treats as a reason to allow the IDLE check.
    /// </summary>
    int GetCurrentCombo(int combo)
    {
        switch (combo)
        {
            case 1:
                return stateMgr.unit.hashData.stateAttack01;
            case 2:
                return stateMgr.unit.hashData.stateAttack02;
            case 3:
                return stateMgr.unit.hashData.stateAttack03;
            case 4:
                return stateMgr.unit.hashData.stateAttack04;
            case 5:
                return stateMgr.unit.hashData.stateAttack05;
        }
        LogMgr.LogWarning(LogEnum.Default, "no hash");
        return 0;
    }

    /// <summary>
    /// Gives the animator state name for combos 1 to 5 and string.Empty for any other value.
    /// </summary>
    string GetAttackName()
    {
        switch (currentCombo)
        {
            case 1:
                return "Attack1";
            case 2:
                return "Attack2";
            case 3:
                return "Attack3";
            case 4:
                return "Attack4";
            case 5:
                return "Attack5";                
        }
        return string.Empty;
    }

    void NextCombo()
    {
        if (isNext == true)
        {
            //장착된 스킬에서 소모 마력을 충족하지 못하면 일반 공격을 취소하고 사용할 스킬을 즉시 발동한다.
            if (false == unitData.SpAction(E_PC_State.ATTACK)) 
            {
                // When SpAction refuses, the queue is dropped and currentCombo stays unchanged, so
                // UpdateCustom ends the state once the current clip finishes.
                isNext = false;
                return;                              
            }

            // The character turns before the new hit starts, so the hit plays toward the chosen
            // target or input direction.
            UpdateAttackDirection();
            // Combo 1 writes 0 to paramCombo rather than 1; every later hit writes its own number.
            if (nextCombo == 1)
            {
                animator.SetInteger(hashData.paramCombo, 0);

            }
            else
            {
                animator.SetInteger(hashData.paramCombo, nextCombo);
            }

            currentCombo = nextCombo;
            subComboForEffect = 0;
        }
        // Cleared on every path, so the next hit needs a fresh press (or the AI's BtnAttack call).
        isNext = false;
    }

    /// <summary>
    /// Normalized clip time after which a queued hit may start: 0.9 for combos 1 to 5, and 0 for
    /// anything else.
    /// </summary>
    float GetAttackTime(int combo)
    {        
        switch (combo)
        {
            case 1:
                return 0.9f;
            case 2:
                return 0.9f;
            case 3:
                return 0.9f;
            case 4:
                return 0.9f;
            case 5:
                return 0.9f;
        }
        return 0.0f;
    }

    /// <summary>
    /// Sweep angle that AttackEnemys passes to weaponArea.GetTargets. Combo 3 gives 360 for
    /// subCombo 0 or 1 and stays 0 for higher values; combos other than 1 to 4 give 160.
    /// </summary>
    float GetAttackAngle(int combo)
    {
        float angle = 0.0f;
        switch (combo)
        {
            case 1:
                angle = 150.0f;
                break;
            case 2:
                angle = 360.0f;
                break;
            case 3:
                if (subComboForEffect == 0)
                {
                    angle = 360.0f;
                }
                else if (subComboForEffect == 1)
                {
                    angle = 360.0f;
                }
                break;
            case 4:
                angle = 180.0f;
                break;            
            default:
                angle = 160.0f;
                break;
        }
        return angle;
    }

    void UpdateAttackDirection()
    {
        if(autoDirection == false)
        {
            UpdateAttackDirectionManual();
            return;
        }

        if (null == weaponArea)
            return;

        // While MoveInput returns true, the current facing is kept and no target is looked up.
        if (con.MoveInput() == true)
        {
            return;
        }

        // First searches with an angle of 180, then falls back to the overload without an angle;
        // with no target at all, the facing is left unchanged.
        Transform tr = weaponArea.GetShortDistanceTargetTransform(transform, 180.0f);

        if (null == tr)
        {
            tr = weaponArea.GetShortDistanceTargetTransform(transform);

            if (null == tr)
                return;
        }

        Vector3 localDirection = tr.position - transform.position;
        // Flattening y limits the turn to yaw, so a target above or below doesn't tilt the
        // character.
        localDirection.y = 0.0f;
        transform.rotation = Quaternion.LookRotation(localDirection, Vector3.up);
    }

    void UpdateAttackDirectionManual()
    {
        if (null == weaponArea)
            return;

        // The 2D input maps x to world x and y to world z; zero input keeps the current facing.
        Vector2 dir = stateMgr.unit.GetInputDirection();
        if (dir == Vector2.zero)
            return;

        transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0.0f, dir.y), Vector3.up);
    }

    #region 이펙트 관련

    /// <summary>
    /// Each call consumes the next effect slot for the current hit. Example: the third call during
    /// combo 3 uses subComboForEffect 2, which picks the third position, scale and rotation.
    /// </summary>
    public void AttackEffects(int combo)
    {
        if (con.IsBTypeAttack)
            return;

        AddEffect(combo, subComboForEffect);
        subComboForEffect++;
    }

    public void AddEffect(int combo, int subCombo)
    {
        // With no hit started there is no combo to choose an effect from, so nothing spawns.
        if (currentCombo == 0)
            return;

        if (combo == 0)    //평타
        {
            AddEffect(GetEffectType(currentCombo, subCombo));
        }
        else //스킬
        {
            // A nonzero combo argument is cast directly to EffectType instead of being looked up
            // by hit.
            AddEffect((EffectType)combo);
        }
    }

    /// <summary>
    /// Only combo 5 has its own effects: MACHO_ATK_3 for its first effect and MACHO_ATK_3_SMOKE for
    /// later ones. Every other combo uses MACHO_ATTACK_01.
    /// </summary>
    EffectType GetEffectType(int _combo, int _subCombo)
    {
        switch (_combo)
        {
            case 5:
                if (0 == _subCombo)
                    return EffectType.MACHO_ATK_3;
                else
                    return EffectType.MACHO_ATK_3_SMOKE;
        }

        return EffectType.MACHO_ATTACK_01;
    }

    void AddEffect(EffectType type)
    {
        var go = EffectManager.instance.Fetch(type);
        if (null != go)
        {
            // Parenting to the anchor lets the local position, scale and rotation below apply
            // relative to it. Unparenting afterwards keeps the world placement, so the effect
            // doesn't follow the character.
            go.transform.parent = effectPosT.transform;
            go.transform.localRotation = Quaternion.identity;

            // These three run before AttackEffects increments subComboForEffect, so they see the
            // same slot that chose the effect type.
            EffectPosition(go);
            EffectScale(go);
            EffectRotation(go);

            go.transform.parent = null;
        }
    }

    /// <summary>
    /// Combinations not listed here leave the local position as it was after parenting.
    /// </summary>
    void EffectPosition(GameObject obj)
    {
        switch(currentCombo)
        {
            case 1:
                obj.transform.localPosition = new Vector3(0.01f, 0.09f, 0.07f);
                break;
            case 2:
                obj.transform.localPosition = new Vector3(-0.006f, 0.344f, 0.021f);
                break;
            case 3:
                if(0 == subComboForEffect)
                {
                    obj.transform.localPosition = new Vector3(-0.14f, 0.02f, 0.02f);
                }
                else if(1 == subComboForEffect)
                {
                    obj.transform.localPosition = new Vector3(-0.02f, 0.75f, -0.0054f);
                }else if( subComboForEffect == 2)
                {
                    obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.7f);

                }
                break;
            case 4:
                if(0 == subComboForEffect)
                {
                    obj.transform.localPosition = new Vector3(0.007f, 0.412f, -0.48f);
                }
                else if(1 == subComboForEffect)
                {
                    obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.6f);
                }
                break;
            case 5:
                if (subComboForEffect == 0)
                {
                    obj.transform.localPosition = Vector3.zero;
                }
                else if (subComboForEffect == 1)
                {
                    obj.transform.localPosition = new Vector3(0.0f, 0.5f, 1.13f);
                }
                break;

            default:
                break;
        }
    }


    void EffectScale(GameObject obj)
    {
        switch (currentCombo)
        {
            case 1:
                // The negative y scale mirrors the effect vertically; combo 5 has no case here and
                // keeps its scale.
                obj.transform.localScale = new Vector3(2.2f, -4.0f, 3.0f);
                break;
            case 2:
                obj.transform.localScale = new Vector3(2.0f, -3.5f, 2.0f);

                break;
            case 3:
                if (0 == subComboForEffect)
                {
                    obj.transform.localScale = new Vector3(2.0f, -3.5f, 2.0f);
                }
                else if (1 == subComboForEffect)
                {
                    obj.transform.localScale = new Vector3(3.0f, -4.0f, 3.0f);
                }
                else if(subComboForEffect == 2)
                {
                    obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                }
                break;
            case 4:
                if (0 == subComboForEffect)
                {
                    obj.transform.localScale = new Vector3(3.0f, -5.1f, 5.0f);
                }
                else if (1 == subComboForEffect)
                {
                    obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                }
                break;

            default:
                break;
        }
    }

    //회전값 세팅
    void EffectRotation(GameObject obj)
    {
        // This overrides the identity rotation set in AddEffect; combo 5 and unlisted slots keep
        // that identity rotation.
        switch (currentCombo)
        {
            case 1:
                obj.transform.localRotation = Quaternion.Euler(new Vector3(14.9f, 26.4f, 168.0f));
                break;
            case 2:
                obj.transform.localRotation = Quaternion.Euler(new Vector3(-43.6f, 25.8f, 30.4f));

                break;
            case 3:
                if (0 == subComboForEffect)
                {
                    obj.transform.localRotation = Quaternion.Euler(new Vector3(0.147f, -242.0f, 178.1f));
                }
                else if (1 == subComboForEffect)
                {
                    obj.transform.localRotation = Quaternion.Euler(new Vector3(38.5f, 0.36f, 90.6f));
                }
                else if(2 == subComboForEffect)
                {
                    obj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                }
                break;
            case 4:
                if (0 == subComboForEffect)
                {
                    obj.transform.localRotation = Quaternion.Euler(new Vector3(38.5f, 0.36f, 90.6f));
                }
                else if (1 == subComboForEffect)
                {
                    obj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));

                }
                break;

            default:
                break;
        }
    }
    #endregion

    #endregion




    public void PlaySoundFx()
    {
        // Plays one clip per combo; combo 5 reuses combo 2's clip, and combo 0 plays nothing.
        if (currentCombo == 1)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MACHO_ATTACK_1));
        }
        else if (currentCombo == 2)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MACHO_ATTACK_2));
        }
        else if (currentCombo == 3)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MACHO_ATTACK_3_1));
        }
        else if (currentCombo == 4)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MACHO_ATTACK_4));
        }
        else if (currentCombo == 5)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MACHO_ATTACK_2));
        }
    }

    public void AttackEnemys()
    {
        if (null == weaponArea) return;

        float angle = GetAttackAngle(currentCombo);
        bool isPlayHit = false;

		GameObject[] gos = weaponArea.GetTargets(angle);

		// One Hit_Data is built per call and tagged with the combo; its obj is set to each target
		// just before the Hit message is sent.
		Hit_Data hitData = new Hit_Data(unitData, null, 0, false);
        hitData.combo = currentCombo;  //int 평타 콤보 타입 선언

        for (int i = 0; i < gos.Length; i++)
        {
            MonsterStateManager monsterManager = gos[i].GetComponentInParent<MonsterStateManager>();

            // Enemy-tagged objects with a MonsterStateManager get Hit sent to their parent. The
            // rest are looked up as player units and get Hit sent to the object itself. Dead or
            // avoiding units are skipped in both cases.
            if (gos[i].tag == "Enemy")
            {
                if (null != monsterManager)
                {
                    if (monsterManager.curState == E_MonsterState.DIE)
                        continue;

                    if (monsterManager.unit.unitData.CheckAvoid())
                        continue;

                    hitData.obj = gos[i];
                    gos[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    PC_StateManager playerManager = gos[i].GetComponentInParent<PC_StateManager>();
                    if (null == playerManager)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", gos[i].transform.parent.name);
                        continue;
                    }

                    if (playerManager.state == E_PC_State.DIE)
                        continue;

                    if (playerManager.unit.unitData.CheckAvoid())
                        continue;

                    hitData.obj = gos[i];
                    gos[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (gos[i].tag.CompareTo("Gadget") == 0)
            {
                hitData.obj = gos[i];
                gos[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            else if (gos[i].tag == "Player")
            {
                PC_StateManager playerManager = gos[i].GetComponentInParent<PC_StateManager>();
                if (null == playerManager)
                {
                    LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", gos[i].transform.parent.name);
                    continue;
                }

                if (playerManager.state == E_PC_State.DIE)
                    continue;

                if (playerManager.unit.unitData.CheckAvoid())
                    continue;

                hitData.obj = gos[i];
                gos[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            // Any target not skipped by a continue sets the flag, including objects whose tag
            // matches no branch, so one hit sound plays per call.
            isPlayHit = true;
        }

        if (isPlayHit)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }
    }

    public void SlowTime()
    {
        if (null == weaponArea)
            return;

        // Dead targets are pruned from weaponArea's list; iterating backward keeps removals from
        // shifting the indices still to be visited.
        for (int i = weaponArea.lst_target.Count - 1; i >= 0; i--)
        {
            UnitData monsterUnit = weaponArea.lst_target[i].GetComponentInParent<UnitData>();

            if (0 >= monsterUnit.hp)
                weaponArea.lst_target.Remove(weaponArea.lst_target[i]);
        }

        // With no live target left, there is no shake and no freeze.
        if (weaponArea.lst_target.Count == 0)
            return;

        if (GlobalUtil.GetUseFreeCamera())
            MainCameraManager.instance.OnSlowTimeShake();
        else
            CameraManager.instance.OnSlowTimeShake();

        StartCoroutine(TimeSleep());
    }


    IEnumerator TimeSleep()
    {
        // Skips when time is already slowed, so a running freeze isn't restarted.
        if (Time.timeScale < 1.0f)
            yield break;

        // Freezes time for five end-of-frame waits, which still complete while timeScale is 0.
        // Time resumes only if timeScale is still 0, so a value set elsewhere in the meantime is
        // kept.
        Time.timeScale = 0.0f;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if (Time.timeScale != 0.0f)
            yield break;
        Time.timeScale = 1.0f;
    }

    #region AI 함수 재정의

    /// <summary>
    /// Same targeting as UpdateAttackDirection, but without the MoveInput check, so the AI always
    /// turns toward a target when one exists.
    /// </summary>
    void AI_UpdateAttackDirection()
    {
        if (autoDirection == false)
        {
            AI_UpdateAttackDirectionManual();
            return;
        }

        if (null == weaponArea)
            return;

        Transform tr = weaponArea.GetShortDistanceTargetTransform(transform, 180.0f);

        if (null == tr)
        {
            tr = weaponArea.GetShortDistanceTargetTransform(transform);

            if (null == tr)
                return;
        }

        Vector3 localDirection = tr.position - transform.position;
        localDirection.y = 0.0f;
        transform.rotation = Quaternion.LookRotation(localDirection, Vector3.up);
    }
    void AI_UpdateAttackDirectionManual()
    {
        if (null == weaponArea)
            return;

        // In manual mode the AI hands facing over to its target controller instead of reading
        // input.
        con.targetCon.UpdateCharacterDirection();
    }
    #endregion
}
