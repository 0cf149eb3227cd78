/*
 * Places a FLY_WALK_TRIGGER effect at targetTransform's position and rotation and then finishes
 * straight away, in the same call. If it is the last event of the area, it tells the stage area so
 * and, during a tutorial, moves the tutorial to its next step.
 */
using UnityEngine;

public class Event_Stage_SetObject : Event_Stage
{
	public GameObject targetTransform;

	public override void Awake()
	{
		base.Awake();
	}

	/// <summary> 이펙트 배치 이벤트 실행 </summary>
	public override void ActivateEvent()
	{
		base.ActivateEvent();

		GameObject obj = EffectManager.instance.Fetch( EffectType.FLY_WALK_TRIGGER, false );
		if (null != obj) {
			// World position and rotation are written to local values, so they match only when the
			// fetched object has no parent or its parent sits at the origin.
			obj.transform.localPosition = targetTransform.transform.position;
			obj.transform.localRotation = targetTransform.transform.rotation;
		}

		// The event finishes inside ActivateEvent, so the previous event's hand-off sees
		// currentActiveEvent already moved on.
		CheckFinishEvent();
	}

	/// <summary> 이펙트 배치 이벤트 실행 완료 처리 </summary>
	public override void DeactivateEvent()
	{
		base.DeactivateEvent();
	}

	/// <summary> 이벤트 종료 후 처리 </summary>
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
			stageArea.NotifyFinishEvent();
			stageArea.targetObject = null;

			if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
				TutorialManager.instance.IngameTutoNext (null);
			}
		}
	}

	public override E_EVENT_TYPE GetEventType() {
		return E_EVENT_TYPE.NONE;
	}

	public override void _SummonSpawnMonster( int _index, int _count, MonsterController _con = null ) {

	}
}
