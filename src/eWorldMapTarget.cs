/// <summary>
/// Kind of a field target as WorldMap_FieldManager.GetObjectIDType reports it
/// (GlobalVariables.RANGE_TYPE): 0 player, 1 monster.
/// </summary>
public enum eWorldMapTarget
{
	PC = 0,
	MONSTER = 1,
}
