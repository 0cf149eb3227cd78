/*
 * Connects the sealed-memory event group to a stage-ready panel. The OpenStage event shows the
 * panel for the stage and grade it carries, and the InitMain event closes the panel.
 */
using UnityEngine;

public class UI_SealedMemoryAdapter : MonoBehaviour
{
    public UI_StageReady stage_ready = null;

    void Start ()
    {
        RegisterEvent();
    }

    /// <summary>
    /// Both handlers are keyed by UI_SealedMemoryManager.instance's hash and its Main state, so the
    /// manager's Awake must have set instance before this Start runs.
    /// </summary>
    void RegisterEvent()
    {
        EventManager.EventObject obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)UI_SealedMemoryManager.SealedMemoryEvent.OpenStage, this.gameObject);
        obj.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), (int)UI_SealedMemoryManager.SealedMemoryState.Main, EventOpenStage, true);

        obj = EventManager.instance.CreateEventObject((int)EVENT_GROUP.EventGroup_SealedMemory,
            (int)UI_SealedMemoryManager.SealedMemoryEvent.InitMain, this.gameObject);
        obj.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), (int)UI_SealedMemoryManager.SealedMemoryState.Main, EventCloseStage, true);
    }

    void EventOpenStage(EventManager.EventParam param_)
    {
        if (stage_ready == null)
            return;

        UI_SealedMemoryManager.EventParamOpenStage temp = param_ as UI_SealedMemoryManager.EventParamOpenStage;

        if (temp == null)
            return;

        // The stage always opens at EASY difficulty, and the sealed-memory icon replaces the
        // energy icon after activation.
        stage_ready.Activate(temp.stage_id, temp.clear_grade, Difficulty.EASY);
        stage_ready.SetEnergyIcon(CommonData.sprite_name_sealedmemory_icon);
    }

    void EventCloseStage(EventManager.EventParam param_)
    {
        if (stage_ready == null)
            return;

        stage_ready.UIclose();
    }
}
