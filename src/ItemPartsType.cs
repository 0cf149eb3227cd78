/// <summary>
/// Equipment part numbers PlayerParts.GetEquipmentInfo takes (an int): the ItemKind numbers;
/// WEAPON 3, as CharacterManager passes it.
/// </summary>
public static class ItemPartsType
{
    public const int WEAPON = (int)ItemKind.WEAPON;
}
