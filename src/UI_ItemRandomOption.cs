/*
 * Shows an equipment item's random stat options in up to seven prebuilt slot widgets and toggles a
 * "none" placeholder when nothing is shown. Child links are resolved once, either in Awake or
 * lazily on the first fill call. Each fill hides every slot, then shows the slots chosen by each
 * valid entry's Extra value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_ItemRandomOption : MonoBehaviour
{
    private GameObject notRandomStat;
    private bool isInit;
    /// <summary>
    /// Slots in the order their Slot_RandomOption_N children were found, so the list index is the
    /// slot number used by Extra.
    /// </summary>
    private List<UI_SlotItemChangeOption> listRandomStat = new List<UI_SlotItemChangeOption>();
    private void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }
    public void InitItemRandomStatusInfo(BaseEquipItem item)
    {
        if (!isInit)
        {
            InitObjectLink();
        }
        int shownCount = 0;
        // A null list is replaced on the item itself, so the item is changed, not just read.
        if (item.RandomAbility == null)
        {
            item.RandomAbility = new List<RStatV>();
        }
        // Provisional state only; the count check after the loop sets the final state.
        if (item.RandomAbility.Count <= 0)
        {
            notRandomStat.SetActive(true);
        }
        else
        {
            notRandomStat.SetActive(false);
        }
        // Hide every slot first so slots from a previously shown item don't stay visible.
        for (int i = 0; i < listRandomStat.Count; i++)
        {
            if (!(listRandomStat[i] == null))
            {
                listRandomStat[i].gameObject.SetActive(false);
            }
        }
        for (int j = 0; j < item.RandomAbility.Count; j++)
        {
            // Extra picks the slot, e.g. Extra 2 fills the third slot; entries with ID 0 or an
            // Extra past the slot count are skipped, and two entries sharing an Extra both count
            // but the later one fills the slot.
            if (item.RandomAbility[j] != null && item.RandomAbility[j].ID > 0)
            {
                int extra = item.RandomAbility[j].Extra;
                if (listRandomStat.Count > extra)
                {
                    listRandomStat[extra].gameObject.SetActive(true);
                    listRandomStat[extra].InitSlot(extra, item.RandomAbility[j], null);
                    shownCount++;
                }
            }
        }
        // For example, a list whose entries all have ID 0 counts nothing, so the placeholder is
        // shown.
        if (shownCount <= 0)
        {
            notRandomStat.SetActive(true);
        }
        else
        {
            notRandomStat.SetActive(false);
        }
    }
    /// <summary>
    /// Rebuilds the links from scratch by clearing the list first, so calling it again doesn't
    /// duplicate slots.
    /// </summary>
    private void InitObjectLink()
    {
        Transform transform = null;
        if (listRandomStat != null)
        {
            listRandomStat.Clear();
        }
        else
        {
            listRandomStat = new List<UI_SlotItemChangeOption>();
        }
        for (int i = 0; i < 7; i++)
        {
            transform = base.transform.Find("RandomNumGroup/Slot_RandomOption_" + i);
            if (transform != null)
            {
                listRandomStat.Add(transform.GetComponent<UI_SlotItemChangeOption>());
                transform = null;
            }
        }
        transform = base.transform.Find("NoneRandomNumGroup");
        if (transform != null)
        {
            notRandomStat = transform.gameObject;
            transform = null;
        }
        isInit = true;
    }
}
