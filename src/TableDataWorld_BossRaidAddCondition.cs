/// <summary>
/// Dungeon_Addcondition.xml 데이터 Table Data
/// </summary>
public class TableDataWorld_BossRaidAddCondition : ITableData
{
    /// <summary>
    /// Column positions of one Dungeon_Addcondition row.
    /// </summary>
    private enum COLUMN
    {
        ID = 0, // BOSS_ADDCONDITION_NUMBER
        ADDCONDITION_TYPE = 1, // nLOADCONDITION
        ADDCONDITION_TYPE_ID = 2, // nLOADID
        /// <summary>
        /// The METHOD column is read into type_method and the VALUE column into type_value, which
        /// differs from the nVALUE and nVALUEOP names beside them.
        /// </summary>
        ADDCONDITION_TYPE_METHOD = 3, // nVALUE
        ADDCONDITION_TYPE_VALUE = 4, // nVALUEOP
        ADD_CONDITION_LOCAL = 5, // addCondition_local
        ADD_CONDITION_ICON = 6, // addCondition_icon
    }
    public int condition_id; // 조건 ID
    public int type; // 발동 조건 타입
    public int type_id; // 발동 조건 타입에 대한 id
    public int type_method; // 발동 조건을 계산하는 방법 ( 같다, 크다, 작다의 조건으로 sheet를 변경해야 한다.)
    public int type_value; // type_id , type_method에 대한 value
    public string addCondition_local; // 조건 설명
    public string addCondition_icon;
  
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
        // The ID column feeds reference_id, reference_code and condition_id alike.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);
        condition_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        type = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_TYPE);
        type_id = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_TYPE_ID);
        type_method = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_TYPE_METHOD);
        type_value = TableParserUtility.GetInt(node, (int)COLUMN.ADDCONDITION_TYPE_VALUE);
        addCondition_local = TableParserUtility.GetString(node, (int)COLUMN.ADD_CONDITION_LOCAL);
        addCondition_icon = TableParserUtility.GetString(node, (int)COLUMN.ADD_CONDITION_ICON);
        return this;
    }
    /// <summary>
    /// Returns this without reading the XML node, so every field keeps its prior value.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

}
