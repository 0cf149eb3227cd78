/*
 * State switch for one gadget. Start adds one state component for each of IDLE, ON, DIE and
 * ATTACK, gives each a back reference to this manager, and activates IDLE. ChangeState deactivates
 * the current state, records it in preState and activates the requested one. The two-argument form
 * passes a follow-up state to the new state's ActivateState overload. Awake caches unit before
 * Start, and each state's animator is read through it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMap_Gaget_StateManager : MonoBehaviour
{
    public WorldMap_Gaget_Controller unit
    {
        get;
        set;
    }

    public Dictionary<e_StateWorldGadget, WorldMap_GagetState_Abstract> dic_State = new Dictionary<e_StateWorldGadget, WorldMap_GagetState_Abstract>();

    public Transform effectT
    {
        get;
        set;
    }

    public e_StateWorldGadget curState { get; set; }
    public e_StateWorldGadget preState { get; set; }

    void Awake()
    {
        effectT = this.transform.Find( "EffectPos" );

        unit = GetComponent<WorldMap_Gaget_Controller>();
    }

    void Start()
    {
        // RegisterGadgetState uses Dictionary.Add, so a second call would throw on the keys that
        // already exist.
        RegisterGadgetState();

        foreach ( var items in dic_State )
        {
            items.Value.stateMgr = this;
        }

        curState = e_StateWorldGadget.IDLE;
        dic_State[curState].ActivateState();
    }

    private void RegisterGadgetState()
    {
        dic_State.Add(e_StateWorldGadget.IDLE, this.gameObject.AddComponent<WorldMap_GagetState_Idle>() );
        dic_State.Add(e_StateWorldGadget.ON, this.gameObject.AddComponent<WorldMap_GagetState_On>());
        dic_State.Add(e_StateWorldGadget.DIE, this.gameObject.AddComponent<WorldMap_GagetState_Die>());
        dic_State.Add(e_StateWorldGadget.ATTACK, this.gameObject.AddComponent<WorldMap_GagetState_Attack>());
    }

    public void ChangeState( e_StateWorldGadget changeState )
    {
        // Requests for the current state, for NONE, or for an unregistered state are ignored.
        // Before Start fills dic_State, every request is unregistered and is dropped.
        if (changeState == curState)
            return;

        if (changeState == e_StateWorldGadget.NONE)
            return;

        if ( dic_State.ContainsKey( changeState ) == false )
            return;

        dic_State[curState].DeactivateState();
        preState = curState;
        curState = changeState;
        dic_State[curState].ActivateState();
    }

    public void ChangeState(e_StateWorldGadget changeState, e_StateWorldGadget _nextState)
    {
        if (changeState == curState)
            return;

        if (changeState == e_StateWorldGadget.NONE)
            return;

        if (dic_State.ContainsKey(changeState) == false)
            return;

        dic_State[curState].DeactivateState();
        preState = curState;
        curState = changeState;
        dic_State[curState].ActivateState(_nextState);
    }
}
