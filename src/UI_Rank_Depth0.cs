/*
 * Drives one top-level rank tab built from an ON child and an OFF child, each with its own
 * lbl_text label. Awake caches those children and gives the tab a blank RankBoardInfo. initUI
 * swaps in the real info and resets the tab to its OFF look. Visible_Selected then flips between
 * ON and OFF and writes IsActive into that same info. A click raises UI_RANK_DEPTH0_EVENT_ONCLICK
 * through EventManager, with the info as its payload.
 */
using UnityEngine;

public class UI_Rank_Depth0 : MonoBehaviour
{
    #region 변수
    private Transform           tran_on = null;
    private Transform           tran_off = null;
    private UILabel             lbl_text_on = null;
    private UILabel             lbl_text_off = null;

    /// <summary>
    /// Starts as a blank RankBoardInfo from Awake, so a click before initUI still sends a non-null
    /// payload.
    /// </summary>
    private RankBoardInfo       Info_depth0 = null;
    #endregion

    #region 생성, 소멸, 초기화

    void Awake()
    {
        if (tran_on == null)
        {
            tran_on = transform.Find("ON").GetComponent<Transform>();
        }
        if (tran_off == null)
        {
            tran_off = transform.Find("OFF").GetComponent<Transform>();
        }
        if (lbl_text_on == null)
        {
            lbl_text_on = transform.Find("ON/lbl_text").GetComponent<UILabel>();
        }
        if (lbl_text_off == null)
        {
            lbl_text_off = transform.Find("OFF/lbl_text").GetComponent<UILabel>();
        }

        Info_depth0 = new RankBoardInfo();

    }

    void Start()
    {
        // event
        CreateEventState();
    }

    private void CreateEventState()
    {
        // slot
        transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate ()
        {
            // The payload is the same instance as Info_depth0, so setting IsClick below marks this
            // tab's own info as clicked before the event is raised.
            if (Info_depth0 != null)
            {
                EventManager.EventParam param   = new EventManager.EventParam();
                param.param                     = Info_depth0;

                // update 
                RankBoardInfo data              = param.param as RankBoardInfo;
                data.IsClick                    = true;

                EventManager.instance.CreateEventRegister(EventManager.eClientEvent.ONE_STRING, (int)EVENT_STRING.UI_RANK_DEPTH0_EVENT_ONCLICK, param);
            }
            else
            {
                EventManager.instance.CreateEventRegister(EventManager.eClientEvent.ONE_STRING, (int)EVENT_STRING.UI_RANK_DEPTH0_EVENT_ONCLICK);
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
        lbl_text_on.text    = CommonMethod.GetLocalText(rankBoardInfo._label_title);
        lbl_text_off.text   = CommonMethod.GetLocalText(rankBoardInfo._label_title);
    }

    public void initUI(RankBoardInfo _info, int _selectDepth0 = 0)
    {
        Info_depth0 = _info;

        RefreshLabel(_info);

        // The ON copy of the title is white and the OFF copy is light grey (200,200,200). The tab
        // then starts unselected, so the OFF copy is the one visible.
        lbl_text_on.color   = new Color32(255, 255, 255, 255);
        lbl_text_off.color  = new Color32(200, 200, 200, 255);
        Visible_Selected(false);

        gameObject.SetActive(true);
    }   

    public RankBoardInfo GetInfo_depth0()
    {
        return Info_depth0;
    }

    public void SetVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }

    public void Update_CharName(eRankDepth1_CharName _eSelectDepth1_CharName)
    {
        if (Info_depth0 != null)
        {
            Info_depth0.UpdateDepth1(_eSelectDepth1_CharName);
        }
    }

    /// <summary>
    /// 선택이 표시가 되었는지?
    /// </summary>
    public void Visible_Selected(bool _visible, RankBoardInfo _info = null)
    {
        if (_visible == false)
        {
            this.tran_on.gameObject.SetActive(false);
            this.tran_off.gameObject.SetActive(true);
        }
        else
        { 
            this.tran_on.gameObject.SetActive(true);
            this.tran_off.gameObject.SetActive(false); 
        }

        // _info replaces the held info only when one is already held. The IsActive write below
        // then lands on whichever object is current after that check.
        if (_info != null && Info_depth0 != null) 
        {
            Info_depth0 = _info; 
        }

        if (Info_depth0 != null)
        {
            Info_depth0.IsActive = _visible; 
        }
    }
    #endregion
}
