/*
 * Turns one item-table row into an item record: Parse reads columns 0 to 21 at the COLUMN
 * positions through TableParserUtility and returns the same instance. Column 0 feeds reference_id,
 * reference_code and id alike. The three sub options are kept as two parallel lists,
 * option_sub_type and option_sub_value, where entry i of each comes from the OPTION_(i+1) type and
 * value columns. The XmlNode overload leaves the record as it is.
 */
using System;

using UnityEngine;



[Serializable]
public class TableDataBaseItem_2nd : ITableData
{
    private enum COLUMN
    {
        ID = 0,  //고유 id
        /// <summary>
        /// ID and ID_CODE share index 0, so both names read the same cell.
        /// </summary>
        ID_CODE = 0,
        ITEM_TYPE = 1,
        NAME_ENG = 2,
        NAME_KOR = 3,
        JOB = 4,
        GRADE = 5,
        FURYMODE = 6,
        ATKDMG_MIN = 7,
        ATKDMG_MAX = 8,
        OPTION_MAIN_TYPE = 9,
        OPTION_MAIN_VALUE = 10,
        OPTION_1_TYPE = 11,
        OPTION_1_VALUE = 12,
        OPTION_2_TYPE = 13,
        OPTION_2_VALUE = 14,
        OPTION_3_TYPE = 15,
        OPTION_3_VALUE = 16,

        SET_GROUP = 17,
        RANDOPTION_COST = 18,
        PRICE = 19,

        IMAGE_NAME = 20,
        PREFAB_NAME = 21,
        /// <summary>
        /// MAX is 22, the column count; Parse does not check the row against it.
        /// </summary>
        MAX
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    //인스펙터 확인용
    public int id { get; set; }
    public string item_type { get; set; }
    public string name_eng { get; set; }
    public string name_kor { get; set; }
    public int job { get; set; }
    public int grade { get; set; }
    public int furyMode { get; set; }
    public int atkDmg_min { get; set; }
    public int atkDmg_max { get; set; }
    public string option_main_type { get; set; }
    public int option_main_value { get; set; }
    /// <summary>
    /// Filled in step with option_sub_value; index i in both lists describes the same sub option.
    /// </summary>
    public System.Collections.Generic.List<string> option_sub_type = new System.Collections.Generic.List<string>();
    public System.Collections.Generic.List<int> option_sub_value = new System.Collections.Generic.List<int>();
    public int setGroup { get; set; }
    public int randoption_cost { get; set; }// 능력 랜덤 가격
    public int price { get; set; }// 기초 가격

    public string spriteName { get; set; }
    public string prefabname { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        item_type = TableParserUtility.GetString(node, (int)COLUMN.ITEM_TYPE);
        name_eng = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        job = TableParserUtility.GetInt(node, (int)COLUMN.JOB);
        grade = TableParserUtility.GetInt(node, (int)COLUMN.GRADE);
        furyMode = TableParserUtility.GetInt(node, (int)COLUMN.FURYMODE);
        atkDmg_min = TableParserUtility.GetInt(node, (int)COLUMN.ATKDMG_MIN);
        atkDmg_max = TableParserUtility.GetInt(node, (int)COLUMN.ATKDMG_MAX);

        option_main_type = TableParserUtility.GetString(node, (int)COLUMN.OPTION_MAIN_TYPE);
        option_main_value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_MAIN_VALUE);

        // Add appends, so the lists hold three entries only if Parse runs once on a new instance;
        // a second Parse on the same object leaves six, with the older three first.
        option_sub_type.Add(TableParserUtility.GetString(node, (int)COLUMN.OPTION_1_TYPE));
        option_sub_type.Add(TableParserUtility.GetString(node, (int)COLUMN.OPTION_2_TYPE));
        option_sub_type.Add(TableParserUtility.GetString(node, (int)COLUMN.OPTION_3_TYPE));

        // Values are added in the same order as the types above: columns 12, 14 and 16 match the
        // types from 11, 13 and 15.
        option_sub_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_1_VALUE));
        option_sub_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_2_VALUE));
        option_sub_value.Add(TableParserUtility.GetInt(node, (int)COLUMN.OPTION_3_VALUE));

        setGroup = TableParserUtility.GetInt(node, (int)COLUMN.SET_GROUP);
        randoption_cost = TableParserUtility.GetInt(node, (int)COLUMN.RANDOPTION_COST);
        price = TableParserUtility.GetInt(node, (int)COLUMN.PRICE);

        // The IMAGE_NAME column lands in spriteName.
        spriteName = TableParserUtility.GetString(node, (int)COLUMN.IMAGE_NAME);
        prefabname = TableParserUtility.GetString(node, (int)COLUMN.PREFAB_NAME);
        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }


}
