using UnityEngine;

/// <summary>
/// Marks the way points of a spawn in the editor's scene view; the spawn components require it.
/// Nothing of it runs in the game.
/// </summary>
public class WayPointGizmo : MonoBehaviour
{
}
