/*
 * Sets up victory lighting and plays the victory ceremony. On entry, the character type selects
 * eight light values: Euler angles for two directional lights under the
 * CharacterManagement_Light02 object, and one intensity for each light. During the VictoryCeremony
 * clip a UI flag is set at 80 percent. At the clip's end the animator parameters are switched
 * once, and leaving the state resets the victory parameter.
 */
#define ENABLE_LOGS
using UnityEngine;
using System.Collections.Generic;

public class PC_State_Victory : PC_AbstractState
{
	/// <summary>
	/// isShowUI is set once the ceremony reaches 0.8 and is not reset here; isVictoryIdle guards
	/// the one-time switch at the clip's end and is cleared on deactivation.
	/// </summary>
	private bool isShowUI 		= false;
	private bool isVictoryIdle 	= false;

    public PC_State_Victory()
    {
    }


    public override void ActivateState()
    {
		base.ActivateState();

		List<float> light = GetCharacterLight(this.stateMgr.characterType);

		// Character types outside the switch give an empty list, so the lighting is left
		// unchanged.
		if(light == null || light.Count != 8)
			return;

		// The object name with a trailing space is tried first, then the name without it.
		GameObject lightObject = GameObject.Find("CharacterManagement_Light02 ");
		if(lightObject != null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Need Fix ===CharacterManagement_Light02 ========= END SPACE");
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Find ===CharacterManagement_Light02 ========= END SPACE");
			lightObject = GameObject.Find("CharacterManagement_Light02");
		}

		if(lightObject != null)
		{
			// Transform.Find is case sensitive, so Directional Light (angles 0 to 2, intensity 6)
			// and Directional light (angles 3 to 5, intensity 7) are different children.
			Transform dir = lightObject.transform.Find("Directional Light");

			if(dir != null)
			{
				dir.transform.rotation = Quaternion.identity;
				dir.transform.rotation = Quaternion.Euler(light[0], light[1], light[2]);

				Light dirLight = dir.GetComponent<Light>();
				if(dirLight != null)
				{
					dirLight.intensity = light[6];
				}
			}
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Find ===CharacterManagement_Light02========= LIGHT");
		}

		Transform dir2 = lightObject != null ? lightObject.transform.Find("Directional light") : null;
		if(dir2 != null)
		{
			// An inactive second light is switched on before its values are applied.
			if(dir2.gameObject.activeSelf == false)
				dir2.gameObject.SetActive(true);

			dir2.transform.rotation = Quaternion.identity;
			dir2.transform.rotation = Quaternion.Euler(light[3], light[4], light[5]);

			Light dirLight = dir2.GetComponent<Light>();
			if(dirLight != null)
			{
				dirLight.intensity = light[7];
			}
		}


    }

    public override void DeactivateState()
    {
		base.DeactivateState();

		this.animator.SetInteger(this.hashData.paramVictory, 0);

		isVictoryIdle = false;
	}

	public override void UpdateCustom()
	{
		AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);

		// Check Animation state. [Animation 이벤트 존재]
		CheckPlayingAniMotion(currAnimState.IsName("Victory.VictoryCeremony"), currAnimState.normalizedTime);
		if (currAnimState.IsName("Victory.VictoryCeremony") && currAnimState.normalizedTime >= 0.8f && !isShowUI)
		{
			isShowUI = true;
		}

		if (currAnimState.IsName("Victory.VictoryCeremony") && currAnimState.normalizedTime >= 1.0f && !isVictoryIdle)
		{
			isVictoryIdle = true;
			// Sets paramVictory to 1 and paramMainState to 0 once; without the guard this would
			// repeat on every frame after the clip ends.
			this.animator.SetInteger(this.hashData.paramVictory, 1);
			this.animator.SetInteger(this.hashData.paramMainState, 0);
		}
	}

	/// <summary>
	/// Returns eight values per listed character type: angles for the first light, angles for the
	/// second, then the two intensities; any other type gets an empty list.
	/// </summary>
	public List<float> GetCharacterLight(E_CHARACTER _type)
	{
		List<float> light = new List<float>();

		switch(_type)
		{
			case E_CHARACTER.LONG_SWARD :
				{
					light.Add(33.56084f);
					light.Add(351.76678f);
					light.Add(-15.50302f);
					light.Add(14.5978f);
					light.Add(-177.8478f);
					light.Add(176.6319f);
					light.Add(0.8f);
					light.Add(0.2f);
				}
			break;
			case E_CHARACTER.BOW :
				{
					light.Add(19.684f);
					light.Add(17.218597f);
					light.Add(-81.18042f);
					light.Add(20.52026f);
					light.Add(-164.2299f);
					light.Add(138.3664f);
					light.Add(0.8f);
					light.Add(0.2f);
				}
			break;
			case E_CHARACTER.Macho :
				{
					light.Add(33.56086f);
					light.Add(351.76678f);
					light.Add(-15.50302f);
					light.Add(32.06462f);
					light.Add(-208.45901f);
					light.Add(168.9828f);
					light.Add(0.8f);
					light.Add(0.2f);
				}
			break;
			case E_CHARACTER.SORCERER :
				{
					light.Add(11.08938f);
					light.Add(327.78918f);
					light.Add(-90.33353f);
					light.Add(36.5722f);
					light.Add(-180.84915f);
					light.Add(-175.8561f);
					light.Add(0.8f);
					light.Add(0.2f);
				}
			break;
		}

		return light;
	}
}
