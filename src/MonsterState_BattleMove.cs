/*
 * Strafing state that picks a random side on entry and plays the matching sidestep animation. Each
 * frame it moves the NavMeshAgent along a circle around the target while turning toward it. It
 * switches to CHASE once the target is at chaseDistance or farther, and to IDLE when the
 * Battle.Left or Battle.Right clip finishes.
 */
using System;
using UnityEngine;

public class MonsterState_BattleMove : MonsterState_Abstract
{
	/// <summary>
	/// Orbit direction, +1 or -1 while active and 0 after exit.
	/// </summary>
	private float moveFlag;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		this.moveFlag = (float)((UnityEngine.Random.Range(0, 2) == 0) ? 1 : -1);
		// Main state 2 corresponds to moveFlag +1 and main state 3 to moveFlag -1.
		int strafeState = (moveFlag != 1f) ? 1 : 0;
		strafeState += 2;
		this.animator.SetInteger(this.hashData.paramMainState, strafeState);
		this.navMeshAgent.enabled = true;
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
		this.moveFlag = 0f;
		this.navMeshAgent.enabled = false;
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
		this.Rotate();
		float distance = Vector3.Distance(base.transform.position, this.target.transform.position);
		if (distance >= this.battleAttribute.chaseDistance)
		{
			this.ChangeState(E_MonsterState.CHASE);
			return;
		}
		AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Battle.Left") || currentAnimatorStateInfo.IsName("Battle.Right"))
		{
			if (currentAnimatorStateInfo.normalizedTime >= 1f)
			{
				this.ChangeState(E_MonsterState.IDLE);
			}
		}
	}

	protected override void Move()
	{
		Vector3 position = Vector3.zero;
		if (this.battleAttribute.attackType == E_Monster_Attack_Type.Short)
		{
			// The step angle is one degree in radians for short-range attackers and a tenth of a
			// degree for long-range ones.
			position = this.GetPosition(0.0174532924f);
		}
		else
		{
			position = this.GetPosition(0.00174532924f);
		}
		this.navMeshAgent.Move(position);
	}

	private Vector3 GetPosition(float angle)
	{
		Vector3 orbitPosition = Vector3.zero;
		Vector3 offset = base.transform.position - this.target.transform.position;
		// Rotates the offset from the target about the y axis by the given angle. The step is the
		// new point minus the current position, reversed when moveFlag is -1. For example, at 5
		// units away a one-degree step moves about 0.087 units.
		orbitPosition.x = offset.x * Mathf.Cos(angle) - offset.z * Mathf.Sin(angle) + this.target.transform.position.x;
		orbitPosition.z = offset.x * Mathf.Sin(angle) + offset.z * Mathf.Cos(angle) + this.target.transform.position.z;
		return (orbitPosition - base.transform.position) * this.moveFlag;
	}
}
