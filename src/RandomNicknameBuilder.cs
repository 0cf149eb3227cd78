/*
 * Turns the nickname table into three static pools of name fragments and builds random nicknames
 * from them. Build must run after TableManager has loaded its table. It clears and refills the
 * pools, which every caller then shares. IsValid reports whether any pool has entries.
 * GetRandomNickname joins one random fragment from each non-empty pool, in first, second, third
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomNicknameBuilder : MonoBehaviour
{
    static List<string> fstNames = new List<string>();
    static List<string> sndNames = new List<string>();
    static List<string> trdNames = new List<string>();

    /// <summary>
    /// Clearing first lets Build run again without duplicating fragments. Cells that are empty or
    /// "0" are skipped, so a row can fill only some of the three pools.
    /// </summary>
    public static void Build()
    {
        fstNames.Clear();
        sndNames.Clear();
        trdNames.Clear();

        TableParser<TableDataRandomMakeNickname> dataTable = TableManager.instance.tableDataRandomMakeNickname;

        int table_count = dataTable.GetCount();

        for (int i = 0; i < table_count; ++i)
        {
            TableDataRandomMakeNickname tableData = dataTable.GetDataByIndex(i);
            if (tableData.fstName != string.Empty && tableData.fstName != "0")
            {
                fstNames.Add(tableData.fstName);
            }

            if (tableData.sndName != string.Empty && tableData.sndName != "0")
            {
                sndNames.Add(tableData.sndName);
            }

            if (tableData.trdName != string.Empty && tableData.trdName != "0")
            {
                trdNames.Add(tableData.trdName);
            }
        }
    }

    public static bool IsValid()
    {
        if (fstNames.Count == 0 && sndNames.Count == 0 && trdNames.Count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so each pick is a valid index.
    /// Example: pools [A, B], [] and [X] give "AX" or "BX". If every pool is empty, or Build never
    /// ran, the result is the empty string.
    /// </summary>
    public static string GetRandomNickname()
    {
        string result = string.Empty;

        int fstNameCount = fstNames.Count;

        if (fstNameCount > 0)
        {
            int fstNameIdx = Random.Range(0, fstNameCount);
            result = fstNames[fstNameIdx];
        }

        // fstNameCount is reused to hold each pool's count in turn.
        fstNameCount = sndNames.Count;

        if (fstNameCount > 0)
        {
            int sndNameIdx = Random.Range(0, fstNameCount);
            result = string.Format("{0}{1}", result, sndNames[sndNameIdx]);
        }

        fstNameCount = trdNames.Count;

        if (fstNameCount > 0)
        {
            int trdNameIdx = Random.Range(0, fstNameCount);
            result = string.Format("{0}{1}", result, trdNames[trdNameIdx]);
        }

        return result;
    }
}
