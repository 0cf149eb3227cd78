/*
 * Pools and tracks the world-map gimmick objects that server packets create, change and remove.
 * ActivateGagetObject gets a controller from FetchGagetController and registers it by object ID in
 * the active dictionary. That controller is either a dequeued instance for the same gimmick ID or
 * a freshly instantiated prefab. Release_Gaget reverses this: it queues the controller back under
 * its gimmick ID and hides it. A second dictionary maps user object IDs to the gadget each user
 * triggered, and a per-controller release count lets the delayed Deactivate coroutine notice that
 * its object was recycled. The remaining methods read the active set to answer lookups, pick
 * auto-collect targets and fill minimap icon lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class WorldMap_GagetManager : MonoBehaviour
{
	private Transform myTransform;

	/// <summary>
	/// Active gadgets keyed by their server object ID; a controller sits here only between
	/// ActivateGagetObject and Release_Gaget.
	/// </summary>
	private Dictionary<uint, WorldMap_Gaget_Controller> dic_ActivateGagets = new Dictionary<uint, WorldMap_Gaget_Controller>();
	/// <summary>
	/// Keyed by user object ID, each value being the active gadget that user triggered, so a user
	/// holds at most one triggered gadget at a time.
	/// </summary>
	private	Dictionary<uint, WorldMap_Gaget_Controller> dic_TriggerGadgets = new Dictionary<uint, WorldMap_Gaget_Controller>();
	/// <summary>
	/// Idle controllers waiting for reuse, one queue per gimmick ID, so a controller is only handed
	/// out again for the same gimmick.
	/// </summary>
	private Dictionary<uint, Queue<WorldMap_Gaget_Controller>> dic_pools = new Dictionary<uint, Queue<WorldMap_Gaget_Controller>>();
	/// <summary>
	/// How many times each controller has been released to the pool.
	/// </summary>
	private Dictionary<WorldMap_Gaget_Controller, int> dic_ReleaseCount = new Dictionary<WorldMap_Gaget_Controller, int>();

	/// <summary>
	/// TryGetValue leaves count at 0 when the controller has never been released, so a fresh
	/// controller reads as 0.
	/// </summary>
	private int GetReleaseCount(WorldMap_Gaget_Controller _gadgetCon)
	{
		int count;
		dic_ReleaseCount.TryGetValue(_gadgetCon, out count);
		return count;
	}

	public bool isReady{ get; private set;}

	void Awake()
	{
		Initialize(0);
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Caches the transform and renames the host object; Awake calls it with 0.
	/// </summary>
	public void Initialize(int _dungeonID)
	{
		myTransform				= transform;
		name					= "Gimmick_Pool";
	}

	public void DeleteGameobject()
	{
	}

	// ObjectID로 소지 기믹 호출
	public WorldMap_Gaget_Controller GetGaget_ObjectID(uint _objectID)
	{
		// 없으면 그냥 리턴.
		if( dic_ActivateGagets.ContainsKey( _objectID ) == false )
			return null;
		
		return dic_ActivateGagets[ _objectID ];
	}

	/// <summary>
	/// Returns the hold time in seconds, as stored after the table value was multiplied by 0.001,
	/// or 0 when the object ID is not active.
	/// </summary>
	public float GetGaget_HoldTime(uint _objectID)
	{
		if( dic_ActivateGagets.ContainsKey(_objectID) == false )
			return 0f;

		return dic_ActivateGagets[_objectID].holdTime;
	}

	public void GadgetAllClear()
	{
		// Keys are copied first because Release_Gaget removes entries from dic_ActivateGagets, and
		// removing during enumeration would make MoveNext throw.
		List<uint> list = new List<uint>();

		Dictionary<uint, WorldMap_Gaget_Controller>.Enumerator iter = dic_ActivateGagets.GetEnumerator();
		while (iter.MoveNext()) {
			list.Add(iter.Current.Key);
		}

		for (int i = 0; i < list.Count; ++i) {
			Release_Gaget(list[i]);
		}
		// Trigger entries are dropped too, since every gadget they pointed to has just been
		// released.
		dic_TriggerGadgets.Clear();
	}

	/// <summary>
	/// Returns the first active gadget, in dictionary order, whose guardian component reports a
	/// player controller for the given flag. Before returning, it refreshes the hold time and map
	/// icon from the gimmick table and links the gadget to that player controller. Returns null if
	/// none match.
	/// </summary>
	public WorldMap_Gaget_Controller GetActiveGadget(bool bLocalPlayer = false)
	{
		WorldMap_Gaget_Controller rValue = null;

		WorldMap_ActivateGuardianObject guardianGadget = null;

		Dictionary<uint, WorldMap_Gaget_Controller>.Enumerator iter = dic_ActivateGagets.GetEnumerator();
		while (iter.MoveNext()) {
			rValue = iter.Current.Value;

			guardianGadget = rValue.gameObject.GetComponent<WorldMap_ActivateGuardianObject>();

			if (guardianGadget != null) {
				WorldMap_PC_Controller pcCon = guardianGadget.GetWorldPCController(bLocalPlayer);
				if (pcCon != null) {
					int iGimmickID = (int) iter.Current.Value.gimmickID;
					var tableData = TableManager.instance.tableDataWorldGimmick.GetData(iGimmickID);
					if(tableData != null)
					{
						// The controller gets the table hold time scaled by 0.001 (2500 becomes
						// 2.5), while the guardian's activateTime keeps the raw table value.
						rValue.holdTime 				= tableData.holdtime * 0.001f;
						guardianGadget.activateTime 	= tableData.holdtime;
						rValue.eMapIcon					= (E_Gimmick_MapIcon)tableData.minimapIcon;
					}
				
					pcCon.gadgetController 			= rValue;
					return rValue;
				}
			}
		}
			
		return null;
	}

	/// <summary>
	/// Applies a server state change to an active gadget. IDLE and DESTROYED schedule a delayed
	/// revert and clear the dungeon seal stone flag. ACTIVATED switches the gadget on at once and
	/// shows the dungeon's tooltip. Other states do nothing.
	/// </summary>
	public void ReceivedObjectChange( MMO.Receive_SectorStateChange _objChange )
	{
		WorldMap_Gaget_Controller _gadgetCon			= WorldMap_FieldManager.instance.GetActivateGadget( _objChange.objectID );

		if (_gadgetCon == null) {
			return;
		}

		// The guardian component is only looked up in dungeons, so outside a dungeon IDLE and
		// DESTROYED start no coroutine.
		WorldMap_ActivateGuardianObject _guardianObj	= null;

		if (WorldMap_FieldManager.instance != null 
			&& WorldMap_FieldManager.instance.IsDungeon)
		{
			_guardianObj = _gadgetCon.gameObject.GetComponent<WorldMap_ActivateGuardianObject> ();
		}

		int iObjectState = _objChange.stateNew;

		switch( iObjectState )
		{
		case (int)MMO.eSECTOR_OBJECT_STATE.IDLE:
		case (int)MMO.eSECTOR_OBJECT_STATE.DESTROYED:
			if (_guardianObj != null) {
				// Reverting to idle waits 5 seconds (see Deactivate). If the object is released in
				// the meantime, the coroutine leaves it alone.
				StartCoroutine(Deactivate (_gadgetCon, _guardianObj));
			}
			
			if (WorldMap_FieldManager.instance != null
				&& WorldMap_FieldManager.instance.IsDungeon
				&& UI_DungeonManager.instance != null)
			{
				UI_DungeonManager.instance.SetActivateSealStone (_objChange.objectID, false);
			}
			break;
		case (int)MMO.eSECTOR_OBJECT_STATE.ACTIVATED:
            _gadgetCon.stateMgr.ChangeState( e_StateWorldGadget.ON );

			_gadgetCon.stateInfo			= e_StateWorldGadget_Object.ACTIVE;

			if (WorldMap_FieldManager.instance != null
			    && WorldMap_FieldManager.instance.IsDungeon) {


				var	tData = TableManager.instance.tableDataWorldRaidLocal.GetData (WorldMap_FieldManager.instance.dungeonID);

				if (tData != null) {
					CommonMethod.CreateEventOpenTooltip_Purple (CommonMethod.GetLocalText (tData.gimmick_on));
				}

				if (UI_DungeonManager.instance != null)
				{
					UI_DungeonManager.instance.SetActivateSealStone (_objChange.objectID, true);
				}

			}
            break;
		default:
			break;
		}
	}

	/// <summary>
	/// Snapshots the release count, waits 5 seconds, and reverts the gadget only if the count is
	/// unchanged. Example: the count is 2 at the start; if Release_Gaget runs during the wait it
	/// becomes 3, the check fails and the coroutine exits. This way a controller that is back in
	/// the pool, or reused for another object, is not switched to IDLE.
	/// </summary>
	IEnumerator Deactivate(WorldMap_Gaget_Controller _gadgetCon, WorldMap_ActivateGuardianObject _guardianObj)
	{
		int releaseCount = GetReleaseCount(_gadgetCon);

		yield return new WaitForSeconds(5f);

		if (GetReleaseCount(_gadgetCon) != releaseCount)
			yield break;

		_gadgetCon.stateMgr.ChangeState( e_StateWorldGadget.IDLE );

		_guardianObj.Deactivate ();

		_gadgetCon.stateInfo			= e_StateWorldGadget_Object.NONE;

        yield return null;
	}

	/// <summary>
	/// Records which gadget a user triggered. A second trigger from the same user is ignored until
	/// TriggerOffGadget runs, and gimmick object IDs that are not active are ignored.
	/// </summary>
	public void TriggerOnGadget(uint _gimmickObjectID, uint _userObjectID)
	{
		if( dic_TriggerGadgets.ContainsKey(_userObjectID) )
			return;
		
		if( dic_ActivateGagets.ContainsKey( _gimmickObjectID ) == false )
			return;
		
		dic_TriggerGadgets.Add( _userObjectID , dic_ActivateGagets[ _gimmickObjectID ]);	
	}

	/// <summary>
	/// Removes the user's entry whichever gadget it points to; _gimmickObjectID is not compared.
	/// </summary>
	public void TriggerOffGadget(uint _gimmickObjectID, uint _userObjectID)
	{
		if( dic_TriggerGadgets.ContainsKey(_userObjectID) == false )
			return;
		dic_TriggerGadgets.Remove( _userObjectID );
	}

	public bool CheckGadget(uint _userObjectID)
	{
		return dic_TriggerGadgets.ContainsKey(_userObjectID);
	}

	/// <summary>
	/// Returns null both when the user has no trigger entry and when that gadget has no
	/// WorldMap_Gadget component.
	/// </summary>
	public WorldMap_Gadget GetTriggerOnGadget(uint _userObjectID)
	{
		if (dic_TriggerGadgets.ContainsKey (_userObjectID) == false)
			return null;

		return dic_TriggerGadgets[_userObjectID].GetComponent<WorldMap_Gadget>();
	}

	public WorldMap_Gaget_Controller GetTriggerOnGagetController(uint _userObjectID)
	{
		if( dic_TriggerGadgets.ContainsKey(_userObjectID) == false )
			return null;
		return dic_TriggerGadgets[_userObjectID];
	}

	/// <summary>
	/// Adds an icon entry for each visible active gadget for which UpdateIconUnit returns false;
	/// gadgets for which it returns true get no new entry.
	/// </summary>
	public void ActiveGadget_PosList(List<IconInfo> _iconList)
	{
		foreach(KeyValuePair<uint, WorldMap_Gaget_Controller> vp in dic_ActivateGagets)
		{
			WorldMap_Gaget_Controller gagetCon = vp.Value;

			if( gagetCon.gameObject.activeSelf == false ) // 비활성화
				continue;

			if( (UI_WorldMiniMap.instance.UpdateIconUnit((int)gagetCon.objectID , gagetCon.transform.position)) == false)
			{
				IconInfo info   = new IconInfo();
				switch(gagetCon.gagetWorldType)
				{
				// Only ONANDOFF gadgets in a dungeon scene get an explicit icon type; the rest
				// keep IconInfo's default.
				case e_GagetWorldType.ONANDOFF:

					E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();

					if(sceneType == E_SceneType.DUNGEON)
						info.iconType = eICON_TYPE.RAID_GADGET;

					break;
				}

				info.position = gagetCon.transform.position;
				info._objectID = (int)gagetCon.objectID;
				info._status = true;
				_iconList.Add(info);
			}
		}
	}

	public bool Check_ActivateGadgetObject(uint _objectID)
	{
		return dic_ActivateGagets.ContainsKey( _objectID );
	}

	/// <summary>
	/// Moves an active gadget back to the pool: it is queued under its gimmick ID, removed from the
	/// active dictionary and hidden, and its release count goes up so a pending Deactivate
	/// coroutine skips it. Unknown IDs are ignored, which also keeps a second release from queuing
	/// the same controller twice.
	/// </summary>
	public void Release_Gaget(uint _objectID)
	{
		if( dic_ActivateGagets.ContainsKey( _objectID ) == false )
		{
			return;
		}
		
		WorldMap_Gaget_Controller gagetCon = dic_ActivateGagets[_objectID];
		
		if( dic_pools.ContainsKey( gagetCon.gimmickID ) == false )
		{
			dic_pools.Add( gagetCon.gimmickID , new Queue<WorldMap_Gaget_Controller>() );
		}
		
		gagetCon.Release();
		dic_ReleaseCount[gagetCon] = GetReleaseCount(gagetCon) + 1;
		
		dic_pools[ gagetCon.gimmickID ].Enqueue( gagetCon );
	
		dic_ActivateGagets.Remove(_objectID);
		
		gagetCon.gameObject.SetActive(false);
	}

	/// <summary>
	/// Spawns or reuses a gadget for a gimmick info packet. Packets in state NONE, gimmick IDs that
	/// fail CheckIsGimmick, and object IDs already active are all dropped before any controller is
	/// fetched.
	/// </summary>
	public void ActivateGagetObject(MMO.CSPACKET_OBJINFO_GIMMICK _gimmick)
	{
		if(_gimmick.objectState == (int)MMO.eSECTOR_OBJECT_STATE.NONE)
			return;

		if (CheckIsGimmick (_gimmick.gimmickID) == false) {
			return;
		}

		MMO.CSPACKET_OBJINFO_GIMMICK gimmick = _gimmick;

		if (dic_ActivateGagets.ContainsKey (_gimmick.objectID)) {
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GagetManager : ActivateGagetObject] Already Gadget Object ID");
			return;
		}

		WorldMap_Gaget_Controller gagetCon	= FetchGagetController(gimmick.gimmickID);

		if (gagetCon == null)
			return;

		// Reset because a pooled controller may still carry used from its previous object.
		gagetCon.used = false;
		WorldMap_Gadget gagetWorld = gagetCon.GetComponent<WorldMap_Gadget>();


		// Only a controller with a WorldMap_Gadget component is positioned, activated and
		// registered in dic_ActivateGagets.
		if( gagetWorld != null )
		{
			gagetCon.objectID			= gimmick.objectID;
			gagetCon.gimmickID			= gimmick.gimmickID;
			gagetCon.gimmickType		= (E_GimmickType)gimmick.gimmickType; 
			gagetCon.gagetWorldType		= e_GagetWorldType.ONANDOFF;

            gagetCon.transform.position = GlobalUtil.GetWorldPosition (gimmick.pos);
			gagetCon.transform.rotation = GetGadgetRotation (gimmick);

			// 채집량
			gagetWorld.Activate( gimmick.gimmickID , gimmick.objectID ,(int)gimmick.count);

			// 기믹 정보 Add
			dic_ActivateGagets.Add (gimmick.objectID, gagetCon);
		}

		if (WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.IsDungeon
		    && UI_DungeonManager.instance != null) {
			UI_DungeonManager.instance.AddActivateSealStone (_gimmick.objectID, WorldMap_FieldManager.instance.dungeonID, _gimmick.gimmickID);
		}
	}

	/// <summary>
	/// Dequeues a pooled controller for the gimmick ID. When the queue is missing or empty, it
	/// builds a new one from the table's prefab under a child named Pool_ plus the gimmick name,
	/// creating that child on first use. Hold time and map icon are set from the table only at
	/// creation, so dequeued controllers keep the values they already had.
	/// </summary>
	public WorldMap_Gaget_Controller FetchGagetController(uint _gimmickID)
	{
		//기믹의 ID가 있는지 확인하여 있으면 풀에서 리턴함
		WorldMap_Gaget_Controller resGadget = null;
		
		if( dic_pools.ContainsKey(_gimmickID) == false || dic_pools[ _gimmickID ].Count == 0 )
		{
			TableDataWorld_Gimmick table = TableManager.instance.tableDataWorldGimmick.GetData((int)_gimmickID);
			if( table == null )
			{
				LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GagetManager : GetGagetObject] Not Found Gimmick Data. Gimmick ID = {0}", _gimmickID);
				return null;
			}

			// These three gimmick names never get an instance here and yield null.
			if (table.gimmick_name == "archer_catapult" || table.gimmick_name == "archer_supportarrow" || table.gimmick_name == "sorcerer_flashdecoy") {
				return null;
			}

			GameObject resObj = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_GADGET , (int)_gimmickID, table.prefab_path);
			// 오브젝트 생성	
			Transform findPoolObj = transform.Find(string.Format("Pool_{0}" , table.gimmick_name));
			if(findPoolObj == null)
			{
				GameObject poolObj = new GameObject();
				poolObj.transform.parent		= transform;
				poolObj.name					= string.Format("Pool_{0}" , table.gimmick_name);
				findPoolObj						= poolObj.transform;
			}

			GameObject createObj = Instantiate(resObj);
			createObj.transform.parent 		= findPoolObj;
			createObj.transform.position 	= Vector3.zero;
			createObj.transform.rotation	= Quaternion.identity;
			
			resGadget						= createObj.GetComponent<WorldMap_Gaget_Controller>();
			// The table holdtime is multiplied by 0.001, so 1500 becomes 1.5.
			resGadget.holdTime 				= table.holdtime * 0.001f;
			resGadget.eMapIcon				= (E_Gimmick_MapIcon)table.minimapIcon;
		}
		else
		{
			resGadget = dic_pools[ _gimmickID ].Dequeue();
		}
		
		return resGadget;
	}

	/// <summary>
	/// True when the table has the gimmick and its type is not one of the three listed; a missing
	/// table entry logs a warning and returns false.
	/// </summary>
	public bool CheckIsGimmick(uint _gimmickID)
	{
		TableDataWorld_Gimmick table = TableManager.instance.tableDataWorldGimmick.GetData((int)_gimmickID);
		if( table == null )
		{
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GagetManager : GetGagetObject] Not Found Gimmick Data. Gimmick ID = {0}", _gimmickID);
			return false;
		}

		if (table.gimmick_type == "archer_catapult" || table.gimmick_type == "archer_supportarrow" || table.gimmick_type == "sorcerer_flashdecoy") {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Count updates for object IDs that are not active are ignored.
	/// </summary>
	public void UpdateGadgetCount(MMO.Receive_GimmickCountChanged _count)
	{
		if( dic_ActivateGagets.ContainsKey(_count.objectID) == false )
		{
			return;
		}

		dic_ActivateGagets[_count.objectID].gadgetWorldObject.UpdateRemainCount( (int)_count.count );
	}

	/// <summary>
	/// Always forwards the reward to the field drop UI. Notices and the gather sound follow only
	/// when the reward's object ID is the local player's, one per item. A missing material entry
	/// logs and returns, so items after it get no notice.
	/// </summary>
	public void ShowCollectReward(MMO.Receive_CollectReward _reward )
	{
		if( _reward == null)
			return;

		UI_WorldMap_FieldDrop.instance.AddReward(_reward);
		WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();

		if (pc != null && _reward.objectID == pc.objectID) {
			string rewardName = string.Empty;

			TableDataMaterialItem table;
			for (int i = 0; i < _reward.lst_ItemList.Count; i++) {
				table = TableManager.instance.tableMaterialItem.GetData ((int)_reward.lst_ItemList [i].item_id);

				if (table == null) {
					LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GagetManager : ShowCollectReward] Not Found Table Data. Material Item ID = {0}", _reward.lst_ItemList [i].item_id);
					return;
				}

				rewardName = CommonMethod.GetLocalText ("IDS_MMO_Collect_005", CommonMethod.GetLocalText (table.name_kor), _reward.lst_ItemList [i].item_qty.ToString ());

				SoundManager.instance.PlaySFX (SoundManager.instance.Load (SoundDefine.FX.GATHER_SUCCESS), 0f);
				CommonMethod.CreateEventOpenSystemNotice (rewardName);
			}
		}
	}

	/// <summary>
	/// The strike's attacker ID is looked up among active gadget object IDs; strikes from anything
	/// else are ignored.
	/// </summary>
	public void GadgetAttack(MMO.Receive_SkillStrike _strike)
	{
		if (dic_ActivateGagets.ContainsKey (_strike.attackerID) == false) {
			return;
		}

		WorldMap_Gaget_Controller gagetCon = dic_ActivateGagets [_strike.attackerID];

		if (gagetCon == null)
			return;
			
		gagetCon.gadgetWorldObject.GadgetRun (gagetCon.transform);
	}

	/// <summary>
	/// False for a null transform or one without a controller; otherwise the result of the gadget's
	/// own completion check.
	/// </summary>
	public bool CheckGadgetComplete(Transform _target)
	{
		if (_target == null) {
			return false;
		}

		WorldMap_Gaget_Controller gadgetCon = _target.GetComponent<WorldMap_Gaget_Controller> ();

		if (gadgetCon == null) {
			return false;
		}

		return gadgetCon.gadgetWorldObject.IsGadgetComplete ();
	}
	/// <summary>
	/// Picks the nearest active gadget that is neither used nor complete. maxDist starts at 999, so
	/// anything 999 or more units from the player is never chosen. The strict comparison keeps the
	/// first of equal distances. Example: gadgets at 12 and 8 units give the one at 8.
	/// </summary>
	public Transform GetAutoCollectTarget()
	{
		if(dic_ActivateGagets.Count == 0)
		{
			return null;
		}

		float maxDist = 999f;
		float dist = 0f;
		Vector3 pcPosition = WorldMap_FieldManager.instance.GetLocalPlayerPosition();

		Transform target = null;

		Dictionary<uint, WorldMap_Gaget_Controller>.Enumerator iter = dic_ActivateGagets.GetEnumerator();
		while(iter.MoveNext())
		{
			if (iter.Current.Value.used)
				continue;

			if (iter.Current.Value.gadgetWorldObject.IsGadgetComplete ()) {
				continue;
			}
				
			dist = Vector3.Distance(pcPosition, iter.Current.Value.transform.position);
			if(maxDist > dist)
			{
				target = iter.Current.Value.transform;
				maxDist = dist;
			}
		}

		return target;
	}

	/// <summary>
	/// Same search, limited to gadgets whose gimmick ID equals _id.
	/// </summary>
	public Transform GetAutoCollectTarget(int _id)
	{
		if(dic_ActivateGagets.Count == 0)
		{
			return null;
		}

		LogMgr.LogWarning(LogEnum.Default, "Get Collect Target");

		float maxDist = 999f;
		float dist = 0f;
		Vector3 pcPosition = WorldMap_FieldManager.instance.GetLocalPlayerPosition();

		Transform target = null;

		Dictionary<uint, WorldMap_Gaget_Controller>.Enumerator iter = dic_ActivateGagets.GetEnumerator();
		while(iter.MoveNext())
		{
			if(iter.Current.Value.gimmickID != (uint)_id)
			{
				continue;
			}

			if (iter.Current.Value.used)
				continue;

			if (iter.Current.Value.gadgetWorldObject.IsGadgetComplete ()) {
				continue;
			}

			dist = Vector3.Distance(pcPosition, iter.Current.Value.transform.position);
			if(maxDist > dist)
			{
				target = iter.Current.Value.transform;
				maxDist = dist;
			}
		}

		return target;
	}

	/// <summary>
	/// Adds minimap entries for active gadgets whose map icon is MINE, GRASS, SKULL or QEUST and
	/// for which UpdateIconUnit returns false; other icon kinds are skipped.
	/// </summary>
	public void GetGadgetPos(List<IconInfo> _iconList)
	{
		Dictionary<uint, WorldMap_Gaget_Controller>.Enumerator iter = dic_ActivateGagets.GetEnumerator();
		while(iter.MoveNext())
		{
			switch(iter.Current.Value.eMapIcon)
			{
			case E_Gimmick_MapIcon.MINE:
			case E_Gimmick_MapIcon.GRASS:
			case E_Gimmick_MapIcon.SKULL:
			case E_Gimmick_MapIcon.QEUST:
				// 미니맵에 등록되지 않았으면
				if( (UI_WorldMiniMap.instance.UpdateIconUnit((int)iter.Current.Value.objectID , iter.Current.Value.transform.position)) == false)
				{
					IconInfo info   = new IconInfo();
					switch(iter.Current.Value.eMapIcon)
					{
					case E_Gimmick_MapIcon.GRASS:
						info.iconType = eICON_TYPE.GRASS;
						break;
					case E_Gimmick_MapIcon.SKULL:
						info.iconType = eICON_TYPE.SKULL;
						break;
					case E_Gimmick_MapIcon.MINE:
						info.iconType = eICON_TYPE.MINE;
						break;
					case E_Gimmick_MapIcon.QEUST:
						info.iconType = eICON_TYPE.QUEST_GIMMICK;
						break;
					}

					info.position = iter.Current.Value.transform.position;
					info._objectID = (int)iter.Current.Value.objectID;
					info._status = true;
					_iconList.Add(info);
				}
				break;
			}
		}
	}

	/// <summary>
	/// The rotation comes from the RP table row for the packet's zenID, read as Euler angles; a
	/// missing row gives Quaternion.identity.
	/// </summary>
	public Quaternion GetGadgetRotation(MMO.CSPACKET_OBJINFO_GIMMICK _info)
	{
		// 기믹 RP Zen 테이블에서 회전 값을 가져온다.
		var table = TableManager.instance.tableDataWorldGimmickRP.GetData((int)_info.zenID);

		if (table == null) {
			return Quaternion.identity;
		}

		return Quaternion.Euler(table.rotation);
	}
}
