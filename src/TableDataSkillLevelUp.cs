/*
 * Parses one skill-level row into range, cooldown, status, rune, cost and per-hit values, and
 * returns itself. The row is keyed by a second key taken from column 1. Most cells are read at
 * hard-coded positions reaching column 66, and fixed-length arrays are filled from runs or strides
 * of columns. The + and * operators build fresh records that carry over one operand's reference
 * keys, rune IDs and upgradeID.
 */
using System.Xml;

public class TableDataSkillLevelUp<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }
    public int skill_maxLv { get; set; }
    public float range { get; set; }
    public float coolTime { get; set; }
    public int adddmg_per { get; set; }
    public int Isknock { get; set; }
    public int IsknockPer { get; set; }
    public int status_id { get; set; }
    public int status_per { get; set; }
    public int status_lifeTime { get; set; }
    public float status_value { get; set; }
    /// <summary>
    /// Three rune slots are read from columns 12, 13 and 14. The loop uses runeID.Length, so
    /// growing the array would also read column 15, which upgradeID uses.
    /// </summary>
    public int[] runeID = new int[3];
    public int upgradeID { get; set; }
    public int upgrade_skillPoint_value { get; set; }
    public int reset_costType { get; set; }
    public int reset_costValue { get; set; }
    public int return_skillPoint { get; set; }
    public int[] hitCount = new int[5];
    public int[] moveDistance = new int[5];
    public int[] hitAngle = new int[5];
    public int summonObject { get; set; }
    public int apply_target { get; set; }
    public int apply_rune { get; set; }
    public int skill_level_desc { get; set; }
    public int skill_next_level_desc { get; set; }
    
    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);

        // Boxes the parsed int and unboxes it as TWO_KEY. This works when TWO_KEY is int or an
        // int-backed enum, and throws InvalidCastException for any other struct.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 1);
        skill_maxLv = TableParserUtility.GetInt(node, 2);
        range = TableParserUtility.GetFloat(node, 3);
        coolTime = TableParserUtility.GetFloat(node, 4);
        adddmg_per = TableParserUtility.GetInt(node, 5);
        Isknock = TableParserUtility.GetInt(node, 6);
        IsknockPer = TableParserUtility.GetInt(node, 7);
        status_id = TableParserUtility.GetInt(node, 8);
        status_per = TableParserUtility.GetInt(node, 9);
        status_lifeTime = TableParserUtility.GetInt(node, 10);
        status_value = TableParserUtility.GetFloat(node, 11);
        for (int i = 0; i < runeID.Length; i++)
        {
            runeID[i] = TableParserUtility.GetInt(node, 12 + i);
        }
        upgradeID = TableParserUtility.GetInt(node, 15);
        upgrade_skillPoint_value = TableParserUtility.GetInt(node, 16);
        reset_costType = TableParserUtility.GetInt(node, 17);
        reset_costValue = TableParserUtility.GetInt(node, 18);
        return_skillPoint = TableParserUtility.GetInt(node, 19);
        // Hit data has a stride of three columns: hit k reads its angle at 21+3k and its count at
        // 22+3k. So hit 0 uses columns 21 and 22, and hit 4 uses 33 and 34.
        hitCount[0] = TableParserUtility.GetInt(node, 22);
        hitCount[1] = TableParserUtility.GetInt(node, 25);
        hitCount[2] = TableParserUtility.GetInt(node, 28);
        hitCount[3] = TableParserUtility.GetInt(node, 31);
        hitCount[4] = TableParserUtility.GetInt(node, 34);
        hitAngle[0] = TableParserUtility.GetInt(node, 21);
        hitAngle[1] = TableParserUtility.GetInt(node, 24);
        hitAngle[2] = TableParserUtility.GetInt(node, 27);
        hitAngle[3] = TableParserUtility.GetInt(node, 30);
        hitAngle[4] = TableParserUtility.GetInt(node, 33);
        // Five values come from the contiguous columns 43 to 47: i=0 reads 43 and i=4 reads 47.
        for (int i = 0; i < moveDistance.Length; i++)
            moveDistance[i] = TableParserUtility.GetInt(node, 43 + i);
        // The tail fields sit at fixed, non-adjacent columns 58, 60, 61, 65 and 66.
        summonObject = TableParserUtility.GetInt(node, 58);
        apply_target = TableParserUtility.GetInt(node, 60);
        apply_rune = TableParserUtility.GetInt(node, 61);
        skill_level_desc = TableParserUtility.GetInt(node, 65);
        skill_next_level_desc = TableParserUtility.GetInt(node, 66);

        return this;
    }
    
    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Returns a new record with b's reference keys, two_key, rune IDs and upgradeID, and every
    /// other member keeps its default. The rune IDs are copied element by element into the new
    /// instance's own array, so later edits to b's array do not show in the result.
    /// </summary>
    public static TableDataSkillLevelUp<TWO_KEY> operator +(TableDataSkillLevelUp<TWO_KEY> a, TableDataSkillLevelUp<TWO_KEY> b)
    {
        TableDataSkillLevelUp<TWO_KEY> returnData = new TableDataSkillLevelUp<TWO_KEY>();
        returnData.reference_id = b.reference_id;
        returnData.reference_code = b.reference_code;
        returnData.two_key = b.two_key;
        for (int i = 0; i < returnData.runeID.Length; i++) returnData.runeID[i] = b.runeID[i];
        returnData.upgradeID = b.upgradeID;

        return returnData;
    }

    /// <summary>
    /// Returns a new record with a's reference keys, rune IDs and upgradeID. two_key and all other
    /// members stay at their defaults, and the rune IDs again go into a separate array.
    /// </summary>
    public static TableDataSkillLevelUp<TWO_KEY> operator *(TableDataSkillLevelUp<TWO_KEY> a, int b)
    {
        TableDataSkillLevelUp<TWO_KEY> returnData = new TableDataSkillLevelUp<TWO_KEY>();
        returnData.reference_id = a.reference_id;
        returnData.reference_code = a.reference_code;
        for (int i = 0; i < returnData.runeID.Length; i++) returnData.runeID[i] = a.runeID[i];
        returnData.upgradeID = a.upgradeID;

        return returnData;
    }
}
