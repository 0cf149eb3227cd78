/*
 * Plays the death sound and effect, then one second later raises the kill-seal-stone event and
 * releases the stone to SpawnManager.
 */
using UnityEngine;

public class SealStoneState_Die : SealStoneState_Abstract 
{
	public override void ActivateState()
	{
		Invoke("Die_", 1f);
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SEAL_STONE_DIE), 0f);
		EffectManager.instance.Fetch( EffectType.SEALSTONE_DIE, "Prefabs/Effect/FX_Map_ProbeBroken002", transform.position, transform.rotation, true );
	}

	private void Die_()
	{
		EventManager.instance.CreateEventRegister( (int)EventManager.eEventType.Update, (int)EventManager.eUpdateType.StageUI_KillSealStone, EventManager.eEventDisseminate.None );
		stateMgr.unit.Die();
	}
}
