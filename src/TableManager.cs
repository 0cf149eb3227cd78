#define ENABLE_LOGS

using UnityEngine;
using System.Collections.Generic;
using System;

public class TableManager : MonoBehaviour
{
    private static TableManager instance_ = null;

    public static TableManager instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = FindObjectOfType(typeof(TableManager)) as TableManager;
                if (instance_ == null)
                {
                    var obj = new GameObject();
                    obj.name = "TableManager";
                    instance_ = obj.AddComponent<TableManager>();
                }
            }

            return instance_;
        }
    }
    public TableParser<TableDataLocalize> tableLocalize;
    public TableParser<TableDataErrorMsgPacket> tableDataErroMsgPacket;
    public TableParser<TableDataQuestLocalize> tableLocalizeQuest;
    public TableParser<TableDataItemInfo> tableItemInfo;
    public TableParser<TableDataBaseCharacter> tableBaseCharacter;
    public TableParser<TableDataBaseItem> tableBaseItemInfo;                //테이블 초기값 설정 구조체
    public TableParser<TableDataMonsterInfo> tableMonsterInfo;                //테이블 초기값 설정 구조체
    public TableParser<TableDataLevelExp> tableLevelExp;                //테이블 초기값 설정 구조체
    public TableParser<ITableDataResources> tableResources;                //테이블 초기값 설정 구조체
    public TableParser<TableDataBaseMonster> tableBaseMonster;                //몬스터 테이블
    public TableParser<TableDataMaterialItem> tableMaterialItem;                //테이블 초기값 설정 구조체
    public TableParser<TableDataAblity> tableDataAblity;                //테이블 초기값 설정 구조체 (능력치)
    public TableParser<TableDataAblityCost> tableDataAblityCost;        //테이블 초기값 설정 구조체 (능력치 Cost)
    public TableParser<TableDataSkillInfo> tableDataSkillInfo;                //테이블 초기값 설정 구조체
    public TableParser<TableDataSkillList> tableDataSkillList;                //테이블 초기값 설정 구조체
    public TableParser<TableDataOrbInfo> tableDataOrbInfo;                                //테이블 초기값 설정 구조체
    public TableParser<TableDataBaseInfoSkillEffect> tableDataInfoSkillEffect;
    public TableParser<TableDataGadgetStatus> tableDataGadgetStatus;
    public TableParser<TableDataBaseGadget> tableDataBaseGadget;
    public TableParser<TableDataGuildFlag> tableDataGuildFlag;
    public TableParser<TableDataGuildLevel> tableDataGuildLevel;
    public TableParser<TableDataStatusID> tableDataStatusID;
    public TableParserTwokey<int, TableDataSetOption<int>> tableDataSetOption;
    public TableParser<TableDataUpgradeItem> tableDataUpgradeItem;        //초월 아이템
    public TableParser<TableDataItemLevelUpInfo> tableDataItemLevelUpInfo;    //아이템 레벨업(초월) 정보
    public TableParser<TableDataRandomOption> tableDataRandomOption;    //랜덤옵션
    public TableParser<TableDataLevelUpExpItem> tableDataLevelUpExpItem;    //아이템 레벨업 재료 얻는 Exp
    public TableParser<TableDataEnchantDefine> tableDataEnchantDefine;                        //초월 소재들
    public TableParser<TableDataEnchantData> tableDataEnchantData;                            //초월 소재들
    public TableParser<TableDataStageResult> tableDataStageResult;        //테이블 초기값 설정 구조체
    public TableParser<TableDataStageResultTrial> tableDataStageResultTrial;    //테이블 초기값 설정 구조체
    public TableParser<TableDataWealth> tableDataWealth;            // 재화 테이블
    public TableParserTwokey<int, TableDataWealthCost<int>> tableDataWealthCost;    // 재화 비용
    public TableParser<TableDataStageResultDayDungeon> tableDataStageResultDayDungeon;        //테이블 초기값 설정 구조체
    public TableParser<TableDataStageResultSeal> tableDataStageResultSeal;    //테이블 초기값 설정 구조체
    public TableParser<TableDataRankTier> tableDataRankTier;        // 순위 티어 테이블
    public TableParser<TableDataResultRank> tableDataResultRank;    // 순위 테이블
    public TableParser<TableDataRankPoint> tableDataRankPoint;        // 순위 포인트 테이블
    public TableParser<TableDataRewardUI> tableDataRewardUI;        //UI에 보상 연출 테이블
    public TableParser<TableDataChat> tableDataChat;                // Chatting
    public TableParser<TableDataMakeItem> tableDataMakeItem;        // 아이템 Make 정보
    public TableParser<TableDataMakeItemListBaseItem> tableDataMakeItemListBaseItem; //Material ID 별 기본 아이템
    public TableParserTwokey<int, TableDataResetWealth<int>> tableDataResetWealth; // 리셋 최대치
    public TableParser<TableDataGuildDailyReward> tableDataGuildDailyReward;        //일일 보상 테이블
    public TableParser<TableDataWorldMapRP> tableDataWorldMapRP;        // 월드맵 RP 정보
    public TableParser<TableDataWorldMonster> tableDataWorldMonster;    // 몬스터 정보
    public TableParser<TableDataCommonSkill> tableDataCommonSkill;        // 공용 기술 정보
    public TableParser<TableDataWorldMiniMap> tableDataWorldMiniMap;    // 미니맵 정보
    public TableParser<TableDataWorld_Dungeon> tableDataWorldDungeon;        // 던전 정보
    public TableParser<TableDataWorld_Gimmick> tableDataWorldGimmick;    // 기믹 정보
    public TableParser<TableDataWorldGimmickRP> tableDataWorldGimmickRP;    // 기믹 정보
    public TableParser<TableDataWorldBuff> tableDataWorldBuff;            // 버프 정보
    public TableParser<TableDataFieldArea> tableDataFieldArea;            // 필드 영역 정보
    public TableParser<TableDataWorldBuffSpecial> tableDataWorldBuffSpecial;            // 특수 버프 정보
    public TableParserTwokey<int, TableDataWorldBuffEvent<int>> tableDataWorldBuffEvent;            //이벤트 버프 정보
    public TableParser<TableDataWorld_BossRaid> tableDataWorldRaidDungeon;    // 보스레이드
    public TableParser<TableDataWorld_BossRaidLocalize> tableDataWorldRaidLocal;    // 보스레이드 Localize
    public TableParser<TableDataWorld_BossRaidAddCondition> tableDataWorldRaidAddCondition;    //보스레이드 레이드 추가 조건
    public TableParser<TableDataWorld_BossRaidWave> tableDataWorldRaidWave;    // 보스레이드 웨이브
    public TableParser<TableDataWorld_BossRaidOpenCondition> tableDataWorldRaidOpenCondition;    //레이드 입장 제한 시간
    public TableParser<TableDataWorld_BossRaidLotation> tableDataWorldRaidLotation; //레이드 위치별 정보
    public TableParser<TableDataPartyBonus> tableDataPartyBonus;    //파티 보너스
    public TableParser<TableDataBaseCastle> tableDataBaseCastle; // 영지 정보
    public TableParser<TableDataBaseCastleBattle> tableDataBaseCastleBattle; // 영지 전투 정보
    public TableParserTwokey<int, TableDataBaseCastleRankReward<int>> tableDataBaseCastleRankReward; // 영지 순위 보상 정보
    public TableParserTwokey<int, TableDataStageInfoUI<int>> tableStageInfoUI;                //스테이지 정보
    public TableParserTwokey<int, TableDataStatusInfo<int>> tableStatusInfo;                // 직업별 레벨업 능력치
    public TableParserTwokey<int, TableDataSkillLevelUp<int>> tableSkillLevelUp;            // 스킬 레벨업 정보
    public TableParserTwokey<int, TableDataSkillLevelUpCost<int>> tableSkillLevelUpCost;    // 스킬 레벨업 Cost 정보
    public TableParserTwokey<int, TableDataConversation<int>> tableConversation;            //컷씬 Table
    public TableParserTwokey<int, TableDataJobStep<int>> tableDataJobStep;        //스텝
    public TableParserTwokey<int, TableDataBaseRune<int>> tableDataBaseRune;        //룬 정보
    public TableParserTwokey<int, TableDataStatusPoint<int>> tableDataStatusPoint;        //스텟 포인트 정보
    public TableParserTwokey<int, TableDataBattleFieldInfo<int>> tableDataBattleFieldInfo;

    public TableParser<TableDataStageMonsters> tableDataStageMonsters;            // 스테이지상 몬스터들
    public TableParser<TableDataOrdealStageMonsters> tableDataOrdealStageMonsters;// 시련 상태에서의 스테이지상 몬스터들

    public Dictionary<int, List<int>> monsterInSceneList = new Dictionary<int, List<int>>(); //key : sceneNumber, list : MonsterList

    public Dictionary<int, List<int>> monsterInRaidWave = new Dictionary<int, List<int>>(); //key : DungeonGroup, list : Wave MonsterList
    public Dictionary<int, List<int>> diffiecultyRaidDungeon = new Dictionary<int, List<int>>(); //key : DungeonGroup, list : Diffieculty List
    public Dictionary<int, Dictionary<int, List<TableDataWorld_BossRaidLotation>>> BossRaidLotationData = new Dictionary<int, Dictionary<int, List<TableDataWorld_BossRaidLotation>>>(); //key : npcID
    public Dictionary<int, List<int>> dic_fieldArea = new Dictionary<int, List<int>>(); //key : 월드맵 region, value : 필드 영역 테이블 인덱스
    public TableParserTwokey<int, TableDataLevelUpExpWarUnit<int>> tableDataLevelUpExpWarUnit;                    //테이블 초기값 설정 구조체
    public TableParser<TableDataBaseInfoWarUnit> tableDataBaseInfoWarUnit;                        // 몬스터 테이블
    public TableParser<TableDataGachaItem> tableDataGachaItem;                        //테이블 초기값 설정 구조체
    public TableParser<TableDataRevival> tableDataRevival;                //부활 테이블
    public TableParser<TableDataQuestPeriod> tableDataQuestPeriod;    //일일 퀘스트 테이블
    public TableParser<TableDataQuestAchieve> tableDataQuestAchieve;    //업적 테이블
    public TableParser<TableDataProductItemType> tableDataProductItemType; //상품 타입별 획득 량 정보 테이블
    public TableParser<TableDataQuestMMO> tableDataQuestMMO;                //월드맵 퀘스트 테이블
    public TableParser<TableDataQuestCategory> tableDataQuestCategory;        //퀘스트 카테고리 테이블
    public TableParser<TableDataQuestEpisode> tableDataQuestEpisode;        //에피소드 테이블
    public TableParser<TableDataQuestScroll> tableDataQuestScroll;    // 미션 스크롤 테이블
    public TableParser<TableDataNPCPlayer> tableDataNPCPlayer;    // 월드맵 NPC 테이블
    public TableParserTwokey<int, TableDataConversation<int>> tableConversation_Quest;                    //퀘스트 컷씬 Table
    public TableParser<TableDataMapPathWay> tableDataMapPathWay;    //경로 찾기 정보
    public TableParser<TableDataMapPathWayMultiple> tableDataMapPathWay_Multiple;    //경로 찾기 정보
    public TableParser<TableDataRegionWP> tableDataRegionWP;        //리전별 WP 월드포인트 정보
    public TableParser<TableDataWorldRegion> tableDataWorldRegion;        //리전별 정보
    public TableParser<TableDataWP> tableDataWP;                // WP 월드포인트 정보
    public TableParser<TableDataPortal> tableDataPortal;        // 포탈 정보
    public TableParser<TableDataSceneInfo> tableDataSceneInfo;        // 씬 정보
    public TableParser<TableDataAttribute> tableDataAttribute;                // 속성 테이블
    public TableParser<TableDataBoxSlotInfo> tableDataBoxSlotInfo;                // 박스 슬롯 정보
    public TableParser<TableDataSkillSecretBook> tableDataSkillSecretBook;        // 비전서 정보
    public TableParser<TableDataUIMainCategory> tableDataUIMainCategory;        // ui 메인 카테고리 정보
    public TableParser<TableDataSingleDungeon> tableDataSingleDungeon;        // 싱글 던전 정보
    public TableParser<TableDataShopCategory> tableDataShopCategory;        // 상점 카테고리 정보
    public TableParser<TableDataShopItem> tableDataShopItem;        // 유료 다이아 샵
    public TableParser<TableDataRandomBossRegion> tableDataRandomBossRegion;                //랜덤보스 지역
    public TableParser<TableDataShopPackage> tableDataShopPackage;                //상점 패키지 정보
    public TableParser<TableDataQuestOverType> tableDataQuestOverType;  //퀘스트 파생 구조체
    public TableParser<TableDataSafeZone> tableDataSafeZone;         //세이프존 파생 구조체
    public TableParserTwokey<int, TableDataTutorial<int>> tableDataTutorial;         //튜토리얼 파생 구조체
    public TableParser<TableDataWorldList> tableDataWorldList;         //월드 리스트 파생 구조체
    public TableParser<TableDataWorld> tableDataWorld;         //월드 파생 구조체
    public TableParser<TableDataRegionMap> tableDataRegionMap;         //리전맵 정보 파생 구조체
    public TableParser<TableDataBaseMap> tableDataBaseMap;                //맵 정보 파생 구조체
    public TableParserTwokey<int, TableDataBaseMapObject<int>> tableDataBaseMapObject;                //맵 오브젝트 정보 파생 구조체
    public TableParser<TableDataGuildRaid> tableDataGuildRaid;                // 길드 레이드 파생 구조체
    public TableParser<TableDataWayPoint> tableDataWayPoint;         //월드맵 웨이포인트 OBJ 파생 구조체
    public TableParser<TableDataAttendNormal> tableDataAttendNormal;                // 출석보상 파생 구조체
    public TableParser<TableDataAttendContinue> tableDataAttendContinue;        // n 일 연속 보상 파생 구조체
    public TableParser<TableDataMailPath> tableDataMailPath;        // 편지지 파생 구조체
    public TableParser<TableDataUnlockMessage> tableDataUnlockMessage;        // 기능 해금 파생 구조체
    public TableParser<TableDataProhibitedWords> tableDataProhibitedWords;        // 금지단어 구조체
    public TableParser<TableDataZoneReward> tableDataZoneReward;                // 기지 보상 파생 구조체
    public TableParser<TableDataJournalStat> tableDataJournalStat;                // 여정 스탯 파생 구조체
    public TableParserTwokey<int, TableDataNormal_MakeItem<int>> tableDataNormalMakeItem;            // 일반 제조 파생 구조체
    public TableParserTwokey<int, TableDataTradeCategory<int>> tableDataTradeCategory;            // 아이템 거래 카테고리 파생 구조체
    public TableParserTwokey<int, TableDataItemCategory<int>> tableDataItemCategory;            // 아이템 카테고리 파생 구조체
    public TableParser<TableDataFreeBattleReward> tableDataFreeBattleReward;  // 자유격투 보상 파생 구조체
    public TableParser<TableDataFreeBattleBaseInfo> tableDataFreeBattleBaseInfo;  // 자유격투 기본 정보 파생 구조체
    public TableParser<TableDataResultRankSeason> tableDataResultRankSeason;  // 시즌 랭킹 보상 파생 구조체
    public TableParser<TableDataPurchaseID> tableDataPurchaseID;  // 구매 ID (storeId)파생 구조체
    public TableParser<TableDataSystemVariable> tableDataSystemVariable; // 시스템 변수 파생 구조체
    public TableParser<TableDataMine> tableDataMine; // 광차 관련 파생 구조체
    public TableParser<TableDataBaseTitle> tableDataBaseTitle; // 타이틀(칭호) 관련 파생 구조체
    public TableParser<TableDataHelper> tableDataHelper; //도움말
    public TableParser<TableDataSingleAtk> tableDataSingleAtk; //싱글공격
    public TableParser<TableDataBaseLoadingInfo> tableDataLoadingInfo; //로딩정보
    public TableParser<TableDataVehicleInfo> tableDataVehicleInfo; //탈것 정보
    public TableParserTwokey<int, TableDataVehicleStatus<int>> tableDataVehicleStatus; //탈것 스탯
    public TableParser<TableDataGradeGuide> tableDataGradeGuide;
    public TableParser<TableDataProductNotice> tableDataProductNotice;
    public TableParser<TableDataEventRoulette> tableDataEventRoulette;
    public TableParser<TableDataRandomMakeNickname> tableDataRandomMakeNickname;
    public TableParser<TableDataBuffContinueDefine> tableDataBuffContinueDefine;        // 지속 효과류 버프 파생 구조체
    public TableParser<TableDataSystemClientCommand> tableDataSystemClientCommand;  // 시스템 명령어 파생 구조체
    public TableParser<TableDataCollectBookItem> tableDataCollectionBookItem; // 도감 파생 구조체
    public TableParser<TableDataSelectLanguage> tableDataSelectLanguage;    // 언어 설정 시 자막 선택 버튼
    public StageEventBaseData stageEventBaseData { get; private set; }

    void Awake()
    {
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

#if ENABLE_LOGS
        LogMgr.Log(LogEnum.Default, "TableDataWorldMonster Awake");
#endif
        LogMgr.Log(LogEnum.Default, "TableDataWorldMonster Awake : tableLocalize");
        //언어 설정
        LoadLocalizedTable();

        tableDataSingleDungeon = tableDataSingleDungeon ?? new TableParser<TableDataSingleDungeon>("Data/Table/GameData/DungeonManagement", E_TABLE_EXTENSION.CSV);
        tableDataGuildRaid = tableDataGuildRaid ?? new TableParser<TableDataGuildRaid>("Data/Table/GameData/Guild_Raid", E_TABLE_EXTENSION.CSV);
        tableBaseCharacter = tableBaseCharacter ?? new TableParser<TableDataBaseCharacter>("Data/Table/GameData/BaseInfo_Character", E_TABLE_EXTENSION.CSV);
        tableBaseItemInfo = tableBaseItemInfo ?? new TableParser<TableDataBaseItem>("Data/Table/GameData/BaseInfo_Item", E_TABLE_EXTENSION.CSV);
        tableDataOrbInfo = tableDataOrbInfo ?? new TableParser<TableDataOrbInfo>("Data/Table/GameData/Orb", E_TABLE_EXTENSION.CSV);
        tableMonsterInfo = tableMonsterInfo ?? new TableParser<TableDataMonsterInfo>("Data/Table/GameData/MonsterStatus", E_TABLE_EXTENSION.CSV);
        tableLevelExp = tableLevelExp ?? new TableParser<TableDataLevelExp>("Data/Table/GameData/LevelUpEXP_Character", E_TABLE_EXTENSION.CSV);
        tableResources = tableResources ?? new TableParser<ITableDataResources>("Data/Table/GameData/ResourcesInfo", E_TABLE_EXTENSION.CSV);
        tableBaseMonster = tableBaseMonster ?? new TableParser<TableDataBaseMonster>("Data/Table/GameData/BaseInfo_Monster", E_TABLE_EXTENSION.CSV);
        tableMaterialItem = tableMaterialItem ?? new TableParser<TableDataMaterialItem>("Data/Table/GameData/MaterialItem", E_TABLE_EXTENSION.CSV);
        tableDataSkillInfo = tableDataSkillInfo ?? new TableParser<TableDataSkillInfo>("Data/Table/GameData/BaseInfo_Skill", E_TABLE_EXTENSION.CSV);
        tableDataSkillList = tableDataSkillList ?? new TableParser<TableDataSkillList>("Data/Table/GameData/BaseInfo_Character_SkillList", E_TABLE_EXTENSION.CSV);
        tableDataGadgetStatus = tableDataGadgetStatus ?? new TableParser<TableDataGadgetStatus>("Data/Table/GameData/GadgetStatus", E_TABLE_EXTENSION.CSV);
        tableDataBaseGadget = tableDataBaseGadget ?? new TableParser<TableDataBaseGadget>("Data/Table/GameData/BaseInfo_Gadget", E_TABLE_EXTENSION.CSV);
        tableDataGuildFlag = tableDataGuildFlag ?? new TableParser<TableDataGuildFlag>("Data/Table/GameData/GuildFlag", E_TABLE_EXTENSION.CSV);
        tableDataGuildLevel = tableDataGuildLevel ?? new TableParser<TableDataGuildLevel>("Data/Table/GameData/GuildLevel", E_TABLE_EXTENSION.CSV);
        tableDataInfoSkillEffect = tableDataInfoSkillEffect ?? new TableParser<TableDataBaseInfoSkillEffect>("Data/Table/GameData/BaseInfo_Skill_Effect", E_TABLE_EXTENSION.CSV);

        tableDataStatusID = tableDataStatusID ?? new TableParser<TableDataStatusID>("Data/Table/GameData/StatusID", E_TABLE_EXTENSION.CSV);
        tableDataSetOption = tableDataSetOption ?? new TableParserTwokey<int, TableDataSetOption<int>>("Data/Table/GameData/SetOption_New", E_TABLE_EXTENSION.CSV);
        tableDataUpgradeItem = tableDataUpgradeItem ?? new TableParser<TableDataUpgradeItem>("Data/Table/GameData/UpgradeItem", E_TABLE_EXTENSION.CSV);
        tableDataItemLevelUpInfo = tableDataItemLevelUpInfo ?? new TableParser<TableDataItemLevelUpInfo>("Data/Table/GameData/LevelUpInfo_Item", E_TABLE_EXTENSION.CSV);
        tableDataRandomOption = tableDataRandomOption ?? new TableParser<TableDataRandomOption>("Data/Table/GameData/RandomOption", E_TABLE_EXTENSION.CSV);
        tableDataLevelUpExpItem = tableDataLevelUpExpItem ?? new TableParser<TableDataLevelUpExpItem>("Data/Table/GameData/LevelUpExp_Item", E_TABLE_EXTENSION.CSV);
        tableDataStageResult = tableDataStageResult ?? new TableParser<TableDataStageResult>("Data/Table/GameData/StageResult", E_TABLE_EXTENSION.CSV);
        tableDataStageResultTrial = tableDataStageResultTrial ?? new TableParser<TableDataStageResultTrial>("Data/Table/GameData/StageResult_Trial", E_TABLE_EXTENSION.CSV);
        tableDataWealth = tableDataWealth ?? new TableParser<TableDataWealth>("Data/Table/GameData/Wealth", E_TABLE_EXTENSION.CSV);
        tableDataWealthCost = tableDataWealthCost ?? new TableParserTwokey<int, TableDataWealthCost<int>>("Data/Table/GameData/Wealth_Cost", E_TABLE_EXTENSION.CSV);
        tableDataStageResultDayDungeon = tableDataStageResultDayDungeon ?? new TableParser<TableDataStageResultDayDungeon>("Data/Table/GameData/StageResult_DayDungeon", E_TABLE_EXTENSION.CSV);
        tableDataStageResultSeal = tableDataStageResultSeal ?? new TableParser<TableDataStageResultSeal>("Data/Table/GameData/StageResult_Seal", E_TABLE_EXTENSION.CSV);
        tableDataRankTier = tableDataRankTier ?? new TableParser<TableDataRankTier>("Data/Table/GameData/Rank_Tier", E_TABLE_EXTENSION.CSV);
        tableDataResultRank = tableDataResultRank ?? new TableParser<TableDataResultRank>("Data/Table/GameData/Result_Rank", E_TABLE_EXTENSION.CSV);
        tableDataChat = tableDataChat ?? new TableParser<TableDataChat>("Data/Table/GameData/chat", E_TABLE_EXTENSION.CSV);
        tableDataResetWealth = tableDataResetWealth ?? new TableParserTwokey<int, TableDataResetWealth<int>>("Data/Table/GameData/Reset_Wealth", E_TABLE_EXTENSION.CSV);
        tableDataGuildDailyReward = tableDataGuildDailyReward ?? new TableParser<TableDataGuildDailyReward>("Data/Table/GameData/GuildDailyReward", E_TABLE_EXTENSION.CSV);
        tableStatusInfo = tableStatusInfo ?? new TableParserTwokey<int, TableDataStatusInfo<int>>("Data/Table/GameData/LevelUpInfo_Character", E_TABLE_EXTENSION.CSV);
        tableSkillLevelUp = tableSkillLevelUp ?? new TableParserTwokey<int, TableDataSkillLevelUp<int>>("Data/Table/GameData/LevelUpInfo_Skill", E_TABLE_EXTENSION.CSV);
        tableDataBaseRune = tableDataBaseRune ?? new TableParserTwokey<int, TableDataBaseRune<int>>("Data/Table/GameData/RuneID", E_TABLE_EXTENSION.CSV);
        tableDataBattleFieldInfo = tableDataBattleFieldInfo ?? new TableParserTwokey<int, TableDataBattleFieldInfo<int>>("Data/Table/GameData/BattleFieldInfo", E_TABLE_EXTENSION.CSV);
        tableDataStatusPoint = tableDataStatusPoint ?? new TableParserTwokey<int, TableDataStatusPoint<int>>("Data/Table/GameData/StatusPoint", E_TABLE_EXTENSION.CSV);
        tableDataLevelUpExpWarUnit = tableDataLevelUpExpWarUnit ?? new TableParserTwokey<int, TableDataLevelUpExpWarUnit<int>>("Data/Table/GameData/LevelUpExp_WarUnit", E_TABLE_EXTENSION.CSV);
        tableDataBaseInfoWarUnit = tableDataBaseInfoWarUnit ?? new TableParser<TableDataBaseInfoWarUnit>("Data/Table/GameData/BaseInfo_WarUnit", E_TABLE_EXTENSION.CSV);

        tableDataGachaItem = tableDataGachaItem ?? new TableParser<TableDataGachaItem>("Data/Table/GameData/Gacha_Item", E_TABLE_EXTENSION.CSV);
        tableDataRevival = tableDataRevival ?? new TableParser<TableDataRevival>("Data/Table/GameData/Revival_Table", E_TABLE_EXTENSION.CSV);
        tableDataJobStep = tableDataJobStep ?? new TableParserTwokey<int, TableDataJobStep<int>>("Data/Table/GameData/Job_Step", E_TABLE_EXTENSION.CSV);
        tableDataWorldMapRP = tableDataWorldMapRP ?? new TableParser<TableDataWorldMapRP>("Data/Table/GameData/World_MapRP", E_TABLE_EXTENSION.CSV);
#if ENABLE_LOGS
        LogMgr.Log(LogEnum.Default, "TableDataWorldMonster Awake : tableDataWorldMonster");
#endif
        tableDataWorldMonster = tableDataWorldMonster ?? new TableParser<TableDataWorldMonster>("Data/Table/GameData/World_Monster", E_TABLE_EXTENSION.CSV);
        tableDataCommonSkill = tableDataCommonSkill ?? new TableParser<TableDataCommonSkill>("Data/Table/GameData/Character_Common_Skill", E_TABLE_EXTENSION.CSV);
        tableDataWorldMiniMap = tableDataWorldMiniMap ?? new TableParser<TableDataWorldMiniMap>("Data/Table/GameData/minimap", E_TABLE_EXTENSION.CSV);
        tableDataWorldGimmick = tableDataWorldGimmick ?? new TableParser<TableDataWorld_Gimmick>("Data/Table/GameData/World_Gimmick", E_TABLE_EXTENSION.CSV);
        tableDataWorldGimmickRP = tableDataWorldGimmickRP ?? new TableParser<TableDataWorldGimmickRP>("Data/Table/GameData/World_GimmickRP", E_TABLE_EXTENSION.CSV);
        tableDataWorldBuff = tableDataWorldBuff ?? new TableParser<TableDataWorldBuff>("Data/Table/GameData/MMO_Buff", E_TABLE_EXTENSION.CSV);
        tableDataWorldBuffSpecial = tableDataWorldBuffSpecial ?? new TableParser<TableDataWorldBuffSpecial>("Data/Table/GameData/MMO_Buff_Special", E_TABLE_EXTENSION.CSV);
        tableDataWorldBuffEvent = tableDataWorldBuffEvent ?? new TableParserTwokey<int, TableDataWorldBuffEvent<int>>("Data/Table/GameData/MMO_Buff_Event", E_TABLE_EXTENSION.CSV);
        tableDataFieldArea = tableDataFieldArea ?? new TableParser<TableDataFieldArea>("Data/Table/GameData/World_FieldArea", E_TABLE_EXTENSION.CSV);
        tableDataQuestPeriod = tableDataQuestPeriod ?? new TableParser<TableDataQuestPeriod>("Data/Table/GameData/Daily_Quest", E_TABLE_EXTENSION.CSV);
        tableDataQuestAchieve = tableDataQuestAchieve ?? new TableParser<TableDataQuestAchieve>("Data/Table/GameData/Achieve", E_TABLE_EXTENSION.CSV);
        tableDataQuestMMO = tableDataQuestMMO ?? new TableParser<TableDataQuestMMO>("Data/Table/GameData/MMO_Quest", E_TABLE_EXTENSION.CSV);
        tableDataQuestCategory = tableDataQuestCategory ?? new TableParser<TableDataQuestCategory>("Data/Table/GameData/QuestCategory", E_TABLE_EXTENSION.CSV);
        tableDataQuestEpisode = tableDataQuestEpisode ?? new TableParser<TableDataQuestEpisode>("Data/Table/GameData/Episode_Action_List", E_TABLE_EXTENSION.CSV);
        tableDataQuestScroll = tableDataQuestScroll ?? new TableParser<TableDataQuestScroll>("Data/Table/GameData/MissionScroll", E_TABLE_EXTENSION.CSV);
        tableDataNPCPlayer = tableDataNPCPlayer ?? new TableParser<TableDataNPCPlayer>("Data/Table/GameData/MMO_NPC", E_TABLE_EXTENSION.CSV);
        tableDataPortal = tableDataPortal ?? new TableParser<TableDataPortal>("Data/Table/GameData/World_Portal", E_TABLE_EXTENSION.CSV);
        tableDataWorldRaidDungeon = tableDataWorldRaidDungeon ?? new TableParser<TableDataWorld_BossRaid>("Data/Table/GameData/MMO_BossRaid", E_TABLE_EXTENSION.CSV);
        tableDataWorldRaidLocal = tableDataWorldRaidLocal ?? new TableParser<TableDataWorld_BossRaidLocalize>("Data/Table/GameData/MMO_BossRaid_Localize", E_TABLE_EXTENSION.CSV);
        tableDataWorldRaidAddCondition = tableDataWorldRaidAddCondition ?? new TableParser<TableDataWorld_BossRaidAddCondition>("Data/Table/GameData/MMO_BossRaid_AddCondition", E_TABLE_EXTENSION.CSV);
        tableDataWorldRaidWave = tableDataWorldRaidWave ?? new TableParser<TableDataWorld_BossRaidWave>("Data/Table/GameData/MMO_BossRaid_Wave", E_TABLE_EXTENSION.CSV);
        tableDataWorldRaidOpenCondition = tableDataWorldRaidOpenCondition ?? new TableParser<TableDataWorld_BossRaidOpenCondition>("Data/Table/GameData/MMO_BossRaid_OpenCondition", E_TABLE_EXTENSION.CSV);
        tableDataWorldRaidLotation = tableDataWorldRaidLotation ?? new TableParser<TableDataWorld_BossRaidLotation>("Data/Table/GameData/MMO_BossRaid_Lotation", E_TABLE_EXTENSION.CSV);
        tableDataPartyBonus = tableDataPartyBonus ?? new TableParser<TableDataPartyBonus>("Data/Table/GameData/MMOResultPB", E_TABLE_EXTENSION.CSV);

        tableDataVehicleInfo = tableDataVehicleInfo ?? new TableParser<TableDataVehicleInfo>("Data/Table/GameData/BaseInfo_Vehicle", E_TABLE_EXTENSION.CSV);
        tableDataVehicleStatus = tableDataVehicleStatus ?? new TableParserTwokey<int, TableDataVehicleStatus<int>>("Data/Table/GameData/LevelUpInfo_Vehicle", E_TABLE_EXTENSION.CSV);
        tableDataBaseCastle = tableDataBaseCastle ?? new TableParser<TableDataBaseCastle>("Data/Table/GameData/BaseInfo_Castle", E_TABLE_EXTENSION.CSV);
        tableDataBaseCastleBattle = tableDataBaseCastleBattle ?? new TableParser<TableDataBaseCastleBattle>("Data/Table/GameData/BaseInfo_Castle_Battle", E_TABLE_EXTENSION.CSV);
        tableDataBaseCastleRankReward = tableDataBaseCastleRankReward ?? new TableParserTwokey<int, TableDataBaseCastleRankReward<int>>("Data/Table/GameData/BaseInfo_Castle_Rank_Reward", E_TABLE_EXTENSION.CSV);
        tableDataSafeZone = tableDataSafeZone ?? new TableParser<TableDataSafeZone>("Data/Table/GameData/SafeZone2", E_TABLE_EXTENSION.CSV);
        tableDataMine = tableDataMine ?? new TableParser<TableDataMine>("Data/Table/GameData/BaseInfo_MineSkill", E_TABLE_EXTENSION.CSV);
        tableDataMapPathWay = tableDataMapPathWay ?? new TableParser<TableDataMapPathWay>("Data/Table/GameData/MapPathWay", E_TABLE_EXTENSION.CSV);
        tableDataMapPathWay_Multiple = tableDataMapPathWay_Multiple ?? new TableParser<TableDataMapPathWayMultiple>("Data/Table/GameData/MapPathWay_Multiple", E_TABLE_EXTENSION.CSV);
        tableDataRegionWP = tableDataRegionWP ?? new TableParser<TableDataRegionWP>("Data/Table/GameData/World_RegionWP", E_TABLE_EXTENSION.CSV);
        tableDataWorldRegion = tableDataWorldRegion ?? new TableParser<TableDataWorldRegion>("Data/Table/GameData/World_Region", E_TABLE_EXTENSION.CSV);
        tableDataWP = tableDataWP ?? new TableParser<TableDataWP>("Data/Table/GameData/World_WP", E_TABLE_EXTENSION.CSV);
        tableDataSceneInfo = tableDataSceneInfo ?? new TableParser<TableDataSceneInfo>("Data/Table/GameData/Scene_total", E_TABLE_EXTENSION.CSV);

        tableDataAttribute = tableDataAttribute ?? new TableParser<TableDataAttribute>("Data/Table/GameData/Attribute", E_TABLE_EXTENSION.CSV);
        tableDataBoxSlotInfo = tableDataBoxSlotInfo ?? new TableParser<TableDataBoxSlotInfo>("Data/Table/GameData/BoxSlot_Info", E_TABLE_EXTENSION.CSV);
        tableDataSkillSecretBook = tableDataSkillSecretBook ?? new TableParser<TableDataSkillSecretBook>("Data/Table/GameData/Skill_SecretBook", E_TABLE_EXTENSION.CSV);
        tableDataQuestOverType = tableDataQuestOverType ?? new TableParser<TableDataQuestOverType>("Data/Table/GameData/MMO_Quest_OverType", E_TABLE_EXTENSION.CSV);
        tableDataShopCategory = tableDataShopCategory ?? new TableParser<TableDataShopCategory>("Data/Table/GameData/ShopCategory", E_TABLE_EXTENSION.CSV);
        tableDataRandomBossRegion = tableDataRandomBossRegion ?? new TableParser<TableDataRandomBossRegion>("Data/Table/GameData/Random_Boss_Region", E_TABLE_EXTENSION.CSV);

        tableDataTutorial = tableDataTutorial ?? new TableParserTwokey<int, TableDataTutorial<int>>("Data/Table/GameData/Tutorial", E_TABLE_EXTENSION.CSV);
        tableDataWorldList = tableDataWorldList ?? new TableParser<TableDataWorldList>("Data/Table/GameData/WorldList", E_TABLE_EXTENSION.CSV);
        tableDataWorld = tableDataWorld ?? new TableParser<TableDataWorld>("Data/Table/GameData/World", E_TABLE_EXTENSION.CSV);
        tableDataRegionMap = tableDataRegionMap ?? new TableParser<TableDataRegionMap>("Data/Table/GameData/RegionMap", E_TABLE_EXTENSION.CSV);
        tableDataBaseMap = tableDataBaseMap ?? new TableParser<TableDataBaseMap>("Data/Table/GameData/BaseMap", E_TABLE_EXTENSION.CSV);
        tableDataBaseMapObject = tableDataBaseMapObject ?? new TableParserTwokey<int, TableDataBaseMapObject<int>>("Data/Table/GameData/BaseMapObject", E_TABLE_EXTENSION.CSV);
        tableDataWayPoint = tableDataWayPoint ?? new TableParser<TableDataWayPoint>("Data/Table/GameData/WayPoint", E_TABLE_EXTENSION.CSV);
        tableDataAttendNormal = tableDataAttendNormal ?? new TableParser<TableDataAttendNormal>("Data/Table/GameData/Attend_Normal", E_TABLE_EXTENSION.CSV);
        tableDataAttendContinue = tableDataAttendContinue ?? new TableParser<TableDataAttendContinue>("Data/Table/GameData/Attend_continue", E_TABLE_EXTENSION.CSV);
        tableDataMailPath = tableDataMailPath ?? new TableParser<TableDataMailPath>("Data/Table/GameData/Mail_Path", E_TABLE_EXTENSION.CSV);
        tableDataUnlockMessage = tableDataUnlockMessage ?? new TableParser<TableDataUnlockMessage>("Data/Table/GameData/UnlockInfo", E_TABLE_EXTENSION.CSV);
        tableDataZoneReward = tableDataZoneReward ?? new TableParser<TableDataZoneReward>("Data/Table/GameData/Zone_Reward", E_TABLE_EXTENSION.CSV);
        tableDataJournalStat = tableDataJournalStat ?? new TableParser<TableDataJournalStat>("Data/Table/GameData/Journal_Stat", E_TABLE_EXTENSION.CSV);
        tableDataNormalMakeItem = tableDataNormalMakeItem ?? new TableParserTwokey<int, TableDataNormal_MakeItem<int>>("Data/Table/GameData/Normal_MakeItem", E_TABLE_EXTENSION.CSV);
        tableDataTradeCategory = tableDataTradeCategory ?? new TableParserTwokey<int, TableDataTradeCategory<int>>("Data/Table/GameData/TradeCategory", E_TABLE_EXTENSION.CSV);
        tableDataItemCategory = tableDataItemCategory ?? new TableParserTwokey<int, TableDataItemCategory<int>>("Data/Table/GameData/Item_Category", E_TABLE_EXTENSION.CSV);
        tableDataFreeBattleReward = tableDataFreeBattleReward ?? new TableParser<TableDataFreeBattleReward>("Data/Table/GameData/FreeBattle_Reward", E_TABLE_EXTENSION.CSV);
        tableDataFreeBattleBaseInfo = tableDataFreeBattleBaseInfo ?? new TableParser<TableDataFreeBattleBaseInfo>("Data/Table/GameData/FreeBattle_BaseInfo", E_TABLE_EXTENSION.CSV);
        tableDataResultRankSeason = tableDataResultRankSeason ?? new TableParser<TableDataResultRankSeason>("Data/Table/GameData/Result_Rank_Season", E_TABLE_EXTENSION.CSV);
        tableDataSystemVariable = tableDataSystemVariable ?? new TableParser<TableDataSystemVariable>("Data/Table/GameData/System_Variable", E_TABLE_EXTENSION.CSV);
        tableDataBaseTitle = tableDataBaseTitle ?? new TableParser<TableDataBaseTitle>("Data/Table/GameData/BaseInfo_Title", E_TABLE_EXTENSION.CSV);
        tableDataSingleAtk = tableDataSingleAtk ?? new TableParser<TableDataSingleAtk>("Data/Table/GameData/BaseInfo_SingleAtk", E_TABLE_EXTENSION.CSV);
        tableDataLoadingInfo = tableDataLoadingInfo ?? new TableParser<TableDataBaseLoadingInfo>("Data/Table/GameData/Loading_Information", E_TABLE_EXTENSION.CSV);
        tableDataGradeGuide = tableDataGradeGuide ?? new TableParser<TableDataGradeGuide>("Data/Table/GameData/Grade_Guide", E_TABLE_EXTENSION.CSV);
        tableDataEnchantData = tableDataEnchantData ?? new TableParser<TableDataEnchantData>("Data/Table/GameData/Enchant_Data", E_TABLE_EXTENSION.CSV);
        tableDataEnchantDefine = tableDataEnchantDefine ?? new TableParser<TableDataEnchantDefine>("Data/Table/GameData/Enchant_Define", E_TABLE_EXTENSION.CSV);
        tableDataBuffContinueDefine = tableDataBuffContinueDefine ?? new TableParser<TableDataBuffContinueDefine>("Data/Table/GameData/MMO_Buff_Continue_Define", E_TABLE_EXTENSION.CSV);
        tableDataCollectionBookItem = tableDataCollectionBookItem ?? new TableParser<TableDataCollectBookItem>("Data/Table/GameData/CollectBook_Item", E_TABLE_EXTENSION.CSV);

        SetMonsterInScene();
        SetRaidWave_MonRp();
        SetRaidDiffiecultyList();
        SetBossInfoList();
        InitRegionFieldArea();

        InitLevelExp();
    }

    public void LoadLocalizedTable(bool reload = false)
    {
        string nation = GameOption.instance.GetNationCode();
        string strConfigedNationCode = GameOption.instance.GetConfigedNationCode().ToLower();
        //Localize
        string strTablePath = string.Format("Data/Table/GameData/Localize_{0}", nation);
        if ((tableLocalize == null) || (reload))
        {
            tableLocalize = new TableParser<TableDataLocalize>(strTablePath, E_TABLE_EXTENSION.CSV);
        }

        //Quest Localize
        strTablePath = string.Format("Data/Table/GameData/Quest_Localize_{0}", nation);
        if ((tableLocalizeQuest == null) || (reload))
        {
            tableLocalizeQuest = new TableParser<TableDataQuestLocalize>(strTablePath, E_TABLE_EXTENSION.CSV);
        }

        //Conversation_quest Table
        strTablePath = string.Format("Data/Table/GameData/World_CutScene_{0}", nation);
        if ((tableConversation_Quest == null) || (reload))
        {
            tableConversation_Quest = new TableParserTwokey<int, TableDataConversation<int>>(strTablePath, E_TABLE_EXTENSION.CSV);
        }

        //Conversation Table
        strTablePath = string.Format("Data/Table/GameData/CutScene_{0}", nation);
        if ((tableConversation == null) || (reload))
        {
            tableConversation = new TableParserTwokey<int, TableDataConversation<int>>(strTablePath, E_TABLE_EXTENSION.CSV);
        }

        //Error msg packet
        strTablePath = string.Format("Data/Table/GameData/ErrMsg_Packet_{0}", nation);
        if ((tableDataErroMsgPacket == null) || (reload))
        {
            tableDataErroMsgPacket = new TableParser<TableDataErrorMsgPacket>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //Product notice
        strTablePath = string.Format("Data/Table/GameData/Product_notice_{0}", nation);
        if ((tableDataProductNotice == null) || (reload))
        {
            tableDataProductNotice = new TableParser<TableDataProductNotice>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //Prohibited Words
        strTablePath = string.Format("Data/Table/GameData/ProhibitedWordsChat_{0}", nation);
        if ((tableDataProhibitedWords == null) || (reload))
        {
            tableDataProhibitedWords = new TableParser<TableDataProhibitedWords>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //Helper
        strTablePath = string.Format("Data/Table/GameData/Helper_{0}", nation);
        if ((tableDataHelper == null) || (reload))
        {
            tableDataHelper = new TableParser<TableDataHelper>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //MakeRandomNickName
        strTablePath = string.Format("Data/Table/GameData/Random_Make_NickName_{0}", nation);
        if ((tableDataRandomMakeNickname == null) || (reload))
        {
            tableDataRandomMakeNickname = new TableParser<TableDataRandomMakeNickname>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //Roulette
        strTablePath = string.Format("Data/Table/GameData/Event_Roulette_{0}", nation);
        if ((tableDataEventRoulette == null) || (reload))
        {
            tableDataEventRoulette = new TableParser<TableDataEventRoulette>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //MainCategory
        strTablePath = string.Format("Data/Table/GameData/UI_MainCategory_{0}", nation);
        if ((tableDataUIMainCategory == null) || (reload))
        {
            tableDataUIMainCategory = new TableParser<TableDataUIMainCategory>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //System Client Command
        strTablePath = string.Format("Data/Table/GameData/System_Client_Command_{0}", strConfigedNationCode);
        
        if ((tableDataSystemClientCommand == null) || (reload))
        {
            tableDataSystemClientCommand = new TableParser<TableDataSystemClientCommand>(strTablePath, E_TABLE_EXTENSION.CSV);
        }
        //Select Language
        strTablePath = string.Format("Data/Table/GameData/Select_language_{0}", strConfigedNationCode);

        if ((tableDataSelectLanguage == null) || (reload))
        {
            tableDataSelectLanguage = new TableParser<TableDataSelectLanguage>(strTablePath, E_TABLE_EXTENSION.CSV);
        }

        //Stage Event
        if ((stageEventBaseData == null) || ( reload))
        {
            stageEventBaseData = new StageEventBaseData(new TableParser<TableDataStageEvent>("Data/Table/GameData/StageEvent", E_TABLE_EXTENSION.CSV));
        }
    }


    // 스테이지 시작 전에 호출 하여 몬스터를 로드해 준다.
    public void LoadStageMonster(string tableName)
    {
        if (tableDataStageMonsters != null)
            tableDataStageMonsters = null;
        tableDataStageMonsters = new TableParser<TableDataStageMonsters>(tableName, E_TABLE_EXTENSION.CSV);
    }

    public void LoadOrdealStageMonster(string tableName)
    {
        if (tableDataOrdealStageMonsters != null)
            tableDataOrdealStageMonsters = null;
        tableDataOrdealStageMonsters = new TableParser<TableDataOrdealStageMonsters>(tableName, E_TABLE_EXTENSION.CSV);
    }

    public void LoadStageMonster(RES_GUILDWAR_ENEMY_ATTACK_START enemy_)
    {   
        tableDataStageMonsters = new TableParser<TableDataStageMonsters>();
        TableDataBaseMonster _monster         = null;
        TableDataStageMonsters _table         = null;
        TableDataBaseInfoWarUnit _war_unit_data = null;
        TableDataLevelUpExpWarUnit<int> _war_unit_level_data = null;

        int _table_id = 0;
        int _location = 0;
        int _level = 0;


        VoidPDelegate<int, int, int> _add_monster = new VoidPDelegate<int, int, int>((int table_id_, int location_, int level_) =>
        {
            _monster = tableBaseMonster.GetData(table_id_);
            _war_unit_data = tableDataBaseInfoWarUnit.GetData(table_id_);

            if (_monster == null || _war_unit_data == null)
                return;

            _war_unit_level_data = TableManager.instance.tableDataLevelUpExpWarUnit.GetData(table_id_, level_);
            if (_war_unit_level_data == null)
                return;

            _table = new TableDataStageMonsters();
            _table.SetData(location_, location_.ToString(), table_id_, _monster.name_kor, _war_unit_data.status_id + level_, 1, 1, _war_unit_level_data.skillid_01, _war_unit_level_data.skill01_cool, 0);
            tableDataStageMonsters.AddData(_table);
        });

        if (enemy_.Towers != null)
        {
            for (int i = 0; i < enemy_.Towers.Count; ++i)
            {
                _table_id = enemy_.Towers[i].TowerID;
                _location = enemy_.Towers[i].Location;
                _level = enemy_.Towers[i].Level;

                _add_monster(_table_id, _location, _level);

                for (int j = 0; j < enemy_.Towers[i].Mercenary.Count; ++j)
                {
                    _table_id = enemy_.Towers[i].Mercenary[j];
                    _location = enemy_.Towers[i].Location * 100 + j + 1;

                    enemy_.Mercernarys.TryGetValue(_table_id, out _level);
                    _add_monster(_table_id, _location, _level);
                }
            }
        }

        if (enemy_.Guardians != null)
        {
            var etr = enemy_.Guardians.GetEnumerator();
            while (etr.MoveNext())
            {
                _table_id = etr.Current.Value;
                _location = 10000 + etr.Current.Key;

                enemy_.Mercernarys.TryGetValue(_table_id, out _level);
                _add_monster(_table_id, _location, _level);
            }
        }
    }

    public void LoadPurchaseID(List<RES_ShopPurchaseIdEntity> lst_purchase_id_)
    {
        tableDataPurchaseID = new TableParser<TableDataPurchaseID>();
        for (int i = 0; i < lst_purchase_id_.Count; ++i)
        {
            tableDataPurchaseID.AddData(new TableDataPurchaseID(lst_purchase_id_[i]));
        }
    }

    public void InitRegionFieldArea()
    {
        int count = tableDataFieldArea.GetCount();
        TableDataFieldArea data = null;

        for (int i = 1; i <= count; ++i)
        {
            data = tableDataFieldArea.GetData(i);
            if (data == null)
                continue;

            if (!dic_fieldArea.ContainsKey(data.regionCode))
                dic_fieldArea.Add(data.regionCode, new List<int>());

            dic_fieldArea[data.regionCode].Add(i);
        }
    }

    //SceneName
    public TableDataSceneInfo GetRegionScene(int _region)
    {
        List<int> ids = tableDataSceneInfo.GetIDList();

        TableDataSceneInfo sceneData = null;
        for (int i = 0; i < ids.Count; ++i)
        {
            sceneData = tableDataSceneInfo.GetData(ids[i]);

            if (sceneData == null)
                continue;

            if (sceneData.regionCode == _region)
                return sceneData;
        }

        return null;
    }

    public List<int> GetSceneIDList()
    {
        return tableDataSceneInfo.GetIDList();
    }

    public void SetMonsterInScene()
    {
        int count = tableDataWorldMapRP.GetCount();

        for (int i = 0; i < count; ++i)
        {
            TableDataWorldMapRP tableRP = tableDataWorldMapRP.GetDataByIndex(i);

            if (tableRP != null)
            {
                if (!monsterInSceneList.ContainsKey(tableRP.worldMap_SceneNumber))
                {
                    List<int> list = new List<int>();
                    list.Add(tableRP.reference_id);
                    monsterInSceneList.Add(tableRP.worldMap_SceneNumber, list);
                }
                else
                {
                    monsterInSceneList[tableRP.worldMap_SceneNumber].Add(tableRP.reference_id);
                }
            }
            else
            {
                LogMgr.LogWarning(LogEnum.Default, "Not TABLERP : {0}", i);
            }
        }
    }

    public List<int> GetMonsterInScene(int _scenenum)
    {
        if (monsterInSceneList.ContainsKey(_scenenum))
        {
            return monsterInSceneList[_scenenum];
        }

        return null;
    }

    public void SetRaidWave_MonRp()
    {
        int totalCount = tableDataWorldRaidWave.GetCount();

        for (int i = 0; i < totalCount; ++i)
        {
            TableDataWorld_BossRaidWave tableData = tableDataWorldRaidWave.GetDataByIndex(i);
            if (tableData == null)
                continue;

            if (!monsterInRaidWave.ContainsKey(tableData.group_id))
            {
                List<int> list = new List<int>();
                list.Add(tableData.map_rp_id);
                monsterInRaidWave.Add(tableData.group_id, list);
            }
            else
            {
                monsterInRaidWave[tableData.group_id].Add(tableData.map_rp_id);
            }
        }
    }

    public List<int> GetRaidWave_MonRp(int _groupID)
    {
        if (monsterInRaidWave.ContainsKey(_groupID))
        {
            return monsterInRaidWave[_groupID];
        }

        return null;
    }

    public void SetRaidDiffiecultyList()
    {
        int totalCount = tableDataWorldRaidDungeon.GetCount();

        for (int i = 0; i < totalCount; ++i)
        {
            TableDataWorld_BossRaid tableData = tableDataWorldRaidDungeon.GetDataByIndex(i);
            if (tableData == null)
                continue;

            if (tableData.dungeon_group <= 0)
                continue;

            if (!diffiecultyRaidDungeon.ContainsKey(tableData.dungeon_group))
            {
                List<int> list = new List<int>();

                for (int j = 0; j < 3; ++j)
                    list.Add(0);

                int _dungeonIndex = 0;
                if (tableData.dungeon_rank > 0)
                    _dungeonIndex = (tableData.dungeon_rank - 1);

                list[_dungeonIndex] = tableData.degeonID;

                diffiecultyRaidDungeon.Add(tableData.dungeon_group, list);
            }
            else
            {
                int _dungeonIndex = 0;
                if (tableData.dungeon_rank > 0)
                    _dungeonIndex = (tableData.dungeon_rank - 1);

                diffiecultyRaidDungeon[tableData.dungeon_group][_dungeonIndex] = tableData.degeonID;
            }
        }
    }

    public List<int> GetRaidDiffiecultyList(int _dungeonGroupID)
    {
        if (diffiecultyRaidDungeon.ContainsKey(_dungeonGroupID))
        {
            return diffiecultyRaidDungeon[_dungeonGroupID];
        }
        return null;
    }

    public void SetBossInfoList()
    {
        int totalCount = tableDataWorldRaidLotation.GetCount();

        for (int i = 0; i < totalCount; ++i)
        {
            TableDataWorld_BossRaidLotation tableData = tableDataWorldRaidLotation.GetDataByIndex(i);
            if (tableData == null)
                continue;

            if (!BossRaidLotationData.ContainsKey(tableData.npc_id))
                BossRaidLotationData.Add(tableData.npc_id, new Dictionary<int, List<TableDataWorld_BossRaidLotation>>());

            if (!BossRaidLotationData[tableData.npc_id].ContainsKey(tableData.open_day))
                BossRaidLotationData[tableData.npc_id].Add(tableData.open_day, new List<TableDataWorld_BossRaidLotation>());


            BossRaidLotationData[tableData.npc_id][tableData.open_day].Add(tableData);
        }
    }

    public Dictionary<int, List<TableDataWorld_BossRaidLotation>> GetBossInfoList(int _npc_id)
    {
        if (!BossRaidLotationData.ContainsKey(_npc_id))
            return null;
        
        return BossRaidLotationData[_npc_id];
    }

    public List<int> GetRegionFieldArea(int _region)
    {
        if (!dic_fieldArea.ContainsKey(_region))
            return null;

        return dic_fieldArea[_region];
    }

    public TableDataFieldArea GetFieldAreaInfo(int _regionCode, Vector3 _pos)
    {
        var pos = new Vector2(_pos.x, _pos.z);
        Rect area = new Rect();

        List<int> _areaIndexList = GetRegionFieldArea(_regionCode);
        if (_areaIndexList == null)
            return null;

        TableDataFieldArea data = null;
        for (int i = 0; i < _areaIndexList.Count; ++i)
        {
            data = TableManager.instance. tableDataFieldArea.GetData(_areaIndexList[i]);

            if (data == null)
                continue;

            area.xMin = data.minPos.x;
            area.yMin = data.minPos.z;
            area.xMax = data.maxPos.x;
            area.yMax = data.maxPos.z;

            if (area.Contains(pos))
                return data;
        }

        return null;
    }

    public int GetGuildExpToLevel(long _exp)
    {
        int totalLevel = tableDataGuildLevel.GetCount();
        int return_level = 0;

        long prevExp = 0;
        TableDataGuildLevel tableData = null;
        for (int i = 0; i < totalLevel; ++i)
        {
            tableData = tableDataGuildLevel.GetDataByIndex(i);

            if (tableData == null)
                continue;

            if (_exp >= prevExp && _exp < tableData.total_exp)
            {
                return_level = tableData.reference_id;
                break;
            }

            prevExp = tableData.total_exp;
            return_level = tableData.reference_id;
        }

        return return_level;
    }

    public List<long> lst_levelExp = new List<long>();
    public void InitLevelExp()
    {
        TableDataLevelExp data = tableLevelExp.GetData(0);

        if (data == null)
            return;

        long total_exp = 0;
        lst_levelExp.Add(0);
        for (int i = 0; i < data.levelList.Count; ++i)
        {
            total_exp += data.levelList[i];
            lst_levelExp.Add(total_exp);
        }
    }

    public int GetExpToLevel(ulong _exp)
    {
        long exp = (long)_exp;
        int level = 0;

        for (int i = 0; i < lst_levelExp.Count; ++i)
        {
            if (i + 1 >= lst_levelExp.Count)
            {
                level = lst_levelExp.Count - 1;
                break;
            }

            if (lst_levelExp[i] > exp && lst_levelExp[i + 1] >= exp)
            {
                level = i;
                break;
            }
        }

        return level;
    }

    public long GetCurrentExp(int _unitId, int _level, long _total_exp)
    {
        if (_level < 1)
            return 0;

        long prev_exp = lst_levelExp[_level - 1];
        long cur_exp = _total_exp - prev_exp;

        return cur_exp;
    }

    public long GetNextLevelExp(int _unitId, int _level)
    {
        TableDataLevelExp data = instance.tableLevelExp.GetData(0);

        if (data == null)
            return 0;

        int _index = _level - 1;
        return data.levelList[_index];
    }

    public int GetCurSectionHitCount(int _skillID, int _sectionIndex)
    {
        TableDataSkillLevelUp<int> data = instance.tableSkillLevelUp.GetData(_skillID, 1);
        if (data == null)
        {
            data = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 6);
            if (data == null)
            {
                data = instance.tableSkillLevelUp.GetData(_skillID, 0);
                if (data == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PC_State_Attack : GetCurSectionHitCount] Not Found Skill Attack Data. ID {0}", _skillID);
                    return 0;
                }
            }
        }

        if (_sectionIndex >= data.hitCount.Length)
            return 0;

        return data.hitCount[_sectionIndex];
    }

    public TableDataWorld_BossRaidOpenCondition GetRaidOpenCondition(int _region)
    {
        List<int> ids = tableDataWorldRaidOpenCondition.GetIDList();

        TableDataWorld_BossRaidOpenCondition raidOpenConditionData = null;
        for (int i = 0; i < ids.Count; ++i)
        {
            raidOpenConditionData = tableDataWorldRaidOpenCondition.GetData(ids[i]);

            if (raidOpenConditionData == null)
                continue;

            if (raidOpenConditionData.region_code == _region)
                return raidOpenConditionData;
        }

        return null;
    }

    //광차점수 구간 정보.
    public TableDataMine GetMineData(long _exp)
    {
        int totalCount = instance.tableDataMine.GetCount();

        TableDataMine temp_data = null;

        int finalIndex = 0;
        int totalExp = 0;
        for (int i = 1; i <= totalCount; ++i)
        {
            temp_data = TableManager.instance.tableDataMine.GetData(i);
            if (temp_data == null)
                continue;

            totalExp += temp_data.exp;
            if (totalExp >= _exp)
            {
                finalIndex = i;
                break;
            }
        }

        if (finalIndex == 0)
            finalIndex = totalCount;

        TableDataMine table = TableManager.instance.tableDataMine.GetData(finalIndex);
        if (table != null)
            return table;

        return null;
    }
}
