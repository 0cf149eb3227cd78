/*
 * Final stage event: on activation it pauses all monsters and raises the in-game StageFinish
 * event, and CheckFinishEvent only notifies stageArea and clears its target.
 */
using System.Collections;
using UnityEngine;

public class Event_Stage_Finish : Event_Stage
{
    public override void ActivateEvent()
    {
        base.ActivateEvent();
        // Monsters are paused before StageFinish is raised, so none keep acting during the finish
        // UI.
        CommonMethod.MonsterPause(true);
        EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.StageFinish, EventManager.eEventDisseminate.None);
    }
    public override void DeactivateEvent()
    {
        base.DeactivateEvent();

  
    }
    public override void CheckFinishEvent(object game_object_ = null)
    {
        stageArea.NotifyFinishEvent();
        stageArea.targetObject = null;
    }
    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.FINISH;
    }

    /// <summary>
    /// Raises StageFinish after three seconds of scaled time.
    /// </summary>
    IEnumerator _Finish()
    {
        yield return new WaitForSeconds(3.0f);

        // UI 켜주기
		EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.StageFinish, EventManager.eEventDisseminate.None);
    }

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null) { }
}
