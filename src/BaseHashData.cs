/*
 * Turns animator names into the integer hashes that Animator calls take, once in Awake, so
 * subclasses and callers can use the cached ints.
 */
using UnityEngine;

public class BaseHashData : MonoBehaviour
{
  public int paramMainState;
  public int stateIdle;
  public int stateHit;
  public int stateDie;

  public virtual void Awake()
  {
    // Hash of the integer parameter that the state scripts set to the current state number.
    this.paramMainState = Animator.StringToHash("State");
    this.stateIdle = Animator.StringToHash("Base Layer.Idle");
    this.stateHit = Animator.StringToHash("Base Layer.Hit");
    this.stateDie = Animator.StringToHash("Base Layer.Die");
  }
}
