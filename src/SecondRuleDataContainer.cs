/*
 * Groups spawns by the stargroup column of the battlefield table row found for the current stage
 * and the spawn's monsterIndex, and tracks kills per group. Rows with end_condition 1 also go into
 * a finish list, and once as many of those have been killed as were registered, the stage ends in
 * success. CheckScore gives one point per cleared group plus one for each of three slots left
 * without a group, and three points also ends the stage. GuildWarExit waits for the boss's group
 * to be cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class SecondRuleDataContainer : RuleDataContainer
{
    /// <summary>
    /// Holds the stargroup of the most recently registered boss; it is 0 after Clear or when no
    /// boss has been registered.
    /// </summary>
    private int boss_monster_group;
    /// <summary>
    /// Both dictionaries are keyed by stargroup and gain keys together in RegisterSwpawnInfo, so
    /// every group in dic_spawn_info also has a killed list.
    /// </summary>
    private Dictionary<int, List<Spawn_Info>> dic_spawn_info = new Dictionary<int, List<Spawn_Info>>();
    private Dictionary<int, List<Spawn_Info>> dic_killed_spawn_info = new Dictionary<int, List<Spawn_Info>>();
    /// <summary>
    /// Clear resets these two lists along with the spawn groups.
    /// </summary>
    private List<int> lst_game_finish = new List<int>();
    /// <summary>
    /// Holds spawn indexes of killed end_condition 1 units, each added at most once.
    /// </summary>
    private List<int> lst_killed_game_finish = new List<int>();

    public SecondRuleDataContainer(InGameGuildWar guild_war_) : base(guild_war_)
    {
    }

    public override void Clear()
    {
        dic_spawn_info.Clear();
        dic_killed_spawn_info.Clear();
        lst_game_finish.Clear();
        lst_killed_game_finish.Clear();
        boss_monster_group = 0;
    }

    public override void RegisterSwpawnInfo(InGameGuildWar.StrRegisterSpawnInfo info_)
    {
        StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
        TableDataBattleFieldInfo<int> fieldInfo = TableManager.instance.tableDataBattleFieldInfo.GetData(stageEventInfo.stageID, info_.spawn_info.monsterIndex);
        if (fieldInfo == null)
        {
            return;
        }
        // Find returns the index itself when it is already present, so each index enters the
        // finish list at most once.
        if (fieldInfo.end_condition == 1 && lst_game_finish.Find(x => x == info_.spawn_info.monsterIndex) != info_.spawn_info.monsterIndex)
        {
            lst_game_finish.Add(info_.spawn_info.monsterIndex);
        }
        if (info_.type == InGameGuildWar.GW_MON_TYPE.boss)
        {
            boss_monster_group = fieldInfo.stargroup;
        }
        List<Spawn_Info> spawnList = null;
        // The first spawn of a group creates both its spawn list and an empty killed list.
        if (!dic_spawn_info.ContainsKey(fieldInfo.stargroup))
        {
            spawnList = new List<Spawn_Info>();
            dic_spawn_info.Add(fieldInfo.stargroup, spawnList);
            dic_killed_spawn_info.Add(fieldInfo.stargroup, new List<Spawn_Info>());
        }
        else
        {
            spawnList = dic_spawn_info[fieldInfo.stargroup];
        }
        spawnList.Add(info_.spawn_info);
    }

    public override void RegisterKilledMonster(GameObject killed_monster_)
    {
        if (killed_monster_ == null)
        {
            return;
        }
        UnitData _unit_data = killed_monster_.GetComponent<UnitData>();
        if (_unit_data == null)
        {
            return;
        }
        // Groups are tried in dictionary order, and the first group holding the index takes the
        // kill, so scoring runs at most once per kill.
        foreach (KeyValuePair<int, List<Spawn_Info>> pair in dic_spawn_info)
        {
            if (dic_spawn_info.ContainsKey(pair.Key) && dic_killed_spawn_info.ContainsKey(pair.Key))
            {
                if (CheckKilledMonster(dic_spawn_info[pair.Key], dic_killed_spawn_info[pair.Key], _unit_data.spawn_index))
                {
                    CheckScore();
                    break;
                }
            }
        }
        // The finish check runs whether or not a group took the kill, looking the table row up
        // again by spawn index.
        StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
        TableDataBattleFieldInfo<int> fieldInfo = TableManager.instance.tableDataBattleFieldInfo.GetData(stageEventInfo.stageID, _unit_data.spawn_index);
        // Like RegisterSwpawnInfo, units with no battlefield table row are skipped here.
        if (fieldInfo != null && fieldInfo.end_condition == 1 && lst_killed_game_finish.Find(x => x == _unit_data.spawn_index) != _unit_data.spawn_index)
        {
            lst_killed_game_finish.Add(_unit_data.spawn_index);
            // Example: with two end_condition 1 rows registered, the first kill leaves the counts
            // at 2 and 1, and the second makes them 2 and 2, which ends the stage.
            if (lst_game_finish.Count == lst_killed_game_finish.Count)
            {
                guild_war.GameFinish(StageResult.Success);
            }
        }
    }

    public override void GuildWarExit()
    {
        // Exits directly if no boss was registered and group 0 has no entry.
        if (!dic_spawn_info.ContainsKey(boss_monster_group) || dic_killed_spawn_info[boss_monster_group].Count >= dic_spawn_info[boss_monster_group].Count)
        {
            base.GuildWarExit();
        }
    }

    public override void CheckScore()
    {
        // Example: two groups with one cleared gives 3 - 2 + 1 = 2. With no groups, the score
        // starts at 3 and the stage ends on the first call.
        int score = 3 - dic_spawn_info.Count;
        foreach (KeyValuePair<int, List<Spawn_Info>> pair in dic_spawn_info)
        {
            if (dic_killed_spawn_info.ContainsKey(pair.Key))
            {
                score += dic_spawn_info[pair.Key].Count == dic_killed_spawn_info[pair.Key].Count ? 1 : 0;
            }
        }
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
}
