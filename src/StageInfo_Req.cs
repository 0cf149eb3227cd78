using System;
using System.Collections.Generic;



public class RES_STAGELIST : RES_BASE
{
	#region [ 디자인 데이터 영역 ]

	//진행중인 스테이지 ID
	public int PlayStage { get; set; }
	//클리어가능한 마지막 스테이지..
	public int CurrentStage { get; set; }
	//스테이지 시간별리스트
	public List<StageInfo> Stage { get; set; }
	//스토리스테이지 테마보상
	public List<VInfo> ThemeReward { get; set; }
	//진행중인 스테이지 ID & 남아있는 횟수
	public Dictionary<string, int> PlayStageDic { get; set; }
	//최대획득 가능한 티켓 수 아지트에서 넘어왔을
	public int PlayTicket { get; set; }


	#endregion

	/// <summary>
	/// Collections start empty so that code reading a response whose lists were never assigned
	/// iterates nothing instead of hitting null. PlayTicket is set to 0, the same as its default.
	/// </summary>
	public RES_STAGELIST()
	{
		// Holds the per-time stage list. It stays empty, not null, until filled.
		Stage = new List<StageInfo>();
		ThemeReward = new List<VInfo>();
		// Keys are stage IDs as strings, with the remaining count as the value. Lookups from an
		// int stage ID must convert it to the same text form or they miss.
		PlayStageDic = new Dictionary<string, int>();
		PlayTicket = 0;
	}

}
public class REQ_STAGE_START_TIME : REQ_BASE
{
	#region [ 디자인 데이터 영역 ]

	//시간 요구 타입 (스토리
	public StageStartType StartType { get; set; }//Int

	#endregion

	public REQ_STAGE_START_TIME()
	{
		// Each request fixes its WebCmd in the constructor, so callers fill only the payload
		// fields.
		cmd = WebCmd.STAGE_START_TIME;
	}
}

public class RES_STAGE_START_TIME : RES_BASE
{
	#region [ 디자인 데이터 영역 ]
	//시간 요구 타입 (스토리
	public StageStartType StartType { get; set; }
	//스토리 시작 가능여부
	public bool Start { get; set; }

	#endregion

	public RES_STAGE_START_TIME()
	{
	}
}

//스토리 테마보상 획득 Req
public class REQ_STORY_STAGE_THEME_REWARD : REQ_BASE
{

	#region [ 디자인 데이터 영역 ]

	public int ThemeID { get; set; }//Int
	public int LeaderCaharacter { get; set; }//Int

	#endregion

	public REQ_STORY_STAGE_THEME_REWARD()
	{
		cmd = WebCmd.STORY_STAGE_THEME_REWARD;
	}
}
//스토리 테마보상 획득
public class RES_STORY_STAGE_THEME_REWARD : RES_BASE
{
	#region [ 디자인 데이터 영역 ]

	//골드 획득량
	public int Gold { get; set; }

	//보상 획득 아이템 (보상은 테마 안객체들이 다 개별 카운트라서 말단형태로 변환) 
	//string id (장비 장비타입 uid)
	public List<BaseItem> ThemeReward { get; set; }

	//도전가능해진 스테이지
	public int ThemeID { get; set; }

	#endregion

	public RES_STORY_STAGE_THEME_REWARD()
	{
	}

}

//스토리 스테이지 결과 Req
public class REQ_STORY_STAGE_RESULT : REQ_BASE
{
	#region [ 디자인 데이터 영역 ]

	public int StageID { get; set; }//Int
	public int Score { get; set; }//Int
	public StageResult IsSuccess { get; set; }//Enum
	public DateTime ReqTime { get; set; }//Date
										 //DPS
	public int PauserTime { get; set; }//Int

	#endregion

	public REQ_STORY_STAGE_RESULT()
	{
		// Story result reuses the stage result fields. ReqTime and PauserTime travel with Score
		// and IsSuccess in one call.
		cmd = WebCmd.STORY_STAGE_RESULT;
	}
}

//스토리 스테이지 결과 Res
public class RES_STORY_STAGE_RESULT : RES_BASE
{
	#region [ 디자인 데이터 영역 ]

	//캐릭터 스텟 정보
	public string Infos { get; set; }//Data (CharacterStatus(JSON))

	//골드 획득량
	public long Gold { get; set; }//Int
								  //경험치 
	public int Exp { get; set; }//Int
								//다음 경험치
	public int NextExp { get; set; }//Int
									//레벨업 시 1값을 내려줌
	public int IsLevelUp { get; set; }//Int
									  //클리어 평가	S = 1 , A = 2 , B = 3 , C = 4 , D = 5 , F = 6
	public int ClearGrade { get; set; }//Int
									   //사용 후 남은 체력
	public int Stamina { get; set; }//Int
									//스태미나 차는 시간
	public DateTime UseStamina { get; set; }//Date
											//클리어 시간(초)
	public int ClearTime { get; set; }//Int

