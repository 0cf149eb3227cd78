// Stand-in for NGUI's UIScrollView: scrolls its content by moving its panel and the panel's clip offset.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragFinished();

	public Movement movement = Movement.Horizontal;
	public OnDragFinished onDragFinished;

	[System.NonSerialized] UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if ((object)mPanel == null)
				mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	// The bounds of the content's widgets in the scroll view's own space.
	public Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform, false); }
	}

	// Moves the content by relative: the panel moves, its clip region the other way, so the content stays put on the screen's side.
	internal void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if ((object)p != null)
			p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
	}

	// The bounds are worked out anew on each read, so there is nothing to forget.
	public void InvalidateBounds()
	{
	}

	// Moves the content back inside its limits (along the scroll view's movement); false if it was inside.
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if ((object)p == null)
			return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (movement == Movement.Horizontal)
			constraint.y = 0f;
		else if (movement == Movement.Vertical)
			constraint.x = 0f;
		if (constraint.sqrMagnitude <= 0.1f)
			return false;
		if (instant)
		{
			SpringPanel sp = GetComponent<SpringPanel>();
			if ((object)sp != null)
				sp.enabled = false;
			MoveRelative(constraint);
		}
		else
		{
			SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
		}
		return true;
	}

	// Scrolls back to the start: the content's top (vertical) or left (horizontal) edge at the view's edge.
	public void ResetPosition()
	{
		UIPanel p = panel;
		if ((object)p == null)
			return;
		Bounds b = bounds;
		if (b.size == Vector3.zero)
			return;
		Vector4 clip = p.finalClipRegion;
		Vector3 move = Vector3.zero;
		if (movement != Movement.Vertical)
			move.x = (clip.x - clip.z * 0.5f) - b.min.x;
		if (movement != Movement.Horizontal)
			move.y = (clip.y + clip.w * 0.5f) - b.max.y;
		SpringPanel sp = GetComponent<SpringPanel>();
		if ((object)sp != null)
			sp.enabled = false;
		MoveRelative(move);
	}

	// Whether content longer than the view has been scrolled to its end (the bottom, or the right edge).
	public bool GetLastScroll()
	{
		UIPanel p = panel;
		if ((object)p == null)
			return false;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		if (movement == Movement.Horizontal)
			return b.size.x > clip.z && b.max.x <= clip.x + clip.z * 0.5f + 1f;
		return b.size.y > clip.w && b.min.y >= clip.y - clip.w * 0.5f - 1f;
	}
}
