/*
 * Value-type record grouping an EffectType, a GameObject and two float timers.
 */
using UnityEngine;

public struct EffectObjectInfo
{
    public EffectType type;

    public GameObject obj;

    public float waitTime;

    public float curTime;
}
