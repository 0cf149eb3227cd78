/*
 * Runs a warrior's normal attack as a chain of up to five animator steps. currentCombo holds the
 * step that is playing, and nextCombo with isNext form a one-slot queue for the step after it.
 * Player control enters through NextCombo, which pays SpAction and sets the animator combo
 * parameter, and BtnAttack refills the queue. AI control starts at step 1 with step 2 already
 * queued, and NextAttack refills the queue after each advance. Each frame the layer-0 state starts
 * a queued step once the clip passes its GetAttackTime fraction, and returns to IDLE when the clip
 * ends.
 */
using UnityEngine;
using System.Collections;

public class PC_State_Attack_Warrior : PC_AbstractState
{
    /// <summary>
    /// Step now playing, 1 to 5; 0 means no step has started, either before activation or because
    /// SpAction refused the first step.
    /// </summary>
    private int			currentCombo;
    /// <summary>
    /// Step that NextCombo moves to when isNext is set.
    /// </summary>
    private int			nextCombo;
    /// <summary>
    /// True while one further step is queued; it holds only one, so BtnAttack drops extra presses
    /// made before the next advance.
    /// </summary>
    private bool		isNext;

    /// <summary>
    /// Child transform named EffectPos, looked up once in Awake; AddEffect parents spawned effects
    /// under it.
    /// </summary>
    private Transform effectPosT;

    public float backHoldAngle = 130f;
    public float backHoldDistance = 5f;
    /// <summary>
    /// When false, facing follows movement input, or the target controller under AI, instead of the
    /// nearest target.
    /// </summary>
    public bool autoDirection = true;

    private void Awake()
    {
        effectPosT = transform.Find("EffectPos");
    }

    public override void ActivateState()
    {
        base.ActivateState();
        // Multiplies rather than assigns, so the value stacks on the current animator speed;
        // DeactivateState sets it back to 1.
        stateMgr.unit.animator.speed *= unitData.attackSpeed;

        // Targets are refreshed before the first facing decision reads them.
        weaponArea.UpdateTargets();
        if (con.IsControll_AI == true)
        {
			// AI enters step 1 without NextCombo, so no SpAction check runs for it. The combo
			// parameter stays at the 0 that DeactivateState leaves, which is the value NextCombo
			// also writes for step 1, and step 2 is queued at once.
			currentCombo	= 1;
			nextCombo		= currentCombo + 1;
			isNext			= true;
			this.AI_UpdateAttackDirection();
        }
        else
        {
			// Player path queues step 1 from 0 and advances at once; if SpAction refuses,
			// currentCombo stays 0 and UpdateCustom sends the unit to IDLE when the playing state
			// ends.
			currentCombo	= 0;
			nextCombo		= currentCombo + 1;
			isNext			= true;
			this.NextCombo();
		}

		// Subscribed here and removed in DeactivateState under the same condition, so the handler
		// is attached only while this state is active.
		if ( con.isAutoChar == false )
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += this.BtnAttack;
    }

