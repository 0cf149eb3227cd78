using System.Collections.Generic;

/// <summary>
/// Holds one row of an item table: ids and names, category, type, job and grade, a damage range,
/// one main and three sub options, price and level data, art names, and enchant, transcendence and
/// disassembly settings. Parse(string[]) reads each cell at the position the private COLUMN enum
/// gives, raises grade to at least 1 and appends the three sub option slots to two parallel lists.
/// The XML overload reads nothing, so an instance gets its data from the string-array form.
/// </summary>
public class TableDataBaseItem : ITableData
{
    /// <summary>
    /// option_sub_type and option_sub_value are parallel lists: index i of one pairs with index i
    /// of the other, with slot 1 at index 0.
    /// </summary>
    public List<int> option_sub_type = new List<int>();
    public List<int> option_sub_value = new List<int>();

    public TableDataBaseItem()
    {

    }

    #region ITableData implements
    override public string reference_code
    {
        get;
        set;
    }

    override public int reference_id
    {
        get;
        set;
    }

    public int id
    {
        get;
        set;
    }

    public int item_category
    {
        get;
        set;
    }

    public int item_type
    {
        get;
        set;
    }

    public string name_eng
    {
        get;
        set;
    }

    public string name_kor
    {
        get;
        set;
    }

    public int job
    {
        get;
        set;
    }

    public int grade
    {
        get;
        set;
    }

    public int furyMode
    {
        get;
        set;
    }

    public int atkDmg_min
    {
        get;
        set;
    }

    public int atkDmg_max
    {
        get;
        set;
    }

    public int option_main_type
    {
        get;
        set;
    }

    public int option_main_value
    {
        get;
        set;
    }

    public int setGroup
    {
        get;
        set;
    }

    public int randoption_cost
    {
        get;
        set;
    }

    public int price
    {
        get;
        set;
    }

    public int exp_id
    {
        get;
        set;
    }

    public string spriteName
    {
        get;
        set;
    }

    public string prefabname
    {
        get;
        set;
    }

    public int maxlv
    {
        get;
        set;
    }

    public int rand_wealth_type
    {
        get;
        set;
    }

    public string bg_big
    {
        get;
        set;
    }

    public string bg_small
    {
        get;
        set;
    }

    public string item_material
    {
        get;
        set;
    }

    public int enchant_max_level
    {
        get;
        set;
    }

    public int enchant_item_id
    {
        get;
        set;
    }

    public int enchant_protect_item_id
    {
        get;
        set;
    }

    public int enchant_plus_enchant_item_id
    {
        get;
        set;
    }

    public int enchant_guard_item_id
    {
        get;
        set;
    }

    public int item_variety
    {
        get;
        set;
    }

    public string sub_name
    {
        get;
        set;
    }

    public int warehouse_use
    {
        get;
        set;
    }

    public int transcendence_condition_type
    {
        get;
        set;
    }

    public int transcendence_rate
    {
        get;
        set;
    }

    public int transcendence_rate_item_id
    {
        get;
        set;
    }

    public int transcendence_protect_item_id
    {
        get;
        set;
    }

    public int transcendence_rank_min
    {
        get;
        set;
    }

    public int transcendence_rank_max
    {
        get;
        set;
    }

    public int not_equip_rate
    {
        get;
        set;
    }

    public int message_notification
    {
        get;
        set;
    }

    public int transcendence_level
    {
        get;
        set;
    }

    public int disassemble_item
    {
        get;
        set;
    }

    public int disassemble_count_min
    {
        get;
        set;
    }

    public int disassemble_count_max
    {
        get;
        set;
    }

	public int needTrade_Greenruby
	{
		get;
		set;
	}

