/// <summary>
/// State in which the quest info popup closes, handed to SupportManager.CloseUI as the close
/// kind: IDLE 0 runs the popup's close event; QUEST_ACCEPT 1 runs its sub close event (none is
/// registered, the popup hides itself after accepting).
/// </summary>
public enum QuestInfoUIState
{
    IDLE = 0,
    QUEST_ACCEPT = 1,
}
