/*
 * Holds what every monster state manager shares. Awake caches the MonsterController and
 * BattleAttribute on the same GameObject, plus the effect anchors under EffectPos and
 * SkillEffectParent. ChangeState, StateHit and AniEventAttack have empty bodies here, so
 * subclasses supply all behaviour.
 */
using UnityEngine;

public class MonsterStateManager_Abstract : MonoBehaviour
{
	public MonsterController unit
	{
		get;
		set;
	}

	public E_MonsterState curState;


	public BattleAttribute battleAttribute
	{
		get;
		set;
	}

	public Transform effectT
	{
		get;
		set;
	}

	public Transform preEffectT
	{
		get;
		set;
	}

	public Transform afterEffectT
	{
		get;
		set;
	}

	public Transform SkillEffectT
	{
		get;
		set;
	}

	public E_MonsterState preState
	{
		get;
		set;
	}

	public bool IsActivate
	{
		get;
		set;
	}

	public virtual void Awake()
	{
		unit = GetComponent<MonsterController>();
		battleAttribute = GetComponent<BattleAttribute>();

		// Transform.Find returns null for a missing path, so monsters without these anchors leave
		// these properties null.
		effectT = transform.Find("EffectPos/AttackEffect");
		preEffectT = transform.Find("EffectPos/AttackPreEffect");
		afterEffectT = transform.Find("EffectPos/AttackAfterEffect");

		SkillEffectT = transform.Find("SkillEffectParent");
	}

	public virtual void ChangeState(E_MonsterState nextState)
	{
	}

	public virtual void StateHit(Hit_Data hitData)
	{
	}

	public void AniEventAttack(float angle)
	{
	}

}
