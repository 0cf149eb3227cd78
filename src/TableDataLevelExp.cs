/// <summary>
/// Reads every cell of the row as a 64-bit value into levelList, in column order, and fixes both
/// keys at 0. Each Parse call appends to the same list.
/// </summary>
public class TableDataLevelExp : ITableData
{
	public override string reference_code { get; set; }

	//KEY
	public override int reference_id { get; set; }

	public System.Collections.Generic.List<long> levelList = new System.Collections.Generic.List<long>();

	public override ITableData Parse(string[] node)
	{
		reference_code = "0";
		reference_id = 0;

		for ( int i = 0; i < node.Length; i++ )
		{
            levelList.Add(TableParserUtility.GetInt64(node, i));
        }

		return this;
	}
	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
}
