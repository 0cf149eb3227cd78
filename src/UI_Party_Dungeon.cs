/*
 * Maps party members to a fixed list of UI slots. dicPartyInfo records which slot index each
 * member key occupies, so updates and HP changes find their slot by key. UpdatePartyInfo refreshes
 * a known member or fills the next free slot, and InitPartyInfo hides the slots and empties the
 * map so filling starts over from slot 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Party_Dungeon : MonoBehaviour
{
    public List<UI_PVE_BattleCharInfo> listInfo_UI = new List<UI_PVE_BattleCharInfo>();

    public Dictionary<long, int> dicPartyInfo = new Dictionary<long, int>();

    void OnDestroy()
    {
        if (listInfo_UI != null)
        {
            listInfo_UI.Clear();
            listInfo_UI = null;
        }
        dicPartyInfo.Clear();
    }

    public void InitPartyInfo()
    {
        if (listInfo_UI != null)
        {
            for (int i=0; i<listInfo_UI.Count; i++)
            {
                if (listInfo_UI[i] == null) continue;
                listInfo_UI[i].gameObject.SetActive(false);
            }
        }
        dicPartyInfo.Clear();
    }

    public void SetPartyInfo(int _index, PartyMemberInfo _info)
    {
        if (listInfo_UI == null)
            return;

        if (_index >= listInfo_UI.Count)
            return;

        if (listInfo_UI[_index] == null)
            return;

        listInfo_UI[_index].gameObject.SetActive(true);

        listInfo_UI[_index].InitCharInfo(_info.charType, _info.level, _info.nickName, _info.host);

        // Dictionary.Add throws on a key that is already mapped, and UpdatePartyInfo only calls
        // here for unmapped keys. An index rejected by the checks above leaves the member
        // unmapped.
        dicPartyInfo.Add(_info.partyMemberKey, _index);

        // A newly filled slot starts with its loading indicator off.
        EnableLoading(_index, false);
    }

    public void UpdatePartyInfo(PartyMemberInfo _info)
    {
        if (listInfo_UI == null)
            return;

        if (dicPartyInfo.ContainsKey(_info.partyMemberKey))
        {
            int index = dicPartyInfo[_info.partyMemberKey];

            if (!listInfo_UI[index].gameObject.activeSelf)
            {
                listInfo_UI[index].gameObject.SetActive(true);
            }

            listInfo_UI[index].UpdateCharInfo(_info);
        }
        else
		{
            // Slots fill in arrival order: with two members mapped, a third new key takes slot 2.
            int cnt = dicPartyInfo.Count;
            SetPartyInfo(cnt, _info);
        }
    }

    public void EnableLoading(int _index, bool _isLoading)
	{
        if (_index >= listInfo_UI.Count)
            return;

        if (listInfo_UI[_index] == null)
            return;

        listInfo_UI[_index].SetLoading(_isLoading);
    }

    public void SetHp(long _member_key, int _value, int _maxValue)
    {
        if (dicPartyInfo.ContainsKey(_member_key) == false)
            return;

        int index = dicPartyInfo[_member_key];
        // The stored index is checked again because the slot list can be shorter than the indexes
        // recorded in the map.
        if (index >= listInfo_UI.Count)
            return;

        listInfo_UI[index].SetHp(_value, _maxValue);
    }
}
