/// <summary>
/// Fills a shop goods record from one row of cell strings and returns itself. A running index walks
/// the columns. The first two reads share column 0 for the text and numeric keys, and each later
/// read pre-increments, so Purchase_Code is column 1 and Goods_Image is column 21, 22 cells in all.
/// </summary>
public class TableDataShopItem : ITableData
{
	public override string reference_code{get;set;}
	public override int reference_id	{ get; set; }
	public string Purchase_Code;
	public int Category;
	public int Goods_Oder;
	public int Start_Day;
	public int End_Day;
	public int Good_Status_Type;
	public int Goods_Tag;
	public string Goods_Name;
	public int Goods_Type;
	public int Goods_Value;
	public int Goods_Count;
	public int Mileage;
	public int Free_ResetTime;
	public int Free_Count;
	public int Free_CoolTime;
	public int Wealth_Type;
	public int Wealth_Value;
	public int Sale_Cost;
	public int Cach_Aos;
	public int Cash_Ios;
	public string Goods_Image;


	public override ITableData Parse(string[] node){
		
		// Pre-increment keeps each read one column past the last. Inserting or dropping a read
		// shifts every later field by one, so the sheet and this order must change together.
		int idx = 0;
		reference_code = TableParserUtility.GetString( node, idx );
		reference_id = TableParserUtility.GetInt( node, idx );
		Purchase_Code = TableParserUtility.GetString( node, ++idx );
		Category = TableParserUtility.GetInt( node, ++idx );
		Goods_Oder = TableParserUtility.GetInt( node, ++idx );
		Start_Day = TableParserUtility.GetInt( node, ++idx );
		End_Day = TableParserUtility.GetInt( node, ++idx );
		Good_Status_Type = TableParserUtility.GetInt( node, ++idx );
		Goods_Tag = TableParserUtility.GetInt( node, ++idx );
		Goods_Name = TableParserUtility.GetString( node, ++idx );
		Goods_Type = TableParserUtility.GetInt( node, ++idx );
		Goods_Value = TableParserUtility.GetInt( node, ++idx );
		Goods_Count = TableParserUtility.GetInt( node, ++idx );
		Mileage = TableParserUtility.GetInt( node, ++idx );
		Free_ResetTime = TableParserUtility.GetInt( node, ++idx );
		Free_Count = TableParserUtility.GetInt( node, ++idx );
		Free_CoolTime = TableParserUtility.GetInt( node, ++idx );
		Wealth_Type = TableParserUtility.GetInt( node, ++idx );
		Wealth_Value = TableParserUtility.GetInt( node, ++idx );
		Sale_Cost = TableParserUtility.GetInt( node, ++idx );
		// Columns 19 and 20 are read into two separate prices, Cach_Aos first and then Cash_Ios.
		Cach_Aos = TableParserUtility.GetInt( node, ++idx );
		Cash_Ios = TableParserUtility.GetInt( node, ++idx );
		Goods_Image = TableParserUtility.GetString( node, ++idx );
		
		return this;
	}
}
