/*
 * Parses one world list row into a name, a background image, ten world ids and a node prefab name.
 */
using System.Xml;

public class TableDataWorldList : ITableData
{
	private enum COLUMN
	{
		INDEX		= 0,
		NAME		= 1,
		BG_IMAGE	= 2,
		WORLD_ID_1	= 3,
		WORLD_ID_2	= 4,
		WORLD_ID_3	= 5,
		WORLD_ID_4	= 6,
		WORLD_ID_5	= 7,
		WORLD_ID_6	= 8,
		WORLD_ID_7	= 9,
		WORLD_ID_8	= 10,
		WORLD_ID_9	= 11,
		WORLD_ID_10	= 12,
		NODE_PREFAB = 13,
	}
	
	public string		name;
	public string		bgImage;
	public string       node_prefab;
	/// <summary>
	/// Fixed at 10 slots, matching the loop bound in Parse and the ten WORLD_ID columns.
	/// </summary>
	public int[]		world_id = new int[10];
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		
		name = TableParserUtility.GetString(node, (int)COLUMN.NAME);
		bgImage = TableParserUtility.GetString(node, (int)COLUMN.BG_IMAGE);
        for (int i = 0; i < 10; ++i)
        {
			// Slot i reads column 3 + i, so world_id[9] comes from column 12, just before
			// NODE_PREFAB at 13.
			world_id[i] = TableParserUtility.GetInt(node, (int)COLUMN.WORLD_ID_1 + i);
        }
        node_prefab = TableParserUtility.GetString(node, (int)COLUMN.NODE_PREFAB);

		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
