/*
 * Converts stage event table rows into StageEventInfo records and indexes them for lookup. The
 * constructor reads every row from the parser, and for each row copies its fields, maps its stage
 * type text to an enum and localizes its titles. Records are stored by the row's reference id,
 * with a second map from stage id to that reference id, so lookups by stage id go through both
 * maps. Callers can test for a stage, fetch one by stage id or by reference id, or list every
 * stage of a given type.
 */
using System.Collections.Generic;

/// <summary>
/// Plain record of one stage, filled by AddStageEventData; the array fields have fixed lengths that
/// the copy loops rely on.
/// </summary>
public class StageEventInfo
{
    public int stageID; // table의 stageid
    public int stageIconID; //maptooldata의 episodeData 변수

    public int nextstageid { get; set; } 

    public string monsterTableID;
    public E_StageEventType stageType;

    // ui stage 테이블
    public int themeIndex;
    public int stageIndex;    
    public string themeTitle;
    public string themeStory;
    public string stageName;    
    public string sceneName;
    public string prefabName;
    public int cost;
    public eStageModeType mode_type;
    public string ingame_uptheme;
    public string ingame_downtheme;
    public int fn_mon_id;
    public int stage_difficult;
    // enemy 테이블
    public int[] enemy_id = new int[6];

    // stage_ui_reward 테이블
    public int[] ui_reward_type = new int[10];
    public string[] ui_reward_id = new string[10];
    
    // drop descriptoin
    public string drop_info_desc { get; set; }

    // Sprite info
    public string[] drop_item_sprite = new string[3];

    // sound info
    public string[] setpSound = new string[3];
}

public class StageEventBaseData
{
    // StageId를 키값으로 해서 StageEventInfo를 Dictionary로 관리하는 용도
    public Dictionary<int, StageEventInfo> dic_stageInfo = new Dictionary<int, StageEventInfo>();
    // StageId로 index를 저장하는 Dictionary
    private Dictionary<int, int> dic_stageIdToIndex = new Dictionary<int, int>();

    /// <summary>
    /// StageEvent테이블 데이터 
    /// </summary>
    public int stageEventMaxCount { get; private set; }

    public StageEventBaseData(TableParser<TableDataStageEvent> data)
    {
        stageEventMaxCount = data.GetCount();
        // Rows are requested by 1-based position, from 1 up to and including the count.
        for (int i = 1; i <= stageEventMaxCount; i++)
        {
            AddStageEventData(data.GetData(i));
        }
    }

    /// <summary>
    /// BattleManger에 정해진 StageId를 체크하
    /// </summary>
    public bool CheckStage(int _stageID)
    {
        // A stage counts only when its stage id maps to a reference id and that reference id has a
        // stored record.
        if(dic_stageIdToIndex.ContainsKey(_stageID) == false)
        {
            return false;
        }

        if(dic_stageInfo.ContainsKey(dic_stageIdToIndex[_stageID]) == false)
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Never returns null: when either lookup misses it logs a warning and returns a fresh record
    /// with default fields, so a stageID of 0 marks a miss.
    /// </summary>
    public StageEventInfo GetStageEventData(int stageID)
    {
        StageEventInfo info = new StageEventInfo();
        if (dic_stageIdToIndex.ContainsKey(stageID))
        {
            int index = dic_stageIdToIndex[stageID];
            if (dic_stageInfo.ContainsKey(index))
            {
                info = dic_stageInfo[index];
            }
            else
            {
                info.stageID = 0;
                LogMgr.LogWarning(LogEnum.Default, "Not Fount dic_stageInfo Index");
            }
        }
        else
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Fount dic_stageIdToIndex stageID");
        }
        return info;
    }

    /// <summary>
    /// Looks up by reference id, not stage id. A miss logs an error and pauses the editor through
    /// Debug.Break before the dictionary read.
    /// </summary>
    public StageEventInfo GetStageEventIndex(int index)
    {
        if (dic_stageInfo.ContainsKey(index) == false)
        {
            LogMgr.LogError(LogEnum.Default, "[StageEventBaseData : GetStageEventIndex] Find Fail Index => {0}", index);
            UnityEngine.Debug.Break();
        }

        return dic_stageInfo[index];
    }

