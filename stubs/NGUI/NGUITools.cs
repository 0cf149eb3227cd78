// Stand-in for NGUI's NGUITools: making and removing child objects, finding cameras and parent components.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab placed under parent, at its origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if ((object)go != null && (object)parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Takes the object out of its parent at once and destroys it.
	public static void Destroy(Object obj)
	{
		if ((object)obj == null)
			return;
		GameObject go = obj as GameObject;
		if ((object)go != null)
			go.transform.SetParent(null, false);
		Object.Destroy(obj);
	}

	// The first enabled camera that draws the layer.
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		Camera[] cameras = Object.FindObjectsOfType<Camera>();
		for (int i = 0; i < cameras.Length; i++)
		{
			Camera cam = cameras[i];
			if (cam.enabled && (cam.cullingMask & layerMask) != 0)
				return cam;
		}
		return null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		if ((object)trans == null)
			return null;
		return trans.GetComponentInParent<T>();
	}
}
