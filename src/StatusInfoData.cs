/*
 * Adds an id, level and experience to StatusInfo and handles leveling. Initialize loads table
 * stats for non-player units only, and AddExp checks GetNextLevelExp before calling LevelUp.
 */
using UnityEngine;

public class StatusInfoData : StatusInfo
{
    public int unitId;

    public int unitLevel;

    public int experience { get; private set; }

    public void Initialize(int index, int level, UnitDataType unitType)
    {
        if (unitType == UnitDataType.PLAYER || unitType == UnitDataType.AI_PLAYER)
        {
            return;
        }
        // Only index selects the table row; level is stored but not used in the lookup.
        UpdateMonsterStatus(index, level);
    }

    public void AddExp(int exp)
    {
        long nextLevelExp = GetNextLevelExp();
        if (nextLevelExp == -1)
        {
            return;
        }
        experience += exp;
        // Experience is not reduced on level up, and the total must be strictly above the
        // threshold: at threshold 100, a total of 100 does nothing and 101 levels up once.
        if (experience > nextLevelExp)
        {
            LevelUp();
        }
    }

    private void UpdateMonsterStatus(int index, int level)
    {
        unitId = index;
        unitLevel = level;
        TableDataMonsterInfo data = TableManager.instance.tableMonsterInfo.GetData(index);
        UpdateStatusData(data);
    }

    private void LevelUp()
    {
        if (unitLevel >= levelLimit)
        {
            return;
        }
        unitLevel++;
        LogMgr.LogWarning(LogEnum.Default, "LEVEL UP {0}", unitLevel);
        StatusInitialize();
    }

    private long GetNextLevelExp()
    {
        TableDataLevelExp data = TableManager.instance.tableLevelExp.GetData(0);
        if (data == null)
        {
            // A missing table row gives 0, so any total above 0 levels up.
            return 0L;
        }
        int levelIndex = unitLevel - 1;
        if (levelIndex >= levelLimit)
        {
            return -1L;
        }
        return data.levelList[levelIndex];
    }
}
