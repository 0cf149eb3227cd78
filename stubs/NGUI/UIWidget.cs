// Stand-in for NGUI's UIWidget: a rectangle with a size, pivot, depth and colour; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max(0, value);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth && aspectRatio > 0f)
				mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max(0, value);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
		}
	}

	public Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	// Where the pivot sits inside the rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.
	protected Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			float x = (p % 3) * 0.5f;
			float y = 1f - (p / 3) * 0.5f;
			return new Vector2(x, y);
		}
	}

	// Bottom-left, top-left, top-right, bottom-right, in the widget's own space.
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth;
			float y0 = -po.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f),
			};
		}
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = Mathf.Max(0, w);
		mHeight = Mathf.Max(0, h);
	}

	// Places the rectangle (x, y = bottom-left in the parent's space) by moving the widget and sizing it.
	public void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		int w = Mathf.RoundToInt(width);
		int h = Mathf.RoundToInt(height);
		SetDimensions(w, h);
		Vector3 pos = transform.localPosition;
		pos.x = x + po.x * w;
		pos.y = y + po.y * h;
		transform.localPosition = pos;
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		transform.localPosition = pos;
	}
}