    public override void DeactivateState()
    {
        // Reset before the base call, so the next state starts at normal speed whatever multiplier
        // was applied on entry.
        stateMgr.unit.animator.speed = 1f;
        base.DeactivateState();

        currentCombo	= 0;
        nextCombo		= 0;

        animator.SetInteger(hashData.paramCombo, 0);

		if ( con.isAutoChar == false )
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= this.BtnAttack;
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        this.CheckPlayingAniMotion(stateInfo.IsName(GetAttackName()), stateInfo.normalizedTime);

        // Advances only while the current step's clip plays, past its threshold, with a step
        // queued; for step 3 the threshold is 0.8, so a queued step 4 starts once Attack3 is 80%
        // through.
        if (stateInfo.IsName(GetAttackName()) == true &&
            stateInfo.normalizedTime >= GetAttackTime(currentCombo) &&
            isNext == true)
        {
            NextCombo();


			// With AI play on, BtnAttack queues the following step right after NextCombo cleared
			// isNext, so the chain runs on to the maximum count without input.
			if ( con.ai_con.isPlayAI )
				BtnAttack( null );
        }
        else
        {
			// Also covers currentCombo outside 1..5. GetAttackName then gives an empty name that
			// matches no state, and GetCurrentCombo returns 0, so the unit still goes to IDLE once
			// whatever state is playing reaches normalized time 1.
			if ( stateInfo.IsName(GetAttackName()) == true || GetCurrentCombo( currentCombo ) == 0 )
			{
				if ( stateInfo.normalizedTime >= 1f )
				{
					con.IsBTypeAttack = false;
					stateMgr.SetState(E_PC_State.IDLE);
				}
			}
            else if (stateInfo.IsName(GetAttackName()) == true &&
                     stateInfo.normalizedTime >= 1f)
            {
                con.IsBTypeAttack = false;
				stateMgr.SetState(E_PC_State.IDLE);
            }
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        if ( con.m_EffectHitObj.activeSelf == false )  // 타격 이펙트가 활성화 되어있지 않을 때.
            StartCoroutine( _Hiteffect( ) );
        
        // The attacker's unitData computes damage against this unit; each int cast below truncates
        // the float, and the UI and HitDamage all get that truncated value.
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
        // With a maximum of 5 and currentCombo 4, one press queues step 5 and later presses do
        // nothing; a press at step 5 is ignored.
        if (currentCombo >= unitData.GetNormalAttackMaxCount() || isNext == true)
            return;

        nextCombo = currentCombo + 1;
        isNext = true;
    }

    /// <summary>
    /// Maps a step to its animator state hash; any other value logs a warning and returns 0, which
    /// UpdateCustom treats as no attack step.
    /// </summary>
    int GetCurrentCombo(int combo)
    {
        switch (combo)
        {
            case 1: return stateMgr.unit.hashData.stateAttack01;
            case 2: return stateMgr.unit.hashData.stateAttack02;
            case 3: return stateMgr.unit.hashData.stateAttack03;
            case 4: return stateMgr.unit.hashData.stateAttack04;
			case 5: return stateMgr.unit.hashData.stateAttack05;
		}

        LogMgr.LogWarning(LogEnum.Default, "no hash");
        return 0;
    }

    /// <summary>
    /// State names for steps 1 to 5, matched on layer 0 with IsName; other steps give an empty name
    /// that matches no state.
    /// </summary>
    string GetAttackName()
    {
        switch (currentCombo)
        {
            case 1: return "Attack1";
            case 2: return "Attack2";
            case 3: return "Attack3";
            case 4: return "Attack4";
			case 5: return "Attack5";
		}

		return string.Empty;
	}

    /// <summary>
    /// Consumes the queue. If SpAction refuses, the queue is cleared and currentCombo is kept, so
    /// UpdateCustom ends the attack when that clip finishes.
    /// </summary>
    void NextCombo()
    {
        if (isNext == true)
        {
            if (unitData.SpAction(E_PC_State.ATTACK) == false)
            {
                isNext = false;
                return;
            }

            UpdateAttackDirection();

            // Step 1 is written as 0, the same value that DeactivateState and the AI entry path
            // leave; later steps are written as their own number.
            if ( nextCombo == 1 )
                animator.SetInteger(hashData.paramCombo, 0);
            else
                animator.SetInteger(hashData.paramCombo, nextCombo);
            currentCombo = nextCombo;
        }
        // Cleared on every path, so each queued step is consumed once.
        isNext = false;
    }

    /// <summary>
    /// Fraction of the clip's normalized time after which a queued step may start; any value
    /// without a case returns 0, so the time check passes at once.
    /// </summary>
    float GetAttackTime(int combo)
    {
        switch (combo)
        {
            case 1: return 0.6f;
            case 2: return 0.6f;
            case 3: return 0.8f;
            case 4: return 0.7f;
			case 5: return 0.6f;

			case 6: return 0.6f;
			case 7: return 0.8f;
			case 8: return 0.7f;
        }

		return 0f;
	}

    /// <summary>
    /// Value that AttackEnemys passes to weaponArea.GetTargets for each step; values without a case
    /// get 160.
    /// </summary>
    float GetAttackAngle(int combo)
    {
        switch (combo)
        {
            case 1: return 180;
            case 2: return 180;
            case 3: return 120;
            case 4: return 240;
            case 5: return 140;

			case 6: return 140;
			case 7: return 90;
			case 8: return 240;
		}

		return 160;
	}

    void UpdateAttackDirection()
    {
        if (autoDirection == false)
        {
            UpdateAttackDirectionManual();
            return;
        }
        
        if (weaponArea == null)
            return;

		if ( con.MoveInput( ) == true )	// 유저가 이동시에는 공격 회전을 하지 않음.
			return;

		// Tries the nearest target with 180 passed first, then the nearest without it; with
		// neither, facing is left unchanged.
		Transform targetT = weaponArea.GetShortDistanceTargetTransform(transform, 180f);
        if (targetT == null)
        {
            targetT = weaponArea.GetShortDistanceTargetTransform(transform);
            if (targetT == null)
                return;
        }
        
        Vector3 direction = (targetT.position - transform.position);
        // Zeroing the height keeps the turn to yaw only, so a target above or below does not tilt
        // the unit.
        direction.y = 0f;
        transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
    }

    void UpdateAttackDirectionManual()
    {
        if (weaponArea == null)
            return;

        // A zero input is skipped because it gives no direction to look along; otherwise the
        // input's x and y map to world x and z.
        Vector2 direction = stateMgr.unit.GetInputDirection();
        if (direction == Vector2.zero)
            return;

        transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y), Vector3.up);
    }

    public void AttackEffects(int combo)
    {
        // Skipped while the B-type flag is set, so normal-attack effects do not play during a
        // charged attack.
        if ( con.IsBTypeAttack == true )
            return;

		AddEffect( combo );
	}

	public void AddEffect(int combo)
	{
		// The effect follows currentCombo and spawns only for steps from 1 up to the unit's
		// maximum count.
		if ( currentCombo == 0 || currentCombo > unitData.GetNormalAttackMaxCount() )
			return;

		AddEffect( GetEffectType( ) );
	}

	void AddEffect( EffectType type )
	{
		// A null fetch spawns nothing. The local pose is reset to the EffectPos origin first, so
		// the per-step position, rotation and scale below are set from that origin.
		GameObject obj = EffectManager.instance.Fetch( type );

        if (null != obj)
        {
            obj.transform.parent = effectPosT.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            EffectPosition(obj);
            EffectRotation(obj);
            EffectScale(obj);
        }
	}

	/// <summary>
	/// Steps 4 and 5 have their own effects; all other steps share the generic one.
	/// </summary>
	EffectType GetEffectType( )
	{
		switch ( currentCombo )
		{
            case 4: return EffectType.PLAYER_ATTACK_04;
			case 5: return EffectType.WARRIOR_ATTACK_5;
		}

		return EffectType.PLAYER_ATTACK;
	}

	void EffectPosition(GameObject obj)
	{
		// Only step 5 moves the effect, 0.59 up along local y; other steps stay at the origin.
		switch (currentCombo)
		{
			case 5:
                obj.transform.localPosition = new Vector3(0, 0.59f, 0f);
                break;
        }
	}

	void EffectRotation(GameObject obj)
	{
		// Steps outside 1..5 keep the identity rotation set in AddEffect.
		switch (currentCombo)
		{
			case 1:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(-76.9f, -120.6f, 156.2f));
				break;
			case 2:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(88.5f, 108f, 69f));
				break;
			case 3:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(1.6f, -92.5f, -60f));
				break;

			case 4:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				break;

			case 5:
				obj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -93.4f, 0f));
				break;
		}
	}

	void EffectScale(GameObject obj)
	{
		// Steps 1 to 3 are enlarged; any other step gets scale 1.
		switch (currentCombo)
		{
			case 1:
				obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				break;
			case 2:
				obj.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
				break;
			case 3:
				obj.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
				break;
			default:
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				break;
		}
	}

	public void PlaySoundFx()
	{
		// Step 1 and step 5 both play ATTACK_1, step 2 plays ATTACK_2, step 3 plays ATTACK_4 and
		// step 4 plays ATTACK_5; other steps play nothing.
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
		else if ( currentCombo == 4 )
		{
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.ATTACK_5, false ) );
		}
		else if ( currentCombo == 5 )
		{
			SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.ATTACK_1, false ) );
		}
	}

    public void AttackEnemys()
    {
        if (weaponArea == null)
            return;

        float angle = GetAttackAngle(currentCombo);
        bool isHitted = false;
        GameObject[] targets = weaponArea.GetTargets(angle);
        // One hit record is built per swing and stamped with the step; its obj field is set again
        // before each target's message.
        Hit_Data hitData = new Hit_Data(unitData, null,0,false);
        hitData.combo = currentCombo;

        for (int i = 0; i < targets.Length; ++i)
        {
            // Enemy-tagged objects are either monsters, whose parent gets Hit, or player units,
            // which get Hit on the object itself; dead or evading ones are skipped and do not
            // count as hit.
            if (targets[i].tag == "Enemy")
            {
                MonsterStateManager monster = targets[i].GetComponentInParent<MonsterStateManager>();
                if (monster != null)
                {
                    if (monster.curState == E_MonsterState.DIE)
                        continue;

                    if (monster.unit.unitData.CheckAvoid() == true)
                        continue;


                    hitData.obj = targets[i];
                    targets[i].transform.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    PC_StateManager user = targets[i].GetComponentInParent<PC_StateManager>();
                    if (user == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name );
                        continue;
                    }

                    if (user.state == E_PC_State.DIE)
                        continue;

                    if (user.unit.unitData.CheckAvoid() == true)
                        continue;

                    hitData.obj = targets[i];
                    targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
                }
                
                isHitted = true;
            }
            else if (targets[i].tag.CompareTo("Gadget") == 0)
            {
                // Gadgets get Hit without death or evasion checks and do not count toward the hit
                // sound.
                hitData.obj = targets[i];
                targets[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
            }
            else if ( targets[i].tag == "Player" )
            {
                // A Player-tagged object without a PC_StateManager is only logged.
                PC_StateManager user = targets[i].GetComponentInParent<PC_StateManager>();
                if ( user == null )
                {
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", targets[i].transform.parent.name );
				}
                else
                {
                    if ( user.state == E_PC_State.DIE )
                        continue;

                    if ( user.unit.unitData.CheckAvoid( ) == true )
                        continue;

                    hitData.obj = targets[i];
                    targets[i].SendMessage( "Hit", hitData, SendMessageOptions.DontRequireReceiver );

                    isHitted = true;
                }
            }
        }

        // One hit sound per swing, however many targets were struck.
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
        for(var i = 0; i < weaponArea.lst_target.Count; ++i)
        {
            var unitData = weaponArea.lst_target[i].GetComponentInParent<UnitData>();
            if(0 >= unitData.hp)
            {
                // Decrementing i after Remove revisits the slot the next element moved into, so
                // dead entries in a row are all removed.
                weaponArea.lst_target.Remove( weaponArea.lst_target[i] );
                --i;
            }
        }
        // With no live targets left there is no shake and no pause.
        if(0 >= weaponArea.lst_target.Count)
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
        // A time scale already below 1 means another slowdown or pause is active, so this one is
        // not stacked on it.
        if (Time.timeScale < 1f)
            yield break;

        Time.timeScale = 0f;

        // WaitForEndOfFrame still advances while the time scale is 0, so the freeze lasts five
        // rendered frames.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Restores 1 only if nothing else changed the scale during the wait.
        if (Time.timeScale != 0)
            yield break;

        Time.timeScale = 1f;
    }

    #region 오토
    public override void AI_ActivateState()
    {
        base.AI_ActivateState();
        // The AI path scales animator speed by the magnification's attack speed, not
        // unitData.attackSpeed; AI_DeactivateState resets it to 1.
        stateMgr.unit.animator.speed *= stateMgr.unit.magnification.attackSpeed;

       
            currentCombo	= 1;
            nextCombo		= currentCombo + 1;
            isNext			= true;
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

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(GetAttackName()) == true &&
            stateInfo.normalizedTime >= GetAttackTime(currentCombo) &&
            isNext == true)
        {
            NextCombo();
            // NextAttack queues the following step right after it is entered, so the AI chain runs
            // to the maximum count unless SpAction refuses a step.
            NextAttack();
        }
        else
        {

            if (stateInfo.IsName(GetAttackName()) == true ||
                GetCurrentCombo(currentCombo) == 0 )
            {
                if (stateInfo.normalizedTime >= 1f)
                {
                    con.IsBTypeAttack = false;
                    stateMgr.SetState(E_PC_State.IDLE);
                }
            }

        }
    }

    /// <summary>
    /// Same queue rule as BtnAttack, called from the AI update.
    /// </summary>
    void NextAttack()
    {
        if (currentCombo >= unitData.GetNormalAttackMaxCount() || isNext == true)
            return;

        nextCombo = currentCombo + 1;
        isNext = true;
    }

    /// <summary>
    /// Same target search as UpdateAttackDirection, but it turns even while movement input is
    /// present.
    /// </summary>
    void AI_UpdateAttackDirection()
    {
        if (autoDirection == false)
        {
            AI_UpdateAttackDirectionManual();
            return;
        }

        if (weaponArea == null)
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

    void AI_UpdateAttackDirectionManual()
    {
        if (weaponArea == null)
            return;

        // In manual mode under AI, facing is handed to the target controller.
        con.targetCon.UpdateCharacterDirection();
    }
    #endregion
}
