/*
 * Shows a paged list of server channels and moves the player to a chosen one. OnClick_ChannelList
 * requests page 1, and ReceiveChannelList takes each reply: it creates the window once, appends
 * the page to lst_channelInfo and has UpdateUI add one row per new channel. DragComplete asks for
 * the next page when the list is dragged near its bottom. A row press reaches OnClick_MoveChannel,
 * which reads the channel number back from the row's name and asks for confirmation.
 * SendChannelChange then sends the change and sets channelChange, so Enable_SceneChange shows a
 * success tooltip once a LOBBY or BASE scene is loaded.
 */
using MMO;
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one channel row. channelID is a float, so row names built from it depend on whole-number
/// IDs formatting without a decimal point (3f gives "CH.3").
/// </summary>
public class ChannelListInfo
{
    //채널의 활성화
    public bool active;

    //채널ID
    public float channelID;

    // 서버 채널 트래픽 표시
    public CHANNEL_TRAFFIC traffic;

    public ChannelListInfo() { }

    /// <summary>
    /// Puts the entry back to its empty state, with -1 as the channel ID.
    /// </summary>
    public void init()
    {
        active = false;
        channelID = -1f;
        traffic = CHANNEL_TRAFFIC.LEVEL1;
    }
}
public class UI_WorldMap_Channel : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static UI_WorldMap_Channel instance;

    /// <summary>
    /// Set true only when a list reply arrives, and cleared by OnClick_Close, CloseEvent and
    /// SendChannelChange; while it is true, OnClick_ChannelList ignores clicks.
    /// </summary>
    private bool isOpenChannelList = false;

    //채널이동
    private int selectChannelID = 0;

    /// <summary>
    /// Written only by SetCurrentChannelID. UpdateUI skips the row whose float channelID equals
    /// this int.
    /// </summary>
    public int currentChannelID { get; private set; }

    //채널변경 후 메시지 출력하기 위한 부분
    public bool channelChange { get; private set; }

    //Channel item은 main canvas에 pool하여 그리며 채널리스트는 UI_channel set에 상시 open
    private GameObject obj_channelList = null;

    //서버정보 저장
    public List<ChannelListInfo> lst_channelInfo = new List<ChannelListInfo>();

    /// <summary>
    /// Both page fields come from the latest reply. Pages are 1-based, because requests ask for
    /// currentPageNum + 1 starting from 0.
    /// </summary>
    private int currentPageNum;
    private int maxPageNumber;
    /// <summary>
    /// Row count of the most recent page only, used by DragComplete to size its trigger margin.
    /// </summary>
    private int addChannelCount;

    //채널리스트 한번에 보냈는지 여부처리
    private bool sendUpdateChannelList = false;

    /// <summary>
    /// Per-row size used in the DragComplete margin.
    /// </summary>
    private float CHANNEL_ITEM_HEIGHT = 40f;
    /// <summary>
    /// channelChange starts false so no success tooltip appears before any change has been
    /// requested.
    /// </summary>
    void Awake()
    {
        instance = this;
        channelChange = false;
    }
    /// <summary>
    /// Shows the CurrentChannel indicator only in LOBBY and BASE scenes and reports a pending
    /// channel change there, then clears the flag so the tooltip appears once.
    /// </summary>
    public void Enable_SceneChange()
    {

        //씬 타입에 따라 채널 표시 및 비표시
        Transform trsChannel = this.transform.Find("CurrentChannel");
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.GUILD:
                trsChannel.gameObject.SetActive(false);
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                trsChannel.gameObject.SetActive(true);

                //채널 변경 후 씬 변경 시 메시지 출력
                if (channelChange == true)
                {
                    // selectChannelID still holds the channel chosen before the scene change, so
                    // it names the target channel in the message.
                    StartCoroutine(ShowDelayTooltip(CommonMethod.GetLocalText("IDS_Channel_SelectSuccessDesc", selectChannelID.ToString())));
                    channelChange = false;
                }
                break;
            default:
                trsChannel.gameObject.SetActive(false);
                // Other scene types clear the flag without a message, so a change that lands in
                // such a scene is never reported later.
                channelChange = false;
                break;

        }
    }

    // 채널 변경 후 나오는 Scene에서 툴팁 띄움
    IEnumerator ShowDelayTooltip(string text)
    {
        yield return new WaitForSeconds(0.5f);

        //채널이동 메시지 처리
        CommonMethod.CreateEventOpenTooltip(text);
    }
    /// <summary>
    /// Sets the labels and adds missing rows. Everything is found through the "ChannelList" child
    /// path, so this works only after ReceiveChannelList has created and named that window.
    /// </summary>
    void UpdateUI()
    {

        //title
        UILabel lbl = transform.Find("ChannelList/Frame/spt_Frame/lbl_Name").GetComponent<UILabel>();
        if (null != lbl)
        {
            lbl.text = CommonMethod.GetLocalText("IDS_Channel_SelectTitle");
        }
        //current channel text
        lbl = transform.Find("ChannelList/Frame/spt_CurrentChannel/lbl_Name").GetComponent<UILabel>();
        if (null != lbl)
        {
            lbl.text = CommonMethod.GetLocalText("IDS_INGAME_OPTION_100");
        }

        Transform trsGrid = this.transform.Find("ChannelList/Frame/ScrollView/Grid");
        if (trsGrid == null)
        {
            return;
        }

        GameObject prefabObj = AssetBundleManager.instance.Load("Prefabs/InGame/UI_ChannelSelectItem") as GameObject;
        GameObject createObj = null;
        Transform trsFind = null;

        for (int i = 0; i < lst_channelInfo.Count; i++)
        {
            // The current channel gets no row, because the window header shows it.
            if (lst_channelInfo[i].channelID == currentChannelID)
                continue;

            //같은 채널이 있는지 체크
            trsFind = trsGrid.Find(string.Format("CH.{0}", lst_channelInfo[i].channelID.ToString()));
            // Row names double as duplicate keys: rows from earlier pages already exist, so only
            // the new page's channels create objects.
            if (trsFind != null)
                continue;

            // A failed instantiation ends the loop and leaves the remaining channels without rows.
            createObj = GameObject.Instantiate(prefabObj);
            if (createObj == null)
                break;

            createObj.transform.parent = trsGrid;
            // The name must stay "CH." followed by the number, because OnClick_MoveChannel strips
            // the first three characters and parses the rest.
            createObj.name = string.Format("CH.{0}", lst_channelInfo[i].channelID.ToString());
            createObj.transform.localScale = Vector3.one;
            SetChannelItemInfo((int)lst_channelInfo[i].channelID, lst_channelInfo[i], createObj.transform);
        }

        UIGrid grid = trsGrid.GetComponent<UIGrid>();
        if (null != grid)
        {
            // Reposition lays out the newly parented rows in grid order.
            grid.Reposition();
        }
    }

    /// <summary>
    /// Drag-finished handler of the window's scroll view. It requests the next page once the view
    /// is dragged past a margin above the content's bottom edge.
    /// </summary>
    private void DragComplete()
    {
        UIScrollView scv = GetComponentInChildren<UIScrollView>();
        if (null != scv)
        {
            //현재 위치
            float cur = -scv.panel.clipOffset.y;
            //아이템 사이즈
            int size = (int)((float)this.addChannelCount * 0.5f * CHANNEL_ITEM_HEIGHT);
            //달성 위치
            float check_pos = -scv.bounds.min.y;

            // The margin is half the last page's rows times the row height: a 10-row page gives 10
            // × 0.5 × 40 = 200, so a request fires when cur exceeds check_pos - 200.
            // sendUpdateChannelList stays true until the reply arrives, which keeps repeated drags
            // from asking again.
            if (false == sendUpdateChannelList && (cur > (check_pos - size)))
            {
                //last page
                if (currentPageNum + 1 > maxPageNumber)
                {
                    // With currentPageNum 3 and maxPageNumber 3 the next page would be 4, so
                    // nothing is sent.
                    return;
                }


                WorldMap_PacketManager.instance.SendPacket(new Request_Channel_List(WorldMap_CM_Protocol.LOBBY_CM_CHANNEL_LIST, (this.currentPageNum + 1)));

                sendUpdateChannelList = true;
            }
        }
    }
    /// <summary>
    /// Shows a one-button popup with the select-failure title and text.
    /// </summary>
    public void Channel_Full_Popup()
    {
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Channel_SelectFailDesc01")
            , CommonMethod.GetLocalText("IDS_Channel_SelectFailTitle"));
    }

    //이벤트
    public void OnClick_MoveChannel(UnityEngine.Object _obj)
    {
        // The argument is the row transform bound in SetChannelItemInfo; any other object type is
        // ignored.
        Transform trsSelf = _obj as Transform;
        if (trsSelf == null)
            return;
        string channelIdText = trsSelf.name;
        // Strips the "CH." prefix: a row named "CH.12" leaves "12", which int.Parse turns into 12.
        // A name not in that form makes int.Parse throw.
        channelIdText = channelIdText.Remove(0, 3);
        selectChannelID = int.Parse(channelIdText);

        // Only the selection is stored here. Nothing is sent until the confirm button invokes
        // SendChannelChange.
        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Channel_SelectTitle")
                                , CommonMethod.GetLocalText("IDS_Channel_SelectDesc", channelIdText)
                                , CommonMethod.GetLocalText("IDS_System_Button_Accept")
                                , CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
                                        new UICommonEvent.OnClickConfirm(SendChannelChange));
    }

    /// <summary>
    /// Requests the list only in BASE or LOBBY scenes, only once the local player exists and only
    /// while no list window is open. The window itself is built when the reply reaches
    /// ReceiveChannelList.
    /// </summary>
    public void OnClick_ChannelList()
    {
        if (true == (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.BASE))
        {
            if (true == (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.LOBBY))
            {
                return;
            }

        }


        if (false == GlobalUtil.IsCreateLocalPlayer())
        {
            return;
        }

        if (isOpenChannelList == true)
        {
            return;
        }

        // The paging state and cached rows are cleared so each opening asks for page 1.
        this.currentPageNum = 0;
        this.maxPageNumber = 0;
        lst_channelInfo.Clear();
        WorldMap_PacketManager.instance.SendPacket(new Request_Channel_List(WorldMap_CM_Protocol.LOBBY_CM_CHANNEL_LIST, this.currentPageNum + 1));
        // Marks the page-1 request as pending, so DragComplete sends nothing until its reply
        // arrives.
        sendUpdateChannelList = true;
        selectChannelID = 0;
        channelChange = false;
        // With the reference cleared, the next ReceiveChannelList builds a new window.
        obj_channelList = null;
    }

    /// <summary>
    /// Close-button handler: destroys the window, clears the open flag and tells SupportManager to
    /// close its UI entry.
    /// </summary>
    public void OnClick_Close()
    {
        Destroy(obj_channelList);
        obj_channelList = null;
        isOpenChannelList = false;
        SupportManager.instance.CloseUI(0);
    }

    /// <summary>
    /// Confirm callback of the popup opened in OnClick_MoveChannel.
    /// </summary>
    public void SendChannelChange()
    {
        isOpenChannelList = false;
        // Set before the scene changes so Enable_SceneChange can show the success tooltip
        // afterwards.
        channelChange = true;
        WorldMap_PacketManager.instance.SendPacket(new Request_Channel_Change(WorldMap_CM_Protocol.LOBBY_CM_CHANNEL_CHANGE, selectChannelID));
        OnClick_Close();
    }

    //Set
    void SetChannelItemInfo(int _index, ChannelListInfo _info, Transform _transform)
    {
        // Fills one row: the channel label, a traffic text and color, the move button caption and
        // a press handler.
        Transform trs = _transform.Find("lbl_Channel");
        UILabel lbl = trs.GetComponent<UILabel>();
        lbl.text = string.Format("CH.{0}", _index);

        Color tempColor = Color.white;
        string tempText = string.Empty;
        // LEVEL3 and LEVEL4 share one text and color. A value outside the four cases leaves an
        // empty text in white.
        switch (_info.traffic)
        {
            case CHANNEL_TRAFFIC.LEVEL1:
                tempText = CommonMethod.GetLocalText("IDS_Server_Connect_1");
                tempColor = new Color(1.000f, 0.9411765f, 0.627451f);
                break;
            case CHANNEL_TRAFFIC.LEVEL2:
                tempText = CommonMethod.GetLocalText("IDS_Server_Connect_2");
                tempColor = new Color(0.29411766f, 1.000f, 0.39215687f);
                break;
            case CHANNEL_TRAFFIC.LEVEL3:
            case CHANNEL_TRAFFIC.LEVEL4:
                //ID_Server_Connect_3 : "심함"
                tempText = CommonMethod.GetLocalText("IDS_Server_Connect_3");
                tempColor = new Color(1.000f, 0.29411766f, 0.29411766f);
                break;
        }

        trs = _transform.Find("lbl_ChannelState");
        lbl = trs.GetComponent<UILabel>();
        lbl.text = tempText;
        lbl.color = tempColor;

        //Label
        trs = _transform.Find("btn_ChannelMove/lbl_buttonName");
        lbl = trs.GetComponent<UILabel>();
        lbl.text = CommonMethod.GetLocalText("IDS_Party_Teleport_Btn");


        //Eventtrigger addenvet
        UIEventTrigger ute = _transform.GetComponentInChildren<UIEventTrigger>();
        // The delegate passes the row's own transform as its single argument, which is how
        // OnClick_MoveChannel knows which row was pressed. It fires on press, not on click.
        EventDelegate evt = new EventDelegate(this, "OnClick_MoveChannel");
        evt.parameters[0] = new EventDelegate.Parameter();
        evt.parameters[0].obj = _transform.transform;
        evt.parameters[0].expectedType = typeof(Transform);
        ute.onPress.Add(evt);
    }

    /// <summary>
    /// Resets the scroll position, destroys the rows of the cached channels (looked up under a Grid
    /// child of this object), then clears paging and the cache.
    /// </summary>
    void DeleteChannelList()
    {
        UIScrollView scv = transform.GetComponentInChildren<UIScrollView>();
        scv.ResetPosition();

        int count = lst_channelInfo.Count;
        Transform trsGrid = this.transform.Find("Grid");
        Transform trsFind = null;
        for (int i = 0; i < count; i++)
        {
            trsFind = trsGrid.Find(string.Format("CH.{0}", lst_channelInfo[i].channelID));
            if (trsFind == null)
                continue;

            GameObject.Destroy(trsFind.gameObject);
        }

        currentPageNum = 0;
        maxPageNumber = 0;
        lst_channelInfo.Clear();
    }

    /// <summary>
    /// Handed to SupportManager as the popup's close callback. It does the same teardown as
    /// OnClick_Close without calling CloseUI.
    /// </summary>
    void CloseEvent()
    {
        Destroy(obj_channelList);
        obj_channelList = null;
        isOpenChannelList = false;
    }

    /// <summary>
    /// The ID is always stored, but the label is left alone in guild scenes, where
    /// Enable_SceneChange hides it.
    /// </summary>
    public void SetCurrentChannelID(int _id)
    {
        this.currentChannelID = _id;

        E_SceneType _type = GlobalUtil.GetApplicationLoaded_SceneType();
        if (_type == E_SceneType.GUILD || _type == E_SceneType.GUILDLOBBY)
        {
            return;
        }

        UILabel lbl = this.transform.Find("CurrentChannel/lbl_ChanelID").GetComponent<UILabel>();
        if (lbl == null)
        {
            return;
        }
        lbl.text = string.Format("CH.{0}", _id);
    }

    /// <summary>
    /// The first reply builds the ChannelList window; each reply appends that page's rows to lst_channelInfo.
    /// addChannelCount keeps the row count for the scroll margin in DragComplete.
    /// </summary>
    public void ReceiveChannelList(Receive_Channel_List _lst)
    {
        //ui channel open kind with button state
        //while open, button disable
        //while main chhanel popup ui close call destory
        //종료는 모든 팝업 종류ui에 등록하여 Close_UI 종류 호출 
        bool isNewWindow = (obj_channelList == null);
        // The header label and close hook are set only here, so the header keeps showing the
        // channel that was current when the window was created.
        if (isNewWindow)
        {
            GameObject prefab = AssetBundleManager.instance.Load("Prefabs/InGame/ChannelList") as GameObject;
            obj_channelList = GameObject.Instantiate(prefab);
            obj_channelList.name = "ChannelList";
            obj_channelList.transform.parent = this.transform;
            obj_channelList.transform.position = Vector3.zero;
            obj_channelList.transform.localScale = Vector3.one;

            UIScrollView scv = obj_channelList.GetComponentInChildren<UIScrollView>();
            // Ties paging to the end of each drag of this window's scroll view.
            scv.onDragFinished = this.DragComplete;

            UILabel lblChannel = obj_channelList.transform.Find("Frame/spt_CurrentChannel/lbl_Channel").GetComponent<UILabel>();
            lblChannel.text = string.Format("CH.{0}", currentChannelID);

            //close event append
            UIEventTrigger uet = obj_channelList.transform.Find("Frame/spt_Close").GetComponent<UIEventTrigger>();
            uet.onClick.Add(new EventDelegate(this, "OnClick_Close"));
        }


        // Clearing the pending flag lets DragComplete request the following page.
        sendUpdateChannelList = false;
        isOpenChannelList = true;
        this.currentPageNum = _lst.pageNumber;
        this.maxPageNumber = _lst.maxPageNumber;
        this.addChannelCount = _lst.lst_info.Count;

        for (int i = 0; i < this.addChannelCount; i++)
        {
            this.lst_channelInfo.Add(ConvertChannelListInfo(_lst.lst_info[i]));
        }
        // UpdateUI runs after the append, so it sees the new page and skips rows that already
        // exist.
        UpdateUI();

        if (isNewWindow)
        {
            // Registering only on the first reply gives one popup entry per opened window, with
            // CloseEvent as its close callback.
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.CHANNEL_POPUP, new EventDelegate(CloseEvent));
        }

    }

    /// <summary>
    /// Each converted entry starts inactive, and the int ID is widened to float.
    /// </summary>
    ChannelListInfo ConvertChannelListInfo(CSPACKET_CHANNELINFO _channelInfo)
    {
        return new ChannelListInfo
        {
            active = false,
            channelID = (float)_channelInfo.channelID,
            traffic = ChannelTraffic(_channelInfo.state)
        };

    }
    //접속량
    CHANNEL_TRAFFIC ChannelTraffic(int _state)
    {
        // Maps server states 0 to 3 onto LEVEL1 to LEVEL4; any other state falls back to LEVEL1.
        switch (_state)
        {
            case 0:
                return CHANNEL_TRAFFIC.LEVEL1;
            case 1:
                return CHANNEL_TRAFFIC.LEVEL2;
            case 2:
                return CHANNEL_TRAFFIC.LEVEL3;
            case 3:
                return CHANNEL_TRAFFIC.LEVEL4;
            default:
                return CHANNEL_TRAFFIC.LEVEL1;
        }

    }

    /// <summary>
    /// Result 0 and any code outside 1 to 3 keep strError empty, and the tooltip call below runs
    /// for every result.
    /// </summary>
    public void ReceiveChannelChange(Receive_Channel_Change _change)
    {
        string strError = string.Empty;
        switch (_change.result)
        {
            case 0:
                break;

            case 1:
                strError = CommonMethod.GetLocalText("SysMsg_Error_Channel");
                break;

            case 2:
                strError = CommonMethod.GetLocalText("sMsg_Fail_exit_Channel");
                break;

            case 3:
                strError = CommonMethod.GetLocalText("SysMsg_Fail_in_Channel");
                break;
        }

        //ID_SysMsg_Fail_in_Channel 입장 실패
        CommonMethod.CreateEventOpenTooltip(strError);

    }

}
