/*
 * Reads one enchant row into a level, cost, damage range and four option values, keyed by column 0
 * as both number and text. COLUMN values run implicitly from ITEM_CODE 0 to OPTION_3_VALUE 8, and
 * Parse reads them in that order.
 */
using System.Text;
using UnityEngine;

public class TableDataEnchantData : ITableData
{
    public int level;
    public int costValue;

    public int attackDamageMin;
    public int attackDamageMax;

    public int optionMainValue;
    public int option1Value;
    public int option2Value;
    public int option3Value;



    private enum COLUMN
    {
        ITEM_CODE = 0,          //고유 id
        LEVEL,
        COST_VALUE,
        ATTACK_DAMAGE_MIN,
        ATTACK_DAMAGE_MAX,
        
        OPTION_MAIN_VALUE,


        OPTION_1_VALUE,
        OPTION_2_VALUE,
        OPTION_3_VALUE,



        /// <summary>
        /// MAX_COLUMNS is 9, the number of columns read; Parse does not check the row length
        /// against it.
        /// </summary>
        MAX_COLUMNS,
    }

    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_CODE);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ITEM_CODE);
        // The level comes from column 1, a separate cell from the column-0 key.
        level = TableParserUtility.GetInt(node, (int)COLUMN.LEVEL);
        costValue = TableParserUtility.GetInt(node, (int)COLUMN.COST_VALUE);

        attackDamageMin = TableParserUtility.GetInt(node, (int)COLUMN.ATTACK_DAMAGE_MIN);
        attackDamageMax = TableParserUtility.GetInt(node, (int)COLUMN.ATTACK_DAMAGE_MAX);

        optionMainValue = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_MAIN_VALUE);
        option1Value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_1_VALUE);
        option2Value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_2_VALUE);
        option3Value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_3_VALUE);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
