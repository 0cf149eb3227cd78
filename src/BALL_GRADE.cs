/// <summary>
/// Ball grades, with NONE as zero and two colour grades after it.
/// </summary>
public enum BALL_GRADE
{
	NONE = 0,
	YELLOW = 1,
	BLUE = 2,
}
