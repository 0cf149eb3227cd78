/*
 * Reads one row into a two-key table entry: the id, the code and the key come from columns 0–2,
 * followed by six enemy records of four columns each. The XML overload returns the instance
 * unchanged.
 */
using System.Xml;

/*
 * @file : TableDataStageInfoUI.cs
 * @brief : stageinfoUI.xml 파일의 데이터 테이블
 */

public class TableDataStageInfoUI<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
	public TableDataStageInfoUI()
	{
	}

	public override int reference_id
	{
		get;
		set;
	}
	
	public override string reference_code
	{
		get;
		set;
	}

	public override TWO_KEY two_key
	{
		get;
		set;
	}

	public override int two_key_start
	{
		get;
		set;
	}

	public override int two_key_end
	{
		get;
		set;
	}

	public int[] enemyId = new int[6];
	public int[] enemyLevel = new int[6];
	public int[] enemyAttribute = new int[6];
	public int[] dropItemId = new int[6];

	public override ITableDataTwokey<TWO_KEY> Parse (string[] node)
	{
		reference_id = TableParserUtility.GetInt (node, 0);
		reference_code = TableParserUtility.GetString (node, 1);
		// The cast goes through object because a generic type parameter cannot be converted from
		// int directly. The unboxing succeeds only when TWO_KEY is compatible with the boxed int;
		// otherwise it throws InvalidCastException.
		two_key = (TWO_KEY)(object)TableParserUtility.GetInt (node, 2);
		int column = 3;
		// Each enemy record takes four columns: id, level, attribute and drop item. Record i
		// starts at 3 + 4i, so record 0 spans columns 3–6 and record 5 spans 23–26.
		for(int i=0;i<6;i++)
		{
			enemyId [i] = TableParserUtility.GetInt (node, column);
			enemyLevel [i] = TableParserUtility.GetInt (node, column + 1);
			enemyAttribute [i] = TableParserUtility.GetInt (node, column + 2);
			dropItemId [i] = TableParserUtility.GetInt (node, column + 3);
			column += 4;
		}
		return this;
	}

	public override ITableDataTwokey<TWO_KEY> Parse (XmlNode node)
	{
		return this;
	}

}
