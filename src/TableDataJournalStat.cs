/// <summary>
/// journal.xlsx
/// </summary>
public class TableDataJournalStat : ITableData
{
	/// <summary>
	/// reference_code is the text of column 0, the same cell that reference_id parses as an
	/// integer.
	/// </summary>
	public override string reference_code { get; set; }
	
	//KEY
	public override int reference_id { get; set; }


    // reference_value
    public int world_title;
	public string world_map_img;
	public string world_map_string;
	public string journal_group_name;
	public string monster_img;
	public int journal_lv;
    public int journal_next_lv;
    public int item_id;
    public int journal_levelup_cost;
    public string journal_monster_name;
    public int reward_type;
    public int reward_index;
    public int reward_count;
    public string reward_img;
    public int request_reward_type;
    public int request_reward_index;
    public int request_reward_count;
    public string request_reward_img;
    public int basemap_id;
    public int world_portal_id;
    public int Rank_Type;
    public int item_type;
    public int BaseMapObject_id;
    public int Move_Ticket_Cnt;
    public int MonsterId;


    /// <summary>
    /// Every COLUMN member has an explicit number, so reordering members does not change any index.
    /// A new spreadsheet column placed in the middle needs the later numbers raised by hand.
    /// </summary>
    public override ITableData Parse(string[] node)
	{
		reference_id			= TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code			= TableParserUtility.GetString(node, (int)COLUMN.ID);
		// world_title is parsed as an integer, while the map image and map string beside it stay
		// text.
		world_title				= TableParserUtility.GetInt(node, (int)COLUMN.WORLD_TITLE);
		world_map_img			= TableParserUtility.GetString(node, (int)COLUMN.WORLD_MAP_IMG);
		world_map_string		= TableParserUtility.GetString(node, (int)COLUMN.WORLD_MAP_STRING);
		journal_group_name		= TableParserUtility.GetString(node, (int)COLUMN.JOURNAL_GROUP_NAME);
		// The MONSTER_IMG_ID column (5) is kept as a string in monster_img.
		monster_img				= TableParserUtility.GetString(node, (int)COLUMN.MONSTER_IMG_ID);
		journal_lv				= TableParserUtility.GetInt(node, (int)COLUMN.JOURNAL_LV);
		journal_next_lv			= TableParserUtility.GetInt(node, (int)COLUMN.JOURNAL_NEXT_LV);
		item_id					= TableParserUtility.GetInt(node, (int)COLUMN.ITEM_ID);
		journal_levelup_cost	= TableParserUtility.GetInt(node, (int)COLUMN.JOURNAL_LEVELUP_COST);
		journal_monster_name	= TableParserUtility.GetString(node, (int)COLUMN.JOURNAL_MONSTER_NAME);
		// Columns 11 to 14 and 15 to 18 form two parallel groups of type, index, count and image:
		// one for reward and one for request_reward.
		reward_type				= TableParserUtility.GetInt(node, (int)COLUMN.REWARD_TYPE);
		reward_index			= TableParserUtility.GetInt(node, (int)COLUMN.REWARD_INDEX);
		reward_count			= TableParserUtility.GetInt(node, (int)COLUMN.REWARD_COUNT);
		reward_img				= TableParserUtility.GetString(node, (int)COLUMN.REWARD_IMG);
		request_reward_type		= TableParserUtility.GetInt(node, (int)COLUMN.REQUEST_REWARD_TYPE);
		request_reward_index	= TableParserUtility.GetInt(node, (int)COLUMN.REQUEST_REWARD_INDEX);
		request_reward_count	= TableParserUtility.GetInt(node, (int)COLUMN.REQUEST_REWARD_COUNT);
		request_reward_img		= TableParserUtility.GetString(node, (int)COLUMN.REQUEST_REWARD_IMG);

		// These seven fields come from the consecutive columns 19 to 25, which are read as
		// integers.
		basemap_id				= TableParserUtility.GetInt(node, (int)COLUMN.BASEMAP_ID);
		world_portal_id			= TableParserUtility.GetInt(node, (int)COLUMN.WORLD_PORTAL_ID);
		Rank_Type				= TableParserUtility.GetInt(node, (int)COLUMN.RANK_TYPE);
		item_type				= TableParserUtility.GetInt(node, (int)COLUMN.ITEM_TYPE);
		BaseMapObject_id		= TableParserUtility.GetInt(node, (int)COLUMN.BASEMAP_OBJ_ID);
		Move_Ticket_Cnt			= TableParserUtility.GetInt(node, (int)COLUMN.MOVE_TICKET_CNT);
		MonsterId				= TableParserUtility.GetInt(node, (int)COLUMN.MONSTER_ID);

		return this;
	}
	/// <summary>
	/// The XML overload assigns nothing and returns the instance unchanged.
	/// </summary>
	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

	/// <summary>
	/// Excel Column Depth
	/// </summary>
	private enum COLUMN
	{
		/// <summary>
		/// ID (0) feeds both keys. The numbered members cover columns 0 to 25 with no gaps.
		/// </summary>
		ID					= 0,	

		WORLD_TITLE			= 1,
		WORLD_MAP_IMG		= 2,
		WORLD_MAP_STRING	= 3,
		JOURNAL_GROUP_NAME	= 4,
		MONSTER_IMG_ID		= 5,

		JOURNAL_LV			= 6,
		JOURNAL_NEXT_LV		= 7,
		ITEM_ID				= 8,
		JOURNAL_LEVELUP_COST= 9,
		JOURNAL_MONSTER_NAME= 10,

		REWARD_TYPE			= 11,
		REWARD_INDEX		= 12,
		REWARD_COUNT		= 13,
		REWARD_IMG			= 14,
		REQUEST_REWARD_TYPE = 15,
		REQUEST_REWARD_INDEX= 16,		
		REQUEST_REWARD_COUNT= 17,
		REQUEST_REWARD_IMG	= 18,

		BASEMAP_ID			= 19,
		WORLD_PORTAL_ID		= 20,
		RANK_TYPE			= 21,
		ITEM_TYPE			= 22,
		BASEMAP_OBJ_ID		= 23,
		MOVE_TICKET_CNT		= 24,
		MONSTER_ID			= 25,

	}
}
