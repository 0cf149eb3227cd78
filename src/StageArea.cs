using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]

public class StageArea : MonoBehaviour {
	
	// 시작시 활성화되는 이벤트
	public Event_Stage startEvent;

	// 종료전까지 계속 실행되는 서브 이벤트
	public Event_Stage[] subEvents;

	// 접촉한 오브젝트
	public GameObject targetObject;

	// 마지막 이동 타겟
	public GameObject endMoveTarget;

	public StageManager stageMgr { get; set; }

	public Event_Stage currentActiveEvent { get; set; }

	protected virtual void Awake() {
		Event_Stage[] events = GetComponentsInChildren<Event_Stage>();
		for (int i = 0, max = events.Length; i < max; ++i)
			events[i].stageArea = this;

		// 마지막 이동 타겟이 Area인게 있으므로 예정 위치로 갱신
		InitEndMoveTarget();
	}

	// Use this for initialization
	protected virtual void Start () {
	}

	//AI 플레이어가 중복으로 해당 이벤트 함수 도는경우가 간혹 생겨 조건 추가.
	protected virtual void OnTriggerEnter(Collider col) {
		// Only colliders whose tag matches the manager's tag enum name start the area; the
		// comparison ignores case on both sides.
		if(col.tag.ToLower() != stageMgr.tag.ToString().ToLower())
			return;

		// For a FLYWALK start event, the area is not started while the current character is Shimu
		// or in demon form.
		if (startEvent.GetEventType() == E_EVENT_TYPE.FLYWALK) {

			if (CharacterManager.instance.IsCurrentChracterShimu()) {
				return;
			} else if (CharacterManager.instance.IsCurrentCharacterDemonform()) {
				return;
			}

			PlayerUnitController2 unitController = col.GetComponent<PlayerUnitController2>();
			CharacterManager.CharacterInfo swap = CharacterManager.instance.GetCurrentSwapCharacterInfo(); 
			// The swap (AI) character entering a FLYWALK area has its AI stopped and does not
			// start the event; only the controlled character may trigger it.
			if (swap != null && unitController.unitData.unitId == CharacterManager.instance.GetCurrentSwapCharacterInfo().id) { 
				if (CharacterManager.instance != null) {
					CharacterManager.instance.StopAI(CharacterManager.instance.GetSwapCharacter());
				}
				return;
			}

		}

		targetObject = col.gameObject;
		PlayEvent();
	}

	/// <summary>
	/// Re-checks every physics step while a collider stays inside, so an area that was locked on
	/// entry can still start once the manager lock is released.
	/// </summary>
	void OnTriggerStay(Collider col) {
		OnTriggerEnter(col);
	}

	public void PlayEvent () {
		// The manager lets only one area run at a time; if another area holds the lock, this call
		// does nothing.
		if (stageMgr == null || !stageMgr.SetArea(this))
			return;

		// 주변에 다른 AI가 존재할 경우 계속 충돌되어 Disable이벤트가 연달아 발생할 수 있으므로 충돌 Off
		Collider col = GetComponent<Collider>();
		col.enabled = false;
		
		// Set before ActivateEvent so that calls routed through currentActiveEvent during
		// activation already reach the start event.
		currentActiveEvent = startEvent;
		startEvent.ActivateEvent();

		if (subEvents != null) {
			for (int i = 0, max = subEvents.Length; i < max; ++i)
				if (subEvents[ i ] != null)
					subEvents[ i ].ActivateEvent();
		}
	}

	// 이벤트 종료 확인
	public void CheckFinishEvent(object game_object_ = null) {
		// Throws if called before PlayEvent has set currentActiveEvent.
		currentActiveEvent.CheckFinishEvent(game_object_);
	}

	public void SummonMonster(int _index,int _count,MonsterController _con) {
		currentActiveEvent._SummonSpawnMonster(_index,_count,_con);
	}

	public E_EVENT_TYPE GetCurrentEventType() {
		return currentActiveEvent.GetEventType();
	}

	/// <summary>
	/// Releases the manager lock so the next area touched can start.
	/// </summary>
	public void NotifyFinishEvent () {
		stageMgr.isAreaLock = false;
	}

	/// <summary>
	/// Redirects endMoveTarget to the MoveTargetArea's destination transform when it has one, so
	/// moves aim at the real end point.
	/// </summary>
	private void InitEndMoveTarget() {
		if (endMoveTarget != null)
		{
			MoveTargetArea mvTargetArea = endMoveTarget.GetComponent<MoveTargetArea>();
			if (mvTargetArea != null && mvTargetArea.destPositon != null)
				endMoveTarget = mvTargetArea.destPositon.gameObject;
		}
	}
}
