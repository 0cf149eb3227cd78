/*
 * Shows a raid dungeon's remaining time and a rank icon. InitDungeonUI fixes the end time as start
 * plus play time, reads the warning time from the raid table, and schedules UpdateLimitTime every
 * second. Each tick may advance the rank by one against the table's clear_rank_time thresholds.
 * Once the elapsed time passes the warning time, the tick shows a one-time warning tooltip and
 * turns the label red. The ticks stop when the remaining time reaches zero, and OnDestroy cancels
 * them and restores the label colour.
 */
using System;
using UnityEngine;

public class UI_DungeonInfo : MonoBehaviour
{
    public static UI_DungeonInfo instance = null;

    public UILabel label_stage_time;
    public UISprite icon_rank;

    private DateTime startTime;
    private DateTime endTime;

    private int dungeonId;
    private int curRank;
    private bool isShowWarning;
    private int warningTime;
    private int totalTime;

    /// <summary>
    /// Captured in Start so ResetTime can undo the red warning colour.
    /// </summary>
    private Color orgTextColor;

    private void Awake()
    {
        instance = this;

        gameObject.SetActive(false);
    }

    public void Start()
    {
        if (label_stage_time != null)
        {
            orgTextColor = label_stage_time.color;
        }
    }

    public void OnDestroy()
    {
        ResetTime();
    }

    public void InitDungeonUI(int _dungeonId, DateTime _startTime, int _playTime)
    {
        gameObject.SetActive(true);

        dungeonId = _dungeonId;
        curRank = 0;
        isShowWarning = false;

        startTime = _startTime;
        // endTime is compared with DateTime.Now on every tick, so _startTime must be in local
        // time.
        endTime = startTime.AddSeconds(_playTime);
        totalTime = _playTime;

        TableDataWorld_BossRaid table_data = TableManager.instance.tableDataWorldRaidDungeon.GetData(dungeonId);
        if (table_data != null)
        {
            warningTime = table_data.time_out_warning;
        }

        SetStageRank(curRank);

        // The repeat is looked up by method name, so the string must match UpdateLimitTime
        // exactly.
        InvokeRepeating("UpdateLimitTime", 0f, 1f);

        if (UI_DungeonManager.instance != null)
        {
            bool isExit = UI_DungeonManager.instance.GetExistInStone(dungeonId);
            UI_DungeonManager.instance.InitActivateSealStone(dungeonId, isExit);
        }
    }

    public void SetStageRank(int _rank)
    {
        if(icon_rank != null)
        {
            // Rank 0 selects Icon_Raid_Rank_01 and the maximum rank 5 selects Icon_Raid_Rank_06.
            icon_rank.spriteName = "Icon_Raid_Rank_0" + (_rank + 1);
        }
    }

    private void UpdateLimitTime()
    {
        TimeSpan remainTime = endTime - DateTime.Now;
        UpdateRankItem(remainTime);

        // Elapsed time is totalTime minus the remaining time. With totalTime 600 and warningTime
        // 480, the warning fires once remaining drops below 120 seconds. If the table row was
        // missing, warningTime keeps its previous value, which starts at 0.
        if (isShowWarning == false && warningTime < (totalTime - remainTime.TotalSeconds))
        {
            ShowWarningMessage();
        }

        if (remainTime <= TimeSpan.Zero)
        {
            label_stage_time.text = "00 : 00";
            CancelInvoke("UpdateLimitTime");

            return;
        }

        // Only the minutes component is shown, so hours are dropped; 65 minutes remaining displays
        // as 05.
        int minutes = remainTime.Minutes;
        int seconds = remainTime.Seconds;

        label_stage_time.text = (minutes < 10 ? ("0" + minutes.ToString()) : minutes.ToString()) + ":" + (seconds < 10 ? ("0" + seconds.ToString()) : seconds.ToString());
    }

    private void UpdateRankItem(TimeSpan _remainTime)
    {
        TableDataWorld_BossRaid table_data = TableManager.instance.tableDataWorldRaidDungeon.GetData(dungeonId);
        if (table_data == null)
        {
            return;
        }

        // Advances at most one rank per tick and stops at 5, so only clear_rank_time[0] to [4] are
        // read. For example, with clear_rank_time[0] = 60, rank 0 becomes 1 on the first tick
        // after 60 seconds have elapsed.
        if (curRank < 5 && ((totalTime - _remainTime.TotalSeconds) > table_data.clear_rank_time[curRank]))
        {
            curRank++;
        }

        SetStageRank(curRank);
    }

    private void ShowWarningMessage()
    {
        isShowWarning = true;

        TableDataWorld_BossRaidLocalize table_data = TableManager.instance.tableDataWorldRaidLocal.GetData(dungeonId);
        if (table_data == null)
        {
            return;
        }

        CommonMethod.CreateEventOpenTooltip_Purple(CommonMethod.GetLocalText(table_data.dungeon_timeout_warning));

        if (label_stage_time != null)
        {
            label_stage_time.color = new UnityEngine.Color(1f, 0f, 0f);
        }
    }

    private void ResetTime()
    {
        startTime = System.DateTime.UtcNow;
        CancelInvoke("UpdateLimitTime");

        if (label_stage_time != null)
        {
            label_stage_time.color = orgTextColor;
        }

        gameObject.SetActive(false);
    }
}
