/*
 * Lets player units pass through a monster's body while any of them is inside this trigger. The
 * trigger sits on a child of the monster, and the parent can be a battle monster or a world-map
 * monster. checkcount counts the player or AI-player units inside. The first entry turns on
 * ColliderCheck and makes the body collider a trigger, and the last exit restores both.
 * CheckCountReset forces the count back to zero.
 */
using System;
using UnityEngine;

public class CheckCollider : MonoBehaviour
{
  /// <summary>
  /// Number of player or AI-player units inside this trigger; exits clamp it so it never goes below
  /// zero.
  /// </summary>
  private int checkcount;

  private void OnTriggerEnter(Collider col)
  {
    // Tag test first; only colliders tagged "player" in any letter case go further.
    if (!col.tag.ToLower().Equals("player"))
      return;
    MonsterController monster = this.transform.parent.GetComponent<MonsterController>();
    if (monster != null)
    {
      UnitData unit = col.GetComponent<UnitData>();
      // Passes only for PLAYER or AI_PLAYER units; other units fall through to the world-map check
      // below.
      if ((unit != null ? (unit.unitType == UnitDataType.PLAYER ? 1 : (unit.unitType == UnitDataType.AI_PLAYER ? 1 : 0)) : 0) != 0)
      {
        monster.ColliderCheck = true;
        monster.bodyCol.isTrigger = true;
        ++this.checkcount;
        return;
      }
    }
    WorldMap_Monster_Controller worldMonster = this.transform.parent.GetComponent<WorldMap_Monster_Controller>();
    // World-map trap monsters are left with their normal body collider.
    if (!(worldMonster != null) || worldMonster.isTrap)
      return;
    WorldMap_UnitData worldUnit = col.GetComponent<WorldMap_UnitData>();
    if (worldUnit == null || worldUnit.unitType != UnitDataType.PLAYER && worldUnit.unitType != UnitDataType.AI_PLAYER)
      return;
    worldMonster.ColliderCheck = true;
    worldMonster.bodyCol.isTrigger = true;
    ++this.checkcount;
  }

  private void OnTriggerExit(Collider col)
  {
    if (!col.tag.ToLower().Equals("player"))
      return;
    MonsterController monster = this.transform.parent.GetComponent<MonsterController>();
    if (monster != null)
    {
      UnitData unit = col.GetComponent<UnitData>();
      if ((unit != null ? (unit.unitType == UnitDataType.PLAYER ? 1 : (unit.unitType == UnitDataType.AI_PLAYER ? 1 : 0)) : 0) != 0)
      {
        // Pre-decrement: with two players inside, the first exit leaves 1 and the body stays a
        // trigger; the second exit reaches 0 and restores it.
        if (--this.checkcount <= 0)
        {
          this.checkcount = 0;
          monster.ColliderCheck = false;
          monster.bodyCol.isTrigger = false;
          return;
        }
      }
    }
    WorldMap_Monster_Controller worldMonster = this.transform.parent.GetComponent<WorldMap_Monster_Controller>();
    if (!(worldMonster != null) || worldMonster.isTrap)
      return;
    WorldMap_UnitData worldUnit = col.GetComponent<WorldMap_UnitData>();
    if (worldUnit == null || worldUnit.unitType != UnitDataType.PLAYER && worldUnit.unitType != UnitDataType.AI_PLAYER)
      return;
    if (--this.checkcount > 0)
      return;
    this.checkcount = 0;
    worldMonster.ColliderCheck = false;
    worldMonster.bodyCol.isTrigger = false;
  }

  /// <summary>
  /// Clears the count without waiting for exits and leaves both this capsule and the monster body
  /// as triggers; a null monster does nothing.
  /// </summary>
  public void CheckCountReset(WorldMap_Monster_Controller _worldMon)
  {
    if (_worldMon == null)
      return;
    CapsuleCollider capsule = this.GetComponent<CapsuleCollider>();
    if (capsule != null)
      capsule.isTrigger = true;
    this.checkcount = 0;
    _worldMon.ColliderCheck = false;
    _worldMon.bodyCol.isTrigger = true;
  }
}
