/*
 * Quest state response: progress lists for normal, repeat, achive and scroll quests, done lists
 * for normal, repeat and achive quests, and three reset times. The lists start empty and the reset
 * times start at DateTime.MinValue until assigned.
 */
using System;
using System.Collections.Generic;
using MMO;

[Serializable]
public class RES_QuestInfoDataContainer : RES_BASEEntity
{

    public List<RES_QuestProgressEntity> questList = new List<RES_QuestProgressEntity>();
    public System.DateTime ResetHour
    {
        get;
        set;
    }
    public System.DateTime ResetDayOfWeek
    {
        get;
        set;
    }
    public System.DateTime ResetDay
    {
        get;
        set;
    }
    public List<RES_QuestDoneEntity> questDoneList = new List<RES_QuestDoneEntity>();

    public List<RES_QuestProgressEntity> repeatQuestList = new List<RES_QuestProgressEntity>();
    /// <summary>
    /// The repeat and achive done lists hold plain ints, while questDoneList holds
    /// RES_QuestDoneEntity objects.
    /// </summary>
    public List<int> repeatQuestDoneList = new List<int>();

    public List<RES_QuestProgressEntity> achiveQuestList = new List<RES_QuestProgressEntity>();
    public List<int> achiveQuestDoneList = new List<int>();

    public List<RES_QuestProgressEntity> scrollQuestList = new List<RES_QuestProgressEntity>();


    public RES_QuestInfoDataContainer() { }
}
