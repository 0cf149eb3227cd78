/// <summary>
/// Event sub keys of the guild strength management panels, under eEventType.GuildStrengthManagement.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventGSM
{
    Panel_Container = 2014,
    Panel_TowerReinforce = 2015,
    Panel_MercenaryReinforceConfimContainer = 2016,
    Scroll_TowerManagement = 2017,
    Scroll_TowerChange = 2018,
    Scroll_SoldierManagement = 2019,
    Scroll_UpdateSoldierManagement = 2020,
    Clicked_TriStateTab = 2021,
    Clicked_OpenReinforceTowerConfirmPanelButton = 2022,
    Clicked_OpenChangeTowerPanelButton = 2023,
    Clicked_OpenReinforceMercenaryConfirmPanelButton = 2024,
    Clicked_TowerReinforceOKButton = 2025,
    Clicked_TowerReinforceCancelButton = 2026,
    Clicked_MercenaryReinforceOKButton = 2027,
    Clicked_MercenaryReinforceCancelButton = 2028,
    Clicked_ChangeTowerButton = 2029,
    Clicked_CloseChangeTowerPanelButton = 2030,
    Clicked_TowerChangeOKButton = 2031,
    Clicked_TowerChangeCancelButton = 2032,
}
