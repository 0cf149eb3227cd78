// Stand-in for NGUI's UIPanel: the clipped area that holds widgets; keeps its alpha, depth and clip offset.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	// Centre x, y and size z, w of the clipped area in the panel's own space.
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	// The clipped area moved by the clip offset.
	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	// The size of the clipped area.
	public Vector2 GetViewSize()
	{
		return new Vector2(mClipRange.z, mClipRange.w);
	}

	// How far content spanning min..max (in the panel's space) must move so that it covers the
	// clipped area, or, when smaller than the area, lies inside it.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 clip = finalClipRegion;
		float x = ConstrainAxis(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f);
		float y = ConstrainAxis(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f);
		return new Vector3(x, y, 0f);
	}

	static float ConstrainAxis(float contentMin, float contentMax, float viewMin, float viewMax)
	{
		if (contentMax - contentMin >= viewMax - viewMin)
		{
			if (contentMin > viewMin)
				return viewMin - contentMin;
			if (contentMax < viewMax)
				return viewMax - contentMax;
		}
		else
		{
			if (contentMin < viewMin)
				return viewMin - contentMin;
			if (contentMax > viewMax)
				return viewMax - contentMax;
		}
		return 0f;
	}

	// Nothing is drawn, so there is no geometry to rebuild.
	public void Refresh()
	{
	}

	public void SetDirty()
	{
	}
}
