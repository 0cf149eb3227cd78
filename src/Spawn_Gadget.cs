/*
 * Holds a monster index and a status index on a spawn marker object.
 */
using System;
using UnityEngine;
using RENNOTIA;


[Serializable]
[RequireComponent(typeof(WayPointGizmo))]
public class Spawn_Gadget : MonoBehaviour
{
	public int monsterIndex;
    public int statusIndex;
    public Spawn_Gadget()
    {
    }
}
