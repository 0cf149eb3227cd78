/*
 * Runs the sealed-memory screen through the shared EventManager. It registers handlers for clicks,
 * scrolling and effect ends, creates the single Main event state, and posts events that other
 * components react to, such as the adapter opening the stage-ready panel. Data comes from
 * SealedMemoryData, which must already be initialized. On start it plays a post-battle chain
 * driven by the stage markers: reward effect, reward popup, then clear effect and open effect,
 * each clearing its marker when done. Theme rewards are requested from the server, and the reply
 * marks the theme and shows the items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_SealedMemoryManager : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake only; every handler registration, the event state and their release
    /// are keyed by this instance's hash.
    /// </summary>
    public static UI_SealedMemoryManager instance = null;

    public UI_TopMenu top_menu;

    #region EventManager
    public enum SealedMemoryState
    {
        Main,
        Stage,
    }
    
    public enum SealedMemoryEvent
    {
        InitMain = 0,
        UpdateStage = 1,
        UpdateTheme = 2,
        ScrollCenter = 3,               // Scroll View가 완료되었을 때 가장 가까운 NODE
        ClickedSelectThemeButton = 4,        // 다른 스테이지 관련 버튼을 클릭했을 때 (theme 클릭) ID : EventParam.param = ID
        ClickedThemeReward = 5,         // 스테이지를 다 클리어했을때 얼마만큼 클리어했는지와 상관없이 보상을 줘야한다.
        ClickedStage = 6,               // 스테이지를 클릭했을 때 (stage 클릭) ID : EventParam.param = ID
        OpenStage = 7,                  // 스테이지를 클릭했을 때 스테이지가 열린다.
        CloseStage = 8,                 // 스테이지를 클릭했을 때 스테이지가 닫힌다.
        /// <summary>
        /// Members from here on take implicit values continuing from 9, so inserting a member above
        /// them shifts every later event ID.
        /// </summary>
        OpenStageReward,
        CloseStageReward,
        ClickedStageRewardCloseButton,
        ClickedStageRewardUsingButton,
        EffectStageRewardBegin,
        EffectStageClearBegin,
        EffectStageOpenBegin,
        EffectStageRewardEnd,
        EffectStageClearEnd,
        EffectStageOpenEnd,
    }

    /// <summary>
    /// Carries the clicked stage's ID and grade from EventClickedStage to the OpenStage handler,
    /// which casts the param back to this type.
    /// </summary>
    public class EventParamOpenStage : EventManager.EventParam
    {
        public int stage_id;
        public int clear_grade;
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        if (top_menu != null)
        {
            // Picks the page title by leader character ID; any other ID leaves the title
            // unchanged.
            switch (NetworkData.UserInfo.instance.data.LeaderCharater)
            {
                case 10101001: top_menu.SetPageName("IDS_Seal_Title_001"); break; //카유
                case 10102001: top_menu.SetPageName("IDS_Seal_Title_002"); break; //필리호
                case 10103001: top_menu.SetPageName("IDS_Seal_Title_003"); break; //판
                case 10104001: top_menu.SetPageName("IDS_Seal_Title_004"); break; //지티
            }
            top_menu.ChangeEnergeToSealStone();
        }

        UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick += SetBackButtonToLobby;

        // Handlers and the Main state are registered before the first event is posted. The chain
        // then starts with the reward effect when a reward is pending, otherwise with the clear
        // effect; with neither marker set, no effect plays.
        RegisterEvent();
        CreateEventState();

        CreateEventInitMain();

        if (SealedMemoryData.stage_reward != null)
            CreateEventEffectStageRewardBegin();
        else if (SealedMemoryData.stage_clear != null)
            CreateEventEffectStageClearBegin();

        // Starts the sealed-memory dungeon tutorial only when a tutorial manager exists.
        if (TutorialManager.instance != null)
            TutorialManager.instance.ContentDungeonTutorialStart((int)TUTORIAL_CONTENT_TYPE.DUNGEON_SEALMEMORY);

        SupportManager.instance.EscapeDataInit();
    }

    void OnDestroy()
    {
        // Releases every event object in the sealed-memory group, including the adapter's, and the
        // state keyed by the instance hash.
        EventManager.instance.ReleaseEventObject((int)EVENT_GROUP.EventGroup_SealedMemory);
        EventManager.instance.ReleaseEventState(instance.GetHashCode());
    }

    void CreateEventState()
    {
        // Main to Main with a condition that always returns true; every handler in this class is
        // registered for this state.
        EventManager.instance.CreateEventState(instance.GetHashCode(), (int)SealedMemoryState.Main, (int)SealedMemoryState.Main, () => { return true; });
    }

    void RegisterEvent()
    {
        EventManager.EventObject obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.ClickedSelectThemeButton, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventClickedSelectThemeButton, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.ScrollCenter, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventScrollCenter, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.ClickedStage, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventClickedStage, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.ClickedThemeReward, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventClickedThemeReward, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.ClickedStageRewardCloseButton, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventClickedStageRewardCloseButton, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.ClickedStageRewardUsingButton, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventClickedStageRewardUsingButton, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.EffectStageRewardEnd, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventEffectStageRewardEnd, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
        (int)SealedMemoryEvent.EffectStageClearEnd, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventEffectStageClearEnd, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.EffectStageOpenEnd, this.gameObject);
        obj.SetEventFunc(instance.GetHashCode(), (int)SealedMemoryState.Main, EventEffectStageOpenEnd, true);
    }

    void SetBackButtonToLobby(GameObject btn)
    {
        SupportManager.instance.CloseUI();
    }

    /// <summary>
    /// Main 초기화
    /// </summary>
    void CreateEventInitMain()
    {
        // InitMain carries an empty param; the adapter reacts to it by closing the stage-ready
        // panel.
        EventManager.Event temp = EventManager.instance.CreateEvent(
            (int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)(SealedMemoryEvent.InitMain), EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    /// <summary>
    /// StageUI
    /// </summary>
    void CreateEventUpdateStage()
    {
        EventManager.Event temp = EventManager.instance.CreateEvent(
            (int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)(SealedMemoryEvent.UpdateStage), EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        // Posts UpdateStage with a null param; the clear-effect end uses it when the opened stage
        // is in another theme.
        temp.event_param.param = null;

        EventManager.instance.RegisterEvent(temp);
    }

    void CreateEventUpdateStage(EventManager.EventParam param_)
    {
        EventManager.Event temp = EventManager.instance.CreateEvent(
            (int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)(SealedMemoryEvent.UpdateStage), EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        // Copies only the param value of the incoming event into a fresh event param.
        temp.event_param.param = param_.param;

        EventManager.instance.RegisterEvent(temp);
    }

    /// <summary>
    /// ThemeUI
    /// </summary>
    void CreateEventUpdateTheme()
    {
        EventManager.Event temp = EventManager.instance.CreateEvent(
            (int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.UpdateTheme, EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    /// <summary>
    /// StageReady (+Start)
    /// </summary>
    void CreateEventOpenStage(int stage_id, int clear_grade_)
    {
        EventManager.Event temp = EventManager.instance.CreateEvent(
            (int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.OpenStage, EventManager.eEventDisseminate.None);

        // Uses the EventParamOpenStage subtype so the stage ID and grade travel with the event.
        temp.event_param = EventManager.instance.CreateEventParam<EventParamOpenStage>();

        ((EventParamOpenStage)temp.event_param).stage_id = stage_id;
        ((EventParamOpenStage)temp.event_param).clear_grade = clear_grade_;

        EventManager.instance.RegisterEvent(temp);
    }

    void CreateEventCloseStage()
    {
        EventManager.Event temp = EventManager.instance.CreateEvent(
            (int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)(SealedMemoryEvent.CloseStage), EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    /// <summary>
    /// StageReward
    /// </summary>
    void CreateEventOpenStageReward()
    {
        // Opens the stage reward popup; the chain resumes from its close or use button.
        EventManager.Event temp = EventManager.instance.CreateEvent((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.OpenStageReward, EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    void CreateEventCloseStageReward()
    {
        EventManager.Event temp = EventManager.instance.CreateEvent((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.CloseStageReward, EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    void CreateEventEffectStageRewardBegin()
    {
        // Each Begin event first turns the input limitation on through CommonMethod, and the
        // matching End handler turns it off.
        CommonMethod.CreateEventControllInputLimitation(true, 0.01f);
        EventManager.Event temp = EventManager.instance.CreateEvent((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.EffectStageRewardBegin, EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    void CreateEventEffectStageClearBegin()
    {
        CommonMethod.CreateEventControllInputLimitation(true, 0.01f);
        EventManager.Event temp = EventManager.instance.CreateEvent((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.EffectStageClearBegin, EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    void CreateEventEffectStageOpenBegin()
    {
        CommonMethod.CreateEventControllInputLimitation(true, 0.01f);
        EventManager.Event temp = EventManager.instance.CreateEvent((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)SealedMemoryEvent.EffectStageOpenBegin, EventManager.eEventDisseminate.None);

        temp.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(temp);
    }

    /// <summary>
    /// Theme 버튼을 클릭하여 Stage 화면으로 이동할 때 호출합니다.
    /// </summary>
    void EventClickedSelectThemeButton(EventManager.EventParam param_)
    {
        // Passes the clicked theme's param unchanged into UpdateStage.
        CreateEventUpdateStage(param_);
    }

    void EventScrollCenter(EventManager.EventParam param_)
    {
        // The param is the scroll index as an int. It sets the hundreds digit of the selected
        // theme ID before the theme view is refreshed.
        SealedMemoryData.SetSelectedThemeIDByScrollIndex((int)param_.param);
        CreateEventUpdateTheme();
    }
    
    void EventClickedStage(EventManager.EventParam param_)
    {
        // The param is the clicked SealedMemoryStage. Its ID is kept as the selected stage and
        // sent with its grade in an OpenStage event.
        SealedMemoryData.selected_stage_id = ((SealedMemoryData.SealedMemoryStage)param_.param).stage_id;

        CreateEventOpenStage(SealedMemoryData.selected_stage_id, ((SealedMemoryData.SealedMemoryStage)param_.param).clear_grade);
    }

    void EventClickedThemeReward(EventManager.EventParam param_)
    {
        SealedMemoryData.SealedMemoryTheme theme = SealedMemoryData.GetSelectedTheme();

        if (theme == null)
            return;

        // Checks run in order: a theme already rewarded, then whether clear_count reaches
        // clear_max_count, meaning the total grade equals stage count times the per-stage maximum.
        // Only then is the request sent.
        if (theme.theme_reward == true)
        {
            CommonMethod.CreateEventOpenTooltip("보상을 이미 받았습니다.");
            return;
        }

        if (theme.clear_count < theme.clear_max_count)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Check_ClearCondition"));
            return;
        }

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Theme_reward_Memory(MMO.WorldMap_CM_Protocol.CM_GAME_THEME_REWARD_MEMORY, SealedMemoryData.GetSelectedTheme().theme_id));
        // The reply is handled by PacketResultThemeReward through the callback registered under
        // the server protocol name.
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_MEMORY.ToString(), PacketResultThemeReward);
    }

    void EventClickedStageRewardCloseButton(EventManager.EventParam param_)
    {
        // Clearing stage_reward ends the reward step, so the chain moves on to the clear effect
        // when a first clear is still pending.
        SealedMemoryData.stage_reward = null;

        CreateEventCloseStageReward();

        if (SealedMemoryData.stage_clear != null)
            CreateEventEffectStageClearBegin();
    }

    /// <summary>
    /// 영웅의 가호 보상을 클릭했을 때 호출됩니다.
    /// </summary>
    void EventClickedStageRewardUsingButton(EventManager.EventParam param_)
    {
        if (SealedMemoryData.stage_reward == null)
            return;

        // A character-type first reward opens character management and records this scene as the
        // one to return to; any other type opens the active skill tab.
        if (SealedMemoryData.stage_reward.table.first_reward_type == (int)eCommon_ItemKind.CHARACTER)
        {
            NetworkData.UserInfo.instance.beforeSceneName = "SealedMemory";
            SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
        }
        else
            UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);                         // 스킬

        // Posts ClickedStageRewardCloseButton so the close handler runs as if the close button
        // were pressed. That closes the popup and continues the effect chain.
        EventManager.instance.CreateEventRegister((int)EVENT_GROUP.EventGroup_SealedMemory, (int)SealedMemoryEvent.ClickedStageRewardCloseButton);
    }

    void EventEffectStageRewardEnd(EventManager.EventParam param_)
    {
        // Lifts the input limitation set at the Begin step before opening the reward popup.
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);

        CreateEventOpenStageReward();
    }

    void EventEffectStageClearEnd(EventManager.EventParam param_)
    {
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);

        // The open effect follows only when a stage was opened, and the stage view is refreshed if
        // that stage is in another theme than the cleared one. stage_clear is cleared only inside
        // this branch, so without an opened stage it stays set and keeps steering
        // GetSelectedThemeID.
        if (SealedMemoryData.stage_open != null)
        {
            CreateEventEffectStageOpenBegin();

            if (SealedMemoryData.stage_clear != null)
            {
                if (SealedMemoryData.stage_clear.table.theme_id != SealedMemoryData.stage_open.table.theme_id)
                {
                    CreateEventUpdateStage();
                }
            }

            SealedMemoryData.stage_clear = null;
        }
    }

    void EventEffectStageOpenEnd(EventManager.EventParam param_)
    {
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);

        // Ends the chain; nothing further is posted.
        SealedMemoryData.stage_open = null;
    }

    /// <summary>
    /// 테마 보상 완료
    /// </summary>
    void PacketResultThemeReward(object result_)
    {
        // Both item lists are added to the inventory and collected into lst_itemInfos for the
        // acquired-items popup. The selected theme is then marked as rewarded, and the theme view
        // is refreshed.
        MMO.Receive_Game_Theme_reward_Memory packet = result_ as MMO.Receive_Game_Theme_reward_Memory;
        List<CommonClass.ItemInfo> lst_itemInfos = new List<CommonClass.ItemInfo>();

        GameItem.instance.AddInventoryItemData(packet.listEquip, ref lst_itemInfos);
        GameItem.instance.AddInventoryItemData(packet.listCost, ref lst_itemInfos);

        SealedMemoryData.GetSelectedTheme().theme_reward = true;
        CreateEventUpdateTheme();
        CommonMethod.CreateEventOpenDirectGetItem(lst_itemInfos, null);
    }
    #endregion
}
