/// <summary>
/// Event keys named Event_UI by the screens that use them.
/// Numbers as in EventManager.Keys.cs; the guild strength panels' keys (under eEventType.GuildStrengthManagement)
/// are the manager's own events (UI_GuildStrengthManagementManager.GuildStrengthEvent) it raises and hears.
/// </summary>
public enum Event_UI
{
    GUILD_STRENGTH__ENFORCE_MERCENARY_PANEL = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetMercenaryInfoFrame,
    GUILD_STRENGTH__PANEL = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.Refresh,
    GUILD_STRENGTH__ENFORCE_MERCENARY_LIST = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetGeneralPanel,
    GUILD_STRENGTH__UPDATE_MERCENARY_LIST = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.UpdateGeneralPanel,
    GUILD_STRENGTH__OPEN_INJECTION_MATERIAL = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedOpenReinforceMercenaryConfirmPanelButton,
    GUILD_STRENGTH__ATTENDANCE_OPEN = UI_Common.CommonEvent.OpenGuildAttendance,    // as CommonMethod sends the guild attendance's open and close
    GUILD_STRENGTH__ATTENDANCE_CLOSE = UI_Common.CommonEvent.CloseGuildAttendance,
    GUILD_STRENGTH__INJECTION_INIT = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.InitMaterialInjection,
    GUILD_STRENGTH__SET_INJECTION_BY_BUTTON = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.SetMaterialInjectionByButton,
    GUILD_STRENGTH__SET_INJECTION_BY_SLIDER = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedMaterialSliderBar,
    GUILD_STRENGTH__SET_INJECTION_BY_SLIDERFINISH = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.FinishMaterialSliderBar,
    GUILD_STRENGTH__CLOSE_INJECTION_MATERIAL = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedMaterialInjectionCloseButton,
    GUILD_STRENGTH__MATERIAL_INJECTION = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedInjectionButton,
    GUILD_STRENGTH__MINUS_MATERIAL_INJECTION = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedMaterialMinusButton,
    GUILD_STRENGTH__PLUS_MATERIAL_INJECTION = (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedMaterialPlusButton,
}
