/*
 * Drives the popup where the player chooses how much material to inject into the clicked
 * mercenary. Buttons and the slider never change the amount here; they only post events. The
 * MercenaryManager, which holds the injection value and its maximum, answers with events whose
 * handlers redraw the slider and the count. Awake resolves the widgets and wires the NGUI
 * callbacks before RegisterEvent subscribes. Showing and hiding use one key with and without a
 * leading '!', and the init event fills the whole panel from the clicked mercenary.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildStrengthPanelMaterialInjection : MonoBehaviour
{
    /// <summary>
    /// Each constant is a child path resolved through ui_container; a slash reaches a nested child.
    /// </summary>
    private const string TS_FRAME = "FrameScale";
    private const string BT_CLOSE = "CloseButton";
    private const string SPT_ICON = "GuildStrengthIcon";
    private const string LB_LEVEL_NAME = "LabelMercenaryInfo";
    private const string PB_MATERIAL = "GuildStrengthGauge";
    private const string LB_MY_MATERIAL = "LabelPossession";
    private const string SD_SUPPORT = "SupportBar/Slider";
    private const string BT_INJECTION = "SupportButton";
    private const string BT_MINUS = "ReduceButton";
    private const string BT_PLUS = "IncreaseButton";
    private const string LB_SUPPORT = "LabelSupportCount";
    private const string LB_DAYILY_LIMIT = "LabelLimitSupportCount";
    
    private NGUIContainer ui_container;

    void Awake()
    {
        this.transform.Find("Frame/FrameScale/LabelTitle").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutSoul");
        ui_container = new NGUIContainer(this.transform);

        // The scale tween ends at the UI resolution, so each open animates the frame from its
        // start value up to that scale.
        ui_container.GetNGUI<TweenScale>(TS_FRAME).to = new Vector3(UI_Resolution.x, UI_Resolution.y, 1f);
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(CreateEventClickedCloseButton));
        
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME);
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL);
        ui_container.GetNGUI<UILabel>(LB_MY_MATERIAL);
        // Every slider change posts the current value, and the drag-finished hook posts once the
        // drag ends.
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).onChange.Add(new EventDelegate(CreateEventChangeSliderValue));
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).onDragFinished += delegate() { CreateEventFinishSliderValue(); };
        ui_container.GetNGUI<UIButton>(BT_INJECTION).onClick.Add(new EventDelegate(CreateEventClickedInjectionButton));
        ui_container.GetNGUI<UIButton>(BT_MINUS).onClick.Add(new EventDelegate(CreateEventClickedMinusButton));
        ui_container.GetNGUI<UIButton>(BT_PLUS).onClick.Add(new EventDelegate(CreateEventClickedPlusButton));
        ui_container.GetNGUI<UILabel>(LB_SUPPORT);
        ui_container.GetNGUI<UILabel>(LB_DAYILY_LIMIT);

        RegisterEvent();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject Panel_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__PANEL, this.gameObject);
        Panel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_INJECTION_MATERIAL_PANEL).ToString(), EventOnPanel);
        Panel_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), "!" + ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_INJECTION_MATERIAL_PANEL).ToString(), EventOffPanel);

        EventManager.EventObject Init_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__INJECTION_INIT, this.gameObject);
        Init_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__OPEN_INJECTION_MATERIAL_PANEL, EventInitInjection, true);

        EventManager.EventObject SetInjectionByButton_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__SET_INJECTION_BY_BUTTON, this.gameObject);
        SetInjectionByButton_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__MATERIAL_INJECTION_SET_BY_BUTTON, EventSetInjectionByButton,true);

        EventManager.EventObject SetInjectionBySlider_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__SET_INJECTION_BY_SLIDER, this.gameObject);
        SetInjectionBySlider_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__MATERIAL_INJECTION_SET_BY_SLIDER, EventSetInjectionBySlider, true);

        EventManager.EventObject SetInjectionBySliderFinish_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__SET_INJECTION_BY_SLIDERFINISH, this.gameObject);
        SetInjectionBySliderFinish_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__MATERIAL_INJECTION_SET_BY_SLIDER, EventSetInjectionBySliderFinish, true);
    }

    /// <summary>
    /// Fills the panel for the clicked mercenary, whose members are read directly, so
    /// GetClickedMercenary must not be null here. The slider sits at value over max with a max of 0
    /// divided as 1, so 30 of 120 gives 0.25.
    /// </summary>
    private void InitInjection(UI_GuildStrengthManagementManager.MercenaryManager manager_)
    {
        UI_GuildStrengthManagementManager.GuildStrengthMercenary mercenary = manager_.GetClickedMercenary();
        int origin_level = mercenary.GetLevel();

        int level = origin_level;
        if (level <= 0)
            level = 1;

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), mercenary.GetSmallSpritePath());
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL).SetValue(mercenary.GetExp(), mercenary.GetNecessaryMaterial());
        // The label uses the raw level, so level 0 shows as LV.0.
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = "LV." + origin_level.ToString() + " " + mercenary.GetMonsterName();
        ui_container.GetNGUI<UILabel>(LB_MY_MATERIAL).text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_CurrentMaterial") + " " + manager_.GetClickedPossessionMaterialCount() + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit");

        // Zero steps leaves the slider continuous instead of snapping to fixed positions.
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).numberOfSteps = 0;
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).value = (float)manager_.GetMaterialInjectionValue() / (float)(manager_.GetMaterialInjectionMaxValue() == 0 ? 1 : manager_.GetMaterialInjectionMaxValue());

        ui_container.GetNGUI<UILabel>(LB_SUPPORT).text = manager_.GetMaterialInjectionValue().ToString();
        // The daily remaining count is looked up by the clicked mercenary's type.
        ui_container.GetNGUI<UILabel>(LB_DAYILY_LIMIT).text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_DailyMax") + manager_.GetDayilyRemaindEnableMaterialCount(manager_.GetClickedMercenary().GetMercenaryType()).ToString() + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit");
    }

    /// <summary>
    /// Moves the slider after a plus or minus press. onChange is detached while value is set and
    /// restored afterwards. Otherwise setting value would fire CreateEventChangeSliderValue and
    /// post a slider event back to the manager.
    /// </summary>
    private void SetInjectionByButton(UI_GuildStrengthManagementManager.MercenaryManager manager_)
    {
        List<EventDelegate> origin_slider_callback = ui_container.GetNGUI<UISlider>(SD_SUPPORT).onChange;
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).onChange = null;
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).value = (float)manager_.GetMaterialInjectionValue() / (float)(manager_.GetMaterialInjectionMaxValue() == 0 ? 1 : manager_.GetMaterialInjectionMaxValue());
        ui_container.GetNGUI<UILabel>(LB_SUPPORT).text = manager_.GetMaterialInjectionValue().ToString();
        ui_container.GetNGUI<UISlider>(SD_SUPPORT).onChange = origin_slider_callback;
    }

    /// <summary>
    /// During a drag only the count label is redrawn; the slider stays where the user holds it, and
    /// its position is corrected when the drag finishes.
    /// </summary>
    private void SetInjectionBySlider(UI_GuildStrengthManagementManager.MercenaryManager manager_)
    {
        LogMgr.Log(LogEnum.Default, "SetInjectionBySlider value : " + manager_.GetMaterialInjectionValue());

        ui_container.GetNGUI<UILabel>(LB_SUPPORT).text = manager_.GetMaterialInjectionValue().ToString();
    }

    /// <summary>
    /// This and the three button methods below only post their event with no payload; the manager
    /// decides what closing, injecting, or stepping the amount down or up does.
    /// </summary>
    private void CreateEventClickedCloseButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__CLOSE_INJECTION_MATERIAL);
    }

    private void CreateEventClickedInjectionButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__MATERIAL_INJECTION);
    }

    private void CreateEventClickedMinusButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__MINUS_MATERIAL_INJECTION);
    }

    private void CreateEventClickedPlusButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__PLUS_MATERIAL_INJECTION);
    }

    private void CreateEventChangeSliderValue()
    {
        // Places the slider's raw 0 to 1 value into the posted event's param for the manager to
        // turn into an amount.
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__SET_INJECTION_BY_SLIDER).event_param.param = ui_container.GetNGUI<UISlider>(SD_SUPPORT).value;
    }

    private void CreateEventFinishSliderValue()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__SET_INJECTION_BY_SLIDERFINISH);
    }

    /// <summary>
    /// The scale tween is rewound and replayed on every open, so the frame animates in each time,
    /// even after an earlier run has finished.
    /// </summary>
    private void EventOnPanel(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(true);

        ui_container.GetNGUI<TweenScale>(TS_FRAME).ResetToBeginning();
        ui_container.GetNGUI<TweenScale>(TS_FRAME).PlayForward();
    }

    private void EventOffPanel(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Like the three handlers below, this ignores an event whose param is not a MercenaryManager.
    /// </summary>
    private void EventInitInjection(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        InitInjection(manager);
    }

    private void EventSetInjectionByButton(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        SetInjectionByButton(manager);
    }

    private void EventSetInjectionBySlider(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        SetInjectionBySlider(manager);
    }

    /// <summary>
    /// After a drag, snaps the slider to the value the manager settled on, as value over max
    /// clamped to the range 0 to 1. A max of 0 leaves it at 0. For example, 45 of 60 gives 0.75,
    /// and a value above max still stops at 1.
    /// </summary>
    private void EventSetInjectionBySliderFinish(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        LogMgr.Log(LogEnum.Default, "value : " + manager.GetMaterialInjectionValue() + ", max_value : " + manager.GetMaterialInjectionMaxValue() + ", " + (float)manager.GetMaterialInjectionValue() / (float)manager.GetMaterialInjectionMaxValue());

        float value = 0f;
        if(manager.GetMaterialInjectionMaxValue() > 0f)
        {
            value = (float)manager.GetMaterialInjectionValue() / (float)manager.GetMaterialInjectionMaxValue();
        }

        ui_container.GetNGUI<UISlider>(SD_SUPPORT).value = value < 0f ? 0f : (value > 1f ? 1f : value);
    }
}
