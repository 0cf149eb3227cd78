/*
 * Manages a top-level event-board tab. Start wires its Border button to raise the event board's
 * depth-0 window event, carrying the tab's EventBoardDepth data once initUI has stored it. initUI
 * caches the label, selection sprite and new-mark sprite, resets the tab to unmarked and
 * unselected, and activates it. Visible_Selected and SetDirty rely on those cached widgets, so
 * they must come after initUI.
 */
using UnityEngine;

/// <summary>
/// 결과 Widget
/// </summary>
public class UI_EventBoard_Depth0 : MonoBehaviour
{
	UISprite spt_on;			            	// UI - Depth0 - On
	UILabel lbl_text;							//이벤트 탭 이름

	EventBoardDepth Info_depth0;				// 0 Depth Info

    UISprite spt_dirty;                         // 새로운 미션이 있을 경우 On

    void Awake()
    {
        
    }

    void Start()
    {
        // The click handler reads Info_depth0 when the click happens, not at registration, so a
        // later initUI changes what is sent.
        CreateEventState();
    }

    //이벤트 상태창 함수
    private void CreateEventState()
    {
        Transform tran = this.gameObject.transform;
        UnityEngine.Transform tran_state = tran.Find("Border");
        UIButton ui = tran_state.GetComponent<UIButton>();

        ui
        .onClick
        .Add(new EventDelegate(() => {

            // Without stored depth data, the window event is raised with no parameter.
            if (Info_depth0 != null)
            {
                EventManager.EventParam param_inventory = new EventManager.EventParam();
                param_inventory.param = Info_depth0;
                EventManager.instance.CreateEventRegister((int)UIWindowType.EVENTBOARD, (int)EventManager.UIWindowEvent.UIEvent_EventBoardDepth0, param_inventory, false);
            }
            else
            {
                EventManager.instance.CreateEventRegister((int)UIWindowType.EVENTBOARD, (int)EventManager.UIWindowEvent.UIEvent_EventBoardDepth0);
            }

        }));


    }

    /* UI Change */
    public void initUI(EventBoardDepth _info, GameObject _obj_panel, int _selectDepth0 = 0)
    {
        Info_depth0 = new EventBoardDepth();
        Info_depth0 = _info;

        if (lbl_text == null)
        {
            lbl_text = transform.Find("Border/lbl_text").GetComponent<UILabel>();
        }
        if (spt_on == null)
        {
            spt_on = transform.Find("Border/spt_select").GetComponent<UISprite>();
        }
        if (spt_dirty == null)
        {
            spt_dirty = transform.Find("Border/icon_new").GetComponent<UISprite>();
        }

        

        SetDirty(false);
        // Each initUI leaves the tab unselected; the caller marks the chosen tab afterwards.
        Visible_Selected(false);

        this.gameObject.SetActive(true);
    }

    public EventBoardDepth GetInfo_depth0()
    {
        return Info_depth0;
    }




    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    public void SetDirty(bool _visible)
    {
        spt_dirty.gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Looks up lbl_text if initUI has not run yet.
    /// </summary>
    public void SetLabel(string _labelTxt)
	{
        if (lbl_text == null)
        {
            lbl_text = transform.Find("Border/lbl_text").GetComponent<UILabel>();
        }
        if (lbl_text != null)
        {
            lbl_text.text = CommonMethod.GetLocalText(_labelTxt);
        }
        else
            lbl_text.text = string.Empty;
	}

	/// <summary>
	/// Unselected tabs use grey text (200,200,200) and hide the selection sprite; selected tabs use
	/// white text and show it.
	/// </summary>
	public void Visible_Selected(bool _visible)
	{
		//미선택시 글자 Off 처리
		if (!_visible)
			lbl_text.color = new Color32(200, 200, 200, 255);
		else
			lbl_text.color = new Color32(255, 255, 255, 255);
		
		//미선택시 On 처리
		if (!_visible)
			spt_on.gameObject.SetActive(false);
		else
			spt_on.gameObject.SetActive(true);
	}
}
