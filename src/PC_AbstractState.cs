/*
 * Base component for player-character states. Each state reaches its unit's animator, hash data,
 * weapon area, unit data, controller and nav agent through the PC_StateManager in stateMgr.
 * Subclasses override ActivateState, DeactivateState and UpdateCustom. The base versions write the
 * current state into the animator's main-state integer, notify the AI controller when there is
 * one, and reset isPlayAniMotion on exit. Shared helpers cover weapon-area hits with a knock roll,
 * turning to face the nearest enemy for a charge attack, effect colliders, death bookkeeping,
 * skill-to-state mapping, and detecting when a state's animation has begun.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PC_AbstractState : MonoBehaviour
{
	/// <summary>
	/// Owning state manager. Start and every protected property dereference it, so it must be
	/// assigned before Start runs.
	/// </summary>
	public PC_StateManager stateMgr;
	/// <summary>
	/// Cached from stateMgr.unit in Start and null until then. ActivateState, DeactivateState, Die,
	/// ChargeAttackDirection and _Hiteffect read it, so an override of Start must call base.Start.
	/// </summary>
	protected PlayerUnitController2	con;
	
	/// <summary>
	/// These accessors are not cached: each read goes through stateMgr.unit, so they always reflect
	/// the unit the manager holds at that moment.
	/// </summary>
	protected Animator animator 
	{
		get {return stateMgr.unit.animator;}
	}
	protected PlayerHashData hashData
	{
		get {return stateMgr.unit.hashData;}
	}
	protected EffectObjectList effects 
	{
		get {return stateMgr.effects;}
	}
	protected UnitWeaponArea weaponArea 
	{
		get {return stateMgr.unit.weaponArea;}
	}
	protected UnitData unitData
	{
		get {return stateMgr.unit.unitData;}
	}
	protected CharacterController unitCon
	{
		get {return stateMgr.unit.controller;}
	}
	protected UnityEngine.AI.NavMeshAgent navMeshAgent
	{
		get {return stateMgr.unit.nav;}
	}

	/// <summary>
	/// A single 0.2 second wait created in Awake and yielded by every _Hiteffect run, so repeated
	/// hits reuse one object instead of allocating a new one each time.
	/// </summary>
	public WaitForSeconds m_Hit10fSecond;

	public bool								isPlayAniMotion = false;	// 현재 모션이 재생되기 시작했으면 true, 아니면 false

	void Awake()
	{
		m_Hit10fSecond = new WaitForSeconds(0.2f);
	}

	public virtual void Start(){
		con = stateMgr.unit;
	}
		
	/// <summary>
	/// The skill-id overload does nothing in the base class and does not fall through to the
	/// parameterless ActivateState, so subclasses that need the animator and AI setup must do it
	/// themselves.
	/// </summary>
	public virtual void ActivateState(int skillId)
	{
	}

	/// <summary>
	/// Writes the manager's current state into the animator, so stateMgr.state must already hold
	/// the state being entered when this is called.
	/// </summary>
	public virtual void ActivateState()
	{
		// 반드시 먼저 셋을 해주어야 부울리언 값이 바뀌기 때문에 첫 프레임이 꼬이는 일이 없다.
		animator.SetInteger(hashData.paramMainState, (int)stateMgr.state);

		// ai_con is optional; units without it skip the AI notifications here and in
		// DeactivateState.
		if (null != con.ai_con) {
			con.ai_con.SetStartState (stateMgr.state);
		}
	}

	public virtual void DeactivateState()
	{
		// Clearing the flag lets CheckPlayingAniMotion detect the start of the next state's motion
		// instead of staying latched from this one.
		isPlayAniMotion = false;

		if (null != con.ai_con) {
			con.ai_con.SetPlayAniMotion (false);
			con.ai_con.SetEndState (stateMgr.state);
		}
	}
	
	/// <summary>
	/// The base reaction only registers a Character Damage event; hitData is not read here, and
	/// overrides decide any further reaction.
	/// </summary>
	public virtual void StateHit(Hit_Data hitData)
	{
		EventManager.instance.CreateEventRegister( (int)eEventKind.Character, (int)eCharacterEvent.Damage);
	}

	public virtual void UpdateCustom(){}
	
	// 구조체 관련
	public virtual bool Action(System.Tuple<GameObject, UnitData> tuple) 
	{
		return false;
	}
	
	public virtual bool Action(Hit_Data hitData)
	{
		return false;
	}

	public virtual void Move(){}
	
	public virtual void ResetSpeed()
	{
	}

	public virtual void StateAddHP(int _value,bool isskill)
	{
		stateMgr.unit.AddHP(isskill,_value);
	}

	/// <summary>
	/// Fetches the skill's effect from the NORMAL pool and then activates it at vec and rot. Unlike
	/// GetSkillEffect_Character, the fetched object is not checked or returned.
	/// </summary>
	public void Skill_Effect(int skillid,Vector3 vec,Quaternion rot)
	{
		unitData.FetchPrefab(skillid, eEffectPoolID.NORMAL);
		unitData.SetActiveSkill(skillid,vec,rot);
	}

	/// <summary>
	/// Returns the pooled effect, or null when the pool yields none, in which case activation is
	/// skipped. fxChildIndex and isFinish are passed straight through to SetActiveSkill_Character.
	/// </summary>
	public GameObject GetSkillEffect_Character(int skillid,Vector3 vec,Quaternion rot,int fxChildIndex = 0,bool isFinish = false)
	{
		GameObject			g = this.unitData.FetchPrefab(skillid, eEffectPoolID.NORMAL);
		if( null != g )
		{
			this.unitData.SetActiveSkill_Character(skillid,vec,rot,true,fxChildIndex,isFinish);
		}
		
		return g;
	}

	public virtual void StateOnTriggerEnter(Collider collider_)
	{
	}

	public void Attack(float angle, int skillid)
	{
		// Skill ids missing from the unit's dic_skillInfo produce no hit and no sound at all.
		if (!unitData.dic_skillInfo.ContainsKey(skillid))
		{
			return;
		}

		// Targets come from the weapon area filtered by angle; one Hit_Data is built for the skill
		// and sent to every one of them.
		GameObject[] taget = stateMgr.unit.weaponArea.GetTargets(angle);
		bool play_sound = false;

		Hit_Data hit_data = new Hit_Data(unitData, gameObject, skillid, false);


		// 기절여부 확인
		if (skillid != 0)
		{
			TableDataSkillInfo data_ = TableManager.instance.tableDataSkillInfo.GetData(skillid);
			if( data_ != null )
			{
				int knockPer = unitData.dic_skillInfo[skillid].isKnockPer;
				// Random.Range with integers excludes the upper bound, so rndVal is 1 to 100 and
				// knockPer acts as a percentage. With knockPer 30, rolls 1 to 30 apply the skill's
				// isKnock (a 30% chance); knockPer 0 never applies it and 100 always does.
				int rndVal = UnityEngine.Random.Range(1, 101);
				int isKnock = 0;
				if (rndVal <= knockPer)
				{
					isKnock = unitData.dic_skillInfo[skillid].isKnock;
				}
				hit_data.isKnock = isKnock;
			}
		}

		for(int i=0; i<taget.Length; i++)
		{
			// A nonzero isKnock sends KnockDownHit instead of Hit. The message goes to each
			// target's parent transform, so targets need a parent, and DontRequireReceiver lets
			// objects without a handler be skipped silently.
			if (hit_data.isKnock == 0)
			{
				taget[i].transform.parent.SendMessage("Hit", hit_data, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				taget[i].transform.parent.SendMessage("KnockDownHit", hit_data, SendMessageOptions.DontRequireReceiver);
			}
			
			play_sound = true;
		}

		// The hit sound plays once per Attack call, and only when at least one target was found.
		if (play_sound == true)
		{
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0.0f);
		}
	}


	// 차지공격시 타겟방향회전
	// 공격범위에 있는 사람중 가까운 사람에게 y축 회전을 시켜준다.
	public Vector3 ChargeAttackDirection(float mindis, float maxdis)
	{
		// Every early return gives Vector3.zero and leaves the facing unchanged: when there is no
		// weapon area, when there is movement input, when no enemy is found, or when
		// CheckEnabledAttack returns 1.
		Vector3 ret = new Vector3(0.0f, 0.0f, 0.0f);
		if (weaponArea == null)
		{
			return ret;
		}
		if (con.MoveInput() == true)
		{
			return ret;
		}

		if (con.targetCon.SearchEnemy() != null)
		{
			// targetEnemy is replaced by the nearest enemy before the range check, so it stays
			// changed even when the check then returns 1.
			con.targetCon.targetEnemy = con.targetCon.FindNearEnemy();
			Transform target_transform;
			int return_value = con.targetCon.CheckEnabledAttack(con.targetCon.targetEnemy, mindis, maxdis);
			if (return_value != 1)
			{
				target_transform = con.targetCon.targetEnemy.transform;
			}
			else
			{
				return ret;
			}
		}
		else
		{
			return ret;
		}
		
		// Zeroing y limits the rotation to a turn around the vertical axis, even when the enemy
		// stands higher or lower.
		Vector3 look_vector = con.targetCon.targetEnemy.transform.position - transform.position;
		look_vector.y = 0.0f;


		transform.rotation = Quaternion.LookRotation(look_vector, Vector3.up);
		return con.targetCon.targetEnemy.transform.position;
	}
	/// <summary>
	/// Spawns an effect through EffectManager at _pos and _rot. With _hitProcess false the effect
	/// is only shown; otherwise its NormalAttackCollider, if it has one, is armed with hitData, the
	/// unit's target tag and _delaytime (0.1 seconds by default).
	/// </summary>
	public void AddEffectCollider(EffectType _effecttype, Hit_Data hitData, Vector3 _pos, Quaternion _rot, float _delaytime = 0.1f, bool _hitProcess = true)
	{
		GameObject _effect = EffectManager.instance.Fetch(_effecttype, _pos,_rot);

		if (_effect == null)
		{
			LogMgr.LogWarning( LogEnum.Default,"EffectType.MACHO_BTYPEATTACK_1 NOT file");
			return ;
		}

		// 데미지는 입히지 않도록설정
		if(!_hitProcess)
		{ return ; }

		// 데드타임이 끝나면 collider가 발동.
		NormalAttackCollider	atkcol	= _effect.GetComponent<NormalAttackCollider>();

		if( null != atkcol ) {
			atkcol.Initialize_Single(hitData, con.unitData.GetTargetTag_String(),_delaytime);
		}
	}

	/// <summary>
	/// Coroutine to run with StartCoroutine. It shows the monster-hit effect at con.effectPos,
	/// waits the shared 0.2 seconds, then hides the hit object and, when one exists, the barrier
	/// hit object.
	/// </summary>
	public IEnumerator _Hiteffect(){
		con.SetHitEffect(EffectType.MONSTER_HIT, con.effectPos);
		yield return m_Hit10fSecond; 
		con.m_EffectHitObj.SetActive(false); 

		if (con.m_EffectBarrierHitObj != null)
		{
			con.m_EffectBarrierHitObj.SetActive(false);
		}

	}

	/// <summary>
	/// Maps a skill id to the state that plays it. Each state covers six ids, two skill families at
	/// levels 1 to 3; for example, SHORT_ANGER_SWORD2 gives SKILL_ONESWORDCUT. Any other id,
	/// including 0, gives NONE.
	/// </summary>
	public E_PC_State GetSkillState(int skillId) {
		E_PC_State			state	= E_PC_State.NONE;

		switch( skillId ) {
		case (int)DataManager.E_SKILL_RESISTANCE.LONG_STRONG_CUT1:
		case (int)DataManager.E_SKILL_RESISTANCE.LONG_STRONG_CUT2:
		case (int)DataManager.E_SKILL_RESISTANCE.LONG_STRONG_CUT3:
		case (int)DataManager.E_SKILL_RESISTANCE.LONG_ANGER_SWORD1:
		case (int)DataManager.E_SKILL_RESISTANCE.LONG_ANGER_SWORD2:
		case (int)DataManager.E_SKILL_RESISTANCE.LONG_ANGER_SWORD3:
				state	= E_PC_State.SKILL_HUNDREDLONGCUT;
			break;
			
		case (int)DataManager.E_SKILL_RESISTANCE.SHORT_STRONG_CUT1:
		case (int)DataManager.E_SKILL_RESISTANCE.SHORT_STRONG_CUT2:
		case (int)DataManager.E_SKILL_RESISTANCE.SHORT_STRONG_CUT3:
		case (int)DataManager.E_SKILL_RESISTANCE.SHORT_ANGER_SWORD1:
		case (int)DataManager.E_SKILL_RESISTANCE.SHORT_ANGER_SWORD2:
		case (int)DataManager.E_SKILL_RESISTANCE.SHORT_ANGER_SWORD3:
				state	= E_PC_State.SKILL_ONESWORDCUT;
			break;
			
		case (int)DataManager.E_SKILL_RESISTANCE.SWORD_STRONG_CUT1:
		case (int)DataManager.E_SKILL_RESISTANCE.SWORD_STRONG_CUT2:
		case (int)DataManager.E_SKILL_RESISTANCE.SWORD_STRONG_CUT3:
		case (int)DataManager.E_SKILL_RESISTANCE.SWORD_ANGER_SWORD1:
		case (int)DataManager.E_SKILL_RESISTANCE.SWORD_ANGER_SWORD2:
		case (int)DataManager.E_SKILL_RESISTANCE.SWORD_ANGER_SWORD3:
				state	= E_PC_State.SKILL_SWAYINGATTACK;
			break;
			
		case (int)DataManager.E_SKILL_RESISTANCE.AXE_STRONG_CUT1:
		case (int)DataManager.E_SKILL_RESISTANCE.AXE_STRONG_CUT2:
		case (int)DataManager.E_SKILL_RESISTANCE.AXE_STRONG_CUT3:
		case (int)DataManager.E_SKILL_RESISTANCE.AXE_ANGER_SWORD1:
		case (int)DataManager.E_SKILL_RESISTANCE.AXE_ANGER_SWORD2:
		case (int)DataManager.E_SKILL_RESISTANCE.AXE_ANGER_SWORD3:
				state	= E_PC_State.SKILL_SPIRITTORNADO;
			break;
			
		case (int)DataManager.E_SKILL_RESISTANCE.SPEAR_STRONG_CUT1:
		case (int)DataManager.E_SKILL_RESISTANCE.SPEAR_STRONG_CUT2:
		case (int)DataManager.E_SKILL_RESISTANCE.SPEAR_STRONG_CUT3:
		case (int)DataManager.E_SKILL_RESISTANCE.SPEAR_ANGER_SWORD1:
		case (int)DataManager.E_SKILL_RESISTANCE.SPEAR_ANGER_SWORD2:
		case (int)DataManager.E_SKILL_RESISTANCE.SPEAR_ANGER_SWORD3:
				state	= E_PC_State.SKILL_BLOODLUST;
			break;
			
			// 마초.
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_ONLYSHIELDCOUNTER1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_ONLYSHIELDCOUNTER2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_ONLYSHIELDCOUNTER3:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_WILL_OF_MACHO1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_WILL_OF_MACHO2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_WILL_OF_MACHO3:
				state	= E_PC_State.SKILL_MACHO_SHIELDCHARGE;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_COUNTER_ATTACK1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_COUNTER_ATTACK2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_COUNTER_ATTACK3:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_MUSCLE_POWER1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_MUSCLE_POWER2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_MUSCLE_POWER3:
				state	= E_PC_State.SKILL_MACHO_BATTLESHOUT;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_PROTECTION_SHIELD1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_PROTECTION_SHIELD2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_PROTECTION_SHIELD3:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_PISTON1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_PISTON2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_PISTON3:
				state	= E_PC_State.SKILL_MACHO_SHIELDSTAMP;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_TAKE_AIM1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_TAKE_AIM2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_TAKE_AIM3:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_SUPPORT1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_SUPPORT2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_SUPPORT3:
				state	= E_PC_State.SKILL_MACHO_COUNTERATTACK;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_TENSE_MODE1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_TENSE_MODE2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_TENSE_MODE3:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_NEUTRALIZATION1:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_NEUTRALIZATION2:
		case (int)DataManager.E_SKILL_RESISTANCE.MACHO_SHIELD_NEUTRALIZATION3:
				state	= E_PC_State.SKILL_MACHO_PULLING;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_HELL_ARROW1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_HELL_ARROW2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_HELL_ARROW3:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_CYCLONE_FLAME1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_CYCLONE_FLAME2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_CYCLONE_FLAME3:
				state	= E_PC_State.SKILL_ARCHER_ARROWRAIN; 
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_EXPLOSIVE_ARROW1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_EXPLOSIVE_ARROW2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_EXPLOSIVE_ARROW3:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_MASTER1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_MASTER2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_MASTER3:
				state	= E_PC_State.SKILL_ARCHER_EXPLOSIONARROW; 
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_SUPPORT1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_SUPPORT2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_SUPPORT3:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_BURNNING_CHASERS1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_BURNNING_CHASERS2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_BURNNING_CHASERS3:
				state	= E_PC_State.SKILL_ARCHER_SUPPORTINGFIRE;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_ACTIVE1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_ACTIVE2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_ACTIVE3:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_MYSTERIOUS_ARROW1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_MYSTERIOUS_ARROW2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_MYSTERIOUS_ARROW3:
				state	= E_PC_State.SKILL_ARCHER_CHAINARROW;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_PENETRATION1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_PENETRATION2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_FLAME_PENETRATION3:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_PUSH_SHOT1:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_PUSH_SHOT2:
		case (int)DataManager.E_SKILL_RESISTANCE.ARCHOR_PUSH_SHOT3:
				state	= E_PC_State.SKILL_ARCHER_CATAPULT;
			break;


		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_RETURN_OF_SOUL_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_RETURN_OF_SOUL_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_RETURN_OF_SOUL_3:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_FLASH_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_FLASH_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_FLASH_3:
				state	= E_PC_State.SKILL_SORCERER_RETURNEDSOUL;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_JUDGEMENT_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_JUDGEMENT_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_JUDGEMENT_3:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_PROTECT_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_PROTECT_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_PROTECT_3:
				state	= E_PC_State.SKILL_SORCERER_JUDGMENT;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_INCREASE_POWER_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_INCREASE_POWER_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_INCREASE_POWER_3:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_SIGNAL_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_SIGNAL_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_SIGNAL_3:
				state	= E_PC_State.SKILL_SORCERER_INCREASEPOWER;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_ICE_FOG_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_ICE_FOG_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_ICE_FOG_3:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_SLOW_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_SLOW_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_SLOW_3:
				state	= E_PC_State.SKILL_SORCERER_ICEFOG;
			break;

		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_HEAL_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_HEAL_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_HEAL_3:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_RECOVER_1:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_RECOVER_2:
		case (int)DataManager.E_SKILL_RESISTANCE.SORCERER_RECOVER_3:
				state	= E_PC_State.SKILL_SORCERER_HEAL;
			break;


		default:
				state	= E_PC_State.NONE;
			break;
		}

		return state;
	}

	/// <summary>
	/// damage is not read. The method plays the hit voice for the character type (none for SHINMU
	/// or any unlisted type) and always returns 0.1f.
	/// </summary>
	public float GetDamageState(int damage) { 
		switch(stateMgr.characterType)
		{
		case E_CHARACTER.LONG_SWARD:
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.WARRIOR_HIT_VOICE), 0);
			break;
		case E_CHARACTER.BOW:
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.BOW_HIT_VOICE), 0);
			break;
		case E_CHARACTER.Macho:
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.MACHO_HIT_VOICE), 0);
			break;
		case E_CHARACTER.SORCERER:
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.SORCERER_HIT_VOICE), 0);
			break;
		case E_CHARACTER.SHINMU:
			break;
		}

		return 0.1f;
	}

	public void Die()
	{
		// Disabling the CharacterController is the once-only guard: later calls find it disabled
		// and do nothing, so the Death event, the state attribute removal and the counters each
		// run once.
		if( unitCon.enabled ) {
			LogMgr.Log( LogEnum.Default,"PC_AbstractState Die, unitData.unitName : " + unitData.unitName );	

			EventManager.instance.CreateEventRegister( (int)eEventKind.Character, (int)eCharacterEvent.Death).event_param.param = unitData;
			con.unitData.AllDelStateAttribute();
			unitCon.enabled = false;

			// Auto characters stop after the event and the attribute removal, and are never
			// counted.
			if( con.isAutoChar == true ) { return; }

			if( !con.isEnemy ) {
				CharacterManager.instance.SetDieCount( unitData.unitId );
			}

			// Player units are counted in every stage type, but enemies only in PVE; enemies in
			// other stage types are not counted.
			if( Main.stageType == E_StageEventType.PVE && con.isEnemy )
			{
				CharacterManager.instance.SetEnemyDieCount( unitData.unitId );
			}
		}
		
	}

	/// <summary>
	/// Latch that turns isPlayAniMotion on in the first frame the expected animation plays with
	/// normalizedTime above 0. For example, it stays false while the animator still shows the
	/// previous state, then turns true at normalizedTime 0.02 in the expected one. After that it
	/// returns at once until DeactivateState clears it, so the AI hears only the switch to true.
	/// </summary>
	public void CheckPlayingAniMotion(bool _compareName, float _normalizedTime) {
		if( isPlayAniMotion == true ) { return; }
	
		if( _compareName == true && _normalizedTime > 0.0f ) {
			isPlayAniMotion = true;

			if (null != con.ai_con) {
				con.ai_con.SetPlayAniMotion (isPlayAniMotion);
			}

		} else {
			isPlayAniMotion = false;
		}
	}

	// -------------------------------------------
	// AI 관련 함수
	public virtual void AI_ActivateState()
	{
		// 반드시 먼저 셋을 해주어야 부울리언 값이 바뀌기 때문에 첫 프레임이 꼬이는 일이 없다.
		animator.SetInteger(hashData.paramMainState, (int)stateMgr.state);
	}
	public virtual void AI_DeactivateState()
	{
	}
	
	/// <summary>
	/// When the AI is switched off, any state other than IDLE drops to IDLE. This reads ai_con
	/// directly, so it needs a unit with an AI controller.
	/// </summary>
	public virtual void AI_UpdateCustom()
	{
		if( stateMgr.unit.ai_con.isPlayAI == false && stateMgr.state != E_PC_State.IDLE ) 
		{
			SetState( E_PC_State.IDLE );
		}
	}
	
	// 구조체 관련
	public virtual bool AI_Action(System.Tuple<GameObject, UnitData> tuple) 
	{
		return false;
	}
	
	public virtual bool AI_Action(Hit_Data hitData)
	{
		return false;
	}
	// -------------------------------------------

	public void SetState( E_PC_State state) {
		// Shortcut for subclasses that always passes false as the manager's second argument;
		// states needing true call stateMgr.SetState directly.
		stateMgr.SetState( state, false );
	}

	//느리게 때린다
	public IEnumerator delaySend(GameObject[] taget, Hit_Data tempdata)
	{
		// Sends Hit to one target per frame instead of all at once, setting tempdata.obj to the
		// current target before each send. Like Attack, it messages each target's parent.
		for (int i = 0; i < taget.Length; i++)
		{
			tempdata.obj = taget[i];
			taget[i].transform.parent.SendMessage("Hit", tempdata, SendMessageOptions.DontRequireReceiver);
			yield return null;
		}
    }
}
