/// <summary>
/// Seven map item kinds; None comes last at six, so the default zero is MainWorld_Item.
/// </summary>
public enum WorldMapItemType : int
{
	MainWorld_Item,
	World_Item,
	Region_Item,
	NPC_Item,
	WayPoint_Item,
	World_Icon,
	None
}
