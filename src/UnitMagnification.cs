/*
 * Holds two per-unit float values, attack speed and move speed, exposed in the Inspector.
 */
using UnityEngine;

public class UnitMagnification : MonoBehaviour
{
    public float attackSpeed;
    public float moveSpeed;
}
