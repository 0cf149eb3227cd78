/*
 * Chooses and tracks the target for the unit it is attached to. SearchEnemy reports whether any
 * living candidate exists, FindNearEnemy picks the closest living candidate by GetBetweenDistance,
 * and UpdateTargetEnemy combines the two into targetEnemy, which UpdateCharacterDirection then
 * turns the unit to face. Candidate lists depend on Main.stageType: characters from
 * CharacterManager in PVE, monsters from SpawnManager in other stages, and in GUILD a mix chosen
 * by the controller's isEnemy flag. CheckEnabledAttack and CheckDieTarget let callers test the
 * range and death of a given target.
 */
using UnityEngine;
using UnityEngine.AI;

public class UnitTarget : MonoBehaviour
{
    /// <summary>
    /// Set by UpdateTargetEnemy; null when no living candidate exists.
    /// </summary>
    public GameObject targetEnemy { get; set; }

    /// <summary>
    /// target enemy update everyframe
    /// </summary>
    public void UpdateTargetEnemy()
    {
        // SearchEnemy serves only as an existence check; the target itself comes from
        // FindNearEnemy, and targetEnemy is cleared whenever either returns null.
        if (SearchEnemy() != null)
        {
            GameObject obj_nearmostEnemy = FindNearEnemy();
            if (obj_nearmostEnemy != null)
            {
                targetEnemy = obj_nearmostEnemy;
            }
            else
            {
                targetEnemy = null;
            }
        }
        else
        {
            targetEnemy = null;
        }
    }

