/*
 * Element and race attack and defence codes grouped by tens. Adding 10 to an attack code gives its
 * matching defence code, as FIRE_ATTACK 3201 becomes FIRE_DEFFENCE 3211 and HUMAN_ATTACK 3221
 * becomes HUMAN_DEFFENCE 3231.
 */
using UnityEngine;

public enum ELEMENT
{
	NONE = 0,
	FIRE_ATTACK = 3201,
	WATER_ATTACK = 3202,
	EARTH_ATTACK = 3203,
	FIRE_DEFFENCE = 3211,
	WATER_DEFFENCE = 3212,
	EARTH_DEFFENCE = 3213,
	HUMAN_ATTACK = 3221,
	DRAGON_ATTACK = 3222,
	DEMON_ATTACK = 3223,
	ASCETUC_ATTACK = 3224,
	HUMAN_DEFFENCE = 3231,
	DRAGON_DEFFENCE = 3232,
	DEMON_DEFFENCE = 3233,
	ASCETUC_DEFFENCE = 3234,
}
