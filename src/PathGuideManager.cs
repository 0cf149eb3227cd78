/*
 * Guides the local player toward quest NPCs, portals and positions, including across scenes. Init
 * reads portal rows from TableManager into listPath, keyed by reference id. It also builds two
 * lookup maps from them: one for scene-to-scene routes and one for the portal that leads from each
 * scene to the next. NextPathPoint picks a target node, either from the quest state through
 * DecisionNPC or from a given scene and position. It then resolves either the portal out of the
 * current scene (Decision_WayOut) or the spot inside it (GoTo_Place), and snaps the point onto the
 * NavMesh. PathFind_Start hands that point to the active scene's player controller, and the
 * remaining public methods test distances or choose warp gates. Init must run with the tables
 * loaded, as Awake does, or every lookup comes back null or -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using UnityEngine.AI;

public class PathGuideManager : MonoBehaviour
{
	/// <summary>
	/// Backing field for the singleton; filled on first access of the instance property.
	/// </summary>
	private static PathGuideManager instance_;
	/// <summary>
	/// Lazily resolves the singleton: it first reuses any PathGuideManager already in the loaded
	/// scenes, and only if none exists creates a new GameObject carrying one.
	/// </summary>
	public static PathGuideManager instance
	{
		get
		{
			if (instance_ == null)
			{
				// FindObjectOfType searches the active objects, so a manager placed in a scene is
				// preferred over creating a fresh one.
				instance_ = FindObjectOfType<PathGuideManager>();
				if (instance_ == null)
				{
					// The container is named so the created manager is recognisable in the
					// hierarchy.
					GameObject container = new GameObject();
					container.name = "PathGuideManager";
					instance_ = container.gameObject.AddComponent<PathGuideManager>();
				}
			}
			return instance_;
		}
	}

	//=============================================================

	eMODE_PATHWAY eCurrentMode_PathWay;                                                         // 길찾기 모드
	/// <summary>
	/// Every portal-table row as a PathNodeInfo, keyed by its reference_id; all node lookups and
	/// warp-gate searches scan or index this dictionary.
	/// </summary>
	Dictionary<int, PathNodeInfo> listPath = new Dictionary<int, PathNodeInfo>();               // path 리스트
	/// <summary>
	/// Scene-index routes: the key is the first scene index of a pathway, and each value maps the
	/// last scene index to the whole ordered list of scene indices; reading a key gives back a list
	/// of such maps.
	/// </summary>
	MultiSortedDictionary<int, Dictionary<int, List<int>>> mapMultiPath = new MultiSortedDictionary<int, Dictionary<int, List<int>>>();	// 포탈이동 Multipath 저장
	/// <summary>
	/// Portal hops: the key is the scene index a portal stands in, and each value maps the scene
	/// index it leads to onto the portal's listPath key.
	/// </summary>
	MultiSortedDictionary<int, Dictionary<int, int>> mapMultiPortal = new MultiSortedDictionary<int, Dictionary<int, int>>();	// 포탈이동 Multimap 저장
	
	//=============================================================
	private void Awake()
	{
		// Only the component the instance property resolves to survives; any other copy destroys
		// its whole GameObject and skips the setup below.
		if( instance != this )
		{
			Destroy( gameObject );
			return;
		}
		// Kept across scene loads because the routing maps must outlive the scene in which they
		// were built.
		DontDestroyOnLoad( gameObject );
		// Cleared before Init because Init fills listPath with Dictionary.Add, which throws on a
		// key that is already present.
		listPath.Clear();
		mapMultiPath.Clear();
		mapMultiPortal.Clear();
		Init();

		// Set after Init, so Decision_WayOut uses the multi-hop route maps (MULTIPLE) rather than
		// the pre/next chain of the MapPathWay table (SINGLE).
		eCurrentMode_PathWay = eMODE_PATHWAY.MULTIPLE;
	}

	//=============================================================
	private void Destroy()
	{
		listPath.Clear();
		mapMultiPath.Clear();
		mapMultiPortal.Clear();
		Destroy( gameObject );
	}

	//=============================================================
	private void Update()
	{

	}

	//=============================================================
	//Title에서 정보를 받아 리스트에 저장 한다.
	public void Init()
	{
		// With no portal table, Init returns before building anything, leaving all three
		// collections empty.
		if( TableManager.instance.tableDataPortal == null )
			return;

		//==============================================
		// write PathNode List
		//==============================================
		int nDBCount = TableManager.instance.tableDataPortal.GetCount();
		for( int i = 0; i < nDBCount; ++i )
		{
			TableDataPortal tData = TableManager.instance.tableDataPortal.GetDataByIndex( i );
			if( tData != null )
			{
				PathNodeInfo sPConInfo = new PathNodeInfo( tData.reference_id, tData );
				// A repeated reference_id in the table makes Dictionary.Add throw here, so ids
				// must be unique.
				listPath.Add( tData.reference_id, sPConInfo );
			}
		}

		//==============================================
		// write MultiDictionary Multiple FieldMover
		//==============================================
		if(TableManager.instance.tableDataMapPathWay_Multiple != null)
		{
			nDBCount = TableManager.instance.tableDataMapPathWay_Multiple.GetCount();
			for(int i = 0; i < nDBCount; ++i)
			{
				TableDataMapPathWayMultiple tData = TableManager.instance.tableDataMapPathWay_Multiple.GetDataByIndex(i);
				if(tData != null) {
					// A pathway needs at least a start and an end; for example [3, 5, 8] is stored
					// as 3 → {8: [3, 5, 8]}, and single-entry or empty pathways are skipped.
					if(tData.pathWay.Count > 1) {
						int first = tData.pathWay[0];
						int end = tData.pathWay[tData.pathWay.Count - 1];

						Dictionary<int, List<int>> map = new Dictionary<int, List<int>>();
						// The table row's own pathWay list is stored, so GetPathList_Multiple
						// later returns that same list object.
						map.Add(end, tData.pathWay);
						mapMultiPath.Add(first, map);
					}
				}
			}
		}

		//==============================================
		// write MultiDictionary Portal - Route
		//==============================================
		foreach(KeyValuePair<int, PathNodeInfo> iter in listPath)
		{
			int key = iter.Key;
			PathNodeInfo path = iter.Value;
			// Only the three portal types enter the hop map; NPC, position and warp nodes stay
			// only in listPath.
			if (path._ePathType == PathType.PORTAL ||
				path._ePathType == PathType.PORTAL_FIELD_RAID || 
				path._ePathType == PathType.PORTAL_FIELD_DUNGEON)
			{
				int curIdx	= GlobalUtil.GetApplicationLoaded_SceneIndex(path.sceneName);
				int destIdx = GlobalUtil.GetApplicationLoaded_SceneIndex(path.sceneName_target);
				// Scene indices of zero or below are treated as unknown scenes, and such portals
				// are left out of the hop map.
				if(curIdx > 0 && destIdx > 0) {
					Dictionary<int, int> map = new Dictionary<int, int>();
					// For example, a portal with key 40 in scene 3 leading to scene 5 is stored as
					// 3 → {5: 40}, which GetPathPoint_Portal_Multiple(3, 5) later returns.
					map.Add(destIdx, key);
					mapMultiPortal.Add(curIdx, map);
				}
			}
		}
	}

	//=============================================================
	#region DecisionNPC()

	#endregion
	private PathNodeInfo DecisionNPC(QuestInfo _qInfo, bool _autoReturnNPC = false, bool _UserForceReturnNPC = false, bool _UserForceReturnHunt = false)
	{
		// Maps the quest state to a portal-table node through GetPathNode_Portal, using one of the
		// ready, progress or complete NPC portal ids. It returns null for a null quest, for quest
		// types with no case, and for an id that is not in listPath.
		if(_qInfo == null) {
			return null;
		}

		PathNodeInfo result = null;
		// 1. 칭호가 시작 전 후 일때 
		if(!_qInfo.Complete && !_qInfo.Proceeding && !_qInfo.Reward) {
			// Not started, not proceeding and no reward: only MMO quests resolve, to their ready
			// NPC; the other listed types leave the result null.
			switch(_qInfo.eQuestType) {
			case QuestType.MMO			:	result = GetPathNode_Portal(_qInfo.QuestMMO.ready_npc_portalID);	break;
			case QuestType.PARTY			:
			case QuestType.CHRONOSGATE	:
			case QuestType.SCROLL		:
			case QuestType.WORLD			:
			case QuestType.GUILD			:
				break;
			}
		}
		// 2. 칭호가 시작되었으나 chronosgate 에서 처리되지 않았을때.
		else if(_qInfo.Proceeding && !_qInfo.Complete) {
			// In progress: MMO and SCROLL quests go to their progress NPC; any other type yields
			// null.
			switch(_qInfo.eQuestType) {
			case QuestType.MMO			:	result = GetPathNode_Portal(_qInfo.QuestMMO.progress_npc_portalID);	break;
			case QuestType.SCROLL		:	result = GetPathNode_Portal(_qInfo.QuestScroll.progress_npc_portalID);	break;
			default						:	break;
			}
		}
		// 3. 보상이 받지 않은 상태.   
		else if(!_qInfo.Reward && _qInfo.Complete) {
			// Complete but not rewarded, automatic return: quest types 1 and 2 follow the player's
			// BattleType option. Any other MMO questType, or a missing GameOption, goes straight
			// to the complete NPC.
			if(_autoReturnNPC) {
				switch(_qInfo.eQuestType) {
				case QuestType.MMO : {	
						if(_qInfo.QuestMMO.questType == 1 || _qInfo.QuestMMO.questType == 2) {
							if(GameOption.instance != null) {
								switch((e_Option_QuestProgressType)GameOption.instance.BattleType) {
								case e_Option_QuestProgressType.HUNTING_PRIORITY : {	
										// Under hunting priority, only an explicit hunt request
										// sends the player back to the progress (hunting) NPC;
										// otherwise the complete NPC is used.
										if(_UserForceReturnHunt) {
											result = GetPathNode_Portal(_qInfo.QuestMMO.progress_npc_portalID);
											LogMgr.LogWarning(LogEnum.Default, "[_autoReturnNPC Decision NPC] 사냥 우선이라 사냥터로 ㄱㄱ~");
										}
										else {
											result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
											LogMgr.LogWarning(LogEnum.Default, "[_autoReturnNPC Decision NPC] 사냥 우선이지만 오버 완료되어 목적지로 ㄱㄱ~");
										}
									}
									break;
								case e_Option_QuestProgressType.MISSION_PRIORITY : {
										result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
										LogMgr.LogWarning(LogEnum.Default, "[_autoReturnNPC Decision NPC] 진행 우선이며 오버사냥 만족으로 도착지점으로 ㄱㄱ~");
									}
									break;
								}
							}
							else {
								result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
							}
						}
						else {
							result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
						}
					}
					break;
				case QuestType.PARTY		:
				case QuestType.CHRONOSGATE	:
				case QuestType.SCROLL		:
				case QuestType.WORLD		:
				case QuestType.GUILD		:
					break;
				}
			}
			else {
				// check && set pathInfo
				switch(_qInfo.eQuestType) {
				case QuestType.MMO : {	
						if(_qInfo.QuestMMO.questType == 1 || _qInfo.QuestMMO.questType == 2) {	//퀘스트 지정일당또는 누적 : 사냥 만족치가 달성된 상태에서는 완료 위치로 가고 아니면 사냥으로 ㄱㄱ
							if(GameOption.instance != null) {
								switch((e_Option_QuestProgressType)GameOption.instance.BattleType) {
								case e_Option_QuestProgressType.HUNTING_PRIORITY : {
										// Manual case: an explicit user return to the NPC wins
										// over every other flag and targets the complete NPC.
										if(_UserForceReturnNPC) {
											result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
											LogMgr.LogWarning(LogEnum.Default, "[Decision NPC 111] 사냥 우선이지만 유저취소로 도착지점 이동 ㄱㄱ~");
										}
										else {
											if(!_qInfo.bFullCount) {
												// IsUserForceGoto only selects which log line is
												// written; in both branches _UserForceReturnHunt
												// alone decides between the progress NPC and the
												// complete NPC.
												if(QuestGuideManager.instance.IsUserForceGoto()) {
													if(_UserForceReturnHunt) {
														result = GetPathNode_Portal(_qInfo.QuestMMO.progress_npc_portalID);
														LogMgr.LogWarning(LogEnum.Default, "[Decision NPC 221] 사냥 우선이라 사냥터로 이동 ㄱㄱ~");
													}
													else {
														result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
														LogMgr.LogWarning(LogEnum.Default, "[Decision NPC 222] 사냥 우선이지만 유저취소로 도착지점 이동 ㄱㄱ~");
													}
												}
												else {
													if(_UserForceReturnHunt) {
														result = GetPathNode_Portal(_qInfo.QuestMMO.progress_npc_portalID);
														LogMgr.LogWarning(LogEnum.Default, "[_autoReturnNPC Decision NPC] 사냥 우선이라 사냥터로 ㄱㄱ~");
													}
													else {
														result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
														LogMgr.LogWarning(LogEnum.Default, "[Decision NPC 333] 사냥 우선이지만 유저취소로 도착지점 이동 ㄱㄱ~");
													}
												}
											}
											else {
												// Inside this branch bFullCount is already true, so
												// the inner test always goes to the complete NPC
												// whatever _UserForceReturnHunt is.
												if(_UserForceReturnHunt) {
													if(!_qInfo.bFullCount) {
														result = GetPathNode_Portal(_qInfo.QuestMMO.progress_npc_portalID);
														LogMgr.LogWarning(LogEnum.Default, "[_autoReturnNPC Decision NPC] 사냥 우선이라 사냥터로 ㄱㄱ~");
													}
													else {
														result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
														LogMgr.LogWarning(LogEnum.Default, "[Decision NPC 333] 사냥 우선이지만 유저취소로 도착지점 이동 ㄱㄱ~");
													}
												}
												else {
													result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
													LogMgr.LogWarning(LogEnum.Default, "[Decision NPC 333] 사냥 우선이지만 유저취소로 도착지점 이동 ㄱㄱ~");
												}
											}
										}
									}
									break;
								case e_Option_QuestProgressType.MISSION_PRIORITY : {
										result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
										LogMgr.LogWarning(LogEnum.Default, "[Decision NPC] 진행 우선이며 퀘스트 만족하여 도착지점으로 ㄱㄱ~");
									}
									break;
								}
							}
							else {
								result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
							}
						}
						else {
							result = GetPathNode_Portal(_qInfo.QuestMMO.complete_npc_portalID);
						}
					}
					break;
				case QuestType.PARTY		:
				case QuestType.CHRONOSGATE	:
				case QuestType.SCROLL		:
				case QuestType.WORLD		:
				case QuestType.GUILD		:
					break;
				}
			}
		}
		else {
			// Reached for the remaining flag mixes, for example Reward already set together with
			// Complete; the result stays null and NextPathPoint reports that no target is defined.
			LogMgr.LogWarning(LogEnum.Default, "[Error] 퀘스트의 상태가 이상 합니다. - QuestID {0}", _qInfo.QuestID);
		}

		return result;
	}

	//=============================================================
	//외부에서만 함수호출 해야함.
	#region NextPathPoint()
	#endregion
	public PointInfo NextPathPoint(QuestInfo _qInfo, bool _autoReturnNPC = false, bool _UserForceReturnNPC = false, bool _UserForceReturnHunt = false)
	{
		// Quest entry point. A null quest, or a quest with no resolvable node, yields this default
		// PointInfo without quest id or quest type filled in.
		PointInfo result = new PointInfo();		//default Container에 설정.
		if(_qInfo == null) {
			return result;
		}

		PathNodeInfo curPathNode = null;

		// The three flags pass through unchanged to DecisionNPC, which alone decides which NPC
		// portal id is used.
		curPathNode = DecisionNPC(_qInfo, _autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
		if(curPathNode == null) {
			LogMgr.LogWarning(LogEnum.Default, "이동해야할 포인트가 테이블에 지정되어 있지 않습니다.");
			return result;
		}

		//===========================
		if( !CommonMethod.GetCurrentSceneName().Equals( curPathNode.sceneName, StringComparison.OrdinalIgnoreCase ) ) {
			//Portal을 찾아서 목적 sceneName으로 가야 한다.
			result = Decision_WayOut( curPathNode, _qInfo );
			// The scene names above are compared ignoring case. A different scene means the result
			// is the next portal toward the node's scene, not the node itself.
			LogMgr.LogWarning(LogEnum.Default, "[Path 결정] Portal을 찾아서 Target Scene으로 갑니다. {0}", curPathNode.sceneName);
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "[Path 결정] 현재 Scene에서 Position을 찾아서 이동 합니다. ");
			//현재 SceneName에서 Position을 찾아서 가야 한다.
			result = GoTo_Place( curPathNode, _qInfo );									
		}

		//=====================
		//Position에 이동시킨다.
		Vector3 vResult = GlobalUtil.GetNavMeshPosition( new vector2( result.position.x, result.position.z ) );
		// A returned height of exactly 50 is handled as the NavMesh lookup failing; the unsnapped
		// position is kept and a warning is logged.
		if( vResult.y != 50 )
			result.position = vResult;
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] GetNavMeshPosition()에서 NavMesh의 높이값을 찾지 못했습니다. ");
		}

		// The quest type and quest id are set only on this successful path, after the position is
		// final.
		result._eQuestType = QuestGuideManager.instance.GetQuestTitleType(_qInfo.QuestID);
		// A forced hunt detaches the result from the quest by setting quest_id to 0, and asks
		// SupportManager to move toward the quest's world-map target.
		if(_UserForceReturnHunt) {	//퀘스트 이동 중 유저 강제 조작 : 사냥의 경우 퀘스트 강제 해제 시킨다.
			result.quest_id = 0;
			SupportManager.instance.MoveButtonClick(_qInfo.QuestMMO.WorldMapTargetID);
		}
		else {
			result.quest_id = _qInfo.QuestID;	
		}
		return result;
	}

	//=============================================================
	//외부에서만 함수호출 해야함.
	public PointInfo NextPathPoint(PathGoTo _pathInfo)
	{
		// Entry point for an explicit scene-and-position goal instead of a quest. The same
		// portal-or-local decision and NavMesh snapping apply.
		PointInfo result = new PointInfo();			//default Container에 설정.
		// An empty scene name or a zero position counts as "no goal", so a real target at the
		// world origin cannot be requested through this overload.
		if(_pathInfo.destSceneName == string.Empty || _pathInfo.position == Vector3.zero) {
			return result;
		}

		//===========================
		if( !CommonMethod.GetCurrentSceneName().Equals( _pathInfo.destSceneName, StringComparison.OrdinalIgnoreCase ) ) {
			//Portal을 찾아서 목적 sceneName으로 가야 한다.
			result = Decision_WayOut( _pathInfo.destSceneName, null );
			LogMgr.LogWarning(LogEnum.Default, "[Path 결정] Portal을 찾아서 Target Scene으로 갑니다. {0}", _pathInfo.destSceneName);
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "[Path 결정] 현재 Scene에서 Position을 찾아서 이동 합니다. ");
			// In the target scene the caller's position is used directly and tagged POSITION,
			// which gives it the 1.0 arrival radius in PathFind_Start.
			result.position = _pathInfo.position;
			result._ePathTye = PathType.POSITION;
		}

		//=====================
		//Position에 이동시킨다.
		Vector3 vResult = GlobalUtil.GetNavMeshPosition( new vector2( result.position.x, result.position.z ) );
		if( vResult.y != 50 )
			result.position = vResult;
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] GetNavMeshPosition()에서 NavMesh의 높이값을 찾지 못했습니다. ");
		}

		return result;
	}

	//=============================================================
	//		private
	//=============================================================
	int GetMapPathWay_Index(string _currentSceneName)	// 테이블에서 현재 SceneName을 찾아서 index 를 가져옵니다.
	{
		// Linear scan of the MapPathWay table for the row whose sceneName matches, ignoring case;
		// returns that row's reference_id, or -1 when no row matches.
		int nDBCount = TableManager.instance.tableDataMapPathWay.GetCount();
		for(int i = 0; i < nDBCount; ++i)
		{
			TableDataMapPathWay tData = TableManager.instance.tableDataMapPathWay.GetDataByIndex(i);
			if( tData != null && tData.sceneName.ToLower().CompareTo( _currentSceneName.ToLower() ) == 0)
				return tData.reference_id;
		}
		return -1;
	}

	//=============================================================
	int GetMapPathWay_PreIndex(int _index)		// 테이블에서 index 를 참조하여 Pre index를 가져옵니다.
	{
		// Returns the row's pre_point_index, or -1 when TableManager or the row is missing.
		if( TableManager.instance == null)
			return -1;

		TableDataMapPathWay tData = TableManager.instance.tableDataMapPathWay.GetData(_index);
		if (tData != null) return tData.pre_point_index;
		return -1;
	}

	//=============================================================
	int GetMapPathWay_NextIndex(int _index)		// 테이블에서 index 를 참조하여 NextPoint index를 가져옵니다.
	{
		// Returns the row's next_point_index, with the same -1 cases as the pre lookup.
		if (TableManager.instance == null)
			return -1;

		TableDataMapPathWay tData = TableManager.instance.tableDataMapPathWay.GetData(_index);
		if (tData != null) return tData.next_point_index;
		return -1;
	}

	//=============================================================
	int ChoiceNextScene_index( string _currentSceneName, string _destSceneName, QuestInfo _qInfo )
	{
		// SINGLE-mode step choice along a linear chain of scenes: it returns the current row's
		// next or pre point index, which Decision_WayOut then uses as a listPath key. An empty
		// current name or an unknown scene gives -1.
		if(_currentSceneName.Length == 0)
			return -1;

		// 1. 현재 SceneName을 이용해서 index를 가져옵니다.
		int nIndex = GetMapPathWay_Index( _currentSceneName );
		// A row whose pre and next are both 0, checked below for the current and the destination
		// scene, counts as not configured and also gives -1.
		if( nIndex == -1 )
			return -1;

		// 2. index를 이용해서 pre index 를 받아옵니다.
		int nCurrentPre_Index = GetMapPathWay_PreIndex( nIndex );

		// 3. index를 이용해서 next index 를 받아옵니다.
		int nCurrentNext_Index = GetMapPathWay_NextIndex( nIndex );

		// 4. 예외처리 
		if( nCurrentPre_Index == 0 && nCurrentNext_Index == 0 ) {
			LogMgr.LogWarning(LogEnum.Default, "[Error] 현재의 Scene이 없습니다. MapPathWay에 설정이 필요합니다.");
			return -1;
		}

		//5. 목적지의 SceneName을 이용해서 index를 가져옵니다.
		int nDestIndex = GetMapPathWay_Index( _destSceneName );
		if( nDestIndex == -1 ) {
			return -1;
		}

		// 6. index를 이용해서 pre index 를 받아옵니다.
		int nNextPre_Index = GetMapPathWay_PreIndex( nDestIndex );

		// 7. index를 이용해서 next index 를 받아옵니다.
		int nNextNext_Index = GetMapPathWay_NextIndex( nDestIndex );

		// Direction comes from comparing row ids: with current 20004 and destination 20007, 20004
		// < 20007 picks the current row's next index; for destination 10001 it picks the pre
		// index.
		if( nNextPre_Index == 0 && nNextNext_Index == 0 ) {
			LogMgr.LogWarning(LogEnum.Default, "[Error] 목적지의 Scene이 없습니다. MapPathWay에 설정이 필요합니다.");
			return -1;
		}

		// 8. 목적지의 SceneIndex 가 현재 Index 보다 크다면... Next로 가고 작다면 Pre로 이동한다.
		// 10001 (마을) = > 20004(해안가) = > 20006(사막동아지) => 20007 (hero_abate_in) => 20008 (hero_abate_out)
		if( nIndex < nDestIndex )
			return nCurrentNext_Index;
		else
			return nCurrentPre_Index;
	}

	/// <summary>
	/// MULTIPLE-mode resolver that writes into _result instead of returning a value. It looks up
	/// the route from the current scene index to the destination scene index. With a route, it
	/// records the remaining hop count and the portal toward the second scene. Without one, it sets
	/// direct-warp data for moves inside a region.
	/// </summary>
	void GetMapPathWayMultiple_Index(string _currentSceneName, string _destSceneName, PointInfo _result)
	{
		if(_result == null) {
			return;
		}

		// Both names go through the loaded-scene index lookup; a value of 0 or below for either
		// side skips the route search, leaving nextIndex at -1 so the portal lookup at the end
		// returns -1.
		int startIndex	= GlobalUtil.GetApplicationLoaded_SceneIndex(_currentSceneName);	//시작 Index
		int endIndex	= GlobalUtil.GetApplicationLoaded_SceneIndex(_destSceneName);		//목표 Index
		int nextIndex	= -1;
		List<int> listPathWay = new List<int>();
		if(startIndex > 0 && endIndex > 0) {
			listPathWay = GetPathList_Multiple(startIndex, endIndex);	//ListPath
			if(listPathWay.Count > 1) {
				// The route begins with the current scene, so element 1 is the next hop; for [3,
				// 5, 8], nextIndex is 5 and _remainPathWayCount is 3.
				nextIndex = listPathWay[1];	//더음 Scene Index
				if(_result != null) {
					_result._remainPathWayCount = listPathWay.Count;
					_result._directWarp = DirectWarp.NONE;
					_result._region_code = 0;
					_result._dest_sub_type = GlobalUtil.GetApplicationLoaded_SubSceneType(_destSceneName);
				}
			}
			else {	//지역내에서 캐슬 <-> 파밍지역 이동
				// No multi-scene route exists, so there is no portal to walk to; the caller's -1
				// check then returns _result carrying only the warp data set here.
				_result._portalIndex = -1;	// invalidate

				E_FIELDSCENE_SUBTYPE curSubScene = GlobalUtil.GetApplicationLoaded_SubSceneType(_currentSceneName);		// 현재 캐릭터의 전투정보에 따라서 해당 SceneName을 가져와야 한다.
				E_FIELDSCENE_SUBTYPE dstSubScene = GlobalUtil.GetApplicationLoaded_SubSceneType(_destSceneName);

				if(curSubScene != dstSubScene) {
					// A destination whose sub-type is the enum default is treated as leaving to
					// the outer area (WARP_OUT); any other differing sub-type is a warp in.
					if(dstSubScene == default(E_FIELDSCENE_SUBTYPE)) {
						_result._directWarp = DirectWarp.WARP_OUT;
					}
					else {
						// 캐슬 진입
						_result._directWarp = DirectWarp.WARP_IN;
					}

					_result._region_code = GlobalUtil.GetApplicationLoaded_Region(_destSceneName);
					_result._dest_sub_type = GlobalUtil.GetApplicationLoaded_SubSceneType(_destSceneName);
				}
				else {

					//==============================
					// 같은 지역일지라도, 캐슬에서 캐슬로 이동하는경우, 캐슬의 유저 정보를 참조 하여 결정.
					//==============================
					_result._directWarp = DirectWarp.NONE;
					_result._region_code = 0;

					// Between two castles in the same sub-type, the region scene group ids decide:
					// both must be non-zero and differ for a WARP_IN; otherwise _directWarp stays
					// NONE.
					if(dstSubScene == E_FIELDSCENE_SUBTYPE.CASTLE) {
						int startGroupId = 0;		// 시작 위치의 그룹 id
						int destGroupId = 0;
						int nRegionCode = GlobalUtil.GetApplicationLoaded_Region(_currentSceneName);
						TableDataSceneInfo tData = TableManager.instance.GetRegionScene(nRegionCode);
						if(tData != null) {
							startGroupId = tData.groupID;
						}

						int nRegionCode_dest = GlobalUtil.GetApplicationLoaded_Region(_destSceneName);
						TableDataSceneInfo tData_dest = TableManager.instance.GetRegionScene(nRegionCode_dest);
						if(tData_dest != null) {
							destGroupId = tData_dest.groupID;
						}

						if(startGroupId != 0 && destGroupId != 0) {
							if(startGroupId != destGroupId) {
								// 캐슬 진입
								_result._directWarp = DirectWarp.WARP_IN;
								_result._region_code = GlobalUtil.GetApplicationLoaded_Region(_destSceneName);
								_result._dest_sub_type = GlobalUtil.GetApplicationLoaded_SubSceneType(_destSceneName);
							}
						}
					}
				}
				// Returns before the portal lookup, so _portalIndex keeps the -1 set above.
				return;
			}
		}

		// Finds the portal in the current scene that leads to the next hop, through the hop map
		// built in Init.
		_result._portalIndex = GetPathPoint_Portal_Multiple(startIndex, nextIndex);
	}

	#region	Decision_WayOut()
	#endregion
	/// <summary>
	/// Produces the point for leaving the current scene toward the node's scene, using the mode set
	/// in Awake. On failure it returns a PointInfo without a position.
	/// </summary>
	PointInfo Decision_WayOut(PathNodeInfo _nodeInfo, QuestInfo _qInfo)
	{
		PointInfo result = new PointInfo();
		if(_nodeInfo == null)
			return result;

		// SINGLE walks the MapPathWay pre/next chain; MULTIPLE fills result from the route and hop
		// maps, including _portalIndex and the warp fields.
		switch( eCurrentMode_PathWay )
		{
		case eMODE_PATHWAY.SINGLE:
			{
				int nIndex = -1;
				nIndex = ChoiceNextScene_index( CommonMethod.GetCurrentSceneName(), _nodeInfo.sceneName, _qInfo );
				if( nIndex == -1 )
					return result;

				// Point_Container 에서 m_portalIndex를 이용해서 PORTAL인지 확인하고 sceneName을 확인하엿습니다.
				PathNodeInfo sPInfo = GetPathNode_Portal( nIndex );
				if( sPInfo != null )
				{
					result.position = sPInfo.position;
					result._ePathTye = sPInfo._ePathType;
				}
			}
			break;

		case eMODE_PATHWAY.MULTIPLE:
			// After this call, _portalIndex is either a listPath key or -1; the code below turns a
			// valid key into a position.
			GetMapPathWayMultiple_Index( CommonMethod.GetCurrentSceneName(), _nodeInfo.sceneName, result );
			break;
		}

		// 찾지 못했다.
		if( result._portalIndex == -1 )
			return result;

		// Point_Container 에서 m_portalIndex를 이용해서 PORTAL인지 확인하고 sceneName을 확인하엿습니다.
		PathNodeInfo pInfo = GetPathNode_Portal( result._portalIndex );
		if( pInfo != null )
		{
			// The portal's position and type are copied, so PathFind_Start applies the 0.2 portal
			// arrival radius. The remaining hop count is also stored on the shared node in
			// listPath.
			result.position = pInfo.position;
			result._ePathTye = pInfo._ePathType;

			// 남은 경로를 기록 해준다. UI_MiniMap에 표시 될
			pInfo.SetListPathCount( result._remainPathWayCount );
		}

		return result;
	}

	//=============================================================
	PointInfo Decision_WayOut(string _destSceneName, QuestInfo _qInfo = null)
	{
		// Same resolution as the node overload, starting from a bare scene name; an empty name
		// returns at once.
		PointInfo result = new PointInfo();
		if( _destSceneName == string.Empty )
			return result;

		switch( eCurrentMode_PathWay )
		{
			case eMODE_PATHWAY.SINGLE:
			{
				int nIndex = -1;
				nIndex = ChoiceNextScene_index( CommonMethod.GetCurrentSceneName(), _destSceneName, _qInfo );
				if( nIndex == -1 )
					return result;

				// Point_Container 에서 m_portalIndex를 이용해서 PORTAL인지 확인하고 sceneName을 확인하엿습니다.
				PathNodeInfo sPInfo = GetPathNode_Portal( nIndex );
				if( sPInfo != null )
				{
					result.position = sPInfo.position;
					result._ePathTye = sPInfo._ePathType;
				}
				// The SINGLE branch returns here with the chain portal's position, without the
				// _portalIndex check that follows.
				return result;
			}

			case eMODE_PATHWAY.MULTIPLE:
				GetMapPathWayMultiple_Index( CommonMethod.GetCurrentSceneName(), _destSceneName, result );
				break;
		}

		//찾지 못했다.
		if( result._portalIndex == -1 )
			return result;

		// Point_Container 에서 m_portalIndex를 이용해서 PORTAL인지 확인하고 sceneName을 확인하엿습니다.
		PathNodeInfo pInfo = GetPathNode_Portal( result._portalIndex );
		if( pInfo != null )
		{
			result.position = pInfo.position;
			result._ePathTye = pInfo._ePathType;

			// 남은 경로를 기록 해준다. UI_MiniMap에 표시 될
			pInfo.SetListPathCount( result._remainPathWayCount );
		}

		return result;
	}

	//=============================================================
	Vector3 GoTo_Portal(PathNodeInfo _nodeInfo, QuestInfo _qInfo)	//PortalPoint 찾아서 받아옴.
	{
		// Returns the position of a portal node found by scene type, trying PORTAL, then
		// PORTAL_FIELD_RAID, then PORTAL_FIELD_DUNGEON; Vector3.zero means nothing was found.
		Vector3 result = Vector3.zero;
		if(_nodeInfo == null)
			return result;

		PathNodeInfo sPInfo = null;

		// A private lobby searches the current scene, while a lobby or base searches the target
		// node's scene; fields return zero.
		switch( GlobalUtil.GetApplicationLoaded_SceneType() )
		{
			case E_SceneType.PRIVATELOBBY:
				//현재 SceneName에서 찾을 수 있는 Portal SceneName을 찾아야 한다.
				sPInfo = GetPathNode( CommonMethod.GetCurrentSceneName(), PathType.PORTAL );
				if( sPInfo != null )	return sPInfo.position;
				sPInfo = GetPathNode( CommonMethod.GetCurrentSceneName(), PathType.PORTAL_FIELD_RAID );
				if (sPInfo != null) return sPInfo.position;
				sPInfo = GetPathNode(CommonMethod.GetCurrentSceneName(), PathType.PORTAL_FIELD_DUNGEON);
				if (sPInfo != null) return sPInfo.position;
				break;

			case E_SceneType.LOBBY:
			case E_SceneType.BASE:
				//현재 SceneName에서 찾을 수 있는 Portal SceneName을 찾아야 한다.
				sPInfo = GetPathNode( _nodeInfo.sceneName, PathType.PORTAL );
				if( sPInfo != null )	return sPInfo.position;
				sPInfo = GetPathNode( _nodeInfo.sceneName, PathType.PORTAL_FIELD_RAID );
				if (sPInfo != null)	return sPInfo.position;
				sPInfo = GetPathNode( _nodeInfo.sceneName, PathType.PORTAL_FIELD_DUNGEON );
				if (sPInfo != null) return sPInfo.position;
				break;

			case E_SceneType.FIELD:
				break;
		}
		return result;
	}

	//=============================================================
	PointInfo GoTo_Place(PathNodeInfo _nodeInfo, QuestInfo _qInfo)	//NPC Position.
	{
		// Used when already in the node's scene: it only logs the node type and copies the node's
		// position and path type into a fresh PointInfo.
		PointInfo result = new PointInfo();
		if(_nodeInfo == null)
			return result;

		switch( _nodeInfo._ePathType )
		{
		case PathType.NPC:
			LogMgr.LogWarning(LogEnum.Default, "[Find NPC] GoTo_Place() PointID = {0} 로 설정되었습니다.", _nodeInfo.portalID);
			break;
		case PathType.PORTAL:
		case PathType.PORTAL_FIELD_DUNGEON:
		case PathType.PORTAL_FIELD_RAID:
			LogMgr.LogWarning(LogEnum.Default, "[Find PORTAL] GoTo_Place() PointID = {0} 로 설정되었습니다.", _nodeInfo.portalID);
			break;
		case PathType.POSITION:
			LogMgr.LogWarning(LogEnum.Default, "[Find POSITION] GoTo_Place() PointID = {0} 로 설정되었습니다.", _nodeInfo.portalID);
			break;
		case PathType.WARPGATE:
			LogMgr.LogWarning(LogEnum.Default, "[Find WARPGATE] GoTo_Place() PointID = {0} 로 설정되었습니다.", _nodeInfo.portalID);
			break;
		case PathType.SQUARE_WARP:
			LogMgr.LogWarning(LogEnum.Default, "[Find POSITION] GoTo_Place() PointID = {0} 로 설정되었습니다.", _nodeInfo.portalID);
			break;
		case PathType.ISLAND:
			LogMgr.LogWarning(LogEnum.Default, "[Find ISLAND] GoTo_Place() PointID = {0} 로 설정되었습니다.", _nodeInfo.portalID);
			break;
		}

		// The type is copied as well, because PathFind_Start and IsDestination choose their
		// distance thresholds from it.
		result.position = _nodeInfo.position;
		result._ePathTye = _nodeInfo._ePathType;

		return result;
	}

	//=============================================================
	//Path찾기를 못하면		null	을 반환한다.
	PathNodeInfo GetPathNode_NextTarget(string _sceneNameCurrent, PathType _ePathType)
	{
		// Returns the first node of the given type tied to the named scene, in the dictionary's
		// enumeration order.
		if( listPath.Count <= 0 )
			return null;

		if( listPath.Count > 0 )
		{
			// The keys are copied to a list before the scan, so the loop reads listPath only
			// through indexed lookups.
			List<int> tKeys = new List<int>( listPath.Keys );
			for( int i = 0; i < tKeys.Count; ++i )
			{
				int tKey = tKeys[i];
				PathNodeInfo pInfo = listPath[ tKey ];

				if( pInfo != null && _ePathType == pInfo._ePathType )
				{
					// 현재 Scene에서 가고자 하는 위치로..
					// _nodeInfo.sceneName	>> 우리 집으로 Player position 을 정의한 SceneName 이다.
					// _nodeInfo.portalName >> Players의 position 이다.

					//	_sceneNameCurrent		>> 현재 위치 SceneName이다.
					//	pInfo.sceneName			>> TablePortal의 SceneName이다.
					//	portalInfo.portalID 	>> TablePortal의 portalName이다.
					if( (_ePathType == PathType.PORTAL) 
						|| (_ePathType == PathType.PORTAL_FIELD_DUNGEON) 
						|| (_ePathType == PathType.PORTAL_FIELD_RAID) )
					{
						// For portal types the match is on where the portal leads
						// (sceneName_target), so this finds a portal into the named scene; other
						// types match the scene they stand in.
						if( pInfo.sceneName_target.ToLower().CompareTo( _sceneNameCurrent.ToLower() ) == 0 )
							return pInfo;
					}
					else
					{
						if( pInfo.sceneName.ToLower().CompareTo( _sceneNameCurrent.ToLower() ) == 0 )
						{
							return pInfo;
						}
					}
				}
			}
		}

		return null;
	}

	//=============================================================
	//Path찾기를 못하면		null	을 반환한다.
	PathNodeInfo GetPathNode(string _sceneNameCurrent, PathType _ePathType)
	{
		// Same scan as GetPathNode_NextTarget, but it always matches the scene the node stands in,
		// for the exact type given.
		if( listPath.Count <= 0 )
			return null;

		if( listPath.Count > 0 )
		{
			List<int> tKeys = new List<int>( listPath.Keys );
			for( int i = 0; i < tKeys.Count; ++i )
			{
				int tKey = tKeys[i];
				PathNodeInfo pInfo = listPath[ tKey ];

				if( pInfo != null && _ePathType == pInfo._ePathType )
				{
					if( pInfo.sceneName.ToLower().CompareTo( _sceneNameCurrent.ToLower() ) == 0 )
					{
						return pInfo;
					}
				}
			}
		}

		return null;
	}

	//=============================================================
	//Path찾기를 못하면		null	을 반환한다.
	PathNodeInfo GetPathNode_Portal(string _sceneName)
	{
		// Finds the first portal of any of the three portal types standing in the named scene; a
		// name match of another type keeps the scan going.
		if( listPath.Count <= 0 )
			return null;

		if( listPath.Count > 0 )
		{
			List<int> tPortalTableID = new List<int>( listPath.Keys );
			for( int i = 0; i < tPortalTableID.Count; ++i )
			{
				int portalTableID = tPortalTableID[ i ];
				PathNodeInfo pInfo = listPath[ portalTableID ];

				// 현재 Scene에서 Portal의 위치로..
				if( pInfo != null && pInfo.sceneName.ToLower().CompareTo( _sceneName.ToLower() ) == 0 )
				{
					if( pInfo._ePathType == PathType.PORTAL ||
						pInfo._ePathType == PathType.PORTAL_FIELD_RAID ||
						pInfo._ePathType == PathType.PORTAL_FIELD_DUNGEON)
					{
						return pInfo;
					}
				}
			}
		}

		// Logged only when no such portal exists, just before returning null.
		LogMgr.LogWarning(LogEnum.Default, "[Error] 현재 맵에 Portal 위치가 없습니다. TablePathPoint를 확인 하세요.");
		return null;
	}

	//=============================================================
	PathNodeInfo GetPathNode_Portal(int _portalID)
	{
		// Direct key lookup into listPath; any absent id, including -1, gives null.
		if( listPath.Count <= 0 )
			return null;

		if( listPath.ContainsKey( _portalID ) )
			return listPath[ _portalID ];
		
		return null;
	}

	//=============================================================
	//=============================================================
	// Character Tree Path (중간경로확인에 사용할 path)
	public void PathFind_Start( PointInfo _nextPoint )
	{
		// Queues _nextPoint on the player controller of the current scene type. The one exception
		// is an NPC target already within reach in the XZ plane, which is not queued.
		float limiteDist = 0.5f;
		switch( _nextPoint._ePathTye )
		{
		case PathType.PORTAL:
		case PathType.PORTAL_FIELD_DUNGEON:
		case PathType.PORTAL_FIELD_RAID:
			limiteDist = 0.2f;
			break;
		case PathType.POSITION:
		case PathType.SQUARE_WARP:
			limiteDist = 1.0f;
			break;
		default :
			limiteDist = 0.5f;
			break;
		}

		switch( GlobalUtil.GetApplicationLoaded_SceneType() )
		{
			case E_SceneType.PRIVATELOBBY:
				if (Lobby.instance != null)
				{
                    PC_LobbyController pc = Lobby.instance.GetPCController();
					if( pc != null)
					{
						switch( _nextPoint._ePathTye )
						{
						case PathType.NPC:
							{
								limiteDist = 1.2f;	//제한 거리.
								// The distance ignores height; an NPC at (10, 0, 10) with the
								// player at (10.5, 0, 11) is about 1.12 away, which is within the
								// 1.2 lobby radius.
								float mag = Vector2.Distance(new Vector2(_nextPoint.position.x, _nextPoint.position.z), new Vector2(pc.transform.position.x, pc.transform.position.z));
								if(mag <= limiteDist) {
									LogMgr.LogWarning(LogEnum.Default, "[SKIP] PathInfo 목적지가 NPC 영역안일 경우 이동하지 안토록함....1");
									// This break leaves the inner switch, so Navgation_Add below
									// is skipped for a nearby NPC.
									break;
								}
							}
							pc.Navgation_Add(_nextPoint);
							break;
						default:
							{
								pc.Navgation_Add(_nextPoint);
							}
							break;
						}
					}
				}
				break;

			case E_SceneType.LOBBY:
			case E_SceneType.BASE:
				{
					WorldMap_PC_LobbyController pc = WorldMapLobby.instance.GetLocalPlayerController();
					if(pc != null) {
						switch( _nextPoint._ePathTye ){
						case PathType.NPC:
							{
								limiteDist = 1.2f;	//제한 거리.
								float mag = Vector2.Distance(new Vector2(_nextPoint.position.x, _nextPoint.position.z), new Vector2(pc.transform.position.x, pc.transform.position.z));
								if(mag <= limiteDist) {
									LogMgr.LogWarning(LogEnum.Default, "[SKIP] PathInfo 목적지가 NPC 영역안일 경우 이동하지 안토록함....2");
									break;
								}
							}
							pc.Navgation_Add(_nextPoint);
							break;
						default:
							{
								pc.Navgation_Add(_nextPoint);
							}
							break;
						}
					}
				}
				break;

			case E_SceneType.FIELD:
				// Field scenes use a wider NPC radius of 1.4, and the other point types are always
				// queued.
				WorldMap_PC_Controller fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if(fieldController != null) {
					switch( _nextPoint._ePathTye ) {
					case PathType.NPC:
						{
							limiteDist = 1.4f;	//제한 거리.
							float mag = Vector2.Distance(new Vector2(_nextPoint.position.x, _nextPoint.position.z), new Vector2(fieldController.transform.position.x, fieldController.transform.position.z));
							if(mag <= limiteDist) {
								LogMgr.LogWarning(LogEnum.Default, "[SKIP] PathInfo 목적지가 NPC 영역안일 경우 이동하지 안토록함....3");
								break;
							}
						}
						fieldController.Navgation_Add(_nextPoint);
						break;
					default:
						{
							fieldController.Navgation_Add(_nextPoint);
						}
						break;
					}
				}
				break;
		}
	}

	//=============================================================
	public bool IsDestination(PointInfo _nextPoint)
	{
		// Reports arrival only for NPC targets within 1.2 (lobbies and bases) or 1.4 (fields) in
		// the XZ plane; every other point type, a missing controller, or an unlisted scene type
		// gives false.
		float limiteDist = 0.5f;
		switch( _nextPoint._ePathTye )
		{
		case PathType.PORTAL:
		case PathType.PORTAL_FIELD_DUNGEON:
		case PathType.PORTAL_FIELD_RAID:
			limiteDist = 0.2f;
			break;
		case PathType.POSITION:
		case PathType.SQUARE_WARP:
			limiteDist = 1.0f;
			break;
		default :
			limiteDist = 0.5f;
			break;
		}

		switch( GlobalUtil.GetApplicationLoaded_SceneType() )
		{
			case E_SceneType.PRIVATELOBBY:
				if (Lobby.instance != null)
				{
					PC_LobbyController pc = Lobby.instance.GetPCController();
					if( pc != null)
					{
						switch( _nextPoint._ePathTye )
						{
						case PathType.NPC:
							{
								limiteDist = 1.2f;	//제한 거리.
								float mag = Vector2.Distance(new Vector2(_nextPoint.position.x, _nextPoint.position.z), new Vector2(pc.transform.position.x, pc.transform.position.z));
								if(mag <= limiteDist) {
									LogMgr.LogWarning(LogEnum.Default, "[SKIP] PathInfo 목적지가 NPC 영역안일 경우 이동하지 안토록함....11");
									// Uses the same radius and check as PathFind_Start's skip, so
									// a point it refuses to queue is reported here as already
									// reached.
									return true;
								}
							}
							break;
						}
					}
				}
				break;

			case E_SceneType.LOBBY:
			case E_SceneType.BASE:
				{
					WorldMap_PC_LobbyController pc = WorldMapLobby.instance.GetLocalPlayerController();
					if(pc != null) {
						switch( _nextPoint._ePathTye ){
						case PathType.NPC:
							{
								limiteDist = 1.2f;	//제한 거리.
								float mag = Vector2.Distance(new Vector2(_nextPoint.position.x, _nextPoint.position.z), new Vector2(pc.transform.position.x, pc.transform.position.z));
								if(mag <= limiteDist) {
									LogMgr.LogWarning(LogEnum.Default, "[SKIP] PathInfo 목적지가 NPC 영역안일 경우 이동하지 안토록함....21");
									return true;
								}
							}
							break;
						}
					}
				}
				break;

			case E_SceneType.FIELD:
				WorldMap_PC_Controller fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if(fieldController != null) {
					switch( _nextPoint._ePathTye ) {
					case PathType.NPC:
						{
							limiteDist = 1.4f;	//제한 거리.
							float mag = Vector2.Distance(new Vector2(_nextPoint.position.x, _nextPoint.position.z), new Vector2(fieldController.transform.position.x, fieldController.transform.position.z));
							if(mag <= limiteDist) {
								LogMgr.LogWarning(LogEnum.Default, "[SKIP] PathInfo 목적지가 NPC 영역안일 경우 이동하지 안토록함....31");
								return true;
							}
						}
						break;
					}
				}
				break;
		}

		return false;
	}

	//=============================================================
	public bool IsInnerLimitBound(Vector3 _nextPoint, float _limitBound = 5f)
	{
		// Full 3D distance check, including height, between the point and the local player,
		// against _limitBound (default 5). A missing controller or an unlisted scene type gives
		// false.
		switch( GlobalUtil.GetApplicationLoaded_SceneType() )
		{
		case E_SceneType.PRIVATELOBBY:
			if(Lobby.instance != null) {
				PC_LobbyController pc = Lobby.instance.GetPCController();
				if( pc != null) {
					float mag = Vector3.Distance(_nextPoint, pc.transform.position);
					if(mag <= _limitBound) {
						return true;
					}
				}
			}
			break;

		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			{
				WorldMap_PC_LobbyController pc = WorldMapLobby.instance.GetLocalPlayerController();
				if(pc != null) {
					float mag = Vector3.Distance(_nextPoint, pc.transform.position);
					if(mag <= _limitBound) {
						return true;
					}
				}
			}
			break;

		case E_SceneType.FIELD:
			{
				WorldMap_PC_Controller fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if(fieldController != null) {
					float mag = Vector3.Distance(_nextPoint, fieldController.transform.position);
					if(mag <= _limitBound) {
						return true;
					}
				}
			}
			break;
		}

		return false;
	}

	//=============================================================
	public Vector3 Modify_Destination(string _CurrentSceneName, Vector3 _pathEnd, Vector3 _DestPortal)	
	{
		// Chooses a warp gate for a route that ends at _pathEnd, then snaps it onto the NavMesh
		// with the same height-50 failure handling as NextPathPoint.
		Vector3 result = Vector3.zero;

        PathType warpType = PathType.WARPGATE;

        // The area containing the destination portal, in the region stored under PlayerPrefs
        // "RegionCode", decides whether island gates or ordinary warp gates are searched.
        TableDataFieldArea tData = WorldMap_Area.GetFieldAreaInfo(PlayerPrefs.GetInt("RegionCode"), _DestPortal);
        if (tData != null && tData.isLand_check == true)
        {
            warpType = PathType.ISLAND;
        }
        // The first try is the gate nearest the path end, inside the player's area in the current
        // scene.
        result = Destination_WarpGate(_pathEnd, _CurrentSceneName, warpType);
        // A zero vector means the first search failed, so the fallback takes the active gate
        // nearest the destination portal; a gate placed exactly at the origin would also look like
        // a failure here.
        if (result == Vector3.zero)
        {
            result = Search_CloseWarpGate(_CurrentSceneName, _DestPortal);
        }

        Vector3 vResult = GlobalUtil.GetNavMeshPosition(new vector2(result.x, result.z));
		if (vResult.y != 50)
			result = vResult;
		else {
			LogMgr.LogWarning(LogEnum.Default, "[Error] Modify_Destination GetNavMeshPosition()에서 NavMesh의 높이값을 찾지 못했습니다. ");
		}

		return result;
	}

	//=============================================================
	Vector3 Search_CloseWarpGate(string _sceneName, Vector3 _DestPortal)
	{
		// Nearest WARPGATE or ISLAND node in the named scene to _DestPortal. In a field scene,
		// gates the controller reports as inactive are skipped; a missing field controller or no
		// candidate returns Vector3.zero.
		Vector3 result = Vector3.zero;

		WorldMap_PC_Controller fieldController = null;
		switch( GlobalUtil.GetApplicationLoaded_SceneType() ) 
		{
		case E_SceneType.PRIVATELOBBY:
			break;

		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			break;

		case E_SceneType.FIELD:
			fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if(fieldController == null) {
				return result;
			}
			break;
		}

		int nMinKey = -1;
		float fMinMag = float.MaxValue;
		PathNodeInfo pInfo = null;
		foreach(KeyValuePair<int, PathNodeInfo> iter in listPath) {
			pInfo = iter.Value;
			if( pInfo != null && pInfo.sceneName.ToLower().CompareTo( _sceneName.ToLower() ) == 0 )
			{
				if (pInfo._ePathType == PathType.WARPGATE || pInfo._ePathType == PathType.ISLAND)
				{
					// Outside field scenes fieldController stays null, so no active-gate filtering
					// happens there.
					if( fieldController != null && !fieldController.IsActive_WarpGate( pInfo.position ) ) {
						continue;
					}					
					// Distance is measured from the destination portal, not from the player.
					float mag = Vector3.Distance(_DestPortal, pInfo.position);
					if(mag < fMinMag) {
						fMinMag = mag;
						result = pInfo.position;
						nMinKey = pInfo.portalID;
					}
				}
			}
		}
		LogMgr.LogWarning(LogEnum.Default, "[Search_CloseWarpGate] PointId = {0}", nMinKey);
		return result;
	}

	//=============================================================
	Vector3 Destination_WarpGate(Vector3 _pathEnd, string _CurrentSceneName, PathType _pahtType)
	{
		// Nearest gate of _pahtType in the current scene to _pathEnd, limited to gates inside the
		// player's area, which is looked up from the player's position.
		Vector3 result = Vector3.zero;

		int nMinKey = -1;

		Vector3 mPosition = Vector3.zero;				//내 위치 (Field에서만 유효)
		WorldMap_PC_Controller fieldController = null;
		switch( GlobalUtil.GetApplicationLoaded_SceneType() ) 
		{
		case E_SceneType.PRIVATELOBBY:
			break;

		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			break;

		case E_SceneType.FIELD:
			fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if(fieldController != null) {
				mPosition = fieldController.transform.position;
			}
			break;
		}

		float fMinMag = float.MaxValue;

		// Outside field scenes mPosition stays zero, so the area lookup is made at the origin.
		TableDataFieldArea tData = WorldMap_Area.GetFieldAreaInfo(PlayerPrefs.GetInt("RegionCode"), mPosition);
		if (tData == null)
		{
			UnityEngine.Debug.LogWarning("Not Found Field Data");
			// Without area data this returns mPosition, the player's position in a field or zero
			// elsewhere; only a zero return makes Modify_Destination fall back.
			return mPosition;
		}

		Rect irearea;
		irearea = new Rect();
		// The rect maps world x to x and world z to y, so gate positions are tested in the XZ
		// plane below.
		irearea.xMin = tData.minPos.x;
		irearea.yMin = tData.minPos.z;
		irearea.xMax = tData.maxPos.x;
		irearea.yMax = tData.maxPos.z;
		Vector2 pos2d = new Vector2(0, 0);
		bool isLand = tData.isLand_check;

		foreach(KeyValuePair<int, PathNodeInfo> iter in listPath) {
			bool teleport = false;
			PathNodeInfo pInfo = iter.Value;
			if( pInfo._ePathType == _pahtType) {
				// On an island the gate must lie inside the area rect. Elsewhere the world minimap
				// decides, and without a minimap every gate counts as inside.
				if (isLand) {
					pos2d.x = pInfo.position.x;
					pos2d.y = pInfo.position.z;
					teleport = irearea.Contains(pos2d);
				}
				else {
					if(UI_WorldMiniMap.instance != null) {
						teleport = UI_WorldMiniMap.instance.IsAreaContain(new Vector2(pInfo.position.x, pInfo.position.z));
					}
					else {
						teleport = true;
					}
				}
				if( teleport ) {
					// The scene name is matched ignoring case, and only then is distance compared,
					// so gates from other scenes never win.
					if( pInfo.sceneName.ToLower().CompareTo( _CurrentSceneName.ToLower() ) == 0 ) {
						float mag = Vector3.Distance(_pathEnd, pInfo.position);
						if(mag < fMinMag) {
							fMinMag = mag;
							result = pInfo.position;
							nMinKey = iter.Key;
						}
					}					
				}
			}
		}

		// A zero result means no gate qualified; the log is written only when one was found.
		if(result != Vector3.zero) {
			LogMgr.LogWarning(LogEnum.Default, "[Search_CloseWarpGate from MyPosition] portalID = {0}", nMinKey);
		}

		return result;
	}

	//=============================================================
	// 필드 <-> 필드의 이동의 경우 경로 검색
	public List<int> GetPathList_Multiple(int _startIndex, int _endIndex)
	{
		// Looks up the stored route from _startIndex to _endIndex; the first matching end index
		// wins. The list returned is the one stored by Init, so callers should not modify it.
		List<int> listPathWay = new List<int>();
		int startIndex	= _startIndex;	//시작 Index

		if(mapMultiPath.ContainsKey(startIndex)) {
			List<Dictionary<int, List<int>>> listMultiMap = mapMultiPath[startIndex];

			for(int i = 0; i < listMultiMap.Count; ++i) {
				Dictionary<int, List<int>> map = listMultiMap[i];

				foreach(KeyValuePair<int, List<int>> iter in map) {
					if(iter.Key == _endIndex) {
						// An empty list is the "no route" answer; GetMapPathWayMultiple_Index
						// treats any count of 1 or less as no multi-scene route.
						return iter.Value;
					}
				}
			}
		}
		return listPathWay;
	}

	//=============================================================
	// 포탈 <-> 포탈의 이동시 포탈 포인트 찾기.
	public int GetPathPoint_Portal_Multiple(int _startIndex, int _endIndex)
	{
		// A negative start or end, such as the -1 nextIndex from GetMapPathWayMultiple_Index,
		// fails at once without logging.
		if(_startIndex < 0 || _endIndex < 0) {
			return -1;
		}

		int startIndex	= _startIndex;

		// Returns the listPath key of the first portal registered in the start scene that leads to
		// _endIndex.
		if(mapMultiPortal.ContainsKey(startIndex)) {
			List<Dictionary<int, int>> listMultiMap = mapMultiPortal[startIndex];

			for(int i = 0; i < listMultiMap.Count; ++i) {
				Dictionary<int, int> map = listMultiMap[i];

				foreach(KeyValuePair<int, int> iter in map) {
					if(iter.Key == _endIndex) {
						return iter.Value;
					}
				}
			}
		}

		// Both log lines are written only when the start scene has no portal toward the end scene.
		LogMgr.LogWarning(LogEnum.Default, "[mapMulti_Portal] 다음 목적지의 Portal Index를 multiMap 에서 찾지 못했습니다.");
		LogMgr.LogWarning(LogEnum.Default, "(SceneTotal Index) ==> ( {0},{1} ) = Portal Find Fail ", startIndex, _endIndex);
		return -1;
	}
}
