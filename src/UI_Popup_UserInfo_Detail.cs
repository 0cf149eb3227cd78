/*
 * Shows a read-only detail popup for another player's character, driven by lobby events rather
 * than direct calls. Start registers handlers for the open and close events. The open handler
 * binds widgets the first time, replays the scale tween and passes the server reply in the event
 * param to InitUserInfo_Tcp. That method fills the 3D model view, labels, guild group, buttons and
 * six achievement rows, then registers the popup with SupportManager. Both close paths run the
 * caller's confirm callback and raise the close event, whose handler tears down the model view and
 * hides the object, while the shared IsOpen flag decides whether SupportManager still has to be
 * told the popup closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using System.Linq;

// 별도 조회만 분리해서 만들어논 클래스.
public class UI_Popup_UserInfo_Detail : MonoBehaviour
{
    //===================================
    //			Show User Info
    //===================================

    private UILabel lb_power;
    private UILabel lb_modelName;
    private UISprite icon_model;
    private UILabel lb_nickName;
    private UILabel lb_level_value;
    private UISprite icon_char_face;

    private GameObject obj_guild_info;
    private UISprite icon_guild_mark;
    private UILabel lb_grade_in_guild;
    private UILabel lb_guild_name;

    /// <summary>
    /// Equipment slot widgets indexed directly by BaseEquipItem.EquipType in SetEqiupItems, so
    /// their order in this list must follow the item kind values; an item whose type is at or past
    /// Count is not shown.
    /// </summary>
    public List<UI_EquipItemSlot> listEquips = new List<UI_EquipItemSlot>();
    /// <summary>
    /// Achievement rows filled at fixed indexes 0 to 5: story, trial, seal, power rank, attendance,
    /// tier. InitObjectLink appends the rows it finds, so any entries already in the list come
    /// first and shift those indexes.
    /// </summary>
    public List<RankInfoSlot> listRankInfo = new List<RankInfoSlot>();

    private TweenScale tween_scale;

    private UIButton btn_invite_party;
    private GameObject obj_invite_party_dimmed;
    private UIButton btn_friend;
    private GameObject obj_friend_dimmed;

    /// <summary>
    /// Set once InitObjectLink has bound the widgets, so the hierarchy lookups run only on the
    /// first open.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Equipment of the shown player, rebuilt on each open in server order; OpenDetailItem searches
    /// it by kind.
    /// </summary>
    private List<BaseEquipItem> listEquipDatas = new List<BaseEquipItem>();
    private GameObject curCharModel = null;                         //현재 출력중인 모델.
    private int curCharModelId = 0;                                 //현재 출력중인 모델의 아이디.

    /// <summary>
    /// Param of the last open event. The close paths and the set-item lookup read its callback and
    /// server reply, so they need an open to have happened first.
    /// </summary>
    private EventParamPopupUserInfoDetail data = null;
    /// <summary>
    /// Nickname of the shown player, used as the target for party invite, friend request and
    /// whisper.
    /// </summary>
    private string nick_name = string.Empty;

    /// <summary>
    /// True from the moment InitUserInfo_Tcp registers the popup with SupportManager until a close
    /// reports it; keeps CloseUI from being called for a close that SupportManager started itself.
    /// </summary>
    private bool IsOpen;

    void Start()
    {
        // Initialize is empty; widgets are bound later, in InitObjectLink, on the first open.
        Initialize();
        RegisterEventObject();
    }

    void Initialize()
    {

    }

    void RegisterEventObject()
    {
        // Both handlers are registered on this GameObject in the lobby category, one for
        // USER_INFO_DETAIL_OPEN and one for USER_INFO_DETAIL_CLOSE.
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject(
            (byte)EventManager.eEventObjectCategoryAll.LOBBY,
            (byte)EventManager.eEvent.USER_INFO_DETAIL_OPEN,
            gameObject);

        event_object.SetEventFunc(
            typeof(UI_Common).GetHashCode(),
            (byte)EventManager.eEventBeHaveClass.UI,
            EventOpenPopupUserInfo);

        event_object = EventManager.instance.CreateEventObject(
            (byte)EventManager.eEventObjectCategoryAll.LOBBY,
            (byte)EventManager.eEvent.USER_INFO_DETAIL_CLOSE,
            gameObject);

        event_object.SetEventFunc(
            typeof(UI_Common).GetHashCode(),
            (byte)EventManager.eEventBeHaveClass.UI,
            EventClosePopupUserInfo);
    }

    /// <summary>
    /// Raises the close event directly. The close handler ignores its param, so only the event id
    /// matters here. Unlike the two close paths below, this does not run the confirm callback.
    /// </summary>
    public void CreateEventClosePopupUserInfo()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent(
        (byte)EventManager.eEventObjectCategoryAll.LOBBY,
           (byte)EventManager.eEvent.USER_INFO_DETAIL_CLOSE,
           EventManager.eEventDisseminate.None
           );

        event_.event_param = EventManager.instance.CreateEventParam<EventParamPopupLevelUp>();

        EventManager.instance.RegisterEvent(event_);
    }
    



    void EventOpenPopupUserInfo(EventManager.EventParam event_param_)
    {
        // Activated first so Transform.Find and the tween run on a live object.
        gameObject.SetActive(true);
        if (!isInit)
        {
            InitObjectLink();
        }

        if (tween_scale != null)
        {
            // Resetting before playing replays the scale-in from its start on every open, even if
            // the previous tween was cut short.
            tween_scale.ResetToBeginning();
            tween_scale.PlayForward();
        }
        


        // A direct cast, so a param of another type throws InvalidCastException. A null param or
        // one without a server reply leaves the previous contents on screen.
        data = (EventParamPopupUserInfoDetail)event_param_;
       
        if (data != null && data.result_data_tcp != null)
        {
            InitUserInfo_Tcp(data.result_data_tcp);
        }
    }

    void EventClosePopupUserInfo(EventManager.EventParam event_param_)
    {
        // The 3D character view is owned by SupportManager, not by this object, so it is closed
        // explicitly before hiding.
        ResetUserInfo();
        gameObject.SetActive(false);
        
        // Undoes the FriendUIOff done at the end of InitUserInfo_Tcp.
        SupportManager.instance.FriendUIOn();
        // IsOpen is still true when the close came from the close button, so SupportManager is
        // told here. CloseEvent clears it first because that path is the delegate SupportManager
        // was given.
        if(IsOpen)
        {
            SupportManager.instance.CloseUI((int)UI_POPUP_STATE.RANK_USER_INFO);
            IsOpen = false;

        }
            
    }

    /// <summary>
    /// Close button path: runs the caller's callback, then raises the close event. IsOpen stays
    /// true, so the handler also calls CloseUI.
    /// </summary>
    public void OnClick_ClosePopupUserInfo()
    {
        if (data.onConfirmMethod != null)
        {
            data.onConfirmMethod();
        }
        CommonMethod.CreateEventClosePopupUserInfoDetail();
    }

    /// <summary>
    /// Delegate handed to SupportManager.OpenUIPopup. It clears IsOpen before raising the close
    /// event, so the handler skips CloseUI on this path.
    /// </summary>
    private void CloseEvent()
    {
        IsOpen = false;
        if (data.onConfirmMethod != null)
        {
            data.onConfirmMethod();
        }
        CommonMethod.CreateEventClosePopupUserInfoDetail();
    }

    /// <summary>
    /// Tears down only the 3D view. Labels and slots keep their values until the next open
    /// overwrites them.
    /// </summary>
    public void ResetUserInfo()
    {
        if (SupportManager.instance != null)
        {
            SupportManager.instance.CloseCharacterView();
        }
    }


    /// <summary>
    /// Turns the server reply into everything the popup shows, in a fixed order: the model view
    /// first, then labels and equipment, then the wing effect (which needs the model), then the
    /// buttons and the six achievement rows, and finally registration with SupportManager.
    /// </summary>
    void InitUserInfo_Tcp(Receive_HeroOtherHeroInfo _result)
    {
        if (_result == null)
            return;

        //케릭터 타입 넣기
        curCharModelId = (int)_result.char_type;

        //nick_name 얻어 오기.
        nick_name = _result.nickname;

        //장비 아이템 입히기.
        if (listEquipDatas != null)
            listEquipDatas.Clear();
        else
            listEquipDatas = new List<BaseEquipItem>();

        // Each server entry is wrapped in CommonClass.ItemInfo to obtain its BaseEquipItem,
        // keeping the server order that OpenDetailItem later relies on.
        for (int i = 0; i < _result.listEquips.Count; i++)
        {
            CommonClass.ItemInfo equipInfo = new CommonClass.ItemInfo(_result.listEquips[i]);
            if (equipInfo == null)
                continue;

            listEquipDatas.Add(equipInfo.equip_item);
        }

        //강화 레벨.
        int enchant_level = 0;
        // The enchant level comes from the first weapon found; with no weapon it stays 0.
        BaseEquipItem equip_item = listEquipDatas.Find(x => x.EquipType == (int)ItemKind.WEAPON);
        if (equip_item != null)
        {
            enchant_level = equip_item.enchant_level;
        }

        // Parts passed to the model view in a fixed order: 0 armor, 1 cloak, 2 head, 3 weapon. A
        // part with no item keeps 0. For example, armor 5001 and weapon 7002 alone give {5001, 0,
        // 0, 7002}.
        uint[] equip_item_ids = new uint[4];

        equip_item = listEquipDatas.Find(x => x.EquipType == (int)ItemKind.ARMOR);
        if (equip_item != null)
        {
            equip_item_ids[0] = (uint)equip_item.ItemID;
        }

        equip_item = listEquipDatas.Find(x => x.EquipType == (int)ItemKind.CLOAK);
        if (equip_item != null)
        {
            equip_item_ids[1] = (uint)equip_item.ItemID;
        }

        equip_item = listEquipDatas.Find(x => x.EquipType == (int)ItemKind.HEAD);
        if (equip_item != null)
        {
            equip_item_ids[2] = (uint)equip_item.ItemID;
        }

        equip_item = listEquipDatas.Find(x => x.EquipType == (int)ItemKind.WEAPON);
        if (equip_item != null)
        {
            equip_item_ids[3] = (uint)equip_item.ItemID;
        }

        //코스튬 착용 체크.
        if (_result.costume_show[(int)CostumePartsType.ARMOR] > 0)
        {
            // When the armor costume is shown, the first costume with equipType 100 replaces slot
            // 0; if none matches, the real armor stays. The next three blocks do the same for
            // cloak (101, slot 1), head (102, slot 2) and weapon (103, slot 3).
            for (int i = 0; i < _result.listEquipCostumes.Count; ++i)
            {
                if (_result.listEquipCostumes[i].equipType == 100)
                {
                    equip_item_ids[0] = _result.listEquipCostumes[i].itemID;
                    break;
                }
            }
        }

        if (_result.costume_show[(int)CostumePartsType.CLOAK] > 0)
        {
            for (int i = 0; i < _result.listEquipCostumes.Count; ++i)
            {
                if (_result.listEquipCostumes[i].equipType == 101)
                {
                    equip_item_ids[1] = _result.listEquipCostumes[i].itemID;
                    break;
                }
            }
        }

        if (_result.costume_show[(int)CostumePartsType.HEAD] > 0)
        {
            for (int i = 0; i < _result.listEquipCostumes.Count; ++i)
            {
                if (_result.listEquipCostumes[i].equipType == 102)
                {
                    equip_item_ids[2] = _result.listEquipCostumes[i].itemID;
                    break;
                }
            }
        }

        if (_result.costume_show[(int)CostumePartsType.WEAPON] > 0)
        {
            for (int i = 0; i < _result.listEquipCostumes.Count; ++i)
            {
                if (_result.listEquipCostumes[i].equipType == 103)
                {
                    equip_item_ids[3] = _result.listEquipCostumes[i].itemID;
                    break;
                }
            }
        }

        //모델뷰 생성하고 착용시키기.
        if (SupportManager.instance != null)
        {
            // The view receives the model id, the four part ids and the enchant level. The enchant
            // level comes from the real weapon even when a weapon costume replaces its id.
            SupportManager.instance.OpenCharacterView(CharacterViewType.UserInfo, curCharModelId, equip_item_ids, enchant_level);
        }

        //==============================================
        //			모델 타입( 이름 ) 
        //==============================================
        TableDataBaseCharacter table_data_char = TableManager.instance.tableBaseCharacter.GetData(curCharModelId);
        // The name is set only when a character row exists; otherwise the previous label text
        // remains.
        if (table_data_char != null)
            SetModelName(CommonMethod.GetLocalText(table_data_char.name_kor));
        SetModelTypeIcon(curCharModelId);


        //파워.
        SetPower(_result.char_battle_power);
        //장비 정보.
        SetEqiupItems(listEquipDatas);
        //닉네임.
        SetNickName(_result.nickname);
        //케릭터 얼굴 아이콘 셋팅.
        if (table_data_char != null)
            SetModelFace(curCharModelId);
        //레벨.
        SetLevel((int)_result.char_level);
        //guild 정보 셋팅.
        string guild_mark_name = string.Empty;
        // A guild mark id with no table row leaves the mark sprite name empty.
        TableDataGuildFlag guild_flag = TableManager.instance.tableDataGuildFlag.GetData((int)_result.guild_mark_id);
        if (guild_flag != null)
            guild_mark_name = guild_flag.sprite_name;

        SetGuild(_result.guild_name, guild_mark_name, (int)_result.grade_in_guild);

        //공격대장 직업 마크 셋팅.
        SetJobState(_result.jobStep);
        //나일 경우, 파티초대 & 친구 초대 버튼 없애기.

        if (NetworkData.UserInfo.instance.data.NickName.Equals(_result.nickname, StringComparison.OrdinalIgnoreCase))
        {
            // Own profile, detected by nickname ignoring case: both the invite and friend buttons
            // are hidden.
            ShowButtomButton(false);
        }
        else
        {
            ShowButtomButton(true);
            //버튼 상태 셋팅.
            if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY) //파티를 직접 생성 못하는 파티원 입장.
            {
                // In the guild lobby the invite button is shown but disabled.
                EnableButton_InviteParty(false);
            }
            else
            {
                EnableButton_InviteParty(true);
            }
            // The friend button stays usable only when the shown player is not already a friend.
            EnableButton_AddFriend(!_result.is_my_friend);
        }

        //영웅의 위업 -> 스토리 스테이지.
        if (_result.story_stage_id > 0)
        {
            int story_stage_type = 0;
            string story_stage_icon = string.Empty;
            string story_stage_info = string.Empty;
            //스테이지 타입.
            StageEventInfo stage_info = TableManager.instance.stageEventBaseData.GetStageEventData((int)_result.story_stage_id);
            if (stage_info != null)
            {
                story_stage_type = stage_info.stage_difficult;
            }

            // A row with nextstageid 0 counts as the last stage and gets the all-clear text. A
            // missing row also enters this branch with difficulty 0, which matches none of the
            // three cases, so slot 0 gets an empty icon and empty text.
            if (stage_info == null || stage_info.nextstageid > 0)
            {

                // Difficulty 1, 2 and 3 each choose their own icon and description prefix,
                // followed by the stage name.
                if (story_stage_type == 1)
                {
                    story_stage_icon = "Icon_ExpDungeon_Normal";
                    story_stage_info = CommonMethod.GetLocalText("IDS_Userinfo_ExpDungeonDesc_1") + "/n" + stage_info.stageName;
                }
                else if (story_stage_type == 2)
                {
                    story_stage_icon = "Icon_ExpDungeon_Hard";
                    story_stage_info = CommonMethod.GetLocalText("IDS_Userinfo_ExpDungeonDesc_2") + "/n" + stage_info.stageName;
                }
                else if (story_stage_type == 3)
                {
                    story_stage_icon = "Icon_ExpDungeon_VeryHardHard";
                    story_stage_info = CommonMethod.GetLocalText("IDS_Userinfo_ExpDungeonDesc_3") + "/n" + stage_info.stageName;
                }
                SetRankInfoSlot(0, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_2"), story_stage_icon, story_stage_info);
            }
            else
            {
                SetRankInfoSlot(0, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_2"), "Icon_ExpDungeon_Hard",
                    CommonMethod.GetLocalText("IDS_Single_AllStageClear"));
            }          
        }
        else
        {
            // A story stage id of 0 means no record.
            SetRankInfoSlot(0, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_2"), "Icon_Unlock",
                CommonMethod.GetLocalText("IDS_Single_NoRecord"));
        }

        //영웅의 시련 -> 시련
        if (_result.trial_stage_id > 0)
        {
            string trial_stage_icon = string.Empty;
            // A trial id with no table row falls through to the no-record text, the same as an id
            // of 0.
            TableDataStageResultTrial tableData = TableManager.instance.tableDataStageResultTrial.GetData((int)_result.trial_stage_id);
            if (tableData != null)
            {
                if (tableData.NextStage > 0)
                {

                    // The floor picks the icon: up to 10 is easy, 11 to 20 is normal, anything
                    // above is hard. For example, floor 15 gives normal and floor 21 gives hard.
                    // The text is the floor number followed by the floor suffix.
                    if (tableData.Floor <= 10)
                    {
                        trial_stage_icon = "Icon_OrdealEasy";
                    }
                    else if ((11 <= tableData.Floor) && (tableData.Floor <= 20))
                    {
                        trial_stage_icon = "Icon_OrdealNormal";
                    }
                    else
                    {
                        trial_stage_icon = "Icon_OrdealHard";
                    }

                    SetRankInfoSlot(1, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_3"), trial_stage_icon,
                        tableData.Floor + CommonMethod.GetLocalText("IDS_Userinfo_OrdeaFloor"));
                }
                else
                {

                    // NextStage 0 means the last trial is cleared.
                    SetRankInfoSlot(1, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_3"), "Icon_OrdealHard",
            CommonMethod.GetLocalText("IDS_Single_AllStageClear"));

                }
            }
            else
            {
                SetRankInfoSlot(1, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_3"), "Icon_Unlock",
                    CommonMethod.GetLocalText("IDS_Single_NoRecord"));
            }
        }
        else
        {
            SetRankInfoSlot(1, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_3"), "Icon_Unlock",
                CommonMethod.GetLocalText("IDS_Single_NoRecord"));
        }

        //영웅의 금제 -> 금지된 테라스
        if (_result.seal_stage_id > 0)
        {
            //금지된 테라스는 엑셀 데이터 테이블이 따로 있다.
            TableDataStageResultSeal tableData = TableManager.instance.tableDataStageResultSeal.GetData((int)_result.seal_stage_id);
            // When a next stage exists, the row shows the mid title and title of the reached seal
            // stage. The last stage shows all-clear with the normal icon, and a missing row shows
            // no record.
            if (tableData != null)
            {
                if (tableData.next_stage > 0)
                {
                    string seal_stage_info = CommonMethod.GetLocalText(tableData.stage_mid_title) + "/n" +
                       CommonMethod.GetLocalText(tableData.stage_title);
                    SetRankInfoSlot(2, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_7"), "Icon_OrdealEasy",
                        seal_stage_info);
                }
                else
                {
                    SetRankInfoSlot(2, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_7"), "Icon_OrdealNormal",
            CommonMethod.GetLocalText("IDS_Single_AllStageClear"));
                }
            }
            else
            {
                SetRankInfoSlot(2, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_7"), "Icon_Unlock",
                    CommonMethod.GetLocalText("IDS_Single_NoRecord"));
            }
        }
        else
        {
            SetRankInfoSlot(2, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_7"), "Icon_Unlock",
                CommonMethod.GetLocalText("IDS_Single_NoRecord"));
        }

        //전투력 순위
        string rank_icon = string.Empty;

        // Ranks 1 to 3 get their own icon by appending the rank, so 2 gives Icon_Atk_Rank2; any
        // other value uses the shared icon. The text shows the raw rank either way.
        if (0 < _result.battle_power_rank && _result.battle_power_rank <= 3)
        {
            rank_icon = "Icon_Atk_Rank" + _result.battle_power_rank;
        }
        else
        {
            rank_icon = "Icon_Atk_RankEtc";
        }
        SetRankInfoSlot(3, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_4"), rank_icon,
            _result.battle_power_rank + CommonMethod.GetLocalText("IDS_Userinfo_FightRankDesc"));

        //출석일수
        SetRankInfoSlot(4, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_5"), "Icon_Attend",
            _result.attend_check_count + CommonMethod.GetLocalText("IDS_Guild_Main_Day"));

        //티어
        if (_result.combat_grade > 0)
        {
            // A grade above 0 with a tier row shows the tier icon by path, the tier name and
            // combat_rank. Every other case shows the first-episode text.
            TableDataRankTier tireTable = TableManager.instance.tableDataRankTier.GetData((int)_result.combat_grade);
            if (tireTable != null)
            {
                //티어 이름 + 티어 레벨 + 티어 행동력.
                SetRankInfoSlot_IconPath(5, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_6"), tireTable.rank_tier_icon,
                    CommonMethod.GetLocalText(tireTable.rank_name) + "/n" + _result.combat_rank + CommonMethod.GetLocalText("IDS_Userinfo_FightRankDesc"));
            }
            else
            {
                SetRankInfoSlot(5, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_6"), "Icon_Unlock",
                    CommonMethod.GetLocalText("IDS_Userinfo_FirstEpisode"));
            }
        }
        else
        {
            SetRankInfoSlot(5, CommonMethod.GetLocalText("IDS_Userinfo_Achievement_6"), "Icon_Unlock",
                CommonMethod.GetLocalText("IDS_Userinfo_FirstEpisode"));
        }

        // Hides the friend UI while the popup is open; EventClosePopupUserInfo turns it back on.
        SupportManager.instance.FriendUIOff();
        // Set just before registering, so any later close knows the popup is registered with
        // SupportManager.
        IsOpen = true;
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.RANK_USER_INFO, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Silently ignores an index past the end or a null entry, so a row missing from the prefab
    /// just drops that achievement.
    /// </summary>
    void SetRankInfoSlot(int _index, string _title, string _icon, string _info)
    {
        if (listRankInfo.Count <= _index)
            return;
        if (listRankInfo[_index] == null)
            return;
        listRankInfo[_index].SetTitle(_title);
        listRankInfo[_index].SetIcon(_icon);
        listRankInfo[_index].SetInfo(_info);
    }

    /// <summary>
    /// Same as SetRankInfoSlot, but sets the icon from a path through CommonMethod.SetSprite; only
    /// the tier row uses it.
    /// </summary>
    void SetRankInfoSlot_IconPath(int _index, string _title, string _icon_path, string _info)
    {
        if (listRankInfo.Count <= _index)
            return;
        if (listRankInfo[_index] == null)
            return;
        listRankInfo[_index].SetTitle(_title);
        listRankInfo[_index].SetIconPath(_icon_path);
        listRankInfo[_index].SetInfo(_info);
    }

    /// <summary>
    /// Binds widgets by fixed hierarchy paths. Transform.Find returns null for an absent path and
    /// the chained GetComponent then throws, so these paths must match the prefab.
    /// </summary>
    void InitObjectLink()
    {
        lb_power = transform.Find("Frame/Group_CharInfo/bg_frame_bottom/lb_char_power").GetComponent<UILabel>();
        lb_modelName = transform.Find("Frame/Group_CharInfo/icon_type/lb_char_type").GetComponent<UILabel>();
        icon_model = transform.Find("Frame/Group_CharInfo/icon_type").GetComponent<UISprite>();

        lb_nickName = transform.Find("Frame/Group_UserInfo/Group_MainInfo/lb_char_name").GetComponent<UILabel>();
        lb_level_value = transform.Find("Frame/Group_UserInfo/Group_MainInfo/lb_lv_value").GetComponent<UILabel>();
        icon_char_face = transform.Find("Frame/Group_UserInfo/Group_MainInfo/bg_char_img/icon_char_img").GetComponent<UISprite>();

        obj_guild_info = transform.Find("Frame/Group_UserInfo/Group_GuildInfo").gameObject;
        icon_guild_mark = transform.Find("Frame/Group_UserInfo/Group_GuildInfo/icon_guild").GetComponent<UISprite>();
        lb_guild_name = transform.Find("Frame/Group_UserInfo/Group_GuildInfo/lb_guild_name").GetComponent<UILabel>();
        lb_grade_in_guild = transform.Find("Frame/Group_UserInfo/Group_GuildInfo/lb_grade_in_guild").GetComponent<UILabel>();

        btn_invite_party = transform.Find("Frame/Group_UserInfo/Btn_InviteParty").GetComponent<UIButton>();
        obj_invite_party_dimmed = transform.Find("Frame/Group_UserInfo/Btn_InviteParty/img_dimmed").gameObject;
        btn_friend = transform.Find("Frame/Group_UserInfo/Btn_Friend").GetComponent<UIButton>();
        obj_friend_dimmed = transform.Find("Frame/Group_UserInfo/Btn_Friend/img_dimmed").gameObject;


        if (listRankInfo == null)
            listRankInfo = new List<RankInfoSlot>();

        Transform rankSlot = null;
        RankInfoSlot rankBase = null;
        // Looks for RankInfoSlot_1 to RankInfoSlot_6. A missing one is skipped, so every row after
        // it moves down one index.
        for (int i = 0; i < 6; ++i)
        {
            rankSlot = transform.Find("Frame/Group_UserInfo/Group_RankInfo/RankInfoSlot_" + (i + 1));
            if (rankSlot != null)
            {
                rankBase = new RankInfoSlot();
                rankBase.obj = rankSlot.gameObject;
                if (rankBase.obj != null)
                {
                    rankBase.title = rankBase.obj.transform.Find("lb_rank_name").GetComponent<UILabel>();
                    rankBase.icon = rankBase.obj.transform.Find("icon_rank").GetComponent<UISprite>();
                    rankBase.info = rankBase.obj.transform.Find("lb_rank_info").GetComponent<UILabel>();
                }
                listRankInfo.Add(rankBase);
            }
            rankSlot = null;
        }

        //====================================================
        //				대 * 문 *짜 * 처 * 리.
        //====================================================
        Transform user_info_text = transform.Find("Frame/Group_UserInfo/lb_user_info");
        if (user_info_text != null)
        {
            UILabel lb = user_info_text.GetComponent<UILabel>();
            if (lb != null)
            {
                lb.text = CommonMethod.GetLocalText("IDS_Userinfo_Title");
            }
        }

        // Set last, so a throw above leaves isInit false and binding is tried again on the next
        // open.
        isInit = true;
    }

    void SetNickName(string _nick)
    {
        if (lb_nickName != null)
            lb_nickName.text = _nick;
    }

    /// <summary>
    /// Clears every slot, then puts each item at listEquips[EquipType]. Two items of the same type
    /// land in the same slot, and the later one wins.
    /// </summary>
    void SetEqiupItems(List<BaseEquipItem> _infos)
    {
        //장비 데이터 초기화.
        for (int i = 0; i < listEquips.Count; i++)
        {
            if (listEquips[i] == null)
                continue;

            listEquips[i].SetSlot(null);
        }

        //장비 데이터 넣기.
        for (int i = 0; i < _infos.Count; i++)
        {
            int idx = _infos[i].EquipType;

            if (listEquips.Count <= idx)
                continue;

            listEquips[idx].SetSlot(new CommonClass.ItemInfo(_infos[i]));
        }
    }

    /// <summary>
    /// An empty or null guild name hides the whole guild group and leaves its labels untouched.
    /// </summary>
    void SetGuild(string _guild_name, string _guild_mark, int _grade_in_guild)
    {
        if (!string.IsNullOrEmpty(_guild_name))
        {
            if (obj_guild_info != null)
                obj_guild_info.SetActive(true);

            if (lb_guild_name != null)
                lb_guild_name.text = _guild_name;

            // The grade text defaults to the guild name when the grade matches none of master,
            // manager or member.
            string _grade_in_guild_str = _guild_name;
            if (_grade_in_guild == (int)eGuildMemberGrade.MASTER)
            {
                _grade_in_guild_str = CommonMethod.GetLocalText("IDS_Guild_Term_Leader");
            }
            else if (_grade_in_guild == (int)eGuildMemberGrade.MANAGER)
            {
                _grade_in_guild_str = CommonMethod.GetLocalText("IDS_Guild_Term_Guardian");
            }
            else if (_grade_in_guild == (int)eGuildMemberGrade.MEMBER)
            {
                _grade_in_guild_str = CommonMethod.GetLocalText("IDS_Guild_Term_Member");
            }

            if (lb_grade_in_guild != null)
                lb_grade_in_guild.text = _grade_in_guild_str;

            if (icon_guild_mark != null)
                icon_guild_mark.spriteName = _guild_mark;
        }
        else
        {
            if (obj_guild_info != null)
                obj_guild_info.SetActive(false);
        }
    }

    /// <summary>
    /// Attaches a wing effect to the shown model when jobStep is above 1. It must run after
    /// OpenCharacterView, so that CharacterViewManager has a current model.
    /// </summary>
    void SetJobState(int _jobStep)
    {
        if (_jobStep <= 1)
            return;

        // The effect type comes from CommonMethod.GetLocalPlayerWingType, and the object is
        // fetched from EffectManager.
        EffectType effectType = CommonMethod.GetLocalPlayerWingType();
        GameObject effect = EffectManager.instance.Fetch(effectType);
        if (effect == null)
            return;

        GameObject characterModel = null;
        if (CharacterViewManager.instance != null)
            characterModel = CharacterViewManager.instance.GetCurrentModel();

        if (characterModel == null)
            return;

        Transform wingTransform =
            characterModel.transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
        if (wingTransform == null)
            return;

        // A child named Wing means an effect is already attached. The effect is renamed Wing
        // below, so later calls stop here.
        Transform childWing = wingTransform.Find("Wing");
        
        if (childWing != null)
            return;

        wingTransform.gameObject.SetActive(true);
        effect.SetActive(true);

        // Reparented with an identity local transform so the effect sits exactly on the wing bone
        // at its own scale.
        effect.transform.parent = wingTransform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;

        effect.name = "Wing";
    }

    /// <summary>
    /// Math.Round rounds halves to even, so 1234.5 shows as 1234 and 1235.5 as 1236.
    /// </summary>
    void SetPower(float _power)
    {
        if (lb_power != null)
            lb_power.text = CommonMethod.GetLocalText("IDS_Status_Power") + " " + Math.Round(_power).ToString();
    }

    /// <summary>
    /// Appends a period after the number, so 45 shows as "45.".
    /// </summary>
    void SetLevel(int _lv)
    {
        if (lb_level_value != null)
            lb_level_value.text = _lv.ToString() + ".";
    }

    void SetModelName(string _type_name)
    {
        if (lb_modelName != null)
            lb_modelName.text = _type_name;
    }

    /// <summary>
    /// Maps four character type ids to sprite names; any other id sets an empty sprite name.
    /// </summary>
    void SetModelTypeIcon(int _char_type)
    {
        string icon_name = string.Empty;
        if (_char_type == 10101001)
        {
            icon_name = "icon_character_01";
        }
        else if (_char_type == 10104001)
        {
            icon_name = "icon_character_04";
        }
        else if (_char_type == 10103001)
        {
            icon_name = "icon_character_02";
        }
        else if (_char_type == 10102001)
        {
            icon_name = "icon_character_03";
        }

       

        if (icon_model != null)
            icon_model.spriteName = icon_name;
    }

    /// <summary>
    /// The face sprite comes from the resource table keyed by the same character type id; with no
    /// row, the previous face stays.
    /// </summary>
    void SetModelFace(int _type)
    {
        ITableDataResources resources = TableManager.instance.tableResources.GetData(_type);
        if (resources != null)
        {
            icon_char_face.spriteName = resources.spriteName;
        }
    }



    /// <summary>
    /// Opens the item detail popup for the first equipped item of the given kind, passing the kinds
    /// of equipped items in its set group; does nothing when nothing of that kind is equipped. The
    /// table lookup reads the server entry at the same index i, so listEquipDatas must keep server
    /// order.
    /// </summary>
    void OpenDetailItem(ItemKind _type, Vector3 _popupPos)
    {
        for (int i = 0; i < listEquipDatas.Count; i++)
        {
            if (listEquipDatas[i].EquipType == (int)_type)
            {
                List<ItemKind> list = new List<ItemKind>();
                TableDataBaseItem EquipItem = TableManager.instance.tableBaseItemInfo.GetData((int)data.result_data_tcp.listEquips[i].itemID); ;
                if (EquipItem != null)
                {
                   // 방어구나 코스튬 상 세트 아이템이 존재하므로, 추가 처리.
                    list = GetSetItemInfos(EquipItem.setGroup);
                }
                CommonMethod.CreateEventOpenPopupDetailItem(
                    listEquipDatas[i],
                    _popupPos,list,CloseDeteilItem);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the item_type of every equipped item whose set group matches, including the item
    /// itself. Items missing from the table are skipped, and the method needs data from an open.
    /// </summary>
    public List<ItemKind> GetSetItemInfos(int _set_item_id)
    {
        List<ItemKind> set_item = new List<ItemKind>();
        for(int i=0; i < data.result_data_tcp.listEquips.Count;i++)
        {
            var item = TableManager.instance.tableBaseItemInfo.GetData((int)data.result_data_tcp.listEquips[i].itemID);
            if (item != null)
            {
                if(item.setGroup == _set_item_id)
                {
                    set_item.Add((ItemKind)item.item_type);
                }
            }
        }
        return set_item;
    }
    /// <summary>
    /// Shows or hides both buttons together.
    /// </summary>
    void ShowButtomButton(bool _isShow)
    {
        if (btn_invite_party != null)
            btn_invite_party.gameObject.SetActive(_isShow);
        if (btn_friend != null)
            btn_friend.gameObject.SetActive(_isShow);
    }

    /// <summary>
    /// Enabled uses a different normal sprite and hides the dim overlay. Disabled does the reverse
    /// and sets UIButton.isEnabled false, so clicks are ignored.
    /// </summary>
    void EnableButton_InviteParty(bool _isEnable)
    {
        if (_isEnable)
        {
            if (btn_invite_party != null)
                btn_invite_party.normalSprite = "Btn_Frame_02";
        }
        else
        {
            if (btn_invite_party != null)
                btn_invite_party.normalSprite = "Btn_Frame_01";
        }

        if (btn_invite_party != null)
            btn_invite_party.isEnabled = _isEnable;
        if (obj_invite_party_dimmed != null)
            obj_invite_party_dimmed.SetActive(!_isEnable);
    }

    /// <summary>
    /// Same scheme as the invite button, with its own enabled sprite and dim overlay.
    /// </summary>
    void EnableButton_AddFriend(bool _isEnable)
    {
        if (_isEnable)
        {
            if (btn_friend != null)
                btn_friend.normalSprite = "Btn_Frame_03";
        }
        else
        {
            if (btn_friend != null)
                btn_friend.normalSprite = "Btn_Frame_01";
        }

        if (btn_friend != null)
            btn_friend.isEnabled = _isEnable;
        if (obj_friend_dimmed != null)
            obj_friend_dimmed.SetActive(!_isEnable);
    }

    /// <summary>
    /// Passed to the item detail popup as its close callback; it is empty, so nothing here reacts
    /// when that popup closes.
    /// </summary>
    public void CloseDeteilItem()
    {

    }

    /// <summary>
    /// Plain holder for one achievement row's widgets, built by InitObjectLink rather than by
    /// Unity. Each setter skips its widget when that widget is null.
    /// </summary>
    public class RankInfoSlot
    {
        public GameObject obj;
        public UILabel title;
        public UISprite icon;
        public UILabel info;

        public void SetTitle(string _title)
        {
            if (title != null)
                title.text = _title;
        }

        public void SetIcon(string _icon)
        {
            if (icon != null)
                icon.spriteName = _icon;
        }

        /// <summary>
        /// Sets the sprite through CommonMethod.SetSprite with a path, instead of assigning
        /// spriteName directly.
        /// </summary>
        public void SetIconPath(string _icon_path)
        {
            if (icon != null)
                CommonMethod.SetSprite(icon, _icon_path);
        }

        public void SetInfo(string _info)
        {
            if (info != null)
                info.text = _info;
        }
    }






    //====================================
    //			Btn Event
    //====================================

    // 장비 아이템 누르면, 정보 처리
    public void OnClick_Weapon()
    {
        // Every equipment handler opens the detail popup at the same position, (-320, 24).
        OpenDetailItem(global::ItemKind.WEAPON, new Vector3(-320, 24));
    }
    public void OnClick_Armor()
    {
        OpenDetailItem(global::ItemKind.ARMOR, new Vector3(-320, 24));
    }     
    public void OnClick_Cloak()
    {
        OpenDetailItem(global::ItemKind.CLOAK, new Vector3(-320, 24));
    }        
    public void OnClick_Head()
    {
        OpenDetailItem(global::ItemKind.HEAD, new Vector3(-320, 24));
    }      
    public void OnClick_Ring()
    {
        OpenDetailItem(global::ItemKind.RING, new Vector3(-320, 24));
    }     
    public void OnClick_Necklace()
    {
        OpenDetailItem(global::ItemKind.NECKACE, new Vector3(-320, 24));
    }


    public void OnClick_Hands()
    {
        OpenDetailItem(global::ItemKind.HANDS, new Vector3(-320, 24));
    }
  

    public void OnClick_Boots()
    {
        OpenDetailItem(global::ItemKind.BOOTS, new Vector3(-320, 24));
    }

    /// <summary>
    /// Returns when the nickname exactly equals the local one. Otherwise the button is disabled
    /// before the request, so it cannot be pressed again until the next open re-enables it.
    /// </summary>
    public void OnClick_JoinParty()
    {
        LogMgr.LogWarning(LogEnum.Default, "Request Join Party OutServer");

        string local_nick_name = NetworkData.UserInfo.instance.data.NickName;
        if (local_nick_name == nick_name)
            return;

        EnableButton_InviteParty(false);
        CommonMethod.PartyJoin(nick_name);
    }

    /// <summary>
    /// Same guard as the party invite: the friend button is disabled before the request goes to
    /// SupportManager.
    /// </summary>
    public void OnClick_AddFriend()
    {
        string local_nick_name = NetworkData.UserInfo.instance.data.NickName;
        if (local_nick_name == nick_name)
            return;

        EnableButton_AddFriend(false);
        SupportManager.instance.ApplyFriend(nick_name);
    }

    /// <summary>
    /// Starts a whisper to the shown player when the chat manager exists; otherwise it does
    /// nothing.
    /// </summary>
    public void OnClick_SendWhisper()
    {
        if (UI_Chatting.instance.chat_manager != null)
        {
            UI_Chatting.instance.chat_manager.SendChatMessage_WhisperInfo(nick_name);
        }
    }
}

/// <summary>
/// Event param whose only member is a confirm callback of type UICommonEvent.OnClickConfirm.
/// </summary>
public class EventParamPopupVictory : EventManager.EventParam
{
    public UICommonEvent.OnClickConfirm onConfirmMethod;

}
