/*
 * Holds one single-dungeon slot's table ID, type, UI component and unlock-animation flag.
 */
using UnityEngine;

public class SlotInfo
{
	public int _tableID;
	public SingleDungeonType _type;
	public UI_SingleDungeon_Slot com = null;

	public bool isReadyUnLockAnimation;
}
