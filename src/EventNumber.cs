/// <summary>
/// Event keys named EventNumber by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EventNumber
{
    public enum UI
    {
        CommonAnyButtonOpen = 622,
        CommonAnyButtonClose = 623,
        OnOffMakeNPCPush = 624,
        OpenCommonLog = 625,
        CloseCommonLog = 626,
        OpenControllInputLimitation = 627,
        CloseControllInputLimitation = 628,
        OpenConversation = 629,
        CloseConversation = 630,
    }
}
