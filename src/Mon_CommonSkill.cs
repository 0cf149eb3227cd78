/*
 * Drives a monster skill's damage, either as one angled sweep or as a series of timed hits spread
 * over the effect's particle duration. Activate records the skill id and turns the sphere collider
 * into a trigger. MonOneAttack hits once through GetTargets, while PlayContinuousAttack arms a
 * timer that Update advances each frame until hitCount ticks have fired. Each hit path builds
 * Hit_Data from unitData, skips dead targets whose tag matches, sends BodyCollider hits to the
 * parent, and plays the Hit sound once if anything was struck. When GlobalUtil.GetCheckWorldmap()
 * is true, collider setup and hit logic are skipped.
 */
using UnityEngine;

public class Mon_CommonSkill : SkillObject
{
	/// <summary>
	/// Number of ticks for the continuous attack. It must be above zero when PlayContinuousAttack
	/// is called, and StopContinuousAttack sets it back to zero.
	/// </summary>
	public int hitCount = 0;

	protected int skillId;

	public bool isContinuous;

	protected float hitInterval;

	/// <summary>
	/// Seconds gathered toward the next tick. It is set to zero when a tick fires, not reduced by
	/// the interval.
	/// </summary>
	protected float hitTime;

	protected int curAttackCount;

	public float skillAngle;

	public float skillRange = 0f;

	protected override void Awake()
	{
		base.Awake();
	}

