/// <summary>
/// Item making. MakeItemType holds Normal_MakeItem.Npc_Id values: NormalWeapon 0 is the making
/// that needs no NPC (the normal make screen, SupportManager.OpenMakeItem(0)).
/// </summary>
public static class UI_CharacterMake
{
    public enum MakeItemType
    {
        NormalWeapon = 0,
    }
}
