/// <summary>
/// Enums of the out-game screens.
/// </summary>
public static class OutGameEnum
{
    /// <summary>
    /// The filter buttons of the world map info popup; the values index its three button arrays.
    /// </summary>
    public enum MapInfoFilter
    {
        NPC = 0,
        Monster = 1,
        Other = 2,
    }
}
