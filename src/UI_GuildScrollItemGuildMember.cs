/*
 * Drives one row of the guild member list, which can show a regular member, a member under
 * management, a join applicant or a member in another guild's detail view. Awake caches every
 * child widget by hierarchy path and builds a table that says which widgets each row type shows. A
 * SetInfo call picks the row type, applies that table and fills the widgets. Clicks go out through
 * EventManager carrying user_guid, and the click handlers registered in Start bring that guid back
 * so only the clicked row expands its bottom frame and every other open row collapses. FinishTween
 * must run when the bottom tween ends to settle the row state.
 */
using UnityEngine;

public class UI_GuildScrollItemGuildMember : MonoBehaviour
{
    // The guild state a released member item shows (its member info).
    public enum MouseEventType { UP = (int)UI_GuildManager.GuildState.ShowMemberInfo }
    /// <summary>
    /// Up is the resting state and the state after the reverse tween; Down is the state after the
    /// forward tween, when the clicked effect is shown. PlayUp and PlayDown last while a tween runs
    /// and are settled by FinishTween.
    /// </summary>
    private enum ScrollItemState
    {
        Up,
        PlayUp, // 올라가는 중.
        PlayDown, // 내려가는 중.
        Down
    }
    private enum ScrollItemType
    {
        Default, // 일반.
        Management, // 관리.
        JoinApplied, // 가입신청.
        DetailInfo, // 상세정보 상단바 길드 정보
        NotGuildLobby, // 내길드 아님
    }
    private enum UIObjectType
    {
        Icon,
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
        DetailNotGuildLobby,
        ButtonMandate,
        ContributionTitle,
        ContributionValue
    }

    /// <summary>
    /// For each row type, whether each UIObjectType widget is shown; filled once in Awake and read
    /// by SetUIOnOff.
    /// </summary>
    private System.Collections.Generic.Dictionary<ScrollItemType, System.Collections.Generic.Dictionary<UIObjectType, bool>> state;
    private UISprite sprite_icon_bg;
    private UISprite sprite_icon;
    private UILabel label_rank;
    private UISprite sprite_level;
    private UILabel label_level;
    private UILabel label_name;
    private UILabel label_name_in_join_applied; // 혹시 이름이 겹치면 이렇게 하자.
    private UILabel label_connect_time;
    private UILabel label_enter_war;
    private UISprite sprite_enter_war;
    private UISprite button_reject_join_button;
    private UISprite button_approve_join_button;
    private TweenPosition tweenposition_bottom;

    private UILabel label_character;
    private UILabel label_attack;

    private UIButton button_detail; // 상세정보.
    private UIButton button_deportation; // 추방하기.
    private UIButton button_demotion; // 강등.
    private UIButton button_promotion; // 승진.
    private UIButton button_detail_not_guild_lobby;
    private UIButton button_mandate; // 길드 마스터 위임하기.

    /// <summary>
    /// Id of the shown member or applicant, set by each SetInfo call and sent as the parameter of
    /// most outgoing events; stays 0 until a SetInfo call.
    /// </summary>
    private long user_guid;
    private string user_nickname;

    private ScrollItemState scroll_item_state;
    /// <summary>
    /// Decides which of the three registered click handlers react, so it must be set before the
    /// first click event arrives.
    /// </summary>
    private ScrollItemType scroll_item_type;

    /// <summary>
    /// Frame sprite per member grade; SetInfoCommon indexes it with memberGrade.
    /// </summary>
    private string[] sprite_name_for_char_frame = new string[3];

    private UISprite sprite_clicked_effect;

    private UILabel label_LabelContributionTitle;
    private UILabel label_LabelContributionValue;

