using System.Xml;

/// <summary>
/// NPC placement row. Column 0 sets reference_id, reference_code and npcID, so all three always
/// come from the same cell.
/// </summary>
public class TableDataNPCPlayer : ITableData
{
	/// <summary>
	/// Member values are column positions. BAGIC_DIALOG (12) is not read by Parse, but it keeps its
	/// slot, so JOB stays at 13.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		PREFABS = 1,
		LOCALIZE_TITLE = 2,		// npc 타이틀
		LOCALIZE_NICKNAME = 3,	// npc 닉네임
		POS_X = 4,
		POS_Y = 5,
		POS_Z = 6,
		ROTAION_Y = 7,
		SCALE = 8,
		SCENENAME = 9,
		DIALOG_RADIUS = 10,
		MARK_RADIUS = 11,
		BAGIC_DIALOG = 12,
		JOB = 13,

	};

	public int npcID;			// 인덱스 코드명
	public string prefabs;		// npc 프리팹
	public string localize_title;		// npc 타이틀
	public string localize_nickname;	// npc 닉네임
	public float pos_x;			// npc 위치x
	public float pos_y;			// npc 위치y
	public float pos_z;			// npc 위치z
	public float rotation_y;	// npc 회전값
	public float scale;			// npc 사이즈
	public string sceneName;	// 씬이동 없을 시 npc가 존재하는 씬이름, 씬 이동 시에는 해당 씬 이름 고유값
	public float dialogRadius;	// npc 기본대화 표기 영역. 해당 거리 이내에 들어오면 대사 표시
	public float markRadius;	// npc 기본대화가 아닌 npc 대화가 발생하는 특수 이벤트 마크거리
	public int job;//캐릭터 직업

	public override string reference_code { get ; set ; }
	public override int reference_id { get ; set ; }

	public override ITableData Parse(string[] node)
	{
		// 인덱스
		reference_id = TableParserUtility.GetInt(node, (int)TableDataNPCPlayer.COLUMN.INDEX );
		// 코드
		reference_code = TableParserUtility.GetString(node, (int)TableDataNPCPlayer.COLUMN.INDEX );

		npcID = TableParserUtility.GetInt(node, (int)TableDataNPCPlayer.COLUMN.INDEX );

		prefabs = TableParserUtility.GetString(node, (int)TableDataNPCPlayer.COLUMN.PREFABS);
		localize_title = TableParserUtility.GetString(node, (int)TableDataNPCPlayer.COLUMN.LOCALIZE_TITLE);
		localize_nickname = TableParserUtility.GetString(node, (int)TableDataNPCPlayer.COLUMN.LOCALIZE_NICKNAME);
		// Position, rotation and scale are stored as separate floats and are not combined into
		// vectors here.
		pos_x = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.POS_X);
		pos_y = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.POS_Y);
		pos_z = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.POS_Z);
		rotation_y = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.ROTAION_Y);
		scale = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.SCALE);
		sceneName = TableParserUtility.GetString(node, (int)TableDataNPCPlayer.COLUMN.SCENENAME);
		dialogRadius = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.DIALOG_RADIUS);
		markRadius = TableParserUtility.GetFloat(node, (int)TableDataNPCPlayer.COLUMN.MARK_RADIUS);
		job = TableParserUtility.GetInt(node, (int)TableDataNPCPlayer.COLUMN.JOB);
		return this;

	}
	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
