/// <summary>
/// material.xlsx
/// </summary>
public class TableDataMaterialItem : ITableData
{
	/// <summary>
	/// id and reference_id are both parsed from node[0], so they always match after Parse.
	/// </summary>
	public int          id;
    public string       name_eng;
    public string       name_kor;
    public string       spriteName;     // u2d
    public int          type;
    public int          level;

    public int limit_lv { get; set; }

    public int          mount;
    public int          cost_gold;
    public int          maxCount;

    public string       get_type;
	public int          get_id;

    public string       sprite_name_bg_small;   // 작은 u2d
    public string       sprite_name_bg_big;     // 큰 u2d
	
	public int item_category { get; set; }

	public string		item_desc { get; set; }
	
	/// <summary>
	/// These zero initial values are replaced by columns 15 to 18 when Parse runs.
	/// </summary>
	public int consum_time = 0;
    public int consum_statusID = 0;
    public int consum_value = 0;
    public int consum_coolTime = 0;

	public int attribution_prob { get; set; }
	
	/// <summary>
	/// Parse fills questID and LimitPersons from columns 19 and 20.
	/// </summary>
	public int questID = 0;
    public int LimitPersons = 0;
    public int plus_enchant_rate { get; set; }

    public int JopId1;
    public int JopId2;
    public int JopId3;
    public int JopId4;

    public int Fatory_Type;
    public string Specal_Materia_Localize;
    public string sub_name { get; set; }

    public int Sell_Type { get; set; }

    public int warehouse_use { get; set; }

    public string make_local { get; set; }

    /// <summary>
    /// Both arrays are allocated once with three slots. Parse overwrites all three slots rather
    /// than allocating new arrays.
    /// </summary>
    public int[] GuildType = new int[3];
    public int[] GuildValue = new int[3];

    public int MovePortal;

    public int needTrade_Greenruby;


    public override string reference_code { get; set; }
	
	//KEY
	public override int reference_id { get; set; }

	/// <summary>
	/// Cells are read with direct node[n] indexing and the single-argument GetString and GetInt
	/// overloads. A row with fewer than 57 entries (indexes 0 to 56) throws
	/// IndexOutOfRangeException.
	/// </summary>
	public override ITableData Parse(string[] node)
	{
		reference_code		= TableParserUtility.GetString(node[0]);
		reference_id		= TableParserUtility.GetInt(node[0]);

		id					= TableParserUtility.GetInt(node[0]);
        name_eng			= TableParserUtility.GetString(node[1]);
        name_kor			= TableParserUtility.GetString(node[2]);
        spriteName			= TableParserUtility.GetString(node[3]);
        type				= TableParserUtility.GetInt(node[4]);
        level				= TableParserUtility.GetInt(node[5]);
        mount				= TableParserUtility.GetInt(node[6]);
        cost_gold			= TableParserUtility.GetInt(node[7]);
        maxCount			= TableParserUtility.GetInt(node[8]);
        
        get_type			= TableParserUtility.GetString(node[9]);
        get_id				= TableParserUtility.GetInt(node[10]);

        sprite_name_bg_small= TableParserUtility.GetString(node[11]);
        sprite_name_bg_big	= TableParserUtility.GetString(node[12]);

        item_category       = TableParserUtility.GetInt(node[13]);
		item_desc			= TableParserUtility.GetString(node[14]);

        consum_time         = TableParserUtility.GetInt(node[15]);
        consum_statusID     = TableParserUtility.GetInt(node[16]);
        consum_value        = TableParserUtility.GetInt(node[17]);
        consum_coolTime     = TableParserUtility.GetInt(node[18]);

        questID             = TableParserUtility.GetInt(node[19]);
        LimitPersons        = TableParserUtility.GetInt(node[20]);
		// Columns 21, 22 and 24 are not read. attribution_prob takes column 23 and
		// plus_enchant_rate takes column 25, and columns 26 to 37 are skipped before the job ids.
		attribution_prob	= TableParserUtility.GetInt(node[23]);
		plus_enchant_rate      = TableParserUtility.GetInt(node[25]);

		// The four job id fields take the consecutive columns 38 to 41.
		JopId1				= TableParserUtility.GetInt(node[38]);
		JopId2				= TableParserUtility.GetInt(node[39]);

		JopId3				= TableParserUtility.GetInt(node[40]);
		JopId4				= TableParserUtility.GetInt(node[41]);

		Fatory_Type = TableParserUtility.GetInt(node[42]);
        Specal_Materia_Localize = TableParserUtility.GetString(node[43]);

        sub_name = TableParserUtility.GetString(node[44]);
        Sell_Type = TableParserUtility.GetInt(node[45]);

        warehouse_use = TableParserUtility.GetInt(node[46]);

        make_local = TableParserUtility.GetString(node[47]);

        // limit_lv is declared near the top of the class, but its value comes from column 48.
        limit_lv = TableParserUtility.GetInt(node[48]);

        // Type and value alternate for each guild slot. Slot i uses columns 49 + 2i and 50 + 2i,
        // so slot 2 reads columns 53 and 54.
        GuildType[0] = TableParserUtility.GetInt(node[49]);
        GuildValue[0] = TableParserUtility.GetInt(node[50]);

        GuildType[1] = TableParserUtility.GetInt(node[51]);
        GuildValue[1] = TableParserUtility.GetInt(node[52]);

        GuildType[2] = TableParserUtility.GetInt(node[53]);
        GuildValue[2] = TableParserUtility.GetInt(node[54]);

        MovePortal = TableParserUtility.GetInt(node[55]);

        needTrade_Greenruby = TableParserUtility.GetInt(node[56]);

        return this;
	}
	/// <summary>
	/// The XML overload assigns nothing and returns the instance unchanged.
	/// </summary>
	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
}
