/*
 * Drives one shared NPC action panel whose portrait, title, description and button sprite are
 * switched among smithy, boss-info and storage looks by UI events. Awake resolves the frame,
 * portrait, labels, button and tweens through an NGUIContainer by child path and hooks the
 * button's click. Start then registers handlers for open, close and show/hide events with
 * EventManager. The open handler stores the button type and NPC id, and the click later reads them
 * to choose which SupportManager window to open. The close handler plays the frame's position and
 * alpha tweens backwards, and only for All does it also deactivate the object.
 */
using UnityEngine;

// Summary :
// ???? ? ?? ?켱 ?ʿ?ϱ⿡ ?ϴ?  UI_Common?? ESC Event????, UI_CommonBossInfo?? 'Ȯ??' ???ΰ? ?Ǿ??־?
// ???ΰ? ?????? ?? ?????? ?ֱ? ?? ?켱 ?׽?Ʈ?? ?ϰ? ???ߵ?? ?ؾ??ҵ?
// !!!?Ǿ?ħ  ???ҿ??Գ? ???? ???ؼ? ?ϴ?? UI_CommonAnyButton?? ?? ?? ??ư?? ?????ϴ?.
public class UI_CommonAnyButtons : MonoBehaviour
{
    //-----------------------------------------------------------------------------------
    // NGUI Container
    //-----------------------------------------------------------------------------------
    NGUIContainer ui_container = null;

    /// <summary>
    /// Child paths relative to this object, passed to the NGUIContainer lookups; the frame path
    /// also locates its TweenPosition and TweenAlpha, which is why TP_SMITHY and TA_SMITHY hold the
    /// same string.
    /// </summary>
    const string SPT_SMITHY_FRAME = "Smithy/SpriteFrame";
    const string SPT_NPC = SPT_SMITHY_FRAME + "/SpriteNPC";
    const string BT_SMITHY_BUTTON = "SmithyButton";
    const string BT_SMITHY_TITLE = BT_SMITHY_BUTTON + "/lbl_title";
    const string SPT_SMITHY_BUTTON = BT_SMITHY_BUTTON + "/Sprite";

    const string TP_SMITHY = SPT_SMITHY_FRAME;  //TweenPosition
    const string TA_SMITHY = SPT_SMITHY_FRAME;  //TweenAlpha

    const string LB_SMITHY_TITLE = SPT_SMITHY_FRAME   + "/LabelTitle";
    const string LB_SMITHY_CONTENT = SPT_SMITHY_FRAME + "/LabelContent";


    //-----------------------------------------------------------------------------------
    // Enum ButtonType
    //-----------------------------------------------------------------------------------
    public enum ButtonType : int
    {        
        /// <summary>
        /// The type chooses both the content EventOpenAnyButton shows and the window OpenPopup
        /// opens; All is treated exactly like Smithy in both places.
        /// </summary>
        All,
        Smithy,
        BossInfo,
        Storage
        
    }

    //-----------------------------------------------------------------------------------
    // ?ñ???Ʈ ?? ?????̴? ?Ϲ? ?Ǽ ?Ÿ??̸?, ?׷??̵? ?ñ??? ?ʿ??ϴ?.
    //-----------------------------------------------------------------------------------
    private ButtonType btn_type;
    /// <summary>
    /// NPC id copied from the last open event; while it is 0 the smithy and boss-info clicks do
    /// nothing, whereas storage ignores it.
    /// </summary>
    private int npcID;

    //-----------------------------------------------------------------------------------
    // Use this for initialization
    //-----------------------------------------------------------------------------------
    void Awake()
    {
        // The container resolves widgets by child path under this transform, and every handler
        // below fetches widgets through it, so it must exist before Start registers them.
        ui_container = new NGUIContainer(this.transform);
        //===================================================================================

        // UISprite
        ui_container.GetNGUI<UISprite>(SPT_SMITHY_FRAME);
        ui_container.GetNGUI<UISprite>(SPT_NPC);

        // UIButton
        ui_container.GetNGUI<UIButton>(BT_SMITHY_BUTTON).onClick.Add(new EventDelegate(delegate ()
        {
            // The click reads btn_type and npcID at click time, so it acts on the most recent open
            // event rather than on any state from Awake.
            OpenPopup();
        }));

        // TweenPosistion
        ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME);

