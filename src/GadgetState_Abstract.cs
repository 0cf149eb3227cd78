/*
 * Base for the gadget's state components. Each state reaches the animator and hash data through
 * the unit held by its GadgetStateManager, so stateMgr must be set before any state method runs.
 * ActivateState writes the current state number into the animator's State parameter. Die, Hit and
 * KnockDownHit do nothing here, so a state reacts only to the events it overrides.
 */
using UnityEngine;

public class GadgetState_Abstract : MonoBehaviour
{
  public GadgetStateManager stateMgr { get; set; }

  protected Animator animator
  {
    get
    {
      // Throws if stateMgr is still unset, because the animator is read through it.
      return this.stateMgr.unit.animator;
    }
  }

  protected GadgetHashData hashData
  {
    get
    {
      return this.stateMgr.unit.hashData;
    }
  }

  private void Start()
  {
  }

  private void Update()
  {
  }

  public virtual void ActivateState()
  {
    // The enum value is the animator integer: the state number becomes the State parameter.
    this.animator.SetInteger(this.hashData.paramMainState, (int) this.stateMgr.curState);
  }

  public virtual void DeactivateState()
  {
  }

  public void ChangeState(E_GadgetState state)
  {
    // Hands the switch to the manager, which selects the next state.
    this.stateMgr.ChangeState(state);
  }

  public virtual void Die()
  {
  }

  public virtual void Hit()
  {
  }

  public virtual void KnockDownHit()
  {
  }
}
