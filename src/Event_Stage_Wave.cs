/*
 * Runs a timed stage step: it pauses monsters, shows a wave-start popup or a countdown tooltip,
 * and then after a delay hands control to the next event stage or reports the area finished.
 */
using System;
using RENNOTIA;
using UnityEngine;

public class Event_Stage_Wave : Event_Stage
{
    public int wave_num;
    public bool wave_start;
    #region Awake
    public override void Awake()
    {
    }
    #endregion

    #region ActivateEvent
    public override void ActivateEvent()
    {
        CommonMethod.MonsterPause(true);
        if(wave_start)
        {
            CommonMethod.CreateEventOpenPopupStageStart("악귀의 습격 " + wave_num + "번째", "백귀야행", null);
            // Invoke looks up Activate by its name string, so renaming that method would silently
            // stop the wave from advancing.
            Invoke("Activate", 1f);
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip("다음 웨이브까지 5초 남았습니다.");
            Invoke("Activate", 5f);
        }
    }

	private void Activate()
	{
        // Finishing here depends only on the timer, not on any monsters being defeated.
        CheckFinishEvent(null);
    }

	#endregion

	#region DeactivateEvent
	public override void DeactivateEvent()
    {
    }
    #endregion

    #region CheckFinishEvent
    public override void CheckFinishEvent(object game_object_ = null)
    {
        DeactivateEvent();
        if (nextEventStage != null)
        {
            stageArea.currentActiveEvent = nextEventStage;
            nextEventStage.ActivateEvent();
        }
        else
        {
            // With no next stage, the area is told it finished and its target is cleared.
            stageArea.NotifyFinishEvent();
            stageArea.targetObject = null;
        }
    }
    #endregion

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null)
    {
    }

    #region Set Event Type for Stage
    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.WAVE;
    }
    #endregion
}
