/*
 * Parses one row of a vehicle table into identity, display, unlock and upgrade fields plus nine
 * ground step sound names. Unlike the column helpers used elsewhere, Parse indexes the array
 * itself and passes single cells to TableParserUtility. The row must therefore have at least 24
 * columns (indexes 0 to 23), or the array access throws IndexOutOfRangeException.
 */
using System.Collections.Generic;
using System.Xml;

public class TableDataVehicleInfo : ITableData
{
    /// <summary>
    /// Filled in order from columns 15 to 23. Parse appends, so a fresh instance holds exactly nine
    /// names.
    /// </summary>
    public List<string> lst_groundStepSoundType = new List<string>();

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public int id { get; set; }
    public int groupID { get; set; }
    public string name { get; set; }
    public string spriteName { get; set; }
    public string prefabName { get; set; }
    public int grade { get; set; }
    public int levelLimite { get; set; }
    public int unlockLevel { get; set; }
    public int unlockItemID { get; set; }
    public int unlockItemCount { get; set; }
    public int boardingStatusRate { get; set; }
    public int unloadStatusRate { get; set; }
    public int upgradeItemID { get; set; }
    public int upgradeItemCount { get; set; }
    public int nextGradeID { get; set; }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds reference_code, reference_id and id.
        reference_code = TableParserUtility.GetString(node[0]);
        reference_id = TableParserUtility.GetInt(node[0]);
        id = TableParserUtility.GetInt(node[0]);
        groupID = TableParserUtility.GetInt(node[1]);
        name = TableParserUtility.GetString(node[2]);
        spriteName = TableParserUtility.GetString(node[3]);
        prefabName = TableParserUtility.GetString(node[4]);
        grade = TableParserUtility.GetInt(node[5]);
        levelLimite = TableParserUtility.GetInt(node[6]);
        unlockLevel = TableParserUtility.GetInt(node[7]);
        unlockItemID = TableParserUtility.GetInt(node[8]);
        unlockItemCount = TableParserUtility.GetInt(node[9]);
        boardingStatusRate = TableParserUtility.GetInt(node[10]);
        unloadStatusRate = TableParserUtility.GetInt(node[11]);
        upgradeItemID = TableParserUtility.GetInt(node[12]);
        upgradeItemCount = TableParserUtility.GetInt(node[13]);
        nextGradeID = TableParserUtility.GetInt(node[14]);
        // Reads the nine sound columns: i = 0 reads column 15 and i = 8 reads column 23. Column 15
        // is where STEP_SOUND starts in COLUMN.
        for (int i = 0; i < 9; i++)
        {
            lst_groundStepSoundType.Add(TableParserUtility.GetString(node[15 + i]));
        }
        return this;
    }

    private enum COLUMN
    {
        INDEX = 0,
        GROUP_ID = 1,
        NAME = 2,
        SPRITENAME = 3,
        PREAFBNAME = 4,
        GRADE = 5,
        LEVEL_LIMITE = 6,
        UNLOCK_LEVEL = 7,
        UNLOCK_ITEM = 8,
        UNLOCK_ITEM_COUNT = 9,
        BOARDING_STATUS_RATE = 10,
        UNLOAD_STATUS_RATE = 11,
        UPGRADE_ITEM_ID = 12,
        UPGRADE_ITEM_COUNT = 13,
        NEXT_GRADE_ID = 14,
        STEP_SOUND = 15,
    }
}