	//도전가능한 마지막 스테이지 -> 이게 갱신될때마다 testlist의 다음 스테이지 제한 풀어줌
	public int NextStage { get; set; }//Int

	//진행중인 스테이지 ID
	public int PlayStage { get; set; }//Int

	//현재 스테이지 정보 (모든 테마가 보유)
	public StageInfo CurrentStage { get; set; }

	//진행중인 스테이지 ID & 남아있는 횟수
	public Dictionary<string, int> PlayStageDic { get; set; }

	//레벨업 한 캐릭터 정보
	public List<VInfo> LevelUpChar { get; set; }
	//레벨업 캐릭터 변경 정보
	public List<CharacterStatus> LevelUpInfos { get; set; }

	//보상 획득 아이템
	public List<BaseItem> RewardItem { get; set; }
	//보상 획득 장비
	public List<BaseEquipItem> RewardEquipItem { get; set; }

	#endregion

	public RES_STORY_STAGE_RESULT()
	{
	}
}

//스토리 스테이지 시작 Req
public class REQ_STORY_STAGE_START : REQ_BASE
{
	#region [ 디자인 데이터 영역 ]

	public int EnterType { get; set; }//Int
	public int Level { get; set; }//Int
	public int Stage { get; set; }//int
	public int Leader { get; set; }//Int
								   //서브 캐릭터 리스트
	public ValueInfo SubCharacter { get; set; }//ValueInfo

	#endregion

	public REQ_STORY_STAGE_START()
	{
		cmd = WebCmd.STORY_STAGE_START;
	}
}

//스토리 스테이지 시작 Res
public class RES_STORY_STAGE_START : RES_BASE
{

	#region [ 디자인 데이터 영역 ]

	public bool Start { get; set; }//Bool
								   //도전 한 스테이지
	public int StageID { get; set; }//Int
									//서브캐릭터들 스텟 정보
	public string Infos { get; set; }//Data (CharacterStatus(JSON))

	//리더캐릭터 스텟 정보
	public CharacterStatus Leader { get; set; }//Data (CharacterStatus)
											   //서브 캐릭터
	public KeyValuePair<string, CharacterStatus> SubCharacter { get; set; }


	#endregion

	public RES_STORY_STAGE_START()
	{
		// A default KeyValuePair has a null Key and a null Value. Callers must check both before
		// use when no sub character was sent.
		SubCharacter = new KeyValuePair<string, CharacterStatus>();
	}
}

//팀 변경 REQ
public class REQ_TEAM_CHANGE : REQ_BASE
{
	public string token { get; set; }
	public int beforeMember { get; set; }
	public int afterMember { get; set; }

	public REQ_TEAM_CHANGE()
	{
		cmd = WebCmd.TEAM_CHANGE;
	}

}

//팀 변경 RES
public class RES_TEAM_CHANGE : RES_BASE
{
	public List<CharacterStatus> Team;

	public RES_TEAM_CHANGE()
	{
	}

}

#region [ Temp Mode ]


public class REQ_TEMP_FRIEND_INFO_LIST : REQ_BASE
{
	public REQ_TEMP_FRIEND_INFO_LIST()
	{
		cmd = WebCmd.TEMP_FRIEND_INFO_LIST;
	}
}

[Serializable]
public class RES_TEMP_FRIEND_INFO_LIST : RES_BASE
{
	//====================================================================================
	#region [ 디자인 데이터 영역 ]


	public List<FriendSimpleInfo> FriendList { get; set; }//List<FriendSimpleInfo>



	#endregion




	//====================================================================================
	#region [ 로직 영역 ]


	public RES_TEMP_FRIEND_INFO_LIST()
	{

	}



	#endregion
	//====================================================================================
}



public class REQ_TEMP_RESULT : REQ_BASE
{
	public string token { get; set; }//매개 변수
	public int stageID { get; set; }//스테이지 번호
	/// <summary>
	/// Score is sent with the result here rather than at start.
	/// </summary>
	public int score { get; set; }//Temp 에서는 Score 가 나중에 올라온다.
	public StageResult isSuccess { get; set; }//성공여부
	public DateTime reqTime { get; set; }//Data 를 보낸 시간
	public int pauserTime { get; set; }//DPS 측정을 위한 AI checker

