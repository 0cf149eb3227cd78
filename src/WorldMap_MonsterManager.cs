/*
 * Keeps the client-side monster objects of the world map: pools of inactive controller instances
 * keyed by the monster table's reference_id, and a map from server object id to each active
 * controller. Pools are filled from table data when a zone or dungeon is set up
 * (ResetZoneMonsters, InitializeDungeon and the CreatePool methods). Fetch then takes an instance
 * from its pool, or instantiates one when the queue is empty, configures it from the spawn data
 * and table row, and registers it under its object id; ReleaseMonsters and MonsterAllClear
 * deactivate monsters and requeue them. In between, most packet handlers look up the object id in
 * dic_ActivateMonsters and pass HP, movement, attack, hit, buff, grab and drop data to that
 * controller, doing nothing for ids that are not active. Initialize or InitializeDungeon has to
 * run before any pool is built, because they set myTransform, the parent under which pool objects
 * are grouped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using RENNOTIA;
using MMO;

public class WorldMap_MonsterManager : MonoBehaviour
{
	#region 멤버변수

	/// <summary>
	/// Cached transform of this component, renamed "Monster_Pool" by Initialize and
	/// InitializeDungeon; every pool-building path calls Find on it, so it must be assigned before
	/// any pool is created.
	/// </summary>
	Transform myTransform = null;

	LineRenderer line = null;
	LineRenderer lineDir = null;

	const float MAX_ANIMRATE = 2.0f;

	/// <summary>
	/// Pool key is the monster table reference_id cast to uint; each queue holds deactivated
	/// controllers ready for Fetch. CreatePool_FieldMonster_Secter adds a key only if it is absent,
	/// CreateMonster adds one lazily, and ReleaseMonsters and MonsterAllClear enqueue back under
	/// the id returned by GetMonsterID.
	/// </summary>
	Dictionary<uint, Queue<WorldMap_Monster_Controller>>	dic_MonstersPool	= new Dictionary<uint, Queue<WorldMap_Monster_Controller>>( new ObjectIDCompare( ) );
	// Fetch()로 활성화 후 삽입된다.
	Dictionary<uint, WorldMap_Monster_Controller>			dic_ActivateMonsters= new Dictionary<uint, WorldMap_Monster_Controller>( new ObjectIDCompare( ) );

	//-------------------필드 던전 변수-------------------------------------
	public bool isDungeon = false;
	float checkEyesightElapsedTime = 0;

	/// <summary>
	/// Keyed by prefabName, so several table rows that share a prefab end up as a single entry
	/// holding the last row seen.
	/// </summary>
	Dictionary<string, TableDataWorldMonster> monsterListInZone = new Dictionary<string, TableDataWorldMonster>();							// 존별로 관리되는 몬스터 리스트

	#endregion

	#region 기본 함수

	public void DeleteGameobject( )
	{
	}

	/// <summary>
	/// Rebuilds the zone's pool list from the scene's spawn rows, keeping those whose 1-based
	/// worldMap_ZoneNumber equals the 0-based zoneIndex (zoneIndex 0 keeps rows with zone number
	/// 1), then asks for a one-instance pool for each distinct prefab. dic_MonstersPool is not
	/// cleared, so a reference id that is already pooled is skipped by
	/// CreatePool_FieldMonster_Secter.
	/// </summary>
	public void ResetZoneMonsters(int zoneIndex)
	{
		int scenenumber = GlobalUtil.GetApplicationLoaded_SceneIndex( );

		List<int> monsterlist = TableManager.instance.GetMonsterInScene( scenenumber );
		// Returning here happens before the Clear below, so a scene with no spawn list leaves
		// monsterListInZone as the previous call left it.
		if(monsterlist == null)
			return;

		monsterListInZone.Clear();

		for (int i = 0; i < monsterlist.Count; i++)
		{
			TableDataWorldMapRP localdata = TableManager.instance.tableDataWorldMapRP.GetData( monsterlist[i] );
			if(localdata == null)
				continue;

			// 현재 캐릭터의 존의 인덱스를 건내준다.
			if (zoneIndex != localdata.worldMap_ZoneNumber - 1)
				continue;

			TableDataWorldMonster tempmonster = TableManager.instance.tableDataWorldMonster.GetData( localdata.monsterID );
			// A later row with the same prefabName overwrites the earlier one, so each prefab
			// produces at most one pool request.
			monsterListInZone[tempmonster.prefabName] = tempmonster;
		}

		// The values are copied into a list before the loop, so the pool calls iterate a snapshot
		// instead of the dictionary.
		List<TableDataWorldMonster> monsterInfo = new List<TableDataWorldMonster>(monsterListInZone.Values);
		for (int j = 0; j < monsterInfo.Count; j++)
		{
			TableDataWorldMonster monster = monsterInfo[j];
			// Only one instance is made per type here; Fetch instantiates extra copies on demand
			// when a queue runs empty.
			CreatePool_FieldMonster_Secter( monster, 1 );
		}
	}

	// 몬스터 물체의 트랜스폼벡터 반환
	// 인자로 몬스터의 오브젝트 id를 받습니다.
	public Transform GetMonsterTransform( uint _object )
	{
		// Returns null for an object id that is not active, including monsters already released
		// back to the pool.
		if( !dic_ActivateMonsters.ContainsKey( _object ) )
			return null;

		return dic_ActivateMonsters[_object].transform;
	}

	/// <summary>
	/// _hpType 0 updates HP and the HP shown by the nickname manager; _hpType 1 updates the
	/// recharge shield; any other value is ignored. For a monster of class 4 whose shield is above
	/// zero, it also shows the raid's shield-enabled tooltip for the current dungeon, adds the
	/// raid-boss shield buff effect and refreshes the dungeon UI shield gauge.
	/// </summary>
	public void HPChange( uint _objectID, byte _hpType, int _hp, int _maxHp )
	{
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;
        if (_hpType == 0) // HP : 0
        {
			dic_ActivateMonsters[_objectID].unitData.SetUnitHP( _hp, _maxHp );
			GlobalUtil.GetNickNameManager( ).UdpateRecoveryHP( _objectID, _hp, _maxHp );
        }
		else if( _hpType == 1 )
        {
			dic_ActivateMonsters[_objectID].unitData.SetUnitRechargeShieldHP( _hp, _maxHp );

			// IsBossMonster resolves the table row again from the controller's zenID and returns
			// its monsterclass, which Fetch maps to UnitDataType.BOSS when it is 4.
			if (IsBossMonster(_objectID) == 4)
			{
				if (_hp > 0)
				{
					// The tooltip text comes from the raid localize row of the field manager's
					// current dungeonID; when that row is missing, only the tooltip is skipped and
					// the shield effect and gauge still update.
					TableDataWorld_BossRaidLocalize tableData = TableManager.instance.tableDataWorldRaidLocal.GetData(WorldMap_FieldManager.instance.dungeonID);

					if(tableData != null)
						CommonMethod.CreateEventOpenTooltip_Hilight(CommonMethod.GetLocalText(tableData.shield_enable_msg));

					dic_ActivateMonsters[_objectID].SetBuffEffect(EffectType.RAID_BOSS_SHIELD);

					UI_DungeonManager.instance.SetUI_ShieldHp(dic_ActivateMonsters[_objectID].unitData.rechargeShieldHp, dic_ActivateMonsters[_objectID].unitData.rechargeShieldMaxHp);
					
					if (UI_DungeonManager.instance != null)
						UI_DungeonManager.instance.SwitchShieldGauge();
				}
			}
		}
	}

	/// <summary>
	/// Restores HP or shield to the maximum already stored on the unit data, using the same type
	/// codes as HPChange (0 for HP, 1 for shield); no UI or boss handling runs for the shield case.
	/// </summary>
	public void HPChange_Max( uint _objectID, byte _hpType )
    {
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		if( _hpType == 0 )
		{
			dic_ActivateMonsters[_objectID].unitData.SetUnitHP( dic_ActivateMonsters[_objectID].unitData.maxHp, dic_ActivateMonsters[_objectID].unitData.maxHp );
			GlobalUtil.GetNickNameManager( ).UdpateRecoveryHP( _objectID, dic_ActivateMonsters[_objectID].unitData.maxHp, dic_ActivateMonsters[_objectID].unitData.maxHp );
		}
        else if( _hpType == 1 )
        {
			dic_ActivateMonsters[_objectID].unitData.SetUnitRechargeShieldHP( dic_ActivateMonsters[_objectID].unitData.rechargeShieldMaxHp, dic_ActivateMonsters[_objectID].unitData.rechargeShieldMaxHp );
		}
	}

	/// <summary>
	/// 보우나이트 화살 넓게 맞을때 사용
	/// </summary>
	public void SetHitPlayers( Receive_Archer_NormalAttack _attack )
    {
		// The controller is found by the packet's info.objectID, and the whole packet is forwarded
		// to its SetNormalArrowStrike.
		uint tempObjID = _attack.info.objectID;

		if( !dic_ActivateMonsters.ContainsKey( tempObjID ) )
			return;

		dic_ActivateMonsters[tempObjID].SetNormalArrowStrike( _attack );
	}

	/// <summary>
	/// Turns the monster to face the packet's attack direction. Only x and z are used, with y
	/// forced to 0, so the resulting rotation is a pure turn around the up axis. Trap monsters are
	/// left unrotated.
	/// </summary>
	public void SetMonsterTransform( Receive_SkillAttack _skillAttack )
    {
		uint _objID = _skillAttack.info.objectID;

		if( !dic_ActivateMonsters.ContainsKey( _objID ) )
			return;

		if( dic_ActivateMonsters[_objID].monsterType == e_MonsterType.TRAP )
			return;

		Quaternion targetRot = Quaternion.LookRotation(new Vector3(_skillAttack.info.dir.x, 0, _skillAttack.info.dir.z), Vector3.up);

		dic_ActivateMonsters[_objID].transform.rotation = targetRot;

		Vector3 v3Debug = dic_ActivateMonsters[_objID].transform.rotation.eulerAngles;
	}

	/// <summary>
	/// Same turn-to-direction logic for the skill exception packet, with no trap check.
	/// </summary>
	public void SetMonsterTransform( Receive_SkillException _skillAttack )
	{
		uint _objID = _skillAttack.info.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objID ) )
			return;

		Quaternion targetRot = Quaternion.LookRotation(new Vector3(_skillAttack.info.dir.x, 0, _skillAttack.info.dir.z), Vector3.up);

		dic_ActivateMonsters[_objID].transform.rotation = targetRot;
	}

	public void CreateLine( )
	{
	}

	/// <summary>
	/// Field setup: names the root, clears the dungeon flag and rebuilds one-instance pools for the
	/// field manager's currentActiveFieldArea through ResetZoneMonsters. The eyesight timer is
	/// reset last.
	/// </summary>
	public void Initialize(int _dungeonID = 0, int zonenum = -1)
	{
		//몬스터 객체 검색을 쉽게 하기 위해 설정
		myTransform = transform;
		myTransform.name	= "Monster_Pool";
		isDungeon           = false;

		int curZoneNum = WorldMap_FieldManager.instance.currentActiveFieldArea;
		ResetZoneMonsters(curZoneNum);

		checkEyesightElapsedTime = 0f;
	}

	/// <summary>
	/// Dungeon setup: looks up the raid row by dungeon id, then the scene row by its loadmapID, and
	/// only when that scene's name equals the active scene's name does it pool the region's
	/// monsters, the wave monsters and the boss lead-in effects. isDungeon is already true before
	/// that check, so it stays true even when the scene names differ and nothing is pooled. A
	/// missing raid row returns silently; a missing scene row logs a warning.
	/// </summary>
	public void InitializeDungeon( int dungeonID )
	{
		//몬스터 객체 검색을 쉽게 하기 위해 설정
		myTransform			= transform;
		myTransform.name	= "Monster_Pool";
		isDungeon			= true;

		//현재 맵에 해당하는 FieldID를 먼저 찾는다.
		TableDataWorld_BossRaid tableData = TableManager.instance.tableDataWorldRaidDungeon.GetData( dungeonID );

		if( tableData != null )
		{
			TableDataSceneInfo tableScene = TableManager.instance.tableDataSceneInfo.GetData( tableData.loadmapID );
			if( tableScene != null )
			{
				// Ordinal comparison, so the names must match exactly, including case.
				if( tableScene.sceneName.Equals( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, System.StringComparison.Ordinal ) )
				{
					//몬스터 Pooling
					CreatePool_DungeonMonster( false, tableScene.regionCode, -1);

					// wave 타입 웨이브 몬스터 처리
					switch( tableData.boss_appear_type )
					{
						// Only appear type 4 adds wave monsters; boss_appear_value is then passed
						// as the wave group id for GetRaidWave_MonRp. Other types add no wave
						// pool.
						case 4:
							CreatePool_WaveDungeonMonster( tableData.boss_appear_value, tableScene.regionCode, -1);
							break;
					}

					//선행 이펙트 처리
					TableDataWorldMapRP mapRp = TableManager.instance.tableDataWorldMapRP.GetData( tableData.bossID );
					if( mapRp != null )
					{
						TableDataWorldMonster bossMonster = TableManager.instance.tableDataWorldMonster.GetData( mapRp.monsterID );
						if( bossMonster != null )
						{
							// The monster row is only checked for existence here;
							// FirstLoadEffect_RaidBoss looks it up again by id.
							FirstLoadEffect_RaidBoss( mapRp.monsterID );
						}
					}

					isDungeon = true;
				}
			}
			else
			{
				LogMgr.LogWarning( LogEnum.Default, "[Error] Scene_Total에 해당하는 Scene Index가 없습니다.{0}", tableData.loadmapID );
			}
		}
	}

	/// <summary>
	/// Each frame, every active monster's GameObject is turned on when it is strictly closer than
	/// GameOption maxEyesight to the local player, and off otherwise. Hidden monsters are skipped
	/// by MonsterMove and the hit handlers, because those check activeSelf. Without a local player
	/// controller, visibility is left unchanged.
	/// </summary>
	void Update( )
	{
		checkEyesightElapsedTime += Time.deltaTime;

		checkEyesightElapsedTime = 0f;

		WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController( );
		if( null != pc )
		{
			foreach( KeyValuePair<uint, WorldMap_Monster_Controller> _monster in dic_ActivateMonsters )
			{
				float _dis = Vector3.Distance( pc.transform.position, _monster.Value.transform.position );
				if( _dis < GameOption.instance.maxEyesight )
				{
					_monster.Value.gameObject.SetActive( true );
				}
				else
				{
					_monster.Value.gameObject.SetActive( false );
				}
			}
		}
	}

	#endregion

	#region 몬스터 정보 변환

	/// <summary>
	/// Resolves a spawn (zen) id to a monster table id. It first looks in the spawn table; if no
	/// row is found, it tries the random boss region table and uses its boss_id. It returns 0 when
	/// neither row exists, when the monster row is missing (after logging and pausing the editor
	/// with Debug.Break), or immediately for zenid 0 or below outside a dungeon. Inside a dungeon,
	/// a zenid of 0 still goes through the lookups.
	/// </summary>
	public int GetMonsterID( int zenid )
	{
		int _monsterid = 0;
		int realbossid = 0;

		if( zenid <= 0 && !isDungeon )
			return _monsterid;

		TableDataWorldMapRP _data = TableManager.instance.tableDataWorldMapRP.GetData( zenid );
		if( _data == null )
		{
			TableDataRandomBossRegion regionData = TableManager.instance.tableDataRandomBossRegion.GetData( zenid );
			if( regionData == null )
			{
				LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : ActivateMonsters_Pool] Table Data Not Found. TableDataRandomBossRegion {0}", zenid );
				return _monsterid;
			}

			realbossid = regionData.boss_id;
		}
		else realbossid = _data.monsterID;

		TableDataWorldMonster _data2 = TableManager.instance.tableDataWorldMonster.GetData( realbossid );
		if( _data2 == null )
		{
			LogMgr.LogError( LogEnum.Default, "Not Found MonsterID {0}", realbossid );
            Debug.Break( );
			return _monsterid;
		}

		_monsterid = realbossid;

		return _monsterid;
	}

	/// <summary>
	/// True only when the monster's table row has animstateType 1; false for inactive ids or a
	/// missing row.
	/// </summary>
	bool IsAnimStateChangeMonster(uint _objectID)
	{
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return false;

		WorldMap_Monster_Controller monster = dic_ActivateMonsters [_objectID];
		int monsterID = GetMonsterID((int)monster.zenID);
		TableDataWorldMonster tempData = TableManager.instance.tableDataWorldMonster.GetData(monsterID);
		if (tempData != null && tempData.animstateType == 1)
			return true;

		return false;
	}

	/// <summary>
	/// Returns the table's monsterclass as an int, not a flag; it is 0 for inactive ids or a
	/// missing row. Callers compare the result with 4.
	/// </summary>
	public int IsBossMonster( uint _objectID )
	{
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return 0;

		WorldMap_Monster_Controller monster = dic_ActivateMonsters [_objectID];
		int monsterID = GetMonsterID((int)monster.zenID);
		TableDataWorldMonster tempData = TableManager.instance.tableDataWorldMonster.GetData(monsterID);
		if (tempData != null)
			return tempData.monsterclass;

		return 0;
	}

	#endregion

	#region 몬스터 생성 처리

	/// <summary>
	/// Builds three-instance pools for the current scene's spawn rows. With _mapID 0, a row is kept
	/// only when its worldMap_FieldID equals the packet manager's fieldMapID, and every row is kept
	/// when there is no packet manager. With a non-zero _mapID, both the region code and the
	/// 1-based zone number must match. A type that is already pooled is skipped.
	/// </summary>
	void CreatePool_FieldMonster( bool stcurrentportaldata, int _mapID = 0, int zonenum=-1 )
	{
		int sceneNumber = WorldMap_PortalManager.GetFieldSceneNumber( stcurrentportaldata );

		List<int> monsterlist = TableManager.instance.GetMonsterInScene(sceneNumber);
		// -1 stands for "use the field manager's currently active area"; any other value is taken
		// as a 0-based zone index.
		if (zonenum == -1)
			zonenum = WorldMap_FieldManager.instance.currentActiveFieldArea;

		for( int i = 0; i < monsterlist.Count; i++ )
		{
			TableDataWorldMapRP localdata = TableManager.instance.tableDataWorldMapRP.GetData( monsterlist [i] );
			if( localdata == null )
				continue;

			if (_mapID == 0)
			{
				if (WorldMap_PacketManager.instance != null)
				{
					if (localdata.worldMap_FieldID != WorldMap_PacketManager.instance.fieldMapID)
						continue;
				}
			}
			else
			{
				if (localdata.regionCode != _mapID) continue;

				if (localdata.worldMap_ZoneNumber - 1 != zonenum)
					continue;
			}
			TableDataWorldMonster tempmonster = TableManager.instance.tableDataWorldMonster.GetData( localdata.monsterID );
			if( tempmonster != null )
			{
				if (!CreatePool_FieldMonster_Secter(tempmonster))
					continue;
			}

		}
	}

	/// <summary>
	/// Uses the same row filter as CreatePool_FieldMonster, but each matching spawn row adds
	/// exactly one instance through CreateMonster, so a type's pool size equals its number of spawn
	/// rows. For example, four rows with the same reference_id give a queue of four. The prefab is
	/// loaded once per reference_id per call and reused from prefabList.
	/// </summary>
	public void CreatePool_DungeonMonster( bool stcurrentportaldata, int _mapID = 0, int zonenum = -1 )
	{
		// A per-call cache from reference_id to loaded prefab; it is discarded when the method
		// returns.
		Dictionary<int, GameObject> prefabList = new Dictionary<int, GameObject>();
		int sceneNumber = WorldMap_PortalManager.GetFieldSceneNumber( stcurrentportaldata );

		List<int> monsterlist = TableManager.instance.GetMonsterInScene(sceneNumber);
		if (zonenum == -1)
			zonenum = WorldMap_FieldManager.instance.currentActiveFieldArea;

		for( int i = 0; i < monsterlist.Count; i++ )
		{
			TableDataWorldMapRP localdata = TableManager.instance.tableDataWorldMapRP.GetData( monsterlist [i] );
			if( localdata == null )
				continue;

			if (_mapID == 0)
			{
				if( WorldMap_PacketManager.instance != null )
				{
					if( localdata.worldMap_FieldID != WorldMap_PacketManager.instance.fieldMapID )
						continue;
				}
			}
			else
			{
				if( localdata.regionCode != _mapID ) continue;

				if( localdata.worldMap_ZoneNumber - 1 != zonenum)
					continue;
			}

			TableDataWorldMonster tempmonster = TableManager.instance.tableDataWorldMonster.GetData( localdata.monsterID );
			if( tempmonster == null )
				continue;

			// Only the first row of each reference_id triggers a ResourceLoad; the rows after it
			// reuse the cached prefab.
			if( prefabList.ContainsKey( tempmonster.reference_id ) == false )
			{
				string path = tempmonster.prefabName;

				GameObject prefab = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_MONSTER, tempmonster.reference_id, path );

                if (prefab != null)
                    prefabList.Add( tempmonster.reference_id, prefab );
			}
			// If the first load for a reference_id returned null, no entry was added for it and
			// the monster is skipped.
			if( !prefabList.ContainsKey( tempmonster.reference_id ) )
				continue;
			// Passing the cached prefab lets CreateMonster skip its own ResourceLoad.
			CreateMonster( tempmonster, prefabList [tempmonster.reference_id] );
		}
	}

	/// <summary>
	/// Same flow as CreatePool_DungeonMonster, but the spawn ids come from the wave group's list
	/// rather than from the scene's spawn list.
	/// </summary>
	public void CreatePool_WaveDungeonMonster( int _waveGroupID, int _mapID = 0, int zonenum = -1 )
	{
		Dictionary<int, GameObject> prefabList = new Dictionary<int, GameObject>();

		List<int> waveMonID = TableManager.instance.GetRaidWave_MonRp( _waveGroupID );

		if (zonenum == -1)
			zonenum = WorldMap_FieldManager.instance.currentActiveFieldArea;

		// Each wave spawn row adds one pooled instance, so a type that appears in both the scene
		// list and the wave list gets instances from both calls in its single queue.
		for( int i = 0; i < waveMonID.Count; i++ )
		{
			TableDataWorldMapRP localdata = TableManager.instance.tableDataWorldMapRP.GetData( waveMonID[i] );
			if( localdata == null )
				continue;

			if (_mapID == 0)
			{
				if( WorldMap_PacketManager.instance != null )
				{
					if( localdata.worldMap_FieldID != WorldMap_PacketManager.instance.fieldMapID )
						continue;
				}
			}
			else
			{
				if( localdata.regionCode != _mapID ) continue;

				if( localdata.worldMap_ZoneNumber - 1 != zonenum )
					continue;
			}

			TableDataWorldMonster tempmonster = TableManager.instance.tableDataWorldMonster.GetData( localdata.monsterID );
			if( tempmonster == null )
				continue;

			if( prefabList.ContainsKey( tempmonster.reference_id ) == false )
			{
				string path = tempmonster.prefabName;

				GameObject prefab = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_MONSTER, tempmonster.reference_id, path );

				if( prefab != null )
					prefabList.Add( tempmonster.reference_id, prefab );
			}

			if( !prefabList.ContainsKey( tempmonster.reference_id ) )
				continue;
			CreateMonster( tempmonster, prefabList [tempmonster.reference_id] );
		}
	}

	/// <summary>
	/// Creates a pool of make_count deactivated instances for one monster type and registers its
	/// queue. It returns false for monsterType 2, for a reference_id that already has a queue, or
	/// when the prefab cannot be loaded (logged, with Debug.Break). Because of the existing-queue
	/// check, this method never grows a pool; CreateMonster and Fetch do.
	/// </summary>
	bool CreatePool_FieldMonster_Secter(TableDataWorldMonster monster, int make_count = 3)
    {
		if (monster.monsterType == 2)
			return false;

		if( dic_MonstersPool.ContainsKey( (uint)monster.reference_id ) == true )
			return false;

		string path = monster.prefabName;

		GameObject prefab = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_MONSTER, monster.reference_id, path );
		if( prefab == null )
		{
			LogMgr.LogError( LogEnum.Default, "[WorldMap_FieldManager : CreatePool_FieldMonster] Not Found Prefab {0}", path );
            Debug.Break( );
			return false;
		}

		// Instances are grouped under a child of the root named "Pool_" plus localizeName, so
		// types that share a localizeName share one group; the new object only becomes that group
		// when no such child exists yet.
		GameObject 	parentPool = new GameObject();
		Transform tempParent = myTransform.Find(string.Format("Pool_{0}", monster.localizeName));
		if(tempParent == null)
		{
			parentPool.transform.parent = myTransform;
			parentPool.name = string.Format( "Pool_{0}", monster.localizeName );
		}

		//최대 개수만큼 Pooling 들을 생성해줍니다.
		Queue<WorldMap_Monster_Controller> new_monster = new Queue<WorldMap_Monster_Controller>();
		for( int i = 0; i < make_count; i++ )
		{
			GameObject spawnObj = GameObject.Instantiate( prefab ) as GameObject;
			if( spawnObj == null )
			{
				LogMgr.LogWarning( LogEnum.Default, "[WorldMap_FieldManager : CreatePool_FieldMonster] Not Found Prefab Model. {0}", string.Format( path, monster.prefabName ) );
				Debug.Break( );
			}

			// A materialname of "0" keeps the prefab's materials; any other value replaces only
			// the first slot on the first SkinnedMeshRenderer found in the children. The array
			// must be assigned back, because Renderer.materials returns a copy.
			if (monster.materialname.Equals("0") == false)
			{
				SkinnedMeshRenderer render = spawnObj.GetComponentInChildren<SkinnedMeshRenderer>();
				Material[] materials = render.materials;
				materials [0] = AssetBundleManager.instance.Load( monster.materialname ) as Material;
				render.materials = materials;
			}

			// Names follow "index_prefabName", for example "0_Wolf", "1_Wolf", "2_Wolf" for three
			// copies.
			spawnObj.name = string.Format( "{0}_{1}", i.ToString(), monster.prefabName );
			if(tempParent != null)
				spawnObj.transform.parent = tempParent;
			else
				spawnObj.transform.parent = parentPool.transform;

			WorldMap_Monster_Controller control = spawnObj.GetComponent<WorldMap_Monster_Controller>();
			if( control == null )
			{
				LogMgr.LogWarning( LogEnum.Default, "[WorldMap_FieldManager : CreatePool_FieldMonster] Not Found WorldMap_Monster_Controller. name : {0}", monster.prefabName );
				continue;
			}
			else if( control != null )
			{
				// The normal attack id and the three skill ids come from the table row; skill ids
				// are converted with Convert.ToInt32 before being registered on the controller.
				control.SetMonterNormalAttack( monster.normalattackid );
				int _skillID = System.Convert.ToInt32( monster.skillid1 );
				control.SetMonsterSkill( _skillID );

				_skillID = System.Convert.ToInt32( monster.skillid2 );
				control.SetMonsterSkill( _skillID );

				_skillID = System.Convert.ToInt32( monster.skillid3 );
				control.SetMonsterSkill( _skillID );

				control.grabDistance = monster.grabDistance;
			}

			// 넉백
			control.m_KnockBackIs = monster.resistRate_knockback == 0 ? 1 : 0;
			// 넉다운
			control.m_KnockOutIs = monster.resistRate_knockout == 0 ? 1 : 0;
			// 넉에어
			control.m_KnockAirIs = monster.resistRate_knockair == 0 ? 1 : 0;

			// lookTargetID 0 means no look target; the hit handlers set it to the first attacker
			// only while it is still 0. The knock flags above are 1 exactly when the matching
			// resist rate is 0.
			control.lookTargetID = 0;

			// exceptionType values other than 0, 1 and 2 leave the monsterType the prefab was
			// built with.
			switch( monster.exceptionType )
			{
				case 0:
					control.monsterType = e_MonsterType.NORMAL;
					break;
				case 1:
					control.monsterType = e_MonsterType.GUARDIAN;
					break;
				case 2:
					control.monsterType = e_MonsterType.BONGINSEOK;
					break;
			}

			// noMove is written only when movable is 1; any other value keeps the prefab's value
			// rather than resetting it.
			if( monster.movable == 1 )
			{
				//이동가능여부
				control.noMove = monster.movable;
			}

			// Animation rates are capped at 2, so a movespeed of 3.5 plays at 2 while 1.2 plays at
			// 1.2; attack speed is capped the same way below.
			if( monster.movespeed > 2f )
			{
				control.animSpeed_walk = 2f;
			}
			else
			{
				control.animSpeed_walk = monster.movespeed;
			}

			if( monster.attackspeed > 2f )
			{
				control.animSpeed_attack = 2f;
			}
			else
			{
				control.animSpeed_attack = monster.attackspeed;
			}

			// Instances are deactivated before they are queued, so pooled monsters stay invisible
			// until Fetch activates them.
			spawnObj.SetActive( false );
			new_monster.Enqueue( control );
		}
		//각 몬스터 정보와 매칭시켜줍니다.
		dic_MonstersPool.Add( (uint)monster.reference_id, new_monster );

		return true;
	}

	/// <summary>
	/// Adds a single deactivated instance to a type's pool, creating the queue if needed; it
	/// accepts an already loaded prefab and loads one only when none is given. It returns false,
	/// without queuing anything, when the prefab cannot be loaded or the instance has no
	/// WorldMap_Monster_Controller.
	/// </summary>
	public bool CreateMonster( TableDataWorldMonster monster, GameObject prefab = null )
	{
		// The queue is registered before the prefab check, so it exists from here on even if the
		// load below fails; after that, CreatePool_FieldMonster_Secter refuses the type and Fetch
		// instantiates on demand.
		if( !dic_MonstersPool.ContainsKey( (uint)monster.reference_id ) )
		{
			dic_MonstersPool.Add( (uint)monster.reference_id, new Queue<WorldMap_Monster_Controller>( ) );
		}

		string path = monster.prefabName;

		if( prefab == null)
			prefab = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_MONSTER, monster.reference_id, path );

		if( prefab == null )
		{
			LogMgr.LogError( LogEnum.Default, "[WorldMap_MonsterManager : CreateMonster] Not Found Prefab {0}", path );
            Debug.Break( );
			return false;
		}

		GameObject 	parentPool = new GameObject();
		Transform tempParent = myTransform.Find(string.Format("Pool_{0}", monster.localizeName));
		if(tempParent == null)
		{
			parentPool.transform.parent = myTransform;
			parentPool.name = string.Format( "Pool_{0}", monster.localizeName );
		}

		{
			GameObject spawnObj = GameObject.Instantiate( prefab ) as GameObject;
			if( spawnObj == null )
			{
				LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : CreateMonster] Not Found Prefab Model. {0}", string.Format( path, monster.prefabName ) );
				Debug.Break( );
			}

            if (monster.materialname.Equals("0") == false)
            {
                SkinnedMeshRenderer render = spawnObj.GetComponentInChildren<SkinnedMeshRenderer>();
                Material[] materials = render.materials;
                materials[0] = AssetBundleManager.instance.Load(monster.materialname) as Material;
                render.materials = materials;
            }
			// The name prefix is the queue length before this instance is added, so successive
			// calls name instances 0_, 1_, 2_ and so on.
			spawnObj.name = string.Format( "{0}_{1}", dic_MonstersPool [(uint)monster.reference_id].Count.ToString(), monster.prefabName );
			if(tempParent != null)
				spawnObj.transform.parent = tempParent;
			else 
				spawnObj.transform.parent = parentPool.transform;

			WorldMap_Monster_Controller control = spawnObj.GetComponent<WorldMap_Monster_Controller>();
			if( control == null )
			{
				LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : CreateMonster] Not Found WorldMap_Monster_Controller. name : {0}", monster.prefabName );
				return false;
			}
			else if( control != null )
			{
				control.SetMonterNormalAttack( monster.normalattackid );
				int _skillID = System.Convert.ToInt32( monster.skillid1 );
				control.SetMonsterSkill( _skillID );

				_skillID = System.Convert.ToInt32( monster.skillid2 );
				control.SetMonsterSkill( _skillID );

				_skillID = System.Convert.ToInt32( monster.skillid3 );
				control.SetMonsterSkill( _skillID );

				control.grabDistance = monster.grabDistance;
			}

			// 넉백
			control.m_KnockBackIs = monster.resistRate_knockback == 0 ? 1 : 0;
			// 넉다운
			control.m_KnockOutIs = monster.resistRate_knockout == 0 ? 1 : 0;
			// 넉에어
			control.m_KnockAirIs = monster.resistRate_knockair == 0 ? 1 : 0;

			control.lookTargetID = 0;

			switch( monster.exceptionType )
			{
				case 0:
					control.monsterType = e_MonsterType.NORMAL;
					break;
				case 1:
					control.monsterType = e_MonsterType.GUARDIAN;
					break;
				case 2:
					control.monsterType = e_MonsterType.BONGINSEOK;
					break;
			}

			if( monster.movable == 1 )
			{
				//이동가능여부
				control.noMove = monster.movable;
			}

			if( monster.movespeed > 2f )
			{
				control.animSpeed_walk = 2f;
			}
			else
			{
				control.animSpeed_walk = monster.movespeed;
			}

			if( monster.attackspeed > 2f )
			{
				control.animSpeed_attack = 2f;
			}
			else
			{
				control.animSpeed_attack = monster.attackspeed;
			}

			spawnObj.SetActive( false );
			// The instance joins the existing queue for its reference_id, after any instances
			// already pooled.
			dic_MonstersPool [(uint)monster.reference_id].Enqueue( control );
		}

		return true;
	}

    #endregion

    #region 던전 이펙트 처리

    /// <summary>
    /// 이펙트 표시 여부 true = on, false = off
    /// </summary>
    bool IsEffectVisible( )
    {
		// Only effect draw type 3 counts as visible; every other option value hides these dungeon
		// effects.
		switch (GameOption.instance.GetEffectDrawType( ))
		{
			case 3:
				return true;
		}

		return false;
    }

	// 레이드 보스 선행 이펙트 출력
	public void FirstLoadEffect_RaidBoss( int _monster_id )
	{
		// Both effects are fetched at (0, 10000, 0). The table effect name is the last segment of
		// fx_appear_path split on '/', so "fx/boss/appear_a" gives "appear_a".
		if( IsEffectVisible( ) )
		{
			// 보스가 등장하는 곳에 스폰 이펙트 표시용
			EffectManager.instance.Fetch( EffectType.RAID_PIG_APPEAR_POINT, new Vector3( 0.0f, 10000f, 0.0f ), Quaternion.identity, true );
			// 보스 몬스터에 지정된 이펙트 사용
			TableDataWorldMonster tempData = TableManager.instance.tableDataWorldMonster.GetData( _monster_id );
			if( tempData != null )
			{
				string[] effPath = tempData.fx_appear_path.Split( '/' );

				EffectManager.instance.Fetch( effPath [effPath.Length - 1], Vector3.up * 10000f, Quaternion.identity, true );
			}
		}
	}

	#endregion

	#region 몬스터 생성/객체화

	public void TestMMMMM( int _monsterId )
	{
		// Dictionary.Add throws ArgumentException when this id already has a queue.
		dic_MonstersPool.Add( (uint)_monsterId, new Queue<WorldMap_Monster_Controller>( ) );
	}

	/// <summary>
	/// Turns a pooled or newly built instance into an active monster. It makes a one-instance pool
	/// if the type has none, dequeues an instance (or instantiates one when the queue is empty),
	/// activates it, applies position, rotation, HP, shield, speed and table settings, registers
	/// the nickname, and finally adds it to dic_ActivateMonsters under objectid. It returns null
	/// when the pool cannot be made or the table row is missing.
	/// </summary>
	public WorldMap_Monster_Controller Fetch( uint objectid, TableDataWorldMonster tempmonster,
		uint zenid, Vector3 pos, Quaternion rot, float moveSpeed, uint hp, uint maxhp, uint shieldHp, uint shieldMaxHp, bool isDungeon = false, bool isRandomBoss = false )
	{
		// The pool is selected by the row's reference_id, the same key
		// CreatePool_FieldMonster_Secter and CreateMonster use.
		uint monsterId = (uint)tempmonster.reference_id;
		if( !dic_MonstersPool.ContainsKey( (uint)monsterId ) )
		{
			// When no pool exists, one instance is created here, for random bosses as well as
			// others, and it is then dequeued just below.
			int _maked = 1;
			if (isRandomBoss) _maked = 1;
			if (!CreatePool_FieldMonster_Secter(tempmonster,_maked))
				return null;
		}

		Queue<WorldMap_Monster_Controller> poolqueue = dic_MonstersPool [monsterId];

		WorldMap_Monster_Controller result = null;
		TableDataWorldMonster tableData = TableManager.instance.tableDataWorldMonster.GetData((int)monsterId);

		if( tableData == null )
			return result;

		// With an empty queue, a new copy is instantiated and placed under the type's "Pool_"
		// group. A trap controller component is preferred over the plain one, and the attack and
		// skills are set here; the capped animation speeds from the pool path are not applied to
		// this copy.
		if( poolqueue.Count <= 0 )
		{
			Transform tempParent = myTransform.Find(string.Format("Pool_{0}", tableData.localizeName));

			string path = tableData.prefabName;

			GameObject prefab = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_MONSTER, tableData.reference_id, path );

			if( prefab )
			{
				GameObject tempobj = GameObject.Instantiate( prefab ) as GameObject;
				if( tableData.materialname.Equals("0") == false)
				{
					SkinnedMeshRenderer render = tempobj.GetComponentInChildren<SkinnedMeshRenderer>();
					Material[] materials = render.materials;
					materials[0] = AssetBundleManager.instance.Load(tableData.materialname) as Material;
					render.materials = materials;
				}

				// If no group child was found, tempParent is null and the object stays at the
				// scene root.
				tempobj.transform.parent = tempParent;

				result = tempobj.GetComponent<WorldMap_Monster_Trap_Controller>( );

				if( result == null )
					result = tempobj.GetComponent<WorldMap_Monster_Controller>( );

				result.SetMonterNormalAttack( tableData.normalattackid );
				int _skillID = System.Convert.ToInt32( tableData.skillid1 );
				result.SetMonsterSkill( _skillID );

				_skillID = System.Convert.ToInt32( tableData.skillid2 );
				result.SetMonsterSkill( _skillID );

				_skillID = System.Convert.ToInt32( tableData.skillid3 );
				result.SetMonsterSkill( _skillID );
			}
		}
		else
			result = poolqueue.Dequeue( );

		// The object is switched on before its transform and data are set, so Update's distance
		// check can hide it again on the next frame.
		if( result != null )
			result.gameObject.SetActive( true );

		result.zenID = zenid;
		result.objectID = objectid;
		result.transform.position = GlobalUtil.GetWorldPosition( pos );
		result.transform.rotation = rot;
		// The uint HP and shield values are cast to int before being stored.
		result.unitData.SetUnitHP( ( int )hp, ( int )maxhp );
		result.UpdateMaxHP( ( int )maxhp );
		result.unitData.SetUnitRechargeShieldHP( ( int )shieldHp, ( int )shieldMaxHp );
		result.m_WalkSpeed = moveSpeed;

		result.lookTargetID = 0;
		result.grabDistance = tableData.grabDistance;
		result.SetEnableBackHold( tableData.movable );
		result.Activate( );

		result.name = string.Format( "{0}_{1}", objectid, tableData.reference_id );

		CharacterStatus myPlayerData = NetworkData.UserInfo.instance.Character;

		// Monsters whose immuneRate equals 10000 get no nickname entry. The level shown is the
		// player's level minus the monster's, so a level 30 player against a level 25 monster
		// passes 5.
		if (tableData.immuneRate != 10000)
		{
			WorldMap_FieldManager.instance.nickNameMgr.RegisterMonsterNickInfo( objectid, result.transform, CommonMethod.GetLocalText(tableData.localizeName),
																				myPlayerData.Level - tableData.level, tableData );
		}

		// Non-trap monsters reset their child CheckCollider's count so it starts fresh for this
		// spawn.
		CheckCollider check = result.GetComponentInChildren<CheckCollider>( );
		if( check != null )
		{
			//코루틴 체크
			if( result.isTrap == false )
				check.CheckCountReset( result );
		}

		TableDataWorldMonster nextmonster = TableManager.instance.tableDataWorldMonster.GetData((int)monsterId);
		if (nextmonster != null)
		{
			// The knock flags are re-applied because an instance built on the empty-queue path
			// above never got them; each flag is 1 exactly when its resist rate is 0.
			result.m_KnockBackIs = nextmonster.resistRate_knockback == 0 ? 1 : 0;
			result.m_KnockOutIs = nextmonster.resistRate_knockout == 0 ? 1 : 0;
			result.m_KnockAirIs = nextmonster.resistRate_knockair == 0 ? 1 : 0;
			result.m_WalkSpeed = moveSpeed;

			// Traps are armed with their table row through the trap controller; the cast is
			// null-checked because isTrap and the component type are separate values.
			if( result.isTrap )
			{
				WorldMap_Monster_Trap_Controller trap = (result as WorldMap_Monster_Trap_Controller);
				if(trap != null)
					trap.ActiveTrap( nextmonster );
			}
		}

		// Guardians additionally enter HOLD_START as soon as they spawn.
		switch( tableData.exceptionType )
		{
			case 0:
				result.monsterType = e_MonsterType.NORMAL;
				break;
			case 1:
				result.monsterType = e_MonsterType.GUARDIAN;
				result.state.ChangeState( E_MonsterState.HOLD_START );
				break;
			case 2:
				result.monsterType = e_MonsterType.BONGINSEOK;
				break;
		}

		if( tableData.movable == 1 )
		{
			result.noMove = tableData.movable;
		}

		// Dictionary.Add throws if objectid is already active; ActivateMonsters_Pool checks for
		// this before calling Fetch.
		dic_ActivateMonsters.Add( objectid, result );

		// This runs after the Add because IsBossMonster finds the controller through
		// dic_ActivateMonsters. Class 4 gives UnitDataType.BOSS and other classes MONSTER; traps
		// are forced to TRAP with unit type MONSTER.
		if( result.isTrap == false )
		{
			result.monsterClass = IsBossMonster( objectid );
			result.unitData.unitType = ( result.monsterClass == 4 ) ? UnitDataType.BOSS : UnitDataType.MONSTER;
		}
		else
		{
			result.monsterType = e_MonsterType.TRAP;
			result.unitData.unitType = UnitDataType.MONSTER;
		}

		return result;
	}

	#endregion

	#region 몬스터 이벤트

	public WorldMap_Monster_Controller GetMonsterController(uint _id)
    {
        // Returns null for an inactive id, which the callers below use as their not-found check.
        if (!dic_ActivateMonsters.ContainsKey(_id))
            return null;

		return dic_ActivateMonsters[_id];
    }

	/// <summary>
	/// Spawn-packet handler. It resolves zenID the same way GetMonsterID does, marks the spawn as a
	/// random boss when it resolved through the region table, ignores duplicates, and calls Fetch.
	/// Afterwards it sets the unit type from the monster class and the attack animation speed from
	/// the packet, without the cap of 2 used when pools are built.
	/// </summary>
	public void ActivateMonsters_Pool( CSPACKET_OBJINFO_MONSTER objInfo, bool isDungeon = false )
	{
		uint zenid = objInfo.zenID;
		uint objectid = objInfo.objectID;

		// random boss 일 경우 zenid는 random boss region 번호.
		int _monsterid = 0;
		bool isRandomBoss = false;

		TableDataWorldMapRP _data = TableManager.instance.tableDataWorldMapRP.GetData( (int)zenid);
		if( _data == null )
		{
			TableDataRandomBossRegion regionData = TableManager.instance.tableDataRandomBossRegion.GetData( (int)zenid);
			if( regionData == null )
			{
				// An id that is in neither the spawn table nor the random boss region table is
				// dropped without logging.
				return;
			}

			_monsterid = regionData.boss_id;
			isRandomBoss = true;
		}
		else
			_monsterid = _data.monsterID;

		if (_monsterid == 0)
		{
			LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : ActivateMonsters_Pool] _monsterid == 0 ????? {0}", zenid );
			return;
		}

		TableDataWorldMonster tempmonster = TableManager.instance.tableDataWorldMonster.GetData(_monsterid);
		if(tempmonster == null)
			return;
		
		// Returning here also keeps Dictionary.Add inside Fetch from throwing on an object id that
		// is already registered.
		if (dic_ActivateMonsters.ContainsKey(objectid))
		{
			//Monster 생성 패킷은 MonsterLog 패킷에서 자동으로 중복 생성 패킷이 전달이 될 수 있음
			return;
		}

		//유니트 생성
		WorldMap_Monster_Controller monster = Fetch(objInfo.objectID, tempmonster, objInfo.zenID, GlobalUtil.GetWorldPosition( objInfo.pos ), Quaternion.identity, objInfo.moveSpeed, objInfo.hp, objInfo.maxHp, objInfo.shieldHp, objInfo.shieldMaxHp, false, isRandomBoss );

		if( monster == null )
		{
			LogMgr.LogWarning( LogEnum.Default, "[WorldMap_FieldManager : Pool Fetch] Get Pool Monster Fail: {0}", tempmonster.prefabName );
			return;
		}

		UnitDataType battleType;
		
		//유니트 타입
		switch ( tempmonster.monsterclass )
		{
			// Classes 3 and 4 both become BOSS here, overriding Fetch, which treated only class 4
			// as a boss; a class 3 monster therefore leaves this method with unit type BOSS.
			case 3 :
			case 4 :
				battleType = UnitDataType.BOSS;
				break;
			default :
				battleType = UnitDataType.MONSTER;
				break;
		}

		monster.unitData.unitType = battleType;
		monster.animSpeed_attack = objInfo.attackSpeed;
	}

	/// <summary>
	/// Returns an active monster to its pool. A monster whose receiveDie is set is left registered
	/// and untouched. When GetMonsterID resolves its zenID to a positive id, the controller is
	/// deactivated and enqueued under that id; when it resolves to 0, the monster is only dropped
	/// from the active map and the nickname manager.
	/// </summary>
	public void ReleaseMonsters( uint _objectID, bool stopCoroutine = false )
	{
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		if (dic_ActivateMonsters[_objectID].receiveDie)
			return;

		int _monsterid = GetMonsterID((int)dic_ActivateMonsters[_objectID].zenID);

		if(_monsterid > 0)	
		{
			dic_ActivateMonsters[_objectID].Deactivate(stopCoroutine);
			dic_MonstersPool [(uint)_monsterid].Enqueue( dic_ActivateMonsters [_objectID] );
		}

		dic_ActivateMonsters.Remove( _objectID );
		WorldMap_FieldManager.instance.nickNameMgr.UnRegisterNickInfo( _objectID );
	}

	public void ReleaseAllMonster( )
	{
		// The keys are copied first because ReleaseMonsters removes entries, and removing from a
		// Dictionary while enumerating it throws InvalidOperationException.
		List<uint> keys = new List<uint>( );

		foreach( KeyValuePair<uint, WorldMap_Monster_Controller> monster in dic_ActivateMonsters )
		{
			keys.Add( monster.Key );
		}
		
		for( int i = 0; i < keys.Count; i++ )
		{
			// Monsters marked receiveDie are skipped inside ReleaseMonsters and remain active
			// after this loop.
			ReleaseMonsters( keys[i], false );
		}
Debug.LogWarning( "Release All Monster" );
	}

	public bool CheckMonster( uint _objectID )
	{
		// True only for object ids currently in the active map.
		if( dic_ActivateMonsters.ContainsKey( _objectID ) )
			return true;

		return false;
	}

	public void ClearAllPacket( uint _objectID )
	{
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		// Only forwards to the controller; inactive ids are ignored.
		dic_ActivateMonsters[_objectID].ClearAllPacket( );
	}

	/// <summary>
	/// Returns the transform of the nearest living active monster of the given monster id, or null.
	/// Only monsters whose zenID has a spawn-table row are considered, so random bosses resolved
	/// through the region table are never returned, and the starting distance of 99999 excludes
	/// anything farther away.
	/// </summary>
	public Transform GetQuestMonster( int _monsterID )
	{
		Transform monster = null;
		TableDataWorldMapRP tableData = null;
		List<WorldMap_Monster_Controller> monList = new List<WorldMap_Monster_Controller>();

		foreach( KeyValuePair<uint, WorldMap_Monster_Controller> _monster in dic_ActivateMonsters )
		{
			tableData = TableManager.instance.tableDataWorldMapRP.GetData((int)_monster.Value.zenID);
			if (tableData == null)
				continue;

			if( _monsterID == tableData.monsterID )
				monList.Add(_monster.Value );
		}

		//플레이어 기준 가까운 방향으로 맵아이콘 출력
		float minDist = 99999f;
		float tempDist = 0;

		Vector3 playerPos = WorldMap_FieldManager.instance.GetLocalPlayerPosition();
		for (int i = 0; i < monList.Count; i++)
		{
			if( monList [i].IsObjectDie( ) )
				continue;

			tempDist = Vector3.Distance( monList [i].transform.position, playerPos);
			if (minDist > tempDist)
			{
				minDist = tempDist;
				monster = monList [i].transform;
			}
		}

		return monster;
	}

	/// <summary>
	/// Forces a death: zeroes the monster HP bar if it is showing this object, enters DIE, sets
	/// receiveDie once and calls Die(false). Unlike DieMonster, it still proceeds when receiveDie
	/// is already set.
	/// </summary>
	public void SetMonsterDie( uint _objectID )
	{
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		int maxHp = dic_ActivateMonsters [_objectID].unitData.maxHp;
		int monsterClass = dic_ActivateMonsters [_objectID].monsterClass;

		// 몬스터 체력바 표시중이고 죽인 몬스터 체력바 오브젝트id와 같다.
		if( UI_MonsterInfo_MMO.instance != null && UI_MonsterInfo_MMO.instance.CheckObjectID( _objectID ) )
		{
			UI_MonsterInfo_MMO.instance.SetHp( 0, 0, maxHp, monsterClass, _objectID, true, false );
		}

		dic_ActivateMonsters [_objectID].state.ChangeState( E_MonsterState.DIE );

		if( !dic_ActivateMonsters [_objectID].receiveDie )
			dic_ActivateMonsters [_objectID].ReceiveDie( );

		dic_ActivateMonsters [_objectID].Die( false );
	}

	/// <summary>
	/// Death-packet handler. The HP bar is zeroed first; a repeated packet for a monster already
	/// marked receiveDie is then logged and ignored. Otherwise receiveDie is set, and for a class 4
	/// monster with visible effects the table's die effect is played at its skillEffectParent.
	/// </summary>
	public void DieMonster( WorldMap_SM_Protocol _protocol, uint _objectID )
	{
		if (!dic_ActivateMonsters.ContainsKey(_objectID))
			return;

		WorldMap_Monster_Controller monCtrl = dic_ActivateMonsters[_objectID];

		if (UI_MonsterInfo_MMO.instance != null && UI_MonsterInfo_MMO.instance.CheckObjectID(_objectID))
		{
			int maxHp = monCtrl.unitData.maxHp;
			int monsterClass = monCtrl.monsterClass;
			UI_MonsterInfo_MMO.instance.SetHp( 0, 0, maxHp, monsterClass, _objectID, true, false );
		}

		if ( monCtrl.receiveDie )
        {
			LogMgr.LogWarning(LogEnum.Default, "[Packet DieMonster]] DieMonster() Func In - receiveDie = true / stateCur = {0} / HP = {1}", monCtrl.state.curState, monCtrl.unitData.hp);
			return;
        }

		monCtrl.ReceiveDie( );

		if( IsBossMonster( _objectID ) == 4 )
        {
			WorldMap_Monster_Controller boss = GetMonsterController( _objectID );
			if( boss != null && boss.IsEffectVisible() == true )
			{
				//지정된 이펙트 충돌체에 터져라 더 큰이펙트 실행
				int monsterID = GetMonsterID( (int)boss.zenID );
				TableDataWorldMonster tableData = TableManager.instance.tableDataWorldMonster.GetData( monsterID );
				if ( tableData != null && boss.skillEffectParent != null)
				{					
					// The effect name is the last '/' segment of fx_die_path, as in
					// FirstLoadEffect_RaidBoss.
					string[] tempfx = tableData.fx_die_path.Split( '/' );
					EffectManager.instance.Fetch( tempfx [tempfx.Length - 1],boss.skillEffectParent.position, boss.skillEffectParent.rotation, true );
				}

			}
		}
	}

	/// <summary>
	/// Move-packet handler for visible monsters. While knocked, pulled, stunned or dead, or during
	/// a normal attack, the monster is put back to IDLE and this move is dropped. During a skill,
	/// the move is logged and dropped without a state change. Otherwise the monster chases toward
	/// the packet destination and turns to face it.
	/// </summary>
	public void MonsterMove( CSPACKET_MONMOVE moveInfo )
	{
		uint _objectID = moveInfo.objectID;
		byte _moveType = moveInfo.moveType;

		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		if( !dic_ActivateMonsters [_objectID].gameObject.activeSelf )
			return;

		WorldMap_MonsterState moveState = new WorldMap_MonsterState(  );
		WorldMap_Monster_State monsterState = dic_ActivateMonsters [_objectID].state;

		if( monsterState.curState == E_MonsterState.KNOCKOUT || monsterState.curState == E_MonsterState.KNOCKDOWN || monsterState.curState == E_MonsterState.KNOCKFLOATAIR ||
			monsterState.curState == E_MonsterState.PULLED || monsterState.curState == E_MonsterState.STUN || monsterState.curState == E_MonsterState.DIE )
		{
			dic_ActivateMonsters [_objectID].state.ChangeState( E_MonsterState.IDLE );
			return;
		}
		else if( monsterState.curState == E_MonsterState.BATTLE_ATTACK )
        {
			dic_ActivateMonsters[_objectID].state.ChangeState(E_MonsterState.IDLE);
			return;
		}
		else if ( monsterState.curState == E_MonsterState.BATTLE_SHORT_SKILL ||monsterState.curState == E_MonsterState.BATTLE_LONG_SKILL
			|| monsterState.curState == E_MonsterState.EXPANSION_SKILL_1 || monsterState.curState == E_MonsterState.EXPANSION_SKILL_2
			|| monsterState.curState == E_MonsterState.EXPANSION_SKILL_3 )
		{
			LogMgr.LogWarning( LogEnum.Default, "Monster ObjectID = {0} Impossible Move. Move Fail Time = {1} ", _objectID, System.DateTime.Now.ToString( "yyyy년 MM월 dd일 HH시 mm분 ss초" ) );
			return;
		}

		moveState.nextState = E_MonsterState.CHASE;
		moveState.targetObject = null;
		// Positions from the packet keep the monster's current height, so only x and z come from
		// the server.
		moveState.curPos = new Vector3( moveInfo.pos.x, dic_ActivateMonsters[_objectID].transform.position.y, moveInfo.pos.z );
		moveState.destnation = new Vector3( moveInfo.dest.x, dic_ActivateMonsters [_objectID].transform.position.y, moveInfo.dest.z );
		moveState.moveType = _moveType;
		dic_ActivateMonsters [_objectID].state.ChangeState( moveState );

		// The facing is measured from the monster's actual transform, not from the packet's pos,
		// and the rotation is skipped when the destination is directly at the monster.
		Vector3 myDir = moveState.destnation - dic_ActivateMonsters [_objectID].transform.position;
		myDir.y = 0;

		if( myDir != Vector3.zero )
        {
			Quaternion find_rot = Quaternion.LookRotation(myDir);
			find_rot.x = 0;
			find_rot.z = 0;
			dic_ActivateMonsters [_objectID].transform.rotation = find_rot;
		}	
	}

	public GameObject[] GetActivateMonster( )
	{
		// The array follows the dictionary's enumeration order and includes monsters that Update
		// has currently hidden.
		GameObject[] objList = new GameObject[dic_ActivateMonsters.Count];

		int i = 0;
		foreach( var Monster in dic_ActivateMonsters )
		{
			objList [i] = Monster.Value.gameObject;
			i++;
		}

		return objList;
	}

	/// <summary>
	/// Unlike ReleaseAllMonster, this also requeues monsters marked receiveDie, passes true to
	/// Deactivate, and does not unregister nicknames. The dictionary is cleared only after the
	/// loop, so nothing is removed during enumeration.
	/// </summary>
	public void MonsterAllClear( )
	{
		foreach( var Monster in dic_ActivateMonsters )
		{
			int _monsterid = GetMonsterID( ( int )Monster.Value.zenID );

			var Monsters = Monster.Value;
			Monsters.Deactivate( true );
			dic_MonstersPool[( uint )_monsterid].Enqueue( Monsters );
		}
		dic_ActivateMonsters.Clear( );
	}

	#endregion

	#region 몬스터 능력

	public void ApplyBuff( CSPACKET_BUFFINFO _info )
	{
		uint _objectID = _info.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		// Buffs are not added to a dead monster, although EndBuff below still reaches it.
		if( dic_ActivateMonsters [_objectID].IsDie )
			return;

		dic_ActivateMonsters[_objectID].buffState.AddBuff( _info, true );
	}

	public void EndBuff( CSPACKET_BUFFENDINFO _info )
	{
		uint _objectID = _info.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		dic_ActivateMonsters[_objectID].buffState.EndBuff( _info );
	}

	public void SetAbility( CSPACKET_OBJ_ABILITY _ability )
	{
		uint _objectID = _ability.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		// Both values are stored as sent, without the cap of 2 used when pools are built.
		dic_ActivateMonsters [_objectID].m_WalkSpeed = _ability.moveSpeed;
		dic_ActivateMonsters [_objectID].animSpeed_attack = _ability.attackSpeed;
	}

	/// <summary>
	/// Attack-order handler for a skill attack. A missing skill row is logged and dropped; traps go
	/// straight to TrapAttackStart; other monsters act only when PossibleAttackState allows it. The
	/// attack type is the skill's rangeType plus one cast to the enum, so rangeType 0 gives value
	/// 1. The next state comes from GetNextMonsterState, with a destination at the packet's newPos
	/// kept at the monster's height.
	/// </summary>
	public void SetAttack_New(Receive_SkillAttack attInfo )
    {
		uint _objectID = attInfo.info.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
		{
			LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : SetAttack_New] Owner Monster Nothing. ObjectID = {0}", _objectID );
			return;
		}

		WorldMap_Monster_Controller ownerMonster = GetMonsterController( _objectID );
		WorldMap_MonsterState changeState = new WorldMap_MonsterState();

		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData((int)attInfo.info.skillID);
		if (skillInfo == null)
        {
			LogMgr.LogError( LogEnum.Default, string.Format("Table Data Is Null. Table Name : BaseInfo_Skill. ID = {0}", attInfo.info.skillID) );
			return;
        }

		if( dic_ActivateMonsters [_objectID].monsterType == e_MonsterType.TRAP )
		{
			dic_ActivateMonsters [_objectID].TrapAttackStart( attInfo );
			return;
		}

		if( !dic_ActivateMonsters [_objectID].PossibleAttackState( ) )
			return;

		ownerMonster.battleAttribute.attackType = (E_Monster_Attack_Type)(skillInfo.rangeType + 1);

		changeState.nextState = GetNextMonsterState( skillInfo );
		changeState.targetObject = null;
		changeState.curPos = ownerMonster.transform.position;
		changeState.destnation = new Vector3( attInfo.info.newPos.x, ownerMonster.transform.position.y, attInfo.info.newPos.z );
		changeState.skillID = attInfo.info.skillID;
		ownerMonster.attackSkillID = changeState.skillID;
		

		ownerMonster.state.ChangeState( changeState );
    }

	/// <summary>
	/// Same flow as the Receive_SkillAttack overload, but without the missing-row log or the trap
	/// branch.
	/// </summary>
	public void SetAttack_New(Receive_SkillException attInfo )
	{
		uint _objectID = attInfo.info.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
		{
			LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : SetAttack_New] Owner Monster Nothing" );
			return;
		}

		WorldMap_Monster_Controller ownerMonster = GetMonsterController( _objectID );
		WorldMap_MonsterState changeState = new WorldMap_MonsterState();

		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData( (int)attInfo.info.skillID );

		if( !dic_ActivateMonsters [_objectID].PossibleAttackState( ) )
			return;

		ownerMonster.battleAttribute.attackType = (E_Monster_Attack_Type)(skillInfo.rangeType + 1);

		changeState.nextState = GetNextMonsterState( skillInfo );
		changeState.targetObject = null;
		changeState.curPos = ownerMonster.transform.position;
		changeState.destnation = new Vector3( attInfo.info.newPos.x, ownerMonster.transform.position.y, attInfo.info.newPos.z );
		changeState.skillID = attInfo.info.skillID;
		ownerMonster.attackSkillID = changeState.skillID;

		ownerMonster.state.ChangeState( changeState );
	}

	/// <summary>
	/// Archer normal-attack handler. It is ignored during skill states and while the monster is
	/// held from behind, knocked or dead. Otherwise it sets a long-range attack type, enters
	/// BATTLE_ATTACK toward the packet's curPos, and then turns to the target player. The state
	/// change happens even when that player cannot be found.
	/// </summary>
	public void SetArrowAttack( Receive_Archer_NormalAttack attInfo )
    {
		uint _objectID = attInfo.info.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
		{
			LogMgr.LogWarning( LogEnum.Default, "SKILL PASS NUMBER 0" );
			return;
		}

		WorldMap_MonsterState changeState = new WorldMap_MonsterState();
      
		if( dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.BATTLE_LONG_SKILL || dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.BATTLE_SHORT_SKILL
			|| dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.EXPANSION_SKILL_1 || dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.EXPANSION_SKILL_2
			|| dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.EXPANSION_SKILL_3 )
        {
			LogMgr.LogWarning( LogEnum.Default, "SKILL PASS NUMBER 1. Current State = {0}", dic_ActivateMonsters [_objectID].state.curState );
			return;
        }

		if( dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.BACKHOLD || dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.KNOCKOUT ||
			dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.KNOCKDOWN || dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.KNOCKFLOATAIR ||
			dic_ActivateMonsters [_objectID].state.curState == E_MonsterState.DIE )
        {
			LogMgr.LogWarning( LogEnum.Default, "SKILL PASS NUMBER 2. Current State = {0}", dic_ActivateMonsters [_objectID].state.curState );
			return;
        }

		dic_ActivateMonsters [_objectID].state.battleAttribute.attackType = E_Monster_Attack_Type.Long;

		changeState.nextState = E_MonsterState.BATTLE_ATTACK;
		changeState.targetObject = null;
		changeState.curPos = dic_ActivateMonsters[_objectID].transform.position;
		changeState.destnation = new Vector3( attInfo.info.curPos.x, dic_ActivateMonsters [_objectID].transform.position.y, attInfo.info.curPos.z );
		changeState.skillID = attInfo.info.skillID;

		dic_ActivateMonsters [_objectID].state.ChangeState( changeState );

		Transform targetPlayerTransform = WorldMap_FieldManager.instance.GetPlayer( attInfo.info.targetID );
		if( targetPlayerTransform == null )
		{
			LogMgr.LogWarning( LogEnum.Default, "Not Found Target Player" );
			return;
		}

		dic_ActivateMonsters [_objectID].LookAttackTarget( targetPlayerTransform );		
    }

	public Transform GetMonster( uint _objectID )
	{
		// Same lookup as GetMonsterTransform.
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return null;

		return dic_ActivateMonsters [_objectID].transform;
	}

	/// <summary>
	/// Finds the nearest living active monster within 999 units of the local player, hidden ones
	/// included. When none qualifies, minID stays 0 and the ContainsKey check usually returns null.
	/// </summary>
	public Transform GetMonster()
    {
		Transform playerTransform = WorldMap_FieldManager.instance.GetLocalPlayerController().transform;
		uint minID = 0;
		float minDistance = 999f;

		foreach (var iter in dic_ActivateMonsters)
        {
			if (iter.Value.IsDie)
				continue;

			float checkDistance = Vector3.Distance(playerTransform.position, iter.Value.transform.position);
			if (checkDistance < minDistance)
            {
                minDistance = checkDistance;
                minID = iter.Key;
            }
		}

		if (!dic_ActivateMonsters.ContainsKey(minID))
			return null;

		return dic_ActivateMonsters[minID].transform;
	}

	/// <summary>
	/// Applies one hit to a single monster and reports whether this was the last hit of the
	/// sequence; for example, curHit 2 with maxHit 3 returns false and curHit 3 returns true. The
	/// same result is returned when the monster is missing, hidden or dead, in which case no hit is
	/// applied. The first attacker becomes the look target, and the hit sound plays whether or not
	/// _isLocal is set.
	/// </summary>
	public bool MonsterTargetAttack( uint _attackerID, uint _objectID, int _skillID, int _curHit, int _maxHit, int _damageType, int _damage, uint _hp, bool _isLocal, List<int> _elementDamage )
	{
		if( _objectID == 0 )
		{
			if( _curHit >= _maxHit )
				return true;

			return false;
		}

		WorldMap_Monster_Controller monsterCtrl =  GetMonsterController(_objectID);
		if ( monsterCtrl == null )
        {
			if( _curHit >= _maxHit )
				return true;

			return false;
		}

        if (!monsterCtrl.gameObject.activeSelf)
        {
			if( _curHit >= _maxHit )
				return true;

			return false;
		}

        if ( monsterCtrl.state.curState != E_MonsterState.DIE )
        {
			if (monsterCtrl.lookTargetID == 0)
				monsterCtrl.lookTargetID = _attackerID;

			Transform playerTransform = WorldMap_FieldManager.instance.GetPlayer(_attackerID);
			monsterCtrl.Hit( playerTransform, _attackerID , _damageType, _damage, _hp, _maxHit, _elementDamage, true );
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0);
		}

		if( _curHit >= _maxHit )
			return true;

		return false;
	}

	/// <summary>
	/// Applies a normal attack to every listed target, skipping ids that are missing, hidden or
	/// have unit type GUARDIAN. Hits with a knock action go to KnockDownHit, except on bosses,
	/// while plain hits use Hit. A single hit sound plays when any target is still alive afterwards
	/// and the attack is local. The return value only compares curHit with maxHit.
	/// </summary>
	public bool MonstersNormalAttackHit( Receive_NormalStruck _hitInfos, int _skillID, int _curHit, int _maxHit, bool _isLocal )
	{
		if( _hitInfos == null )
			return false;

		uint targetObjectID = 0;

		bool isSound = false;

		Transform playerTransform = WorldMap_FieldManager.instance.GetPlayer( _hitInfos.attackerID );

		for( int i = 0; i < _hitInfos.lst_Hit.Count; i++ )
		{
			targetObjectID = _hitInfos.lst_Hit[i].objectID;
			if( !dic_ActivateMonsters.ContainsKey( targetObjectID ) )
				continue;

            if (!dic_ActivateMonsters [targetObjectID].gameObject.activeSelf)
                continue;

			if( dic_ActivateMonsters [targetObjectID].unitData.unitType == UnitDataType.GUARDIAN )
				continue;

			if (dic_ActivateMonsters[targetObjectID].state.curState != E_MonsterState.DIE && dic_ActivateMonsters[targetObjectID].lookTargetID == 0)
				dic_ActivateMonsters[targetObjectID].lookTargetID = _hitInfos.attackerID;

			if( _hitInfos.lst_Hit[i].actionType != 0 )
			{
				if( dic_ActivateMonsters [targetObjectID].unitData.unitType == UnitDataType.BOSS )
                {
					// A boss hit with a knock action takes a plain hit without the knock.
					dic_ActivateMonsters [targetObjectID].Hit( playerTransform, _hitInfos.attackerID,
															_hitInfos.lst_Hit[i].damageType, _hitInfos.lst_Hit[i].damage,
															_hitInfos.lst_Hit[i].hp, _maxHit,
															_hitInfos.lst_Hit[i].lstElementDamage, i.Equals(0) );
                }
                else
                {
					dic_ActivateMonsters [targetObjectID].KnockDownHit( playerTransform, _hitInfos.attackerID, _hitInfos.lst_Hit[i].newPos, 
																		_hitInfos.lst_Hit[i].damageType, _hitInfos.lst_Hit[i].damage, 
																		_hitInfos.lst_Hit[i].hp, _maxHit, _hitInfos.lst_Hit[i].actionType, _hitInfos.lst_Hit[i].lstElementDamage );
                }
			}
			else
            {
				bool isCorrection = false;

				// Only the first entry of the packet is hit with correction set to true; every
				// later target gets false.
				if (i.Equals(0))
	            {
					isCorrection = true;
				}
				else
                {
		            isCorrection = false;
	            }

                dic_ActivateMonsters[targetObjectID].Hit( playerTransform, _hitInfos.attackerID, 
														_hitInfos.lst_Hit[i].damageType, _hitInfos.lst_Hit[i].damage, 
														_hitInfos.lst_Hit[i].hp, _maxHit, 
														_hitInfos.lst_Hit[i].lstElementDamage, isCorrection);
            }

            if ( dic_ActivateMonsters [targetObjectID].state.curState != E_MonsterState.DIE )
            {
				isSound = true;
			}
		}

		if( isSound && _isLocal )
		{
			SoundManager.instance.PlaySFX( SoundManager.instance.LoadFromGroup( "Hit" ), 0 );
		}
		
		if( _curHit >= _maxHit )
			return true;

		return false;
	}

	/// <summary>
	/// Applies skill hits like MonstersNormalAttackHit, with these differences: bosses also receive
	/// KnockDownHit when the action is non-zero, the look target is set only on plain hits, and
	/// only plain hits can trigger the sound.
	/// </summary>
	public bool MonsterSkillAttackHits( Receive_SkillStrike _hitInfos, int _skillId, int _curHit, int _maxHit, int _sectionAngle, bool _isLocal )
	{
		if( _hitInfos == null )
			return false;
		
		bool isSound = false;

		uint targetObjectID = 0;
		uint action = 0;

		Transform localPlayerTransform = WorldMap_FieldManager.instance.GetPlayer( _hitInfos.attackerID );

		for( int i = 0; i < _hitInfos.lst_info.Count; i++ )
		{
			targetObjectID = _hitInfos.lst_info[i].objectID;
			action = _hitInfos.lst_info [i].actionType;
			if( !dic_ActivateMonsters.ContainsKey( targetObjectID ) )
				continue;

            if (!dic_ActivateMonsters [targetObjectID].gameObject.activeSelf)
                continue;

			if( dic_ActivateMonsters [targetObjectID].unitData.unitType == UnitDataType.GUARDIAN )
				continue;
			
			if( action > 0 )
			{
				dic_ActivateMonsters [targetObjectID].KnockDownHit( localPlayerTransform, _hitInfos.attackerID, _hitInfos.lst_info [i].newPos,
																	_hitInfos.lst_info [i].damageType, _hitInfos.lst_info [i].damage,
																	_hitInfos.lst_info[i].hp, _maxHit,
																	_hitInfos.lst_info[i].actionType, _hitInfos.lst_info[i].lstElementDamage );
			}
			else
            {
				if ( dic_ActivateMonsters[targetObjectID].lookTargetID == 0)
				{
					//타겟 시선 잡아주기 
					dic_ActivateMonsters [targetObjectID].lookTargetID = _hitInfos.attackerID;
				}

				bool isCorrection = false;

				if (i.Equals(0))
				{
					isCorrection = true;
				}
				else
				{
					isCorrection = false;
				}

                dic_ActivateMonsters[targetObjectID].Hit( localPlayerTransform, _hitInfos.attackerID,
														_hitInfos.lst_info[i].damageType, _hitInfos.lst_info[i].damage,
														_hitInfos.lst_info[i].hp, _maxHit,
														_hitInfos.lst_info[i].lstElementDamage, isCorrection);

                if (dic_ActivateMonsters [targetObjectID].state.curState != E_MonsterState.DIE )
                {
					isSound = true;
				}
			}
		}

		if( isSound && _isLocal )
		{
			SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0);
		}
		
		if( _curHit >= _maxHit )
			return true;

		return false;
	}

	/// <summary>
	/// Applies the pending projectile hits that are close enough to the projectile's transform.
	/// Distance is measured on the ground plane. Entries within 3 units are applied through
	/// NoneOwnerHitEvent, add a combo and are removed; entries for inactive monsters are removed
	/// unapplied; the rest stay for later calls. For example, a monster 2.5 units away is hit and
	/// one 3.2 units away is kept. The same object is returned, already changed.
	/// </summary>
	public WorldMap_HitInfo MonsterProjectileHits( Transform _t, WorldMap_HitInfo _hitInfo )
	{
		if( _hitInfo == null )
			return null;

		WorldMap_HitInfo result = _hitInfo;

		float _dis = 0f;

		List<WorldMap_HitInfo_Detail> _removeList = new List<WorldMap_HitInfo_Detail>( );

		Vector3 projectilePos = _t.position;
		Vector3 monsterPos = Vector3.zero;
		projectilePos.y = 0f;

		for( int i = 0; i < _hitInfo.lst_HitDetail.Count; i++ )
		{
			if ( !dic_ActivateMonsters.ContainsKey(_hitInfo.lst_HitDetail[i].objectID) )
            {
				_removeList.Add( _hitInfo.lst_HitDetail[i] );
			}
			else
			{
				monsterPos = dic_ActivateMonsters [_hitInfo.lst_HitDetail[i].objectID].transform.position;
				monsterPos.y = 0f;
				_dis = Vector3.Distance(projectilePos, monsterPos);
				if( _dis > 3.0f ) // 맞음 판정 수치 조절
					continue;

				dic_ActivateMonsters [_hitInfo.lst_HitDetail[i].objectID].NoneOwnerHitEvent( _hitInfo.lst_HitDetail[i] );
				UI_Combo.instance.AddCombo( _hitInfo.attackerID );

				_removeList.Add( _hitInfo.lst_HitDetail[i] );
			}
		}

		for( int i = 0; i < _removeList.Count; i++ )
		{
			// List.Remove on this struct list removes the first entry that is equal field by
			// field.
			result.lst_HitDetail.Remove( _removeList [i] );
		}

		return result;
	}

	/// <summary>
	/// Skill-packet version of the projectile check, with different rules: it uses full 3D distance
	/// under 2.5, and entries for inactive monsters stay in the list. Bosses take a plain Hit with
	/// a max hit of 1 and others take KnockDownHit. Applied entries are removed, and the packet is
	/// returned, or null when either argument is null.
	/// </summary>
	public Receive_SkillStrike MonsterProjectileHits( Transform _t, Receive_SkillStrike _packet )
	{
		if( _t == null )
		{
			LogMgr.LogWarning( LogEnum.Default, "Projectile Transform Is Null" );
			return null;
		}

		if( _packet == null )
		{
			LogMgr.LogWarning( LogEnum.Default, "Skill Strike Packet Is Null" );
			return null;
		}

		List<CSPACKET_SKILLSTRUCK> removeList = new List<CSPACKET_SKILLSTRUCK>( );
		float _dis = 0f;

		for( int i = 0; i < _packet.lst_info.Count; i++ )
		{
			if( !dic_ActivateMonsters.ContainsKey( _packet.lst_info [i].objectID ) )
				continue;

			_dis = Vector3.Distance( _t.position, dic_ActivateMonsters [_packet.lst_info[i].objectID].transform.position );
			if( _dis >= 2.5f )
				continue;

			UI_Combo.instance.AddCombo( _packet.attackerID );

			if (dic_ActivateMonsters[_packet.lst_info[i].objectID].unitData.unitType == UnitDataType.BOSS)
 			{
				dic_ActivateMonsters[_packet.lst_info[i].objectID].Hit( _t, _packet.attackerID,
					 													_packet.lst_info[i].damageType, _packet.lst_info[i].damage,
					 													_packet.lst_info[i].hp, 1, _packet.lst_info[i].lstElementDamage, true );
			}
			else
			{
				dic_ActivateMonsters[_packet.lst_info[i].objectID].KnockDownHit( _t, _packet.attackerID, _packet.lst_info[i].newPos,
																				_packet.lst_info[i].damageType, _packet.lst_info[i].damage,
																				_packet.lst_info[i].hp, 1,
																				_packet.lst_info[i].actionType, _packet.lst_info[i].lstElementDamage );
			}
			removeList.Add( _packet.lst_info[i] );
		}

		for (int i = 0; i < removeList.Count; i++)
		{
			_packet.lst_info.Remove( removeList [i] );
		}

		return _packet;
	}

	/// <summary>
	/// Applies every remaining entry whose monster is active, ignoring distance, without removing
	/// anything from the list.
	/// </summary>
	public void ClearMonsterProjectileHits( WorldMap_HitInfo _hitInfo )
	{
		if( _hitInfo == null )
			return;

		for( int i = 0; i < _hitInfo.lst_HitDetail.Count; i++ )
		{
			if( !dic_ActivateMonsters.ContainsKey( _hitInfo.lst_HitDetail [i].objectID ) )
				continue;
			
			dic_ActivateMonsters [_hitInfo.lst_HitDetail [i].objectID].NoneOwnerHitEvent( _hitInfo.lst_HitDetail[i] );
			UI_Combo.instance.AddCombo( _hitInfo.attackerID );
		}
	}

	/// <summary>
	/// Same as the HitInfo version for skill packets: every active target takes KnockDownHit,
	/// bosses included, with no distance check.
	/// </summary>
	public void ClearMonsterProjectileHits( Transform _t, Receive_SkillStrike _packet )
	{
		for( int i = 0; i < _packet.lst_info.Count; i++ )
		{
			if( !dic_ActivateMonsters.ContainsKey( _packet.lst_info [i].objectID ) )
				continue;

			UI_Combo.instance.AddCombo( _packet.attackerID );
			dic_ActivateMonsters [_packet.lst_info [i].objectID].KnockDownHit( _t, _packet.attackerID, _packet.lst_info [i].newPos,
																				_packet.lst_info [i].damageType, _packet.lst_info [i].damage,
																				_packet.lst_info[i].hp, 1,
																				_packet.lst_info[i].actionType, _packet.lst_info[i].lstElementDamage );
		}
	}

	/// <summary>
	/// Routes a monster's own strike. The packet's attackerID selects the monster; traps use
	/// TrapAttack; skills of type "normal_attack" or "normal_attack_straight" use AttackStrike;
	/// everything else, including a skill id without a table row, uses SkillStrike.
	/// </summary>
	public void SetSkillHit( Receive_SkillStrike _skillStrike )
	{
		uint _objectID = _skillStrike.attackerID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		if( dic_ActivateMonsters [_objectID].monsterType == e_MonsterType.TRAP )
		{
			dic_ActivateMonsters [_objectID].TrapAttack( _skillStrike );
			return;
		}

		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData( (int)_skillStrike.skillID );
		if( skillInfo != null && ( skillInfo.type.Equals( "normal_attack", System.StringComparison.Ordinal ) || skillInfo.type.Equals( "normal_attack_straight", System.StringComparison.Ordinal ) ) )
		{
			dic_ActivateMonsters [_objectID].AttackStrike( _skillStrike );
		}
		else
		{
			dic_ActivateMonsters [_objectID].SkillStrike( _skillStrike );
		}
	}

	public void SetSkill_Event( Receive_SkillException _skillException )
	{
		if( _skillException == null )
			return;

		// A positive result code is only logged; the effect is still played below.
		if( _skillException.result > 0 )
		{
			LogMgr.LogWarning( LogEnum.Default, "[Error] Skill Exception SetSkill_Event() - Code( {0} )", _skillException.result );
		}

		WorldMap_Monster_Controller monsterCtrl = GetMonsterController( _skillException.objectID );
		if( _skillException.info.skillID > 0 && null != monsterCtrl && monsterCtrl.IsEffectVisible( ) )
		{
			TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData( (int)_skillException.info.skillID );
			// The effect comes from the second entry of the skill's prefab list, and its name is
			// the last '/' segment of prefab_path.
			TableDataBaseInfoSkillEffect effectData = TableManager.instance.tableDataInfoSkillEffect.GetData( skillInfo.prefabs [1] );

			string[] effPath = effectData.prefab_path.Split( '/' );
			if( effPath.Length > 0 )
			{
				string effName = effPath [effPath.Length - 1];
				for( int i = 0; i < _skillException.poslist.Count; i++ )
				{
					Vector3 effPos = GlobalUtil.GetWorldPosition( _skillException.poslist [i] );
					// Positions that convert to the world origin are skipped; each remaining
					// position gets its own effect instance.
					if( effPos != Vector3.zero )
					{
						Vector3 effRot = effectData.rotation;
						// For this one skill id, the yaw is randomized with the integer
						// Random.Range, which excludes its upper bound, giving 0 to 359 degrees.
						if( _skillException.info.skillID == 10045 )
							effRot.y = Random.Range( 0, 360 );

						EffectManager.instance.Fetch( effName, effPos, Quaternion.Euler( effRot ), true );
					}
				}
			}
		}
	}

	/// <summary>
	/// Same effect lookup as the exception overload, but with a single effect at strikePos and no
	/// random yaw.
	/// </summary>
	public void SetSkill_Event( Receive_Skill_AOE_Struck _skill_aoe_struck )
	{
		if( _skill_aoe_struck == null )
			return;

		WorldMap_Monster_Controller monsterCtrl = GetMonsterController( _skill_aoe_struck.objectID );
		if( _skill_aoe_struck.skillID > 0 && null != monsterCtrl && monsterCtrl.IsEffectVisible( ) )
		{
			TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData( (int)_skill_aoe_struck.skillID );
			TableDataBaseInfoSkillEffect effectData = TableManager.instance.tableDataInfoSkillEffect.GetData( skillInfo.prefabs [1] );

			string[] effPath = effectData.prefab_path.Split( '/' );
			if( effPath.Length > 0 )
			{
				string effName = effPath [effPath.Length - 1];
				Vector3 effPos = GlobalUtil.GetWorldPosition( _skill_aoe_struck.strikePos );
				if( effPos != Vector3.zero )
				{
					Vector3 effRot = effectData.rotation;
					EffectManager.instance.Fetch( effName, effPos, Quaternion.Euler( effRot ), true );
				}
			}
		}
	}

	/// <summary>
	/// Grab handler for the grabbed monster. It is ignored for null data, inactive targets or
	/// monsters in DIE or DIE2. Otherwise it ends the stun buff, stores the grab data, sets the
	/// knockback position at the current height before calling GrabHit with both damage parts, and
	/// finally snaps the monster horizontally to targetPos.
	/// </summary>
	public void GrabHit( Receive_GrabStruck _grabInfo )
	{
		if( _grabInfo == null )
		{
			LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : GrabHit] Receive Grab Data Is Null" );
			return;
		}

		uint _targetID = _grabInfo.mainInfo.targetID;
		if( !dic_ActivateMonsters.ContainsKey( _targetID ) )
			return;

		if( dic_ActivateMonsters [_targetID].state.curState == E_MonsterState.DIE || dic_ActivateMonsters [_targetID].state.curState == E_MonsterState.DIE2 )
		{
			LogMgr.LogWarning( LogEnum.Default, "Back Hold Is Die" );
			return;
		}

		dic_ActivateMonsters [_targetID].buffState.EndBuff( StateAttribute.STUN, 0 );
		dic_ActivateMonsters [_targetID].grabInfo = _grabInfo;
		dic_ActivateMonsters [_targetID].m_KnockBackNewPos = new Vector3( _grabInfo.mainInfo.targetNewPos.x, dic_ActivateMonsters [_targetID].transform.position.y, _grabInfo.mainInfo.targetNewPos.z );
		dic_ActivateMonsters [_targetID].GrabHit( _grabInfo.mainInfo.damage1, _grabInfo.mainInfo.damage2, _grabInfo.mainInfo.targetHP,
												_grabInfo.mainInfo.lstElementDamage1, _grabInfo.mainInfo.lstElementDamage2, _grabInfo.mainInfo.objectID );
		dic_ActivateMonsters [_targetID].transform.position = new Vector3( _grabInfo.mainInfo.targetPos.x, dic_ActivateMonsters [_targetID].transform.position.y, _grabInfo.mainInfo.targetPos.z );
	}

	/// <summary>
	/// Throw handler. If the grabbed monster's HP is 0 or below, it is put into DIE and nothing
	/// else happens. Each listed monster has its stun ended, but it is knocked down (action type 2,
	/// max hit 1) only when it is within 1 unit of the grabbed monster. Applied entries are
	/// removed, so the ones left over can be flushed later by CleraGrabInfo. Nothing happens when
	/// the throwing player's transform is missing.
	/// </summary>
	public void GrabThrowHit( Receive_GrabStruck _grabInfo )
	{
		uint _targetID = _grabInfo.mainInfo.targetID;
		if( !dic_ActivateMonsters.ContainsKey( _targetID ) )
		{
			LogMgr.LogWarning( LogEnum.Default, "[WorldMap_MonsterManager : GrabThrowHit] Deactivate Monster" );
			return;
		}

		if( dic_ActivateMonsters [_targetID].unitData.hp <= 0 )
		{
			dic_ActivateMonsters [_targetID].state.ChangeState( E_MonsterState.DIE );
			LogMgr.LogWarning( LogEnum.Default, "Already Monster Die" );
			return;
		}

		List<CSPACKET_GRABSTRUCK> removeList = new List<CSPACKET_GRABSTRUCK>( );

		Transform playerTransform = WorldMap_FieldManager.instance.GetPlayer( _grabInfo.mainInfo.objectID );
		if( playerTransform == null )
			return;

		for( int i = 0; i < _grabInfo.lst_throwHit.Count; i++ )
		{
			uint hitObjectID = _grabInfo.lst_throwHit [i].objectID;
			if( !dic_ActivateMonsters.ContainsKey( hitObjectID ) )
				continue;

			dic_ActivateMonsters [hitObjectID].buffState.EndBuff( StateAttribute.STUN, 0 );

			if( Vector3.Distance( dic_ActivateMonsters [_targetID].transform.position, dic_ActivateMonsters [hitObjectID].transform.position ) >= 1f )
				continue;

			dic_ActivateMonsters [hitObjectID].m_KnockBackNewPos = new Vector3( _grabInfo.lst_throwHit [i].newPos.x, dic_ActivateMonsters [hitObjectID].transform.position.y, _grabInfo.lst_throwHit [i].newPos.z );
			dic_ActivateMonsters [hitObjectID].KnockDownHit( playerTransform, _grabInfo.mainInfo.objectID, _grabInfo.lst_throwHit [i].newPos,
															_grabInfo.lst_throwHit [i].damageType, _grabInfo.lst_throwHit [i].damage,
															_grabInfo.lst_throwHit [i].hp, 1, 2, _grabInfo.lst_throwHit [i].lstElementDamage );

			removeList.Add( _grabInfo.lst_throwHit [i] );
		}

		for( int i = 0; i < removeList.Count; i++ )
		{
			_grabInfo.lst_throwHit.Remove( removeList [i] );
		}
	}

	/// <summary>
	/// Applies every remaining throw hit without the 1-unit distance check and leaves the list
	/// unchanged.
	/// </summary>
	public void CleraGrabInfo( Receive_GrabStruck _grabInfo )
	{
		Transform playerTransform = WorldMap_FieldManager.instance.GetPlayer( _grabInfo.mainInfo.objectID );
		if( playerTransform == null )
			return;

		for( int i = 0; i < _grabInfo.lst_throwHit.Count; i++ )
		{
			uint hitObjectID = _grabInfo.lst_throwHit [i].objectID;
			if( !dic_ActivateMonsters.ContainsKey( hitObjectID ) )
				continue;

			dic_ActivateMonsters [hitObjectID].buffState.EndBuff( StateAttribute.STUN, 0 );
			dic_ActivateMonsters [hitObjectID].m_KnockBackNewPos = new Vector3( _grabInfo.lst_throwHit [i].newPos.x, dic_ActivateMonsters [hitObjectID].transform.position.y, _grabInfo.lst_throwHit [i].newPos.z );
			dic_ActivateMonsters [hitObjectID].KnockDownHit( playerTransform, _grabInfo.mainInfo.objectID, _grabInfo.lst_throwHit [i].newPos,
															_grabInfo.lst_throwHit [i].damageType, _grabInfo.lst_throwHit [i].damage,
															_grabInfo.lst_throwHit [i].hp, 1, 2, _grabInfo.lst_throwHit [i].lstElementDamage );
		}
	}

	public void BuffStrike( Receive_UserBuffStruck _buffStrike )
	{
		uint _objectID = _buffStrike.buffStruck.objectID;
		if( !dic_ActivateMonsters.ContainsKey( _objectID ) )
			return;

		// The buff system of the target is handed the inner buffStruck, not the whole packet.
		dic_ActivateMonsters [_objectID].buffState.BuffStrike( _buffStrike.buffStruck );
	}

	/// <summary>
	/// One target's share of a hit. Each constructor divides damage by _sectionMaxHit using integer
	/// division, so 900 over 3 gives 300 and 1000 over 3 gives 333; a value of 0 would throw
	/// DivideByZeroException. Element damages go through GlobalUtil.ElementDamageSetting with the
	/// same divisor.
	/// </summary>
	public struct WorldMap_HitInfo_Detail
	{
		public uint attackerID;
		public uint objectID;
		public int actionType;
		public Vector3 newPos;
		public int damageType;
		public int damage;
		public uint hp;
        public List<int> lst_ElementDamage;
		public bool isSound;
		public bool isShowInfo;

		public WorldMap_HitInfo_Detail( CSPACKET_NORMALSTRUCK _normalHit, uint _attackerID, bool _isSound, bool _isShowInfo = false, int _sectionMaxHit = 1 )
		{
			attackerID	= _attackerID;
			// The target id comes from the struck entry, and the world position is converted from
			// the packet's newPos.
			objectID	= _normalHit.objectID;
			actionType	= _normalHit.actionType;
			newPos		= GlobalUtil.GetWorldPosition( _normalHit.newPos );
			damageType	= _normalHit.damageType;
			damage		= _normalHit.damage / _sectionMaxHit;
			hp			= _normalHit.hp;
			lst_ElementDamage = GlobalUtil.ElementDamageSetting(_normalHit.lstElementDamage, _sectionMaxHit);
			isSound		= _isSound;
			isShowInfo	= _isShowInfo;
		}

		public WorldMap_HitInfo_Detail( CSPACKET_SKILLSTRUCK _skillHit, uint _attackerID, bool _isSound, bool _isShowInfo = false, int _sectionMaxHit = 1 )
		{
			attackerID	= _attackerID;
			objectID	= _skillHit.objectID;
			actionType	= _skillHit.actionType;
			newPos		= GlobalUtil.GetWorldPosition( _skillHit.newPos );
			damageType	= _skillHit.damageType;
			damage		= _skillHit.damage / _sectionMaxHit;
			hp			= _skillHit.hp;
			lst_ElementDamage = GlobalUtil.ElementDamageSetting(_skillHit.lstElementDamage, _sectionMaxHit);
			isSound		= _isSound;
			isShowInfo	= _isShowInfo;
		}

		/// <summary>
		/// Archer attacks carry no knock action, so actionType is fixed at 0; the target is
		/// targetID and the position comes from curPos.
		/// </summary>
		public WorldMap_HitInfo_Detail( CSPACKET_ARCHER_ATTACK _normalAttack, uint _attackerID, bool _isSound, bool _isShowInfo = false, int _sectionMaxHit = 1 )
		{
			attackerID	= _attackerID;
			objectID	= _normalAttack.targetID;
			actionType	= 0;
			newPos		= GlobalUtil.GetWorldPosition( _normalAttack.curPos );
			damageType	= _normalAttack.damageType;
			damage		= _normalAttack.damage / _sectionMaxHit;
			hp			= _normalAttack.hp;
			lst_ElementDamage = GlobalUtil.ElementDamageSetting(_normalAttack.lstElementDamage, _sectionMaxHit);
			isSound		= _isSound;
			isShowInfo  = _isShowInfo;
		}

		/// <summary>
		/// Archer skill targets use the packet's pos field for the position, with actionType also
		/// fixed at 0.
		/// </summary>
		public WorldMap_HitInfo_Detail( CSPACKET_ARCHER_SKILL_TARGET _skillHit, uint _attackerID, bool _isSound, bool _isShowInfo = false, int _sectionMaxHit = 1 )
		{
			attackerID	= _attackerID;
			objectID	= _skillHit.targetID;
			actionType	= 0;
			newPos		= GlobalUtil.GetWorldPosition( _skillHit.pos );
			damageType	= _skillHit.damageType;
			damage		= _skillHit.damage / _sectionMaxHit;
			hp			= _skillHit.hp;
			lst_ElementDamage = GlobalUtil.ElementDamageSetting(_skillHit.lstElementDamage, _sectionMaxHit);
			isSound		= _isSound;
			isShowInfo	= _isShowInfo;
		}

		/// <summary>
		/// Only when the target is a player, it adds back the damage of the hits not yet shown. For
		/// example, damage 300 with 3 max hits gives +600 at hit index 0, +300 at index 1 and +0 at
		/// index 2.
		/// </summary>
		public void UpdateHP( int _currentHitCount, int _maxHitCount )
		{
			if( !WorldMap_FieldManager.instance.CheckPlayer( objectID ) )
				return;

			hp += (uint)( damage * ( _maxHitCount - ( _currentHitCount + 1 ) ) );
		}
	}

	/// <summary>
	/// Collects the per-target details of one attack packet along with its attacker and skill. Only
	/// the first detail carries isSound, and isShowInfo marks the targeted monster; when that
	/// monster is not in the list, the first entry is marked instead.
	/// </summary>
	public class WorldMap_HitInfo
	{
		public uint attackerID;
		public int skillID;
		public List<WorldMap_HitInfo_Detail> lst_HitDetail = new List<WorldMap_HitInfo_Detail>( );

		public WorldMap_HitInfo( Receive_NormalStruck _normal, int _maxHitCount, uint _targetObjectID )
		{
			attackerID = _normal.attackerID;
			skillID = _normal.skillID;

			bool isSound = true;
			bool isFound = false;

			for( int i = 0; i < _normal.lst_Hit.Count; i++ )
			{
				if (_normal.lst_Hit[i].objectID == _targetObjectID)
					isFound = true;

				// isSound is true only for the first entry, because it is cleared after each
				// iteration.
				lst_HitDetail.Add( new WorldMap_HitInfo_Detail( _normal.lst_Hit[i], attackerID, isSound, _normal.lst_Hit[i].objectID == _targetObjectID, _maxHitCount ) );
				isSound = false;
			}

			// 타겟팅 몬스터가 목록에 없을 경우 ( 예외처리 )
			if (!isFound && lst_HitDetail.Count > 0)
			{
				// List indexers return struct copies, so the changed copy from ChangeShowInfo has
				// to be written back into the list.
				lst_HitDetail[0] = ChangeShowInfo(0, true);
			}
		}

		/// <summary>
		/// An archer normal attack carries one target, which is always both the sound source and
		/// the shown info.
		/// </summary>
		public WorldMap_HitInfo( Receive_Archer_NormalAttack _normal, int _maxHitCount, uint _targetObjectID )
		{
			attackerID = _normal.info.objectID;
			skillID = _normal.info.skillID;

			bool isSound = true;
			bool isShowInfo = true;

			lst_HitDetail.Add( new WorldMap_HitInfo_Detail( _normal.info, attackerID, isSound, isShowInfo, _maxHitCount ) );
		}

		public WorldMap_HitInfo( Receive_SkillStrike _skill, int _maxHitCount, uint _targetObjectID )
		{
			attackerID = _skill.attackerID;
			skillID = _skill.skillID;

			bool isSound = true;
			bool isFound = false;

			for( int i = 0; i < _skill.lst_info.Count; i++ )
			{
				if (_skill.lst_info[i].objectID == _targetObjectID)
					isFound = true;

				lst_HitDetail.Add( new WorldMap_HitInfo_Detail( _skill.lst_info [i], attackerID, isSound, _skill.lst_info [i].objectID == _targetObjectID, _maxHitCount ) );
				isSound = false;
			}

			// 타겟팅 몬스터가 목록에 없을 경우 ( 예외처리 )
			if (!isFound && lst_HitDetail.Count > 0)
			{
				lst_HitDetail[0] = ChangeShowInfo(0, true);
			}
		}

		/// <summary>
		/// The main target comes first with sound and info; the additional targets follow with
		/// neither.
		/// </summary>
		public WorldMap_HitInfo( Receive_SkillArcher_Target _skill, int _maxHitCount, uint _targetObjectID )
		{
			attackerID = _skill.info.objectID;
			skillID = _skill.info.skillID;

			lst_HitDetail.Add( new WorldMap_HitInfo_Detail( _skill.info, attackerID, _isSound: true, _isShowInfo: true, _sectionMaxHit: _maxHitCount ) );

			for( int i = 0; i < _skill.lst_targets.Count; i++ )
			{
				lst_HitDetail.Add( new WorldMap_HitInfo_Detail( _skill.lst_targets [i], attackerID, _isSound: false, _isShowInfo: false, _sectionMaxHit: _maxHitCount ) );
			}
		}

		/// <summary>
		/// Returns a changed copy of the entry; the list itself is unchanged until the caller
		/// assigns the copy back.
		/// </summary>
		public WorldMap_HitInfo_Detail ChangeShowInfo( int _index, bool _isShowInfo )
		{
			WorldMap_HitInfo_Detail hitInfo = lst_HitDetail [_index];
			hitInfo.isShowInfo = _isShowInfo;

			return hitInfo;
		}
	}

    #endregion

	/// <summary>
	/// Adds minimap icons for visible active monsters whose icon UpdateIconUnit did not already
	/// update. Class 0 picks an icon from the monster type, with unknown types treated as normal
	/// monsters. Any other class picks the boss or raid boss icon from the scene type, and other
	/// scene types keep IconInfo's default icon. The icon's id is the monster's zenID, not its
	/// object id.
	/// </summary>
	public void ActiveMonster_PosList( List<IconInfo> _iconList )
	{
		foreach( KeyValuePair<uint, WorldMap_Monster_Controller> monPair in dic_ActivateMonsters )
		{
			WorldMap_Monster_Controller monster = monPair.Value;
			if( !monster.gameObject.activeSelf || UI_WorldMiniMap.instance.UpdateIconUnit( (int)monster.zenID, monster.transform.position ) )
				continue;

			IconInfo newInfo = new IconInfo( );
			if( monster.monsterClass == 0 )
			{
				if( monster.monsterType == e_MonsterType.BONGINSEOK )
				{
					newInfo.iconType = eICON_TYPE.BONGINSECK;
				}
				else if( monster.monsterType == e_MonsterType.GUARDIAN )
				{
					newInfo.iconType = eICON_TYPE.GUARDIAN;
				}
				else if ( monster.monsterType == e_MonsterType.NORMAL )
                {
					newInfo.iconType = eICON_TYPE.MONSTER;
                }
				else
				{
					newInfo.iconType = eICON_TYPE.MONSTER;
				}
			}
			else
			{
				switch( GlobalUtil.GetApplicationLoaded_SceneType( ) )
				{
					case E_SceneType.FIELD:
						newInfo.iconType = eICON_TYPE.BOSS_MONSTER;
						break;
					case E_SceneType.DUNGEON:
						newInfo.iconType = eICON_TYPE.RAIDBOSS_MONSTER;
						break;
				}
			}

			newInfo.position = monster.transform.position;
			newInfo._objectID = (int)monster.zenID;
			newInfo._status = true;
			_iconList.Add( newInfo );
		}
	}

	public void ReceiveGardianState( Receive_SectorStateChange _state )
	{
		WorldMap_Monster_Controller monsterCtrl = GetMonsterController( _state.objectID );
		if( monsterCtrl == null )
			return;

		// Only monsters whose unit type is GUARDIAN react. State 2 ends the hold; state 3 goes to
		// IDLE and then straight into HOLD_START; other values are ignored.
		if( monsterCtrl.unitData.unitType == UnitDataType.GUARDIAN )
		{
			switch( _state.stateNew )
			{
				case 2:
					monsterCtrl.state.ChangeState( E_MonsterState.HOLD_END );
					break;
				case 3:
					monsterCtrl.state.ChangeState( E_MonsterState.IDLE );
					monsterCtrl.state.ChangeState( E_MonsterState.HOLD_START );
					break;
			}
		}
	}

	#region 스킬 타격처리
	/// <summary>
	/// 몬스터 단일 스킬 처리
	/// </summary>
	public void AddMonsterHit(WorldMap_HitInfo_Detail _detail)
    {
		// Queues the detail on the target's controller; nothing is applied until Strike calls
		// HitEvent.
		if( !dic_ActivateMonsters.ContainsKey( _detail.objectID ) )
			return;

		dic_ActivateMonsters[_detail.objectID].AddHitInfo( _detail );	
	}

	/// <summary>
	/// 몬스터 스킬 타격 시 명령어(한 번만 보낸다)
	/// </summary>
	public void Strike( uint _targetObjectID )
	{
		// Triggers the hit event on the target, which applies whatever AddMonsterHit queued;
		// inactive ids are ignored.
		if( !dic_ActivateMonsters.ContainsKey( _targetObjectID ) )
			return;

		dic_ActivateMonsters [_targetObjectID].HitEvent();
	}
	#endregion

	/// <summary>
	/// 몬스터 공격을 스킬타입에 따라  next state로 정의하자 == 포지션이 인접거리인지 원거리 인지 판단 하자
	/// </summary>
	public E_MonsterState GetNextMonsterState( TableDataSkillInfo _skillInfo )
    {
		// Picks the monster state for an attack skill, and the order of checks decides the result.
		// Specific reference ids are mapped first; then normal attack types give BATTLE_ATTACK and
		// the straight charge gives EXPANSION_SKILL_1; then rangeType 1 gives BATTLE_LONG_SKILL;
		// then the listed special types give EXPANSION_SKILL_1; everything else gives
		// BATTLE_SHORT_SKILL. For example, a "Boom_rush" skill with rangeType 1 returns
		// BATTLE_LONG_SKILL because the range check comes first.
		if( _skillInfo.reference_id == 10099 )
			return E_MonsterState.EXPANSION_SKILL_1;

		if( _skillInfo.reference_id == 10099 )
			return E_MonsterState.BATTLE_ATTACK;

		if (_skillInfo.reference_id == 10133)
			return E_MonsterState.BATTLE_LONG_SKILL;

		if (_skillInfo.reference_id == 10136)
			return E_MonsterState.BATTLE_SHORT_SKILL;

		if (_skillInfo.reference_id == 10137)
			return E_MonsterState.BATTLE_LONG_SKILL;

		if (_skillInfo.reference_id == 10138)
			return E_MonsterState.EXPANSION_SKILL_1;

		if ( _skillInfo.type.Equals("normal_attack", System.StringComparison.Ordinal) || _skillInfo.type.Equals("normal_attack_straight", System.StringComparison.Ordinal) )
			return E_MonsterState.BATTLE_ATTACK;
		
		if( _skillInfo.type.Equals("monster_charge_straight", System.StringComparison.Ordinal) )
			return E_MonsterState.EXPANSION_SKILL_1;

        if (_skillInfo.rangeType == 1)
            return E_MonsterState.BATTLE_LONG_SKILL;

        if (_skillInfo.type.Equals("monster_targetaoe_chase", System.StringComparison.Ordinal)
			||_skillInfo.type.Equals( "monster_aoe_straightline", System.StringComparison.Ordinal )
            || _skillInfo.type.Equals("monster_back_jump", System.StringComparison.Ordinal)
            || _skillInfo.type.Equals("Boom_rush", System.StringComparison.Ordinal)
            || _skillInfo.type.Equals("Three_projectile", System.StringComparison.Ordinal))
            return E_MonsterState.EXPANSION_SKILL_1;

        return E_MonsterState.BATTLE_SHORT_SKILL;
    }
    
    /// <summary>
    /// Drop information goes straight to the field drop UI when the monster is no longer active, is
    /// in DIE or DIE2, or has receiveDie set; only a living active monster stores it on its
    /// controller.
    /// </summary>
    public void SetDropItemInfo( Receive_Monster_Reward_Info _info )
    {
		uint objectID = _info.targetObjectID;
		if( !dic_ActivateMonsters.ContainsKey( objectID ) )
		{
			UI_WorldMap_FieldDrop.instance.AddReward( _info );
			return;
		}

		if( dic_ActivateMonsters[objectID].state.curState == E_MonsterState.DIE || dic_ActivateMonsters[objectID].state.curState == E_MonsterState.DIE2 || dic_ActivateMonsters[objectID].receiveDie )
		{
			UI_WorldMap_FieldDrop.instance.AddReward( _info );
			return;
		}

		dic_ActivateMonsters[objectID].SetDropItemInfo( _info );
    }

}
