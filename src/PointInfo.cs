using UnityEngine;

/// <summary>
/// The next point of a path search (PathGuideManager.NextPathPoint): where to walk, what stands
/// there, and for a walk across scenes the portal to take, how many scenes are left and whether
/// a direct warp is needed. A new or reset point leads nowhere: zero position, no portal
/// (_portalIndex -1) and no scene count (_remainPathWayCount -1, shown as a distance).
/// </summary>
public class PointInfo
{
    public Vector3 position;
    public PathType _ePathTye;
    public QuestTitleType _eQuestType;
    public int quest_id;

    public int _portalIndex;
    public int _remainPathWayCount;
    public DirectWarp _directWarp;
    public int _region_code;
    public E_FIELDSCENE_SUBTYPE _dest_sub_type;

    public PointInfo()
    {
        Reset();
    }

    public void Reset()
    {
        position = Vector3.zero;
        _ePathTye = PathType.NONE;
        _eQuestType = QuestTitleType.NONE;
        quest_id = 0;
        _portalIndex = -1;
        _remainPathWayCount = -1;
        _directWarp = DirectWarp.NONE;
        _region_code = 0;
        _dest_sub_type = E_FIELDSCENE_SUBTYPE.NONE;
    }
}