        // TweenAlpha
        ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME);

        // UILabel
        ui_container.GetNGUI<UILabel>(LB_SMITHY_TITLE);
        ui_container.GetNGUI<UILabel>(LB_SMITHY_CONTENT);

        // UISprite
        ui_container.GetNGUI<UISprite>(SPT_SMITHY_BUTTON);




    }

    //-----------------------------------------------------------------------------------
    // Use this for load values
    //-----------------------------------------------------------------------------------
    void Start()
    {
        // Registration happens in Start, after Awake has built the container, so handlers are only
        // bound once widget lookups can work.
        RegisterEventObject();
    }

    //-----------------------------------------------------------------------------------
    // Update is called once per frame
    //-----------------------------------------------------------------------------------
    void Update()
    {

    }


    /// <summary>
    /// ???ΰ? ????
    /// </summary>
    private void OpenPopup()
    {
        // Example: an open event with BossInfo and npc_id 7 leaves btn_type as BossInfo, so a
        // click calls BossInfoOpen(7). A value outside the four cases does nothing.
        switch(btn_type)
        {
            case ButtonType.All:
            case ButtonType.Smithy:
                    OpenMakeItem();
                break;
            case ButtonType.BossInfo:
                    OpenBossInfo();
                break;
            case ButtonType.Storage:
                    OpenStorage();
                break;
        }

    }

    /// <summary>
    /// ???ﰣ??
    /// </summary>
    private void OpenMakeItem()
    {
        // A missing SupportManager or an npcID of 0 skips the request without any message.
        if (null != SupportManager.instance && 0 != npcID)
            SupportManager.instance.OpenMakeItem(npcID);
    }

    /// <summary>
    /// ?????
    /// </summary>
    private void OpenBossInfo()
    {
        if (null != SupportManager.instance && 0 != npcID)
            SupportManager.instance.BossInfoOpen(npcID);

    }

    /// <summary>
    /// ??????
    /// </summary>
    private void OpenStorage()
    {
        // Storage needs no NPC id, so only the manager's presence is checked.
        if (null != SupportManager.instance)
            SupportManager.instance.OpenStorage();
    }

    
    /// <summary>
    /// ?ʱ?ȭ
    /// </summary>
    private void Initialize()
    {

    }

    /// <summary>
    /// event.
    /// </summary>
    void RegisterEventObject()
    {
        // Three UI-group events are bound to this object: open, close and show/hide, each keyed by
        // the UI_Common type hash.
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.CommonAnyButtonOpen, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventOpenAnyButton), true);

        event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.CommonAnyButtonClose, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventCloseAnyButton), true);

        event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.OnOffMakeNPCPush, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventOnOffMakeNPCPush), true);
    }

    /// <summary>
    /// ???? ?? ???? Ȱ?ȭ
    /// ???ؾ??? ???????? ???ΰ? ???ʿ? Ȱ?з??  ???? ??ư?? ?????ϵ?
    /// ??ư?? ???? ???̱??Ѱ̵? ???Ͽ??.. 
    /// </summary>
    void EventOpenAnyButton(EventManager.EventParam param_)
    {
        // The object is activated before the widgets are set, so the tweens started below play on
        // an active object.
        gameObject.SetActive(true);

        // The param must be an EventParamUICommonAnyButtons; any other EventParam subtype makes
        // this cast throw InvalidCastException.
        ButtonType type_ = ((EventParamUICommonAnyButtons)param_).type;

        btn_type = type_;
        npcID = ((EventParamUICommonAnyButtons)param_).npc_id;

        UISpriteData data_ = null;
        switch (type_)
        {
            // Every case rewrites the portrait, title, description, button sprite and tweens, so
            // nothing from the previously shown type remains; All shows the same smithy content as
            // Smithy.
            case ButtonType.All:

                // 1
                data_ = ui_container.GetNGUI<UISprite>(SPT_NPC).GetAtlasSprite();
                ui_container.GetNGUI<UISprite>(SPT_NPC).width = data_.width;
                ui_container.GetNGUI<UISprite>(SPT_NPC).height = data_.height;

                // 2
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_NPC), "UI/prefab/Conversation_npc_01/quest_npc_01");

                // 3
                ui_container.GetNGUI<UILabel>(LB_SMITHY_TITLE).text = CommonMethod.GetLocalText("IDS_JobName_Smith");

                // 4 
                ui_container.GetNGUI<UILabel>(LB_SMITHY_CONTENT).text = CommonMethod.GetLocalText("IDS_JobDialog_Smith");

                // 5
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SMITHY_BUTTON),
                    "UI/prefab/HUD/btn_action_02");

                // 6
                ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME).PlayForward();

                // 6_1
                ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME).PlayForward();

                break;

            case ButtonType.Smithy:

                // 1
                data_ = ui_container.GetNGUI<UISprite>(SPT_NPC).GetAtlasSprite();
                ui_container.GetNGUI<UISprite>(SPT_NPC).width = data_.width;
                ui_container.GetNGUI<UISprite>(SPT_NPC).height = data_.height;

                // 2
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_NPC), "UI/prefab/Conversation_npc_01/quest_npc_01");

                // 3
                ui_container.GetNGUI<UILabel>(LB_SMITHY_TITLE).text = CommonMethod.GetLocalText("IDS_JobName_Smith");

                // 4 
                ui_container.GetNGUI<UILabel>(LB_SMITHY_CONTENT).text = CommonMethod.GetLocalText("IDS_JobDialog_Smith");

                // 5
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SMITHY_BUTTON),
                    "UI/prefab/HUD/btn_action_02");

                // 6
                ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME).PlayForward();

                // 6_1
                ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME).PlayForward();

                break;

            // Boss info uses its own portrait, raid text keys and button sprite, following the
            // same steps as the smithy cases.
            case ButtonType.BossInfo:

                // 1
                data_ = ui_container.GetNGUI<UISprite>(SPT_NPC).GetAtlasSprite();
                ui_container.GetNGUI<UISprite>(SPT_NPC).width = data_.width;
                ui_container.GetNGUI<UISprite>(SPT_NPC).height = data_.height;

                // 2
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_NPC), "UI/prefab/Conversation_npc_03/quest_npc_04");

                // 3
                ui_container.GetNGUI<UILabel>(LB_SMITHY_TITLE).text = CommonMethod.GetLocalText("IDS_Panel_Raid_UI_Info_Title");

                // 4 
                ui_container.GetNGUI<UILabel>(LB_SMITHY_CONTENT).text = CommonMethod.GetLocalText("IDS_Panel_Raid_Desc");

                // 5
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SMITHY_BUTTON),
                    "UI/prefab/HUD/btn_action_08");

                // 6
                ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME).PlayForward();

                // 6_1
                ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME).PlayForward();
                break;

            case ButtonType.Storage:

                // 1
                data_ = ui_container.GetNGUI<UISprite>(SPT_NPC).GetAtlasSprite();
                ui_container.GetNGUI<UISprite>(SPT_NPC).width = data_.width;
                ui_container.GetNGUI<UISprite>(SPT_NPC).height = data_.height;

                // 2
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_NPC), "UI/prefab/Conversation_npc_01/quest_npc_05");

                // 3
                ui_container.GetNGUI<UILabel>(LB_SMITHY_TITLE).text = CommonMethod.GetLocalText("IDS_Panel_Warehouse_Info_Title");

                // 4 
                ui_container.GetNGUI<UILabel>(LB_SMITHY_CONTENT).text = CommonMethod.GetLocalText("IDS_Panel_Warehouse_Desc");

                // 5
                CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_SMITHY_BUTTON),
                    "UI/prefab/HUD/btn_action_09");

                // 6
                ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME).PlayForward();

                // 6_1
                ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME).PlayForward();
                break;

        }




    }


    /// <summary>
    /// The sender must box a ButtonType in param for the cast below.
    /// </summary>
    void EventCloseAnyButton(EventManager.EventParam param_)
    {

        ButtonType type_ = (ButtonType)param_.param;

        // The closing type is not compared with btn_type, so any of the four values reverses
        // whatever frame is currently showing.
        switch (type_)
        {
            // Only All also deactivates the object; the other types just slide and fade the frame
            // back and leave the object active for the next open.
            case ButtonType.All:
                gameObject.SetActive(false);
                ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME).PlayReverse();

                // 6_1
                ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME).PlayReverse();
                break;

            case ButtonType.Smithy:
            case ButtonType.BossInfo:
            case ButtonType.Storage:
                    ui_container.GetNGUI<TweenPosition>(SPT_SMITHY_FRAME).PlayReverse();
                    // 6_1
                    ui_container.GetNGUI<TweenAlpha>(SPT_SMITHY_FRAME).PlayReverse();
                break;
        }

    }

    /// <summary>
    /// Shows or hides the whole object from a boxed bool without touching btn_type, npcID or the
    /// tweens, so the last content stays set for a later show.
    /// </summary>
    void EventOnOffMakeNPCPush(EventManager.EventParam param_)
    {
        bool state_ = (bool)param_.param;
        gameObject.SetActive(state_);
    }


    void PacketResultMakeItemInfo(object result_)
    {
        if(null == WorldMap_PortalManager.instance)
        {
            return;
        }


        // 1 - ???Ӹ޽????ڽ?
        if (null != AlarmMessageManager.instance)
            AlarmMessageManager.instance.Stop_Alarm(eAlarmGroup.ALARM_NPC_SMITH);

        // 2 - ???????? ????
        CommonMethod.ResetNavController();

        // 3 - ???ҿ?????
        CommonMethod.Disconnect_WorldMap();

        // 4 - ???ʵ??̵?(Level Load)
        CommonMethod.LoadLevel("Smithy", false);

        // 5 - ???ΰ? 2ȰƮ?? ???ʽ??????? 
        CommonMethod.CreateEventClosePopup_TwoBtn();
    }
    
}
