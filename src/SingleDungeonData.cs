/*
 * Holds the client-side state for the single-player dungeon modes and handles the server packets
 * that drive them. A scene singleton set in Awake keeps three kinds of data: the player's own
 * characters in listMyStatusData, battle status per unit in dictionaries keyed by nickname plus
 * character ID, and stage progress together with the start token of the current run. PacketProcess
 * is the entry point. A server-ready packet triggers a web-lobby check-in. A dungeon-enter packet
 * calls RequestDungeonInfo, which sends the basic-info request for contentType and registers a
 * callback that loads that mode's scene once the reply's Init method has stored the data.
 * Game-start packets store the token, rebuild the character and status data, load the monster
 * table and then switch scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using static CommonClass;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;

public class SingleDungeonData : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the first Awake to run. A later instance's Awake leaves it pointing at the
    /// first one, and nothing in this class sets it back to null.
    /// </summary>
    public static SingleDungeonData instance = null;
    
    public long subCharacter_idx { get; set; }
	/// <summary>
	/// The local player's own characters. SetCharacterStatus(CharacterStatus) keeps at most one
	/// entry per character ID, while the array overloads rebuild the list from scratch.
	/// GetCharacterStatus by type, by guid and for the leader all read from here.
	/// </summary>
	public List<CharacterStatus> listMyStatusData = new List<CharacterStatus>();
	/// <summary>
	/// Battle status per team unit, keyed by nickname followed by the character ID as text. For
	/// example, nickname "Hero" and ID 7 give the key "Hero7". The FindTeamEquipSkill overloads and
	/// GetCharacterStatus(string) use the same key.
	/// </summary>
	public Dictionary<string, StatusData> dicStatus = new Dictionary<string, StatusData>();
	/// <summary>
	/// PvE enemy characters, searched linearly by ID in SetEnemyStatusData and
	/// FindTeamEquipSkill_PveEnemy. The first entry with a matching ID is the one updated.
	/// </summary>
	public List<CharacterStatus> pve_listEnemyStatusData = new List<CharacterStatus>();
	/// <summary>
	/// Enemy counterpart of dicStatus, written by InitTeamEnemyStatus with the same
	/// nickname-plus-ID key format.
	/// </summary>
	public Dictionary<string, StatusData> dicEnemyStatus = new Dictionary<string, StatusData>();

    /// <summary>
    /// Selects which basic-info request RequestDungeonInfo sends and which play-count bucket a
    /// free-use reset updates. It is also sent as an int in the check-in packet. It holds the
    /// enum's default value until SetDungeonContentsType runs.
    /// </summary>
    private SingleDungeonType contentType;
    /// <summary>
    /// Overwritten by each story, weekly, endless or memory game-start packet. Combat start does
    /// not touch it.
    /// </summary>
    public ulong dungeonStartTocken = 0;

    public StageInfo clearStageInfo = null;
    public int nextStageId = 0;
    public bool isSettingNextStage = false;

    /// <summary>
    /// Both are set in InitStoryInfo: CurrentStage from nCurrentStage and PlayStage from
    /// nUsableLastStage, each narrowed to int.
    /// </summary>
    public int CurrentStage;
    public int PlayStage;
    public Dictionary<string, int> PlayStageDic;
    /// <summary>
    /// Null until a story info packet carries a stage list. After that it is cleared and refilled
    /// on each such packet.
    /// </summary>
    public List<StageInfo> Stage;
    /// <summary>
    /// One VInfo per theme ID with count 1, rebuilt whenever the story packet includes a theme
    /// list.
    /// </summary>
    public List<VInfo> ThemeReward { get; set; }

    /// <summary>
    /// Set while the warp coroutine runs, so a second RegionWarp call during the 1.5 s wait is
    /// ignored. The coroutine clears it again at its end.
    /// </summary>
    bool sceneChange = false;

    static EventFunction _packetCallback_interval_background_process_ = null;
    static EventFunction _packetCallback_background_process_small_task_ = null;
    static EventFunction _packetCallback_background_process_normal_task_ = null;
    static EventFunction _packetCallback_background_process_big_task_ = null;
    static EventFunction _packetCallback_background_process_big_task2_ = null;

    /// <summary>
    /// Keeps the first instance as the singleton. A later object stays alive but is not reachable
    /// through instance.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Must be called before the dungeon-enter packet arrives, because RequestDungeonInfo branches
    /// on this value.
    /// </summary>
    public void SetDungeonContentsType(SingleDungeonType _type)
    {
        contentType = _type;
    }

    #region 캐릭터 정보 세팅
	/// <summary>
	/// Guild-war start wraps the packet's own info in a CharacterStatus keyed by the packet
	/// nickname. It then builds team status with leader options on. Only dicStatus changes;
	/// listMyStatusData is left as it is.
	/// </summary>
	public void SetCharacterData(Receive_Guild_War_Battle_Start data_)
	{
		List<KeyValuePair<string, CharacterStatus>> listTeam = new List<KeyValuePair<string, CharacterStatus>>();
		listTeam.Add(new KeyValuePair<string, CharacterStatus>(data_.m_myInfo.nickName, new CharacterStatus(data_.m_myInfo)));
		
		InitTeamPlayerStatus(listTeam, true);
	}

	/// <summary>
	/// Builds a fresh CharacterStatus from a grow character packet. Base info is set first, then
	/// abilities, skills and total experience. The status is registered in dicStatus under the
	/// local user's nickname without leader options. The new object is not added to
	/// listMyStatusData here.
	/// </summary>
	public void SetCharacterData(CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO _sInfo, List<CSPACKET_STATUS_INFO> _listCharStatus, List<CSPACKET_SKILLINFO> _listSkill)
	{	
	    CharacterStatus data_ = new CharacterStatus();
	    data_.SetInfo(_sInfo);
	    data_.SetCharcterAbilitys(_listCharStatus);
	    data_.SetCharacterSkillList(_listSkill);
	    data_.SetCharacterExpInfo(_sInfo.nTotalExp);
	    
		List<KeyValuePair<string, CharacterStatus>> listTeam = new List<KeyValuePair<string, CharacterStatus>>();
		// The key's nickname comes from the logged-in user's data, not from the packet.
		listTeam.Add(new KeyValuePair<string, CharacterStatus>(NetworkData.UserInfo.instance.data.NickName, data_));
		
		InitTeamPlayerStatus(listTeam, false);
    }
    /// <summary>
    /// Writes abilities and skills into the passed object itself instead of a copy, so every holder
    /// of that reference sees the update. It then registers the object in dicStatus under the local
    /// nickname. Leader options are applied only when isSetLeaderOption is true.
    /// </summary>
    public void SetCharacterData(CharacterStatus data_, List<CSPACKET_STATUS_INFO> _listCharStatus, List<CSPACKET_SKILLINFO> _listSkill, bool isSetLeaderOption = false)
	{
	    data_.SetCharcterAbilitys(_listCharStatus);
	    data_.SetCharacterSkillList(_listSkill);
	    
		List<KeyValuePair<string, CharacterStatus>> listTeam = new List<KeyValuePair<string, CharacterStatus>>();
		listTeam.Add(new KeyValuePair<string, CharacterStatus>(NetworkData.UserInfo.instance.data.NickName, data_));
		
		InitTeamPlayerStatus(listTeam, isSetLeaderOption);
    }

    /// <summary>
    /// Builds two separate CharacterStatus objects from the same guild member. One is upserted into
    /// listMyStatusData and the other is stored in dicStatus, so later changes to one are not seen
    /// through the other.
    /// </summary>
    public void SetCharacterData_Guild(CSPACKET_Guild_Battle_Member _data)
    {
        SetCharacterStatus(new CharacterStatus(_data));

        List<KeyValuePair<string, CharacterStatus>> listTeam = new List<KeyValuePair<string, CharacterStatus>>();
        listTeam.Add(new KeyValuePair<string, CharacterStatus>(NetworkData.UserInfo.instance.data.NickName, new CharacterStatus(_data)));

        InitTeamPlayerStatus(listTeam, false);
    }
    
    /// <summary>
    /// Tutorial setup starts from the user's current character status and forces its ID to the
    /// leader character, its level to 1 and its total power to 1000. It then gives the character
    /// the scripted skills for its class. The status is registered in both the own list and
    /// dicStatus, and finally SettingTutorialStatusData fills base stats from the status table.
    /// </summary>
    public void SetCharacterData_Tutorial()
    {
	    List<KeyValuePair<string, CharacterStatus>> listTeam = new List<KeyValuePair<string, CharacterStatus>>();
        CharacterStatus data_ = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();
        // ID is overwritten before the switch, so the switch and the later list and dictionary
        // keys all use the leader character ID.
        data_.ID = NetworkData.UserInfo.instance.data.LeaderCharater;
        data_.Level = 1;
        data_.TotalPower = 1000;
        // Maps the leader ID to one of four classes. Each branch pairs the full tutorial skill
        // list with the single equipped skill for that class. An ID outside the four cases keeps
        // its existing Skills and SelectSkills.
        switch(data_.ID)
	    {
            case 10101001:
		        data_.Skills = CreateTutorialAllSkill(E_CHARACTER.LONG_SWARD);
		        data_.SelectSkills = TutorialEquipSkillData(E_CHARACTER.LONG_SWARD);
                break;
            case 10103001:
		        data_.Skills = CreateTutorialAllSkill(E_CHARACTER.BOW);
		        data_.SelectSkills = TutorialEquipSkillData(E_CHARACTER.BOW);
                break;
            case 10102001:
		        data_.Skills = CreateTutorialAllSkill(E_CHARACTER.Macho);
		        data_.SelectSkills = TutorialEquipSkillData(E_CHARACTER.Macho);
                break;
            case 10104001:
		        data_.Skills = CreateTutorialAllSkill(E_CHARACTER.SORCERER);
		        data_.SelectSkills = TutorialEquipSkillData(E_CHARACTER.SORCERER);
                break;
        }
        // Upserted into the own list before dicStatus is built, so GetCurrentCharacterStatus on
        // this object finds the tutorial status by its leader ID.
        SetCharacterStatus(data_);
		listTeam.Add(new KeyValuePair<string, CharacterStatus>(NetworkData.UserInfo.instance.data.NickName, data_));
		
		InitTeamPlayerStatus(listTeam, false);
		SettingTutorialStatusData();
    }
    #endregion
    /// <summary>
    /// Leaves an empty, non-null own-character list, creating one if needed.
    /// </summary>
    public void ClearMyStatusData()
	{
        if(listMyStatusData == null)
        {
            listMyStatusData = new List<CharacterStatus>();
        }
        else
        {
            listMyStatusData.Clear();
        }
	}

	/// <summary>
	/// Upserts by character ID. An entry with the same ID is replaced by this exact object;
	/// otherwise the object is appended. For example, with IDs [1, 2] and a new status for 2, the
	/// list stays two long and the new object sits at index 1.
	/// </summary>
	public void SetCharacterStatus(CharacterStatus data_)
	{
	    if(listMyStatusData == null)
	    {
	        listMyStatusData = new List<CharacterStatus>();
	    }
	    	
		int index = listMyStatusData.FindIndex(x => x.ID == data_.ID);
	    if(index != -1)
	    {
	        listMyStatusData[index] = data_;
	    }
	    else
	    {
	        listMyStatusData.Add(data_);
	    }
	}
	/// <summary>
	/// Replaces the whole list with one new status per summary entry, in array order. An empty
	/// array leaves the list empty. The list is cleared before the array is read, so a null array
	/// throws at data_.Length after the old contents are already gone.
	/// </summary>
	public void SetCharacterStatus(CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO[] data_)
	{
	    if(listMyStatusData != null)
	    {
	        listMyStatusData.Clear();
	    }
	    else
	    {
	        listMyStatusData = new List<CharacterStatus>();
	    }
	    
		for(var i=0; i<data_.Length; i++)
		{
		    CharacterStatus status = listMyStatusData.Find(x => x.ID == (int)data_[i].nCharacter);
		    status = new CharacterStatus(data_[i]);
		    listMyStatusData.Add(status);
		}
	}
	/// <summary>
	/// Same full rebuild as the summary overload, but from full grow character packets. The result
	/// is one new entry per array element, in order.
	/// </summary>
	public void SetCharacterStatus(MMO.CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO[] data_)
	{
	    if(listMyStatusData != null)
	    {
	        listMyStatusData.Clear();
	    }
	    else
	    {
	        listMyStatusData = new List<CharacterStatus>();
	    }
	    
		for(var i=0; i<data_.Length; i++)
		{
		    CharacterStatus status = listMyStatusData.Find(x => x.ID == (int)data_[i].nCharacter);
		    status = new CharacterStatus(data_[i]);
		    listMyStatusData.Add(status);
		}
	}
	
    #region 테스트용
	/// <summary>
	/// Updates abilities and skills only on the first PvE enemy whose ID equals _type. If no enemy
	/// matches, nothing changes.
	/// </summary>
	public void SetEnemyStatusData(int _type, List<CSPACKET_STATUS_INFO> _listCharStatus, List<CSPACKET_SKILLINFO> _listSkill)
	{
	    for(int i = 0; i < pve_listEnemyStatusData.Count; i++)
	    {
	        if(pve_listEnemyStatusData[i].ID == _type)
	        {
	            pve_listEnemyStatusData[i].SetCharcterAbilitys(_listCharStatus);
	            pve_listEnemyStatusData[i].SetCharacterSkillList(_listSkill);
	            break;
	        }
	    }
	}
	#endregion
	
    #region temp챕터 (에이전트)   
	/// <summary>
	/// First pass finds the first unit whose charleader is 1 and takes its ID as the leader ID;
	/// with no leader, 0 is used. Second pass registers each unit through the per-unit overload,
	/// passing the unit's own ID as index and the pair's key as nickname.
	/// </summary>
	public void InitTeamPlayerStatus(List<KeyValuePair<string, CharacterStatus>> infos, bool isSetLeaderOption)
	{
	    int leaderId_ = 0;
	    for(int i = 0; i < infos.Count; i++)
	    {
	        if(infos[i].Value.charleader == 1)
	        {
	            leaderId_ = infos[i].Value.ID;
	            break;
	        }
	    }
	    for(int i = 0; i < infos.Count; i++)
	    {
	        InitTeamPlayerStatus(infos[i].Value.ID, infos[i].Value, infos[i].Key, isSetLeaderOption, leaderId_);
	    }
	}
	
	/// <summary>
	/// Builds a fresh StatusData for one unit and stores it under nick_name_ + index, replacing any
	/// earlier entry with that key. Null info is ignored, and then no entry is added or removed.
	/// </summary>
	public void InitTeamPlayerStatus(int index, CharacterStatus info, string nick_name_ , bool isSetLeaderOption, int leaderId = 0)
	{
	    if(info == null)
	    {
	        return;
	    }
        StatusData status = new StatusData();
        status.Activate(info, UnitDataType.PLAYER, nick_name_, index);
        string key_ = nick_name_ + index.ToString();
	    if(!dicStatus.ContainsKey(key_))
	    {
	        dicStatus.Add(key_, status);
	    }
	    else
	    {
	        dicStatus[key_] = status;
	    }
        // Leader options are applied to the object already stored in the dictionary, which is the
        // same object as status. The leaderId may be 0 when no team member is marked as leader.
        if(isSetLeaderOption)
	    {
	        dicStatus[key_].Activate_LeaderOption(info, leaderId);
	    }
	}
	/// <summary>
	/// Returns the StatusData stored under a nickname-plus-ID key, or null when that key is absent.
	/// </summary>
	public StatusData GetTeamCharacterStatusData(string index)
	{
		if(dicStatus.ContainsKey(index))
		{
			return dicStatus[index];
		}
		return null;
	}
    #endregion

	/// <summary>
	/// Looks up the user's leader character in the own list. Returns null if no entry has that ID.
	/// </summary>
	public CharacterStatus GetCurrentCharacterStatus()
	{
		return GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);
	}
    /// <summary>
    /// Returns the first own character with the matching ID, or null.
    /// </summary>
    public CharacterStatus GetCharacterStatus(int _char_type)
    {
		CharacterStatus findData = listMyStatusData.Find(x => x.ID == _char_type);
	    return findData;
    }
    /// <summary>
    /// Returns the first own character with the matching guid, or null.
    /// </summary>
    public CharacterStatus GetCharacterStatus(long _guid)
    {
		CharacterStatus findData = listMyStatusData.Find(x => x.guid == _guid);
	    return findData;
    }
	/// <summary>
	/// Scans dicStatus for an exact key match. Returns the original CharacterStatus held by that
	/// StatusData, or null when no key matches.
	/// </summary>
	public CharacterStatus GetCharacterStatus(string key_)
	{
		Dictionary<string, StatusData>.Enumerator itr = dicStatus.GetEnumerator();
		while(itr.MoveNext())
		{
			if(itr.Current.Key == key_)
			{
				return itr.Current.Value.originStatus;
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Removes only the team statuses. The own-character list and the enemy dictionary are
	/// untouched.
	/// </summary>
	public void ClearTeamStatus()
	{
	    dicStatus.Clear();
	}
	/// <summary>
	/// Rebuilds the nickname-plus-ID key and returns the first skill in that unit's full Skills
	/// list whose ID matches, or null. The search covers every owned skill, not only the equipped
	/// selection.
	/// </summary>
	public CSkillV FindTeamEquipSkill(int charId, int _skillId, string _nickname)
	{
	    string key_ = _nickname + charId.ToString();
	    if(dicStatus.ContainsKey(key_))
	    {
	        for(int i = 0; i < dicStatus[key_].originStatus.Skills.Count; i++)
	        {
	            if(dicStatus[key_].originStatus.Skills[i].ID == _skillId)
	            {
	                return dicStatus[key_].originStatus.Skills[i];
	            }
	        }
	    }
	    return null;
	}
	/// <summary>
	/// Same search as the overload above, but the caller supplies the ready-made dictionary key.
	/// </summary>
	public CSkillV FindTeamEquipSkill(string _key, int _skillId)
	{
	    if(dicStatus.ContainsKey(_key))
	    {
	        for(int i = 0; i < dicStatus[_key].originStatus.Skills.Count; i++)
	        {
	            if(dicStatus[_key].originStatus.Skills[i].ID == _skillId)
	            {
	                return dicStatus[_key].originStatus.Skills[i];
	            }
	        }
	    }
	    return null;
	}
	
    #region temp챕터 (시민)   
	/// <summary>
	/// Mirrors InitTeamPlayerStatus but writes into dicEnemyStatus. Units are still activated with
	/// UnitDataType.PLAYER. Null info is ignored, and an existing key is overwritten.
	/// </summary>
	public void InitTeamEnemyStatus(int index, CharacterStatus info, string nick_name_ , bool isSetLeaderOption_, int leaderId_ = 0)
	{
	    if(info == null)
	    {
	        return;
	    }
        StatusData status = new StatusData();
        status.Activate(info, UnitDataType.PLAYER, nick_name_, index);
        string key = nick_name_ + index.ToString();
	    if(!dicEnemyStatus.ContainsKey(key))
	    {
	        dicEnemyStatus.Add(key, status);
	    }
	    else
	    {
	        dicEnemyStatus[key] = status;
	    }

        if (isSetLeaderOption_)
		{
	        dicEnemyStatus[key].Activate_LeaderOption(info, leaderId_);
	    }
	}
	/// <summary>
	/// Returns the enemy status stored under a nickname-plus-ID key, or null when that key is
	/// absent.
	/// </summary>
	public StatusData GetTeamEnemyStatusData(string index)
	{
		if(dicEnemyStatus.ContainsKey(index))
		{
			return dicEnemyStatus[index];
		}
		return null;
	}
    #endregion
   
	/// <summary>
	/// Walks every PvE enemy whose ID matches. If the first such enemy lacks the skill, later
	/// enemies with the same ID are still searched. Returns null when none of them has it.
	/// </summary>
	public CSkillV FindTeamEquipSkill_PveEnemy(int _char_type, int _skillId)
	{
	    for(int i = 0; i < pve_listEnemyStatusData.Count; i++)
	    {
	        if(pve_listEnemyStatusData[i].ID == _char_type)
	        {
	            for(int j = 0; j < pve_listEnemyStatusData[i].Skills.Count; j++)
	            {
	                if(pve_listEnemyStatusData[i].Skills[j].ID == _skillId)
	                {
	                    return pve_listEnemyStatusData[i].Skills[j];
	                }
	            }
	        }
	    }
	    return null;
	}
	
	/// <summary>
	/// Builds the tutorial skill list for a class: one skill at level 1 followed by three at level
	/// 10, each with runes taken from the level-up table. A class other than the four handled
	/// yields an empty list.
	/// </summary>
	public List<CSkillV> CreateTutorialAllSkill(E_CHARACTER type)
	{
	    List<CSkillV> allSkill = new List<CSkillV>();
	    
	    if(type.Equals(E_CHARACTER.LONG_SWARD))
	    {
	        allSkill.Add(CreateTutorialMakeSkill(3112));
	        allSkill.Add(CreateTutorialMakeSkill(6110,10));
	        allSkill.Add(CreateTutorialMakeSkill(6111,10));
	        allSkill.Add(CreateTutorialMakeSkill(6112,10));
	    }
	    else if(type.Equals(E_CHARACTER.Macho))
	    {
	        allSkill.Add(CreateTutorialMakeSkill(3313));
	        allSkill.Add(CreateTutorialMakeSkill(6210,10));
	        allSkill.Add(CreateTutorialMakeSkill(6211,10));
	        allSkill.Add(CreateTutorialMakeSkill(6212,10));
	    }
	    else if(type.Equals(E_CHARACTER.BOW))
	    {
	        allSkill.Add(CreateTutorialMakeSkill(3401));
	        allSkill.Add(CreateTutorialMakeSkill(6310,10));
	        allSkill.Add(CreateTutorialMakeSkill(6311,10));
	        allSkill.Add(CreateTutorialMakeSkill(6312,10));
	    }
	    else if(type.Equals(E_CHARACTER.SORCERER))
	    {
	        allSkill.Add(CreateTutorialMakeSkill(3513));
	        allSkill.Add(CreateTutorialMakeSkill(6410, 10));
	        allSkill.Add(CreateTutorialMakeSkill(6411, 10));
	        allSkill.Add(CreateTutorialMakeSkill(6412, 10));
	    }
	    return allSkill;
	}
	
	/// <summary>
	/// Creates a skill at level lv and attaches one rune entry, with count 0, for each positive
	/// rune ID in the level-up row for (_skillId, lv). For example, runeID {5, 0, 9} adds runes 5
	/// and 9 and skips the 0.
	/// </summary>
	public CSkillV CreateTutorialMakeSkill(int _skillId, int lv=1)
	{
	    // The constructor receives level 1, and then Lv is overwritten with lv cast to short.
	    CSkillV skill = new CSkillV(_skillId, 1);
	    TableDataSkillInfo skillData = TableManager.instance.tableDataSkillInfo.GetData(_skillId);
	    skill.Lv = (short)lv;
		

		TableDataSkillLevelUp<int> skillLevelUpData = TableManager.instance.tableSkillLevelUp.GetData(_skillId, lv);

		for (int i = 0; i < skillLevelUpData.runeID.Length; i++)
		{
			if (skillLevelUpData.runeID[i] > 0)
			{
				skill.Rune.Add(new VInfo(skillLevelUpData.runeID[i], 0));
			}
		}
	    return skill;
	}
	
	/// <summary>
	/// Returns an equip map with one slot keyed "0", holding the first ID that
	/// CreateTutorialAllSkill adds for the same class. The equipped skill is therefore one of the
	/// owned skills. Any other class yields an empty map.
	/// </summary>
	public Dictionary<string, int> TutorialEquipSkillData(E_CHARACTER type)
	{
	    Dictionary<string, int> equipSkill = new Dictionary<string, int>();
	    if(type.Equals(E_CHARACTER.LONG_SWARD))
	    {
	        equipSkill.Add(0.ToString(), 3112);
	    }
	    else if(type.Equals(E_CHARACTER.Macho))
	    {
	        equipSkill.Add(0.ToString(), 3313);
	    }
	    else if(type.Equals(E_CHARACTER.BOW))
	    {
	        equipSkill.Add(0.ToString(), 3401);
	    }
	    else if(type.Equals(E_CHARACTER.SORCERER))
	    {
	        equipSkill.Add(0.ToString(), 3513);
	    }
	    
	    return equipSkill;
	}
	
	/// <summary>
	/// For each non-null StatusData in dicStatus, looks up the stat row for its unit ID and level.
	/// When a row exists, it activates baseStatus, loads strength, dexterity, intelligence and
	/// vital, and derives body stats from the original character ID. Units without a row keep their
	/// current base status. This must run after the team statuses are registered, since it only
	/// visits entries already in dicStatus.
	/// </summary>
	public void SettingTutorialStatusData()
	{
		Dictionary<string, StatusData>.Enumerator itr = dicStatus.GetEnumerator();
		while(itr.MoveNext())
		{
			if(itr.Current.Value != null)
			{
			    TableDataStatusInfo<int> statusData = TableManager.instance.tableStatusInfo.GetData(itr.Current.Value.unitID, itr.Current.Value.unitLevel);
			    if(statusData != null)
			    {
			        itr.Current.Value.baseStatus.Activate(itr.Current.Value.unitID, itr.Current.Value.unitLevel);
					itr.Current.Value.baseStatus.UpdateBaseStatusData(statusData.strength, statusData.dexterity, statusData.intelligence, statusData.vital);
					itr.Current.Value.baseStatus.CalculateBodyStat(itr.Current.Value.originStatus.ID, statusData.strength, statusData.dexterity, statusData.intelligence, statusData.vital);
			    }
			}
		}
	}
    /// <summary>
    /// Handles story basic info. It rebuilds the own-character list from the packet, then sets
    /// stage progress, the stage list and the theme rewards. Last it updates the story play count
    /// and adds the dungeon ticket to the inventory.
    /// </summary>
    public void InitStoryInfo(Receive_Basic_Info_Grow _basicInfo)
    {
        SetCharacterStatus(_basicInfo.sInfo.sCharacterInfo);
        
        PlayStage = (int)_basicInfo.sInfo.nUsableLastStage;
        CurrentStage = (int)_basicInfo.sInfo.nCurrentStage;

        // A null stage list in the packet leaves the previous Stage contents untouched, and the
        // same holds for the theme list below.
        if (_basicInfo.listStage != null)
        {
            if (Stage == null)
                Stage = new List<StageInfo>();
            else
                Stage.Clear();

            for (int i = 0; i < _basicInfo.listStage.Count; i++)
            {
                StageInfo info = new StageInfo();
                info.ID = (int)_basicInfo.listStage[i].nStageID;
                info.ClearGrade = _basicInfo.listStage[i].nGrade;
                // Any grade above 0 counts as cleared. For example, grade 0 gives IsClear false
                // and grade 3 gives IsClear true.
                info.IsClear = _basicInfo.listStage[i].nGrade > 0 ? true : false;

                Stage.Add(info);
            }
        }

        if (_basicInfo.listTheme != null)
        {
            if(ThemeReward == null)
                ThemeReward = new List<VInfo>();
            else
                ThemeReward.Clear();

            for (int i = 0; i < _basicInfo.listTheme.Count; i++)
            {
                ThemeReward.Add(new VInfo((int)_basicInfo.listTheme[i].nThemeID, 1));
            }
        }
        NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.STORY, _basicInfo.sInfo.nFreePlayCount, _basicInfo.sInfo.nFreePlayReset);

		// Builds the ticket inventory entry from the packet's ticket item ID and quantity. The
		// first argument is the item type looked up from that same ID.
		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
		(int)GameItem.instance.GetItemType_ProductType((int)_basicInfo.sInfo.nDungeonTicketItemID),
		_basicInfo.sInfo.nDungeonTicketItemID,
		(int)_basicInfo.sInfo.nDungeonTicketItemID, (int)_basicInfo.sInfo.nDungeonTicketItemQty
	    );
		if (itemInfo != null)
		{
			GameItem.instance.AddInventoryItemData(itemInfo);
		}
		
    }

    /// <summary>
    /// Handles weekly basic info. It updates the weekly play count and ticket, then calls
    /// WayOfAsceticismData.Reset followed by Init with the packet, in that order on every packet.
    /// </summary>
    public void InitWeekInfo(Receive_Basic_Info_Week _basicInfo)
    {
        NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.DAYDUNGEON, _basicInfo.sInfo.nFreePlayCount, _basicInfo.sInfo.nFreePlayReset);

		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
		(int)GameItem.instance.GetItemType_ProductType((int)_basicInfo.sInfo.nDungeonTicketItemID),
		_basicInfo.sInfo.nDungeonTicketItemID,
		(int)_basicInfo.sInfo.nDungeonTicketItemID, (int)_basicInfo.sInfo.nDungeonTicketItemQty
	    );
		if (itemInfo != null)
		{
			GameItem.instance.AddInventoryItemData(itemInfo);
		}
		
        WayOfAsceticismData.Reset();
        WayOfAsceticismData.Init(_basicInfo);
    }

    /// <summary>
    /// Handles endless basic info. Unlike the story handler, it upserts only the packet's one
    /// character, so other own characters stay in the list. It then updates the tower play count
    /// and ticket and hands the packet to UI_TowerOfOrdealData.
    /// </summary>
    public void InitEndlessInfo(Receive_Basic_Info_Endless _basicInfo)
    {
        SetCharacterStatus(new CharacterStatus(_basicInfo.sInfo.sCharacterInfo));
        NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.TRIALTOWER, _basicInfo.sInfo.nFreePlayCount, _basicInfo.sInfo.nFreePlayReset);

		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
            (int)GameItem.instance.GetItemType_ProductType((int)_basicInfo.sInfo.nDungeonTicketItemID),
            _basicInfo.sInfo.nDungeonTicketItemID,
		    (int)_basicInfo.sInfo.nDungeonTicketItemID, (int)_basicInfo.sInfo.nDungeonTicketItemQty
	    );
		if (itemInfo != null)
		{
			GameItem.instance.AddInventoryItemData(itemInfo);
		}
		
        UI_TowerOfOrdealData.SetData(_basicInfo);
    }

    /// <summary>
    /// Handles memory basic info: upserts one character, updates the seal play count and ticket,
    /// then initializes SealedMemoryData from the packet.
    /// </summary>
    public void InitMemoryInfo(Receive_Basic_Info_Memory _basicInfo)
    {
        SetCharacterStatus(new CharacterStatus(_basicInfo.sInfo.sCharacterInfo));
        NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.SEALSTONE, _basicInfo.sInfo.nFreePlayCount, _basicInfo.sInfo.nFreePlayReset);

		CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
            (int)GameItem.instance.GetItemType_ProductType((int)_basicInfo.sInfo.nDungeonTicketItemID),
            _basicInfo.sInfo.nDungeonTicketItemID,
		    (int)_basicInfo.sInfo.nDungeonTicketItemID, (int)_basicInfo.sInfo.nDungeonTicketItemQty
	    );
		if (itemInfo != null)
		{
			GameItem.instance.AddInventoryItemData(itemInfo);
		}
		
        SealedMemoryData.Init(_basicInfo);
    }

    /// <summary>
    /// Combat basic info only initializes PVE_Data. Characters, play count and ticket are not
    /// touched here.
    /// </summary>
    public void InitCombatInfo(Receive_Basic_Info_Combat _basicInfo)
    {
        PVE_Data.Init(_basicInfo);
    }

    /// <summary>
    /// Dispatches one server packet by protocol. Most cases run local handling first and then call
    /// PacketProcessResult.RecvResult with the protocol's name, which reaches callbacks registered
    /// under that name, such as those in RequestDungeonInfo. Cases using "as" skip the body on a
    /// type mismatch, while cases using a direct cast throw InvalidCastException instead. Protocols
    /// not listed fall to the default case and are ignored.
    /// </summary>
    public void PacketProcess(ReceivePacket _packet)
    {
        
        switch (_packet.protocol)
        {
            case WorldMap_SM_Protocol.SM_ERROR:
                {
                    Receive_Error _receive = _packet as Receive_Error;

                    if (_receive != null)
                    {
                        Packet_ErrorMessage.Receive_Error(_receive);
                    }
                }
                break;
            // Client Receive KEEPALIVE Packet
            case WorldMap_SM_Protocol.SM_SYS_KEEPALIVE:
                {
                    // Answers every keepalive with a client keepalive request.
                    Receive_KEEPALIVE _receive = _packet as Receive_KEEPALIVE;
                    if (_receive != null)
                    {
                        WorldMap_PacketManager.instance.SendPacket(new Request_KeepAlive(WorldMap_CM_Protocol.CM_SYS_KEEPALIVE));
                    }
                }
                break;
            // 에러 메시지
            case WorldMap_SM_Protocol.SM_DISCONNECT_INFO:
                {
                    Receive_Disconnect_info _receive = _packet as Receive_Disconnect_info;
                    if (_receive != null)
                    {
                       
                        // The numeric code is converted to E_DISCONNECTERR_PACKET for the
                        // error-message handler.
                        Packet_ErrorMessage.Disconnect_Error((E_DISCONNECTERR_PACKET)_receive.nCode);
                       
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY:
                {
                    // First step of the login sequence: server ready leads to check-in. A later
                    // dungeon-enter packet leads to RequestDungeonInfo.
                    Receive_ServerReady _receive = _packet as Receive_ServerReady;

                    if (_receive != null)
                    {
                        SendCheckinPacket();
                    }
                }
                break;
            // Client Receive Login result 
            case WorldMap_SM_Protocol.SM_ACCOUNT_CHECKIN_WEBLOBBY:
                {
                    Receive_WEBLobby_CheckIn _receive = _packet as Receive_WEBLobby_CheckIn;
                    // A result above 0 is treated as a failed check-in. Only a warning is logged;
                    // no retry is sent.
                    if (_receive != null && _receive.result > 0)
                    {
                       
                        LogMgr.LogWarning(LogEnum.Default, "Account WEB Checkin Fail");
                       
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_MAP_DUNGEON_ENTER:
                {
                    // Dungeon entry is confirmed, so the mode-specific basic info is requested
                    // next.
                    Receive_Map_Dungeon_Enter _receive = _packet as Receive_Map_Dungeon_Enter;
                    if (_receive != null)
                    {
                        RequestDungeonInfo();
                    }
                }
                break;
            // Client receive Login Attend info
            case WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO:
                {
                    Receive_Login_Attend_Info _receive = _packet as Receive_Login_Attend_Info;
                    if (_receive != null)
                    {
                        // Creates the user data holder if it is missing, so attendance can be
                        // stored even before other init. An nFirst of 1 marks a first login; any
                        // other value gives false.
                        if (NetworkData.UserInfo.instance.data == null)
                            NetworkData.UserInfo.instance.data = new RES_INIT();

                        NetworkData.UserInfo.instance.data.firstLogin = _receive.nFirst == 1 ? true : false;
                        NetworkData.UserInfo.instance.data.attendNormal = _receive.nAttendNormal;
                        NetworkData.UserInfo.instance.data.attendContinue = _receive.nAttendContinue;
                    }
                }
                break;
            // Client Receive Zone Warp Packet
            case WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP:
                {
                    var _receive = _packet as Receive_RegionWarp;
                    if (_receive != null)
                    {
                        RegionWarp(_receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO:
                {
                    Receive_Hero_Wealth_Info _receive = _packet as Receive_Hero_Wealth_Info;
                    if (_receive != null)
                    {
                        // The wealth ID is cast to WealthType and the final value to long.
                        // SetGoods is skipped when UserInfo has no instance.
                        WealthType wealth = (WealthType)_receive.wealth_id;
                        long count = (long)_receive.final_value;



                        if (NetworkData.UserInfo.instance != null)
                        {
                            NetworkData.UserInfo.instance.SetGoods(wealth, count);
                        }
                    }
                }
                break;

            // Client Receive Char-Change-List-Select Packet
            case WorldMap_SM_Protocol.SM_HERO_CHARACTER_LIST:
                {
                    Receive_CharacterList _receive = _packet as Receive_CharacterList;
                    if (_receive != null)
                    {
                        // The flag tells the character list requested for switching (true) apart
                        // from the account list at login (false). The account list also passes the
                        // last-used character type as the preselected ID.
                        WorldMap_PacketManager.instance.isCharacterChangeSelect = true;
                        UpdateCharacterList(_receive.lst_info);
                    }
                }
                break;
            // Client Receive Character List 
            case WorldMap_SM_Protocol.SM_ACCOUNT_CHARACTER_LIST:
                {
                    Receive_Account_Character_List _receive = _packet as Receive_Account_Character_List;
                    if (_receive != null)
                    {
                        WorldMap_PacketManager.instance.isCharacterChangeSelect = false;
                        UpdateCharacterList(_receive.info, (int)_receive.lastCharType);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_CHARACTER_CHANGE:
                {
                    Receive_CharacterChange _receive = _packet as Receive_CharacterChange;
                    if (_receive != null)
                    {
                        // The four address bytes are joined with dots in s_b1 to s_b4 order. The
                        // same string becomes the main lobby, editor and mobile world-map address,
                        // and the port is stored for both lobby and world map.
                        NetworkManager.instance.mainLobbySeverIP = NetworkManager.instance.editorWorldMapIP = 
                            string.Format("{0}.{1}.{2}.{3}", _receive.address.s_b1, _receive.address.s_b2, _receive.address.s_b3, _receive.address.s_b4);
                        NetworkManager.instance.mobileWorldMapIP = string.Format("{0}.{1}.{2}.{3}", _receive.address.s_b1, _receive.address.s_b2, _receive.address.s_b3, _receive.address.s_b4);
                        NetworkManager.instance.mainLobbyServerPort = NetworkManager.instance.worldMap_Lobby_Port = _receive.address.sin_port;

                        // The active packet handler is reset to the manager's default before the
                        // delayed disconnect-and-join with the checkout protocol. After that, any
                        // open button UI and the Shinmu UI are reset.
                        WorldMap_PacketManager.instance.SetPacketProcess(WorldMap_PacketManager.instance.DefaultPacketProcess);
                        WorldMap_PacketManager.instance.DelayDisconnectAndJoin(GlobalUtil.GetCheckOutProtocol());

                        if (UI_Buttons.instance != null)
                        {
                            UI_Buttons.instance.ResetToUnitChange();
                        }

                        if (UI_Shinmu.instance != null)
                        {
                            UI_Shinmu.instance.Cancel();
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION:
                {
                    Receive_Dungeon_Resurrection _receive = (Receive_Dungeon_Resurrection)_packet;
                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_FREEUSE_INFO:
                {
                    Receive_Game_Freeuse_Info _receive = (Receive_Game_Freeuse_Info)_packet;
                    if (_receive != null)
                    {

                    }
                }
                break;
            // Free-use reset: green crystal is stored as Crystal and red as Cash, and the play
            // count is refreshed for the current contentType. Result listeners are then notified,
            // the top menu and in-game count are refreshed, and the entry-reset tooltip is shown.
            case WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT:
                {
                    Receive_Game_Freeuse_Init _receive = (Receive_Game_Freeuse_Init)_packet;
                    if (_receive != null)
                    {
                        NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, _receive.sInfo.nFinalCrystalGreen);
                        NetworkData.UserInfo.instance.SetGoods(WealthType.Cash, _receive.sInfo.nFinalCrystalRed);
                        NetworkData.UserInfo.instance.SetDungeonPlayCount(contentType, _receive.sInfo.nFreePlayCount, _receive.sInfo.nFreePlayReset);
                        if (UI_SingleDungeon.instance != null)
                        {
                            UI_SingleDungeon.instance.Received_UpdateInfo();
                            // The play-count-change event, with parameter DUNGEON_SINGLE, is
                            // raised only while UI_SingleDungeon is open.
                            EventManager.instance.CreateEventRegister(EventManager.eEventType.PLAY_COUNT_CHANGE, EventManager.eEventRegisterType.DISSEMINATE, EventManager.eEventDisseminate.None).event_param.param = NoticeType.DUNGEON_SINGLE;
                        }
                        // Result Info
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), _receive);

                        // UI UPDATE
                        if (UI_TopMenu.instance != null)
                        {
                            UI_TopMenu.instance.InitTopInfo();
                        }
                        if (UI_InGamePlayCount.instance != null)
                        {
                            UI_InGamePlayCount.instance.SetFreeTicket(_receive.sInfo.nFreePlayCount);
                        }

                        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Dungeon_Entry_Reset"));
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_TUTORIAL_LIST:
                {
                    Receive_Tutorial_List _receive = (Receive_Tutorial_List)_packet;
                    if (_receive != null)
                    {
                        Dictionary<int, bool> dic = new Dictionary<int, bool>();

                        // Each listed tutorial ID becomes a key mapped to true. A repeated ID
                        // would make Dictionary.Add throw ArgumentException.
                        for (int i = 0; i < _receive.listTutorial.Count; ++i)
                        {
                            dic.Add((int)_receive.listTutorial[i], true);
                        }

                        if (TutorialManager.instance != null)
                        {
                            TutorialManager.instance.InitDungeonTutorialInfo(dic);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_TUTORIAL_SAVE:
                {
                    Receive_Tutorial_Save _receive = (Receive_Tutorial_Save)_packet;

                    if (_receive != null)
                    {

                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_BASIC_INFO_GROW:
                {
                    Receive_Basic_Info_Grow _receive = (Receive_Basic_Info_Grow)_packet;

                    if(_receive != null)
                    {
                        // InitStoryInfo runs before RecvResult, so the scene-loading callback
                        // registered in RequestDungeonInfo sees the refreshed stage data.
                        InitStoryInfo(_receive);

                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_BASIC_INFO_GROW.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_GROW:
                {
                    Receive_Game_Theme_reward_Grow _receive = (Receive_Game_Theme_reward_Grow)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_GROW.ToString(), _receive);
                    }
                }
                break;
            // Story start, in order: token, stage info, monster table, main and sub character
            // status, play count, ticket, and finally the scene load, so the new scene starts from
            // prepared data.
            case WorldMap_SM_Protocol.SM_GAME_START_GROW:
                {
                    Receive_Game_Start_Grow _receive = (Receive_Game_Start_Grow)_packet;
                    
                    if (_receive != null)
                    {
                        dungeonStartTocken = _receive.sInfo.nStartTocken;

                        StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData((int)_receive.sInfo.nStageID);

						Main.SetStageInfo(stageEventInfo);

						TableManager.instance.LoadStageMonster(stageEventInfo.monsterTableID);

                        // Main and sub both go into dicStatus under the local nickname and are
                        // told apart only by character ID. If both had the same ID, the sub entry
                        // would replace the main one.
                        SetCharacterData(_receive.sCharMain, _receive.listCharMain, _receive.listSkillMain);
                        SetCharacterData(_receive.sCharSub, _receive.listCharSub, _receive.listSkillSub);

						NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.STORY, _receive.sInfo.nFreePlayCount, _receive.sInfo.nFreePlayReset);
						CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
						(int)GameItem.instance.GetItemType_ProductType((int)_receive.sInfo.nDungeonTicketItemID),
						_receive.sInfo.nDungeonTicketItemID,
						(int)_receive.sInfo.nDungeonTicketItemID, (int)_receive.sInfo.nDungeonTicketItemQty);
						if (itemInfo != null)
						{
							GameItem.instance.AddInventoryItemData(itemInfo);
						}

                        CommonMethod.LoadLevel(stageEventInfo.sceneName, true);

                        // Set by the story, weekly, endless and memory start handlers once their
                        // dungeon scene load is requested.
                        TcpManager.guildChatLock = true;
                    }
	                else
	                {
	                    if (SceneManager.GetActiveScene().name.ToLower().CompareTo("StageSelectTemp4") != 0)
	                    {
	                         CommonMethod.LoadLevel("StageSelectTemp4", false);
	                    }
	                }
                }
                break;
           case WorldMap_SM_Protocol.SM_GAME_FINISH_GROW:
                {
                    Receive_Game_Finish_Grow _receive = (Receive_Game_Finish_Grow)_packet;

                    if(_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_FINISH_GROW.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_BASIC_INFO_WEEK:
                {
                    Receive_Basic_Info_Week _receive = (Receive_Basic_Info_Week)_packet;

                    if (_receive != null)
                    {
                        InitWeekInfo(_receive);

                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_BASIC_INFO_WEEK.ToString(), _receive);
                    }
                }
                break;
            // Weekly start takes the stage from Main.stageId, which must be set before this packet
            // arrives, instead of from a packet field. Main.SetStageInfo is not called in this
            // branch.
            case WorldMap_SM_Protocol.SM_GAME_START_WEEK:
                {
                    Receive_Game_Start_Week _receive = (Receive_Game_Start_Week)_packet;
                    if (_receive != null)
                    {
                        dungeonStartTocken = _receive.sInfo.nStartTocken;
                        
                        // The packet character is upserted into the own list before the team
                        // status is built.
                        SetCharacterStatus(new CharacterStatus(_receive.sInfo.sCharacterInfo));

						NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.DAYDUNGEON, _receive.sInfo.nFreePlayCount, _receive.sInfo.nFreePlayReset);

						CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
						(int)GameItem.instance.GetItemType_ProductType((int)_receive.sInfo.nDungeonTicketItemID),
						_receive.sInfo.nDungeonTicketItemID,
						(int)_receive.sInfo.nDungeonTicketItemID, (int)_receive.sInfo.nDungeonTicketItemQty);
						if (itemInfo != null)
						{
							GameItem.instance.AddInventoryItemData(itemInfo);
						}

						StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
						TableManager.instance.LoadStageMonster(stageEventInfo.monsterTableID);

						SetCharacterData(_receive.sInfo.sCharacterInfo, _receive.listChar, _receive.listSkill);

						WayOfAsceticismData.InitGameStart();

						CommonMethod.LoadLevel(stageEventInfo.sceneName, true);

                        TcpManager.guildChatLock = true;
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_FINISH_WEEK:
                {
                    Receive_Game_Finish_Week _receive = (Receive_Game_Finish_Week)_packet;
                    
                    if (_receive != null)
                    {
						PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_FINISH_WEEK.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_BASIC_INFO_ENDLESS:
                {
                    Receive_Basic_Info_Endless _receive = (Receive_Basic_Info_Endless)_packet;

                    if (_receive != null)
                    {
                        InitEndlessInfo(_receive);

                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_BASIC_INFO_ENDLESS.ToString(), _receive);
                    }
                }
                break;
            // Endless start takes its stage from the tower's starting floor, using that floor's
            // reference ID.
            case WorldMap_SM_Protocol.SM_GAME_START_ENDLESS:
                {
                    Receive_Game_Start_Endless _receive = (Receive_Game_Start_Endless)_packet;
                    if (_receive != null)
                    {
                        dungeonStartTocken = _receive.sInfo.nStartTocken;

                        SetCharacterStatus(new CharacterStatus(_receive.sCharMain));

						NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.TRIALTOWER, _receive.sInfo.nFreePlayCount, _receive.sInfo.nFreePlayReset);

						CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
						(int)GameItem.instance.GetItemType_ProductType((int)_receive.sInfo.nDungeonTicketItemID),
						_receive.sInfo.nDungeonTicketItemID,
						(int)_receive.sInfo.nDungeonTicketItemID, (int)_receive.sInfo.nDungeonTicketItemQty);
						if (itemInfo != null)
						{
							GameItem.instance.AddInventoryItemData(itemInfo);
						}

                        FloorInfo info = UI_TowerOfOrdealData.GetStartingFloorInfo();

                        // With no starting floor, break leaves the switch after the token,
                        // character, play count and ticket updates. No stage info, monster table,
                        // team status or scene load follows.
                        if (info == null)
                            break;

                        StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(info.table_data.reference_id);
                        Main.SetStageInfo(stageEventInfo);

                        TableManager.instance.LoadStageMonster(stageEventInfo.monsterTableID);

                        SetCharacterData(_receive.sCharMain, _receive.listChar, _receive.listSkill);

                        CommonMethod.LoadLevel(stageEventInfo.sceneName, true);

                        TcpManager.guildChatLock = true;
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_FINISH_ENDLESS:
                {
                    Receive_Game_Finish_Endless _receive = (Receive_Game_Finish_Endless)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_FINISH_ENDLESS.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_BASIC_INFO_MEMORY:
                {
                    Receive_Basic_Info_Memory _receive = (Receive_Basic_Info_Memory)_packet;

                    if (_receive != null)
                    {
                        InitMemoryInfo(_receive);

                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_BASIC_INFO_MEMORY.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_START_MEMORY:
                {
                    // Memory start takes its stage from SealedMemoryData.selected_stage_id, chosen
                    // before the start request.
                    Receive_Game_Start_Memory _receive = (Receive_Game_Start_Memory)_packet;
                    if(_receive != null)
                    {
                        dungeonStartTocken = _receive.sInfo.nStartTocken;

                        SetCharacterStatus(new CharacterStatus(_receive.sCharMain));

						NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.SEALSTONE, _receive.sInfo.nFreePlayCount, _receive.sInfo.nFreePlayReset);

						CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(
						(int)GameItem.instance.GetItemType_ProductType((int)_receive.sInfo.nDungeonTicketItemID),
						_receive.sInfo.nDungeonTicketItemID,
						(int)_receive.sInfo.nDungeonTicketItemID, (int)_receive.sInfo.nDungeonTicketItemQty);
						if(itemInfo != null)
						{
							GameItem.instance.AddInventoryItemData(itemInfo);
						}

                        StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(SealedMemoryData.selected_stage_id);
						Main.SetStageInfo(stageEventInfo);
						
						TableManager.instance.LoadStageMonster(stageEventInfo.monsterTableID);

						SetCharacterData(_receive.sCharMain, _receive.listCharMain, _receive.listSkill);

						CommonMethod.LoadLevel(stageEventInfo.sceneName, true);

                        TcpManager.guildChatLock = true;
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_FINISH_MEMORY:
                {
                    Receive_Game_Finish_Memory _receive = (Receive_Game_Finish_Memory)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_FINISH_MEMORY.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_MEMORY:
                {
                    Receive_Game_Theme_reward_Memory _receive = (Receive_Game_Theme_reward_Memory)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_MEMORY.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT:
                {
                    Receive_Basic_Info_Combat _receive = (Receive_Basic_Info_Combat)_packet;

                    if (_receive != null)
                    {
                        InitCombatInfo(_receive);

                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT.ToString(), _receive);
                    }
                }
                break;
            // Combat start only forwards the result. It sets no token, character data or scene
            // here.
            case WorldMap_SM_Protocol.SM_GAME_START_COMBAT:
                {
                    Receive_Game_Start_Combat _receive = (Receive_Game_Start_Combat)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_START_COMBAT.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_FINISH_COMBAT:
                {
                    Receive_Game_Finish_Combat _receive = (Receive_Game_Finish_Combat)_packet;

                    if(_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_FINISH_COMBAT.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT:
                {
                    Receive_Game_Reward_Combat _receive = (Receive_Game_Reward_Combat)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_RIVAL_INFO:
                {
                    Receive_Rival_Info _receive = (Receive_Rival_Info)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_RIVAL_INFO.ToString(), _receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_RIVAL_CHANGE:
                {
                    Receive_Rival_Change _receive = (Receive_Rival_Change)_packet;

                    if (_receive != null)
                    {
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_RIVAL_CHANGE.ToString(), _receive);
                    }
                }
                break;
            // Unlisted protocols are ignored without logging.
            default:
                break;
        }
    }
    #region [패킷 통신 - 기본, 중복 로그인, 캐릭터 변경, 다른 존 이동]

    /// <summary>
    /// Converts the session's account index and token to ulong; Convert.ToUInt64 throws if a value
    /// cannot be represented that way. It then sends the check-in with contentType as an int.
    /// Nothing is sent when the packet manager is absent.
    /// </summary>
    public void SendCheckinPacket()
    {
        ulong accountId = Convert.ToUInt64(NetworkManager.instance.session_entity.accountIdx);
        ulong token = Convert.ToUInt64(NetworkManager.instance.session_entity.tokenId);
        Debug.LogWarning(string.Format("Send Web Lobby Checkin ConTentType = {0}", contentType));
        if (WorldMap_PacketManager.instance != null)
        {
           
            WorldMap_PacketManager.instance.SendPacket(new Request_WEBLobby_CheckIn(WorldMap_CM_Protocol.CM_ACCOUNT_CHECKIN_WEBLOBBY, accountId, token, false, (int)contentType));
           
        }
    }

    /// <summary>
    /// For each contentType, sets Main.stageType, sends the matching basic-info request, and
    /// registers a callback under the reply's protocol name that loads that mode's scene.
    /// PacketProcess fires the callback through RecvResult after the matching Init method has
    /// stored the reply. Any content type not listed does nothing.
    /// </summary>
    void RequestDungeonInfo()
    {
        switch(contentType)
        {
            case SingleDungeonType.STORY:
                {
                    Main.stageType = E_StageEventType.STORY;
                    WorldMap_PacketManager.instance.SendPacket(new Request_Basic_Info_Grow(WorldMap_CM_Protocol.CM_BASIC_INFO_GROW));
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_BASIC_INFO_GROW.ToString(), (result_) => 
					{
						CommonMethod.LoadLevel("StageSelectTemp4", false);
					});
				}
                break;
            case SingleDungeonType.DAYDUNGEON:
                {
                    Main.stageType = E_StageEventType.WAYOFASCETICISM;
                    WorldMap_PacketManager.instance.SendPacket(new Request_Basic_Info_Week(WorldMap_CM_Protocol.CM_BASIC_INFO_WEEK));
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_BASIC_INFO_WEEK.ToString(), (result_) => 
					{
						CommonMethod.LoadLevel("WayOfAsceticism", false);
					});

				}
                break;
            case SingleDungeonType.TRIALTOWER:
                {
                    Main.stageType = E_StageEventType.ORDEAL;
					WorldMap_PacketManager.instance.SendPacket(new Request_Basic_Info_Endless(WorldMap_CM_Protocol.CM_BASIC_INFO_ENDLESS));
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_BASIC_INFO_ENDLESS.ToString(), (result_) => 
					{
						CommonMethod.LoadLevel("TowerOfOrdeal", false);
					});

				}
                break;
            case SingleDungeonType.SEALSTONE:
                {
                    Main.stageType = E_StageEventType.SEAL;
                    WorldMap_PacketManager.instance.SendPacket(new Request_Basic_Info_Memory(WorldMap_CM_Protocol.CM_BASIC_INFO_MEMORY));
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_BASIC_INFO_MEMORY.ToString(), (result_) => 
					{
						CommonMethod.LoadLevel("SealedMemory", false);
					});

				}
                break;
            case SingleDungeonType.HEROCOMBAT:
                {
                    Main.stageType = E_StageEventType.PVE;
					WorldMap_PacketManager.instance.SendPacket(new Request_Basic_Info_Combat(WorldMap_CM_Protocol.CM_BASIC_INFO_COMBAT));
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT.ToString(), (result_) => 
					{
						CommonMethod.LoadLevel("Level_Pve_01", false);
					});

				}
                break;
            // Tutorial sends no request and registers no callback. It clears the login tutorial
            // check and starts the in-game tutorial directly.
            case SingleDungeonType.TUTORIAL:
                {
                    Main.stageType = E_StageEventType.TUTORIAL;
                    SupportManager.instance.LoginTutorialStartCheck = false;
					TutorialManager.instance.InGameTutorialStart();
                }
                break;
        }
    }
    /// <summary>
    /// Ignores calls while a warp is in progress. Otherwise it starts _RegionWarp by name, passing
    /// the packet as the single argument.
    /// </summary>
    void RegionWarp(Receive_RegionWarp _warp)
    {
        if (sceneChange) return;
        sceneChange = true;

        StartCoroutine("_RegionWarp", _warp);
    }
    /// <summary>
    /// Shows a tooltip, sends account checkout and marks it as sent, then waits 1.5 s. After the
    /// wait it disconnects toward the new address and hands the warp to WorldMap_Area. At the end
    /// it clears the warp guard and resets the stage type to NONE.
    /// </summary>
    IEnumerator _RegionWarp(Receive_RegionWarp _warp)
    {
        // Warp type 3 selects the party-channel text; every other type shows the scene-move text.
        if (_warp.warptype == 3)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Party_Channel"));
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Scene_Move"));
        }

        WorldMap_PacketManager.instance.SendPacket(new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT));
        WorldMap_PacketManager.instance.sendCheckout = true;
        yield return new WaitForSeconds(1.5f);

        // The target address is the four sockaddr bytes joined with dots, in s_b1 to s_b4 order,
        // and the port is taken as is.
        string tempIP = string.Format("{0}.{1}.{2}.{3}", _warp.sockaddr_in.s_b1, _warp.sockaddr_in.s_b2, _warp.sockaddr_in.s_b3, _warp.sockaddr_in.s_b4);
        int tempPort = _warp.sockaddr_in.sin_port;

        WorldMap_PacketManager.instance.RegionWarpDisconnect(tempIP, tempPort);
        WorldMap_Area.RegionWarp(_warp, WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);

        sceneChange = false;
        Main.stageType = E_StageEventType.NONE;
    }

    /// <summary>
    /// Finds the character-select UI by GameObject name and passes it the list and the preselected
    /// character ID. Nothing happens when that object or its component is missing. The switch-list
    /// case leaves preCharacterId at its default of 0.
    /// </summary>
    public void UpdateCharacterList(List<CSPACKET_CHARACTERLIST_CHARINFO> _list, int preCharacterId = 0)
    {
        GameObject Temp = GameObject.Find("UI_CharacterSelect_Renewal");
        if (Temp != null && Temp.name.Equals("UI_CharacterSelect_Renewal"))
        {
            var cs = Temp.GetComponent<UI_CharacterSelect_Renewal>();
            if (cs != null)
            {
                cs.SetCharacterInfomation(_list, preCharacterId);
            }
        }
    }



    #endregion

}
