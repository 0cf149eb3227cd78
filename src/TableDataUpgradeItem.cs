/*
 * Parses one upgrade item row into its item fields, each read by fixed column from a string array.
 * The row id is copied into reference_code, reference_id and id. The XML overload fills nothing,
 * so only string array input yields data.
 */
using System.Xml;

public class TableDataUpgradeItem : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public int id { get; set; }
    public string name_eng { get; set; }
    public string name_kor { get; set; }
    public int type { get; set; }
    public int grade { get; set; }
    public int upgrade_id { get; set; }
    public int upgrade_amount { get; set; }
    public int upgrade_goldcost { get; set; }
    public int price { get; set; }
    public int option_type { get; set; }
    public int option_value { get; set; }
    public int give_exp { get; set; }
    public int max_slot_amount { get; set; }
    public int max_amount { get; set; }
    public string sprite_name { get; set; }
    public string sprite_fullpath { get; set; }
    public string sprite_bg_small { get; set; }
    public string sprite_bg_big { get; set; }
    public int item_category { get; set; }
    public string item_desc { get; set; }
    public int attribution_prob { get; set; }
    public int option_rate { get; set; }
    public string sub_name { get; set; }
    public int warehouse_use { get; set; }
    public int needTrade_Greenruby { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds reference_code, reference_id and id, so all three come from the same row
        // id cell, with the code kept as text.
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        id = TableParserUtility.GetInt(node, 0);
        name_eng = TableParserUtility.GetString(node, 1);
        name_kor = TableParserUtility.GetString(node, 2);
        type = TableParserUtility.GetInt(node, 3);
        grade = TableParserUtility.GetInt(node, 4);
        upgrade_id = TableParserUtility.GetInt(node, 5);
        upgrade_amount = TableParserUtility.GetInt(node, 6);
        upgrade_goldcost = TableParserUtility.GetInt(node, 7);
        price = TableParserUtility.GetInt(node, 8);
        option_type = TableParserUtility.GetInt(node, 9);
        option_value = TableParserUtility.GetInt(node, 10);
        give_exp = TableParserUtility.GetInt(node, 11);
        max_slot_amount = TableParserUtility.GetInt(node, 12);
        max_amount = TableParserUtility.GetInt(node, 13);
        sprite_name = TableParserUtility.GetString(node, 14);
        sprite_fullpath = TableParserUtility.GetString(node, 15);
        sprite_bg_small = TableParserUtility.GetString(node, 16);
        sprite_bg_big = TableParserUtility.GetString(node, 17);
        item_category = TableParserUtility.GetInt(node, 18);
        item_desc = TableParserUtility.GetString(node, 19);
        // Columns 20, 21 and 23 are skipped. The reads jump from item_desc at column 19 to
        // attribution_prob at 22, then to option_rate at 24.
        attribution_prob = TableParserUtility.GetInt(node, 22);
        option_rate = TableParserUtility.GetInt(node, 24);
        sub_name = TableParserUtility.GetString(node, 25);
        warehouse_use = TableParserUtility.GetInt(node, 26);
        needTrade_Greenruby = TableParserUtility.GetInt(node, 27);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Maps column names to the indexes that Parse reads. ID and ID_CODE share index 0, and MAX is
    /// 28, one past the last column read (27), which matches a row of 28 columns.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        ID_CODE = 0,
        NAME_ENG = 1,
        NAME_KOR = 2,
        TYPE = 3,
        GRADE = 4,
        UPGRADE_ID = 5,
        UPGRADE_AMOUNT = 6,
        UPGRADE_GOLDCOST = 7,
        PRICE = 8,
        OPTION_TYPE = 9,
        OPTION_VALUE = 10,
        GIVE_EXP = 11,
        MAX_SLOT_AMOUNT = 12,
        MAX_AMOUNT = 13,
        SPRITE_NAME = 14,
        SPRITE_FULLPATH = 15,
        SPRITE_BG_SMALL = 16,
        SPRITE_BG_BIG = 17,
        ITEM_CATEGORY = 18,
        ITEM_DESC = 19,
        ATTRIBUTION_PROB = 22,
        OPTION_RATE = 24,
        SUB_NAME = 25,
        WAREHOUSE_USE = 26,
        NEEDTRADE_GREENRUBY = 27,
        MAX = 28,
    }
}
