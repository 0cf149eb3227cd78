/// <summary>
/// Monster kinds 0 to 4, with GENERIC as the zero default.
/// </summary>
public enum MonsterType
{
	GENERIC = 0,
	BOSS = 1,
	ESCAPE = 2,
	TOWER = 3,
	EVENTBOSS = 4
}
