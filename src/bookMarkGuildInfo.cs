using System;
using System.Collections.Generic;

/// <summary>
/// Asks for bookmarked guilds; the result arrives in InfoList.
/// </summary>
public class REQ_BOOKMARK_GUILD_INFO : REQ_BASE
{
	public REQ_BOOKMARK_GUILD_INFO()
	{
		cmd = WebCmd.BOOKMARK_GUILD_INFO;
	}
}

[System.Serializable]
public class RES_BOOKMARK_GUILD_INFO : RES_BASE
{
	public List<SearchGuildInfo> InfoList;

	/// <summary>
	/// InfoList starts empty, so it is not null when no results are set.
	/// </summary>
	public RES_BOOKMARK_GUILD_INFO()
	{
		InfoList = new List<SearchGuildInfo>();
	}
}
/// <summary>
/// ///////////////////////////////////////// 신규 길드 생성 커맨드/////////////////////////////////////
/// </summary>
[System.Serializable]
public class REQ_CREAT_GUILD : REQ_BASE
{
	public string GuildName;
	public int GuildMarkID;
	public string NoticeMsg;
	public ApplyState ApplyState;
	public REQ_CREAT_GUILD()
	{
		cmd = WebCmd.CREAT_GUILD;
	}
}

[System.Serializable]
public class RES_CREAT_GUILD : RES_BASE
{
	// 길드
	public string GuildName;            //  길드이름
	public int GuildMarkID;             //  길드심벌
	public string GuildLeader;          //  길드장
	public List<string> SubLeaders;          //  서브리더
	public List<GMemberInfo> Members;            //  멤버
	public int GuildLevel;              //  길드레벨
	public int GuildPoint;              //  길드포인트

	public int WarWinCnt;               //  길드승수
	public int GuildRank;               //  길드랭킹

	public ApplyState ApplyState;       //  가입신청상태
	public string NoticeMsg;            //  길드 공지사항
	public DateTime CreateTime;         //  길드 생성 시간

	public int GuildWarCnt;				// 길드 전쟁 시작 회수
	public GuildWarState State;		    // 길드전쟁 상태
}

/// <summary>
/// General guild action; GCmd decides which of the other fields the server reads.
/// </summary>
public class REQ_GUILD_COMMAND : REQ_BASE
{
	public GuildCmd GCmd;
	public string Target;
	public int GuildMarkID;
	public ApplyState State;
	public string Msg;
	public REQ_GUILD_COMMAND()
	{
		cmd = WebCmd.GUILD_COMMAND;
	}
}

[System.Serializable]
public class RES_GUILD_COMMAND : RES_BASE
{
	public GuildCmd GCmd;
	public CharacterStatus TargetStatus;
	public RES_GUILD_COMMAND()
	{

	}
}

/// <summary>
/// ///////////////////////////////////////// 길드 정보 커맨드/////////////////////////////////////////
/// </summary>
[System.Serializable]
public class REQ_GUILD_INFO : REQ_BASE
{
	public string GuildName;

	public REQ_GUILD_INFO()
	{
		cmd = WebCmd.GUILD_INFO;
	}
}

[System.Serializable]
public class RES_GUILD_INFO : RES_BASE
{
	/// <summary>
	/// Only Members is set here, so SubLeaders, WaitList and LastBattleMem may still be null.
	/// </summary>
	public RES_GUILD_INFO()
	{
		Members = new List<GMemberInfo>();
	}


	// 길드
	public string GuildName { get; set; }            //  길드이름
	public int GuildMarkID { get; set; }             //  길드심벌
	public string GuildLeader { get; set; }          //  길드장
	public List<string> SubLeaders { get; set; }          //  서브리더
	public List<GMemberInfo> Members { get; set; }          //  멤버
	public Dictionary<string, string> WaitList { get; set; } // 가입신청 리스트



	public int GuildLevel { get; set; }              //  길드레벨
	public long GuildExp { get; set; }               //  길드경험치
	public int GuildPoint { get; set; }              //  길드포인트

	public int WarWinCnt { get; set; }               //  길드승수
	public int GuildRank { get; set; }               //  길드랭킹

	public ApplyState ApplyState { get; set; }       //  가입신청상태
	public string NoticeMsg { get; set; }            //  길드 공지사항
	public DateTime CreateTime { get; set; }         //  길드 생성 시간

	public List<string> LastBattleMem { get; set; }	// 지난 전투 참가자들
	public int GuildWarCnt { get; set; }			// 길드 전쟁 시작 회수
	public GuildWarState State { get; set; }		// 길드전쟁 상태

