using System;
using UnityEngine;

/// <summary>
/// Makes the parent monster passable while player units overlap this trigger, counting overlaps so
/// several players can touch at once.
/// </summary>
public class CheckCollider : MonoBehaviour
{
  private int checkcount;

  private void OnTriggerEnter(Collider col)
  {
    // The tag is lowercased, so any casing of "player" passes this check.
    if (!((Component) col).tag.ToLower().Equals("player"))
      return;
    MonsterController component1 = ((Component) this.transform.parent).GetComponent<MonsterController>();
    if ((UnityEngine.Object) component1 != (UnityEngine.Object) null)
    {
      UnitData component2 = ((Component) col).GetComponent<UnitData>();
      // Only PLAYER and AI_PLAYER units count; other objects tagged as players are ignored.
      if (((UnityEngine.Object) component2 != (UnityEngine.Object) null ? (component2.unitType == UnitDataType.PLAYER ? 1 : (component2.unitType == UnitDataType.AI_PLAYER ? 1 : 0)) : 0) != 0)
      {
        component1.ColliderCheck = true;
        ((Collider) component1.bodyCol).isTrigger = true;
        ++this.checkcount;
        // A battle monster returns here, so the world-map branch below is only reached when that
        // check fails.
        return;
      }
    }
    WorldMap_Monster_Controller component3 = ((Component) this.transform.parent).GetComponent<WorldMap_Monster_Controller>();
    // Trap monsters keep their body collider solid.
    if (!((UnityEngine.Object) component3 != (UnityEngine.Object) null) || component3.isTrap)
      return;
    WorldMap_UnitData component4 = ((Component) col).GetComponent<WorldMap_UnitData>();
    if ((UnityEngine.Object) component4 == (UnityEngine.Object) null || component4.unitType != UnitDataType.PLAYER && component4.unitType != UnitDataType.AI_PLAYER)
      return;
    component3.ColliderCheck = true;
    ((Collider) component3.bodyCol).isTrigger = true;
    ++this.checkcount;
  }

  private void OnTriggerExit(Collider col)
  {
    if (!((Component) col).tag.ToLower().Equals("player"))
      return;
    MonsterController component1 = ((Component) this.transform.parent).GetComponent<MonsterController>();
    if ((UnityEngine.Object) component1 != (UnityEngine.Object) null)
    {
      UnitData component2 = ((Component) col).GetComponent<UnitData>();
      if (((UnityEngine.Object) component2 != (UnityEngine.Object) null ? (component2.unitType == UnitDataType.PLAYER ? 1 : (component2.unitType == UnitDataType.AI_PLAYER ? 1 : 0)) : 0) != 0)
      {
        // The count is clamped at zero so an exit without a matching enter cannot drive it
        // negative and keep the monster passable.
        if (--this.checkcount <= 0)
        {
          this.checkcount = 0;
          component1.ColliderCheck = false;
          ((Collider) component1.bodyCol).isTrigger = false;
          return;
        }
      }
    }
    WorldMap_Monster_Controller component3 = ((Component) this.transform.parent).GetComponent<WorldMap_Monster_Controller>();
    if (!((UnityEngine.Object) component3 != (UnityEngine.Object) null) || component3.isTrap)
      return;
    WorldMap_UnitData component4 = ((Component) col).GetComponent<WorldMap_UnitData>();
    if ((UnityEngine.Object) component4 == (UnityEngine.Object) null || component4.unitType != UnitDataType.PLAYER && component4.unitType != UnitDataType.AI_PLAYER)
      return;
    if (--this.checkcount > 0)
      return;
    this.checkcount = 0;
    component3.ColliderCheck = false;
    ((Collider) component3.bodyCol).isTrigger = false;
  }

  /// <summary>
  /// Clears the overlap count for a world-map monster, for example when a tracked exit might never
  /// arrive.
  /// </summary>
  public void CheckCountReset(WorldMap_Monster_Controller _worldMon)
  {
    if ((UnityEngine.Object) _worldMon == (UnityEngine.Object) null)
      return;
    CapsuleCollider component = ((Component) this).GetComponent<CapsuleCollider>();
    if ((UnityEngine.Object) component != (UnityEngine.Object) null)
      ((Collider) component).isTrigger = true;
    this.checkcount = 0;
    // The body is left as a trigger here, unlike OnTriggerExit, so the monster stays passable
    // after the reset.
    _worldMon.ColliderCheck = false;
    ((Collider) _worldMon.bodyCol).isTrigger = true;
  }
}
