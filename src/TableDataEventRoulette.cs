/*
 * Maps one roulette event row onto typed properties. Parse reads each column at its COLUMN
 * position and returns the same instance, so properties keep their defaults until it runs. The XML
 * overload leaves every property untouched.
 */
using System.Xml;

public class TableDataEventRoulette : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public int groupId { get; set; }
    public string eventDesc { get; set; }
    public string eventButtonDesc { get; set; }
    public int conditionId { get; set; }
    public int conditionCount { get; set; }
    public int resultType { get; set; }
    public int resultId { get; set; }
    public int resultValue { get; set; }
    public int addPointType { get; set; }
    public int addCount { get; set; }
    public int mailPathId { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 is read twice, once as the numeric id and once as its string form for
        // reference_code.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.Id);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.Id);
        groupId = TableParserUtility.GetInt(node, (int)COLUMN.GroupId);
        eventDesc = TableParserUtility.GetString(node, (int)COLUMN.EventDesc);
        eventButtonDesc = TableParserUtility.GetString(node, (int)COLUMN.EventButtonDesc);
        conditionId = TableParserUtility.GetInt(node, (int)COLUMN.ConditionId);
        conditionCount = TableParserUtility.GetInt(node, (int)COLUMN.ConditionCount);
        resultType = TableParserUtility.GetInt(node, (int)COLUMN.ResultType);
        resultId = TableParserUtility.GetInt(node, (int)COLUMN.ResultId);
        resultValue = TableParserUtility.GetInt(node, (int)COLUMN.ResultValue);
        addPointType = TableParserUtility.GetInt(node, (int)COLUMN.AddPointType);
        addCount = TableParserUtility.GetInt(node, (int)COLUMN.AddCount);
        mailPathId = TableParserUtility.GetInt(node, (int)COLUMN.MailPathId);

        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }


    /// <summary>
    /// Positions 4 and 7 have no member, so those columns are never read. Inserting a column in the
    /// sheet means shifting every value after it here.
    /// </summary>
    enum COLUMN
    {
        Id = 0,
        GroupId = 1,
        EventDesc = 2,
        EventButtonDesc = 3,
        ConditionId = 5,
        ConditionCount = 6,
        ResultType = 8,
        ResultId = 9,
        ResultValue = 10,
        AddPointType = 11,
        AddCount = 12,
        MailPathId = 13,
    }
}
