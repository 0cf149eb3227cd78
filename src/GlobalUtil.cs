/*
 * Static helpers shared by the lobby, field and dungeon scenes: they load unit prefabs and place
 * them on the map collider, probe the NavMesh, look up scene, region and portal rows in the
 * scene-info table, test positions against safe-zone shapes, and return the manager objects of the
 * current scene. Many scene-dependent helpers first call GetApplicationLoaded_SceneType and switch
 * on its result. That call depends on TableManager's scene table and, outside a stage, on the
 * PlayerPrefs key "RegionCode", which GetLastRegion writes. The table lookups scan rows in order
 * and compare scene names case-insensitively. Two small comparers at the end give identity
 * equality and hashing for uint and int keys.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using MMO;

/// <summary>
/// ObjectManager 에서 쓰이거나 스킬 Atom 곳곳에 쓰이던 '공통 부분' 들을 정리한다.
/// Editor 에서 쓸 수 없고, MyT 와만 통신할 수 있는 commonMethod 지만... 공통들을 모아줄것.
/// 
/// </summary>
/// 


public class GlobalUtil
{
    /// <summary>
    /// Start height for the downward ground raycast in GetWorldPosition. The ray length is twice
    /// this value, so ground from +50 down to -50 can be hit.
    /// </summary>
    public const float MAX_HEIGHT = 50f;
    /// <summary>
    /// Probe range for GetNavMeshPosition, which samples heights from +30 down toward -30.
    /// </summary>
    public const float MAX_HEIGHT_NAVMESH = 30.0f;

    #region - FX List -
    /// <summary>
    /// Scratch arrays that FX_BaseRenderQ overwrites for each child. After a call they still hold
    /// the components of the last child processed.
    /// </summary>
    private static MeshRenderer[] _renderers_FX = null;
    private static ParticleSystem[] _particles_FX = null;
    #endregion

    #region - player action state -
    /// <summary>
    /// Assigns the layer depth-first to the object and every descendant. A null root returns
    /// without doing anything.
    /// </summary>
    public static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
    #endregion

    #region - UI 입력 이벤트 컨트롤 -
    /// <summary>
    /// Turns all UI input on or off by changing the event mask of the UICamera under the named root
    /// object. If the root is missing, the method logs an error, pauses the editor through
    /// Debug.Break and returns.
    /// </summary>
    public static void ClickLocked(string uiRootName, bool isLock)
    {
        GameObject uiRootObj = GameObject.Find(uiRootName);
        if(null == uiRootObj)
        {
            LogMgr.LogError(LogEnum.Default,"[GlobalUtile : ClickLocked] Not Found UIRoot");
            Debug.Break();
            return;
        }
        UICamera cam = uiRootObj.GetComponentInChildren<UICamera>();
        if (isLock)
        {
            // A mask of 0 selects no layers, so the camera sends events to nothing.
            cam.eventReceiverMask = 0;

        }
        else
        {
            // A mask of -1 sets every bit, so all layers receive events again.
            cam.eventReceiverMask = -1;

        }
        
    }
    #endregion

    #region - 파티클 듀레이션 체크 -
    /// <summary>
    /// 넘겨받은 파티클의 듀레이션 값을 체크한다. 만약 루프 값이 있으면 duration 이 200초가 된다.
    /// </summary>
    /// <param name="particle"></param>
    public static float GetParticleSystemDuration(GameObject particle)
    {
        // A null object gives 0, which is different from the 2-second fallback used when no
        // particle systems are found.
        if(null == particle)
        {
            return 0f;
        }

        float resultDuration = 0.0f;
        ParticleSystem[] particleSystems = particle.GetComponentsInChildren<ParticleSystem>();
        if (particleSystems != null)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                // A single looping system anywhere in the hierarchy ends the scan at once with 200
                // seconds, whatever the other systems hold.
                if (particleSystems[i].main.loop == true)
                {
                    resultDuration = 200.0f;
                    return resultDuration;
                }
                // Each system's length is its duration plus its start-delay multiplier, and the
                // longest wins. For example, 1.5+0.5 and 3.0+0 give 3.0.
                float duration = particleSystems[i].main.duration + particleSystems[i].main.startDelayMultiplier;
                if (resultDuration < duration)
                {
                    resultDuration = duration;
                }
            }
        }

        // A zero total means there were no systems, or every one had zero duration and zero delay;
        // both cases give 2 seconds.
        if (0.0f == resultDuration)
        {
            //파티클이 등록되어 있지 않을 경우는 2초를 기본으로 넘겨준다.
            return 2.0f;
        }

        return resultDuration;
    }
    #endregion

    #region - WorldMap 과 MMO 를 같이 쓰는 Prefab 설정 -
    /// <summary>
    /// WorldMap 의 경우에는 데이터테이블의 리소스 뿐만 아니라 PVE 상에서도 모델링이 달라질 수 있어서
    /// _path 를 인자로 추가해 놨다. _path 가 없으면 기존 UI_GAME_TYPE 에 맞는 리소스를 호출한다.
    /// </summary>
    /// <param name="_objectID"></param>
    /// <param name="_unitID"></param>
    /// <param name="_type"></param>
    /// <returns></returns>
    public static GameObject CreateWorldMapUnit(uint _objectID, uint _unitID, MMO.vector2 _objectPos, Transform _parent, Transform _startPoint, string _nickName, string _path)
    {
        // This local 100 hides the class constant of 50, so placement here starts the ray at
        // height 100 and casts it 200 units down.
        float MAX_HEIGHT = 100.0f;

        // Loads the character prefab for the unit ID through the resource pool. The path argument
        // lets a caller choose a different model for the same ID.
        GameObject targetObject = ResourceManager.instance.ResourceLoad(E_PoolType.TYPE_CHARACTER, (int)_unitID, _path);
        if (null == targetObject)
        {
            LogMgr.LogWarning(LogEnum.Default, string.Empty);
            return null;
        }



        GameObject unit = GameObject.Instantiate(targetObject) as GameObject;
        if (null == unit)
        {
            LogMgr.LogWarning(LogEnum.Default, "[GlobalUtil : CreateWorldMapUnit] Not Found Prefab Path.{0}", _path);
            return null;
        }
        // The name is the object ID and the nickname joined by an underscore; the nickname is
        // used as plain text, never as a format string.
        unit.name = string.Format("{0}_{1}", _objectID, _nickName);
        // The unit is parented first and then given a world position, so the position set below is
        // in world space no matter how the parent is transformed.
        unit.transform.parent = _parent;
        // The y of 0 means the zero check in GetWorldMapStartPosition only tests x and z. A server
        // position of (0, 0) therefore puts the unit at the start point, not on the ground.
        unit.transform.position = GetWorldMapStartPosition(new Vector3(_objectPos.x, 0.0f, _objectPos.z), _startPoint.position, MAX_HEIGHT);        //플레이어 로딩 시작 위치.
        // The rotation always comes from the start point; the position data carries no facing.
        unit.transform.rotation = _startPoint.rotation;
        return unit;
    }

    /// <summary>
    /// MMO 에서 GameRuby 어빌리티가 없는 객체(평민들, 몬스터) 등을 생성할 때 사용한다.
    /// </summary>
    /// <param name="_objectID"></param>
    /// <param name="_unitID"></param>
    /// <param name="_objectPos"></param>
    /// <param name="_parent"></param>
    /// <param name="_startPoint"></param>
    /// <param name="_nickName"></param>
    /// <param name="_path"></param>
    /// <returns></returns>
    public static GameObject CreateWorldMapUnit(uint _objectID, GameObject _prefab, MMO.vector2 _objectPos, Transform _parent, Transform _startPoint, string _nickName, string _path)
    {
        // Same local height of 100 as the ID-based overload, so both kinds of unit are grounded
        // the same way.
        float MAX_HEIGHT = 100.0f;

        // Instantiates the prefab it is given, so no resource lookup happens. The path is only
        // used in the warning message.
        GameObject unit = GameObject.Instantiate(_prefab) as GameObject;
        if (null == unit)
        {
            LogMgr.LogWarning(LogEnum.Default, "[GlobalUtil : CreateWorldMapUnit] Not Found Prefab Path.{0}", _path);
            return null;
        }
        // The name is "<objectID>_<nickname>". For example, object 1201 with nickname "Hero"
        // becomes "1201_Hero".
        unit.name = string.Format("{0}_{1}", _objectID, _nickName);
        unit.transform.parent = _parent;
        unit.transform.position = GetWorldMapStartPosition(new Vector3(_objectPos.x, 0.0f, _objectPos.z), _startPoint.position, MAX_HEIGHT);        //플레이어 로딩 시작 위치.
        unit.transform.rotation = _startPoint.rotation;
        return unit;
    }

    /// <summary>
    /// Lobby hero packets: a null prefab loads the model by character ID, and any other prefab is
    /// cloned as given.
    /// </summary>
    public static GameObject CreateWorldMapUnit(GameObject _prefab, MMO.CSPACKET_LOBBY_HEROINFO _info, UnityEngine.Transform _parent, Transform _startPoint, string _path)
    {
        if (_prefab == null)
            return CreateWorldMapUnit(_info.object_id, _info.character, _info.pos, _parent, _startPoint, _info.nickName, _path);
        else
            return CreateWorldMapUnit(_info.object_id, _prefab, _info.pos, _parent, _startPoint, _info.nickName, _path);
    }
    /// <summary>
    /// Same branching as the lobby overload, but for field hero packets.
    /// </summary>
    public static GameObject CreateWorldMapUnit(GameObject _prefab, MMO.CSPACKET_HEROINFO _info, UnityEngine.Transform _parent, Transform _startPoint, string _path)
    {
        if (_prefab == null)
            return CreateWorldMapUnit(_info.object_id, _info.character, _info.pos, _parent, _startPoint, _info.nickName, _path);
        else
            return CreateWorldMapUnit(_info.object_id, _prefab, _info.pos, _parent, _startPoint, _info.nickName, _path);
    }
    /// <summary>
    /// Monsters load their prefab by monster ID. The display name comes from the caller, not from
    /// the packet.
    /// </summary>
    public static GameObject CreateWorldMapUnit(MMO.CSPACKET_MOBINFO _info, Transform _parent, Transform _startPoint, string _name, string _path)
    {
        return CreateWorldMapUnit(_info.object_id, _info.monster_id, _info.pos, _parent, _startPoint, _name, _path);
    }

    /// <summary>
    /// Returns the start point for a zero position. Otherwise it drops a ray from the given height
    /// onto the "MMO_Map_Collider" layer and uses the hit's height.
    /// </summary>
    public static Vector3 GetWorldMapStartPosition(Vector3 pos, Vector3 startPosition, float height)
    {
        if (pos == Vector3.zero)
        {
            return startPosition;
        }
        else
        {
            pos.y = height;
            Ray ray = new Ray(pos, Vector3.down);
            RaycastHit hit;
            // The ray length is twice the start height, so ground between +height and -height is
            // found. On a miss, y stays at the start height.
            if (Physics.Raycast(ray, out hit, height * 2.0f, LayerMask.GetMask("MMO_Map_Collider")))
            {
                pos.y = hit.point.y;
            }
        }
        return pos;
    }
    #endregion

    #region - Get Position -
    /// <summary>
    /// Snaps a position onto the map collider. If the ray misses, the input is returned unchanged,
    /// including its original y.
    /// </summary>
    public static Vector3 GetWorldPosition(Vector3 pos)
    {
        Vector3 newPos = new Vector3(pos.x, MAX_HEIGHT, pos.z);

        Ray ray = new Ray(newPos, Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, MAX_HEIGHT * 2.0f, LayerMask.GetMask("MMO_Map_Collider")))
        {
            newPos.y = hit.point.y;
        }
        else
        {
            newPos = pos;
        }

        return newPos;
    }

    /// <summary>
    /// Same ray as the Vector3 overload. Here a miss leaves y at MAX_HEIGHT (50) instead of keeping
    /// an input height, because vector2 only supplies x and z.
    /// </summary>
    public static Vector3 GetWorldPosition(vector2 pos)
    {
        Vector3 newPos = new Vector3(pos.x, MAX_HEIGHT, pos.z);

        Ray ray = new Ray(newPos, Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, MAX_HEIGHT * 2.0f, LayerMask.GetMask("MMO_Map_Collider")))
        {
            newPos.y = hit.point.y;
        }

        return newPos;
    }
    #endregion

    #region - 속성 공격일 경우 대미지 설정 -
    /// <summary>
    /// Splits each positive element damage across the hit count with integer division and copies
    /// zero or negative entries unchanged. For example, [10, 0, -3] with a count of 3 gives [3, 0,
    /// -3]. A count of 0 throws DivideByZeroException as soon as an entry is positive.
    /// </summary>
    public static List<int> ElementDamageSetting(List<int> lst, int _attCount)
    {
        List<int> elementDmg = new List<int>();

        int temp = 0;

        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i] > 0)
            {
                temp = lst[i] / _attCount;
                elementDmg.Add(temp);
            }
            else
            {
                elementDmg.Add(lst[i]);
            }
        }
        return elementDmg;
    }
    #endregion

    #region - GetNavMeshPosition -
    //NavMesh 상에서 위치값을 얻는다.
    public static Vector3 GetNavMeshPosition(vector2 pos)
    {
        float less = 0f;

        // The step between height probes depends on the scene: 1 unit in the private lobby and 2
        // units elsewhere.
        E_SceneType currentSceneType = GetApplicationLoaded_SceneType();
        switch(currentSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                less = 1f;
                break;
            default:
                less = 2f;
                break;
        }

        Vector3 worldPos = new Vector3(pos.x, MAX_HEIGHT_NAVMESH, pos.z);
        UnityEngine.AI.NavMeshHit hit;
        // Probes from +30 downward and stops at the first height where FindClosestEdge succeeds,
        // taking that edge point's height. If no probe succeeds, y is left at the last height
        // tried: -28 with step 2, or -29 with step 1.
        for (float j = MAX_HEIGHT_NAVMESH; j > -MAX_HEIGHT_NAVMESH; j -= less)
        {
            worldPos.y = j;
            if (UnityEngine.AI.NavMesh.FindClosestEdge(worldPos, out hit, UnityEngine.AI.NavMesh.AllAreas))
            {
                worldPos.y = hit.position.y;
                break;
            }
        }
        return worldPos;
    }
    #endregion

    #region - NickName Create -
    /// <summary>
    /// Clones the nickname label prefab under the given parent. A null parent falls back to the
    /// scene object named "NickNames".
    /// </summary>
    public static GameObject CreateNickName(Transform _nickNameParent)
    {
        if(null == _nickNameParent)
        {
            _nickNameParent = GameObject.Find("NickNames").transform;
        }

        GameObject baseObj = null;
        // The lobby manager's prefab is used whenever a lobby instance exists; only otherwise is
        // the field manager's prefab used.
        if(null != WorldMapLobby.instance )
        {
            baseObj = WorldMapLobby.instance.nickNamePrefab;
        }
        else
        {
            baseObj = WorldMap_FieldManager.instance.nickNamePrefab;
        }
        
        GameObject tempNickName = GameObject.Instantiate(baseObj) as GameObject;
        tempNickName.transform.parent = _nickNameParent;
        // The scale is reset after parenting, so the label keeps unit scale relative to the new
        // parent.
        tempNickName.transform.localScale = Vector3.one;
        tempNickName.transform.localPosition = Vector3.one;

        return tempNickName;
    }
    #endregion

    #region - MMO 몬스터 타입 체크 --
    /// <summary>
    /// 현재 씬에 표시된 몬스터를 리턴한다.
    /// </summary>
    /// <returns></returns>
    public static GameObject[] GetActiveMonster()
    {
        // SpawnManager has priority. Without it, the field manager answers, and with neither an
        // empty array is returned.
        if(null == SpawnManager.instance)
        {
            if (null != WorldMap_FieldManager.instance)
                return WorldMap_FieldManager.instance.GetActiveMonsters();

            return new GameObject[0];
        }
            
        return SpawnManager.instance.GetActivateMonster();
    }
    #endregion
    #region - Get Scene Type -
    /// <summary>
    /// 현재 씬의 Scene Type을 반환합니다.
    /// </summary>
    /// <returns></returns>
    public static E_SceneType GetApplicationLoaded_SceneType(string _scenename = null)
    {
        // Resolves the scene type in one of three ways. Outside a stage with no name given, it
        // uses the stored region code and the local player's position. Outside a stage with a
        // name, it uses the region code and that name. During a stage, it scans the table by name.
        if (TableManager.instance.tableDataSceneInfo == null)
            return E_SceneType.NONE;
        TableDataSceneInfo sceneInfo = null;
        // In the first two branches a failed area lookup returns NONE directly; the name scan in
        // the last branch is never tried.
        if (_scenename == null && Main.stageType == E_StageEventType.NONE)
        {
            sceneInfo = WorldMap_Area.GetFieldAreaSceneInfo(PlayerPrefs.GetInt("RegionCode"), CommonMethod.GetLocalPlayerPosition());
            if (sceneInfo != null)
                return (E_SceneType)sceneInfo.sceneType;
        }
        else if (_scenename != null && Main.stageType == E_StageEventType.NONE)
        {
            sceneInfo = WorldMap_Area.GetFieldAreaSceneInfo(PlayerPrefs.GetInt("RegionCode"), _scenename);
            if (sceneInfo != null)
                return (E_SceneType)sceneInfo.sceneType;
        }
        else
        {
            // During a stage with no name given, the name defaults to CommonMethod.sceneName.
            if (_scenename == null)
                _scenename = CommonMethod.sceneName;

            int i = 0;
            int count = TableManager.instance.tableDataSceneInfo.GetCount();
            for (i = 0; i < count; ++i)
            {
                TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
                if (null == data)
                    continue;

                if (string.IsNullOrEmpty(data.sceneName))
                    continue;

                // The first row whose name matches, ignoring case, decides the result, so later
                // rows with the same name are never reached.
                if (data.sceneName.Equals(_scenename, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return (E_SceneType)data.sceneType;
                }
            }
        }
        return E_SceneType.NONE;
    }
    #endregion

    #region - Get Scene Sub Type -
    /// <summary>
    /// 현재 씬의 Scene Sub Type을 반환합니다.
    /// </summary>
    /// <returns></returns>
    public static E_FIELDSCENE_SUBTYPE GetApplicationLoaded_SubSceneType(string _scenename = null)
    {
        // Unlike the scene-type lookup, this always scans the table by name, whatever the stage
        // type.
        if (TableManager.instance.tableDataSceneInfo == null)
            return E_FIELDSCENE_SUBTYPE.NONE;

        int i = 0;
        int count = TableManager.instance.tableDataSceneInfo.GetCount();

        if (_scenename == null)
            _scenename = CommonMethod.sceneName;

        for (i = 0; i < count; ++i)
        {
            TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
            if (null == data)
                continue;

            if (string.IsNullOrEmpty(data.sceneName))
                continue;

            if (data.sceneName.Equals(_scenename, StringComparison.OrdinalIgnoreCase) == true)
            {
                return (E_FIELDSCENE_SUBTYPE)data.subSceneType;
            }
        }

        return E_FIELDSCENE_SUBTYPE.NONE;
    }

    /// <summary>
    /// Returns the BGM name of the first row matching the current scene name, or null if the table
    /// is missing or no row matches.
    /// </summary>
    public static string GetApplicationLoaded_SceneBgmName()
    {
        if (TableManager.instance.tableDataSceneInfo == null)
            return null;

        int i = 0;
        int count = TableManager.instance.tableDataSceneInfo.GetCount();

        for (i = 0; i < count; ++i)
        {
            TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
            if (null == data)
                continue;

            if (string.IsNullOrEmpty(data.sceneName))
                continue;

            if (data.sceneName.Equals(CommonMethod.GetCurrentSceneName(), StringComparison.OrdinalIgnoreCase) == true)
            {
                return data.BgmName;
            }
        }

        return null;
    }
    #endregion

    #region - Get RegionCode -
    /// <summary>
    /// 현재 RegionCode을 반환합니다.
    /// </summary>
    /// <returns></returns>
    public static int GetApplicationLoaded_Region(string _sceneName = "")
    {
        // An empty name means the current scene. A result of -1 covers both a missing table and no
        // matching row.
        if (TableManager.instance.tableDataSceneInfo == null)
            return -1;

        int i = 0;
        int count = TableManager.instance.tableDataSceneInfo.GetCount();
        for (i = 0; i < count; ++i)
        {
            TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
            if (null == data)
                continue;

            if (string.IsNullOrEmpty(data.sceneName))
                continue;

            if (_sceneName.Length > 0)
            {
                if (data.sceneName.Equals(_sceneName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data.regionCode;
                }
            }
            else
            {
                if (data.sceneName.Equals(CommonMethod.GetCurrentSceneName(), StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data.regionCode;
                }
            }
        }

        return -1;
    }
    #endregion

    #region - Get CheckInProtocol -
    /// <summary>
    /// 현재 스테이지에 따라 Lobby & Field 따라서 CheckOut Protocol를 가져옵니다.
    /// </summary>
    /// <returns></returns>
    public static WorldMap_CM_Protocol GetCheckOutProtocol()
    {
        // The type is taken from the previous scene name kept by the packet manager, not from the
        // current scene. Lobby-like scenes use the lobby checkout, and every other type, including
        // NONE, uses the field checkout.
        E_SceneType curSceneType = GetApplicationLoaded_SceneType(WorldMap_PacketManager.instance.preSceneName);

        switch (curSceneType)
        {
            case E_SceneType.LOBBY:                // 로비씬
            case E_SceneType.GUILDLOBBY:           // 길드로비씬
            case E_SceneType.BASE:                 // 기지씬
            case E_SceneType.GUILD:                // 길드씬
                return WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT;
        }

        return WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT;
    }
    #endregion

    #region - Get SceneInfo -
    /// <summary>
    /// 현재 조건문에 해당하는 SceneInfo를 반환합니다.
    /// </summary>
    /// <returns></returns>
    public static TableDataSceneInfo GetApplicationLoaded_SceneInfo(string _sceneName = "")
    {
        // Returns the first row matching the name, or the current scene when the name is empty.
        // The result is null when nothing matches.
        if (TableManager.instance.tableDataSceneInfo == null)
            return null;

        int i = 0;
        int count = TableManager.instance.tableDataSceneInfo.GetCount();
        for (i = 0; i < count; ++i)
        {
            TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
            if (null == data)
                continue;

            if (string.IsNullOrEmpty(data.sceneName))
                continue;

            if (_sceneName.Length > 0)
            {
                if (data.sceneName.Equals(_sceneName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data;
                }
            }
            else
            {
                if (data.sceneName.Equals(CommonMethod.GetCurrentSceneName(), StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data;
                }
            }
        }

        return null;
    }
    #endregion

    #region - Get SceneIndex -
    /// <summary>
    /// Returns the matching row's reference_id. An empty name means the current scene, and -1 means
    /// no match.
    /// </summary>
    public static int GetApplicationLoaded_SceneIndex(string _sceneName = "")
    {
        if (TableManager.instance.tableDataSceneInfo == null)
            return -1;

        int i = 0;
        int count = TableManager.instance.tableDataSceneInfo.GetCount();
        for (i = 0; i < count; ++i)
        {
            TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
            if (null == data)
                continue;

            if (string.IsNullOrEmpty(data.sceneName))
                continue;

            if (_sceneName.Length > 0)
            {
                if (data.sceneName.Equals(_sceneName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data.reference_id;
                }
            }
            else
            {
                if (data.sceneName.Equals(CommonMethod.GetCurrentSceneName(), StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data.reference_id;
                }
            }
        }

        return -1;
    }

    #endregion

    #region - 씬 위치값 EXCEL Data to Localize -
    /// <summary>
    /// Only a non-empty name can match, so the default argument always gives string.Empty. The
    /// value returned is the table's own spelling, so a case-insensitive input comes back in the
    /// stored casing.
    /// </summary>
    public static string GetSceneTotal_Localize(string _sceneName = "")
    {
        if (TableManager.instance.tableDataSceneInfo == null)
            return string.Empty;

        int i = 0;
        int count = TableManager.instance.tableDataSceneInfo.GetCount();
        for (i = 0; i < count; ++i)
        {
            TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetDataByIndex(i);
            if (null == data)
                continue;

            if (string.IsNullOrEmpty(data.sceneName))
                continue;

            if (_sceneName.Length > 0)
            {
                if (data.sceneName.Equals(_sceneName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return data.sceneName;
                }
            }
        }

        return string.Empty;
    }

    #endregion

    #region - 현재 포탈 값 체크 -
    /// <summary>
    /// 현재 포탈 인덱스 & 타겟포탈 입자의 SceneType
    /// </summary>
    /// <param name="_portalIndex"></param>
    /// <param name="_isDepartureInfo"></param>
    /// <returns></returns>
    public static E_SceneType GetPortalIndexSceneType(int _portalIndex = 0, bool _isDepartureInfo = false)
    {
        // When true, the scene of the portal itself is used. When false, its targetPortalIndex is
        // followed one step and the destination portal's scene is used.
        TableDataPortal resultPortal = null;
        if (_isDepartureInfo == true)
        {
            TableDataPortal data_Current = TableManager.instance.tableDataPortal.GetData(_portalIndex);
            if(null == data_Current)
            {
                LogMgr.LogWarning(LogEnum.Default, "Not Found Current Portal. Portal Index = {0}", _portalIndex);
                return E_SceneType.NONE;
            }

            resultPortal = data_Current;

        }
        else
        {
            TableDataPortal data_Current = TableManager.instance.tableDataPortal.GetData(_portalIndex);
            if (null == data_Current)
            {
                LogMgr.LogWarning(LogEnum.Default, "Not Found Current Portal. Portal Index = {0}", _portalIndex);
                return E_SceneType.NONE;
            }

            TableDataPortal data_Next = TableManager.instance.tableDataPortal.GetData(data_Current.targetPortalIndex);
            if(null == data_Next)
            {
                LogMgr.LogWarning(LogEnum.Default, "Not Found Next Portal. Portal Index = {0}", data_Current.targetPortalIndex);
                return E_SceneType.NONE;
            }

            resultPortal = data_Next;
        }

        if (null == resultPortal)
        {
            return E_SceneType.NONE;
        }

        // The portal's sceneNum is used as the key into the scene-info table.
        TableDataSceneInfo _sceneInfo = TableManager.instance.tableDataSceneInfo.GetData(resultPortal.sceneNum);
        if (_sceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Portal Scene Info. Portal Index = {0}, Scene Number = {1}", _portalIndex, resultPortal.sceneNum);
            return E_SceneType.NONE;
        }

        return (E_SceneType)_sceneInfo.sceneType;
    }
    #endregion

    #region - 파티 멤버 & 내 레벨 체크해서 -5 ~ 5 공백은 ffffff / -5 이하는 ff0000 / 5 이상은 50D0FF 색 적용
    /// <summary>
    /// Prefixes the name with a bracketed hex color tag and adds no closing tag. A gap above 5
    /// gives [50D0FF], a gap below -5 gives [ff0000], and -5 through 5 give [ffffff]. For example,
    /// a gap of 6 gives "[50D0FF]name" and a gap of 5 gives "[ffffff]name".
    /// </summary>
    public static string GetApplyColorName(int _lavelGap, string _name)
    {
        string colorDecim = "[ffffff]";

        if (_lavelGap > 5)     //공백 5초과, 5 미만
        {
            colorDecim = "[50D0FF]";
        }
        else if (_lavelGap < -5)
        {
            colorDecim = "[ff0000]"; //5 초과(내가 무조건 낮음)
        }

        StringBuilder sb = new StringBuilder();
        sb.Append(colorDecim);
        sb.Append(_name);

        return sb.ToString();
    }

    #endregion

    #region - 씬 위치값 Check -
    /// <summary>
    /// 목적지 또는 출발지 씬 이름.
    /// </summary>
    /// <param name="_portalIndex"></param>
    /// <param name="_isTargetScene"></param>
    /// <returns></returns>
    public static string GetPortalIndex_SceneName(int _portalIndex = 0, bool _isTargetScene = false)
    {
        // The flag here has the opposite sense to GetPortalIndexSceneType: false means the portal
        // itself and true means its target portal.
        TableDataPortal resultPortal = null;
        if (_isTargetScene == false)
        {
            TableDataPortal data_Current = TableManager.instance.tableDataPortal.GetData(_portalIndex);
            if(null == data_Current)
            {
                LogMgr.LogWarning(LogEnum.Default, "Not Found Current Portal. Portal Index = {0}", _portalIndex);
                return string.Empty;
            }
            resultPortal = data_Current;
        }
        else
        {
            TableDataPortal data_Current = TableManager.instance.tableDataPortal.GetData(_portalIndex);
            if (null == data_Current)
            {
                LogMgr.LogWarning(LogEnum.Default, "Not Found Current Portal. Portal Index = {0}", _portalIndex);
                return string.Empty;
            }

            TableDataPortal data_Next = TableManager.instance.tableDataPortal.GetData(data_Current.targetPortalIndex);
            if (null == data_Next)
            {
                LogMgr.LogWarning(LogEnum.Default, "Not Found Next Portal. Portal Index = {0}", data_Current.targetPortalIndex);
                return string.Empty;
            }
            resultPortal = data_Next;
        }
        if(null == resultPortal)
        {
            return string.Empty;
        }

        // Returns the scene's table name, or an empty string when any lookup along the chain
        // fails.
        TableDataSceneInfo _sceneInfo = TableManager.instance.tableDataSceneInfo.GetData(resultPortal.sceneNum);
        if (_sceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Portal Scene Info. Portal Index = {0}, Scene Number = {1}", _portalIndex, resultPortal.sceneNum);
            return string.Empty;
        }

        return _sceneInfo.sceneName;
    }
    #endregion

    #region - Base ItemID Convert -
    /// <summary>
    /// 8자리 아이템 ID 의 네번째 자리를 대표 캐릭터에 맞는 숫자로 바꿔준다.
    /// </summary>
    /// <param name="_itemID"></param>
    /// <returns></returns>
    public static int Convert_BaseInfoItem(string _itemID)
    {
        // Only 8-character IDs are accepted. Anything else returns -1 before the leader character
        // is read.
        if (_itemID.Length != 8) return -1;

        string tempItemID = string.Empty;
        int selectedCharacter = NetworkData.UserInfo.instance.data.LeaderCharater;
        string replaceString = string.Empty;

        // Each of the four listed leader values chooses a digit from 1 to 4. Any other leader
        // leaves replaceString empty.
        switch (selectedCharacter)
        {
            case 10101001: replaceString = "1"; break;
            case 10102001: replaceString = "2"; break;
            case 10103001: replaceString = "3"; break;
            case 10104001: replaceString = "4"; break;
        }


        // Replaces the character at index 3 with the chosen digit; for example, "20300101" with
        // digit 2 becomes "20320101". An empty replaceString removes and inserts nothing, so the
        // ID comes back unchanged. Convert.ToInt32 throws if the string is not numeric.
        tempItemID = _itemID.Remove(3, replaceString.Length).Insert(3, replaceString);
        return Convert.ToInt32(tempItemID);
    }
    #endregion

    #region - Notice : 월드맵 안전존 관련 관리 함수 -

    #region - 매개변수로 넘겨 받은 위치값이 안전 존인지를 체크 -
    /// <summary>
    /// 매개변서로 넘겨 받은 위치값이 안전 존인지를 체크 Notice : 월드맵 안전존 관련 관리 함수
    /// </summary>
    /// <param name="_regionCode"></param>
    /// <param name="_pos"></param>
    /// <returns></returns>
    public static bool IsSafeZone(int _regionCode, Vector3 _pos)
    {
        // Collects every safe-zone row for the region. Rows are read by keys 1 through the table
        // count.
        List<TableDataSafeZone> lstSafeZoneData = new List<TableDataSafeZone>();
        int tableCount = TableManager.instance.tableDataSafeZone.GetCount();
        TableDataSafeZone tempData = null;

        for (int i = 0; i < tableCount; i++)
        {
            tempData = TableManager.instance.tableDataSafeZone.GetData(i + 1);
            if (_regionCode == tempData.regionCode)
            {
                lstSafeZoneData.Add(tempData);
            }
        }

        return IsSafeZone(lstSafeZoneData, _pos);
    }
    #endregion

    #region - 넘겨 받은 동일한 SafeZoneType의 위치값이 안전 존인지를 확인 -
    /// <summary>
    /// 넘겨 받은 동일한 SafeZoneType의 위치값이 안전 존인지를 확인 Notice : 월드맵 안전존 관련 관리 함수
    /// </summary>
    /// <param name="_lst"></param>
    /// <param name="_pos"></param>
    /// <returns></returns>
    public static bool IsSafeZone(List<TableDataSafeZone> _lst, Vector3 _pos)
    {
        // An empty zone list counts as safe, so a region with no rows treats every position as
        // safe.
        if (_lst.Count <= 0)
            return true;

        bool isSafe = false;
        // The height is dropped, so every shape test works on the XZ plane only.
        Vector3 checkPoint = new Vector3(_pos.x, 0.0f, _pos.z);

        for (int i = 0; i < _lst.Count; i++)
        {
            if (_lst[i].safeZoneType == SafeZoneType.CICLE)
            {
                // The circle centre's stored y is used as the world z coordinate.
                isSafe = IsSafeZone_Circle(new Vector3(_lst[i].circle.x, 0.0f, _lst[i].circle.y), _lst[i].circleDistance, checkPoint);
            }
            else
            {
                isSafe = IsSafeZone_Polygon(_lst[i].lstPoint, checkPoint);
            }

            // The first zone that contains the point ends the loop. Overlapping zones are not
            // checked any further.
            if (isSafe == true)
            {
                break;
            }
        }
        return isSafe;
    }
    #endregion

    #region - 안전 지대 원(Circle) -
    /// <summary>
    /// 안전 지대 원(Circle) Notice : 월드맵 안전존 관련 관리 함수
    /// </summary>
    /// <param name="_center"></param>
    /// <param name="_distance"></param>
    /// <param name="_checkPoint"></param>
    /// <returns></returns>
    public static bool IsSafeZone_Circle(Vector3 _center, float _distance, Vector3 _checkPoint)
    {
        bool isSafe = false;
        // Both points have y of 0 here, so this is a horizontal distance. A point exactly on the
        // radius counts as inside.
        float distance = Vector3.Distance(_center, _checkPoint);
        if (_distance >= distance)
            isSafe = true;

        return isSafe;
    }
    #endregion

    #region - 안전 지대 다각형(Polygon) -
    /// <summary>
    /// 안전 지대 다각형(Polygon) Notice : 월드맵 안전존 관련 관리 함수
    /// </summary>
    /// <param name="_lstPoint"></param>
    /// <param name="_checkPoint"></param>
    /// <returns></returns>
    public static bool IsSafeZone_Polygon(List<Vector2> _lstPoint, Vector3 _checkPoint)
    {
        //Raycast에서 Polygon collider를 체크하기 어려운 문제로 인한 레벨 처리.
        int collisionNum = 0;
        // Even-odd ray test: it counts the polygon edges that cross the point's z row to the right
        // of the point. Vector2.y stands for world z. For example, with the square (0,0), (2,0),
        // (2,2), (0,2) and the point (1,1), only the edge at x=2 counts, and one crossing is odd,
        // so the point is inside.
        for (int i = 0; i < _lstPoint.Count; ++i)
        {
            // The modulo closes the polygon by joining the last vertex back to the first.
            int next = (i + 1) % _lstPoint.Count;

            // The edge is used only when its two ends lie on opposite sides of the z row. This
            // also skips horizontal edges, which would otherwise divide by zero.
            if (_lstPoint[i].y > _checkPoint.z != _lstPoint[next].y > _checkPoint.z)
            {
                double intersection = ((_lstPoint[next].x - _lstPoint[i].x) * (_checkPoint.z - _lstPoint[i].y) / (_lstPoint[next].y - _lstPoint[i].y) + _lstPoint[i].x);
                if (_checkPoint.x < intersection)
                {
                    collisionNum++;
                }
            }
        }
        return collisionNum % 2 > 0;
    }
    #endregion

    #endregion

    #region - FX Position Setting -
    /// <summary>
    /// Only the children of the transform are visited; renderers and particle systems on the root
    /// itself keep their settings. Mesh renderers get their material render queue set, and particle
    /// renderers get the same number as their sorting order.
    /// </summary>
    public static void FX_BaseRenderQ(Transform _tranFX, int _baseRenderQ_FX)
    {
        if (null == _tranFX)
            return;

        for (int i = 0; i < _tranFX.childCount; i++)
        {
            _renderers_FX = _tranFX.GetChild(i).GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer meshRenderer in _renderers_FX)
            {
                meshRenderer.material.renderQueue = _baseRenderQ_FX;
            }

            _particles_FX = _tranFX.GetChild(i).GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in _particles_FX)
            {
                ps.GetComponent<Renderer>().sortingOrder = _baseRenderQ_FX;
            }
        }
    }
    #endregion

    #region - 지금 있는 씬이 월드맵인가를 체크한다. -
    /// <summary>
    /// Counts the dungeon, field, guild lobby, base, public lobby and guild raid types as world map
    /// scenes. The private lobby and NONE do not count.
    /// </summary>
    public static bool GetCheckWorldmap()
    {
        E_SceneType sceneType = GetApplicationLoaded_SceneType();
        switch (sceneType)
        {
            case E_SceneType.DUNGEON:
            case E_SceneType.FIELD:
            case E_SceneType.GUILDLOBBY:        // 길드로비씬
            case E_SceneType.BASE:              // 마이룸씬
            case E_SceneType.LOBBY:              // 공용로비씬
            case E_SceneType.GUILD_RAID:
                return true;
        }

        return false;
    }
    #endregion

    #region - Loading Page Check -
    public static bool CheckLoadingPage()
    {
        // Compares the active scene name exactly, with case, against the two loading scene names.
        if ("Loading".Equals(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) == true || "Loading_2".Equals(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) == true)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region - 로컬 플레이어를 생성했는가를 확인 -

    /// <summary>
    /// Only the private lobby, the lobby-like scenes and the field check for a controller. Any
    /// other scene type, NONE included, reports true.
    /// </summary>
    public static bool IsCreateLocalPlayer()
    {
        E_SceneType curSceneType = GetApplicationLoaded_SceneType();
        switch (curSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                PC_LobbyController _PC_LobbyController = Lobby.instance.GetPCController();
                if (null == _PC_LobbyController)
                {
                    return false;
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController _WorldMap_PC_LobbyController = WorldMapLobby.instance.GetLocalPlayerController();
                if (null == _WorldMap_PC_LobbyController)
                {
                    return false;
                }
                break;
            case E_SceneType.FIELD:
                WorldMap_PC_Controller _WorldMap_PC_Controller = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (null == _WorldMap_PC_Controller)
                {
                    return false;
                }
                break;
        }

        return true;
    }

    #endregion

    #region - 탈것 Manager 객체 -
    /// <summary>
    /// Looks up the scene type first and then returns the manager of the matching scene owner. The
    /// private lobby and unlisted types give null.
    /// </summary>
    public static VehicleManager GetVehicleManager()
    {
        E_SceneType curSceneType = GetApplicationLoaded_SceneType();
        switch (curSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                return null;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                return WorldMapLobby.instance.vehicleManager;
            case E_SceneType.FIELD:
                return WorldMap_FieldManager.instance.vehicleManager;
        }

        return null;
    }

    /// <summary>
    /// 씬이 로딩되고나서 사용해야지만 정상적으로 작동합니다. 로딩페이지에선 사용 불가능
    /// </summary>
    /// <param name="_curSceneType"></param>
    /// <returns></returns>
    public static VehicleManager GetVehicleManager(E_SceneType _curSceneType)
    {
        // Same mapping as the overload above, but for a type the caller supplies, so no table or
        // PlayerPrefs lookup is made.
        switch (_curSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                return null;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                return WorldMapLobby.instance.vehicleManager;
            case E_SceneType.FIELD:
                return WorldMap_FieldManager.instance.vehicleManager;
        }
        return null;
    }
    #endregion

    #region - 닉넴 매니저 객체 가져오기 -
    /// <summary>
    /// Unlike the vehicle lookup, the dungeon and guild raid scenes also map to the field manager's
    /// nickname manager.
    /// </summary>
    public static WorldMap_NickNameManager GetNickNameManager()
    {
        E_SceneType curSceneType = GetApplicationLoaded_SceneType();
        switch (curSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                return null;
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                return WorldMapLobby.instance.nickNameManager;
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON:
            case E_SceneType.GUILD_RAID:
                return WorldMap_FieldManager.instance.nickNameMgr;

        }

        return null;
    }
    #endregion

    #region - 카메라 스크립트 사용 여부 체크 -
    /// <summary>
    /// Free camera use requires the action-camera option. Within that, the listed battle stage
    /// types turn it off unless the current scene is a world map scene, and every other stage type
    /// turns it on.
    /// </summary>
    public static bool GetUseFreeCamera()
    {
        //=======[Switch__Camera_FreeMove_FreeMoveClick]=======
        if (GameOption.instance.isActionCamera)
        {
            //전투는 false 사용.
            switch (Main.stageType)
            {
                case E_StageEventType.THEME:
                case E_StageEventType.WARRIOR_THEME:
                case E_StageEventType.MACHO_THEME:
                case E_StageEventType.ARCHER_THEME:
                case E_StageEventType.SORCERER_THEME:
                case E_StageEventType.STORY:
                case E_StageEventType.BONUS:
                case E_StageEventType.WARRIOR:
                case E_StageEventType.MACHO:
                case E_StageEventType.ARCHER:
                case E_StageEventType.SORCERER:
                case E_StageEventType.GUILD:
                case E_StageEventType.ORDEAL:
                case E_StageEventType.WAYOFASCETICISM:
                case E_StageEventType.SEAL:
                    {
                        //월드맵이라면 예외.
                        if (false == GetCheckWorldmap())
                        {
                            return false;
                        }
                    }
                    break;
            }

            return true;
        }
        else
            return false;
    }
    #endregion

    #region - PlayerPrefs에서 최근 위치 가져오기.
    public static string GetLastRegion(int _index, int _baseRegion)
    {
        LogMgr.Log(LogEnum.Default, "GetLastResgion is Called by params _index : {0}, _baseRegion : {1}", _index, _baseRegion);
        // The index selects the destination. 0 and unknown values only log and return null. 1 sets
        // up the private lobby and returns its scene name. 2 and 3 start the world map scene
        // change and return null.
        switch (_index)
        {
            case 0:
                LogMgr.LogWarning(LogEnum.Default, "====== ERRER : LastRegion = NONE ======");
                return null;
            case 1:
                NetworkData.UserInfo.instance.beforeLobbyName = "Lobby";
                UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.PRIVATE;
                // The private lobby forces RegionCode to 1000 in PlayerPrefs. The scene-type
                // lookup reads that key when no stage is active.
                UnityEngine.PlayerPrefs.SetInt("RegionCode", 1000);
                return "Lobby";
            case 2:
            case 3:
                {
                    GameObject temp_packet = NetworkManager.instance.gameObject;
                    WorldMap_PacketManager temp = temp_packet.GetComponent<WorldMap_PacketManager>();
                    // The world map scene change is started here on the packet manager attached to
                    // the NetworkManager object. The caller gets null, so it must not load a scene
                    // itself.
                    temp.ChangeWorldMapScene(true);
                    NetworkData.UserInfo.instance.beforeLobbyName = "Level_ComLobby_A";
                    UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;

                    // The region code is updated only when the base region maps to a scene row;
                    // otherwise the stored value stays as it was.
                    TableDataSceneInfo sceneInfo = TableManager.instance.GetRegionScene(_baseRegion);
                    if (null != sceneInfo)
                    {
                        UnityEngine.PlayerPrefs.SetInt("RegionCode", sceneInfo.regionCode);
                    }
                }
                return null;
            default:
                LogMgr.LogWarning(LogEnum.Default, "====== ERRER : LastRegion = default ======");
                return null;
        }
    }
    #endregion
}

public class ObjectIDCompare : IEqualityComparer<uint>
{
    #region IEqualityComparer<uint> Members

    /// <summary>
    /// Plain value equality for object IDs used as dictionary or set keys.
    /// </summary>
    public bool Equals(uint x, uint y)
    {
        return x == y;
    }

    public int GetHashCode(uint obj)
    {
        // The cast wraps values above int.MaxValue in the default unchecked context; for example,
        // 4294967295 hashes to -1. Equal IDs still always give equal hashes.
        return (int)obj;
    }

    #endregion
}

public class IntegerCompare : IEqualityComparer<int>
{
	public bool Equals(int x, int y) {
		return x == y;
	}
	
	/// <summary>
	/// The identity hash, so each distinct int gets a distinct hash.
	/// </summary>
	public int GetHashCode(int obj) {
		return obj;
	}
}
