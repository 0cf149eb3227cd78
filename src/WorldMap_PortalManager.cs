/*
 * Looks up portal-table rows to find the scenes, positions, areas and dungeons that portals lead
 * to, and performs warps between scenes. GetDeparturePortalData reads the row for an index.
 * GetArrivalPortalData follows that row's targetPortalIndex, and nearly every query builds on
 * these two. Warp and both RegionPortal overloads save "PortalIndex" (and the overloads also
 * "RegionCode") in PlayerPrefs before loading a level. ReturnToMMOLobby, MoveRegion,
 * GetFieldSceneName and GetFieldSceneNumber read those keys back later. A scene instance also
 * registers its child PortalTrigger components so IsInPortalCollider can ask them whether the
 * player is standing in one.
 */
using System.Collections.Generic;
using UnityEngine;
using Network;
using MMO;
using NetworkData;

public class WorldMap_PortalManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and again in Initialize, and cleared in OnDestroy, so it is null between scenes
    /// or before this component wakes.
    /// </summary>
    public static WorldMap_PortalManager instance = null;

    /// <summary>
    /// Filled only by SetAddress and read only by Warp when the portal row has regionTrans set;
    /// until SetAddress runs, ip is null and port is 0.
    /// </summary>
    string ip;
    int port = 0;
    public bool isPrivateLobby = false;

    /// <summary>
    /// Stays at its default (Vector3.zero) when Initialize returns early because a portal row is
    /// missing.
    /// </summary>
    public Vector3 startPosition { get; private set; }

    /// <summary>
    /// Keyed by each child trigger's portalIndex; IsPortalTriggerStay walks it to find the trigger
    /// the player stands in.
    /// </summary>
    Dictionary<int, PortalTrigger> dic_portal = new Dictionary<int, PortalTrigger>();

    #region Mono

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    #region public

    public void Initialize(int _potalIndex)
    {
        instance = this;

        // GetComponentsInChildren includes inactive triggers only if asked, so only active
        // children are registered here; Dictionary.Add throws if two triggers share a portalIndex.
        PortalTrigger[] portalTriggers = GetComponentsInChildren<PortalTrigger>();
        for (int i = 0; i < portalTriggers.Length; ++i)
        {
            dic_portal.Add(portalTriggers[i].portalIndex, portalTriggers[i]);
        }

        // With no packet manager but a field manager present, the field's own start point is used
        // and the portal table is not consulted.
        if (WorldMap_PacketManager.instance == null && WorldMap_FieldManager.instance != null)
        {
            startPosition = WorldMap_FieldManager.instance.startPoint.position;
            return;
        }

        // Despite the variable names, arrivalData here is the row for the given index itself and
        // departureData is its target (or the same row if the target is missing).
        TableDataPortal arrivalData = GetDeparturePortalData(_potalIndex);
        if (arrivalData == null) return;

        TableDataPortal departureData = GetArrivalPortalData(_potalIndex);
        if (departureData == null) return;
        // The spawn point is the endPos of the row for the index that was passed in, not of its
        // target row; the second lookup only guards that the chain resolves.
        startPosition = arrivalData.endPos;
    }

    /// <summary>
    /// Must be called before Warp on a region-transfer portal, since Warp rejoins with these
    /// values.
    /// </summary>
    public void SetAddress(string _ip, int _port)
    {
        ip = _ip;
        port = _port;
    }

    /// <summary>
    /// Returns true only when the target really lies in another scene. Example: rows with equal
    /// reference_id compare the saved world-map scene number with the row's sceneNum; with
    /// different reference_id values the two rows' sceneNums are compared, and equal numbers mean
    /// no scene change.
    /// </summary>
    public bool ChangeScene(int _portalIndex)
    {
        TableDataPortal arrivalData = GetDeparturePortalData(_portalIndex);
        if (arrivalData == null) return false;

        TableDataPortal departureData = GetArrivalPortalData(_portalIndex);
        if (departureData == null) return false;

        if (arrivalData.reference_id == departureData.reference_id)
        {
            int sceneNumber = WorldMap_Area.LoadWorldMapSceneNumber();
            if (sceneNumber == arrivalData.sceneNum) return false;
        }
        else
        {
            if (arrivalData.sceneNum == departureData.sceneNum) return false;
        }

        return true;
    }

    public static Vector3 GetOutPortalPosition(int _portalIndex)
    {
        TableDataPortal arrivalData = GetDeparturePortalData(_portalIndex);
        if (arrivalData == null) return Vector3.zero;

        // The row's endPos is stored in table form and converted by GlobalUtil.GetWorldPosition; a
        // missing row yields Vector3.zero, not an error.
        return GlobalUtil.GetWorldPosition(arrivalData.endPos);
    }

    public static int GetOutPortalArea(int _portalIndex, bool _isDepartureInfo = false)
    {
        TableDataPortal portalData = null;
        if (_isDepartureInfo == true)
            portalData = GetDeparturePortalData(_portalIndex);
        else
            portalData = GetArrivalPortalData(_portalIndex);
        // portalArea is stored one-based with 0 meaning none, so portalArea 3 returns 2; both "no
        // row", portalArea 0 and portalArea 1 return 0.
        if (portalData == null || portalData.portalArea == 0) return 0;

        return portalData.portalArea - 1;
    }

    public void Warp(int _index)
    {
        // A region-transfer portal drops the current world-map connection and joins the address
        // set by SetAddress before the scene data is even looked up.
        if (CheckRegionTrans(_index) == true)
        {
            ClientNetwork.Instance.WorldMap_Disconnect();
            ClientNetwork.Instance.WorldMap_Join(ip, port);
        }

        TableDataPortal tableData = GetArrivalPortalData(_index);
        if (tableData == null) return;

        // Saved before the scene-info check, so a missing scene row still leaves the new
        // PortalIndex in PlayerPrefs while the level is not loaded.
        PlayerPrefs.SetInt("PortalIndex", _index);

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(tableData.sceneNum);
        if (_tableDataSceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Scene Info. Scene Number = {0}", tableData.sceneNum);
            return;
        }

        // The saved position comes from the row of _index, while the region code comes from the
        // target row's scene.
        WorldMap_Area.SaveWorldMapAreaIndex(_tableDataSceneInfo.regionCode, GetOutPortalPosition(_index));        
        WorldMap_Area.SaveWorldMapSceneNumber(_tableDataSceneInfo.reference_id);
        CommonMethod.LoadLevel(_tableDataSceneInfo.sceneName, true);
    }

    public E_SceneType GetPortalSceneType(int _portalIndex, bool _isDepartureInfo = false)
    {
        TableDataPortal tableData = null;
        if (_isDepartureInfo == true) tableData = GetDeparturePortalData(_portalIndex);
        else tableData = GetArrivalPortalData(_portalIndex);

        if (tableData == null) return E_SceneType.NONE;

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(tableData.sceneNum);
        if (_tableDataSceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Portal Scene Info. Portal Index = {0}, Scene Number = {1}", _portalIndex, tableData.sceneNum);
            return E_SceneType.NONE;
        }

        return (E_SceneType)_tableDataSceneInfo.sceneType;
    }

    public static TableDataPortal GetDeparturePortalData(int _portalIndex)
    {
        // Returns null when the index has no row; every other lookup in this class passes through
        // here, so the warning is logged once per failed lookup.
        TableDataPortal departureData = TableManager.instance.tableDataPortal.GetData(_portalIndex);
        if (departureData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Current Portal. Portal Index = {0}", _portalIndex);
            return null;
        }

        return departureData;
    }

    public static TableDataPortal GetArrivalPortalData(int _portalIndex)
    {
        TableDataPortal departureData = GetDeparturePortalData(_portalIndex);
        if (departureData == null) return null;

        // Following targetPortalIndex gives the portal on the other side.
        TableDataPortal arrivalData = TableManager.instance.tableDataPortal.GetData(departureData.targetPortalIndex);
        if (arrivalData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Next Portal. Portal Index = {0}", departureData.targetPortalIndex);
            // A missing target returns the departure row instead of null, so callers get the
            // departure row's own scene and positions; null only means the starting index itself
            // is missing.
            return departureData;
        }

        return arrivalData;
    }

    bool CheckRegionTrans(int _portalIndex)
    {
        TableDataPortal portalData = GetDeparturePortalData(_portalIndex);
        if (portalData == null) return false;

        // Any nonzero regionTrans counts as a region transfer.
        if (portalData.regionTrans == 0) return false;

        return true;
    }

    public static void RegionPortal(Receive_PortalWarp _portalWarp, WorldMap_CM_Protocol _checkoutPortocol)
    {
        if (_portalWarp == null) return;

        int _portalIndex = (int)_portalWarp.portalIndex;

        TableDataPortal portalData = GetArrivalPortalData(_portalIndex);
        if (portalData == null) return;

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(portalData.sceneNum);
        if (_tableDataSceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Arrival Portal Scene. Scene Number = {0}", portalData.sceneNum);
            return;
        }

        // Saved before any scene work so the next scene can read the area index and exit position.
        WorldMap_Area.SaveWorldMapAreaIndex(_tableDataSceneInfo.regionCode, GetOutPortalPosition(_portalIndex));
        WorldMap_Area.SaveWorldMapSceneNumber(_tableDataSceneInfo.reference_id);
        // The guild lobby is the lobby to go back to (the guild war screen's back), as the region warp there sets it.
        if (_tableDataSceneInfo.sceneType == (int)E_SceneType.GUILDLOBBY)
            UserInfo.instance.beforeLobbyName = "Level_GuildLobby_A";

        // The flag passed is true for every scene type except FIELD and RAIDDUNGEON.
        WorldMap_PacketManager.instance.ChangeWorldMapScene(_tableDataSceneInfo.sceneType != (int)E_SceneType.FIELD && _tableDataSceneInfo.sceneType != (int)E_SceneType.RAIDDUNGEON);

        // These two keys are what ReturnToMMOLobby, MoveRegion and GetFieldSceneName read back
        // after the level changes.
        PlayerPrefs.SetInt("PortalIndex", _portalIndex);
        PlayerPrefs.SetInt("RegionCode", _tableDataSceneInfo.regionCode);
        CommonMethod.LoadLevel(_tableDataSceneInfo.sceneName, true);
    }

    public static void RegionPortal(Receive_PortalWarp _portalWarp)
    {
        if (_portalWarp == null) return;

        int _portalIndex = (int)_portalWarp.portalIndex;

        TableDataPortal portalData = GetArrivalPortalData(_portalIndex);
        if (portalData == null) return;

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(portalData.sceneNum);
        if (_tableDataSceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Arrival Portal Scene. Scene Number = {0}", portalData.sceneNum);
            return;
        }

        string ip = string.Format("{0}.{1}.{2}.{3}", _portalWarp.sockaddr_in.s_b1, _portalWarp.sockaddr_in.s_b2, _portalWarp.sockaddr_in.s_b3, _portalWarp.sockaddr_in.s_b4);
        // The port is taken as given in the packet, with no conversion.
        int port = _portalWarp.sockaddr_in.sin_port;

        // Unlike the other overload, this one connects to the new server and does not save the
        // area index or scene number through WorldMap_Area.
        WorldMap_PacketManager.instance.ConnectorToSever(ip, port);
        WorldMap_PacketManager.instance.ChangeWorldMapScene(_tableDataSceneInfo.sceneType != (int)E_SceneType.FIELD && _tableDataSceneInfo.sceneType != (int)E_SceneType.RAIDDUNGEON);

        PlayerPrefs.SetInt("PortalIndex", _portalIndex);
        PlayerPrefs.SetInt("RegionCode", _tableDataSceneInfo.regionCode);
        CommonMethod.LoadLevel(_tableDataSceneInfo.sceneName, true);
    }

    public static void ReturnToMMOLobby()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never saved, so the base region becomes 0.
        int curRegionCode = PlayerPrefs.GetInt("RegionCode");
        // Type 3 is the MMO branch of GetLastRegion, which also sets lobby state and the packet
        // manager's scene mode as side effects.
        string sceneName = GetLastRegion(3, curRegionCode);

        LogMgr.LogWarning(LogEnum.Default, "ReturnToMMOLobby{0}", sceneName);
        CommonMethod.LoadLevel(sceneName, true);
    }

    public static void MoveRegion()
    {
        int regionType = -1;
        int curRegionCode = PlayerPrefs.GetInt("RegionCode");

        // GetRegionType only returns 1, 2 or 3, so GetLastRegion never hits its null-returning
        // cases from here.
        regionType = GetRegionType(curRegionCode);

        // For types 1 and 2, GetLastRegion has already called LoadLevel with false before this
        // call loads the same name with true.
        string sceneName = GetLastRegion(regionType, curRegionCode);
        CommonMethod.LoadLevel(sceneName, true);
        LogMgr.LogWarning(LogEnum.Default, "Move Region : {0}", curRegionCode);
    }

    public static int GetRegionType(int _regionCode)
    {
        TableDataSceneInfo tableData = TableManager.instance.GetRegionScene(_regionCode);
        int regionType = 0;
        // An unknown region is treated like the MMO world (type 3).
        if (tableData == null) return 3;
        switch ((E_SceneType)tableData.sceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                regionType = 1;
                break;
            case E_SceneType.GUILDLOBBY:
                regionType = 2;
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON:
                regionType = 3;
                break;
            default:
                regionType = 3;
                break;
        }
        return regionType;
    }

    public static string GetFieldSceneName()
    {
        int nPortalIndex = -1;
        // Reads the portal saved by Warp or RegionPortal; if none was saved, index 0 is looked up.
        nPortalIndex = PlayerPrefs.GetInt("PortalIndex");

        // Uses the target portal's scene, which falls back to the saved portal's own scene when
        // the target row is missing.
        TableDataPortal portalData = GetArrivalPortalData(nPortalIndex);
        if (portalData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Arrival Portal Data");
            return string.Empty;
        }

        TableDataSceneInfo tableData = TableManager.instance.tableDataSceneInfo.GetData(portalData.sceneNum);
        if (tableData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Arrival Scene Info Data");
            return string.Empty;
        }

        return tableData.sceneName;
    }

    public static int GetFieldSceneNumber(bool stcurrentportaldata)
    {
        int nPortalIndex = -1;
        nPortalIndex = PlayerPrefs.GetInt("PortalIndex");
        TableDataPortal portalData = null;
        // true reads the saved portal's own row, false its target; both fail to -1 when the saved
        // index has no row.
        if (stcurrentportaldata == true)
            portalData = GetDeparturePortalData(nPortalIndex);
        else
            portalData = GetArrivalPortalData(nPortalIndex);
        if (portalData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Arrival Portal Data");
            return -1;
        }

        return portalData.sceneNum;
    }

    public static string GetLastRegion(int _index, int _baseRegion)
    {
        switch (_index)
        {
            // Types 0 and anything outside 1 to 3 return null, which callers pass to LoadLevel as
            // the scene name.
            case 0:
                LogMgr.LogWarning(LogEnum.Default, "====== ERRER : LastRegion = NONE ======");
                return null;
            case 1:
                // Loads the lobby here as well as returning its name, and records it as the lobby
                // to go back to.
                CommonMethod.LoadLevel("Lobby", false);
                UserInfo.instance.beforeLobbyName = "Lobby";
                UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.PRIVATE;
                return "Lobby";
            case 2:
                CommonMethod.LoadLevel("Level_GuildLobby_A", false);
                UserInfo.instance.beforeLobbyName = "Level_GuildLobby_A";
                UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.GUILD;
                return "Level_GuildLobby_A";
            case 3:
                // The packet manager is fetched or created on the NetworkManager object so the
                // scene-mode call below always has a target.
                GameObject go = NetworkManager.instance.gameObject;
                WorldMap_PacketManager packetManager = go.GetComponent<WorldMap_PacketManager>();
                if (packetManager == null)
                {
                    packetManager = go.AddComponent<WorldMap_PacketManager>();
                }
                // Set to true first; only a FIELD region switches it back to false below.
                packetManager.ChangeWorldMapScene(true);
                UserInfo.instance.beforeLobbyName = "Level_ComLobby_A";
                UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
                TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.GetRegionScene(_baseRegion);
                // No scene row for the base region sends the player to the common lobby.
                if (_tableDataSceneInfo == null) return "Level_ComLobby_A";
                if (_tableDataSceneInfo.sceneType == (int)E_SceneType.FIELD)
                {
                    packetManager.ChangeWorldMapScene(false);
                    // A field region returns to the scene of the last saved portal rather than the
                    // region's own scene row.
                    return GetFieldSceneName();
                }
                else
                {
                    return _tableDataSceneInfo.sceneName;
                }
            default:
                LogMgr.LogWarning(LogEnum.Default, "====== ERRER : LastRegion = default. RegionType {0} ======", _index);
                return null;
        }
    }

    public string GetAreaName_DestPortalArea(int _start_portalID)
    {
        string data = string.Empty;


        TableDataPortal portalData = GetArrivalPortalData(_start_portalID);
        if (portalData == null) return data;

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(portalData.sceneNum);
        // An empty localizeName leaves the result empty instead of asking for a localized text.
        if (_tableDataSceneInfo != null && _tableDataSceneInfo.localizeName.Length > 0)
            data = CommonMethod.GetLocalText(_tableDataSceneInfo.localizeName);
        return data;
    }

    public int GetDungeonID(int _sceneRefID)
    {
        // Linear scan of the raid dungeon table; the first row whose loadmapID equals the scene
        // reference wins, and -1 means no match.
        for (int i = 0; i < TableManager.instance.tableDataWorldRaidDungeon.GetCount(); ++i)
        {
            TableDataWorld_BossRaid raidDungeonData = TableManager.instance.tableDataWorldRaidDungeon.GetDataByIndex(i);
            if (raidDungeonData == null) continue;
            if (raidDungeonData.loadmapID == _sceneRefID) return raidDungeonData.degeonID;
        }
        return -1;
    }



    public int GetDungeonID_PortalIndex(int _portalIndex, bool _isDepartureInfo = false)
    {
        TableDataPortal portalData = null;
        if (_isDepartureInfo == true)
            portalData = GetDeparturePortalData(_portalIndex);
        else
            portalData = GetArrivalPortalData(_portalIndex);

        if (portalData != null)
        {
            TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(portalData.sceneNum);
            if (_tableDataSceneInfo != null)
            {
                // The scene's reference_id is the key matched against loadmapID in GetDungeonID.
                return GetDungeonID(_tableDataSceneInfo.reference_id);
            }
        }
        return -1;
    }

    public bool GetIsDungeon(int _portalIndex, bool _isDepartureInfo = false)
    {
        TableDataPortal portalData = null;
        if (_isDepartureInfo == true)
            portalData = GetDeparturePortalData(_portalIndex);
        else
            portalData = GetArrivalPortalData(_portalIndex);

        // Only a positive dungeonID counts; 0 and negative values mean the portal leads to no
        // dungeon.
        if (portalData != null && portalData.dungeonID > 0) return true;

        return false;
    }

    public int GetResion_PortalDest(int _portalIndex, bool _isDepartureInfo = false)
    {
        TableDataPortal tableData = null;
        if (_isDepartureInfo == true)
            tableData = GetDeparturePortalData(_portalIndex);
        else
            tableData = GetArrivalPortalData(_portalIndex);

        // -1 marks a missing portal or scene row, as regions are read as codes.
        if (tableData == null) return -1;

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(tableData.sceneNum);
        if (_tableDataSceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Portal Scene Info. Portal Index = {0}, Scene Number = {1}", _portalIndex, tableData.sceneNum);
            return -1;
        }

        return _tableDataSceneInfo.regionCode;
    }

    public string GetSceneName_PortalDest(int _portalIndex, bool _isDepartureInfo = false)
    {
        TableDataPortal tableData = null;
        if (_isDepartureInfo == true)
            tableData = GetDeparturePortalData(_portalIndex);
        else
            tableData = GetArrivalPortalData(_portalIndex);

        // Both lookup failures return an empty string, never null.
        if (tableData == null) return string.Empty;

        TableDataSceneInfo _tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(tableData.sceneNum);
        if (_tableDataSceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Portal Scene Info. Portal Index = {0}, Scene Number = {1}", _portalIndex, tableData.sceneNum);
            return string.Empty;
        }

        return _tableDataSceneInfo.sceneName;
    }

    public int GetArrivalPortalIndex(int _portalIndex)
    {
        TableDataPortal departureData = GetDeparturePortalData(_portalIndex);
        if (departureData == null) return -1;

        // Unlike GetArrivalPortalData, a missing target row gives -1 here instead of the departure
        // row.
        TableDataPortal arrivalData = TableManager.instance.tableDataPortal.GetData(departureData.targetPortalIndex);
        if (arrivalData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Next Portal. Portal Index = {0}", departureData.targetPortalIndex);
            return -1;
        }

        // Returns the target's own target, two hops from the start. Example: portal 10 targets 20
        // and 20 targets 10, so 10 comes back.
        return arrivalData.targetPortalIndex;
    }

    /// <summary>
    /// 지역으로 이동하면 최초로 마주치는 던전 번호, 없을경우 -1
    /// </summary>
    public int GetRegionIncludeDungeon(int _regionCode)
    {
        // Scans in table index order and matches on departure_region, so "first" means lowest
        // table index among rows with a positive dungeonID.
        if (TableManager.instance.tableDataPortal == null)
            return -1;
        int total = TableManager.instance.tableDataPortal.GetCount();
        for (int i = 0; i < total; ++i)
        {
            TableDataPortal tbPortal = TableManager.instance.tableDataPortal.GetDataByIndex(i);
            if (tbPortal == null) continue;
            if (tbPortal.departure_region == _regionCode && tbPortal.dungeonID > 0) return tbPortal.dungeonID;
        }
        return -1;
    }

    public List<Vector3> GetRegionTypePos(int _regionCode, int _sceneTotalID, int _zoneArea, PathType _ePathType = PathType.NONE)
    {
        List<Vector3> list = new List<Vector3>();
        // In a FIELD scene the caller's zone is shifted up by one to match the one-based
        // portalArea in the table (zone 0 matches portalArea 1); other scene types compare it
        // unchanged.
        E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
        switch (eSceneType)
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            case E_SceneType.DUNGEON:
                break;
            case E_SceneType.FIELD:
                _zoneArea++;
                break;

        }
        int total = TableManager.instance.tableDataPortal.GetCount();
        for (int i = 0; i < total; ++i)
        {
            TableDataPortal tbPortal = TableManager.instance.tableDataPortal.GetDataByIndex(i);
            if (tbPortal == null) continue;

            // Every case requires the same scene number, path category and area; they differ in
            // which region field is matched and which position is collected.
            switch (_ePathType)
            {
                // Waypoints match on arrival_region and collect the row's endPos.
                case PathType.WAYPOINT:
                    if (tbPortal.arrival_region == _regionCode && tbPortal.sceneNum == _sceneTotalID && tbPortal.pathfind_Category == (int)_ePathType && tbPortal.portalArea == _zoneArea)
                    {
                        list.Add(tbPortal.endPos);
                    }
                    break;
                // Field raid and dungeon portals match on departure_region and collect startPos.
                case PathType.PORTAL_FIELD_RAID:
                case PathType.PORTAL_FIELD_DUNGEON:
                    if (tbPortal.departure_region == _regionCode && tbPortal.sceneNum == _sceneTotalID && tbPortal.pathfind_Category == (int)_ePathType && tbPortal.portalArea == _zoneArea)
                    {
                        list.Add(tbPortal.startPos);
                    }
                    break;
                // Any other path type also requires dungeonID 0, so dungeon entrances are left
                // out.
                default:
                    if (tbPortal.departure_region == _regionCode && tbPortal.sceneNum == _sceneTotalID && tbPortal.pathfind_Category == (int)_ePathType && tbPortal.dungeonID == 0
                        && tbPortal.portalArea == _zoneArea)
                    {
                        list.Add(tbPortal.startPos);
                    }
                    break;
            }

        }
        return list;
    }

    public E_SceneType IsInPortalCollider()
    {
        // Returns NONE when no registered trigger reports the player inside it.
        PortalTrigger portalTrigger = IsPortalTriggerStay();
        if (portalTrigger != null)
        {
            // The matching trigger both starts its transition and supplies the scene type
            // returned.
            return portalTrigger.TriggerStart(true);
        }

        return E_SceneType.NONE;
    }

    PortalTrigger IsPortalTriggerStay()
    {
        PortalTrigger trigger = null;
        foreach (var key in dic_portal)
        {
            trigger = key.Value;
            // Triggers whose objects are inactive are skipped; the first active one reporting a
            // stay wins, in dictionary enumeration order.
            if (trigger != null) if (trigger.gameObject.activeSelf == true) if (trigger.IsTriggerStay()) return trigger;
        }
        return null;
    }
    #endregion
}
