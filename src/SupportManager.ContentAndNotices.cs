#define ENABLE_LOGS2

using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using MMO;

#if ENABLE_LOGS
using Debug = UnityEngine.Debug;
#else
#endif

public partial class SupportManager : MonoBehaviour
{
    public bool IsContent()
    {
        bool isCheck = false;
        string strPopupText = string.Empty;

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.ADEVENTURE:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("SysMsg_SingleDungeon_not_AnotherDungeon");
                break;
            case E_SceneType.SEALSTONE:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("SysMsg_SingleDungeon_not_AnotherDungeon");
                break;
            case E_SceneType.PERFORM:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("SysMsg_SingleDungeon_not_AnotherDungeon");
                break;
            case E_SceneType.INFERNO:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("SysMsg_SingleDungeon_not_AnotherDungeon");
                break;
            case E_SceneType.MUTU:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("SysMsg_SingleDungeon_not_AnotherDungeon");
                break;
            case E_SceneType.GUILDLOBBY:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("IDS_System_ContentsGuild");
                break;
        }

        switch (GlobalUtil.GetApplicationLoaded_SubSceneType())
        {
            case E_FIELDSCENE_SUBTYPE.MINE:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("IDS_System_ContentsMine");
                break;
            case E_FIELDSCENE_SUBTYPE.PVP:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("IDS_System_ContentsBattle");
                break;
            case E_FIELDSCENE_SUBTYPE.CASTLE:
                isCheck = true;
                strPopupText = CommonMethod.GetLocalText("SysMsg_Castle_not_AnotherDungeon");
                break;
        }

        if (isCheck)
        {
            CommonMethod.CreateEventOpenTooltip(strPopupText);
        }

