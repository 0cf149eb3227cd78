/// <summary>
/// NONE is -1, so the zero default is Goods; value 6 names no member and MAX is 8.
/// </summary>
public enum ProductType
{
	NONE = -1,
	Goods = 0,
	Equip = 1,
	MaterialItem = 2,
	UpgradeItem = 3,
	Gacha = 4,
	ShopItem = 5,
	SecretBook = 7,
	MAX = 8
}
