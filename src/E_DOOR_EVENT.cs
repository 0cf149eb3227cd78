/// <summary>
/// Door events start at 1, so the zero default matches no named member.
/// </summary>
public enum E_DOOR_EVENT
{
	OPEN = 1,
	CLOSE = 2,
}
