/*
 * Base class for the gadget state components that the state manager adds and switches between. The
 * manager assigns stateMgr after it creates each state, and animator reads through stateMgr.unit,
 * so neither works before then. Awake looks up a scene object named HashData for the animator
 * parameter IDs, and hashData stays null when no such object exists.
 */
using UnityEngine;
using UnityEngine.AI;

public class WorldMap_GagetState_Abstract : MonoBehaviour
{
    public WorldMap_Gaget_StateManager stateMgr
    {
        get;
        set;
    }

    protected Animator animator
    {
        get
        {
            return stateMgr.unit.animator;
        }
    }

    protected GadgetHashData hashData { get; set; }
    protected AnimatorStateInfo aniStateInfo;

    protected NavMeshAgent navMeshAgent { get; set; }

    public virtual void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();

        GameObject hashObj = GameObject.Find("HashData");
        if(hashObj != null)
        {
            hashData = hashObj.GetComponent<GadgetHashData>();
        }
    }

    public virtual void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public virtual void ActivateState()
    {
        animator.SetInteger( hashData.paramMainState, (int)stateMgr.curState );
    }

    /// <summary>
    /// Both overloads write the manager's curState, which ChangeState sets before it activates the
    /// state, so this overload's argument goes unused here.
    /// </summary>
    public virtual void ActivateState(e_StateWorldGadget _state)
    {
        animator.SetInteger(hashData.paramMainState, (int)stateMgr.curState);
    }

    public virtual void DeactivateState()
    {

    }

    public void ChangeState( e_StateWorldGadget _nextState)
    {
        stateMgr.ChangeState( _nextState );
    }

    public void ChangeState(e_StateWorldGadget _changeState, e_StateWorldGadget _nextState)
    {
        stateMgr.ChangeState(_changeState, _nextState);
    }

    public virtual void Hit()
    {
    }
}
