/*
 * Parses a six-cell skill list row and returns itself. Column 0 is read into reference_code,
 * reference_id and skillID. reference_id and skillID come from the same GetInt call on that cell,
 * so they hold the same value. jobID is kept as text from column 1.
 */
using System.Xml;

public class TableDataSkillList : ITableData
{
    public override string reference_code{ get; set; }
    public override int reference_id {  get; set; }
    public int skillID               {  get; set; }
    public string jobID              {  get; set; }
    public int skillType             {  get; set; }
    public int skillIndex            {  get; set; }
	public int unlockLevel           {  get; set; }
    public int unlockJobStep         { get; set; }
    
    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt( node, 0);
        reference_code = TableParserUtility.GetString(node, 0);

        skillID = TableParserUtility.GetInt(node, 0);
        jobID = TableParserUtility.GetString(node, 1);
        // skillType and skillIndex come from columns 2 and 3 as integers, and the two unlock
        // values follow from columns 4 and 5.
        skillType = TableParserUtility.GetInt(node, 2);
        skillIndex = TableParserUtility.GetInt(node, 3);
        unlockLevel = TableParserUtility.GetInt(node, 4);
        unlockJobStep = TableParserUtility.GetInt(node, 5);

        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}
