// Stand-in for NGUI's UIToggle: a check box (or one of a radio group) that keeps its state and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
				startsActive = value;
			else if (group == 0 || value)
				Set(value);
		}
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	// Takes the starting state without running onChange (except to switch off the others of a group).
	void Start()
	{
		if (mStarted)
			return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive, false);
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}

	void Set(bool state)
	{
		Set(state, true);
	}

	void Set(bool state, bool notify)
	{
		if (!mStarted)
		{
			startsActive = state;
			return;
		}
		if (mIsActive == state)
			return;
		if (state && group != 0)
		{
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group && other.mStarted)
					other.Set(false, notify);
		}
		mIsActive = state;
		if (!notify)
			return;
		EventDelegate.Execute(onChange);
	}
}
