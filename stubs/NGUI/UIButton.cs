// Stand-in for NGUI's UIButton: runs its onClick list when clicked and shows the sprite of its state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	[System.NonSerialized] bool mNormalSpriteSet;

	UISprite targetSprite
	{
		get
		{
			GameObject go = (object)tweenTarget != null ? tweenTarget : gameObject;
			return go.GetComponent<UISprite>();
		}
	}

	// The sprite of the normal state: at first the target sprite's own.
	public string normalSprite
	{
		get
		{
			if (!mNormalSpriteSet)
			{
				UISprite sp = targetSprite;
				if (string.IsNullOrEmpty(mNormalSprite) && (object)sp != null)
					mNormalSprite = sp.spriteName;
				mNormalSpriteSet = true;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			mNormalSpriteSet = true;
			UISprite sp = targetSprite;
			if ((object)sp != null && mState == State.Normal)
				sp.spriteName = value;
		}
	}

	// Enabled while the component is on and its collider (if it has one) takes touches.
	public bool isEnabled
	{
		get
		{
			if (!enabled)
				return false;
			Collider col = GetComponent<Collider>();
			return (object)col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value)
				return;
			Collider col = GetComponent<Collider>();
			if ((object)col != null)
				col.enabled = value;
			else
				enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		string normal = normalSprite;
		base.SetState(state, instant);
		UISprite sp = targetSprite;
		if ((object)sp == null)
			return;
		string name = normal;
		if (state == State.Hover && !string.IsNullOrEmpty(hoverSprite))
			name = hoverSprite;
		else if (state == State.Pressed && !string.IsNullOrEmpty(pressedSprite))
			name = pressedSprite;
		else if (state == State.Disabled && !string.IsNullOrEmpty(disabledSprite))
			name = disabledSprite;
		sp.spriteName = name;
	}

	protected override void OnPress(bool isPressed)
	{
		if (!isEnabled)
			return;
		base.OnPress(isPressed);
	}

	// Sent by UICamera when the button is clicked.
	protected virtual void OnClick()
	{
		if (!isEnabled)
			return;
		EventDelegate.Execute(onClick);
	}
}