    /// <summary>
    /// Returns a new list, empty when no stage matches, in the dictionary's enumeration order.
    /// </summary>
    public List<StageEventInfo> GetTypeList(E_StageEventType type)
    {
        List<StageEventInfo> list = new List<StageEventInfo>();

        var etr = dic_stageInfo.GetEnumerator();
        while (etr.MoveNext() == true)
        {
            if (etr.Current.Value.stageType == type)
            {
                list.Add(etr.Current.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Copies one row into a new record and registers it in both maps.
    /// </summary>
    private void AddStageEventData(TableDataStageEvent tableData)
    {
        TableDataStageEvent data = null;
        StageEventInfo info = new StageEventInfo();

        data = tableData;
        info.stageID = data.stageid;
        info.themeIndex = data.theme;
        info.stageIndex = data.stage;
        info.stageType = GetEventType(data.stage_type);
        info.stageIconID = data.id_stageicon;
        info.monsterTableID = data.monster_table;

        // The counts 6, 10 and 3 match the record's array sizes, so the row's arrays must be at
        // least that long.
        for (int i = 0; i < 6; ++i)
        {
            info.enemy_id[i] = data.enemy_id[i];
        }
        
        for (int i = 0; i < 10; ++i)
        {
            info.ui_reward_type[i] = data.ui_reward_type[i];
            info.ui_reward_id[i] = data.ui_reward_id[i];
        }
        
        for (int i = 0; i < 3; ++i)
        {
            info.drop_item_sprite[i] = data.drop_item_sprite[i];
        }

        info.drop_info_desc = data.drop_info_desc;
        info.nextstageid = data.nextstageid;
        for (int i = 0; i < info.setpSound.Length; i++)
        {
            info.setpSound[i] = data.setpSound[i];
        }
        

        // 언어 대응 코드
        if (TableManager.instance != null)
        {
            // Theme title, story and stage name are looked up as localized text only when
            // TableManager exists; otherwise these fields stay null.
            info.themeTitle = CommonMethod.GetLocalText(tableData.theme_title);
            info.themeStory = CommonMethod.GetLocalText(tableData.theme_story);
            info.stageName = CommonMethod.GetLocalText(tableData.stage_name);            
        }

        info.sceneName = data.scene_name;
        info.prefabName = data.event_prefab_name;
        info.cost = data.cost;
        info.mode_type = data.mode_type;
        info.ingame_uptheme = data.ingame_uptheme;
        info.ingame_downtheme = data.ingame_downtheme;
        info.fn_mon_id = data.fn_mon_id;
        info.stage_difficult = data.stage_difficult;
        // Add Collect's
        dic_stageInfo.Add(tableData.reference_id, info);
        // Both Add calls throw ArgumentException on a repeated key, so reference ids and stage ids
        // must each be unique across the table.
        dic_stageIdToIndex.Add(tableData.stageid, tableData.reference_id);
    }

    /// <summary>
    /// Matches the table text exactly, case included, and any unlisted text becomes STORY. Some
    /// labels differ from the enum names, such as "Battle" mapping to PVE and "DayDungeon" to
    /// WAYOFASCETICISM.
    /// </summary>
    private E_StageEventType GetEventType(string typeStr)
	{
        switch(typeStr)
        {
            case "Story":           return E_StageEventType.STORY;
            case "Bonus":           return E_StageEventType.BONUS; 
            case "Warrior":         return E_StageEventType.WARRIOR;
            case "Macho":           return E_StageEventType.MACHO;
            case "Archer":          return E_StageEventType.ARCHER;
            case "Sorcerer":        return E_StageEventType.SORCERER;
            case "Raid":            return E_StageEventType.RAID;
            case "Guild":           return E_StageEventType.GUILD;
            case "Theme":           return E_StageEventType.THEME;
            case "WarriorTheme":    return E_StageEventType.WARRIOR_THEME;
            case "MachoTheme":      return E_StageEventType.MACHO_THEME;
            case "ArcherTheme":     return E_StageEventType.ARCHER_THEME;
            case "SorcererTheme":   return E_StageEventType.SORCERER_THEME;
            case "Ordeal":          return E_StageEventType.ORDEAL;
            case "Battle":          return E_StageEventType.PVE;
            case "DayDungeon":      return E_StageEventType.WAYOFASCETICISM;
            case "Seal":            return E_StageEventType.SEAL;
            case "Tutorial":        return E_StageEventType.TUTORIAL;
            default:                
                return E_StageEventType.STORY;
        }
    }
}
