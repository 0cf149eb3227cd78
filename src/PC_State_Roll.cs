/*
 * Rolls after SpAction approves the roll; if it refuses, the unit goes straight to IDLE. The
 * monster collider stays off for the length of the roll. Trigger callbacks track whether the unit
 * stands on a JumpPanel-tagged object. Entering one during ROLL, or starting a roll while on one,
 * switches to JUMP with a plate effect. Separate AI_ methods repeat activation, exit and update
 * for AI-driven units.
 */
using UnityEngine;

public class PC_State_Roll : PC_AbstractState {

	private bool isInJumpPanel;
	private GameObject obj_jumpPanel;

	void OnDisable()
	{
		// Clears the panel flag when the component is disabled, so it does not carry over to a
		// later enable.
		isInJumpPanel = false;
	}

	public override void ActivateState() {

		// Checked before base.ActivateState; on refusal the base activation and collider change
		// never run.
		if (unitData.SpAction(E_PC_State.ROLL) == false)
		{
			stateMgr.SetState(E_PC_State.IDLE);
			return;
		}

		base.ActivateState();

		con.SetMonsterCollider(false);

		if (isInJumpPanel == true)
		{
			// A roll that follows a vehicle state goes ahead without turning into a jump.
			if (stateMgr.preState == E_PC_State.VEHICLE_IDLE || stateMgr.preState == E_PC_State.VEHICLE_MOVE)
			{
				return;
			}

			stateMgr.SetState(E_PC_State.JUMP);
			Vector3 pos = obj_jumpPanel.transform.position;
			pos.y += 0.1f;
			// This path places the effect 0.1 above the panel, while OnTriggerEnter uses 0.05.
			EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity,true);
		}
	}

	public override void DeactivateState() {
		base.DeactivateState();

		// The player path prunes out-of-range targets on exit, while the AI path clears all
		// targets on entry.
		con.weaponArea.ClearTargets_OutOfRange();

		con.SetMonsterCollider(true);
	}
	 
	public override void UpdateCustom() {

		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);

		CheckPlayingAniMotion(state.IsName("Base Layer.Roll"), state.normalizedTime);

		if (state.IsName("Base Layer.Roll") == true && 1.0f <= state.normalizedTime) {
			stateMgr.SetState(E_PC_State.IDLE);
		}
	}

	public override void Move() {
		base.Move();
	}

	public void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("JumpPanel") == false)
		{
			return;
		}

		isInJumpPanel = true;

		obj_jumpPanel = col.gameObject;

		// Outside a roll, only the flag and panel are remembered, for the next activation.
		if (stateMgr.state != E_PC_State.ROLL)
		{
			return;
		}

		stateMgr.SetState(E_PC_State.JUMP);

		Vector3 pos = obj_jumpPanel.transform.position;
		pos.y += 0.05f;
		EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
	}

	public void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("JumpPanel") == false)
		{
			return;
		}

		isInJumpPanel = false;
		obj_jumpPanel = null;
	}

	public override void AI_ActivateState() {

		if (unitData.SpAction(E_PC_State.ROLL) == false)
		{
			stateMgr.SetState(E_PC_State.IDLE);
			return;
		}

		base.AI_ActivateState();

		con.SetMonsterCollider(false);
		weaponArea.ClearTargets();

		if (isInJumpPanel == false)
		{
			return;
		}

		stateMgr.SetState(E_PC_State.JUMP);

		Vector3 pos = obj_jumpPanel.transform.position;
		pos.y += 0.1f;
		EffectManager.instance.Fetch(EffectType.JUMP_PLATE_JUMP, pos, Quaternion.identity, true);
	}

	public override void AI_DeactivateState() {
		base.AI_DeactivateState();

		con.SetMonsterCollider(true);
	}
	 
	/// <summary>
	/// Unlike UpdateCustom, the AI update skips CheckPlayingAniMotion and only watches for the end
	/// of the Roll clip.
	/// </summary>
	public override void AI_UpdateCustom() {

		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);

		if (state.IsName("Base Layer.Roll") == true && 1.0f <= state.normalizedTime) {
			stateMgr.SetState(E_PC_State.IDLE);
		}
	}
}
