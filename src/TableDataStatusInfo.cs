/*
 * Holds one row of a character status table keyed by a second struct key, and lets rows be
 * combined with +. Parse copies names and keys from the first columns. It gathers every column
 * from index 4 onward as floats in lst_status, then reads base attributes and two Status_Info
 * values back out of that list by position. The + operator builds a fresh instance from the right
 * side's keys and names plus summed stats. It accepts a null left side, so a running total can
 * start from null.
 */
using System.Collections.Generic;
using System.Xml;

public class TableDataStatusInfo<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    /// <summary>
    /// lst_status[k] holds column k + 4. Parse appends to this list, so it expects the list to
    /// start empty.
    /// </summary>
    public List<float> lst_status = new List<float>();
    /// <summary>
    /// Parse fills only maxAttackDamage and maxCriticalDamage, while the + operator sums all eleven
    /// of its fields.
    /// </summary>
    public Status_Info status = new Status_Info();

    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }

    public string name_eng { get; set; }
    public string name_Kor { get; set; }
    public int baseWeapone { get; set; }
    public int levelLimit { get; set; }
    public int lvUp_IncreasePoint { get; set; }
    public int strength { get; set; }
    public int dexterity { get; set; }
    public int intelligence { get; set; }
    public int vital { get; set; }
    public int attack_damage_max { get; set; }
    public int status_point { get; set; }
    public int skill_point { get; set; }
    public int up_strength { get; set; }
    public int up_dexterity { get; set; }
    public int up_intelligence { get; set; }
    public int up_vital { get; set; }
    public int pvp_attack_rate { get; set; }
    public int pvp_defence_rate { get; set; }
    public int reset_status_cost_value { get; set; }
    public int reset_status_cost_type { get; set; }

    public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
    {
        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        name_eng = TableParserUtility.GetString(node, 1);
        name_Kor = TableParserUtility.GetString(node, 2);
        // Unboxing the boxed int succeeds only when TWO_KEY is int; any other struct type throws
        // InvalidCastException here.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 3);

        for (int column = 4; column < node.Length; column++)
        {
            lst_status.Add(TableParserUtility.GetFloat(node, column));
        }

        attack_damage_max = TableParserUtility.GetInt(node, 8);
        status_point = TableParserUtility.GetInt(node, 10);
        skill_point = TableParserUtility.GetInt(node, 13);
        up_strength = TableParserUtility.GetInt(node, 17);
        up_dexterity = TableParserUtility.GetInt(node, 18);
        up_intelligence = TableParserUtility.GetInt(node, 19);
        up_vital = TableParserUtility.GetInt(node, 20);
        pvp_attack_rate = TableParserUtility.GetInt(node, 21);
        pvp_defence_rate = TableParserUtility.GetInt(node, 22);
        reset_status_cost_value = TableParserUtility.GetInt(node, 23);
        reset_status_cost_type = TableParserUtility.GetInt(node, 24);

        // These reads need at least 11 columns (indexes 4 to 10), or the list indexer throws
        // ArgumentOutOfRangeException. lvUp_IncreasePoint, at lst_status[6], is column 10, the
        // same column that status_point reads.
        strength = (int)lst_status[0];
        dexterity = (int)lst_status[1];
        intelligence = (int)lst_status[2];
        vital = (int)lst_status[3];
        status.maxAttackDamage = lst_status[4];
        status.maxCriticalDamage = lst_status[5];
        lvUp_IncreasePoint = (int)lst_status[6];
        return this;
    }

    public static TableDataStatusInfo<TWO_KEY> operator +(TableDataStatusInfo<TWO_KEY> left, TableDataStatusInfo<TWO_KEY> right)
    {
        if ((object)left == null)
        {
            // Returns right itself, not a copy.
            return right;
        }

        TableDataStatusInfo<TWO_KEY> sum = new TableDataStatusInfo<TWO_KEY>();
        // Keys, names, baseWeapone and levelLimit come from right. Strength, dexterity and the
        // other int properties are not set here, so they stay 0 in the sum.
        sum.baseWeapone = right.baseWeapone;
        sum.levelLimit = right.levelLimit;
        sum.name_eng = right.name_eng;
        sum.name_Kor = right.name_Kor;
        sum.two_key = right.two_key;
        sum.two_key_start = right.two_key_start;
        sum.two_key_end = right.two_key_end;

        // The result has right's length. Entries 0 to 6 are summed where left has them; later
        // entries, or any past left's end, come from right alone. Example: left [10, 5] and right
        // [3, 4, 7] give [13, 9, 7].
        for (int index = 0; index < right.lst_status.Count; index++)
        {
            if (index >= left.lst_status.Count || index > 6)
            {
                sum.lst_status.Add(right.lst_status[index]);
            }
            else
            {
                sum.lst_status.Add(left.lst_status[index] + right.lst_status[index]);
            }
        }

        sum.status.minAttackDamage = left.status.minAttackDamage + right.status.minAttackDamage;
        sum.status.maxAttackDamage = left.status.maxAttackDamage + right.status.maxAttackDamage;
        sum.status.attackSpeed = left.status.attackSpeed + right.status.attackSpeed;
        sum.status.moveSpeed = left.status.moveSpeed + right.status.moveSpeed;
        sum.status.criticalChance = left.status.criticalChance + right.status.criticalChance;
        sum.status.minCriticalDamage = left.status.minCriticalDamage + right.status.minCriticalDamage;
        sum.status.maxCriticalDamage = left.status.maxCriticalDamage + right.status.maxCriticalDamage;
        sum.status.defencePoint = left.status.defencePoint + right.status.defencePoint;
        sum.status.healthPoint = left.status.healthPoint + right.status.healthPoint;
        sum.status.manaPoint = left.status.manaPoint + right.status.manaPoint;
        sum.status.staminaPoint = left.status.staminaPoint + right.status.staminaPoint;
        return sum;
    }

    /// <summary>
    /// Names the column positions that Parse reads by literal index.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,
        NAME_ENG = 1,
        NAME_KOR = 2,
        LEVEL = 3,
        STRENGTH = 4,
        DEXTEROUS = 5,
        INTELLECT = 6,
        VITALITY = 7,
        ATTACK_DAMAGE_MAX = 8,
        STATUS_POINT = 10,
        FP_POINT = 11,
        SKILL_POINT = 13,
        UP_STRENGTH = 17,
        UP_DEXTEROUS = 18,
        UP_INTELLECT = 19,
        UP_VITALITY = 20,
        PVP_ATTACK_RATE = 21,
        PVP_DEFENCE_RATE = 22,
        RESET_STATUS_COST_VALUE = 23,
        RESET_STATUS_COST_TYPE = 24,
    }
}
