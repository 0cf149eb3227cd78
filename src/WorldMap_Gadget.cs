/*
 * Base behaviour for world-map gadgets. It records which player controllers are inside its
 * trigger, links them to its gadget controller, shows or hides the shared interaction button, and
 * carries the gadget's IDs, hold time, remaining count and completion flag. Activate loads the
 * gimmick's table row, converts the hold time and puts the state manager into IDLE. GadgetReady,
 * GadgetComplete and GadgetCancel then set or clear the controller's used flag, and GadgetCancel
 * also stops the button's hold. Subclasses override these virtual steps and may skip the base
 * versions entirely.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;

public class WorldMap_Gadget : MonoBehaviour {
    public string TargetName = "Player";

    public uint gimmickID;
    public uint objectID;
    public float holdTime;
    public bool isComplete = false;

    public int remainCount;
    /// <summary>
    /// Controllers counted as inside the trigger, each added at most once.
    /// </summary>
    public List<WorldMap_PC_Controller> lsTriggerEnter = new List<WorldMap_PC_Controller>();
    /// <summary>
    /// Holds only the controllers that left since the last tagged entry, because every tagged entry
    /// clears this list.
    /// </summary>
    public List<WorldMap_PC_Controller> lsTriggerExit = new List<WorldMap_PC_Controller>();

    public virtual void Awake()
    {

    }

    public void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter( Collider col )
    {
        if ( !col.CompareTag( TargetName ) )
            return;

        lsTriggerExit.Clear();
        WorldMap_PC_Controller checkPC = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if ( checkPC == null )
        {
            // A network-driven observer is accepted when there is no local controller, and it is
            // stored in the same lists as local ones.
            WorldMap_PC_NetworkController checkObserverPC = col.gameObject.GetComponent<WorldMap_PC_NetworkController>();
            if ( checkObserverPC != null )
                checkPC = checkObserverPC;
        }

        if ( checkPC != null && !lsTriggerEnter.Contains( checkPC ) )
        {
            lsTriggerEnter.Add( checkPC );
            checkPC.gadgetController = GetComponent<WorldMap_Gaget_Controller>();
            CreateInteractionButton();
        }
    }

    public virtual void OnTriggerExit( Collider col )
    {
        if ( !col.CompareTag( TargetName ) )
            return;

        WorldMap_PC_Controller checkPC = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if ( checkPC == null )
        {
            WorldMap_PC_NetworkController checkObserverPC = col.gameObject.GetComponent<WorldMap_PC_NetworkController>();
            if ( checkObserverPC != null )
                checkPC = checkObserverPC;
        }

        // A player in ACTIVATE_GADGET state who leaves keeps its place in lsTriggerEnter and its
        // gadgetController, and is not added to lsTriggerExit.
        if ( checkPC != null && checkPC.pcState.curState == E_PC_State.ACTIVATE_GADGET )
            return;

        if ( checkPC != null && lsTriggerEnter.Contains( checkPC ) )
        {
            checkPC.gadgetController = null;
            lsTriggerEnter.Remove( checkPC );
            // The button is removed only when the last controller leaves, so with two players
            // inside, the first exit keeps it.
            if ( lsTriggerEnter.Count == 0 )
                RemoveInteractionButton();
        }

        if ( checkPC != null && !lsTriggerExit.Contains( checkPC ) )
            lsTriggerExit.Add( checkPC );
    }

    public virtual void Activate( uint _gimmickID, uint _objectID, int _count )
    {
        objectID = _objectID;
        gimmickID = _gimmickID;

        TableDataWorld_Gimmick world_gimmick = TableManager.instance.tableDataWorldGimmick.GetData((int)_gimmickID);
        // When the row is missing, the two IDs are already stored, but holdTime, the state,
        // isComplete and remainCount keep their old values.
        if(world_gimmick == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Gadget : Activate] Not Found Table Data. Gimmick ID = {0}", _gimmickID);
            return;
        }

        // The table value is scaled by 0.001, so 1500 gives a holdTime of 1.5.
        holdTime = (float)world_gimmick.holdtime * 0.001f;

        WorldMap_Gaget_StateManager gimmickState = GetComponent<WorldMap_Gaget_StateManager>();
        if ( gimmickState != null )
        {
            gimmickState.ChangeState(e_StateWorldGadget.IDLE);
        }

        isComplete = false;
        remainCount = _count;
    }

    public void UpdateRemainCount( int _count )
    {
        remainCount = _count;
    }

    public virtual void GadgetReady( GameObject _obj, float _holdTime, uint _userObjectID )
    {
        WorldMap_Gaget_Controller gimmickController = GetComponent<WorldMap_Gaget_Controller>();
        if ( gimmickController != null )
        {
            gimmickController.used = true;
        }
    }

    public virtual void GadgetRun( Transform _target )
    {
    }

    public virtual void GadgetComplete()
    {
        isComplete = true;
        WorldMap_Gaget_Controller gimmickController = GetGadgetController();
        if ( gimmickController != null )
        {
            gimmickController.used = false;
        }
    }

    public virtual void GadgetCancel()
    {
        UI_Gadget_ActionButton.instance.GadgetInteractionStop();
        WorldMap_Gaget_Controller gimmickController = GetGadgetController();
        if ( gimmickController != null )
        {
            gimmickController.used = false;
        }
    }

    public virtual void Release()
    {
    }

    public virtual bool IsGadgetComplete()
    {
        return isComplete;
    }


    public void Clear_TriggerObject()
    {
        lsTriggerExit.Clear();
        lsTriggerEnter.Clear();
    }

    public void CreateInteractionButton()
    {
        // The button uses the controller the field manager has registered for this objectID, not
        // this GameObject's own component. No button is added when that controller's gadget is
        // already complete.
        WorldMap_Gaget_Controller curController = WorldMap_FieldManager.instance.GetActivateGadget( objectID );
        if ( curController != null )
        {
            WorldMap_Gadget curGadget = curController.gadgetWorldObject;
            if ( curGadget != null && curGadget.isComplete )
            {
                return;
            }
        }
        UI_Gadget_ActionButton.instance.AddGadgetController( curController );
    }

    public void RemoveInteractionButton()
    {
        // Release is keyed by objectID, the same key CreateInteractionButton looks up.
        UI_Gadget_ActionButton.instance.ReleaseController( objectID );
    }

    public WorldMap_Gaget_Controller GetGadgetController()
    {
        WorldMap_Gaget_Controller controller = GetComponent<WorldMap_Gaget_Controller>();
        if ( controller == null )
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Gaget : GetGadgetController] Not Found WorldMap_Gaget_Controller Component", new object[0]);
            return null;
        }
        return controller;
    }

    protected string GetEffectType( int _id )
    {
        // Returns the row's effectPath, or an empty string when no row exists for the ID.
        TableDataWorld_Gimmick mapData = TableManager.instance.tableDataWorldGimmick.GetData( _id );
        if ( mapData == null )
            return string.Empty;

        return mapData.effectPath;
    }
}