    private void Awake()
    {
        sprite_name_for_char_frame[0] = "item_bg"; // 임금, 대장
        sprite_name_for_char_frame[1] = "item_bg_02"; // 원로
        sprite_name_for_char_frame[2] = "item_bg_03"; // 일반 회원
        // Every path must exist under this object: Transform.Find returns null for a missing
        // child, and GetComponent on it would then throw.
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

        tweenposition_bottom = transform.Find("SpriteBottomFrame").GetComponent<TweenPosition>();

        label_character = transform.Find("SpriteBottomFrame/LabelCharacter").GetComponent<UILabel>();
        label_attack = transform.Find("SpriteBottomFrame/LabelAttack").GetComponent<UILabel>();
        button_detail = transform.Find("SpriteBottomFrame/ButtonDetail").GetComponent<UIButton>();
        button_deportation = transform.Find("SpriteBottomFrame/ButtonDeportation").GetComponent<UIButton>();
        button_demotion = transform.Find("SpriteBottomFrame/ButtonDemotion").GetComponent<UIButton>();
        button_promotion = transform.Find("SpriteBottomFrame/ButtonPromotion").GetComponent<UIButton>();

        button_detail_not_guild_lobby = transform.Find("SpriteFrame/ButtonDetail").GetComponent<UIButton>();

        button_mandate = transform.Find("SpriteBottomFrame/ButtonMandate").GetComponent<UIButton>();

        label_LabelContributionTitle = transform.Find("SpriteFrame/Info/LabelContributionTitle").GetComponent<UILabel>();
        label_LabelContributionValue = transform.Find("SpriteFrame/Info/LabelContributionValue").GetComponent<UILabel>();

        // Button captions are localized once here and are not refreshed later.
        button_detail.transform.Find("Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_Detail");
        button_deportation.transform.Find("Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_Memberbtn_Out");
        button_demotion.transform.Find("Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_Memberbtn_Demote");
        button_promotion.transform.Find("Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_Memberbtn_Promote");
        button_mandate.transform.Find("Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_Memberbtn_Auth");

        sprite_clicked_effect = transform.Find("SpriteFrame/SpriteClickedEffect").GetComponent<UISprite>();

        // Each row below passes its 20 flags in the order of the column header, which is also the
        // parameter order of CreateStateItem. The Level and EnterWar columns each drive two
        // widgets.
        state = new System.Collections.Generic.Dictionary<ScrollItemType, System.Collections.Generic.Dictionary<UIObjectType, bool>>();
        //                                                                                                     icon  rank  level name_ name_ connect enter reject approve character attack defence detail deporation demotion promotion detail_not_guild_lobby mandate    LabelContributionTitle LabelContributionValue
        state.Add(ScrollItemType.Default, CreateStateItem(true, true, true, true, false, true, true, false, false, true, true, true, true, false, false, false, false, false, true, true));         
        state.Add(ScrollItemType.Management, CreateStateItem(true, true, true, true, false, true, true, false, false, false, false, false, false, true, true, true, false, true, true, true));             
        state.Add(ScrollItemType.JoinApplied, CreateStateItem(true, false, false, false, true, false, false, true, true, false, false, false, true, false, false, false, false, false, false, false));        
        state.Add(ScrollItemType.DetailInfo, CreateStateItem(true, true, true, true, false, true, false, false, false, true, true, true, true, false, false, false, false, false, false, false));        
        state.Add(ScrollItemType.NotGuildLobby, CreateStateItem(true, true, true, true, false, true, true, false, false, true, true, true, true, false, false, false, true, false, true, true));       

        // Starts collapsed without sampling the tween; InitTween also resets the tween's position.
        SetScrollState(ScrollItemState.Up);
    }

