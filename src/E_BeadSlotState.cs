/// <summary>
/// Bead slot states; NONE is zero and is distinct from both OPEN and CLOSE.
/// </summary>
public enum E_BeadSlotState
{
	NONE = 0,
	OPEN = 1,
	CLOSE = 2,
}
