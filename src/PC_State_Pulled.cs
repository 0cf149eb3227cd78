/*
 * Pulls the unit toward whoever hit it. Each hit stores the attacker and computes a destination on
 * the line from the attacker toward this unit, just outside both bodies. UpdateCustom moves the
 * unit 10 units per second toward that point until it is within 0.5, or until a collision with a
 * "Player" or "Enumy" tagged collider. It then switches to STUN, FREEZE or IDLE depending on the
 * skill state flags. Damage handling follows the same pattern as the knock states.
 */
using System.Collections.Generic;
using UnityEngine;

public class PC_State_Pulled : PC_AbstractState
{
	private GameObject target_object;
    private Vector3 destination = new Vector3();
    /// <summary>
    /// Extra gap added on top of the two radii.
    /// </summary>
    private float distance_for_design = 0.3f;

    /// <summary>
    /// Set by Move or OnCollisionEnter, reset on activation, and read once per frame in
    /// UpdateCustom.
    /// </summary>
    private bool ExitState;
	private CapsuleCollider mine_collider;

	public void Method01(Hit_Data hit_data_)
    {
        Vector3 direction = Vector3.Normalize(this.transform.position - target_object.transform.position);
		CharacterController target_controller = target_object.GetComponentInChildren<CharacterController>();
		CapsuleCollider my_collider = GetComponentInChildren<CapsuleCollider>();
		// The defaults 0.3 and 0.2 apply when a component is missing. For example, a target radius
		// of 0.5 and own radius of 0.2 give 0.7, plus 0.3, so the destination is 1.0 units from
		// the attacker.
		float distance = (target_controller != null ? target_controller.radius : 0.3f) + ( my_collider != null ? my_collider.radius : 0.2f);
		distance += distance_for_design;

        destination = target_object.transform.position + (direction * distance);

        UnityEngine.AI.NavMeshHit hit;
        UnityEngine.AI.NavMeshPath path = new UnityEngine.AI.NavMeshPath();
        // Samples the navmesh within 1.0 unit using the agent's area mask; the path is checked
        // only when a point is found, and destination itself is left as computed.
        if (UnityEngine.AI.NavMesh.SamplePosition(destination, out hit, 1.0f, navMeshAgent.areaMask) == true)
        {
            UnityEngine.AI.NavMesh.CalculatePath(this.transform.position, hit.position, navMeshAgent.areaMask, path);
            // A partial path means the sampled point cannot be fully reached, so the pull is
            // dropped to IDLE; StateHit still goes on to apply damage afterwards.
            if (path.status == UnityEngine.AI.NavMeshPathStatus.PathPartial)
            {
                stateMgr.SetState(E_PC_State.IDLE);
                return;
            }
        }
    }

	public override void ActivateState() {
		base.ActivateState();

        ExitState = false;
	}

	public override void DeactivateState() {

		if (mine_collider)
		{
			mine_collider.gameObject.SetActive(true);
		}

		base.DeactivateState();
	}

	public override void UpdateCustom() {
		// Move runs before the exit check, so the frame that reaches the destination also leaves
		// the state.
		Move();
		if (ExitState == true)
		{
			// Stun takes precedence over freeze, and IDLE is used only when neither flag is set.
			if (unitData.m_unitstate_skill.IsSturn == true)
			{
				stateMgr.SetState(E_PC_State.STUN);
			}
			else if (unitData.m_unitstate_skill.IsFreeze == true)
			{
				stateMgr.SetState(E_PC_State.FREEZE);
			}
			else
			{
				stateMgr.SetState(E_PC_State.IDLE);
			}
			return;
		}
		else
		{
			base.UpdateCustom();
		}
	}

	public override void Move() {
		Vector3 direction = Vector3.Normalize(destination - this.transform.position);
        // At 60 fps each step is about 0.167 units, well under the 0.5 arrival tolerance.
        this.transform.position += (direction * Time.deltaTime * 10f);
        if (Vector3.Distance(destination, this.transform.position) < 0.5f)
        {
            ExitState = true;
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Player" || col.collider.tag == "Enumy")
        {
            ExitState = true;
        }
    }

    public override void StateHit(Hit_Data hitData) {

		// Must be assigned before Method01, which reads the attacker's position from it.
		target_object = hitData.unitData.gameObject;
		Method01(hitData);

		base.StateHit(hitData);

		if (con.m_EffectHitObj.activeSelf == false)
		{
			StartCoroutine(_Hiteffect());
		}
        

		int skillid = 0;
		if (unitData.unitType == UnitDataType.PLAYER && hitData.skill_id > 0)
		{
			skillid = hitData.skill_id;
		}
		int damage = (int)hitData.unitData.GetDamage(1, unitData, hitData.unitData.GetCriticalDamage(), skillid);
		animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

		List<AttibuteDamage> attribute = hitData.unitData.GetRaceDamage(damage, unitData);
		stateMgr.unit.UIRaceDamage(attribute);

		unitData.HitDamage(damage);
		stateMgr.unit.UpdateUIDamage(damage, false);

		/// EVENT ::: PlayerHit
		if (con.isAutoChar == false)
		{
			var ev = EventManager.instance.CreateEventRegister((int)EventType.BATTLE, (int)BattleEvent.PLAYER_HIT, EventManager.eEventDisseminate.None);
			ev.event_param.param = this.gameObject;
		}
		else
		{
			if (Main.stageType == E_StageEventType.STORY)
			{
				var ev = EventManager.instance.CreateEventRegister((int)EventType.BATTLE, (int)BattleEvent.PLAYER_HIT_SIDE, EventManager.eEventDisseminate.None);
				ev.event_param.param = this.gameObject;
			}
		}

		if (0 >= unitData.hp) {
			stateMgr.SetState(E_PC_State.DIE);
			Invoke("Die", 2f);
		}
	}
}
