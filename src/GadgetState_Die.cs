/*
 * Death state. It triggers the unit's Die, makes sure hash data is present, sets the animator's
 * State and turns off the colliders. If the gadget's Soul_Use is 1, it then drops souls one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GadgetState_Die : GadgetState_Abstract
{
  private void Start()
  {
  }

  private void Update()
  {
  }

  public override void ActivateState()
  {
    this.stateMgr.unit.Die();
    GameObject hashDataObj = GameObject.Find("HashData");
    // Hash data must be set before base.ActivateState, because the base reads paramMainState from
    // it.
    if (this.stateMgr.unit.hashData == null)
      this.stateMgr.unit.hashData = hashDataObj.GetComponent<GadgetHashData>();
    base.ActivateState();
    // Both a CapsuleCollider and a BoxCollider must be on this object, or this line throws.
    this.gameObject.GetComponent<CapsuleCollider>().enabled = false;
    this.gameObject.GetComponent<BoxCollider>().enabled = false;
    // Only a Soul_Use of 1 drops rewards; any other value ends here.
    if (this.stateMgr.unit.m_Gadgetobject.gadgetstatus.Soul_Use != 1)
      return;
    this.StartCoroutine(this._SetItem());
  }

  private IEnumerator _SetItem()
  {
    // Child named "effect" gives the drop point; its position is read only after the 1 s wait.
    Transform effectTransform = this.transform.Find("effect");
    yield return new WaitForSeconds(1f);
    Gadgetstatus status = this.stateMgr.unit.m_Gadgetobject.gadgetstatus;
    Vector3 dropPos = effectTransform.position;
    // Array position gives the soul kind, counted from 1: Gold is kind 1, Exp kind 2, and so on up
    // to Skill_3 as kind 8.
    int[] amounts = new int[] { status.Gold, status.Exp, status.Hp, status.Mp, status.Shinmu, status.Skill_1, status.Skill_2, status.Skill_3 };
    for (int index = 0; index < amounts.Length; ++index)
    {
      // Zero or negative amounts drop nothing; for example Gold 10 and Exp 0 makes one call,
      // Active(pos, 1, 10).
      if (amounts[index] > 0)
        SoulManager.instance.Active(dropPos, index + 1, amounts[index]);
    }
  }

  public override void DeactivateState()
  {
  }
}
