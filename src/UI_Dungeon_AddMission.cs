/*
 * Manages up to five add-mission slots under Group_AddMisson. InitAddMission shows one slot per
 * condition and hides the rest, and SetAddMissionValue pushes progress into the slot with the
 * matching id. Both methods recount the completed slots into completeCount. Only slots whose
 * GameObject is active take part in updates and in the two returned lists, so those lists line up
 * index for index. The slot links are built once, from Awake, guarded by isInit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Dungeon_AddMission : MonoBehaviour
{
    GameObject obj_addMission;
    bool isInit = false;
    List<UI_Dungeon_AddMission_Slot> listAddMissionInfo = new List<UI_Dungeon_AddMission_Slot>();
    int completeCount = 0;

    void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }

    void Start()
    {
        CloseUI();
    }

    void OnDestroy()
    {
        listAddMissionInfo.Clear();
        listAddMissionInfo = null;
    }

    /// <summary>
    /// Condition i goes to slot i, and _conditionValue is read at the same index as
    /// _conditionIndex, so it needs at least as many entries as the conditions in use. For example,
    /// 3 conditions with 5 slots activates slots 0–2 and hides slots 3 and 4.
    /// </summary>
    public void InitAddMission(List<ushort> _conditionIndex, List<int> _conditionValue)
    {
        int check_complete_count = 0;
        for (int i = 0; i < listAddMissionInfo.Count; i++)
        {
            if (i >= _conditionIndex.Count)
            {
                listAddMissionInfo[i].gameObject.SetActive(false);
                continue;
            }

            listAddMissionInfo[i].gameObject.SetActive(true);
            listAddMissionInfo[i].InitAddMissionSlot(_conditionIndex[i], _conditionValue[i]);

            if (listAddMissionInfo[i].GetComplete())
                ++check_complete_count;
        }

        // The count is rebuilt from scratch, so it always reflects only the slots set up in this
        // call.
        completeCount = check_complete_count;
    }

    public void OpenUI()
    {
        if (obj_addMission != null)
            obj_addMission.SetActive(true);
    }

    public void CloseUI()
    {
        if (obj_addMission != null)
            obj_addMission.SetActive(false);
    }

    /// <summary>
    /// Every active slot whose id matches gets _value, so duplicate ids are all updated. The
    /// complete count is recounted over all active slots rather than adjusted.
    /// </summary>
    public void SetAddMissionValue(int _id, int _value)
    {
        int check_complete_count = 0;
        for (int i = 0; i < listAddMissionInfo.Count; i++)
        {
            if (!listAddMissionInfo[i].gameObject.activeSelf)
                continue;

            if (listAddMissionInfo[i].id == _id)
                listAddMissionInfo[i].SetAddConditionValue(_value);

            if (listAddMissionInfo[i].GetComplete())
                ++check_complete_count;
        }
        
        completeCount = check_complete_count;
    }

    public int GetCompleteCount()
    {
        return completeCount;
    }

    /// <summary>
    /// Returns the id of each active slot, whether it is complete or not. GetCompleteMission_Info
    /// walks the slots in the same order, so position i in both lists describes the same slot.
    /// </summary>
    public List<int> GetCompleteMission_ID()
    {
        List<int> returnList = new List<int>();
        for (int i = 0; i < listAddMissionInfo.Count; i++)
        {
            if (!listAddMissionInfo[i].gameObject.activeSelf)
                continue;

            returnList.Add(listAddMissionInfo[i].id);
        }
        return returnList;
    }

    public List<bool> GetCompleteMission_Info()
    {
        List<bool> returnList = new List<bool>();
        for (int i = 0; i < listAddMissionInfo.Count; i++)
        {
            if (!listAddMissionInfo[i].gameObject.activeSelf)
                continue;

            returnList.Add(listAddMissionInfo[i].GetComplete());
        }
        return returnList;
    }

    /// <summary>
    /// method of Making instance
    /// </summary>
    void InitObjectLink()
    {
        obj_addMission = transform.Find("Group_AddMisson").gameObject;
        if (listAddMissionInfo != null)
            listAddMissionInfo = new List<UI_Dungeon_AddMission_Slot>();
        // Looks up AddMissonInfo_0 to AddMissonInfo_4 in order. The list order is the slot order
        // that InitAddMission depends on.
        for (int i = 0; i < 5; ++i)
        {
            UI_Dungeon_AddMission_Slot addMissionInfo =
                transform.Find("Group_AddMisson/AddMissonInfo_" + i).GetComponent<UI_Dungeon_AddMission_Slot>();
            if (addMissionInfo != null)
                listAddMissionInfo.Add(addMissionInfo);
        }
        isInit = true;
    }
}
