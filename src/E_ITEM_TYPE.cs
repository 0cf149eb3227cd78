/// <summary>
/// Kind of a quest reward entry: currency, normal item, material, coin, paper piece and game cube.
/// </summary>
public enum E_ITEM_TYPE
{
	WEALTH = 0,
	ITEM_N = 1,
	ITEM_S = 2,
	ITEM_C = 3,
	PAPERPIECE = 4,
	GAMECUBE = 5,
}
