/*
 * Runs an archer's charged (B-type) attack as up to three animator steps driven by the charge
 * button. Entry starts step 1 at once through NextCombo, which turns toward the nearest target,
 * writes the step to the B-type combo parameter and checks the combo cooldown. BtnAttack queues
 * one more step, and that step starts when the current clip passes its GetAttackTime fraction.
 * When a clip ends, the charge cooldown is saved with the current time and the unit returns to
 * IDLE. BTypeAttackEnemys sends plain hits on step 1 and knockdown hits from step 2.
 */
using UnityEngine;
using System.Collections;

public class PC_State_BTypeAttack_Archer : PC_AbstractState
{
    /// <summary>
    /// Step playing, 1 to 3; NextCombo sets it to 1 on entry.
    /// </summary>
    private int currentCombo;
    private int nextCombo;
    /// <summary>
    /// One-slot queue flag; NextCombo clears it after each advance, so at most one extra step
    /// waits.
    /// </summary>
    private bool isNext;

    /// <summary>
    /// EffectPos child found in Awake; AddEffect parents spawned effects under it.
    /// </summary>
    private Transform effectPosT;

    /// <summary>
    /// Read by GetBackHoldTarget: the unit must be at least this many degrees from the target's
    /// forward and closer than backHoldDistance.
    /// </summary>
    public float backHoldAngle = 130f;
    public float backHoldDistance = 5f;
    public bool autoDirection = true;

    private void Awake()
    {
        effectPosT = transform.Find("EffectPos");
    }

