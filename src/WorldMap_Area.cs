/*
 * Resolves which field area and scene a world position falls in for a region, using the table
 * data, and performs region warps. Position lookups flatten the position onto the XZ plane and
 * test the region's field-area rectangles in list order, returning the first hit. RegionWarp
 * chains these lookups. It resolves the scene, stores the area index and scene number in
 * PlayerPrefs, sets lobby flags by scene type, and then loads the level. The index-based lookup
 * falls back to the stored area index when passed -1.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using MMO;

public class WorldMap_Area
{
    #region Field Area Info
    /// <summary>
    /// Overlapping areas resolve to whichever comes first in the region list. Unity's Rect.Contains
    /// includes the min edges and excludes the max edges. For example, with min (0,_,0) and max
    /// (100,_,50), the point (99,20) is inside and (100,20) is not.
    /// </summary>
    public static TableDataFieldArea GetFieldAreaInfo(int _regionCode, Vector3 _pos)
    {
        // The Vector2's y holds the world z, so height never affects the result.
        Vector2 vec2 = new Vector2(_pos.x, _pos.z);
        // One Rect is reused for every area, and all four bounds are overwritten on each pass.
        Rect rect = new Rect();
        List<int> list = TableManager.instance.GetRegionFieldArea(_regionCode);
        TableDataFieldArea data = null;

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                data = TableManager.instance.tableDataFieldArea.GetData(list[i]);
                // A missing table row is skipped so that later areas in the region are still
                // tested.
                if(data == null)
                {
                    continue;
                }

                rect.xMin = data.minPos.x;
                rect.yMin = data.minPos.z;
                rect.xMax = data.maxPos.x;
                rect.yMax = data.maxPos.z;

                if(rect.Contains(vec2))
                {
                    return data;
                }
            }
        }

        // This is reached both when the region has no area list and when no area contains the
        // point.
        LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Area : GetFieldAreaInfo] Not Found Field Area Info Data. Region Code = {0}, Position = {1}", _regionCode, _pos.ToString());
        return null;
    }

    /// <summary>
    /// An index of -1 means "use the last saved area index". LoadWorldMapAreaIndex also returns -1
    /// when nothing was saved, which ends in null here.
    /// </summary>
    public static TableDataFieldArea GetFieldAreaInfo(int _index)
    {
        int index = _index;
        if(index == -1)
        {
            index = LoadWorldMapAreaIndex();
            if (index == -1)
            {
                LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Area : GetFieldAreaInfo] Field Area Index Is -1");
                return null;
            }
        }

        TableDataFieldArea data = TableManager.instance.tableDataFieldArea.GetData(index);
        if (data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Area : GetFieldAreaInfo] Not Found Field Area Info. Index = {0}", index);
            return null;
        }

        return data;
    }
    #endregion

    #region Scene Info
    /// <summary>
    /// A failed area lookup is already logged inside GetFieldAreaInfo, so only a missing scene row
    /// is logged here.
    /// </summary>
    public static TableDataSceneInfo GetFieldAreaSceneInfo(int _regionCode, Vector3 _pos)
    {
        TableDataFieldArea fieldArea   = GetFieldAreaInfo(_regionCode, _pos);
        if(fieldArea == null)
        {
            return null;
        }

        TableDataSceneInfo sceneInfo   = TableManager.instance.tableDataSceneInfo.GetData(fieldArea.sceneNumber);
        if (sceneInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Area : GetFieldAreaSceneInfo] Not Found Scene Info. Scene Number = {0}", fieldArea.sceneNumber);
            return null;
        }

        return sceneInfo;
    }

    /// <summary>
    /// Returns an empty string if the area or its scene row is missing. The scene row must exist
    /// even though the base map's name, when present, takes priority over the scene's localized
    /// name.
    /// </summary>
    public static string GetFieldAreaName(int _regionCode, Vector3 _pos)
    {
        TableDataFieldArea data = GetFieldAreaInfo(_regionCode, _pos);
        if(data == null)
        {
            return string.Empty;
        }

        TableDataSceneInfo sceneData = TableManager.instance.tableDataSceneInfo.GetData(data.sceneNumber);
        if(sceneData == null)
        {
            return string.Empty;
        }
        string areaName;
        TableDataBaseMap baseMap = TableManager.instance.tableDataBaseMap.GetData(data.basemap_id);
        if (baseMap == null)
        {
            areaName = CommonMethod.GetLocalText(sceneData.localizeName);
        }
        else
        {
            areaName = CommonMethod.GetLocalText(baseMap.name);
        }

        return areaName;
    }

    /// <summary>
    /// Returns null when no area of the region has a scene row of that name.
    /// </summary>
    public static TableDataSceneInfo GetFieldAreaSceneInfo(int _regionCode, string _sceneName)
    {
        // Areas are scanned in region-list order, and the first area whose scene row has exactly
        // this name (case-sensitive) wins.
        List<int> list = TableManager.instance.GetRegionFieldArea(_regionCode);
        TableDataFieldArea fieldData = null;
        TableDataSceneInfo sceneInfo = null;

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                fieldData = TableManager.instance.tableDataFieldArea.GetData(list[i]);
                if (fieldData == null)
                {
                    continue;
                }

                sceneInfo = TableManager.instance.tableDataSceneInfo.GetData(fieldData.sceneNumber);
                if(sceneInfo != null && string.Equals(sceneInfo.sceneName, _sceneName))
                {
                    return sceneInfo;
                }
            }
        }

        return null;
    }
    #endregion

    #region RegionWarp
    public static void RegionWarp(Receive_RegionWarp _warp, WorldMap_CM_Protocol _checkoutProtocol = WorldMap_CM_Protocol.UnKnown)
    {
        // The y component is set to 0 only for form, because the lookup ignores height.
        Vector3 _pos = new Vector3(_warp.pos.x, 0, _warp.pos.z);
        TableDataSceneInfo sceneData = GetFieldAreaSceneInfo((int)_warp.regionCode, _pos);
        if (sceneData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Area : RegionWarp] Not Found Target Region Area. RegionCode = {0}, Position = {1}", _warp.regionCode, _pos.ToString());
            return;
        }

        // This repeats the position lookup and stores the area's reference id. It is written
        // before LoadLevel, so GetFieldAreaInfo(-1) in the new scene can find it.
        SaveWorldMapAreaIndex(sceneData.regionCode, _pos);
        SaveWorldMapSceneNumber(sceneData.reference_id);

        // Only the GUILD scene type passes false; GUILDLOBBY passes true.
        WorldMap_PacketManager.instance.ChangeWorldMapScene(sceneData.sceneType == (int)E_SceneType.GUILD ? false : true);
        PlayerPrefs.SetInt("RegionCode", sceneData.regionCode);

        // GUILDLOBBY and GUILD both mark a lobby and select the guild lobby type. LOBBY and BASE
        // only mark a lobby, and every other type clears the flag.
        switch ((E_SceneType)sceneData.sceneType)
        {
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.GUILD:
                WorldMap_PacketManager.instance.isLobby = true;
                UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.GUILD;
                NetworkData.UserInfo.instance.beforeLobbyName = "Level_GuildLobby_A";
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                WorldMap_PacketManager.instance.isLobby = true;
                break;
            default:
                WorldMap_PacketManager.instance.isLobby = false;
                break;
        }

        // The level is loaded last, after every saved value and flag above is in place.
        CommonMethod.LoadLevel(sceneData.sceneName, true);
    }
    #endregion

    #region PlayerPrefs - WorldMapAreaIndex, WorldMapSceneNumber
    public static void SaveWorldMapAreaIndex(int _index)
    {
        PlayerPrefs.SetInt("WorldMap_Area_Index", _index);
    }

    /// <summary>
    /// If no area contains the position, the previously saved index is left unchanged.
    /// </summary>
    public static void SaveWorldMapAreaIndex(int _regionCode, Vector3 _pos)
    {
        TableDataFieldArea info = GetFieldAreaInfo(_regionCode, _pos);
        if (info == null)
        {
            return;
        }

        SaveWorldMapAreaIndex(info.reference_id);
    }

    /// <summary>
    /// Returns -1 when the key has never been written, so a stored 0 is still a valid index.
    /// </summary>
    public static int LoadWorldMapAreaIndex()
    {
        if (!PlayerPrefs.HasKey("WorldMap_Area_Index"))
        {
            return -1;
        }

        return PlayerPrefs.GetInt("WorldMap_Area_Index");
    }


    public static void SaveWorldMapSceneNumber(int _index)
    {
        PlayerPrefs.SetInt("WorldMap_Scene_Number", _index);
    }

    /// <summary>
    /// Like the area index, this returns -1 when no scene number has been saved.
    /// </summary>
    public static int LoadWorldMapSceneNumber()
    {
        if (!PlayerPrefs.HasKey("WorldMap_Scene_Number"))
        {
            return -1;
        }

        return PlayerPrefs.GetInt("WorldMap_Scene_Number");
    }
    #endregion
}