	private void OnEnable()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		if (sphereCol == null)
			sphereCol = GetComponent<SphereCollider>();
		if (sphereCol != null)
			sphereCol.enabled = true;
	}

	private void OnDisable()
	{
		// The list is cleared before the world map check, so the next enable starts with an empty
		// list there too.
		lst_targets.Clear();
		if (GlobalUtil.GetCheckWorldmap())
			return;
		if (sphereCol == null)
			sphereCol = GetComponent<SphereCollider>();
		if (sphereCol != null)
			sphereCol.enabled = false;
	}

	private void Start()
	{

	}

	public override void Activate(UnitData data)
	{
		base.Activate(data);
		this.skillId = data.currentUseSkillID;

		if (GlobalUtil.GetCheckWorldmap())
			return;
		// The collider is looked up again on each activation and forced into trigger mode, so
		// overlaps are reported instead of blocking movement.
		sphereCol = GetComponent<SphereCollider>();
		if (sphereCol != null)
		{
			sphereCol.enabled = true;
			sphereCol.isTrigger = true;
		}
	}

	protected override void Update()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		if (isContinuous)
			UpdateContinuousHit();
	}

	// 범위 공격.
	public override void MonOneAttack(float angle = 360f)
	{
		// The angle is stored in skillAngle and also used right away. The default of 360 covers a
		// full circle.
		skillAngle = angle;
		UpdateOneHit_Angle(angle);
	}

	public override void PlayContinuousAttack()
	{
		if (hitCount == 0)
			return;

		float play_dur = GlobalUtil.GetParticleSystemDuration(gameObject);
		// Dividing by hitCount + 1 leaves spare time. With a 2 s effect and hitCount 3,
		// hitInterval is 0.5 s.
		hitInterval = play_dur / (hitCount + 1);
		// Starting at half an interval makes the first tick fire after 0.25 s in that example. The
		// next ones follow at 0.75 s and 1.25 s, all inside the effect's duration.
		hitTime = hitInterval * 0.5f;
		curAttackCount = 0;

		isContinuous = true;
	}

	public void StopContinuousAttack()
	{
		// With hitCount cleared, PlayContinuousAttack does nothing until a new count is assigned.
		hitCount = 0;
		hitInterval = 0.0f;
		hitTime = 0.0f;
		isContinuous = false;
	}



	// 충돌체에 닿은 오브젝트 중 적만.
	private void UpdateOneHit()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		bool is_attacked = false;

		// The stored skillId is written back onto the shared unitData, so the hit carries this
		// skill's id even if currentUseSkillID has changed since Activate.
		unitData.currentUseSkillID = skillId;
		Hit_Data hitData = new Hit_Data(unitData, gameObject, skillId);

		for (int i = 0; i < lst_targets.Count; ++i)
		{
			// The tag test only decides whether the death check runs. Entries with other tags
			// still get the hit. So do matching ones without a MonsterStateManager, which are only
			// logged as a warning.
			if (lst_targets[i].tag == targetTag)
			{
				MonsterStateManager unit_state_mgr = lst_targets[i].GetComponentInParent<MonsterStateManager>();
				if (unit_state_mgr == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
				}
				else
				{
					// Die 상태면 주지 않음.
					if (unit_state_mgr.curState == E_MonsterState.DIE)
						continue;
				}
			}

			// A hit on a child named BodyCollider is delivered to its parent transform rather than
			// to the collider object.
			if (lst_targets[i].transform.name == "BodyCollider")
				SkillHitSend(lst_targets[i].transform.parent, hitData);
			else
				SkillHitSend(lst_targets[i].transform, hitData);

			is_attacked = true;
		}

		if (is_attacked)
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));

		// Clearing afterwards means each call hits only what was gathered since the last clear.
		lst_targets.Clear();
	}

	/// <summary>
	/// Applies the one-shot checks to a single given object. A dead matching target ends the call
	/// with no hit and no sound.
	/// </summary>
	public void OneHitOneTarget(GameObject target_)
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		unitData.currentUseSkillID = skillId;
		Hit_Data hitData = new Hit_Data(unitData, gameObject, skillId);
		bool is_attacked = false;

		if (target_.tag == targetTag)
		{
			MonsterStateManager unit_state_mgr = target_.GetComponentInParent<MonsterStateManager>();
			if (unit_state_mgr == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", target_.name);
			}
			else
			{
				// Die 상태면 주지 않음.
				if (unit_state_mgr.curState == E_MonsterState.DIE)
					return;
			}
		}

		if (target_.transform.name == "BodyCollider")
			SkillHitSend(target_.transform.parent, hitData);
		else
			SkillHitSend(target_.transform, hitData);

		is_attacked = true;

		if (is_attacked)
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
	}

	protected void UpdateOneHit_Angle(float angle)
	{
        if (unitData == null)
            return;

		// On the world map, a unit with a WorldMap_Monster_Controller gets its collider disabled
		// and set to non-trigger, and no damage is dealt.
		if (GlobalUtil.GetCheckWorldmap() && unitData.gameObject != null)
		{
			WorldMap_Monster_Controller _Player_Controller = unitData.gameObject.GetComponent<WorldMap_Monster_Controller>();
			if (_Player_Controller != null && sphereCol != null)
			{
				sphereCol.enabled = false;
				sphereCol.isTrigger = false;
			}

			return;
		}

		// GetTargets filters by the given angle. With no targets, nothing is sent and no sound
		// plays.
		GameObject[] targets = GetTargets(angle);
		if (targets.Length > 0)
		{
			bool is_attacked = false;

			unitData.currentUseSkillID = skillId;
			Hit_Data hitData = new Hit_Data(unitData, gameObject, skillId);

			for (int i = 0; i < targets.Length; ++i)
			{
				// This path checks PC_StateManager, so only player units are recognised as dead.
				// Targets whose tag differs from targetTag still get the hit.
				if (targets[i].tag != null && targets[i].tag == targetTag)
				{
					PC_StateManager unit_state_mgr = targets[i].GetComponentInParent<PC_StateManager>();
					// Die 상태면 주지 않음.
					if (unit_state_mgr != null && unit_state_mgr.state == E_PC_State.DIE)
						continue;
				}

				if (targets[i].transform.name == "BodyCollider")
					SkillHitSend(targets[i].transform.parent, hitData);
				else
					SkillHitSend(targets[i].transform, hitData);

				is_attacked = true;
			}

			if (is_attacked && SoundManager.instance != null)
				SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
		}
	}

	/// <summary>
	/// Called from Update while isContinuous is set. Unlike the one-shot paths it leaves
	/// lst_targets intact, so targets that stay listed are hit on every tick.
	/// </summary>
	protected virtual void UpdateContinuousHit()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		if (isContinuous == false)
			return;

		// Counter runs from 0 and stops once it reaches hitCount, so up to hitCount ticks
		// fire before stopping.
		if (curAttackCount >= hitCount)
		{
			isContinuous = false;
			hitTime = 0.0f;
			return;
		}

		bool is_attacked = false;
		hitTime += Time.deltaTime;
		if (hitTime >= hitInterval)
		{
			// Setting this to zero drops any time beyond the interval, so on slow frames ticks can
			// land a little later than the planned schedule.
			hitTime = 0.0f;
			curAttackCount++;

			Hit_Data hitData = new Hit_Data(unitData, gameObject, skillId);

			for (int i = 0; i < lst_targets.Count; ++i)
			{
				if (lst_targets[i].tag == targetTag)
				{
					// The dead check picks its state manager by targetTag. With any tag other than
					// Enemy or Player, no death check is made.
					if (targetTag == "Enemy")
					{
						MonsterStateManager unit_state_mgr = lst_targets[i].GetComponentInParent<MonsterStateManager>();
						if (unit_state_mgr == null)
						{
							LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
						}
						else
						{
							// Die 상태면 주지 않음.
							if (unit_state_mgr.curState == E_MonsterState.DIE)
								continue;
						}
					}
					else if (targetTag == "Player")
					{
						PC_StateManager unit_state_mgr = lst_targets[i].GetComponentInParent<PC_StateManager>();
						if (unit_state_mgr == null)
						{
							LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
						}
						else
						{
							// Die 상태면 주지 않음.
							if (unit_state_mgr.state == E_PC_State.DIE)
								continue;
						}
					}
				}

				if (lst_targets[i].transform.name == "BodyCollider")
					SkillHitSend(lst_targets[i].transform.parent, hitData);
				else
					SkillHitSend(lst_targets[i].transform, hitData);

				is_attacked = true;
			}

			if (is_attacked)
				SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
		}
	}

}
