/// <summary>
/// Event sub keys the guild data sends under eEventDelegate main keys (not EventManager.eEventDisseminate, the spreading mode).
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventDisseminate
{
    Group = 2049,
    Popup = 90,    // UI_GuildManager.GuildEvent.MMO_Guild_Approval_Exist_Info
}
