/*
 * Picks one random child under each child slot of this object, rolls that pick's spawn chance from
 * the stage monster table and creates the matching gadget prefab in its place. Table lookups run
 * from the slot's Spawn_Gadget index through stage monster data to base gadget data and gadget
 * status. Spawned gadgets are placed under one new root object. Any missing table, wrong type or
 * missing prefab stops the whole pass, so later slots are not filled either.
 */
using UnityEngine;

public class StageGadget : MonoBehaviour {
	/// <summary>
	/// Root object created in Awake and named "Gadgets"; every spawned gadget is made its child.
	/// </summary>
	private GameObject _parent;

	void Awake() {
		_parent = new GameObject();
		_parent.name = "Gadgets";

		for (int s = 0; s < transform.childCount; ++s) {
			Transform kStageTransform = transform.GetChild(s);
			int itemCount = kStageTransform.childCount;
			// The integer overload excludes the upper bound, so with 3 items this picks index 0, 1
			// or 2; an empty slot gets no pick.
			int RandomObj = UnityEngine.Random.Range(0, itemCount);
			Transform kTrans = itemCount > 0 ? kStageTransform.GetChild(RandomObj) : null;
			if (kTrans != null) {

				Spawn_Gadget _cmp = kTrans.GetComponent<Spawn_Gadget>();

				// A return here ends Awake entirely, not just this slot.
				if(TableManager.instance.tableDataStageMonsters == null)
					return;
				
				TableDataStageMonsters TableStages = TableManager.instance.tableDataStageMonsters.GetData(_cmp.monsterIndex);
				if(TableStages == null)
					continue;

				// Rolls 1 to 100 inclusive; with probability 30, rolls 1 to 30 spawn, so about a
				// 30% chance.
				int temp = UnityEngine.Random.Range(1,101);
				// A failed roll skips only this slot; later slots are still processed.
				if(temp > TableStages.probability)
					continue;

				if(TableStages== null) {
					LogMgr.Log(LogEnum.Default,"TableDataStageMonsters NULL Err");
					return;
				}

				// Only monster_type 3 is accepted, and any other value aborts the remaining slots.
				if(TableStages.monster_type != 3) {
					LogMgr.Log(LogEnum.Default,"Spawn Gadget type Setting Err");
					return;
				}

				TableDataBaseGadget gadget = TableManager.instance.tableDataBaseGadget.GetData(TableStages.monster_id);
				
				string prefabName = gadget.prefabname;

				GameObject source = Instantiate( ResourceManager.instance.ResourceLoad(E_PoolType.TYPE_GADGET,gadget.id, prefabName)) as GameObject;
				
				if (source == null)
				{
					LogMgr.LogError(LogEnum.Default, "[SpawnManager : Awake] Not Found Prefab {0}", prefabName);
					// Pauses the editor after logging so the missing prefab is noticed.
					Debug.Break();
					return;
				}

				// Multiplies the prefab's own scale, so size 2 doubles it.
				source.transform.localScale *= TableStages.size;
				source.transform.position = kTrans.position;
				source.transform.rotation = kTrans.rotation;
				source.transform.parent = _parent.transform;

				// Status comes from status_index, while soul_use comes from the base gadget row.
				TableDataGadgetStatus _status = TableManager.instance.tableDataGadgetStatus.GetData(TableStages.status_index);

				GadgetObject obj = source.GetComponent<GadgetObject>();
				obj.gadgetstatus.Soul_Use = gadget.soul_use;
				obj.gadgetstatus.Gold = _status.gold;
				obj.gadgetstatus.Exp = _status.exp;
				obj.gadgetstatus.Hp = _status.hp;
				obj.gadgetstatus.Mp = _status.mp;
				obj.gadgetstatus.Shinmu = _status.shinmu;
				obj.gadgetstatus.Skill_1 = _status.skill_1;
				obj.gadgetstatus.Skill_2 = _status.skill_2;
				obj.gadgetstatus.Skill_3 = _status.skill_3;

				source.SetActive(true);
			}
		}
	}

	void Start () {
	}

	public void OnDestroy() {
	}

}
