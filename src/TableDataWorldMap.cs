/*
 * Reads one world map row into a theme title, a stage name, a scene name and a dungeon id, keyed
 * by the first column.
 */
using System.Xml;
using UnityEngine;


public class TableDataWorldMap : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		THEME_TITLE = 1, 
		STAGENAME = 2, 
		SCENENAME = 3, 

		/// <summary>
		/// The enum skips columns 4 through 9, which Parse never reads; the dungeon id sits at
		/// column 10.
		/// </summary>
		DUNGEONID = 10,
	}
	
	public string themeTitle;
	public string stageName;
	public string sceneName;
	public int dungeonID;

	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public override ITableData Parse(string[] node)
	{
		// Both reference keys come from column 0.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		
		themeTitle = TableParserUtility.GetString(node, (int)COLUMN.THEME_TITLE);
		stageName = TableParserUtility.GetString(node, (int)COLUMN.STAGENAME);
		sceneName = TableParserUtility.GetString(node, (int)COLUMN.SCENENAME);

		dungeonID = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEONID);

		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
