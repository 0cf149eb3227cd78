/*
 * Enables the store camera whenever store content initialises; the handler only turns on a Camera
 * component that exists and is disabled, and it never turns it off.
 */
using UnityEngine;

public class UI_StoreCamera : MonoBehaviour
{
	private Camera _camera = null;

	void Awake()
	{
		_camera = GetComponent<Camera>();

		// 상점 열리는 이벤트
		var ev = EventManager.instance.CreateEventObject((int)EventManager.eInGame.STORE, (int)inGameStore.InitStoreContent, gameObject);
		ev.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 0, delegate(EventManager.EventParam param_)
		{
			if (_camera != null && !_camera.enabled)
			{
				_camera.enabled = true;
			}
		}, true);
	}
}
