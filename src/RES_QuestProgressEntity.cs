/*
 * Tracks one quest's progress as a serializable record, holding its table id, progress value,
 * grade, reset count and whether it has been accepted. No constructor sets charIdx.
 */
using System;

[Serializable]
public class RES_QuestProgressEntity : RES_BASEEntity
{
    public RES_QuestProgressEntity()
    {
        tableId = 0;
        questValue = 0;
        questGrade = 0;
        resetCount = 0;
    }

    /// <summary>
    /// Short form: grade and reset count start at 0, and accept stays false unless it is passed in.
    /// </summary>
    public RES_QuestProgressEntity(int _tableId, int _questValue, bool _accept = false) {        
        tableId = _tableId;
        questValue = _questValue;

        questGrade = 0;
        resetCount = 0;

        accept = _accept;
    }

    public RES_QuestProgressEntity(int _tableId , int _questValue, int _questGrade, int _resetCount, bool _accept = false)
    {
        tableId = _tableId;
        questValue = _questValue;
        questGrade = _questGrade;
        resetCount = _resetCount;

        accept = _accept;
    }

    public long charIdx
    {
        get; set;
    }

    public int tableId
    {
        get; set;
    }

    public int questValue
    {
        get; set;
    }

    public int questGrade
    {
        get; set;
    }

    public int resetCount
    {
        get; set;
    }

    public bool accept
    {
        // The initializer runs before any constructor body, so the parameterless constructor also
        // leaves accept false.
        get; set;
    } = false;

    ~RES_QuestProgressEntity()
    {
        tableId = 0;
        questValue = 0;
        questGrade = 0;
        resetCount = 0;
        accept = false;
    }
}
