/*
 * Fills one world buff record from a row of column strings: names, two requirement values, ten
 * status ids, a sprite, a localization key with ten message values, a group id and a map buff
 * value.
 */
using System.Xml;
using UnityEngine;

public class TableDataWorldBuff : ITableData
{
	private enum COLUMN
	{
		INDEX = 0, 
		NAME_ENG = 1, 
		NAME_KOR = 2, 
		NEED_PROCESS = 3, 
		NEED_RECALABILITY = 4, 
		STATUS01 = 5, 
		STATUS02 = 6, 
		STATUS03 = 7, 
		STATUS04 = 8, 
		STATUS05 = 9, 
		STATUS06 = 10, 
		STATUS07 = 11, 
		STATUS08 = 12, 
		STATUS09 = 13, 
		STATUS10 = 14, 
		SPRITE_NAME = 15, 
		MESSAGE_LOCALIZE = 16, 
		MESSAGE_VALUE1 = 17, 
		SAVE_SQL = 18, 
		MESSAGE_VALUE2 = 19, 
		MESSAGE_VALUE3 = 20, 
		MESSAGE_VALUE4 = 21, 
		MESSAGE_VALUE5 = 22, 
		MESSAGE_VALUE6 = 23, 
		MESSAGE_VALUE7 = 24, 
		MESSAGE_VALUE8 = 25, 
		MESSAGE_VALUE9 = 26, 
		MESSAGE_VALUE10 = 27, 
		SYSTEM_MSG = 28, 
		GROUP_ID = 28, 
	}
	
	public string		spriteName;
	public string		buffDesc;
	/// <summary>
	/// Both arrays get 10 slots at construction, and Parse writes every slot, so reusing an
	/// instance overwrites all ten.
	/// </summary>
	public int[]		statusID = new int[10];
	public string[]		messageValue = new string[10];
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public string engName { get; set; }
	public string korName { get; set; }
	public int needProcess { get; set; }
	public int needrecalability  { get; set; }
    public string messageLocalize { get; set; }
	public int groupID { get; set; }
	public int mapBuff { get; set; }
	
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		engName = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
		korName = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
		needProcess = TableParserUtility.GetInt(node, (int)COLUMN.NEED_PROCESS);
		needrecalability = TableParserUtility.GetInt(node, (int)COLUMN.NEED_RECALABILITY);
		
		for(int i = 0; i < 10; ++i)
		{
			// Slot i reads column 5 + i, so statusID[0] through statusID[9] come from columns 5
			// through 14.
			statusID[i] = TableParserUtility.GetInt(node, (int)COLUMN.STATUS01 + i);
		}
		
		spriteName = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME);
        messageLocalize = TableParserUtility.GetString(node, (int)COLUMN.MESSAGE_LOCALIZE);
		messageValue[0] = TableParserUtility.GetString(node, (int)COLUMN.MESSAGE_VALUE1);
		
		// The message values sit on both sides of SAVE_SQL at column 18: slot 0 came from column
		// 17, and slots 1 to 9 read column 19 + i, that is columns 19 through 27.
		for(int i = 0; i < 9; ++i)
		{
			messageValue[i + 1] = TableParserUtility.GetString(node, (int)COLUMN.MESSAGE_VALUE2 + i);
		}
		
		groupID = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ID);
		// mapBuff reads the column three past GROUP_ID, which is column 31 and has no COLUMN
		// member of its own.
		mapBuff = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ID + 3);
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
