/*
 * Tracks a guild-war stage's towers, monsters and bosses as they spawn, and records each kill in
 * the matching category. Spawns arrive through RegisterSwpawnInfo and are sorted by type. Kills
 * arrive through RegisterKilledMonster, which matches the unit's spawn index against the stored
 * monsterIndex values, moves the match into the killed list and rescores. The score counts the
 * categories whose killed list has caught up with its spawn list, and all three catching up ends
 * the stage as a success.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstRuleDataContainer : RuleDataContainer
{
    /// <summary>
    /// Each spawn list pairs with a lst_killed_ list, and CheckScore compares only their counts, so
    /// a category with no spawns counts as cleared from the start.
    /// </summary>
    public List<Spawn_Info> lst_tower;
    public List<Spawn_Info> lst_monster;
    public List<Spawn_Info> lst_boss;
    public List<Spawn_Info> lst_killed_tower;
    public List<Spawn_Info> lst_killed_monster;
    public List<Spawn_Info> lst_killed_boss;

    public FirstRuleDataContainer(InGameGuildWar guild_war_) : base(guild_war_)
    {
        lst_tower = new List<Spawn_Info>();
        lst_monster = new List<Spawn_Info>();
        lst_boss = new List<Spawn_Info>();
        lst_killed_tower = new List<Spawn_Info>();
        lst_killed_monster = new List<Spawn_Info>();
        lst_killed_boss = new List<Spawn_Info>();
    }

    public override void Clear()
    {
        lst_tower.Clear();
        lst_monster.Clear();
        lst_boss.Clear();
        lst_killed_tower.Clear();
        lst_killed_monster.Clear();
        lst_killed_boss.Clear();
    }

    public override void RegisterSwpawnInfo(InGameGuildWar.StrRegisterSpawnInfo info_)
    {
        InGameGuildWar.StrRegisterSpawnInfo info = info_;
        if (info.type == InGameGuildWar.GW_MON_TYPE.monster)
        {
            lst_monster.Add(info.spawn_info);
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
        // Example: 2 towers with 2 killed, 5 monsters with 3 killed, and no boss registered gives
        // 1 + 0 + 1 = 2.
        score += lst_tower.Count == lst_killed_tower.Count ? 1 : 0;
        score += lst_monster.Count == lst_killed_monster.Count ? 1 : 0;
        score += lst_boss.Count == lst_killed_boss.Count ? 1 : 0;
        if (score >= 3)
        {
            InGameManager.instance.SetScore(score);
            guild_war.GameFinish(StageResult.Success);
        }
        // The SetScore event is raised only when the score differs from the value InGameManager
        // reports.
        if (score != InGameManager.instance.GetScore())
        {
            InGameManager.instance.SetScore(score);
            EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.SetScore, EventManager.eEventDisseminate.None).event_param.param = score;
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
        // Lists are tried in the order tower, monster, boss, and the first list holding the spawn
        // index takes the kill, so an index registered in two categories counts only in the first.
        if (CheckKilledMonster(lst_tower, lst_killed_tower, unitData.spawn_index))
        {
            CheckScore();
            return;
        }
        if (CheckKilledMonster(lst_monster, lst_killed_monster, unitData.spawn_index))
        {
            CheckScore();
            return;
        }
        if (CheckKilledMonster(lst_boss, lst_killed_boss, unitData.spawn_index))
        {
            CheckScore();
            // A boss kill ends the stage as a success after scoring, whatever the tower and
            // monster counts are.
            guild_war.GameFinish(StageResult.Success);
        }
    }

    public override void GuildWarExit()
    {
        // The base exit steps run only once every registered boss has been killed; with no boss
        // registered, 0 >= 0 lets them run.
        if (lst_killed_boss.Count >= lst_boss.Count)
        {
            base.GuildWarExit();
        }
    }
}
