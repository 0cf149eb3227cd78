/*
 * World-map version of CommonSkill that sends no Hit_Data itself. Each attack, whether from
 * OneAttack or once per continuous interval, calls SkillStrike on the allSkill of the caster's
 * WorldMap_PC_Controller. Activate caches that controller from the caster's object and fixes the
 * target tag to "Enemy". GetTargetsTransform filters the collected targets by flat angle from the
 * controller's forward direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonSkill_World : CommonSkill
{
    public WorldMap_PC_Controller worldmapController;

    protected override void Update()
    {
        if (isContinuous)
            UpdateContinuousHit();
    }   // function : Update

    protected override void Awake()
    {
        base.Awake();
    }   // function : Awake

    public override void Activate(UnitData data)
    {
        base.Activate(data);

        // If the caster has no WorldMap_PC_Controller, UpdateOneHit_Angle skips the strike.
        worldmapController = unitData.gameObject.GetComponent<WorldMap_PC_Controller>();
        skillId = data.currentUseSkillID;
        targetTag = "Enemy";

        sphereCol = GetComponent<SphereCollider>();
        if (sphereCol != null)
        {
            sphereCol.enabled = true;
            sphereCol.isTrigger = true;
        }
    }   // function : Activate

    public override void OneAttack(float angle = 360f)
    {
        skillAngle = angle;
        UpdateOneHit_Angle(angle);
    }

    protected override void UpdateOneHit_Angle(float angle)
    {
        // A null anywhere along the controller, pcState and allSkill chain skips the strike with
        // no log.
        if (worldmapController != null)
        {
            if (worldmapController.pcState != null)
            {
                if (worldmapController.pcState.allSkill != null)
                    worldmapController.pcState.allSkill.SkillStrike();
            }
        }
    }

    public Transform[] GetTargetsTransform(float angle)
    {
        List<Transform> transforms = new List<Transform>();

        // Vector3.Angle measures from the forward axis toward either side, so the cone is halved.
        // Example: 90 keeps targets within 45° left or right.
        angle *= 0.5f;

        Transform targetTransform = null;
        Transform myTransform = null;

        Vector3 targetPosition = Vector3.zero;
        Vector3 myPosition = Vector3.zero;

        Vector3 dir = Vector3.zero;
        Vector3 curForward = Vector3.zero;

        float dirAngle = 0;

        for (int i = 0; i < lst_targets.Count; i++)
        {
            targetTransform = lst_targets[i].transform;
            myTransform = worldmapController.transform;

            targetPosition = targetTransform.position;
            myPosition = myTransform.position;
            // Heights are zeroed so a target above or below the caster is judged only by its
            // horizontal bearing.
            targetPosition.y = 0;
            myPosition.y = 0;

            dir = targetPosition - myPosition;
            curForward = myTransform.forward;

            dirAngle = Vector3.Angle(dir, curForward);
            if (dirAngle <= angle)
            {
                transforms.Add(targetTransform);
            }
        }

        return transforms.ToArray();
    }

    /// <summary>
    /// 지속 스킬 공격(한대 한대 공격할대마다 스킬 발동 구조)
    /// </summary>
    protected override void UpdateContinuousHit()
    {
        if (!isContinuous)
            return;

        // The run lasts hitCount intervals, counted the same way as in CommonSkill.
        if (curAttackCount >= hitCount)
        {
            isContinuous = false;
            hitTime = 0;
            return;
        }

        hitTime += Time.deltaTime;
        if (hitTime >= hitInterval)
        {
            hitTime = 0;
            curAttackCount++;
            // Uses the angle from the last OneAttack call, which this class's UpdateOneHit_Angle
            // passes to SkillStrike.
            UpdateOneHit_Angle(skillAngle);
        }

        // SkillStrike runs once per interval. The same count decides when the run stops.
    }

}
