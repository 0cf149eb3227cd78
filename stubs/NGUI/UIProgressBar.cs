// Stand-in for NGUI's UIProgressBar: keeps a value from 0 to 1 and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;
	public Transform thumb;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	// The value, snapped to the steps if there are any.
	public float value
	{
		get
		{
			if (numberOfSteps > 1)
				return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			float after = this.value;
			if (before == after)
				return;
			EventDelegate.Execute(onChange);
		}
	}

	// The alpha of the bar's widget.
	public float alpha
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return (object)w != null ? w.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if ((object)w != null)
				w.alpha = value;
		}
	}
}
