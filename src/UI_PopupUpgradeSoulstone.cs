/*
 * Component with empty Start and Update hooks and no state.
 */
using UnityEngine;

public class UI_PopupUpgradeSoulstone : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
