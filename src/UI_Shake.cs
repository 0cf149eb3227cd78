/*
 * Shakes this transform in a coroutine, either by stepping up and down with shrinking amplitude or
 * by random offsets, as chosen by isRandom in OnShake. Starting a shake first stops any running
 * one and puts the transform back at the origin that shake recorded, local for the up-down shake
 * and world for the random one, so shakes do not pile up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UI_Shake : MonoBehaviour
{
	public bool isRandom;

	public float shake_power = 0.1f;
	public float shake_delayTime;
	public bool isStartMoveDown = false;
	public float shake_decreasePower = 0.1f;

	public int random_shake_frame = 10;
	public float random_shake_power = 0.02f;
	public float random_shake_delayTime = 0.0f;
	public bool random_shake_onlyUpDown = false;

	private Coroutine shakeRoutine;
	private Vector3 shakeOrigin;
	private bool shakeOriginWorld;

	public void OnShake()
	{
		if(isRandom)
        {
			ShakeRandom(random_shake_frame, random_shake_power, random_shake_onlyUpDown);
		}
		else
        {
			ShakeCustom(shake_power, shake_decreasePower, isStartMoveDown);
		}
	}

	void ShakeCustom(float power,float decreasePower, bool startDir = false)
	{
		StopRunningShake();
		shakeRoutine = StartCoroutine(_ShakeUpDown(power,startDir,decreasePower));
	}
		
	void ShakeRandom(int frame, float power, bool onlyUpDown =false)
	{
		StopRunningShake();
		shakeRoutine = StartCoroutine(_ShakeRandom(frame, power, onlyUpDown));
	}

	private void StopRunningShake()
	{
		if (shakeRoutine == null) return;
		StopCoroutine(shakeRoutine);
		shakeRoutine = null;
		if (shakeOriginWorld) this.transform.position = shakeOrigin;
		else this.transform.localPosition = shakeOrigin;
	}


	IEnumerator _ShakeUpDown(float power, bool startDir, float decreasePower)
	{
		int dirSign = 0;

		int count = 0;
		bool curDir = startDir;
		float curDecrease = 0.0f;
		Vector3 initPosition = this.transform.localPosition;
		shakeOrigin = initPosition;
		shakeOriginWorld = false;

		// Offsets alternate sign with amplitude power minus decreasePower times the step count,
		// and the loop test sees the previous step's value. E.g. power 0.1 and decreasePower 0.03
		// give +0.1, -0.07, +0.04, -0.01, then -0.02 before the loop ends and the start position
		// is restored.
		while (curDecrease < power)
        {
			// startDir true makes the first step go down.
			if(curDir)
            {
				dirSign = -1;
			}
			else
            {
				dirSign = 1;
			}
			curDecrease = decreasePower * count;
			float nextPostY = initPosition.y + dirSign * (power - curDecrease);

			this.transform.localPosition = new Vector3(initPosition.x, nextPostY, initPosition.z);

			count++;
			curDir = !curDir;
			if(shake_delayTime > 0)
            {
				yield return new WaitForSeconds(shake_delayTime);
			}
            else
            {
				yield return null;
			}
		}

		this.transform.localPosition = initPosition;
		shakeRoutine = null;
	}

	IEnumerator _ShakeRandom(int frame, float power, bool onlyUpDown = false)
	{
		int count = 0;
		Vector3 initPosition = this.transform.position;
		shakeOrigin = initPosition;
		shakeOriginWorld = true;

		// The test includes frame, so frame 10 gives 11 random positions, each within power of the
		// start.
		while (frame >= count)
		{
			Vector3 rand = Random.insideUnitSphere;
			if(onlyUpDown)
            {
				rand.x = 0;
				rand.z = 0;
            }

			this.transform.position = initPosition + rand * power;
			count++;
			if(random_shake_delayTime > 0)
            {
				yield return new WaitForSeconds(random_shake_delayTime);
			}
            else
            {
				yield return null;
			}
		}

		this.transform.position = initPosition;
		shakeRoutine = null;
	}
}
