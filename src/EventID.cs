/// <summary>
/// Event sub keys of the mail and in-game screens. The in-game ones are InGameManager.InGameEvent's
/// numbers (sent under EventGroup.InGame); the others as in EventManager.Keys.cs.
/// </summary>
public static class EventID
{
    public const int UI = 16;
    public const int EM_UI_Common_MMO_Post_Delete_Packet_Received = 213;    // WorldMapLobby: (3, 213)
    /// <summary>
    /// The post packet keys fill 210 to 214 without gaps: reward is 210, then list, read, delete
    /// and send follow in that order.
    /// </summary>
    public const int EM_UI_Common_MMO_Post_List_Packet_Received = 211;
    public const int EM_UI_Common_MMO_Post_Read_Packet_Received = 212;
    public const int EM_UI_Common_MMO_Post_Send_Msg_Packet_Received = 214;
    public const int EM_UI_Common_MMO_Reward_Packet_Received = 210;
    /// <summary>
    /// Attach and detach form a pair on 31 and 32, in the same way that the revival open and close
    /// pair sits on 56 and 57 further down.
    /// </summary>
    public const int Event_InGame_AttachMonsterHP = 31;    // InGameManager.InGameEvent.AttachMonsterHP
    public const int Event_InGame_DetachMonsterHP = 32;    // InGameManager.InGameEvent.DetachMonsterHP
    public const int Event_InGame_EnablePlayUI = 19;    // InGameManager.InGameEvent.SetEnableUI
    public const int Event_InGame_Initialize = 1;    // InGameManager.InGameEvent.GameInitialize
    public const int Event_InGame_PlayAlpha = 18;    // InGameManager.InGameEvent.SetUIAlpha
    public const int Event_InGamePopup_ResultRevicveCancel = 37;    // InGameManager.InGameEvent.ClickedButtonRevivalGiveUp
    /// <summary>
    /// Revival OK is 36 and give-up is 37, so a handler telling the two popup buttons apart depends
    /// on both numbers matching the in-game event list.
    /// </summary>
    public const int Event_InGamePopup_ResultReviveOK = 36;    // InGameManager.InGameEvent.ClickedButtonRevival
    public const int Event_InGame_RevivalRefreshOff = 57;    // InGameManager.InGameEvent.CloseDecisionRevival
    public const int Event_InGame_RevivalRefreshOn = 56;    // InGameManager.InGameEvent.OpenDecisionRevival
    public const int Event_InGame_SetTeamStatus = 15;    // InGameManager.InGameEvent.SetTeamStatus
    /// <summary>
    /// The value comes from the enum at compile time, so this key and the close key below follow
    /// UI_Common.EventTooltip if that enum is renumbered.
    /// </summary>
    public const int ShortCut_ClickedMail = (int)UI_Common.EventTooltip.OPEN_POPUP_MAIL;    // CommonMethod.CreateEventOpenMail
    public const int UI_Common_ClickedClosePanelMail = (int)UI_Common.EventTooltip.CLOSE_POPUP_MAIL;    // CommonMethod.CreateEventCloseMail
    /// <summary>
    /// The mail screen keys take 324 to 341 in name order with no gaps, and each one is a literal,
    /// so a new key needs a free number.
    /// </summary>
    public const int UI_Mail_ClickedDeleteButton = 324;
    public const int UI_Mail_ClickedReceiveAll = 325;
    public const int UI_Mail_ClickedReceiveButton = 326;
    public const int UI_Mail_ClickedReplyButton = 327;
    public const int UI_Mail_ClickedScrollItem = 328;
    public const int UI_Mail_ClickedTab = 329;
    public const int UI_Mail_ClickedWriteMail = 330;
    public const int UI_Mail_CloseReadMail = 331;
    public const int UI_Mail_DescriptState = 332;
    public const int UI_Mail_DirtyMark_Red = 333;
    public const int UI_Mail_InitScroll = 334;
    public const int UI_Mail_MailCountChange = 335;
    public const int UI_Mail_MailCountSetting = 336;
    public const int UI_Mail_MailSubPopupOn = 337;
    public const int UI_Mail_OpenReadMail = 338;
    public const int UI_Mail_ScrollEnd = 339;
    public const int UI_Mail_SetScroll = 340;
    public const int UI_Mail_SetTab = 341;
    /// <summary>
    /// This key uses the value of NoticeManager.eNoticeEvent.Received_PostBox, so the post box
    /// reset is raised under the notice manager's own number.
    /// </summary>
    public const int UI_Platform_Notice_ResetDirtyMark = (int)NoticeManager.eNoticeEvent.Received_PostBox;
}
