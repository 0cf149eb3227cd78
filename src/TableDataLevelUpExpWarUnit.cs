/// <summary>
/// Fills a war unit record from a row using the literal column numbers 0 to 18 in order. Column 0
/// gives both reference_id and reference_code. Column 11 becomes the second key: it is boxed as int
/// and unboxed as TWO_KEY, which works only for int or an int-backed enum and throws
/// InvalidCastException otherwise. Parse does not assign two_key_start or two_key_end, so they keep
/// their current values, which are zero on a new instance. Each skill takes its id and cool time
/// from adjacent columns (3–4, 5–6, 7–8). The XML overload leaves the instance unchanged.
/// </summary>
public class TableDataLevelUpExpWarUnit<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
	public override string reference_code { get; set; }

	public override int reference_id { get; set; }

	public override TWO_KEY two_key { get; set; }
	public override int two_key_start { get; set; }
	public override int two_key_end { get; set; }

	public int group_id { get; set; }

	public string name { get; set; }

	public int skillid_01 { get; set; }

	public int skill01_cool { get; set; }

	public int skillid_02 { get; set; }

	public int skill02_cool { get; set; }

	public int skillid_03 { get; set; }

	public int skill03_cool { get; set; }

	public int status_id { get; set; }

	public string type { get; set; }

	public int upgrade_cost { get; set; }

	public int material_id { get; set; }

	public int material_value { get; set; }

	public int type_nid { get; set; }

	public int unlock_type { get; set; }

	public int unlock_id { get; set; }

	public int unlock_value { get; set; }

	public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, 0);
		reference_code = TableParserUtility.GetString(node, 0);

		group_id = TableParserUtility.GetInt(node, 1);
		name = TableParserUtility.GetString(node, 2);
		skillid_01 = TableParserUtility.GetInt(node, 3);
		skill01_cool = TableParserUtility.GetInt(node, 4);
		skillid_02 = TableParserUtility.GetInt(node, 5);
		skill02_cool = TableParserUtility.GetInt(node, 6);
		skillid_03 = TableParserUtility.GetInt(node, 7);
		skill03_cool = TableParserUtility.GetInt(node, 8);
		status_id = TableParserUtility.GetInt(node, 9);
		type = TableParserUtility.GetString(node, 10);
		two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, 11);
		upgrade_cost = TableParserUtility.GetInt(node, 12);
		material_id = TableParserUtility.GetInt(node, 13);
		material_value = TableParserUtility.GetInt(node, 14);
		type_nid = TableParserUtility.GetInt(node, 15);
		unlock_type = TableParserUtility.GetInt(node, 16);
		unlock_id = TableParserUtility.GetInt(node, 17);
		unlock_value = TableParserUtility.GetInt(node, 18);

		return this;
	}

	public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
	{
		return this;
	}
}
