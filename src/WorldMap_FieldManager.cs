/*
 * Builds and runs a world map field scene: on enable it creates the nickname, player, gimmick,
 * vehicle, monster and gadget managers, and it registers PacketProcess with the packet manager.
 * After that it sends queries and combat events, by object ID or Transform, to whichever manager
 * owns that object. Awake sets the static instance and creates the pool containers before OnEnable
 * uses them, and most members go through that instance rather than through this. The field is
 * split into area GameObjects in lst_FieldArea; the warp and start methods leave exactly one area
 * active and record its index in currentActiveFieldArea. In dungeon mode the saved portal index
 * selects a dungeon ID that drives monster and gadget setup.
 */
#define ENABLE_LOGS2

using System.Collections.Generic;
using UnityEngine;

public partial class WorldMap_FieldManager : MonoBehaviour
{
    /// <summary>
    /// Assigned unconditionally in every Awake, so the most recently awakened field manager becomes
    /// the instance; ResetInstance is the path that destroys a second copy.
    /// </summary>
    public static WorldMap_FieldManager instance;

    public Transform startPoint;
    public GameObject[] prefabs;

    /// <summary>
    /// Created in OnEnable, ticked every frame from Update and torn down in OnDestroy; it stays
    /// null if OnEnable returned early for want of a start point.
    /// </summary>
    public WorldMap_NickNameManager nickNameMgr { get; private set; }
    WorldMap_PlayerManager playerMgr;
    public WorldMap_MonsterManager monsterMgr;
    WorldMap_GimmickManager gimmickMgr;
    WorldMap_GagetManager gagetMgr;

    public VehicleManager vehicleManager { get; private set; }
    /// <summary>
    /// The list index is the area number used everywhere else; FindTargetArea maps a GameObject
    /// name to this index, ignoring case.
    /// </summary>
    public List<GameObject> lst_FieldArea = new List<GameObject>();
    /// <summary>
    /// Starts at 0, so the first ActivateFieldArea call switches off area 0 whether or not it was
    /// the active one.
    /// </summary>
    public int currentActiveFieldArea { get; private set; }
    public int startArea;

    public bool IsDungeon;
    public int dungeonID;
    /// <summary>
    /// Both loading flags are cleared in OnEnable and again in Start for a dungeon with a positive
    /// ID.
    /// </summary>
    public bool IsLoadingDungeon;
    bool Ready_Dungeon;
    /// <summary>
    /// Copied from the user info in OnEnable; Start reads it, and when it is set Start clears it
    /// here and in the user info before releasing everything.
    /// </summary>
    public bool IsExitDungeon;

    public bool isReady { get; private set; }

    bool localPlayerAutoHunting;

    GameObject obj_pool;
    GameObject obj_player;
    GameObject obj_monster;
    public GameObject nickNamePrefab { get; private set; }

    public GameObject testEffectObject;
    public EffectType testEffectType = EffectType.NONE;

    /// <summary>
    /// Runs before OnEnable on the same object, which matters because OnEnable attaches the player
    /// and monster managers to the containers made here.
    /// </summary>
    private void Awake()
    {
        instance = this;

        // Root "Unit_Pool" holds two unnamed children, one for the player manager and one for the
        // monster manager.
        obj_pool = new GameObject();
        obj_pool.name = "Unit_Pool";

        obj_player = new GameObject();
        obj_player.transform.parent = obj_pool.transform;

        obj_monster = new GameObject();
        obj_monster.transform.parent = obj_pool.transform;
    }

