/// <summary>
/// State ids of UI_GuildWarManager's event state tree under the names the guild war panels use in
/// SetEventFunc: 1 war panel open, 2 own field, 3 enemy field, 18 combat situation panel open.
/// </summary>
public enum eGuildWarEvent
{
	OpenPanelBattleField = 1,
	ChangeField_To_Friendly = 2,
	ChangeField_To_Enemy = 3,
	OpenPanelCombatSituations = 18,
}
