using UnityEngine;

/// <summary>
/// One row of the portal table as the path search sees it: the point (a portal, NPC, position,
/// waypoint ...), the scene it stands in and, for a portal, the scene it leads to. The kind is the
/// row's pathfind_Category, the same number WorldMap_PortalManager.GetRegionTypePos compares with
/// PathType; a waypoint stands at the row's end position, every other kind at its start position.
/// </summary>
public class PathNodeInfo
{
    public int portalID;
    public PathType _ePathType;
    public Vector3 position;
    public string sceneName = string.Empty;
    public string sceneName_target = string.Empty;
    public int _remainPathWayCount = -1;

    public PathNodeInfo(int _portalID, TableDataPortal _tData)
    {
        portalID = _portalID;
        if (_tData == null)
            return;

        _ePathType = (PathType)_tData.pathfind_Category;
        position = (_ePathType == PathType.WAYPOINT) ? _tData.endPos : _tData.startPos;
        sceneName = GetSceneName(_tData.sceneNum);

        TableDataPortal target = TableManager.instance.tableDataPortal.GetData(_tData.targetPortalIndex);
        if (target != null)
            sceneName_target = GetSceneName(target.sceneNum);
    }

    /// <summary>
    /// 남은 경로 수를 기록한다 (UI_MiniMap 표시용).
    /// </summary>
    public void SetListPathCount(int _count)
    {
        _remainPathWayCount = _count;
    }

    static string GetSceneName(int _sceneNum)
    {
        if (TableManager.instance.tableDataSceneInfo == null)
            return string.Empty;

        TableDataSceneInfo data = TableManager.instance.tableDataSceneInfo.GetData(_sceneNum);
        if (data == null || data.sceneName == null)
            return string.Empty;
        return data.sceneName;
    }
}
