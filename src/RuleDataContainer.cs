/*
 * Base for per-rule guild-war bookkeeping, where every hook does nothing by default and subclasses
 * supply spawn registration, kill tracking and scoring. It holds the InGameGuildWar that
 * subclasses end the stage through, and it shares CheckKilledMonster, which moves a killed spawn
 * into its killed list.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class RuleDataContainer
{
    protected InGameGuildWar guild_war;

    public RuleDataContainer(InGameGuildWar guild_war_)
    {
        guild_war = guild_war_;
    }

    public virtual void Clear()
    {
    }

    public virtual void RegisterSwpawnInfo(InGameGuildWar.StrRegisterSpawnInfo info_)
    {
    }

    public virtual void RegisterKilledMonster(GameObject killed_monster_)
    {
    }

    public virtual void CheckScore()
    {
    }

    /// <summary>
    /// Zooms whichever camera manager is in use, hides the monster info panel if one exists, and
    /// pauses monsters.
    /// </summary>
    public virtual void GuildWarExit()
    {
        if (GlobalUtil.GetUseFreeCamera())
        {
            MainCameraManager.instance.HighlightZoom(true);
        }
        else
        {
            CameraManager.instance.HighlightZoom(true);
        }
        if (UI_MonsterInfo.instance != null)
        {
            UI_MonsterInfo.instance.Deactivate();
        }
        CommonMethod.MonsterPause(true);
    }

    /// <summary>
    /// Adds only the first spawn whose monsterIndex equals id_ and returns true. A killed list that
    /// is already as long as the spawn list is logged, but the entry is still added.
    /// </summary>
    protected bool CheckKilledMonster(List<Spawn_Info> lst_spawn_info_, List<Spawn_Info> lst_killed_spawn_info_, int id_)
    {
        for (int i = 0; i < lst_spawn_info_.Count; i++)
        {
            if (lst_spawn_info_[i].monsterIndex == id_)
            {
                if (lst_spawn_info_.Count <= lst_killed_spawn_info_.Count)
                {
                    LogMgr.Log(LogEnum.Default, "killed Monster Count is error, killed monster count is over spwan_info");
                }
                lst_killed_spawn_info_.Add(lst_spawn_info_[i]);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// These defaults serve rules that do not track destroyed towers or generals, and
    /// GetDestroyedGenerals returns null rather than an empty list.
    /// </summary>
    public virtual int GetDestroyedTowers()
    {
        return 0;
    }

    public virtual List<int> GetDestroyedGenerals()
    {
        return null;
    }
}
