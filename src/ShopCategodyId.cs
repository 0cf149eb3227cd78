/// <summary>
/// Shop category ids with gaps; for example, 7, 8 and 10 to 13 name no member.
/// </summary>
public enum ShopCategodyId
{
	Gem = 2,
	Gacha = 3,
	Potion = 4,
	Gold = 5,
	Buff = 6,
	PKGold = 9,
	ETC = 14
}
