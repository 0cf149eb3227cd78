/*
 * Keeps the client's guild state in static fields: the current guild record, the player's own
 * member record, and the lists of members, sub-leaders, applicants, pending applications,
 * favourites and development targets. SetData overloads take either RES_ data containers or MMO
 * packets and overwrite the matching fields. Several of them end by calling SetTargetMercenary,
 * which rebuilds the development-target list from guild_entity's grow-target ids, so the guild
 * record must be set before that call. Query methods such as IsGuildLeader, IsGuildSubLeader and
 * HasAuthority combine guild_entity, my_guild_entity and lst_sub_leader. Reset and OnOpen put the
 * state back to defaults.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GuildData Class
/// </summary>
public static class GuildData
{
    /// <summary>
    /// The numeric values 0, 1 and 2 match the raw memberGrade integers checked in IsGuildMember
    /// (0), IsGuildSubLeader (1) and IsGuildLeader (2).
    /// </summary>
    public enum GuildMemberGrade
    {
        MEMBER = 0,
        SUBLEADER,
        LEADER
    }
    public const int GuildAttendanceGrade = 4;
    /// <summary>
    /// Starts null. GuildGuid, GetGuildMark, SetGuildWarState and the modify, approval and tower
    /// overloads dereference it directly, so a SetData or Reset must run before them.
    /// </summary>
    private static RES_GuildEntity guild_entity = null;

    /// <summary>
    /// The player's own member record. It is a separate object from the entries in
    /// guild_member_list, except when the registration overload adds it to that list through
    /// AddMember.
    /// </summary>
    private static RES_GuildMemberEntity my_guild_entity = null;
    private static List<RES_GuildMemberEntity> guild_member_list = new List<RES_GuildMemberEntity>();
    private static List<RES_GuildMemberEntity> guild_approval_list = new List<RES_GuildMemberEntity>();
    /// <summary>
    /// User ids of sub-leaders; IsGuildSubLeader matches them against my_guild_entity.userIdx.
    /// </summary>
    private static List<long> lst_sub_leader = new List<long>();
    private static GuildInfo create_guild_info = new GuildInfo();
    /// <summary>
    /// Snapshot of joinType, markId and notice taken by CacheGuildInfo and written back by
    /// GuildDataRestoreByCache.
    /// </summary>
    private static GuildInfo cache_guild_info = new GuildInfo();
    /// <summary>
    /// Guilds the player has applied to. The approval-myinfo overload rebuilds it in place, and
    /// AddWaitingGuild and DeleteWaitingGuild edit it.
    /// </summary>
    private static List<RES_GuildInfoEntity> waiting_guild = new List<RES_GuildInfoEntity>();
    private static List<RES_GuildInfoEntity> lst_search_guild_info = new List<RES_GuildInfoEntity>();

    /// <summary>
    /// Starts null, unlike the other lists; only SetGuildEnjoyList assigns it, and Reset leaves it
    /// alone.
    /// </summary>
    private static List<RES_GuildInfoEntity> lst_enjoy_guild = null;

    /// <summary>
    /// Form data for guild creation and the edit cache. The defaults are localized placeholder
    /// texts, icon 1 and apply_state "A", which JoinTypeToApplyState maps to FREE.
    /// </summary>
    public class GuildInfo
    {
        public string guild_name;
        public int icon;
        public string notice;
        /// <summary>
        /// Holds a join-type code ("M", "A" or "B") rather than an ApplyState value, because
        /// CacheGuildInfo copies guild_entity.joinType straight into it.
        /// </summary>
        public string apply_state;

        public GuildInfo()
        {
            guild_name = CommonMethod.GetLocalText("IDS_Guild_Msg_TypeGuildName");
            icon = 1;
            apply_state = "A";
            notice = CommonMethod.GetLocalText("IDS_Guild_Msg_TypeNotice");
        }
    }

    ///UI - GuildOccupationInfoPopup
    public class GuildOccupation
    {
        public string guildName;
        public int icon;
        public ulong idx;
        
        public GuildOccupation(string _name, int _icon, ulong _idx)
        {
            guildName = _name;
            icon = _icon;
            idx = _idx;
        }        
    }
    /// <summary>
    /// SetOccupationGuilds replaces this whole list with the caller's list reference.
    /// </summary>
    static List<GuildOccupation> guildOccupationInfo = new List<GuildOccupation>();
    /// <summary>
    /// Server flag saying applicants exist. SetIsApproval and GetIsApproval compare it with whether
    /// guild_approval_list is empty.
    /// </summary>
    private static bool is_approval = false;
    private static long cancel_guild_guid = 0;

    private static RES_GuildTowerInfoDataContainer guild_tower_info_data_container = null;
    /// <summary>
    /// Fallback for GetLimitCountToEnterGuildWar when the system variable table has no matching
    /// row.
    /// </summary>
    private static int limit_guildwar_enter_member_count = 5;
    private static List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> lst_development_target = new List<UI_GuildStrengthManagementManager.GuildStrengthMercenary>();
    /// <summary>
    /// One-shot handoff: GetClickedDevelopmentTarget returns the value and clears it in the same
    /// call.
    /// </summary>
    private static UI_GuildStrengthManagementManager.GuildStrengthMercenary clicked_developement_target_mercenary = null;

    /// <summary>
    /// Lists are replaced with new instances, so references handed out earlier by GetMembers or
    /// GuildSubLeaders keep their old contents. waiting_guild is cleared in place instead, so its
    /// earlier references see it empty. guild_entity becomes an empty object rather than null. The
    /// tower container, the development targets, the favourites, is_approval and cancel_guild_guid
    /// are left as they were.
    /// </summary>
    public static void Reset()
    {
        guild_entity = new RES_GuildEntity();
        my_guild_entity = null;
        guild_member_list = new List<RES_GuildMemberEntity>();
        guild_approval_list = new List<RES_GuildMemberEntity>();
        lst_sub_leader = new List<long>();
        create_guild_info = new GuildInfo();
        cache_guild_info = new GuildInfo();
        if (waiting_guild != null)
        {
            waiting_guild.Clear();
        }
    }
    /// <summary>
    /// Resets both form objects to their defaults, so a previous edit snapshot or unsent creation
    /// input does not carry over.
    /// </summary>
    public static void OnOpen()
    {
        create_guild_info = new GuildInfo();
        cache_guild_info = new GuildInfo();
    }
    public static void ClearTargetMercenary()
    {
        // Clears the list in place, so the list returned earlier by GetDelvelopmentTargetList also
        // becomes empty.
        lst_development_target.Clear();
    }
    /// <summary>
    /// Rebuilds the targets in the fixed order tower, soldier, boss, taking the first unit whose
    /// warUnitId equals each grow-target id; a target with no matching unit is left out. Example:
    /// growTargetTower 10 and growTargetMerc 20 with units 10 and 20 present gives two entries,
    /// tower first. Reads guild_entity, so that record must already be set.
    /// </summary>
    public static void SetTargetMercenary(List<RES_GuildWarUnitEntity> lst_war_unit_)
    {
        ClearTargetMercenary();
        // A null list leaves the targets empty, because the clear above has already run.
        if (lst_war_unit_ == null)
        {
            return;
        }
        RES_GuildWarUnitEntity entity = lst_war_unit_.Find(x => x.warUnitId == guild_entity.growTargetTower);
        if (entity != null)
        {
            lst_development_target.Add(new UI_GuildStrengthManagementManager.GuildStrengthMercenary(entity.warUnitId, entity.warUnitId, entity.warUnitLevel, entity.warUnitExp));
        }
        entity = lst_war_unit_.Find(x => x.warUnitId == guild_entity.growTargetMerc);
        if (entity != null)
        {
            lst_development_target.Add(new UI_GuildStrengthManagementManager.GuildStrengthMercenary(entity.warUnitId, entity.warUnitId, entity.warUnitLevel, entity.warUnitExp));
        }
        entity = lst_war_unit_.Find(x => x.warUnitId == guild_entity.growTargetMercBoss);
        if (entity != null)
        {
            lst_development_target.Add(new UI_GuildStrengthManagementManager.GuildStrengthMercenary(entity.warUnitId, entity.warUnitId, entity.warUnitLevel, entity.warUnitExp));
        }
    }
    /// <summary>
    /// The elements are structs, so Find returns a default element with warUnitId 0 when nothing
    /// matches, and the nullable wrapper is then not null. The nonzero warUnitId check is what
    /// skips a missing unit, so a grow-target id of 0 never adds an entry. The packet's fields are
    /// narrowed to int for the UI object.
    /// </summary>
    public static void SetTargetMercenary(List<MMO.CSPACKET_Guild_War_Unit> lst_war_unit_)
    {
        ClearTargetMercenary();
        if (lst_war_unit_ == null)
        {
            return;
        }
        MMO.CSPACKET_Guild_War_Unit? entity = lst_war_unit_.Find(x => x.warUnitId == guild_entity.growTargetTower);
        if (entity != null)
        {
            if (entity.Value.warUnitId != 0)
            {
                lst_development_target.Add(new UI_GuildStrengthManagementManager.GuildStrengthMercenary((int)entity.Value.warUnitId, (int)entity.Value.warUnitId, (int)entity.Value.warUnitLevel, (int)entity.Value.warUnitExp));
            }                     
        }
        entity = lst_war_unit_.Find(x => x.warUnitId == guild_entity.growTargetMerc);
        if (entity != null)
        {
            if (entity.Value.warUnitId != 0)
            {
                lst_development_target.Add(new UI_GuildStrengthManagementManager.GuildStrengthMercenary((int)entity.Value.warUnitId, (int)entity.Value.warUnitId, (int)entity.Value.warUnitLevel, (int)entity.Value.warUnitExp));
            }                
        }
        entity = lst_war_unit_.Find(x => x.warUnitId == guild_entity.growTargetMercBoss);
        if (entity != null)
        {
            if (entity.Value.warUnitId != 0)
            {
                lst_development_target.Add(new UI_GuildStrengthManagementManager.GuildStrengthMercenary((int)entity.Value.warUnitId, (int)entity.Value.warUnitId, (int)entity.Value.warUnitLevel, (int)entity.Value.warUnitExp));
            }                
        }
    }
    public static void SetData(RES_GuildEntity guild_entity_)
    {
        // Stores the caller's object itself, so later changes made through this class show up in
        // that object too.
        guild_entity = guild_entity_;
    }
    public static void SetData(MMO.CSPACKET_Guild_Detail_Info guild_detail_info_)
    {
        // Replaces the whole record, so grow targets and war state set earlier are lost until
        // later calls set them again.
        guild_entity = new RES_GuildEntity(guild_detail_info_);
    }
    public static void SetData(MMO.Receive_Guild_Regist guild_regist_)
    {
        // The guild record is set first and the own member record next, because IsGuildLeader
        // below reads both. AddMember puts the player into the member list, replacing any entry
        // with the same userIdx.
        SetData(guild_regist_.m_GuildDetailInfo);
        my_guild_entity = new RES_GuildMemberEntity(guild_regist_.m_GuildMyInfo);
        ClearTargetMercenary();
        AddMember(my_guild_entity);
        UI_Shortcut_MMO.instance.SetParticipation(IsGuildLeader());
    }
    public static void SetData(RES_GuildInfoDataContainer guild_info_container_)
    {
        // The sub-leader and member lists become the container's own list objects rather than
        // copies. SetTargetMercenary then reads the grow targets of the record just set.
        SetData(guild_info_container_.guildEntity);
        my_guild_entity = guild_info_container_.guildMemberEntity;
        lst_sub_leader = guild_info_container_.subLeaderUserIdx;
        guild_member_list = guild_info_container_.guildMemberList;
        SetTargetMercenary(guild_info_container_.guildWarUnitList);
    }
    /// <summary>
    /// Only the guild key is updated. An empty record is created if none exists, so IsGuild works
    /// from hero info alone; a key of 0 makes IsGuild false.
    /// </summary>
    public static void SetData(MMO.Receive_Lobby_HeroDetailInfo data_)
    {
        if (guild_entity == null)
        {
            guild_entity = new RES_GuildEntity();
        }

        guild_entity.guildIdx = (long)data_.detailInfo.uGuildKey;

    }
    public static void SetData(MMO.Receive_HeroDetailInfo data_)
    {
        if (guild_entity == null)
        {
            guild_entity = new RES_GuildEntity();
        }

        guild_entity.guildIdx = (long)data_.detailInfo.uGuildKey;

    }
    /// <summary>
    /// Updates the key, name and mark, and updates the player's grade only if a member record
    /// already exists. That grade is what IsGuildLeader and IsGuildSubLeader compare against 2 and
    /// 1.
    /// </summary>
    public static void SetData(MMO.Receive_HeroGuildInfo data_)
    {
        if (guild_entity == null)
        {
            guild_entity = new RES_GuildEntity();
        }

        guild_entity.guildIdx = (long)data_.sInfo.uGuildKey;
        guild_entity.name = data_.sInfo.wstrGuildName;
        guild_entity.markId = (int)data_.sInfo.nGuildMark;
        if (my_guild_entity != null)
        {
            my_guild_entity.memberGrade = data_.sInfo.nGradeInGuild;
        }
    }
    /// <summary>
    /// The sub-leader and member lists are cleared and refilled in place, so references handed out
    /// earlier see the new contents. A null list is recreated first. The guild record is set before
    /// SetTargetMercenary reads its grow targets.
    /// </summary>
    public static void SetData(MMO.Receive_Guild_Member_Regist_A guild_regist_)
    {
        SetData(guild_regist_.m_GuildDetailInfo);
        my_guild_entity = new RES_GuildMemberEntity(guild_regist_.m_MyInfo);
        if (lst_sub_leader == null)
        {
            lst_sub_leader = new List<long>();
        }
        lst_sub_leader.Clear();
        for (int i = 0; i < guild_regist_.m_listSubLeaders.Count; ++i)
        {
            lst_sub_leader.Add((long)guild_regist_.m_listSubLeaders[i]);
        }
        if (guild_member_list == null)
        {
            guild_member_list = new List<RES_GuildMemberEntity>();
        }
        guild_member_list.Clear();
        for (int i = 0; i < guild_regist_.m_listMembers.Count; ++i)
        {
            guild_member_list.Add(new RES_GuildMemberEntity(guild_regist_.m_listMembers[i]));
        }
        SetTargetMercenary(guild_regist_.m_listGuildWarUnit);

    }
    /// <summary>
    /// Sets the player's grade to 1, the value IsGuildSubLeader requires; lst_sub_leader and the
    /// player's entry in guild_member_list are not changed. my_guild_entity must be non-null.
    /// </summary>
    public static void myGuildEntityChange()
    {
        my_guild_entity.memberGrade = 1;
    }
    /// <summary>
    /// Copies only the four editable fields (mark, notice, introduction, join type); all other
    /// fields of the guild record stay as they were.
    /// </summary>
    public static void SetData(MMO.Receive_Guild_Info_Modify guild_info_modity_)
    {
        guild_entity.markId = (int)guild_info_modity_.m_ModifyInfo.markId;
        guild_entity.notice = guild_info_modity_.m_ModifyInfo.notice;
        guild_entity.introduction = guild_info_modity_.m_ModifyInfo.introduction;
        guild_entity.joinType = guild_info_modity_.m_ModifyInfo.joinType;
    }
    /// <summary>
    /// Sets the guild key from the packet and rebuilds the pending-application list in place;
    /// guild_entity must be non-null.
    /// </summary>
    public static void SetData(MMO.Receive_Guild_Member_Approval_Myinfo approval_my_info_)
    {
        guild_entity.guildIdx = (long)approval_my_info_.m_nGuildIdx;

        if (waiting_guild == null)
        {
            waiting_guild = new List<RES_GuildInfoEntity>();
        }
        waiting_guild.Clear();
        for (int i = 0; i < approval_my_info_.m_listApprovalInfo.Count; ++i)
        {
            waiting_guild.Add(new RES_GuildInfoEntity(approval_my_info_.m_listApprovalInfo[i]));
        }
    }
    /// <summary>
    /// The three grow-target ids are copied into guild_entity before SetTargetMercenary, because
    /// that method reads them from there.
    /// </summary>
    public static void SetData(RES_GuildTowerInfoDataContainer tower_info_container_)
    {
        guild_tower_info_data_container = tower_info_container_;
        guild_entity.growTargetMerc = guild_tower_info_data_container.guildGrowTargetEntity.growTargetMerc;
        guild_entity.growTargetTower = guild_tower_info_data_container.guildGrowTargetEntity.growTargetTower;
        guild_entity.growTargetMercBoss = guild_tower_info_data_container.guildGrowTargetEntity.growTargetMercBoss;

        SetTargetMercenary(tower_info_container_.guildWarUnitList);
    }
    /// <summary>
    /// Same order as the container overload: store the container, copy the grow targets, then
    /// rebuild the targets from the packet's unit list.
    /// </summary>
    public static void SetData(MMO.Receive_Guild_Tower_Info tower_info_)
    {
        guild_tower_info_data_container = new RES_GuildTowerInfoDataContainer(tower_info_);
        guild_entity.growTargetMerc = (int)tower_info_.m_GuildGrowTarget.growTargetMerc;
        guild_entity.growTargetTower = (int)tower_info_.m_GuildGrowTarget.growTargetTower;
        guild_entity.growTargetMercBoss = (int)tower_info_.m_GuildGrowTarget.growTargetMercBoss;

        SetTargetMercenary(tower_info_.m_listGuildWarUnit);
    }
    public static void SetData(MMO.Receive_Guild_Member_Approval_Info approval_info_)
    {
        // Clears and refills the applicant list in place, so DeleteApprovalList and GetIsApproval
        // act on the packet's contents.
        guild_approval_list.Clear();
        for (int i = 0; i < approval_info_.m_listApprovalInfo.Count; ++i)
        {
            guild_approval_list.Add(new RES_GuildMemberEntity(approval_info_.m_listApprovalInfo[i]));
        }
    }

    public static void SetData(MMO.Receive_Guild_War_Cancel guild_war_cancel_)
    {
        // Each war-state overload below casts the server's integer state to GuildWarState and
        // stores it in guild_entity through SetGuildWarState.
        SetGuildWarState((GuildWarState)guild_war_cancel_.m_nGuildWarState);
    }
    public static void SetData(MMO.Receive_Guild_War_Participation war_participation_)
    {
        SetGuildWarState((GuildWarState)war_participation_.m_nGuildWarState);
    }
    public static void SetData(RES_GuildWarStatusDataContainer data_)
    {
        SetGuildWarState((GuildWarState)data_.guildWarStatusEntity.guildWarState);
    }
    public static void SetData(MMO.Receive_Guild_War_Status guild_war_status_)
    {
        SetGuildWarState((GuildWarState)guild_war_status_.m_GuildWarStatus.guildWarState);
    }
    public static void SetData(MMO.Receive_Guild_War_Cheatkey cheat_key_)
    {
        SetGuildWarState((GuildWarState)cheat_key_.m_GuildWarStatus.guildWarState);
    }
    public static void SetData(MMO.Receive_Guild_War_Participation_Info info_)
    {
        SetGuildWarState((GuildWarState)info_.m_nGuildWarState);
    }
    public static void SetData(MMO.Receive_Guild_Setting_Unit data_)
    {
        // unitType selects which single grow target is overwritten; the other two stay, and an
        // unmatched type changes none. Example: Tower with unitId 7 sets growTargetTower to 7.
        switch ((GuildStrengthType)data_.m_GuildUnit.unitType)
        {
            case GuildStrengthType.Soldier:
                guild_entity.growTargetMerc = (int)data_.m_GuildUnit.unitId;
                break;
            case GuildStrengthType.Tower:
                guild_entity.growTargetTower = (int)data_.m_GuildUnit.unitId;
                break;
            case GuildStrengthType.General:
                guild_entity.growTargetMercBoss = (int)data_.m_GuildUnit.unitId;
                break;
        }
        // Rebuilds from the stored tower container's unit list, so a tower-info SetData must have
        // run before this.
        SetTargetMercenary(GetGuildTowerInfoDataContainer().guildWarUnitList);
    }
    public static void SetData(MMO.Receive_Guild_Info data)
    {
        SetData(data.m_GuildInfo);
        my_guild_entity = new RES_GuildMemberEntity(data.m_MyInfo);
        // The sub-leader list becomes a new instance, so a list handed out earlier by
        // GuildSubLeaders keeps its old contents. The member list is not touched.
        lst_sub_leader = new List<long>();

        lst_sub_leader.Clear();
        for (int i = 0; i < data.m_listSubLeaders.Count; ++i)
        {
            lst_sub_leader.Add((long)data.m_listSubLeaders[i]);
        }
    }
    public static void SetGuildName(string value)
    {
        if (guild_entity != null)
        {
            guild_entity.name = value;
        }
    }
    public static List<RES_GuildMemberEntity> GetApprovalList()
    {
        return guild_approval_list;
    }
    public static void DeleteApprovalList(long user_guid_)
    {
        if (guild_approval_list == null)
        {
            return;
        }

        // Removes the first applicant with that user id; an unknown id changes nothing.
        RES_GuildMemberEntity entity_ = guild_approval_list.Find(x => x.userIdx == user_guid_);
        if (entity_ != null)
        {
            guild_approval_list.Remove(entity_);
        }
    }

    public static RES_GuildTowerInfoDataContainer GetGuildTowerInfoDataContainer()
    {
        return guild_tower_info_data_container;
    }
    public static RES_GuildEntity GetGuildEntity()
    {
        return guild_entity;
    }
    public static string GetGuildMark()
    {
        return GetGuildMark(guild_entity.markId);
    }
    /// <summary>
    /// Looks up the flag table and returns the sprite name, or an empty string when no row has that
    /// id.
    /// </summary>
    public static string GetGuildMark(int id_)
    {
        TableDataGuildFlag data_ = TableManager.instance.tableDataGuildFlag.GetData(id_);
        return data_ == null ? string.Empty : data_.sprite_name;
    }
    public static ApplyState JoinTypeToApplyState()
    {
        return JoinTypeToApplyState(guild_entity.joinType);
    }
    /// <summary>
    /// Codes "M", "A" and "B" map to CHECK, FREE and STOP; any other code, null included, falls to
    /// FREE.
    /// </summary>
    public static ApplyState JoinTypeToApplyState(string join_type_)
    {
        switch (join_type_)
        {
            case "M":
                return ApplyState.CHECK;
            case "A":
                return ApplyState.FREE;
            case "B":
                return ApplyState.STOP;
            default:
                return ApplyState.FREE;
        }
    }
    /// <summary>
    /// Inverse of JoinTypeToApplyState. The three known codes round-trip, and an unknown code comes
    /// back as "A".
    /// </summary>
    public static string ApplyStateToJoinType(ApplyState apply_state_)
    {
        switch (apply_state_)
        {
            case ApplyState.CHECK:
                return "M";
            case ApplyState.FREE:
                return "A";
            case ApplyState.STOP:
                return "B";
            default:
                return "A";
        }
    }
    public static GuildInfo GetCreateGuildInfo()
    {
        return create_guild_info;
    }
    public static GuildInfo GetCacheGuildInfo()
    {
        return cache_guild_info;
    }
    /// <summary>
    /// Copies only the join type, mark and notice; guild_name is not cached. It must run before
    /// edits for GuildDataRestoreByCache to restore those three values.
    /// </summary>
    public static void CacheGuildInfo()
    {
        cache_guild_info.apply_state = guild_entity.joinType;
        cache_guild_info.icon = guild_entity.markId;
        cache_guild_info.notice = guild_entity.notice;
    }
    public static void GuildDataRestoreByCache()
    {
        guild_entity.joinType = cache_guild_info.apply_state;
        guild_entity.markId = cache_guild_info.icon;
        guild_entity.notice = cache_guild_info.notice;
    }
    public static int GetWarCount()
    {
        return guild_entity == null ? 0 :guild_entity.warCnt;
    }
    public static List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> GetDelvelopmentTargetList()
    {
        return lst_development_target;
    }
    /// <summary>
    /// Returns the id of the first target whose type matches, or 0 when the list has no target of
    /// that type.
    /// </summary>
    public static long GetTargetID(GuildStrengthType type_)
    {
        UI_GuildStrengthManagementManager.GuildStrengthMercenary target = lst_development_target.Find(x => x.GetMercenaryType() == type_);
        if (target != null)
        {
            return target.GetID();
        }
        return 0;
    }
    public static string GuildName()
    {
        if (guild_entity == null)
        {
            return null;
        }
        return guild_entity.name;
    }
    public static bool IsGuild()
    {
        // Needs both a record and a nonzero key; the empty record left by Reset counts only if its
        // key is nonzero.
        return guild_entity != null && guild_entity.guildIdx != 0;
    }
    public static long GuildGuid()
    {
        return guild_entity.guildIdx;
    }
    public static int GuildLevel()
    {
        return guild_entity == null ? 0 : guild_entity.level;
    }
    public static string GuildLeader()
    {
        if (guild_entity == null)
        {
            return null;
        }
        return guild_entity.masterUserNickname;
    }
    /// <summary>
    /// Both conditions must hold. Example: masterUserIdx 42 and own userIdx 42 but grade 1 gives
    /// false.
    /// </summary>
    public static bool IsGuildLeader()
    {
        if (guild_entity == null || my_guild_entity == null)
        {
            return false;
        }
        return guild_entity.masterUserIdx == my_guild_entity.userIdx && my_guild_entity.memberGrade == 2;
    }
    /// <summary>
    /// The id must be in lst_sub_leader and the player's grade must be 1. An empty list returns
    /// false without reading my_guild_entity.
    /// </summary>
    public static bool IsGuildSubLeader()
    {
        for (int i = 0; i < lst_sub_leader.Count; ++i)
        {
            if (lst_sub_leader[i] == my_guild_entity.userIdx && my_guild_entity.memberGrade == 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Replaces every occurrence of id with changeid; an id that is absent adds nothing.
    /// </summary>
    public static void SubLeaderChange(long id, long changeid)
    {
        for (int i = 0; i < lst_sub_leader.Count; ++i)
        {
            if (lst_sub_leader[i].Equals(id))
            {
                lst_sub_leader[i] = changeid;
            }
        }
    }
    /// <summary>
    /// Checks the grade of the player's entry in guild_member_list, not
    /// my_guild_entity.memberGrade, so the two can disagree. Returns false when the player has no
    /// record or no entry in the list.
    /// </summary>
    public static bool IsGuildMember()
    {
        if (my_guild_entity == null)
        {
            return false;
        }
        RES_GuildMemberEntity entity = guild_member_list.Find(x => x.userIdx == my_guild_entity.userIdx);
        if (entity == null)
        {
            return false;
        }
        return entity.memberGrade == 0;
    }
    public static RES_GuildMemberEntity GetMyEntity()
    {
        return my_guild_entity;
    }
    public static RES_GuildMemberEntity GetMemberEntity(long guid_)
    {
        return guild_member_list.Find(x => x.userIdx == guid_);
    }
    /// <summary>
    /// Works as an upsert by userIdx: a replaced entry moves to the end of the list. A null list
    /// ignores the call.
    /// </summary>
    public static void AddMember(RES_GuildMemberEntity entity_)
    {
        if (guild_member_list == null)
        {
            return;
        }
        RES_GuildMemberEntity entity = guild_member_list.Find(x => x.userIdx == entity_.userIdx);
        if (entity != null)
        {
            guild_member_list.Remove(entity);
        }
        guild_member_list.Add(entity_);
    }
    public static void DeleteMember(long guid_)
    {
        RES_GuildMemberEntity entity_ = GetMemberEntity(guid_);
        if (entity_ != null)
        {
            guild_member_list.Remove(entity_);
        }
    }
    public static List<RES_GuildMemberEntity> GetMembers()
    {
        return guild_member_list;
    }
    public static List<long> GuildSubLeaders()
    {
        return lst_sub_leader;
    }
    public static GuildWarState GuildWarState()
    {
        return (GuildWarState)(guild_entity == null ? 0 : guild_entity.guildWarState);
    }
    public static void SetGuildWarState(GuildWarState guild_war_state_)
    {
        guild_entity.guildWarState = (int)guild_war_state_;
    }
    public static List<RES_GuildInfoEntity> WaitingGuild()
    {
        return waiting_guild;
    }
    /// <summary>
    /// Duplicates are not checked; IsWaitingGuild and DeleteWaitingGuild act only on the first
    /// match.
    /// </summary>
    public static void AddWaitingGuild(RES_GuildInfoEntity info_)
    {
        if (waiting_guild == null)
        {
            return;
        }
        waiting_guild.Add(info_);
    }
    public static void DeleteWaitingGuild(REQ_GuildEntity info_)
    {
        DeleteWaitingGuild(info_.guildIdx);
    }
    public static void DeleteWaitingGuild(long guild_guid_)
    {
        if (waiting_guild == null)
        {
            return;
        }
        RES_GuildInfoEntity entity = waiting_guild.Find(x => x.guildIdx == guild_guid_);
        if (entity != null)
        {
            waiting_guild.Remove(entity);
        }
    }
    public static bool IsWaitingGuild(long guid_)
    {
        if (waiting_guild == null)
        {
            return false;
        }
        return waiting_guild.Find(x => x.guildIdx == guid_) != null;
    }
    public static bool HasAuthority()
    {
        return IsGuildLeader() || IsGuildSubLeader();
    }
    /// <summary>
    /// Reads the system variable on every call and uses the field's value of 5 when the row is
    /// missing.
    /// </summary>
    public static int GetLimitCountToEnterGuildWar()
    {
        TableDataSystemVariable data = TableManager.instance.tableDataSystemVariable.GetData("Guild_Battle_User_Max");
        return data == null ? limit_guildwar_enter_member_count : data.value;
    }
    public static void SetClickedDevelopmentTarget(UI_GuildStrengthManagementManager.GuildStrengthMercenary target_)
    {
        clicked_developement_target_mercenary = target_;
    }
    public static UI_GuildStrengthManagementManager.GuildStrengthMercenary GetClickedDevelopmentTarget()
    {
        UI_GuildStrengthManagementManager.GuildStrengthMercenary target = clicked_developement_target_mercenary;
        clicked_developement_target_mercenary = null;
        return target;
    }
    public static List<RES_GuildInfoEntity> GetGuildSearchList()
    {
        return lst_search_guild_info;
    }
    public static List<RES_GuildInfoEntity> GetGuildEnjoyList()
    {
        return lst_enjoy_guild;
    }
    public static void RemoveEnjoyGuild(long guild_guid_)
    {
        if (lst_enjoy_guild == null)
        {
            return;
        }
        // Removes every entry with that guild id, not only the first one.
        lst_enjoy_guild.RemoveAll(x => x.guildIdx == guild_guid_);
    }
    public static void SetGuildEnjoyList(List<RES_GuildInfoEntity> lst_)
    {
        // Keeps the caller's list reference, so ClearGuildEnjoyList and RemoveEnjoyGuild also
        // change that caller's list.
        lst_enjoy_guild = lst_;
    }
    public static void ClearGuildEnjoyList()
    {
        if (lst_enjoy_guild != null)
        {
            lst_enjoy_guild.Clear();
        }
    }
    public static bool IsEnjoyGuild(long guild_guid_)
    {
        if (lst_enjoy_guild == null)
        {
            return false;
        }
        return lst_enjoy_guild.Find(x => x.guildIdx == guild_guid_) != null;
    }


    public static List<UI_GuildLobbyData.GuildLobbyMember> GetMembersInGuildLobby()
    {

        // Builds a new wrapper list on each call, in member-list order; the wrappers are built
        // from the same member objects.
        List<UI_GuildLobbyData.GuildLobbyMember> list_ = new List<UI_GuildLobbyData.GuildLobbyMember>();
        for (int i = 0; i < guild_member_list.Count; ++i)
        {
            list_.Add(new UI_GuildLobbyData.GuildLobbyMember(guild_member_list[i]));
        }
        return list_;
    }
    public static void SetEnterWar(string nick_name_)
    {
        // Matches by nickname, taking the first match. Only a member whose isEntryWar is 1 has the
        // forced-entry flag toggled; calling twice restores it.
        RES_GuildMemberEntity entity_ = guild_member_list.Find(x => x.nickName.Equals(nick_name_));
        if (entity_ == null)
        {
            return;
        }
        if (entity_.isEntryWar.Equals((short)1))
        {
            entity_.isEntryWarForce = !entity_.isEntryWarForce;
        }
    }
    public static void AutoSelectEnterWarMembers()
    {
        RES_GuildMemberEntity entity_ = null;
        // Selection is by list position. Example: a limit of 5 and 8 members sets indices 0 to 4
        // true and 5 to 7 false. A null slot is skipped but still uses up an index. The limit is
        // read from the table again on each pass.
        for (int i = 0; i < guild_member_list.Count; ++i)
        {
            entity_ = guild_member_list[i];
            if (entity_ == null)
            {
                continue;
            }
            entity_.isEntryWarForce = i < GetLimitCountToEnterGuildWar();
        }
    }
    public static void SetClearEnterWarMembers()
    {
        for (int i = 0; i < guild_member_list.Count; ++i)
        {
            guild_member_list[i].isEntryWarForce = false;
        }
    }
    public static List<long> GetEnterWarMembers()
    {
        // Returns the user ids of members with the forced-entry flag set, in member-list order.
        List<long> lst_ = new List<long>();
        for (int i = 0; i < guild_member_list.Count; ++i)
        {
            if (guild_member_list[i].isEntryWarForce)
            {
                lst_.Add(guild_member_list[i].userIdx);
            }
                
        }
        return lst_;
    }
    public static void SetIsApproval(bool approval_)
    {
        // Logs a warning when the server flag disagrees with the applicant list (true with an
        // empty list, or false with entries). The flag is stored anyway, and then the
        // main-category dirty mark and the notice and popup events are raised.
        if (approval_ && guild_approval_list.Count == 0 || !approval_ && guild_approval_list.Count != 0)
        {
            LogMgr.LogWarning(LogEnum.GuildLobby, "가입신청한 유저목록 리스트에 값과, 서버에서 날라온 SM_GUILD_MEMBER_APPROVAL_EXISTINFO 값이 다름");
        }

        is_approval = approval_;
        UI_MainCategory.instance.SetDirty(eEventDelegate.GUILDMANAGER_MYGUILD, is_approval);
        EventManager.instance.CreateEventRegister(EventManager.eEvent.NOTICE, (int)eEventDelegate.GUILDMANAGER_MYGUILD, EventManager.eEventDisseminate.None).event_param.param = NoticeType.GUILDMANAGER_MYGUILD;
        EventManager.instance.CreateEventRegister((int)eEventDelegate.OPENPOPUP, (int)eEventDisseminate.Popup, EventManager.eEventDisseminate.None);
        
    }
    public static bool GetIsApproval()
    {
        // Runs the same consistency check on read and returns the stored flag whatever the check
        // finds.
        if (is_approval && guild_approval_list.Count == 0 || !is_approval && guild_approval_list.Count != 0)
        {
            LogMgr.LogWarning(LogEnum.GuildLobby, "가입신청한 유저목록 리스트에 값과, 서버에서 날라온 SM_GUILD_MEMBER_APPROVAL_EXISTINFO 값이 다름");
        }
        
        return is_approval;
    }
    public static void SetCancelApplingGuild(long cancel_guild_guid_)
    {
        // Stays 0 until this is called; nothing in this class clears it afterwards.
        cancel_guild_guid = cancel_guild_guid_;
    }
    public static long GetCancelApplingGuild()
    {
        return cancel_guild_guid;
    }

    #region UI - GuildOccupationInfoPopup
    public static void SetOccupationGuilds(List<GuildOccupation> _infos)
    {
        guildOccupationInfo = _infos;
    }

    public static List<GuildOccupation> GetOccupationGuilds()
    {
        return guildOccupationInfo;
    }
    #endregion
}
