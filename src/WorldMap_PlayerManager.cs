/*
 * Keeps every player model on the world map, both the local hero and remote heroes, and routes
 * network packets to them by object id. Hero records from the server live in dic_userData whether
 * or not a model exists. Spawned controllers live in dic_Player, so a player can be recorded but
 * not spawned. Awake prebuilds pools of models per character id and a queue of nameplates;
 * CreatePlayer takes from them and LeaveOut returns to them. Initialize must follow Awake: it sets
 * the start point and builds the NPCs from the NPC table. Update then shows or hides NPCs and
 * players by distance from the local hero.
 */
#define ENABLE_LOGS2

using MMO;
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldMap_PlayerManager : MonoBehaviour
{
    #region ::::::::: Components, Data, Container Or Same :::::::::
    /// <summary>
    /// Cached in Awake. It parents the models built for the local hero, and it is the root under
    /// which Fetch_Player looks up "Unit_Pool/Unit_&lt;JobType&gt;_Pool" by relative path.
    /// </summary>
    private Transform myTransform;
    /// <summary>
    /// Set by Initialize and passed to GlobalUtil.CreateWorldMapUnit when the local hero is built.
    /// Initialize therefore has to run before the two-argument CreatePlayer.
    /// </summary>
    private Transform playerStartTransform;

    /// <summary>
    /// Used in two places. Update adds it as a margin to GameOption's maxEyesight for other
    /// players, so they stay visible 5 units further than NPCs. GetNPCID_PlayerCloser uses it as
    /// the strict upper bound of its NPC search.
    /// </summary>
    private const float DETECT_NPC_RADIUS = 5.0f;
    private float checkEyesightElapsedTime;

    /// <summary>
    /// Network prefab for each character id, filled in Awake. Fetch_Player instantiates from it
    /// when that id's pool queue is empty, so callers must pass one of the ids registered in Awake.
    /// </summary>
    private Dictionary<int, GameObject> dic_unitPrefab = new Dictionary<int, GameObject>();
    /// <summary>
    /// Queue of idle models per character id. Awake prefills it, Fetch_Player dequeues from it, and
    /// LeaveOut enqueues under the unit's unitData.unitId. That unitId must therefore be one of the
    /// ids created here.
    /// </summary>
    private Dictionary<int, Queue<GameObject>> dic_PlayerPool = new Dictionary<int, Queue<GameObject>>(new IntegerCompare());
    /// <summary>
    /// Idle nameplates. Ten are prebuilt in Awake. LeaveOut puts a player's nameplate back here
    /// deactivated, and Fetch_PlayerNickName takes from here first.
    /// </summary>
    private Queue<UI_WorldMapNickName> que_nickName = new Queue<UI_WorldMapNickName>();

    /// <summary>
    /// Hero records sent by the server, keyed by object id, kept independently of whether a model
    /// is spawned. Each updater reads an entry, edits it and stores it back under the same key.
    /// CreatePlayer(uint) spawns from these records.
    /// </summary>
    private Dictionary<uint, CSPACKET_HEROINFO> dic_userData = new Dictionary<uint, CSPACKET_HEROINFO>(new ObjectIDCompare());
    /// <summary>
    /// Spawned controllers keyed by object id, the local hero included. Remote entries are
    /// WorldMap_PC_NetworkController instances stored through their WorldMap_PC_Controller base
    /// type. Most packet handlers look their target up here and do nothing when it is absent.
    /// </summary>
    private Dictionary<uint, WorldMap_PC_Controller> dic_Player = new Dictionary<uint, WorldMap_PC_Controller>(new ObjectIDCompare());
    /// <summary>
    /// Nickname to object id, used by GetPlayerObjectId. An entry is added only when the name is
    /// not present yet, so with duplicate names the first player registered keeps it. LeaveOut
    /// removes entries and ReleaseAll clears them all.
    /// </summary>
    private Dictionary<string, uint> dic_players_nick = new Dictionary<string, uint>();
    /// <summary>
    /// NPC controllers by NPC id. CreateNPCPlayer stores the value even when the prefab has no
    /// NPC_LobbyController, so values can be null. Most loops over this map skip null entries.
    /// </summary>
    private Dictionary<int, NPC_LobbyController> dic_npcs = new Dictionary<int, NPC_LobbyController>(new IntegerCompare());

    /// <summary>
    /// Parent of every NPC created by CreateNPCPlayer. It is made in Initialize at the scene root,
    /// not under this manager's transform.
    /// </summary>
    private Transform npcPool;

    /// <summary>
    /// The local hero's record. Its object_id is what every "is this the local player" comparison
    /// in this class checks against. It is written by the offline branch of Initialize and by the
    /// two-argument CreatePlayer when localPlayer is true.
    /// </summary>
    private CSPACKET_HEROINFO localHeroInfo { get; set; }

    /// <summary>
    /// Inactive turret objects, one queue per skill id. ReleaseTurret fills it; the queue for a
    /// skill is created the first time an object of that skill is released.
    /// </summary>
    public Dictionary<int, Queue<GameObject>> dic_skillPool = new Dictionary<int, Queue<GameObject>>(new IntegerCompare());     // Turret
    #endregion

    #region >>>>>>>>> Initialize <<<<<<<<<
    /// <summary>
    /// Builds the pool hierarchy: a "Unit_Pool" child holding one "Unit_&lt;JobType&gt;_Pool" child
    /// per character id, each prefilled with five models, plus ten hidden nameplates under the
    /// world-map UI. TableManager, AssetBundleManager, WorldMap_FieldManager and UI_WorldMap
    /// instances must already exist when this runs.
    /// </summary>
    private void Awake()
    {
        myTransform = transform;
        // Fetch_Player finds its pool parents by a path relative to this transform, so renaming
        // this object does not affect that lookup.
        myTransform.name = "Players_Pool";

        GameObject unit_pool = new GameObject();
        unit_pool.name = "Unit_Pool";
        unit_pool.transform.parent = myTransform;
        unit_pool.transform.position = Vector3.zero;
        unit_pool.transform.rotation = Quaternion.identity;

        // These four ids are the only keys in dic_PlayerPool and dic_unitPrefab. They are the same
        // four cases that GetModelPrefab maps to field prefabs.
        int[] unitIDs = {   10101001, 
                            10102001, 
                            10103001, 
                            10104001 };

        for (int i=0;i<unitIDs.Length;++i)
        {
            GameObject job_base_pool = new GameObject();
            job_base_pool.transform.parent = unit_pool.transform;
            // Fetch_Player rebuilds this exact string, with the same JobType cast, to find the
            // parent for models it creates later, so both formats must stay identical.
            job_base_pool.name = string.Format("Unit_{0}_Pool", (JobType)unitIDs[i]);
            job_base_pool.transform.position = Vector3.zero;
            job_base_pool.transform.rotation = Quaternion.identity;

            dic_PlayerPool.Add(unitIDs[i], new Queue<GameObject>());

            TableDataBaseCharacter baseTable = TableManager.instance.tableBaseCharacter.GetData(unitIDs[i]);
            // Loads the "_Network" variant of the character's in-game prefab path. The
            // two-argument CreatePlayer builds the same resource name.
            GameObject prefab = AssetBundleManager.instance.Load(string.Format("{0}_Network", baseTable.ingameprefabPath)) as GameObject;
            GameObject unit = null;

            dic_unitPrefab.Add(unitIDs[i], prefab);

            // Five models per id, so Awake leaves twenty prebuilt models across the four pools.
            const int maxValue = 5;
            for (int n = 0; n < maxValue; ++n)
            {
                unit = Object.Instantiate(prefab) as GameObject;
                unit.transform.parent = job_base_pool.transform;
                // Pooled models stay active. Instead, their controller member is disabled and they
                // are parked at (-1000, 0, -1000) until CreatePlayer positions and initializes
                // them.
                unit.SetActive(true);

                WorldMap_PC_Controller unitController = unit.GetComponent<WorldMap_PC_Controller>();
                unitController.controller.enabled = false;
                unit.transform.position = new Vector3(-1000, 0, -1000);

                dic_PlayerPool[unitIDs[i]].Enqueue(unit);
            }
        }

        UI_WorldMapNickName nickName = null;
        GameObject nickName_prefab = null;

        // Ten nameplates are prebuilt, parented under the UI nickname root, and left inactive.
        // When this queue runs dry, Fetch_PlayerNickName instantiates more.
        for (int i = 0; i < 10; ++i)
        {
            nickName_prefab = Instantiate(WorldMap_FieldManager.instance.nickNamePrefab) as GameObject;
            nickName = nickName_prefab.GetComponent<UI_WorldMapNickName>();
            nickName.transform.parent = UI_WorldMap.instance.GetTranNickName();
            nickName.transform.position = Vector3.zero;
            nickName.transform.rotation = Quaternion.identity;
            nickName.transform.localScale = Vector3.one;
            nickName.gameObject.SetActive(false);
            que_nickName.Enqueue(nickName);
        }
    }

    /// <summary>
    /// Stores the start point, spawns a placeholder local hero when no WorldMap_PacketManager
    /// instance exists, then creates the NPC pool and every NPC of the active scene. If called
    /// again, a second NPC_Pool object is created, and NPC ids already present are skipped with a
    /// warning.
    /// </summary>
    public void Initialize(Transform _startPoint)
    {
        playerStartTransform = _startPoint;

        // Without a packet manager, no server hero record will arrive. A hero record is filled in
        // locally with fixed character, stats, three skills and the nickname "Local", and it is
        // spawned as the local player. Its object_id keeps its default value.
        if (null == WorldMap_PacketManager.instance)
        {
            CSPACKET_HEROINFO temp = new CSPACKET_HEROINFO();
            temp.character = (uint)10104001;
            temp.dir = new vector2(0, 0);
            temp.pos = new vector2(0, 0);
            temp.attackSpeed = 1.2f;
            temp.moveSpeed = 2.3f;
            temp.hp = 500;
            temp.maxHp = 1000;
            temp.selectSkills = new ushort[3];
            temp.selectSkills[0] = (ushort)3501;
            temp.selectSkills[1] = (ushort)3504;
            temp.selectSkills[2] = (ushort)3510;
            temp.nickName = "Local";

            localHeroInfo = temp;
            CreatePlayer(temp, true);
        }

        // The object is created without a parent, so it sits at the scene root rather than under
        // this manager.
        GameObject npcPoolObj = new GameObject();
        npcPoolObj.name = "NPC_Pool";
        npcPool = npcPoolObj.transform;

        checkEyesightElapsedTime = 0f;
        CreateNPCPlayer();
    }

    /// <summary>
    /// Every frame, when a local controller exists, NPCs within maxEyesight are activated and the
    /// rest deactivated. Players are shown when they are within maxEyesight plus DETECT_NPC_RADIUS,
    /// or when they are in the local party. With maxEyesight 20, an NPC at 22 is hidden while a
    /// player at 22 stays visible (22 &lt; 25), and a player at 26 shows only if partied. The local
    /// hero is also in dic_Player at distance 0, so it always stays active.
    /// </summary>
    private void Update()
    {
        checkEyesightElapsedTime += Time.deltaTime;
        checkEyesightElapsedTime = 0f;
        // GetLocalPlayerController scans dic_Player linearly, so this lookup costs one pass over
        // all spawned players per frame.
        WorldMap_PC_Controller localCtrl = GetLocalPlayerController();

        if (null != localCtrl)
        {
            var npcTempEnum = dic_npcs.GetEnumerator();
            while (npcTempEnum.MoveNext())
            {
                if (null == npcTempEnum.Current.Value)
                {
                    continue;
                }
                float dis = Vector3.Distance(localCtrl.transform.position, npcTempEnum.Current.Value.transform.position);
                if (dis < GameOption.instance.maxEyesight)
                {
                    npcTempEnum.Current.Value.gameObject.SetActive(true);
                }
                else
                {
                    npcTempEnum.Current.Value.gameObject.SetActive(false);
                }
            }

            var playerEnum = dic_Player.GetEnumerator();
            while (playerEnum.MoveNext())
            {
                bool bActive = false;
                WorldMap_PC_Controller ctrl = playerEnum.Current.Value;
                // Party membership is checked by both object id and nickname. It keeps a player
                // visible at any distance; the check is skipped when no UI_Party_mmo instance
                // exists.
                if (null != UI_Party_mmo.instance && UI_Party_mmo.instance.CheckMyParty(ctrl.objectID, ctrl.nickName))
                {
                    bActive = true;
                }

                float distance = Vector3.Distance(localCtrl.transform.position, ctrl.transform.position);
                if (distance < GameOption.instance.maxEyesight + DETECT_NPC_RADIUS)
                {
                    bActive = true;
                }

                // Hidden players remain in dic_Player. Packet handlers still reach them, but the
                // PK hit methods skip targets whose GameObject is inactive.
                ctrl.gameObject.SetActive(bActive);
            }
        }
    }

    /// <summary>
    /// Sets every NPC entry to null. The keys are gathered into a list first, so the dictionary is
    /// not written while it is being enumerated. After that the NPC pool is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        List<int> keys = new List<int>();
        var iter = dic_npcs.GetEnumerator();
        while (iter.MoveNext())
        {
            keys.Add(iter.Current.Key);
        }
        for (int i = 0; i < keys.Count; i++)
        {
            dic_npcs[keys[i]] = null;
        }
        keys.Clear();

        Destroy(npcPool);
    }
    #endregion

    #region -------- 로컬 대리인들의 모습 변경 ---------
    /// <summary>
    /// Applies a whole equipment array to a spawned player's PlayerParts. It does nothing when the
    /// player is not spawned or has no PlayerParts. The stored hero record is not touched here;
    /// UpdateUserData_Shape does that separately.
    /// </summary>
    public void PlayerPartsChange(uint _objectID, uint[] _equips)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return;
        }

        PlayerParts parts = dic_Player[_objectID].GetComponent<PlayerParts>();
        if(null==parts)
        {
            return;
        }

        parts.ChangeParts(_equips);
    }

    /// <summary>
    /// Changes a single part slot on a spawned player's PlayerParts. An absent PlayerParts logs a
    /// warning; an unspawned player is ignored without logging.
    /// </summary>
    public void ChangePlayerParts(uint _playerID, int _partType, int _item_id)
    {
        if (!dic_Player.ContainsKey(_playerID))
        {
            return;
        }

        PlayerParts parts = dic_Player[_playerID].GetComponent<PlayerParts>();
        if (null == parts)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PlayerManager : CreatePlayer] Player Parts is Null");
            return;
        }

        parts.ChangeParts(_partType, _item_id);
    }

    /// <summary>
    /// Forwards the effect number to the spawned player's SetEnchantEff; unknown ids are ignored.
    /// </summary>
    public void ShapeffectChange(uint _playerID, int _num)
    {
        if (!dic_Player.ContainsKey(_playerID))
        {
            return;
        }

        dic_Player[_playerID].SetEnchantEff(_num);
    }
    #endregion

    #region o Source 2: 만들어진 플레이어를 삭제하기 o
    /// <summary>
    /// Same effect as ReleaseAll: every spawned controller is deactivated and both the player and
    /// nickname maps are cleared.
    /// </summary>
    public void DeleteGameobject()
    {
        ReleaseAll();
    }
    #endregion

    #region o Source 1-1: 로컬 플레이어 오브젝트정보 반영 및 생성 o
    /// <summary>
    /// Builds a fresh model through GlobalUtil.CreateWorldMapUnit rather than from the pool. With
    /// localPlayer true, the network controller is swapped for a WorldMap_PC_Controller, and the
    /// camera, registration, buttons, user info, quests and UI backgrounds are set up. With
    /// localPlayer false, the only step after the controller check is deactivating the model.
    /// </summary>
    public void CreatePlayer(CSPACKET_HEROINFO info, bool localPlayer)
    {
        // A known object id, or a character of 0, ends the call before anything is created.
        if (dic_Player.ContainsKey(info.object_id))
        {
            return;
        }
        if (info.character == 0)
        {
            return;
        }

        int chr_id = (int)info.character;
        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(chr_id);
        string resName = string.Format("{0}_Network", data.ingameprefabPath);
        // GetModelPrefab yields null for ids outside the four pooled characters. If no model
        // object comes back, the method returns.
        GameObject modelObject = GlobalUtil.CreateWorldMapUnit(GetModelPrefab(chr_id), info, myTransform, playerStartTransform, resName);

        if (null == modelObject) { return; }

        modelObject.SetActive(true);
        WorldMap_PC_NetworkController networkController = modelObject.GetComponent<WorldMap_PC_NetworkController>();
        if (null == networkController)
        {
            return;
        }

        if (localPlayer)
        {
            // DestroyImmediate is used instead of Destroy because Destroy is deferred to the end
            // of the frame. With Destroy, the network controller would still sit beside the new
            // WorldMap_PC_Controller during this call.
            DestroyImmediate(networkController);
            WorldMap_PC_Controller pc_controller = modelObject.gameObject.AddComponent<WorldMap_PC_Controller>();

            // With the free camera, MainCameraManager only retargets. Otherwise CameraManager is
            // first moved to the model's position and then targeted, so the camera starts at the
            // hero.
            if (GlobalUtil.GetUseFreeCamera())
            {
                MainCameraManager.instance.SetCameraTarget(pc_controller.transform);
            }
            else
            {
                CameraManager.instance.gameObject.transform.position = modelObject.transform.position;
                CameraManager.instance.SetCameraTarget(pc_controller.transform);
            }

            // From here on, CheckLocalPlayer, GetLocalPlayerController and the other local checks
            // resolve to this hero's object_id.
            localHeroInfo = info;
            pc_controller.Initialize(info, Fetch_PlayerNickName());

            // The PK point is read from the user's wealth data, not from the packet.
            pc_controller.SetPkPoint((int)NetworkData.UserInfo.instance.GetGoods(WealthType.PKPoint));

            if (!dic_Player.ContainsKey(info.object_id))
            {
                dic_Player.Add(info.object_id, pc_controller);
            }
            if (!dic_players_nick.ContainsKey(info.nickName))
            {
                dic_players_nick.Add(info.nickName, info.object_id);
            }

            // Copies the first three entries of info.selectSkills, so the record must carry at
            // least three skills; fewer would throw an index error.
            int[] selectSkills = new int[3];
            for (int i = 0; i < selectSkills.Length; i++)
            {
                selectSkills[i] = info.selectSkills[i];
            }

            // The skill and charge buttons and the vehicle lock are set up only when NetworkData
            // holds character data.
            if (null != NetworkData.UserInfo.instance.Character)
            {
                UI_ButtonIcons.SetButtonIcon((int)info.character, selectSkills);
                UI_ButtonIcons.SetButtonIcon(E_BUTTONS.CHARGE, pc_controller.unitData.chargetAttackID);
                UI_Buttons.instance.SetVehicleLock();
            }

            if (localPlayer && null != UI_UserInfo_mmo.instance)
            {
                UI_UserInfo_mmo.instance.SetWorldUserInfo((int)info.character, (int)info.hp, (int)info.maxHp, (int)info.level);
            }

            // Quest setup runs only outside dungeons, and only when a field manager exists.
            // CreateQuestManager resets and re-requests quest data at the hero's level.
            if (null != WorldMap_FieldManager.instance && false == WorldMap_FieldManager.instance.IsDungeon)
            {
                CreateQuestManager((int)info.level);
            }

            // Both UI backgrounds are hidden once the local hero exists; each call is skipped when
            // its UI instance is missing.
            if (null != UI_Joystick.instance)
            {
                UI_Joystick.instance.SetVisible_BG(false);
            }
            if (null != UI_WorldMap.instance)
            {
                UI_WorldMap.instance.SetVisible_BG(false);
            }
        }

        if (!localPlayer)
        {
            modelObject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns a remote player from the pool. The local hero's id is ignored, and an id already
    /// spawned only logs a warning. The model is placed from the record's pos x and z through
    /// GlobalUtil.GetWorldMapStartPosition, initialized with a nameplate, registered, given its
    /// vehicle state, and indexed by nickname.
    /// </summary>
    public void CreatePlayer(CSPACKET_HEROINFO _userData)
    {
        if (_userData.object_id == localHeroInfo.object_id)
        {
            return;
        }
        if (dic_Player.ContainsKey(_userData.object_id))
        {
            Debug.LogWarning("Create Fail. already Player Unit");
            return;
        }

        const float yValue = 100f;
        // _userData.character is used as a pool key, so it must be one of the four ids pooled in
        // Awake.
        GameObject goPlayer = Fetch_Player((int)_userData.character);
        if (null == goPlayer)
        {
            return;
        }
        WorldMap_PC_NetworkController netPlayer = goPlayer.GetComponent<WorldMap_PC_NetworkController>();
        if (null == netPlayer)
        {
            return;
        }

        netPlayer.transform.position = GlobalUtil.GetWorldMapStartPosition(new Vector3(_userData.pos.x, 0, _userData.pos.z), Vector3.zero, yValue);
        netPlayer.Initialize(_userData, Fetch_PlayerNickName());
        // Registration happens before the vehicle step because SetVehicle and ReleaseVehicle reach
        // the model only through dic_Player.
        dic_Player.Add(_userData.object_id, netPlayer);

        // The player is mounted only when a vehicle id is set and vehicleOn is 1. Otherwise
        // ReleaseVehicle runs, which also writes vehicleOn = 0 into the stored record if one
        // exists.
        if (_userData.vehicleID > 0 && _userData.vehicleOn == 1)
        {
            SetVehicle(_userData.object_id, (int)_userData.vehicleID);
        }
        else
        {
            ReleaseVehicle(_userData.object_id);
        }

        if (!dic_players_nick.ContainsKey(_userData.nickName))
        {
            dic_players_nick.Add(_userData.nickName, _userData.object_id);
        }
    }

    /// <summary>
    /// Spawns a player from its stored record, so AddUserData or SaveUserData has to run first. Ids
    /// with no record are ignored.
    /// </summary>
    public void CreatePlayer(uint _objectID)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }
        CreatePlayer(dic_userData[_objectID]);
    }
    #endregion

    #region o Source 3: CreatePlayer에서 사용하는 함수들 o
    /// <summary>
    /// Takes an idle model for the character from its queue. When the queue is empty, a new
    /// instance is created under the pool parent found by name, or null is returned if that parent
    /// is missing. A newly created instance is not parked or given a disabled controller the way
    /// Awake's instances are.
    /// </summary>
    private GameObject Fetch_Player(int _characterID)
    {
        if (dic_PlayerPool[_characterID].Count <= 0)
        {
            string poolName = string.Format("Unit_Pool/Unit_{0}_Pool", (JobType)_characterID);
            Transform poolTransform = transform.Find(poolName);
            if (poolTransform == null)
            {
                Debug.LogWarning("FAIL");
                return null;
            }

            GameObject go = Instantiate(dic_unitPrefab[_characterID]) as GameObject;
            go.transform.parent = poolTransform;
            return go;
        }
        else
        {
            return dic_PlayerPool[_characterID].Dequeue();
        }
    }

    /// <summary>
    /// Returns a nameplate from the queue, or instantiates one when the queue is empty or the
    /// dequeued entry is null. It is then placed under the UI nickname root at (1000, 0, 1000) with
    /// identity rotation and unit scale. The nameplate is not reactivated here.
    /// </summary>
    private UI_WorldMapNickName Fetch_PlayerNickName()
    {
        UI_WorldMapNickName nickNameGO = null;

        if (que_nickName.Count <= 0)
        {
            GameObject nickName_prefab = Instantiate(WorldMap_FieldManager.instance.nickNamePrefab) as GameObject;
            nickNameGO = nickName_prefab.GetComponent<UI_WorldMapNickName>();
        }
        else
        {
            nickNameGO = que_nickName.Dequeue();

            // Unity's overloaded null check is also true for a nameplate whose object was
            // destroyed while it sat in the queue, so such entries are replaced with a new
            // instance.
            if (null == nickNameGO)
            {
                Debug.LogWarning("Nick Name Is Null. Current Pos = Fetch_PlayerNickName.Dequeue()");
                GameObject nickName_prefab = Instantiate(WorldMap_FieldManager.instance.nickNamePrefab) as GameObject;
                nickNameGO = nickName_prefab.GetComponent<UI_WorldMapNickName>();
            }
        }

        nickNameGO.transform.parent = UI_WorldMap.instance.GetTranNickName();
        nickNameGO.transform.position = new Vector3(1000, 0, 1000);     // 화면 밖으로 내모사
        nickNameGO.transform.rotation = Quaternion.identity;
        nickNameGO.transform.localScale = Vector3.one;
        return nickNameGO;
    }
    #endregion

    #region NPC 
    /// <summary>
    /// Walks the NPC table by index. It skips null rows, ids already created, rows whose sceneName
    /// differs from the active scene (case-insensitive) and prefabs that fail to load. Each
    /// remaining NPC gets the row's position, Y rotation and uniform scale. They all start
    /// inactive, so Update reveals them once the local hero comes within eyesight.
    /// </summary>
    public void CreateNPCPlayer()
    {
        int max = TableManager.instance.tableDataNPCPlayer.GetCount();
        TableDataNPCPlayer npcData;

        for (int i = 0; i < max; ++i)
        {
            npcData = TableManager.instance.tableDataNPCPlayer.GetDataByIndex(i);
            if (null == npcData)
            {
                continue;
            }

            if (dic_npcs.ContainsKey(npcData.npcID))
            {
                LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreateNPC] User Already Contains. Object Id -> {0}", npcData.npcID);
                continue;
            }

            if (false == SceneManager.GetActiveScene().name.Equals(npcData.sceneName, System.StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            GameObject prefab = AssetBundleManager.instance.Load(npcData.prefabs) as GameObject;
            if (null == prefab)
            {
                continue;
            }

            GameObject npc = Object.Instantiate(prefab) as GameObject;
            if (null == npc)
            {
                LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreateNPCPlayer] Not Found Prefab Path.{0}", npcData.prefabs);
                continue;
            }

            string title = CommonMethod.GetLocalText(npcData.localize_title);
            string nickName = CommonMethod.GetLocalText(npcData.localize_nickname);

            // Both Format calls leave the localized nickname unchanged, so the object's name is
            // that nickname. The label then reads it back from npc.name.
            npc.name = string.Format(string.Format("{0}", nickName));
            npc.transform.parent = npcPool;
            npc.transform.position = new Vector3(npcData.pos_x, npcData.pos_y, npcData.pos_z);
            npc.transform.rotation = Quaternion.Euler(0.0f, npcData.rotation_y, 0.0f);
            npc.transform.localScale = new Vector3(npcData.scale, npcData.scale, npcData.scale);

            NPC_LobbyController controller = npc.transform.GetComponent<NPC_LobbyController>();
            // When the prefab has no NPC_LobbyController, the label and mark setup is skipped, but
            // a null entry is still added to dic_npcs below.
            if (controller)
            {
                controller.SetData_ID(npcData.npcID);
                controller.SetData_Label(npcData.dialogRadius, npc.name, title);
                controller.SetData_Mark(NPC_STATUS.NONE, npcData.markRadius);
            }

            npc.SetActive(false);
            dic_npcs.Add(npcData.npcID, controller);
        }
    }

    /// <summary>
    /// Calls each NPC controller's own Destroy, destroys its GameObject, then removes those keys
    /// after the loop so the dictionary is not changed while being enumerated. Null entries are
    /// left in the map.
    /// </summary>
    public void DeleteAllNPC()
    {
        NPC_LobbyController npc = null;
        List<int> removeKeys = new List<int>();
        var iter = dic_npcs.GetEnumerator();
        while (iter.MoveNext())
        {
            npc = iter.Current.Value;
            if (null != npc)
            {
                npc.Destroy();
                Destroy(npc.gameObject);
                removeKeys.Add(iter.Current.Key);
            }
        }

        for (int i = 0; i < removeKeys.Count; ++i)
        {
            dic_npcs.Remove(removeKeys[i]);
        }
    }

    /// <summary>
    /// An id of 0 is treated as no NPC, and unknown ids also return null.
    /// </summary>
    public NPC_LobbyController GetNPCController(int _npcID)
    {
        if (_npcID == 0)
        {
            return null;
        }

        if (dic_npcs.ContainsKey(_npcID))
        {
            return dic_npcs[_npcID];
        }
        return null;
    }

    /// <summary>
    /// True as soon as any non-null NPC reports isConversation; false when none does or the map is
    /// empty.
    /// </summary>
    public bool IsConversation()
    {
        NPC_LobbyController npc = null;
        var iter = dic_npcs.GetEnumerator();
        while (iter.MoveNext())
        {
            npc = iter.Current.Value;
            if (null != npc)
            {
                if (npc.isConversation)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// For each active NPC, the minimap's existing icon is moved first. Only when UpdateIconUnit
    /// reports false is a new NPC_PLAYER IconInfo appended to the caller's list. The list is only
    /// appended to, never cleared.
    /// </summary>
    public void ActiveNPC_PosList(List<IconInfo> _iconList)
    {
        var iter = dic_npcs.GetEnumerator();
        while (iter.MoveNext())
        {
            NPC_LobbyController npc = iter.Current.Value;
            if (null == npc)
            {
                continue;
            }

            if (false == npc.gameObject.activeSelf)
            {
                continue;
            }

            if (false == UI_WorldMiniMap.instance.UpdateIconUnit(npc.npcID, npc.transform.position))
            {
                IconInfo temp = new IconInfo();
                temp.iconType = eICON_TYPE.NPC_PLAYER;
                temp.position = npc.transform.position;
                temp._objectID = npc.npcID;
                temp._status = true;

                _iconList.Add(temp);
            }
        }
    }
    #endregion

    #region PlayerObjectData
    /// <summary>
    /// Compares against the stored local record, so it works even before the local model is
    /// spawned.
    /// </summary>
    public bool CheckLocalPlayer(uint _objectID)
    {
        if (localHeroInfo.object_id == _objectID)
        {
            return true;
        }
        return false;
    }

    public uint GetLocalPlayerObjId()
    {
        return localHeroInfo.object_id;
    }

    /// <summary>
    /// Walks dic_Player and returns the key of the last non-local entry in enumeration order, or 0
    /// when only the local hero or nobody is spawned.
    /// </summary>
    public uint GetRandomPlayerObjectID()
    {
        uint temp = 0;
        var playerIter = dic_Player.GetEnumerator();
        while (playerIter.MoveNext())
        {
            if (localHeroInfo.object_id == playerIter.Current.Key)
            {
                continue;
            }

            temp = playerIter.Current.Key;
        }

        return temp;
    }

    /// <summary>
    /// True for players that are either spawned or merely recorded from the server.
    /// </summary>
    public bool CheckPlayer(uint _object)
    {
        return dic_Player.ContainsKey(_object) || dic_userData.ContainsKey(_object);
    }

    /// <summary>
    /// Forwards the id and position to the spawned controller's PlayerRevival. An unknown id logs a
    /// warning and does nothing.
    /// </summary>
    public void PlayerRevival(uint _objectID, vector2 _pos)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            Debug.LogWarning(string.Format("Player GameObject Not Found. {0}", _objectID));
            return;
        }
        dic_Player[_objectID].PlayerRevival(_objectID, _pos);
    }

    public void PlayerDie(uint _objectID)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return;
        }
        dic_Player[_objectID].Die();
    }
    #endregion

    #region o Source 4: 플레이어의 위치 또는 현재 정보 얻어오기 o
    /// <summary>
    /// Returns null for ids that are not spawned. ClearPlayerProjectileHits relies on this to
    /// detect an unknown attacker.
    /// </summary>
    public Transform GetPlayerTransform(uint _object)
    {
        if (!dic_Player.ContainsKey(_object))
        {
            return null;
        }

        return dic_Player[_object].transform;
    }

    public WorldMap_PC_Controller GetPlayerController(uint _id)
    {
        if (!dic_Player.ContainsKey(_id))
        {
            return null;
        }

        return dic_Player[_id];
    }

    /// <summary>
    /// Returns Vector3.zero for unspawned ids, which callers cannot tell apart from a player
    /// standing at the origin.
    /// </summary>
    public Vector3 GetPlayerPosition(uint _objectID)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return Vector3.zero;
        }

        return dic_Player[_objectID].transform.position;
    }

    /// <summary>
    /// Scans the stored values and compares each controller's objectID with the local record,
    /// skipping nulls. Returns null when the local hero is not spawned.
    /// </summary>
    public WorldMap_PC_Controller GetLocalPlayerController()
    {
        WorldMap_PC_Controller playerController = null;
        var iter = dic_Player.GetEnumerator();
        while (iter.MoveNext())
        {
            playerController = iter.Current.Value;
            if (null != playerController)
            {
                if (playerController.objectID == localHeroInfo.object_id)
                {
                    return playerController;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same minimap pattern as ActiveNPC_PosList, but for every spawned player except the local
    /// hero: move the existing icon, or append a PLAYER_OTHER icon when UpdateIconUnit returns
    /// false. Object ids are cast to int for the minimap.
    /// </summary>
    public void GetPlayerPos_Other(List<IconInfo> _iconList)
    {
        var iter = dic_Player.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Value.objectID == localHeroInfo.object_id)
            {
                continue;
            }
            if (false == UI_WorldMiniMap.instance.UpdateIconUnit((int)iter.Current.Value.objectID, iter.Current.Value.transform.position))
            {
                IconInfo temp = new IconInfo();
                temp.iconType = eICON_TYPE.PLAYER_OTHER;
                temp.position = iter.Current.Value.transform.position;
                temp._objectID = (int)iter.Current.Value.objectID;
                temp._status = true;
                _iconList.Add(temp);
            }
        }
    }
    #endregion

    #region ++++++++++ Move ++++++++++
    /// <summary>
    /// The packet is cast to Receive_MoveStart whatever its protocol, so move-start,
    /// position-update and move-end packets must all arrive as that type. Updates for the local
    /// hero's id or for unspawned players are dropped. A player in a guard or counter-guard state
    /// takes GuardMove for every protocol; otherwise the protocol picks one of three calls, and any
    /// other protocol is ignored.
    /// </summary>
    public void Move(ReceivePacket _move)
    {
        WorldMap_SM_Protocol protocol = _move.protocol;

        Receive_MoveStart ms = _move as Receive_MoveStart;
        uint object_id = ms.move.objectID;
        if (localHeroInfo.object_id == object_id)
        {
            return;
        }
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        if ((dic_Player[object_id].isGuard || dic_Player[object_id].isCounterGuard))
        {
            dic_Player[object_id].GuardMove(_move);
            return;
        }

        if (protocol == WorldMap_SM_Protocol.FIELD_SM_MOVE_START)
        {
            dic_Player[object_id].MoveStart(ms);
        }
        else if (protocol == WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION)
        {
            dic_Player[object_id].SetPacket(ms);
        }
        else if (protocol == WorldMap_SM_Protocol.FIELD_SM_MOVE_END)
        {
            dic_Player[object_id].SetMoveEndPacket(ms.move);
        }
    }

    /// <summary>
    /// Snaps a remote player to the packet's x and z, keeps its current height, and turns it to
    /// face the packet's direction on the horizontal plane. The local hero and unspawned ids are
    /// ignored.
    /// </summary>
    public void MoveUpdate(CSPACKET_HEROMOVE _moveInfo)
    {
        uint object_id = _moveInfo.objectID;
        if (localHeroInfo.object_id == object_id)
        {
            return;
        }
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        dic_Player[object_id].transform.position = new Vector3(_moveInfo.pos.x,
                                                               dic_Player[object_id].transform.position.y,
                                                               _moveInfo.pos.z);
        dic_Player[object_id].transform.rotation = Quaternion.LookRotation(new Vector3(_moveInfo.dir.x, 0, _moveInfo.dir.z), Vector3.up);
    }
    #endregion

    #region ++++++++++ Sector +++++++++++
    /// <summary>
    /// Returns a spawned player's model and nameplate to the pools and reports true. The record in
    /// dic_userData is kept, so CreatePlayer(uint) can spawn the player again. Returns false when
    /// the player was not spawned.
    /// </summary>
    public bool SectorRemovePlayer(uint _objectID)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return false;
        }

        LeaveOut(_objectID);
        return true;
    }
    #endregion

    #region ------- Warp -------
    /// <summary>
    /// Sends every spawned player except the local hero back to the pools. The ids are collected
    /// first because LeaveOut removes entries from dic_Player. Their records stay in dic_userData.
    /// </summary>
    public void LocalPlayerWarp()
    {
        List<uint> ids = new List<uint>();
        var iter = dic_Player.GetEnumerator();
        while (iter.MoveNext())
        {
            if (localHeroInfo.object_id == iter.Current.Key)
            {
                continue;
            }
            ids.Add(iter.Current.Key);
        }

        for (int i = 0; i < ids.Count; ++i)
        {
            LeaveOut(ids[i]);
        }
    }

    /// <summary>
    /// Moves the local hero into the portal with the packet's region code and position, then clears
    /// every other spawned player. Nothing happens if the local hero is not spawned.
    /// </summary>
    public void PlayerWarp(Receive_Zone_Warp warp)
    {
        uint object_id = localHeroInfo.object_id;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        if (localHeroInfo.object_id != object_id)
        {
            return;
        }

        dic_Player[object_id].InPortal((int)warp.regionCode, warp.pos);
        LocalPlayerWarp();
    }

    /// <summary>
    /// Moves the local hero through the portal index, and hands the target server to
    /// WorldMap_PortalManager before clearing the other players. The server is given as dotted-quad
    /// text built from the four byte fields, plus the port.
    /// </summary>
    public void PlayerWarp(Receive_PortalWarp _warp)
    {
        uint object_id = localHeroInfo.object_id;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        if (localHeroInfo.object_id != object_id)
        {
            return;
        }

        dic_Player[object_id].InPortal((int)_warp.portalIndex);

        string ipAddress = string.Format("{0}.{1}.{2}.{3}", _warp.sockaddr_in.s_b1, _warp.sockaddr_in.s_b2, _warp.sockaddr_in.s_b3, _warp.sockaddr_in.s_b4);
        int port = _warp.sockaddr_in.sin_port;

        WorldMap_PortalManager.instance.SetAddress(ipAddress, port);

        LocalPlayerWarp();
    }

    /// <summary>
    /// Returns the local model's position, or Vector3.zero when the local hero is not spawned.
    /// </summary>
    public Vector3 LocalPlayerPosition()
    {
        Vector3 result = Vector3.zero;
        uint object_id = localHeroInfo.object_id;
        if (!dic_Player.ContainsKey(object_id))
        {
            return result;
        }

        if (localHeroInfo.object_id != object_id)
        {
            return result;
        }

        return dic_Player[object_id].transform.position;
    }

    public void WarpIn(uint _objectID, vector2 _pos)
    {
        Debug.LogWarning("Warp In");
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }

        if (localHeroInfo.object_id == _objectID)
        {
            // 로컬 유저가 워프했을 경우는 이미 클라이언트에서 처리
            Debug.LogWarning("Local Player Is WARP. WARP IN PACKET RECEIVE");
            return;
        }
    }

    /// <summary>
    /// Needs both a record and a spawned model for the id. When it is the local hero, only a
    /// warning is logged and nothing is removed; any other player goes through LeaveOut, keeping
    /// its record.
    /// </summary>
    public void WarpOut(uint _objectID)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            Debug.LogWarning("Not Found Target User Data");
            return;
        }

        if (!dic_Player.ContainsKey(_objectID))
        {
            Debug.LogWarning("Not Found Target User Game Object");
            return;
        }

        if (localHeroInfo.object_id == _objectID)
        {
            Debug.LogWarning(string.Format("Local Player Warp Out. All Player Remove. Player Count = {0}", dic_Player.Count));
            return;
        }

        LeaveOut(_objectID);
    }
    #endregion

    #region o Source 5: Buff
    /// <summary>
    /// Adds a single buff to a spawned player, passing true as AddBuff's second argument;
    /// ApplyLocalPlayerBuffList passes false instead.
    /// </summary>
    public void ApplyBuff(CSPACKET_BUFFINFO _buffInfo)
    {
        uint object_id = _buffInfo.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        dic_Player[object_id].buffState.AddBuff(_buffInfo, true);
    }

    /// <summary>
    /// Indexes dic_Player directly with the local id, so the local hero must already be spawned;
    /// the null check covers only a null value stored under that key. Each buff is added with false
    /// as the second argument.
    /// </summary>
    public void ApplyLocalPlayerBuffList(List<CSPACKET_BUFFINFO> _bufflist)
    {
        WorldMap_PC_Controller player = dic_Player[localHeroInfo.object_id];
        if (null == player)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_PlayerManager : ApplyLocalPlayerBuffList] Not Found Local Player");
            return;
        }

        for (int i = 0; i < _bufflist.Count; ++i)
        {
            player.buffState.AddBuff(_bufflist[i], false);
        }
    }

    /// <summary>
    /// Forwards the buff strike data to the player's buff state; unspawned ids are ignored.
    /// </summary>
    public void BuffStruck(Receive_UserBuffStruck _buffStruck)
    {
        uint object_id = _buffStruck.buffStruck.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        dic_Player[object_id].buffState.BuffStrike(_buffStruck.buffStruck);
    }

    public void EndBuff(CSPACKET_BUFFENDINFO _endBuffInfo)
    {
        uint object_id = _endBuffInfo.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        dic_Player[object_id].buffState.EndBuff(_endBuffInfo);
    }

    /// <summary>
    /// A zone buff goes to every spawned player, each with its own current position. A remainTime
    /// of 0 ends the buff rather than applying it.
    /// </summary>
    public void ApplyBuff(Receive_ZoneMapBuff _buffInfo)
    {
        WorldMap_PC_Controller state = null;
        var iter = dic_Player.GetEnumerator();
        while (iter.MoveNext())
        {
            state = iter.Current.Value;
            Vector3 playerPos = iter.Current.Value.transform.position;
            if (null != state)
            {
                if (0 == _buffInfo.remainTime)
                {
                    state.buffState.EndBuff(_buffInfo);
                }
                else
                {
                    state.buffState.ApplyBuff(_buffInfo, playerPos);
                }
            }
        }
    }
    #endregion

    #region o Source 6: 스탯정보셋팅 o
    /// <summary>
    /// Forwards the packet to the spawned player's ChangeAbility; unspawned ids are ignored.
    /// </summary>
    public void SetAbility(CSPACKET_OBJ_ABILITY _ability)
    {
        uint object_id = _ability.objectID;
        if (dic_Player.ContainsKey(object_id) == false)
        {
            return;
        }

        dic_Player[object_id].ChangeAbility(_ability);
    }

    public void SetPKState(uint _objectID, int _pkState)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return;
        }

        dic_Player[_objectID].SetPKState(_pkState);
    }

    public void SetPKMode(uint _objectID, int _pkMode)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return;
        }

        dic_Player[_objectID].SetPKMode(_pkMode);
    }
    #endregion

    #region o Source 7: 오브젝트상태셋팅 o
    /// <summary>
    /// The second test uses Unity's bool conversion, so a controller destroyed while still in the
    /// map is skipped too. hpType 0 sets HP and 1 sets the recharge shield; other values change
    /// nothing on the unit. The user info panel is updated only for the local hero and only for
    /// type 0.
    /// </summary>
    public void HPChange(uint _objectID, byte _hpType, int _hp, int _maxHp)
    {
        if (!dic_Player.ContainsKey(_objectID) || !dic_Player[_objectID])
        {
            return;
        }

        if (_hpType == 0)
        {
            dic_Player[_objectID].unitData.SetUnitHP(_hp, _maxHp);
        }
        else if (_hpType == 1)
        {
            dic_Player[_objectID].unitData.SetUnitRechargeShieldHP(_hp, _maxHp);
        }

        if (localHeroInfo.object_id == _objectID && null != UI_UserInfo_mmo.instance)
        {
            if (0 == _hpType)
            {
                UI_UserInfo_mmo.instance.SetHp(_hp, _maxHp);
            }
        }
    }

    /// <summary>
    /// Refills HP (type 0) or the recharge shield (type 1) to the unit's own maximum, mirroring
    /// HPChange but with no values from the caller.
    /// </summary>
    public void HpChange_Max(uint _objectID, byte _hpType)
    {
        if (!dic_Player.ContainsKey(_objectID) || !dic_Player[_objectID])
        {
            return;
        }

        if (0 == _hpType)
        {
            dic_Player[_objectID].unitData.SetUnitHP(dic_Player[_objectID].unitData.maxHp, dic_Player[_objectID].unitData.maxHp);
        }
        else if (1 == _hpType)
        {
            dic_Player[_objectID].unitData.SetUnitRechargeShieldHP(dic_Player[_objectID].unitData.rechargeShieldMaxHp, dic_Player[_objectID].unitData.rechargeShieldMaxHp);
        }

        if (localHeroInfo.object_id == _objectID && null != UI_UserInfo_mmo.instance)
        {
            if (0 == _hpType)
            {
                UI_UserInfo_mmo.instance.SetHp(dic_Player[_objectID].unitData.maxHp, dic_Player[_objectID].unitData.maxHp);
            }
        }
    }

    /// <summary>
    /// Only remote spawned players get the LevelUp call here.
    /// </summary>
    public void PlayerLevelUp(uint _objectID)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return;
        }

        // 로컬 유저는 이벤트가 따로 내려옴
        if (CheckLocalPlayer(_objectID))
        {
            return;
        }

        dic_Player[_objectID].LevelUp();
    }

    /// <summary>
    /// Rewards reach the field drop UI only when the receiver is the spawned local hero; packets
    /// for any other player are dropped.
    /// </summary>
    public void RewardHunting(Receive_Monster_Reward_Info _reward)
    {
        if (!dic_Player.ContainsKey(_reward.objectID))
        {
            return;
        }

        // 본인만 아이템, 멀티 플레이 몬스터 처리
        if (!CheckLocalPlayer(_reward.objectID))
        {
            return;
        }

        UI_WorldMap_FieldDrop.instance.AddReward(_reward);
    }

    /// <summary>
    /// Indexes dic_Player directly with the local id, so the local hero must be spawned before this
    /// and LastGetBead are called.
    /// </summary>
    public void UpdateBeadInfo(Receive_BeadInfo _bead)
    {
        dic_Player[localHeroInfo.object_id].UpdateBeadInfo(_bead);
    }

    public void LastGetBead(int grade, UnityEngine.Vector2 _vec, uint _targetObjectID)
    {
        dic_Player[localHeroInfo.object_id].LastGetBead(grade, _vec, _targetObjectID);
    }
    #endregion

    #region o Source 8: 유저 삭제 및 초기화 o
    /// <summary>
    /// Tears down one spawned player in a fixed order. Its nickname is removed from the name map,
    /// its nameplate is deactivated and queued, its controller is reset and the model is queued
    /// into the pool of its unitData.unitId, and the id is then dropped from dic_Player. The record
    /// in dic_userData is kept.
    /// </summary>
    public void LeaveOut(uint _objectID)
    {
        if (dic_Player.ContainsKey(_objectID))
        {
            if (dic_players_nick.ContainsKey(dic_Player[_objectID].nickName))
            {
                dic_players_nick.Remove(dic_Player[_objectID].nickName);
            }

            UI_WorldMapNickName nickCom = dic_Player[_objectID].nickCom;
            if (null != nickCom)
            {
                nickCom.gameObject.SetActive(false);
                que_nickName.Enqueue(nickCom);
            }

            WorldMap_PC_Controller pc = dic_Player[_objectID];
            if (null != pc)
            {
                pc.ResetUnit();

                // The pool is chosen by the unit's own unitId, not by the hero record, so that
                // unitId must be one of the pool keys built in Awake.
                int unitId = pc.unitData.unitId;
                dic_PlayerPool[unitId].Enqueue(pc.gameObject);
            }

            dic_Player.Remove(_objectID);
        }
    }

    /// <summary>
    /// Deactivates every spawned controller and clears the player and nickname maps. Unlike
    /// LeaveOut, nothing is queued back into dic_PlayerPool or que_nickName, and dic_userData and
    /// localHeroInfo stay as they are.
    /// </summary>
    public void ReleaseAll()
    {
        WorldMap_PC_Controller controller = null;
        var iter = dic_Player.GetEnumerator();
        while (iter.MoveNext())
        {
            controller = iter.Current.Value;
            if (null != controller)
            {
                controller.Deactivate();
                controller = null;
            }
        }

        dic_Player.Clear();
        dic_players_nick.Clear();
    }
    #endregion

    #region Source 9: Util
    /// <summary>
    /// Maps the four pooled character ids to WorldMap_FieldManager's prefabs array by position,
    /// index 0 to 3 in id order. Any other id returns null.
    /// </summary>
    private GameObject GetModelPrefab(int _characterID)
    {
        switch (_characterID)
        {
            case 10101001:
                return WorldMap_FieldManager.instance.prefabs[0];

            case 10102001:
                return WorldMap_FieldManager.instance.prefabs[1];

            case 10103001:
                return WorldMap_FieldManager.instance.prefabs[2];

            case 10104001:
                return WorldMap_FieldManager.instance.prefabs[3];

            default:
                return null;
        }
    }
    #endregion

    #region Source 10: Skill o
    /// <summary>
    /// Pushes three gauge and max pairs into the SKILL1 to SKILL3 buttons. lst_gauge needs at least
    /// three entries, and the local controller must exist because its objectID is read first.
    /// </summary>
    public void SetSkillGauge(Receive_SkillGauge _skillGauge)
    {
        WorldMap_PC_Controller ctrl = GetLocalPlayerController();
        uint objID = ctrl.objectID;

        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL1, _skillGauge.lst_gauge[0].gauge, _skillGauge.lst_gauge[0].maxGauge, false);
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL2, _skillGauge.lst_gauge[1].gauge, _skillGauge.lst_gauge[1].maxGauge, false);
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL3, _skillGauge.lst_gauge[2].gauge, _skillGauge.lst_gauge[2].maxGauge, false);
    }

    /// <summary>
    /// Spawns the zone buff object for the owner's current skill. The duration arrives in
    /// milliseconds and is truncated to whole seconds: 2500 becomes 2.5, which the int cast turns
    /// into 2.
    /// </summary>
    public void CreateBuffZone(Receive_SectorNewBuff _buffZone)
    {
        uint objID = _buffZone.buffInfo.ownerID;
        if (!dic_Player.ContainsKey(objID))
        {
            return;
        }
        WorldMap_PC_Controller targetPC = dic_Player[objID];
        targetPC.pcState.allSkill.CreateZoneBuffObject(targetPC.unitData.currentUseSkillID, (int)(_buffZone.buffInfo.duration * 0.001f));
    }

    /// <summary>
    /// When the attacker is not a spawned player, the hits are still applied by StrikeForce
    /// directly to the monsters hit.
    /// </summary>
    public void SetAttackStrike(Receive_NormalStruck _hitStruck)
    {
        uint attackerID = _hitStruck.attackerID;
        if (!dic_Player.ContainsKey(attackerID))
        {
            StrikeForce(_hitStruck);
            return;
        }

        dic_Player[attackerID].SetAttackStrike(_hitStruck);
    }

    /// <summary>
    /// Forwards the attack data to the spawned attacker's SetAttackPacket; unknown attackers are
    /// ignored.
    /// </summary>
    public void SetAttack(Receive_NormalAttack attack)
    {
        uint object_id = attack.attack.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }
        dic_Player[object_id].SetAttackPacket(attack.attack);
    }

    /// <summary>
    /// When the archer is not spawned, StrikeForce_Long still applies the damage to its target
    /// monster.
    /// </summary>
    public void SetAttack_Long(Receive_Archer_NormalAttack _longAttack)
    {
        uint object_id = _longAttack.info.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            StrikeForce_Long(_longAttack);
            return;
        }
        dic_Player[object_id].SetAttack_Long(_longAttack);
    }

    /// <summary>
    /// Builds a hit detail from each entry, with 0 and false as the extra constructor arguments.
    /// The detail goes to the matching monster's NoneOwnerHitEvent; monsters that are not found are
    /// skipped.
    /// </summary>
    public void StrikeForce(Receive_NormalStruck _struck)
    {
        WorldMap_Monster_Controller monsterController = null;
        for(int i=0;i< _struck.lst_Hit.Count;++i)
        {
            WorldMap_MonsterManager.WorldMap_HitInfo_Detail hitInfoDetail =
            new WorldMap_MonsterManager.WorldMap_HitInfo_Detail(_struck.lst_Hit[i], 0, false);
            monsterController = WorldMap_FieldManager.instance.GetMonsterController(hitInfoDetail.objectID);
            if (null == monsterController)
            {
                continue;
            }
            monsterController.NoneOwnerHitEvent(hitInfoDetail);
        }
    }

    /// <summary>
    /// Builds the hit detail field by field from the archer packet with info display and sound
    /// turned off, then applies it to the single target monster if found.
    /// </summary>
    public void StrikeForce_Long(Receive_Archer_NormalAttack _struck)
    {
        WorldMap_Monster_Controller monsterController = WorldMap_FieldManager.instance.GetMonsterController(_struck.info.targetID);
        if (null == monsterController)
        {
            return;
        }

        WorldMap_MonsterManager.WorldMap_HitInfo_Detail hitInfoDetail = new WorldMap_MonsterManager.WorldMap_HitInfo_Detail();
        hitInfoDetail.objectID = _struck.info.targetID;
        hitInfoDetail.damage = _struck.info.damage;
        hitInfoDetail.damageType = _struck.info.damageType;
        hitInfoDetail.hp = _struck.info.hp;
        hitInfoDetail.lst_ElementDamage = _struck.info.lstElementDamage;
        hitInfoDetail.isShowInfo = false;
        hitInfoDetail.isSound = false;
        monsterController.NoneOwnerHitEvent(hitInfoDetail);
    }

    /// <summary>
    /// Replaces a spawned player's skill slots. The old slot ids and special ids are saved into
    /// three-element arrays, so the unit's slot arrays must hold at most three entries, and Skills
    /// must be no longer than those arrays. The slots are cleared and refilled; a nonzero skill id
    /// also takes its special id from the skill table's max_skill_id, so that row must exist.
    /// Cooldowns, prefabs and special cameras are then swapped from old to new.
    /// </summary>
    public void ChangePlayerSkill(uint _playerID, uint[] Skills)
    {
        if (!dic_Player.ContainsKey(_playerID))
        {
            return;
        }

        WorldMap_UnitData unitData = dic_Player[_playerID].unitData as WorldMap_UnitData;
        if(null!= unitData)
        {
            int[] tempSkill = new int[3];
            int[] tempSpecialSkill = new int[3];

            for (int i = 0; i < unitData.skillSlotIndex.Length; i++)
            {
                tempSkill[i] = unitData.skillSlotIndex[i];
                tempSpecialSkill[i] = unitData.special_skillID[i];
            }
            // Every slot is zeroed first, so slots beyond Skills.Length end up empty rather than
            // keeping the old skill.
            for (int i = 0; i < unitData.skillSlotIndex.Length; i++)
            {
                unitData.skillSlotIndex[i] = 0;
                unitData.special_skillID[i] = 0;
            }
            for (int i = 0; i < Skills.Length; i++)
            {
                int index = i;
                unitData.skillSlotIndex[index] = (int)Skills[i];
                unitData.skill_ID[index] = (int)Skills[i];
                if (Skills[i].Equals(0))
                {
                    unitData.special_skillID[index] = 0;
                }
                else
                {
                    TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData((int)unitData.skillSlotIndex[index]);
                    int specialSkillID = table.max_skill_id;
                    unitData.special_skillID[index] = specialSkillID;
                }
            }

            NetworkData.UserInfo.instance.ChangeButtonCoolTimeInfo(tempSkill, Skills);

            unitData.ChangeSkillPrefab(tempSkill, unitData.skillSlotIndex);
            unitData.ChangeSkillPrefab(tempSpecialSkill, unitData.special_skillID);
            unitData.ChangeSkillSpecialCamera(tempSpecialSkill, unitData.special_skillID);
            unitData.SkillChange(Skills);

            // For the local hero, special charge is cleared only in slots whose skill changed.
            // Going from 3501, 3504, 3510 to 3501, 3520, 3510 clears slot 1 only.
            if (_playerID == localHeroInfo.object_id)
            {
                for (int i = 0; i < Skills.Length; i++)
                {
                    if (tempSkill[i] != Skills[i])
                    {
                        unitData.ClearSpecialSkillCharge(i);
                    }
                }
            }
        }
    }

    #region Skill_Turret 터렛 스킬 - 생성
    /// <summary>
    /// Deactivates the turret and queues it under its skill id; the queue is created on the first
    /// release of that skill.
    /// </summary>
    public void ReleaseTurret(int _skillID, GameObject _obj)
    {
        if (!dic_skillPool.ContainsKey(_skillID))
        {
            dic_skillPool.Add(_skillID, new Queue<GameObject>());
        }
        _obj.SetActive(false);
        dic_skillPool[_skillID].Enqueue(_obj);
    }
    #endregion

    /// <summary>
    /// A known caster handles the packet itself. For an unknown caster, only archer target packets
    /// are still applied to monsters; every other packet type is dropped.
    /// </summary>
    public void SetSkill(ReceivePacket _packet, uint _objectID, uint _skillID)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            Receive_SkillArcher_Target packet = _packet as Receive_SkillArcher_Target;
            if (null != packet)
            {
                LongSkillStrike_Force_Target(packet);
            }
            return;
        }

        dic_Player[_objectID].SetSkill(_packet, (int)_skillID);
    }

    /// <summary>
    /// An unknown attacker's skill hits go straight to monsters through SkillStrikeForce. Skill
    /// 1409 is re-encoded as a normal-struck packet and routed through
    /// WorldMap_FieldManager.PacketProcess instead of the attacker's SkillStrike.
    /// </summary>
    public void SetSkillHit(Receive_SkillStrike _skillStrike)
    {
        uint attackerID = _skillStrike.attackerID;
        if (!dic_Player.ContainsKey(attackerID))
        {
            SkillStrikeForce(_skillStrike);
            return;
        }

        if (_skillStrike.skillID == 1409)
        {
            Receive_NormalStruck temp = new Receive_NormalStruck();
            temp.protocol = WorldMap_SM_Protocol.FIELD_SM_NORMALSTRUCK;
            temp.attackerID = _skillStrike.attackerID;
            temp.skillID = 1409;
            temp.lst_Hit = new List<CSPACKET_NORMALSTRUCK>();
            for (int i = 0; i < _skillStrike.lst_info.Count; i++)
            {
                // tempInfo is never constructed with new, so C# definite assignment requires every
                // field of this struct to be set before Add. Adding a field to
                // CSPACKET_NORMALSTRUCK requires copying it here as well.
                CSPACKET_NORMALSTRUCK tempInfo;
                tempInfo.objectID = _skillStrike.lst_info[i].objectID;
                tempInfo.actionType = _skillStrike.lst_info[i].actionType;
                tempInfo.damage = _skillStrike.lst_info[i].damage;
                tempInfo.hp = _skillStrike.lst_info[i].hp;
                tempInfo.newPos = _skillStrike.lst_info[i].newPos;
                tempInfo.damageType = _skillStrike.lst_info[i].damageType;
                tempInfo.lstElementDamage = _skillStrike.lst_info[i].lstElementDamage;
                temp.lst_Hit.Add(tempInfo);
            }
            WorldMap_FieldManager.instance.PacketProcess(temp);
            return;
        }
        dic_Player[attackerID].SkillStrike(_skillStrike, (int)_skillStrike.skillID);
    }

    /// <summary>
    /// Same pattern as StrikeForce but for skill hits: each entry becomes a detail for the monster
    /// with that object id, and missing monsters are skipped.
    /// </summary>
    public void SkillStrikeForce(Receive_SkillStrike _skillStrike)
    {
        WorldMap_Monster_Controller monsterController = null;
        for(int i=0;i< _skillStrike.lst_info.Count;++i)
        {
            WorldMap_MonsterManager.WorldMap_HitInfo_Detail hitInfoDetail =    
            new WorldMap_MonsterManager.WorldMap_HitInfo_Detail(_skillStrike.lst_info[i], 0, false);
            monsterController = WorldMap_FieldManager.instance.GetMonsterController(_skillStrike.lst_info[i].objectID);

            if (null == monsterController)
            {
                continue;
            }
            monsterController.NoneOwnerHitEvent(hitInfoDetail);
        }
    }

    /// <summary>
    /// Applies the main target's hit first, if that monster exists, then each extra target in
    /// lst_targets, skipping monsters that are not found.
    /// </summary>
    public void LongSkillStrike_Force_Target(Receive_SkillArcher_Target _strike)
    {
        WorldMap_Monster_Controller monsterController = null;
        monsterController = WorldMap_FieldManager.instance.GetMonsterController(_strike.info.targetID);

        if (null != monsterController)
        {
            WorldMap_MonsterManager.WorldMap_HitInfo_Detail hitInfoDetail =
            new WorldMap_MonsterManager.WorldMap_HitInfo_Detail(_strike.info, 0, false);
            monsterController.NoneOwnerHitEvent(hitInfoDetail);
        }
        for (int i=0;i<_strike.lst_targets.Count;++i)
        {
            WorldMap_MonsterManager.WorldMap_HitInfo_Detail hitInfoDetail =
            new WorldMap_MonsterManager.WorldMap_HitInfo_Detail(_strike.lst_targets[i], 0, false);
            monsterController = WorldMap_FieldManager.instance.GetMonsterController(_strike.lst_targets[i].objectID);
            if (null == monsterController)
            {
                continue;
            }
            monsterController.NoneOwnerHitEvent(hitInfoDetail);
        }
    }

    //일반공격 다단히트
    public bool PlayerNormalAttackHits(Receive_NormalStruck _hitInfos, int _skillId, int _curHit, int _maxHit)
    {
        // Handles a monster's normal attack on players. The attacker transform comes from
        // GetMonster, and each listed target that is a spawned player gets BaseHit at the packet's
        // x and z with its current height kept. Other targets are skipped, and any non-null packet
        // returns true.
        if (_hitInfos == null)
        {
            return false;
        }
        uint id = 0;
        Transform attackerTransform = WorldMap_FieldManager.instance.GetMonster(_hitInfos.attackerID);

        for (int i = 0; i < _hitInfos.lst_Hit.Count; ++i)
        {
            id = _hitInfos.lst_Hit[i].objectID;

            if (!dic_Player.ContainsKey(id))
            {
                continue;
            }
            dic_Player[id].BaseHit(attackerTransform, (int)_hitInfos.lst_Hit[i].damageType,
                                   _hitInfos.lst_Hit[i].damage, (int)_hitInfos.lst_Hit[i].hp, (int)_hitInfos.lst_Hit[i].actionType,
                                   new Vector3(_hitInfos.lst_Hit[i].newPos.x, dic_Player[id].transform.position.y, _hitInfos.lst_Hit[i].newPos.z),
                                   _hitInfos.lst_Hit[i].lstElementDamage);
        }

        return true;
    }

    /// <summary>
    /// Player targets get BaseHit as in PlayerNormalAttackHits. For a non-player target, when both
    /// attacker and target are monsters, the target's Hit is called and the method returns at once,
    /// so the remaining entries are not processed.
    /// </summary>
    public bool PlayerSkillAttackHits(Receive_SkillStrike _hitInfos, int _skillId, int _curHit, int _maxHit)
    {
        if (_hitInfos == null)
        {
            return false;
        }
        uint id = 0;
        Transform attackerTransform = WorldMap_FieldManager.instance.GetMonster(_hitInfos.attackerID);
        for (int i = 0; i < _hitInfos.lst_info.Count; ++i)
        {
            id = _hitInfos.lst_info[i].objectID;

            if (!dic_Player.ContainsKey(id))
            {
                WorldMap_Monster_Controller attacker = WorldMap_FieldManager.instance.GetMonsterController(_hitInfos.attackerID);
                WorldMap_Monster_Controller target = WorldMap_FieldManager.instance.GetMonsterController(id);
                if ((null != attacker) && (null != target))
                {
                    target.Hit(attackerTransform, id, _hitInfos.lst_info[i].damageType, _hitInfos.lst_info[i].damage, _hitInfos.lst_info[i].hp, 1, _hitInfos.lst_info[i].lstElementDamage);
                    return true;
                }
            }
            else
            {
                dic_Player[id].BaseHit(attackerTransform, (int)_hitInfos.lst_info[i].damageType,
                                       _hitInfos.lst_info[i].damage, (int)_hitInfos.lst_info[i].hp, (int)_hitInfos.lst_info[i].actionType,
                                       new Vector3(_hitInfos.lst_info[i].newPos.x, dic_Player[id].transform.position.y, _hitInfos.lst_info[i].newPos.z),
                                       _hitInfos.lst_info[i].lstElementDamage);
            }
        }

        return true;
    }
    /// <summary>
    /// Same as the four-argument overload for player targets, but _actionPass is forwarded to
    /// BaseHit, and non-player targets are simply skipped.
    /// </summary>
    public bool PlayerSkillAttackHits(Receive_SkillStrike _hitInfos, int _skillId, int _curHit, int _maxHit, bool _actionPass)
    {
        if (_hitInfos == null)
        {
            return false;
        }
        uint id = 0;
        Transform attackerTransform = WorldMap_FieldManager.instance.GetMonster(_hitInfos.attackerID);
        for (int i = 0; i < _hitInfos.lst_info.Count; ++i)
        {
            id = _hitInfos.lst_info[i].objectID;

            if (!dic_Player.ContainsKey(id))
            {
                continue;
            }
            dic_Player[id].BaseHit(attackerTransform, (int)_hitInfos.lst_info[i].damageType,
                                   _hitInfos.lst_info[i].damage, (int)_hitInfos.lst_info[i].hp, (int)_hitInfos.lst_info[i].actionType,
                                   new Vector3(_hitInfos.lst_info[i].newPos.x, dic_Player[id].transform.position.y, _hitInfos.lst_info[i].newPos.z),
                                   _actionPass, _hitInfos.lst_info[i].lstElementDamage);
        }

        return true;
    }

    //원거리스킬 히트
    public WorldMap_MonsterManager.WorldMap_HitInfo PlayerProjectileHits(Transform _t, WorldMap_MonsterManager.WorldMap_HitInfo _hitInfo)
    {
        // realHitInfo refers to the same object as _hitInfo, so the entries removed below
        // disappear from the caller's instance too. The returned value is that same object, minus
        // the players hit.
        WorldMap_MonsterManager.WorldMap_HitInfo realHitInfo = _hitInfo;
        List<WorldMap_MonsterManager.WorldMap_HitInfo_Detail> removeList
            = new List<WorldMap_MonsterManager.WorldMap_HitInfo_Detail>();
        float distance = 0;
        Vector3 newPos = Vector3.zero;

        if (_hitInfo == null)
        {
            return null;
        }
        // The attacker is resolved with GetTarget rather than GetMonster, so the transform passed
        // to BaseHit comes from that lookup.
        Transform attackerTransform = WorldMap_FieldManager.instance.GetTarget(_hitInfo.attackerID);

        for (int i = 0; i < realHitInfo.lst_HitDetail.Count; ++i)
        {
            if (!dic_Player.ContainsKey(_hitInfo.lst_HitDetail[i].objectID))
            {
                continue;
            }
            distance = Vector3.Distance(_t.position, dic_Player[_hitInfo.lst_HitDetail[i].objectID].transform.position);

            // Only players within 2.5 units of the projectile are hit now. A player 2.24 away, at
            // (2, 0, 1) from a projectile at the origin, is hit and removed; one at (3, 0, 0)
            // stays in the list.
            if (2.5f < distance)
            {
                continue;
            }
            dic_Player[_hitInfo.lst_HitDetail[i].objectID].BaseHit(attackerTransform,
                                                                   _hitInfo.lst_HitDetail[i].damageType,
                                                                   _hitInfo.lst_HitDetail[i].damage,
                                                                   (int)_hitInfo.lst_HitDetail[i].hp,
                                                                   _hitInfo.lst_HitDetail[i].actionType,
                                                                   _hitInfo.lst_HitDetail[i].newPos,
                                                                   _hitInfo.lst_HitDetail[i].lst_ElementDamage);
            UI_Combo.instance.AddCombo(_hitInfo.attackerID);
            removeList.Add(_hitInfo.lst_HitDetail[i]);
        }

        // Removal waits until after the loop because the loop walks lst_HitDetail by index.
        for (int i = 0; i < removeList.Count; ++i)
        {
            realHitInfo.lst_HitDetail.Remove(removeList[i]);
        }

        return realHitInfo;
    }

    /// <summary>
    /// Applies every remaining player hit regardless of distance, keeping each target's height and
    /// adding a combo count per hit. Unlike PlayerProjectileHits, the attacker must be a spawned
    /// player, or a warning is logged and nothing is applied.
    /// </summary>
    public void ClearPlayerProjectileHits(WorldMap_MonsterManager.WorldMap_HitInfo _hitInfo)
    {
        if (_hitInfo == null)
        {
            return;
        }
        Transform attackerTransform = GetPlayerTransform(_hitInfo.attackerID);
        if (null == attackerTransform)
        {
            LogMgr.LogWarning(LogEnum.Default, "not Found Attacker");
            return;
        }

        Vector3 targetPos = Vector3.zero;
        for (int i = 0; i < _hitInfo.lst_HitDetail.Count; ++i)
        {
            if (!dic_Player.ContainsKey(_hitInfo.lst_HitDetail[i].objectID))
            {
                continue;
            }
            targetPos.x = _hitInfo.lst_HitDetail[i].newPos.x;
            targetPos.z = _hitInfo.lst_HitDetail[i].newPos.z;
            targetPos.y = dic_Player[_hitInfo.lst_HitDetail[i].objectID].transform.position.y;

            dic_Player[_hitInfo.lst_HitDetail[i].objectID].BaseHit(attackerTransform,
                                                                   _hitInfo.lst_HitDetail[i].damageType,
                                                                   _hitInfo.lst_HitDetail[i].damage,
                                                                   (int)_hitInfo.lst_HitDetail[i].hp,
                                                                   _hitInfo.lst_HitDetail[i].actionType,
                                                                   targetPos,
                                                                   _hitInfo.lst_HitDetail[i].lst_ElementDamage);
            UI_Combo.instance.AddCombo(_hitInfo.attackerID);
        }
    }

    /// <summary>
    /// Same as the hit-info overload, but it reads the skill strike packet's entries and casts its
    /// damage and action types to int.
    /// </summary>
    public void ClearPlayerProjectileHits(Receive_SkillStrike _packet)
    {
        Transform attackerTransform = GetPlayerTransform(_packet.attackerID);
        if (null == attackerTransform)
        {
            LogMgr.LogWarning(LogEnum.Default, "not Found Attacker");
            return;
        }

        Vector3 targetPos = Vector3.zero;
        for (int i = 0; i < _packet.lst_info.Count; ++i)
        {
            if (!dic_Player.ContainsKey(_packet.lst_info[i].objectID))
            {
                continue;
            }
            targetPos.x = _packet.lst_info[i].newPos.x;
            targetPos.z = _packet.lst_info[i].newPos.z;
            targetPos.y = dic_Player[_packet.lst_info[i].objectID].transform.position.y;

            dic_Player[_packet.lst_info[i].objectID].BaseHit(attackerTransform,
                                                                   (int)_packet.lst_info[i].damageType,
                                                                   _packet.lst_info[i].damage,
                                                                   (int)_packet.lst_info[i].hp,
                                                                   (int)_packet.lst_info[i].actionType,
                                                                   targetPos, _packet.lst_info[i].lstElementDamage);
            UI_Combo.instance.AddCombo(_packet.attackerID);
        }
    }

    /// <summary>
    /// A monster archer's hit on a player uses the BaseHit overload without action type or
    /// position. A target that is not a spawned player still returns true; only a null packet
    /// returns false.
    /// </summary>
    public bool PlayerArrowAttackHits(Receive_Archer_NormalAttack _hitInfos)
    {
        if (_hitInfos == null)
        {
            return false;
        }

        Transform attackerTransform = WorldMap_FieldManager.instance.GetMonster(_hitInfos.info.objectID);

        if (!dic_Player.ContainsKey(_hitInfos.info.targetID))
        {
            return true;
        }
        dic_Player[_hitInfos.info.targetID].BaseHit(attackerTransform,
                                                            (int)_hitInfos.info.damageType,
                                                            _hitInfos.info.damage,
                                                            (int)_hitInfos.info.hp,
                                                            _hitInfos.info.lstElementDamage);

        return true;
    }

    public void AddHit(WorldMap_MonsterManager.WorldMap_HitInfo_Detail _detailInfo)
    {
        if (!dic_Player.ContainsKey(_detailInfo.objectID))
        {
            return;
        }
        dic_Player[_detailInfo.objectID].AddHit(_detailInfo);
    }

    public void Strike(uint _target)
    {
        if (!dic_Player.ContainsKey(_target))
        {
            return;
        }

        dic_Player[_target].HitEvent();
    }

    /// <summary>
    /// Handles a normal attack in PvP: the attacker is found with GetPlayer, and a null attacker
    /// returns false. Targets that are inactive, hidden by Update, are skipped. Damage is split
    /// across _maxHit with integer division: 1000 over 3 hits gives 333 per call, 999 in total. A
    /// _maxHit of 0 applies the full damage. The hit sound plays once if any target was hit.
    /// </summary>
    public bool PlayerNormalHit_PK(Receive_NormalStruck _hitInfos, int _skillID, int _curHit, int _maxHit)
    {
        if (_hitInfos == null)
        {
            return false;
        }
        uint id = 0;
        bool bHit = false;

        Transform attackerTransform = WorldMap_FieldManager.instance.GetPlayer(_hitInfos.attackerID);
        if(null == attackerTransform)
        {
            return false;
        }

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skillID);

        int statusID = 0;
        if (skillInfo != null)
        {
            int skillGrade = skillInfo.skill_grade;
            TableDataSkillLevelUp<int> table = TableManager.instance.tableSkillLevelUp.GetData(_skillID, (0 == skillGrade) ? 1 : (skillGrade > 1) ? 6 : 1);
            if (null != table)
            {
                statusID = table.status_id;
            }
        }

        int actionType = 0;
        Vector3 newPos = Vector3.zero;
        for (int i = 0; i < _hitInfos.lst_Hit.Count; ++i)
        {
            id = _hitInfos.lst_Hit[i].objectID;
            actionType = _hitInfos.lst_Hit[i].actionType;

            if (false == dic_Player.ContainsKey(id))
            {
                continue;
            }
            if (false == dic_Player[id].gameObject.activeSelf)
            {
                continue;
            }

            newPos.x = _hitInfos.lst_Hit[i].newPos.x;
            newPos.z = _hitInfos.lst_Hit[i].newPos.z;
            newPos.y = dic_Player[id].transform.position.y;

            int damage = _hitInfos.lst_Hit[i].damage;
            if (0 != _maxHit)
            {
                damage = damage / _maxHit;
            }

            dic_Player[id].BaseHit(attackerTransform,
                                                    (int)_hitInfos.lst_Hit[i].damageType,
                                                    damage,
                                                    (int)_hitInfos.lst_Hit[i].hp,
                                                    actionType,
                                                    newPos,
                                                    _hitInfos.lst_Hit[i].lstElementDamage);
            bHit = true;
        }

        if (bHit)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

        if (_curHit >= _maxHit)
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// Skill version of the PvP hit with the same attacker lookup, inactive-target skip and per-hit
    /// damage split. The hit sound plays only when _isLocalPlayer is true. It returns true once
    /// _curHit reaches _maxHit: with _maxHit 3, calls 1 and 2 return false and call 3 returns true;
    /// with _maxHit 0 every call returns true.
    /// </summary>
    public bool PlayerSkillHit_PK(Receive_SkillStrike _skillHit, int _skillID, int _curHit, int _maxHit, bool _isLocalPlayer)
    {
        if (_skillHit == null)
        {
            return false;
        }
        bool bHit = false;
        uint id = 0;
        int actionType = 0;
        
        Transform attackerTransform = WorldMap_FieldManager.instance.GetPlayer(_skillHit.attackerID);
        if (null == attackerTransform)
        {
            return false;
        }

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skillID);

        int statusID = 0;
        if (skillInfo != null)
        {
            int skillGrade = skillInfo.skill_grade;
            TableDataSkillLevelUp<int> table = TableManager.instance.tableSkillLevelUp.GetData(_skillID, (0 == skillGrade) ? 1 : (skillGrade > 1) ? 6 : 1);
            if(null != table)
            {
                statusID = table.status_id;
            }
        }

        Vector3 newPos = Vector3.zero;
        for (int i = 0; i < _skillHit.lst_info.Count; ++i)
        {
            id = _skillHit.lst_info[i].objectID;

            if (false == dic_Player.ContainsKey(id))
            {
                continue;
            }
            if (false == dic_Player[id].gameObject.activeSelf)
            {
                continue;
            }

            actionType = _skillHit.lst_info[i].actionType;

            newPos.x = _skillHit.lst_info[i].newPos.x;
            newPos.z = _skillHit.lst_info[i].newPos.z;
            newPos.y = dic_Player[id].transform.position.y;

            int damage = _skillHit.lst_info[i].damage;
            if (0 != _maxHit)
            {
                damage = damage / _maxHit;
            }

            dic_Player[id].BaseHit(attackerTransform,
                                                    (int)_skillHit.lst_info[i].damageType,
                                                    damage,
                                                    (int)_skillHit.lst_info[i].hp,
                                                    actionType,
                                                    newPos,
                                                    _skillHit.lst_info[i].lstElementDamage);
            bHit = true;
        }

        if(bHit && _isLocalPlayer)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

        if (_curHit >= _maxHit)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passes the roll's start position, end position and direction to the spawned player's
    /// SetSpecialActionRoll.
    /// </summary>
    public void SpecialActionRoll(Receive_ActionRoll _roll)
    {
        uint object_id = _roll.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }
        dic_Player[object_id].SetSpecialActionRoll(_roll.pos, _roll.newPos, _roll.dir);
    }

    /// <summary>
    /// The grab is forwarded only when the grabbing player is spawned and the target monster's
    /// transform can be found, though the packet itself is what gets passed on.
    /// </summary>
    public void GrabAttack(Receive_GrabStruck grab)
    {
        uint object_id = grab.mainInfo.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        Transform target = WorldMap_FieldManager.instance.GetMonster(grab.mainInfo.targetID);
        if (null == target)
        {
            return;
        }
        dic_Player[object_id].GrabAttack(grab);
    }

    #region CheatSkillGauge
    /// <summary>
    /// Sets all three special skill amounts of the local hero to 1000 and redraws the three buttons
    /// against their max values. It also adds 50 to the UI_Shinmu charge when that UI exists. The
    /// local hero must be spawned.
    /// </summary>
    public void CheatSkillGauge()
    {
        uint local_id = localHeroInfo.object_id;
        for (int i = 0; i < 3; i++)
        {
            dic_Player[local_id].unitData.special_skillAmount[i] = 1000;
        }
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL1, dic_Player[local_id].unitData.special_skillAmount[0], dic_Player[local_id].unitData.special_SkillMax[0], false);
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL2, dic_Player[local_id].unitData.special_skillAmount[1], dic_Player[local_id].unitData.special_SkillMax[1], false);
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL3, dic_Player[local_id].unitData.special_skillAmount[2], dic_Player[local_id].unitData.special_SkillMax[2], false);

        if (null != UI_Shinmu.instance)
        {
            UI_Shinmu.instance.AccumCharge(50f);
        }
    }
    /// <summary>
    /// Same gauge fill and button redraw as CheatSkillGauge, without touching UI_Shinmu.
    /// </summary>
    public void CheatSkillGauge_Local()
    {
        uint local_id = localHeroInfo.object_id;
        for (int i = 0; i < 3; i++)
        {
            dic_Player[local_id].unitData.special_skillAmount[i] = 1000;
        }
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL1, dic_Player[local_id].unitData.special_skillAmount[0], dic_Player[local_id].unitData.special_SkillMax[0], false);
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL2, dic_Player[local_id].unitData.special_skillAmount[1], dic_Player[local_id].unitData.special_SkillMax[1], false);
        UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL3, dic_Player[local_id].unitData.special_skillAmount[2], dic_Player[local_id].unitData.special_SkillMax[2], false);
    }
    #endregion
    #endregion

    #region - PVE (그룹)
    /// <summary>
    /// Forwards the group to the spawned player's SetGroup; unknown ids are ignored.
    /// </summary>
    public void SetPlayerGroup(uint _objectID, E_Player_Group _group)
    {
        if (!dic_Player.ContainsKey(_objectID))
        {
            return;
        }

        dic_Player[_objectID].SetGroup(_group);
    }
    #endregion

    #region - Dungeon
    /// <summary>
    /// Applies party dungeon info to the local hero only when it is spawned.
    /// </summary>
    public void Set_PartyDungeonInfo(Receive_Party_IndunInfo _info)
    {
        if (!dic_Player.ContainsKey(localHeroInfo.object_id))
        {
            return;
        }

        WorldMap_PC_Controller localPlayer = dic_Player[localHeroInfo.object_id];
        if (null != localPlayer)
        {
            localPlayer.Set_DungeonInfo(_info);
        }
    }

    /// <summary>
    /// Unlike Set_PartyDungeonInfo, this indexes dic_Player directly, so the local hero must be
    /// spawned.
    /// </summary>
    public void Reset_PartyDungeonInfo(int indunID)
    {
        WorldMap_PC_Controller localPlayer = dic_Player[localHeroInfo.object_id];
        if (null != localPlayer)
        {
            localPlayer.Reset_DungeonInfo(indunID);
        }
    }
    #endregion

    #region o Source 11: 가젯 오브젝트 작동 o
    /// <summary>
    /// Starts a gadget interaction: the player and the active gadget are looked up, and the gadget
    /// is told who holds it. The hold time arrives in milliseconds, so 3000 becomes 3.0 seconds.
    /// The controller is stored on the player before its state switches to ACTIVATE_GADGET.
    /// </summary>
    public void ReceviedGadgetReady(Receive_Use_Object_Ready _objReady)
    {
        if (null == WorldMap_FieldManager.instance)
        {
            return;
        }

        WorldMap_PC_Controller obj = GetPlayerController(_objReady.userObjectID);
        if (null != obj)
        {
            WorldMap_Gaget_Controller gadgetController = WorldMap_FieldManager.instance.GetActivateGadget(_objReady.useObjectID);
            if(null == gadgetController)
            {
                return;
            }

            WorldMap_Gadget gadget = gadgetController.gameObject.GetComponent<WorldMap_Gadget>();

            if (null == gadget)
            {
                return;
            }

            gadget.GadgetReady(obj.gameObject, (float)_objReady.objectHoldTime * 0.001f, _objReady.userObjectID);
            obj.gadgetController = gadgetController;
            obj.StateChange_Gadget(gadgetController, E_PC_State.ACTIVATE_GADGET);
        }
    }
    /// <summary>
    /// Finishes a gadget interaction. The local hero stops early while a loop-type gadget
    /// continues, and otherwise hands its button back. Remote players wait until the gadget's
    /// remainCount reaches 0. Only after these checks are the gadget's and the unit's completion
    /// effects played.
    /// </summary>
    public void ReceviedGadgetComplete(Receive_Use_Object _obj)
    {
        if (null == WorldMap_FieldManager.instance)
        {
            return;
        }

        WorldMap_PC_Controller obj = GetPlayerController(_obj.userObjectID);
        if (null != obj)
        {
            WorldMap_Gaget_Controller gadgetController = WorldMap_FieldManager.instance.GetActivateGadget(_obj.useObjectID);
            if (null == gadgetController)
            {
                return;
            }

            if (localHeroInfo.object_id == _obj.userObjectID)
            {
                if (E_GADGET_INTERACT_TYPE.LOOP == UI_Gadget_ActionButton.instance.CheckGadgetInteractType() && false == UI_Gadget_ActionButton.instance.ContinueGadget())
                {
                    return;
                }
                UI_Gadget_ActionButton.instance.ReleaseController(_obj.useObjectID);                                                                    // 해당 버튼 풀에 반환
            }
            else
            {
                if (0 < gadgetController.gadgetWorldObject.remainCount)                                                                                 // 네트워크 유저들은 반복형 가젯 라운드 연출 없이 완료 연출만 보여주도록 함
                {
                    return;
                }
            }

            obj.gadgetController = gadgetController;
            gadgetController.gadgetWorldObject.GadgetComplete();                                                                                        // 해당 가젯 완료 연출 실행
            obj.GadgetComplete();                                                                                                                       // 유닛 가젯 사용 완료 연출
        }
    }
    #endregion

    /// <summary>
    /// Returns 0 when the nickname is not indexed; only names of spawned players are indexed.
    /// </summary>
    public uint GetPlayerObjectId(string _nick)
    {
        if (dic_players_nick.ContainsKey(_nick))
        {
            return dic_players_nick[_nick];
        }
        return 0;
    }
    /// <summary>
    /// Called from the local-hero branch of CreatePlayer outside dungeons, with the hero's level.
    /// </summary>
    public void CreateQuestManager(int localPlayer_Level)
    {
        if (null != QuestGuideManager.instance)                                         /// 기존 퀘스트를 Clear
        {
            QuestGuideManager.instance.Reset();
        }

        QuestGuideManager.instance.Init_MMO(localPlayer_Level);                         /// 초기화 
        QuestGuideManager.instance.Request_QuestInfo(true, false);                      /// 준비가 완료되면 서버로 요청
    }
    /// <summary>
    /// Waits QuestGuideManager's AutoPilot_DelayTime in seconds, then starts automatic path finding
    /// to the user's current quest.
    /// </summary>
    IEnumerator AutoPilot_Player()
    {
        if (null == NetworkData.UserInfo.instance || null == QuestGuideManager.instance)
        {
            yield return null;
        }

        yield return new WaitForSeconds(QuestGuideManager.instance.AutoPilot_DelayTime());

        QuestGuideManager.instance.Call_PathFind_Auto(NetworkData.UserInfo.instance.GetCurrentQuestID());

        yield return null;
    }

    #region - 승리모션 연출 -
    /// <summary>
    /// Plays the victory action on every spawned player that is not dead, the local hero included.
    /// </summary>
    public void ShowPlayerVictoryAction()
    {
        WorldMap_PC_Controller pcController = null;
        var playerEnumerator = dic_Player.GetEnumerator();

        while (playerEnumerator.MoveNext())
        {
            pcController = playerEnumerator.Current.Value;
            if (null != pcController && false == pcController.IsDie)
            {
                pcController.ShowVictoryAction();
            }
        }
    }
    #endregion

    /// <summary>
    /// The recovery value is passed both to AddHP, with true as its flag, and to Heal on the same
    /// controller.
    /// </summary>
    public void RecoveryHP(Receive_RecoveryHP _recovery)
    {
        uint object_id = _recovery.objectID;
        if (!dic_Player.ContainsKey(object_id))
        {
            return;
        }

        dic_Player[object_id].AddHP(true,(int)_recovery.recoveryValue);
        dic_Player[object_id].Heal((int)_recovery.recoveryValue);
    }

    // 로컬 플레이어와 가장 가까운 NPC ID를 리턴한다.
    public int GetNPCID_PlayerCloser()
    {
        // The local controller comes from WorldMap_FieldManager rather than this manager's own
        // lookup. Without one, -1 is returned.
        WorldMap_PC_Controller localCtrl = WorldMap_FieldManager.instance.GetLocalPlayerController();
        if (null == localCtrl)
        {
            return -1;
        }
        int npcID = -1;
        float localLowDistance = float.MaxValue;        

        var npcEnum = dic_npcs.GetEnumerator();
        while (npcEnum.MoveNext())
        {
            NPC_LobbyController npc = npcEnum.Current.Value;
            if (false == npc.gameObject.activeSelf)
            {
                continue;
            }

            float distance = Vector3.Distance(npc.transform.position, localCtrl.transform.position);            
            // Only active NPCs strictly closer than DETECT_NPC_RADIUS count: an NPC at exactly 5.0
            // is skipped.
            if (distance >= DETECT_NPC_RADIUS)
            {
                continue;
            }

            // The id changes only when an NPC is strictly closer than the best so far. With NPCs
            // at 3 and 4.9 the first wins, and ties keep whichever was enumerated first.
            float lowDis = Mathf.Min(distance, localLowDistance);
            if (lowDis != localLowDistance)
            {
                localLowDistance = lowDis;
                npcID = npcEnum.Current.Key;
            }
        }

        return npcID;
    }

    #region o Source 26: 길드성권쟁탈전 유저추가, 유저 삭제 o
    /// <summary>
    /// The castle occupation panel shows the number of stored records, not spawned models, so
    /// recorded but unspawned players count too.
    /// </summary>
    private void UpdateCastleOccupationUserCount()
    {
        if (null != UI_WorldMap.instance.castleOccupationSc)
        {
            UI_WorldMap.instance.castleOccupationSc.UpdateUserCount(dic_userData.Count);
        }
    }

    /// <summary>
    /// For each record: if it does not hold this castle but belongs to the winning guild, it gains
    /// the castle id; if it holds this castle, it keeps it only when its guild still wins,
    /// otherwise the id becomes 0. With castle 7 won by guild A, an A member at 0 becomes 7, a B
    /// member at 7 becomes 0, and a B member at 3 is left alone. Spawned players also get their
    /// nameplate refreshed.
    /// </summary>
    public void UpdateCastleTitle(Receive_CastleOccupyWarWinnerInfo _info)
    {
        var userDataEnumerator = dic_userData.GetEnumerator();
        List<uint> worldUserKeys = new List<uint>();

        while (userDataEnumerator.MoveNext())
        {
            worldUserKeys.Add(userDataEnumerator.Current.Key);
        }

        for (int i = 0; i < worldUserKeys.Count; ++i)
        {
            CSPACKET_HEROINFO data = dic_userData[worldUserKeys[i]];

            if (data.guildOccupyCastleID != _info.castleID)
            {
                if (data.guild_name == _info.guildName)
                {
                    data.guildOccupyCastleID = _info.castleID;
                }
            }
            else
            {
                if (data.guild_name != _info.guildName)
                {
                    data.guildOccupyCastleID = 0;
                }
                else
                {
                    data.guildOccupyCastleID = _info.castleID;
                }
            }

            if (dic_Player.ContainsKey(data.object_id))
            {
                dic_Player[data.object_id].nickCom.SetCastleInfo(data.grade_in_guild, (int)data.guildOccupyCastleID);
            }

            // The keys were copied into a list first, so writing records back here does not happen
            // during enumeration of dic_userData.
            dic_userData[worldUserKeys[i]] = data;
        }
    }

    public void SaveUserData(List<CSPACKET_HEROINFO> lstHeroInfo)
    {
        // 서버 / 클라이언트간 최초 Scene 동기화 처리 과정에서 유저 정보를 저장 및 삭제하고자 2가지 방식의 함수를 두었음
        // List 자료 형식은 많은 정보를 한번에 보낼 때 사용하기 위함
        for (int i = 0; i < lstHeroInfo.Count; ++i)
        {
            // Known ids are overwritten through UpdateUserData and new ones are added. The castle
            // user count is refreshed once after the whole batch.
            if (dic_userData.ContainsKey(lstHeroInfo[i].object_id))
            {
                UpdateUserData(lstHeroInfo[i]);
            }
            else
            {
                dic_userData.Add(lstHeroInfo[i].object_id, lstHeroInfo[i]);
            }
        }

        UpdateCastleOccupationUserCount();
    }

    public void AddUserData(CSPACKET_HEROINFO _heroInfo)
    {
        // A known id is overwritten and the method returns before the count refresh, since the
        // number of records did not change.
        if (dic_userData.ContainsKey(_heroInfo.object_id))
        {
            UpdateUserData(_heroInfo);
            return;
        }
        dic_userData.Add(_heroInfo.object_id, _heroInfo);

        UpdateCastleOccupationUserCount();
    }

    /// <summary>
    /// Partial update from an object info packet. When the id is unknown, a default record is
    /// created first, so only the fields copied here are filled. The stored direction is reset to
    /// zero rather than taken from the packet.
    /// </summary>
    public void UpdateUserData(CSPACKET_OBJINFO_HERO _heroInfo)
    {
        if (!dic_userData.ContainsKey(_heroInfo.objectID))
        {
            dic_userData.Add(_heroInfo.objectID, new CSPACKET_HEROINFO());
        }
        CSPACKET_HEROINFO data = dic_userData[_heroInfo.objectID];
        data.hp = _heroInfo.hp;
        data.maxHp = _heroInfo.maxHp;
        data.moveSpeed = _heroInfo.moveSpeed;
        data.attackSpeed = _heroInfo.attackSpeed;
        data.state = _heroInfo.objectState;
        data.pos = _heroInfo.pos;
        data.dir = new vector2(0, 0);
        data.title_id = _heroInfo.title_id;
        dic_userData[_heroInfo.objectID] = data;
    }

    /// <summary>
    /// Replaces the whole stored record, inserting it first with a warning when the id is unknown.
    /// The net effect is insert or replace.
    /// </summary>
    public void UpdateUserData(CSPACKET_HEROINFO _heroInfo)
    {
        if (!dic_userData.ContainsKey(_heroInfo.object_id))
        {
            Debug.LogWarning("Add User Data = " + _heroInfo.object_id);
            dic_userData.Add(_heroInfo.object_id, new CSPACKET_HEROINFO());
        }
        CSPACKET_HEROINFO data = dic_userData[_heroInfo.object_id];
        data = _heroInfo;
        dic_userData[_heroInfo.object_id] = data;
    }

    /// <summary>
    /// Stores a castle id on a known record; spawned nameplates are not refreshed here.
    /// </summary>
    public void UpdateUserData_GuildCastle(uint _objectID, uint _castleID)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }
        CSPACKET_HEROINFO data = dic_userData[_objectID];
        data.guildOccupyCastleID = _castleID;
        dic_userData[_objectID] = data;
    }

    /// <summary>
    /// Only the stored record changes; PlayerPartsChange updates the visible model.
    /// </summary>
    public void UpdateUserData_Shape(uint _objectID, uint[] _equips)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }
        CSPACKET_HEROINFO data = dic_userData[_objectID];
        data.equip = _equips;
        dic_userData[_objectID] = data;
    }

    /// <summary>
    /// Copies as many skills as the record's selectSkills holds, so Skills must be at least that
    /// long. Each value is cast to ushort, so values above 65535 wrap: 70000 is stored as 4464.
    /// </summary>
    public void UpdateUserData_Skill(uint _objectID, uint[] Skills)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }
        CSPACKET_HEROINFO data = dic_userData[_objectID];
        for(int i=0;i< data.selectSkills.Length;++i)
        {
            data.selectSkills[i] = (ushort)Skills[i];
        }
        dic_userData[_objectID] = data;
    }

    /// <summary>
    /// Stores the PK state byte on a known record; the spawned model is changed separately by
    /// SetPKState.
    /// </summary>
    public void UpdateUserData_PKState(uint _objectID, byte _pkState)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }
        CSPACKET_HEROINFO data = dic_userData[_objectID];
        data.pkState = _pkState;
        dic_userData[_objectID] = data;
    }

    /// <summary>
    /// Stores the PK mode byte on a known record; SetPKMode updates the spawned model.
    /// </summary>
    public void UpdateUserData_PKMode(uint _objectID, byte _pkMode)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }
        CSPACKET_HEROINFO data = dic_userData[_objectID];
        data.pkMode = _pkMode;
        dic_userData[_objectID] = data;
    }

    /// <summary>
    /// Removes the record if present. The castle count is refreshed in either case.
    /// </summary>
    public void ClearUserData(uint _objectID)
    {
        if (dic_userData.ContainsKey(_objectID))
        {
            dic_userData.Remove(_objectID);
        }
        UpdateCastleOccupationUserCount();
    }

    /// <summary>
    /// Reads the name from the stored record, so it works for unspawned players; unknown ids return
    /// null.
    /// </summary>
    public string GetPlayerNickName(uint _objectID)
    {
        if (false == dic_userData.ContainsKey(_objectID))
        {
            return null;
        }

        return dic_userData[_objectID].nickName;
    }

    public void UpdateUserData_GuildInfo(uint _objectID, string _guild_name, uint _guild_mark)
    {
        if (!dic_userData.ContainsKey(_objectID))
        {
            return;
        }

        // The record is updated even when the player is not spawned.
        CSPACKET_HEROINFO data = dic_userData[_objectID];
        data.guild_name = _guild_name;
        data.guild_icon_id = _guild_mark;
        dic_userData[_objectID] = data;

        // The name tag is updated only when the player is spawned.
        UI_WorldMapNickName nickNameScript = dic_Player.ContainsKey(_objectID) ? dic_Player[_objectID].nickCom : null;         // 닉네임에 길드 정보 세팅
        if (null != nickNameScript)
        {
            nickNameScript.SetGuildInfo(_guild_name, _guild_mark);
        }

        // This sets the local controller's guild name when the local player's data changed.
        if (CheckLocalPlayer(_objectID))
        {
            // GetLocalPlayerController here comes from WorldMap_FieldManager, and its result is
            // used without a null check.
            WorldMap_FieldManager.instance.GetLocalPlayerController().guildName = _guild_name;
        }
    }

    /// <summary>
    /// Indexes both dic_userData and dic_Player directly, so the player must be both recorded and
    /// spawned. dic_players_nick is left unchanged, so GetPlayerObjectId keeps answering for the
    /// old name.
    /// </summary>
    public void UpdateUserData_NickName(uint objectID, string name)
    {
        CSPACKET_HEROINFO data = dic_userData[objectID];
        data.nickName = name;
        dic_userData[objectID] = data;

        UI_WorldMapNickName nickNameScript = dic_Player[objectID].nickCom;         // 닉네임 세팅
        if (null != nickNameScript)
        {
            nickNameScript.SetNickName(name);
        }
    }
    #endregion

    /// <summary>
    /// The record and the model are updated independently, so either one may be missing. The stored
    /// vehicleOn becomes 1 and vehicleID is saved, then the spawned controller gets the id and is
    /// mounted.
    /// </summary>
    public void SetVehicle(uint _objectID, int _vehicleID)
    {
        if (dic_userData.ContainsKey(_objectID))
        {
            CSPACKET_HEROINFO temp = dic_userData[_objectID];
            temp.vehicleOn = 1;
            temp.vehicleID = (uint)_vehicleID;
            dic_userData[_objectID] = temp;
        }

        if (dic_Player.ContainsKey(_objectID))
        {
            dic_Player[_objectID].SetVehicleID(_vehicleID);
            dic_Player[_objectID].SetVehicle(true);
        }
    }

    /// <summary>
    /// Only vehicleOn is cleared in the record; the stored vehicleID is kept. A spawned model also
    /// releases its vehicle.
    /// </summary>
    public void ReleaseVehicle(uint _objectID)
    {
        if (dic_userData.ContainsKey(_objectID))
        {
            CSPACKET_HEROINFO temp = dic_userData[_objectID];
            temp.vehicleOn = 0;
            dic_userData[_objectID] = temp;
        }

        if (dic_Player.ContainsKey(_objectID))
        {
            dic_Player[_objectID].ReleaseVehicle();
        }
    }

    /// <summary>
    /// Asks every spawned player, the local hero included, to refresh its wing.
    /// </summary>
    public void UpdatePlayersWing()
    {
        var playersEnum = dic_Player.GetEnumerator();

        while (playersEnum.MoveNext())
        {
            playersEnum.Current.Value.UpdateWing();
        }
    }
}
