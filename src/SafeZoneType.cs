/// <summary>
/// Safe zone shapes numbered 1 and 2, so the default 0 names no shape.
/// </summary>
public enum SafeZoneType
{
	POLYGON = 1,
	CICLE = 2
}
