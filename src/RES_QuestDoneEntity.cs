/*
 * Marks one completed quest by its table id and grade, as a serializable record derived from
 * RES_BASEEntity.
 */
using System;

[Serializable]
public class RES_QuestDoneEntity : RES_BASEEntity
{
    public RES_QuestDoneEntity()
    {
        tableId = 0;
        questGrade = 0;
    }

    /// <summary>
    /// Only tableId is taken; questGrade starts at 0 and charIdx keeps its default of 0.
    /// </summary>
    public RES_QuestDoneEntity(int _tableid)
    {
        tableId = _tableid;
        questGrade = 0;
    }

    public long charIdx
    {
        get; set;
    }

    // 테이블 상 objectid
    public int tableId
    {
        get; set;
    }

    public int questGrade
    {
        get; set;
    }

    ~RES_QuestDoneEntity()
    {
        tableId = 0;
        questGrade = 0;
    }
}
