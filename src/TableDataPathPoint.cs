/*
 * Reads one path-point row from columns 1 to 7: the scene it lies in, a world position as three
 * floats, a target scene name, a category and a description. Column 0 fills both reference_id and
 * reference_code. The XML overload returns the instance unchanged.
 */
using System.Xml;
using UnityEngine;

public class TableDataPathPoint : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		SCENENAME_IN = 1, 
		
		POS_X = 2, 
		POS_Y = 3,
		POS_Z = 4, 

		SCENENAME_TARGET = 5,
		CATEGORY = 6,
		DESCRIPTION = 7,
		
	};

	public string sceneName;
    /// <summary>
    /// pos_x, pos_y and pos_z stay as separate floats from columns 2 to 4; no Vector3 is built
    /// here.
    /// </summary>
    public float pos_x;
	public float pos_y;
    public float pos_z;


	public string sceneName_target;
	public string category;
	public string description;

	public override string reference_code { get ; set ; }
	public override int reference_id { get ; set ; }


	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)TableDataPathPoint.COLUMN.INDEX );
		reference_code = TableParserUtility.GetString(node, (int)TableDataPathPoint.COLUMN.INDEX );
		sceneName = TableParserUtility.GetString(node, (int)TableDataPathPoint.COLUMN.SCENENAME_IN );
		pos_x = TableParserUtility.GetFloat(node, (int)TableDataPathPoint.COLUMN.POS_X);
		pos_y = TableParserUtility.GetFloat(node, (int)TableDataPathPoint.COLUMN.POS_Y);
		pos_z = TableParserUtility.GetFloat(node, (int)TableDataPathPoint.COLUMN.POS_Z);



		sceneName_target = TableParserUtility.GetString(node, (int)TableDataPathPoint.COLUMN.SCENENAME_TARGET );
		category = TableParserUtility.GetString(node, (int)TableDataPathPoint.COLUMN.CATEGORY);
		description = TableParserUtility.GetString(node, (int)TableDataPathPoint.COLUMN.DESCRIPTION);

		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
