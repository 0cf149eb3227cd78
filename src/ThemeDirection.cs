/// <summary>
/// Two directions, Prev as zero and Next as one.
/// </summary>
public enum ThemeDirection
{
	Prev,
	Next
}
