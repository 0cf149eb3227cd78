/*
 * Drives a TweenPosition on this object, adding one if none exists, to slide the slot into place.
 * InitTweenPositionSlot sets from, to and duration and sends the finish callback, by method name,
 * to this object. When a tween ends, EndTweenPositionSlot either stops for good when moveOnce is
 * set, or sets up another 0.2-second slide of tweenPostion_SlideDis along x. After that,
 * PlayTweenPositionSlot starts each slide after a 0.1-second wait.
 */
using UnityEngine;
using System.Collections;

public class UI_TweenSlot : MonoBehaviour
{
	private TweenPosition tween_pos = null;

	private float tweenPostion_SlideDis;
	private bool isSlide = false;
	private float waitTime;
	private float slideTime;

	private bool moveOnce = false;
	private bool isPlayOnce = false;

	public UI_TweenSlot() { }

	void Awake()
	{
	}

	void Start()
	{

	}

	public void InitTweenPositionSlot(Vector3 _start, Vector3 _to, float _duration, GameObject _receiver, string _callWhenFinished)
	{
		if (tween_pos == null)
		{
			tween_pos = this.gameObject.GetComponent<TweenPosition>();
			if (tween_pos == null)
			{
				tween_pos = this.gameObject.AddComponent<TweenPosition>();
			}
		}

		if (tween_pos != null)
		{
			tween_pos.from = _start;
			tween_pos.to = _to;
			tween_pos.duration = _duration;
			tween_pos.eventReceiver = this.gameObject;
			tween_pos.callWhenFinished = _callWhenFinished;
		}
	}

	public void SetSlideMoveDistance(float _SlideDis)
	{
		tweenPostion_SlideDis = _SlideDis;
	}

	public void SetMoveOnce(bool _Once)
	{
		moveOnce = _Once;
	}

	public void PlayTweenPositionSlot()
	{
		// After a moveOnce run has finished, isPlayOnce turns every later play call into a no-op.
		if (isPlayOnce)
			return;

		if (tween_pos == null)
		{
			tween_pos = this.gameObject.GetComponent<TweenPosition>();
			if (tween_pos == null)
			{
				tween_pos = this.gameObject.AddComponent<TweenPosition>();
			}
		}

		if (!isSlide)
		{
			if (tween_pos != null)
			{
				tween_pos.ResetToBeginning();
				tween_pos.PlayForward();
			}
		}
		else
		{
			StartCoroutine(coWait(waitTime));
		}
	}

	public void StopTweenPositionSlot()
	{
		if (tween_pos != null)
		{
			tween_pos.enabled = false;
		}
	}

	private void EndTweenPositionSlot()
	{
		if (moveOnce)
		{
			isPlayOnce = true;
			StopTweenPositionSlot();
		}
		else
		{
			Vector3 pos = this.gameObject.transform.localPosition;
			// For example, at x = 100 with a slide distance of 50, the next tween runs from 100 to
			// 150.
			pos.x = pos.x + tweenPostion_SlideDis;

			isSlide = true;
			waitTime = 0.1f;
			slideTime = 0.2f;

			InitTweenPositionSlot(this.gameObject.transform.localPosition, pos, slideTime, gameObject, "EndTweenPositionSlot");
		}
	}

	private IEnumerator coWait(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);

		if (tween_pos != null)
		{
			tween_pos.ResetToBeginning();
			tween_pos.PlayForward();
		}
	}
}
