/*
 * Reads one product-type row into an id, a title and a table name from columns 0 to 2; the XML
 * overload returns the instance unchanged.
 */
using UnityEngine;
using System.Xml;


public class TableDataProductItemType : ITableData
{
	private enum COLUMN
	{
		PRODUCTID = 0,
		DESCRIPTION_TITLE,
		TABLENAME,
	};

	public int productID;
	public string description_Title;
	public string tableName;

	public override string reference_code { get ; set ; }
	public override int reference_id { get ; set ; }

	public override ITableData Parse(string[] node)
	{
		// Column 0 is read three times, as reference_id, as reference_code and again as productID,
		// so productID always equals reference_id.
		reference_id = TableParserUtility.GetInt(node, 0 );
		reference_code = TableParserUtility.GetString(node, 0 );

		productID = TableParserUtility.GetInt(node, (int)TableDataProductItemType.COLUMN.PRODUCTID );
		description_Title = TableParserUtility.GetString(node, (int)TableDataProductItemType.COLUMN.DESCRIPTION_TITLE );
		tableName = TableParserUtility.GetString(node, (int)TableDataProductItemType.COLUMN.TABLENAME);

		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}

	
}
