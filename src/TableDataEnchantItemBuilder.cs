/*
 * Builds one enchant result for an item id at an enchant level. It reads a base-stat row keyed by
 * id and a level-definition row keyed by level from the shared TableManager. CalcTableData scales
 * each base stat with CalcValue and the cost with CalcCostValue, then copies the rate fields from
 * the level row unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableDataEnchantItemBuilder
{
    public static TableDataEnchantItem GetData(int id, int level)
    {
        var basicData = TableManager.instance.tableDataEnchantData.GetData(id);
        var defineData = TableManager.instance.tableDataEnchantDefine.GetData(level);

        // Both rows must exist; if either lookup returns null, nothing is built and the caller
        // gets null.
        if (basicData != null && defineData != null)
        {
            return CalcTableData(basicData,defineData,level);
        }

        return null;
    }

    private static int CalcValue(int level, float baseValue, float gradeValue)
    {
        float result = 0f;

        // Up to level 30 the stat rises linearly and is scaled by gradeValue: base 100, grade 1.2,
        // level 15 gives 100 × 0.5 × 1.2 = 60. Above 30 gradeValue is ignored and each level adds
        // base/30: base 90, level 33 gives 90 + 3 × 3 = 99. The int cast truncates toward zero.
        if (level <= 30)
        {
            result = baseValue * ( (float)level / 30f ) * gradeValue;
        }
        else
        {
            result = baseValue + (baseValue / 30f) * (level - 30);
        }
        
        return (int)result;
    }

    private static int CalcCostValue(int level, float baseValue)
    {
        float result = baseValue;

        // Cost is base × level/30 up to level 30, then (2·base + base/30·(level−30))·4 for levels
        // 31–35, and (4·base + base/30·(level−30))·8 above that. Base 300 at level 32 gives (600 +
        // 20)·4 = 2480; gradeValue plays no part.
        if(level <= 30)
        {
            result = baseValue * ((float)level / 30f);
        }else if(level >= 31 && level <= 35)
        {
            result = ((baseValue* 2+ (baseValue / 30f) * (level - 30)) * 4);
        }
        else
        {
            result = ((baseValue * 4 + (baseValue / 30f) * (level - 30)) * 8);
        }

        return (int) result;
    }

    private static TableDataEnchantItem CalcTableData(TableDataEnchantData tableDataEnchantData, TableDataEnchantDefine tableDataEnchantDefine, int level)
    {
        float gradeValue = tableDataEnchantDefine.gradeValue;

        var data = new TableDataEnchantItem();

        data.atkDmg_min = CalcValue(level, tableDataEnchantData.attackDamageMin, gradeValue);
        data.atkDmg_max = CalcValue(level, tableDataEnchantData.attackDamageMax, gradeValue);
        data.option_main_value = CalcValue(level, tableDataEnchantData.optionMainValue, gradeValue);
        data.list_option_sub_value = new List<int>();
        data.list_option_sub_value.Add(CalcValue(level, tableDataEnchantData.option1Value, gradeValue));
        data.list_option_sub_value.Add(CalcValue(level, tableDataEnchantData.option2Value, gradeValue));
        data.list_option_sub_value.Add(CalcValue(level, tableDataEnchantData.option3Value, gradeValue));
        data.cost_value = CalcCostValue(level, tableDataEnchantData.costValue);

        data.cost_id = tableDataEnchantDefine.costIndex;
        data.enchant_rate = tableDataEnchantDefine.enchantRate;
        data.perfect_enchant_rate = tableDataEnchantDefine.perfectEnchantRate;
        data.perfect_enchant_min = tableDataEnchantDefine.perfectEnchantMin;
        data.perfect_enchant_max = tableDataEnchantDefine.perfectEnchantMax;
        data.perfect_fail_rate = tableDataEnchantDefine.perfectFailRate;

        return data;
    }
}
