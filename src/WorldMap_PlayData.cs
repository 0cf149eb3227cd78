/// <summary>
/// Play data of the field map. PKMode numbers are the ints sent with FIELD_CM_HERO_PKMODE and
/// received as pkMode (the order of UI_WorldMap_PK.E_PK_MODE; 0 is peace).
/// </summary>
public static class WorldMap_PlayData
{
    public enum PKMode
    {
        Normal_Mode = 0,
        Judge_Mode = 1,
        Party_Mode = 2,
        Murderer_Mode = 3,
    }
}
