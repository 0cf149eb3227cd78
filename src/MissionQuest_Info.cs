/*
 * Builds mission progress records from daily-quest and achievement packets and keeps them in two
 * shared lists: one for in-progress entries and one for completed entries. Each packet entry is
 * copied into a COMMON_MISSION value by the matching Set method. That value is appended only if an
 * identical one is not already present. Nothing is removed until Reset clears both lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MMO;
using static CommonClass;

public class MissionQuest_Info
{
    /// <summary>
    /// Value-type record used by both daily quests and achievements; each Set method fills only the
    /// fields its packet carries.
    /// </summary>
    public struct COMMON_MISSION
    {
        public int ID;
        public int value;
        public double resetDate;

        public void Init()
        {
            ID = 0;
            value = 0;
            resetDate = 0;
        }

        public void SetDailyQuest_Info(CSPACKET_DAILYQUEST_INFO _data)
        {
            ID = (int)_data.ID;
            value = (int)_data.value;
            resetDate = (int)_data.resetDate;
        }

        public void SetDailyQuest_Done(CSPACKET_DAILYQUEST_DONEINFO _data)
        {
            ID = (int)_data.ID;
            resetDate = (int)_data.resetDate;
        }

        public void SetAchievement_Info(CSPACKET_ACHIEVEMENTINFO _data)
        {
            ID = (int)_data.ID;
            value = (int)_data.value;
        }

        public void SetAchievement_Done(CSPACKET_ACHIEVEMENT_DONEINFO _data)
        {
            ID = (int)_data.ID;
        }
    }

    public List<COMMON_MISSION> lst_info;          // 현재 진행일수
    public List<COMMON_MISSION> lst_doneInfo;      // 완료상세정보

    public MissionQuest_Info()
    {
        lst_info = new List<COMMON_MISSION>();
        lst_doneInfo = new List<COMMON_MISSION>();
    }

    public void Reset()
    {
        lst_info.Clear();
        lst_doneInfo.Clear();
    }

    public void Set_DailyQuest(Receive_DailyQuest_Info _receivedData)
    {
        COMMON_MISSION info;

        for (int i = 0; i < _receivedData.lst_info.Count; i++)
        {
            info = new COMMON_MISSION();
            info.SetDailyQuest_Info(_receivedData.lst_info[i]);
            // Contains on a struct with no Equals override compares every field, so only an exact
            // ID, value and resetDate match is skipped; the same ID with a new value becomes a
            // second entry.
            if (false == lst_info.Contains(info))
            {
                lst_info.Add(info);
            }
        }

        for (int i = 0; i < _receivedData.lst_doneinfo.Count; i++)
        {
            info = new COMMON_MISSION();
            info.SetDailyQuest_Done(_receivedData.lst_doneinfo[i]);
            if (false == lst_doneInfo.Contains(info))
            {
                lst_doneInfo.Add(info);
            }
        }
    }

    /// <summary>
    /// Fills the same two lists as Set_DailyQuest. Achievement entries keep resetDate at zero, and
    /// completed ones also keep value at zero, because each starts as a new struct.
    /// </summary>
    public void Set_Achievement(Receive_Achievement_Info _receivedData)
    {
        COMMON_MISSION info;

        for (int i = 0; i < _receivedData.lst_info.Count; i++)
        {
            info = new COMMON_MISSION();
            info.SetAchievement_Info(_receivedData.lst_info[i]);
            if (false == lst_info.Contains(info))
            {
                lst_info.Add(info);
            }
        }

        for (int i = 0; i < _receivedData.lst_doneInfo.Count; i++)
        {
            info = new COMMON_MISSION();
            info.SetAchievement_Done(_receivedData.lst_doneInfo[i]);
            if (false == lst_doneInfo.Contains(info))
            {
                lst_doneInfo.Add(info);
            }
        }
    }
}
