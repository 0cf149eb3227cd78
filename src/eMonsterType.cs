/// <summary>
/// Monster ids used when a spawn has no table row: the guild war's first sagittarius (archer)
/// monster.
/// </summary>
public enum eMonsterType
{
	Saggitario1_Monster = 20101001,
}
