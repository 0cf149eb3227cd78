/// <summary>
/// Three difficulty levels numbered 0 to 2, with MAX equal to their count.
/// </summary>
public enum Difficulty
{
	EASY = 0,
	HARD = 1,
	VERY_HARD = 2,
	MAX = 3,
}
