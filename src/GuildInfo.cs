using System.Collections.Generic;

/// <summary>
/// Data row for one guild in search and bookmark results; the parameterless constructor leaves
/// every member at its default.
/// </summary>
[System.Serializable]
public class SearchGuildInfo
{
	public SearchGuildInfo()
	{
	}
	public string GuildName { get; set; }	// 길드 이름
	public int GuildMarkID { get; set; }	// 길드 마크
	/// <summary>
	/// String view of GuildMarkID. Reading gives its decimal text, so mark 12 reads as "12".
	/// Writing parses with Convert.ToInt32, so null stores 0 and non-numeric text throws
	/// FormatException.
	/// </summary>
	public string GuildMark
	{
		get { return GuildMarkID.ToString(); }
		set { GuildMarkID = System.Convert.ToInt32(value); }
	}
	public int GuildRank { get; set; }		// 길드 랭킹
	public string GuildLeader { get; set; }		// 길드장
	public int GuildLevel { get; set; }		// 길드 레벨
	public long GuildScore { get; set; }	// 길드 점수
	public long GuildExp { get; set; }		// 길드 경험치
	public int MemberCnt { get; set; }		// 길드원수
	public int WinCnt { get; set; }		// 길드 승수
	/// <summary>
	/// Join-request state of this guild as an ApplyState value.
	/// </summary>
	public ApplyState state { get; set; }	// 가입신청 상태
}

/// <summary>
/// Summary of one guild member and their party.
/// </summary>
[System.Serializable]
public class GuildMember
{
	/// <summary>
	/// Team starts as an empty list so callers can add to it without a null check; Leader stays
	/// null until set.
	/// </summary>
	public GuildMember()
	{
		Team = new List<CharacterStatus>();
	}

	public string NickName { get; set; }            // 닉네임

	public int AttackPoint { get; set; }            // 공격력

	public int DefencePoint { get; set; }           // 방어력

	public CharacterStatus Leader { get; set; }            // 리더캐릭터

	public List<CharacterStatus> Team { get; set; }            // 파티정보
}

/// <summary>
/// ID, level and experience of a war unit. Any field a constructor does not take starts at zero.
/// </summary>
[System.Serializable]
public class BaseWarUnit
{
	public BaseWarUnit()
	{
		Lv = 0;
		Exp = 0;
	}

	public BaseWarUnit(int id)
	{
		ID = id;
		Lv = 0;
		Exp = 0;
	}

	public BaseWarUnit(int id, int lv)
	{
		ID = id;
		Lv = lv;
		Exp = 0;
	}

	public BaseWarUnit(int id, int lv, int exp)
	{
		ID = id;
		Lv = lv;
		Exp = exp;
	}

	/// <summary>
	/// Copies the three values from data, so a later change to data does not reach this instance.
	/// Throws if data is null.
	/// </summary>
	public BaseWarUnit(BaseWarUnit data)
	{
		ID = data.ID;
		Lv = data.Lv;
		Exp = data.Exp;
	}

	public int ID { get; set; }					// 전쟁 유닛 ID

	public int Lv { get; set; }						// 전쟁 유닛 레벨

	public int Exp { get; set; }					// 전쟁 유닛 경험치
}


/// <summary>
/// Tower slot used in guild war. Every constructor sets Mercenary to a list, but only the
/// seven-argument one sets MercenaryLv, which otherwise stays null.
/// </summary>
[System.Serializable]
public class GWTowerInfo
{
	public GWTowerInfo()
	{
		Mercenary = new List<int>();
	}

	public GWTowerInfo(int id, int location)
	{
		ID = id;
		Location = location;
		Mercenary = new List<int>();
	}

	public GWTowerInfo(int id, int towerID, int level)
	{
		ID = id;
		TowerID = towerID;
		Level = level;
		Mercenary = new List<int>();
	}

	public GWTowerInfo(int id, int towerID, int level, int exp)
	{
		ID = id;
		TowerID = towerID;
		Level = level;
		Exp = exp;
		Mercenary = new List<int>();
	}

	/// <summary>
	/// Mercenary becomes a one-element list holding the given ID; MercenaryLv is not set.
	/// </summary>
	public GWTowerInfo(int id, int towerID, int location, int level, int exp, int mercenary)
	{
		ID = id;
		TowerID = towerID;
		Location = location;
		Level = level;
		Exp = exp;
		List<int> mList = new List<int>();
		mList.Add(mercenary);
		Mercenary = mList;
	}

	/// <summary>
	/// Two separate lists are built so Mercenary and MercenaryLv never share one instance; each
	/// holds a single entry, so index 0 of both refers to the same mercenary.
	/// </summary>
	public GWTowerInfo(int id, int towerID, int location, int level, int exp, int mercenary, int mercenaryLevel)
	{
		ID = id;
		TowerID = towerID;
		Location = location;
		Level = level;
		Exp = exp;
		List<int> mList = new List<int>();
		mList.Add(mercenary);
		Mercenary = mList;
		mList = new List<int>();
		mList.Add(mercenaryLevel);
		MercenaryLv = mList;
	}

