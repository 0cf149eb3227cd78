// Stand-in for NGUI's UICamera: the camera that sends touch events to UI objects; events reach objects through Notify.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// One touch (or the mouse) and the object under it.
	public class MouseOrTouch
	{
		public GameObject current;
	}

	static readonly List<UICamera> list = new List<UICamera>();
	static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

	public static Camera currentCamera;
	public static GameObject selectedObject;

	public LayerMask eventReceiverMask = -1;

	// The camera of the first UI camera in the scene.
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < list.Count; i++)
			{
				if ((object)list[i] != null && list[i].enabled)
				{
					Camera cam = list[i].GetComponent<Camera>();
					if ((object)cam != null)
						return cam;
				}
			}
			return null;
		}
	}

	void Awake()
	{
		if ((object)currentCamera == null)
			currentCamera = GetComponent<Camera>();
	}

	void OnEnable()
	{
		if (!list.Contains(this))
			list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	// The touch of that id, made on first use.
	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch touch;
		if (!mTouches.TryGetValue(id, out touch))
		{
			touch = new MouseOrTouch();
			mTouches[id] = touch;
		}
		return touch;
	}

	// Whether a UI object lies under the screen point. Nothing is drawn, so no widget is on the
	// screen and no point hits one.
	public static bool Raycast(Vector3 inPos)
	{
		return false;
	}

	// Sends an event (OnClick, OnPress, ...) to the object, as the camera does when the object is
	// touched; a press selects the object.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if ((object)go == null || !go.activeInHierarchy)
			return;
		if (funcName == "OnPress" && obj is bool && (bool)obj)
			selectedObject = go;
		if (obj == null)
			go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
