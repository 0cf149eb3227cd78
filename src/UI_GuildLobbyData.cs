/*
 * Gives the guild lobby UI a view of guild data: the outer class's methods forward to static
 * GuildData calls, and GuildLobbyMember holds a per-member snapshot of nickname, level and two war
 * flags, built from a server entity or from member info.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildLobbyData
{
    public class GuildLobbyMember
    {
        private string nickname;
        private int level;
        private bool war_hope;
        private bool war_entry;

        /// <summary>
        /// war_hope is true only when isEntryWar equals 1; war_entry copies the forced-entry flag
        /// as is.
        /// </summary>
        public GuildLobbyMember(RES_GuildMemberEntity entity_)
        {
            this.nickname = string.Copy(entity_.nickName);
            this.level = entity_.charLevel;
            this.war_hope = (entity_.isEntryWar==1)?true:false;
            this.war_entry = entity_.isEntryWarForce;
        }
        /// <summary>
        /// Refills an existing instance from member info; unlike the constructor it clears
        /// war_entry, which only SetWarEntry can set again.
        /// </summary>
        public void Initialize(GMemberInfo info_)
        {
            this.nickname = string.Copy(info_.nickname);
            this.level = info_.level;
            this.war_hope = (info_.IsEntryWar == 1) ? true : false;
            this.war_entry = false;
        }
        public void SetWarEntry(bool war_entry_)
        {
            this.war_entry = war_entry_;
        }
        public string GetNickName() { return this.nickname; }
        public int Level() { return this.level; }
        public string LevelToString() { return this.level.ToString(); }
        public bool IsWarEntry() { return this.war_entry; }
        public bool IsWarHope() { return this.war_hope; }
    }

    public void Initialize(RES_GUILD_INFO guild_info_)
    {
    }
    public string GetGuildLeader()
    {
        return GuildData.GuildLeader();
    }
    public GuildWarState GetWarState()
    {
        return GuildData.GuildWarState();
    }
    /// <summary>
    /// Returns whatever list GuildData builds; the outer class keeps no member state of its own.
    /// </summary>
    public List<GuildLobbyMember> GetMembers()
    {
        return GuildData.GetMembersInGuildLobby();
    }
    public int GetWarCount()
    {
        return GuildData.GetWarCount();
    }
    public void SetEnterWar(string nick_name_)
    {
        GuildData.SetEnterWar(nick_name_);
    }
    public void AutoSelectEnterWarMembers()
    {
        GuildData.AutoSelectEnterWarMembers();
    }
    public void SetClearEnterWarMembers()
    {
        GuildData.SetClearEnterWarMembers();
    }
    public List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> GetDelvelopmentTargetList()
    {
        return GuildData.GetDelvelopmentTargetList();
    }
}