    public override void ActivateState()
    {
        base.ActivateState();

        // No SpAction check gates entry; step 1 starts at once with the B-type parameter set to 1.
        currentCombo = 0;
        nextCombo = currentCombo + 1;
        isNext = true;
        NextCombo();


		// The button handler exists only while this state is active; DeactivateState removes it
		// under the same condition.
		if ( con.isAutoChar == false )
			UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick += this.BtnAttack;

        // Reports the charge attack to the tutorial; DeactivateState turns the tutorial's success
        // check off again.
        if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
        {
            TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.CHARGE_ATTACK);
        }
    }

    public override void DeactivateState()
    {
        stateMgr.unit.animator.speed = 1f;
        base.DeactivateState();
        currentCombo = 0;
        nextCombo = 0;
        animator.SetInteger(hashData.paramBTypeCombo, 0);

		if ( con.isAutoChar == false )
			UI_Buttons.GetEventListener(E_BUTTONS.CHARGE).onClick -= this.BtnAttack;

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
        {
            TutorialManager.instance.SuccessCheckOff();
        }
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        this.CheckPlayingAniMotion(stateInfo.IsName(GetCurrentComboName(currentCombo)), stateInfo.normalizedTime);

        // For step 2 the threshold is 0.7, so a queued step 3 begins once Attack2_1 is 70%
        // through.
        if (stateInfo.IsName(GetCurrentComboName(currentCombo)) == true &&
            stateInfo.normalizedTime >= GetAttackTime(currentCombo) &&
            isNext == true)
        {
            NextCombo();
        }
        else
        {
			if ( stateInfo.IsName(GetCurrentComboName(currentCombo)) == true || GetCurrentCombo( currentCombo ) == 0 )
			{
				if ( stateInfo.normalizedTime >= 1f )
				{
                    con.IsBTypeAttack = false;
                    // The charge button's cooldown starts when the last played step finishes,
                    // stamped with Time.time.
                    NetworkData.UserInfo.instance.SaveButtonCoolTimeInfo(E_BUTTONS.CHARGE, unitData.GetChargeCoolTime(), Time.time);
					stateMgr.SetState(E_PC_State.IDLE);
				}
			}
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        if ( con.m_EffectHitObj.activeSelf == false )  // 타격 이펙트가 활성화 되어있지 않을 때.
            StartCoroutine( _Hiteffect( ) );
        
        // The attacker's unitData computes damage against this unit; it is truncated to int before
        // being shown and applied.
        float damage = hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        animator.SetFloat(hashData.paramDamage, GetDamageState((int)damage));

        var raceDamage = hitData.unitData.GetRaceDamage((int)damage,unitData);
        stateMgr.unit.UIRaceDamage(raceDamage);

        unitData.HitDamage((int)damage);

        stateMgr.unit.UpdateUIDamage((int)damage);

        // Player-controlled units always raise the damage event; auto units raise their own
        // variant only in story stages.
        if ( con.isAutoChar == false )
        {
            var evt = EventManager.instance.CreateEventRegister( (int)EventEnum.BATTLE, (int)BattleEnum.DAMAGED_BY_ENEMY_BASIC_ATTACK_SUCCEED, EventManager.eEventDisseminate.None );
            evt.event_param.param = gameObject;
        }
        else
        {
            if ( Main.stageType == E_StageEventType.STORY )
            {
                var evt = EventManager.instance.CreateEventRegister( (int)EventEnum.BATTLE, (int)BattleEnum.DAMAGED_BY_ENEMY_BASIC_ATTACK_SUCCEED_IN_AUTO_MODE, EventManager.eEventDisseminate.None );
                evt.event_param.param = gameObject;
            }
        }

        // At zero or below, DIE is entered at once and Die is invoked two seconds later.
        if (0 >= unitData.hp)
        {
			stateMgr.SetState( E_PC_State.DIE );
            Invoke("Die", 2f);
        }
    }

    void BtnAttack(GameObject obj)
    {
        // The limit is GetBTypeComboMaxCount, e.g. a max of 3 allows queuing up to step
        // 3.
        if (currentCombo >= unitData.GetBTypeComboMaxCount() || isNext == true)
            return;
        
        // A second press before the queued step starts is ignored by the isNext check above.
        nextCombo = currentCombo + 1;
        isNext = true;
            
    }

    /// <summary>
    /// Full state paths checked with IsName; other steps give an empty name that matches no state.
    /// </summary>
    string GetCurrentComboName(int _combo)
    {
        switch (_combo)
        {
            case 1: return "Attack.Attack1_1";
            case 2: return "Attack.Attack2_1";
            case 3: return "Attack.Attack3_1";
        }

        return string.Empty;
    }

    /// <summary>
    /// Hash lookup for steps 1 to 3; anything else logs a warning and returns 0, which lets
    /// UpdateCustom fall through to IDLE.
    /// </summary>
    int GetCurrentCombo(int combo)
    {
        switch (combo)
        {
            case 1: return stateMgr.unit.hashData.stateBAttack01;
            case 2: return stateMgr.unit.hashData.stateBAttack02;
            case 3: return stateMgr.unit.hashData.stateBAttack03;
        }

        LogMgr.LogWarning(LogEnum.Default, "no hash");
        return 0;
    }

    /// <summary>
    /// No resource check here. Each advance turns toward the target, writes the step number
    /// unchanged to the B-type parameter and passes it to CheckComboCoolTime.
    /// </summary>
    void NextCombo()
    {
        if ( isNext == true )
        {
            UpdateAttackDirection();
            animator.SetInteger(hashData.paramBTypeCombo, nextCombo);
            currentCombo = nextCombo;
            stateMgr.unit.CheckComboCoolTime(nextCombo);
        }
        isNext = false;
    }

    /// <summary>
    /// Clip fractions after which a queued step may start; steps without a case get 0, so the check
    /// passes at once.
    /// </summary>
    float GetAttackTime(int combo)
    {
        switch (combo)
        {
            case 1: return 0.6f;
            case 2: return 0.7f;
            case 3: return 0.5f;
        }

        return 0f;
    }

    /// <summary>
    /// Value passed to weaponArea.GetTargets; step 3 uses 360, and steps without a case get 160.
    /// </summary>
    float GetAttackAngle(int combo)
    {
        switch (combo)
        {
            case 1: return 140;
            case 2: return 140;
            case 3: return 360;
        }

        return 160;
    }

    /// <summary>
    /// Skipped while moving. The nearest target with 180 passed is tried first, then any nearest
    /// one, and height is zeroed so the turn is yaw only.
    /// </summary>
    void UpdateAttackDirection()
    {
        if (weaponArea == null)
            return;

		if ( con.MoveInput( ) == true )	// 유저가 이동시에는 공격 회전을 하지 않음.
			return;

		Transform targetT = weaponArea.GetShortDistanceTargetTransform(transform, 180f);
        if (targetT == null)
        {
            targetT = weaponArea.GetShortDistanceTargetTransform(transform);
            if (targetT == null)
                return;
        }
        
        Vector3 direction = (targetT.position - transform.position);
        direction.y = 0f;
        transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
    }

    void UpdateAttackDirectionManual()
    {
        if (weaponArea == null)
            return;

        // A zero input is skipped because it gives no direction; otherwise the input's x and y map
        // to world x and z.
        Vector2 direction = stateMgr.unit.GetInputDirection();
        if (direction == Vector2.zero)
            return;

        transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y), Vector3.up);
    }

    /// <summary>
    /// Refreshes targets and returns the nearest one only when this unit stands behind it and
    /// close. Directly behind, the vector from target to unit points against the target's forward,
    /// giving angle 180, which is at least 130; at distance 3, which is under 5, the target is
    /// returned. Beside it, at angle 90, the result is null.
    /// </summary>
    private Transform GetBackHoldTarget()
    {
        if (weaponArea == null)
            return null;

        weaponArea.UpdateTargets();
        Transform targetT = weaponArea.GetShortDistanceTargetTransform(transform);
        if (targetT == null)
            return null;

        float angle = Vector3.Angle(transform.position - targetT.position, targetT.forward);
        float distance = Vector3.Distance(transform.position, targetT.position);
        if (backHoldAngle > angle || distance >= backHoldDistance)
            return null;

        return targetT;

    }

    public void AttackEffects(int combo)
	{
        // Runs only while the B-type flag is set.
        if ( con.IsBTypeAttack == false )
            return;
        
        AddEffect(currentCombo);
	}

    public void AddEffect(int combo)
    {
        // Steps 1 and 2 have effects; step 3 spawns none.
        switch (currentCombo)
        {
            case 1:
                AddEffect(EffectType.ARCHER_ATK003);
                break;
            case 2:
                AddEffect(EffectType.ARCHER_ATK004);
                break;
        }
    }

    void AddEffect(EffectType type)
    {
        // A null fetch does nothing; otherwise the effect sits 0.5 below EffectPos with identity
        // rotation.
        GameObject obj = EffectManager.instance.Fetch( type );
        if (null != obj)
        {
            obj.transform.parent = effectPosT.transform;
            obj.transform.localPosition = new Vector3(0, -0.5f, 0);
            obj.transform.localRotation = Quaternion.identity;
        }
    }

	/// <summary>
	/// Works relative to the current pose, multiplying the rotation and adding to the position, so
	/// each call builds on the one before.
	/// </summary>
	void EffectTransRotation(GameObject obj)
	{
		switch (currentCombo)
		{
			case 1:
				obj.transform.localRotation *= Quaternion.Euler(new Vector3(19.2f, -148f, -177.5f));
				break;
			case 2:
				obj.transform.localPosition = obj.transform.localPosition + new Vector3(0, -0.5f, 0);
				break;
			case 3:
				obj.transform.localPosition = obj.transform.localPosition + new Vector3(0, 1.2f, 0);
				obj.transform.localRotation *= Quaternion.Euler(new Vector3(90f, -90f, 0));
				break;
		}
	}

	public void PlaySoundFx()
	{
		// Step 1 plays ATTACK_1, step 2 plays ATTACK_2 and step 3 plays ATTACK_4; other steps play
		// nothing.
		if ( currentCombo == 1 )
		{
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.ATTACK_1, false ) );
		}
		else if ( currentCombo == 2 )
		{
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.ATTACK_2, false ) );
		}
		else if ( currentCombo == 3 )
		{
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.ATTACK_4, false ) );
		}
	}

    public void BTypeAttackEnemys()
    {
        if (weaponArea == null)
            return;

        float angle = GetAttackAngle(currentCombo);
        bool isHitted = false;
        GameObject[] targets = weaponArea.GetTargets(angle);
        Hit_Data hitData = new Hit_Data(unitData, null,0,false);
        hitData.combo = currentCombo;

        for (int i = 0; i < targets.Length; ++i)
        {
            if (targets[i].tag == "Enemy")
            {
                MonsterStateManager monster = targets[i].GetComponentInParent<MonsterStateManager>();
                if (monster != null)
                {
                    if (monster.curState == E_MonsterState.DIE)
                        continue;

                    hitData.obj = targets[i];
                    // Step 1 sends Hit to the monster's parent; later steps set isKnock to 2 and
                    // send KnockDownHit instead.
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
                    // A missing PC_StateManager is only logged and the message is still sent; dead
                    // players are skipped.
                    PC_StateManager user = targets[i].GetComponentInParent<PC_StateManager>();
                    if (user == null)
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].name);
                    else if (user.state == E_PC_State.DIE)
                        continue;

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

            // Set for every target that reaches this point, whatever its tag, so the hit sound
            // plays if any target was not skipped as dead.
            isHitted = true;
        }

        if (isHitted == true)
        {
            SoundManager.instance.PlaySFX( SoundManager.instance.LoadFromGroup( "Hit" ) );
		}
    }

    public void SlowTime()
    {
        if (weaponArea == null)
            return;

        //  클리어했던 몬스터는 리스트에서 삭제하여 불필요한 연산을 줄인다
        for (var i = 0; i < weaponArea.lst_target.Count; ++i)
        {
            var unitData = weaponArea.lst_target[i].GetComponentInParent<UnitData>();
            if (0 >= unitData.hp)
            {
                // Decrementing i revisits the slot the next element moved into after Remove.
                weaponArea.lst_target.Remove(weaponArea.lst_target[i]);
                --i;
            }
        }
        // No live targets means no shake and no pause.
        if (0 >= weaponArea.lst_target.Count)
        {
            return;
        }

        if (GlobalUtil.GetUseFreeCamera() == true)
            MainCameraManager.instance.OnSlowTimeShake();
        else
            CameraManager.instance.OnSlowTimeShake();

        StartCoroutine(TimeSleep());
    }

    IEnumerator TimeSleep()
    {
        // An active slowdown or pause below scale 1 is not stacked on.
        if (Time.timeScale < 1f)
            yield break;

        Time.timeScale = 0f;

        // These waits advance even at time scale 0, so the freeze lasts five rendered frames.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Restores 1 only if nothing else changed the scale meanwhile.
        if (Time.timeScale != 0)
            yield break;

        Time.timeScale = 1f;
    }
}
