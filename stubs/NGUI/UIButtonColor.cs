// Stand-in for NGUI's UIButtonColor: a control with a state (normal, hover, pressed, disabled) and the colours of its target widget.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
	public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	[System.NonSerialized] protected State mState = State.Normal;
	[System.NonSerialized] protected bool mDefaultColorSet;
	[System.NonSerialized] protected Color mDefaultColor;

	protected UIWidget targetWidget
	{
		get
		{
			GameObject go = (object)tweenTarget != null ? tweenTarget : gameObject;
			return go.GetComponent<UIWidget>();
		}
	}

	// The colour of the normal state: at first the target widget's own colour.
	public Color defaultColor
	{
		get
		{
			if (!mDefaultColorSet)
			{
				UIWidget w = targetWidget;
				mDefaultColor = (object)w != null ? w.color : Color.white;
				mDefaultColorSet = true;
			}
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mDefaultColorSet = true;
		}
	}

	// Takes the state and gives the target widget the state's colour (at once: nothing is animated).
	public virtual void SetState(State state, bool instant)
	{
		Color normal = defaultColor;
		mState = state;
		UIWidget w = targetWidget;
		if ((object)w == null)
			return;
		switch (state)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = normal; break;
		}
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!enabled || mState == State.Disabled)
			return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}
