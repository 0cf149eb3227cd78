/*
 * Trap gadget. Its trigger handlers track players like the base ones, but they add no interaction
 * button, never set gadgetController, and let players leave even during an activation. Activate
 * runs the base setup, then sets the sphere collider's radius to 2.0 and caches the state manager.
 * GadgetRun switches to ATTACK, whose animation then returns the trap to IDLE, and GadgetComplete
 * moves to DIE only when enableToDie is true. GadgetCancel is empty, so the base's button stop and
 * used reset do not run.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMap_Trap : WorldMap_Gadget {

    private SphereCollider sphere = null;

    private WorldMap_Gaget_StateManager stateManager = null;

    public EffectType runEffectType;
    public EffectType intervalEffectType;

    private bool enableToDie = false;

    public override void OnTriggerEnter( Collider col )
    {
        if ( !col.CompareTag( TargetName ) )
            return;

        lsTriggerExit.Clear();
        WorldMap_PC_Controller checkPC = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if (checkPC == null)
        {
            WorldMap_PC_NetworkController checkObserverPC = col.gameObject.GetComponent<WorldMap_PC_NetworkController>();
            if (checkObserverPC != null)
                checkPC = checkObserverPC;
        }

        if (checkPC != null && !lsTriggerEnter.Contains(checkPC))
            lsTriggerEnter.Add(checkPC);
    }

    public override void OnTriggerExit( Collider col )
    {
        if ( !col.CompareTag( TargetName ) )
            return;

        WorldMap_PC_Controller checkPC = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if (checkPC == null)
        {
            WorldMap_PC_NetworkController checkObserverPC = col.gameObject.GetComponent<WorldMap_PC_NetworkController>();
            if (checkObserverPC != null)
                checkPC = checkObserverPC;
        }

        if ( checkPC != null && lsTriggerEnter.Contains(checkPC))
        {
            checkPC.gadgetController = null;
            lsTriggerEnter.Remove(checkPC);
        }

        if (checkPC != null && !lsTriggerExit.Contains(checkPC))
            lsTriggerExit.Add(checkPC);
    }

    public override void Activate( uint _gimmickID, uint _objectID, int _count )
    {
        base.Activate(_gimmickID, _objectID, _count);

        // 테이블내 데이터 가져오기
        TableDataWorld_Gimmick trapData = TableManager.instance.tableDataWorldGimmick.GetData( (int)_gimmickID );
        // When the row is missing, the collider and stateManager are left uncached, yet GadgetRun
        // and GadgetComplete both use the stateManager set here.
        if ( trapData == null )
        {
            return;
        }

        // 범위표시용 콜라이더
        sphere = GetComponent<SphereCollider>();
        if ( sphere != null )
        {
            sphere.radius = 2.0f;
        }

        // 상태 관리자
        stateManager = GetComponent<WorldMap_Gaget_StateManager>();
    }

    public override void GadgetReady( GameObject _obj, float _holdTime, uint _userObjectID )
    {
        base.GadgetReady( _obj, _holdTime, _userObjectID );
    }

    public override void GadgetRun( Transform _target )
    {
        // This uses the one-argument ChangeState, so Attack's parameterless ActivateState picks
        // IDLE as the state to return to.
        stateManager.ChangeState( e_StateWorldGadget.ATTACK );
    }

    public override void GadgetCancel()
    {
    }

    public override void GadgetComplete()
    {
        if(enableToDie)
            stateManager.ChangeState(e_StateWorldGadget.DIE);
    }

    public override void Release()
    {
        base.Release();
    }
}
