/*
 * Base class for monster behaviour states. Each accessor below reaches the unit's animator,
 * NavMeshAgent, data and target through stateMgr, so stateMgr must be set before any member is
 * used. Subclasses are driven through ActivateState, StateUpdate and DeactivateState, and override
 * Move, StateHit and these lifecycle methods. The base activation writes the current state to the
 * animator's main state parameter and fully freezes the rigidbody. The base update skips Move once
 * the unit is dead. The helpers turn the monster toward its target on the horizontal plane, either
 * instantly or smoothly.
 */
using UnityEngine;
using UnityEngine.AI;

public class MonsterState_Abstract : MonoBehaviour
{
	public MonsterStateManager stateMgr
	{
		get;
		set;
	}

	protected MonsterController controller
	{
		get
		{
			return stateMgr.unit;
		}
	}

	protected ThrowHitArea throwHitArea
	{
		get
		{
			return this.stateMgr.unit.throwHitArea;
		}
	}

	protected UnitWeaponArea weaponArea
	{
		get
		{
			return this.stateMgr.unit.weaponArea;
		}
	}

	protected UnitDetectArea detectArea
	{
		get
		{
			return this.stateMgr.unit.detectArea;
		}
	}

	protected MonsterHashData hashData
	{
		get
		{
			return this.stateMgr.unit.hashData;
		}
	}

	protected Animator animator
	{
		get
		{
			return this.stateMgr.unit.animator;
		}
	}

	protected NavMeshAgent navMeshAgent
	{
		get
		{
			return this.stateMgr.unit.nav;
		}
	}

	protected BattleAttribute battleAttribute
	{
		get
		{
			return this.stateMgr.battleAttribute;
		}
	}

	protected UnitData unitData
	{
		get
		{
			return this.stateMgr.unit.unitData;
		}
	}

	protected GameObject target
	{
		get
		{
			return this.stateMgr.unit.target;
		}
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The state is written only when an Animator exists. All position and rotation axes are then
	/// locked, so physics cannot move a unit in a plain state.
	/// </summary>
	public virtual void ActivateState()
	{
		if (this.animator)
		{
			this.animator.SetInteger(this.hashData.paramMainState, (int)this.stateMgr.curState);
		}
		this.stateMgr.unit._rigidbody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
	}

	public virtual void DeactivateState()
	{
		this.stateMgr.unit._rigidbody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
	}

	public virtual void StateUpdate()
	{
		if (this.stateMgr.unit.IsDie)
		{
			return;
		}
		this.Move();
	}

	public void ChangeState(E_MonsterState state)
	{
		this.stateMgr.ChangeState(state);
	}

	public virtual void StateHit(Hit_Data hitData)
	{
	}

	public virtual void ChangeIsMove(bool st)
	{
	}

	/// <summary>
	/// Maps an attack type to its animator state hash. Any type other than Long or Short gives 0.
	/// </summary>
	public int GetAttackTypeHash(E_Monster_Attack_Type type)
	{
		if (type == E_Monster_Attack_Type.Long)
		{
			return this.hashData.stateBattleLongAttack;
		}
		if (type != E_Monster_Attack_Type.Short)
		{
			return 0;
		}
		return this.hashData.stateBattleShortAttack;
	}

	protected virtual void Move()
	{
	}

	protected void UpdateDirection()
	{
		if (this.target == null)
		{
			return;
		}
		Transform targetTransform = this.target.transform;
		Vector3 toTarget = targetTransform.position - base.transform.position;
		// Setting y to zero keeps the monster upright when the target stands higher or lower.
		toTarget.y = 0f;
		base.transform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
	}

	protected void Rotate()
	{
		if (this.target == null)
		{
			return;
		}
		Transform targetTransform = this.target.transform;
		Vector3 toTarget = targetTransform.position - base.transform.position;
		toTarget.y = 0f;
		Quaternion targetRotation = Quaternion.LookRotation(toTarget, base.transform.up);
		// The lerp factor is deltaTime times rotateSpeed. For example, 0.016 s × 10 covers 0.16 of
		// the remaining angle each frame, so the turn eases out. Quaternion.Lerp clamps factors
		// above 1 to an instant snap.
		Quaternion rotation = Quaternion.Lerp(base.transform.rotation, targetRotation, Time.deltaTime * this.battleAttribute.rotateSpeed);
		base.transform.rotation = rotation;
	}

	/// <summary>
	/// Returns the target's position at the monster's own height, or the origin when there is no
	/// target.
	/// </summary>
	protected Vector3 GetAxis()
	{
		if (this.target == null)
		{
			return Vector3.zero;
		}
		Vector3 position = this.target.transform.position;
		position.y = base.transform.position.y;
		return position;
	}
}