    /// <summary>
    /// Returns an edge-to-edge distance estimate to _target, or -1 when _target is null.
    /// </summary>
    public float GetBetweenDistance(GameObject _target)
    {
        float a_fTargetDist = -1.0f;
        float a_fChkValue = -1.0f;
        float _targetDist = -1.0f;

        NavMeshAgent navAgent = null;
        NavMeshAgent attackerNavAgent = null;

        if (_target == null)
            return a_fTargetDist;

        UnitData target_unitdata = _target.GetComponent<UnitData>();
        // For objects without UnitData, a target tagged gadget (case-insensitive) gets center
        // distance minus both scaled radii, or -1 if it has no GadgetController; any other object
        // gets the raw center distance.
        if (target_unitdata == null)
        {
            if(_target.tag.ToLower().CompareTo("gadget") == 0)
            {
                a_fTargetDist = Vector3.Distance(transform.position, _target.transform.position);
                GadgetController gadgetController = _target.GetComponent<GadgetController>();
                if (gadgetController != null)
                {
                    a_fChkValue =
                        a_fTargetDist
                        - (_target.GetComponent<CapsuleCollider>().radius * gadgetController.transform.localScale.x
                        + GetComponent<CharacterController>().radius * transform.localScale.x)
                        ;
                }

                return a_fChkValue;
            }
            return a_fTargetDist;
        }


        // Center-to-center distance, from which each radius estimate below is subtracted.
        a_fTargetDist = Vector3.Distance(transform.position, _target.transform.position);

        // Two gap estimates are made: one subtracts collider radii scaled by localScale.x, the
        // other subtracts NavMeshAgent radii, falling back per side to the scaled collider radius.
        // The smaller one is returned. Example: centers 5 apart, a monster body radius of 0.5 at
        // scale 2 and an own controller radius of 0.4 at scale 1 give 5 - 1.4 = 3.6; agent radii
        // 1.5 and 0.5 give 3.0, so 3.0 is returned.
        if (target_unitdata.unitType == UnitDataType.MONSTER)
        {
            MonsterController mon = _target.GetComponent<MonsterController>();
            if (mon != null)
            {
                a_fChkValue =
                    a_fTargetDist
                    - (mon.bodyCol.radius * mon.transform.localScale.x + GetComponent<CharacterController>().radius * transform.localScale.x)
                    ;

                // Each agent is searched for on the object itself, then its children, then its
                // parents; the target's agent is held in attackerNavAgent.
                navAgent = GetComponent<NavMeshAgent>();
                if (navAgent == null) navAgent = GetComponentInChildren<NavMeshAgent>();
                if (navAgent == null) navAgent = GetComponentInParent<NavMeshAgent>();

                attackerNavAgent = mon.GetComponent<NavMeshAgent>();
                if (attackerNavAgent == null) attackerNavAgent = mon.GetComponentInChildren<NavMeshAgent>();
                if (attackerNavAgent == null) attackerNavAgent = mon.GetComponentInParent<NavMeshAgent>();

                _targetDist =
                    a_fTargetDist
                    - (
                        ((attackerNavAgent != null) ? attackerNavAgent.radius : mon.bodyCol.radius * mon.transform.localScale.x)
                        + ((navAgent != null) ? navAgent.radius : GetComponent<CharacterController>().radius * transform.localScale.x)
                    );
            }
        }
        else if (target_unitdata.unitType == UnitDataType.PLAYER)
        {
            // Player targets use the same two estimates, with the target's CharacterController
            // radius in place of the monster body collider.
            PlayerUnitController2 pc = _target.GetComponent<PlayerUnitController2>();
            if (pc != null)
            {
                a_fChkValue =
                    a_fTargetDist
                    - (_target.GetComponent<CharacterController>().radius * pc.transform.localScale.x + GetComponent<CharacterController>().radius * transform.localScale.x)
                    ;

                navAgent = GetComponent<NavMeshAgent>();
                if (navAgent == null) navAgent = GetComponentInChildren<NavMeshAgent>();
                if (navAgent == null) navAgent = GetComponentInParent<NavMeshAgent>();

                attackerNavAgent = pc.GetComponent<NavMeshAgent>();
                if (attackerNavAgent == null) attackerNavAgent = pc.GetComponentInChildren<NavMeshAgent>();
                if (attackerNavAgent == null) attackerNavAgent = pc.GetComponentInParent<NavMeshAgent>();

                _targetDist =
                    a_fTargetDist
                    - (
                        ((attackerNavAgent != null) ? attackerNavAgent.radius : _target.GetComponent<CharacterController>().radius * pc.transform.localScale.x)
                        + ((navAgent != null) ? navAgent.radius : GetComponent<CharacterController>().radius * transform.localScale.x)
                    );
            }
        }
        else
        {
            // Units of any other type get the plain center distance.
            return a_fTargetDist;
        }

        // Both estimates start at -1, so a MONSTER or PLAYER target lacking its controller
        // component returns -1; overlapping bodies can give negative values too.
        return (a_fChkValue < _targetDist) ? a_fChkValue : _targetDist;
    }

