/*
 * Turns one stage row into a TableDataStageEvent. Scalar columns are read at fixed indices, and
 * several fixed-size repeated groups are read at offsets from a base column. The group sizes come
 * from the MAX_* constants, which also size the arrays when the instance is created, so each array
 * has room for its loop. Parse converts the mode column text into eStageModeType through
 * ParsingModeType and returns the same instance; the XML overload only returns it.
 */
using System.Xml;

public class TableDataStageEvent : ITableData
{
	public    string ingame_uptheme;
	public    string ingame_downtheme;
	public    int    fn_mon_id;
	/// <summary>
	/// These arrays are created with the instance and sized by the MAX_* constants, so Parse writes
	/// into them rather than allocating new ones; parsing again into the same object overwrites
	/// their contents in place.
	/// </summary>
	public    int[]  enemy_id = new int[TableDataStageEvent.MAX_ENEMY];
	public    int[]  ui_reward_type = new int[ TableDataStageEvent.MAX_UI_REWARD ];
	public    string[]  ui_reward_id = new string[ TableDataStageEvent.MAX_UI_REWARD ];
	public    string[]  drop_item_sprite = new string[TableDataStageEvent.MAX_DROP_ITEM ];
	public    string[]  setpSound = new string[TableDataStageEvent.MAX_STEP_SOUND];

	public TableDataStageEvent()
	{
	}

	public override int reference_id
	{
		get;
		set;
	}

	public override string reference_code
	{
		get;
		set;
	}

	public int stageid
	{
		get;
		set;
	}

	public int theme
	{
		get;
		set;
	}

	public int stage
	{
		get;
		set;
	}

	public string theme_title
	{
		get;
		set;
	}

	public string theme_story
	{
		get;
		set;
	}

	public string stage_name
	{
		get;
		set;
	}

	public int id_stageicon
	{
		get;
		set;
	}

	public string stage_type
	{
		get;
		set;
	}

	public string scene_name
	{
		get;
		set;
	}

	public string event_prefab_name
	{
		get;
		set;
	}

	public string monster_table
	{
		get;
		set;
	}

	public int cost
	{
		get;
		set;
	}

	public eStageModeType mode_type
	{
		get;
		set;
	}

	public int stage_difficult
	{
		get;
		set;
	}
	
    public string drop_info_desc
    {
        get;
        set;
    }

	public int nextstageid
	{
		get;
		set;
	}

	/// <summary>
	/// Each constant sets both an array's length and how many consecutive columns Parse reads from
	/// that group's fixed base index. The later groups do not move, so raising a count can overlap
	/// the next group: MAX_ENEMY 6 reads columns 20–25, while 7 would also read 26, which is
	/// C_REWARDTYPE.
	/// </summary>
	public const int MAX_ENEMY = 6;
	public const int MAX_UI_REWARD = 10;
	public const int MAX_DROP_ITEM = 3;
	public const int MAX_STEP_SOUND = 3;

	/// <summary>
	/// C_INDEX_CODE aliases C_INDEX, so reference_id and reference_code both come from column 0.
	/// Only the first column of each repeated group is listed here; the loops in Parse compute the
	/// rest from these bases.
	/// </summary>
	private enum COLUMN
	{
        C_INDEX = 0,
        C_INDEX_CODE = COLUMN.C_INDEX,
        C_STAGE_TYPE = 1,               //stage type     //던전, 이벤트, 레이드 여부
        C_STAGEID = 2,                  //스테이지    
        C_THEME = 3,                    //테마    
        C_STAGE = 4,                    //stage    
        C_THEME_TITLE = 5,              //테마 제목    
        C_THEME_STORY = 6,              //테마 내용    
        C_STAGE_NAME = 7,               //stage name    
        C_ID_STAGE_ICON = 8,            //stage icon id    
        C_SCENE_NAME = 9,               //scene name    
        C_EVENT_PREFAB_NAME = 10,       //event_prefab_name    
        C_MONSTER_TABLE = 11,           //monster_table    
        C_COST = 12,                    //입장 비용(스테미너)
        C_MODE_TYPE = 13,               //모드 타입

        C_INGAME_UPTHEME = 14,          //인게임 상단 테마
        C_INGAME_DOWNTHEME = 15,        //인게임 하단 테마
        C_FN_MON_ID = 16,               //중간 포탈 몬스터 아이디
        C_STAGE_DIFFICULT = 17,         //stage 난이도

        C_ENEMYID = 20,                 // 등장몬스터
        C_REWARDTYPE = 26,              //보상 타입
        C_REWARDID = 27,                //보상 ID

        C_DROP_ITEM_SPRITE = 46,        //드랍 아이템
        C_DROP_INFO_DESC = 49,          //드랍 정보 설명
        C_NEXTSTAGE = 50,				//다음 스테이지
        C_STEP_SOUND = 51,				//스테이지 진행시 해당 스테이지의 사운드
        MAX = 52
	}

