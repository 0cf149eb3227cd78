/*
 * Spins the attached object: on Awake it turns it once by a random 0 to 360 degree offset on each
 * chosen axis, then keeps rotating it every frame.
 */
using System;
using UnityEngine;

public class Ani_Rotate : MonoBehaviour
{
	public Vector3 eulerAngles = Vector3.zero;

	private Vector3 StartAngles = new Vector3(0f, 0f, 0f);

	[Header("Randomize StartAngle")]
	public bool randomStartX;

	public bool randomStartY;

	public bool randomStartZ;

	private void Awake()
	{
		if (randomStartX)
		{
			StartAngles.x += UnityEngine.Random.Range(0f, 360f);
		}
		if (randomStartY)
		{
			StartAngles.y += UnityEngine.Random.Range(0f, 360f);
		}
		if (randomStartZ)
		{
			StartAngles.z += UnityEngine.Random.Range(0f, 360f);
		}
		base.transform.Rotate(StartAngles);
	}

	private void Update()
	{
		// Scaling by frame time makes eulerAngles degrees per second, so (0, 90, 0) gives a
		// quarter turn about Y each second whatever the frame rate.
		base.transform.Rotate(eulerAngles * Time.deltaTime);
	}
}
