/*
 * Pools vehicle objects, keeps one vehicle entry for each vehicle group, and answers size, sound
 * and stat questions for the riding player. UpdateVehicleInfo first creates a pool parent, then
 * seeds a level-1, unsummoned entry for every group from the table, and then replaces each group's
 * entry with the server's data. dic_Group links a group to the vehicle ID that currently
 * represents it, and dic_vehicleInfo stores that entry under the same ID. LoadVehicle and
 * ReleaseVehicle move objects between a character and per-ID queues. The Vehicle component
 * forwards animation events to the parent player controller for the loaded scene.
 */
using UnityEngine;
using System.Collections;
using MMO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using RENNOTIA;
public class Vehicle : MonoBehaviour
{
    public void AniEvent_StepSound()
    {
        // Lobby and base scenes use the lobby controller; every other scene type uses the field
        // controller on the same parent.
        switch(GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PC_LobbyController lobbyPlayerController = transform.parent.GetComponent<WorldMap_PC_LobbyController>();
                if (lobbyPlayerController != null)
                    lobbyPlayerController.AniEvent_PlayFootStepSound();
                break;
            default:
                WorldMap_PC_Controller controller = transform.parent.GetComponent<WorldMap_PC_Controller>();
                if(controller != null)
                    controller.PlayFootStepSound();
                break;
        }
        
    }

    public void AniEventPlaySound(string soundName)
    {
        // The sound is loaded by name on each event, then played through the shared SoundManager.
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false), 0f);
    }
}

/// <summary>
/// Pairs a status ID with its value for one level of a vehicle.
/// </summary>
public struct VehicleStatusValue
{
    public int status;
    public float value;
    public VehicleStatusValue(int _status, float _value)
    {
        status = _status;
        value = _value;
    }
}

public class VehicleManager
{
    /// <summary>
    /// The pool parent holds released vehicles; it is placed at the origin with no rotation.
    /// </summary>
    private Transform vehicleParent;    // 비클 풀링을 위해 유지시키고 있을 부모 오브젝트
    /// <summary>
    /// Queues of inactive vehicle objects, keyed by vehicle table ID.
    /// </summary>
    private Dictionary<int, Queue<Transform>> dic_vehiclePool = new Dictionary<int, Queue<Transform>>();
    private Dictionary<int, VehicleInfo> dic_vehicleInfo = new Dictionary<int, VehicleInfo>();
    /// <summary>
    /// Maps a group ID to the vehicle ID that currently represents that group.
    /// </summary>
    private Dictionary<int, int> dic_Group = new Dictionary<int, int>();

    public void Initialize()
    {
        GameObject vehicleBase = new GameObject("Vehicle_Pool");
        vehicleParent = vehicleBase.transform;
        vehicleParent.position = Vector3.zero;
        vehicleParent.rotation = Quaternion.identity;
    }

    public void UpdateVehicleInfo(Receive_VehicleInfo _info)
    {
        // Each call creates a new Vehicle_Pool object and points vehicleParent at it.
        Initialize();
        // The server list only replaces groups that SaveBaseData has already seeded, so the
        // seeding must come first.
        SaveBaseData();
        // 각각의 비클에 대한 개별정보를 받아와 최신정보로 갱신한다.
        for (int i = 0; i < _info.lst_vehicleInfo.Count; i++)
            UpdateInfo(_info.lst_vehicleInfo[i]);

        // 즉시 로딩
        if(SupportManager.instance != null)
        {
            SupportManager.instance.OpenVehicleUI();
        }
    }

    public void Change(Receive_Vehicle_Change _vehicleChange)
    {
        // GetVehicleID returns 0 when no entry has this database index, and the warning below
        // flags that case.
        int vehicleID = GetVehicleID(_vehicleChange.vehicleIndex);

        if (vehicleID == 0)
            Debug.LogWarning("Vehicle Id = 0");

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
            case E_SceneType.GUILD:
                WorldMap_PC_LobbyController controller = WorldMapLobby.instance.GetLocalPlayerController();
                controller.SetVehicleID(vehicleID);
                break;
            default:
                WorldMap_PC_Controller itemController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                itemController.SetVehicleID(vehicleID);
                break;
        }



