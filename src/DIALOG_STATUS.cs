/// <summary>
/// Dialog phases in order: first, in progress, then end.
/// </summary>
public enum DIALOG_STATUS
{
	STATUS_FIRST = 0,
	STATUS_PROGRESS = 1,
	STATUS_END = 2,
}