	public REQ_TEMP_RESULT()
	{
		cmd = WebCmd.TEMP_RESULT;
	}
}

public class RES_TEMP_RESULT : RES_BASE
{
	public string Infos { get; set; }//캐릭터 정보들.
	public int Gold { get; set; }
	public int Exp { get; set; }
	public int NextExp { get; set; }
	/// <summary>
	/// Compared with the story result's level-up flag, this one also has -1 for max level, so
	/// checks must not treat any nonzero value as a level-up.
	/// </summary>
	public int IsLevelUp { get; set; }//만렙시 -1로 간다
	public int ClearGrade { get; set; }
	public int ClearTime { get; set; }
	public int NextStage { get; set; }
	public int PlayStage { get; set; }//현재 진행하는 스테이지가 내려온다
	public int CurrentStage { get; set; }//현재 진행해 야하는 스테이지다 이건 계속 올라간다
	public List<StageInfo> Stage { get; set; }
	public List<ValueInfo> LevelUpChar { get; set; }//Value info는 id 와 값이 들어온다.
	public List<CharacterStatus> LevelUpInfos { get; set; }
	public List<ValueInfo> RewardItem { get; set; }//Value info는 id 와 값이 들어온다.
}

public class REQ_TEMP_START : REQ_BASE
{
	public string token;
	public int level;
	public int stage;

	public REQ_TEMP_START()
	{
		cmd = WebCmd.TEMP_START;
	}
}

public class RES_TEMP_START : RES_BASE
{
	public bool Start;
	public int StageID;
	public string Infos;
}

#endregion
#region [ 시험용 캐릭터 ]




public class REQ_TEST_CHARACTER_LIST : REQ_BASE
{
	public REQ_TEST_CHARACTER_LIST()
	{
		cmd = WebCmd.TEST_CHARACTER_INFO_LIST;
	}

}

[Serializable]
public class RES_TEST_CHARACTER_LIST : RES_BASE
{
	//============================================
	#region [ 디자인 데이터 영역 ]

	public Dictionary<string, CharacterStatus> CharacterDic;  //서버에 저장되어 있는 파티 정보

	#endregion
	//============================================
	#region [ 로직 용 데이터 ]


	public RES_TEST_CHARACTER_LIST()
	{
		// Starts empty so the party lookup works before any characters arrive.
		CharacterDic = new Dictionary<string, CharacterStatus>();
	}

	#endregion
	//============================================
}

#endregion
public class REQ_TRIAL_TOWER_INFO : REQ_BASE
{
	public int LeaderCharacter;

	public REQ_TRIAL_TOWER_INFO()
	{
		cmd = WebCmd.REQUEST_TRIAL_TOWER_INFO;
	}
}

public class RES_TRIAL_TOWER_INFO : RES_BASE
{
	/// <summary>
	/// Current position in the tower. ClearStageList and RewardStageList hold stage IDs.
	/// </summary>
	public int CurrentStage;
	public List<int> ClearStageList;
	public List<int> RewardStageList;

	/// <summary>
	/// Only ClearStageList is created here. The other lists keep whatever the response assigns.
	/// </summary>
	public RES_TRIAL_TOWER_INFO()
	{
		ClearStageList = new List<int>();
		// Same value as the int default. It is kept explicit alongside RES_STAGELIST.PlayTicket.
		PlayTicket = 0;
	}

	//최대획득 가능한 티켓 수 Ahit에 넘어왔을때 넘어옴
	public int PlayTicket { get; set; }
}

public class REQ_TRIAL_TOWER_RESET : REQ_BASE
{
	public int LeaderCharacter;

	public REQ_TRIAL_TOWER_RESET()
	{
		cmd = WebCmd.TRIAL_TOWER_RESET;
	}


}

public class RES_TRIAL_TOWER_RESET : RES_BASE
{
	public int CurrentStage;
	public List<int> ClearStageList;

	public RES_TRIAL_TOWER_RESET()
	{
		// Starts empty so a reset reply with no cleared stages reads as an empty list.
		ClearStageList = new List<int>();
	}
}

//수호자의 탑 스테이지 결과 Req
public class REQ_TRIAL_TOWER_STAGE_RESULT : REQ_BASE
{

	#region [ 디자인 데이터 영역 ]

	public int StageID { get; set; }//Int
	public int Score { get; set; }//Int
	public StageResult IsSuccess { get; set; }//Enum
	/// <summary>
	/// KillCount and ClearTime go with the result because the start reply's ClearType picks between
	/// a kill target and a monster-count target.
	/// </summary>
	public int KillCount { get; set; }//Int
	public int ClearTime { get; set; }//Int
									  //DPS
	public int PauserTime { get; set; }//Int

