/*
 * Drives the free-battle (PVP) lobby screen. DataSetting is the entry point: it fills the player's
 * level, nickname, score, power, kill/death record and face sprite, rebuilds the reward table
 * cache, and shows the next unclaimed day reward. Start registers this object for the PVP
 * reward-packet event and opens it as a UI popup with CloseEvent as its close callback; OnDestroy
 * releases the same registrations. Claiming sends a request, and the event handler merges the
 * returned reward entry into the stored data, then refreshes the summary and the currency bar. The
 * reward popup builds one row per table entry for the day or the season tab.
 */
using LitJson;
using MMO;
using Newtonsoft.Json;
using RENNOTIA;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Pvp : MonoBehaviour
{
    private enum CommonState
    {
        Default
    }

    private enum POPUP_LABEL
    {
        TITLE,
        BTN
    }

    /// <summary>
    /// These values are used directly as the outer keys of dicReward, so DAY and SEASON must equal
    /// the result_type values in the free-battle reward table.
    /// </summary>
    private enum REWARD_TYPE
    {
        DAY = 1,
        SEASON
    }

    /// <summary>
    /// Lists nine title slots, the same count as the nine-element TitleLabel array.
    /// </summary>
    private enum TITLE_LABEL
    {
        INFO,
        SCORE,
        POWER,
        KILL,
        REWARD,
        BTN_REWARD,
        BTN_START,
        BTN_RECEIVE,
        MAIN_TITLE
    }

    /// <summary>
    /// TopInfoSetting fills TopLabel[0], [1] and [2] with Gold, Crystal and Cash, following this
    /// enum's order.
    /// </summary>
    private enum TOP_LABEL
    {
        GOLD,
        DIA,
        DIA2
    }

    /// <summary>
    /// These are the indices of ValueLabel. DataSetting writes 0 to 4, and SetRewardData writes 5,
    /// the reward progress text.
    /// </summary>
    private enum VALUE_LABEL
    {
        LV,
        NICK,
        SCORE,
        POWER,
        KILL,
        REWARD
    }

    /// <summary>
    /// Needs at least three elements because TopInfoSetting indexes 0 to 2 before its null checks;
    /// a null slot is simply skipped.
    /// </summary>
    public UILabel[] TopLabel;
    public UILabel[] TitleLabel = new UILabel[9];
    public UILabel[] ValueLabel = new UILabel[6];
    public GameObject PopupPanel;
    public UILabel[] PopupLabel = new UILabel[2];
    public UIButton[] PopupTabButton = new UIButton[2];
    public UILabel[] PopupButtonLabel = new UILabel[2];
    public UIScrollView RewardScrView;
    public UIGrid ScrGrid;
    public UISprite CharImg;

    public UISprite RewardIcon;

    public GameObject LockImg;

    /// <summary>
    /// Reward rows are grouped as result_type, then subgroup_id, then row. RewardpopupSetting
    /// rebuilds this on every DataSetting call, and both the claim summary and the popup list read
    /// it.
    /// </summary>
    private Dictionary<int, Dictionary<int, TableDataFreeBattleReward>> dicReward;

    /// <summary>
    /// Holds the last data passed to DataSetting. FreebattleRewardSuccess patches its reward list
    /// in place, so that handler relies on DataSetting having run first.
    /// </summary>
    private Receive_FreeBattle_Info CurrFreeBattleData;

    /// <summary>
    /// The popup list reads dicReward under this type. The claim summary always uses the day
    /// rows.
    /// </summary>
    private REWARD_TYPE currRewardType = REWARD_TYPE.DAY;

    /// <summary>
    /// Row prefab loaded in RewardpopupSetting and cloned once for each reward row in the popup
    /// grid.
    /// </summary>
    private GameObject listitemobj;

    /// <summary>
    /// Rows currently in the grid; they are destroyed and the list cleared whenever a tab is
    /// rebuilt.
    /// </summary>
    private List<GameObject> listObj;

    private static EventManager.SetState bfr;

    /// <summary>
    /// Destroy is deferred to the end of the frame, so TopInfoSetting still runs after a failed
    /// Init.
    /// </summary>
    private void Start()
    {
        if (!Init())
        {
            LogMgr.LogError(LogEnum.Default, "UI_Pvp init Error");
            UnityEngine.Object.Destroy(base.gameObject);
        }
        TopInfoSetting();
    }

    /// <summary>
    /// Releases the event object and state registered in EventSetting; the keys (PVP,
    /// PACKET_REWARD) and the type hash must match the ones used there.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.instance.ReleaseEventObject((int)FSMState.PVP, (int)PVPEvent.PACKET_REWARD);
        EventManager.instance.ReleaseEventState(typeof(UI_Pvp).GetHashCode());
    }

    /// <summary>
    /// Creates the event state first, then binds FreebattleRewardSuccess to the PVP reward-packet
    /// event under the same type-hash key and index 0.
    /// </summary>
    private void EventSetting()
    {
        CreateEventState();
        EventManager.EventObject eventObject = EventManager.instance.CreateEventObject((int)FSMState.PVP, (int)PVPEvent.PACKET_REWARD, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Pvp).GetHashCode(), 0, FreebattleRewardSuccess, true);
    }

    private void CreateEventState()
    {
        EventManager.instance.CreateEventState(typeof(UI_Pvp).GetHashCode(), 0, 0, delegate
        {
            return true;
        });
    }

    /// <summary>
    /// Fails only when PopupPanel is unassigned, and in that case no event or popup registration
    /// has happened yet.
    /// </summary>
    private bool Init()
    {
        if (PopupPanel == null)
        {
            LogMgr.LogError(LogEnum.Default, "PopupPanel is null");
            return false;
        }
        EventSetting();
        // Registers this screen as the PVP popup, with CloseEvent as the callback run when it
        // closes.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.PVP, new EventDelegate(CloseEvent));
        return true;
    }

    /// <summary>
    /// Pass fresh data to store and show it; a null argument re-renders from the data already kept
    /// in CurrFreeBattleData.
    /// </summary>
    public void DataSetting(Receive_FreeBattle_Info Data)
    {
        if (Data != null)
        {
            CurrFreeBattleData = Data;
        }
        Data = CurrFreeBattleData;
        ValueLabel[0].text = GetCurrLevel().ToString();
        ValueLabel[1].text = GetCurrNick();
        ValueLabel[2].text = Data.m_nScore.ToString();
        ValueLabel[3].text = Data.m_nBattlePower.ToString();
        // Shows kills, then deaths, each followed by its own localized suffix; for example 12
        // kills and 3 deaths render as 12<suffix> 3<suffix>.
        ValueLabel[4].text = $"{Data.m_nKillCount}{CommonMethod.GetLocalText("IDS_FightPlate_4")} {Data.m_nDeathCount}{CommonMethod.GetLocalText("IDS_FightPlate_5")}";
        // Four known character ids map to face sprites. Any other id, including 0 when no local
        // player is found, leaves the sprite unchanged.
        int currCharId = GetCurrCharId();
        if (currCharId.Equals(10103001))
        {
            CharImg.spriteName = "ingame_character_face_02";
        }
        else if (currCharId.Equals(10102001))
        {
            CharImg.spriteName = "ingame_character_face_03";
        }
        else if (currCharId.Equals(10104001))
        {
            CharImg.spriteName = "ingame_character_face_04";
        }
        else if (currCharId.Equals(10101001))
        {
            CharImg.spriteName = "ingame_character_face_01";
        }
        UpdateFrameUI();
        // This must run before SetRewardData, which reads the day rows from the dicReward rebuilt
        // here. The popup panel is hidden again on every call.
        RewardpopupSetting();
        PopupPanel.SetActive(value: false);
        SetRewardData(Data.m_nScore, Data.m_listReward);
    }

    /// <summary>
    /// Fills fixed labels with localized text. If Panel_Main/Body is missing, the two popup labels
    /// found under the root are skipped as well.
    /// </summary>
    private void UpdateFrameUI()
    {
        Transform transform = base.transform.Find("Panel_Main/Body");
        if (transform == null)
        {
            Debug.LogWarning("[UI_PVP : UpdateFrameUI] Not Found Transform. Path : Panel_Main");
        }
        else
        {
            UpdateUILabel(transform, "Info/txt_PointTitle", "IDS_Battle_Point_5");
            UpdateUILabel(transform, "Info/txt_BattleTitle", "IDS_Status_Power");
            UpdateUILabel(transform, "Info/Today/txt_TodayPointTitle", "IDS_Battle_Record");
            UpdateUILabel(transform, "Info/Gift/txt_GiftTitle", "IDS_Battle_Result_1");
            UpdateUILabel(transform, "Info/Gift/btn_Gift/Sprite/txt_GiftButton", "IDS_Mail_Button_003");
            UpdateUILabel(transform, "Info/btn_GiftView/txt_GiftView", "IDS_Battle_ResultView");
            UpdateUILabel(transform, "Info/btn_Start/txt_Start", "IDS_Battle_ResultStart");
            UpdateUILabel(base.transform, "Panel_Popup/Body/txt_Title", "IDS_Seal_FirstReward_Confirm_003");
            UpdateUILabel(base.transform, "Panel_Popup/Body/btn_PopupClose/txt_PopupClose", "IDS_System_Button_Accept");
        }
    }

    /// <summary>
    /// Looks up _path under _parent and writes the localized text; a missing child or a missing
    /// UILabel only logs a warning.
    /// </summary>
    private void UpdateUILabel(Transform _parent, string _path, string _localizeID)
    {
        Transform transform = _parent.Find(_path);
        if (transform == null)
        {
            Debug.LogWarning($"[UI_PVP : UpdateFrameUI] Not Found Transform. Path : {_path}");
            return;
        }
        UILabel label = transform.GetComponent<UILabel>();
        if (label == null)
        {
            Debug.LogWarning($"[UI_PVP : UpdateFrameUI] Not Found UILabel. Path : {_path}");
        }
        else
        {
            label.text = CommonMethod.GetLocalText(_localizeID);
        }
    }

    /// <summary>
    /// Reads the local player's level in field or lobby-type scenes. It returns 0 for any other
    /// scene, or when the manager or the controller is missing.
    /// </summary>
    private int GetCurrLevel()
    {
        int result = 0;
        switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
        {
            case E_SceneType.FIELD:
                {
                    if (WorldMap_FieldManager.instance == null)
                    {
                        break;
                    }
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localPlayerController == null)
                    {
                        break;
                    }
                    result = localPlayerController.level;
                    return result;
                }
            case E_SceneType.LOBBY:
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                {
                    if (WorldMapLobby.instance == null)
                    {
                        break;
                    }
                    WorldMap_PC_LobbyController lobbyPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
                    if (lobbyPlayerController == null)
                    {
                        break;
                    }
                    result = lobbyPlayerController.level;
                    return result;
                }
        }
        return result;
    }

    /// <summary>
    /// Uses the same scene lookup as GetCurrLevel, yielding the nickname, or an empty string when
    /// nothing is found.
    /// </summary>
    private string GetCurrNick()
    {
        string result = string.Empty;
        switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
        {
            case E_SceneType.FIELD:
                {
                    if (WorldMap_FieldManager.instance == null)
                    {
                        break;
                    }
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localPlayerController == null)
                    {
                        break;
                    }
                    result = localPlayerController.nickName;
                    return result;
                }
            case E_SceneType.LOBBY:
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                {
                    if (WorldMapLobby.instance == null)
                    {
                        break;
                    }
                    WorldMap_PC_LobbyController lobbyPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
                    if (lobbyPlayerController == null)
                    {
                        break;
                    }
                    result = lobbyPlayerController.nickName;
                    return result;
                }
        }
        return result;
    }

    /// <summary>
    /// Field scenes read unitData.unitId, while lobby-type scenes read characterID; the result is 0
    /// when nothing is found.
    /// </summary>
    private int GetCurrCharId()
    {
        int result = 0;
        switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
        {
            case E_SceneType.FIELD:
                {
                    if (WorldMap_FieldManager.instance == null)
                    {
                        break;
                    }
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localPlayerController == null)
                    {
                        break;
                    }
                    result = localPlayerController.unitData.unitId;
                    return result;
                }
            case E_SceneType.LOBBY:
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                {
                    if (WorldMapLobby.instance == null)
                    {
                        break;
                    }
                    WorldMap_PC_LobbyController lobbyPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
                    if (lobbyPlayerController == null)
                    {
                        break;
                    }
                    result = lobbyPlayerController.characterID;
                    return result;
                }
        }
        return result;
    }

    /// <summary>
    /// Shows the first unclaimed entry (nGetReward 0) that exists in the current type's table, with
    /// the lock hidden. Expects lst to be non-empty and dicReward to hold the day type.
    /// </summary>
    private void SetRewardData(uint Score, List<CSPACKET_FREEBATTLE_REWARD> lst)
    {
        REWARD_TYPE currRewardType = REWARD_TYPE.DAY;
        bool isShown = false;
        // The first unclaimed entry that exists in the table wins. For example, [A claimed, B
        // unclaimed but absent from the table, C unclaimed] shows C with the lock hidden.
        for (int i = 0; i < lst.Count; i++)
        {
            CSPACKET_FREEBATTLE_REWARD reward = lst[i];
            if (reward.nGetReward.Equals((byte)0))
            {
                if (dicReward[(int)currRewardType].ContainsKey((int)lst[i].nRewardId))
                {
                    // The progress text receives the current score and the entry's goal points as
                    // its two arguments.
                    ValueLabel[5].text = CommonMethod.GetLocalText("IDS_Battle_ResultPoint", Score.ToString(), dicReward[(int)currRewardType][(int)lst[i].nRewardId].goalpoint_value.ToString());
                    CommonMethod.SetSprite(RewardIcon, dicReward[(int)currRewardType][(int)lst[i].nRewardId].reward_fildname);
                    isShown = true;
                    LockImg.SetActive(value: false);
                    break;
                }
            }
        }
        // Fallback when nothing unclaimed was shown: the last entry is displayed with the lock
        // visible. If that id is also absent from the table, the label and icon keep their
        // previous content.
        if (!isShown && dicReward[(int)currRewardType].ContainsKey((int)lst[lst.Count - 1].nRewardId))
        {
            ValueLabel[5].text = CommonMethod.GetLocalText("IDS_Battle_ResultPoint", Score.ToString(), dicReward[(int)currRewardType][(int)lst[lst.Count - 1].nRewardId].goalpoint_value.ToString());
            CommonMethod.SetSprite(RewardIcon, dicReward[(int)currRewardType][(int)lst[lst.Count - 1].nRewardId].reward_fildname);
            isShown = true;
            LockImg.SetActive(value: true);
        }
    }

    /// <summary>
    /// Handles the PVP reward-packet event. param must be a Receive_FreeBattle_Reward, since the
    /// explicit cast throws on any other type.
    /// </summary>
    public void FreebattleRewardSuccess(EventManager.EventParam event_param_)
    {
        if (event_param_ == null)
        {
            return;
        }
        Receive_FreeBattle_Reward receive_FreeBattle_Reward = (Receive_FreeBattle_Reward)event_param_.param;
        if (receive_FreeBattle_Reward != null)
        {
            List<CommonClass.ItemInfo> list = new List<CommonClass.ItemInfo>();
            CommonClass.ItemInfo item = null;
            // These loops follow the packet's counts rather than the list lengths, so each count
            // must not exceed the size of its list.
            for (int i = 0; i < receive_FreeBattle_Reward.nCountEquip; i++)
            {
                item = new CommonClass.ItemInfo(receive_FreeBattle_Reward.listEquip[i]);
                list.Add(item);
            }
            for (int j = 0; j < receive_FreeBattle_Reward.nCountCost; j++)
            {
                item = new CommonClass.ItemInfo(receive_FreeBattle_Reward.lstCost[j]);
                list.Add(item);
            }
            for (int k = 0; k < receive_FreeBattle_Reward.nCountBooks; k++)
            {
                item = new CommonClass.ItemInfo(receive_FreeBattle_Reward.listBooks[k]);
                list.Add(item);
            }
            // Each currency amount is added as a wealth item only when it is nonzero, and each
            // uses its own fixed wealth id.
            if (!receive_FreeBattle_Reward.m_nAddGold.Equals(0uL))
            {
                item = new CommonClass.ItemInfo(new CSPACKET_WEALTHINFO
                {
                    add_value = receive_FreeBattle_Reward.m_nAddGold,
                    wealth_id = 50000001u
                });
                list.Add(item);
            }
            if (!receive_FreeBattle_Reward.m_nAddCashGreen.Equals(0uL))
            {
                item = new CommonClass.ItemInfo(new CSPACKET_WEALTHINFO
                {
                    add_value = receive_FreeBattle_Reward.m_nAddCashGreen,
                    wealth_id = 50000002u
                });
                list.Add(item);
            }
            if (!receive_FreeBattle_Reward.m_nAddCashRed.Equals(0uL))
            {
                item = new CommonClass.ItemInfo(new CSPACKET_WEALTHINFO
                {
                    add_value = receive_FreeBattle_Reward.m_nAddCashRed,
                    wealth_id = 50000010u
                });
                list.Add(item);
            }
            CommonMethod.CreateEventOpenDirectGetItem(list);
            // Replaces every stored entry that has the claimed reward id with the server's copy.
            // SetRewardData then moves on to the next unclaimed entry, or shows the last one
            // locked.
            for (int l = 0; l < CurrFreeBattleData.m_listReward.Count; l++)
            {
                CSPACKET_FREEBATTLE_REWARD cSPACKET_FREEBATTLE_REWARD = CurrFreeBattleData.m_listReward[l];
                if (cSPACKET_FREEBATTLE_REWARD.nRewardId.Equals(receive_FreeBattle_Reward.m_sReward.nRewardId))
                {
                    CurrFreeBattleData.m_listReward[l] = receive_FreeBattle_Reward.m_sReward;
                }
            }
            SetRewardData(CurrFreeBattleData.m_nScore, CurrFreeBattleData.m_listReward);
            // Refreshes the currency bar from NetworkData.UserInfo so it includes the gold and
            // cash just granted.
            TopInfoSetting();
        }
    }

    /// <summary>
    /// Does nothing until user data is loaded; each amount is shown comma-formatted.
    /// </summary>
    private void TopInfoSetting()
    {
        if (NetworkData.UserInfo.instance.data == null)
        {
            return;
        }
        if (TopLabel[0] != null)
        {
            TopLabel[0].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
        }
        if (TopLabel[1] != null)
        {
            TopLabel[1].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
        }
        if (TopLabel[2] != null)
        {
            TopLabel[2].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
        }
    }

    /// <summary>
    /// Closes all UI and writes category 5 to the shared static before opening the shop;
    /// GreenCashButtonClick does the same with category 2.
    /// </summary>
    public void GoldButtonClick()
    {
        SupportManager.instance.AllClose();
        CommonMethod.showshopcategory = 5;
        SupportManager.instance.OpenShop();
    }

    public void GreenCashButtonClick()
    {
        SupportManager.instance.AllClose();
        CommonMethod.showshopcategory = 2;
        SupportManager.instance.OpenShop();
    }

    public void HelperButtonClick()
    {
        CommonMethod.CallHelper(HelperType.PVP_RAEDY);
    }

    /// <summary>
    /// Groups every table row by result_type, then by subgroup_id; for example rows (1,1), (1,2),
    /// (2,1) become {1: {1, 2}, 2: {1}}. A repeated subgroup_id within one result_type makes
    /// Dictionary.Add throw.
    /// </summary>
    private void RewardpopupSetting()
    {
        dicReward = new Dictionary<int, Dictionary<int, TableDataFreeBattleReward>>();
        listitemobj = (RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/PVP/UI_PvpGiftListItem") as GameObject);
        Dictionary<int, TableDataFreeBattleReward>.Enumerator enumerator = TableManager.instance.tableDataFreeBattleReward.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (dicReward.ContainsKey(enumerator.Current.Value.result_type))
            {
                dicReward[enumerator.Current.Value.result_type].Add(enumerator.Current.Value.subgroup_id, enumerator.Current.Value);
                continue;
            }
            Dictionary<int, TableDataFreeBattleReward> dictionary = new Dictionary<int, TableDataFreeBattleReward>();
            dictionary.Add(enumerator.Current.Value.subgroup_id, enumerator.Current.Value);
            dicReward.Add(enumerator.Current.Value.result_type, dictionary);
        }
    }

    /// <summary>
    /// Rebuilds the popup grid for one tab. If dicReward has no rows for the type, the grid stays
    /// empty and is not repositioned.
    /// </summary>
    private void RewardPopupListSetting(REWARD_TYPE type)
    {
        currRewardType = type;
        if (listObj == null)
        {
            listObj = new List<GameObject>();
        }
        for (int i = 0; i < listObj.Count; i++)
        {
            // Destroy only takes effect at the end of the frame, so old rows are deactivated first
            // to make them disappear immediately.
            listObj[i].gameObject.SetActive(value: false);
            UnityEngine.Object.Destroy(listObj[i]);
        }
        listObj.Clear();
        Dictionary<int, TableDataFreeBattleReward> dictionary = null;
        if (dicReward.ContainsKey((int)type))
        {
            dictionary = dicReward[(int)type];
            GameObject rewardRow = null;
            Dictionary<int, TableDataFreeBattleReward>.Enumerator enumerator = dictionary.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // The prefab must contain img_GiftIcon, img_Select, txt_Point and txt_GiftInfo
                // children, because each Find result is used without a null check.
                rewardRow = NGUITools.AddChild(ScrGrid.gameObject, listitemobj);
                listObj.Add(rewardRow);
                int reward_item_cnt = enumerator.Current.Value.reward_item_cnt;
                UISprite giftIcon = rewardRow.transform.Find("img_GiftIcon").GetComponent<UISprite>();
                string itemName = CommonMethod.GetLocalText(enumerator.Current.Value.item_name);
                CommonMethod.SetSprite(giftIcon, enumerator.Current.Value.reward_fildname);
                GameObject selectMark = rewardRow.transform.Find("img_Select").gameObject;
                selectMark.SetActive(value: false);
                // Day rows show their goal points with a localized unit. Season rows show a rank
                // band and mark the band that contains the player's rank.
                if (currRewardType.Equals(REWARD_TYPE.DAY))
                {
                    int goalpoint_value = enumerator.Current.Value.goalpoint_value;
                    rewardRow.transform.Find("txt_Point").GetComponent<UILabel>().text = $"{goalpoint_value}{CommonMethod.GetLocalText("IDS_Guild_Main_PointUnit")}";
                }
                else
                {
                    int season_min_rank = enumerator.Current.Value.season_min_rank;
                    int season_max_rank = enumerator.Current.Value.season_max_rank;
                    int season_etc_rank = enumerator.Current.Value.season_etc_rank;
                    // An etc rank of 0 means a bounded band: a single rank when min equals max,
                    // otherwise min to max. Both ends are inclusive, so rank 15 with min 11 and
                    // max 20 is marked.
                    if (season_etc_rank.Equals(0))
                    {
                        if (season_min_rank.Equals(season_max_rank))
                        {
                            string arg = season_min_rank.ToString();
                            rewardRow.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_FreeBattle_Season_Value1", arg);
                        }
                        else
                        {
                            string[] args = new string[2]
                            {
                                season_min_rank.ToString(),
                                season_max_rank.ToString()
                            };
                            rewardRow.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_FreeBattle_Season_Value2", args);
                        }
                        if (CurrFreeBattleData.m_nRank >= season_min_rank && season_max_rank >= CurrFreeBattleData.m_nRank)
                        {
                            selectMark.SetActive(value: true);
                        }
                    }
                    else
                    {
                        // A nonzero etc rank makes this the catch-all row. It is marked when the
                        // player has no rank (0) or a rank at or beyond season_etc_rank.
                        rewardRow.transform.Find("txt_Point").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_FreeBattle_Season_Value3");
                        if (CurrFreeBattleData.m_nRank.Equals(0u))
                        {
                            selectMark.SetActive(value: true);
                        }
                        else if (CurrFreeBattleData.m_nRank >= season_etc_rank)
                        {
                            selectMark.SetActive(value: true);
                        }
                    }
                }
                rewardRow.transform.Find("txt_GiftInfo").GetComponent<UILabel>().text = $"{itemName} x{reward_item_cnt}";
            }
            // Called after all rows are added, so the scroll view and the grid lay out the new
            // children.
            RewardScrView.ResetPosition();
            ScrGrid.Reposition();
        }
    }

    /// <summary>
    /// Index 0 is the day tab and index 1 the season tab. The active tab gets btn_set_01 and the
    /// lighter grey 200/255 (about 0.78); the other gets btn_set_02 and 128/255 (about 0.50).
    /// </summary>
    private void PopupTabSetting(REWARD_TYPE type)
    {
        if (type.Equals(REWARD_TYPE.DAY))
        {
            PopupTabButton[0].normalSprite = "btn_set_01";
            PopupTabButton[1].normalSprite = "btn_set_02";
            PopupButtonLabel[0].color = new Color(200f / 255f, 200f / 255f, 200f / 255f);
            PopupButtonLabel[1].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
        }
        else
        {
            PopupTabButton[1].normalSprite = "btn_set_01";
            PopupTabButton[0].normalSprite = "btn_set_02";
            PopupButtonLabel[1].color = new Color(200f / 255f, 200f / 255f, 200f / 255f);
            PopupButtonLabel[0].color = new Color(128f / 255f, 128f / 255f, 128f / 255f);
        }
    }

    /// <summary>
    /// After closing, an active tutorial continues with quest tutorial 231.
    /// </summary>
    public void BackButtonClick()
    {
        SupportManager.instance.CloseUI();
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.QuestTutorialStart(231);
        }
    }

    /// <summary>
    /// Close callback given to OpenUIPopup in Init. It notifies SupportManager, then destroys this
    /// screen, which triggers the event release in OnDestroy.
    /// </summary>
    private void CloseEvent()
    {
        SupportManager.instance.PvpClose();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Always opens on the day tab. The panel is hidden again only by PopupCloseEvent, the callback
    /// registered here.
    /// </summary>
    public void OpenPopup()
    {
        PopupTabSetting(REWARD_TYPE.DAY);
        PopupPanel.SetActive(value: true);
        RewardPopupListSetting(REWARD_TYPE.DAY);
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.PVP_POINT_GIFT, new EventDelegate(PopupCloseEvent));
    }

    /// <summary>
    /// Goes through SupportManager rather than hiding PopupPanel directly.
    /// </summary>
    public void ClosePopup()
    {
        SupportManager.instance.CloseUI();
    }

    private void PopupCloseEvent()
    {
        PopupPanel.SetActive(value: false);
    }

    /// <summary>
    /// Sends the warp request with id 100002 only when a packet manager exists, but closes the UI
    /// in both cases.
    /// </summary>
    public void PvpStart()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            Request_DungeonPortalWarp packet = new Request_DungeonPortalWarp(WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, 100002u);
            WorldMap_PacketManager.instance.SendPacket(packet);
        }
        SupportManager.instance.CloseUI();
    }

    /// <summary>
    /// This method changes no UI; the claim summary is refreshed only in FreebattleRewardSuccess.
    /// </summary>
    public void GiftButtonClick()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            Request_FreeBattle_Reward packet = new Request_FreeBattle_Reward(WorldMap_CM_Protocol.CM_FREEBATTLE_REWARD);
            WorldMap_PacketManager.instance.SendPacket(packet);
        }
    }

    /// <summary>
    /// Each tab handler updates the button look first, then rebuilds the list for that tab.
    /// </summary>
    public void DayButtonClick()
    {
        PopupTabSetting(REWARD_TYPE.DAY);
        RewardPopupListSetting(REWARD_TYPE.DAY);
    }

    public void SeasonButtonClick()
    {
        PopupTabSetting(REWARD_TYPE.SEASON);
        RewardPopupListSetting(REWARD_TYPE.SEASON);
    }
}
