// Stand-in for NGUI's UIButtonScale: scales its target while pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

	[System.NonSerialized] Vector3 mScale;
	[System.NonSerialized] bool mStarted;

	Transform target
	{
		get { return (object)tweenTarget != null ? tweenTarget : transform; }
	}

	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			mScale = target.localScale;
		}
	}

	void OnDisable()
	{
		if (mStarted)
			target.localScale = mScale;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled)
			return;
		Start();
		// Sets the scale instantly, unlike NGUI, which tweens it over a duration.
		target.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}
}