	#endregion

	public REQ_TRIAL_TOWER_STAGE_RESULT()
	{
		cmd = WebCmd.TRIAL_TOWER_STAGE_RESULT;
	}
}

//수호자의 탑 스테이지 결과 Res
public class RES_TRIAL_TOWER_STAGE_RESULT : RES_BASE
{
	#region [ 디자인 데이터 영역 ]

	//골드 획득량
	public long Gold { get; set; }//Int

	//클리어 평가	S = 1 , A = 2 , B = 3 , C = 4 , D = 5 , F = 6
	public int ClearGrade { get; set; }//Int

	//사용 후 남은 체력
	public int Stamina { get; set; }//Int
									//스태미나 차는 시간
	public DateTime UseStamina { get; set; }//Date
											//클리어 시간(초)
	public int ClearTime { get; set; }//Int
									  //도전가능한 마지막 스테이지
	public int NextStage { get; set; }//Int

	//다음 스테이지 오픈 레벨 
	//아일라에서 개방된 스테이지나 개방되지 않은 스테이지를 알려주기 위함 
	public int StageUnlockLv { get; set; }//Int

	//클리어 한 스테이지 
	public List<int> ClearStage { get; set; }//Int

	//보상 획득 아이템
	public List<BaseItem> RewardItem { get; set; }
	//보상 획득 장비
	public List<BaseEquipItem> RewardEquipItem { get; set; }

	#endregion

	public RES_TRIAL_TOWER_STAGE_RESULT()
	{
	}
}

//수호자의 탑 스테이지 시작 Req
public class REQ_TRIAL_TOWER_STAGE_START : REQ_BASE
{
	#region [ 디자인 데이터 영역 ]

	//0 = 일반, 2 = 인수인계
	public int EnterType { get; set; }//Int

	//리더 캐릭터 ID
	public int LeaderCharacter { get; set; }//Int

	//스테이지 ID
	public int StageID { get; set; }//int

	#endregion

	public REQ_TRIAL_TOWER_STAGE_START()
	{
		cmd = WebCmd.TRIAL_TOWER_STAGE_START;
	}
}

//수호자의 탑 스테이지 시작 Res
public class RES_TRIAL_TOWER_STAGE_START : RES_BASE
{
	#region [ 디자인 데이터 영역 ]

	//진행횟수(현재 수호자의 탑만 사용 0~2 끝)
	public int PlayCount { get; set; }

	//티켓수(0~2 개만 이지만 클라는 체크를 퍼펙트로 하고 있었기 때문에 현재는 0~5 까지허용)
	public int TicketCount { get; set; }

	//사용 후 남은 체력
	public int Stamina { get; set; }//Int
									//스태미나 차는 시간
	public DateTime UseStamina { get; set; }//Date

	//몬스터 처치형 0 또는 몬스터 포함형 USE_MONSTER_CNT 1
	public int ClearType { get; set; }//Int

	//클리어타입의 값
	public int TypeValue { get; set; }//Int

	#endregion

	public RES_TRIAL_TOWER_STAGE_START()
	{
	}
}

#region [ 튜토리얼 ]

public class REQ_TUTORIAL_COMPLETE : REQ_BASE
{
	public int TutoGroupID;//튜토리얼 그룹 ID

	public REQ_TUTORIAL_COMPLETE()
	{
		cmd = WebCmd.TUTORIAL_COMPLETE;
	}
}

public class RES_TUTORIAL_COMPLETE : RES_BASE
{
	public RES_TUTORIAL_COMPLETE()
	{
	}
}

//튜토리얼 조회
public class REQ_TUTORIAL_INFO : REQ_BASE
{
	public REQ_TUTORIAL_INFO()
	{
		cmd = WebCmd.TUTORIAL_INFO;
	}

}

public class RES_TUTORIAL_INFO : RES_BASE
{
	public Dictionary<int, bool> dicTutorial;

	public RES_TUTORIAL_INFO()
	{
		// Starts empty, so a missing entry must be treated as absent rather than looked up
		// directly.
		dicTutorial = new Dictionary<int, bool>();
	}
}

#endregion

public class REQ_UNREGIST_USER : REQ_BASE
{
	public REQ_UNREGIST_USER()
	{
		cmd = WebCmd.UNREGIST_USER;
	}
}

public class RES_UNREGIST_USER : RES_BASE
{
	public RES_UNREGIST_USER()
	{
	}
}
public class REQ_USE_IMPROVE_ITEM : REQ_BASE
{
	public string token;
	public int characterID;
	public ItemType useType;
	/// <summary>
	/// Each ValueInfo pairs an item ID with a value, matching the Item list sent back.
	/// </summary>
	public List<ValueInfo> itemID;
	public string target;

