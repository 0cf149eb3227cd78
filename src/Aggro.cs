/*
 * Holds one aggro entry: its category, target transform and weight.
 */
using UnityEngine;

public class Aggro
{
    public eAggroType type;
    public Transform transform;
    public float value;
}
