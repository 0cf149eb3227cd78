/*
 * Struct pairing an int time value with a GameObject.
 */
using UnityEngine;

public struct ViewDirectInfo
{
	public int view_direct_time;

	public GameObject view_direct_object;
}
