/// <summary>
/// Holds one row of a per-character table: names, a level limit, asset paths, speeds, action ids,
/// skill gauges, inventory and warehouse sizes and a default status. Parse(string[]) reads each
/// cell at the position the private COLUMN enum gives and fills skillSlot_unlockLv from three
/// adjacent cells. The enum's explicit values leave some column positions unread. The XML overload
/// returns the instance untouched.
/// </summary>
public class TableDataBaseCharacter : ITableData
{
    // Character ids of the four classes (E_CHARACTER).
    public const int KNIGHT_MALE = (int)E_CHARACTER.LONG_SWARD, KNIGHT_FEMALE = (int)E_CHARACTER.Macho, ARCHER = (int)E_CHARACTER.BOW, WIZARD = (int)E_CHARACTER.SORCERER;

    /// <summary>
    /// Allocated once with three slots, one per skill slot, which Parse overwrites in place from
    /// cells 6 to 8.
    /// </summary>
    public int[] skillSlot_unlockLv = new int[3];

	public TableDataBaseCharacter()
	{
		
	}

	#region ITableData implements 
	override public string reference_code
	{
		get;
		set;
	}

	override public int reference_id
	{
		get;
		set;
	}


	public string name_eng
	{
		get;
		set;
	}

	public string name_kor
	{
		get;
		set;
	}
	
	public int baseWeaponIndex
	{
		get;
		set;
	}
	public int limiteLevel
	{
		get;
		set;
	}

	public string spritePath
	{
		get;
		set;
	}
	public string outgameprefabPath 
	{
		get;
		set;
	}
	public string ingameprefabPath 
	{
		get;
		set;
	}
	public int default_stage
	{
		get;
		set;
	}
	public float base_move_speed 
	{
		get;
		set;
	}

	public float base_attack_speed
    {
        get;
        set;
    }

	public int skillPoint_buyLimit
	{
		get;
		set;
	}
	
	public string demonForm_sprite
	{
		get;
		set;
	}

	public int attackStart_ID
	{
		get;
		set;
	}

	public int specialActionID
	{
		get;
		set;
	}

	public string animatorController
	{
		get;
		set;
	}

	public int chargeAttackID
	{
		get;
		set;
	}

	public int demonformID
	{
		get;
		set;
	}

	public int skillslot1_power_gauge
	{
		get;
		set;
	}

	public int skillslot2_power_gauge 
	{
		get;
		set;
	}

	public int skillslot3_power_gauge 
	{
		get;
		set;
	}

	public int transform_gauge 
	{
		get;
		set;
	}

	public int bTypeAttackStartID
	{
		get;
		set;
	}

	public int inven_init 
	{
		get;
		set;
	}

	public int inven_limit 
	{
		get;
		set;
	}

	public string fath_spritename_long
	{
		get;
		set;
	}

	public string fath_spritename_short
	{
		get;
		set;
	}

	public string fath_spritename_icon
	{
		get;
		set;
	}

	public int leader_skill_id 
	{
		get;
		set;
	}

	public int default_status_id 
	{
		get;
		set;
	}

	public int default_status_value 
	{
		get;
		set;
	}

	public int warehouse_int 
	{
		get;
		set;
	}

	public int warehouse_limit 
	{
		get;
		set;
	}

	override public ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	
	override public ITableData Parse(string[] node)
	{
		// ID and ID_CODE are both 0 in the enum, so the code and the id are the text and the
		// number of the same first cell.
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);

