/*
 * Combat tuning values for a monster, set per instance and read by the monster state classes
 * through stateMgr.battleAttribute when they choose and drive states.
 */
using UnityEngine;

public class BattleAttribute : MonoBehaviour
{
	public E_Monster_Attack_Type attackType;

	public E_Monster_Hit_Type hitType;

	public MonsterType monsterType;

	public float chaseDistance;

	public float attackDistance;

	public float longskillDistance;

	public float rotateSpeed;

	public bool attackRotation;

	public bool canBackHold;

	public GameObject projectilePrefab;

	public Transform weaponTransform;
}
