/*
 * Shows ranking labels for up to four members. InitContributionInfo binds a member key to a label
 * slot and stores the value divided by 100. SetContributionInfo updates a member that is already
 * bound and then re-ranks every slot. dicSlotInfo and dicValueInfo only gain keys together in
 * InitContributionInfo, so every member being ranked has a slot. The labels start hidden and
 * appear once bound.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Dungeon_Contribution : MonoBehaviour
{
    bool isInit = false;
    List<UILabel> listUILabel = new List<UILabel>();
    Dictionary<long, int> dicSlotInfo = new Dictionary<long, int>();
    Dictionary<long, int> dicValueInfo = new Dictionary<long, int>();

    void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }

    void OnDestroy()
    {
        if (listUILabel != null)
        {
            listUILabel.Clear();
            listUILabel = null;
        }
    }

    /// <summary>
    /// Indexes outside the labels, and missing labels, are ignored. A repeated member key
    /// overwrites both its slot and its value. The label shows rank 0 with the raw _value until the
    /// first re-rank.
    /// </summary>
    public void InitContributionInfo(int _index, long _member_key, int _value)
    {
        if (listUILabel == null)
            return;

        if (_index >= listUILabel.Count)
            return;

        if (listUILabel[_index] == null)
            return;

        if (dicSlotInfo.ContainsKey(_member_key))
            dicSlotInfo[_member_key] = _index;
        else
            dicSlotInfo.Add(_member_key, _index);

        if (dicValueInfo.ContainsKey(_member_key))
            dicValueInfo[_member_key] = _value/100;
        else
            dicValueInfo.Add(_member_key, _value/100);
        
        listUILabel[_index].text = "0" + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit") + "  " + _value;
        listUILabel[_index].gameObject.SetActive(true);
    }

    public void SetContributionInfo(long _member_key, int _value)
    {
        // Members that were never bound are ignored; only InitContributionInfo adds keys.
        if (!dicValueInfo.ContainsKey(_member_key))
            return;

        dicValueInfo[_member_key] = _value/100;
        UpdateContributionInfo();
    }

    void InitObjectLink()
    {
        for (int i = 0; i < 4; ++i)
        {
            UILabel label_contribution = transform.Find("Group_Contribution/lb_Contribution_" + i).GetComponent<UILabel>();
            if (label_contribution  != null)
                listUILabel.Add(label_contribution);
        }
        for (int i = 0; i < 4; ++i)
        {
            listUILabel[i].gameObject.SetActive(false);
        }
        isInit = true;
    }

    void UpdateContributionInfo()
    {
        List<KeyValuePair<long, int>> listInfo = new List<KeyValuePair<long, int>>(dicValueInfo);
        // Sorts ascending, then rank = Count − i gives the largest value rank 1. For example,
        // values 10, 30 and 20 sort to 10, 20, 30 and get ranks 3, 2 and 1.
        listInfo.Sort(delegate(KeyValuePair<long, int> first, KeyValuePair<long, int> next)
        {
            return first.Value.CompareTo(next.Value);
        });

        for (int i = 0; i < listInfo.Count; ++i)
        {
            long key = listInfo[i].Key;
            int slot_index = dicSlotInfo[key];

            // Once more members are ranked than there are labels, the extra ones are skipped.
            if (i >= listUILabel.Count)
                continue;
            if (listUILabel[slot_index] == null)
                continue;
            listUILabel[slot_index].text = (listInfo.Count - i).ToString() + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit")
                + "  " + listInfo[i].Value;
        }
    }
}
