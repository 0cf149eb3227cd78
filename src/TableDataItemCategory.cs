/*
 * Reads an item category row into a two-key record whose main key is the item group and whose
 * second key is the row index. Parse reads the columns at their COLUMN positions and returns the
 * instance; the XML overload leaves it untouched.
 */
using System.Xml;


public class TableDataItemCategory<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    private enum COLUMN
    {
        Index = 0,
        Req_Job,
        Name_Kor,
        Item_Group,
        Item_Group_Sub,
        Item_Sprite_Name,
        Bg_Sprite_Name,
        Item_Desc,
        ItemTable_Group_Idx,
    }

    public int Req_Job;
    public string Name_Kor;

    public int Item_Group_Sub;
    public string Item_Sprite_Name;
    public string Bg_Sprite_Name;
    public string Item_Desc;

    public int ItemTable_Group_Idx;

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        // reference_id and reference_code come from the Item_Group column (3), not from Index;
        // Index goes into two_key below.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.Item_Group);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.Item_Group);

        // The box-then-unbox cast succeeds only when TWO_KEY is int or an enum backed by int. Any
        // other struct throws InvalidCastException here.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.Index);

        Req_Job = TableParserUtility.GetInt(node, (int)COLUMN.Req_Job);
        Name_Kor = TableParserUtility.GetString(node, (int)COLUMN.Name_Kor);

        Item_Group_Sub = TableParserUtility.GetInt(node, (int)COLUMN.Item_Group_Sub);
        Item_Sprite_Name = TableParserUtility.GetString(node, (int)COLUMN.Item_Sprite_Name);
        Bg_Sprite_Name = TableParserUtility.GetString(node, (int)COLUMN.Bg_Sprite_Name);
        Item_Desc = TableParserUtility.GetString(node, (int)COLUMN.Item_Desc);

        ItemTable_Group_Idx = TableParserUtility.GetInt(node, (int)COLUMN.ItemTable_Group_Idx);

        return this;
    }
    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }
}
