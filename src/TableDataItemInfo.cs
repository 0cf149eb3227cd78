using System.Xml;

public class TableDataItemInfo : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public int index { get; set; }
    public string name { get; set; }
    public int startLevel { get; set; }
    public int endLevel { get; set; }

    /// <summary>
    /// 최소 공격력
    /// </summary>
    public float minAttackPower { get; set; }

    /// <summary>
    /// 최대 공격력
    /// </summary>
    public float maxAttackPower { get; set; }
    /// <summary>
    /// 치명타 확률
    /// </summary>
    public float criticalChance { get; set; }
    /// <summary>
    /// 최소 치명타 데미지
    /// </summary>
    public float minCriticalPower { get; set; }

    /// <summary>
    /// 최대 치명타 데미지
    /// </summary>
    public float maxCriticalPower { get; set; }

    /// <summary>
    /// 방어력
    /// </summary>
    public float defencePoint { get; set; }


    /// <summary>
    /// 이동 속도
    /// </summary>
    public float moveSpeed { get; set; }


    /// <summary>
    /// 공격 속도
    /// </summary>
    public float attackSpeed { get; set; }



    /// <summary>
    /// 생명력
    /// </summary>
    public float healthPoint { get; set; }


    /// <summary>
    /// 기력
    /// </summary>
    public float staminaPoint { get; set; }


    /// <summary>
    /// 마나
    /// </summary>
    public float manaPoint { get; set; }


    /// <summary>
    /// 기력 회복
    /// </summary>
    public float recoveryStaminaPoint { get; set; }


    /// <summary>
    /// 기력 감소
    /// </summary>
    public float decreaseStaminaPoint { get; set; }


    /// <summary>
    /// 속성 발동 확률
    /// </summary>
    public float attributeChance { get; set; }


    /// <summary>
    /// 속성 데미지
    /// </summary>
    public float attributeDamage { get; set; }


    /// <summary>
    /// 화염 저항
    /// </summary>
    public float resistFire { get; set; }


    /// <summary>
    /// 냉기 저항
    /// </summary>
    public float resistIce { get; set; }


    /// <summary>
    /// 번개 저항
    /// </summary>
    public float resistLightning { get; set; }


    /// <summary>
    /// 독 저항
    /// </summary>
    public float resistPoison { get; set; }



    /// <summary>
    /// Only XML input is parsed here, by attribute name. The index, name, critical power, stamina
    /// decrease, attribute and resist fields are never set and keep their defaults.
    /// </summary>
    public override ITableData Parse(XmlNode node)
    {
        reference_id = TableParserUtility.GetInt(node, "id");
        reference_code = TableParserUtility.GetString(node, "id_code");
        startLevel = TableParserUtility.GetInt(node, "Lv_Start");
        endLevel = TableParserUtility.GetInt(node, "Lv_End");
        minAttackPower = TableParserUtility.GetFloat(node, "ATKDmg_min");
        maxAttackPower = TableParserUtility.GetFloat(node, "ATKDmg_max");
        // The table stores speeds as percentages; multiplying by 0.01 turns 120 into 1.2.
        attackSpeed = TableParserUtility.GetFloat(node, "Attack_Speed") * 0.01f;
        defencePoint = TableParserUtility.GetFloat(node, "DP");
        criticalChance = TableParserUtility.GetFloat(node, "Critical_Probability");
        moveSpeed = TableParserUtility.GetFloat(node, "Move_Speed") * 0.01f;
        healthPoint = TableParserUtility.GetFloat(node, "HP");
        staminaPoint = TableParserUtility.GetFloat(node, "STM");
        manaPoint = TableParserUtility.GetFloat(node, "MP");
        recoveryStaminaPoint = TableParserUtility.GetFloat(node, "STM_Recover_Mount");
        return this;
    }
}
