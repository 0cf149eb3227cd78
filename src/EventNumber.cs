/// <summary>
/// Event keys named EventNumber by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EventNumber
{
    public enum UI
    {
        // The NPC service button's keys are the CommonEvent ids that CommonMethod sends it (OPEN_/CLOSE_ANYBUTTONS).
        CommonAnyButtonOpen = UI_Common.CommonEvent.OpenAnyButtons,
        CommonAnyButtonClose = UI_Common.CommonEvent.CloseAnyButtons,
        OnOffMakeNPCPush = UI_Common.CommonEvent.OnoffMakeNPCPush,
        OpenCommonLog = UI_Common.CommonEvent.OpenLog,
        CloseCommonLog = UI_Common.CommonEvent.CloseLog,
        // The input blocker's and the conversation's keys are the CommonEvent ids that CommonMethod and UI_Common send them.
        OpenControllInputLimitation = UI_Common.CommonEvent.OpenControllInputLimitation,
        CloseControllInputLimitation = UI_Common.CommonEvent.CloseControllInputLimitation,
        OpenConversation = UI_Common.CommonEvent.OpenConversation,
        CloseConversation = UI_Common.CommonEvent.CloseConversation,
    }
}
