/*
 * Parses one row of a trade category table into category, item group, on/off and grade range
 * fields. Column 0 serves as the second key, and column 1 serves as the reference id and code.
 */
using System.Xml;

public class TableDataTradeCategory<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    /// <summary>
    /// Parse does not assign this field. Column 1, which the COLUMN enum labels Req_Job, is read
    /// into reference_id and reference_code instead.
    /// </summary>
    public int Req_Job;
    public int Category;
    public int Category_Group;
    public int Category_Depth;
    public string Category_Name;
    public int Item_Group_Idx;
    public int Item_Group_Sub_Idx;
    public int OnOff;
    public int Grade_Min;
    public int Grade_Max;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 1);
        reference_code = TableParserUtility.GetString(node, 1);
        // Unboxing succeeds only when TWO_KEY is int. Here the second key is column 0, the column
        // that the other tables use for their id.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 0);
        Category = TableParserUtility.GetInt(node, 2);
        Category_Group = TableParserUtility.GetInt(node, 3);
        Category_Depth = TableParserUtility.GetInt(node, 4);
        Category_Name = TableParserUtility.GetString(node, 5);
        Item_Group_Idx = TableParserUtility.GetInt(node, 6);
        Item_Group_Sub_Idx = TableParserUtility.GetInt(node, 7);
        OnOff = TableParserUtility.GetInt(node, 8);
        Grade_Min = TableParserUtility.GetInt(node, 9);
        Grade_Max = TableParserUtility.GetInt(node, 10);
        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        Index = 0,
        Req_Job = 1,
        Category = 2,
        Category_Group = 3,
        Category_Depth = 4,
        Category_Name = 5,
        Item_Group_Idx = 6,
        Item_Group_Sub_Idx = 7,
        OnOff = 8,
        Grade_Min = 9,
        Grade_Max = 10,
    }
}
