/*
 * Turns one crafting-table row into a recipe record keyed twice: reference_id comes from the
 * required-job column and two_key from the row's own index column. Parse reads columns 0 to 30
 * through the COLUMN enum, except the four material pairs, which a loop reads by literal index. It
 * then adjusts Item_Idx by a fixed offset chosen from reference_id. The XML overload returns the
 * instance unchanged.
 */
using UnityEngine;
using System;
using System.Xml;

public class TableDataNormal_MakeItem<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
	/// <summary>
	/// Members take implicit sequential values from INDEX = 0, so MATERIAL_IDX_1 is 15 and
	/// MAKE_LIMIT is 30; inserting a member renumbers every later column.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		REQ_JOB,
		MAIN_TAP,
		MAIN_TAP_DESC,
		CATEGORY,
		CATEGORY_DESC,
		CATEGORY_GROUP,
		CATEGORY_GROUP_DESC,
		PRODUCT_ITEM_TYPE,
		ITEM_IDX,
		ITEM_VALUE,
		ON_OFF,
		COST_TYPE,
		COST_IDX,
		COST_VLUE,
		MATERIAL_IDX_1,
		MATERIAL_VALUE_1,
		MATERIAL_IDX_2,
		MATERIAL_VALUE_2,
		MATERIAL_IDX_3,
		MATERIAL_VALUE_3,
		MATERIAL_IDX_4,
		MATERIAL_VALUE_4,
		SUCCESS_RATE,
		PSUCCESS_RATE,
		PSUCCESS_RESULT_TYPE,
		PROTECT_ITEM_ID,
		SUCCESS_ITEM_ID,
		SUCCESS_ITEM_RATE,
		NPC_ID,
		MAKE_LIMIT,
	};
	
	public int Main_tap;
	public string Main_tap_desc;
	
	public int Category;
	public string Category_desc;
	
	public int Category_group;
	public string Category_group_desc;
	
	public int Product_itemType;
	public int Item_Idx;
	public int Item_Value;
	public int OnOff;
	
	public int Cost_Type;
	public int Cost_Idx;
	public int Cost_Value;
	
	/// <summary>
	/// Both arrays have four slots to match the loop bound in Parse; slot i holds material i+1.
	/// </summary>
	public int[] Material_idx = new int[4];
	public int[] Material_value = new int[4];

	public int Success_Rate;
	public int Psuccess_Rate;	
	public int Psuccess_ResultType;
	public int protect_ItemId;
	public int Success_ItemId;
	public int Success_ItemRate;

	public int Npc_Id;

	public int MakeLimit;
	
	public override string reference_code { get ; set ; }
	public override int reference_id { get ; set ;}
	public override TWO_KEY two_key { get ; set; }
	/// <summary>
	/// Parse never assigns two_key_start or two_key_end, so they keep whatever value they had, 0
	/// for a new instance.
	/// </summary>
	public override int two_key_start { get ; set ; }
	public override int two_key_end { get ; set ; }
	
	public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
	{
		// reference_id and reference_code both come from the REQ_JOB column, so rows with the same
		// required job share them and are told apart by two_key.
		reference_id = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.REQ_JOB);
		reference_code = TableParserUtility.GetString(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.REQ_JOB);
		// The int is boxed and then unboxed to TWO_KEY, which succeeds only when TWO_KEY is int or
		// an int-based enum; any other struct throws InvalidCastException.
		two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.INDEX);
		
		Main_tap = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.MAIN_TAP);
		Main_tap_desc = TableParserUtility.GetString(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.MAIN_TAP_DESC);
		
		Category = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.CATEGORY);
		Category_desc = TableParserUtility.GetString(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.CATEGORY_DESC);
		
		Category_group = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.CATEGORY_GROUP);
		Category_group_desc = TableParserUtility.GetString(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.CATEGORY_GROUP_DESC);
		
		Product_itemType = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.PRODUCT_ITEM_TYPE);
		
		Item_Idx = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.ITEM_IDX);
		{
			// The offset is chosen by reference_id: 10101001 keeps Item_Idx, 10102001 adds 10000,
			// 10103001 adds 20000, 10104001 adds 30000, and any other value keeps it as read. For
			// example, a read of 501 with 10103001 becomes 20501. This depends on reference_id
			// having been assigned earlier in Parse.
			if(reference_id.Equals(10101001))
			{
				Item_Idx = Item_Idx;
			}
			else if(reference_id.Equals(10102001))
			{
				Item_Idx += 10000;
			}
			else if(reference_id.Equals(10103001))
			{
				Item_Idx += 20000;
			}
			else if(reference_id.Equals(10104001))
			{
				Item_Idx += 30000;
			}
		}
		Item_Value = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.ITEM_VALUE);
		OnOff = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.ON_OFF);
		
		Cost_Type = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.COST_TYPE);
		Cost_Idx = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.COST_IDX);
		Cost_Value = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.COST_VLUE);

		// The literal indexes 15 + 2i and 16 + 2i equal MATERIAL_IDX_n and MATERIAL_VALUE_n in
		// COLUMN, so any change to those enum positions must be repeated here.
		for (int i = 0; i < 4; i++)
		{
			Material_idx[i] = TableParserUtility.GetInt(node, 15 + i * 2); // 15,17,19,21
			Material_value[i] = TableParserUtility.GetInt(node, 16 + i * 2); // 16,18,20,22
		}

		Success_Rate = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.SUCCESS_RATE);
		Psuccess_Rate = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.PSUCCESS_RATE);
		Psuccess_ResultType = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.PSUCCESS_RESULT_TYPE);
		protect_ItemId = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.PROTECT_ITEM_ID);
		Success_ItemId = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.SUCCESS_ITEM_ID);
		Success_ItemRate = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.SUCCESS_ITEM_RATE);
		Npc_Id = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.NPC_ID);
		MakeLimit = TableParserUtility.GetInt(node,(int)TableDataNormal_MakeItem<TWO_KEY>.COLUMN.MAKE_LIMIT);

		return this;
	}

	public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
	{
		return this;
	}
}
