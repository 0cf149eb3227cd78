/*
 * Two enchant shapes live here. TableDataEnchantItem is a plain holder for an item's damage range,
 * option values, cost and enchant rates. TableDataEnchantDefine fills itself from one text-table
 * row through TableParserUtility, keyed by the LEVEL column. The COLUMN enum gives each field's
 * position, so the row's column order must match the enum.
 */
using System.Collections.Generic;
using System.Text;

public class TableDataEnchantItem 
{
    public int atkDmg_min;
    public int atkDmg_max;
    public int option_main_value;

    /// <summary>
    /// Holds one value per sub option, in list order; the class itself never creates or fills the
    /// list.
    /// </summary>
    public List<int> list_option_sub_value;

    public int cost_value;
    public int cost_id;

    public int enchant_rate;
    public int perfect_enchant_rate;
    public int perfect_enchant_min;
    public int perfect_enchant_max;
    public int perfect_fail_rate;
}

public class TableDataEnchantDefine : ITableData
{
    public int costIndex;
    public int enchantRate;
    public float gradeValue;

    public int perfectEnchantRate;
    public int perfectEnchantMin;
    public int perfectEnchantMax;
    public int perfectFailRate;

    private enum COLUMN
    {
        LEVEL = 0,
        COST_INDEX,
        ENCHANT_RATE,
        GRADE_VALUE,
        PERFECT_ENCHANT_RATE,

        PERFECT_ENCHANT_MIN,


        PERFECT_ENCHANT_MAX,
        PERFECT_FAIL_RATE,

        /// <summary>
        /// Equals 8, one past PERFECT_FAIL_RATE; Parse reads by index and does not compare the row
        /// length with it.
        /// </summary>
        MAX_COLUMNS,
    }

    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    public override ITableData Parse(string[] node)
    {
        // The level column is read twice, as a number for reference_id and as raw text for
        // reference_code.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.LEVEL);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.LEVEL);

        costIndex = TableParserUtility.GetInt(node, (int)COLUMN.COST_INDEX);
        enchantRate = TableParserUtility.GetInt(node, (int)COLUMN.ENCHANT_RATE);
        gradeValue = TableParserUtility.GetFloat(node, (int)COLUMN.GRADE_VALUE);

        perfectEnchantRate = TableParserUtility.GetInt(node, (int)COLUMN.PERFECT_ENCHANT_RATE);
        perfectEnchantMin = TableParserUtility.GetInt(node, (int)COLUMN.PERFECT_ENCHANT_MIN);
        perfectEnchantMax = TableParserUtility.GetInt(node, (int)COLUMN.PERFECT_ENCHANT_MAX);
        perfectFailRate = TableParserUtility.GetInt(node, (int)COLUMN.PERFECT_FAIL_RATE);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
