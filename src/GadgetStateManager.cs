/*
 * Runs a gadget's state machine. Awake adds idle, hit and die state components to the same
 * GameObject, keys them by E_GadgetState and points each one back here, and Start activates IDLE.
 * ChangeState deactivates the current state before activating the next one, and keeps the old
 * state in preState.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;

public class GadgetStateManager : MonoBehaviour
{
    public GadgetController unit { get; set; }
    public Transform effectT { get; set; }
    public E_GadgetState curState { get; set; }
    public E_GadgetState preState { get; set; }

    public Dictionary<E_GadgetState, GadgetState_Abstract> dic_State = new Dictionary<E_GadgetState, GadgetState_Abstract>();

    void Awake()
    {
        effectT = transform.Find("EffectPos");

        RegisterGadgetState();

        unit = GetComponent<GadgetController>();

        var e_state = dic_State.GetEnumerator();
        while (e_state.MoveNext())
        {
            e_state.Current.Value.stateMgr = this;
        }
    }

    void Start()
    {
        curState = E_GadgetState.IDLE;
        dic_State[curState].ActivateState();
    }

    void RegisterGadgetState()
    {
        dic_State.Add(E_GadgetState.IDLE, gameObject.AddComponent<GadgetState_Idle>());
        dic_State.Add(E_GadgetState.HIT, gameObject.AddComponent<GadgetState_Hit>());
        dic_State.Add(E_GadgetState.DIE, gameObject.AddComponent<GadgetState_Die>());
    }
    public void ChangeState(E_GadgetState changeState)
    {
        // A request for the current state, DEFAULT or an unregistered state returns early, so
        // nothing is deactivated and curState stays as it was.
        if (changeState == curState) return;
        if (changeState == E_GadgetState.DEFAULT) return;

        if (!dic_State.ContainsKey(changeState)) return;
        dic_State[curState].DeactivateState();

        preState = curState;
        curState = changeState;

        dic_State[curState].ActivateState();
    }
}
