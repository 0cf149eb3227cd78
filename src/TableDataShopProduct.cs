/// <summary>
/// Reads a four-cell product row and returns itself. Column 0 gives both the text and numeric keys,
/// then description, product type and item ID come from columns 1, 2 and 3.
/// </summary>
public class TableDataShopProduct : ITableData
{
	public override string reference_code{get;set;}
	public override int reference_id	{ get; set; }
	public string 			Desc;
	public int             ProductType;
	public int 				ItemID;

	public override ITableData Parse(string[] node){
		reference_code = TableParserUtility.GetString( node, 0 );
		reference_id = TableParserUtility.GetInt( node, 0 );
		Desc = TableParserUtility.GetString( node, 1 );
		this.ProductType = TableParserUtility.GetInt( node, 2 );
		ItemID = TableParserUtility.GetInt( node, 3 );

		return this;
	}
}