	/// <summary>
	/// Returns the same instance, so a caller can create, parse and store a row in one expression.
	/// </summary>
	override public ITableData Parse(string[] node)
    {
        // ID and ID_CODE are both 0, so reference_code, reference_id and id all come from the
        // first cell.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);

        id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        item_category = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_CATEGORY);
        item_type = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_TYPE);
        name_eng = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        job = TableParserUtility.GetInt(node, (int)COLUMN.JOB);
        grade = TableParserUtility.GetInt(node, (int)COLUMN.GRADE);
        // A grade below 1 is raised to 1, so a cell of 0 or -2 is stored as 1 while 3 stays 3, and
        // code using grade can rely on it being at least 1.
        if (grade < 1)
        {
            grade = 1;
        }
        furyMode = TableParserUtility.GetInt(node, (int)COLUMN.FURYMODE);
        // atkDmg_min and atkDmg_max are stored as read; Parse does not check that the minimum is
        // not above the maximum.
        atkDmg_min = TableParserUtility.GetInt(node, (int)COLUMN.ATKDMG_MIN);
        atkDmg_max = TableParserUtility.GetInt(node, (int)COLUMN.ATKDMG_MAX);
        option_main_type = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_MAIN_TYPE);
        option_main_value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_MAIN_VALUE);
        // The sub options are appended, not assigned, and the lists are created with the instance
        // rather than in Parse, so each Parse call adds three entries to each list; after a single
        // call each holds exactly three. Types are read first and values second, although the
        // cells alternate type then value from 12 to 17.
        option_sub_type.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_1_TYPE));
        option_sub_type.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_2_TYPE));
        option_sub_type.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_3_TYPE));
        option_sub_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_1_VALUE));
        option_sub_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_2_VALUE));
        option_sub_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_3_VALUE));
        setGroup = TableParserUtility.GetInt(node, (int)COLUMN.SET_GROUP);
        randoption_cost = TableParserUtility.GetInt(node, (int)COLUMN.RANDOPTION_COST);
        price = TableParserUtility.GetInt(node, (int)COLUMN.PRICE);
        exp_id = TableParserUtility.GetInt(node, (int)COLUMN.EXP_ID);
        // spriteName comes from the IMAGE_NAME cell, column 22.
        spriteName = TableParserUtility.GetString(node, (int)COLUMN.IMAGE_NAME);
        prefabname = TableParserUtility.GetString(node, (int)COLUMN.PREFAB_NAME);
        maxlv = TableParserUtility.GetInt(node, (int)COLUMN.MAX_LV);
        rand_wealth_type = TableParserUtility.GetInt(node, (int)COLUMN.RANDOM_WEALTH_TYPE);
        // BG_SMALL is cell 26 and BG_BIG cell 27, the reverse of the property order above.
        bg_small = TableParserUtility.GetString(node, (int)COLUMN.BG_SMALL);
        bg_big = TableParserUtility.GetString(node, (int)COLUMN.BG_BIG);
        item_material = TableParserUtility.GetString(node, (int)COLUMN.ITEM_MATERIAL);

        enchant_max_level = TableParserUtility.GetInt(node, (int)COLUMN.ENCHANT_MAX_LEVEL);
        enchant_item_id = TableParserUtility.GetInt(node, (int)COLUMN.ENCHANT_ITEM_ID);
        // Enum names differ from property names here: enchant_protect_item_id reads
        // ENCHANT_PROTEECT_ITEM_ID and enchant_plus_enchant_item_id reads
        // ENCHANT_PLUS_RATE_ITEM_ID.
        enchant_protect_item_id = TableParserUtility.GetInt(node, (int)COLUMN.ENCHANT_PROTEECT_ITEM_ID);
        enchant_plus_enchant_item_id = TableParserUtility.GetInt(node, (int)COLUMN.ENCHANT_PLUS_RATE_ITEM_ID);
        enchant_guard_item_id = TableParserUtility.GetInt(node, (int)COLUMN.ENCHANT_GUARD_ITEM_ID);

        // item_variety reads cell 38 and sub_name cell 40, with cell 39 not mapped by the enum.
        item_variety = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_VARIETY);
        sub_name = TableParserUtility.GetString(node, (int)COLUMN.SUB_NAME);
        warehouse_use = TableParserUtility.GetInt(node, (int)COLUMN.WAREHOUSE_USE);
        transcendence_condition_type = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_CONDITION_TYPE);
        transcendence_rate = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_RATE);
        transcendence_rate_item_id = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_RATE_ITEM_ID);
        transcendence_protect_item_id = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_PROTECT_ITEM_ID);
        transcendence_rank_min = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_RANK_MIN);
        transcendence_rank_max = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_RANK_MAX);
        not_equip_rate = TableParserUtility.GetInt(node, (int)COLUMN.NOT_EQUIP_RATE);
        message_notification = TableParserUtility.GetInt(node, (int)COLUMN.MESSAGE_NOTIFICATION);
        transcendence_level = TableParserUtility.GetInt(node, (int)COLUMN.TRANSCENDENCE_LEVEL);
        // The disassembly count range, like the transcendence rank range, is stored as read,
        // without ordering or clamping; only grade is adjusted.
        disassemble_item = TableParserUtility.GetInt(node, (int)COLUMN.DISASSEMBLE_ITEM);
        disassemble_count_min = TableParserUtility.GetInt(node, (int)COLUMN.DISASSEMBLE_COUNT_MIN);
        disassemble_count_max = TableParserUtility.GetInt(node, (int)COLUMN.DISASSEMBLE_COUNT_MAX);
		needTrade_Greenruby = TableParserUtility.GetInt(node, (int)COLUMN.NEEDTRADE_GREENRUBY);

		return this;
    }

    /// <summary>
    /// Returns this instance with its lists empty and grade still 0, since only the string-array
    /// overload fills anything.
    /// </summary>
    override public ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    #endregion ITableData implements

    /// <summary>
    /// Values count up from the previous member unless set, so NAME_ENG is 3 and ITEM_MATERIAL is
    /// 28. The explicit values ENCHANT_MAX_LEVEL = 33, SUB_NAME = 40 and
    /// TRANSCENDENCE_CONDITION_TYPE = 43 leave cells 29 to 32, 39 and 42 unread. Each explicit
    /// value anchors the members after it, so inserting a member before an anchor shifts only the
    /// members up to that anchor.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        ID_CODE = 0,
        ITEM_CATEGORY,
        ITEM_TYPE,
        NAME_ENG,
        NAME_KOR,
        JOB,
        GRADE,
        FURYMODE,
        ATKDMG_MIN,
        ATKDMG_MAX,
        OPTION_MAIN_TYPE,
        OPTION_MAIN_VALUE,
        OPTION_1_TYPE,
        OPTION_1_VALUE,
        OPTION_2_TYPE,
        OPTION_2_VALUE,
        OPTION_3_TYPE,
        OPTION_3_VALUE,
        SET_GROUP,
        RANDOPTION_COST,
        PRICE,
        EXP_ID,
        IMAGE_NAME,
        PREFAB_NAME,
        MAX_LV,
        RANDOM_WEALTH_TYPE,
        BG_SMALL,
        BG_BIG,
        ITEM_MATERIAL,
        ENCHANT_MAX_LEVEL = 33,
        ENCHANT_ITEM_ID,
        ENCHANT_PROTEECT_ITEM_ID,
        ENCHANT_PLUS_RATE_ITEM_ID,
        ENCHANT_GUARD_ITEM_ID, //37
        ITEM_VARIETY, //38
        SUB_NAME = 40,
        WAREHOUSE_USE,
        TRANSCENDENCE_CONDITION_TYPE = 43,
        TRANSCENDENCE_RATE,
        TRANSCENDENCE_RATE_ITEM_ID,
        TRANSCENDENCE_PROTECT_ITEM_ID,
        TRANSCENDENCE_RANK_MIN,
        TRANSCENDENCE_RANK_MAX,
        NOT_EQUIP_RATE, //49
        MESSAGE_NOTIFICATION,
        TRANSCENDENCE_LEVEL, //51
        DISASSEMBLE_ITEM, //52
        DISASSEMBLE_COUNT_MIN,
        DISASSEMBLE_COUNT_MAX,
		NEEDTRADE_GREENRUBY, //55

        /// <summary>
        /// MAX counts on from NEEDTRADE_GREENRUBY and so equals 56, one past the last column Parse
        /// reads.
        /// </summary>
        MAX
    }
}
