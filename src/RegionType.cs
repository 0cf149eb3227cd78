/// <summary>
/// Region kinds 0 to 4, with NONE as the zero default.
/// </summary>
public enum RegionType
{
	NONE = 0,
	SINGLE = 1,
	GUILD = 2,
	WORLDLOBBY = 3,
	WORLD = 4
}