    /// <summary>
    /// Find the Nearmost Enemy
    /// </summary>
    /// <returns> null if enemy does not exist</returns>
    public GameObject FindNearEnemy()
    {
        float dis = 0;
        float nearmost = 0;
        GameObject target = null;

        GameObject[] obj_Enemys = null;

        if (Main.stageType == E_StageEventType.PVE)
        {
            PlayerUnitController2 controller = transform.GetComponent<PlayerUnitController2>();
            obj_Enemys = CharacterManager.instance.GetActiveCharacter(controller.isEnemy);
        }
        else if (Main.stageType == E_StageEventType.GUILD)
        {
            // In GUILD a unit with isEnemy set considers only characters; otherwise players are
            // copied first and monsters after them into one array.
            PlayerUnitController2 controller = transform.GetComponent<PlayerUnitController2>();
            if (controller.isEnemy)
            {
                obj_Enemys = CharacterManager.instance.GetActiveCharacter(controller.isEnemy);
            }
            else
            {
                GameObject[] monsters = SpawnManager.instance.GetActivateMonster();
                GameObject[] players = CharacterManager.instance.GetActiveCharacter(controller.isEnemy);

                obj_Enemys = new GameObject[monsters.Length + players.Length];
                int j = 0;
                for (int i = 0; i < players.Length; i++)
                {
                    obj_Enemys[j++] = players[i];
                }

                for (int i = 0; i < monsters.Length; i++)
                {
                    obj_Enemys[j++] = monsters[i];
                }
            }
        }
        else
        {
            obj_Enemys = SpawnManager.instance.GetActivateMonster();
        }

        // Dead candidates are skipped, and a candidate with neither MonsterController nor
        // PlayerUnitController2 counts as alive.
        int livingCount = 0;
        if (obj_Enemys.Length > 0)
        {
            for (int i = 0; i < obj_Enemys.Length; i++)
            {
                bool isDie = false;
                MonsterController mon = obj_Enemys[i].transform.GetComponent<MonsterController>();
                if (mon != null)
                {
                    isDie = mon.IsDie;
                }
                else
                {
                    PlayerUnitController2 pc = obj_Enemys[i].transform.GetComponent<PlayerUnitController2>();
                    if (pc != null)
                    {
                        isDie = pc.IsDie;
                    }
                }

                if (isDie)
                    continue;

                dis = GetBetweenDistance(obj_Enemys[i]);

                // The first living candidate is taken unconditionally; later ones replace it only
                // when their distance is non-negative and smaller. Example: distances 4, 2.5 and 3
                // select the second candidate.
                if (livingCount == 0)
                {
                    nearmost = dis;
                    target = obj_Enemys[i];
                }
                if (nearmost > dis && dis >= 0)
                {
                    nearmost = dis;
                    target = obj_Enemys[i];
                }
                livingCount++;
            }
        }
        // Returns null when the list is empty or every candidate is dead.
        return target;
    }

