/*
 * Serializable struct pairing a GameObject with an int play index.
 */
using System;
using UnityEngine;

[Serializable]
public struct TweenGroupInfo
{
	public GameObject tweenObject;

	public int playIndex;
}
