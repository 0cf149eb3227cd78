// Stand-in for NGUI's UIEventListener: hands the clicks and presses its object gets on to the delegates set on it.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public Action<GameObject> onClick;
	public Action<GameObject, bool> onPress;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}

	// The listener on the object, added if it has none.
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if ((object)listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