		name_eng = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
		name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
		baseWeaponIndex = TableParserUtility.GetInt(node, (int)COLUMN.BASE_WEAPON_INDEX);
		limiteLevel = TableParserUtility.GetInt(node, (int)COLUMN.LIMITE_LEVEL);
		skillPoint_buyLimit = TableParserUtility.GetInt(node,(int)COLUMN.SKILLPOINT_BUY_LIMIT);
		// Reads SKILL_PAGE_NEED_LEVEL_1 plus i, so slot 0 takes cell 6, slot 1 cell 7 and slot 2
		// cell 8. The three enum members must stay adjacent, and the bound of 3 must match the
		// array length or the write goes out of range.
		for (int i = 0; i < 3; i++)
		{
			skillSlot_unlockLv[i] = TableParserUtility.GetInt(node,(int)COLUMN.SKILL_PAGE_NEED_LEVEL_1 + i);
		}
		spritePath = TableParserUtility.GetString(node, (int)COLUMN.SPIRTEPATH);
		outgameprefabPath = TableParserUtility.GetString(node, (int)COLUMN.OUTGAME_PREFABPATH);
		ingameprefabPath = TableParserUtility.GetString(node, (int)COLUMN.INGAME_PREFABPATH);
		default_stage = TableParserUtility.GetInt(node, (int)COLUMN.DEFAULT_STAGE);
		// Both speeds are read with GetFloat; the other numeric cells use GetInt.
		base_move_speed = TableParserUtility.GetFloat(node, (int)COLUMN.BASE_MOVE_SPEED);
		base_attack_speed = TableParserUtility.GetFloat(node, (int)COLUMN.BASE_ATTACK_SPEED);
		demonForm_sprite = TableParserUtility.GetString(node, (int)COLUMN.DEMONFORM_SPRITE);
		attackStart_ID = TableParserUtility.GetInt(node, (int)COLUMN.ATTACKSTART_ID);
		specialActionID = TableParserUtility.GetInt(node, (int)COLUMN.SPECIAL_ACTION_ID);
		animatorController = TableParserUtility.GetString(node, (int)COLUMN.ANIMATION_CONTROLLER_PATH);
		// Several properties read cells whose enum names differ from theirs: chargeAttackID reads
		// ATTACK_ID, demonformID reads FUMMON_FORM_POINTER, transform_gauge reads CHARACTER_GAUGE,
		// inven_init and inven_limit read INITIAL_INVENTORY and MAX_INVENTORY, and warehouse_int
		// reads WAREHOUSE_INIT.
		chargeAttackID = TableParserUtility.GetInt(node, (int)COLUMN.ATTACK_ID);
		demonformID = TableParserUtility.GetInt(node, (int)COLUMN.FUMMON_FORM_POINTER);
		skillslot1_power_gauge = TableParserUtility.GetInt(node, (int)COLUMN.SKILL_1_POWER_GAUGE);
		skillslot2_power_gauge = TableParserUtility.GetInt(node, (int)COLUMN.SKILL_2_POWER_GAUGE);
		skillslot3_power_gauge = TableParserUtility.GetInt(node, (int)COLUMN.SKILL_3_POWER_GAUGE);
		transform_gauge = TableParserUtility.GetInt(node, (int)COLUMN.CHARACTER_GAUGE);
		bTypeAttackStartID = TableParserUtility.GetInt(node, (int)COLUMN.BTYPEATTACKSTART_ID);
		inven_init = TableParserUtility.GetInt(node, (int)COLUMN.INITIAL_INVENTORY);
		inven_limit = TableParserUtility.GetInt(node, (int)COLUMN.MAX_INVENTORY);
		fath_spritename_long = TableParserUtility.GetString(node, (int)COLUMN.FATH_SPRITENAME_LONG);
		fath_spritename_short = TableParserUtility.GetString(node, (int)COLUMN.FATH_SPRITENAME_SHORT);
		fath_spritename_icon = TableParserUtility.GetString(node, (int)COLUMN.FATH_SPRITENAME_ICON);
		leader_skill_id = TableParserUtility.GetInt(node, (int)COLUMN.LEADER_SKILL);
		default_status_id = TableParserUtility.GetInt(node, (int)COLUMN.DEFAULT_STATUS_ID);
		default_status_value = TableParserUtility.GetInt(node, (int)COLUMN.DEFAULT_STATUS_VALUE);
		warehouse_int = TableParserUtility.GetInt(node, (int)COLUMN.WAREHOUSE_INIT);
		warehouse_limit = TableParserUtility.GetInt(node, (int)COLUMN.WAREHOUSE_LIMIT);

		return this;
	}
	#endregion ITableData implements

	/// <summary>
	/// A member without a value counts on from the one before it, so NAME_ENG is 1 after the two
	/// zeros and ATTACKSTART_ID is 16. Explicit values then jump to 20, 26, 32, 37 and 45, so cells
	/// 17 to 19, 21 to 25, 29 to 31, 36 and 44 are never read. Inserting a member shifts only the
	/// implicit members up to the next explicit value.
	/// </summary>
	private enum COLUMN
	{
		ID = 0,
		ID_CODE = 0,
		NAME_ENG,
		NAME_KOR,
		BASE_WEAPON_INDEX,
		LIMITE_LEVEL,
		SKILLPOINT_BUY_LIMIT,
		SKILL_PAGE_NEED_LEVEL_1,
		SKILL_PAGE_NEED_LEVEL_2,
		SKILL_PAGE_NEED_LEVEL_3,
		SPIRTEPATH,
		OUTGAME_PREFABPATH,
		INGAME_PREFABPATH,
		DEFAULT_STAGE,
		BASE_MOVE_SPEED,
		BASE_ATTACK_SPEED,
		DEMONFORM_SPRITE,
		ATTACKSTART_ID,
		SPECIAL_ACTION_ID = 20,
		ANIMATION_CONTROLLER_PATH = 26,
		ATTACK_ID,
		FUMMON_FORM_POINTER,
		SKILL_1_POWER_GAUGE = 32,
		SKILL_2_POWER_GAUGE,
		SKILL_3_POWER_GAUGE,
		CHARACTER_GAUGE,
		BTYPEATTACKSTART_ID = 37,
		INITIAL_INVENTORY,
		MAX_INVENTORY,
		FATH_SPRITENAME_LONG,
		FATH_SPRITENAME_SHORT,
		FATH_SPRITENAME_ICON,
		LEADER_SKILL,
		DEFAULT_STATUS_ID = 45,
		DEFAULT_STATUS_VALUE,
		WAREHOUSE_INIT,
		WAREHOUSE_LIMIT,
	}
}
