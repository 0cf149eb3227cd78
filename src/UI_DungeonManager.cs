/*
 * Coordinates the dungeon UI panels from one scene-wide instance. In Awake it finds child panels
 * by exact name and caches their components. In Start it builds two lists: objects to hide when
 * the player dies and objects to hide when a result arrives, and it also locates the world map's
 * bottom-right control panel. Other code calls the public methods to switch the boss gauge state
 * and to forward shield, contribution and seal-stone updates to the cached panels. On success or
 * failure it hides the result list and runs ActiveResult, which ends watch mode and opens a
 * victory or defeat popup six seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMO;

public class UI_DungeonManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. If a second instance wakes, it overwrites this
    /// reference.
    /// </summary>
    public static UI_DungeonManager instance = null;

    public UI_Dungeon_Tooltip ui_dungeon_tooltip
    {
        get;
        set;
    }
    public UI_Dungeon_AddMission ui_addMission
    {
        get;
        set;
    }
    public UI_Dungeon_WatchMode ui_watchMode
    {
        get;
        set;
    }
    public UI_Dungeon_Tooltip ui_appearType
    {
        get;
        set;
    }
    public UI_Dungeon_Result ui_result
    {
        get;
        set;
    }
    public UI_Dungeon_RechargeShield ui_rechargeShield
    {
        get;
        set;
    }
    public UI_Dungeon_Contribution ui_contribution
    {
        get;
        set;
    }
    public UI_Dungeon_ViewSealStone ui_viewSealStone
    {
        get;
        set;
    }
    public UI_Dungeon_Timer ui_shield_timer
    {
        get;
        set;
    }

    /// <summary>
    /// Found under the world map in Start. It is hidden by moving it off screen, never by
    /// deactivating it.
    /// </summary>
    GameObject UI_ControllPanel;
    GameObject obj_joystick;
    public uint boss_object_id
    {
        get;
        set;
    }

    bool isInit;

    public bool isWatch
    {
        get;
        set;
    }
    public bool isDungeonClear
    {
        get;
        set;
    }
    /// <summary>
    /// Filled in Start and toggled by SetDungeonDie. Entries that have since been destroyed compare
    /// equal to null and are skipped.
    /// </summary>
    List<GameObject> list_die_disableUI = new List<GameObject>();
    /// <summary>
    /// Filled in Start and switched off by ActivateResultDisableUI. ResetDungeonResult switches
    /// them back on.
    /// </summary>
    List<GameObject> list_result_disableUI = new List<GameObject>();
    /// <summary>
    /// The control panel's local position captured at registration, so that ShowControllPanel(true)
    /// can put the panel back exactly where it was.
    /// </summary>
    Vector3 orgControllButtonsPos;

    /// <summary>
    /// Set only by SwitchAddMission and SwitchShieldGauge.
    /// </summary>
    public BossUIGaugeState bossUI_State
    {
        get;
        set;
    }

    /// <summary>
    /// The isInit guard makes the child lookup run once per component. Because Awake precedes
    /// Start, the panel properties are already filled when Start copies them into the result list.
    /// </summary>
    void Awake()
    {
        instance = this;
        if(!isInit) {
            InitObjectLink();
        }
        isDungeonClear = false;
    }


    /// <summary>
    /// If UI_WorldMap.instance is null at this point, both lists stay empty and the control panel
    /// stays null. Death, result and panel toggling then affect nothing through them.
    /// </summary>
    void Start()
    {
        RegistDisableUI_Die();
        RegistDisableUI_Result();
        RegistControllPanelUI();
    }

    void OnDestroy()
    {
        instance = null;
    }

    void RegistDisableUI_Die()
    {
        if (UI_WorldMap.instance != null) {
            if (list_die_disableUI != null) {
                // The list is cleared first, so calling this again does not add the same object
                // twice.
                list_die_disableUI.Clear();
            }

            Transform t_umj = UI_WorldMap.instance.transform.Find("_UMJmanager");
            if (t_umj != null) {
                list_die_disableUI.Add(t_umj.gameObject);
            }
        }
    }
    void RegistDisableUI_Result()
    {
        if (UI_WorldMap.instance != null) {
            if (list_result_disableUI != null) {
                list_result_disableUI.Clear();
            }
            // Only panels that InitObjectLink actually found are added. UI_DungeonInfo is captured
            // as it exists at Start; an instance that appears later is not included.
            if (ui_addMission != null)
                list_result_disableUI.Add(ui_addMission.gameObject);
            if (ui_contribution != null)
                list_result_disableUI.Add(ui_contribution.gameObject);
            if (UI_DungeonInfo.instance != null)
                list_result_disableUI.Add(UI_DungeonInfo.instance.gameObject);
            if(ui_viewSealStone != null)
                list_result_disableUI.Add(ui_viewSealStone.gameObject);
            if (ui_dungeon_tooltip != null)
                list_result_disableUI.Add(ui_dungeon_tooltip.gameObject);
            if (ui_watchMode != null)
                list_result_disableUI.Add(ui_watchMode.gameObject);
            if (ui_appearType != null)
                list_result_disableUI.Add(ui_appearType.gameObject);
            if (ui_rechargeShield != null)
                list_result_disableUI.Add(ui_rechargeShield.gameObject);
            if (ui_shield_timer != null)
                list_result_disableUI.Add(ui_shield_timer.gameObject);
        }
    }
    //우측 하단의 조이스틱, 스킬버튼제어용 오브젝트 이름을 찾아(ID가 없어서 이름으로) 등록한다!
    void RegistControllPanelUI()
    {
        if (UI_WorldMap.instance != null) {
            Transform t_UI_ControllPanel = UI_WorldMap.instance.transform.Find("UI/Common/Bottom_Right");
            if (t_UI_ControllPanel != null) {
                UI_ControllPanel = t_UI_ControllPanel.gameObject;
                orgControllButtonsPos = UI_ControllPanel.transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Find looks for these exact child names under this object. A missing child leaves its
    /// property null, and every forwarding method checks for that null. ui_dungeon_tooltip is not
    /// looked up here, so it stays null unless something outside assigns it.
    /// </summary>
    void InitObjectLink()
    {
        Transform t_watchMode = this.transform.Find("Dungeon_WatchMode");
        if (t_watchMode != null) {
            this.ui_watchMode = t_watchMode.GetComponent<UI_Dungeon_WatchMode>();
        }

        Transform t_addMission = this.transform.Find("Dungeon_AddMisson");
        if (t_addMission != null) {
            this.ui_addMission = t_addMission.GetComponent<UI_Dungeon_AddMission>();
        }

        Transform t_appearType = this.transform.Find("System_Tooltip");
        if (t_appearType != null) {
            this.ui_appearType = t_appearType.GetComponent<UI_Dungeon_Tooltip>();
        }

        Transform t_result = this.transform.Find("Dungeon_Result");
        if (t_result != null) {
            this.ui_result = t_result.GetComponent<UI_Dungeon_Result>();
        }

        Transform t_rechargeShield = this.transform.Find("Dungeon_BossShield");
        if(t_rechargeShield != null) {
            this.ui_rechargeShield = t_rechargeShield.GetComponent<UI_Dungeon_RechargeShield>();
        }
        Transform t_contribution = this.transform.Find("Dungeon_Contribution");
        if(t_contribution != null) {
            this.ui_contribution = t_contribution.GetComponent<UI_Dungeon_Contribution>();
        }
        Transform t_viewSealStone = this.transform.Find("Dungeon_ViewSealStone");
        if(t_viewSealStone != null) {
            this.ui_viewSealStone = t_viewSealStone.GetComponent<UI_Dungeon_ViewSealStone>();
        }
        Transform t_shield_timer = this.transform.Find("Dungeon_ShieldGimmickTimer");
        if(t_shield_timer != null) {
            this.ui_shield_timer = t_shield_timer.GetComponent<UI_Dungeon_Timer>();
        }

        if(UI_ControllPanel != null) {
            orgControllButtonsPos = UI_ControllPanel.transform.localPosition;
        }
        isInit = true;
    }

    /// <summary>
    /// Does nothing in the PRIVATELOBBY scene type. Otherwise it shows a two-button prompt with
    /// localized text: confirming sends the leave packet through SendFieldAccept, and cancelling
    /// runs the empty Send_LobbyCancel.
    /// </summary>
    public void OnClick_LeaveDungeon()
    {
        if(GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.PRIVATELOBBY) {
            return;
        }
        string str_out_dungeon_text_id = CommonMethod.GetLocalText("SysMsg_Dungeon_exit_not_Reward");
        CommonMethod.CreateEventOpenTooltip_TwoBtn(str_out_dungeon_text_id, SendFieldAccept, Send_LobbyCancel, string.Empty, string.Empty);
    }

    //제한시간이 지나거나 필드로 나가기를 선택 시 팝업 출력 (윈도우 오픈)
    public void ActiveResult(E_UIResultDungeon _messageType)
    {
        // The coroutine is started before the other steps, so the victory or defeat popup comes
        // six seconds after the call whatever happens below. FAIL takes only the shared steps and
        // adds nothing in the switch.
        StartCoroutine(ShowClearMessageTooltip(6.0f, _messageType));
        instance.isDungeonClear = true;
        instance.ActiveWatchMode(false);
        if(UI_Chatting.instance != null) {
            UI_Chatting.instance.StopChat_UI();
        }
        if(UI_WorldMap_SealStone.instance != null) {
            UI_WorldMap_SealStone.instance.ResetKillSealStone();
        }
        if(UI_WorldDie.instance != null) {
            UI_WorldDie.instance.Deactivate();
        }
        switch(_messageType) {
            case E_UIResultDungeon.SUCCESS:
            if(WorldMap_FieldManager.instance != null) {
                WorldMap_FieldManager.instance.ShowPlayerVictoryAction();
            }
            if(instance.ui_result != null) {
                instance.PlayDungeonResult();
            }
            break;
            case E_UIResultDungeon.FAIL:
            break;
        }

        // Runs for both outcomes, after the result UI has been set up.
        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    /// <summary>
    /// Unity stops this coroutine if the object is destroyed during the wait, and then no popup
    /// appears. The victory popup gets no callback. The defeat popup gets SendFieldAccept, so
    /// confirming it leaves the dungeon.
    /// </summary>
    IEnumerator ShowClearMessageTooltip(float _waitTime, E_UIResultDungeon _messageType)
    {
        yield return new WaitForSeconds(_waitTime);
        if(_messageType == E_UIResultDungeon.SUCCESS) {
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_CLEAR, false, false);
            CommonMethod.CreateEventOpenPopupVictory(null);
        } else if(_messageType == E_UIResultDungeon.FAIL) {
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_FAIL, false, false);
            CommonMethod.CreateEventOpenPopupDefeat(SendFieldAccept);
        }
    }

	public void DestroyDungeonManager()
	{
        Destroy(this.transform.gameObject);
    }

    /// <summary>
    /// The leave packet is sent only while a field manager exists. Otherwise nothing is sent and
    /// nothing is logged.
    /// </summary>
    public void SendFieldAccept()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Indun_Leave(WorldMap_CM_Protocol.FIELD_CM_INDUN_LEAVE));
            LogMgr.LogWarning(LogEnum.Default, "[던전에서 나가기] FIELD_CM_INDUN_LEAVE Send~~~");
        }
    }
    /// <summary>
    /// Given to the leave prompt as its cancel handler; cancelling changes nothing.
    /// </summary>
    public void Send_LobbyCancel()
    {
    }

    /// <summary>
    /// 유저가 죽었을 때 Disable 해줄 UI 제어
    /// </summary>
    public void SetDungeonDie(bool _isDie)
    {
        // Passing true hides every listed object, the local player's nickname and the control
        // panel. Passing false shows them again.
        if (list_die_disableUI == null)
            return;
        for (int i = 0; i < list_die_disableUI.Count; i++) {
            if (list_die_disableUI[i] == null)
                continue;
            list_die_disableUI[i].SetActive(!_isDie);
        }
        if(WorldMap_FieldManager.instance.GetLocalPlayerController() != null &&
            WorldMap_FieldManager.instance.GetLocalPlayerController().ui_nickName != null) {
            WorldMap_FieldManager.instance.GetLocalPlayerController().ui_nickName.SetActive(!_isDie);
        }
        ShowControllPanel(!_isDie);
    }

    /// <summary>
    /// Watch Mode에 나타나는 UI를 활성화시킨다.
    /// </summary>
	public void ActiveWatchMode(bool _active)
    {
        // The flag is recorded even when the watch-mode panel is missing.
        isWatch = _active;
        if (ui_watchMode != null)
        {
            ui_watchMode.ActiveWatchMode(_active);
        }
    }

    /// <summary>
    /// 보스의 실드 제거 후 부활까지 남은시간에 출력
    /// </summary>
    public void SwitchAddMission()
    {
        // This is the counterpart of SwitchShieldGauge. It turns off the HP bar image, opens the
        // add-mission panel and hides the shield gauge.
        bossUI_State = BossUIGaugeState.ADD_MISSION;
        if(UI_MonsterInfo_MMO.instance != null) {
            UI_MonsterInfo_MMO.instance.SetHpBar_Image(false);
        }
        if(ui_addMission != null) {
            ui_addMission.OpenUI();
        }
        if(ui_rechargeShield != null) {
            ui_rechargeShield.ShowShieldGauge(false);
        }
    }
    /// <summary>
    /// 추가 미션 대신 실드 게이지 출력
    /// </summary>
    public void SwitchShieldGauge()
    {
        // Reverses SwitchAddMission: it turns the HP bar image back on, closes the add-mission
        // panel and shows the shield gauge.
        bossUI_State = BossUIGaugeState.SHIELD_GAUGE;
        if(UI_MonsterInfo_MMO.instance != null) {
            UI_MonsterInfo_MMO.instance.SetHpBar_Image(true);
        }
        if(ui_addMission != null) {
            ui_addMission.CloseUI();
        }
        if(ui_rechargeShield != null) {
            ui_rechargeShield.ShowShieldGauge(true);
        }
    }
    public void OpenShieldTimer(uint _time)
    {
        if(ui_shield_timer != null) {
            ui_shield_timer.OpenUI(_time);
        }
    }
    public void CloseShieldTimer()
    {
        if(ui_shield_timer != null) {
            ui_shield_timer.CloseUI();
        }
    }

    /// <summary>
    /// 조이스틱, 스킬버튼 등 필드외 UI 끄기
    /// </summary>
    public void ShowControllPanel(bool _isShow)
    {
        // The panel stays active and only its local x changes. For example, an original position
        // of (200, -150, 0) becomes (10200, -150, 0) when hidden and (200, -150, 0) again when
        // shown.
        if(UI_ControllPanel == null) {
            return;
        }
        if(_isShow) {
            UI_ControllPanel.transform.localPosition = orgControllButtonsPos;
        }
        else {
            UI_ControllPanel.transform.localPosition = new Vector3(orgControllButtonsPos.x + 10000, orgControllButtonsPos.y, orgControllButtonsPos.z);
        }
    }
    public int GetCompleteAddMissionCount()
    {
        // Returns 0 when there is no add-mission panel, the same value as when no mission has been
        // completed.
        if(ui_addMission != null) {
            return ui_addMission.GetCompleteCount();
        }
        return 0;
    }
    public void SetUI_ShieldHp(int _cur, int _max)
    {
        if(ui_rechargeShield != null) {
            ui_rechargeShield.SetShieldHP(_cur, _max);
        }
    }
    public void InitContribution(int _index, long _member_key, int _value)
    {
        if(ui_contribution != null) {
            ui_contribution.InitContributionInfo(_index, _member_key, _value);
        }
    }
    public void SetContribution(long _member_key, int _value)
    {
        if(ui_contribution != null) {
            ui_contribution.SetContributionInfo(_member_key, _value);
        }
    }
    public void InitDungeonSuccess(Receive_Indun_Success _success)
    {
        // The order matters. The boss is marked dead and the world map's raid UI is hidden first.
        // The result panel is filled before ActiveResult, because ActiveResult calls
        // PlayDungeonResult on the success path.
        WorldMap_FieldManager.instance.monsterMgr.SetMonsterDie(boss_object_id);
        UI_WorldMap.instance.ActivateRaidDisableUIResult();
        if(ui_result != null) {
            ui_result.InitResult(_success);
        }
        ActivateResultDisableUI();
        ActiveResult(E_UIResultDungeon.SUCCESS);

    }
    public void InitDungeonFail()
    {
        // Auto play is stopped and the dungeon-loading flag is cleared before the defeat result is
        // shown.
        WorldMap_FieldManager.instance.GetLocalPlayerController().AutoStop();
        WorldMap_FieldManager.instance.IsLoadingDungeon = false;
        UI_WorldMap.instance.ActivateRaidDisableUIResult();
        ActivateResultDisableUI();
        ActiveResult(E_UIResultDungeon.FAIL);
    }
    public void ActivateResultDisableUI()
    {
        if(list_result_disableUI != null) {
            for(int i = 0; i < list_result_disableUI.Count; i++) {
                if(list_result_disableUI[i] == null)
                    continue;
                list_result_disableUI[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns every result-list object back on, undoing ActivateResultDisableUI.
    /// </summary>
    public void ResetDungeonResult()
    {
        if (list_result_disableUI != null)
        {
            for (int i = 0; i < list_result_disableUI.Count; i++)
            {
                if (list_result_disableUI[i] == null)
                    continue;
                list_result_disableUI[i].SetActive(true);
            }
        }
    }

    public void SetNewDungeonResult(Receive_Indun_Success_Private _success)
    {
        // Normal rewards and additional rewards are handled the same way. Each one becomes an
        // inventory entry and is also marked as a new item.
        for(int i = 0; i < _success.itemInfo.normalReward.Count; i++) {
            CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo((int)_success.itemInfo.normalReward[i].itemType,
                                                (long)_success.itemInfo.normalReward[i].itemDBIndex, (int)_success.itemInfo.normalReward[i].itemID, (int)_success.itemInfo.normalReward[i].itemAmount);
            if(itemInfo != null) {
                GameItem.instance.AddInventoryItemData(itemInfo, true);
                GameItem.instance.AddNewItem(itemInfo);
            }
        }
        for(int i = 0; i < _success.itemInfo.addReward.Count; i++) {
            CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo((int)_success.itemInfo.addReward[i].itemType,
                                                        (long)_success.itemInfo.addReward[i].itemDBIndex, (int)_success.itemInfo.addReward[i].itemID, (int)_success.itemInfo.addReward[i].itemAmount);
            if(itemInfo != null) {
                GameItem.instance.AddInventoryItemData(itemInfo, true);
                GameItem.instance.AddNewItem(itemInfo);
            }
        }

        //즉시 경험치 추가 레벨업 처리
        if(WorldMap_FieldManager.instance.CheckLocalPlayer(_success.itemInfo.objectID)) {
            if(UI_PanelEXP.instance != null) {
                int t_unit_id = WorldMap_FieldManager.instance.GetLocalPlayerController().unitData.unitId;
                // lst_levelExp is indexed by level minus one, so level must be at least 1. The
                // gauge shows experience within the current level. For example, level 5 with
                // totalExp 1200 and lst_levelExp[4] = 1000 gives 200.
                int level = (int)_success.itemInfo.level - 1;
                long accumExp = (long)_success.itemInfo.totalExp - TableManager.instance.lst_levelExp[level];
                UI_PanelEXP.instance.SetEXPGauge(accumExp, t_unit_id, (int)_success.itemInfo.level);
            }
            // Level, saved status and quest marks are updated only when the server reports a
            // level-up. The gauge is updated for every reward to the local player.
            if(_success.itemInfo.isLevelUp) {
                UI_UserInfo_mmo.instance.SetLevel((float)_success.itemInfo.level);
                SaveCharacterLevelInfo((int)_success.itemInfo.level, (long)_success.itemInfo.totalExp);
                //퀘스트 조건을 만족했을 경우 옐로우 마크 표시
                if(QuestGuideManager.instance != null) {
                    QuestGuideManager.instance.Refresh_LocalPlayerLevel((int)_success.itemInfo.level);
                }
            }
        }
    }

    public void SaveCharacterLevelInfo(int _level, long _exp)
    {
        //레벨
        CharacterStatus t_status = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();
        // NextLevelExp is read from table row 0 at the same level-minus-one index. If that row is
        // missing, NextLevelExp keeps its old value.
        TableDataLevelExp tData = TableManager.instance.tableLevelExp.GetData(0);
        if(tData != null) {
            t_status.NextLevelExp = tData.levelList[_level - 1];
        }
        // Uses the same within-level formula as SetNewDungeonResult. The status is then assigned
        // back to UserInfo.Character, so the new values are what that property holds afterwards.
        long t_accumExp = _exp - TableManager.instance.lst_levelExp[_level - 1];
        t_status.Exp = t_accumExp;
        t_status.Level = _level;
        t_status.TotalExp = _exp;
        NetworkData.UserInfo.instance.Character = t_status;

        //랭크 정보도 갱신
        if(WorldMap_FieldManager.instance != null) {
            WorldMap_PC_Controller t_localPC = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if(t_localPC != null) {
                t_localPC.SetLevel(_level);
            }
        }
    }

    //던전 클리어 시 UI
    public void PlayDungeonResult()
    {
        if(ui_result != null) {
            ui_result.Play();
        }
    }
    /// <summary>
    /// Only opens or closes the seal-stone view. The dungeon id is not used.
    /// </summary>
    public void InitActivateSealStone(int _dungeon_id, bool _isOpen)
    {
        if(ui_viewSealStone == null) {
            return;
        }
        if(_isOpen) {
            ui_viewSealStone.OpenUI();
        }
        else {
            ui_viewSealStone.CloseUI();
        }
    }
    public void AddActivateSealStone(uint _object_id, int _dungeon_id, int _gimmick_id)
    {
        if(ui_viewSealStone != null) {
            ui_viewSealStone.AddSealStone(_object_id, _dungeon_id, _gimmick_id);
        }
    }
    public void SetActivateSealStone_All(bool _isActivate)
    {
        if(ui_viewSealStone != null) {
            ui_viewSealStone.SetActivateSealStone_All(_isActivate);
        }
    }
    public void SetActivateSealStone(uint _object_id, bool _isActivate)
    {
        if(ui_viewSealStone != null) {
            ui_viewSealStone.SetActivateSealStone(_object_id, _isActivate);
        }
    }
    /// <summary>
    /// Returns true when any of the four switch ids in the dungeon's raid row is positive. A
    /// missing row returns false.
    /// </summary>
    public bool GetExistInStone(int _dungeon_id)
    {
        TableDataWorld_BossRaid tableData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeon_id);
        if(tableData == null) {
            return false;
        }
        if(tableData.switchID_1 > 0) {
            return true;
        }
        if(tableData.switchID_2 > 0) {
            return true;
        }
        if(tableData.switchID_3 > 0) {
            return true;
        }
        if(tableData.switchID_4 > 0) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only switchID_1 is examined. A tooltip appears only when that gimmick's type is
    /// "indunstone", and it is a purple tooltip with localized text shown for 10 seconds. A missing
    /// gimmick row exits silently.
    /// </summary>
    public void ShowDungeonDescTooltip(int _dungeon_id)
    {
        TableDataWorld_BossRaid tableData = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeon_id);
        if(tableData == null) {
            return;
        }
        if(tableData.switchID_1 != 0) {
            TableDataWorld_Gimmick gimmickData = TableManager.instance.tableDataWorldGimmick.GetData(tableData.switchID_1);
            if(gimmickData == null) {
                return;
            }
            if(gimmickData.gimmick_type == "indunstone") {
                CommonMethod.CreateEventOpenTooltip_Purple(CommonMethod.GetLocalText("IDS_Indun_Tip_01"), 10.0f);
            }
        }
    }
}
