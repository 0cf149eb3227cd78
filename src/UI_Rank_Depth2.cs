/*
 * Drives one third-level rank slot that shows a class name or the overall total. initUI is called
 * by the row that created the slot. It stores the slot's RankBoardInfo, titles the slot from
 * _eSelectDepth1_CharName, and starts it unselected with its highlight and icon hidden. A click
 * raises UI_RANK_DEPTH2_EVENT_ONCLICK carrying that info. Visible_Selected later toggles the
 * highlight, the icon, the label colour and the info's IsActive together.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Rank_Depth2 : MonoBehaviour
{
    #region 변수
    private UIPanel     panel_frame;

    private UILabel     lbl_text;
    private UISprite    spt_select;
    private UISprite    spt_icon;

    private UnityEngine.Color32  Color_UnVisible;
    private UnityEngine.Color32  Color_Visible;

    /// <summary>
    /// Blank until initUI. After that it is the same object the creating row keeps as a dictionary
    /// key, so IsActive writes here are visible there too.
    /// </summary>
    private RankBoardInfo Info_depth2 = null;
    #endregion

    #region 생성, 소멸, 초기화

    void Awake()
    {
        if (panel_frame == null)
        {
            panel_frame = transform.GetComponent<UIPanel>();
        }

        if (spt_select == null)
        {
            spt_select  = transform.Find("spt_select").GetComponent<UISprite>();
        }
        if (spt_icon == null)
        {
            spt_icon    = transform.Find("spt_icon").GetComponent<UISprite>();
        }
        if (lbl_text == null)
        {
            lbl_text    = transform.Find("lbl_text").GetComponent<UILabel>();
        }

        Color_UnVisible = new Color32(200, 200, 200, 255);
        Color_Visible   = new Color32(255, 255, 255, 255);

        Info_depth2 = new RankBoardInfo();
    }

    void Start()
    {
        // event
        CreateEventState();
    }

    private void CreateEventState()
    {
        // slot
        transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate () {
            if (Info_depth2 != null)
            {
                EventManager.EventParam param = new EventManager.EventParam();
                param.param = Info_depth2;
                EventManager.instance.CreateEventRegister(EventManager.eClientEvent.ONE_STRING, (int)EVENT_STRING.UI_RANK_DEPTH2_EVENT_ONCLICK, param);
            }
            else
            {
                EventManager.instance.CreateEventRegister(EventManager.eClientEvent.ONE_STRING, (int)EVENT_STRING.UI_RANK_DEPTH2_EVENT_ONCLICK);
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
        // Each class value maps to its own job-name key and CHAR_TOTAL maps to the total-ranking
        // key. Any other value leaves the label empty.
        string title = string.Empty;
        switch (rankBoardInfo._eSelectDepth1_CharName)
        {
            case eRankDepth1_CharName.CHAR_10101001: title = CommonMethod.GetLocalText("IDS_PC_Job_1"); break;
            case eRankDepth1_CharName.CHAR_10102001: title = CommonMethod.GetLocalText("IDS_PC_Job_2"); break;
            case eRankDepth1_CharName.CHAR_10103001: title = CommonMethod.GetLocalText("IDS_PC_Job_3"); break;
            case eRankDepth1_CharName.CHAR_10104001: title = CommonMethod.GetLocalText("IDS_PC_Job_4"); break;
            case eRankDepth1_CharName.CHAR_TOTAL:    title = CommonMethod.GetLocalText("IDS_Ranking_Menu_Total"); break;
        }

        lbl_text.text = title;
    }

    public void initUI(RankBoardInfo _info, Vector2 TotalItemSize, int order_index)
    {
        this.Info_depth2    = _info;

        // initUI can run on a fresh AddChild copy, so the widgets are looked up again if they are still
        // missing.
        if (lbl_text == null)
        {
            lbl_text = transform.Find("lbl_text").GetComponent<UILabel>();
        }
        if (spt_select == null)
        {
            spt_select = transform.Find("spt_select").GetComponent<UISprite>();
        }
        if (spt_icon == null)
        {
            spt_icon = transform.Find("spt_icon").GetComponent<UISprite>();
        }
        //UI 갱신
        RefreshLabel(Info_depth2);

        // The highlight and icon start hidden; only Visible_Selected(true) shows them.
        spt_select.gameObject.SetActive(false);
        spt_icon.gameObject.SetActive(false);

        // 활성화
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 선택이 표시가 되었는지?
    /// </summary>
    public void Visible_Selected(bool _visible)
    {
        // Selected slots use white text with the highlight and icon on. Unselected slots use grey
        // (200,200,200) with both hidden.
        if (_visible == false)
        {
            this.lbl_text.color = Color_UnVisible;
            this.spt_select.gameObject.SetActive(false);
            this.spt_icon.gameObject.SetActive(false);
        }
        else
        {
            this.lbl_text.color = Color_Visible;
            this.spt_select.gameObject.SetActive(true);
            this.spt_icon.gameObject.SetActive(true);
        }

        if (Info_depth2 != null) {
            Info_depth2.IsActive = _visible;
        }
    }


    public void PanelDepth(int _depth)
    {
        // Relies on a UIPanel on this object. Without one, panel_frame stays null after Awake and
        // this assignment throws.
        panel_frame.depth = _depth;
    }

    public RankBoardInfo GetRankBoardInfo()
    {
        return Info_depth2;
    }

    /// <summary>
    /// UI 만들기.
    /// </summary>
    public void MakeUI()
    {
        // page info 가 없을 경우
        if (Info_depth2 == null) return;
    }
    public void OnClicked_Slot()
    {
    }

    /// <summary>
    /// Waits one second, then calls Refresh_UITable on the UI_QuestCategory instance. It only runs
    /// when started as a coroutine.
    /// </summary>
    System.Collections.IEnumerator UITable_Reposition()
    {
        yield return new WaitForSeconds(1.0f);
        UI_QuestCategory.instance.Refresh_UITable();
    }
    #endregion
}
