/*
 * Runs a tower's attack state. On entry it sets the animator to the attack state, and for a
 * "tower_attack_long" skill it spawns that skill's first effect at the tower. Once the attack clip
 * has played through, it returns to idle.
 */
using UnityEngine;


public class MonsterState_TowerAttack : MonsterState_TowerAbstract
{
	public MonsterState_TowerAttack()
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
		animator.SetInteger(hashData.paramMainState, (int)E_MonsterState.BATTLE_ATTACK);

		LogMgr.Log(LogEnum.Default, "MonsterState_TowrAttack ActivateState");
		stateMgr.IsActivate = true;

		// Only the first skill in the unit's list drives this attack, and its type decides whether
		// an effect is spawned.
		TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(stateMgr.unit.m_MySkillList[0].skill_id);
		if (skill != null && skill.type == "tower_attack_long")
		{
			TableDataBaseInfoSkillEffect effect = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[0]);

			// The effect is fetched by the last segment of the prefab path, e.g. "fx/tower/Shot"
			// gives "Shot".
			string[] prefabPath = effect.prefab_path.Split('/');

			GameObject eff = EffectManager.instance.Fetch(prefabPath[prefabPath.Length-1], transform.localPosition,transform.localRotation, true);
			if (null != eff)
                eff.transform.rotation = new Quaternion(0.0f, transform.localRotation.y, 0.0f, transform.localRotation.w);
        }           
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
	}

	public override void StateUpdate()
	{
		base.StateUpdate();

		// normalizedTime reaches 1.0 when the current layer-0 clip has played once through.
		if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
		{
			ChangeState(E_MonsterState.IDLE);
		}
	}
}
