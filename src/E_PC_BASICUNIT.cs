/// <summary>
/// Unit ids of the playable characters (as E_CHARACTER): GUNNER is the ranged bow character.
/// </summary>
public enum E_PC_BASICUNIT
{
	GUNNER = 10103001,
}
