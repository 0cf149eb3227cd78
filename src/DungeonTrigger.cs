/*
 * Closes the world map's dungeon sign board when a collider tagged player, in any letter case,
 * leaves this trigger.
 */
using UnityEngine;

public class DungeonTrigger : MonoBehaviour
{
	public int dungeonID;

	void OnTriggerExit(Collider col)
	{
		if(col.tag.ToLower() == "player")
		{
			UI_WorldMap.instance.CloseDungeonSignBoard();
		}
	}
}
