/// <summary>
/// Four application states; NONE is zero, which is the default for an unset field.
/// </summary>
public enum ApplyState
{
	NONE = 0,
	FREE = 1,
	CHECK = 2,
	STOP = 3,
}
