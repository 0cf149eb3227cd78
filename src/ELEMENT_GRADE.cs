/// <summary>
/// Grades C to S spaced 20 apart, with NONE at zero; the enum is internal to its assembly.
/// </summary>
internal enum ELEMENT_GRADE
{
	NONE = 0,
	C = 20,
	B = 40,
	A = 60,
	S = 80,
}
