/// <summary>
/// Turns one shop table row, given as an array of cell strings, into a shop entry and returns
/// itself, so a caller can construct and parse in one expression. Column 0 is read twice, as text
/// and as a number, to fill both reference keys. Columns 5 to 24 fill ten ID/count pairs, and
/// columns 25 to 39 are read in order through a running index. The menu type cell goes through
/// ParsingToMenuType, which maps a fixed set of lowercase words to enum values.
/// </summary>
public class TableDataShop : ITableData
{
	private const int item_count = 10;
	private const int shop_offset = 5;

	public override string reference_code{get;set;}
	public override int reference_id	{ get; set; }
	public string Desc;
	public string ShopTakePlace;
	public E_StoreItemType ShopMenuType;
	public string PackageType;
	public string ShopCondition;
	/// <summary>
	/// Allocated once per instance at item_count length. Parse assigns every slot, so parsing again
	/// overwrites the values rather than growing the array.
	/// </summary>
	public int [] ShopID = new int [item_count];
	public int [] ShopCount = new int [item_count];
	public int BuyType;
	public int BuyCost;
	public int BuyType_Bonus;
	public int BuyCost_Bonus;
	public int ShopNum;
	public int BuySale;
	public string ShopName;
	public string ShopDesc;
	public string ResourceIcon;
	public int PeriodStart;
	public int PeriodStart_Time;
	public int PeriodEnd;
	public int PeriodEnd_Time;
	public int PlayOpenScene;

	public override ITableData Parse(string[] node){
		reference_code = TableParserUtility.GetString( node, 0 );
		reference_id = TableParserUtility.GetInt( node, 0 );
		Desc = TableParserUtility.GetString( node, 1 );
		ShopTakePlace = TableParserUtility.GetString( node, 2 );
		ShopMenuType = ParsingToMenuType( TableParserUtility.GetString( node, 3 ) );
		PackageType = TableParserUtility.GetString( node, 4 );

        // Each pass reads columns shop_offset+i*2 and shop_offset+i*2+1, so each slot owns two
        // columns; with i=0 the ID comes from column 5 and the count from column 6, then the
        // next ID comes from column 7.
        for (int i = 0; i < item_count; i++)
        {
            ShopID[i] = TableParserUtility.GetInt(node, shop_offset + i * 2);
            ShopCount[i] = TableParserUtility.GetInt(node, shop_offset + i * 2 + 1);
        }
        
		// The pair loop's last read is column 5 + 9*2 + 1 = 24, so the running index starts right
		// after it. This start is a literal, so it has to be moved by hand if item_count or
		// shop_offset changes.
		int idx = 25;
		// Column 25 holds the shop condition.
		ShopCondition = TableParserUtility.GetString( node, idx++ );
		BuyType = TableParserUtility.GetInt( node, idx++ );
		BuyCost = TableParserUtility.GetInt( node, idx++ );
		BuyType_Bonus = TableParserUtility.GetInt( node, idx++ );
		BuyCost_Bonus = TableParserUtility.GetInt( node, idx++ );
		ShopNum = TableParserUtility.GetInt( node, idx++ );
		BuySale = TableParserUtility.GetInt( node, idx++ );
		ShopName = TableParserUtility.GetString( node, idx++ );
		ShopDesc = TableParserUtility.GetString( node, idx++ );
		ResourceIcon = TableParserUtility.GetString( node, idx++ );
		PeriodStart = TableParserUtility.GetInt( node, idx++ );
		PeriodStart_Time = TableParserUtility.GetInt( node, idx++ );
		PeriodEnd = TableParserUtility.GetInt( node, idx++ );
		PeriodEnd_Time = TableParserUtility.GetInt( node, idx++ );
		PlayOpenScene = TableParserUtility.GetInt( node, idx++ );

		return this;
	}

	/// <summary>
	/// Compares with ==, an ordinal and case-sensitive match. "Gold" or a null cell falls through
	/// every branch and yields the Equipment default, just as any unlisted word does.
	/// </summary>
	E_StoreItemType ParsingToMenuType( string menu_type_ ){
		E_StoreItemType type = E_StoreItemType.Equipment;

		if( menu_type_ == "equipment" )
			type = E_StoreItemType.Equipment;
		else if( menu_type_ == "ap" )
			type = E_StoreItemType.AdventurePoint;
		else if( menu_type_ == "gold" )
			type = E_StoreItemType.Gold;
		else if( menu_type_ == "crystal" )
			type = E_StoreItemType.Cash;
		else if( menu_type_ == "indishop" )
			type = E_StoreItemType.StoreAvatar;
		else if( menu_type_ == "consumable" )
			type = E_StoreItemType.Supplies;
		else if( menu_type_ == "costume" )
			type = E_StoreItemType.Costume;

		return type;
	}
}
