/*
 * Short hit reaction: activating this state waits 0.2 s and then returns the gadget to IDLE. The
 * delay matches the length of GadgetController's white flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GadgetState_Hit : GadgetState_Abstract
{
  private GameObject m_EffectHitObj;

  private void Start()
  {
  }

  private void Update()
  {
  }

  public override void ActivateState()
  {
    this.StartCoroutine(this._MoveIdle());
  }

  public override void DeactivateState()
  {
  }

  private IEnumerator _MoveIdle()
  {
    yield return new WaitForSeconds(0.2f);
    this.ChangeState(E_GadgetState.IDLE);
  }
}
