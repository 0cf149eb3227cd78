/*
 * Reads one orb-table row into an English name, a Korean name, a type and a mount from columns 1
 * to 4, with column 0 serving as both reference_id and reference_code; the XML overload returns
 * the instance unchanged.
 */
using UnityEngine;
using System.Xml;

public class TableDataOrbInfo : ITableData
{
	public override int reference_id {get;set;}

	// 인덱스 코드명
	public override string reference_code { get; set; }

	/// <summary>
	/// Parse never sets id, so it stays 0.
	/// </summary>
	public int id { get; set; } = 0;
	public string name_eng { get; set; } = null;
	public string name_kor { get; set; } = null;
	public int type { get; set; } = 0;
	public int mount { get; set; } = 0;

	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, 0);
		reference_code = TableParserUtility.GetString(node, 0);
		this.name_eng = TableParserUtility.GetString(node, 1);
		this.name_kor = TableParserUtility.GetString(node, 2);
		this.type = TableParserUtility.GetInt(node, 3);
		this.mount = TableParserUtility.GetInt(node, 4);

		return this;
	}

	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
