/// <summary>
/// Turns one row of string cells into a job step record stored under two keys. Column 0 fills
/// reference_id, reference_code and two_key_start, and column 1 fills step, two_key_end and
/// two_key. two_key boxes the parsed int and unboxes it as TWO_KEY, which works only for int or an
/// int-backed enum; any other struct throws InvalidCastException. Parse rebuilds its four lists on
/// each call. Status and value pairs come from interleaved columns (i = 2 gives 17 and 18), five
/// active and then five passive skills from columns 21 to 30, and the charge cool time from 31. The
/// XML overload assigns nothing.
/// </summary>
public class TableDataJobStep<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{

	public override string reference_code { get; set; }

	//KEY
	public override int reference_id { get; set; }

	public override TWO_KEY two_key { get; set; }
	public override int two_key_start { get; set; }
	public override int two_key_end { get; set; }

	public int step { get; set; }
	public string stepName { get; set; }
	public string stepIcon { get; set; }
	public int stepEffect { get; set; }
	public int unlockLevel { get; set; }
	public int unlockQuestID { get; set; }
	public int normalAttackCount { get; set; }
	public int chargeAttackCombo { get; set; }
	public int specialActionID { get; set; }
	public string stepDesc { get; set; }
	public string stepStatusDesc { get; set; }
	public string stepSpecialActionDesc { get; set; }

	public System.Collections.Generic.List<int> status;
	public System.Collections.Generic.List<int> statusValue;
	public System.Collections.Generic.List<int> unlockActiveSkill;
	public System.Collections.Generic.List<int> unlockPassiveSkill;

	public float ChargeCoolTime { get; set; }



	public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

		two_key_start = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		two_key_end = TableParserUtility.GetInt(node, (int)COLUMN.STEP);

		two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.STEP);

		step = TableParserUtility.GetInt(node, (int)COLUMN.STEP);
		stepName = TableParserUtility.GetString(node, (int)COLUMN.STEP_NAME);
		stepDesc = TableParserUtility.GetString(node, (int)COLUMN.JOB_STEP_DESC);
		stepStatusDesc = TableParserUtility.GetString(node, (int)COLUMN.ADD_STATUS_DESC);
		stepSpecialActionDesc = TableParserUtility.GetString(node, (int)COLUMN.ADD_SPECIAL_ACTION_DESC);
		stepIcon = TableParserUtility.GetString(node, (int)COLUMN.STEP_ICON);
		stepEffect = TableParserUtility.GetInt(node, (int)COLUMN.STEP_EFFECT);
		unlockLevel = TableParserUtility.GetInt(node, (int)COLUMN.UNLOCK_LEVEL);
		unlockQuestID = TableParserUtility.GetInt(node, (int)COLUMN.UNLOCK_QUEST_ID);
		normalAttackCount = TableParserUtility.GetInt(node, (int)COLUMN.NORMAL_ATTACK_COUNT);
		chargeAttackCombo = TableParserUtility.GetInt(node, (int)COLUMN.CHARGE_ATTACK_COMBO);
		specialActionID = TableParserUtility.GetInt(node, (int)COLUMN.SPECIAL_ACTION_ID);

		status = new System.Collections.Generic.List<int>();
		statusValue = new System.Collections.Generic.List<int>();

		for (int i = 0; i < 4 ; i++)
		{
			status.Add(TableParserUtility.GetInt(node, (int)COLUMN.ADD_STATUS_01 + (i * 2)));
			statusValue.Add(TableParserUtility.GetInt(node, (int)COLUMN.ADD_STATUS_VALUE_01 + (i * 2)));
		}

		unlockActiveSkill = new System.Collections.Generic.List<int>();
		unlockPassiveSkill = new System.Collections.Generic.List<int>();

		for (int i = 0; i < 5; i++)
		{
			unlockActiveSkill.Add(TableParserUtility.GetInt(node, (int)COLUMN.UNLOCK_ACTIVE_SKILL_01 + i));
			unlockPassiveSkill.Add(TableParserUtility.GetInt(node, (int)COLUMN.UNLOCK_PASSIVE_SKILL_01 + i));
		}
		ChargeCoolTime = TableParserUtility.GetFloat(node, (int)COLUMN.CHARGE_COOL_TIME);


		return this;
	}
	public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
	{
		return this;
	}


	private enum COLUMN
	{
		INDEX = 0,
		STEP,
		STEP_NAME,
		STEP_ICON,
		STEP_EFFECT,
		UNLOCK_LEVEL,
		UNLOCK_QUEST_ID,
		NORMAL_ATTACK_COUNT,
		CHARGE_ATTACK_COMBO,
		SPECIAL_ACTION_ID,
		JOB_STEP_DESC,
		ADD_STATUS_DESC,
		ADD_SPECIAL_ACTION_DESC,
		ADD_STATUS_01 ,
		ADD_STATUS_VALUE_01,
		ADD_STATUS_02 ,
		ADD_STATUS_VALUE_02,
		ADD_STATUS_03 ,
		ADD_STATUS_VALUE_03,
		ADD_STATUS_04 ,
		ADD_STATUS_VALUE_04,
		UNLOCK_ACTIVE_SKILL_01,
		UNLOCK_ACTIVE_SKILL_02,
		UNLOCK_ACTIVE_SKILL_03,
		UNLOCK_ACTIVE_SKILL_04,
		UNLOCK_ACTIVE_SKILL_05,
		UNLOCK_PASSIVE_SKILL_01,
		UNLOCK_PASSIVE_SKILL_02,
		UNLOCK_PASSIVE_SKILL_03,
		UNLOCK_PASSIVE_SKILL_04,
		UNLOCK_PASSIVE_SKILL_05,
		CHARGE_COOL_TIME,
	}
}
