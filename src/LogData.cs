/*
 * Accumulates one run's damage dealt, damage taken and death count.
 */
using UnityEngine;

public class LogData
{
    public float total_attack_damege = 0;
    public float total_hit_damege = 0;
    public int die_count = 0;
}
