/// <summary>
/// Grades S to C numbered 0 to 3, with S as the zero default.
/// </summary>
public enum QuestGrade
{
	S = 0,
	A = 1,
	B = 2,
	C = 3
}
