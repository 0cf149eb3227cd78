/// <summary>
/// Status ids of the base stat bonuses an item option carries, as Status_Player reads them:
/// strength 101, agility (dexterity) 102, intelligence 103, vitality 104.
/// </summary>
public enum eItemOptionType
{
	PLUSSTRENGTH = 101,
	PLUSAGILITY = 102,
	PLUSINTELLIGENCE = 103,
	PLUSVITALITY = 104,
}