	public int ID { get; set; }			// 해당 타워 고유번호

	public int TowerID { get; set; }		// 타워 ID

	public int Level { get; set; }		// 타워 레벨

	public int Exp { get; set; }		// 타워 경험치

	public int Location { get; set; }	// 타워 위치

	/// <summary>
	/// Read together with MercenaryLv at the same index when both are set.
	/// </summary>
	public List<int> Mercenary { get; set; }	// 고용한 용병 ID, 인덱스는 고유번호사용

	public List<int> MercenaryLv { get; set; }	// 고용한 용병 레벨, 인덱스는 고유번호사용
}

/// <summary>
/// Shared by guild war and boss fights; the property comments give each field's meaning in both
/// modes. The constructor fills every list with an empty one, but Leader stays null.
/// </summary>
[System.Serializable]
public class GuildWarMember
{
	public int Rank;
	public bool Friendly;

	public GuildWarMember()
	{
		Team = new List<CharacterStatus>();
		BossMon = new List<ValueInfo>();
		Towers = new List<TowerInfo>();
		SuppliedTowers = new List<TowerInfo>();
		Mercenary = new List<ValueInfo>();
	}

	/// <summary>
	/// In boss mode this carries the boss ID even though a separate BossID property exists.
	/// </summary>
	public string Nickname { get; set; }            // 닉네임 (GW), 보스 몬스터 아이디 (GWBOSS)

	public int UserPoint { get; set; }              // 신입 인원수(GW), 보스 몬스터 레벨 (GWBOSS)

	public int FightPoint { get; set; }             // 전투력(GW), 보스 몬스터 체력 (GWBOSS)

	public int DefencePoint { get; set; }           // 수비력(GW), 미사용(GWBOSS)

	public CharacterStatus Leader { get; set; }            // 리더캐릭터

	public List<CharacterStatus> Team { get; set; }            // 파티정보

	public int BattleCnt { get; set; }         // 전쟁 기회 카운트

	public string BossID { get; set; }                          // 보스 몬스터 아이디

	public List<ValueInfo> BossMon { get; set; }                // 공격한 공성 캐릭전 정보

	public List<TowerInfo> Towers { get; set; } // 소유중인 타워정보

	public List<TowerInfo> SuppliedTowers { get; set; } // 공급중인 타워정보

	public List<ValueInfo> Mercenary { get; set; } // 보스공격에 참여한 용병정보
}

/// <summary>
/// Stage progress row. The parameterless constructor leaves ID, ClearGrade and ClearTime at zero.
/// </summary>
[System.Serializable]
public class StageInfo
{
	public StageInfo()
	{
		Score = 0;
		IsClear = false;
	}

	public StageInfo(int id, int score, bool isclear)
	{
		ID = id;
		Score = score;
		IsClear = isclear;
	}

	public StageInfo(int id, int score, int clearGrade, int clearTime, bool isclear)
	{
		ID = id;
		Score = score;
		ClearGrade = clearGrade;
		ClearTime = clearTime;
		IsClear = isclear;
	}

	public int ID { get; set; }					// 스테이지 번호

	public int Score { get; set; }				// 스테이지 점수

	public int ClearGrade { get; set; }			// 스테이지 클리어 평점

	public int ClearTime { get; set; }			// 스테이지 클리어 시간

	public bool IsClear { get; set; }			// 스테이지 클리어여부
}

/// <summary>
/// Member data for a plunder fight. Every list starts empty; Leader is a string here, unlike the
/// CharacterStatus used in GuildMember.
/// </summary>
[System.Serializable]
public class PlunderMember
{
    public PlunderMember()
    {
        Team = new List<CharacterStatus>();
        AttactStatus = new List<ValueInfoEX>();
        EnemyStatus = new List<ValueInfoEX>();
        Towers = new List<TowerInfo>();
        SuppliedTowers = new List<TowerInfo>();
        Mercenary = new List<CharacterStatus>();
    }

    public string Nickname { get; set; }            // 닉네임

    public int UserPoint { get; set; }              // 길드포인트

    public int FightPoint { get; set; }              // 공격력

    public int DefencePoint { get; set; }           // 방어력

    public string Leader { get; set; }            // 리더캐릭터

    public List<CharacterStatus> Team { get; set; }            // 파티정보

    /// <summary>
    /// From here on these are public fields rather than properties, which matters to any serializer
    /// that only handles one of the two.
    /// </summary>
    public List<ValueInfoEX> AttactStatus;  // 공격자 스텟 정보
    public List<ValueInfoEX> EnemyStatus;   // 수비자 스텟 정보
    public List<TowerInfo> Towers;          // 타워정보 (자신 타워) 
    public List<TowerInfo> SuppliedTowers;  // 공급정보 (상대 타워)
    public List<CharacterStatus> Mercenary;     // 용병정보
}
