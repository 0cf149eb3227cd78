/*
 * A component with an empty Awake; it holds no state and does nothing.
 */
using UnityEngine;

public class UI_WorldMap_FieldUserInfo : MonoBehaviour 
{
	private void Awake() 
	{
	}
}