    private void OnEnable()
    {
        if (UI_WorldMap.instance != null)
        {
            UI_WorldMap.instance.Initialize();
        }

        // Loaded once per enable and cleared in OnDestroy.
        nickNamePrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CommonLobby/NickName") as GameObject;

        // 포탈 인덱스가 없다면 1로 고정.
        if (!PlayerPrefs.HasKey("PortalIndex"))
        {
            PlayerPrefs.SetInt("PortalIndex", 1);
        }

        // The portal group is optional; when present it is initialized with the saved portal
        // index, which the step above guarantees exists.
        GameObject rootPortal = GameObject.Find("PortalGroup");
        if(rootPortal != null)
        {
            WorldMap_PortalManager pm = rootPortal.GetComponent<WorldMap_PortalManager>();
            if (pm == null)
            {
                Debug.LogWarning("NotFound Portal Manager Component");
            }
            else
            {
                pm.Initialize(PlayerPrefs.GetInt("PortalIndex"));
            }
        }

        // Without a start point the method returns before any manager is created, so every manager
        // reference stays null; only the members that null-check playerMgr, monsterMgr or gagetMgr
        // handle that state.
        if (startPoint == null)
        {
            GameObject g = GameObject.Find("StartPoint");
            if (g == null)
            {
                LogMgr.LogError(LogEnum.Default, "[WorldMap_FieldManager : Awake] Not Found Start Point");
                return;
            }
            else
            {
                startPoint = g.transform;
            }
        }

        nickNameMgr = new WorldMap_NickNameManager();
        nickNameMgr.Initialize();

        // The player manager lives on the player pool child and spawns at startPoint.
        playerMgr = obj_player.AddComponent<WorldMap_PlayerManager>();
        playerMgr.Initialize(startPoint);

        gimmickMgr = this.gameObject.AddComponent<WorldMap_GimmickManager>();
        gimmickMgr.Initialize();

        vehicleManager = new VehicleManager();
        vehicleManager.Initialize();

        // The departure portal data for the saved index supplies the dungeon ID; if no data is
        // found, dungeonID keeps whatever value was set on the component.
        if (IsDungeon)
        {
            int portalNumber = PlayerPrefs.GetInt("PortalIndex");
            TableDataPortal destination = WorldMap_PortalManager.GetDeparturePortalData(portalNumber);
            if (destination != null)
            {
                dungeonID = destination.dungeonID;
            }
        }

        // A dungeon flag with a non-positive ID falls through to the normal field setup.
        if (IsDungeon && dungeonID > 0)
        {
            monsterMgr = obj_monster.AddComponent<WorldMap_MonsterManager>();
            monsterMgr.InitializeDungeon(dungeonID);

            GameObject g = new GameObject();
            obj_monster.transform.parent = obj_pool.transform;
            gagetMgr = g.AddComponent<WorldMap_GagetManager>();
            // The gadget manager is initialized with the dungeon ID only in dungeon mode; in the
            // field branch below it is added without an Initialize call.
            gagetMgr.Initialize(dungeonID);
        }
        else
        {
            monsterMgr = obj_monster.AddComponent<WorldMap_MonsterManager>();
            monsterMgr.Initialize();

            GameObject g = new GameObject();
            gagetMgr = g.AddComponent<WorldMap_GagetManager>();
        }

        IsLoadingDungeon = false;
        Ready_Dungeon = false;
        // Start consumes this value later, which is why it is read here in OnEnable.
        IsExitDungeon = NetworkData.UserInfo.instance.exitDungeon;

        // Registration and connection happen here only when the packet manager is unlocked; the
        // locked case is handled in Start by forcing the handler and requesting a reload.
        if (WorldMap_PacketManager.instance != null && !WorldMap_PacketManager.instance.packetProcessLock)
        {
            WorldMap_PacketManager.instance.SetPacketProcess(PacketProcess);
            WorldMap_PacketManager.instance.Connect();
        }

        // With the free camera enabled, a camera manager is created at the world origin only if
        // the scene does not already contain one named "MainCameraManager".
        if (GlobalUtil.GetUseFreeCamera())
        {
            GameObject cameraManager = GameObject.Find("MainCameraManager");
            if (cameraManager == null)
            {
                GameObject obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/MainCameraManager") as GameObject;
                cameraManager = GameObject.Instantiate(obj);
                if (cameraManager != null)
                {
                    cameraManager.transform.position = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Stops this component's coroutines and destroys the nickname manager; the other managers are
    /// components or plain objects and get no explicit teardown here.
    /// </summary>
    void OnDestroy()
    {
        nickNamePrefab = null;

        StopAllCoroutines();

        if (nickNameMgr != null)
        {
            nickNameMgr.Destroy();
        }
        nickNameMgr = null;
    }

    /// <summary>
    /// Keeps the current instance alive across scene loads; a copy that is not the registered
    /// instance destroys its own GameObject instead.
    /// </summary>
    public void ResetInstance()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Start runs after OnEnable, so the managers and the exit-dungeon flag are already set when
    /// this decides how packets are handled.
    /// </summary>
    void Start()
    {
        if(WorldMap_PacketManager.instance != null)
        {
            if(instance.IsDungeon && instance.dungeonID > 0)
            {
                instance.IsLoadingDungeon = false;
                instance.Ready_Dungeon = false;
            }

            if(instance.IsExitDungeon)
            {
                instance.IsExitDungeon = false;
                instance.Ready_Dungeon = false;

                NetworkData.UserInfo.instance.exitDungeon = false;
                // Leaving a dungeon skips packet registration and releases every spawned object
                // instead.
                instance.ReleaseAll();
            }
            else
            {
                // A locked packet manager keeps its old handler, so PacketProcess is forced in and
                // a full zone-info reload is requested to rebuild the field.
                if (WorldMap_PacketManager.instance.packetProcessLock)
                {
                    WorldMap_PacketManager.instance.SetPacketProcess_Force(PacketProcess);
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_ReloadFieldInfo(MMO.WorldMap_CM_Protocol.FIELD_CM_ZONE_ALLINFO_RELOAD));
                }
                else
                {
                    WorldMap_PacketManager.instance.SetPacketProcess(PacketProcess);
                }
            }
        }
    }

    void Update()
    {
        if (nickNameMgr != null)
        {
            nickNameMgr.Update();
        }
    }

    /// <summary>
    /// 월드맵 필드 구역 활성화
    /// </summary>
    public void ActivateFieldArea(int activateAreaIndex)
    {
        // Both indices must lie inside lst_FieldArea or the list indexer throws. Example: current
        // 0, call with 2, so area 0 turns off, area 2 turns on and current becomes 2. Passing the
        // current index turns that area off and then on again.
        lst_FieldArea[currentActiveFieldArea].gameObject.SetActive(false);
        lst_FieldArea[activateAreaIndex].gameObject.SetActive(true);

        currentActiveFieldArea = activateAreaIndex;
    }

    public void ActivateWarpTargetArea(int area)
    {
        // Turns an area on without turning any other area off or changing currentActiveFieldArea,
        // so two areas can be active until the next full switch.
        lst_FieldArea[area].gameObject.SetActive(true);
    }

    public void ActiveAllField()
    {
        for (int i = 0; i < lst_FieldArea.Count; i++)
        {
            lst_FieldArea[i].gameObject.SetActive(true);
        }
    }

    public void WarpFieldArea(Vector3 _pos)
    {
        // The ray starts at height 100 and is cast 200 units down, so only colliders on the
        // "MMO_Map_Collider" layer between y = 100 and y = -100 are found.
        float offset = 100f;
        _pos.y = offset;
        Ray ray = new Ray(_pos, Vector3.down);

        RaycastHit hit;
        GameObject obj = null;

        if (Physics.Raycast(ray, out hit, offset * 2, LayerMask.GetMask("MMO_Map_Collider")))
        {
            obj = hit.collider.gameObject;
        }

        // With no ground hit the active area is left unchanged.
        if (obj == null)
        {
            return;
        }

        // 구역의 부모 객체로 확인한다.
        int areaNumber = FindTargetArea(obj.name);
        // The name search climbs from the hit object to its parent and then its grandparent, and
        // defaults to area 0. Example: a collider "Rock" under "Zone3" resolves on the second step
        // if "Zone3" is in the list.
        if(areaNumber == -1)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : ActiveStartFieldArea] ReFind Start Area");
            
            areaNumber = FindTargetArea(obj.transform.parent.name);
            if (areaNumber == -1)
            {
                Transform t = obj.transform.parent;
                areaNumber = FindTargetArea(t.parent.name);
                if (areaNumber == -1)
                {
                    areaNumber = 0;
                }
            }
        }

        // Only areaNumber stays active; every other area is switched off.
        bool isActive = false;
        for (int i = 0; i < instance.lst_FieldArea.Count; i++)
        {
            isActive = false;

            if (i == areaNumber)
            {
                isActive = true;
            }

            instance.lst_FieldArea[i].gameObject.SetActive(isActive);
        }
        instance.currentActiveFieldArea = areaNumber;
    }

    /// <summary>
    /// Same ground raycast as WarpFieldArea, but the name search stops at the parent. After
    /// switching it also sends the new area number to the minimap.
    /// </summary>
    public void ActiveStartFieldArea(Vector3 _pos)
    {
        float offset = 100f;
        _pos.y = offset;
        Ray ray = new Ray(_pos, Vector3.down);

        RaycastHit hit;
        GameObject obj = null;

        if (Physics.Raycast(ray, out hit, offset * 2, LayerMask.GetMask("MMO_Map_Collider")))
        {
            obj = hit.collider.gameObject;
        }

        if (obj == null)
        {
            return;
        }

        // 구역의 부모 객체로 확인한다.
        int areaNumber = FindTargetArea(obj.name);
        if (areaNumber == -1)
        {
            areaNumber = FindTargetArea(obj.transform.parent.name);
            if (areaNumber == -1)
            {
                areaNumber = 0;
            }
        }

        bool isActive = false;
        for (int i = 0; i < instance.lst_FieldArea.Count; i++)
        {
            isActive = false;

            if (i == areaNumber)
            {
                isActive = true;
            }

            instance.lst_FieldArea[i].gameObject.SetActive(isActive);
        }
        instance.currentActiveFieldArea = areaNumber;

        if (UI_WorldMiniMap.instance != null)
        {
            UI_WorldMiniMap.instance.SetZoneNumber(instance.currentActiveFieldArea);
        }
    }

    /// <summary>
    /// Returns the first area whose name matches, ignoring case, or -1 when none does; callers
    /// treat -1 as a signal to try a parent's name.
    /// </summary>
    int FindTargetArea(string _objectName)
    {
        int length = instance.lst_FieldArea.Count;
        for (int i = 0; i < length; i++)
        {
            if (instance.lst_FieldArea[i].gameObject.name.Equals(_objectName, System.StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the position of the active area's own transform.
    /// </summary>
    public Vector3 GetWarpTriggerPosition()
    {
        return instance.lst_FieldArea[instance.currentActiveFieldArea].transform.position;
    }

    /// <summary>
    /// Managers are asked in a fixed order: player, then monster, gadget and gimmick. The first one
    /// that claims the ID decides the result, and -1 means no manager claims it.
    /// </summary>
    public int GetObjectIDType(uint _objectID)
    {
        if (playerMgr.CheckPlayer(_objectID))
        {
            return (int)GlobalVariables.RANGE_TYPE.PLAYER;
        }

        if (monsterMgr.CheckMonster(_objectID))
        {
            return (int)GlobalVariables.RANGE_TYPE.MONSTER;
        }

        if (gagetMgr.CheckGadget(_objectID))
        {
            return (int)GlobalVariables.RANGE_TYPE.GADGET;
        }

        if (gimmickMgr.CheckGimmickObject(_objectID))
        {
            return (int)GlobalVariables.RANGE_TYPE.GIMMICK;
        }

        return -1;
    }

    /// <summary>
    /// Only the player type is sent to the player manager; every other type, gadget and gimmick
    /// included, is looked up as a monster.
    /// </summary>
    public Transform GetTarget(uint _objectID, int _objectType)
    {
        switch (_objectType)
        {
            case (int)GlobalVariables.RANGE_TYPE.PLAYER:
                return instance.GetPlayer(_objectID);
            case (int)GlobalVariables.RANGE_TYPE.MONSTER:
                return instance.GetMonster(_objectID);
            default: break;
        }

        return instance.GetMonster(_objectID);
    }

    /// <summary>
    /// Looks for a player first and falls back to a monster; the result is null if neither manager
    /// knows the ID.
    /// </summary>
    public Transform GetTarget(uint _objectID)
    {
        Transform target = null;
        target = GetPlayer(_objectID);

        if (target == null)
        {
            target = GetMonster(_objectID);
        }

        return target;
    }

    /// <summary>
    /// A player controller on the target or any ancestor wins over a monster controller. The method
    /// returns 0 for a null target or when neither controller is found.
    /// </summary>
    public uint GetTargetObjectID(Transform _target)
    {
        if (_target != null)
        {
            // 플레이어
            WorldMap_PC_Controller playerController = _target.GetComponent<WorldMap_PC_Controller>();
            if (playerController == null)
            {
                playerController = _target.GetComponentInParent<WorldMap_PC_Controller>();
                if (playerController != null)
                {
                    return playerController.objectID;
                }
            }
            else
            {
                return playerController.objectID;
            }

            // 몬스터
            WorldMap_Monster_Controller monsterController = _target.GetComponent<WorldMap_Monster_Controller>();
            if (monsterController == null)
            {
                monsterController = _target.GetComponentInParent<WorldMap_Monster_Controller>();
                if (monsterController != null)
                {
                    return monsterController.objectID;
                }
            }
            else
            {
                return monsterController.objectID;
            }
        }

        return 0;
    }

    /// <summary>
    /// The type decides which controller is searched for, first on the collider's object and then
    /// on its ancestors. Any type other than player or monster returns 0.
    /// </summary>
    public uint GetTargetObjectID(int _objectType, Transform _colTarget)
    {
        uint targetController = 0;

        // 플레이어 오브젝트
        if (_objectType == (int)GlobalVariables.RANGE_TYPE.PLAYER)
        {
            // 플레이어
            WorldMap_PC_Controller playerController = _colTarget.GetComponent<WorldMap_PC_Controller>();
            if (playerController == null)
            {
                playerController = _colTarget.GetComponentInParent<WorldMap_PC_Controller>();
            }

            if (playerController != null)
            {
                targetController = playerController.objectID;
            }
        }
        // 몬스터 오브젝트
        else if (_objectType == (int)GlobalVariables.RANGE_TYPE.MONSTER)
        {
            // 몬스터
            WorldMap_Monster_Controller monsterController = _colTarget.GetComponent<WorldMap_Monster_Controller>();
            if (monsterController == null)
            {
                monsterController = _colTarget.GetComponentInParent<WorldMap_Monster_Controller>();
            }

            if (monsterController != null)
            {
                targetController = monsterController.objectID;
            }
        }

        return targetController;
    }

    /// <summary>
    /// The result depends only on whether a player or monster controller is found on the collider
    /// or its ancestors.
    /// </summary>
    public bool CheckTargetObject(uint _objectID, Transform _colTarget)
    {
        // 플레이어
        WorldMap_PC_Controller playerController = _colTarget.GetComponent<WorldMap_PC_Controller>();
        if (playerController == null)
        {
            playerController = _colTarget.GetComponentInParent<WorldMap_PC_Controller>();
            if (playerController != null)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        // 몬스터
        WorldMap_Monster_Controller monsterController = _colTarget.GetComponent<WorldMap_Monster_Controller>();
        if (monsterController == null)
        {
            monsterController = _colTarget.GetComponentInParent<WorldMap_Monster_Controller>();
            if (monsterController != null)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Resolves the Transform to an ID and then to a type. A target that resolves to no player or
    /// monster, or whose controller is missing, counts as dead and returns true.
    /// </summary>
    public bool TargetObjectDie(Transform _target)
    {
        uint targetID = instance.GetTargetObjectID(_target);
        int targetIDType = instance.GetObjectIDType(targetID);

        if (targetIDType == (int)GlobalVariables.RANGE_TYPE.PLAYER)
        {
            WorldMap_PC_Controller pc = instance.GetPlayerController(targetID);
            if (pc != null)
            {
                return pc.IsObjectDie();
            }
        }
        else if (targetIDType == (int)GlobalVariables.RANGE_TYPE.MONSTER)
        {
            WorldMap_Monster_Controller mc = instance.GetMonsterController(targetID);
            if (mc != null)
            {
                return mc.IsObjectDie();
            }
        }

        return true;
    }

    /// <summary>
    /// Only monsters can be allied here; players and unresolved targets return false.
    /// </summary>
    public bool TargetObjectAlliance(Transform _target)
    {
        uint targetID = instance.GetTargetObjectID(_target);
        int targetIDType = instance.GetObjectIDType(targetID);

        if (targetIDType == (int)GlobalVariables.RANGE_TYPE.MONSTER)
        {
            WorldMap_Monster_Controller mc = instance.GetMonsterController(targetID);
            if (mc != null)
            {
                return mc.isAlliance;
            }
        }

        return false;
    }

    public bool InTheSafeZone(GameObject _gameObject)
    {
        // The safe-zone test combines the region code saved in PlayerPrefs with the object's
        // current position.
        return GlobalUtil.IsSafeZone(PlayerPrefs.GetInt("RegionCode"), _gameObject.transform.position);
    }

    public WorldMap_PlayerManager GetPlayerMgr()
    {
        return playerMgr;
    }

    /// <summary>
    /// An ID the player manager does not claim always goes to the monster manager, even if it
    /// belongs to no monster.
    /// </summary>
    public void AddHit(WorldMap_MonsterManager.WorldMap_HitInfo_Detail _detailInfo)
    {
        if (instance.CheckPlayer(_detailInfo.objectID))
        {
            instance.playerMgr.AddHit(_detailInfo);
        }
        else
        {
            instance.monsterMgr.AddMonsterHit(_detailInfo);
        }
    }

    /// <summary>
    /// Sends the strike to the player manager or the monster manager, on the same rule as AddHit.
    /// </summary>
    public void Strike(uint _target)
    {
        if (instance.CheckPlayer(_target))
        {
            instance.playerMgr.Strike(_target);
        }
        else
        {
            instance.monsterMgr.Strike(_target);
        }
    }
    #region 플레이어
    public bool CheckLocalPlayer(uint _objectID)
    {
        return instance.playerMgr.CheckLocalPlayer(_objectID);
    }

    public bool CheckPlayer(uint _objectID)
    {
        return instance.playerMgr.CheckPlayer(_objectID);
    }

    /// <summary>
    /// Resolves the Transform to an ID first, so a Transform without a player or monster controller
    /// gives ID 0 and is checked as that.
    /// </summary>
    public bool CheckPlayer(Transform _target)
    {
        uint targetController = instance.GetTargetObjectID(_target);
        if (instance.CheckPlayer(targetController))
        {
            return true;
        }

        return false;
    }

    void LeavePlayer(MMO.Receive_ZoneRemoveObject leave)
    {
        instance.playerMgr.LeaveOut(leave.objectID);
    }

    public Transform GetPlayer(uint _objectID)
    {
        return instance.playerMgr.GetPlayerTransform(_objectID);
    }

    public void PlayerLevelUp()
    {
    }

    /// <summary>
    /// Returns the zero vector when no player manager exists, as after OnEnable returned early.
    /// </summary>
    public Vector3 GetPlayerPosition(uint _objectID)
    {
        if (instance.playerMgr == null)
        {
            return Vector3.zero;
        }

        return instance.playerMgr.GetPlayerPosition(_objectID);
    }

    public Vector3 GetLocalPlayerPosition()
    {
        if (instance.playerMgr == null)
        {
            return Vector3.zero;
        }

        return instance.playerMgr.LocalPlayerPosition();
    }

    public WorldMap_PC_Controller GetLocalPlayerController()
    {
        if (instance.playerMgr == null)
        {
            return null;
        }

        return instance.playerMgr.GetLocalPlayerController();
    }

    public void GetPlayerPos_Other(List<IconInfo> _iconList)
    {
        if (instance.playerMgr == null)
        {
            return;
        }

        instance.playerMgr.GetPlayerPos_Other(_iconList);
    }

    /// <summary>
    /// A query with a side effect: when the local player is in battle it also calls
    /// BattleStateMessage(2) before returning true.
    /// </summary>
    public bool GetLocalPlayerBattleState()
    {
        WorldMap_PC_Controller lpc = instance.GetLocalPlayerController();

        if (lpc != null)
        {
            if (lpc.IsBattleState)
            {
                lpc.BattleStateMessage(2);
            }

            return lpc.IsBattleState;
        }

        return false;
    }

    /// <summary>
    /// Any one of three signals is enough to count as dead: the DIE state, zero hp, or the IsDie
    /// flag.
    /// </summary>
    public bool GetLocalPlayerDie()
    {
        WorldMap_PC_Controller lpc = instance.GetLocalPlayerController();

        if (lpc != null)
        {
            if (lpc.pcState.curState == E_PC_State.DIE || lpc.unitData.hp == 0 || lpc.IsDie)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Does nothing without a gadget manager; otherwise the gadget manager fills the supplied icon
    /// list.
    /// </summary>
    public void GetGadgetPos(List<IconInfo> _iconList)
    {
        if (instance.gagetMgr == null)
        {
            return;
        }

        instance.gagetMgr.GetGadgetPos(_iconList);
    }

    #region 클라이언트 참조형
    public WorldMap_PC_Controller GetPlayerController(uint _objectID)
    {
        return instance.playerMgr.GetPlayerController(_objectID);
    }

    
    public Transform GetMonster(uint _objectID)
    {
        return instance.monsterMgr.GetMonsterTransform(_objectID);
    }

    public WorldMap_PlayerManager GetPlayerManager()
    {
        return playerMgr;
    }

    /// <summary>
    /// Returns a new empty array rather than null when no monster manager exists.
    /// </summary>
    public GameObject[] GetActiveMonsters()
    {
        if (instance.monsterMgr == null)
        {
            return new GameObject[0];
        }

        return instance.monsterMgr.GetActivateMonster();
    }

    /// <summary>
    /// Uses the monster manager directly, without the instance or a null check.
    /// </summary>
    public Transform GetMonster()
    {
        return monsterMgr.GetMonster();
    }
    #endregion 클라이언트 참조형

    #region 서버 참조형
    public WorldMap_Monster_Controller GetMonsterController(uint _id)
    {
        return instance.monsterMgr.GetMonsterController(_id);
    }

    public WorldMap_PC_Controller GetWorldPCController(uint _id)
    {
        return instance.playerMgr.GetPlayerController(_id);
    }

    public void ReleaseMonster(uint _objectID)
    {
        instance.monsterMgr.ReleaseMonsters(_objectID, false);
    }
    #endregion 서버 참조형

    /// <summary>
    /// The hit info passes through the player manager first and then the monster manager, and each
    /// may return a replacement, so the monster step sees the player step's result.
    /// </summary>
    public WorldMap_MonsterManager.WorldMap_HitInfo ProjectileHits(Transform _t, WorldMap_MonsterManager.WorldMap_HitInfo _hitInfo)
    {
        WorldMap_MonsterManager.WorldMap_HitInfo hitInfo = _hitInfo;

        hitInfo = instance.playerMgr.PlayerProjectileHits(_t, hitInfo);
        hitInfo = instance.monsterMgr.MonsterProjectileHits(_t, hitInfo);

        return hitInfo;
    }

    /// <summary>
    /// A null hit info clears nothing; otherwise both managers clear their record of it.
    /// </summary>
    public void ClearProjectileHits(Transform _t, WorldMap_MonsterManager.WorldMap_HitInfo _hitInfo)
    {
        if (_hitInfo == null)
        {
            return;
        }

        instance.playerMgr.ClearPlayerProjectileHits(_hitInfo);
        instance.monsterMgr.ClearMonsterProjectileHits(_hitInfo);
    }

    /// <summary>
    /// A null packet clears nothing; otherwise both managers clear the hits recorded for this
    /// packet.
    /// </summary>
    public void ClearProjectileHits(Transform _t, MMO.Receive_SkillStrike _packet)
    {
        if (_packet == null)
        {
            return;
        }

        instance.playerMgr.ClearPlayerProjectileHits(_packet);
        instance.monsterMgr.ClearMonsterProjectileHits(_t, _packet);
    }

    public bool MonsterNormalAttackHits(MMO.Receive_NormalStruck _hit, int _skillID, int _curHit, int _maxHit, bool _isLocal)
    {
        return instance.monsterMgr.MonstersNormalAttackHit(_hit, _skillID, _curHit, _maxHit, _isLocal);
    }

    public bool MonsterSkillAttackHits(MMO.Receive_SkillStrike _hit, int _skillId, int _curHit, int _maxHit, int _sectionAngle, bool _isLocal)
    {
        return instance.monsterMgr.MonsterSkillAttackHits(_hit, _skillId, _curHit, _maxHit, _sectionAngle, _isLocal);
    }

    public bool MonsterNormalAttackLong(MMO.Receive_Archer_NormalAttack _hit, int _skillID, int _curHit, int _maxHit, bool _isLocal)
    {
        // Takes the attacker, target, damage type, damage, remaining hp and elemental damage list
        // out of the archer packet's info and passes them as separate arguments.
        return instance.monsterMgr.MonsterTargetAttack(_hit.info.objectID, _hit.info.targetID, _skillID, _curHit, _maxHit, _hit.info.damageType, _hit.info.damage, _hit.info.hp, _isLocal, _hit.info.lstElementDamage);
    }

    public void MonsterGrabHit(MMO.Receive_GrabStruck _grabInfo)
    {
        monsterMgr.GrabHit(_grabInfo);
    }

    public void MonsterGrabThrowHit(MMO.Receive_GrabStruck _grabInfo)
    {
        monsterMgr.GrabThrowHit(_grabInfo);
    }

    public void CleraGrabInfo(MMO.Receive_GrabStruck _grabInfo)
    {
        monsterMgr.CleraGrabInfo(_grabInfo);
    }

    public bool PlayerNormalHit_PK(MMO.Receive_NormalStruck _hit, int _skillID, int _curHit, int _maxHit, bool _isLocal)
    {
        return instance.playerMgr.PlayerNormalHit_PK(_hit, _skillID, _curHit, _maxHit);
    }

    public bool PlayerSkillHit_PK(MMO.Receive_SkillStrike _hit, int _skillID, int _curHit, int _maxHit, bool _isLocal)
    {
        return instance.playerMgr.PlayerSkillHit_PK(_hit, _skillID, _curHit, _maxHit, _isLocal);
    }

    public bool PlayerNormalAttackHits(MMO.Receive_NormalStruck _hit, int _skillId, int _curHit, int _maxHit)
    {
        return instance.playerMgr.PlayerNormalAttackHits(_hit, _skillId, _curHit, _maxHit);
    }

    public bool PlayerSkillAttackHits(MMO.Receive_SkillStrike _hit, int _skillId, int _curHit, int _maxHit)
    {
        return instance.playerMgr.PlayerSkillAttackHits(_hit, _skillId, _curHit, _maxHit);
    }

    public bool PlayerSkillAttackHits(MMO.Receive_SkillStrike _hit, int _skillId, int _curHit, int _maxHit, bool _actionPass)
    {
        return instance.playerMgr.PlayerSkillAttackHits(_hit, _skillId, _curHit, _maxHit, _actionPass);
    }

    public bool PlayerArrowAttackHits(MMO.Receive_Archer_NormalAttack _hit)
    {
        return instance.playerMgr.PlayerArrowAttackHits(_hit);
    }

    public void Release_Gaget(uint _objectID)
    {
        gagetMgr.Release_Gaget(_objectID);
    }

    public void GadgetTriggerOn(uint _gimmickObjectID, uint _userObjectID)
    {
        gagetMgr.TriggerOnGadget(_gimmickObjectID, _userObjectID);
    }

    public void GadgetTriggerOff(uint _gimmickObjectID, uint _userObjectID)
    {
        gagetMgr.TriggerOffGadget(_gimmickObjectID, _userObjectID);
    }

    public bool CheckGadget(uint _userObjectID)
    {
        return gagetMgr.Check_ActivateGadgetObject(_userObjectID);
    }

    /// <summary>
    /// Whether the gadget found through the target Transform is complete is decided by the gadget
    /// manager.
    /// </summary>
    public bool CheckGadgetComplete(Transform _target)
    {
        return gagetMgr.CheckGadgetComplete(_target);
    }

    public WorldMap_Gadget GetTriggerOnGadget(uint _userObjectID)
    {
        return gagetMgr.GetTriggerOnGadget(_userObjectID);
    }

    public WorldMap_Gaget_Controller GetTriggerOnGagetController(uint _userObjectID)
    {
        return instance.gagetMgr.GetTriggerOnGagetController(_userObjectID);
    }

    /// <summary>
    /// Releases the gimmicks and then clears every gadget.
    /// </summary>
    public void AllClearGimmick()
    {
        instance.gimmickMgr.ReleaseGimmick();
        instance.gagetMgr.GadgetAllClear();
    }
}
