using UnityEngine;
using System;
using System.Collections.Generic;

namespace NetworkData
{
/// <summary>
/// The local player's state: the login data (RES_INIT), goods, the current character and its
/// status, quest and party state, auto-pilot, dungeon play counts, scene history and the button
/// cool times that outlive a scene. Plain C#, created on first use, like EventManager.
/// </summary>
public class UserInfo
{
    // 직업 단계 (Character.JobStep): 1 is the first job
    public enum CharacterJobType
    {
        FIRST_JOB = 1,
    }

    // 시련의 탑 종류: the tab index SupportManager.OnClickTowerOfOrdeal takes (int, default 0)
    public static class ETowerOfOrdealType
    {
        public const int Type_Basic = 0;
    }

    private static UserInfo instance_;

    public static UserInfo instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new UserInfo();
            }

            return instance_;
        }
    }

    private UserInfo()
    { }

    #region 로그인 데이터
    // Filled at login (SM_LOGIN_ATTEND_INFO, hero load info, character create); null after a logout.
    public RES_INIT data = null;

    // The character being played. Replaced by level-up results, filled by SetPacketData.
    public CharacterStatus Character = new CharacterStatus();

    // The current character's status (web parts at load, TCP parts from the stat window).
    public StatusData playerStatusDatas = new StatusData();

    public int OldTotalPower = 0;

    /// <summary>
    /// Hero load info of the field (FIELD_SM_HERO_LOADINFO). Goods the packet also carries in
    /// other fields (crystals, pk, mine, mileage) are set by the caller.
    /// </summary>
    public void SetPacketData(MMO.Receive_HeroDetailInfo _packet)
    {
        if (_packet == null)
            return;

        if (data == null)
            data = new RES_INIT();

        data.NickName = _packet.heroInfo.nickName;
        NetworkManager.instance.session_entity.nickname = data.NickName;
        data.LeaderCharater = (int)_packet.heroInfo.character;
        data.tutorialPlay = _packet.detailInfo.nTutorial;

        if (Character == null)
            Character = new CharacterStatus();

        Character.SetInfo(_packet);
        Character.SetCharacterExpInfo(_packet.detailInfo.charTotalExp);
        Character.MFragment = (int)_packet.detailInfo.fragmentCount;

        SetGoods(WealthType.Gold, _packet.detailInfo.nCharGold);
        SetGoods(WealthType.GuildPoint, _packet.detailInfo.nGuildPoint);
        SetGoods(WealthType.guild_Contribution, _packet.detailInfo.nGuildContribution);

        ActivateStatusData();
    }

    /// <summary>
    /// Hero load info of the lobby (LOBBY_SM_HEROINFO).
    /// </summary>
    public void SetPacketData(MMO.Receive_Lobby_HeroDetailInfo _packet)
    {
        if (_packet == null)
            return;

        if (data == null)
            data = new RES_INIT();

        data.NickName = _packet.heroInfo.nickName;
        NetworkManager.instance.session_entity.nickname = data.NickName;
        data.LeaderCharater = (int)_packet.heroInfo.character;
        data.tutorialPlay = _packet.detailInfo.nTutorial;

        if (Character == null)
            Character = new CharacterStatus();

        Character.SetInfo(_packet);
        Character.SetCharacterExpInfo(_packet.detailInfo.charTotalExp);

        SetGoods(WealthType.Gold, _packet.detailInfo.nCharGold);
        SetGoods(WealthType.GuildPoint, _packet.detailInfo.nGuildPoint);
        SetGoods(WealthType.guild_Contribution, _packet.detailInfo.nGuildContribution);

        ActivateStatusData();
    }

    private void ActivateStatusData()
    {
        if (playerStatusDatas == null)
            playerStatusDatas = new StatusData();

        playerStatusDatas.Activate(Character, UnitDataType.PLAYER, data != null ? data.NickName : string.Empty);
    }

    public CharacterStatus GetCurrentCharacterStatus()
    {
        return Character;
    }

    public StatusData GetCurrentCharacterStatusData()
    {
        return playerStatusDatas;
    }

    public Status_Buff GetCurrentCharacterBuffStatus()
    {
        if (playerStatusDatas.buffStatus == null)
            playerStatusDatas.buffStatus = new Status_Buff();

        return playerStatusDatas.buffStatus;
    }

    public int GetLevel()
    {
        if (Character == null)
            return 0;

        return Character.Level;
    }

    public void SetLevel(int _level)
    {
        if (Character == null)
            return;

        Character.Level = _level;
    }

    public int GetStatusPoint(int _char_id)
    {
        if (Character == null || Character.ID != _char_id)
            return 0;

        return Character.StatPoint;
    }

    public float GetMaxHP(int _char_id)
    {
        return playerStatusDatas.GetMaxHP();
    }

    /// <summary>
    /// true: the power the server reported (SetBattlePower); false: worked out from the status.
    /// </summary>
    public float GetTotalPower(bool _server_power)
    {
        if (_server_power)
            return Character != null ? Character.TotalPower : 0;

        return playerStatusDatas.GetCalculateTotalPower();
    }

    /// <summary>
    /// The previous power is kept in OldTotalPower for the level-up popup.
    /// </summary>
    public void SetBattlePower(float _power)
    {
        if (Character == null)
            return;

        OldTotalPower = Character.TotalPower;
        Character.TotalPower = (int)_power;
        playerStatusDatas.totalPower_Server = (int)_power;
    }

    /// <summary>
    /// Level, exp, power and points from a reward result; lists (equip, skills) are kept.
    /// _refreshStatus also hands the new values to the status' copy of the character.
    /// </summary>
    public void UpdateCharacter(CharacterStatus _character, bool _refreshStatus)
    {
        if (_character == null)
            return;

        if (Character == null)
            Character = new CharacterStatus(_character);

        if (_character.TotalPower > 0 && _character.TotalPower != Character.TotalPower)
        {
            OldTotalPower = Character.TotalPower;
            Character.TotalPower = _character.TotalPower;
        }

        Character.Level = _character.Level;
        Character.Exp = _character.Exp;
        Character.NextLevelExp = _character.NextLevelExp;
        Character.TotalExp = _character.TotalExp;
        Character.StatPoint = _character.StatPoint;
        Character.SkillPoint = _character.SkillPoint;

        if (_refreshStatus)
            RefreshStatusOrigin();
    }

    private void RefreshStatusOrigin()
    {
        if (playerStatusDatas != null && Character != null)
            playerStatusDatas.originStatus = new CharacterStatus(Character);
    }

    public void UpdateCharacter_MonsterBookStat(int _stat_id, int _add_value)
    {
        if (Character == null)
            return;

        if (Character.MonsterBookStats == null)
            Character.MonsterBookStats = new List<StatV>();

        Character.SetCharacterMonseterBookStat(new StatV(_stat_id, _add_value));
    }
    #endregion

    #region 스킬
    /// <summary>
    /// The whole skill list (SM_SKILL_INFO, full point reset).
    /// </summary>
    public void InitCharacter_Skill(List<MMO.CSPACKET_SKILLINFO> _list, bool _refreshStatus = true)
    {
        if (Character == null || _list == null)
            return;

        if (Character.Skills == null)
            Character.Skills = new List<CSkillV>();
        else
            Character.Skills.Clear();

        Character.SetCharacterSkillList(_list);

        if (_refreshStatus)
            RefreshStatusOrigin();
    }

    public void UpdateCharacter_Skill(MMO.CSPACKET_SKILLINFO _skill, bool _refreshStatus = true)
    {
        if (Character == null)
            return;

        Character.SetCharacterSkillItem(_skill);

        if (_refreshStatus)
            RefreshStatusOrigin();
    }

    /// <summary>
    /// Slot i of the packet is stored under key i ("0", "1", "2"); 0 means an empty slot.
    /// </summary>
    public void InitCharacter_SelectSkill(uint[] _select_skill)
    {
        if (Character == null || _select_skill == null)
            return;

        if (Character.SelectSkills == null)
            Character.SelectSkills = new Dictionary<string, int>();
        else
            Character.SelectSkills.Clear();

        for (int i = 0; i < _select_skill.Length; i++)
        {
            Character.SelectSkills.Add(i.ToString(), (int)_select_skill[i]);
        }
    }

    public int[] GetCurrentCharacterSkill()
    {
        int[] skills = new int[SKILL_SLOT_COUNT];
        if (Character == null || Character.SelectSkills == null)
            return skills;

        for (int i = 0; i < skills.Length; i++)
        {
            int id = 0;
            if (Character.SelectSkills.TryGetValue(i.ToString(), out id))
                skills[i] = id;
        }

        return skills;
    }

    public CSkillV FindEquipSkill(int _skill_id)
    {
        if (Character == null || Character.Skills == null)
            return null;

        return Character.Skills.Find(x => x.ID == _skill_id);
    }

    public void UpdateUnitData_CurrentSkillPoint(int _point)
    {
        if (Character != null)
            Character.SkillPoint = _point;
    }

    public void UpdateUnitData_MaxSkillPoint(int _point)
    {
        if (Character != null)
            Character.TotalSkillPoint = _point;
    }

    public void UpdateUnitData_BuySkillPoint(int _point)
    {
        if (Character != null)
            Character.BuySkillPoint = _point;
    }

    public void UpdateUnitData_EquipSkillBook(int _skill_id, SecretBook _book)
    {
        CSkillV skill = FindEquipSkill(_skill_id);
        if (skill == null || _book == null)
            return;

        skill.SecretBookID = _book.UniqueID;
        skill.BookInfo = _book;
    }

    public void UpdateUnitData_UnEquipSkillBook(int _skill_id)
    {
        CSkillV skill = FindEquipSkill(_skill_id);
        if (skill == null)
            return;

        skill.SecretBookID = 0;
        skill.BookInfo = null;
    }
    #endregion

    #region 재화
    // Goods that RES_INIT has no field for.
    private Dictionary<WealthType, long> dic_goods = new Dictionary<WealthType, long>();

    public long GetGoods(WealthType _type)
    {
        if (data == null)
            return 0;

        switch (_type)
        {
            case WealthType.Gold: return data.Gold;
            case WealthType.Crystal: return data.Crystal;
            case WealthType.Cash: return data.Cash;
            case WealthType.PKGold: return data.pkGold;
            case WealthType.MinePoint: return data.MinePoint;
            case WealthType.PKPoint: return data.pkPoint;
            case WealthType.Mileage: return data.Mileage;
            case WealthType.GuildPoint: return data.GuildPoint;
            case WealthType.guild_gold: return data.GuildGold;
            case WealthType.guild_seal: return data.GuildSeal;
            case WealthType.guild_Contribution: return data.GuildContribution;
        }

        long value = 0;
        dic_goods.TryGetValue(_type, out value);
        return value;
    }

    public void SetGoods(WealthType _type, long _value)
    {
        if (data == null)
            data = new RES_INIT();

        switch (_type)
        {
            case WealthType.Gold: data.Gold = _value; return;
            case WealthType.Crystal: data.Crystal = _value; return;
            case WealthType.Cash: data.Cash = _value; return;
            case WealthType.PKGold: data.pkGold = _value; return;
            case WealthType.MinePoint: data.MinePoint = _value; return;
            case WealthType.PKPoint: data.pkPoint = _value; return;
            case WealthType.Mileage: data.Mileage = _value; return;
            case WealthType.GuildPoint: data.GuildPoint = (int)_value; return;
            case WealthType.guild_gold: data.GuildGold = _value; return;
            case WealthType.guild_seal: data.GuildSeal = _value; return;
            case WealthType.guild_Contribution: data.GuildContribution = _value; return;
        }

        dic_goods[_type] = _value;
    }

    public void SetGoods(WealthType _type, ulong _value)
    {
        SetGoods(_type, (long)_value);
    }

    public void AddGoods(WealthType _type, long _value)
    {
        SetGoods(_type, GetGoods(_type) + _value);
    }

    /// <summary>
    /// SM_HERO_WEALTH_POINT_INFO: _cur is the change, _final the amount now held.
    /// </summary>
    public void SetGoodsPoint(WealthType _type, int _cur, int _final)
    {
        SetGoods(_type, (long)_final);
    }

    /// <summary>
    /// Tells the player when a wealth reached its table maximum (only for rows that ask for it).
    /// </summary>
    public void ShowWealthMaxSizeMessage(WealthType _type)
    {
        TableDataWealth table = TableManager.instance.tableDataWealth.GetData((int)_type);
        if (table == null || table.use_max_masseage == false)
            return;

        if (table.max_amount > 0 && GetGoods(_type) >= table.max_amount)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_GoldLimit"));
        }
    }
    #endregion

    #region 퀘스트, 자동 진행
    private int currentQuestID = -1;
    private PathGoTo pathGoTo = null;
    private int pathGoToQuestID = -1;

    public int GetCurrentQuestID()
    {
        return currentQuestID;
    }

    public void SetCurrentQuestID(int _quest_id)
    {
        currentQuestID = _quest_id;
    }

    /// <summary>
    /// Auto-pilot runs while a quest is followed or a go-to target is set.
    /// </summary>
    public bool IsAutoPilot()
    {
        return currentQuestID != -1 || IsAutoPilot_GoTo();
    }

    public bool IsAutoPilot_GoTo()
    {
        return pathGoTo != null;
    }

    public void SetAutoPilot_GoTo(PathGoTo _path_go_to, int _quest_id = -1)
    {
        pathGoTo = _path_go_to;
        pathGoToQuestID = _quest_id;
    }

    public void ResetAutoPilot_GoTo()
    {
        SetAutoPilot_GoTo(null, -1);
    }

    public PathGoTo GetPathGoTo()
    {
        return pathGoTo;
    }
    #endregion

    #region 파티, PK, 길드
    public string Party_HostNickName = string.Empty;
    public int partyMemberCount = 0;

    public List<MMO.CSPACKET_PK_HISTROY> lst_pkHistory = new List<MMO.CSPACKET_PK_HISTROY>();
    public string revengTargetNickName = string.Empty;

    public RES_GUILD_TOWER_INFO guild_tower_info = null;
    public RES_GUILDWAR_ENEMY_ATTACK_START attack_guild_war_enemy = null;

    /// <summary>
    /// The position of a guild member by nickname; NUM when the name is not in the member list.
    /// </summary>
    public GuildPosion GetGuildPostion(string _nick_name)
    {
        List<RES_GuildMemberEntity> members = GuildData.GetMembers();
        if (members == null)
            return GuildPosion.NUM;

        RES_GuildMemberEntity member = members.Find(x => x.nickName == _nick_name);
        if (member == null)
            return GuildPosion.NUM;

        return (GuildPosion)member.memberGrade;
    }
    #endregion

    #region 던전
    private Dictionary<SingleDungeonType, int> dic_dungeonPlayCount = new Dictionary<SingleDungeonType, int>();
    private Dictionary<SingleDungeonType, int> dic_dungeonResetCount = new Dictionary<SingleDungeonType, int>();

    public void SetDungeonPlayCount(SingleDungeonType _type, int _play_count, int _reset_count)
    {
        dic_dungeonPlayCount[_type] = _play_count;
        dic_dungeonResetCount[_type] = _reset_count;
    }

    public int GetDungeonPlayCount(SingleDungeonType _type)
    {
        int count = 0;
        dic_dungeonPlayCount.TryGetValue(_type, out count);
        return count;
    }

    public int GetDungeonResetCount(SingleDungeonType _type)
    {
        int count = 0;
        dic_dungeonResetCount.TryGetValue(_type, out count);
        return count;
    }
    #endregion

    #region 씬, 플레이어 상태
    public string beforeLobbyName = null;
    public string beforeSceneName = null;
    private E_SceneType preSceneType;

    public bool revival = false;
    public bool isRide = false;
    public bool exitDungeon = false;

    private float mineBuffSpeed = 0.0f;

    public void SetPreSceneType(E_SceneType _type)
    {
        preSceneType = _type;
    }

    public void SetMineBuffSpeed(float _speed)
    {
        mineBuffSpeed = _speed;
    }

    public float GetMineBuffSpeed()
    {
        return mineBuffSpeed;
    }

    public Vector3 GetLocalPlayerPosition()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller con = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (con != null)
                return con.transform.position;
        }

        if (WorldMapLobby.instance != null)
        {
            WorldMap_PC_LobbyController con = WorldMapLobby.instance.GetLocalPlayerController();
            if (con != null)
                return con.transform.position;
        }

        return Vector3.zero;
    }
    #endregion

    #region 버튼 쿨타임
    private const int SKILL_SLOT_COUNT = 3;

    // Cool times kept across scenes; UI_Buttons counts them down from curTime.
    public Dictionary<E_BUTTONS, ButtonCoolTimeInfo> dic_buttonCoolInfo = new Dictionary<E_BUTTONS, ButtonCoolTimeInfo>(new UIButtonStatesComparer());

    public void SaveButtonCoolTimeInfo(E_BUTTONS _button, float _max_cool_time, float _last_cool_time)
    {
        ButtonCoolTimeInfo info = new ButtonCoolTimeInfo(_button, _max_cool_time, _last_cool_time);
        info.curTime = DateTime.Now;
        dic_buttonCoolInfo[_button] = info;
    }

    /// <summary>
    /// After a skill slot change a running cool time follows its skill to the new slot; a slot
    /// that got another skill loses its cool time.
    /// </summary>
    public void ChangeButtonCoolTimeInfo(int[] _before_skills, uint[] _after_skills)
    {
        if (_before_skills == null || _after_skills == null)
            return;

        Dictionary<int, ButtonCoolTimeInfo> skill_cool = new Dictionary<int, ButtonCoolTimeInfo>();
        for (int i = 0; i < _before_skills.Length && i < SKILL_SLOT_COUNT; i++)
        {
            E_BUTTONS button = E_BUTTONS.SKILL1 + i;
            ButtonCoolTimeInfo info = null;
            if (_before_skills[i] != 0 && dic_buttonCoolInfo.TryGetValue(button, out info))
                skill_cool[_before_skills[i]] = info;

            dic_buttonCoolInfo.Remove(button);
        }

        for (int i = 0; i < _after_skills.Length && i < SKILL_SLOT_COUNT; i++)
        {
            ButtonCoolTimeInfo info = null;
            if (skill_cool.TryGetValue((int)_after_skills[i], out info))
            {
                info.buttonID = E_BUTTONS.SKILL1 + i;
                dic_buttonCoolInfo[info.buttonID] = info;
            }
        }
    }

    public void ResetCoolTime()
    {
        dic_buttonCoolInfo.Clear();
    }
    #endregion

    #region 퀵슬롯 포션
    // quick slot -> item table id
    private Dictionary<short, int> dic_equipPotion = new Dictionary<short, int>();

    public void EquipPotion(short _slot, int _item_id)
    {
        dic_equipPotion[_slot] = _item_id;
    }

    public void UnEquipPotion(short _slot)
    {
        dic_equipPotion.Remove(_slot);
    }

    public void ClearEquipPotion()
    {
        dic_equipPotion.Clear();
    }

    public bool GetEquipPotion(int _item_id)
    {
        return dic_equipPotion.ContainsValue(_item_id);
    }

    /// <summary>
    /// The quick slot that holds the item, or -1.
    /// </summary>
    public int GetEquipPotion_UseType(int _item_id)
    {
        var etr = dic_equipPotion.GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Value == _item_id)
                return etr.Current.Key;
        }

        return -1;
    }
    #endregion

    #region 장비
    /// <summary>
    /// The equip set the character wears.
    /// </summary>
    public int GetQuickEquipSlotIndex()
    {
        return Character != null ? Character.EquipNum : 0;
    }

    public int GetEquipItemType(int _item_id)
    {
        TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
        if (table == null)
            return 0;

        return table.item_type;
    }

    public BaseEquipItem GetEquipItem_PartsType(int _parts_type)
    {
        if (Character == null || Character.Equip == null)
            return null;

        return Character.Equip.Find(x => x.EquipType == _parts_type);
    }

    /// <summary>
    /// The item with this id in the worn equip set, or null.
    /// </summary>
    public CommonClass.ItemInfo GetEquipItem_Id(long _unique_id)
    {
        if (GameItem.instance == null)
            return null;

        return GameItem.instance.GetQuickEquipItemData(GetQuickEquipSlotIndex(), _unique_id);
    }

    /// <summary>
    /// True when the item is in any equip set.
    /// </summary>
    public bool FindIsEquipItem(long _unique_id)
    {
        if (GameItem.instance == null)
            return false;

        return GameItem.instance.GetEquipItem_SlotNum(_unique_id) > 0;
    }

    public void SetEquipItem(int _part_type, BaseEquipItem _equip_item)
    {
        if (Character == null || _equip_item == null)
            return;

        if (Character.Equip == null)
            Character.Equip = new List<BaseEquipItem>();

        Character.Equip.RemoveAll(x => x.EquipType == _part_type);
        Character.Equip.Add(_equip_item);
    }

    /// <summary>
    /// An item put in an equip set: the worn set updates Character.Equip, the costume set the
    /// character's costume.
    /// </summary>
    public void UpdateUserInfoEquipInfo_Equip(int _equip_set, CommonClass.ItemInfo _item)
    {
        if (Character == null || _item == null || _item.equip_item == null)
            return;

        if (_equip_set == UI_CharManagement.costume_quick_equip)
        {
            Character.SetCostume(_item.equip_item.EquipType, (uint)_item.equip_item.ItemID);
        }
        else if (_equip_set == Character.EquipNum)
        {
            SetEquipItem(_item.equip_item.EquipType, _item.equip_item);
        }
    }

    /// <summary>
    /// A change of the worn equip set: Character.Equip becomes the items of the new set.
    /// </summary>
    public void UpdateUserInfoEquipInfo_Equip(int _equip_set, List<CommonClass.ItemInfo> _items)
    {
        if (Character == null)
            return;

        Character.EquipNum = _equip_set;
        Character.ClearCharacterEquipList();

        if (_items == null)
            return;

        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i] != null && _items[i].equip_item != null)
                Character.Equip.Add(_items[i].equip_item);
        }
    }

    public void UpdateUserInfoEquipInfo_UnEquip(int _equip_set, int _equip_type)
    {
        if (Character == null)
            return;

        if (_equip_set == UI_CharManagement.costume_quick_equip)
        {
            // The costume set's part is the costume's item kind (100-103); the character keeps costumes by part (0-3).
            Character.SetCostume(_equip_type >= 100 ? _equip_type - 100 : _equip_type, 0);
        }
        else if (_equip_set == Character.EquipNum && Character.Equip != null)
        {
            Character.Equip.RemoveAll(x => x.EquipType == _equip_type);
        }
    }

    public void UpdateUserInfoEquipInfo_UnEquip(int _equip_set, long _unique_id)
    {
        if (Character == null)
            return;

        if (_equip_set == UI_CharManagement.costume_quick_equip)
        {
            CommonClass.ItemInfo item = GameItem.instance != null ? GameItem.instance.GetInventoryItem(_unique_id) : null;
            if (item != null && item.equip_item != null)
                Character.SetCostume(item.equip_item.EquipType, 0);
        }
        else if (_equip_set == Character.EquipNum && Character.Equip != null)
        {
            Character.Equip.RemoveAll(x => x.ID == _unique_id);
        }
    }

    /// <summary>
    /// Equipment rewarded by a quest is put on at once when it is better than what is worn.
    /// </summary>
    public void OnEquipChange(List<BaseEquipItem> _equip_items, int _quest_id)
    {
        if (_equip_items == null || WorldMap_PacketManager.instance == null)
            return;

        for (int i = 0; i < _equip_items.Count; i++)
        {
            BaseEquipItem item = _equip_items[i];
            if (item == null)
                continue;

            if (CommonMethod.CheckAbilityUP(item) == false)
                continue;

            LogMgr.LogWarning(LogEnum.Default, "Quest {0} equip item {1}", _quest_id, item.ItemID);
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Equip_Equip(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_EQUIP, GetQuickEquipSlotIndex(), item.EquipType, item.ID));
        }
    }

    /// <summary>
    /// The main ability of an item at a level from the tables: base value plus the per-level
    /// increase times the level (attack damage for weapons, type 3 and 103).
    /// </summary>
    public StatV GetItemMainAbility_TableData(int _item_id, int _item_level)
    {
        TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
        if (tableBaseItem == null)
            return null;

        TableDataItemLevelUpInfo tableLevelUpInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(_item_id);

        float main_value = 0f;
        if (tableBaseItem.item_type == 3 || tableBaseItem.item_type == 103)
        {
            main_value = tableBaseItem.atkDmg_min;
            if (tableLevelUpInfo != null)
                main_value += tableLevelUpInfo.atkDmg_min * _item_level;
        }
        else
        {
            main_value = tableBaseItem.option_main_value;
            if (tableLevelUpInfo != null)
                main_value += tableLevelUpInfo.option_main_value * _item_level;
        }

        return new StatV(tableBaseItem.option_main_type, main_value);
    }

    /// <summary>
    /// Puts the weapon enchant effect on its bone; it shows from enchant level 10.
    /// </summary>
    public void SetEnchantEff(Transform _parent, GameObject _effect, int _enchant_level)
    {
        if (_parent == null || _effect == null)
            return;

        _effect.transform.parent = _parent;
        _effect.transform.localPosition = Vector3.zero;
        _effect.transform.localRotation = Quaternion.identity;
        _effect.SetActive(_enchant_level >= 10);
    }

    /// <summary>
    /// A character model for views, from the prefab of table ResourcesInfo. _notUnload keeps the
    /// asset loaded for views that build the model again.
    /// </summary>
    public GameObject CreateCharacter_View(int _char_id, bool _notUnload)
    {
        ITableDataResources td = TableManager.instance.tableResources.GetData(_char_id);
        if (td == null || string.IsNullOrEmpty(td.prefabName))
            return null;

        GameObject prefab = RENNOTIA.AssetBundleManager.instance.Load(td.prefabName, _notUnload, false) as GameObject;
        if (prefab == null)
        {
            LogMgr.LogError(LogEnum.Default, "CreateCharacter_View - Fail Prefab Load. " + td.prefabName);
            return null;
        }

        return UnityEngine.Object.Instantiate(prefab) as GameObject;
    }
    #endregion
}
}
