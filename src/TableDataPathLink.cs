/*
 * Reads one path-link row: a start and end NPC id and nine path point ids from columns 3 to 11.
 * Parse stores the path points both in individual fields and in the pathpoint array, in the same
 * order. The XML overload returns the instance unchanged.
 */
using UnityEngine;
using System.Xml;

public class TableDataPathLink : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		START_NPC_ID = 1, 
		
		END_NPC_ID = 2, 
		PATHPOINT_0 = 3,
		PATHPOINT_1 = 4,
		PATHPOINT_2 = 5,
		PATHPOINT_3 = 6,
		PATHPOINT_4 = 7,
		PATHPOINT_5 = 8,
		PATHPOINT_6 = 9,
		PATHPOINT_7 = 10,
		PATHPOINT_8 = 11,
	};


	/// <summary>
	/// Null until Parse runs; afterwards pathpoint[i] equals pathpoint_i for i from 0 to 8.
	/// </summary>
	public int[] pathpoint;

	public int start_npc_id;
	public int end_npc_id;
	public int pathpoint_0;
	public int pathpoint_1;
	public int pathpoint_2;
	public int pathpoint_3;
	public int pathpoint_4;
	public int pathpoint_5;
	public int pathpoint_6;
	public int pathpoint_7;
	public int pathpoint_8;

	/// <summary>
	/// Sets the array length. Parse writes indexes 0 to 8 directly, so a value below 9 makes Parse
	/// throw IndexOutOfRangeException, and a larger one leaves the extra slots at 0.
	/// </summary>
	int MAX_PATH = 9;

	public override string reference_code { get ; set ; }
	public override int reference_id { get ; set ; }

	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.INDEX );
		reference_code = TableParserUtility.GetString(node, (int)TableDataPathLink.COLUMN.INDEX );

		// A new array is made on each call, so a second Parse keeps no earlier points.
		pathpoint = new int[MAX_PATH];

		start_npc_id = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.START_NPC_ID );
		end_npc_id = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.END_NPC_ID );

		pathpoint_0 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_0);
		pathpoint[0] = pathpoint_0;
		pathpoint_1 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_1);
		pathpoint[1] = pathpoint_1;
		pathpoint_2 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_2);
		pathpoint[2] = pathpoint_2;
		pathpoint_3 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_3);
		pathpoint[3] = pathpoint_3;
		pathpoint_4 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_4);
		pathpoint[4] = pathpoint_4;
		pathpoint_5 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_5);
		pathpoint[5] = pathpoint_5;
		pathpoint_6 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_6);
		pathpoint[6] = pathpoint_6;
		pathpoint_7 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_7);
		pathpoint[7] = pathpoint_7;
		pathpoint_8 = TableParserUtility.GetInt(node, (int)TableDataPathLink.COLUMN.PATHPOINT_8);
		pathpoint[8] = pathpoint_8;


		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
