/*
 * Coordinates a stage's trigger areas and its movement path. Awake links every child StageArea
 * back to this manager and builds the path from child MoveTargetArea objects. Only one area can be
 * active at a time: SetArea takes a lock that the area releases when its event finishes, and
 * monster kill and summon calls go to whichever area holds it. The path is walked in targetNumber
 * order, and each destination is dropped onto the map collider below it before use.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {

	/// <summary>
	/// Set to the most recent manager to run Awake.
	/// </summary>
	public static StageManager instance;

	public StageArea currentActiveArea { get; set; }

	/// <summary>
	/// StageArea compares the lowercase name of this value with the lowercase tag of colliders that
	/// enter it.
	/// </summary>
	public E_TagDefine tag = E_TagDefine.PLAYER;

	private List<MoveTargetArea> listMoveTarget = new List<MoveTargetArea>();
	public bool isAreaLock { get; set; }

	private int destMoveTargetIndex;
	public Transform destMoveTarget { get; set; }
	public Transform endAreaTarget { get; set; }

	public bool isEndArea;
	public bool isShowEvent;
	public bool activate_cutscene;

	void Awake () {
		instance = this;

		StageArea[] areas = GetComponentsInChildren<StageArea>();
		for (int i = 0, max = areas.Length; i < max; ++i)
			areas[i].stageMgr = this;

		InitMoveTarget();
	}

	public void KillMonster(GameObject object_ = null) {
		if (currentActiveArea != null)
			currentActiveArea.CheckFinishEvent(object_);
	}

	public void SummonMonster(int _index,int _count ,MonsterController _con) {

		if(currentActiveArea != null) {
			// Records the summoner's position before the active area's event handles the summon;
			// nothing happens without an active area.
			_con.OldPosion = _con.transform.position;
			currentActiveArea.SummonMonster(_index,_count,_con);
		}
	}

	public bool SetArea(StageArea area) {
		// While locked, later areas are refused until the active area's NotifyFinishEvent clears
		// the lock.
		if (isAreaLock)
			return false;

		isAreaLock = true;
		currentActiveArea = area;

		return true;
	}

	public E_EVENT_TYPE GetCurrentEventType() {

		if (currentActiveArea != null)
		{
			return currentActiveArea.GetCurrentEventType();
		}

		return E_EVENT_TYPE.NONE;
	}

	// 보스전을 강제로 실행 시킨다.
	public void BossRaidActivate() {

		// Takes the first StageArea found, and PlayEvent still fails while another area holds the
		// lock.
		StageArea area = GetComponentInChildren<StageArea>();
		if (area == null)
			return;
		
		area.PlayEvent();
	}

	public void BossPhaseInit() {

		StageArea area = GetComponentInChildren<StageArea>();
		if (area == null)
			return;

	}

	public void InitMoveTarget() {
		MoveTargetArea[] moveTargets = GetComponentsInChildren<MoveTargetArea>();
		listMoveTarget = new List<MoveTargetArea>(moveTargets);
		if (listMoveTarget == null) return;		
		if (listMoveTarget.Count <= 0) return;

		// Ascending by targetNumber, so targets numbered 3, 1, 2 are walked as 1, 2, 3.
		listMoveTarget.Sort( 
			(MoveTargetArea m1, MoveTargetArea m2) => { return m1.targetNumber.CompareTo(m2.targetNumber); } 
		);

		for (int i=0; i<listMoveTarget.Count; ++i)
		{
			// TargetArea에서 StageMgr에 접근하기 위해 연결
			listMoveTarget[i].stageMgr = this;
			listMoveTarget[i].SetDestPosition();
		}

		destMoveTargetIndex = 0;

		// The first destination is set straight away, so a path exists as soon as Awake finishes.
		Transform trans = AllocateTargetPositon(listMoveTarget[0].destPositon);
		destMoveTarget = trans;
	}

	public void UpdateMoveTarget(int _curIndex) {


		// With 3 targets, _curIndex 1 moves to target 2, and _curIndex 2 sets destMoveTarget to
		// null as the end of the path.
		destMoveTargetIndex = _curIndex + 1;
		if (_curIndex + 1 >= listMoveTarget.Count)
			destMoveTarget = null;
		else {

			// 다음 이동지점 좌표를 탐색해 이동시에 필요한 위치(지형 충돌 및 지면)에 안착시킨다.
			listMoveTarget[destMoveTargetIndex].AllocateTargetPositon();
			destMoveTarget = listMoveTarget[destMoveTargetIndex].destPositon;
		}
	}

	public void MoveTarget_EndArea() {

		// Requires an active area; an area without an end target leaves isEndArea unchanged.
		if ( currentActiveArea.endMoveTarget != null) {

			isEndArea = true;

			Transform trans = AllocateTargetPositon(currentActiveArea.endMoveTarget.transform);
			endAreaTarget = trans;
		}
	}

	public void InitTarget_EndArea() {

		isEndArea = false;
		if (endAreaTarget != null) {
			endAreaTarget = null;
		}
	}

	public Transform AllocateTargetPositon(Transform _trans)
	{
		Transform trans = _trans;
		RaycastHit hit;
		// Casts 10 units straight down against the map collider layer only; a transform at y 5
		// over ground at y 2 is moved to y 2, and with no hit it stays put. The passed transform
		// itself is moved and returned.
		if (Physics.Raycast(trans.position, -Vector3.up, out hit, 10f, 1 << LayerMask.NameToLayer("MMO_Map_Collider")) == true) {

			Vector3 newPosition = new Vector3(trans.position.x, hit.point.y, trans.position.z);
			trans.position = newPosition;
		}

		return trans;
	}
}