	public REQ_USE_IMPROVE_ITEM()
	{
		cmd = WebCmd.USE_IMPROVE_ITEM;
	}
}
public class RES_USE_IMPROVE_ITEM : RES_BASE
{
	public CharacterStatus Status;
	public List<ValueInfo> Item;
	public int Gold;

	public RES_USE_IMPROVE_ITEM()
	{
	}
}
public class REQ_ADD_CHARATER : REQ_BASE
{
	public int CharacterID;

	public REQ_ADD_CHARATER()
	{
		cmd = WebCmd.ADD_CHARATER;
	}
}

[Serializable]
public class RES_ADD_CHARATER : RES_BASE
{
	//============================================
	#region [ 디자인 데이터 영역 ]


	public List<CharacterStatus> charaters; //획득한 캐릭터
	public List<CharacterStatus> team; //현재 팀
	public bool isSuccess;//획득 성공여부
	/// <summary>
	/// Stage opened by acquiring the character. It is read together with isSuccess.
	/// </summary>
	public int OpenStage;//획득시 오픈되는 스테이지

	#endregion
	//============================================
	#region [ 로직 데이터 영역 ]


	public RES_ADD_CHARATER()
	{

	}
	#endregion
	//============================================
}

public class REQ_CHANGE_LEADER_CHARACTER : REQ_BASE
{
	public int CharacterID;

	public REQ_CHANGE_LEADER_CHARACTER()
	{
		cmd = WebCmd.CHANGE_LEADER_CHARACTER;
	}
}

[Serializable]
public class RES_CHANGE_LEADER_CHARACTER : RES_BASE
{

	//============================================
	#region [ 디자인 데이터 영역 ]
	//리더캐릭터 정보
	public CharacterStatus LeaderCharacter { get; set; }//Data (CharacterStatus(JSON))

	//접속 서버 IP
	public string AcceptIP { get; set; }//String

	//접속 서버 Port
	public int AcceptPort { get; set; }//Int

	#endregion
	//============================================
	#region [ 로직 용 데이터 ]


	public RES_CHANGE_LEADER_CHARACTER()
	{
	}

	#endregion
	//============================================
}

public class REQ_IMPROVE_CHARACTER_STAT : REQ_BASE
{
	/// <summary>
	/// When true, the request asks for stat reset rather than allocation of the listed Stats.
	/// </summary>
	public bool Reset;
	public int CharacterID;
	public List<ValueInfo> Stats;

	public REQ_IMPROVE_CHARACTER_STAT()
	{
		cmd = WebCmd.IMPROVE_CHARACTER_STAT;
	}
}

[Serializable]
public class RES_IMPROVE_CHARACTER_STAT : RES_BASE
{


	//============================================
	#region [ 디자인 데이터 영역 ]


	public CharacterStatus Character;  //변경된 캐릭터를 보낸다.

	#endregion
	//============================================

	#region [ 로직 용 데이터 ]


	public RES_IMPROVE_CHARACTER_STAT()
	{
	}

	#endregion
	//============================================
}
public class ServerInfo
{
	public string ipAddress;
	public int port;

	/// <summary>
	/// Leaves ipAddress null and port 0, so connectionString reads ":0" until both fields are
	/// filled.
	/// </summary>
	public ServerInfo() { }
	public ServerInfo(string address, int port)
	{
		ipAddress = address;
		// The parameter shadows the field, so "this." is required. Without it the parameter is
		// assigned to itself and the field stays 0.
		this.port = port;
	}

	public string connectionString
	{
		get
		{
			// Joins host and port with a colon, so ipAddress "host" and port 7000 give
			// "host:7000". A null ipAddress formats as empty and gives ":7000". An unset port
			// gives ":0".
			return string.Format("{0}:{1}", ipAddress, port);
		}
	}
}

public class ChatServerInfo : ServerInfo
{
	public string channelID;


	public ChatServerInfo() { }

	public bool IsSafeID()
	{
		// True only when channelID is neither null nor empty. A whitespace-only ID still counts as
		// set. After the parameterless constructor this is false until channelID is assigned.
		return !string.IsNullOrEmpty(channelID);
	}
}

public class NLobbyServerInfo : ServerInfo
{
	public string networkLobbyID;

	public NLobbyServerInfo() { }

	public bool IsSafeID()
	{
		// Same rule as the chat info: null or empty networkLobbyID returns false, and any other
		// string, including whitespace, returns true.
		return !string.IsNullOrEmpty(networkLobbyID);
	}
}
