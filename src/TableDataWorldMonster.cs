/*
 * Fills one monster definition from a wide row of column strings: names, type and attack values,
 * speeds, level, resistances, three skill ids, class, side, animation and movement flags, display
 * assets, grab distance and two weak attributes. The COLUMN enum names only the columns this
 * record uses, so Parse jumps across the row by index and never touches the gaps between them.
 */
using System.Xml;

public class TableDataWorldMonster : ITableData 
{
	/// <summary>
	/// Indices run up to 117, and the weakAttribute loop reads one column past that, column 118.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		PREFABNAME = 1,
		LOCALNAME = 2,
		KORNAME = 3,
		MONSTERTYPE = 4,
		ATTACKTYPE = 5,
		WALKSPEED = 12,
		MOVESPEED = 13,
		LEVEL = 18,
		ATTACKSPEED = 22,
		IMMUNE = 33,
		RESISTRATE_KNOCKBACK = 35, 
		RESISTRATE_KNOCKOUT = 36, 
		RESISTRATE_KNOCKAIR = 37,
		/// <summary>
		/// Skill ids sit four columns apart, at 40, 44 and 48; the columns in between are not read.
		/// </summary>
		SKILLID1 = 40,
		SKILLID2 = 44,
		SKILLID3 = 48,
		MONSTERCLASS = 61,
		NORMALATTACKID = 62,
		SIDETYPE = 70,
		EXCEPTIONTYPE = 71,
		ANIMSTATETYPE = 72,
		MONSTERSUBCLASS = 73,
		MATERIALNAME = 74,
		MOVEABLE = 75,
		KNOCKABLE = 77,
		ELEMENT_SPRITE_NAME = 86,
		TRIBE_TEXT = 87,
		THUMBNAIL = 104,
		FX_APPEAR_NAME = 105,
		FX_DIE_NAME = 106,
		GRAB_DISTANCE = 112,
		WEAKATTRIBUTE = 117,
	}
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	
	public string prefabName;
	public string localizeName;
	public string korName;
	public int monsterType;
	public int attackType;
	public float walkspeed;
	public float movespeed;
	public int immuneRate;
	public int resistRate_knockback;
	public int resistRate_knockout;
	public int resistRate_knockair;
	public float attackspeed;
	/// <summary>
	/// Skill ids are kept as strings and not parsed to int.
	/// </summary>
	public string skillid1;
	public string skillid2;
	public string skillid3;
	public int monsterclass;
	public int normalattackid;
	public int sideType;
	public int exceptionType;
	public int level;
	public int animstateType;
	public int monstersubclass;
	public string materialname;
	/// <summary>
	/// movable and knockable are stored as ints from columns 75 and 77.
	/// </summary>
	public int movable;
	public int knockable;
	public string element_sprite_name;
	public string tribe_text;
	public string thumbnail_path;
	public string fx_appear_path;
	public string fx_die_path;
	public float grabDistance;
	/// <summary>
	/// Two slots are allocated with the instance; Parse overwrites both each time it runs.
	/// </summary>
	public string[] weakAttribute = new string[2];
	
	public override ITableData Parse(string[] node)
	{
		// Fields are assigned in a different order from their column numbers, for example level
		// (column 18) after animstateType (column 72). Each read is independent, so the order has
		// no effect.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		
		prefabName = TableParserUtility.GetString(node, (int)COLUMN.PREFABNAME);
		localizeName = TableParserUtility.GetString(node, (int)COLUMN.LOCALNAME);
		korName = TableParserUtility.GetString(node, (int)COLUMN.KORNAME);			
		monsterType = TableParserUtility.GetInt(node, (int)COLUMN.MONSTERTYPE);		
		attackType = TableParserUtility.GetInt(node, (int)COLUMN.ATTACKTYPE);		
		walkspeed = TableParserUtility.GetFloat(node, (int)COLUMN.WALKSPEED);
		movespeed = TableParserUtility.GetFloat(node, (int)COLUMN.MOVESPEED);
		immuneRate = TableParserUtility.GetInt(node, (int)COLUMN.IMMUNE);
		resistRate_knockback = TableParserUtility.GetInt(node, (int)COLUMN.RESISTRATE_KNOCKBACK);
		resistRate_knockout = TableParserUtility.GetInt(node, (int)COLUMN.RESISTRATE_KNOCKOUT);
		resistRate_knockair	= TableParserUtility.GetInt(node, (int)COLUMN.RESISTRATE_KNOCKAIR);
		attackspeed = TableParserUtility.GetFloat(node, (int)COLUMN.ATTACKSPEED);
		skillid1 = TableParserUtility.GetString(node, (int)COLUMN.SKILLID1);
		skillid2 = TableParserUtility.GetString(node, (int)COLUMN.SKILLID2);
		skillid3 = TableParserUtility.GetString(node, (int)COLUMN.SKILLID3);
		monsterclass = TableParserUtility.GetInt(node, (int)COLUMN.MONSTERCLASS);
		normalattackid = TableParserUtility.GetInt(node, (int)COLUMN.NORMALATTACKID);
		sideType = TableParserUtility.GetInt(node, (int)COLUMN.SIDETYPE);
		exceptionType = TableParserUtility.GetInt(node, (int)COLUMN.EXCEPTIONTYPE);
		animstateType = TableParserUtility.GetInt(node, (int)COLUMN.ANIMSTATETYPE);
		level = TableParserUtility.GetInt(node, (int)COLUMN.LEVEL);
		monstersubclass				= TableParserUtility.GetInt(node, (int)COLUMN.MONSTERSUBCLASS);		
		materialname = TableParserUtility.GetString(node, (int)COLUMN.MATERIALNAME);
		movable = TableParserUtility.GetInt(node, (int)COLUMN.MOVEABLE);
		knockable = TableParserUtility.GetInt(node, (int)COLUMN.KNOCKABLE);
		element_sprite_name = TableParserUtility.GetString(node, (int)COLUMN.ELEMENT_SPRITE_NAME);
		tribe_text = TableParserUtility.GetString(node, (int)COLUMN.TRIBE_TEXT);
		thumbnail_path = TableParserUtility.GetString(node, (int)COLUMN.THUMBNAIL);
		fx_appear_path = TableParserUtility.GetString(node, (int)COLUMN.FX_APPEAR_NAME);
		fx_die_path = TableParserUtility.GetString(node, (int)COLUMN.FX_DIE_NAME);
		grabDistance = TableParserUtility.GetFloat(node, (int)COLUMN.GRAB_DISTANCE);
		
		// The loop bound is the array length, so with 2 slots weakAttribute[0] reads column 117
		// and weakAttribute[1] reads column 118; enlarging the array reads further consecutive
		// columns.
		for(int i = 0; i < weakAttribute.Length; ++i)
		{
			weakAttribute[i] = TableParserUtility.GetString(node, (int)COLUMN.WEAKATTRIBUTE + i);
		}
		
		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		// The XML overload reads nothing and returns the same instance.
		return this;
	}
}
