/*
 * Opens a conversation popup wait_time seconds after activation and freezes game time while it is
 * open. When the popup reports that it is finished, DeactivateEvent restores normal time and the
 * chain moves to the next event or notifies stageArea.
 */
using UnityEngine;

public class Event_Stage_Conversation : Event_Stage
{
    public int conversation_id;
    public float wait_time;

    public override void Awake()
    {
    }

    public override void ActivateEvent()
    {
        // Invoke runs on scaled time, so the delay stretches or shrinks with the current
        // timeScale.
        Invoke("ConversationStart", wait_time);
    }

    void ConversationStart()
    {
        // Freezes the game; DeactivateEvent restores a timeScale of 1 once the popup calls
        // ConversationFinish.
        Time.timeScale = 0.0f;
        CommonMethod.CreateEventOpenPopupConversation(conversation_id, ConversationFinish, DialogType.DIALOG_SINGLE, 0);
    }

    void ConversationFinish()
    {
        CheckFinishEvent();
    }

    public override void DeactivateEvent()
    {
        Time.timeScale = 1.0f;
    }

    public override void CheckFinishEvent(object game_object_ = null)
    {
        this.DeactivateEvent();

        if (nextEventStage != null)
        {
            stageArea.currentActiveEvent = nextEventStage;
            nextEventStage.ActivateEvent();
        }
        else
        {
            stageArea.NotifyFinishEvent();
            stageArea.targetObject = null;
        }
    }
    
    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null) { }
    public override E_EVENT_TYPE GetEventType() { return E_EVENT_TYPE.CONVERSATION; }
}
