/*
 * Drives one add-mission slot. InitAddMissionSlot looks up the condition row by id, stores its
 * type_value as the target and updates the gauge. It then sets the icon and builds the tooltip
 * text that ShowMissionDesc opens later. SetAddConditionValue redraws the gauge against the stored
 * target and recomputes isComplete, which GetComplete reports and which shows or hides the clear
 * icon. Child links are resolved once, from Awake or from the first init call, guarded by isInit.
 */
using UnityEngine;

public class UI_Dungeon_AddMission_Slot : MonoBehaviour
{
    UISprite icon;
    UI_ProgressBar gauge;
    UISprite img_clear;
    int complete_value;
    bool isInit = false;

    //for Tooltip
    string path_missionIcon;
    string str_missionDesc;
    bool isComplete;

    public int id
    {
        get;
        set;
    }

    void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }

    public void InitAddMissionSlot(int _id, int _value)
    {
        if (!isInit)
            InitObjectLink();

        id = _id;
        // If the row is missing, complete_value keeps its previous value (0 on first use) and the
        // gauge is still updated, but the icon and the tooltip are left unchanged.
        TableDataWorld_BossRaidAddCondition table_missionInfo = TableManager.instance.tableDataWorldRaidAddCondition.GetData(_id);
        if (table_missionInfo != null)
        {
            complete_value = table_missionInfo.type_value;
        }        

        SetAddConditionValue(_value);
        
        if (table_missionInfo == null)
            return;
        path_missionIcon = table_missionInfo.addCondition_icon;
        CommonMethod.SetSprite(icon, table_missionInfo.addCondition_icon);

        // tooltip desc
        string param_missionName = string.Empty;
        // Type 1 takes the name from the character table and type 2 from the status table. Any
        // other type logs an error and leaves the name empty.
        if (table_missionInfo.type == 1)
        {
            TableDataBaseCharacter table_monsterInfo = TableManager.instance.tableBaseCharacter.GetData(table_missionInfo.type_id);
            if (table_monsterInfo != null)
                param_missionName = CommonMethod.GetLocalText(table_monsterInfo.name_kor);
        }
        else if (table_missionInfo.type == 2)
        {
            TableDataStatusID table_statusInfo = TableManager.instance.tableDataStatusID.GetData(table_missionInfo.type_id);
            if (table_statusInfo != null)
                param_missionName = CommonMethod.GetLocalText(table_statusInfo.name_kor);
        }
        else
        {
            LogMgr.LogError(LogEnum.Default, "Not Find Table Data AddCondition.type ===== " + table_missionInfo.type);
        }

        // For type_method 3 the shown value is scaled by 0.001 and truncated, so 2500 shows as 2.
        // Other methods show type_value unchanged.
        int param_missionValue = table_missionInfo.type_value;
        if (table_missionInfo.type_method == 3)
            param_missionValue = (int)(param_missionValue * 0.001f);
        str_missionDesc = CommonMethod.GetLocalText(table_missionInfo.addCondition_local, param_missionName, param_missionValue.ToString());
    }

    public void SetAddConditionValue(int _value)
    {
        SetGaugeBar(_value, complete_value);
    }

    public bool GetComplete()
    {
        return isComplete;
    }

    /// <summary>
    /// method of making instance
    /// </summary>
    void InitObjectLink()
    {
        icon = transform.Find("icon_addMission").GetComponent<UISprite>();
        img_clear = transform.Find("icon_Clear").GetComponent<UISprite>();
        gauge = transform.Find("icon_addMission/gauge").GetComponent<UI_ProgressBar>();
        isInit = true;
    }

    void SetGaugeBar(float _curValue, float _maxValue)
    {        
        float result = 0.0f;

        // A zero target is replaced by 0 of 1, so the division below can't fail and the slot is
        // treated as complete.
        if (_maxValue == 0)
        {
            _curValue = 0;
            _maxValue = 1;
        }
        // The gauge receives values truncated to int, so a fractional value is rounded toward zero
        // before the percent is computed.
        if (gauge != null)
            gauge.SetValueToPercent((int)_curValue, (int)_maxValue);

        if (_maxValue != 0)
            result = _curValue / _maxValue;

        // The slot is complete when the ratio is zero or below. For example, 0 of 5 gives 0 and is
        // complete, while 3 of 5 gives 0.6 and is not.
        if (result <= 0.0f)
            isComplete = true;
        else
            isComplete = false;
        
        SetCompleteMake(isComplete);
    }

    void SetCompleteMake(bool _isComplete)
    {
        if(img_clear != null)
            img_clear.gameObject.SetActive(_isComplete);
    }

    public void ShowMissionDesc()
    {
        CommonMethod.CreateEventOpenTooltipIconDesc(path_missionIcon, str_missionDesc);
    }
}