	/// <summary>
	/// 각 위치정보를 알기위해 길드리더, 서브리더 정보를 가지고 각인원들을 분류한다.
	/// 리스트는 길드원, 서브리더, 길드장 순서로 다시 채워진다.
	/// </summary>
	public void SetMemberPosition()
	{
		bool isMaster = false;                          //  길드장찾았나?
		int subLeaderCnt = 0;                           //  서브리더찾은 숫자
		bool isSub = false;									//  서브 리더인가?

		List<GMemberInfo> Master = new List<GMemberInfo>();
		List<GMemberInfo> Sub = new List<GMemberInfo>();
		List<GMemberInfo> Mem = new List<GMemberInfo>(); //  길드원

		if (Members == null)
		{
			return;
		}
		for (int i = 0; i < Members.Count; i++)
		{
			// Only the first member whose nickname equals GuildLeader is made leader; a duplicate
			// becomes a sub-leader or a member.
			if (isMaster == false && Members[i].nickname == GuildLeader)        //	길드장 찾았다.
			{
				Members[i].position = GuildPosion.LEADER;           // 길드장 설정후
				Master.Add(Members[i]);
				isMaster = true;                            // 길드장 찾음 체크
				continue;
			}

			// The sub-leader search stops once every name in SubLeaders has been matched, so the
			// rest need no inner loop.
			if (SubLeaders != null && subLeaderCnt != SubLeaders.Count)           //  서브리더 수와 체크일치가 안되었으면 검색한다.
			{
				for (int j = 0; j < SubLeaders.Count; j++)
				{
					if (SubLeaders[j] == Members[i].nickname)
					{
						Members[i].position = GuildPosion.SUBLEADER;       //  서브리더 설정후
						Sub.Add(Members[i]);
						subLeaderCnt++;
						isSub = true;                        //  서브리더 찾음 체크
						break;
					}
				}
				// Reset isSub before moving on so the next member is not treated as a sub-leader
				// by mistake.
				if (isSub)        //  서브리더 찾음
				{
					isSub = false;
					continue;
				}
			}

			Members[i].position = GuildPosion.MEMBER;
			Mem.Add(Members[i]);
		}
		// The same list instance is cleared and refilled, so any other holder of this list sees
		// the new order.
		Members.Clear();
		Members.InsertRange(Members.Count, Mem);              //  길드원
		Members.InsertRange(Members.Count, Sub);             //  서브리더
		Members.InsertRange(Members.Count, Master);             //  길드장
	}
}

/// <summary>
/// ////////// 길드가입 요청 커맨드/////////////////////////
/// </summary>
public class REQ_REQUEST_JOIN_GUILD : REQ_BASE
{
	public string GuildID;
	public string GuildName;
	public int IsApply;     // 0 : 신청,  1 : 취소,

	public REQ_REQUEST_JOIN_GUILD()
	{
		cmd = WebCmd.REQUEST_JOIN_GUILD;
	}
}

[System.Serializable]
public class RES_REQUEST_JOIN_GUILD : RES_BASE
{
	// 길드
	public string GuildName;            //  길드이름
	public int GuildMarkID;             //  길드심벌
	public string GuildLeader;          //  길드장
	public List<string> SubLeaders;          //  서브리더
	public List<GMemberInfo> Members;          //  멤버
	public Dictionary<string, string> WaitList;	//  가입 대기

	public int GuildLevel;              //  길드레벨
	public int GuildPoint;              //  길드포인트

	public int WarWinCnt;               //  길드승수
	public int GuildRank;               //  길드랭킹

	public ApplyState ApplyState;       //  가입신청상태
	public string NoticeMsg;            //  길드 공지사항
	public DateTime CreateTime;         //  길드 생성 시간

	public int GuildWarCnt;         //  길드전쟁 시작 횟수
	public GuildWarState State;     //  길드 전쟁 상태

	public List<SearchGuildInfo> WaitGuild;    //  내가 가입 의사를 밝힌 길드
}

/// <summary>
/// ///////////////////////////////////////// 검색 리스트!!!!/////////////////////////////////////////
/// </summary>
public class REQ_SEARCH_GUILD_INFO : REQ_BASE
{
	public string str;              //  검색어. 공백이면 전체검색
	public int skip;                //  무한스크롤로 검색되는 대상 인덱스 번호
	/// <summary>
	/// When false, only the basic search terms are used and Rank, Level, MinMem, MaxMem and
	/// ApplyType are ignored.
	/// </summary>
	public bool Option;             //  detail옵션 체크. false이면 위 3개 변수로만 검색

	public int Rank;                //  옵션 검색인 경우 필요한 변수들 
	public int Level;               //  ""
	public int MinMem;              //  ""
	public int MaxMem;              //  ""
	public List<int> ApplyType;     //  ""

	public REQ_SEARCH_GUILD_INFO()
	{
		cmd = WebCmd.SEARCH_GUILD_INFO;
	}
}

[System.Serializable]
public class RES_SEARCH_GUILD_INFO : RES_BASE
{
	public List<SearchGuildInfo> InfoList;

	public RES_SEARCH_GUILD_INFO()
	{
		InfoList = new List<SearchGuildInfo>();
	}
}
/// <summary>
/// ///////////////////////////////////////// 길드타워 보강///////////////////////////////////////
/// </summary>
[System.Serializable]
public class REQ_GUILD_STRENGTH_COMMAND : REQ_BASE
{
	public GuildStrengthCmd GSCmd;
	public string TargetID;
	public string ChangingTowerID;
	public REQ_GUILD_STRENGTH_COMMAND()
	{
		cmd = WebCmd.GUILD_STRENGTH_COMMAND;
	}
}

[System.Serializable]
public class RES_GUILD_STRENGTH_COMMAND : RES_BASE
{
	public GuildStrengthCmd GSCmd;
	public ValueInfoEX Info;            // 장수 강화,상승,
	public TowerInfo Tower;             // 타워건설, 강화
	public List<ValueInfo> UpgradeItems;    // 업그레이드재료(장수, 유닛)
	public long Gold;                   // 보유골드량
	public long Crystal;                // 보유크리스탈량
	public RES_GUILD_STRENGTH_COMMAND()
	{

	}
}

[System.Serializable]
public class REQ_GUILD_STRENGTH_INFO : REQ_BASE
{
    public REQ_GUILD_STRENGTH_INFO()
    {
        cmd = WebCmd.GUILD_STRENGTH_INFO;
    }
}

[System.Serializable]
public class RES_GUILD_STRENGTH_INFO : RES_BASE
{
    public List<TowerInfo> TowerList = new List<TowerInfo>();
    public List<ValueInfo> GeneralList = new List<ValueInfo>();
    public List<ValueInfo> SoldierList = new List<ValueInfo>();
    public List<ValueInfo> MaterialList = new List<ValueInfo>();
    public RES_GUILD_STRENGTH_INFO()
    {

    }
}
