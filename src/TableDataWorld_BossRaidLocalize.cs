/// <summary>
/// Dungeon_Des.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaidLocalize : ITableData
{
    /// <summary>
    /// Gives each column of a Dungeon_Des row its position; Parse reads cells by these numbers. The
    /// values run without gaps from 0 to 67, so inserting a sheet column means renumbering every
    /// entry after it.
    /// </summary>
    private enum COLUMN
    {
        DUNGEONID = 0, // nDungeonID 
        IN_FIELD_DUNGEON_MSG_START = 1, // inField_dungeon_msg_start
        MSG_END = 2, // msg_end
        MSG_CLOSE = 3, // msg_close
        DUNGEON_NAME = 4, // dungeon_name
        DUNGEON_IMAGE = 5,
        DUNGEON_DIFFICULTY_IMAGE = 6,
        DUNGEON_FNT = 7,
        DUNGEON_SPECIES = 8, // dunegeon_species
        DUNGEON_WEEKPOINT = 9, // dunegeon_weekpoint
        DUNGEON_STORY = 10, // dunegeon_story
        DUNGEON_HIDDEN = 11, // dunegeon_hidden
        PARTY_LOGIN_WAIT = 12, // party_login_wait
        PARTY_TIMEOUT = 13, // party_timeout
        PLAYER_TIMEOUT = 14, // player_timeout
        BEFORE_BOSS_APPEAR = 15, // before_boss_appear
        BOSS_APPEAR = 16, // boss_appear
        BOSS_ANGRY = 17, // boss_angry
        BOSS_GRROGY = 18, // boss_grrogy
        GIMMICK_ON = 19, // gimmick_on
        AWAKE_GUARDIAN = 20, // awake_guardian
        GIMMICK_BUFFAPPLY_1 = 21, 
        GIMMICK_BUFFAPPLY_2 = 22, 
        GIMMICK_BUFFAPPLY_3 = 23, 
        GIMMICK_BUFFAPPLY_4 = 24, 
        DUNGEON_TIMEOUT_WARNING = 25, // dungeon_timeout
        DUNGEON_WIN = 26,
        DUNGEON_LOSE = 27,
        INVENTORY_LACK = 28, // inventory_lack
        DUNGEON_WAITLEAVE = 29, // msg_waitleave
        /// <summary>
        /// Ten view items each take three consecutive columns: sprite, background sprite, then
        /// description. Item n starts at column 30 + 3 × (n − 1), so item 4 uses columns 39, 40 and
        /// 41.
        /// </summary>
        VIEWITEM1_SPRITE_NAME = 30,
        VIEWITEM1_BG_SPRITE_NAME = 31,
        VIEWITEM1_DESC = 32,
        VIEWITEM2_SPRITE_NAME = 33,
        VIEWITEM2_BG_SPRITE_NAME = 34,
        VIEWITEM2_DESC = 35,
        VIEWITEM3_SPRITE_NAME = 36,
        VIEWITEM3_BG_SPRITE_NAME = 37,
        VIEWITEM3_DESC = 38,
        VIEWITEM4_SPRITE_NAME = 39,
        VIEWITEM4_BG_SPRITE_NAME = 40,
        VIEWITEM4_DESC = 41,
        VIEWITEM5_SPRITE_NAME = 42,
        VIEWITEM5_BG_SPRITE_NAME = 43,
        VIEWITEM5_DESC = 44,
        VIEWITEM6_SPRITE_NAME = 45,
        VIEWITEM6_BG_SPRITE_NAME = 46,
        VIEWITEM6_DESC = 47,
        VIEWITEM7_SPRITE_NAME = 48,
        VIEWITEM7_BG_SPRITE_NAME = 49,
        VIEWITEM7_DESC = 50,
        VIEWITEM8_SPRITE_NAME = 51,
        VIEWITEM8_BG_SPRITE_NAME = 52,
        VIEWITEM8_DESC = 53,
        VIEWITEM9_SPRITE_NAME = 54,
        VIEWITEM9_BG_SPRITE_NAME = 55,
        VIEWITEM9_DESC = 56,
        VIEWITEM10_SPRITE_NAME = 57,
        VIEWITEM10_BG_SPRITE_NAME = 58,
        VIEWITEM10_DESC = 59,
        SHIELD_ENABLE_MSG = 60,
        SHIELD_DISABLE_MSG = 61,
        NOTIFICATION_THUMBNAIL = 62,
        NOTIFICATION_TEXT = 63,
        OPEN_TIME_TITLE = 64,
        OPEN_TIME_DESC = 65,
        LOADING_IMG = 66,
        TIME_UI_CHECK = 67,
    }
    /// <summary>
    /// The three message fields and dungeon_fnt are read as ints; the remaining text fields are
    /// read as strings.
    /// </summary>
    public int inField_dungeon_msg_start;
    public int msg_end;
    public int msg_close;
    public string dungeon_name;
    public string dungeon_difficulty_path;
    public string dungeon_boss_sprite_path;
    public int dungeon_fnt;
    public string dunegeon_species;
    public string dunegeon_weekpoint;
    public string dunegeon_story;
    public string dunegeon_hidden;
    public string party_login_wait;
    public string party_timeout;
    public string player_timeout;
    public string before_boss_appear;
    public string boss_appear;
    public string boss_angry;
    public string boss_grrogy;
    public string gimmick_on;
    public string awake_guardian;
    /// <summary>
    /// Four slots, filled in order from columns 21 to 24.
    /// </summary>
    public string[] gimmick_buffApply = new string[4];
    public string dungeon_timeout_warning;
    public string dungeon_win;
    public string dungeon_lose;
    public string inventory_lack;
    public string dungeon_waitleave;
    /// <summary>
    /// The three view item arrays share one index: slot k in each comes from view item k + 1.
    /// Sprite, background and description for one item therefore sit at the same position in all
    /// three. The length of 10 must match the ten VIEWITEM groups, or the extra writes would throw
    /// IndexOutOfRangeException.
    /// </summary>
    public string[] view_item_sprite = new string[10];
    public string[] view_item_bg_sprite = new string[10];
    public string[] view_item_desc = new string[10];
    public string shield_enable_msg;
    public string shield_disable_msg;

    public string noti_boss_icon_path;
    public string noti_boss_alarm_desc;
    public string open_time_title;
    public string open_time_desc;
    public string party_offline;
    public string dungeon_LoadingIMG;
    /// <summary>
    /// Derived in Parse rather than copied: it is true only when column 67 reads as the integer 1.
    /// </summary>
    public bool time_ui_check;

    public override string reference_code
    {
        get;
        set;
    }

    public override int reference_id
    {
        get;
        set;
    }

    /// <summary>
    /// xml 테이블 데이타 매핑 
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        // Column 0 supplies both the numeric and the text key. This object has no separate dungeon
        // id field, so reference_id is the only place the dungeon id is kept.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEONID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.DUNGEONID);
        inField_dungeon_msg_start = TableParserUtility.GetInt(node, (int)COLUMN.IN_FIELD_DUNGEON_MSG_START);
        msg_end = TableParserUtility.GetInt(node, (int)COLUMN.MSG_END);
        msg_close = TableParserUtility.GetInt(node, (int)COLUMN.MSG_CLOSE);
        dungeon_name = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_NAME);
        // Column 5 (DUNGEON_IMAGE) goes to dungeon_boss_sprite_path and column 6
        // (DUNGEON_DIFFICULTY_IMAGE) goes to dungeon_difficulty_path. These lines follow the
        // column numbers, not the field declaration order.
        dungeon_boss_sprite_path = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_IMAGE);
        dungeon_difficulty_path = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_DIFFICULTY_IMAGE);
        dungeon_fnt = TableParserUtility.GetInt(node, (int)COLUMN.DUNGEON_FNT);
        dunegeon_species = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_SPECIES);
        dunegeon_weekpoint = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_WEEKPOINT);
        dunegeon_story = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_STORY);
        dunegeon_hidden = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_HIDDEN);
        party_login_wait = TableParserUtility.GetString(node, (int)COLUMN.PARTY_LOGIN_WAIT);
        party_timeout = TableParserUtility.GetString(node, (int)COLUMN.PARTY_TIMEOUT);
        player_timeout = TableParserUtility.GetString(node, (int)COLUMN.PLAYER_TIMEOUT);
        before_boss_appear = TableParserUtility.GetString(node, (int)COLUMN.BEFORE_BOSS_APPEAR);
        boss_appear = TableParserUtility.GetString(node, (int)COLUMN.BOSS_APPEAR);
        boss_angry = TableParserUtility.GetString(node, (int)COLUMN.BOSS_ANGRY);
        boss_grrogy = TableParserUtility.GetString(node, (int)COLUMN.BOSS_GRROGY);
        gimmick_on = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_ON);
        awake_guardian = TableParserUtility.GetString(node, (int)COLUMN.AWAKE_GUARDIAN);

        // gimmick_buffApply[k] takes column 21 + k, for k from 0 to 3.
        gimmick_buffApply[0] = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_BUFFAPPLY_1);
        gimmick_buffApply[1] = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_BUFFAPPLY_2);
        gimmick_buffApply[2] = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_BUFFAPPLY_3);
        gimmick_buffApply[3] = TableParserUtility.GetString(node, (int)COLUMN.GIMMICK_BUFFAPPLY_4);

        dungeon_timeout_warning = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_TIMEOUT_WARNING);
        dungeon_win = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_WIN);
        dungeon_lose = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_LOSE);
        inventory_lack = TableParserUtility.GetString(node, (int)COLUMN.INVENTORY_LACK);
        dungeon_waitleave = TableParserUtility.GetString(node, (int)COLUMN.DUNGEON_WAITLEAVE);

        // Each block of three lines fills index n − 1 of the three arrays from columns 30 + 3 × (n
        // − 1), plus 1 and plus 2. View item 10 therefore ends at column 59, just before
        // SHIELD_ENABLE_MSG.
        view_item_sprite[0] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM1_SPRITE_NAME);
        view_item_bg_sprite[0] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM1_BG_SPRITE_NAME);
        view_item_desc[0] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM1_DESC);

        view_item_sprite[1] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM2_SPRITE_NAME);
        view_item_bg_sprite[1] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM2_BG_SPRITE_NAME);
        view_item_desc[1] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM2_DESC);

        view_item_sprite[2] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM3_SPRITE_NAME);
        view_item_bg_sprite[2] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM3_BG_SPRITE_NAME);
        view_item_desc[2] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM3_DESC);

        view_item_sprite[3] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM4_SPRITE_NAME);
        view_item_bg_sprite[3] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM4_BG_SPRITE_NAME);
        view_item_desc[3] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM4_DESC);

        view_item_sprite[4] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM5_SPRITE_NAME);
        view_item_bg_sprite[4] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM5_BG_SPRITE_NAME);
        view_item_desc[4] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM5_DESC);

        view_item_sprite[5] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM6_SPRITE_NAME);
        view_item_bg_sprite[5] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM6_BG_SPRITE_NAME);
        view_item_desc[5] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM6_DESC);

        view_item_sprite[6] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM7_SPRITE_NAME);
        view_item_bg_sprite[6] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM7_BG_SPRITE_NAME);
        view_item_desc[6] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM7_DESC);

        view_item_sprite[7] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM8_SPRITE_NAME);
        view_item_bg_sprite[7] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM8_BG_SPRITE_NAME);
        view_item_desc[7] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM8_DESC);

        view_item_sprite[8] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM9_SPRITE_NAME);
        view_item_bg_sprite[8] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM9_BG_SPRITE_NAME);
        view_item_desc[8] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM9_DESC);

        view_item_sprite[9] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM10_SPRITE_NAME);
        view_item_bg_sprite[9] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM10_BG_SPRITE_NAME);
        view_item_desc[9] = TableParserUtility.GetString(node, (int)COLUMN.VIEWITEM10_DESC);

        // From column 60 onward each column maps to a single field again.
        shield_enable_msg = TableParserUtility.GetString(node, (int)COLUMN.SHIELD_ENABLE_MSG);
        shield_disable_msg = TableParserUtility.GetString(node, (int)COLUMN.SHIELD_DISABLE_MSG);

        noti_boss_icon_path = TableParserUtility.GetString(node, (int)COLUMN.NOTIFICATION_THUMBNAIL);
        noti_boss_alarm_desc = TableParserUtility.GetString(node, (int)COLUMN.NOTIFICATION_TEXT);
        open_time_title = TableParserUtility.GetString(node, (int)COLUMN.OPEN_TIME_TITLE);
        open_time_desc = TableParserUtility.GetString(node, (int)COLUMN.OPEN_TIME_DESC);
        dungeon_LoadingIMG = TableParserUtility.GetString(node, (int)COLUMN.LOADING_IMG);
        // A cell read as 1 gives true; any other value, such as 0 or 2, gives false.
        time_ui_check = TableParserUtility.GetInt(node, (int)COLUMN.TIME_UI_CHECK) == 1 ? true : false;
        // Returns this same object after filling it, so calling Parse again on one instance
        // replaces the earlier row's values. The arrays are reused, not reallocated.
        return this;
    }

	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
