/*
 * Runs for one frame when the stone breaks. It swaps to the broken model, spawns the break effect,
 * and on the next Update moves to BrokenIdle.
 */
using UnityEngine;

public class SealStoneState_Breaking : SealStoneState_Abstract 
{
	public override void ActivateState()
	{
		stateMgr.unit.Broken();
		
		//effect
		EffectManager.instance.Fetch( EffectType.SEALSTONE_BROKEN, "Prefabs/Effect/FX_Map_ProbeBroken001", transform.position, transform.rotation, true );
	}

	public override void CustomUpdate()
	{
		stateMgr.ChangeState(E_SealStoneState.BrokenIdle);
	}
}
