/*
 * Attack state that plays the short or long attack animation and scales animator speed by the
 * unit's slow factor while active. It returns to IDLE when the clip finishes. AttackEffect,
 * PreEffect and AfterEffect spawn effects at transforms held by stateMgr.
 */
using UnityEngine;

public class MonsterState_Attack : MonsterState_Abstract
{
	/// <summary>
	/// The slow multiplier last applied, where 0 means none. StateUpdate compares it with the skill
	/// state each frame to detect changes.
	/// </summary>
	private float IsSlowAttackValue;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		// Main state 10 selects the short attack and 11 the long one.
		int longOffset = (this.battleAttribute.attackType != E_Monster_Attack_Type.Long) ? 0 : 1;
		this.animator.SetInteger(this.hashData.paramMainState, 10 + longOffset);
		if (this.unitData.m_unitstate_skill.IsSlowAttackValue != 0.0)
		{
			this.IsSlowAttackValue = this.unitData.m_unitstate_skill.IsSlowAttackValue;
			this.stateMgr.unit.animator.speed *= this.unitData.m_unitstate_skill.IsSlowAttackValue;
		}
		this.UpdateDirection();
		// Unlike the base class, this leaves horizontal position free during the attack, while
		// height and all rotation stay locked.
		this.stateMgr.unit._rigidbody.constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
		this.IsSlowAttackValue = 0f;
		this.stateMgr.unit.animator.speed = 1f;
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
		if (this.IsSlowAttackValue != this.unitData.m_unitstate_skill.IsSlowAttackValue)
		{
			if (this.unitData.m_unitstate_skill.IsSlowAttackValue != 0f)
			{
				// The new factor multiplies the already scaled speed, not a saved base. For
				// example, speed 1 at 0.5 followed by a change to 0.8 gives 0.4. A factor of 0
				// restores speed 1.
				this.stateMgr.unit.animator.speed *= this.unitData.m_unitstate_skill.IsSlowAttackValue;
			}
			else
			{
				this.stateMgr.unit.animator.speed = 1f;
			}
			this.IsSlowAttackValue = this.unitData.m_unitstate_skill.IsSlowAttackValue;
		}
		if (this.battleAttribute.attackRotation)
		{
			this.Rotate();
		}
		AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
		// While the animator still shows Chase, the attack clip has not started, so its
		// normalizedTime must not end the state yet.
		if (currentAnimatorStateInfo.IsName("Base Layer.Chase"))
		{
			return;
		}
		if (currentAnimatorStateInfo.normalizedTime >= 1f)
		{
			this.ChangeState(E_MonsterState.IDLE);
		}
	}

	public void AttackEffect(EffectType type)
	{
		EffectManager.instance.Fetch(type, this.stateMgr.effectT.position, this.stateMgr.effectT.rotation, true);
	}

	public void PreEffect(EffectType type)
	{
		EffectManager.instance.Fetch(type, this.stateMgr.preEffectT.position, this.stateMgr.preEffectT.rotation, true);
	}

	public void AfterEffect(EffectType type)
	{
		EffectManager.instance.Fetch(type, this.stateMgr.afterEffectT.position, this.stateMgr.afterEffectT.rotation, true);
	}
}
