/// <summary>
/// Event sub keys of the guild strength management panels, under eEventType.GuildStrengthManagement.
/// Each is the manager's own event of the same meaning (UI_GuildStrengthManagementManager.GuildStrengthEvent), which it raises and hears.
/// </summary>
public enum eEventGSM
{
    /// <summary>
    /// Each value is fixed from the manager's enum when the code is compiled. A key therefore turns
    /// into its GuildStrengthEvent by a plain cast:
    /// (UI_GuildStrengthManagementManager.GuildStrengthEvent)(int)eEventGSM.Panel_Container is
    /// Refresh. Renumbering that enum renumbers these keys with it, with no edit here.
    /// </summary>
    Panel_Container = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.Refresh,
    Panel_TowerReinforce = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetTowerReinforcePanel,
    Panel_MercenaryReinforceConfimContainer = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetMercenaryReinforcePanel,
    /// <summary>
    /// The names here differ from the manager's (Scroll_TowerManagement is SetTowerPanel). So code
    /// must map one enum to the other by value, with a cast. Enum.Parse or Enum.GetName across the
    /// two enums would not find the matching member.
    /// </summary>
    Scroll_TowerManagement = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetTowerPanel,
    Scroll_TowerChange = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetChangeTowerPanel,
    Scroll_SoldierManagement = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetSoldierPanel,
    Scroll_UpdateSoldierManagement = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.UpdateSoldierPanel,
    /// <summary>
    /// A new key takes its value from a GuildStrengthEvent member in the same way. Two keys cast
    /// from the same member would hold equal values, so comparisons between them, or dictionary
    /// lookups keyed on them, could not tell them apart.
    /// </summary>
    Clicked_TriStateTab = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedGuildStrengthTab,
    Clicked_OpenReinforceTowerConfirmPanelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedOpenReinforceTowerConfirmPanelButton,
    Clicked_OpenChangeTowerPanelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedOpenChangeTowerPanelButton,
    Clicked_OpenReinforceMercenaryConfirmPanelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedOpenReinforceMercenaryConfirmPanelButton,
    Clicked_TowerReinforceOKButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedTowerReinforceOKButton,
    Clicked_TowerReinforceCancelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedTowerReinforceCancelButton,
    Clicked_MercenaryReinforceOKButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedMercenaryReinforceOkButton,
    Clicked_MercenaryReinforceCancelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedMercenaryReinforceCancelButton,
    Clicked_ChangeTowerButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedChangeTowerButton,
    Clicked_CloseChangeTowerPanelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedCloseChangeTowerPanelButton,
    Clicked_TowerChangeOKButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedTowerChangeOKButton,
    Clicked_TowerChangeCancelButton = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedTowerChangeCancelButton,
}
