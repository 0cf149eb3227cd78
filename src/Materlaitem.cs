/// <summary>
/// A single named item code, so the default value 0 matches no member.
/// </summary>
public enum Materlaitem
{
	TELEPORTTICKET = 57001001
}
