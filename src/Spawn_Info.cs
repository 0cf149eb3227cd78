/*
 * Describes one spawn point: its monster table index, status choice and index, and the delay
 * waited before it spawns.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(WayPointGizmo))]
public class Spawn_Info : MonoBehaviour
{
    //0 : 일반 
    //1 : 강화
    //2 : 간지
    public int choiceStatusIndex = 0;
    public int statusIndex;
	public int monsterIndex;

	public float waitTime;

    public int monster_id = 0;
    private GameObject _object;
    public int regen_count=0;
}