    /// <summary>
    /// Returns the first living candidate in list order, not the nearest, or null; a missing
    /// CharacterManager or SpawnManager is treated as an empty list.
    /// </summary>
    public GameObject SearchEnemy()
    {
        GameObject[] obj_Enemys = null;
        if (Main.stageType == E_StageEventType.PVE)
        {
            if (CharacterManager.instance != null)
            {
                PlayerUnitController2 controller = transform.GetComponent<PlayerUnitController2>();
                obj_Enemys = CharacterManager.instance.GetActiveCharacter(controller.isEnemy);
            }
            else
            {
                obj_Enemys = new GameObject[0];
            }
            
            if (obj_Enemys.Length <= 0)
                return null;

            for (int i = 0; i < obj_Enemys.Length; i++)
            {
                PlayerUnitController2 pc = obj_Enemys[i].transform.GetComponent<PlayerUnitController2>();

                if (pc.IsDie)
                    continue;

                return obj_Enemys[i];
            }
        }
        else if (Main.stageType == E_StageEventType.GUILD)
        {
            PlayerUnitController2 controller = transform.GetComponent<PlayerUnitController2>();
            if (controller.isEnemy)
            {
                if (CharacterManager.instance != null)
                {
                    obj_Enemys = CharacterManager.instance.GetActiveCharacter(controller.isEnemy);
                }
                else
                {
                    obj_Enemys = new GameObject[0];
                }

                if (obj_Enemys.Length <= 0)
                    return null;

                for (int i = 0; i < obj_Enemys.Length; i++)
                {
                    PlayerUnitController2 pc = obj_Enemys[i].transform.GetComponent<PlayerUnitController2>();

                    if (pc.IsDie)
                        continue;

                    return obj_Enemys[i];
                }
            }
            else
            {
                // A non-enemy unit in GUILD looks at monsters first and falls back to characters
                // only when no active monsters are returned at all.
                if (SpawnManager.instance != null)
                {
                    obj_Enemys = SpawnManager.instance.GetActivateMonster();
                }
                else
                {
                    obj_Enemys = new GameObject[0];
                }

                if (obj_Enemys.Length > 0)
                {
                    for (int i = 0; i < obj_Enemys.Length; i++)
                    {
                        MonsterController mon = obj_Enemys[i].transform.GetComponent<MonsterController>();

                        if (mon.IsDie)
                            continue;

                        return obj_Enemys[i];
                    }
                }
                else
                {
                    if (CharacterManager.instance != null)
                    {
                        obj_Enemys = CharacterManager.instance.GetActiveCharacter(controller.isEnemy);
                    }
                    else
                    {
                        obj_Enemys = new GameObject[0];
                    }

                    if (obj_Enemys.Length <= 0)
                        return null;

                    for (int i = 0; i < obj_Enemys.Length; i++)
                    {
                        PlayerUnitController2 pc = obj_Enemys[i].transform.GetComponent<PlayerUnitController2>();

                        if (pc.IsDie)
                            continue;

                        return obj_Enemys[i];
                    }
                }
            }
        }
        else
        {
			if (SpawnManager.instance != null)
			{
				obj_Enemys = SpawnManager.instance.GetActivateMonster();
			}
			else
			{
				obj_Enemys = new GameObject[0];
			}

			if (obj_Enemys.Length <= 0)
                return null;

            for (int i = 0; i < obj_Enemys.Length; i++)
            {
                MonsterController mon = obj_Enemys[i].transform.GetComponent<MonsterController>();
                
                if (mon.IsDie)
                    continue;

                return obj_Enemys[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns -1 if the enemy is within minDis, 1 if it is at maxDis or farther, otherwise 0
    /// </summary>
    public int CheckEnabledAttack(GameObject enemy, float minDis, float maxDis)
    {
        // Example with minDis 1 and maxDis 3: a distance of 0.8 returns -1, 2 returns 0, and 3
        // returns 1. A null enemy yields distance -1 and so reads as too close.
        float dis = GetBetweenDistance(enemy);
        if (dis <= minDis)
            // too close
            return -1;
        else if (dis >= maxDis)
            // too far
            return 1;

        return 0;
    }

    /// <summary>
    /// Update character rotation.
    /// </summary>
    public void UpdateCharacterDirection()
    {
        // Does nothing without a target, so the last rotation is kept.
        if (targetEnemy == null)
            return;
        Transform tm_target = targetEnemy.transform;

        Vector3 newDirection = (tm_target.position - this.transform.position);
        // Zeroing y limits the rotation to yaw, so the unit turns toward the target without
        // tilting up or down.
        newDirection.y = 0;

        transform.rotation = Quaternion.LookRotation(newDirection, Vector3.up);
    }

    /// <summary>
    /// Reports whether _temptarget should be treated as dead; null targets and targets without a
    /// controller recognized for the stage type count as dead.
    /// </summary>
    public bool CheckDieTarget(GameObject _temptarget)
    {
        if (_temptarget == null)
            return true;

        if (Main.stageType == E_StageEventType.PVE)
        {
            // In PVE the target is expected to carry PlayerUnitController2.
            return _temptarget.transform.GetComponent<PlayerUnitController2>().IsDie;
        }
        else if (Main.stageType == E_StageEventType.GUILD)
        {
            // GUILD targets may be players or monsters, so both controllers are tried.
            UnitController target_controller = _temptarget.transform.GetComponent<PlayerUnitController2>();
            if (target_controller == null)
            {
                target_controller = _temptarget.transform.GetComponent<MonsterController>();
            }
            if (target_controller == null)
            {
                return true;
            }
            return target_controller.IsDie;
        }
        else
        {
            UnitController mon = _temptarget.transform.GetComponent<MonsterController>();
            if (mon != null)
            {
                return mon.IsDie;
            }
            // Outside PVE and GUILD, a gadget's death comes from its m_Gadgetobject.isDie flag.
            GadgetController gadget = _temptarget.transform.GetComponent<GadgetController>();
            if (gadget != null)
            {
                return gadget.m_Gadgetobject.isDie;
            }
        }

        return true;
    }
}
