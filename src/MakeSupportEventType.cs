/// <summary>
/// Event keys named MakeSupportEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum MakeSupportEventType
{
    PACKET_LIMIT_INFO = 552,
    PACKET_MAKE_ITEM = 553,
}
