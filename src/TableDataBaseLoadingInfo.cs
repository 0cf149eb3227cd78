/*
 * Reads a four-column row into a record of an image URL and two localization ids, keyed by column
 * 0 as both number and text. Parse uses literal indices that match the COLUMN enum values, and the
 * XmlNode overload reads nothing.
 */
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
public class TableDataBaseLoadingInfo : ITableData
{
    
    

    public string img_url;
    public string localize_id;
    public string sub_localize_Id;

    private enum COLUMN
    {
        INDEX = 0,
        IMG_URL = 1,
        LOCALIZE_ID = 2,
        SUB_LOCALIZE_ID = 3,
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }



    public override ITableData Parse(string[] node)
    {
        // These literal indices mirror COLUMN, so moving a column means changing both.
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        img_url = TableParserUtility.GetString(node, 1);

        localize_id = TableParserUtility.GetString(node, 2);
        sub_localize_Id = TableParserUtility.GetString(node, 3);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
