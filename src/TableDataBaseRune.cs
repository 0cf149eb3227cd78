/*
 * Holds a rune definition keyed twice: reference_id and reference_code come from column 0, and
 * two_key comes from the CLASS_ID column (2). Parse reads columns 0 to 12 into name, level cap,
 * status, icon, description, skill-point, reset-cost and unlock-level values. The + operator
 * merges two runes by adding statusValue, and * scales statusValue by an integer; both build new
 * objects and leave their operands unchanged.
 */
using UnityEngine;

public class TableDataBaseRune<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    #region Interface

    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    // two key
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    /// <summary>
    /// Parse never sets two_key_start or two_key_end, so they stay 0.
    /// </summary>
    public override int two_key_end { get; set; }
    public string name_kor { get; set; }
    public int max_lv { get; set; }
    public int statusID { get; set; }
    public float statusValue { get; set; }
    public string icon_name { get; set; }
    public string desc { get; set; }
    public int upgrade_skillPoint_value { get; set; }
    public int reset_costType { get; set; }
    public int reset_costValue { get; set; }
    public int return_skillPoint { get; set; }
    public int rune_unlock_lv { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        // The cast through object throws InvalidCastException for TWO_KEY types such as long or
        // float.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.CLASS_ID);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        max_lv = TableParserUtility.GetInt(node, (int)COLUMN.MAX_LV);
        statusID = TableParserUtility.GetInt(node, (int)COLUMN.STATUS_ID);
        statusValue = TableParserUtility.GetFloat(node, (int)COLUMN.STATUS_VALUE);
        icon_name = TableParserUtility.GetString(node, (int)COLUMN.ICON_NAME);
        desc = TableParserUtility.GetString(node, (int)COLUMN.DESC);
        upgrade_skillPoint_value = TableParserUtility.GetInt(node, (int)COLUMN.UPGRADE_SKILL_POINT_VALUE);
        reset_costType = TableParserUtility.GetInt(node, (int)COLUMN.RESET_COST_TYPE);
        reset_costValue = TableParserUtility.GetInt(node, (int)COLUMN.RESET_COST_VALUE);
        return_skillPoint = TableParserUtility.GetInt(node, (int)COLUMN.RETURN_SKILL_POINT);
        rune_unlock_lv = TableParserUtility.GetInt(node, (int)COLUMN.RUNE_UNLOCK_LV);
        return this;
    }
    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// In the row, the name sits before the class id: INDEX is 0, NAME_KOR 1 and CLASS_ID 2.
    /// </summary>
    enum COLUMN
    {
        INDEX = 0,
        NAME_KOR = 1,
        CLASS_ID = 2,
        MAX_LV = 3,
        STATUS_ID = 4,
        STATUS_VALUE = 5,
        ICON_NAME = 6,
        DESC = 7,
        UPGRADE_SKILL_POINT_VALUE = 8,
        RESET_COST_TYPE = 9,
        RESET_COST_VALUE = 10,
        RETURN_SKILL_POINT = 11,
        RUNE_UNLOCK_LV = 12,
    }

    #endregion // Interface

    /// <summary>
    /// This builds a new rune from b's key, status and icon, with the status values of a and b
    /// summed. Any field not listed keeps its default.
    /// </summary>
    public static TableDataBaseRune<TWO_KEY> operator +(TableDataBaseRune<TWO_KEY> a, TableDataBaseRune<TWO_KEY> b)
    {
        // For a.statusValue 2 and b.statusValue 3, the new rune holds 5 with b's statusID and
        // icon; a contributes nothing else.
        return new TableDataBaseRune<TWO_KEY>()
        {
            reference_id = b.reference_id,
            reference_code = b.reference_code,
            two_key = b.two_key,
            statusID = b.statusID,
            statusValue = a.statusValue + b.statusValue,
            icon_name = b.icon_name,
        };
    }

    /// <summary>
    /// Copies a's key, status id and icon and multiplies statusValue by b; for statusValue 1.5 and
    /// b 4 the result holds 6. two_key and the fields not set here keep their defaults.
    /// </summary>
    public static TableDataBaseRune<TWO_KEY> operator *(TableDataBaseRune<TWO_KEY> a, int b)
    {
        return new TableDataBaseRune<TWO_KEY>()
        {
            reference_id = a.reference_id,
            reference_code = a.reference_code,
            statusID = a.statusID,
            statusValue = a.statusValue * b,
            icon_name = a.icon_name,
        };
    }
}