    private void Start()
    {
        // Each registration below routes a row click from the guild manager to this row. Each
        // handler filters by scroll_item_type, so only rows of the matching type respond.
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DefineObjectIndex.ScrollView, EventClickedScrollItem, true); // 길드원 소속조직 정보 창.
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DefineObjectIndex.MemberManagementPanel, EventClickedScrollItemManagement, true); // 멤버 관리.
        // Unlike the other two registrations, this one uses a string built from the InfoPanel and
        // MemberManagementPanel indexes joined with ",!" and passes no trailing flag.
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)(UI_GuildManager.DefineObjectIndex.InfoPanel)).ToString() + ",!" + ((int)(UI_GuildManager.DefineObjectIndex.MemberManagementPanel)).ToString(), EventClickedScrollItemMyJoinedPanel);
    }

    private void Update()
    {
        // While the bottom frame is moving, the scroll view is told to update every frame so it
        // can follow the row's changing size; this stops on its own once FinishTween sets Up or
        // Down.
        if (scroll_item_state == ScrollItemState.PlayUp ||
            scroll_item_state == ScrollItemState.PlayDown)
        { // 스크롤 했을때 위치 잡히지 않았던 문제때문에 추가함.
            CreateEventUpdateScrollView();
        }
    }

    /// <summary>
    /// Builds one visibility row. The arguments are positional, so adding a widget type means
    /// adding a parameter and an entry here, plus a column in every row in Awake.
    /// </summary>
    private System.Collections.Generic.Dictionary<UIObjectType, bool> CreateStateItem(
        bool icon_, bool rank_, bool level_, bool name_, bool name_in_join_applied, bool connect_time_, bool enter_war_, bool button_reject_, bool button_approve_,
        bool character_, bool attack_, bool defence, bool detail_, bool deportation_, bool demotion_, bool promotion_, bool detail_not_guild_lobby_, bool mandate_, 
        bool LabelContributionTitle, bool LabelContributionValue)
    {
        // Each key is added once, so every row holds all 20 UIObjectType keys and the indexers in
        // SetUIOnOff cannot miss.
        System.Collections.Generic.Dictionary<UIObjectType, bool> tmp_dic = new System.Collections.Generic.Dictionary<UIObjectType, bool>();
        tmp_dic.Add(UIObjectType.Icon, icon_);
        tmp_dic.Add(UIObjectType.Rank, rank_);
        tmp_dic.Add(UIObjectType.Level, level_);
        tmp_dic.Add(UIObjectType.Name, name_);
        tmp_dic.Add(UIObjectType.NameInJoinApplied, name_in_join_applied);
        tmp_dic.Add(UIObjectType.ConnectTime, connect_time_);
        tmp_dic.Add(UIObjectType.EnterWar, enter_war_);
        tmp_dic.Add(UIObjectType.ButtonRejectJoinButton, button_reject_);
        tmp_dic.Add(UIObjectType.ButtonApproveJoinButton, button_approve_);

        tmp_dic.Add(UIObjectType.Character, character_);
        tmp_dic.Add(UIObjectType.Attack, attack_);
        tmp_dic.Add(UIObjectType.Defence, defence);
        tmp_dic.Add(UIObjectType.ButtonDeatil, detail_);
        tmp_dic.Add(UIObjectType.ButtonDeportation, deportation_);
        tmp_dic.Add(UIObjectType.ButtonDemotion, demotion_);
        tmp_dic.Add(UIObjectType.ButtonPromotion, promotion_);

        tmp_dic.Add(UIObjectType.DetailNotGuildLobby, detail_not_guild_lobby_);

        tmp_dic.Add(UIObjectType.ButtonMandate, mandate_);

        tmp_dic.Add(UIObjectType.ContributionTitle, LabelContributionTitle);
        tmp_dic.Add(UIObjectType.ContributionValue, LabelContributionValue);

        return tmp_dic;
    }
    // 각 type의 UI를 키고 끄기.
    private void SetUIOnOff(ScrollItemType scroll_item_type_)
    {
        // An unknown type leaves every widget as it was.
        if (state.ContainsKey(scroll_item_type_) == false)
            return;

        System.Collections.Generic.Dictionary<UIObjectType, bool> tmp_dic = state[scroll_item_type_];

        // Each widget is null-checked with Unity's object test, so a widget that failed to bind is
        // skipped. sprite_icon_bg is never toggled and stays visible for every type.
        if (sprite_icon)
        {
            sprite_icon.gameObject.SetActive(tmp_dic[UIObjectType.Icon]);
        }
        if (label_rank)
        {
            label_rank.gameObject.SetActive(tmp_dic[UIObjectType.Rank]);
        }
        if (sprite_level)
        {
            sprite_level.gameObject.SetActive(tmp_dic[UIObjectType.Level]);
        }
        if (label_level)
        {
            label_level.gameObject.SetActive(tmp_dic[UIObjectType.Level]);
        }
        if (label_name)
        {
            label_name.gameObject.SetActive(tmp_dic[UIObjectType.Name]);
        }
        if (label_name_in_join_applied)
        {
            label_name_in_join_applied.gameObject.SetActive(tmp_dic[UIObjectType.NameInJoinApplied]);
        }
        if (label_connect_time)
        {
            label_connect_time.gameObject.SetActive(tmp_dic[UIObjectType.ConnectTime]);
        }
        if (label_enter_war)
        {
            label_enter_war.gameObject.SetActive(tmp_dic[UIObjectType.EnterWar]);
        }
        if (sprite_enter_war)
        {
            sprite_enter_war.gameObject.SetActive(tmp_dic[UIObjectType.EnterWar]);
        }
        if (button_reject_join_button)
        {
            button_reject_join_button.gameObject.SetActive(tmp_dic[UIObjectType.ButtonRejectJoinButton]);
        }
        if (button_approve_join_button)
        {
            button_approve_join_button.gameObject.SetActive(tmp_dic[UIObjectType.ButtonApproveJoinButton]);
        }
        if (label_character)
        {
            label_character.gameObject.SetActive(tmp_dic[UIObjectType.Character]);
        }
        if (label_attack)
        {
            label_attack.gameObject.SetActive(tmp_dic[UIObjectType.Attack]);
        }
        if (button_detail)
        {
            button_detail.gameObject.SetActive(tmp_dic[UIObjectType.ButtonDeatil]);
        }
        if (button_deportation)
        {
            button_deportation.gameObject.SetActive(tmp_dic[UIObjectType.ButtonDeportation]);
        }
        if (button_demotion)
        {
            button_demotion.gameObject.SetActive(tmp_dic[UIObjectType.ButtonDemotion]);
        }
        if (button_promotion)
        {
            button_promotion.gameObject.SetActive(tmp_dic[UIObjectType.ButtonPromotion]);
        }
        if(button_detail_not_guild_lobby)
        {
            button_detail_not_guild_lobby.gameObject.SetActive(tmp_dic[UIObjectType.DetailNotGuildLobby]);
        }
        if (button_mandate)
        {
            button_mandate.gameObject.SetActive(tmp_dic[UIObjectType.ButtonMandate]);
        }

        if (label_LabelContributionTitle)
        {
            label_LabelContributionTitle.gameObject.SetActive(tmp_dic[UIObjectType.ContributionTitle]);
        }

        if(label_LabelContributionValue)
        {
            label_LabelContributionValue.gameObject.SetActive(tmp_dic[UIObjectType.ContributionValue]);
        }
    }

    public void SetInfoGuildMemberNotGuildLobby(RES_GuildMemberEntity guild_member_)
    {
        // The type is NotGuildLobby, so clicks reach this row through EventClickedScrollItem,
        // while the visibility comes from the Default row.
        scroll_item_type = ScrollItemType.NotGuildLobby;
        SetUIOnOff(ScrollItemType.Default);
        SetInfoCommon(guild_member_);
    }

    public void SetInfoGuildMember(RES_GuildMemberEntity guild_member_)
    {
        scroll_item_type = ScrollItemType.Default;
        SetUIOnOff(ScrollItemType.Default);
        SetInfoCommon(guild_member_);
    }

    public void SetInfoInDetailInfo(RES_GuildMemberEntity guild_member_)
    {
        scroll_item_type = ScrollItemType.DetailInfo;
        SetUIOnOff(ScrollItemType.DetailInfo);
        SetInfoCommon(guild_member_);
    }

    /// <summary>
    /// Fills the shared widgets from a member entity. It also sets user_guid and user_nickname,
    /// which the outgoing events send. It changes no visibility, so callers apply SetUIOnOff first.
    /// </summary>
    public void SetInfoCommon(RES_GuildMemberEntity guild_member_)
    {
        user_guid = guild_member_.userIdx;
        user_nickname = guild_member_.nickName;
        // A grade outside the three cases leaves label_rank with its previous text.
        switch ((GuildPosion)guild_member_.memberGrade)
        {
            case GuildPosion.LEADER:
                if (label_rank)
                {
                    label_rank.text = CommonMethod.GetLocalText("IDS_Guild_Term_Leader"); // 임금.
                }
                break;
            case GuildPosion.SUBLEADER:
                if (label_rank)
                {
                    label_rank.text = CommonMethod.GetLocalText("IDS_Guild_Term_Guardian"); // 원로.
                }
                break;
            case GuildPosion.MEMBER:
                if (label_rank)
                {
                    label_rank.text = CommonMethod.GetLocalText("IDS_Guild_Term_Member"); // 일반 회원.
                }
                break;
        }
        if (sprite_icon)
        {
            // The resources table is looked up twice. A character type with no entry gets a
            // single-space sprite name.
            sprite_icon.spriteName = TableManager.instance.tableResources.GetData(guild_member_.charType) != null ? TableManager.instance.tableResources.GetData(guild_member_.charType).spriteName : " ";
        }
        if (sprite_icon_bg)
        {
            // memberGrade is used directly as the array index, so it must be 0, 1 or 2; any other
            // value throws IndexOutOfRangeException.
            sprite_icon_bg.spriteName = sprite_name_for_char_frame[guild_member_.memberGrade];
        }
        if (label_name)
        {
            label_name.text = guild_member_.nickName;
        }
        if (label_level)
        {
            // Level 35 shows as "35.".
            label_level.text = guild_member_.charLevel + ".";
        }
        if (label_connect_time)
        {
            // visitDate is treated as UTC, because DateTime subtraction does not convert between
            // kinds.
            System.DateTime now_time = System.DateTime.UtcNow;
            System.DateTime offline_time = guild_member_.visitDate;

            System.TimeSpan diff_time = now_time - offline_time;

            string time_string = "";

            // Days and hours appear only when they are nonzero, while minutes always appear. For
            // example, 1 day, 0 hours and 5 minutes becomes "1"+Day+" 5"+Minute, and 0 days, 0
            // hours and 0 minutes becomes "0"+Minute.
            time_string += (diff_time.Days != 0 ? (diff_time.Days + CommonMethod.GetLocalText("IDS_Guild_Main_Day") + " ") : "");
            time_string += (diff_time.Hours != 0 ? (diff_time.Hours + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineHour") + " ") : "");
            time_string += (diff_time.Minutes + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineMinute"));

            label_connect_time.text = string.Format("{0}{1}", CommonMethod.GetLocalText("IDS_Guild_EntryCheck"), time_string);
        }
        if (label_enter_war)
        {
            // isEntryWar 0 means a grey colour with the deny text and the "_02" icon; any other
            // value means a red tone with the allow text and the "_01" icon.
            label_enter_war.text = guild_member_.isEntryWar == 0 ? CommonMethod.GetLocalText("IDS_Guild_Main_WarDraft_Deny") : CommonMethod.GetLocalText("IDS_Guild_Main_WarDraft_Allow");
            label_enter_war.color = guild_member_.isEntryWar == 0 ? new Color(0.6392157f, 0.6392157f, 0.6392157f) : new Color(0.9411765f, 0.39215687f, 0.37254903f);
            // Hides the label only on the viewer's own row. It is checked only while active, so it
            // can never show a label the visibility table turned off. The war sprite is a child of
            // this label and is hidden with it.
            if (label_enter_war.gameObject.activeSelf)
            {
                label_enter_war.gameObject.SetActive(user_guid != GuildData.GetMyEntity().userIdx);
            }
        }
        if (sprite_enter_war)
        {
            sprite_enter_war.spriteName = guild_member_.isEntryWar == 0 ? "icon_war_wish_02" : "icon_war_wish_01";
        }
        if (label_character)
        {
            // The character table entry is looked up by charType, and its name_kor field serves as
            // a localization key.
            TableDataBaseCharacter character_info = TableManager.instance.tableBaseCharacter.GetData(guild_member_.charType);
            label_character.text = CommonMethod.GetLocalText(character_info.name_kor);
        }
        if (label_attack)
        {
            label_attack.text = guild_member_.battlePower.ToString();
        }
        if(label_LabelContributionTitle)
        {
            label_LabelContributionTitle.text = CommonMethod.GetLocalText("IDS_Guild_wealth_Contribution");
        }
        if(label_LabelContributionValue)
        {
            // guild_contribution is cast to int before comma formatting.
            label_LabelContributionValue.text = CommonMethod.GetCommaText((int)guild_member_.guild_contribution);
        }
    }

    /// <summary>
    /// Shows an applicant from plain values rather than an entity. Only the icon and the applicant
    /// name label are filled; rank, level and connect time are hidden by the JoinApplied row.
    /// </summary>
    public void SetInfoJoinApplied(string user_name_, long guid_, int char_type_)
    {
        scroll_item_type = ScrollItemType.JoinApplied;
        SetUIOnOff(ScrollItemType.JoinApplied);

        user_guid = guid_;
        user_nickname = user_name_;

        if (sprite_icon)
        {
            sprite_icon.spriteName = TableManager.instance.tableResources.GetData(char_type_) != null ? TableManager.instance.tableResources.GetData(char_type_).spriteName : " ";
        }
        if (label_name_in_join_applied)
        {
            label_name_in_join_applied.text = user_name_;
        }
    }

    /// <summary>
    /// The visibility row shows the deportation, demotion, promotion and mandate buttons. Below,
    /// each button is only enabled or disabled, so a disabled button stays visible.
    /// </summary>
    public void SetInfoGuildMemberInManagement(RES_GuildMemberEntity guild_member_, bool master_)
    {
        scroll_item_type = ScrollItemType.Management;
        SetUIOnOff(ScrollItemType.Management);

        SetInfoCommon(guild_member_);

        // On the viewer's own row, all four management buttons are disabled whatever their grade.
        if (guild_member_.userIdx == GuildData.GetMyEntity().userIdx) // 나에게는 버튼 다 끄기.
        { // if this member is me.
            if (button_deportation)
            {
                //the exile member is me, so disable
                button_deportation.isEnabled = false;
            }
            if (button_demotion)
            {
                //the demotion member is me,so demotion btn disable
                button_demotion.isEnabled = false;
            }
            if (button_promotion)
            {
                button_promotion.isEnabled = false;
            }
            if (button_mandate)
            {
                button_mandate.isEnabled = false;
            }
        }
        else
        {
            if (button_deportation)
            {
                // Deportation depends only on the target being a regular member; the viewer's own
                // grade is not checked here.
                button_deportation.isEnabled = (guild_member_.memberGrade == (int)GuildPosion.MEMBER);
            }
            if (button_demotion)
            {
                // Demotion and mandate both need a leader viewer and a sub-leader target, and
                // promotion needs a leader viewer and a regular-member target. For example, a
                // leader viewing a sub-leader gets demotion and mandate but not promotion.
                button_demotion.isEnabled = GuildData.IsGuildLeader() && (guild_member_.memberGrade == (int)GuildPosion.SUBLEADER);
            }
            if (button_promotion)
            {
                button_promotion.isEnabled = GuildData.IsGuildLeader() && (guild_member_.memberGrade == (int)GuildPosion.MEMBER);
            }
            if (button_mandate)
            {
                button_mandate.isEnabled = GuildData.IsGuildLeader() && (guild_member_.memberGrade == (int)GuildPosion.SUBLEADER);
            }
            
        }
    }

    /// <summary>
    /// Disables demotion, promotion and mandate, leaving deportation and visibility as they are.
    /// Called after SetInfoGuildMemberInManagement, it overrides that method's grade-based
    /// enabling.
    /// </summary>
    public void SetInfoGuildMemberEtc()
    {
        if (button_demotion)
        {
            button_demotion.isEnabled = false;
        }
        if (button_promotion)
        {
            button_promotion.isEnabled = false;
        }
        if (button_mandate)
        {
            button_mandate.isEnabled = false;
        }
    }

    public long GetUserGUID()
    {
        return user_guid;
    }

    public void SetClickedScrollItem(EventManager.EventParam event_param_)
    {
        // The parameter must be a boxed long: unboxing anything else throws InvalidCastException.
        long param_guid = (long)(event_param_.param);
        if (param_guid == user_guid)
        {
            // A click on this row toggles it: a row that is open or opening closes, and a row that
            // is closed or closing opens.
            if (scroll_item_state == ScrollItemState.Down ||
                scroll_item_state == ScrollItemState.PlayDown)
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
        else if (param_guid != user_guid &&
                 scroll_item_state != ScrollItemState.Up)
        {
            SetScrollState(ScrollItemState.PlayUp);
            tweenposition_bottom.PlayReverse();
        }
    }

    /// <summary>
    /// Snaps the bottom frame back to the tween's start at once, with no animation, and marks the
    /// row Up, so a reused row does not keep a previous open state.
    /// </summary>
    public void InitTween()
    {
        LogMgr.Log(LogEnum.Default, "inittween");
        if (tweenposition_bottom)
        {
            tweenposition_bottom.tweenFactor = 0.0f;            
            tweenposition_bottom.Sample(0.0f, true);
        }
        SetScrollState(ScrollItemState.Up);
    }
    /// <summary>
    /// Settles a finished animation. Calling it outside PlayUp or PlayDown changes nothing.
    /// </summary>
    public void FinishTween()
    {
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
    /// Every state change goes through here so the clicked effect stays in step: it shows only in
    /// Down and is moved to this row's position.
    /// </summary>
    private void SetScrollState(ScrollItemState state_)
    {
        scroll_item_state = state_;
        
        if (sprite_clicked_effect)
        {
            sprite_clicked_effect.gameObject.SetActive(scroll_item_state == ScrollItemState.Down);
            sprite_clicked_effect.transform.position = transform.position;
        }
    }

    public void CreateEventClickedScrollItem()
    {
        // The click is broadcast with user_guid as its parameter; it comes back through the
        // handlers registered in Start, and each row compares that guid with its own in
        // SetClickedScrollItem.
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }
    public void CreateEventClickedRejectJoin()
    {
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_RejectJoin, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }
    public void CreateEventClickedApproveJoin()
    {
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_ApproveJoin, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }

    // 길드원 상세정보.
    public void CreateEventClickedShowDetail()
    {
        // The detail request sends the nickname; every other button event sends user_guid.
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_ShowDetail, EventManager.eEventDisseminate.None).event_param.param = user_nickname;
    }
    // 길드원 추방.
    public void CreateEventClickedDeportation()
    {
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_Deportation, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }
    // 길드원 강등.
    public void CreateEventClickedDemotion()
    {
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_Demotion, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }
    // 길드원 승진.
    public void CreateEventClickedPromotion()
    {
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_Promotion, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }

    public void CreateEventUpdateScrollView()
    {
        // Sends no parameter.
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_UpdateScrollView, EventManager.eEventDisseminate.None);
    }

    /// <summary>
    /// Nothing is sent here. A two-button confirmation popup is opened, and the mandate event is
    /// sent only when the popup calls MandateSend.
    /// </summary>
    public void CreateEventClickedMandate()
    {
        string local_title = CommonMethod.GetLocalText("IDS_Guild_Manage_Memberbtn_Auth");
        string local_desc = CommonMethod.GetLocalText("IDS_Guild_Msg_MemberAuth");
        string local_cancel = CommonMethod.GetLocalText("IDS_System_Button_Cancel");
        string local_confirm = CommonMethod.GetLocalText("IDS_System_Button_Accept");

        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(
            local_title,
            local_desc,
            local_cancel,
            local_confirm,
            null,
            MandateSend,
            eTitlePopupTwoBtn_Type.DEFAULT
            );
    }

    /// <summary>
    /// Reads user_guid when the popup calls it, so the id is whatever the row holds at that moment.
    /// </summary>
    private void MandateSend()
    {
        EventManager.instance.CreateEventRegister(EventManager.EventDistributor.GuildScrollItem, EventManager.EventReceiver.GuildScrollItem_Button_Mandate, EventManager.eEventDisseminate.None).event_param.param = user_guid;
    }
    /// <summary>
    /// Handles list clicks for the DetailInfo, JoinApplied and NotGuildLobby types; Default and
    /// Management rows use the other two handlers.
    /// </summary>
    private void EventClickedScrollItem(EventManager.EventParam event_param_)
    {
        if (scroll_item_type != ScrollItemType.Default && scroll_item_type != ScrollItemType.Management)
        {
            SetClickedScrollItem(event_param_);
        }
    }
    /// <summary>
    /// Only rows filled through SetInfoGuildMemberInManagement respond.
    /// </summary>
    private void EventClickedScrollItemManagement(EventManager.EventParam event_param_)
    {
        if (scroll_item_type == ScrollItemType.Management)
        {
            SetClickedScrollItem(event_param_);
        }
    }
    /// <summary>
    /// Only rows filled through SetInfoGuildMember respond.
    /// </summary>
    private void EventClickedScrollItemMyJoinedPanel(EventManager.EventParam event_param_)
    {
        if (scroll_item_type == ScrollItemType.Default)
        {
            SetClickedScrollItem(event_param_);
        }
    }    
}