	public override ITableData Parse (string[] node)
	{
		reference_id = TableParserUtility.GetInt (node, (int)COLUMN.C_INDEX);
		reference_code = TableParserUtility.GetString (node, (int)COLUMN.C_INDEX_CODE);

		stageid = TableParserUtility.GetInt (node, (int)COLUMN.C_STAGEID);
		theme = TableParserUtility.GetInt (node, (int)COLUMN.C_THEME);
		stage = TableParserUtility.GetInt (node, (int)COLUMN.C_STAGE);
		theme_title = TableParserUtility.GetString (node, (int)COLUMN.C_THEME_TITLE);
		theme_story = TableParserUtility.GetString (node, (int)COLUMN.C_THEME_STORY);
		stage_name = TableParserUtility.GetString (node, (int)COLUMN.C_STAGE_NAME);
		id_stageicon = TableParserUtility.GetInt (node, (int)COLUMN.C_ID_STAGE_ICON);
		stage_type = TableParserUtility.GetString (node, (int)COLUMN.C_STAGE_TYPE);
		scene_name = TableParserUtility.GetString (node, (int)COLUMN.C_SCENE_NAME);
		event_prefab_name = TableParserUtility.GetString (node, (int)COLUMN.C_EVENT_PREFAB_NAME);
		monster_table = TableParserUtility.GetString (node, (int)COLUMN.C_MONSTER_TABLE);
		cost = TableParserUtility.GetInt (node, (int)COLUMN.C_COST);
		// The mode column holds text, and ParsingModeType maps it to the enum.
		mode_type = ParsingModeType (TableParserUtility.GetString (node, (int)COLUMN.C_MODE_TYPE));
		ingame_uptheme = TableParserUtility.GetString (node, (int)COLUMN.C_INGAME_UPTHEME);
		ingame_downtheme = TableParserUtility.GetString (node, (int)COLUMN.C_INGAME_DOWNTHEME);
		fn_mon_id = TableParserUtility.GetInt (node, (int)COLUMN.C_FN_MON_ID);
		stage_difficult = TableParserUtility.GetInt (node, (int)COLUMN.C_STAGE_DIFFICULT);

		for(int i = 0; i < MAX_ENEMY; i++)
		{
			// Enemy i is at column 20 + i, so the six enemies occupy columns 20 through 25.
			enemy_id[i] = TableParserUtility.GetInt (node, (int)COLUMN.C_ENEMYID + i);
		}
		for(int i = 0; i < MAX_UI_REWARD; ++i)
		{
            // Reward types and ids alternate. Pair i uses columns 26 + 2i and 27 + 2i, so i = 0
            // reads 26/27 and i = 9 reads 44/45.
            ui_reward_type[i] = TableParserUtility.GetInt(node, (int)COLUMN.C_REWARDTYPE + i * 2);
            ui_reward_id[i] = TableParserUtility.GetString(node, (int)COLUMN.C_REWARDID + i * 2);
		}
        for (int i = 0; i < MAX_DROP_ITEM; ++i)
		{
            // The drop sprites are at columns 46, 47 and 48, just before the description at 49.
            drop_item_sprite[i] = TableParserUtility.GetString(node, (int)COLUMN.C_DROP_ITEM_SPRITE + i);
		}

        drop_info_desc = TableParserUtility.GetString(node, (int)COLUMN.C_DROP_INFO_DESC);
		nextstageid = TableParserUtility.GetInt (node, (int)COLUMN.C_NEXTSTAGE);
		// The step sounds start at column 51 and run for setpSound.Length columns, which is 51 to
		// 53 with MAX_STEP_SOUND at 3.
		for(int i = 0; i < setpSound.Length; ++i)
		{
			setpSound[i] = TableParserUtility.GetString(node,(int)COLUMN.C_STEP_SOUND + i);
		}

		return this;
	}

	/**
	 * @brief eStageModeType 으로 파싱.
	 * @param string type_
	 * @return eStageModeType
	 */
    private eStageModeType ParsingModeType(string type_)
    {
        // Starts at Normal, so any text other than the two exact, case-sensitive matches yields
        // Normal, including an empty string or null. For example, "time" gives TimeAttack but
        // "Time" gives Normal.
        eStageModeType type = eStageModeType.Normal;

        if (type_ == "defence")
        {
            type = eStageModeType.SealStone;
        }
        else if (type_ == "time")
        {
            type = eStageModeType.TimeAttack;
        }

        return type;
    }

	/// <summary>
	/// Returns the instance unchanged; no field is read from the XML node.
	/// </summary>
	public override ITableData Parse (XmlNode node)
	{
		return this;
	}
}
