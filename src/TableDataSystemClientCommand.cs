/*
 * Parses one row of a client command table into an id, a command name and five integer parameters.
 */
using System.Collections.Generic;
using System.Xml;

public class TableDataSystemClientCommand : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }
    public string commandName { get; set; }
    public List<int> listParams { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        commandName = TableParserUtility.GetString(node, 1);
        // A new list is created on every call. Columns 2 to 6 fill listParams[0] to listParams[4],
        // so every parse yields exactly five entries.
        listParams = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            listParams.Add(TableParserUtility.GetInt(node, 2 + i));
        }
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        Id = 0,
        CommandName = 1,
        Params = 2,
    }
}
