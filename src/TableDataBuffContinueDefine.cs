/*
 * Reads a three-column row into a buff name and a material id, keyed by column 0 as both number
 * and text; the XmlNode overload reads nothing.
 */
using System.Text;


public class TableDataBuffContinueDefine : ITableData
{
    public string buffName;
    public int materialID;



    private enum COLUMN
    {
        ID_CODE = 0, //고유 id
        BUFF_NAME = 1,
        MATERIAL_ID = 2,
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }




    public override ITableData Parse(string[] node)
    {
        // Column 0 is read as text and as a number, so reference_code keeps the cell as written.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        buffName = TableParserUtility.GetString(node, (int)COLUMN.BUFF_NAME);
        materialID = TableParserUtility.GetInt(node, (int)COLUMN.MATERIAL_ID);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

}
