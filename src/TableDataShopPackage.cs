/// <summary>
/// Reads one package row into fields and returns itself. Column 0 supplies both reference keys, and
/// every later read pre-increments a running index, so fields follow the sheet strictly left to
/// right. Limits and provide values take columns 1 to 11. Seven goods slots follow at three cells
/// each, and the price and image columns close the row at column 38.
/// </summary>
public class TableDataShopPackage : ITableData
{
	public override string reference_code{get;set;}
	public override int reference_id	{ get; set; }
	public int Category;
	public int Package_Oder;
	public string Purchase_Code;
	public int limit_Count;
	public string Name;
	public string Desc;
	public int Limit_Lv_Min;
	public int Limit_Lv_Max;
	public int Provide_Type;
	public int Provide_Value1;
	public int Provide_Value2;
	public int Goods_Type_1;
	public int Goods_Value_1;
	public int Goods_Count_1;
	public int Goods_Type_2;
	public int Goods_Value_2;
	public int Goods_Count_2;
	public int Goods_Type_3;
	public int Goods_Value_3;
	public int Goods_Count_3;
	public int Goods_Type_4;
	public int Goods_Value_4;
	public int Goods_Count_4;
	public int Goods_Type_5;
	public int Goods_Value_5;
	public int Goods_Count_5;
	public int Goods_Type_6;
	public int Goods_Value_6;
	public int Goods_Count_6;
	public int Goods_Type_7;
	public int Goods_Value_7;
	public int Goods_Count_7;
	public int Mileage;
	public int Wealth_Type;
	public int Wealth_Value;
	public int Cash_Aos;
	public int Cash_Ios;
	public string BG_Image;

	public override ITableData Parse(string[] node){

		// idx stays 0 for the two key reads, and Category is the first ++idx, so it lands on
		// column 1.
		int idx = 0;
		reference_code = TableParserUtility.GetString( node, idx );
		reference_id = TableParserUtility.GetInt( node, idx );
		Category = TableParserUtility.GetInt( node, ++idx );
		Package_Oder = TableParserUtility.GetInt( node, ++idx );
		Purchase_Code = TableParserUtility.GetString( node, ++idx );
		limit_Count = TableParserUtility.GetInt( node, ++idx );
		Name = TableParserUtility.GetString( node, ++idx );
		Desc = TableParserUtility.GetString( node, ++idx );
		// The level limits come as a pair, Min from column 7 and Max from column 8. Parse stores
		// both as read without comparing them.
		Limit_Lv_Min = TableParserUtility.GetInt( node, ++idx );
		Limit_Lv_Max = TableParserUtility.GetInt( node, ++idx );
		Provide_Type = TableParserUtility.GetInt( node, ++idx );
		Provide_Value1 = TableParserUtility.GetInt( node, ++idx );
		Provide_Value2 = TableParserUtility.GetInt( node, ++idx );
		// Slot k starts at column 12 + 3*(k-1). Slot 1 reads type, value and count from columns
		// 12, 13 and 14, and slot 7 reads them from 30, 31 and 32.
		Goods_Type_1= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_1= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_1= TableParserUtility.GetInt( node, ++idx );
		Goods_Type_2= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_2= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_2= TableParserUtility.GetInt( node, ++idx );
		Goods_Type_3= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_3= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_3= TableParserUtility.GetInt( node, ++idx );
		Goods_Type_4= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_4= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_4= TableParserUtility.GetInt( node, ++idx );
		Goods_Type_5= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_5= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_5= TableParserUtility.GetInt( node, ++idx );
		Goods_Type_6= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_6= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_6= TableParserUtility.GetInt( node, ++idx );
		Goods_Type_7= TableParserUtility.GetInt( node, ++idx );
		Goods_Value_7= TableParserUtility.GetInt( node, ++idx );
		Goods_Count_7= TableParserUtility.GetInt( node, ++idx );
		// Right after the last goods slot, Mileage is column 33, Wealth_Type 34 and Wealth_Value
		// 35, then the two cash prices follow at 36 and 37.
		Mileage = TableParserUtility.GetInt( node, ++idx );
		Wealth_Type = TableParserUtility.GetInt( node, ++idx );
		Wealth_Value = TableParserUtility.GetInt( node, ++idx );
		Cash_Aos = TableParserUtility.GetInt( node, ++idx );
		Cash_Ios = TableParserUtility.GetInt( node, ++idx );
		// BG_Image is the final cell, column 38, so the row layout spans 39 cells.
		BG_Image = TableParserUtility.GetString( node, ++idx );

		return this;
	}
}
