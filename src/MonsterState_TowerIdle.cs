/*
 * Runs a tower's idle state. It waits for a delay, which is the first skill's cooldown when that
 * is positive. It then searches the detect area every frame and switches to attack as soon as a
 * random target is found. Towers whose attack type is not COLLIDER show an idle effect while in
 * this state.
 */
using UnityEngine;

public class MonsterState_TowerIdle : MonsterState_TowerAbstract
{
	GameObject effect;

	float time = 0.0f;
	/// <summary>
	/// Default wait in seconds; a positive skill cooldown replaces it, and that value stays for
	/// later activations.
	/// </summary>
	float idle_time = 1.85f;

	public MonsterState_TowerIdle()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	public override void ActivateState()
	{
		base.ActivateState();
		
		LogMgr.Log(LogEnum.Default, "MonsterState_TowrIdle ActivateState");

		time = 0.0f;

		if (battleAttribute.attackType != E_Monster_Attack_Type.COLLIDER)
        {
			effect = EffectManager.instance.Fetch(EffectType.TOWER_IDEL, transform.position, Quaternion.identity, false);

			if (null != effect)
			{
				effect.transform.rotation = new Quaternion(0.0f, transform.localRotation.y, 0.0f, transform.localRotation.w);
				// Parenting keeps the effect on the moving tower until it is released on
				// deactivation.
				effect.transform.parent = transform;
			}	
		}

		stateMgr.IsActivate = true;

		// 재사용 쿨타임 체크 
		if ( stateMgr.unit.m_MySkillList != null && stateMgr.unit.m_MySkillList.Count > 0 && 
		     stateMgr.unit.m_MySkillList[0].skill_cool > 0.0f)
		{
			idle_time = stateMgr.unit.m_MySkillList[0].skill_cool;
		}
	}

	public override void DeactivateState()
	{
		base.DeactivateState();

		// Uses the same check as on activation, so only an effect that was fetched gets released.
		if (battleAttribute.attackType != E_Monster_Attack_Type.COLLIDER)
        {
			EffectManager.instance.Release(EffectType.TOWER_IDEL, effect);
		}
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
		
		// time is raised after this check. With idle_time 1.85, the search starts on the first
		// frame where the accumulated time is at least 1.85. If no target is found, the tower
		// stays idle and searches again next frame.
		if (time >= idle_time)
		{
			GameObject _target = detectArea.GetRandomTarget();
			if (_target != null)
			{
				ChangeState(E_MonsterState.BATTLE_ATTACK);
			}
		}
		time += Time.deltaTime;
	}
}
