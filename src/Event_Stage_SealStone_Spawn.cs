/*
 * Places seal stones at the Spawn_Info points under SealStoneGruop and ends the event as soon as
 * every stone has been placed, without waiting for them to be destroyed. _SpawnMonster waits
 * waitTime and then starts Spawn and CheckSpawnEnd together. The spawning flag links them:
 * CheckSpawnEnd polls it each frame and calls CheckFinishEvent once it drops. Revival runs Spawn
 * again through the static instance without starting CheckSpawnEnd, so it does not advance the
 * stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event_Stage_SealStone_Spawn : Event_Stage {
	/// <summary>
	/// Set in Awake. If several of these events exist, the one that woke last is used.
	/// </summary>
	public static Event_Stage_SealStone_Spawn instance;

	/// <summary>
	/// Should have spawn resources inside
	/// </summary>
	public GameObject SealStoneGruop;
	public float waitTime;

	protected Spawn_Info[] arr_SealStoneInfo;
	bool spawning = false;

	List<GameObject> lst_monsterTemp = new List<GameObject>();
	public override void Awake() {
		instance = this;
		base.Awake();
		arr_SealStoneInfo = SealStoneGruop.GetComponentsInChildren<Spawn_Info>();
	}

	/// <summary> 몬스터 소환 이벤트 실행 </summary>
	public override void ActivateEvent() {
		base.ActivateEvent();
		StageManager.instance.isShowEvent = true;
		StartCoroutine( _SpawnMonster() );
		if(!GlobalUtil.GetUseFreeCamera()) {
			CameraManager.instance.zoomIn = true;
		}
	}

	/// <summary> 몬스터 소환 이벤트 실행 완료 처리 </summary>
	public override void DeactivateEvent() {
		if(!GlobalUtil.GetUseFreeCamera()) {
			CameraManager.instance.zoomIn = false;
		}
	}

	/// <summary> 몬스터 출현 이펙트 실행 </summary>
	void SpawnEffect(Vector3 pos) {
		pos.y += 0.1f;
		Quaternion rotation = Quaternion.Euler( new Vector3( -90.0f, 0.0f, 0.0f ) );
		EffectManager.instance.Fetch(EffectType.MONSTER_SPAWN, pos, rotation, true);
	}

	public void Revival() {
		StartCoroutine(Spawn());
	}

	IEnumerator Spawn() {
		// StartCoroutine runs this up to its first yield right away, so the flag is already true
		// when CheckSpawnEnd first checks it. With no points it goes true and then false with no
		// yield, and the event finishes at once.
		spawning = true;

		lst_monsterTemp.Clear();

		int spawnInfoCount = arr_SealStoneInfo.Length;
		for(int i = 0, imax = spawnInfoCount; i < imax; i++) {
			Spawn_Info info = arr_SealStoneInfo[i];
			// Each point's own delay runs before its stone is placed, so the delays add up in
			// array order.
			yield return new WaitForSeconds (info.waitTime);

			TableDataStageMonsters stageMonster = null;
			if(TableManager.instance.tableDataStageMonsters != null) {
				stageMonster = TableManager.instance.tableDataStageMonsters.GetData(info.monsterIndex);
				// A seal stone with no table row is skipped.
				if(stageMonster != null) {
					SpawnManager.instance.FetchSealStone(stageMonster.monster_id, info.transform.position, info.transform.rotation, info.monsterIndex);
				}
			} else {
				// Without the table, monsterIndex is used directly as the id, and -1 takes the
				// place of the row index.
				SpawnManager.instance.FetchSealStone( info.monsterIndex, info.transform.position, info.transform.rotation, -1);
			}
		}

		spawning = false;
	}

	IEnumerator _SpawnMonster() {
		yield return new WaitForSeconds (waitTime);
		StartCoroutine(Spawn());
		StartCoroutine(CheckSpawnEnd());
	}

	IEnumerator CheckSpawnEnd() {
		while(spawning) {
			yield return null;
		}
		StageManager.instance.isShowEvent = false;
		CheckFinishEvent();
	}

	/// <summary> 규칙에 따라 현재 실행중인 이벤트 종료 and 다음 이벤트 실행 </summary>
	public override void CheckFinishEvent(object game_object_ = null) {
		// Advances with no conditions. The only calls to it here come from CheckSpawnEnd after
		// placement.
		NextStage();
	}

	public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null) {
	}

	public override E_EVENT_TYPE GetEventType() {
		return E_EVENT_TYPE.SEALSTONE_SPAWN;
	}

	/// <summary> 이벤트 종료 후 처리 </summary>
	public void NextStage() {
		DeactivateEvent();
		if(nextEventStage != null) {
			stageArea.currentActiveEvent = nextEventStage;
			nextEventStage.ActivateEvent();
		} else {
			stageArea.NotifyFinishEvent();
			stageArea.targetObject = null;
		}
	}
}
