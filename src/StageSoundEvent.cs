/*
 * Animation event handlers that each play one door, pillar or prison sound through SoundManager,
 * loading it with false as the second argument. The wood door and big wood door handlers play the
 * same big wood door sound.
 */
using UnityEngine;

public class StageSoundEvent : MonoBehaviour {

	#region Stage Animation Sound Event
	public void AniEventSoundWoodDoorOpen() {
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.DOOR_BIG_WOOD_OPEN,false));
	}
	public void AniEventSoundBigWoodDoorOpen() {
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.DOOR_BIG_WOOD_OPEN,false));
	}
	public void AniEventSoundBigMetalDoorOpen() {
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.DOOR_BIG_METAL_OPEN,false));
	}
	public void AniEventSoundPillarOpen() {
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.PILLAR_OPEN,false));
	}
	public void AniEventSoundPrisonOpen() {
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.DOOR_PRISON,false));
	}
	#endregion
}
