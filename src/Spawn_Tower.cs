/*
 * Holds a type and an index on an object that requires a WayPointGizmo.
 */
using System;
using UnityEngine;
using RENNOTIA;

[Serializable]
[RequireComponent(typeof(WayPointGizmo))]
public class Spawn_Tower : MonoBehaviour
{
    public int type;
    public int index;
    public Spawn_Tower()
    {
    }
}
