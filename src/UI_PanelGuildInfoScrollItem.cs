/*
 * Drives one row of the guild info scroll list, showing a guild member or a join applicant in one
 * of four layouts. Awake caches the child widgets by path and builds a table that maps each layout
 * to on/off flags for every UI element. Each SetInfo method records the layout, applies its flags
 * through SetUIOnOff, then fills text and sprites. Button presses go out as EventManager events
 * carrying the row's user id or nickname. An incoming click event slides a bottom panel open or
 * closed through the PlayUp/PlayDown states, and while either is set Update raises a scroll-view
 * update event every frame until FinishTween settles the state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 설명: UI_PanelGuildInfo의 ScrollItem
/// </summary>
public class UI_PanelGuildInfoScrollItem : UI_ScrollItem
{
    //------------------------------------------------------------------------------
    // state type enum

    /// <summary>
    /// 아이템 스크롤 타입
    /// </summary>
    private enum ScrollItemState
    {
        /// <summary>
        /// Up is the closed panel and Down the open one; PlayDown is set while the tween runs
        /// forward and PlayUp while it runs in reverse, and FinishTween turns each into its resting
        /// state.
        /// </summary>
        Up = 0,
        PlayUp,
        PlayDown,
        Down,
    }

    /// <summary>
    /// 아이템 타입
    /// </summary>
    private enum ScrollItemType
    {
        /// <summary>
        /// The item type picks the row of the visibility table that SetUIOnOff applies and decides
        /// which of the three click handlers at the end of the class reacts to a click event.
        /// </summary>
        Default = 0,
        Management,
        JoinApplied,
        DetailInfo,
    }

    /// <summary>
    /// UI 항목별 오브젝트 리스트
    /// </summary>
    private enum UIObjectType
    {
        /// <summary>
        /// The member order here is the argument order of CreateStateItem, so the boolean rows
        /// written in Awake line up with it by position; Level drives both the level sprite and
        /// label, and EnterWar drives both the war label and its sprite.
        /// </summary>
        Icon = 0,
        Rank,
        Level,
        Name,
        NameInJoinApplied,
        ConnectTime,
        EnterWar,
        ButtonRejectJoinButton,
        ButtonApproveJoinButton,
        Character,
        Attack,
        Defence,
        ButtonDeatil,
        ButtonDeportation,
        ButtonDemotion,
        ButtonPromotion,
        ContributionTitle,
        ContributionValue,
    }

    //------------------------------------------------------------------------------
    // attribute

    /// <summary>
    /// 아이템 타입별 UI 항목별 상태값 NOTE : 아이템 타입과 UI 항목별 상태값을 일 대 다수로 줌
    /// </summary>
    private Dictionary<ScrollItemType, Dictionary<UIObjectType, bool>> state;

    /// <summary>
    /// Widget references are filled once in Awake; every later use checks the reference first, so a
    /// missing component only skips that element.
    /// </summary>
    private UISprite sprite_icon_bg;
    private UISprite sprite_icon;
    private UILabel label_rank;
    private UISprite sprite_level;
    private UILabel label_level;
    private UILabel label_name;
    private UILabel label_name_in_join_applied;
    private UILabel label_connect_time;
    private UILabel label_enter_war;
    private UISprite sprite_enter_war;
    private UISprite button_reject_join_button;
    private UISprite button_approve_join_button;
    private TweenPosition tweenposition_bottom;
    private UILabel label_character;
    private UILabel label_attack;
    private UISprite button_detail;
    private UIButton button_deportation;
    private UIButton button_demotion;
    private UIButton button_promotion;
    private UISprite sprite_clicked_effect;
    private UILabel label_LabelContributionTitle;
    private UILabel label_LabelContributionValue;

    /// <summary>
    /// Set by SetInfoCommon or SetInfoJoinApplied, and sent as the payload of most click events;
    /// SetClickedScrollItem compares it with the clicked id to decide whether this row opens or
    /// closes.
    /// </summary>
    private long user_guid;
    private string user_nickname;
    /// <summary>
    /// Drives the per-frame update in Update and the clicked highlight in SetScrollState; it
    /// changes only through SetScrollState.
    /// </summary>
    private ScrollItemState scroll_item_state;
    /// <summary>
    /// Stays at Default, the enum's zero value, until a SetInfo method runs; SetInfoCommon reads it
    /// to index the state table.
    /// </summary>
    private ScrollItemType scroll_item_type;

    /// <summary>
    /// 기존 : 기사인공 / 추가 : 길드원 리스트와 메니지 리스트의 아이콘 이미지의 프레임을 변경하기 위해 사용
    /// 현재 길드원의 길드내 직책에 따라 이미지가 변경됨.
    /// (이유 : 현재 기사, 기사왕, 기사단장 이미지가 각각 한장씩이나, 더미데이터가 2~3가지라 분간이 안감
    /// </summary>
    private string[] sprite_name_for_char_frame = new string[3];
    public UI_PanelGuildInfoScrollItem() { }

    /// <summary>
    /// 스크롤 뷰 아이템 UI 항목들을 초기화함
    /// </summary>
    private void Awake()
    {
        // MEMO : 이미지 파일명 설정
        sprite_name_for_char_frame[0] = "item_bg";
        sprite_name_for_char_frame[1] = "item_bg_02";
        sprite_name_for_char_frame[2] = "item_bg_03";

        #region UI OBJECT INITIALIZE

        // Each path must exist under this object, since Find returning null makes the GetComponent
        // call throw before any null check is reached.
        sprite_icon_bg = transform.Find("SpriteFrame/Info/SpriteIconBG").GetComponent<UISprite>();
        sprite_icon = transform.Find("SpriteFrame/Info/SpriteIconBG/SpriteIcon").GetComponent<UISprite>();
        label_rank = transform.Find("SpriteFrame/Info/LabelRank").GetComponent<UILabel>();
        sprite_level = transform.Find("SpriteFrame/Info/SpriteLevel").GetComponent<UISprite>();
        label_level = transform.Find("SpriteFrame/Info/LabelLevel").GetComponent<UILabel>();
        label_name = transform.Find("SpriteFrame/Info/LabelName").GetComponent<UILabel>();
        label_name_in_join_applied = transform.Find("SpriteFrame/Info/LabelNameJoinApplied").GetComponent<UILabel>();
        label_connect_time = transform.Find("SpriteFrame/Info/LabelConnectTime").GetComponent<UILabel>();
        label_enter_war = transform.Find("SpriteFrame/Info/LabelEnterWar").GetComponent<UILabel>();
        sprite_enter_war = transform.Find("SpriteFrame/Info/LabelEnterWar/Sprite").GetComponent<UISprite>();
        button_reject_join_button = transform.Find("SpriteFrame/RejectJoinButton").GetComponent<UISprite>();
        button_approve_join_button = transform.Find("SpriteFrame/ApproveJoinButton").GetComponent<UISprite>();

        // The bottom frame's position tween is the open/close animation that SetClickedScrollItem
        // plays forward or in reverse.
        tweenposition_bottom = transform.Find("SpriteBottomFrame").GetComponent<TweenPosition>();
        label_character = transform.Find("SpriteBottomFrame/LabelCharacter").GetComponent<UILabel>();
        label_attack = transform.Find("SpriteBottomFrame/LabelAttack").GetComponent<UILabel>();
        button_detail = transform.Find("SpriteBottomFrame/ButtonDetail").GetComponent<UISprite>();
        button_deportation = transform.Find("SpriteBottomFrame/ButtonDeportation").GetComponent<UIButton>();
        button_demotion = transform.Find("SpriteBottomFrame/ButtonDemotion").GetComponent<UIButton>();
        button_promotion = transform.Find("SpriteBottomFrame/ButtonPromotion").GetComponent<UIButton>();

        sprite_clicked_effect = transform.Find("SpriteFrame/SpriteClickedEffect").GetComponent<UISprite>();
        label_LabelContributionTitle = transform.Find("SpriteFrame/Info/LabelContributionTitle").GetComponent<UILabel>();
        label_LabelContributionValue = transform.Find("SpriteFrame/Info/LabelContributionValue").GetComponent<UILabel>();
        #endregion

        /// 스크롤 아이템 타입별 UI OnOff 상태로 딕셔너리 구성 NOTE : state.ContainsKey(타입) 으로 타입 존재 유무 확인해주세요
        state = new Dictionary<ScrollItemType, Dictionary<UIObjectType, bool>>();

        #region ITEM 타입의 상태 정보 ADD
        // MEMO : 길드원(디폴트)인 경우
        state.Add(ScrollItemType.Default, CreateStateItem(
            true, true, true, true, false,  // Icon~NameInJoinApplied
            true, true, false, false, true, // ConnectTime~Character
            true, true, true, false, false, false, true, true));  // Attack~Contribution

        // MEMO : 길드 관리인 경우
        state.Add(ScrollItemType.Management, CreateStateItem(
            true, true, true, true, false, // Icon~NameInJoinApplied
            true, true, false, false, false,  // ConnectTime~Character
            false, false, false, true, true, true, true, true));  // Attack~Contribution

        // MEMO : 길드공에 참가신청한 경우
        state.Add(ScrollItemType.JoinApplied, CreateStateItem(
            true, false, false, false, true, // Icon~NameInJoinApplied
            false, false, true, true, true,  // ConnectTime~Character
            false, false, true, false, false, false, false, false));  // Attack~Contribution

        // MEMO : 리스트에서 클릭시 상세 보기
        state.Add(ScrollItemType.DetailInfo, CreateStateItem(
            true, true, true, true, false, // Icon~NameInJoinApplied
            true, false, false, false, true, // ConnectTime~Character
            true, true, true, false, false, false, false, false));  // Attack~Contribution
        #endregion

        // Starting in Up also hides the clicked highlight, so a new row begins closed and
        // unmarked.
        SetScrollState(ScrollItemState.Up);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Only the two moving states send the update event, so the scroll view is refreshed each frame
    /// while the bottom panel slides and not while it rests.
    /// </summary>
    private void Update()
    {
        // MEMO : 일정이 진행되고 있으므로 콜백을 실행할 필요가 없다. 따라서...
        if (scroll_item_state == ScrollItemState.PlayUp || scroll_item_state == ScrollItemState.PlayDown)
        {
            CreateEventUpdateScrollView(); // MEMO : 스크롤 뷰를 업데이트 시킴
        }
    }

    /// <summary>
    /// 인자 해당 스크롤 아이템 데이터 구조체로 현재 아이템의 상세 정보 설정
    /// </summary>
    /// <param name="info_">스크롤 아이템 데이터 구조체</param>
    public override void SetScrollItem(object info_)
    {
        // Any object that is not a RES_GuildMemberEntity, or null, is ignored and leaves the row
        // unchanged.
        RES_GuildMemberEntity entity = info_ as RES_GuildMemberEntity;
        if (entity == null) return;

        // Data arriving through the generic scroll view always gets the ordinary member layout.
        SetInfoGuildMember(entity); // memo : 길드원 데이터로 세팅
    }

    /// <summary>
    /// 상태 창고를 구성하기위한 인자를 딕셔너리에 담아 리턴
    /// </summary>
    /// <returns></returns>
    private Dictionary<UIObjectType, bool> CreateStateItem(
          bool icon_
        , bool rank_
        , bool level_
        , bool name_
        , bool name_in_join_applied
        , bool connect_time_
        , bool enter_war_
        , bool button_reject_
        , bool button_approve_
        , bool character_
        , bool attack_
        , bool defence
        , bool detail_
        , bool deportation_
        , bool demotion_
        , bool promotion_
        , bool LabelContributionTitle
        , bool LabelContributionValue
    )
    {
        // Builds one table row with one entry per UIObjectType, all eighteen keys distinct, so
        // every lookup in SetUIOnOff finds its key.
        Dictionary<UIObjectType, bool> item = new Dictionary<UIObjectType, bool>();

        item.Add(UIObjectType.Icon, icon_);
        item.Add(UIObjectType.Rank, rank_);
        item.Add(UIObjectType.Level, level_);
        item.Add(UIObjectType.Name, name_);
        item.Add(UIObjectType.NameInJoinApplied, name_in_join_applied);
        item.Add(UIObjectType.ConnectTime, connect_time_);
        item.Add(UIObjectType.EnterWar, enter_war_);
        item.Add(UIObjectType.ButtonRejectJoinButton, button_reject_);
        item.Add(UIObjectType.ButtonApproveJoinButton, button_approve_);
        item.Add(UIObjectType.Character, character_);
        item.Add(UIObjectType.Attack, attack_);
        item.Add(UIObjectType.Defence, defence);
        item.Add(UIObjectType.ButtonDeatil, detail_);
        item.Add(UIObjectType.ButtonDeportation, deportation_);
        item.Add(UIObjectType.ButtonDemotion, demotion_);
        item.Add(UIObjectType.ButtonPromotion, promotion_);
        item.Add(UIObjectType.ContributionTitle, LabelContributionTitle);
        item.Add(UIObjectType.ContributionValue, LabelContributionValue);

        return item;
    }

    /// <summary>
    /// 현재 아이템의 스크롤 아이템 타입에 따라서 스크롤 아이템의 UI 오브젝트 종류를 변경함
    /// </summary>
    /// <param name="scroll_item_type_">스크롤 아이템 타입</param>
    private void SetUIOnOff(ScrollItemType scroll_item_type_)
    {
        // Awake adds all four item types, so this return is reached only if the state table lacks
        // the requested key.
        if (!state.ContainsKey(scroll_item_type_)) return; // MEMO : 타입이 존재하지 않으면 강제 종료

        Dictionary<UIObjectType, bool> object_states = state[scroll_item_type_];

        // Each widget is shown or hidden by its type's flag; the icon background sprite is never
        // toggled here and stays visible in every layout.
        if (sprite_icon) sprite_icon.gameObject.SetActive(object_states[UIObjectType.Icon]);
        if (label_rank) label_rank.gameObject.SetActive(object_states[UIObjectType.Rank]);
        if (sprite_level) sprite_level.gameObject.SetActive(object_states[UIObjectType.Level]);
        if (label_level) label_level.gameObject.SetActive(object_states[UIObjectType.Level]);
        if (label_name) label_name.gameObject.SetActive(object_states[UIObjectType.Name]);
        if (label_name_in_join_applied) label_name_in_join_applied.gameObject.SetActive(object_states[UIObjectType.NameInJoinApplied]);
        if (label_connect_time) label_connect_time.gameObject.SetActive(object_states[UIObjectType.ConnectTime]);
        if (label_enter_war) label_enter_war.gameObject.SetActive(object_states[UIObjectType.EnterWar]);
        if (sprite_enter_war) sprite_enter_war.gameObject.SetActive(object_states[UIObjectType.EnterWar]);
        if (button_reject_join_button) button_reject_join_button.gameObject.SetActive(object_states[UIObjectType.ButtonRejectJoinButton]);
        if (button_approve_join_button) button_approve_join_button.gameObject.SetActive(object_states[UIObjectType.ButtonApproveJoinButton]);
        if (label_character) label_character.gameObject.SetActive(object_states[UIObjectType.Character]);
        if (label_attack) label_attack.gameObject.SetActive(object_states[UIObjectType.Attack]);
        if (button_detail) button_detail.gameObject.SetActive(object_states[UIObjectType.ButtonDeatil]);
        if (button_deportation) button_deportation.gameObject.SetActive(object_states[UIObjectType.ButtonDeportation]);
        if (button_demotion) button_demotion.gameObject.SetActive(object_states[UIObjectType.ButtonDemotion]);
        if (button_promotion) button_promotion.gameObject.SetActive(object_states[UIObjectType.ButtonPromotion]);
        if (label_LabelContributionTitle) label_LabelContributionTitle.gameObject.SetActive(object_states[UIObjectType.ContributionTitle]);
        if (label_LabelContributionValue) label_LabelContributionValue.gameObject.SetActive(object_states[UIObjectType.ContributionValue]);
    }

    /// <summary>
    /// 인자의 길드원 구조체로 UI에 길드원 정보 각각 세팅 (일반 길드원 리스트 타입용)
    /// </summary>
    /// <param name="guild_member_"></param>
    public void SetInfoGuildMember(RES_GuildMemberEntity guild_member_)
    {
        // The type must be stored before SetInfoCommon runs, because SetInfoCommon reads
        // state[scroll_item_type] for the war entry label.
        scroll_item_type = ScrollItemType.Default; // MEMO : 아이템 타입 길드원 리스트 타입으로 지정

        SetUIOnOff(ScrollItemType.Default);

        SetInfoCommon(guild_member_);
    }

    /// <summary>
    /// 인자의 길드원 구조체로 UI에 길드원 정보 각각 세팅 (클릭하여 상세 정보 보기)
    /// </summary>
    /// <param name="guild_member_"></param>
    public void SetInfoInDetailInfo(RES_GuildMemberEntity guild_member_)
    {
        scroll_item_type = ScrollItemType.DetailInfo; // MEMO : 아이템 타입 상세 정보 타입으로 지정

        SetUIOnOff(ScrollItemType.DetailInfo);

        SetInfoCommon(guild_member_);
    }

    public void SetInfoCommon(RES_GuildMemberEntity guild_member_)
    {
        // Both values are kept for the click events: the id for most of them and the nickname for
        // the detail requests.
        user_guid = guild_member_.userIdx;
        user_nickname = guild_member_.nickName;

        // A memberGrade other than the three listed positions leaves the rank label holding
        // whatever text it had before.
        switch ((GuildPosion)guild_member_.memberGrade)
        {
            case GuildPosion.LEADER:
                if (label_rank) label_rank.text = CommonMethod.GetLocalText("IDS_Guild_Term_Leader");
                break;
            case GuildPosion.SUBLEADER:
                if (label_rank) label_rank.text = CommonMethod.GetLocalText("IDS_Guild_Term_Guardian");
                break;
            case GuildPosion.MEMBER:
                if (label_rank) label_rank.text = CommonMethod.GetLocalText("IDS_Guild_Term_Member");
                break;
        }
        // When the resource table has no entry for charType, the icon gets a single space as its
        // sprite name. The frame sprite below indexes the three-entry name array by memberGrade,
        // so the grade must be 0, 1 or 2 or the lookup throws.
        if (sprite_icon)
            sprite_icon.spriteName = TableManager.instance.tableResources.GetData(guild_member_.charType) != null ? TableManager.instance.tableResources.GetData(guild_member_.charType).spriteName : " ";

        // MEMO : 직책에 따라 이미지가 변경됨
        if (sprite_icon_bg) sprite_icon_bg.spriteName = sprite_name_for_char_frame[guild_member_.memberGrade];

        if (label_name) label_name.text = guild_member_.nickName;
        // A level of 45 is shown as "45.".
        if (label_level) label_level.text = guild_member_.charLevel + ".";

        if (label_connect_time)
        {
            // The last visit time is subtracted from the current UTC time; for example, 0 days, 3
            // hours and 7 minutes yields "3" plus the hour text, a space, then "7" plus the minute
            // text, with the day part skipped.
            TimeSpan time_diff =
            DateTime.UtcNow - guild_member_.visitDate;

            string str = string.Empty;

            if (time_diff.Days != 0)
                str += time_diff.Days + CommonMethod.GetLocalText("IDS_Guild_Main_Day") + " ";

            if (time_diff.Hours != 0)
                str += time_diff.Hours + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineHour") + " ";

            // Minutes are always added, even at zero, so the text is never empty; a visit under a
            // minute ago shows "0" and the minute text.
            str += time_diff.Minutes + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineMinute");

            // The localized entry-check text is put in front of the elapsed time.
            label_connect_time.text = string.Format("{0}{1}", CommonMethod.GetLocalText("IDS_Guild_EntryCheck"), str);
        }

        if (label_enter_war)
        {
            // An isEntryWar of 0 selects the deny text and the colour (163, 163, 163)/255; any
            // other value selects the allow text and (240, 100, 95)/255.
            label_enter_war.text = guild_member_.isEntryWar == 0 ? CommonMethod.GetLocalText("IDS_Guild_Main_WarDraft_Deny") : CommonMethod.GetLocalText("IDS_Guild_Main_WarDraft_Allow");
            label_enter_war.color = guild_member_.isEntryWar == 0 ? new Color(163.0f / 255.0f, 163.0f / 255.0f, 163.0f / 255.0f) : new Color(240.0f / 255.0f, 100.0f / 255.0f, 95.0f / 255.0f);

            // An active label stays as the current item type's state table says.
            if (label_enter_war.gameObject.activeSelf)
                label_enter_war.gameObject.SetActive(state[scroll_item_type][UIObjectType.EnterWar]);
        }

        // The war sprite follows the same rule, with 0 choosing the second icon name.
        if (sprite_enter_war)
            sprite_enter_war.spriteName = guild_member_.isEntryWar == 0 ? "icon_war_wish_02" : "icon_war_wish_01";

        if (label_character)
        {
            // The character label shows the localized name key taken from the base character table
            // entry for charType.
            TableDataBaseCharacter member_character_info_table = TableManager.instance.tableBaseCharacter.GetData(guild_member_.charType);
            label_character.text = CommonMethod.GetLocalText(member_character_info_table.name_kor);
        }

        // Battle power is shown as a plain number with no grouping.
        if (label_attack)
            label_attack.text = guild_member_.battlePower.ToString();

        // MEMO : 길드 기여도
        if (label_LabelContributionTitle)
            label_LabelContributionTitle.text = CommonMethod.GetLocalText("IDS_Guild_wealth_Contribution");//길드 기여도
        // Contribution is cast to int before comma formatting, so any fraction is dropped.
        if (label_LabelContributionValue)
            label_LabelContributionValue.text = CommonMethod.GetCommaText((int)(guild_member_.guild_contribution));
    }

    /// <summary>
    /// 길드 가입 신청서 리스트에서 한개의 정보를 세팅함
    /// </summary>
    /// <param name="user_name_"></param>
    /// <param name="guid_"></param>
    /// <param name="char_type_"></param>
    public void SetInfoJoinApplied(string user_name_, long guid_, int char_type_)
    {
        // Applicant rows do not use SetInfoCommon. Only the id, nickname, icon and applicant name
        // are set, and the JoinApplied row switches off the rank, level, name, connect time, war
        // entry, attack and contribution labels.
        scroll_item_type = ScrollItemType.JoinApplied; // MEMO : 아이템 타입 가입신청서 타입으로 지정

        SetUIOnOff(ScrollItemType.JoinApplied);

        user_guid = guid_;
        user_nickname = user_name_;

        // Same icon lookup as in SetInfoCommon, with a single space when the resource table has no
        // entry.
        if (sprite_icon)
            sprite_icon.spriteName = TableManager.instance.tableResources.GetData(char_type_) != null ? TableManager.instance.tableResources.GetData(char_type_).spriteName : " ";

        if (label_name_in_join_applied)
            label_name_in_join_applied.text = user_name_;
    }

    /// <summary>
    /// 인자의 길드원 구조체로 UI에 길드원 정보 각각 세팅 (길드관리 리스트 타입용)
    /// </summary>
    /// <param name="guild_member_"></param>
    public void SetInfoGuildMemberInManagement(RES_GuildMemberEntity guild_member_, bool master_)
    {
        // The master_ argument is not read; leader rights come from GuildData.IsGuildLeader.
        scroll_item_type = ScrollItemType.Management; // MEMO : 아이템 타입 길드관리 타입으로 지정

        SetUIOnOff(ScrollItemType.Management);

        // After the shared fill, the three action buttons are enabled by rank. For another member,
        // deportation and promotion are enabled only for MEMBER, and demotion only when the viewer
        // is the guild leader and the target is SUBLEADER; a leader viewing a SUBLEADER gets only
        // demotion. Each branch sets all three buttons, so no earlier isEnabled value survives a
        // call.
        SetInfoCommon(guild_member_);

        // MEMO : 자기 자신일 경우에는 버튼 비활성화 시킴
        if (guild_member_.userIdx == GuildData.GetMyEntity().userIdx)
        {
            // The viewer's own row disables every action, whatever its rank.
            if (button_deportation)
                button_deportation.isEnabled = false;
            if (button_demotion)
                button_demotion.isEnabled = false;
            if (button_promotion)
                button_promotion.isEnabled = false;
        }
        else
        {
            // MEMO : GuildPosion.MEMBER 길드원의 경우
            if (button_deportation)
                button_deportation.isEnabled = guild_member_.memberGrade == (int)GuildPosion.MEMBER;

            // MEMO : GuildPosion.SUBLEADER 길드장만 가능
            if (button_demotion)
                button_demotion.isEnabled = GuildData.IsGuildLeader() && guild_member_.memberGrade == (int)GuildPosion.SUBLEADER;

            // MEMO : GuildPosion.MEMBER 길드원의 경우
            if (button_promotion)
                button_promotion.isEnabled = guild_member_.memberGrade == (int)GuildPosion.MEMBER;
        }
    }

    /// <summary>
    /// 길드원의 GUID를 리턴
    /// </summary>
    /// <returns></returns>
    public long GetUserGUID()
    {
        return this.user_guid;
    }

    public void SetClickedScrollItem(EventManager.EventParam event_param_)
    {
        // The event's param must be a boxed long; any other payload makes this cast throw.
        long guid_in_event = (long)event_param_.param; // MEMO : 길드원 GUID

        if (guid_in_event == user_guid)
        {
            // PlayDown counts as open here, so a second click while the panel is still sliding
            // down reverses it at once.
            if (scroll_item_state == ScrollItemState.Down || scroll_item_state == ScrollItemState.PlayDown)
            {
                SetScrollState(ScrollItemState.PlayUp);
                tweenposition_bottom.PlayReverse();
            }
            else
            {
                SetScrollState(ScrollItemState.PlayDown);
                tweenposition_bottom.PlayForward();
            }
        }
        else if (guid_in_event != user_guid)
        {
            // MEMO : Up 상태가 아니면 강제로 Up 상태로 변경
            if (scroll_item_state != ScrollItemState.Up)
            {
                // A click on another row closes this one, including one that is still opening; a
                // row already in Up is left alone.
                SetScrollState(ScrollItemState.PlayUp);
                tweenposition_bottom.PlayReverse();
            }
        }
    }

    /// <summary>
    /// 탭 애니메이션의 초기값을 세팅하는 함수
    /// </summary>
    public void InitTween()
    {
        LogMgr.Log(LogEnum.Default, "inittween");

        if (tweenposition_bottom)
        {
            // Resetting the factor and sampling at 0 snaps the bottom panel to its start position
            // without animating, and the state is then forced to Up to match.
            tweenposition_bottom.tweenFactor = 0.0f;
            tweenposition_bottom.Sample(0.0f, true); // MEMO :0번쨰 프레임
        }

        SetScrollState(ScrollItemState.Up);
    }

    /// <summary>
    /// 탭 애니메이션이 끝났을 때 호출되는 함수
    /// </summary>
    public void FinishTween()
    {
        // Moves a running state to its resting state, which stops the per-frame events in Update;
        // in Up or Down a call changes nothing.
        if (scroll_item_state == ScrollItemState.PlayUp)
        {
            SetScrollState(ScrollItemState.Up);
        }
        else if (scroll_item_state == ScrollItemState.PlayDown)
        {
            SetScrollState(ScrollItemState.Down);
        }
    }

    /// <summary>
    /// 스크롤 아이템 상태값 설정
    /// </summary>
    /// <param name="state_"></param>
    private void SetScrollState(ScrollItemState state_)
    {
        // The clicked highlight is on exactly while the panel is open or opening, so every state
        // change goes through here to keep the two in step.
        this.scroll_item_state = state_;

        // MEMO : 클릭된 효과는 Down 일때나 PlaDown 일때 ON 해야한다.
        if (sprite_clicked_effect)
            sprite_clicked_effect.gameObject.SetActive(scroll_item_state == ScrollItemState.Down || scroll_item_state == ScrollItemState.PlayDown);
    }

    /// <summary>
    /// This and the following event methods post a UIObject event whose param is this row's user
    /// id; the panel that handles it decides what the click does.
    /// </summary>
    public void CreateEventClickedScrollItem()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ScrollItem_Clicked).event_param.param = user_guid;
    }

    public void CreateEventClickedRejectJoin()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ClickedRejectJoin).event_param.param = user_guid;
    }

    public void CreateEventClickedApproveJoin()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ClickedApproveJoin).event_param.param = user_guid;
    }

    /// <summary>
    /// The detail request carries the nickname instead of the id.
    /// </summary>
    public void CreateEventClickedShowDetail()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ShowDetail).event_param.param = user_nickname;
    }

    /// <summary>
    /// Outside the guild lobby the detail request skips the event system and asks the chat manager
    /// directly for the character info by nickname.
    /// </summary>
    public void CreateEventClickedShowDetailNotGuildLobby()
    {
        UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(user_nickname, 0);
    }

    public void CreateEventClickedDeportation()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ClickDeportation).event_param.param = user_guid;
    }

    public void CreateEventClickedDemotion()
    {
        EventManager.instance.CreateEventRegister(
                    (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ClickDemotion).event_param.param = user_guid;
    }

    public void CreateEventClickedPromotion()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_UIObject.UI_PanelGuildInfo_ClickPromotion).event_param.param = user_guid;
    }

    /// <summary>
    /// Posted without a param; Update sends it every frame while the panel slides.
    /// </summary>
    public void CreateEventUpdateScrollView()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.eEvenType.UIObject,
            (int)EventManager.eEventMsgID_Parent_Control.UI_Panel_GuildInfo_Message_OnUpdateScrollView);
    }

    /// <summary>
    /// 스크롤 아이템을 클릭했을 때 UI를 변경하는 이벤트 호출
    /// </summary>
    /// <param name="event_param_"></param>
    void EventClickedScrollItem(EventManager.EventParam event_param_)
    {
        // Only JoinApplied and DetailInfo rows respond to the general click event; member and
        // management rows wait for their own events below.
        if (scroll_item_type != ScrollItemType.Default && scroll_item_type != ScrollItemType.Management)
            SetClickedScrollItem(event_param_);
    }

    /// <summary>
    /// 관리자 스크롤 아이템을 클릭했을 때 UI를 변경하는 이벤트 호출
    /// </summary>
    /// <param name="event_param_"></param>
    void EventClickedScrollItemManagement(EventManager.EventParam event_param_)
    {
        // Routes the management list's click event only to Management rows, so other lists' rows
        // ignore it.
        if (scroll_item_type == ScrollItemType.Management)
            SetClickedScrollItem(event_param_);
    }

    /// <summary>
    /// 멤버 스크롤 아이템을 클릭했을 때 UI를 변경하는 이벤트 호출
    /// </summary>
    /// <param name="event_param_"></param>
    void EventClickedScrollItemMyJoinedPanel(EventManager.EventParam event_param_)
    {
        // Routes the member list's click event only to Default rows.
        if (scroll_item_type == ScrollItemType.Default)
            SetClickedScrollItem(event_param_);
    }
}
