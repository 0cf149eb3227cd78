/*
 * Holds the guild war screen's shared static state for both guilds: names and marks, members with
 * combat power ranks and loss scores, per-defender attack records, tower/soldier/general
 * placements and war timing. Initialize builds almost all of it from one participation info
 * container, so most getters dereference lists and dictionaries that only exist after it has run.
 * UpdateMercenaryInfo then rebuilds the own-side unit pool and locations. AutoAllocate,
 * AllocateMercenary and RelieveMercenary edit those placements, and CheckSettingComplete and the
 * GetAllocated methods read them back. UpdateUserScore and UpdateDuringBattle patch live battle
 * results into the same collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UI_GuildWarData
{
    /// <summary>
    /// Number of tower slots. Initialize and UpdateMercenaryInfo reject setups whose tower or
    /// soldier setting count differs from it, AutoAllocate creates this many locations numbered
    /// from 1, and CheckSettingComplete requires this many towers.
    /// </summary>
    public static int TOWER_NUM = 6;
    public static int BATTLEFIELD_NUM_PER_ONE_FRAME = 6;
    /// <summary>
    /// Cap on a Mercenary's child list, where adding past it drops the oldest entry. It is also the
    /// per-tower factor in the soldier count CheckSettingComplete expects: 6 towers × 1 = 6
    /// soldiers.
    /// </summary>
    public static int MERCENARY_NUM_PER_TOWER = 1;
    /// <summary>
    /// AutoAllocate trims its general candidates to at most this many, and the player entry is
    /// always among those kept.
    /// </summary>
    public static int GENERAL_NUM = 3;
    /// <summary>
    /// Stars one defender can give up. The max-score getters multiply a member count by it: 15
    /// counted members × 3 = 45.
    /// </summary>
    public static int MAX_SCORE = 3;
    private static int guild_point = 0;
    private static int fight_point = 0;
    private static int oppenent_point = 0;
    private static int oppenent_fight_point = 0;

    /// <summary>
    /// Keys are the two guild names Initialize adds. The lists start with each guild's members
    /// flagged as DEFENSE and are then edited by UpdateDuringBattle.
    /// </summary>
    private static Dictionary<string, List<string>> dic_during_the_battle = new Dictionary<string, List<string>>();   // 현재 전투중인 유저 리스트

    /// <summary>
    /// Set by SetClickedMember through GetMember, so it can belong to either guild, or be null when
    /// the nickname matched nobody.
    /// </summary>
    private static GuildMember ClickedMember = null;

    private static string guild_name;
    private static string guild_mark;
    private static List<GuildMember> lst_member;
    /// <summary>
    /// Own members' nickname to battlePower. GetCombatpower checks it before the opponent's
    /// dictionary.
    /// </summary>
    private static Dictionary<string, int> dic_combatpower;
    /// <summary>
    /// Nickname to zero-based position in the descending combat power order. Tied members share the
    /// lower index.
    /// </summary>
    private static Dictionary<string, int> dic_rank;
    /// <summary>
    /// Own fightCount and the war's maxBattleCnt, both from Initialize. The max-score and
    /// max-attack getters multiply member counts by max_battle_count.
    /// </summary>
    private static int cur_battle_count;
    private static int max_battle_count;
    /// <summary>
    /// Keyed by the nickname stored in an opponent member's attack1Nick or attack2Nick, which
    /// UpdateUserScore treats as the defender. Each inner entry pairs the attacking opponent's
    /// nickname with [star, destroy], keyed by insertion order.
    /// </summary>
    private static Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>> dic_defence_point;

    private static GuildWarState state;
    private static List<Mercenary> lst_mercenary;
    private static Dictionary<GuildStrengthType, List<Mercenary>> dic_mercenary;
    private static List<Location> lst_location;
    /// <summary>
    /// One entry per GuildStrengthType from General to Soldier holding the unit currently picked in
    /// the UI, or null. It is created once and toggled by SetSelectedPreparedMercenary.
    /// </summary>
    private static Dictionary<GuildStrengthType, Mercenary> dic_selected_prepared_mercenary = null;
    /// <summary>
    /// Slot chosen by SetClickedAlloacatedGeneralIndex. AllocateGeneral moves a general there.
    /// </summary>
    private static int selected_allocated_general_index = 0;

    private static string oppenent_guild_name;
    private static string oppenent_guild_mark;
    private static List<GuildMember> lst_oppenet_member;
    private static Dictionary<string, int> dic_oppenent_combatpower;
    private static Dictionary<string, int> dic_oppenent_rank;
    /// <summary>
    /// Same shape as dic_defence_point, but built from own members' attacks: keyed by the opponent
    /// nickname they hit, with entries holding our attacker and [star, destroy].
    /// </summary>
    private static Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>> dic_attack_point;

    private static List<Mercenary> lst_oppenent_mercenary;
    private static Dictionary<GuildStrengthType, List<Mercenary>> dic_oppenent_mercenary;
    private static List<Location> lst_oppenent_location;

    private static DateTime start_time;
    public static DateTime end_time;
    /// <summary>
    /// Cached result of the last UpdateTime call. GetRemaindTime returns it without recomputing.
    /// </summary>
    private static TimeSpan remaind_time;

    /// <summary>
    /// Location value meaning "not placed". IsAllocated compares against it, and RelieveLocation
    /// resets to it.
    /// </summary>
    public const int NotAllocated = int.MaxValue;
    /// <summary>
    /// Sentinel id for the player's own general entry, one below NotAllocated so the two never
    /// collide. IsPlayer and CheckSettingComplete look for it.
    /// </summary>
    public const int PlayerID = int.MaxValue - 1;

    public static bool selected_friendly_field = true;
    public static int acquire_star = 0;

    /// <summary>
    /// Bucket returned by RankToRankGroup from a zero-based rank.
    /// </summary>
    public enum RankGroup
    {
        Upper,  // 상위
        Middle,
        Lower,
    }

    /// <summary>
    /// Returned by CheckSettingComplete, which tests towers, soldiers, player, then generals and
    /// reports the first missing one.
    /// </summary>
    public enum ResultToAllocate
    {
        Success = 0,
        MissingTower,
        MissingSoldier,
        MissingGeneral,
        MissingPlayer,
    }

    /// <summary>
    /// Fills every war field for both sides and returns false on a null container, a missing own
    /// member, a duplicate nickname or a bad tower/soldier setting. The last two also load the
    /// guild lobby level. Fields assigned before a failure keep their new values.
    /// </summary>
    public static bool Initialize(RES_GuildWarParticipationInfoDataContainer war_info_, bool selected_friendly_field_ = true)
    {
        RES_GuildWarParticipationInfoDataContainer info_ = war_info_;

        if (info_ == null)
            return false;

        selected_friendly_field = selected_friendly_field_;

        guild_name = string.Copy(info_.guildWarBattleInfoDataContainer.guildInfoSummaryEntity.name);
        guild_mark = GuildData.GetGuildMark(info_.guildWarBattleInfoDataContainer.guildInfoSummaryEntity.markId);
        
        // 내 정보
        RES_GuildMemberSummaryEntity my_info = info_.guildWarBattleInfoDataContainer.guildMemberSummaryList.Find(x => x.userIdx == GuildData.GetMyEntity().userIdx);
        // The current user is found by userIdx among own members. If absent, the user is not in
        // this war, so a localized tooltip is shown and nothing further is built.
        if(my_info == null)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_WarFail"));
            return false;
        }

        cur_battle_count = my_info.fightCount;
        max_battle_count = info_.guildWarBattleInfoDataContainer.maxBattleCnt;

        oppenent_guild_name = string.Copy(info_.opponetGuildWarBattleInfoDataContainer.guildInfoSummaryEntity.name);
        oppenent_guild_mark = GuildData.GetGuildMark(info_.opponetGuildWarBattleInfoDataContainer.guildInfoSummaryEntity.markId);

        // The server sends the state as an int, which is cast straight to GuildWarState.
        state = (GuildWarState)info_.guildWarState;

        // Reads from war_info_, which is the same object as info_, so these come from the same
        // container.
        start_time = war_info_.guildWarMatchingInfoEntity.startDate;
        end_time = war_info_.guildWarMatchingInfoEntity.endDate;

        RES_GuildMemberSummaryEntity member = null;
        Dictionary<int, KeyValuePair<string, int[]>> dic_member_for_attacker = null;

        // 방어했을때의 점수
        dic_defence_point = new Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>>();
        // A second attack is only recorded when the first attack nickname is set. Example: two
        // opponents who both hit "A" give dic_defence_point["A"] = {0: (opp1, [s, d]), 1: (opp2,
        // [s, d])}.
        for (int i = 0; i < info_.opponetGuildWarBattleInfoDataContainer.guildMemberSummaryList.Count; ++i)
        {
            member = info_.opponetGuildWarBattleInfoDataContainer.guildMemberSummaryList[i];

            if (string.IsNullOrEmpty(member.attack1Nick) == false)
            {
                if (dic_defence_point.TryGetValue(member.attack1Nick, out dic_member_for_attacker) == false)
                {
                    dic_member_for_attacker = new Dictionary<int, KeyValuePair<string, int[]>>();
                    dic_defence_point.Add(member.attack1Nick, dic_member_for_attacker);
                }
                // The inner key is the count before adding, so keys run 0, 1, 2 in arrival order.
                dic_member_for_attacker.Add(dic_member_for_attacker.Count, new KeyValuePair<string, int[]>(member.nickName, new int[]{member.attack1Star, member.attack1Destroy}));

                if (string.IsNullOrEmpty(member.attack2Nick) == false)
                {
                    if (dic_defence_point.TryGetValue(member.attack2Nick, out dic_member_for_attacker) == false)
                    {
                        dic_member_for_attacker = new Dictionary<int, KeyValuePair<string, int[]>>();
                        dic_defence_point.Add(member.attack2Nick, dic_member_for_attacker);
                    }
                    dic_member_for_attacker.Add(dic_member_for_attacker.Count, new KeyValuePair<string, int[]>(member.nickName, new int[]{member.attack2Star, member.attack2Destroy}));
                }
            }
        }

        // 공격했을때 점수
        dic_attack_point = new Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>>();
        // Mirrors the loop above for own members into dic_attack_point. Both dictionaries must be
        // complete before InCombatGuildMember runs, because it calls GetLoseScore for every
        // member.
        for (int i = 0; i < info_.guildWarBattleInfoDataContainer.guildMemberSummaryList.Count; ++i)
        {
            member = info_.guildWarBattleInfoDataContainer.guildMemberSummaryList[i];

            if (string.IsNullOrEmpty(member.attack1Nick) == false)
            {
                if (dic_attack_point.TryGetValue(member.attack1Nick, out dic_member_for_attacker) == false)
                {
                    dic_member_for_attacker = new Dictionary<int, KeyValuePair<string, int[]>>();
                    dic_attack_point.Add(member.attack1Nick, dic_member_for_attacker);
                }
                dic_member_for_attacker.Add(dic_member_for_attacker.Count, new KeyValuePair<string, int[]>(member.nickName, new int[]{member.attack1Star, member.attack1Destroy}));

                if (string.IsNullOrEmpty(member.attack2Nick) == false)
                {
                    if (dic_attack_point.TryGetValue(member.attack2Nick, out dic_member_for_attacker) == false)
                    {
                        dic_member_for_attacker = new Dictionary<int, KeyValuePair<string, int[]>>();
                        dic_attack_point.Add(member.attack2Nick, dic_member_for_attacker);
                    }
                    dic_member_for_attacker.Add(dic_member_for_attacker.Count, new KeyValuePair<string, int[]>(member.nickName, new int[]{member.attack2Star, member.attack2Destroy}));
                }
            }
        }

        // Local helper shared by both sides. It copies each nickname's combat power, derives
        // ranks, builds GuildMember objects with loss scores from GetLoseScore, and sorts the
        // list. The bool marks the opponent side.
        VoidPDelegate<Dictionary<string, int>, Dictionary<string, int>, List<GuildMember>, Dictionary<string, int[]>, bool> InCombatGuildMember = delegate (
            Dictionary<string, int> dic_combat_,
            Dictionary<string, int> dic_rank_,
            List<GuildMember> lst_member_,
            Dictionary<string, int[]> dic_member_,
            bool enuemy_
        ) {
            foreach (var kv in dic_member_)
            {
                dic_combat_.Add(string.Copy(kv.Key), kv.Value[(int)GUildWarMember.COMBAT_POWER]);
            }

            List<int> combat_power_list = new List<int>();

            foreach (var kv in dic_combat_)
            {
                combat_power_list.Add(kv.Value);
            }

            // Sorts combat powers in descending order.
            combat_power_list.Sort((x, y) => x < y ? 1 : -1);

            foreach (var kv in dic_combat_)
            {
                // FindIndex returns the first match, so equal powers share a rank. Example: 500,
                // 300, 300 gives ranks 0, 1, 1.
                dic_rank_.Add(kv.Key, combat_power_list.FindIndex(x=>x == kv.Value));
            }

            foreach (var kv in dic_combat_)
            {
                // Level and character come from the int[] built in the member loops, read through
                // GUildWarMember indexes.
                lst_member_.Add(new GuildMember(kv.Key, dic_combat_[kv.Key], dic_rank_[kv.Key], GetLoseScore(kv.Key), enuemy_,
                                                                                                                            dic_member_[kv.Key][(int)GUildWarMember.LEVEL],
                                                                                                                            dic_member_[kv.Key][(int)GUildWarMember.CHARACTER]));
            }

            // The comparer puts a larger rank first, so the list runs from the lowest combat power
            // to the highest.
            lst_member_.Sort((x, y) => x.rank < y.rank ? 1 : -1);
        };

        CommonMethod.InitDictionary(ref dic_combatpower);
        CommonMethod.InitDictionary(ref dic_rank);

        List<string> lst_defence_map = new List<string>();
        List<string> lst_oppenent_defence_map = new List<string>();

        // The two lists are added before the member loops fill them, so members flagged as DEFENSE
        // land in dic_during_the_battle through these shared references.
        dic_during_the_battle.Clear();
        dic_during_the_battle.Add(war_info_.guildWarBattleInfoDataContainer.guildInfoSummaryEntity.name, lst_defence_map);
        dic_during_the_battle.Add(war_info_.opponetGuildWarBattleInfoDataContainer.guildInfoSummaryEntity.name, lst_oppenent_defence_map);

        Dictionary<string, int[]> dic_member = new Dictionary<string, int[]>();
        Dictionary<string, int[]> dic_oppenent_member = new Dictionary<string, int[]>();

        // A repeated nickname would break every nickname-keyed dictionary, so it aborts with a
        // tooltip naming the member and returns to the lobby.
        for (int i = 0; i < info_.guildWarBattleInfoDataContainer.guildMemberSummaryList.Count; ++i)
        {
            member = info_.guildWarBattleInfoDataContainer.guildMemberSummaryList[i];
            if (dic_member.ContainsKey(member.nickName))
            {
                CommonMethod.CreateEventOpenTooltip("중첩된 유저정보가 있습니다.(" + member.nickName + ")");
                CommonMethod.LoadLevel("Level_GuildLobby_A", false);
                return false;
            }

            // Array order is charType, charLevel, battlePower. InCombatGuildMember reads it back
            // through GUildWarMember indexes.
            dic_member.Add(member.nickName, new int[] { member.charType, member.charLevel, member.battlePower });

            if (member.isDefence == (int)e_guild_member_state_type.DEFENSE)
                lst_defence_map.Add(member.nickName);
        }

        for (int i = 0; i < info_.opponetGuildWarBattleInfoDataContainer.guildMemberSummaryList.Count; ++i)
        {
            member = info_.opponetGuildWarBattleInfoDataContainer.guildMemberSummaryList[i];
            if (dic_oppenent_member.ContainsKey(member.nickName))
            {
                CommonMethod.CreateEventOpenTooltip("중첩된 유저정보가 있습니다.(" + member.nickName + ")");
                CommonMethod.LoadLevel("Level_GuildLobby_A", false);
                return false;
            }

            dic_oppenent_member.Add(member.nickName, new int[] {member.charType, member.charLevel, member.battlePower});

            if (member.isDefence == (int)e_guild_member_state_type.DEFENSE)
                lst_oppenent_defence_map.Add(member.nickName);
        }

        CommonMethod.InitList(ref lst_member);
        // Own members are built with enemy false and the opponent's with true.
        // GuildMember.IsDuringBattle uses that flag to pick the guild.
        InCombatGuildMember(dic_combatpower, dic_rank, lst_member, dic_member, false);

        CommonMethod.InitDictionary(ref dic_oppenent_combatpower);
        CommonMethod.InitDictionary(ref dic_oppenent_rank);

        CommonMethod.InitList(ref lst_oppenet_member);
        InCombatGuildMember(dic_oppenent_combatpower, dic_oppenent_rank, lst_oppenet_member, dic_oppenent_member, true);

        // Each tower info becomes a Tower Mercenary plus a Location at its Location value holding
        // that tower and its soldiers. Soldiers are attached only to the Location and never added
        // to lst_mercenary_. Generals go into lst_mercenary_ with VInfo.Value as location and
        // Value2 as level.
        VoidPDelegate<List<Mercenary>, List<Location>, List<GWTowerInfo>, List<VInfo>> AddMercenaryToLocation = delegate (
            List<Mercenary> lst_mercenary_,
            List<Location> lst_location_,
            List<GWTowerInfo> lst_tower_,
            List<VInfo> lst_gerneral_
        ) {
            if(lst_tower_ != null)
            {
                Mercenary tower;
                Location location;
                for (int i = 0; i < lst_tower_.Count; ++i)
                {
                    // Mercenary arguments are type, location, id, table id, level.
                    tower = new Mercenary(GuildStrengthType.Tower, lst_tower_[i].Location, lst_tower_[i].ID, lst_tower_[i].TowerID, lst_tower_[i].Level);
                    lst_mercenary_.Add(tower);

                    location = new Location(lst_tower_[i].Location);
                    location.AddChildMercenary(tower);

                    // A soldier's id doubles as its table id.
                    for(int j = 0; j < lst_tower_[i].Mercenary.Count; ++j)
                        location.AddChildMercenary(new Mercenary(GuildStrengthType.Soldier, lst_tower_[i].Location, lst_tower_[i].Mercenary[j], lst_tower_[i].Mercenary[j], lst_tower_[i].MercenaryLv[j]));

                    lst_location_.Add(location);
                }
            }

            if(lst_gerneral_ != null)
            {
                for (int i = 0; i < lst_gerneral_.Count; ++i)
                    lst_mercenary_.Add(new Mercenary(GuildStrengthType.General, lst_gerneral_[i].Value, lst_gerneral_[i].ID, lst_gerneral_[i].ID, lst_gerneral_[i].Value2));
            }
        };

        CommonMethod.InitList(ref lst_mercenary);
        CommonMethod.InitList(ref lst_location);

        CommonMethod.InitList(ref lst_oppenent_mercenary);
        CommonMethod.InitList(ref lst_oppenent_location);

        List<GWTowerInfo> lst_tower = new List<GWTowerInfo>();
        List<VInfo> lst_gerneral = new List<VInfo>();
        RES_GuildWarUnitEntity tower_unit = null;
        RES_GuildWarUnitEntity soldier_unit = null;
        RES_GuildWarSettingEntity _mercenary_setting_entity = null;
        List<RES_GuildWarSettingEntity> lst_soldier;
        
        // 내 정보
        var _lst_gerneral = info_.guildWarBattleInfoDataContainer.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_GENERAL);
        var _lst_tower = info_.guildWarBattleInfoDataContainer.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_TOWER);
        lst_soldier = info_.guildWarBattleInfoDataContainer.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_MERCENARY);

        // Each own tower setting is paired with the soldier setting in the same slot. A slot
        // without a soldier sends the user back to the lobby. No tower-count check is made on this
        // side.
        for (int i = 0; i < _lst_tower.Count; ++i)
        {
            tower_unit = info_.guildWarBattleInfoDataContainer.guildWarUnitList.Find(x => x.warUnitId == _lst_tower[i].id);
            _mercenary_setting_entity = lst_soldier.Find(x => x.slot == _lst_tower[i].slot);
            if (_mercenary_setting_entity == null)
            {
                CommonMethod.LoadLevel("Level_GuildLobby_A", false);
                return false;
            }
            soldier_unit = info_.guildWarBattleInfoDataContainer.guildWarUnitList.Find(x => x.warUnitId == _mercenary_setting_entity.id);
            
            lst_tower.Add(new GWTowerInfo(tower_unit.warUnitId, tower_unit.warUnitId, _mercenary_setting_entity.slot, tower_unit.warUnitLevel, tower_unit.warUnitExp, 
                                                                                                                                                        _mercenary_setting_entity.id, soldier_unit.warUnitLevel));
        }

        // A general setting whose unit entry is missing still gets a VInfo, with level 0.
        for (int i = 0; i < _lst_gerneral.Count; ++i)
        {
            int level = 0;
            soldier_unit = info_.guildWarBattleInfoDataContainer.guildWarUnitList.Find(x => x.warUnitId == _lst_gerneral[i].id);
            if (soldier_unit == null)
            {
                level = 0;
            }
            else
            {
                level = soldier_unit.warUnitLevel;
            }
            lst_gerneral.Add(new VInfo(_lst_gerneral[i].id, _lst_gerneral[i].slot, level));
        }

        // The buffers are cleared so the opponent pass below can reuse the same two lists.
        AddMercenaryToLocation(lst_mercenary, lst_location, lst_tower, lst_gerneral);
        lst_tower.Clear();
        lst_gerneral.Clear();

        // 상대 정보
        _lst_gerneral = info_.opponetGuildWarBattleInfoDataContainer.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_GENERAL);
        _lst_tower = info_.opponetGuildWarBattleInfoDataContainer.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_TOWER);
        lst_soldier = info_.opponetGuildWarBattleInfoDataContainer.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_MERCENARY);

        // The opponent must have exactly TOWER_NUM towers and TOWER_NUM soldiers. Otherwise the
        // counts, generals included, are shown in a tooltip before returning to the lobby.
        if (_lst_tower.Count != TOWER_NUM || lst_soldier.Count != TOWER_NUM)
        {
            CommonMethod.CreateEventOpenTooltip("TowerNum : " + _lst_tower.Count + ", MercenaryNum : " + lst_soldier.Count + ", GeneralNum : " + _lst_gerneral.Count);
            CommonMethod.LoadLevel("Level_GuildLobby_A", false);
            return false;
        }

        for (int i = 0; i < _lst_tower.Count; ++i)
        {
            tower_unit =  info_.opponetGuildWarBattleInfoDataContainer.guildWarUnitList.Find(x => x.warUnitId == _lst_tower[i].id);

            _mercenary_setting_entity = lst_soldier.Find(x => x.slot == _lst_tower[i].slot);

            if (_mercenary_setting_entity == null)
            {
                CommonMethod.CreateEventOpenTooltip("병사가 슬롯저장이 안된곳이 있습니다.(" + _lst_tower[i].slot + ")");
                CommonMethod.LoadLevel("Level_GuildLobby_A", false);
                return false;
            }

            soldier_unit = info_.opponetGuildWarBattleInfoDataContainer.guildWarUnitList.Find(x => x.warUnitId == _mercenary_setting_entity.id);

            lst_tower.Add(new GWTowerInfo(tower_unit.warUnitId, tower_unit.warUnitId, _mercenary_setting_entity.slot, tower_unit.warUnitLevel, tower_unit.warUnitExp,
                                                                                                                                                         _mercenary_setting_entity.id, soldier_unit.warUnitLevel));
        }

        for (int i = 0; i < _lst_gerneral.Count; ++i)
        {
            int level = 0;
            soldier_unit = info_.opponetGuildWarBattleInfoDataContainer.guildWarUnitList.Find(x => x.warUnitId == _lst_gerneral[i].id);
            if (soldier_unit == null)
            {
                level = 0;
            }
            else
            {
                level = soldier_unit.warUnitLevel;
            }
            lst_gerneral.Add(new VInfo(_lst_gerneral[i].id, _lst_gerneral[i].slot, level));
        }

        AddMercenaryToLocation(lst_oppenent_mercenary, lst_oppenent_location, lst_tower, lst_gerneral);

        // After the first call the existing lists are cleared instead of replaced, so references
        // handed out earlier by GetMercenaries stay live.
        if (dic_mercenary == null)
        {
            dic_mercenary = new Dictionary<GuildStrengthType, List<Mercenary>>();
            // One list per type from General to Soldier (General, Tower, Soldier), so every type can be
            // indexed without a key check.
            for (int i = (int)GuildStrengthType.General; i <= (int)GuildStrengthType.Soldier; ++i)
                dic_mercenary.Add((GuildStrengthType)i, new List<Mercenary>());
        }
        else
        {
            foreach (var kv in dic_mercenary)
                kv.Value.Clear();
        }

        // Only towers and generals are in lst_mercenary, so the Soldier bucket stays empty after
        // Initialize.
        for (int i = 0; i < lst_mercenary.Count; ++i)
        {
            dic_mercenary[lst_mercenary[i].GetMercenaryType()].Add(lst_mercenary[i]);
        }

        if (dic_oppenent_mercenary == null)
        {
            dic_oppenent_mercenary = new Dictionary<GuildStrengthType, List<Mercenary>>();
            for (int i = (int)GuildStrengthType.General; i <= (int)GuildStrengthType.Soldier; ++i)
                dic_oppenent_mercenary.Add((GuildStrengthType)i, new List<Mercenary>());
        }
        else
        {
            foreach (var kv in dic_oppenent_mercenary)
                kv.Value.Clear();
        }

        for (int i = 0; i < lst_oppenent_mercenary.Count; ++i)
        {
            dic_oppenent_mercenary[lst_oppenent_mercenary[i].GetMercenaryType()].Add(lst_oppenent_mercenary[i]);
        }

        // Created only once and never reset here, so a selection made before a later Initialize
        // call survives it.
        if (dic_selected_prepared_mercenary == null)
        {
            dic_selected_prepared_mercenary = new Dictionary<GuildStrengthType, Mercenary>();
            for (int i = (int)GuildStrengthType.General; i <= (int)GuildStrengthType.Soldier; ++i)
                dic_selected_prepared_mercenary.Add((GuildStrengthType)i, null);
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the own unit pool and tower locations from a tower info container, reporting the
    /// first failure in debug_log_. It clears lst_location, so Initialize must have created it
    /// first.
    /// </summary>
    public static bool UpdateMercenaryInfo(RES_GuildTowerInfoDataContainer info_, ref string debug_log_)
    {
        debug_log_ = string.Empty;

        if (info_ == null)
        {
            debug_log_ = "RES_GuildTowerInfoDataContainer is Null";
            return false;
        }

        // Same create-once, clear-afterwards pattern as in Initialize, keeping outside references
        // to the lists valid.
        if (dic_mercenary == null)
        {
            dic_mercenary = new Dictionary<GuildStrengthType, List<Mercenary>>();
            for (int i = (int)GuildStrengthType.General; i <= (int)GuildStrengthType.Soldier; ++i)
                dic_mercenary.Add((GuildStrengthType)i, new List<Mercenary>());
        }
        else
        {
            foreach (var kv in dic_mercenary)
                kv.Value.Clear();
        }

        // Old placements are dropped. Locations are then rebuilt only from the settings below.
        lst_location.Clear();

        var _lst_general = info_.guildWarUnitList.FindAll(x => x.warUnitType == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_GENERAL);
        var _lst_tower = info_.guildWarUnitList.FindAll(x => x.warUnitType == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_TOWER);
        var _lst_soldier = info_.guildWarUnitList.FindAll(x => x.warUnitType == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_MERCENARY);
        
        // Every owned soldier and tower enters the pool with location 0, placed or not. Placement
        // is expressed through Location objects instead.
        if (_lst_soldier != null)
        {
            for (int i = 0; i < _lst_soldier.Count; ++i)
            {
                dic_mercenary[GuildStrengthType.Soldier].Add(new Mercenary(GuildStrengthType.Soldier, 0, _lst_soldier[i].warUnitId, _lst_soldier[i].warUnitId, _lst_soldier[i].warUnitLevel));
            }
        }

        if (_lst_tower != null)
        {
            for (int i = 0; i < _lst_tower.Count; ++i)
            {
                dic_mercenary[GuildStrengthType.Tower].Add(new Mercenary(GuildStrengthType.Tower, 0, _lst_tower[i].warUnitId, _lst_tower[i].warUnitId, _lst_tower[i].warUnitLevel));
            }
        }

        var _lst_setting = info_.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_TOWER);
        // Exactly TOWER_NUM tower settings are required before any location is built.
        if (_lst_setting == null || _lst_setting.Count != TOWER_NUM)
        {
            debug_log_ = "셋팅된 타워 갯수가 부족합니다.";
            return false;
        }

        RES_GuildWarUnitEntity entity = null;
        Mercenary mercenary;
        Location location;

        if (_lst_setting != null)
        {
            for (int i = 0; i < _lst_setting.Count; ++i)
            {
                entity = _lst_tower.Find(x => x.warUnitId == _lst_setting[i].id);
                if (entity == null)
                {
                    debug_log_ = "셋팅된 타워 아이디중 유닛리스트에존재하지 않는 아이디가 있습니다.(" + _lst_setting[i].id + ")";
                    return false;
                }

                // A Location is numbered by the setting's slot and holds the pooled tower whose id
                // matches the setting.
                location = new Location(_lst_setting[i].slot);
                location.AddChildMercenary(dic_mercenary[GuildStrengthType.Tower].Find(x => x.GetID() == _lst_setting[i].id));
                lst_location.Add(location);
            }
        }

        _lst_setting = info_.guildWarSettingList.FindAll(x => x.type == (int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_MERCENARY);
        if (_lst_setting == null || _lst_setting.Count != TOWER_NUM)
        {
            debug_log_ = "셋팅된 병사 갯수가 부족합니다.";
            return false;
        }

        if (_lst_setting != null)
        {
            for (int i = 0; i < _lst_setting.Count; ++i)
            {
                entity = _lst_soldier.Find(x => x.warUnitId == _lst_setting[i].id);
                if (entity == null)
                {
                    debug_log_ = "셋팅된 병사 중 유닛리스트에 존재하지 않는 아이디가 있습니다.(" + _lst_setting[i].id + ")";
                    return false;
                }

                // Each soldier goes into the Location that already has the same slot. A second
                // soldier aimed at one slot fails the whole update.
                location = lst_location.Find(x => x.GetLocation() == _lst_setting[i].slot);
                if (location.GetMercenary(GuildStrengthType.Soldier) != null)
                {
                    debug_log_ = "병사가 한 슬롯에 중복지정되었습니다.(" + _lst_setting[i].slot + ")";
                    return false;
                }

                location.AddChildMercenary(dic_mercenary[GuildStrengthType.Soldier].Find(x => x.GetID() == _lst_setting[i].id));
            }
        }

        // The player is always the first General entry, unplaced unless a setting with id PlayerID
        // supplies a slot.
        mercenary = new Mercenary(GuildStrengthType.General, NotAllocated, PlayerID, PlayerID, 0);
        dic_mercenary[GuildStrengthType.General].Add(mercenary);

        RES_GuildWarSettingEntity buf_entity = null;
        if (info_.guildWarSettingList != null)
        {
            buf_entity = info_.guildWarSettingList.Find(x => x.id == PlayerID);
            if (buf_entity != null)
            {
                mercenary.SetLocation(buf_entity.slot);
            }
        }

        // Generals with a setting get its slot. All others are NotAllocated.
        if (_lst_general != null)
        {
            for (int i = 0; i < _lst_general.Count; ++i)
            {
                buf_entity = info_.guildWarSettingList.Find(x => x.id == _lst_general[i].warUnitId);
                // The unit-type enum value is converted numerically to GuildStrengthType here.
                mercenary = new Mercenary((GuildStrengthType)(int)e_guild_war_unit_type.e_GUILD_WAR_UNIT_TYPE_GENERAL,
                                                                                            buf_entity != null ? buf_entity.slot : NotAllocated,
                                                                                            _lst_general[i].warUnitId, _lst_general[i].warUnitId, _lst_general[i].warUnitLevel);

                dic_mercenary[GuildStrengthType.General].Add(mercenary);
            }
        }

        return true;
    }

    /// <summary>
    /// Picks the guild name from the side flag. A name with no list counts as not in battle.
    /// </summary>
    public static bool IsDuringBattle(bool enemy_, string member_name_)
    {
        String guild_name_ = "";
        if (enemy_)
        {
            guild_name_ = oppenent_guild_name;
        }
        else
        {
            guild_name_ = guild_name;
        }

        List<String> lst_member;
        if (dic_during_the_battle.TryGetValue(guild_name_, out lst_member) == false)
            return false;

        return lst_member.Find(x => x == member_name_) != null;
    }

    /// <summary>
    /// On start, the side is decided by whether the nickname is in the own member list, and any
    /// other name is filed under the opponent guild. The name is added only once. On end it is
    /// removed from the first list that holds it.
    /// </summary>
    public static void UpdateDuringBattle(bool is_start_, string member_nickname_)
    {
        LogMgr.Log(LogEnum.Default, "UpdateDuringBattle is_start_ : {0}, member_nickname_ : {1}", is_start_, member_nickname_);

        List<string> lst_mumber = null;
        if (is_start_)
        {
            var member = lst_member.Find(x => x.nick_name == member_nickname_);
            string guild_name_ = string.Empty;
            if (member != null)
            {
                guild_name_ = guild_name;
            }
            else
            {
                guild_name_ = oppenent_guild_name;
            }

            if (dic_during_the_battle.TryGetValue(guild_name_, out lst_mumber) == true)
            {
                if (lst_mumber.Find(x => x == member_nickname_) == null)
                    lst_mumber.Add(member_nickname_);
            }
        }
        else
        {
            // The break ends the loop right after the Remove, so changing the list does not
            // disturb the enumeration.
            foreach (var kv in dic_during_the_battle)
            {
                lst_mumber = kv.Value;
                if (lst_mumber != null)
                {
                    if (lst_mumber.Find(x => x == member_nickname_) != null)
                    {
                        lst_mumber.Remove(member_nickname_);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records one attack against defender_. The record goes into whichever dictionary already has
    /// the defender, or into a new one in the defence dictionary for an own member and in the
    /// attack dictionary otherwise. The defender's loss score is then raised to at least star_.
    /// </summary>
    public static void UpdateUserScore(string attacker_, string defender_, int star_, int destroyed_rate_, int attack_order_)
    {
        LogMgr.Log(LogEnum.GuildWar, "UpdateUserScore attacker_ : {0}, defender_ : {1}, star_ : {2}. destroyed_rate_ : {3}, attack_order_ : {4}", attacker_, defender_, star_, destroyed_rate_, attack_order_);

        Dictionary<int, KeyValuePair<string, int[]>> dic_member_for_attacker = null;
        if (dic_defence_point.ContainsKey(defender_) == true)
        {
            LogMgr.Log(LogEnum.GuildWar, "defender_ in dic_defence_point");

            dic_member_for_attacker = dic_defence_point[defender_];
        }
        else if (dic_attack_point.ContainsKey(defender_) == true)
        {
            dic_member_for_attacker = dic_attack_point[defender_];

            LogMgr.Log(LogEnum.GuildWar, "defender_ in dic_attack_point");
        }

        // With no existing record, the side is decided by membership in lst_member, matching how
        // Initialize keys the two dictionaries.
        if (dic_member_for_attacker == null)
        {
            LogMgr.Log(LogEnum.GuildWar, "attacker_ is none");

            dic_member_for_attacker = new Dictionary<int, KeyValuePair<string, int[]>>();
            var defender = lst_member.Find(x=>x.nick_name == defender_);
            if (defender != null)
            {
                dic_defence_point.Add(defender_, dic_member_for_attacker);
            }
            else
            {
                dic_attack_point.Add(defender_, dic_member_for_attacker);
            }
        }

        // Keys here are Count + 1. After Initialize stored keys 0 and 1, the next is 3. A fresh
        // record starts at 1.
        if (dic_member_for_attacker != null)
            dic_member_for_attacker.Add(dic_member_for_attacker.Count + 1, new KeyValuePair<string, int[]>(attacker_, new int[] {star_, destroyed_rate_}));

        // GetMember searches own members first. UpdateScore only ever raises the stored loss
        // score.
        var member_ = GetMember(defender_);
        if (member_ != null)
            member_.UpdateScore(star_);
    }

    /// <summary>
    /// Refreshes state and both times from a status container without touching members or units.
    /// </summary>
    public static void SetInfo(RES_GuildWarStatusDataContainer state_)
    {
        state = (GuildWarState)state_.guildWarStatusEntity.guildWarState;

        start_time = state_.guildWarStatusEntity.startDate;
        end_time = state_.guildWarStatusEntity.endDate;
    }

    /// <summary>
    /// Counts toward start_time in MAINTENANCE and any other state, and toward end_time only in
    /// BATTLE. The result goes negative once the target passes.
    /// </summary>
    public static TimeSpan UpdateTime()
    {
        DateTime dest_time = start_time;
        if (state == GuildWarState.MAINTENANCE)
            dest_time = start_time;
        else if (state == GuildWarState.BATTLE)
            dest_time = end_time;

        // Example: 10:00 UTC now and end_time 12:30 in BATTLE gives 02:30:00.
        remaind_time = dest_time - DateTime.UtcNow;

        return remaind_time;
    }

    public static TimeSpan GetRemaindTime()
    {
        return remaind_time;
    }

    public static string GetGuildName()
    {
        return guild_name;
    }

    public static string GetOppenentGuildName()
    {
        return oppenent_guild_name;
    }

    public static string GetGuildMark()
    {
        return guild_mark;
    }

    public static string GetOppenentGuildMark()
    {
        return oppenent_guild_mark;
    }

    public static int GetGuildCombatPower()
    {
        return fight_point;
    }

    public static int GetOppenentGuildCombatPower()
    {
        return oppenent_fight_point;
    }

    public static int GetGuildPoint()
    {
        return guild_point;
    }

    public static int GetCurBattleCout()
    {
        return cur_battle_count;
    }

    public static int GetMaxBattleCout()
    {
        return max_battle_count;
    }

    public static int GetOppenentGuildPoint()
    {
        return oppenent_point;
    }

    public static GuildWarState GetGuildWarState()
    {
        return state;
    }

    public static List<GuildMember> GetGuildMembers()
    {
        return lst_member;
    }

    public static List<GuildMember> GetOppenentMembers()
    {
        return lst_oppenet_member;
    }

    /// <summary>
    /// Sums the stars each opponent lost, which is what our guild has earned.
    /// </summary>
    public static int GetGuildTotalScore()
    {
        int score = 0;

        for (int i = 0; i < lst_oppenet_member.Count; ++i)
        {
            score += lst_oppenet_member[i].lose_score;
        }

        return score;
    }

    public static int GetGuildMaxScore()
    {
        // The smaller of own members × max battles and opponent count, times MAX_SCORE. Example:
        // 10 × 2 = 20 against 15 opponents gives 15 × 3 = 45.
        int _member_count = lst_member.Count * max_battle_count < lst_oppenet_member.Count ? lst_member.Count * max_battle_count : lst_oppenet_member.Count;

        return _member_count * MAX_SCORE;
    }

    public static int GetOppenentTotalScore()
    {
        int score = 0;

        for (int i = 0; i < lst_member.Count; ++i)
        {
            score += lst_member[i].lose_score;
        }

        return score;
    }

    public static int GetOppenentMaxScore()
    {
        int _member_count = lst_oppenet_member.Count * max_battle_count < lst_member.Count ? lst_oppenet_member.Count * max_battle_count : lst_member.Count;

        return _member_count * MAX_SCORE;
    }

    /// <summary>
    /// Counts every recorded attack by own members across all targets. GetOppenentAttackCount does
    /// the same over dic_defence_point.
    /// </summary>
    public static int GetGuildAttackCount()
    {
        int count = 0;

        foreach (var kv in dic_attack_point)
        {
            count += kv.Value.Count;
        }

        return count;
    }

    public static int GetGuildAttackMaxCount()
    {
        return lst_member.Count * max_battle_count;
    }

    public static int GetOppenentAttackCount()
    {
        int count = 0;

        foreach (var kv in dic_defence_point)
        {
            count += kv.Value.Count;
        }

        return count;
    }

    public static int GetOppenentAttackMaxCount()
    {
        return lst_oppenet_member.Count * max_battle_count;
    }

    /// <summary>
    /// Own members take precedence. An unknown nickname gives 0.
    /// </summary>
    public static int GetCombatpower(string nickname_)
    {
        if (dic_combatpower.ContainsKey(nickname_) == true)
            return dic_combatpower[nickname_];

        if (dic_oppenent_combatpower.ContainsKey(nickname_) == true)
            return dic_oppenent_combatpower[nickname_];

        return 0;
    }

    /// <summary>
    /// Returns the best star count among all attacks on nickname_, checking the defence dictionary
    /// first. Example: stars 1, 3, 2 give 3. No record gives 0. Initialize calls this before any
    /// GuildMember exists.
    /// </summary>
    public static int GetLoseScore(string nickname_)
    {
        Dictionary<int, KeyValuePair<string, int[]>> dic_member_for_attacker = null;
        if (dic_defence_point.ContainsKey(nickname_) == true)
        {
            dic_member_for_attacker = dic_defence_point[nickname_];
        }
        else if (dic_attack_point.ContainsKey(nickname_) == true)
        {
            dic_member_for_attacker = dic_attack_point[nickname_];
        }

        if (dic_member_for_attacker != null)
        {
            int _max_loss_score = 0;

            foreach (var kv in dic_member_for_attacker)
            {
                if (kv.Value.Value[(int)GUildWarAttacker.STAR] > _max_loss_score)
                    _max_loss_score = kv.Value.Value[(int)GUildWarAttacker.STAR];
            }

            return _max_loss_score;
        }

        return 0;
    }

    /// <summary>
    /// Splits ranks into thirds of a system variable's value. A missing variable puts every rank in
    /// Upper.
    /// </summary>
    public static RankGroup RankToRankGroup(int rank_)
    {
        TableDataSystemVariable sys_vari = TableManager.instance.tableDataSystemVariable.GetData("Guild_Battle_User_Max");
        if (sys_vari == null)
            return RankGroup.Upper;

        // Truncates to int. Example: value 30 gives 9, so ranks 0–8 are Upper, 9–17 Middle, and 18
        // and above Lower.
        int standard_rank = (int)(sys_vari.value * 0.3f);
        if (rank_ < standard_rank)
            return RankGroup.Upper;
        if (rank_ < standard_rank * 2)
            return RankGroup.Middle;

        return RankGroup.Lower;
    }

    public static int GetMaxScore()
    {
        return MAX_SCORE;
    }

    /// <summary>
    /// Own members are searched first, then the opponent's. Returns null if neither has the
    /// nickname.
    /// </summary>
    public static GuildMember GetMember(string nick_name_)
    {
       
        GuildMember member = lst_member.Find(x => x.nick_name == nick_name_);

        if (member == null)
            member = lst_oppenet_member.Find(x=>x.nick_name == nick_name_);

        return member;
    }

    /// <summary>
    /// A null nickname leaves the previous click untouched. An unknown one clears it to null.
    /// </summary>
    public static void SetClickedMember(string nick_name_)
    {
        if (nick_name_ == null)
            return;

        ClickedMember = GetMember(nick_name_);
    }

    public static GuildMember GetClickedMember()
    {
        return ClickedMember;
    }

    /// <summary>
    /// Returns the live inner dictionary, so callers see later UpdateUserScore additions. Returns
    /// null when no attack is recorded.
    /// </summary>
    public static Dictionary<int, KeyValuePair<string, int[]>> GetAttacker(string nick_name_)
    {
        Dictionary<int, KeyValuePair<string, int[]>> dic_member_for_attacker = null;
        if (dic_defence_point.ContainsKey(nick_name_) == true)
        {
            dic_member_for_attacker = dic_defence_point[nick_name_];
        }
        else if (dic_attack_point.ContainsKey(nick_name_) == true)
        {
            dic_member_for_attacker = dic_attack_point[nick_name_];
        }

        return dic_member_for_attacker;
    }

    /// <summary>
    /// Looks in the pool of the given type and side and returns the first unit at location_, or
    /// null.
    /// </summary>
    public static Mercenary GetMercenary(GuildStrengthType type_, int location_, bool enemy_ = false)
    {
        List<Mercenary> lst_mercenary = GetMercenaries(type_, enemy_);

        return lst_mercenary.Find(x => x.GetMercenaryType() == type_ && x.GetLocation() == location_);
    }

    public static Mercenary GetMercenaryByID(GuildStrengthType type_, uint id_, bool enemy_ = false)
    {
        List<Mercenary> lst_mercenary = GetMercenaries(type_, enemy_);

        return lst_mercenary.Find(x => x.GetMercenaryType() == type_ && x.GetID() == id_);
    }

    public static Location GetLocation(int location_, bool enemy_ = false)
    {
        List<Location> lst_location = null;

        if (enemy_ == false)
            lst_location = UI_GuildWarData.lst_location;
        else
            lst_location = UI_GuildWarData.lst_oppenent_location;

        return lst_location.Find(x => x.GetLocation() == location_);
    }

    /// <summary>
    /// Returns the same list object stored in the dictionary, not a copy, or null if the type has
    /// no bucket.
    /// </summary>
    public static List<Mercenary> GetMercenaries(GuildStrengthType type_, bool eneumy_ = false)
    {
        List<Mercenary> lst_mercenary = null;
        
        if (eneumy_ == false)
            dic_mercenary.TryGetValue(type_, out lst_mercenary);
        else
            dic_oppenent_mercenary.TryGetValue(type_, out lst_mercenary);

        return lst_mercenary;
    }

    /// <summary>
    /// Indexes directly, so any type outside General–Soldier throws KeyNotFoundException.
    /// </summary>
    public static bool IsSelectedPareparedMercenary(GuildStrengthType type_)
    {
        return dic_selected_prepared_mercenary[type_] != null;
    }

    public static Mercenary GetSelectedPreparedMercenary(GuildStrengthType type_)
    {
        return dic_selected_prepared_mercenary[type_];
    }

    /// <summary>
    /// Toggle: choosing the already selected unit clears the selection, and anything else replaces
    /// it.
    /// </summary>
    public static void SetSelectedPreparedMercenary(GuildStrengthType type_, Mercenary mercenary_)
    {
        if (dic_selected_prepared_mercenary[type_] == mercenary_)
            dic_selected_prepared_mercenary[type_] = null;
        else
            dic_selected_prepared_mercenary[type_] = mercenary_;
    }

    /// <summary>
    /// Rebuilds own placements without server data: TOWER_NUM fresh locations with a tower and
    /// soldier each, then up to GENERAL_NUM generals spread over slots 1–3.
    /// </summary>
    public static void AutoAllocate()
    {
        lst_location.Clear();

        List<Mercenary> lst_buf = new List<Mercenary>();
        lst_buf.InsertRange(0, dic_mercenary[GuildStrengthType.Tower]);
        lst_buf.Sort((left_, right_) =>
            left_.GetLevel() > right_.GetLevel() ? 1 :
            left_.GetID() >= right_.GetID() ? 1 : 0
        );

        Location _location_data = null;
        // Locations are numbered 1 to TOWER_NUM, matching the slot numbers used by settings.
        for (int i = 0; i < TOWER_NUM; ++i)
        {
            _location_data = new Location(i + 1);
            _location_data.AddChildMercenary(lst_buf[0]);

            lst_location.Add(_location_data);
        }

        lst_buf.Clear();
        lst_buf.InsertRange(0, dic_mercenary[GuildStrengthType.Soldier]);
        lst_buf.Sort((left_, right_) =>
            left_.GetLevel() > right_.GetLevel() ? 1 :
            left_.GetID() >= right_.GetID() ? 1 : 0
        );

        for (int i = 0; i < lst_location.Count; ++i)
        {
            lst_location[i].AddChildMercenary(lst_buf[0]);
        }

        lst_buf.Clear();
        lst_buf.InsertRange(0, dic_mercenary[GuildStrengthType.General]);
        lst_buf.Sort((left_, right_) =>
            left_.GetLevel() > right_.GetLevel() ? 1 :
            left_.GetID() >= right_.GetID() ? 1 : 0
        );

        // The copy lets entries be dropped without changing the General bucket in dic_mercenary.
        // The SetLocation calls still affect the shared Mercenary objects, so every general, kept
        // or not, ends up NotAllocated first.
        List<Mercenary> _alret_allocated_mercenary_list = new List<Mercenary>();
        _alret_allocated_mercenary_list.InsertRange(0, lst_buf);

        for (int i = 0; i < _alret_allocated_mercenary_list.Count; ++i)
            _alret_allocated_mercenary_list[i].SetLocation(NotAllocated);

        // Walks backwards so removals do not shift unvisited indexes; the last non-player entries
        // are dropped until at most GENERAL_NUM remain, and the PlayerID entry is always kept.
        for (int i = _alret_allocated_mercenary_list.Count - 1; i >= 0 && _alret_allocated_mercenary_list.Count > GENERAL_NUM; --i)
        {
            if (_alret_allocated_mercenary_list[i].GetID() != PlayerID)
                _alret_allocated_mercenary_list.Remove(_alret_allocated_mercenary_list[i]);
        }

        // Each kept general takes a random remaining slot, and the slot is then removed.
        // Random.Range with ints excludes the upper bound, so the index is always valid and no two
        // generals share a slot.
        List<int> lst_tmp = new List<int>() { 1, 2, 3 };
        int _missing_location = NotAllocated;
        for (int i = 0; i < _alret_allocated_mercenary_list.Count; ++i)
        {
            _missing_location = UnityEngine.Random.Range(0, lst_tmp.Count);
            _alret_allocated_mercenary_list[i].SetLocation(lst_tmp[_missing_location]);
            lst_tmp.Remove(lst_tmp[_missing_location]);
        }
    }

    /// <summary>
    /// Places the unit selected for type_ at index_. AddChildMercenary ignores null, so with
    /// nothing selected, towers and soldiers are unchanged.
    /// </summary>
    public static void AllocateMercenary(GuildStrengthType type_, int index_)
    {
        Location _location_data = null;
        switch (type_)
        {
            case GuildStrengthType.Tower:
                {
                    _location_data = GetLocation(index_);
                    if (_location_data == null)
                    {
                        _location_data = new Location(index_);
                        lst_location.Add(_location_data);
                    }

                    _location_data.AddChildMercenary(GetSelectedPreparedMercenary(type_));
                }
                break;

            case GuildStrengthType.Soldier:
                {
                    // Indexes from 101 to 9999 are reduced to a tower slot. Example: 305 / 100 =
                    // 3. Smaller values are used as they are.
                    if (index_ > 100 && index_ < 10000)
                        index_ /= 100;

                    _location_data = GetLocation(index_);
                    if (_location_data == null)
                    {
                        return;
                    }

                    _location_data.AddChildMercenary(GetSelectedPreparedMercenary(type_));
                }
                break;

            // Whoever already holds the slot is unplaced first, so the selected general does not
            // share it.
            case GuildStrengthType.General:
                {
                    RelieveMercenary(type_, index_);
                    if (dic_selected_prepared_mercenary[type_] != null)
                        dic_selected_prepared_mercenary[type_].SetLocation(index_);
                    
                }
                break;
        }
    }

    /// <summary>
    /// Undoes a placement at index_ for the given type. Soldier indexes get the same /100 reduction
    /// as in AllocateMercenary.
    /// </summary>
    public static void RelieveMercenary(GuildStrengthType type_, int index_)
    {
        Location _location_data = null;

        switch (type_)
        {
            case GuildStrengthType.Tower:
                {
                    _location_data = GetLocation(index_);
                    if (_location_data == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "UI_GuildWarData RelieveMercenrary _location is null, type_ : " + type_ + ", index_ : " + index_);
                        return;
                    }

                    // Release empties both slots, so removing a tower also drops its soldier. The
                    // Location itself stays in lst_location.
                    _location_data.Release();
                }
                break;

            case GuildStrengthType.Soldier:
                {
                    if (index_ > 100 && index_ < 10000)
                        index_ /= 100;

                    _location_data = GetLocation(index_);
                    if (_location_data == null)
                        return;

                    _location_data.RemoveChildMercenary(type_);
                }
                break;

            // Only the first general found at index_ is reset to NotAllocated.
            case GuildStrengthType.General:
                {
                    List<Mercenary> mercenaries = GetMercenaries(type_);
                    if (mercenaries == null)
                        return;

                    Mercenary target = mercenaries.Find(x => x.GetLocation() == index_);
                    if (target != null)
                        target.RelieveLocation();
                }
                break;
        }
    }

    /// <summary>
    /// Checks are ordered, so a setup missing both towers and the player reports MissingTower.
    /// </summary>
    public static ResultToAllocate CheckSettingComplete()
    {
        if (GetAllocatedTower().Count != TOWER_NUM)
            return ResultToAllocate.MissingTower;

        if (GetAllocatedSoldier().Count != TOWER_NUM * MERCENARY_NUM_PER_TOWER)
            return ResultToAllocate.MissingSoldier;

        Dictionary<int, int> dic_allocated_general = GetAllocatedGeneral();
        if (dic_allocated_general.ContainsValue(PlayerID) == false)
            return ResultToAllocate.MissingPlayer;

        // The count includes the player, so at least one other general besides the player must be
        // placed.
        if (dic_allocated_general.Count < 2)
            return ResultToAllocate.MissingGeneral;

        return ResultToAllocate.Success;
    }

    /// <summary>
    /// Maps location number to tower id. Two locations sharing a number would make Dictionary.Add
    /// throw ArgumentException.
    /// </summary>
    public static Dictionary<int, int> GetAllocatedTower()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        Mercenary tower = null;

        for (int i = 0; i < lst_location.Count; ++i)
        {
            tower = lst_location[i].GetMercenary(GuildStrengthType.Tower);
            if (tower != null)
                dic.Add(lst_location[i].GetLocation(), tower.GetID());
        }

        return dic;
    }

    public static Dictionary<int, int> GetAllocatedSoldier()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        Mercenary soldier = null;

        for (int i = 0; i < lst_location.Count; ++i)
        {
            soldier = lst_location[i].GetMercenary(GuildStrengthType.Soldier);
            if (soldier != null)
                dic.Add(lst_location[i].GetLocation(), soldier.GetID());
        }

        return dic;
    }

    /// <summary>
    /// Maps slot to id for every placed own general, the player included, which lets
    /// CheckSettingComplete look for PlayerID among the values.
    /// </summary>
    public static Dictionary<int, int> GetAllocatedGeneral()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        List<Mercenary> generals = GetMercenaries(GuildStrengthType.General);

        for (int i = 0; i < generals.Count; ++i)
        {
            if (generals[i].IsAllocated())
                dic.Add(generals[i].GetLocation(), generals[i].GetID());
        }

        return dic;
    }

    /// <summary>
    /// Clicking an occupied slot also selects its general. Because selection toggles, clicking the
    /// slot of the already selected general deselects it.
    /// </summary>
    public static void SetClickedAlloacatedGeneralIndex(int index_)
    {
        selected_allocated_general_index = index_;

        List<Mercenary> generals = GetMercenaries(GuildStrengthType.General);
        Mercenary allocated_general = generals.Find(x => x.GetLocation() == selected_allocated_general_index);
        if (allocated_general != null)
            SetSelectedPreparedMercenary(GuildStrengthType.General, allocated_general);
    }

    public static int GetClickedAllocatedGeneralIndex()
    {
        return selected_allocated_general_index;
    }

    /// <summary>
    /// Ignores null and non-General units. The target slot is the last one passed to
    /// SetClickedAlloacatedGeneralIndex.
    /// </summary>
    public static void AllocateGeneral(Mercenary general_)
    {
        if (general_ == null || general_.GetMercenaryType() != GuildStrengthType.General)
            return;

        general_.SetLocation(selected_allocated_general_index);
    }

    /// <summary>
    /// Tower indexes the pointer is over while dragging. EnterAllocatedTower and ExitAllocatedTower
    /// maintain it, and GetAllocatedTowerDragging consumes it.
    /// </summary>
    private static List<int> lst_allocated_tower_during_dragging = new List<int>();

    /// <summary>
    /// List&lt;int&gt;.Find returns 0 when nothing matches, so the comparison adds index_ only if
    /// it is not already listed.
    /// </summary>
    public static void EnterAllocatedTower(int index_)
    {
        if (lst_allocated_tower_during_dragging.Find(x => x == index_) != index_)
            lst_allocated_tower_during_dragging.Add(index_);
    }

    public static void ExitAllocatedTower(int index_)
    {
        if (lst_allocated_tower_during_dragging.Find(x => x == index_) == index_)
            lst_allocated_tower_during_dragging.Remove(index_);
    }

    /// <summary>
    /// Returns the earliest entered index and clears the list, so a second call returns -1 until
    /// new entries arrive.
    /// </summary>
    public static int GetAllocatedTowerDragging()
    {
        if (lst_allocated_tower_during_dragging.Count == 0)
            return -1;

        int buf = lst_allocated_tower_during_dragging[0];
        lst_allocated_tower_during_dragging.Clear();

        return buf;
    }

    public class AllocateProxy
    {
        private Dictionary<GuildStrengthType, List<Mercenary>> dic_mercenary;

        public AllocateProxy()
        {

        }

        public void Set(List<UI_GuildWarData.Mercenary> lst_sorce_)
        {
            for(int i = 0; i < lst_sorce_.Count; ++i)
            {

            }
        }

        public List<Mercenary> GetMercenary(GuildStrengthType type_)
        {
            List<Mercenary> lst_mercenary = null;
            dic_mercenary.TryGetValue(type_, out lst_mercenary);

            return lst_mercenary;
        }
    }

    /// <summary>
    /// Per-member display record for either guild. lose_score is the best star count opponents have
    /// taken from this member.
    /// </summary>
    public class GuildMember : System.IComparable<GuildMember>
    {
        public string nick_name;
        public int combatpower;
        public int rank;
        public int lose_score;
        public bool enemy;

        public int level;
        public int character;

        public GuildMember(string nick_name_, int combatpower_, int rank_, int score_, bool enemy_, int level_, int character_)
        {
            nick_name = nick_name_;
            combatpower = combatpower_;
            rank = rank_;
            lose_score = score_;
            enemy = enemy_;

            level = level_;
            character = character_;
        }

        /// <summary>
        /// Keeps the maximum. Example: a stored 2 with an incoming 1 stays 2.
        /// </summary>
        public void UpdateScore(int score_)
        {
            if (score_ > this.lose_score)
                this.lose_score = score_;
        }

        /// <summary>
        /// Orders by combat power ascending, and any instance sorts after null.
        /// </summary>
        public int CompareTo(GuildMember compare_)
        {
            if (compare_ == null)
                return 1;

            return this.combatpower.CompareTo(compare_.combatpower);
        }

        /// <summary>
        /// Compares with the logged-in user's nickname, ignoring case.
        /// </summary>
        public bool IsMine()
        {
            return nick_name.Equals(NetworkData.UserInfo.instance.data.NickName, System.StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Pads single digits. Example: 7 gives "07" and 12 gives "12".
        /// </summary>
        public string GetLevelToString()
        {
            return (level < 10 ? "0" : string.Empty) + level.ToString();
        }

        public bool IsDuringBattle()
        {
            return UI_GuildWarData.IsDuringBattle(enemy, nick_name);
        }
    }

    /// <summary>
    /// A numbered tower slot holding at most one Tower and one Soldier unit.
    /// </summary>
    public class Location
    {
        private int location;

        /// <summary>
        /// Both keys are added as null in the constructor, so only Tower and Soldier can be stored.
        /// GetMercenary for any other type throws KeyNotFoundException.
        /// </summary>
        private Dictionary<GuildStrengthType, Mercenary> child_mercenary = new Dictionary<GuildStrengthType, Mercenary>();

        public Location(int location_)
        {
            location = location_;
            child_mercenary.Add(GuildStrengthType.Tower, null);
            child_mercenary.Add(GuildStrengthType.Soldier, null);
        }

        public int GetLocation()
        {
            return location;
        }

        public Mercenary GetMercenary(GuildStrengthType type_)
        {
            return child_mercenary[type_];
        }

        /// <summary>
        /// Ignores null and types without a key, such as General. Otherwise it replaces whatever
        /// held that type's slot.
        /// </summary>
        public void AddChildMercenary(Mercenary child_)
        {
            if (child_ == null)
                return;

            if (!child_mercenary.ContainsKey(child_.GetMercenaryType()))
                return;

            child_mercenary[child_.GetMercenaryType()] = child_;
        }

        public void RemoveChildMercenary(Mercenary child_)
        {
            if (child_ == null)
                return;

            if (!child_mercenary.ContainsKey(child_.GetMercenaryType()))
                return;

            RemoveChildMercenary(child_.GetMercenaryType());
        }

        public void RemoveChildMercenary(GuildStrengthType type_)
        {
            child_mercenary[type_] = null;
        }

        /// <summary>
        /// Clears both slots, tower and soldier together.
        /// </summary>
        public void Release()
        {
            child_mercenary[GuildStrengthType.Soldier] = null;
            child_mercenary[GuildStrengthType.Tower] = null;
        }
    }

    /// <summary>
    /// A tower, soldier or general with its type, placement, instance id, table id and level. Table
    /// lookups for names, icons and combat power use table_id.
    /// </summary>
    public class Mercenary
    {
        private GuildStrengthType mercenary_type;
        private int location;

        private int id;
        public int GetID() { return id; }
        private int table_id;
        public int GetTableID() { return table_id; }
        private int level;    

        /// <summary>
        /// At most MERCENARY_NUM_PER_TOWER children are kept when appending.
        /// </summary>
        List<Mercenary> child_mercenary = new List<Mercenary>();

        public Mercenary(GuildStrengthType mercenary_type_, int location_ = NotAllocated, int id_ = 0, int table_id_ = 0, int level_ = 0)
        {
            mercenary_type = mercenary_type_;
            location = location_;

            id = id_;
            table_id = table_id_;
            level = level_;
        }

        /// <summary>
        /// Appends when location_ is -1 or past the end, then trims from the front down to the cap.
        /// With a cap of 1, adding a second child replaces the first. Otherwise it overwrites the
        /// given index.
        /// </summary>
        public void AddChildMercenary(Mercenary child_, int location_ = -1)
        {
            if (child_ == null)
                return;

            if (location_ == -1 || location_ >= child_mercenary.Count)
            {
                child_mercenary.Add(child_);
                while (child_mercenary.Count > MERCENARY_NUM_PER_TOWER)
                {
                    child_mercenary.RemoveAt(0);
                }
            }
            else
            {
                child_mercenary[location_] = child_;
            }
        }

        public void RemoveChildMercenary(int index_)
        {
            if (child_mercenary.Count <= index_)
                return;

            child_mercenary.RemoveAt(index_);
        }

        public List<Mercenary> GetChildMercenary()
        {
            return child_mercenary;
        }

        public Mercenary GetChildMercenary(int index_)
        {
            if (child_mercenary.Count <= index_ || index_ < 0)
                return null;

            return child_mercenary[index_];
        }

        public void RelieveLocation()
        {
            location = NotAllocated;
        }

        public void SetLocation(int location_)
        {
            location = location_;
        }

        public GuildStrengthType GetMercenaryType()
        {
            return mercenary_type;
        }

        public int GetLocation()
        {
            return location;
        }

        public int GetLevel()
        {
            return level;
        }

        /// <summary>
        /// The player entry shows only its name. Others show "LV." + padded level + name, for
        /// example "LV.05" followed by the name.
        /// </summary>
        public string GetLevelNameToString()
        {
            if (IsPlayer() == true)
                return GetMonsterName();

            return "LV." + GetLevelToString() + GetMonsterName();
        }

        public string GetLevelToString()
        {
            if(IsPlayer() == true)
                return string.Empty;
            
            return (level < 10 ? "0" : string.Empty) + level.ToString();
        }

        public bool IsAllocated()
        {
            return location != NotAllocated;
        }

        public bool IsPlayer()
        {
            return id == PlayerID;
        }

        /// <summary>
        /// Selection is matched by id among units of the same type, not by reference.
        /// </summary>
        public bool IsSelected()
        {
            return UI_GuildWarData.GetSelectedPreparedMercenary(mercenary_type) != null && UI_GuildWarData.GetSelectedPreparedMercenary(mercenary_type).GetID() == id;
        }

        /// <summary>
        /// The player entry uses a fixed thumbnail path. Others use the monster table's image, or
        /// an empty string when table_id has no row.
        /// </summary>
        public string GetIconPath()
        {
            if(IsPlayer() == true)
                return "UI/prefab/MonsterThumbnail/Icon_Mob_random_character_01";                

            var monster_entity = TableManager.instance.tableBaseMonster.GetData(table_id);
            if (monster_entity == null)
                return string.Empty;

            return monster_entity.image_name;
        }

        public string GetDisposeSpritePath()
        {
            var monster_entity = TableManager.instance.tableBaseMonster.GetData(table_id);
            if (monster_entity == null)
                return string.Empty;

            return monster_entity.sprite_name_dispose;
        }

        /// <summary>
        /// The player entry returns a fixed label. Others return the localized name from the
        /// monster table, or an empty string when no row exists.
        /// </summary>
        public string GetMonsterName()
        {
            if(IsPlayer() == true)
                return "문파원";

            var monster_entity = TableManager.instance.tableBaseMonster.GetData(table_id);
            if (monster_entity == null)
                return string.Empty;

            return CommonMethod.GetLocalText(monster_entity.name_kor);
        }

        /// <summary>
        /// The status row is found by adding level to the unit's status_id. Example: status_id 1000
        /// at level 5 reads row 1005's battlePoint. Either lookup failing gives 0.
        /// </summary>
        public int GetCombatPower()
        {
            var info_entity = TableManager.instance.tableDataBaseInfoWarUnit.GetData(table_id);
            if (info_entity == null)
                return 0;

            var status_entity = TableManager.instance.tableMonsterInfo.GetData(info_entity.status_id + level);
            if (status_entity == null)
                return 0;

            return status_entity.battlePoint;
        }
    }
}
