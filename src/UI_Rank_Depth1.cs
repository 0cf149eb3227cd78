/*
 * Drives a second-level rank row and, for character power and experience boards, builds a list of
 * per-class Rank_Depth2 slots under ChildList. initUI takes the row's RankBoardInfo, sets the
 * title and builds the children. It then picks an icon or a raid background from the board type
 * and sub-type, and sets the label alignment. Clicks on Border raise UI_RANK_DEPTH1_EVENT_ONCLICK
 * with the row's info. Visible_Selected and Visible_Selected_Child recolour the row and highlight
 * the matching child. depth2RankBoardInfos links each child's info to its slot so RefreshLabel can
 * re-title them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_Rank_Depth1 : MonoBehaviour
{
    #region 상수
    //기반 아이템 슬롯 자식 오브젝트 이름
    private const string    STR_CHILDNAME               = "RankCharacter";
    /// <summary>
    /// Resource path of the child slot prefab, loaded once per child in MakeUI_Depth2.
    /// </summary>
    private const string    SLOT_CHILD                  = "Prefabs/OutGame/OutGameEtc/Rank_Depth2"; 

    // icon
    private const string    SPRITE_ICON_1               = "icon_stat_01";       // pvp 
    private const string    SPRITE_ICON_2               = "icon_stat_02";
    private const string    SPRITE_ICON_3               = "icon_stat_03";       // deffense grade
    private const string    SPRITE_ICON_4               = "icon_stat_04";       // health grade
    private const string    SPRITE_ICON_5               = "icon_stat_05";       // total power
    private const string    SPRITE_ICON_6               = "icon_stat_06";       // pvp in free battle
    private const string    SPRITE_ICON_7               = "icon_stat_07";       // level
    private const string    SPRITE_ICON_8               = "icon_stat_08";       // level
    private const string    SPRITE_ICON_9               = "icon_stat_09";       // honor

    private const string    SPRITE_ICON_LEVEL           = "icon_level_01";

    // bg 
    private const string    SPRITE_ICON_BG_1            = "Raid_difficulty_thumbnail_01_Mini";
    private const string    SPRITE_ICON_BG_2            = "Raid_difficulty_thumbnail_04_Mini";
    private const string    SPRITE_ICON_BG_3            = "Raid_difficulty_thumbnail_03_Mini";
    private const string    SPRITE_ICON_BG_4            = "Raid_difficulty_thumbnail_02_Mini";
    private const string    SPRITE_ICON_BG_5            = "Raid_difficulty_thumbnail_08_Mini";
    private const string    SPRITE_ICON_BG_6            = "Raid_difficulty_thumbnail_07_Mini";
    private const string    SPRITE_ICON_BG_7            = "Raid_difficulty_thumbnail_06_Mini";
    private const string    SPRITE_ICON_BG_8            = "Raid_difficulty_thumbnail_05_Mini";
    #endregion

    #region 변수
    private UILabel         lbl_text;
    private UISprite        spt_select;
    /// <summary>
    /// Two rounded background sprites, shown and hidden together with spt_select to mark the row as
    /// selected.
    /// </summary>
    private UISprite        spt_select_round1, spt_select_round2;

    private UISprite        spt_icon;
    private UISprite        spt_icon_bg;

    private GameObject      obj_child;
    private UnityEngine.Color32  Color_UnVisible;
    private UnityEngine.Color32  Color_Visible;

    /// <summary>
    /// Added to each child slot's measured size to give the row step. For example, a slot 40 units
    /// high gets a 45-unit step.
    /// </summary>
    private Vector2         ItemPadding = new Vector2(5, 5);

    private RankBoardInfo   Info_depth1 = null;
    /// <summary>
    /// Maps every info created for a child slot to that slot. It is filled in MakeUI_Depth2 and
    /// walked by RefreshDepth2Label.
    /// </summary>
    private Dictionary<RankBoardInfo, UI_Rank_Depth2> depth2RankBoardInfos = new Dictionary<RankBoardInfo, UI_Rank_Depth2>();
    #endregion

    #region 생성, 소멸, 초기화

    void Awake()
    {
        // Each of these paths must exist, because Find returns null for a missing child and the
        // chained GetComponent call then throws.
        lbl_text        = transform.Find("Border/lbl_text").GetComponent<UILabel>();
        spt_select      = transform.Find("Border/spt_select").GetComponent<UISprite>();
        spt_select_round1 = transform.Find("Border/spt_bg_round").GetComponent<UISprite>();
        spt_select_round2 = transform.Find("Border/spt_bg_round2").GetComponent<UISprite>();
        spt_icon        = transform.Find("Border/spt_icon").GetComponent<UISprite>();
        spt_icon_bg     = transform.Find("Border/spt_icon_bg").GetComponent<UISprite>();
        obj_child       = transform.Find("ChildList").GetComponent<Transform>().gameObject;

        // Grey is used for unselected rows and white for selected ones; Visible_Selected applies
        // them to lbl_text.
        Color_UnVisible = new Color32(200, 200, 200, 255);
        Color_Visible   = new Color32(255, 255, 255, 255);

        Info_depth1     = new RankBoardInfo();

        // Both icon sprites stay hidden until SetIcon shows the one that fits the board type.
        spt_icon.gameObject.SetActive(false);
        spt_icon_bg.gameObject.SetActive(false);
    }

    void Start()
    {
        // event
        CreateEventState();
    }

    private void CreateEventState()
    {
        // slot
        transform.Find("Border").GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate () {
            // Info_depth1 is the object given to initUI, so the event carries the row's live info,
            // including the IsActive flag set by Visible_Selected.
            if (Info_depth1 != null)
            {
                EventManager.EventParam param   = new EventManager.EventParam();
                param.param                     = Info_depth1;
                EventManager.instance.CreateEventRegister(EventManager.eClientEvent.ONE_STRING, (int)EVENT_STRING.UI_RANK_DEPTH1_EVENT_ONCLICK, param);
            }
            else
            {
                EventManager.instance.CreateEventRegister(EventManager.eClientEvent.ONE_STRING, (int)EVENT_STRING.UI_RANK_DEPTH1_EVENT_ONCLICK);
            }
        }));
    }

    #endregion

    #region 사용자 함수

    /// <summary>
    /// 텍스트 갱신
    /// </summary>
    public void RefreshLabel(RankBoardInfo rankBoardInfo)
    {
        lbl_text.text = CommonMethod.GetLocalText(rankBoardInfo._label_title_depth1);

        // Child labels are refreshed from their own infos in the dictionary, not from
        // rankBoardInfo.
        RefreshDepth2Label();
    }

    /// <summary>
    /// Shows the Lock overlay on character boards when the user's level is below a table limit.
    /// TOTALPOWER uses the OWNER_MAX_RATTING_LIMIT row and EXPERIENCE uses the
    /// OTHER_MAX_RATTING_LIMIT row; each reads its first param as the required level. With a limit
    /// of 30 and a user at level 25, 30 &gt; 25, so Lock is shown and [n1] in its title becomes 30.
    /// At level 30 or above the overlay is hidden, but the title is still set.
    /// </summary>
    public void RefreshLockUI()
    {
        // character 는 limit 처리 되어 있지 않는 경우
        if (Info_depth1._eRankBoard_Type == eRankBoard_Type.CHARACTER)
        {
            int userLevel = NetworkData.UserInfo.instance.GetLevel();

            TableDataSystemClientCommand ownerLimitData = TableManager.instance.tableDataSystemClientCommand.GetData((int)eCHARACTER_DETAIL_COMMAND.OWNER_MAX_RATTING_LIMIT);
            // Both checks drive the same Lock object, so the row's own sub-type decides which of
            // the two limits applies.
            if (ownerLimitData != null && Info_depth1._eRankDepth1_Char == eRankDepth1_Char.TOTALPOWER)
            {
                transform.Find("Lock").gameObject.SetActive(ownerLimitData.listParams[0] > userLevel == true ? true : false);
                transform.Find("Lock/lbl_title").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_SelectSymbol_Lv").Replace("[n1]", ownerLimitData.listParams[0].ToString());
            }

            TableDataSystemClientCommand otherLimitData = TableManager.instance.tableDataSystemClientCommand.GetData((int)eCHARACTER_DETAIL_COMMAND.OTHER_MAX_RATTING_LIMIT);
            if (otherLimitData != null && Info_depth1._eRankDepth1_Char == eRankDepth1_Char.EXPERIENCE)
            {
                transform.Find("Lock").gameObject.SetActive(otherLimitData.listParams[0] > userLevel == true ? true : false);
                transform.Find("Lock/lbl_title").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Manage_SelectSymbol_Lv").Replace("[n1]", otherLimitData.listParams[0].ToString());
            }
        }
    }

    public void initUI(RankBoardInfo _info, int _selectDepth0 = 0)
    {
        // Only the info-to-slot map is reset here. Slot objects already under ChildList stay until
        // Clear_Child destroys them.
        depth2RankBoardInfos.Clear();

        Info_depth1     = _info;

        if (obj_child == null)
        {
            obj_child       = transform.Find("ChildList").GetComponent<Transform>().gameObject;
        }

        //UI 갱신
        RefreshLabel(Info_depth1);

        // child ui
        if (obj_child != null)
        {
            MakeUI_Depth2();
        }

        // icon 설정
        SetIcon();
        SetLabelAlignment();

        // 활성화
        gameObject.SetActive(true);

        // character 정보 랭킹 정보가 없을 경우는 button해지 
        if (_info._eRankBoard_Type == eRankBoard_Type.CHARACTER)
        {
            // Turning off the UIButton stops its onClick list, so character rows do not raise
            // UI_RANK_DEPTH1_EVENT_ONCLICK.
            transform.Find("Border").GetComponent<UIButton>().enabled = false;
        }
    }

    public void Clear_Child()
    {
        if (obj_child == null) return;

        // childCount is read once. Destroy only takes effect at the end of the frame, so the
        // indices stay valid for the whole loop.
        int count = obj_child.transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            GameObject obj = obj_child.transform.GetChild(i).gameObject;
            if (obj != null)
            {
                UnityEngine.Object.Destroy(obj);
            }
        }
    }

    /// <summary>
    /// Raid rows right-align their title, while character, guild and PVP rows left-align it. Any
    /// other type keeps the prefab's alignment.
    /// </summary>
    private void SetLabelAlignment()
    {
        switch (Info_depth1._eRankBoard_Type)
        {
            case eRankBoard_Type.CHARACTER:
            case eRankBoard_Type.GUILD:
            case eRankBoard_Type.PVP:
                lbl_text.alignment = NGUIText.Alignment.Left;
                break;

            case eRankBoard_Type.RAID:
                lbl_text.alignment = NGUIText.Alignment.Right;
                break;
        }
    }
    private void SetIcon()
    {
        // Raid rows use the background sprite instead of spt_icon. A type not listed here shows
        // neither sprite.
        switch (Info_depth1._eRankBoard_Type)
        {
            case eRankBoard_Type.CHARACTER:
                Icon_Character(); 
                break;
            case eRankBoard_Type.GUILD:
                Icon_Guild();
                break;
            case eRankBoard_Type.PVP:
                Icon_PVP();
                break;
            case eRankBoard_Type.RAID:
                Icon_Raid();
                break;
            default:
                break;
        }
    }

    private void Icon_Character()
    {       
        // A sub-type not listed keeps whatever sprite name the prefab had, but the icon is still
        // shown afterwards.
        switch (Info_depth1._eRankDepth1_Char)
        {
            case eRankDepth1_Char.TOTALPOWER: spt_icon.spriteName = SPRITE_ICON_5; break;
            case eRankDepth1_Char.EXPERIENCE: spt_icon.spriteName = SPRITE_ICON_7; break;
            case eRankDepth1_Char.RETENSION_MEASURE: spt_icon.spriteName = SPRITE_ICON_3; break;
            case eRankDepth1_Char.HEALTH_MEASURE: spt_icon.spriteName = SPRITE_ICON_4; break;
        }

        spt_icon.gameObject.SetActive(true);
    }

    private void Icon_Guild()
    {
        switch (Info_depth1._eRankDepth1_Guild)
        {
            case eRankDepth1_Guild.LEVEL: spt_icon.spriteName = SPRITE_ICON_8; break;
            case eRankDepth1_Guild.HONOR: spt_icon.spriteName = SPRITE_ICON_9; break;
            // Honor and guild-war rows share the same icon sprite.
            case eRankDepth1_Guild.GUILDWAR: spt_icon.spriteName = SPRITE_ICON_9; break;
        }

        spt_icon.gameObject.SetActive(true);
    }
    private void Icon_Raid()
    {
        switch (Info_depth1._eRankDepth1_Raid)
        {
            case eRankDepth1_Raid.Raid_1: spt_icon_bg.spriteName = SPRITE_ICON_BG_1; break;
            case eRankDepth1_Raid.Raid_2: spt_icon_bg.spriteName = SPRITE_ICON_BG_2; break;
            case eRankDepth1_Raid.Raid_3: spt_icon_bg.spriteName = SPRITE_ICON_BG_3; break;
            case eRankDepth1_Raid.Raid_4: spt_icon_bg.spriteName = SPRITE_ICON_BG_4; break;
            case eRankDepth1_Raid.Raid_5: spt_icon_bg.spriteName = SPRITE_ICON_BG_5; break;
            case eRankDepth1_Raid.Raid_6: spt_icon_bg.spriteName = SPRITE_ICON_BG_6; break;
            case eRankDepth1_Raid.Raid_7: spt_icon_bg.spriteName = SPRITE_ICON_BG_7; break;
            case eRankDepth1_Raid.Raid_8: spt_icon_bg.spriteName = SPRITE_ICON_BG_8; break;
        }
        spt_icon_bg.gameObject.SetActive(true);
    }

    private void Icon_PVP()
    {
        switch (Info_depth1._eRankDepth1_PVP)
        {
            case eRankDepth1_PVP.MUTU: spt_icon.spriteName = SPRITE_ICON_1; break;
            case eRankDepth1_PVP.FREEBATTLE: spt_icon.spriteName = SPRITE_ICON_6; break;
        }

        spt_icon.gameObject.SetActive(true);
    }
    private void RefreshDepth2Label()
    {
        // Iterates the map filled by MakeUI_Depth2. The map is empty before the first initUI and
        // for boards that get no children.
        foreach (var item in depth2RankBoardInfos)
        {
            RankBoardInfo rankBoardInfo = item.Key;
            UI_Rank_Depth2 uiRankDepth2 = item.Value;

            uiRankDepth2.RefreshLabel(rankBoardInfo);
        }
    }
    private void MakeUI_Depth2()
    {
        if (Info_depth1 == null)
        {
            return;
        }

        // 캐릭터의 경우만 Depth2를 추가한다.
        if (Info_depth1._eRankBoard_Type == eRankBoard_Type.CHARACTER &&
            (Info_depth1._eRankDepth1_Char == eRankDepth1_Char.TOTALPOWER || Info_depth1._eRankDepth1_Char == eRankDepth1_Char.EXPERIENCE))
        {
            // Runs CHAR_TOTAL + 1 times, so every class value and the CHAR_TOTAL entry itself each
            // get a slot. Each slot receives a copy of the row's info with its own class set.
            for (int char_name_depth2 = 0; char_name_depth2 < (int)eRankDepth1_CharName.CHAR_TOTAL + 1; ++char_name_depth2)
            {
                RankBoardInfo rankboard_info                = new RankBoardInfo();      rankboard_info.SetRankBoardInfo(Info_depth1);
                                                            rankboard_info._eSelectDepth1_CharName = (eRankDepth1_CharName)char_name_depth2;

                GameObject slot_object                      = RENNOTIA.AssetBundleManager.instance.Load(SLOT_CHILD, true, false) as GameObject;
                // A failed prefab load stops building the remaining slots but keeps any slots
                // already added.
                if (slot_object == null) return;

                // 생성할 아이템 슬롯의 크기
                Bounds boundsWidget                         = NGUIMath.CalculateRelativeWidgetBounds(slot_object.transform, true);
                Vector2 vSizeTotalItem                      = new Vector2(boundsWidget.size.x, boundsWidget.size.y);

                // 아이템 슬롯 크기와 여백 크기(상, 하 좌, 우) 더한 값을 저장한다.
                Vector2 vTotalItemSize                      = vSizeTotalItem + ItemPadding;

                // 순서 재배치
                int order_index                             = char_name_depth2;
                // TOTALPOWER puts the CHAR_TOTAL slot first: each class index moves down one row
                // and CHAR_TOTAL takes row 0, so class 0 lands on row 1. EXPERIENCE keeps class
                // indices as rows and skips CHAR_TOTAL entirely.
                if (Info_depth1._eRankDepth1_Char == eRankDepth1_Char.TOTALPOWER)
                {
                    order_index = (order_index < (int)eRankDepth1_CharName.CHAR_TOTAL ? order_index + 1 : 0);
                }
                else if (Info_depth1._eRankDepth1_Char == eRankDepth1_Char.EXPERIENCE)
                {
                    if (char_name_depth2 == (int)eRankDepth1_CharName.CHAR_TOTAL)
                    {
                        // 종합 순위는 경험치에서는 출력 안됨.
                        continue;
                    }
                    else
                    {
                        order_index = char_name_depth2;
                    }

                }
                // NGUITools.AddChild instantiates the prefab under ChildList, so each slot is a
                // fresh copy whose initUI looks up its own widgets.
                GameObject copyObject                       = NGUITools.AddChild(obj_child, slot_object);
                if (copyObject != null)
                {
                    UI_Rank_Depth2 slot_depth2              = copyObject.GetComponent<UI_Rank_Depth2>();
                    slot_depth2.initUI(rankboard_info, vTotalItemSize, char_name_depth2 );
                    // Rows stack downward. With a 45-unit step, row 0 sits at y = -(45 + 0 + 1) =
                    // -46 and row 1 at -(45 + 45 + 1) = -91, so the list starts one step below the
                    // row itself.
                    copyObject.transform.localPosition      = new Vector3(0, -(vTotalItemSize.y + ((vTotalItemSize.y * order_index) + 1)), 0);

                    // Keyed by the freshly created info, so RefreshDepth2Label can re-title this
                    // slot later.
                    depth2RankBoardInfos[rankboard_info]    = slot_depth2;
                }
            }
        }
    }

    /// <summary>
    /// 선택이 표시가 되었는지?
    /// </summary>
    public void Visible_Selected(bool _visible)
    {
        if (_visible == false)
        {
            this.lbl_text.color = Color_UnVisible;
        }
        else
        {
            this.lbl_text.color = Color_Visible;
        }

        // The two round sprites and spt_select follow the same flag, so the row's highlight shows
        // only while it is selected.
        this.spt_select_round1.gameObject.SetActive(_visible);
        this.spt_select_round2.gameObject.SetActive(_visible);
        this.spt_select.gameObject.SetActive(_visible);

        if (Info_depth1 != null)
        {
            Info_depth1.IsActive = _visible; 
        }
    }

    public RankBoardInfo GetRankBoardInfo()
    {
        return Info_depth1;
    }

    /// <summary>
    /// Passes the chosen class into this row's info through UpdateDepth1.
    /// </summary>
    public void Update_CharName(eRankDepth1_CharName _eSelectDepth1_CharName)
    {
        if (Info_depth1 != null)
        {
            Info_depth1.UpdateDepth1(_eSelectDepth1_CharName);
        }
    }

    public void Visible_Selected_Child(RankBoardInfo _param, eRankDepth1_CharName _eSelectDepth1_CharName)
    {
        if (obj_child == null) return;

        int count = obj_child.transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            UI_Rank_Depth2 child = obj_child.transform.GetChild(i).GetComponent<UI_Rank_Depth2>();
            if (child != null)
            {
                // A child is highlighted only when the clicked info has the same depth-1 sub-type
                // as this row and the child's class matches. Every other child is turned off,
                // including all children of other rows.
                if ((_param._eRankDepth1_Char == Info_depth1._eRankDepth1_Char) && child.GetRankBoardInfo()._eSelectDepth1_CharName == _eSelectDepth1_CharName)
                {
                    child.Visible_Selected(true);
                }
                else
                {
                    child.Visible_Selected(false);
                }
            }
        }
    }
    #endregion
}
