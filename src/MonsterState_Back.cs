/*
 * Back-off state that slides the monster backward along its facing at one unit per second and
 * returns to IDLE once the 'Battle.Back' clip completes.
 */
using UnityEngine;

public class MonsterState_Back : MonsterState_Abstract
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		base.ActivateState();
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
		AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Battle.Back"))
		{
			if (currentAnimatorStateInfo.normalizedTime >= 1f)
			{
				this.ChangeState(E_MonsterState.IDLE);
			}
		}
	}

	protected override void Move()
	{
		base.transform.Translate(-base.transform.forward * Time.deltaTime, Space.World);
	}
}
