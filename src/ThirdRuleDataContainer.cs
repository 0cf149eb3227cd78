/*
 * Tracks towers, enemy player units and bosses from spawn registration, records kills by spawn
 * index, and scores one point for each category whose kills match its spawns. Unlike the first
 * rule, it stores the score on every check, ends the stage through InGameManager rather than
 * guild_war, and a boss kill alone does not end the stage. Exit is never held back for the boss.
 * It also reports the number of destroyed towers and the ids of killed generals.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThirdRuleDataContainer : RuleDataContainer
{
    public List<Spawn_Info> lst_tower;
    public List<Spawn_Info> lst_enemy_member;
    public List<Spawn_Info> lst_boss;
    public List<Spawn_Info> lst_killed_tower;
    public List<Spawn_Info> lst_killed_enemy_member;
    public List<Spawn_Info> lst_killed_boss;

    public ThirdRuleDataContainer(InGameGuildWar guild_war_) : base(guild_war_)
    {
        lst_tower = new List<Spawn_Info>();
        lst_enemy_member = new List<Spawn_Info>();
        lst_boss = new List<Spawn_Info>();
        lst_killed_tower = new List<Spawn_Info>();
        lst_killed_enemy_member = new List<Spawn_Info>();
        lst_killed_boss = new List<Spawn_Info>();
    }

    public override void Clear()
    {
        lst_tower.Clear();
        lst_enemy_member.Clear();
        lst_boss.Clear();
        lst_killed_tower.Clear();
        lst_killed_enemy_member.Clear();
        lst_killed_boss.Clear();
    }

    public override void RegisterSwpawnInfo(InGameGuildWar.StrRegisterSpawnInfo info_)
    {
        InGameGuildWar.StrRegisterSpawnInfo info = info_;
        // Units of player type go into lst_enemy_member, and this rule keeps no monster-type
        // registrations.
        if (info.type == InGameGuildWar.GW_MON_TYPE.player)
        {
            lst_enemy_member.Add(info.spawn_info);
        }
        else if (info.type == InGameGuildWar.GW_MON_TYPE.tower)
        {
            lst_tower.Add(info.spawn_info);
        }
        else if (info.type == InGameGuildWar.GW_MON_TYPE.boss)
        {
            lst_boss.Add(info.spawn_info);
        }
    }

    public override void CheckScore()
    {
        int score = 0;
        score += lst_tower.Count == lst_killed_tower.Count ? 1 : 0;
        score += lst_enemy_member.Count == lst_killed_enemy_member.Count ? 1 : 0;
        score += lst_boss.Count == lst_killed_boss.Count ? 1 : 0;
        // The score is stored on every call, and no SetScore event is raised here.
        InGameManager.instance.SetScore(score);
        if (score >= 3)
        {
            InGameManager.instance.GameFinish(StageResult.Success);
        }
    }

    public override void RegisterKilledMonster(GameObject killed_monster_)
    {
        if (killed_monster_ == null)
        {
            return;
        }
        UnitData unitData = killed_monster_.GetComponent<UnitData>();
        if (unitData == null)
        {
            return;
        }
        // Lists are tried in the order tower, enemy member, boss, and the first list holding the
        // index takes the kill.
        if (CheckKilledMonster(lst_tower, lst_killed_tower, unitData.spawn_index))
        {
            CheckScore();
            return;
        }
        if (CheckKilledMonster(lst_enemy_member, lst_killed_enemy_member, unitData.spawn_index))
        {
            CheckScore();
            return;
        }
        if (CheckKilledMonster(lst_boss, lst_killed_boss, unitData.spawn_index))
        {
            CheckScore();
        }
    }

    public override void GuildWarExit()
    {
        base.GuildWarExit();
    }

    public override int GetDestroyedTowers()
    {
        // Counts killed tower entries rather than registered towers.
        return lst_killed_tower.Count;
    }

    public override List<int> GetDestroyedGenerals()
    {
        // Lists the monster_id of each killed boss in kill order, then appends the fixed value
        // 2147483646 once if any enemy member has been killed.
        List<int> generals = new List<int>();
        for (int i = 0; i < lst_killed_boss.Count; i++)
        {
            generals.Add(lst_killed_boss[i].monster_id);
        }
        if (lst_killed_enemy_member.Count > 0)
        {
            generals.Add(2147483646);
        }
        return generals;
    }
}
