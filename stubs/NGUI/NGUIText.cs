// Stand-in for NGUI's NGUIText: the text alignment enum.
public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}
}
