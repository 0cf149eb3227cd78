/// <summary>
/// Skill window tabs 0 to 3, where Active comes first and is the default.
/// </summary>
public enum SKILLTAB
{
	Active = 0,
	Passive = 1,
	Rune = 2,
	Metamorphosis = 3
}
