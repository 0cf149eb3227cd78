/*
 * Input button IDs, with gameplay buttons from 0 to 13 and then PAUSE at 100, BACK at 200 and MAX
 * at 201 above all of them.
 */
using UnityEngine;

public enum E_BUTTONS
{
	ATTACK = 0,
	DODGE = 1,
	DASH = 2,
	GUARD = 3,
	SWAP = 4,
	SKILL1 = 5,
	SKILL2 = 6,
	SKILL3 = 7,
	AUTO = 8,
	ITEM_QUICK_SLOT1 = 9,
	ITEM_QUICK_SLOT2 = 10,
	VEHICLE = 11,
	CHARGE = 12,
	TARGET = 13,
	PAUSE = 100,
	BACK = 200,
	MAX = 201,
}
