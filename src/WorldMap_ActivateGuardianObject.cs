/*
 * A guardian gadget that only the local player can activate by holding the interaction button. Its
 * trigger handlers replace the base ones without calling them: other players are ignored, and for
 * the local player they attach this object's gadget controller and add or remove the button.
 * Because of this, lsTriggerEnter is not filled by these handlers. GadgetReady starts the
 * activation effect and, for the local player, starts the button's hold for the given time.
 * GadgetComplete moves the state manager to ON, swaps to the completion effect and turns the
 * trigger off until Deactivate turns it back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMap_ActivateGuardianObject : WorldMap_Gadget {

    private CapsuleCollider col = null;
    private bool localPlayer; // 게이지 애니메이션을 돌릴 것인지 체크하는 변수

    public float activateTime = 5.0f;


    public UISlider slider;
	public GameObject activateEffect;
	public GameObject completeEffect;
    public bool IsActive;

    public override void Awake()
    {
        // The trigger handlers name their parameter col as well, so inside them it hides this
        // cached collider.
        col = GetComponent<CapsuleCollider>();
        IsActive = false;
    }

    public override void OnTriggerEnter( Collider col )
    {
        // 들어온 충돌체가 플레이어인지 체크
        if ( !col.CompareTag( TargetName ) )
            return;
        // 플레이어가 맞다면 플레이어 컨트롤 스크립트 참조
        WorldMap_PC_Controller pc = col.GetComponent<WorldMap_PC_Controller>();
        if ( pc == null )
        {
            return;
        }

        localPlayer = WorldMap_FieldManager.instance.CheckLocalPlayer( pc.objectID );

        if ( !localPlayer )
            return;

        pc.gadgetController = GetComponent<WorldMap_Gaget_Controller>();
        CreateInteractionButton();
    }

    public override void OnTriggerExit( Collider col )
    {
        // 들어온 충돌체가 플레이어인지 체크
        if ( !col.CompareTag( TargetName ) )
            return;
        // 플레이어가 맞다면 플레이어 컨트롤 스크립트 참조
        WorldMap_PC_Controller pc = col.GetComponent<WorldMap_PC_Controller>();
        if ( pc == null )
        {
            return;
        }

        localPlayer = WorldMap_FieldManager.instance.CheckLocalPlayer( pc.objectID );
        if ( !localPlayer )
            return;

        // The flag is cleared only after the check above has confirmed that the player leaving is
        // the local one.
        localPlayer = false;
        pc.gadgetController = null;
        RemoveInteractionButton();
    }

    /// <summary>
    /// With bLocalPlayer true, the last local player found in lsTriggerEnter wins; otherwise the
    /// first usable controller wins. Null entries, which under Unity's == include destroyed
    /// components, are queued for removal. For [null, A, B] with false, A is returned and index 0
    /// is removed.
    /// </summary>
    public WorldMap_PC_Controller GetWorldPCController( bool bLocalPlayer = false )
    {
        if ( lsTriggerEnter.Count == 0 )
            return null;

        WorldMap_PC_Controller returnPC = null;

        List<int> removeIndex = new List<int>();
        for ( int i = 0; i < lsTriggerEnter.Count; ++i )
        {
            if ( lsTriggerEnter[i] == null )
            {
                removeIndex.Add( i );
                continue;
            }

            if ( lsTriggerEnter[i].gameObject == null )
            {
                continue;
            }

            WorldMap_PC_Controller pc = lsTriggerEnter[i].gameObject.GetComponent<WorldMap_PC_Controller>();
            if ( pc == null )
            {
                continue;
            }

            if ( bLocalPlayer == true )
            {
                if ( pc.IsLocalPlayer() == true )
                {
                    returnPC = pc;
                }
            }

            else if ( returnPC == null )
            {
                returnPC = pc;
            }
        }

        // Removal goes from the highest queued index down so that earlier indices stay valid;
        // queued [0, 2] removes 2 first and then 0.
        for ( int i = removeIndex.Count - 1; i >= 0; --i )
        {
            lsTriggerEnter.RemoveAt( removeIndex[i] );
        }

        return returnPC;
    }

    public override void Activate( uint _gimmickID, uint _objectID, int _count )
    {
        base.Activate( _gimmickID, _objectID, _count );
    }

    public override void GadgetRun( Transform _target )
    {
        base.GadgetRun( _target );
    }

    public override void GadgetComplete()
    {
        base.GadgetComplete();

        WorldMap_Gaget_Controller gadgetController = GetGadgetController();
        if ( gadgetController != null )
        {
            // Moving to ON starts the On state, whose coroutine calls GadgetComplete again when
            // its clip ends. That second ChangeState(ON) returns early because ON is already
            // current.
            gadgetController.stateMgr.ChangeState( e_StateWorldGadget.ON );
        }

        activateEffect.SetActive(false);

        completeEffect.SetActive(true);
        // With the collider off, no enter or exit events reach this object until Deactivate
        // enables it again.
        col.enabled = false;
        IsActive = false;
        lsTriggerEnter.Clear();
        
    }

    public void Deactivate()
    {
        activateEffect.SetActive(false);
        completeEffect.SetActive(false);
        col.enabled = true;
        IsActive = false;

    }

    public void CancelByHit()
    {
        // Unlike GadgetCancel, this leaves the slider, the collider, the button's hold and the
        // controller's used flag untouched.
        activateEffect.SetActive(false);
        completeEffect.SetActive(false);
        IsActive = false;
    }

    public override void GadgetReady( GameObject _obj, float _holdTime, uint _userObjectID )
    {
        // base.GadgetReady is not called, so the controller's used flag is not set here.
        activateTime = _holdTime;
		activateEffect.SetActive(true);
        IsActive = true;
        if ( WorldMap_FieldManager.instance.CheckLocalPlayer( _userObjectID ) )
        {
            // 캐릭터 인터렉션 버튼에 상호작용 시작 이벤트 요청
            UI_Gadget_ActionButton.instance.GadgetInteractionStart(_holdTime);
        }
    }
    
    public override void GadgetCancel()
    {
        base.GadgetCancel();

        slider.gameObject.SetActive(false);
        activateEffect.SetActive(false);
        completeEffect.SetActive(false);
        IsActive = false;

    }
}