        // 기존에 장착해제시켜
        List<int> vehicleKeys = new List<int>();
        // The keys are copied first, because setting dictionary values while enumerating it would
        // invalidate the enumerator.
        Dictionary<int, VehicleInfo>.Enumerator enumerator = dic_vehicleInfo.GetEnumerator();
        while (enumerator.MoveNext())
            vehicleKeys.Add(enumerator.Current.Key);

        List<VehicleInfo> lst_sortingVehicleInfo = new List<VehicleInfo>();

        for (int i = 0; i < vehicleKeys.Count; i++)
        {
            int vehicleKey = vehicleKeys[i];
            VehicleInfo info = dic_vehicleInfo[vehicleKey];
            // Only the entry whose ID matches is marked as ridden; with vehicleID 0, no entry
            // matches unless an entry has ID 0.
            info.isRide = info.id == vehicleID;
            dic_vehicleInfo[vehicleKey] = info;
            lst_sortingVehicleInfo.Add(info);
        }

        if (UI_VehicleManager.instance != null)
        {
            UI_VehicleManager.instance.UpdateAllItem(lst_sortingVehicleInfo);

            // 여기는 장착 외엔 들어오지 않는데, 장착해제시엔 비클UI를 그대로 유지시키기 위해서.
            if (vehicleID > 0)
                UI_VehicleManager.instance.Change();
        }
    }

    /// <summary>
    /// 풀링에서 중복되지 않는 고유ID로 요청하여 _id에 해당하는 비클 오브젝트를 호출한다.
    /// </summary>
    public Transform LoadVehicle(Transform _parent, int _id, int _characterID)
    {
        Transform vehicle = null;
        // Both a missing queue and an empty queue lead to a new instance from the table's prefab;
        // a missing table row returns null.
        if (!dic_vehiclePool.ContainsKey(_id))
        {
            TableDataVehicleInfo tableInfo = TableManager.instance.tableDataVehicleInfo.GetData(_id);
            if (tableInfo == null)
            {
                return null;
            }

            GameObject go = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load(tableInfo.prefabName)) as GameObject;
            vehicle = go.transform;
        }
        else
        {
            if (dic_vehiclePool[_id].Count == 0)
            {
                TableDataVehicleInfo tableInfo = TableManager.instance.tableDataVehicleInfo.GetData(_id);
                if (tableInfo == null)
                {
                    return null;
                }

                GameObject go = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load(tableInfo.prefabName)) as GameObject;
                vehicle = go.transform;
            }
            else
            {
                vehicle = dic_vehiclePool[_id].Dequeue();
            }
        }

        // The object is renamed Vehicle, which is the name FindVehicle searches for, and it is
        // left inactive for the caller to enable.
        vehicle.parent = _parent;
        vehicle.name = "Vehicle";
        vehicle.gameObject.SetActive(false);
        return vehicle;
    }

    public Transform FindVehicle(Transform _target)
    {
        // Only a direct child named Vehicle is found, which is the name LoadVehicle gives.
        Transform vehicle = _target.Find("Vehicle");
        if (vehicle == null)
        {
            Debug.LogWarning("AAAA");
            return null;
        }
        return vehicle;
    }

    /// <summary>
    /// 사용하지 않는 비클 오브젝트를 비클 풀에 회신한다.
    /// </summary>
    public void ReleaseVehicle(Transform _vehicle, int _id)
    {
        if (_vehicle == null) return;

        // A queue is created the first time an ID is released, so LoadVehicle can later reuse the
        // object.
        if (!dic_vehiclePool.ContainsKey(_id))
            dic_vehiclePool.Add(_id, new Queue<Transform>());

        _vehicle.parent = vehicleParent;
        _vehicle.gameObject.SetActive(false);
        // Renaming to the ID stops FindVehicle from finding a released object through its old
        // parent.
        _vehicle.gameObject.name = _id.ToString();
        dic_vehiclePool[_id].Enqueue(_vehicle);
    }

    public VehicleType GetVehicleType(int _vehicleID)
    {
        // A missing table row gives group 0, which is cast to VehicleType as it is.
        return (VehicleType)GetGroupID(_vehicleID);
    }
    
    public Vector3 GetVechielPosition(int _vehicleID)
    {
        return Vector3.zero;
    }

    public Quaternion GetVehicleRotation(int _vehicleID)
    {
        return Quaternion.identity;
    }

    public Vector3 GetPlayerCenter(int _vehicleID)
    {
        Vector3 result = new Vector3(0f, 0.5f, 0f); 
        // In the FIELD scene the default stays; otherwise the offset depends on the local
        // character's ID, and any ID not listed keeps 0.5.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD)
        {
           
        }
        else
        {            
            switch (NetworkData.UserInfo.instance.Character.ID)
            {
                case 10101001: // 데힐
                    result = new Vector3(0, 0.48f, 0.0f);
                    break;
                case 10102001: // 오펜
                    result = new Vector3(0, 0.8f, 0.0f);
                    break;
                case 10103001: // 란서
                    result = new Vector3(0, 0.7f, 0.0f);
                    break;
                case 10104001: // 로디
                    result = new Vector3(0, 0.59f, 0.0f);
                    break;
            }
        }
        return result;
    }

    public float GetCharacterControllerHeight(int _vehicleID)
    {
        float result = 1f;
        // The same rule applies: FIELD keeps 1, and other scenes pick the height by the local
        // character's ID.
        if (GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD)
        {
            
        }
        else
        {
            switch (NetworkData.UserInfo.instance.Character.ID)
            {
                case 10101001: // 데힐
                    result = 0.94f;
                    break;
                case 10102001: // 오펜
                    result = 1.455f;
                    break;
                case 10103001: // 란서
                    result = 1.34f;
                    break;
                case 10104001: // 로디
                    result = 1.12f;

                    break;
            }
        }
        return result;
    }

    public float GetVehicleNavOffset(int _vehicleID)
    {
        return 0.0f;
    }

    public int GetVehicleStepSoundIndex(int _vehicleID)
    {
        // A missing table row gives group 0, which falls to the default index 0, the same as
        // HORSE.
        int groupID = GetGroupID(_vehicleID);
        switch ((VehicleType)groupID)
        {
            case VehicleType.HORSE:
                return 0;
            case VehicleType.WOLF:
                return 1;
            case VehicleType.TIGER:
                return 2;
            case VehicleType.FOX:
                return 3;
            case VehicleType.KIRIN:
                return 4;
        }

        return 0;
    }

    public string GetStepSound(int _vehicleID, int _groundType)
    {
        TableDataVehicleInfo tableInfo = TableManager.instance.tableDataVehicleInfo.GetData(_vehicleID);
        if (tableInfo == null)
            return string.Empty;
        // Random.Range with int bounds excludes the upper bound, so the suffix is 1, 2 or 3;
        // _groundType must be a valid index into the list.
        return string.Format("{0}{1}", tableInfo.lst_groundStepSoundType[_groundType], Random.Range(1, 4));
    }

    #region SERVER UPDATE
    //[보강내용] 비클정보를 최초 기본정보는 SAVE해놓는다. 그리고 보강주는게 맞다.
    private void SaveBaseData()
    {
        // Each table ID is visited in list order; the first ID met for a group becomes that
        // group's placeholder.
        List<int> vehicleList = TableManager.instance.tableDataVehicleInfo.GetIDList();
        TableDataVehicleInfo info = null;
        for (int i = 0; i < vehicleList.Count; ++i)
        {
            info = TableManager.instance.tableDataVehicleInfo.GetData(vehicleList[i]);
            // Groups already present are skipped, so a repeated call adds nothing for them.
            if (dic_Group.ContainsKey(info.groupID)) continue;
            {
                dic_vehicleInfo.Add(vehicleList[i], CreateVehicleInfo(info, 1, false));               
                dic_Group.Add(dic_vehicleInfo[vehicleList[i]].groupId, vehicleList[i]);
            }
        }
    }

    public void UpdateInfo(CSPACKET_VEHICLE _serverInfo)
    {
        // The server ID may be a different table ID in the same group, such as a higher grade.
        TableDataVehicleInfo info = TableManager.instance.tableDataVehicleInfo.GetData((int)_serverInfo.id);
        if (info == null)
        {
            Debug.LogWarning("[VehicleManager : UpdateInfo] Update Fail. Not Found TableInfo");
            return;
        }

        if (!dic_Group.ContainsKey(info.groupID))
        {
            Debug.LogWarning("[VehicleManager : UpdateInfo] Update Fail. Find Group");
            return;
        }

        // The group's current ID is looked up so its old entry can be removed before the new ID is
        // added.
        int vehicleID = dic_Group[info.groupID];
        if (!dic_vehicleInfo.ContainsKey(vehicleID))
        {
            Debug.LogWarning("[VehicleManager : UpdateInfo] Update Fail. No Matching ID");
            return;
        }

        // For example, if group 5 holds ID 101 and the server sends ID 102 of group 5, entry 101
        // is removed, entry 102 is added, and dic_Group[5] becomes 102.
        dic_vehicleInfo.Remove(vehicleID);
        // Server-backed entries are marked as summoned, which GetVehicleCount counts.
        VehicleInfo vehicleInfo = CreateVehicleInfo(info, _serverInfo.level, true);
        vehicleInfo.idx = _serverInfo.dbIndex;
        vehicleInfo.isRide = _serverInfo.equip == 1 ? true : false;
        dic_vehicleInfo.Add(info.id, vehicleInfo);
        dic_Group[info.groupID] = info.id;
    }

    /// <summary>
    /// 비클 정보 표시
    /// </summary>
    public void UpdateItemInfo(CSPACKET_VEHICLE _serverInfo, bool _itemIDChange = false)
    {
        // This reads the ID the group held before UpdateInfo replaces it, and that old ID is what
        // the UI receives.
        int groupID = GetVehicleIDToGroup((int)_serverInfo.id);
        UpdateInfo(_serverInfo);
        
        // UI에 등록된 비클이 아니면 리턴.
        if (!dic_vehicleInfo.ContainsKey((int)_serverInfo.id)) return;
        
        if(UI_VehicleManager.instance != null)
            UI_VehicleManager.instance.UpdateItem(groupID, dic_vehicleInfo[(int)_serverInfo.id], _itemIDChange);
    }

    /// <summary>
    /// 현재 소환되어있는 비클 개체가 몇개인지 리턴
    /// </summary>
    public int GetVehicleCount()
    {
        int result = 0;
        // Table-seeded placeholders have summon false, so only entries updated from the server
        // count.
        Dictionary<int, VehicleInfo>.Enumerator enumerator = dic_vehicleInfo.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.summon) result++;
        }
        return result;
    }

    /// <summary>
    /// 비클의 레벨업을 처리한다.
    /// </summary>
    public void LevelUp(CSPACKET_VEHICLE _serverInfo)
    {
        // The UI level-up runs before the stored entry is replaced, so it can still see the old
        // level.
        if (UI_VehicleManager.instance != null)
            UI_VehicleManager.instance.LevelUp((int)_serverInfo.id, _serverInfo.level);
        // 비클 정보 표시
        UpdateItemInfo(_serverInfo);
    }

    /// <summary>
    /// 비클의 더블업그레이드를 처리한다.
    /// </summary>
    public void Upgrade(CSPACKET_VEHICLE _serverInfo)
    {
        // UI는 별도 표시는 필요 없음.
        // 비클 정보 표시
        UpdateItemInfo(_serverInfo, true);
    }

    /// <summary>
    /// 매개변수에 해당하는 비클 정보를 반환한다.
    /// 없는 경우 비어있는 정보값을 반환한다.
    /// </summary>
    public VehicleInfo GetVehicleInfo(int _id)
    {
        VehicleInfo result;
        result = new VehicleInfo();
        // An ID that is not stored gives a new, default VehicleInfo.
        if (dic_vehicleInfo.ContainsKey(_id))
            result = dic_vehicleInfo[_id];
        return result;
    }
    #endregion

    public int GetVehicleID(ulong _idx)
    {
        int result = 0;
        // A linear search by database index; it returns 0 when nothing matches. Placeholder
        // entries all carry idx 999999.
        Dictionary<int, VehicleInfo>.Enumerator enumerator = dic_vehicleInfo.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.idx == _idx)
            {
                result = enumerator.Current.Value.id;
                break;
            }
        }
        return result;
    }
    
    /// <summary>
    /// 비클 레벨업 시 증가 능력치를 리턴한다.
    /// </summary>
    public List<float> GetAddStatus(int _id, int _newLevel)
    {
        List<float> result = new List<float>();

        VehicleInfo oldInfo = GetVehicleInfo(_id);
        List<VehicleStatusValue> newStatusList = GetStatus(_id, _newLevel);

        // The stored list and the new-level list are matched by position. For example, a stored
        // value of 10 and a new value of 15 give 5.
        for (int i = 0; i < newStatusList.Count; ++i)
            result.Add(newStatusList[i].value - oldInfo.lst_status[i].value);

        return result;
    }

    private int GetVehicleIDToGroup(int _id)
    {
        TableDataVehicleInfo info = TableManager.instance.tableDataVehicleInfo.GetData(_id);
        if (!dic_Group.ContainsKey(info.groupID))
        {
            Debug.LogWarning("[VehicleManager : UpdateInfo] Update Fail. Find Group");
            return 0;
        }

        // This returns the vehicle ID the group currently maps to, not the group ID.
        return dic_Group[info.groupID];
    }

    public int GetGroupID(int _vehicleID)
    {
        TableDataVehicleInfo tableInfo = TableManager.instance.tableDataVehicleInfo.GetData(_vehicleID);
        if (tableInfo == null)
        {
            Debug.LogWarning("[VehicleManager : GetGroupID] Not Found Table Data." + _vehicleID);
            return 0;
        }

        return tableInfo.groupID;
    }

    public VehicleInfo CreateVehicleInfo(TableDataVehicleInfo _info, int _level, bool _summon)
    {
        VehicleInfo result;
        result = new VehicleInfo();
        if (_info != null)
        {
            // 999999 marks an entry that has no database index from the server.
            result.idx = 999999;
            result.id = _info.id;
            result.groupId = _info.groupID;
            result.grade = _info.grade;
            result.level = _level;
            result.levelLimite = _info.levelLimite;
            result.name = CommonMethod.GetLocalText(_info.name);
            result.nextGradeID = _info.nextGradeID;
            result.spriteName = _info.spriteName;
            result.prefabName = _info.prefabName;
            result.summon = _summon;
            result.isRide = false;
            result.unlockLevel = _info.unlockLevel;
            result.unlockItemID = (uint)_info.unlockItemID;
            result.unlockItemCount = _info.unlockItemCount;
            result.boardingStatusRate = _info.boardingStatusRate;
            result.unloadStatusRate = _info.unloadStatusRate;
            result.upgradeItemID = (uint)_info.upgradeItemID;
            result.upgradeItemCount = _info.upgradeItemCount;

            result.lst_status = new List<VehicleStatusValue>();
            TableDataVehicleStatus<int> statusInfo = TableManager.instance.tableDataVehicleStatus.GetData(result.id, _level);
            // With no status row for this ID and level, the entry keeps an empty status list and
            // an unset move speed.
            if (statusInfo == null) return result;
            result.moveSpeed = statusInfo.moveSpeed;
            result.lst_status = GetStatus(statusInfo);
        }
        return result;
    }

    private List<VehicleStatusValue> GetStatus(int _id, int _level)
    {
        TableDataVehicleStatus<int> info = TableManager.instance.tableDataVehicleStatus.GetData(_id, _level);
        if (info == null) return null;        
        return GetStatus(info);
    }

    private List<VehicleStatusValue> GetStatus(TableDataVehicleStatus<int> _data)
    {
        if (_data == null) return null;
        List<VehicleStatusValue> lst_status = new List<VehicleStatusValue>();
        // statusID and statusValue are read in pairs by position, so statusValue must be at least
        // as long as statusID.
        for (int i = 0; i < _data.statusID.Length; ++i)
            lst_status.Add(new VehicleStatusValue(_data.statusID[i], _data.statusValue[i]));
        return lst_status;
    }

    public int GetLevelUpCostID(int _id, int _level)
    {
        TableDataVehicleStatus<int> info = TableManager.instance.tableDataVehicleStatus.GetData(_id, _level);
        // A missing row for this ID and level gives 0.
        if (info == null) return 0;
        return info.levelupItemID;
    }

    public int GetLEvelUpCost(int _id, int _level)
    {
        TableDataVehicleStatus<int> info = TableManager.instance.tableDataVehicleStatus.GetData(_id, _level);
        if (info == null) return 0;
        return info.levelupItemCount;
    }
}
