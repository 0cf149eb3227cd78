/*
 * Shows the first-clear reward popup for the stage held in SealedMemoryData.stage_reward, and
 * publishes events for its close and use buttons. Awake prepares the container and the frame's
 * scale tween. Start subscribes EventOpen to the reward-open event and EventClose to both
 * memory-init and reward-close. Opening registers a popup state with SupportManager and sets
 * IsOpen, and closing clears it. IsOpen ensures CloseUI is requested only when this panel had
 * opened a state.
 */
using UnityEngine;
using System;

public class UI_SealedMemoryPanelStageReward : MonoBehaviour
{
    private NGUIContainer ui_container;

    private const string TS_FRAME = "Frame";
    private const string SPT_REWARD = "SpriteReward";
    private const string LB_REWARD = "LabelReward";

    /// <summary>
    /// True between EventOpen and the next close; it guards the CloseUI call in EventClose.
    /// </summary>
    bool IsOpen;

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        // The frame's scale tween ends at the UI resolution values, with z fixed at 1.
        ui_container.GetNGUI<TweenScale>(TS_FRAME).to = new Vector3(UI_Resolution.x, UI_Resolution.y, 1.0f);

        // These lookups discard their results; EventOpen looks the widgets up again by the same
        // names.
        ui_container.GetNGUI<UISprite>(SPT_REWARD);
        ui_container.GetNGUI<UILabel>(LB_REWARD);
    }
    private void Start()
    {
        RegisterEvent();
    }
    void RegisterEvent()
    {
        EventManager.EventObject object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_INIT, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventClose, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_PANEL_REWARD_OPEN, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventOpen, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_PANEL_REWARD_CLOSE, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventClose, true);
    }


    /// <summary>
    /// Publishes the close-button event with no parameter; the reaction belongs to whichever object
    /// subscribes to it.
    /// </summary>
    public void CreateEventClickedCloseButton()
    {
        EventManager.instance.CreateEventRegister
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_REWARD_CLOSE_BUTTON, EventManager.eEventDisseminate.None);
    }
    public void CreateEventClickedUsingButton()
    {
        EventManager.instance.CreateEventRegister
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_REWARD_USING_BUTTON, EventManager.eEventDisseminate.None);
    }
    
    void EventOpen(EventManager.EventParam param_)
    {
        gameObject.SetActive(true);
        CommonMethod.SetStatusSkillRewardIcon(ui_container.GetNGUI<UISprite>(SPT_REWARD).gameObject,
            SealedMemoryData.stage_reward.table.first_reward_type, SealedMemoryData.stage_reward.table.first_reward_value);

        string desc = CommonMethod.GetLocalText("IDS_Seal_FirstReward_Desc_001");
        string type = null;

        // Only types 1 and 2 have a category text. For any other type, type stays null and the
        // Replace below removes [A] from the text.
        switch (SealedMemoryData.stage_reward.table.first_reward_type)
        {
            case 1:
                type = CommonMethod.GetLocalText("IDS_Inventory_Main_Status_Main");
                break;

            case 2:
                type = CommonMethod.GetLocalText("IDS_Inventory_Main_Skill_Main");
                break;
        }

        desc = desc.Replace("[A]", type);
        // [B] becomes the raw reward value; for example, type 2 with value 5 puts the skill
        // category text at [A] and 5 at [B].
        desc = desc.Replace("[B]", SealedMemoryData.stage_reward.table.first_reward_value.ToString());

        ui_container.GetNGUI<UILabel>(LB_REWARD).text = desc;

        // Resetting before playing makes the frame scale from the tween's start on every open,
        // even if an earlier tween was partway through.
        ui_container.GetNGUI<TweenScale>(TS_FRAME).ResetToBeginning();
        ui_container.GetNGUI<TweenScale>(TS_FRAME).PlayForward();

        IsOpen = true;
        // CloseEvent is handed to SupportManager as the callback for this popup state.
        SupportManager.instance.OpenUI(UI_STATE.MEMORY_POINT_POPUP, new EventDelegate(CloseEvent));
    }
    void EventClose(EventManager.EventParam param_)
    {
        // The object is hidden on every call, including the init event when the panel was never
        // opened; CloseUI(1) runs only if IsOpen was set.
        gameObject.SetActive(false);
        if (IsOpen)
        {
            IsOpen = false;
            SupportManager.instance.CloseUI(1);
        }
    }

    void CloseEvent()
    {
        // Unlike EventClose, this path clears the flag and hides the panel without calling
        // CloseUI.
        IsOpen = false;
        gameObject.SetActive(false);
    }
}
