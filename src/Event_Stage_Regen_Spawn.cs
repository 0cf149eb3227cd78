/*
 * Spawns waves of monsters from Spawn_Info points under SpawnGroup and advances the stage once
 * every monster it expects has died. monsterCount holds how many deaths are still needed.
 * SetMonsterCount adds each point's regen_count to it, failed spawns take from it, and summons add
 * to it. arr_SpawnInfo is a queue of points waiting to spawn. The main coroutine drains it in
 * batches. CheckFinishEvent refills it when a monster from a point with regen_count left dies.
 * Spawned monsters wait in lst_monsterTemp with their body collider off, and are activated
 * together at the end of a batch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event_Stage_Regen_Spawn : Event_Stage {
	/// <param name = "SpawnGroup"> Should have spawn resources inside <param>
	public GameObject SpawnGroup;
	public float waitTime;

	protected Spawn_Info[] arr_RegenInfo;
	protected List<Spawn_Info> arr_SpawnInfo;

	/// <summary>
	/// 소환수들을 위한 Spawn정보 Sample
	/// </summary> 
	protected Spawn_Info[] arr_SummonSpawnInfo;
	protected int monsterCount;

	public override void Awake() {
		base.Awake();
		// Each Spawn_Info under SpawnGroup is one spawn point, and its regen_count is how many
		// more times it may spawn.
		arr_RegenInfo = SpawnGroup.GetComponentsInChildren<Spawn_Info>();
		// Taken from SpawnGroup's parent, so it also contains the points under SpawnGroup itself.
		arr_SummonSpawnInfo = SpawnGroup.transform.parent.GetComponentsInChildren<Spawn_Info>(); // sample (무한 소환 몬스터)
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
		base.DeactivateEvent();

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

	/// <summary>
	/// Shared by _SpawnMonster and _SummonSpawnMonster. It holds monsters spawned but not yet
	/// activated.
	/// </summary>
	List<GameObject> lst_monsterTemp = new List<GameObject>();
	IEnumerator _SpawnMonster() {
		yield return new WaitForSeconds (waitTime);
		// Example: points with regen_count 3 and 1 add 4 to monsterCount. The loop below queues
		// one spawn from each and leaves their counts at 2 and 0.
		SetMonsterCount ();
		arr_SpawnInfo = new List<Spawn_Info>();
		for(int i = 0; i < arr_RegenInfo.Length; i++) {
			if (arr_RegenInfo[i].regen_count > 0) {
				arr_SpawnInfo.Add (arr_RegenInfo [i]);
				arr_RegenInfo[i].regen_count--;
			}
		}

		lst_monsterTemp.Clear();
		List<Spawn_Info> _lst_spawn = new List<Spawn_Info>();
		while(true) {
			int spawnInfoCount = arr_SpawnInfo.Count;

			// Polls once per second while nothing is queued or monsters are paused. The coroutine
			// never leaves this loop on its own.
			if(spawnInfoCount == 0 || Main.instance.monster_pause) {
				yield return new WaitForSeconds( 1.0f );
				continue;
			}
			_lst_spawn.Clear();
			_lst_spawn.InsertRange( 0, arr_SpawnInfo );
			// The batch works from a copy, so CheckFinishEvent can queue respawns during this
			// batch's waits without changing the list being iterated.
			arr_SpawnInfo.Clear();

			LogMgr.Log( LogEnum.Default, "_SpawnMonster spawnInfoCount Before For Start : {0}", spawnInfoCount );
			for(int i = 0, imax = spawnInfoCount; i < imax; i++) {
				LogMgr.Log( LogEnum.Default, "_SpawnMonster spawnInfoCount is Starting imax : {0}, spawnInfoCount : {1}", imax, spawnInfoCount );

				Spawn_Info info = _lst_spawn[i];
				yield return new WaitForSeconds (info.waitTime);

				// 소환수를 제외한 타입은 이벤트 활성화 후 유닛 활성화 시점을 맞추기 위해 우선 비활성 상태로 소환
				GameObject monster = null;
				TableDataStageMonsters stageMonster = null;
				if(TableManager.instance.tableDataStageMonsters != null) {
					// When the table is loaded, monsterIndex is a table row key mapped to a
					// monster_id. Otherwise it is passed to SpawnManager as the id directly.
					stageMonster = TableManager.instance.tableDataStageMonsters.GetData(info.monsterIndex);
					if(stageMonster == null) {
						// A monster that is never spawned can never die and report, so it is taken
						// off the count of deaths still needed.
						monsterCount--;
						continue;
					}

					monster = SpawnManager.instance.Fetch(stageMonster.monster_id, info.transform.position, info.transform.rotation);
					if(monster == null) {
						monsterCount--;
						continue;
					}
					MonsterController monctrl = monster.GetComponentInChildren<MonsterController>();
					if(monctrl) {
						monctrl.m_KnockBackIs = stageMonster.monster_IsKnockback;
					}
				} else {
					monster = SpawnManager.instance.Fetch(info.monsterIndex, info.transform.position, info.transform.rotation);
					if(monster == null) {
						monsterCount--;
						continue;
					}
					MonsterController monctrl = monster.GetComponentInChildren<MonsterController>();
					if(monctrl) {
						monctrl.m_KnockBackIs = 1;
					}
				}

				GameObject target = CharacterManager.instance.GetCurrentCharacter();
				if(target != null) {
					MonsterController mctrl = monster.GetComponentInChildren<MonsterController>();
					if(mctrl) {
						float distance = Vector3.Distance(target.transform.transform.position, mctrl.transform.transform.position);
						// A monster that spawns inside the player's reach has its body collider
						// set as a trigger. Otherwise the collider is solid.
						if(distance <= mctrl.bodyCol.radius) {
							mctrl.bodyCol.isTrigger = true;
						} else {
							mctrl.bodyCol.isTrigger = false;
						}
					}
				}

				if(monster != null) {
					UnitData unitData = monster.GetComponent<UnitData>();
					if(stageMonster != null) {
						unitData.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);
					} else {
						unitData.Initialize(1501, 1, null, null, null);
					}

					// Recorded so CheckFinishEvent can find which point to refill when this
					// monster dies.
					unitData.spawn_index = info.monsterIndex;
					lst_monsterTemp.Add(monster);

					SpawnEffect( info.transform.position );
					monster.GetComponent<MonsterController>().ActivateBodyCollider(false);
				}
			}
			
			// lst_monsterTemp is cleared after activation, so each pass activates only its own
			// batch.
			int spawnedCount = lst_monsterTemp.Count;
			for(int i = 0; i < spawnedCount; i++) {
				MonsterStateManager stateManager = lst_monsterTemp[i].GetComponent<MonsterStateManager>();
				if(stateManager != null) {
					stateManager.IsActivate = true;
					stateManager.unit.ActivateBodyCollider(true);
				}
			}
			lst_monsterTemp.Clear();
			
			// Covers the case where every spawn in the batch failed and the count reached zero
			// with no deaths to report it.
			if( 0 >= monsterCount ) {
				NextStage();
			}
			StageManager.instance.isShowEvent = false;
		}
	}

	/// <summary>
	/// Spawns _count monsters of table index _index at the summoner's OldPosion and rotation. _con
	/// is dereferenced, so a controller must be passed. The count is raised first so each summon
	/// must also die before the stage advances.
	/// </summary>
	public override void _SummonSpawnMonster( int _index, int _count, MonsterController _con ) {
		monsterCount += _count;
		// lst_monsterTemp may still hold the main coroutine's batch, which is filled across
		// yields, so this call starts from here.
		int firstNewIndex = lst_monsterTemp.Count;
		for(int i = 0; i < _count; i++) {
			GameObject monster = null;
			TableDataStageMonsters stageMonster = null;
			if(TableManager.instance.tableDataStageMonsters != null) {
				stageMonster = TableManager.instance.tableDataStageMonsters.GetData(_index);
				if(stageMonster == null) {
					LogMgr.Log(LogEnum.Default, "!!!!!! " + _index);
					monsterCount--;
					continue;
				}
				monster = SpawnManager.instance.Fetch(stageMonster.monster_id, _con.OldPosion, _con.transform.rotation);
				if(monster == null) {
					monsterCount--;
					continue;
				}
				MonsterController monctrl = monster.GetComponentInChildren<MonsterController>();
				if(monctrl) {
					monctrl.m_KnockBackIs = stageMonster.monster_IsKnockback;
				}
			} else {
				monster = SpawnManager.instance.Fetch( _index, _con.OldPosion, _con.transform.rotation);
				if(monster == null) {
					monsterCount--;
					continue;
				}
				MonsterController monctrl = monster.GetComponentInChildren<MonsterController>();
				if(monctrl) {
					monctrl.m_KnockBackIs = 1;
				}
			}

			GameObject target = CharacterManager.instance.GetCurrentCharacter();
			if(target != null) {
				MonsterController monctrl = monster.GetComponentInChildren<MonsterController>();
				if(monctrl) {
					float distance = Vector3.Distance(target.transform.transform.position, monctrl.transform.transform.position);
					if(distance <= monctrl.bodyCol.radius) {
						monctrl.bodyCol.isTrigger = true;
					} else {
						monctrl.bodyCol.isTrigger = false;
					}
				}
			}

			if(monster != null) {
				UnitData unitData = monster.GetComponent<UnitData>();
				if(stageMonster != null) {
					unitData.Initialize(stageMonster.monster_id, 1, null, stageMonster, null);
				} else {
					unitData.Initialize(1501, 1, null, null, null);
				}

				unitData.spawn_index = _index;
				lst_monsterTemp.Add(monster);

				SpawnEffect( _con.OldPosion );
				monster.GetComponent<MonsterController>().ActivateBodyCollider( false );
			}
		}
		// Only this call's summons are activated; the main coroutine activates its own batch.
		int spawnedCount =  lst_monsterTemp.Count;
		
		for(int i = firstNewIndex; i < spawnedCount; i++) {
			MonsterStateManager stateManager = lst_monsterTemp[i].GetComponent<MonsterStateManager>();
			if (stateManager != null) {
				stateManager.IsActivate = true;
				stateManager.unit.ActivateBodyCollider(true);
			}
		}
	}

	/// <summary> 소환해야할 숫자를 체크해 놓는 것. 다른 체크 부분에 의해 현재 몬스터 마리수가 0 이하가 되면 다음 스테이지로 넘어 감 </summary>
	/// <remarks> 다른 스테이지 몬스터 숫자까지 증가/감소 시키지 않기 위해서 현재 Virtual Method </remarks>
	public virtual void SetMonsterCount() {
		for (int i = 0; i < arr_RegenInfo.Length; i++) {
			monsterCount += arr_RegenInfo[i].regen_count;
		}
		LogMgr.Log( LogEnum.Default, "Total Monster Count : {0}", monsterCount);
	}

	/// <summary> 규칙에 따라 현재 실행중인 이벤트 종료 and 다음 이벤트 실행 </summary>
	/// @param game_object유닛이 죽을때 보여지는 객체 > 소환하면 다음 몬스터를 소환하고 flag를 false로 바꾸기 위해서 필요
	public override void CheckFinishEvent(object game_object_ = null) {
		// Each death counts, including summons. A refill of the dying monster's point does not add
		// back to the count, since SetMonsterCount already counted every regen.
		monsterCount--;
		LogMgr.Log( LogEnum.Default, "CheckFinishEvent MonsterCount : {0}", monsterCount);

		GameObject obj = game_object_ as GameObject;
		if (obj != null) {
			UnitData ud = obj.GetComponent<UnitData> ();
			if (ud != null) {
				for (int i = 0; i < arr_RegenInfo.Length; i++) {
					// Matches on monsterIndex, so when several points share an index, the first
					// one in the array with regen_count left is refilled. The early return skips
					// the end check, which is fine because a refill means at least one more death
					// is still needed.
					if (arr_RegenInfo [i].monsterIndex == ud.spawn_index && arr_RegenInfo[i].regen_count > 0) {
						arr_SpawnInfo.Add (arr_RegenInfo [i]);
						arr_RegenInfo [i].regen_count--;
						LogMgr.Log( LogEnum.Default, "CheckFinishEvent Return" );
						return;
					}
				}
			}
		}

		if(monsterCount <= 0) {
			LogMgr.Log( LogEnum.Default, "CheckFinishEvent NextStage" );
			NextStage();
		}
	}

	public override E_EVENT_TYPE GetEventType() {
		return E_EVENT_TYPE.SPAWN;
	}

	/// <summary> 이벤트 종료 후 처리 </summary>
	public void NextStage() {
		// Same hand-off as the door event: currentActiveEvent is set before the next event
		// activates.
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
