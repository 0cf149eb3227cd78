/// <summary>
/// Seven int-backed stereo layouts; every layout except Anaglyph has a reversed twin.
/// </summary>
public enum StereoState : int
{
	Interlace,
	ReversedInterlace,
	SideBySide,
	ReversedSideBySide,
	TopBottom,
	ReversedTopBottom,
	Anaglyph
}
