// Stand-in for NGUI's SpringPanel: springs a panel to a target position in the frame loop, moving its clip offset along.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done)
			after = target;
		transform.localPosition = after;
		Vector3 offset = after - before;
		UIPanel panel = GetComponent<UIPanel>();
		if ((object)panel != null)
			panel.clipOffset = panel.clipOffset - new Vector2(offset.x, offset.y);
		if (done)
		{
			enabled = false;
			if (onFinished != null)
				onFinished();
		}
	}

	// Starts the spring of the panel's object towards pos.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if ((object)sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
