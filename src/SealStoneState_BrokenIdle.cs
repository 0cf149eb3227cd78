/*
 * Resting state after the break. It spawns the idle effect, uses the broken animator, and releases
 * the effect on exit. Hits are routed to BrokenHit by the manager.
 */
using UnityEngine;

public class SealStoneState_BrokenIdle : SealStoneState_Abstract
{
	private GameObject _effect = null;
	
	public override void ActivateState()
	{
		_effect = EffectManager.instance.Fetch( EffectType.SEALSTONE_IDLE, "Prefabs/Effect/FX_Map_ProbeIdle", transform.position, transform.rotation, true );
		
		animator = stateMgr.unit.GetBrokenSealStoneAnimator();
		base.ActivateState();
	}
	
	public override void DeactivateState()
	{
		if( null != _effect ) {
			EffectManager.instance.Release( EffectType.SEALSTONE_IDLE, _effect );
			
			base.DeactivateState();
		}
	}
}
