///////////////////////////////////////// 길드타워 강화 커맨드 //////////////////////////////////////////
public class REQ_GUILD_TOWER_IMPROVE_CMD : REQ_BASE
{
	public REQ_GUILD_TOWER_IMPROVE_CMD()
	{
		cmd = WebCmd.GUILD_TOWER_IMPROVE_CMD;
	}

	/// <summary>
	/// 0: 타워 건설
	/// 1: 켜 끄기
	/// 2: 이전 값으로 되돌리기
	/// 3: 다음 값으로 상승
	/// </summary>
	public GuildTowerCmd TowerCmd { get; set; }
	public int TargetID { get; set; }
	/// <summary>
	/// For toggling, 0 turns the tower off and 1 turns it on. For revert and raise, TargetID
	/// chooses the category, and a change only works where a tower is built in that category.
	/// </summary>
	public int Value { get; set; }

	// 1: 켜 끄기 => Value 0: 끄기, 1: 켜기

	// 2, 3은 TargetID = {0: 물량, 1: 유닛, 2: 전력, 3: 기능}
	// 해당 타입에 건설 되있을 시 변경가능
}
