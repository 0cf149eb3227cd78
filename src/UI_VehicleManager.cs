/*
 * Runs the vehicle screen: it builds one list slot per vehicle the vehicle manager reports with a
 * nonzero id, shows the selected vehicle's stats, model and action buttons, and sends summon,
 * level-up, upgrade and ride packets. Awake caches buttons and groups table rows, and Initialize
 * must run afterwards because it sets the character view before CreateItemList opens the first
 * vehicle's model. Each slot is named by its vehicle id, so every later lookup is a Find on that
 * name, and selectVehicleID ties slot clicks, button handlers and redraws together. The public
 * Update methods take fresh VehicleInfo values and redraw the matching slot, status panel and
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UI_VehicleManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it refers to the most recently awakened instance of this screen.
    /// </summary>
    public static UI_VehicleManager instance = null;

    /// <summary>
    /// Id of the selected slot; it stays 0 until CreateItemList picks the first created slot.
    /// Handlers read the vehicle data for this id rather than for the clicked transform.
    /// </summary>
    private int selectVehicleID;
    private Transform scrollViewParent;
    private UIEventTrigger btn_Summon;
    private UIEventTrigger btn_LevelUp;
    private UIEventTrigger btn_Ride;
    private UIEventTrigger btn_ShowMaxStatus;
    private GameObject levelupPanel;
    private CharacterViewManager view;
    /// <summary>
    /// True for one second after a level-up or upgrade packet is sent (see WaitSendPacket);
    /// OnClick_LevelUp ignores clicks while it is set.
    /// </summary>
    private bool IsSendPacket;
    /// <summary>
    /// Toggled by OnClick_ShowMaxStatus; while true, a slot click shows the group's maximum-grade
    /// preview instead of the owned vehicle.
    /// </summary>
    private bool isShowMaxStatus;
    /// <summary>
    /// Slot transforms in creation order, which follows the table's id list.
    /// </summary>
    private List<Transform> lst_Vehicle = new List<Transform>();
    /// <summary>
    /// Maps a table groupID to the reference ids of its rows in table index order.
    /// GetMaxGradeVehicleInfo treats the last id in each list as the group's maximum grade, so row
    /// order in the table matters.
    /// </summary>
    private Dictionary<int, List<int>> dic_VehicleGroup = new Dictionary<int, List<int>>();

    private enum SummonState
    {
        Summon = 0,
        NoSummon = 1,
    }

    private enum VehicleTapState
    {
        Vehicle = 0,
        Equipment = 1,
    }

    private void Awake()
    {
        instance = this;
        btn_Summon = transform.Find("Buttons/btn_Summon").GetComponent<UIEventTrigger>();
        btn_LevelUp = transform.Find("Buttons/btn_LevelUp").GetComponent<UIEventTrigger>();
        btn_Ride = transform.Find("Buttons/btn_Ride").GetComponent<UIEventTrigger>();
        btn_ShowMaxStatus = transform.Find("Buttons/btn_ShowMaxStatus").GetComponent<UIEventTrigger>();
        scrollViewParent = transform.Find("VehicleList/Grid");

        // These labels are set once; UpdateLabel logs a warning and skips any path that is
        // missing.
        UpdateLabel(transform.Find("Status/Title/lbl_TitleText"), CommonMethod.GetLocalText("IDS_Vehicle_Panel_Status"));
        UpdateLabel(transform.Find("Status/Level/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_Lv"));
        UpdateLabel(transform.Find("Status/MoveSpeed/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_MovSpd"));
        UpdateLabel(transform.Find("Status/Attack/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_AtkPower"));
        UpdateLabel(transform.Find("Status/Critical/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_CriProb"));
        UpdateLabel(transform.Find("Status/CriticalDamage/lbl_Name"), CommonMethod.GetLocalText("IDS_Status_CriDmg"));
        UpdateLabel(transform.Find("Status/Defence/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_DefPower"));
        UpdateLabel(transform.Find("Status/HealthPoint/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_HP"));
        UpdateLabel(transform.Find("Status/AttackSpeed/lbl_Name"), CommonMethod.GetLocalText("IDS_VisibleUI_AtkSpd"));
        UpdateLabel(transform.Find("Buttons/btn_Summon/lbl_ButtonText"), CommonMethod.GetLocalText("IDS_Vehicle_Call"));
        UpdateLabel(transform.Find("Buttons/btn_LevelUp/lbl_Text"), CommonMethod.GetLocalText("IDS_LevelUp_Msg_LevelUp"));
        UpdateLabel(transform.Find("Buttons/btn_Ride/lbl_Text"), CommonMethod.GetLocalText("IDS_Vehicle_Riding"));
        UpdateLabel(transform.Find("Buttons/btn_ShowMaxStatus/lbl_Text"), CommonMethod.GetLocalText("IDS_Vehicle_Display_MaxGrade"));
        UpdateLabel(transform.Find("Tap/Vehicle/lbl_Text"), CommonMethod.GetLocalText("IDS_Vehicle_Panel_List"));
        UpdateLabel(transform.Find("Tap/Equipment/lbl_Text"), CommonMethod.GetLocalText("IDS_Vehicle_Riding"));

        //탈것 그룹별 ID 목록 구성
        for (int i = 0; i < TableManager.instance.tableDataVehicleInfo.GetCount(); i++)
        {
            // Rows are appended in index order, so a group's list ends with whichever of its rows
            // comes last in the table.
            TableDataVehicleInfo vehicleData = TableManager.instance.tableDataVehicleInfo.GetDataByIndex(i);
            if (!dic_VehicleGroup.ContainsKey(vehicleData.groupID))
            {
                dic_VehicleGroup.Add(vehicleData.groupID, new List<int>());
            }
            dic_VehicleGroup[vehicleData.groupID].Add(vehicleData.reference_id);
        }
    }

    public void Initialize()
    {
        // The view has to be assigned before CreateItemList, which opens the first vehicle's model
        // through it.
        view = transform.Find("CharacterView").GetComponent<CharacterViewManager>();
        CreateItemList();

        UI_TopMenu topMenu = transform.Find("Panel_TopMenu").GetComponent<UI_TopMenu>();
        topMenu.UpdateGoods();
        topMenu.lbPageName.text = CommonMethod.GetLocalText("IDS_Vehicle");

        // Passes Close as the callback for the vehicle UI state.
        SupportManager.instance.OpenUI(UI_STATE.VEHICLE, new EventDelegate(new EventDelegate.Callback(Close)));

        if (GlobalUtil.GetVehicleManager() != null)
        {
            int vehicleCount = GlobalUtil.GetVehicleManager().GetVehicleCount();
            UpdateLabel(transform.Find("Tap/Vehicle/lbl_Number"), vehicleCount.ToString());
        }

        // Re-runs the full selection path for the slot CreateItemList chose, which also moves the
        // selection frame and plays the model's "select" animation. CreateItemList does neither of
        // these.
        OnClickVehicleItem(transform.Find(string.Format("VehicleList/Grid/{0}", selectVehicleID)));
    }

    public void CreateItemList()
    {
        // Slots follow the table's id order. An id whose VehicleInfo from the manager has id 0
        // gets no slot, and if the manager is null every iteration is skipped.
        List<int> idList = TableManager.instance.tableDataVehicleInfo.GetIDList();
        VehicleInfo info;
        bool isSelected = false;
        UIGrid grid = scrollViewParent.GetComponentInChildren<UIGrid>();
        GameObject prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/VehicleItem", false, false) as GameObject;

        for (int i = 0; i < idList.Count; i++)
        {
            if (GlobalUtil.GetVehicleManager() == null)
            {
                continue;
            }

            info = GlobalUtil.GetVehicleManager().GetVehicleInfo(idList[i]);
            if (info.id == 0)
            {
                continue;
            }

            GameObject itemObj = Object.Instantiate<GameObject>(prefab);
            if (itemObj == null)
            {
                return;
            }

            // The slot is named after the vehicle id; Find by that name is how every later method
            // locates it.
            itemObj.transform.parent = scrollViewParent;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemObj.name = info.id.ToString();
            lst_Vehicle.Add(itemObj.transform);

            UpdateVehicleItem(itemObj.transform, info);
            // Each slot's click is bound to OnClickVehicleSlot with the slot itself as the
            // argument.
            RegisterEvent(itemObj);

            //첫번째 탈것을 기본 선택
            if (!isSelected)
            {
                // Only the first created slot is drawn into the status panel, buttons and model
                // view, and its id becomes the selection.
                view.OpenVehicleVeiw(info);
                UpdateVehicleStatus(itemObj.transform, info);
                UpdateButtonState(info);
                selectVehicleID = info.id;
                isSelected = true;
            }
        }

        // Enabling and repositioning the grid lays out all slots added above in a single pass.
        grid.enabled = true;
        grid.Reposition();
    }

    public void CloseVehicle()
    {
        // Differs from Close only in this first call. OpenStore uses this path.
        SupportManager.instance.CloseUI(0);
        view.CloseVehicleView();
        SupportManager.instance.CloseVehicle();
        if (levelupPanel != null)
        {
            Object.Destroy(levelupPanel);
        }
        // Destroy is deferred to the end of the frame, so the code that follows in the caller
        // still runs.
        Object.Destroy(transform.gameObject);
    }

    public void Close()
    {
        // This is the callback registered with SupportManager in Initialize.
        view.CloseVehicleView();
        SupportManager.instance.CloseVehicle();
        if (levelupPanel != null)
        {
            Object.Destroy(levelupPanel);
        }
        Object.Destroy(transform.gameObject);
    }

    /// <summary>
    /// Redraws every listed vehicle that has a slot. The status panel and buttons switch to a
    /// ridden vehicle, and the last ridden entry in the list wins; selectVehicleID is not changed.
    /// If none is ridden, only the ride button text is reset.
    /// </summary>
    public void UpdateAllItem(List<VehicleInfo> _infos)
    {
        bool isRide = false;
        Transform item = null;
        for (int i = 0; i < _infos.Count; i++)
        {
            item = scrollViewParent.Find(_infos[i].id.ToString());
            if (item == null)
            {
                continue;
            }

            UpdateVehicleItem(item, _infos[i]);
            if (_infos[i].isRide)
            {
                isRide = true;
                UpdateVehicleStatus(item, _infos[i]);
                UpdateButtonState(_infos[i]);
            }
        }

        if (!isRide)
        {
            UpdateLabel(btn_Ride.transform.Find("lbl_Text"), CommonMethod.GetLocalText("IDS_Vehicle_Riding"));
        }
    }

    /// <summary>
    /// When _itemNameChange is set the slot is renamed to the new ID and selected under it, so later
    /// Find calls by ID, including the reselect below, locate it under its new ID.
    /// </summary>
    public void UpdateItem(int _itemID, VehicleInfo _info, bool _itemNameChange = false)
    {
        Transform item = scrollViewParent.Find(_itemID.ToString());
        if (item == null)
        {
            return;
        }

        if (_itemNameChange)
        {
            item.name = _info.id.ToString();
            selectVehicleID = _info.id;
        }

        // The status and buttons drawn here from _info are drawn again by the OnClickVehicleItem
        // call below, which uses the manager's data for selectVehicleID.
        UpdateVehicleStatus(item, _info);
        UpdateVehicleItem(item, _info);
        UpdateButtonState(_info);

        UI_TopMenu topMenu = transform.Find("Panel_TopMenu").GetComponent<UI_TopMenu>();
        // Refreshes the top menu's goods display after the change.
        topMenu.UpdateGoods();

        OnClickVehicleItem(transform.Find(string.Format("VehicleList/Grid/{0}", _info.id)));
    }

    /// <summary>
    /// Redraws only the slot; the status panel and buttons are left as they are.
    /// </summary>
    public void UpdateItemState(int _itemID, VehicleInfo _info)
    {
        Transform item = scrollViewParent.Find(_itemID.ToString());
        if (item == null)
        {
            return;
        }
        UpdateVehicleItem(item, _info);
    }

    /// <summary>
    /// A vehicle that is not yet summoned shows only the Summon button, and a summoned one shows
    /// Level Up and Ride. The ride label reads "cancel" while the vehicle is ridden.
    /// </summary>
    private void UpdateButtonState(VehicleInfo _info)
    {
        btn_Summon.gameObject.SetActive(!_info.summon);
        btn_LevelUp.gameObject.SetActive(_info.summon);
        btn_Ride.gameObject.SetActive(_info.summon);

        string rideText = "IDS_Vehicle_Riding";
        if (_info.isRide)
        {
            rideText = "IDS_Vehicle_Cancel";
        }
        UpdateLabel(btn_Ride.transform.Find("lbl_Text"), CommonMethod.GetLocalText(rideText));

        string spriteName = string.Empty;
        string levelUpText = string.Empty;
        string numberText = string.Empty;
        bool isMax = false;

        // At the level limit the button offers an upgrade paid with upgradeItemID. If that item
        // has no table row, the vehicle is treated as maxed out. For example, at level 10 with
        // limit 10 and a known upgrade item, the label shows "Upgrade" and "owned /
        // upgradeItemCount".
        if (_info.level >= _info.levelLimite)
        {
            TableDataMaterialItem upgradeItem = TableManager.instance.tableMaterialItem.GetData((int)_info.upgradeItemID);
            if (upgradeItem != null)
            {
                spriteName = upgradeItem.spriteName;
                levelUpText = "IDS_Vehicle_Upgrade";
                // GetLevelUpCost follows the same branch, so the count shown matches the item
                // whose icon is shown.
                numberText = string.Format("{0} / {1}", GameItem.instance.GetItemCount(ProductType.MaterialItem, (int)_info.upgradeItemID, true, true), GetLevelUpCost(_info));
            }
            else
            {
                isMax = true;
            }
        }
        else
        {
            levelUpText = "IDS_LevelUp_Msg_LevelUp";
            TableDataVehicleStatus<int> statusData = TableManager.instance.tableDataVehicleStatus.GetData(_info.id, _info.level);
            if (statusData == null)
            {
                // If there is no status row for this id and level, the method leaves the level-up
                // icon and the summon material label as they were.
                return;
            }
            TableDataMaterialItem levelUpItem = TableManager.instance.tableMaterialItem.GetData(statusData.levelupItemID);
            spriteName = levelUpItem.spriteName;
            numberText = string.Format("{0} / {1}", GameItem.instance.GetItemCount(ProductType.MaterialItem, statusData.levelupItemID, true, true), GetLevelUpCost(_info));
        }

        Transform icon = transform.Find("Buttons/btn_LevelUp/Icon");
        if (isMax)
        {
            UpdateLabel(transform.Find("Buttons/btn_LevelUp/lbl_Text"), CommonMethod.GetLocalText("IDS_Skill_Level_MAX"));
            icon.gameObject.SetActive(false);
            // On max, the summon material label below is not updated either.
            return;
        }

        icon.gameObject.SetActive(true);
        CommonMethod.SetSprite(btn_LevelUp.transform.Find("Icon/spt_Icon").GetComponent<UISprite>(), spriteName);
        UpdateLabel(btn_LevelUp.transform.Find("lbl_Text"), CommonMethod.GetLocalText(levelUpText));
        UpdateLabel(btn_LevelUp.transform.Find("Icon/lbl_NumberText"), numberText);

        // The summon material count is written even when the Summon button is hidden, shown as
        // "owned/required".
        int haveCount = GameItem.instance.GetItemCount(ProductType.MaterialItem, (int)_info.unlockItemID, true, true);
        UpdateLabel(btn_Summon.transform.Find("Material/lbl_Number"), string.Format("{0}/{1}", haveCount, GetSummonCost(_info.id).ToString()));

        TableDataMaterialItem unlockItem = TableManager.instance.tableMaterialItem.GetData((int)_info.unlockItemID);
        if (unlockItem != null)
        {
            CommonMethod.SetSprite(btn_Summon.transform.Find("Material/spt_Icon").GetComponent<UISprite>(), unlockItem.spriteName);
        }
    }

    /// <summary>
    /// Private slot-visibility overload, called by UpdateVehicleItem. The public
    /// UpdateItemState(int, VehicleInfo) reaches it through UpdateVehicleItem.
    /// </summary>
    private void UpdateItemState(Transform _item, VehicleInfo _info)
    {
        _item.Find("Lock").gameObject.SetActive(!_info.summon);
        _item.Find("spt_Frame").gameObject.SetActive(_info.summon);
        _item.Find("VehicleIcon/spt_RideFlag").gameObject.SetActive(_info.summon);
        _item.Find("VehicleIcon/Level").gameObject.SetActive(_info.summon);
        _item.Find("VehicleIcon/spt_Grade").gameObject.SetActive(_info.summon);
        _item.Find("VehicleUnloadDesc").gameObject.SetActive(_info.summon);

        //미소환 상태면 소환 가능 여부 표시
        if (!_info.summon)
        {
            // Callable once the local player's level is at least unlockLevel. The label color and
            // text change to match.
            bool isCallable = CommonMethod.GetLocalPlayerLevel() >= _info.unlockLevel;
            Color textColor = isCallable ? new Color(0.29411766f, 1f, 0.39215687f) : new Color(1f, 0.09803922f, 0.09803922f);
            UILabel label = _item.Find("Lock/lbl_Text").GetComponent<UILabel>();
            label.text = isCallable ? CommonMethod.GetLocalText("IDS_Vehicle_Callable") : CommonMethod.GetLocalText("IDS_Vehicle_Condition_Lv", new string[] { _info.unlockLevel.ToString() });
            label.color = textColor;
        }
    }

    /// <summary>
    /// At or above the level limit the cost is the upgrade item count; otherwise it is the status
    /// row's level-up count. It is 0 when no row exists.
    /// </summary>
    private int GetLevelUpCost(VehicleInfo _info)
    {
        int cost = 0;
        if (_info.level >= _info.levelLimite)
        {
            cost = _info.upgradeItemCount;
        }
        else
        {
            TableDataVehicleStatus<int> statusData = TableManager.instance.tableDataVehicleStatus.GetData(_info.id, _info.level);
            if (statusData == null)
            {
                return 0;
            }
            cost = statusData.levelupItemCount;
        }
        return cost;
    }

    /// <summary>
    /// Returns the table row's unlock item count, or 0 when the id has no row.
    /// </summary>
    private int GetSummonCost(int _id)
    {
        int cost = 0;
        TableDataVehicleInfo vehicleData = TableManager.instance.tableDataVehicleInfo.GetData(_id);
        if (vehicleData == null)
        {
            return 0;
        }
        cost = vehicleData.unlockItemCount;
        return cost;
    }

    private void OpenStore()
    {
        // Closes this whole screen before opening the shop. Table command 7's first parameter is
        // stored as the shop category first.
        CloseVehicle();
        TableDataSystemClientCommand command = TableManager.instance.tableDataSystemClientCommand.GetData(7);
        if (command != null)
        {
            CommonMethod.showshopcategory = command.listParams[0];
        }
        SupportManager.instance.OpenShop();
    }

    private void UpdateVehicleItem(Transform _item, VehicleInfo _info)
    {
        UpdateItemState(_item, _info);
        UpdateLabel(_item.Find("VehicleName/lbl_VehicleName"), _info.name);
        UpdateLabel(_item.Find("VehicleIcon/Level/lbl_Level"), string.Format("{0}/{1}", _info.level.ToString(), _info.levelLimite.ToString()));

        // [n1] becomes the current grade and [n2] the group's maximum grade. If the group is not
        // in dic_VehicleGroup, [n2] stays in the text.
        string gradeText = CommonMethod.GetLocalText("IDS_Vehicle_Upgrade_Grade");
        gradeText = gradeText.Replace("[n1]", _info.grade.ToString());
        TableDataVehicleInfo maxGradeInfo = GetMaxGradeVehicleInfo(_info.id);
        if (maxGradeInfo != null)
        {
            gradeText = gradeText.Replace("[n2]", maxGradeInfo.grade.ToString());
        }
        UpdateLabel(_item.Find("VehicleGrade/lbl_text"), gradeText);

        CommonMethod.SetSprite(_item.Find("VehicleIcon/spt_Icon").GetComponent<UISprite>(), _info.spriteName);
        // For example, grade 3 gives "item_tag_grade_large_0A". A grade outside 0–5 gives an empty
        // suffix.
        UpdateSprite(_item.Find("VehicleIcon/spt_Grade"), string.Format("item_tag_grade_large_0{0}", GetGrade(_info.grade)));

        Transform rideFlag = _item.Find("VehicleIcon/spt_RideFlag");
        if (_info.isRide)
        {
            rideFlag.gameObject.SetActive(true);
            UpdateLabel(_item.Find("VehicleIcon/spt_RideFlag/lbl_RideFlagText"), CommonMethod.GetLocalText("IDS_Vehicle_Tag"));
        }
        else
        {
            rideFlag.gameObject.SetActive(false);
        }

        // The slot's Equipment node is always hidden here.
        _item.Find("Equipment").gameObject.SetActive(false);

        if (_info.summon)
        {
            // unloadStatusRate is divided by 100 and formatted with at most two decimals. The
            // description is written only for summoned vehicles.
            string unloadDesc = CommonMethod.GetLocalText("IDS_Vehicle_Unload_Decs").Replace("[n1]", string.Format("{0:0.##}", _info.unloadStatusRate / 100));
            UpdateLabel(_item.Find("VehicleUnloadDesc/lbl_Desc"), unloadDesc);
        }
    }

    /// <summary>
    /// Writes the screen-level status panel; the slot argument is not read. lst_status must hold at
    /// least six entries, in order: attack, critical chance, critical damage, defence, HP and
    /// attack speed.
    /// </summary>
    private void UpdateVehicleStatus(Transform _item, VehicleInfo _info)
    {
        CommonMethod.UpdateGameObjectVisible(transform, "Name/lbl_Name", false);
        UpdateLabel(transform.Find("Status/Level/lbl_Number"), string.Format("{0} / {1}", _info.level, _info.levelLimite));
        // Move speed is shown as a percentage as-is, unlike the entries below that are divided by
        // 100 first.
        UpdateLabel(transform.Find("Status/MoveSpeed/lbl_Number"), string.Format("{0:0.###}%", _info.moveSpeed));
        UpdateLabel(transform.Find("Status/Attack/lbl_Number"), _info.lst_status[0].value.ToString());
        // Percent entries are stored times 100, so a value of 1250 shows as "12.5%".
        UpdateLabel(transform.Find("Status/Critical/lbl_Number"), string.Format("{0:0.###}%", _info.lst_status[1].value / 100f));
        UpdateLabel(transform.Find("Status/CriticalDamage/lbl_Number"), string.Format("{0:0.###}%", _info.lst_status[2].value / 100f));
        UpdateLabel(transform.Find("Status/Defence/lbl_Number"), _info.lst_status[3].value.ToString());
        UpdateLabel(transform.Find("Status/HealthPoint/lbl_Number"), _info.lst_status[4].value.ToString());
        UpdateLabel(transform.Find("Status/AttackSpeed/lbl_Number"), string.Format("{0:0.###}%", _info.lst_status[5].value / 100f));
    }

    /// <summary>
    /// Tolerates a missing node or missing UILabel by logging a warning, so a layout change only
    /// skips that label.
    /// </summary>
    private void UpdateLabel(Transform _target, string _text)
    {
        if (_target == null)
        {
            Debug.LogWarning("UpdateLabel. Target Is Null");
            return;
        }

        UILabel label = _target.GetComponent<UILabel>();
        if (label == null)
        {
            Debug.LogWarning("Not Found Target UILabel." + _target.name);
            return;
        }
        label.text = _text;
    }

    /// <summary>
    /// A null target is ignored.
    /// </summary>
    private void UpdateSprite(Transform _target, string _spriteName)
    {
        if (_target == null)
        {
            return;
        }
        UISprite sprite = _target.GetComponent<UISprite>();
        sprite.spriteName = _spriteName;
    }

    private void UpdateSelectFrame(Vector3 _pos)
    {
        // Moves the frame in world space onto the clicked slot's position.
        Transform selectFrame = transform.Find("VehicleList/spt_selectFrame");
        if (selectFrame == null)
        {
            return;
        }
        selectFrame.position = _pos;
    }

    /// <summary>
    /// Maps grade 0–5 to D, C, B, A, S and SS; any other value gives an empty string.
    /// </summary>
    private string GetGrade(int _grade)
    {
        string grade = string.Empty;
        switch (_grade)
        {
            case 0:
                grade = "D";
                break;
            case 1:
                grade = "C";
                break;
            case 2:
                grade = "B";
                break;
            case 3:
                grade = "A";
                break;
            case 4:
                grade = "S";
                break;
            case 5:
                grade = "SS";
                break;
        }
        return grade;
    }

    public void LevelUp(int _id, int _newLevel)
    {
        // A new level-up's panel takes the place of the last one's, and of its auto-close timer.
        OnClickLevelUpPanel();
        StopCoroutine("AutoCloseLevelupPanel");
        // The coroutine is started and stopped by name, which is what lets the StopCoroutine above
        // cancel an earlier timer.
        levelupPanel = Object.Instantiate<GameObject>(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/Panel_Vehicle_LevelUp", false, false) as GameObject);
        if (levelupPanel == null)
        {
            return;
        }

        Transform panel = levelupPanel.transform;
        panel.parent = transform;
        panel.localPosition = Vector3.zero;
        panel.localScale = Vector3.one;
        UpdateLabel(panel.Find("lbl_Level"), _newLevel.ToString());

        if (GlobalUtil.GetVehicleManager() != null)
        {
            // GetAddStatus must return at least six gains, in the same order as lst_status. A zero
            // gain hides that row's up-arrow sprite.
            List<float> addStatus = GlobalUtil.GetVehicleManager().GetAddStatus(_id, _newLevel);
            SetLevelUpValue(panel, "Group_Ability/Attack", "IDS_VisibleUI_AtkPower", addStatus[0].ToString(), addStatus[0] == 0f);
            SetLevelUpValue(panel, "Group_Ability/Critical", "IDS_VisibleUI_CriProb", string.Format("{0:0.###}%", addStatus[1] / 100f), addStatus[1] == 0f);
            SetLevelUpValue(panel, "Group_Ability/CriticalDamage", "IDS_Status_CriDmg", string.Format("{0:0.###}%", addStatus[2] / 100f), addStatus[2] == 0f);
            SetLevelUpValue(panel, "Group_Ability/Defence", "IDS_VisibleUI_DefPower", addStatus[3].ToString(), addStatus[3] == 0f);
            SetLevelUpValue(panel, "Group_Ability/Health", "IDS_VisibleUI_HP", addStatus[4].ToString(), addStatus[4] == 0f);
            SetLevelUpValue(panel, "Group_Ability/AttackSpeed", "IDS_VisibleUI_AtkSpd", string.Format("{0:0.###}%", addStatus[5] / 100f), addStatus[5] == 0f);
        }

        UIButton panelButton = levelupPanel.GetComponent<UIButton>();
        if (panelButton != null)
        {
            // The delegate resolves the method by its name string, so renaming OnClickLevelUpPanel
            // breaks the panel click.
            panelButton.onClick.Add(new EventDelegate(this, "OnClickLevelUpPanel"));
        }
        // The panel closes itself after 2.5 seconds unless it is clicked first.
        StartCoroutine("AutoCloseLevelupPanel");
    }

    private void SetLevelUpValue(Transform _target, string _path, string _localize, string _value, bool _zero)
    {
        UpdateLabel(_target.Find(string.Format("{0}/{1}", _path, "lbl_Status_Text")), CommonMethod.GetLocalText(_localize));
        UpdateLabel(_target.Find(string.Format("{0}/{1}", _path, "lbl_Status_Number")), _value);

        // The up-arrow node is optional; when it is absent, only the two labels are set.
        Transform statusUp = _target.Find(string.Format("{0}/{1}", _path, "spt_StatusUp"));
        if (statusUp == null)
        {
            return;
        }
        statusUp.gameObject.SetActive(!_zero);
    }

    IEnumerator AutoCloseLevelupPanel()
    {
        yield return new WaitForSeconds(2.5f);
        OnClickLevelUpPanel();
    }

    public void Change()
    {
        // Plays the "confirm" state on the current model, if it has an Animator.
        GameObject model = view.GetCurrentModel();
        if (model == null)
        {
            return;
        }
        Animator animator = model.GetComponent<Animator>();
        if (animator == null)
        {
            return;
        }
        animator.Play("confirm");
    }

    //패킷 중복 전송 방지용
    IEnumerator WaitSendPacket()
    {
        // Only OnClick_LevelUp checks this flag. Summon and ride clicks are not throttled.
        IsSendPacket = true;
        yield return new WaitForSeconds(1f);
        IsSendPacket = false;
    }

    /// <summary>
    /// Previews the selected vehicle's group at its maximum grade and that row's level limit. It
    /// shows the preview's stats and model. Only when isChangeButtonState is true are the buttons
    /// and selection frame also switched to the preview.
    /// </summary>
    private void UpdateMaxStatus(bool isChangeButtonState)
    {
        if (selectVehicleID <= 0)
        {
            return;
        }

        Transform item = scrollViewParent.Find(selectVehicleID.ToString());
        if (item == null)
        {
            return;
        }

        TableDataVehicleInfo maxGradeInfo = GetMaxGradeVehicleInfo(selectVehicleID);
        if (maxGradeInfo == null)
        {
            return;
        }

        // A returned id of 0 means no preview could be built, and nothing on screen changes.
        VehicleInfo maxInfo = GlobalUtil.GetVehicleManager().CreateVehicleInfo(maxGradeInfo, maxGradeInfo.levelLimite, false);
        if (maxInfo.id != 0)
        {
            UpdateVehicleStatus(item, maxInfo);
            if (isChangeButtonState)
            {
                UpdateButtonState(maxInfo);
                UpdateSelectFrame(item.position);
            }

            view.CloseVehicleView();
            view.OpenVehicleVeiw(maxInfo);

            GameObject model = view.GetCurrentModel();
            if (model == null)
            {
                return;
            }
            Animator animator = model.GetComponent<Animator>();
            if (animator == null)
            {
                return;
            }
            animator.Play("select");
        }
    }

    private TableDataVehicleInfo GetMaxGradeVehicleInfo(int vehicleId)
    {
        TableDataVehicleInfo maxGradeInfo = null;
        // Rounds down to a multiple of 1000; for example 12034 becomes 12000. This only finds a
        // group when the table's groupID uses that same rounding.
        int groupID = vehicleId - vehicleId % 1000;
        if (dic_VehicleGroup.ContainsKey(groupID))
        {
            List<int> group = dic_VehicleGroup[groupID];
            // The last row in table order for the group is treated as its maximum grade.
            int lastID = group[group.Count - 1];
            maxGradeInfo = TableManager.instance.tableDataVehicleInfo.GetData(lastID);
        }
        return maxGradeInfo;
    }

    public void OnClick_Summon()
    {
        TableDataVehicleInfo vehicleData = TableManager.instance.tableDataVehicleInfo.GetData(selectVehicleID);
        if (vehicleData == null)
        {
            return;
        }

        int haveCount = GameItem.instance.GetItemCount(ProductType.MaterialItem, vehicleData.unlockItemID, true, true);
        // When materials are short, a popup offers the shop through OpenStore. In that case no
        // packet is sent.
        if (haveCount < vehicleData.unlockItemCount)
        {
            CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Enchant_WanningMsg_02").Replace("[n]", GameItem.instance.GetItemName(ProductType.MaterialItem, vehicleData.unlockItemID)), CommonMethod.GetLocalText("IDS_Shop_Move_Button_01"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), new UICommonEvent.OnClickConfirm(OpenStore), null, eTitlePopupTwoBtn_Type.DEFAULT);
            return;
        }

        // Sends the summon request with the selected id cast to uint.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Vehicle_Summon(MMO.WorldMap_CM_Protocol.CM_VEHICLE_SUMMON, (uint)selectVehicleID));
    }

    public void OnClick_LevelUp()
    {
        if (IsSendPacket)
        {
            return;
        }

        VehicleInfo info = CommonMethod.GetVehicleInfo(selectVehicleID);
        if (info.id == 0)
        {
            return;
        }

        VehicleManager vehicleManager = GlobalUtil.GetVehicleManager();
        if (vehicleManager == null)
        {
            return;
        }

        // The cost comes from the vehicle manager, not from GetLevelUpCost, so the check here and
        // the number on the button can come from different sources.
        int costItemID = vehicleManager.GetLevelUpCostID(info.id, info.level);
        int cost = vehicleManager.GetLEvelUpCost(info.id, info.level);
        int haveCount = GameItem.instance.GetItemCount(ProductType.MaterialItem, costItemID, true, true);
        if (haveCount < cost)
        {
            TableDataMaterialItem costItem = TableManager.instance.tableMaterialItem.GetData(costItemID);
            string message = CommonMethod.GetLocalText("IDS_Notice_growth_shortage").Replace("[n]", CommonMethod.GetLocalText(costItem.name_kor));
            CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), message, CommonMethod.GetLocalText("SysMsg_Yes"), CommonMethod.GetLocalText("SysMsg_No"), new UICommonEvent.OnClickConfirm(OpenStore), null, eTitlePopupTwoBtn_Type.DEFAULT);
            return;
        }

        // At the level limit an upgrade is requested instead of a level-up. Both requests use
        // info.idx and start the one-second lock.
        if (info.level >= info.levelLimite)
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Vehicle_Upgrade(MMO.WorldMap_CM_Protocol.CM_VEHICLE_UPGRADE, info.idx));
            StartCoroutine(WaitSendPacket());
        }
        else
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Vehicle_LevelUp(MMO.WorldMap_CM_Protocol.CM_VEHICLE_LEVELUP, info.idx));
            StartCoroutine(WaitSendPacket());
        }
    }

    public void OnClick_Ride()
    {
        VehicleInfo info = CommonMethod.GetVehicleInfo(selectVehicleID);
        if (info.id == 0)
        {
            return;
        }
        // The same packet is sent whether or not the vehicle is ridden; here only the button label
        // differs between the two states.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Vehicle_Change(MMO.WorldMap_CM_Protocol.CM_VEHICLE_CHANGE, info.idx));
    }

    /// <summary>
    /// The data shown comes from selectVehicleID, not from _target. _target only gives the
    /// selection frame its position, so callers set selectVehicleID first.
    /// </summary>
    public void OnClickVehicleItem(Transform _target)
    {
        if (GlobalUtil.GetVehicleManager() == null)
        {
            return;
        }

        VehicleInfo info = GlobalUtil.GetVehicleManager().GetVehicleInfo(selectVehicleID);
        UpdateVehicleStatus(_target, info);
        UpdateButtonState(info);
        view.CloseVehicleView();
        view.OpenVehicleVeiw(info);
        UpdateSelectFrame(_target.position);

        GameObject model = view.GetCurrentModel();
        if (model == null)
        {
            return;
        }
        Animator animator = model.GetComponent<Animator>();
        if (animator == null)
        {
            return;
        }
        animator.Play("select");
    }

    public void OnClickVehicleSlot(Transform target)
    {
        string targetName = target.name;
        // Slot names are the vehicle ids set in CreateItemList, so the name parses back into the
        // id.
        selectVehicleID = int.Parse(targetName);
        if (isShowMaxStatus)
        {
            UpdateMaxStatus(true);
        }
        else
        {
            OnClickVehicleItem(target);
        }
    }

    public void OnClickLevelUpPanel()
    {
        if (levelupPanel == null)
        {
            return;
        }
        // Destroy takes effect at the end of the frame. LevelUp calls this before it creates a
        // replacement panel.
        Object.Destroy(levelupPanel);
    }

    public void OnClick_ShowMaxStatus()
    {
        if (!isShowMaxStatus)
        {
            // Entering preview mode leaves the buttons on the owned vehicle (false), and the flag
            // is set after the preview is drawn.
            UpdateLabel(transform.Find("Buttons/btn_ShowMaxStatus/lbl_Text"), CommonMethod.GetLocalText("IDS_Ingame_Btn_ToLobby"));
            UpdateMaxStatus(false);
            isShowMaxStatus = true;
        }
        else
        {
            UpdateLabel(transform.Find("Buttons/btn_ShowMaxStatus/lbl_Text"), CommonMethod.GetLocalText("IDS_Vehicle_Display_MaxGrade"));
            // Leaving preview mode redraws the owned vehicle for the current selection.
            OnClickVehicleItem(transform.Find(string.Format("VehicleList/Grid/{0}", selectVehicleID)));
            isShowMaxStatus = false;
        }
    }

    private void RegisterEvent(GameObject _obj)
    {
        UIEventTrigger trigger = _obj.GetComponent<UIEventTrigger>();
        if (trigger == null)
        {
            return;
        }

        // Binds the slot's own transform as the single Transform argument, so each slot reports
        // itself when clicked.
        EventDelegate clickEvent = new EventDelegate(this, "OnClickVehicleSlot");
        clickEvent.parameters[0] = new EventDelegate.Parameter();
        clickEvent.parameters[0].obj = _obj.transform;
        clickEvent.parameters[0].expectedType = typeof(Transform);
        trigger.onClick.Add(clickEvent);
    }
}
