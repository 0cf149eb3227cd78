// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	[System.NonSerialized] UIRect mRect;

	UIRect cachedRect
	{
		get
		{
			if ((object)mRect == null)
				mRect = GetComponent<UIRect>();
			return mRect;
		}
	}

	float value
	{
		get
		{
			UIRect rect = cachedRect;
			return (object)rect != null ? rect.alpha : 1f;
		}
		set
		{
			UIRect rect = cachedRect;
			if ((object)rect != null)
				rect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}
