/// <summary>
/// Character management tabs and popups; NONE sits at 11, between ENCHANT_RESULT and the two
/// TRANSCENDENCE values, so it is neither zero nor a count.
/// </summary>
public enum CHAR_MANAGEMENT_TAB
{
	INVEN = 0,
	REINFORCE = 1,
	COMBINE = 2,
	EQUIPGEM = 3,
	UPGRADE_COST_ITEM_POPUP = 4,
	INVEN_DETAIL_POPUP = 5,
	EQUIP_DETAIL_POPUP = 6,
	STATUS_INFO = 7,
	SELL_ITEM = 8,
	ENCHANT = 9,
	ENCHANT_RESULT = 10,
	NONE = 11,
	TRANSCENDENCE = 12,
	TRANSCENDENCE_RESULT = 13,
}
