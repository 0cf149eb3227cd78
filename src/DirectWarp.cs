/// <summary>
/// Warp directions, with NONE at zero followed by in and out.
/// </summary>
public enum DirectWarp
{
	NONE = 0,
	WARP_IN = 1,
	WARP_OUT = 2,
}
