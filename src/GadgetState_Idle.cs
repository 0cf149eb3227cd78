/*
 * Resting state. This is where hits and deaths are turned into state changes, while the other
 * states ignore them.
 */
using UnityEngine;

public class GadgetState_Idle : GadgetState_Abstract
{
  private void Start()
  {
  }

  private void Update()
  {
  }

  public override void ActivateState()
  {
  }

  public override void DeactivateState()
  {
  }

  public override void Die()
  {
    this.ChangeState(E_GadgetState.DIE);
    // Marks the gadget dead after the state change has been requested.
    this.transform.GetComponent<GadgetObject>().isDie = true;
  }

  public override void Hit()
  {
    GadgetObject gadget = this.transform.GetComponent<GadgetObject>();
    if (!gadget.isHit)
      return;
    // Requires the gadget to be a HitObject; the explicit cast throws otherwise.
    HitObject hitObject = (HitObject) gadget;
    --hitObject.m_MaxHitCount;
    // With m_MaxHitCount 3, the first two hits go to HIT and the third reaches 0 and goes to DIE.
    if (hitObject.m_MaxHitCount == 0)
    {
      this.ChangeState(E_GadgetState.DIE);
      // Clearing isHit makes later hits return early, both here and in GadgetController.Hit.
      gadget.isHit = false;
      gadget.isDie = true;
    }
    else
      this.ChangeState(E_GadgetState.HIT);
  }

  public override void KnockDownHit()
  {
    this.Hit();
  }
}
