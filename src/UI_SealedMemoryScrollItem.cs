/*
 * Binds one theme's stage results to the stage cells inside a scroll item, pairing them by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_SealedMemoryScrollItem : MonoBehaviour
{
    List<UI_SealedMemoryStage> lst_stage = new List<UI_SealedMemoryStage>();

    void Awake()
    {
        // Expects children named SealedMemoryStage1 up to the configured count; if a child is
        // missing, Find returns null and the chained GetComponent throws.
        for (int i = 0; i < CommonData.sealedmemory_stage_count_in_theme; ++i)
        {
            lst_stage.Add(transform.Find("SealedMemoryStage" + (i + 1)).GetComponent<UI_SealedMemoryStage>());
        }
    }

    public void SetInfo(SealedMemoryData.SealedMemoryTheme info_)
    {
        // A result list of any other length is ignored entirely, and the cells keep their previous
        // data.
        if (info_.lst_stage_result_seal.Count != CommonData.sealedmemory_stage_count_in_theme)
            return;

        for (int i = 0; i < lst_stage.Count; ++i)
        {
            lst_stage[i].SetInfo(info_.lst_stage_result_seal[i]);
        }
    }
}
