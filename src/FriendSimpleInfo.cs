/*
 * Serializable summary of a friend: nickname, leader character and level, guild, fight point and
 * log-on state.
 */
using System;

[System.Serializable]
public class FriendSimpleInfo
{
	public FriendSimpleInfo()
	{
		// GuildName starts as an empty string, so a friend with no guild reads as empty, not null;
		// Nickname is left null.
		GuildName = string.Empty;
	}

	/// <summary>
	/// Copies every property except WithTime, which keeps its default value; data must not be null.
	/// </summary>
	public FriendSimpleInfo(FriendSimpleInfo data)
	{
		Nickname = data.Nickname;
		Leader = data.Leader;
		CharacterLv = data.CharacterLv;
		FightPoint = data.FightPoint;
		GuildName = data.GuildName;
		GuildMark = data.GuildMark;
		logon = data.logon;
		logoffTime = data.logoffTime;
	}

	public string Nickname { get; set; }    // 닉네임
	public int Leader { get; set; }         // 리더캐릭터
	public int CharacterLv { get; set; }            // 리더캐릭터 레벨

	public string GuildName { get; set; }   // 길드이름
	public int GuildMark { get; set; }      // 길드마크

	public int FightPoint { get; set; }     // 전투력
	public byte logon { get; set; }          // 로그온 여부
	public ulong logoffTime { get; set; }    // 로그아웃 시간
	public DateTime WithTime { get; set; }
}
