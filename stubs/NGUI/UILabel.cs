// Stand-in for NGUI's UILabel: a widget that keeps its text and text settings; nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	static readonly Regex sEncoding = new Regex(@"\[[0-9a-fA-F]{6}\]|\[[0-9a-fA-F]{8}\]|\[-\]|\[/?[bisu]\]|\[/?sub\]|\[/?sup\]|\[/?url[^\]]*\]|\[/?c\]");

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mSpacingY;

	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			FitToText();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			mFontSize = Mathf.Max(0, value);
			FitToText();
		}
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			mOverflow = value;
			FitToText();
		}
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set
		{
			mSpacingY = value;
			FitToText();
		}
	}

	// The size the text takes: nothing is drawn, so every character is taken as one em (fontSize) wide.
	// Labels of a fixed width wrap their lines at that width.
	public Vector2 printedSize
	{
		get { return Measure(mOverflow != Overflow.ResizeFreely); }
	}

	Vector2 Measure(bool wrap)
	{
		string plain = sEncoding.Replace(mText ?? "", "");
		if (plain.Length == 0)
			return Vector2.zero;
		string[] lines = plain.Replace("\r", "").Split('\n');
		int perLine = 0;
		if (wrap && mFontSize > 0)
			perLine = Mathf.Max(1, mWidth / mFontSize);
		int count = 0;
		int longest = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			int len = lines[i].Length;
			if (perLine > 0 && len > perLine)
			{
				count += (len + perLine - 1) / perLine;
				longest = Mathf.Max(longest, perLine);
			}
			else
			{
				count += 1;
				longest = Mathf.Max(longest, len);
			}
		}
		return new Vector2(longest * mFontSize, count * mFontSize + (count - 1) * mSpacingY);
	}

	void FitToText()
	{
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			AssumeNaturalSize();
	}

	// Sizes the label to its text on unwrapped lines (a label that resizes its height keeps its
	// width and takes the height of its wrapped lines).
	public void AssumeNaturalSize()
	{
		if (mOverflow == Overflow.ResizeHeight)
		{
			mHeight = Mathf.RoundToInt(Measure(true).y);
			return;
		}
		Vector2 size = Measure(false);
		mWidth = Mathf.RoundToInt(size.x);
		mHeight = Mathf.RoundToInt(size.y);
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely)
			AssumeNaturalSize();
	}
}
