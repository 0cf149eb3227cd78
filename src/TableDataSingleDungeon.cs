/*
 * Parses one twenty-cell single-dungeon row into counts, item IDs, paths and opening values, then
 * returns itself. Each read takes its position from the private COLUMN enum, so the order of
 * statements in Parse does not have to match the sheet. eventId and the dungeon type come last,
 * from columns 18 and 19. Column 0 yields both the text and numeric keys.
 */
using System.Xml;

public class TableDataSingleDungeon : ITableData
{
    public override string reference_code{ get; set; }
    public override int reference_id		{ get; set; }

    public int eventId { get; set; }
	public int single_dungeon_type { get; set; }
    public string localize_name;
    public int type;
    public int conditionQuest;
    public int free_entercount;
    public int free_maxentercount;
    public int ticket_id;
    public int ticket_entercount;
	public int cash_id;
	public int cash_entercount;
    public int charge_day_max;
    public string ticket_icon_path;
    public string ticket_pic_path;
    public string description;
    public int openType;
    public int openValue;
	public int cash_id2;
	public int cash_entercount2;

    /// <summary>
    /// Indices run from 0 to 19 with no gaps. A new column needs a value here and a matching read
    /// in Parse.
    /// </summary>
    private enum COLUMN
    {
        INDEX               = 0 ,
        LOCALIZE_NAME       = 1 ,
        TYPE                = 2 ,
        CONDITIONQUEST      = 3 ,
        FREE_ENTERCOUNT     = 4 ,
        FREE_MAXENTERCOUNT  = 5 ,
        TICKET_ID           = 6 ,
        TICKET_ENTERCOUNT   = 7 ,
		CASH_ID             = 8 ,
		CASH_ENTERCOUNT     = 9 ,
		CHARGE_DAY_MAX      = 10 ,
        PATH_TICKETICON     = 11 ,
        PATH_BACPICTURE     = 12 ,
        DESCRIPTION         = 13 ,        
        OPENTYPE            = 14 ,
        OPENVALUE           = 15 ,
		CASH_ID2            = 16 ,
		CASH_ENTERCOUNT2    = 17 ,
		EVENT_ID			= 18 ,
		SINGLE_DUNGEON_TYPE = 19 ,
    }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

        localize_name = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_NAME);
		type = TableParserUtility.GetInt(node, (int)COLUMN.TYPE);
        conditionQuest = TableParserUtility.GetInt(node, (int)COLUMN.CONDITIONQUEST);
        // The free count (column 4) and its maximum (column 5) are stored separately, and Parse
        // does not relate them.
        free_entercount = TableParserUtility.GetInt(node, (int)COLUMN.FREE_ENTERCOUNT);
        free_maxentercount = TableParserUtility.GetInt(node, (int)COLUMN.FREE_MAXENTERCOUNT);
        ticket_id = TableParserUtility.GetInt(node, (int)COLUMN.TICKET_ID);
        ticket_entercount = TableParserUtility.GetInt(node, (int)COLUMN.TICKET_ENTERCOUNT);
        // The two cash pairs are not adjacent. cash_id and its count come from columns 8 and 9,
        // while cash_id2 and its count come from 16 and 17.
        cash_id = TableParserUtility.GetInt(node, (int)COLUMN.CASH_ID);
        cash_entercount = TableParserUtility.GetInt(node, (int)COLUMN.CASH_ENTERCOUNT);
        charge_day_max = TableParserUtility.GetInt(node, (int)COLUMN.CHARGE_DAY_MAX);
        ticket_icon_path = TableParserUtility.GetString(node, (int)COLUMN.PATH_TICKETICON);
        ticket_pic_path = TableParserUtility.GetString(node, (int)COLUMN.PATH_BACPICTURE);
        description = TableParserUtility.GetString(node, (int)COLUMN.DESCRIPTION);
        openType = TableParserUtility.GetInt(node, (int)COLUMN.OPENTYPE);
        openValue = TableParserUtility.GetInt(node, (int)COLUMN.OPENVALUE);
        cash_id2 = TableParserUtility.GetInt(node, (int)COLUMN.CASH_ID2);
        cash_entercount2 = TableParserUtility.GetInt(node, (int)COLUMN.CASH_ENTERCOUNT2);
		// eventId and single_dungeon_type are properties, not fields, but they are filled the same
		// way from the last two columns.
		eventId = TableParserUtility.GetInt(node, (int)COLUMN.EVENT_ID);
		single_dungeon_type = TableParserUtility.GetInt(node, (int)COLUMN.SINGLE_DUNGEON_TYPE);

		return this;
    }

	public override ITableData Parse( XmlNode node ){
		return this;
	}
}
