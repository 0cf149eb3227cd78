/*
 * Runs a jump with an optional jump attack by stepping an integer animator parameter.
 * ActivateState sets it to 1, UpdateCustom sets it to 2 once the JumpStart clip is 70% through,
 * and the attack button handler sets it to 3. While the state is active, the monster collider is
 * off and the CharacterController slope limit is raised to 90. The old limit is kept in
 * m_slopeLimit and restored either on deactivation or when the jump attack starts.
 */
using UnityEngine;
using UnityEngine.AI;

public class PC_State_Jump_Warrior : PC_AbstractState {

	/// <summary>
	/// Mirrors the last value written to the jump parameter; 3 marks that the jump attack has
	/// already begun.
	/// </summary>
	int jumpState = 0;
	/// <summary>
	/// Filled only by ActivateState, so it holds a real value only after activation has run.
	/// </summary>
	float m_slopeLimit;

	public override void ActivateState() {
		base.ActivateState();

		con.SetMonsterCollider(false);

		jumpState = 1;
		animator.SetInteger(stateMgr.unit.hashData.paramJump, jumpState);

		if (con.isAutoChar == false) {
			// Added only for non-auto characters and removed in DeactivateState under the same
			// condition; the two must stay paired or the handler would be added again on every
			// jump.
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick += BtnJumpAttack;
		}

		CharacterController cc = gameObject.GetComponent<CharacterController>();
		m_slopeLimit = cc.slopeLimit;
		// A 90 degree limit lets the controller climb any slope it meets during the jump.
		cc.slopeLimit = 90;
	}

	public override void DeactivateState() {
		base.DeactivateState();

		jumpState = 0;
		animator.SetInteger(stateMgr.unit.hashData.paramJump, jumpState);

		if (con.isAutoChar == false) {
			UI_Buttons.GetEventListener(E_BUTTONS.ATTACK).onClick -= BtnJumpAttack;
		}

		con.SetMonsterCollider(true);

		CharacterController cc = gameObject.GetComponent<CharacterController>();
		cc.slopeLimit = m_slopeLimit;
	}

	public override void UpdateCustom() {

		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		CheckPlayingAniMotion(state.IsName("Jump.JumpStart"), state.normalizedTime);

		// The condition stays true every frame from 70% onward, so the parameter and controller
		// are set again each frame until the animator leaves JumpStart.
		if (state.IsName("Jump.JumpStart") == true && 0.7f <= state.normalizedTime) {
			jumpState = 2;
			animator.SetInteger(hashData.paramJump, jumpState);

			var controller = gameObject.GetComponent<CharacterController>();
			controller.enabled = true;

		} else if (state.IsName("Jump.JumpEnd") == true && 1.0f <= state.normalizedTime && stateMgr.unit.IsGround()) {
			stateMgr.SetState(E_PC_State.IDLE);

		} else if (state.IsName("Jump.JumpAttack") == true && 0.7f <= state.normalizedTime) {
			// Turns off the weapon triggers that BtnJumpAttack turned on, before leaving the
			// state.
			weaponArea.TargetTriggerOff();

			stateMgr.SetState(E_PC_State.IDLE);
		}
	}

	/// <summary>
	/// BtnJumpAttack
	/// </summary>
	void BtnJumpAttack(GameObject btn_) {
		// A second press during the attack returns early, so the attack is not restarted and
		// triggers are not turned on again.
		if (jumpState == 3) {
			return;
		}

		con.SetMonsterCollider(true);

		jumpState = 3;
		animator.SetInteger(hashData.paramJump, jumpState);

		weaponArea.TargetsTriggerOn();


		CharacterController cc = gameObject.GetComponent<CharacterController>();
		// Restores the limit early; DeactivateState writes the same saved value again.
		cc.slopeLimit = m_slopeLimit;
	}

	/// <summary>
	/// CameraShake
	/// </summary>
	public void CameraShake() {

		if (GlobalUtil.GetUseFreeCamera()) {
			MainCameraManager.instance.OnShake(10, 0.05f);
		} else {
			CameraManager.instance.OnShake(10, 0.05f);
		}
	}

	public void HitEnemys() {
		if (weaponArea == null) {
			return;
		}

		GameObject[] arrays = weaponArea.GetTargets();
		Hit_Data hit_data = new Hit_Data(unitData,gameObject, 1001, false);
		for (int i = 0; i < arrays.Length; i++) {
			// A target with a parent gets Hit sent to the parent. If that parent has no
			// MonsterController but the target itself has PlayerUnitController2, the target is
			// sent Hit too.
			if (arrays[i].transform.parent != null) {
				arrays[i].transform.parent.SendMessage("Hit", hit_data, SendMessageOptions.DontRequireReceiver);

				MonsterController monController = arrays[i].transform.parent.GetComponent<MonsterController>();
				if (monController != null) {
					continue;
				}

				PlayerUnitController2 playerController = arrays[i].GetComponent<PlayerUnitController2>();
				if (playerController != null) {
					arrays[i].SendMessage("Hit", hit_data, SendMessageOptions.DontRequireReceiver);
				}
			} else {
				
				// A target without a parent receives Hit only if it has PlayerUnitController2; a
				// MonsterController or any other object gets nothing.
				PlayerUnitController2 playerController = arrays[i].GetComponent<PlayerUnitController2>();
				if (playerController != null) {
					arrays[i].SendMessage("Hit", hit_data, SendMessageOptions.DontRequireReceiver);
					continue;
				}

				MonsterController monController = arrays[i].GetComponent<MonsterController>();
				if (monController != null) {
					continue;
				}

			} // end if
		} // end for
	}

	/// <summary>
	/// FXEffect
	/// </summary>
	public void FXJumpAttackEffect() {
		Vector3 pos = transform.position;
		 // Lifts the effect 0.1 units above the unit's position.
		 pos.y+= 0.1f;

		EffectManager.instance.Fetch(EffectType.SWAP_SHOW, pos, transform.rotation, true);

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_LAND, false));
	}
}
