/*
 * Reads one gadget status row whose columns run in order: the id in column 0, then gold, exp, hp,
 * mp, shinmu and the three skill values in columns 1 through 8.
 */
using UnityEngine;

public class TableDataGadgetStatus : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public int index { get; set; }
    public int gold { get; set; }
    public int exp { get; set; }
    public int hp { get; set; }
    public int mp { get; set; }
    public int shinmu { get; set; }
    public int skill_1 { get; set; }
    public int skill_2 { get; set; }
    public int skill_3 { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 supplies both reference_id and reference_code.
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        gold = TableParserUtility.GetInt(node, 1);
        exp = TableParserUtility.GetInt(node, 2);
        hp = TableParserUtility.GetInt(node, 3);
        mp = TableParserUtility.GetInt(node, 4);
        shinmu = TableParserUtility.GetInt(node, 5);
        skill_1 = TableParserUtility.GetInt(node, 6);
        skill_2 = TableParserUtility.GetInt(node, 7);
        skill_3 = TableParserUtility.GetInt(node, 8);
        return this;
    }
}
