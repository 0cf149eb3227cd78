/*
 * Drives an in-game chat overlay that outlives scene loads. It switches between a compact panel
 * and a detailed panel, and keeps both fed from a ChattingManager message queue. Setup runs once:
 * Awake links the child panels and the chat camera, then InitChatting resets the tabs, builds the
 * lists of scenes that may show chat, and hides everything. StartChat_UI and StopChat_UI gate the
 * overlay per scene. While it is active, UpdateChatting polls the manager every half second,
 * refreshes the panels and raises speech bubbles. Sends, user-menu clicks and server replies all
 * go through the single static instance, which also runs a countdown for chat punishments.
 */
#define ENABLE_LOGS2

using Network;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CHAT;
using MMO;

/// <summary>
/// 채팅기능 클래스
/// </summary>
public class UI_Chatting : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by many methods here in place of this, so it always refers to the last
    /// instance that ran Awake.
    /// </summary>
    public static UI_Chatting instance;

    #region : Local Define

    UIButton btn_invite_party;
    UIButton btn_friend;

    /// <summary>
    /// Guards InitObjectLink so the child lookups run once, even though both Awake and InitChatting
    /// can request them.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// True between a StartChat_UI that passed every check and the next StopChat_UI. It makes a
    /// repeated start a no-op and keeps a second InvokeRepeating from being scheduled.
    /// </summary>
    private bool isActivate = false;

    /// <summary>
    /// Updated by StartChat_UI before its early exits, so it holds the most recently requested
    /// scene even when the overlay stays hidden.
    /// </summary>
    private string scene_name;

    /// <summary>
    /// Counted down by Update once per frame for as long as it is positive. Because it drops by a
    /// whole frame's deltaTime, it can stop slightly below zero.
    /// </summary>
    public float delaySendMessageTime = 0.0f;

    public UI_Chatting_Detail obj_Chat_detail { get; private set; }
    public UI_Chatting_Simple obj_Chat_simple { get; private set; }
    public GameObject obj_Chat_charMenu { get; private set; }
    public GameObject obj_closeArea { get; private set; }

    protected Camera chatCamera;

    /// <summary>
    /// Tracks which panel layout is showing. Only SetChatState writes it, and UpdateChatting reads
    /// it to decide whether the detail scroll also needs refreshing.
    /// </summary>
    private e_Chat_Size curChatSizeType = e_Chat_Size.SIMPLE;

    private List<string> listUseScenes = new List<string>();        // Chat 표시 Scene
    private List<string> listBtnUse_Scenes = new List<string>();    // 버튼이 활성화되는 Scene

    #endregion

    //=================================================================
    #region : Get, Setter
    public string my_nick { get; set; }

    /// <summary>
    /// Taken from a ChattingManager component on the same GameObject when nothing has been assigned
    /// by the time InitChatting runs.
    /// </summary>
    public ChattingManager chat_manager { get; set; }
    /// <summary>
    /// 탭
    /// </summary>
    public e_chatting_type curTab { get; set; }
    /// <summary>
    /// 귓속말 시 선택된 유저 정보
    /// </summary>
    public ChatUserInfoData selectUserData { get; set; }
    /// <summary>
    /// 채팅 금지 여부
    /// </summary>
    public bool isPunishment { get; set; }
    /// <summary>
    /// 채팅 금지 남은 시간 (초단위)
    /// </summary>
    public int remainPunishment { get; set; }

    /// <summary>
    /// Update 용 저장 데이터
    /// </summary>
    public ChatUserInfoData sendUserData { get; set; }
    #endregion

    #region : Unity Method

    /// <summary>
    /// Awake runs before Start, so the panels are linked here and Start's InitChatting finds isInit
    /// already true and skips the second lookup.
    /// </summary>
    void Awake()
    {
        instance = this;
        // Keeps the chat object alive across scene loads. Scene changes are then handled through
        // ShowChat and SetChattingState rather than by recreating the object.
        DontDestroyOnLoad(this);
        if( !isInit )
        {
            InitObjectLink();
        }

        // The chat UI draws through its own child camera. A depth of 1 puts it on top of cameras
        // with a lower depth, and CameraSwitch later flips this.
        chatCamera = transform.Find("Camera").gameObject.GetComponent<Camera>();
        chatCamera.depth = 1;
    }

    // Use this for initialization
    void Start()
    {
        InitChatting();
    }

    // Update is called once per frame
    void Update()
    {
        // Only ticks while positive, so once the delay has run out this costs nothing per frame.
        if( delaySendMessageTime > 0.0f )
        {
            delaySendMessageTime -= Time.deltaTime;
        }
    }

    #endregion

    /// <summary>
    /// Init Chatting : Network Connection 성공 시 연결하기 
    /// </summary>
    public void InitChatting()
    {
        // Also covers calls that arrive before Awake has linked the panels.
        if( !isInit )
        {
            InitObjectLink();
        }

        // Every init resets the tab to the all-chat view, whatever tab was open before.
        curTab = e_chatting_type.CHATTING_ALL;
        // Both scene lists are appended to and never cleared. Repeated inits add duplicate names,
        // which is harmless because the lists are only tested with Contains.
        RegisterUseScene();
        RegisterBtnUse_Scene();

        if( chat_manager == null )
        {
            chat_manager = gameObject.GetComponent<ChattingManager>();
        }
        if( chat_manager != null )
        {
            chat_manager.InitChattingManager();
        }


        //  WorldMapLobby.instance 가 생성됐을 경우 Chatting Init 할 경우 카메라 이동시 고장난다.
        if( obj_Chat_detail != null )
        {
            // The detail panel is initialised and then hidden straight away, together with its
            // close area, and the camera's chat offset is switched off to match.
            obj_Chat_detail.InitChatting_Detail();
            obj_Chat_detail.gameObject.SetActive( false );
            if( obj_closeArea != null )
            {
                obj_closeArea.gameObject.SetActive( false );
            }
            if( CameraManager.instance != null )
            {
                CameraManager.instance.SetChatMovePos( false );
            }
        }
        if( obj_Chat_simple != null )
        {
            obj_Chat_simple.InitChatting_Simple();
            obj_Chat_simple.gameObject.SetActive( false );
        }

        // StopChat_UI returns at once unless the overlay was active, so on a first init only the
        // hiding done above takes effect.
        DisableCharMenu();
        StopChat_UI();

        if( chat_manager != null )
        {
            // Runs last, after the manager and both panels have been initialised.
            chat_manager.RegistProhibitedWords();
        }
    }

    /// <summary>
    /// Sends the chat join request through the chat packet manager. Nothing happens if that manager
    /// does not exist yet.
    /// </summary>
    public void StartConnect()
    {
        if( Chat_PacketManager.instance != null )
        {
            LogMgr.LogWarning( LogEnum.Default, string.Format( "UI_Chatting : StartConnect() -> SEND - Connect" ) );
            Chat_PacketManager.instance.ChatJoin();
        }
    }

    #region : Control Chat UI
    /// <summary>
    /// Checks run in a fixed order: already active, no logged-in user data, a quest info window
    /// open (either kind), the scene named Smithy, and finally a scene not in listUseScenes. Any
    /// one of them leaves the overlay hidden. On success the user's nickname is cached, the compact
    /// layout is shown, and UpdateChatting is scheduled to run immediately and then every 0.5
    /// seconds.
    /// </summary>
    public void StartChat_UI(string _scene_name)
    {
        scene_name = _scene_name;

        if( isActivate == true )
        {
            return;
        }


        //  Lobby에서 들어온 경우 예외 처리
        if(NetworkData.UserInfo.instance == null )
        {
            return;
        }

        //  New Stage Info
        if(UI_WorldQuest_Info.instance != null )
        {
            if(UI_WorldQuest_Info.instance.IsQuestInfo == true )
            {
                return;
            }
        }

        //  Stage Info
        if(UI_QuestInfo_Scroll.instance != null )
        {
            if(UI_QuestInfo_Scroll.instance.IsQuestInfo == true )
            {
                return;
            }
        }

        //  Smithy Error

        if (scene_name == "Smithy")
        {
            return;
        }

        if( GetUseScene(_scene_name) == false )
        {
            return;
        }


        if(NetworkData.UserInfo.instance != null )
        {
            if(NetworkData.UserInfo.instance.data != null )
            {
                my_nick = NetworkData.UserInfo.instance.data.NickName;
            }
        }

        isActivate = true;
        curChatSizeType = e_Chat_Size.SIMPLE;
        SetChatState(curChatSizeType);

        InvokeRepeating("UpdateChatting", 0.0f, 0.5f);
    }
    /// <summary>
    /// Undoes StartChat_UI. It cancels the polling, hides both panels and the close area, resets
    /// the camera's chat offset and closes the user menu. It does nothing when the overlay is not
    /// active.
    /// </summary>
    public void StopChat_UI()
    {
        if ( isActivate == false)
        {
            return;
        }

        isActivate = false;
        CancelInvoke("UpdateChatting");
        if( obj_Chat_detail != null )
        {
            obj_Chat_detail.gameObject.SetActive( false);
            if( obj_closeArea != null )
            {
                obj_closeArea.gameObject.SetActive( false );
            }
        }

        if( obj_closeArea != null )
        {
            obj_closeArea.gameObject.SetActive( false );
        }

        if(CameraManager.instance != null )
        {
            //  Prevent Camera Move Problem
            CameraManager.instance.SetChatMovePos( false );
        }

        if( obj_Chat_simple != null )
        {
            obj_Chat_simple.gameObject.SetActive( false);
        }


        DisableCharMenu();
        // Clears any command text left in the compact panel's input, so reopening chat starts
        // empty.
        obj_Chat_simple.ResetEditMessageCmd_UI();
    }

    /// <summary>
    /// Called by InvokeRepeating and directly after local sends. The panels redraw only when
    /// UpdateQueueChatMessage reports a change. The detail scroll is refreshed only while the
    /// detail layout is showing, whereas the compact panel always updates. Bubbles are drained on
    /// every call whether or not anything changed.
    /// </summary>
    public void UpdateChatting()
    {
        if( chat_manager != null )
        {
            //  UpdateQueue -> Update UI
            bool isValid = chat_manager.UpdateQueueChatMessage();

            if(isValid == true )
            {
                if( curChatSizeType == e_Chat_Size.DETAIL )
                {
                    if( ( obj_Chat_detail != null ) )
                    {
                        obj_Chat_detail.UpdateScroll();
                    }
                }
                if( obj_Chat_simple != null ) 
                {
                    obj_Chat_simple.UpdateSimpleMessage();
                }
            }

            ShowSpeechBubble_UI();
        }
    }

    /// <summary>
    /// Refreshes the block list scroll only while the black list tab is selected. On any other tab
    /// the call is ignored.
    /// </summary>
    public void UpdateBlockList() 
    {
        if( curTab != e_chatting_type.CHATTING_BLACK_LIST )
        {
            return;
        }
        if( ( obj_Chat_detail != null ) )
        {
            obj_Chat_detail.UpdateBlockListScroll();
        }
    }

    /// <summary>
    /// The loop bound is the queue count read once at the start, so exactly that many entries are
    /// dequeued. Anything queued while the loop runs waits for the next call. Null entries are
    /// dropped without a bubble.
    /// </summary>
    public void ShowSpeechBubble_UI()
    {
        if( chat_manager == null )
        {
            return;
        }

        for( int i = chat_manager.que_bubble_message.Count - 1; i >= 0; --i )
        {
            ChatMessage data_temp = chat_manager.que_bubble_message.Dequeue();
            if( data_temp == null )
            {
                continue;
            }

            SetSpeechBubble( data_temp );
        }
    }

    /// <summary>
    /// Connection notices borrow another channel's color. A guild member's notice is colored as
    /// guild chat and a friend's as party chat. For example, CHATTING_SYSTEM_CONNECT with sub type
    /// CONNECT_FRIEND looks up the CHATTING_PARTY color; any other sub type keeps the system
    /// connect color.
    /// </summary>
    public Color GetChatTextColor(e_chatting_type _type, e_chat_systemMsg_type _sub_type = e_chat_systemMsg_type.NONE )
    {
        if( _type == e_chatting_type.CHATTING_SYSTEM_CONNECT )
        {
            if( _sub_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER )
            {
                _type = e_chatting_type.CHATTING_GUILD;
            }
            else if( _sub_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND )
            {
                _type = e_chatting_type.CHATTING_PARTY;
            }
        }

        return CommonMethod.GetChatTextColor( ( int ) _type );
    }

    /// <summary>
    /// Integer form of the mapping above for callers holding raw values. Here the trigger is
    /// CHAT_CONNECT_MESSAGE from the channel color enum, and the default sub type of 0 leaves the
    /// type unchanged.
    /// </summary>
    public Color GetChatTextColor(int _type, int _sub_type = 0 )
    {
        if(_type == ( int ) e_chat_channel_color_type.CHAT_CONNECT_MESSAGE )
        {
            if( _sub_type == ( int ) e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER )
            {
                _type = ( int ) e_chatting_type.CHATTING_GUILD;
            }
            else if( _sub_type == ( int ) e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND )
            {
                _type = ( int ) e_chatting_type.CHATTING_PARTY;
            }
        }

        return CommonMethod.GetChatTextColor( _type );
    }


    /// <summary>
    /// True only for scene names collected by RegisterUseScene. The match is exact and
    /// case-sensitive.
    /// </summary>
    public bool GetUseScene(string _scene_name)
    {
        return listUseScenes.Contains( _scene_name );
    }

    /// <summary>
    /// Same test against the narrower list of scenes where the chat buttons are used.
    /// </summary>
    public bool GetUseBtn_Scene(string _scene_name)
    {
        return listBtnUse_Scenes.Contains( _scene_name );
    }

    /// <summary>
    /// Forwards the bubble to both the lobby map and the field map, whichever of them exist, keyed
    /// by the sender's nickname.
    /// </summary>
    public void SetSpeechBubble(ChatMessage _data)
    {
        if( WorldMapLobby.instance != null )
        {
            WorldMapLobby.instance.SetSpeechBubble( _data.m_user_nick, _data );
        }
        if( WorldMap_FieldManager.instance != null )
        {
            WorldMap_FieldManager.instance.SetSpeechBubble( _data.m_user_nick, _data );
        }
    }

    #endregion

    #region Send Message

    /// <summary>
    /// 메세지를 보낸다.
    /// </summary>
    /// <param name="_message"></param>
    public void SetMyChat(string _message)
    {
        // When the chat server is not connected, a local system notice is queued in place of the
        // message and nothing is sent.
        if( !Network.ClientNetwork.Instance.Chat_IsConnect() )
        {
            string notice_msg = CommonMethod.GetLocalText( "IDS_Chat_ServerNotConnect" );
            ChatMessage connectMsg_temp = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice( notice_msg, e_chat_notice_alarm_type.SYSTEM_NOTICE );
            UI_Chatting.instance.chat_manager.RegisterQueueChatMessage( connectMsg_temp );
            return;
        }

        // A whisper needs a selected target, and without one the message is dropped silently.
        if( curTab == e_chatting_type.CHATTING_WHISPER )
        {
            if( selectUserData == null )
            {
                return;
            }
        }

        e_chatting_type chattingType = curTab;
        // The all-chat tab is a reading view, so text typed there is sent on the common channel
        // and echoed with the common type.
        if( curTab == e_chatting_type.CHATTING_ALL )
        {
            //  전체 => 일반 Send
            chattingType = e_chatting_type.CHATTING_COMMON;
        }


        ChatMessage data_temp = null;
        // Each branch sends first and then builds a local copy of the message. The local copy is
        // what the sender sees, because it is queued below rather than waiting for the server to
        // echo it.
        switch( chattingType )
        {
            case e_chatting_type.CHATTING_ALL:
            case e_chatting_type.CHATTING_COMMON:
            {
                UI_Chatting.instance.chat_manager.SendChatMessage_Common( _message );
                data_temp = chat_manager.CreateChatData( UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, ( int ) chattingType, _message, 0 );
            }
            break;
            case e_chatting_type.CHATTING_PARTY:
            {
                //  Custom Send
                UI_Chatting.instance.chat_manager.SendChatMessage_Party( _message );
                data_temp = chat_manager.CreateChatData( UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, ( int ) chattingType, _message, 0 );
            }
            break;
            case e_chatting_type.CHATTING_GUILD:
            {
                UI_Chatting.instance.chat_manager.SendChatMessage_Guild( _message );
                // The guild rank is looked up only when the player is in a guild. Otherwise pos
                // keeps GuildPosion.NUM, and the echo is built with isGuildMember false.
                bool isGuildMember = false;
                GuildPosion pos = GuildPosion.NUM;
                if( NetworkData.UserInfo.instance != null )
                {
                    if( NetworkData.UserInfo.instance.data != null )
                    {
                        if( GuildData.IsGuild() )
                        {
                            isGuildMember = true;
                        }

                        if( isGuildMember )
                        {
                            pos = NetworkData.UserInfo.instance.GetGuildPostion( my_nick );
                        }
                    }
                }



                data_temp = chat_manager.CreateChatData_Guild( UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, ( int ) chattingType, _message, 0, isGuildMember, ( int ) pos );
            }
            break;
            case e_chatting_type.CHATTING_WHISPER:
            {
                UI_Chatting.instance.chat_manager.SendChatMessage_Whisper( selectUserData.user_nick, _message );
                data_temp = chat_manager.CreateChatData( UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, ( int ) chattingType, _message, 0 );
            }
            break;

            // These tabs do not send, so nothing is queued or bubbled.
            case e_chatting_type.CHATTING_SYSTEM:
            case e_chatting_type.CHATTING_BLACK_LIST:
            {
                return;
            }
        }


        ///  CreateLocal 
        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage( data_temp );

        // Redraws right away so the sender's line appears without waiting for the next half-second
        // poll.
        if( obj_Chat_detail != null )
        {
            UpdateChatting();
        }

        SetSpeechBubble( data_temp );
    }

    /// <summary>
    /// Whispers to a nickname given by the caller rather than to selectUserData. It builds the echo
    /// by hand with the target id set and the time left at 0, then queues and bubbles it like
    /// SetMyChat.
    /// </summary>
    public void SetMyChat_Whisper( string _nick, string _message )
    {
        UI_Chatting.instance.chat_manager.SendChatMessage_Whisper( _nick, _message );


        ChatMessage tmpData = new ChatMessage();

        tmpData.m_user_nick = UI_Chatting.instance.my_nick;
        tmpData.m_message = _message;
        tmpData.m_character_type = NetworkData.UserInfo.instance.data.LeaderCharater;
        tmpData.m_chat_type = ( int ) e_chatting_type.CHATTING_WHISPER;
        tmpData.m_chat_time = 0;
        tmpData.m_whisper_targetId = _nick;


        ///  CreateLocal 
        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage( tmpData );

        if( obj_Chat_detail != null )
        {
            UpdateChatting();
        }

        SetSpeechBubble( tmpData );
    }
    #endregion    

    #region Charmenu
    /// <summary>
    /// 캐릭터 메뉴 열기
    /// </summary>
    public void EnableCharMenu()
    {
        // The friend button is always re-enabled on open, which undoes the disabling done by
        // OnClick_AddFriend. Party invites stay off in the guild lobby scene type and are on
        // everywhere else.
        if( obj_Chat_charMenu != null )
        {
            EnableButton_AddFriend( true );

            if( GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY )
            {
                EnableButton_InviteParty( false );
            }
            else
            {
                EnableButton_InviteParty( true );
            }

            obj_Chat_charMenu.SetActive( true );
        }
    }

    /// <summary>
    /// 캐릭터 메뉴 닫기
    /// </summary>
    public void DisableCharMenu()
    {
        if( obj_Chat_charMenu != null )
        {
            obj_Chat_charMenu.SetActive( false );
        }
    }
    #endregion

    #region Channel
    /// <summary>
    /// 채널 변경 , 표기
    /// </summary>
    /// <param name="_id"></param>
    public void SetChannel(int _id)
    {
        // Channel display lives only on the detail panel, so without it the call does nothing.
        if( obj_Chat_detail != null )
        {
            obj_Chat_detail.SetChannel( _id );
        }
    }
    #endregion

    #region Clear
    /// <summary>
    /// Clears the stored messages under the all-chat type and polls the manager at once so the
    /// panels reflect the change.
    /// </summary>
    public void ClearList()
    {
        UI_Chatting.instance.chat_manager.ClearList( e_chatting_type.CHATTING_ALL );
        UpdateChatting();
    }

    public void ClearSelectUserData()
    {
        UI_Chatting.instance.selectUserData = null;
    }
    #endregion

    #region Punishment
    /// <summary>
    /// Each call starts a new countdown coroutine. Earlier ones are not stopped, so overlapping
    /// calls each keep writing the shared remaining time.
    /// </summary>
    public void StartPunishment(int _time)
    {
        StartCoroutine( _coCountPunishment( _time ) );
    }
    #endregion

    #region External Call 
    public void ShowChat(string _nextSceneName)
    {
        StartCoroutine( coShowChatting( _nextSceneName ) );
    }

    /// <summary>
    /// Polls once per frame until GetSceneByName returns a valid scene for the name, then applies
    /// the show or hide decision. It keeps yielding for as long as no scene by that name is loaded.
    /// </summary>
    public IEnumerator coShowChatting(string _nextSceneName)
    {
        bool isVaild_ = false;
        while( isVaild_ == false )
        {
            var scene_ = UnityEngine.SceneManagement.SceneManager.GetSceneByName( _nextSceneName );
            isVaild_ = scene_.IsValid();

            if( isVaild_ == false )
            {
                yield return null;
            }
        }

        SetChattingState( _nextSceneName );
    }

    /// <summary>
    /// A scene in listUseScenes goes through every check in StartChat_UI, so it can still stay
    /// hidden. Any other scene stops the overlay.
    /// </summary>
    public void SetChattingState(string _nextSceneName)
    {
        if( GetUseScene( _nextSceneName ) == true )
        {
            StartChat_UI( _nextSceneName );
        }
        else
        {
            StopChat_UI();
        }
    }

    #region : Modify FingerTouch For Scroll
    /// <summary>
    /// Moves the close-area touch blocker to local y 460 when raised and to 0 otherwise. Only the y
    /// value changes.
    /// </summary>
    public void SetTouchAreaPosition(bool _isUP)
    {
        if( obj_closeArea == null )
        {
            return;
        }

        Vector3 arearPos_ = obj_closeArea.transform.localPosition;
        if( _isUP == true )
        {
            arearPos_.y = 460.0f;
        }
        else
        {
            arearPos_.y = 0.0f;
        }

        obj_closeArea.transform.localPosition = arearPos_;
    }
    #endregion
    #endregion

    /// <summary>
    /// 디테일 채팅창을 열고 있는지 체크
    /// </summary>
    /// <returns></returns>
    public bool IsOpenDetailChatting()
    {
        // Reads the stored layout value, so it reports what SetChatState last chose, not whether
        // the panel GameObject is actually active.
        return ( curChatSizeType == e_Chat_Size.DETAIL ) ? true : false;
    }

    #region : Local Method (Private)

    /// <summary>
    /// Resolves fixed child paths under this transform. A missing Panel_Detail, Panel_Simple,
    /// Panel_UserMenu or close-area path makes Find return null, so the chained call throws before
    /// isInit is set.
    /// </summary>
    private void InitObjectLink()
    {
        obj_Chat_detail = transform.Find( "Panel_Detail" ).GetComponent<UI_Chatting_Detail>();
        obj_Chat_simple = transform.Find( "Panel_Simple" ).GetComponent<UI_Chatting_Simple>();
        obj_Chat_charMenu = transform.Find( "Panel_UserMenu" ).gameObject;
        obj_closeArea = transform.Find( "Panel_CloseArea/Group_CloseArea" ).gameObject;

        if( obj_Chat_charMenu != null )
        {
            btn_friend = obj_Chat_charMenu.transform.Find( "Group_UserMenu/Btn_AddFriend" ).GetComponent<UIButton>();        //  친구
            btn_invite_party = obj_Chat_charMenu.transform.Find( "Group_UserMenu/Btn_AddParty" ).GetComponent<UIButton>();  //  파티초대
        }

        isInit = true;
    }

    private void RegisterUseScene()
    {
        // Walks every scene id from the table. A scene is accepted when its type is lobby, field,
        // dungeon, battle, boss battle or guild battle, and its name is added to listUseScenes.
        // Ids with no table row are skipped.
        List<int> cur_scenList = TableManager.instance.GetSceneIDList();

        TableDataSceneInfo cur_Scene_Table = null;
        for( int i = 0; i < cur_scenList.Count; ++i )
        {
            cur_Scene_Table = TableManager.instance.tableDataSceneInfo.GetData( cur_scenList[i] );
            if( cur_Scene_Table == null )
            {
                continue;
            }

            if( cur_Scene_Table.sceneType == ( int ) SceneType.LOBBY ||
                cur_Scene_Table.sceneType == ( int ) SceneType.FIELD ||
                cur_Scene_Table.sceneType == ( int ) SceneType.DUNGEON ||
                cur_Scene_Table.sceneType == ( int ) SceneType.BATTLE ||
                cur_Scene_Table.sceneType == ( int ) SceneType.BOSSBATTLE ||
                cur_Scene_Table.sceneType == ( int ) SceneType.GUILDBATTLE )
            {
                listUseScenes.Add( cur_Scene_Table.sceneName );
            }
        }
    }
    private void RegisterBtnUse_Scene()
    {
        // Uses the same walk as RegisterUseScene with only four accepted types, leaving out boss
        // battle and guild battle.
        List<int> cur_scenList = TableManager.instance.GetSceneIDList();

        TableDataSceneInfo cur_Scene_Table = null;
        for( int i = 0; i < cur_scenList.Count; ++i )
        {
            cur_Scene_Table = TableManager.instance.tableDataSceneInfo.GetData( cur_scenList[i] );
            if( cur_Scene_Table == null )
            {
                continue;
            }

            if( cur_Scene_Table.sceneType == ( int ) SceneType.LOBBY ||
                cur_Scene_Table.sceneType == ( int ) SceneType.FIELD ||
                cur_Scene_Table.sceneType == ( int ) SceneType.DUNGEON ||
                cur_Scene_Table.sceneType == ( int ) SceneType.BATTLE )
            {
                listBtnUse_Scenes.Add( cur_Scene_Table.sceneName );
            }
        }
    }

    /// <summary>
    /// 내부 UI 작업
    /// </summary>
    /// <param name="_size">simple | detail</param>
    private void SetChatState(e_Chat_Size _size)
    {
        // Records the layout first so that callers of IsOpenDetailChatting and UpdateChatting see
        // the new state.
        curChatSizeType = _size;

        // Compact layout: the simple panel is shown and refreshed, the detail panel and close area
        // are hidden, and the camera chat offset is switched off. It prefers CameraManager and
        // falls back to a Camera_Test on the main camera.
        if( _size == e_Chat_Size.SIMPLE )
        {
            if( obj_Chat_simple != null )
            {
                obj_Chat_simple.gameObject.SetActive( true );
                obj_Chat_simple.UpdateSimpleMessage();
            }
            if( obj_Chat_detail != null )
            {
                obj_Chat_detail.gameObject.SetActive( false );
                if( obj_closeArea != null )
                {
                    obj_closeArea.gameObject.SetActive( false );
                }
            }

            if( CameraManager.instance != null )
            {
                //  Prevent Camera Move Problem
                CameraManager.instance.SetChatMovePos( false );
            }
            else if( Camera.main != null )
            {
                Camera_Test cur_cam = Camera.main.gameObject.GetComponent<Camera_Test>();
                if( cur_cam != null )
                {
                    cur_cam.SetChatMovePos( false );
                }
            }
        }
        else
        {
            //  WorldMapLobby.instance 가 생성됐을 경우 Chatting Init 할 경우 카메라 이동시 고장난다.
            if( obj_Chat_simple != null )
            {
                // Detail layout keeps the compact panel visible under the detail panel. The camera
                // offset and the touch-area height are set only when a detail panel exists.
                obj_Chat_simple.gameObject.SetActive( true );
            }
            if( obj_Chat_detail != null )
            {
                obj_Chat_detail.gameObject.SetActive( true );
                obj_Chat_detail.EnableRefreshScroll();
                if( obj_closeArea != null )
                {
                    obj_closeArea.gameObject.SetActive( true );
                }

                if( CameraManager.instance != null )
                {
                    CameraManager.instance.SetChatMovePos( true );
                }
                else if( Camera.main != null )
                {
                    Camera_Test cur_cam = Camera.main.gameObject.GetComponent<Camera_Test>();
                    if( cur_cam != null )
                    {
                        cur_cam.SetChatMovePos( true );
                    }
                }

                // In field and dungeon scenes the close area is lifted to y 460; in every other
                // scene type it sits at 0.
                switch( GlobalUtil.GetApplicationLoaded_SceneType() )
                {
                    case E_SceneType.FIELD:
                    case E_SceneType.DUNGEON:
                        SetTouchAreaPosition( true );
                        break;

                    default:
                        SetTouchAreaPosition( false );
                        break;
                }
            }
        }

        // Any layout change closes the per-user menu, so it never stays open across a switch.
        DisableCharMenu();
    }

    //================================================================================
    /// <summary>
    /// Update Punishment Time
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    private IEnumerator _coCountPunishment( int _time )
    {
        // Sets the punishment flag and the remaining seconds before the first wait, so other code
        // sees the block right away.
        isPunishment = true;
        remainPunishment = _time;
        string msg_ = remainPunishment.ToString() + CommonMethod.GetLocalText( "IDS_System_Chat_Notice_013" );
        obj_Chat_detail.inputMessage.defaultText = msg_;

        // A single WaitForSeconds instance is reused for every tick. For example, _time = 3 shows
        // 3 followed by the localized text, then 2, 1 and 0 at one-second steps, and then clears
        // the block. With _time = 0 or less, only the first text is shown before the block clears.
        WaitForSeconds delay = new WaitForSeconds( 1 );
        while( remainPunishment > 0 )
        {
            yield return delay;
            remainPunishment--;

            msg_ = remainPunishment.ToString() + CommonMethod.GetLocalText( "IDS_System_Chat_Notice_013" );
            obj_Chat_detail.inputMessage.defaultText = msg_;
        }

        isPunishment = false;
        remainPunishment = 0;
        // Restores the normal placeholder once the countdown reaches zero.
        obj_Chat_detail.SetDefaultInputMessageField();
    }
    #endregion

    #region Extrenal Call Func
    /// <summary>
    /// Moves the camera for chat the same way SetChatState does, preferring CameraManager and
    /// falling back to a Camera_Test component on the main camera.
    /// </summary>
    private void SetChatMove( bool _isMove )
    {
        if( CameraManager.instance != null )
        {
            //  Prevent Camera Move Problem
            CameraManager.instance.SetChatMovePos( _isMove );
        }
        else if( Camera.main != null )
        {
            Camera_Test cur_cam = Camera.main.gameObject.GetComponent<Camera_Test>();
            if( cur_cam != null )
            {
                cur_cam.SetChatMovePos( _isMove );
            }
        }
    }
    #endregion

    #region Button
    /// <summary>
    /// Swaps the button's normal sprite between its on and off names and sets isEnabled to match.
    /// Nothing happens if the button was not found during linking.
    /// </summary>
    public void EnableButton_AddFriend( bool _isEnable )
    {
        if( _isEnable )
        {
            if( btn_friend != null )
            {
                btn_friend.normalSprite = "icon_chat_03";
            }
        }
        else
        {
            if( btn_friend != null )
            {
                btn_friend.normalSprite = "icon_chat_03_off";
            }
        }
        if( btn_friend != null )
        {
            btn_friend.isEnabled = _isEnable;
        }
    }

    /// <summary>
    /// Same on and off handling as EnableButton_AddFriend, applied to the party invite button.
    /// </summary>
    public void EnableButton_InviteParty( bool _isEnable )
    {
        if( _isEnable )
        {
            if( btn_invite_party != null )
            {
                btn_invite_party.normalSprite = "icon_chat_04";
            }
        }
        else
        {
            if( btn_invite_party != null )
            {
                btn_invite_party.normalSprite = "icon_chat_04_off";
            }
        }
        if( btn_invite_party != null )
        {
            btn_invite_party.isEnabled = _isEnable;
        }
    }
    #endregion

    #region OnClick Event

    /// <summary>
    /// 작은 창을 열어 ( 숨긴 창 )
    /// </summary>
    public void OnClick_ShowChat_Big()
    {
        // The layout switches before the UI is registered with SupportManager, which receives
        // CloseEvent as the callback for this chat state.
        SetChatState( e_Chat_Size.DETAIL );
        SupportManager.instance.OpenUI( UI_STATE.CHAT, new EventDelegate( CloseEvent ) );
    }

    /// <summary>
    /// 큰 창을 닫을 때 작아지는 구문 
    /// </summary>
    public void OnClick_ShowChat_Small()
    {
        // Closing goes through SupportManager rather than calling SetChatState directly. The
        // return to the compact layout is left to the CloseEvent delegate registered when the
        // panel opened.
        SupportManager.instance.CloseUI( 0 );
    }

    /// <summary>
    /// Delegate handed to SupportManager.OpenUI that returns the overlay to the compact layout.
    /// </summary>
    private void CloseEvent() 
    {
        SetChatState( e_Chat_Size.SIMPLE );
    }

    #region Btn Character Menu Event
    /// <summary>
    /// 캐릭터 장비창
    /// </summary>
    public void OnClickEquipment() // UIEvent : OnClickEquipment
    {
        //  Network Wait 
        if( WorldMap_PortalManager.instance == null )
        {
            return;
        }

        // Only runs when the portal manager exists. It resets navigation and locks packet
        // processing before loading the character management scene without the extra option.
        CommonMethod.ResetNavController();
        CommonMethod.PacketProcessLock();
        CommonMethod.LoadLevel( "CharacterManagement", false );
    }
    /// <summary>
    /// 귓속말
    /// </summary>
    public void OnClick_SendWhisper()           // UIEvent : OnClick_SendWhisper
    {
        if( selectUserData != null )
        {
            // Asks the server for the selected user's whisper info. The reply arrives in
            // CompleteWhisperInfo, which opens the whisper tab.
            chat_manager.SendChatMessage_WhisperInfo( selectUserData.user_nick );
        }
    }

    /// <summary>
    /// 유저 정보
    /// </summary>
    public void OnClick_OpenUserInfo()
    {
        if( selectUserData == null )
        {
            return;
        }

        // Requests the selected user's character info with a second argument of 0. The reply is
        // handled by CompleteCharacterInfo.
        chat_manager.SendChatMessage_CharacterInfo( selectUserData.user_nick, 0 );
    }

    /// <summary>
    /// 파티 초대
    /// </summary>
    public void OnClick_JoinParty()
    {
        LogMgr.LogWarning( LogEnum.Default, "Request Join Party OutServer" );

        string myName_ = NetworkData.UserInfo.instance.data.NickName;
        // Inviting yourself is ignored. The button is then disabled before the request so repeated
        // taps send only one invite.
        if( myName_ == selectUserData.user_nick )
        {
            return;
        }

        //  Prevent Multi-Click
        EnableButton_InviteParty( false );

        CommonMethod.PartyJoin( selectUserData.user_nick );
    }


    public void OnClick_BlockRegist()
    {
        // Blocking yourself shows a tooltip instead. Otherwise a block request with the target's
        // nickname and character type is sent when the chat packet manager exists.
        if( my_nick == selectUserData.user_nick )
        {
            CommonMethod.CreateEventOpenTooltip( "IDS_System_Chat_NotSelect" );
            return;
        }

        if( Chat_PacketManager.instance != null )
        {
            Chat_PacketManager.instance.SendPacket( new Request_ChatBlockUserRegist( Chat_CM_Protocol.CM_CHAT_BLOCK_USER_REGIST, selectUserData.user_nick, selectUserData.character_type ) );
        }
    }

    /// <summary>
    /// 친구 추가
    /// </summary>
    public void OnClick_AddFriend()
    {
        string myName_ = NetworkData.UserInfo.instance.data.NickName;
        if( myName_ == selectUserData.user_nick )
        {
            return;
        }

        // Disables the button before applying, so a second tap cannot send a duplicate request.
        // EnableCharMenu turns it back on the next time the menu opens.
        EnableButton_AddFriend( false );
        SupportManager.instance.ApplyFriend( selectUserData.user_nick );
    }

    /// <summary>
    /// 유저 메뉴 닫기
    /// </summary>
    public void OnClick_CloseUserInfo()
    {
        CommonMethod.CreateEventClosePopupUserInfo();
    }
    #endregion
    #endregion

    #region Recieve Event

    /// <summary>
    /// Handles the server's whisper info reply. The user is stored as the current target, the
    /// manager learns the whisper id, the detail panel jumps to the whisper tab, and the user menu
    /// is closed. A null reply does nothing.
    /// </summary>
    public void CompleteWhisperInfo( ChatUserInfoData _data )
    {
        //  Update Table
        if( _data != null )
        {
            //  Input GameObject Data
            selectUserData = _data;

            //  Call Local Func
            instance.chat_manager.SetWhisperId_number( _data );

            //  귓속말 창 열기.
            instance.obj_Chat_detail.GotoWhisperChat();

            //  User Menu NoneActive
            instance.DisableCharMenu();
        }
    }

    /// <summary>
    /// Turns the server's character info reply into a CharacterStatus and a ChatUserInfoData and
    /// opens the user info popup with both. Base stats come from the status table for the
    /// character's id and level. Equipment stats come from the item tables.
    /// </summary>
    public void CompleteCharacterInfo( Receive_ChatCharacterInfo _data )
    {
        if(_data != null )
        {
			// These four values stay at zero, so each primary stat is just the server value plus
			// the table base.
			float str_ = 0;
			float agi_ = 0;
			float intel_ = 0;
			float vit_ = 0;

            CharacterStatus charData = new CharacterStatus();

            //  1. CharacterInfo
            charData.ID = (int)_data.character_index;
            charData.Level = (int)_data.level;
            charData.TotalPower = (int)_data.battle_power;


            charData.Skills = new List<CSkillV>();
            charData.SelectSkills = new Dictionary<string, int>();
  
            TableDataStatusInfo<int> status_table = TableManager.instance.tableStatusInfo.GetData(charData.ID, charData.Level);

            //  2. Stat
            charData.Stats = new List<StatV>();

            // For strength, agility, intelligence and vitality the server value is added to the
            // table base. For example, a strength of 5 with a table strength of 20 gives 25. Any
            // other stat id is stored with a value of 0.
            for (int i = 0; i < _data.listStat.Count; i++)
            {
                float stat_temp = 0;
                if ( _data.listStat[i].id == ( int ) eItemOptionType.PLUSSTRENGTH )
                {
                    stat_temp = str_ + _data.listStat[i].value + status_table.strength;
                }
                else if (_data.listStat[i].id == ( int ) eItemOptionType.PLUSAGILITY )
                {
                    stat_temp = agi_ + _data.listStat[i].value + status_table.dexterity;
                }
                else if (_data.listStat[i].id == ( int ) eItemOptionType.PLUSINTELLIGENCE )
                {
                    stat_temp = intel_ + _data.listStat[i].value + status_table.intelligence;
                }
                else if (_data.listStat[i].id == ( int ) eItemOptionType.PLUSVITALITY )
                {
                    stat_temp = vit_ + _data.listStat[i].value + status_table.vital;
                }

                charData.Stats.Add(new StatV(( int ) _data.listStat[i].id, stat_temp));
            }

            //  3. Equip
            charData.Equip = new List<BaseEquipItem>();
            for (int i = 0; i < _data.listEquipItem.Count; i++)
            {
                // Slots with no unique id are treated as empty and left out of the equipment list.
                if (_data.listEquipItem[i].uniqueID <= 0)
                {
                    continue;
                }

                BaseEquipItem equip = new BaseEquipItem();
                equip.ID = (long)_data.listEquipItem[i].uniqueID;
                equip.ItemID = (int)_data.listEquipItem[i].itemID;
                equip.QualityGrade = _data.listEquipItem[i].quality_grade;

                equip.ItemLevel = _data.listEquipItem[i].level;
                equip.ItemExp = 0;
                equip.Attribute = new StatV((int)_data.listEquipItem[i].attribute.id, _data.listEquipItem[i].attribute.value);

                // 랜덤 옵션
                equip.RandomAbility = new List<RStatV>();
                for (int j = 0; j < _data.listEquipItem[i].list_random_option.Length; j++)
                {
                    equip.RandomAbility.Add(new RStatV((int)_data.listEquipItem[i].list_random_option[j].id,
                        _data.listEquipItem[i].list_random_option[j].value,
                        (int)_data.listEquipItem[i].list_random_option[j].index));
                }

                // 보석
                equip.Jewels = new List<VInfoInt>();
                for (int j = 0; j < _data.listEquipItem[i].list_jewel.Length; j++)
                {
                    // Each jewel is recorded with a count of 1 and the equipment's loop position
                    // plus one as its third value.
                    equip.Jewels.Add(new VInfoInt((int)_data.listEquipItem[i].list_jewel[j], 1, i+1));
                }

                //  Table For Stat Data
                TableDataBaseItem itemData = TableManager.instance.tableBaseItemInfo.GetData(equip.ItemID);
                if (itemData != null)
                {
                    equip.EquipType = itemData.item_type;
                    equip.JobType = itemData.job;
                    TableDataItemLevelUpInfo itemLevelUpData = TableManager.instance.tableDataItemLevelUpInfo.GetData(equip.ItemID);

                    //  main calc
                    float itemAddVal = 0;
                    // Item type 3 uses minimum attack damage as its main value and every other
                    // type uses the main option value. Either way it grows linearly with level.
                    // For example, a base of 10, a per-level value of 2 and level 3 give 16.
                    if (itemData.item_type == 3)
                    {
                        itemAddVal = itemData.atkDmg_min + (itemLevelUpData.atkDmg_min * equip.ItemLevel);
                    }
                    else
                    {
                        itemAddVal = itemData.option_main_value + (itemLevelUpData.option_main_value * equip.ItemLevel);
                    }
                    equip.MainAbility = new StatV(itemData.option_main_type, itemAddVal);

                    //  sub calc
                    equip.Abilitys = new List<StatV>();
                    // Each sub option grows the same way, indexed in parallel across the base
                    // table and the level-up table.
                    for (int j = 0; j < itemData.option_sub_type.Count; j++)
                    {
                        float add_val_ = itemData.option_sub_value[j] + (itemLevelUpData.option_sub_value[j] * equip.ItemLevel);
                        equip.Abilitys.Add(new StatV(itemData.option_sub_type[j], add_val_));
                    }
                }

                charData.Equip.Add(equip);
            }

            //  4. GameObject Data
            ChatUserInfoData chatInfoData = new ChatUserInfoData();

            chatInfoData.user_nick = _data.user_nickname;
            chatInfoData.character_type = ( int ) _data.character_index;

            chatInfoData.isGuild_member = _data.isGuildMember;
            chatInfoData.grade_in_guild = (int)_data.gradeInGuild;
            chatInfoData.guild_name = _data.guild_name;
            // The guild mark sprite is filled in only when the mark id has a flag table row.
            // Otherwise it keeps its default.
            TableDataGuildFlag flag_table = TableManager.instance.tableDataGuildFlag.GetData( ( int ) _data.guild_mark_id );
            if(flag_table != null )
            {
                chatInfoData.guild_mark = flag_table.sprite_name;
            }

            CommonMethod.CreateEventOpenPopupUserInfo( chatInfoData, charData );
        }
    }

    /// <summary>
    /// Shows a one-button popup built from the localized text with a fixed substitution argument.
    /// </summary>
    public void UserOffline()
    {
        string target_ = "AADDVV";
        string targetNotice_ = CommonMethod.GetLocalText( "IDS_Party_Alert_Popup_01", new string[] { target_ } );
        CommonMethod.CreateEventOpenPopup_OneBtn( targetNotice_, null, null );
    }
    /// <summary>
    /// Same kind of one-button popup as UserOffline, using a different text key.
    /// </summary>
    public void UserBelongToParty()
    {
        string target_ = "AADDVV";
        string targetNotice_ = CommonMethod.GetLocalText( "IDS_Party_Alert_Popup_02", new string[] { target_ } );
        CommonMethod.CreateEventOpenPopup_OneBtn( targetNotice_, null, null );
    }
    #endregion

    #region : Test Code

    /// <summary>
    /// Forwards an account request to the chat manager when one is attached.
    /// </summary>
    public void ChatRequestAccount()
    {
        if(chat_manager != null )
        {
            chat_manager.SendChatRequestAccount();
        }
    }
    #endregion

    #region : Camera Switching Code
    /// <summary>
    /// Depth 1 puts the chat camera above cameras with a lower depth, and -2 puts it beneath them.
    /// </summary>
    public void CameraSwitch( bool bFront )
    {
        if (bFront == true)
        {
            chatCamera.depth = 1;
        }
        else
        {
            chatCamera.depth = -2;
        }
    }

    public Camera GetChatCamera()
    {
        return chatCamera;
    }

    /// <summary>
    /// Chat -> 임시 치트 구문 Send 
    /// </summary>
    /// <param name="_message"></param>
    public void SendCheatMessage_Quest(string _message )
    {
        StartCoroutine( SendCheat_Quest( _message ) );
    }

    /// <summary>
    /// Empty messages are ignored. Otherwise the text is echoed locally with the CHATTING_TYPE_05
    /// type and drawn at once. It is sent as a cheat key packet only while the field manager
    /// exists. After a one-second wait, quest info is requested whether or not anything was sent.
    /// </summary>
    IEnumerator SendCheat_Quest(string _message )
    {
        if(_message.Length > 0 )
        {
            ChatMessage data_temp = null;

            if(instance != null )
            {
                data_temp = instance.chat_manager.CreateChatData( UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, ( int ) e_chatting_type.CHATTING_TYPE_05, _message, 0 );
                instance.chat_manager.RegisterQueueChatMessage( data_temp );

                instance.UpdateChatting();

                if( WorldMap_FieldManager.instance != null )
                {
                    Request_CheatKey packet = new Request_CheatKey(WorldMap_CM_Protocol.FIELD_CM_ADDCHEATKEY, _message);
                    WorldMap_PacketManager.instance.SendPacket(packet);
                }

                yield return new WaitForSeconds(1.0f);

                QuestGuideManager.instance.Request_QuestInfo( false, false );
            }
            
            yield return null;
        }
    }
    #endregion
}
