/*
 * Tracks the targets inside a detection trigger and picks the nearest one. The base trigger
 * handling adds entries to lst_target. OnTriggerExit removes the leaving object, or its parent,
 * from the lists. DetectTargetUpdate prunes destroyed, inactive and dead targets. GetWorldTarget
 * runs that pruning and then returns the closest remaining target inside the detection radius.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMap_UnitDetectArea : WorldMap_UnitweaponArea
{
    /// <summary> 타겟 오브젝트 체크시 널값이 된 인스턴스들의 인덱스를 담는곳 </summary>
    List<int> lst_nullObjectIndex = new List<int> ();
   
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnTriggerEnter(Collider col)
    {
        base.OnTriggerEnter(col);
    }

    /// <summary>
    /// The checks in the region only log and do not return, so a null col still reaches
    /// col.transform below.
    /// </summary>
    protected override void OnTriggerExit(Collider col)
    {
        #region 검사
        if ( lst_target == null )
            LogMgr.LogWarning( LogEnum.Default, "List Target Is Null" );

        if ( col == null )
            LogMgr.LogWarning( LogEnum.Default, "Not Found Collider" );

        if ( col.transform.parent == null )
            LogMgr.LogWarning( LogEnum.Default, "Parent Is Null" );
        #endregion

        // A collider whose parent is tracked removes the parent. Otherwise the collider's own
        // object is removed, mirroring how a target may have been stored.
        if ( col.transform.parent != null && lst_target.Contains( col.transform.parent.gameObject ) )
        {
            lst_target.Remove( col.transform.parent.gameObject );
        }
        else if ( lst_target.Contains( col.gameObject ) )
        {
           lst_target.Remove( col.gameObject );
        }

        lst_allTarget.Remove( col );
    }

    /// <summary> 탐색된 타겟들이 유효하지 않은게 있는지 검사 해주는 함수 </summary>
    public void DetectTargetUpdate()
    {
        uint targetObjectID = 0;
        for ( int i = 0; i < lst_target.Count; i++ )
        {
            // Unity objects that have been destroyed compare equal to null, so their indices are
            // gathered and removed after the loop.
            if ( lst_target[ i ] == null )
            {
                lst_nullObjectIndex.Add( i );
                continue;
            }

            if(lst_target[i].activeInHierarchy)
            {
                // A target with object ID 0 is kept. Only a target with a non-zero ID that the
                // field manager reports as dead is dropped.
                targetObjectID = WorldMap_FieldManager.instance.GetTargetObjectID( lst_target[ i ].transform );
                if ( targetObjectID == 0 )
                    continue;

                if ( !WorldMap_FieldManager.instance.TargetObjectDie( lst_target[ i ].transform ) )
                    continue;

                lst_destroy.Add( lst_target[ i ] );
            }
            else
            {
                lst_destroy.Add(lst_target[i]);
            }
        }

        // Removing from the highest index down keeps the lower saved indices valid. With nulls at
        // 1 and 3, index 3 goes first, then 1.
        for ( int i = lst_nullObjectIndex.Count - 1; i >= 0; i-- )
        {
            lst_target.RemoveAt( lst_nullObjectIndex[ i ] );
        }

        for ( int i = 0; i < lst_destroy.Count; i++ )
        {
            lst_target.Remove( lst_destroy[ i ] );
        }

        lst_nullObjectIndex.Clear();
        lst_destroy.Clear();
    }

    /// <summary> 탐색된 타겟들 중 가장 가까운 타겟 반환하는 함수 </summary>
    public Transform GetWorldTarget(bool _possiblePlayer = false)
    {
        DetectTargetUpdate();

        // Starting from the detection radius means only targets strictly closer than the radius
        // can win. With none, the method returns null.
        float Nearestdistance = GetTargetDetectAreaRadius();
        float tempdistance = 0.0f;
        Transform nearestTarget = null;

        for ( int i = 0; i < lst_target.Count; i++ )
        {
            if(!_possiblePlayer)
            {
                // Players are skipped unless _possiblePlayer is true.
                if ( WorldMap_FieldManager.instance.CheckPlayer( lst_target[ i ].transform ) )
                {
                    continue;
                }
            } 

            tempdistance = Vector3.Distance(this.transform.position, lst_target[ i ].transform.position );

            if ( Nearestdistance > tempdistance )
            {
                nearestTarget = lst_target[ i ].transform;
                Nearestdistance = tempdistance;
            }
        }
        return nearestTarget;
    }
}
