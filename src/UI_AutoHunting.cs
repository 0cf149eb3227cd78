using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public partial class UI_AutoHunting : MonoBehaviour
{
    private enum eReaminDistance
    {
        DISTANCE_0 = -1,
        DISTANCE_1 = 0,
        DISTANCE_2 = 2,
        DISTANCE_3 = 3,
        DISTANCE_4 = 4,
        DISTANCE_5 = 5
    }

    public enum eUIAutoHunting
    {
        NONE = 0,
        AUTOHUNTING,
        REMAINDISTANCE,
    }

    public static UI_AutoHunting instance;

    UILabel lbl_text;
    UILabel lbl_text_distance; 

    TweenAlpha tween_frame;

    GameObject obj_autohunt;
    GameObject obj_distance;

    private eUIAutoHunting eUIType;

    private NavController ref_navController;

    private GameObject btn_directWarp;
    private int direct_warp_quest_id = 0;
    void Awake()
    {
        instance = this;
        lbl_text = transform.Find("Frame/Border/lbl_text").GetComponent<UILabel>();
        obj_autohunt = transform.Find("Frame/Border").GetComponent<Transform>().gameObject;
        tween_frame = transform.Find("Frame/Border").GetComponent<TweenAlpha>();

        lbl_text_distance = transform.Find("Frame/Distance/lbl_text_distance").GetComponent<UILabel>();
        obj_distance = transform.Find("Frame/Distance").GetComponent<Transform>().gameObject;
        btn_directWarp = transform.Find("Frame/btn_Warp").GetComponent<Transform>().gameObject;
        ref_navController = null;
        eUIType = eUIAutoHunting.AUTOHUNTING;

    }

    void Start()
    {
        lbl_text.text = CommonMethod.GetLocalText("IDS_Player_Status_AutoHunting");

        DisplayRemainDistance(false);

        SetVisible(false);
    }

    void OnEnable()
    {
        tween_frame.enabled = false;
    }

    private void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Showing goes through SetVisible first, so the coroutine check below sees an active object.
    /// Hiding never deactivates here directly; the AUTOHUNTING branch does it through the tween or
    /// SetVisible(false).
    /// </summary>
    public void Display(bool _visible, eUIAutoHunting _eType = eUIAutoHunting.AUTOHUNTING, NavController _navCon = null, int _quest_id = 0, E_FIELDSCENE_SUBTYPE _sub_type = E_FIELDSCENE_SUBTYPE.NONE)
    {
        if (_visible)
        {
            SetVisible(true);
        }

        eUIType = _eType;

        switch (_eType)
        {
            case eUIAutoHunting.AUTOHUNTING:
                {
                    // StartCoroutine fails on an inactive object, so when the panel is already
                    // hidden it is just deactivated instead of tweened.
                    if (isActiveAndEnabled)
                    {
                        StartCoroutine(DisplayTween(_visible));
                    }
                    else
                    {
                        SetVisible(false);
                    }
                    DisplayRemainDistance(false);
                    UI_AutoHunting.instance.DisplayBtnDirectWarp(false);
                }
                break;

            case eUIAutoHunting.REMAINDISTANCE:
                {
                    // While the local player is auto-moving in the field, the distance display is
                    // not shown and eUIType stays REMAINDISTANCE without a nav controller being
                    // set.
                    E_SceneType _etype = GlobalUtil.GetApplicationLoaded_SceneType();

                    if (_etype == E_SceneType.FIELD)
                    {
                        WorldMap_PC_Controller _controller = WorldMap_FieldManager.instance.GetLocalPlayerController();

                        if (_controller != null)
                        {
                            if (_controller.IsAuto() == true)
                                return;
                        }
                    }

                    ref_navController = _navCon;
                    lbl_text.gameObject.SetActive(false);
                    DisplayRemainDistance(_visible);

                    // The warp button is offered only outside field sub-scenes; any sub type hides
                    // it.
                    if (_sub_type == E_FIELDSCENE_SUBTYPE.NONE)
                    {
                        DisplayBtnDirectWarp(_visible, _quest_id);
                    }
                    else
                    {
                        DisplayBtnDirectWarp(false);
                    }
                }
                break;
        }
    }

    IEnumerator DisplayTween(bool _visible)
    {
        lbl_text.gameObject.SetActive(_visible);
        if(_visible)
        {
            obj_autohunt.gameObject.SetActive(true);
            tween_frame.enabled = true;
            tween_frame.PlayForward();
        }
        else
        {
            tween_frame.PlayReverse();
            obj_autohunt.gameObject.SetActive(false);
        }
        yield return null;
    }

    /// <summary>
    /// Hiding the distance also clears eUIType to NONE, which stops Update from rewriting the
    /// distance label.
    /// </summary>
    void DisplayRemainDistance(bool _visible)
    {
        if (_visible == false)
        {
            eUIType = eUIAutoHunting.NONE;
        }
        obj_distance.gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Runs only in REMAINDISTANCE mode. Lobby scenes switch the display off, which resets the mode
    /// and ends further updates.
    /// </summary>
    void Update()
    {
        if(eUIType != eUIAutoHunting.REMAINDISTANCE)
        {
            return;
        }

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                {
                    DisplayRemainDistance(false);

                    return;
                }

            default:
                {
                    if (ref_navController != null && ref_navController.isMoving == true)
                    {
                        string[] _replace = new string[1];
                        // Distance is truncated toward zero, e.g. 12.9 shows as 12; only the first
                        // message takes it as a parameter.
                        _replace[0] = ((int)ref_navController.remainDistance).ToString();

                        string _loacl = string.Empty;

		                int _remainPathWay = ref_navController.GetRemainPathWayCount();
		                // Waypoint counts map to messages: -1 or less, 0, 2, 3 to 4, and 5 or
		                // more. A count of 1 matches none, so the label is set to an empty string.
		                if (_remainPathWay <= -1)
		                {
                            _loacl = CommonMethod.GetLocalText("IDS_Navigation_Distance0", _replace);
		                }
		                else if (_remainPathWay == 0)
		                {
                            _loacl = CommonMethod.GetLocalText("IDS_Navigation_Distance1");
		                }
		                else if (_remainPathWay == 2)
		                {
                            _loacl = CommonMethod.GetLocalText("IDS_Navigation_Distance2");
		                }
		                else if (_remainPathWay >= 3 && _remainPathWay <= 4)
		                {
                            _loacl = CommonMethod.GetLocalText("IDS_Navigation_Distance3");
		                }
		                else if (_remainPathWay >= 5)
		                {
                            _loacl = CommonMethod.GetLocalText("IDS_Navigation_Distance4");
		                }

		                lbl_text_distance.text = _loacl;
	                }
                }
                break;
        }
    }

    public void DisplayBtnDirectWarp(bool _visible, int _quest_id = 0)
    {
        if (btn_directWarp)
        {
            btn_directWarp.SetActive(_visible);
        }

        // The quest id is stored even when the button is hidden. An id of 0 also raises the close
        // event for the cost popup.
        direct_warp_quest_id = _quest_id;

        if(_quest_id == 0)
        {
            CommonMethod.CreateEventClosePopupTwoButtonCost();
        }
    }

    /// <summary>
    /// A positive id looks up the MMO quest table first and falls back to the scroll quest table;
    /// if neither has it, nothing happens. Zero or less warps through SupportManager instead.
    /// </summary>
    public void OnClickDirectWarp()
    {
        if (direct_warp_quest_id > 0)
        {
            TableDataQuestMMO _Data = TableManager.instance.tableDataQuestMMO.GetData(direct_warp_quest_id);
            
            if(_Data != null)
            {
                CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                    CommonMethod.GetLocalText("IDS_Quest_DirectMove"), 
                    _Data.directMoveTicketFee, 
                    (uint)_Data.directMoveTicketID, 
                    CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove"),
                    Request_DirectMove,null, 
                    UI_Common.CostType.MATERIALITEM);
            }
            else
            {
                TableDataQuestScroll _SData = TableManager.instance.tableDataQuestScroll.GetData(direct_warp_quest_id);

                if (_SData != null)
                {
                    CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                        CommonMethod.GetLocalText("IDS_Quest_DirectMove"),
                        _SData.directMoveTicketFee,
                        (uint)_SData.directMoveTicketID,
                        CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove"),
                        Request_DirectMove, null,
                        UI_Common.CostType.MATERIALITEM);
                }
            }
        }
        else
        {
            SupportManager.instance.DirectWarp();
        }
    } 

    /// <summary>
    /// Callback for the cost popup's confirm button; sends the stored quest id.
    /// </summary>
    public void Request_DirectMove()
    {
        if (direct_warp_quest_id >= 0 && QuestGuideManager.instance != null)
        { 
            QuestGuideManager.instance.Request_Quest_DirectMove(direct_warp_quest_id);
        }
    }
}
