/*
 * Parses one zone reward row into a journal group, a reward level, type, item id and count, an
 * icon id and a localization id, keyed by the id in column 0.
 */
using System.Xml;


public class TableDataZoneReward : ITableData
{
	private enum COLUMN
	{
		ID = 0, 
		JOURNAL_GROUP = 1, 
		REWARD_LV = 2, 
		REWARD_TYPE = 3, 
		REWARD_ITEM_ID = 4, 
		REWARD_ITEM_COUNT = 5, 
		REWARD_ICON_ID = 6,
		LOCALIZE_ID = 7,
	}
	
	/// <summary>
	/// Journal_Group, Reward_Icon_ID and Localize_ID are kept as raw strings, while the level,
	/// type, item id and count are parsed as ints.
	/// </summary>
	public string Journal_Group;
	public int Reward_Lv;
	public int Reward_Type;
	public int Reward_Item_ID;
	public int Reward_Item_Count;
	public string Reward_Icon_ID;
	public string Localize_ID;
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public override ITableData Parse(string[] node)
	{
		// Both reference keys come from the id column.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
		Journal_Group = TableParserUtility.GetString(node, (int)COLUMN.JOURNAL_GROUP);
		Reward_Lv = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_LV);
		Reward_Type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_TYPE);
		Reward_Item_ID = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_ID);
		Reward_Item_Count = TableParserUtility.GetInt(node, (int)COLUMN.REWARD_ITEM_COUNT);
		Reward_Icon_ID = TableParserUtility.GetString(node, (int)COLUMN.REWARD_ICON_ID);
		Localize_ID = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_ID);
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
