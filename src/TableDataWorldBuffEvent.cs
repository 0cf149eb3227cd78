/*
 * Parses one buff event row into an id, a special buff id that also serves as the second key, a
 * value and two time values.
 */
using System.Xml;

public class TableDataWorldBuffEvent<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
	private enum COLUMN
	{
		ID = 0,
		BUFF_SPECIAL_ID = 1,
		BUFF_VALUE = 2,
		BUFF_ROTATION_TIME = 3,
		BUFF_APPLY_TIME = 4,
	}
	
	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	public override TWO_KEY two_key { get; set; }
	public override int two_key_start { get; set; }
	public override int two_key_end { get; set; }
	
	public int buffSpecialId { get; set; }
	public int buffValue { get; set; }
	public int buffRotationTime { get; set; }
	public int buffApplyTime { get; set; }
	
	public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

		// The int is boxed and then unboxed into TWO_KEY. This succeeds only when TWO_KEY is int;
		// any other struct type throws InvalidCastException here.
		two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.BUFF_SPECIAL_ID);

		// Column 1 is read a second time so the same id is also kept as a plain int.
		buffSpecialId = TableParserUtility.GetInt(node, (int)COLUMN.BUFF_SPECIAL_ID);
		buffValue = TableParserUtility.GetInt(node, (int)COLUMN.BUFF_VALUE);
		buffRotationTime = TableParserUtility.GetInt(node, (int)COLUMN.BUFF_ROTATION_TIME);
		buffApplyTime = TableParserUtility.GetInt(node, (int)COLUMN.BUFF_APPLY_TIME);

		return this;
	}

	public override ITableDataTwokey<TWO_KEY> Parse(XmlNode node)
	{
		return this;
	}
}
