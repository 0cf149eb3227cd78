// Stand-in for NGUI's SpringPosition: springs its object to a target local position in the frame loop.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 after = Vector3.Lerp(transform.localPosition, target, NGUIMath.SpringLerp(strength, Time.deltaTime));
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
	}
}
