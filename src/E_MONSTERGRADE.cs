/// <summary>
/// Class of a field monster (the world monster table's monsterclass): 3 and 4 are fought as
/// bosses, 4 being the raid boss.
/// </summary>
public enum E_MONSTERGRADE
{
	BOSS = 3,
}
