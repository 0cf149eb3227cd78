/*
 * Parses one row of a wealth table into names, amount limits, refill settings, images, a message
 * flag and usage strings, read by fixed column from 0 to 15.
 */
using System.Xml;

public class TableDataWealth : ITableData
{
    public string belong_type;
    public string name_kor;
    public string name_eng;
    public int init_amount;
    public int max_ap;
    public long max_amount;
    public string refill_type;
    public int refill_time;
    public int refill_amount;
    public string IconImage;
    public string small_bg;
    public string big_bg;
    public bool use_max_masseage;
    public string wealth_usage;
    public string wealth_usage100;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        belong_type = TableParserUtility.GetString(node, 1);
        name_kor = TableParserUtility.GetString(node, 2);
        name_eng = TableParserUtility.GetString(node, 3);
        init_amount = TableParserUtility.GetInt(node, 4);
        max_ap = TableParserUtility.GetInt(node, 5);
        // Read with GetInt64 into a long, unlike the int fields around it, so this one column can
        // hold values beyond the int range.
        max_amount = TableParserUtility.GetInt64(node, 6);
        refill_type = TableParserUtility.GetString(node, 7);
        refill_time = TableParserUtility.GetInt(node, 8);
        refill_amount = TableParserUtility.GetInt(node, 9);
        IconImage = TableParserUtility.GetString(node, 10);
        small_bg = TableParserUtility.GetString(node, 11);
        big_bg = TableParserUtility.GetString(node, 12);
        // True only when column 13 parses to exactly 1; 0, 2 or any other value gives false.
        use_max_masseage = TableParserUtility.GetInt(node, 13) == 1;
        wealth_usage = TableParserUtility.GetString(node, 14);
        wealth_usage100 = TableParserUtility.GetString(node, 15);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
