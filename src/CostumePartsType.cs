/// <summary>
/// Index of a costume part in the costume arrays (costume, costume_show), in the order of the
/// equipment kinds (ItemKind).
/// </summary>
public enum CostumePartsType
{
	HEAD = 0,
	ARMOR = 1,
	CLOAK = 2,
	WEAPON = 3,
}
