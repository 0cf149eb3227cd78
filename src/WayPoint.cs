using UnityEngine;

/// <summary>
/// A patrol point a monster is linked to in the scene (MonsterUnitController.wayPoint).
/// </summary>
public class WayPoint : MonoBehaviour
{
}
