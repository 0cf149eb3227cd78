/// <summary>
/// Monster grades ordered 1 to 5, so a higher grade compares greater; 0 names no grade.
/// </summary>
public enum MonsterGrade
{
	Normal = 1,
	Elite = 2,
	Champion = 3,
	Antiquity = 4,
	RaidBoss = 5
}
