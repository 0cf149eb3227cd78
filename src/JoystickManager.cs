/*
 * In Awake, publishes this instance and its child UMJ_Joystick through static fields.
 */
using UniversalMobileJoystick;
using UnityEngine;

public class JoystickManager : MonoBehaviour {

	public static JoystickManager instacne;
	public static UMJ_Joystick joystick;

	void Awake()
	{
		instacne = this;

		joystick = GetComponentInChildren<UMJ_Joystick>();
	}
}
