/*
 * Reads a helper row into a type, a localized name and a link string, with column 0 supplying both
 * the numeric and string id. The XML overload returns the object unchanged.
 */
using System.Xml;
using UnityEngine;

public class TableDataHelper : ITableData
{
    public int helperType;
    public string localizeName;
    public string LinkURL;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    private enum COLUMN
    {
        INDEX = 0,
        TYPE = 1,
        KORNAME = 2,
        LOCALNAME = 3,
        LINK = 4,
    }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        helperType = TableParserUtility.GetInt(node, (int)COLUMN.TYPE);
        // The name comes from LOCALNAME (3); the KORNAME column (2) is not read.
        localizeName = TableParserUtility.GetString(node, (int)COLUMN.LOCALNAME);
        LinkURL = TableParserUtility.GetString(node, (int)COLUMN.LINK);

        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
