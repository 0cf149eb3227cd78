/*
 * Spawn sequence. It marks the stone Normal and shows an effect, shows the normal model one second
 * later, and moves to Idle one second after that.
 */
using UnityEngine;

public class SealStoneState_Create : SealStoneState_Abstract
{
	/// <summary>
	/// A value of -1 means no Idle timer is pending.
	/// </summary>
	private float idleTime = -1f;

	public override void ActivateState()
	{
		idleTime = -1f;
		stateMgr.unit.Init();
		
		EffectManager.instance.Fetch( EffectType.SEALSTONE_CREATE, "Prefabs/Effect/FX_Map_ProbeAdd", transform.position, transform.rotation, true );
		Invoke("VisibleObject", 1f);
	}

	public override void CustomUpdate()
	{
		if (idleTime >= 0f && Time.time >= idleTime)
		{
			idleTime = -1f;
			GoToIdle();
		}
	}

	public void VisibleObject()
	{
		stateMgr.unit.Normal();
		idleTime = Time.time + 1f;
	}
	
	public void GoToIdle()
	{
		stateMgr.ChangeState(E_SealStoneState.Idle);
	}
}
