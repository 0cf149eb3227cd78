/*
 * Plays the Move animation with animator speed set to the unit's walkSpeed divided by its
 * UnitMagnification moveSpeed, and resets the speed to 1 on exit.
 */
using UnityEngine;

public class PC_State_Move : PC_AbstractState {

	public override void ActivateState() {
		base.ActivateState();

		animator.Play("Move", 0, 0f);

		UnitMagnification magnification = GetComponent<UnitMagnification>();
		// For example, walkSpeed 3 and moveSpeed 2 give an animator speed of 1.5.
		animator.speed = con.unitData.walkSpeed / magnification.moveSpeed;
		weaponArea.UpdateTargets();
	}

	public override void DeactivateState() {
		base.DeactivateState ();

		animator.speed = 1f;
	}

	public override void UpdateCustom() {
		base.UpdateCustom();

		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		CheckPlayingAniMotion(state.fullPathHash == hashData.stateMove, state.normalizedTime);
	}

	public override void Move() {
		base.Move();
	}

	public override void ResetSpeed()
	{
		UnitMagnification magnification = GetComponent<UnitMagnification>();
		// Repeats the same ratio as ActivateState, for when the speed values change while moving.
		animator.speed = con.unitData.walkSpeed / magnification.moveSpeed;
	}
}