        return isCheck;
    }
    // 배틀 플레이 버튼
    public void ShowBaPlay()
    {
        LogMgr.Log(LogEnum.Default, "SHOW_BAPLAY");

        // 자바클래스 불러옴
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // 자바 객체 생성
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // 버튼 보이기 
        jo.Call("ShowFloatingButton");
    }


    public void SetGuildWealth(object param)
    {
        Receive_Guild_Info args = (Receive_Guild_Info)param;

        if (UI_Shortcut_MMO.instance != null)
        {
            NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, (long)args.m_GuildInfo.guild_gold);
            NetworkData.UserInfo.instance.SetGoods(WealthType.guild_seal, (long)args.m_GuildInfo.guild_seal);
        }
    }

    public bool GotoStory(bool _isLobby)
    {
        bool isOpenConditionCheck = CommonMethod.GetSingleDungeonOpenState(SingleDungeonType.STORY);
        if (!isOpenConditionCheck)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Character_Level_short"));
            return false;
        }
        else
        {
            if (WorldMap_FieldManager.instance != null)
            {
                if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() || WorldMap_FieldManager.instance.GetLocalPlayerDie())
                {
                    return false;
                }
            }
            if (OnClick_Exception())
            {
                return false;
            }
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.STORY, _isLobby);
            }
        }
        return true;
    }

    public bool GotoColosseum(bool _isLobby)
    {
        bool isOpenConditionCheck = CommonMethod.GetSingleDungeonOpenState(SingleDungeonType.HEROCOMBAT);
        if (!isOpenConditionCheck)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Character_Level_short"));
            return false;
        }
        else
        {
            if (WorldMap_FieldManager.instance != null)
            {
                if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() || WorldMap_FieldManager.instance.GetLocalPlayerDie())
                {
                    return false;
                }
            }
            if (OnClick_Exception())
            {
                return false;
            }
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.HEROCOMBAT, _isLobby);
            }
        }
        return true;
    }

    public bool GotoTowerOfOrdeal(bool _isLobby, int index_=0)
    {
        bool isOpenConditionCheck = CommonMethod.GetSingleDungeonOpenState(SingleDungeonType.TRIALTOWER);
        if (!isOpenConditionCheck)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Character_Level_short"));
            return false;
        }
        else
        {
            if (WorldMap_FieldManager.instance != null)
            {
                if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() || WorldMap_FieldManager.instance.GetLocalPlayerDie())
                {
                    return false;
                }
            }
            if (OnClick_Exception())
            {
                return false;
            }
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.TRIALTOWER, _isLobby);
            }
        }
        return true;
    }

    public bool GotoWayOfTraning(bool _isLobby)
    {
        bool isOpenConditionCheck = CommonMethod.GetSingleDungeonOpenState(SingleDungeonType.DAYDUNGEON);
        if (!isOpenConditionCheck)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Character_Level_short"));
            return false;
        }
        else
        {
            if (WorldMap_FieldManager.instance != null)
            {
                if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() || WorldMap_FieldManager.instance.GetLocalPlayerDie())
                {
                    return false;
                }
            }
            if (OnClick_Exception())
            {
                return false;
            }
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.DAYDUNGEON, _isLobby);
            }
        }
        return true;
    }

    public bool GotoSealedMemory(bool _isLobby, int index_=0)
    {
        bool isOpenConditionCheck = CommonMethod.GetSingleDungeonOpenState(SingleDungeonType.SEALSTONE);
        if (!isOpenConditionCheck)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Character_Level_short"));
            return false;
        }
        else
        {
            if (WorldMap_FieldManager.instance != null)
            {
                if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() || WorldMap_FieldManager.instance.GetLocalPlayerDie())
                {
                    return false;
                }
            }
            if (OnClick_Exception())
            {
                return false;
            }
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.SEALSTONE, _isLobby);
            }
        }
        return true;
    }

    public void OnClickStory()
    {
        GotoStory(WorldMap_PacketManager.instance.isLobby);
    }

    public void OnClickColosseum()
    {
        GotoColosseum(WorldMap_PacketManager.instance.isLobby);
    }

    public void OnClickTowerOfOrdeal(int index_=0)
    {
        GotoTowerOfOrdeal(WorldMap_PacketManager.instance.isLobby, index_);
    }

    public void OnClickWayOfTraning()
    {
        GotoWayOfTraning(WorldMap_PacketManager.instance.isLobby);
    }

    public void OnClickSealedMemory(int index_ = 0)
    {
        GotoSealedMemory(WorldMap_PacketManager.instance.isLobby, index_);
    }

    public void OnClickSingleLobby()
    {
        if (OnClick_Exception())
        {
            return;
        }

        if (Lobby.instance != null)
        {
            Lobby.instance.OnClickSingleLobby();
        }
    }

    public void OnClickGuildStrengthManagement()
    {
        if (OnClick_Exception())
        {
            return;
        }

        ResetNavController();

        if (GuildData.IsGuild())
        {
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_AccessDenied"));
            return;
        }
    }

    public void ResultOnClickGuildStrengthManagement(object eventparam)
    {
        if (OnClick_Exception())
        {
            return;
        }

        ResetNavController();

        NetworkData.UserInfo.instance.guild_tower_info = eventparam as RES_GUILD_TOWER_INFO;

        if (NetworkData.UserInfo.instance.guild_tower_info == null)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Invalid_Path_Management_Menu"));
            return;
        }
        else
        {
            if (NetworkData.UserInfo.instance.guild_tower_info.State == GuildWarState.BATTLE ||
                NetworkData.UserInfo.instance.guild_tower_info.State == GuildWarState.MAINTENANCE ||
                NetworkData.UserInfo.instance.guild_tower_info.State == GuildWarState.WAITING)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_AccessDenied"));
                return;
            }
        }

        CommonMethod.LoadLevel("GuildStrengthManagement");
    }

    public void OpenTwoCostButton(string _title, string _desc, WealthType _costType01, WealthType _costType02, int _cost01, int _cost02, string _costDesc1, string _costDesc2, EventDelegate left = null, EventDelegate right = null)
    {
        GameObject obj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/Popup_TwoCostButton", false, false)) as GameObject;

        if (obj == null) return;

        Transform trans = obj.transform;
        trans.name = "TwoCostButton";
        trans.parent = UI_Common.instance.transform;
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;

        CommonMethod.UpdateUILabel(trans, "Frame/LabelTitle", _title);
        CommonMethod.UpdateUILabel(trans, "Frame/LabelContent", _desc);
        CommonMethod.UpdateUILabel(trans, "Frame/ConfirmButton_01/LabelCost", _cost01.ToString("#,##0"));
        CommonMethod.UpdateUILabel(trans, "Frame/ConfirmButton_02/LabelCost", _cost02.ToString("#,##0"));
        CommonMethod.UpdateUILabel(trans, "Frame/ConfirmButton_01/Label_CostDesc", _costDesc1);
        CommonMethod.UpdateUILabel(trans, "Frame/ConfirmButton_02/Label_CostDesc", _costDesc2);

        TableDataWealth tableData = TableManager.instance.tableDataWealth.GetData((int)_costType01);
        if (tableData != null)
        {
            CommonMethod.SetSprite(trans.Find("Frame/ConfirmButton_01/SpriteIcn").GetComponent<UISprite>(), tableData.IconImage);
        }

        tableData = TableManager.instance.tableDataWealth.GetData((int)_costType02);
        if (tableData != null)
        {
            CommonMethod.SetSprite(trans.Find("Frame/ConfirmButton_02/SpriteIcn").GetComponent<UISprite>(), tableData.IconImage);
        }

        UIButton btn = trans.Find("Frame/ConfirmButton_01").GetComponent<UIButton>();
        btn.onClick.Add(left);

        btn = trans.Find("Frame/ConfirmButton_02").GetComponent<UIButton>();
        btn.onClick.Add(right);

        btn = trans.Find("Frame/CancelButton").GetComponent<UIButton>();
        btn.onClick.Add(new EventDelegate(this, "CloseTwoCostButton"));
    }

    public void CloseTwoCostButton()
    {
        Transform trans = UI_Common.instance.transform.Find("TwoCostButton");

        if (trans == null) return;

        Destroy(trans.gameObject);
    }

    // 스킬 알림마크 세팅
    public void SetNoticeSkillPoint(bool _isNew)
    {
        isNoticeSkillPoint = _isNew;

        if (UI_SkillManagement.instance != null)
        {
            if (UI_SkillManagement.instance.IsSkillManagement == true)
                isNoticeSkillPoint = false;
        }

        if (NoticeManager.instance != null)
            NoticeManager.instance.RefreshNotice(NoticeType.SKILL);
    }

    // 스킬 알림마크 받기
    public bool GetNoticeSkillPoint()
    {
        return isNoticeSkillPoint;
    }
    // 스탯 알림마크 세팅
    public void SetNoticeStatPoint(bool _isNew)
    {
        isNoticeStatPoint = _isNew;
        if (NoticeManager.instance != null)
            NoticeManager.instance.RefreshNotice(NoticeType.SKILL);

        
        if (UI_CharManagement.instance != null)
        {
            if (UI_CharManagement.instance.IsInventory == true)
            {
                isNoticeStatPoint = false;
                if (UI_CharManagement.instance.equipPanel != null)
                {
                    UI_CharManagement.instance.equipPanel.SetNewMark();
                }
                    
            }    
        }        
    }
    // 스탯 알림마크 받기
    public bool GetNoticeStatPoint()
    {
        return isNoticeStatPoint;
    }
    public void SetUpgradeClass(bool _isNew)
    {
        isUpgradeClass = _isNew;
    }
    public bool IsUpgradeClass()
    {
        return isUpgradeClass;
    }   

    public void SetNoticeEventBoard(bool _isNew)
    {
        isNoticeEventBoard = _isNew;
    }
    
    public bool GetNoticeEventBoard()
    {
        return isNoticeEventBoard;
    }
    public void SelectPackageIdSetting(int num)
    {
        RES_ShopPackageGoodsEntity data = StoreData._packet_result.packageGoodsEntities.Find(x => x.missionPackageId == num);

        if(data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Event_ClickedMissionReward RES_ShopPackageGoodsEntity is null");
            return;
        }

        SelectPackageId = (uint)data.id;
    }

    public void MissionPackageInfoSetting(Receive_Shop_MissionPackage_Info_Change data)
    {
        if(dicMissionPackageInfo == null)
        {
            dicMissionPackageInfo = new Dictionary<uint, Dictionary<uint, bool>>();
        }

        for(int i =0; i< data.listMissions.Count; i++)
        {
            if (dicMissionPackageInfo.ContainsKey(data.listMissions[i].m_nPackageId))
            {
                if (dicMissionPackageInfo[data.listMissions[i].m_nPackageId] == null)
                {
                    dicMissionPackageInfo[data.listMissions[i].m_nPackageId] = new Dictionary<uint, bool>();        
                }

                if (dicMissionPackageInfo[data.listMissions[i].m_nPackageId].ContainsKey(data.listMissions[i].m_nMissionId) == false)
                {
                    dicMissionPackageInfo[data.listMissions[i].m_nPackageId].Add(data.listMissions[i].m_nMissionId, true);
                }
            }
            else
            {
                Dictionary<uint, bool> dicMissionInfo = new Dictionary<uint, bool>();
                dicMissionInfo.Add(data.listMissions[i].m_nMissionId, true);
                dicMissionPackageInfo.Add(data.listMissions[i].m_nPackageId, dicMissionInfo);
            }
        }

        if (data.listMissions.Count > 0)
        {
            UI_Shortcut_MMO.instance.SetDirty_Store(true);
        }
    }

    public void MissionPackageInfoDataDel(uint PackageId, uint MissionId)
    {
        if (dicMissionPackageInfo == null)
        {
            return;    
        }

        if(dicMissionPackageInfo.Count < 1)
        {
            return;
        }

        //마일리지 상품처럼 무제한으로 받을 수도 있기때문에 없는경우도 있다 예외처리

        if (dicMissionPackageInfo.ContainsKey(SelectPackageId) == false)
        {
            return;
        }

        if (dicMissionPackageInfo[SelectPackageId].ContainsKey(MissionId) == false)
        {
            return;
        }

        dicMissionPackageInfo[SelectPackageId].Remove(MissionId);

        if (dicMissionPackageInfo[SelectPackageId].Count < 1)
        {
            dicMissionPackageInfo.Remove(SelectPackageId);
        }

        if (UI_Shortcut_MMO.instance != null)
        {
            if (StoreData.IsTicketItems() == true)
            {
                UI_Shortcut_MMO.instance.SetDirty_Store(true);
            }
            else
            {
                UI_Shortcut_MMO.instance.SetDirty_Store(GetMissionPackageDotInfo());
            }
        }
    }

    public bool GetMissionPackageDotInfoShop()
    {
        if (dicMissionPackageInfo == null)
        {
            return false;
        }

        if (dicMissionPackageInfo.Count > 0)
        {
            return true;
        }

        return false;
    }

    public bool GetMissionPackageDotInfoPackgeId(uint PackageId)
    {
        //상품Ui id가 ts 쪽에 없기때문에 변경된 데이터로 바꾸어준다
        RES_ShopPackageGoodsEntity data = StoreData._packet_result.packageGoodsEntities.Find(x => x.missionPackageId == PackageId);

        if (data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Event_ClickedMissionReward RES_ShopPackageGoodsEntity is null");
            return false;
        }


        if (dicMissionPackageInfo == null)
        {
            return false;
        }

        if (dicMissionPackageInfo.ContainsKey((uint)data.id))
        {
            return true;
        }

        return false;
    }

    public bool GetMissionPackageDotInfoMission(uint PackageId, uint MissionId)
    {
        if(dicMissionPackageInfo == null)
        {
            return false;
        }

        if (dicMissionPackageInfo.ContainsKey(SelectPackageId))
        {
            if(dicMissionPackageInfo[SelectPackageId].ContainsKey(MissionId))
            {
                return true;
            }

            return false;
        }

        return false;

    }

    public bool GetMissionPackageDotInfo()
    {
        if(dicMissionPackageInfo == null)
        {
            return false;
        }

        if(dicMissionPackageInfo.Count > 0)
        {
            return true;
        }

        return false;
    }

    public void SeaseonRewardSetting(MMO.Receive_SeasonReward data)
	{
		seasonPopupData = data;
	}
	
	public void OpenSeasonRewardPopup()
	{
		if(seasonPopupData.nCombatSeasonReward.Equals((byte)1) || seasonPopupData.nFreebattleSeasonReward.Equals((byte)1))
        {
            GameObject obj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_PvpSeasonResult", true, false)) as GameObject;
            Vector3 tempPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
            obj.transform.parent = transform;
            obj.transform.localPosition = tempPos;

            obj.GetComponent<UI_SeasonRewardPopuop>().init(seasonPopupData.nCombatSeasonReward, seasonPopupData.nFreebattleSeasonReward);
        }
        else
        {
            CommonMethod.CreateEventImplementNextBeginingNotice();
        }
	}

	public void OpenExitPopup(EXIT_POPUP_TYPE type)
	{
		if(instance.IsReconnectFail == false)
		{
            if(quicksdk.QuickSDK.getInstance().isChannelHasExitDialog())
            {
                quicksdk.QuickSDK.getInstance().exit();
                return;
            }

			bool isOpenPopup = true;
			if(exitPopupCom == null)
			{
	            GameObject obj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/ETC/UI_PopupExit", true, false)) as GameObject;
                Vector3 tempPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
	            obj.transform.parent = transform;
				obj.transform.localPosition = tempPos;
	            exitPopupCom = obj.GetComponent<UI_PopupExit>();
				isOpenPopup = false;	
			}
            exitPopupCom.Init(type, isOpenPopup);
		}
	}

	public void CloseExitPopup()
	{
		exitPopupCom = null;
	}

    public void OnLocalPlayerLevelUp(int nextLevel)
    {
        for (int i = 0; i < TableManager.instance.tableDataProductNotice.GetCount(); i++)
        {
            TableDataProductNotice data = TableManager.instance.tableDataProductNotice.GetData(i + 1);
            if (data != null && data.noticeLevel == nextLevel)
            {
                showProductNoticeLevel = nextLevel;
                if (UI_Shortcut_MMO.instance)
                {
                    UI_Shortcut_MMO.instance.ShowProductNotice(true);
                }
                return;
            }
        }        
    }

    public void OnPvpEventTimeNotice(bool isPvpEventTime)
    {
        this.isPvpEventTime = isPvpEventTime;        

        if (UI_Shortcut_MMO.instance)
        {
            UI_Shortcut_MMO.instance.ShowPvpNotice(isPvpEventTime);
        }
    }

    public void AddSpecialEventBuff(CSPACKET_SPECIALBUFFINFO data)
    {
        if (dic_AllSpecialBuffInfo.ContainsKey((int)data.buffID) == false)
        {
            dic_AllSpecialBuffInfo.Add((int)data.buffID, data);

            if (currentEventBuffInfo.buffID == 0)
            {
                currentEventBuffInfo = dic_AllSpecialBuffInfo[(int)data.buffID];
                ApplySpecialEventBuff();
            }
            else
            {
                return;
            }
        }
    }

    public void EndSpecialEventBuff(int eventBuffID)
    {
        if (dic_AllSpecialBuffInfo.ContainsKey(eventBuffID))
        {
            ReleaseSpecialEventBuff();

            dic_AllSpecialBuffInfo.Remove(eventBuffID);
            currentEventBuffInfo.buffID = 0;
        }
    }

    private void ApplySpecialEventBuff()
    {
        switch (currentEventBuffInfo.buffID)
        {
            case (int)eSpecialEventBuffType.Lotto:
            case (int)eSpecialEventBuffType.Party:
                UI_Shortcut_MMO.instance.ShowShopEventNotice(true);
                TableDataWorldBuffSpecial tableData = TableManager.instance.tableDataWorldBuffSpecial.GetData((int)currentEventBuffInfo.buffID);
                if (tableData != null)
                {
                    UI_Shortcut_MMO.instance.ShopEventIconSetting(tableData.buffIcon);
                }
                StartCoroutine("EventRemainTime");
                break;
        }
    }

    IEnumerator EventRemainTime()
    {
        UI_CostumeShop costumeData = null;

        while (currentEventBuffInfo.AffectTime > 0)
        {
            currentEventBuffInfo.AffectTime--;

            if (UI_Shortcut_MMO.instance != null)
            {
                UI_Shortcut_MMO.instance.ShopEventTimeSetting((int)currentEventBuffInfo.AffectTime);
            }

            if (UI_StoreManager.instance != null)
            {
                UI_StoreManager.instance.ShowShopEventTimeSetting((int)currentEventBuffInfo.AffectTime);
            }

            if (ISCostumeShop == true)
            {
                if (costumeData == null)
                {
                    Transform costumeCom = transform.Find("UI_CostumeShop");
                    if (costumeCom != null && costumeCom.GetComponent<UI_CostumeShop>() != null)
                    {
                        costumeData = costumeCom.GetComponent<UI_CostumeShop>();
                    }
                }

                if (costumeData != null)
                {
                    costumeData.ShowShopEventTimeSetting((int)currentEventBuffInfo.AffectTime);
                }
            }

            yield return new WaitForSeconds(1.0f);
        }

        ReleaseSpecialEventBuff();
    }

    private void ReleaseSpecialEventBuff()
    {
        switch (currentEventBuffInfo.buffID)
        {
            case (int)eSpecialEventBuffType.Lotto:
            case (int)eSpecialEventBuffType.Party:
                StopCoroutine("EventRemainTime");
                UI_Shortcut_MMO.instance.ShowShopEventNotice(false);
                EventManager.instance.CreateEventRegister((int)EVENT_TYPE.TIME_EFFECT_RESULT, (int)TIME_EFFECT_RESULT_TASK.HAPPYHOUR,
                    EventManager.eEventDisseminate.None).event_param.param = (int)0;

                EventManager.instance.CreateEventRegister((int)EVENT_TYPE.WORLDBUFF_RESULT, (int)WORLDBUFF_RESULT_TASK.HAPPYHOUR,
                EventManager.eEventDisseminate.None);
                break;
        }
    }

    #region about shop
    public void InAppInit()
    {
    }

    public void RestoreCompletedTransactions()
    {
    }

    public void BuyItem(string strProductId)
    {
    }

    public void ResultBuyItem(string Result)
    {
        if (Result.Equals("faileIAP"))
        {
            LogMgr.Log(LogEnum.Default, "Fail");
        }
        else if (Result.Equals("cancelIAP"))
        {
            LogMgr.Log(LogEnum.Default, "Cancle");
        }
        else
        {
            LogMgr.Log(LogEnum.Default, Result);
        }

    }

    public void ResultBuyItemIdentifier(string ProductID)
    {
        LogMgr.Log(LogEnum.Default, "BuyItemIdentifier : " + ProductID);
    }

    public void ResultRestoreItem(string ProductId)
    {
        LogMgr.Log(LogEnum.Default, "ResultRestoreItem : " + ProductId);
    }
    #endregion

    #region about Item
    private void MaterialMakeItemDataInit()
    {
        MaterialItemMakeItemListData.InitDictionaryData(ref MakeItemDic);
        MaterialItemMakeItemListData.SortDictionaryList(ref MakeItemDic);
    }

    // 만들수 있는 아이템 리스트 세팅
    public void CanMakeItemListDataSetting(int itemIndex)
    {
        MaterialItemMakeItemListData.CanMakeItemListDataSetting(itemIndex, MakeItemDic, ref CanMakeItemList);
        NoticeManager.instance.RefreshNotice(NoticeType.NORMALMAKE);
    }
    // 만들수 있는 아이템 더티마크 표시
    public bool IsShowDirtyMarkNormalMakeItem()
    {
        if (CanMakeItemList != null)
        {
            for (int i = 0; i < CanMakeItemList.Count; i++)
            {
                TableDataNormal_MakeItem<int> makeData = TableManager.instance.tableDataNormalMakeItem.GetDataTwoKey(CanMakeItemList[i]);
                if (makeData.Npc_Id == (int)UI_CharacterMake.MakeItemType.NormalWeapon)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 만들수 있는 아이템 리스트 return
    public List<int> GetCanMakeItemList()
    {
        if (CanMakeItemList != null)
        {
            return CanMakeItemList;
        }

        return null;
    }

    public void ResetCanMakeItemListData()
    {      
        if (characterType != NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID)
        {
            CanMakeItemList.Clear();
            characterType = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID;
        }        
    }

    /// <summary>
    /// 수리 완료
    /// </summary>
    public void OnRestoreItemPacketReceived(Receive_Inven_Equip_Restore receiveInvenEquipRestore)
    {
        EventManager.Event _event;
        _event = EventManager.instance.CreateEventRegister((int)EVENT_TYPE.RESULT_ITEM_UPDATE,
            (int)ITEM_UPDATE_TYPE.GET_ITEM_RESTORE, EventManager.eEventDisseminate.None);
        _event.event_param.param = (object)receiveInvenEquipRestore.equipItemInfo.uniqueID;

        CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(receiveInvenEquipRestore.equipItemInfo);

        if(itemInfo != null)
        {
            GameItem.instance.AddInventoryItemData(itemInfo, true);

            string tooltipMsg = CommonMethod.GetLocalText(@"IDS_Restore_Success");
            tooltipMsg = tooltipMsg.Replace(@"[n]", GameItem.instance.GetItemName(ProductType.Equip, itemInfo.equip_item.ItemID));

            CommonMethod.CreateEventOpenTooltip(tooltipMsg);
        }
    }    

    public void OnRestoreItemListPacketReceived(List<CSPACKET_RESTOREBOX_ITEM_INFO> testList)
    {
        GameObject obj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_PopupRestore", true, false)) as GameObject;
        obj.transform.parent = transform;

        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);

        obj.GetComponent<UI_PopupRestore>().Open(testList);
    }

    public void OnRestoreItemListPacketReceived(Receive_Inven_Equip_RestoreBox_List receiveInvenEquipRestoreBoxList)
    {
        GameObject obj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_PopupRestore", true, false)) as GameObject;
        obj.transform.parent = transform;

        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);

        obj.GetComponent<UI_PopupRestore>().Open(receiveInvenEquipRestoreBoxList.list);
    }

    /// <summary>
    /// 분해 완료
    /// </summary>
    public void OnDisassembleItemListPacketReceived(Receive_Inven_Equip_Disassemble receiveInvenEquipDisassemble)
    {
        if (GameItem.instance != null)
        {
            GameItem.instance.RemoveInventoryItemData((long)receiveInvenEquipDisassemble.nItemDBIndex);
        }

        List<CommonClass.ItemInfo> listPopup = new List<CommonClass.ItemInfo>();

        for (int j = 0; j < receiveInvenEquipDisassemble.listCost.Count; j++)
        {
            listPopup.Add(new CommonClass.ItemInfo(receiveInvenEquipDisassemble.listCost[j]));
        }

        if (UI_CharManagement.instance != null)
        {
            UI_CharManagement.instance.BackButton();
        }

        CommonMethod.CreateEventOpenDirectGetItem(listPopup, null);             //VS Complete Popup Open
    }
    #endregion

    public void UseContinuousBuff(int buffID)
    {
        if (GameOption.instance.isAutoBuffItem == true)
        {
            TableDataBuffContinueDefine tableData = TableManager.instance.tableDataBuffContinueDefine.GetData(buffID);
            if(tableData != null)
            {
                if(GameItem.instance != null)
                {
                    CommonClass.ItemInfo itemInfo = GameItem.instance.GetFirstFindMaterialItem(tableData.materialID);
                    if(itemInfo != null)
                    {
                        TableDataMaterialItem itemData = TableManager.instance.tableMaterialItem.GetData(tableData.materialID);

                        CommonMethod.CreateEventOpenSystemNotice( CommonMethod.GetLocalText("IDS_RewardBuff_UseEffect",
                            new string[] { CommonMethod.GetLocalText(itemData.name_kor) }));

                        if (itemData.consum_statusID >= 2007 && itemData.consum_statusID <= 2010 || itemData.consum_statusID >= 300 && itemData.consum_statusID <= 420)
                        {
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_SHOP_BUY));
                        }
                        WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_Use(
                            WorldMap_CM_Protocol.CM_INVEN_COUNT_USE, itemInfo.table_id));
                    }
                }
            }
        }
    }
}
