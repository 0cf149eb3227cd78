/*
 * Shows a random-boss announcement with a message and monster icon, and lets the player warp to
 * that boss. Awake caches the widgets, registers the open and close handlers and then hides the
 * panel. An open event stores the boss id and fades the info in. Clicking the panel opens a cost
 * confirmation for the current scene, and its confirm callback checks the local player's ticket
 * count, then either sends a warp request with the stored boss id or offers the shop.
 */
using UnityEngine;
using MMO;

#region HideMenu_outside 랜덤보스 이벤트 출력창(좌측하단)
public class UI_Panel_RandomBossShow : MonoBehaviour
{
    private TweenAlpha tween_alpha_bg;
    private UILabel _name;
    private UISprite _thumbnail;

    /// <summary>
    /// Boss id from the latest open event, read when the warp request is sent; set to -1 by the
    /// close handler.
    /// </summary>
    int _bossId;
    /// <summary>
    /// Open-event payload copied from a chat message: the icon sprite name, the title text and the
    /// boss id.
    /// </summary>
    public class EventParamRandomBoss : EventManager.EventParam
    {
        public string thumbnail_path;
        public string message;
        public int m_bossId;

        public void SetInfo(ChatMessage _message)
        {
            thumbnail_path = _message.m_monsterthumbnail_path;
            message = _message.m_message;
            m_bossId = _message.m_bossId;
        }
    }

  
    void Awake()
    {
        tween_alpha_bg = transform.Find("Info").GetComponent<TweenAlpha>();
        _name = transform.Find("Info/monster_name/lbl_title").GetComponent<UILabel>();
        _thumbnail = transform.Find("Info/monster_icon/spt_mon_icon").GetComponent<UISprite>();

        RegisterEventObject();
        // Runs the close handler directly so the panel starts hidden with no boss selected.
        EventCloseTooltp(null);
    }
    void Start()
    {

    }
    private void RegisterEventObject()
    {
        EventManager.EventObject obj = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_RANDOMBOSS_OPEN, base.gameObject);
        obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp, true);

        obj = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_RANDOMBOSS_CLOSE, base.gameObject);
        obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp, true);
    }

    /// <summary>
    /// Raises the close event with a plain EventParam, which EventCloseTooltp does not read.
    /// </summary>
    public void CreateEventCloseTooltip()
    {
        EventManager.Event ev = EventManager.instance.CreateEvent((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_RANDOMBOSS_CLOSE, EventManager.eEventDisseminate.None);
        ev.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(ev);
    }

    private void EventOpenTooltp(EventManager.EventParam event_param_)
    {
        // During a tutorial the announcement is dropped, leaving any previous one as it was.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            return;

        EventParamRandomBoss param = event_param_ as EventParamRandomBoss;

        if (tween_alpha_bg)
        {
            // Restarting the fade makes a new announcement fade in from the start even over one
            // already shown.
            tween_alpha_bg.ResetToBeginning();
            tween_alpha_bg.PlayForward();
        }

        _name.text = param.message;
        _thumbnail.spriteName = param.thumbnail_path;

        _bossId = param.m_bossId;

        gameObject.SetActive(true);

    }
    private void EventCloseTooltp(EventManager.EventParam event_param_)
    {
        _bossId = -1;
        gameObject.SetActive(false);
    }

    public void OnClick_Warp()
    {
        // The confirm callback differs by scene because field and lobby use different player
        // lookups and protocol ids; in any other scene no popup opens, but the panel is still
        // hidden below.
        switch(GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.FIELD:
                {
                    CommonMethod.ResetNavController();
                    CommonMethod.CreateEventOpenPopupTwoButtonCost(
                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                    CommonMethod.GetLocalText("IDS_Random_Boss_6"),
                    1, 
                    57001001,
                    CommonMethod.GetLocalText("IDS_Random_Boss_7"),
                    Send_FieldRandomBossWarp,
                    OnClickCancel,
                    UI_Common.CostType.MATERIALITEM,
                    false);

                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                {
                    CommonMethod.ResetNavController();
                    CommonMethod.CreateEventOpenPopupTwoButtonCost(
                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                    CommonMethod.GetLocalText("IDS_Random_Boss_6"),
                    1,
                    57001001,
                    CommonMethod.GetLocalText("IDS_Random_Boss_7"),
                    Send_LobbyRandomBossWarp,
                    OnClickCancel,
                    UI_Common.CostType.MATERIALITEM,
                    false);
                }
                break;
        }

        // Hides the panel directly rather than through the close handler, so _bossId keeps its
        // value for the confirm callback.
        gameObject.SetActive(false);

    }

    public void OnClickCancel()
    {
       
    }

    public void Send_FieldRandomBossWarp()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            var playerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (playerController != null)
            {
                // Same item id the popup lists as its cost; with none in hand the shop prompt
                // opens instead of the request.
                int _haveTicket = playerController.GetItemCount(57001001);

                if (_haveTicket <= 0)
                {
                    GoShopPup();
                }
                else
                {
                    WorldMap_PacketManager.instance.SendPacket(new Request_RandomBoss_Move(WorldMap_CM_Protocol.FIELD_CM_RANDOMBOSS_MOVE, (uint)_bossId));
                }
            }
        }
    }

    public void Send_LobbyRandomBossWarp()
    {
        if (WorldMapLobby.instance != null)
        {
            var playerController = WorldMapLobby.instance.GetLocalPlayerController();
            if (playerController != null)
            {
                int _haveTicket = playerController.GetItemCount(57001001);

                if (_haveTicket <= 0)
                {
                    GoShopPup();
                }
                else
                {
                    // Same check as the field path, but sent with the lobby protocol id.
                    WorldMap_PacketManager.instance.SendPacket(new Request_RandomBoss_Move(WorldMap_CM_Protocol.LOBBY_CM_MAP_RANDOMBOSS_MOVE, (uint)_bossId));
                }
            }
        }
    }

    /// <summary>
    /// One-button prompt whose accept opens the shop via SupportManager when it exists.
    /// </summary>
    private void GoShopPup()
    {
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(
                                    CommonMethod.GetLocalText("IDS_Teleportticket_01"),
                                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                                    true,
                                     GoShop,
                                     OnClickCancel,
                                     CommonMethod.GetLocalText("IDS_System_Button_Accept"));

    }

    private void GoShop()
    {
        if (SupportManager.instance != null)
        {
            SupportManager.instance.OpenShop();
        }
    }
}
#endregion
