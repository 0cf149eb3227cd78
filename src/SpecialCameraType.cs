/// <summary>
/// Special camera kinds 0 to 2, with SKILL as the default.
/// </summary>
public enum SpecialCameraType
{
	SKILL = 0,
	BOSS = 1,
	VICTORY = 2
}
