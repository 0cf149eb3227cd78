/*
 * Multi-hit warrior effect for skill 3102 that slides along a flattened forward vector. Activate
 * spreads hitCount hits evenly over the particle duration plus 0.1 seconds. Each Update advances
 * the hit timer and then moves. On each interval it sends "Hit" to the parent of every collected
 * target, passing the current character and the caster's data.
 */
using UnityEngine;
using System;

public class WarriorSkillB : SkillObject
{
    public int hitCount;

    int skillId;
    Vector3 moveForward;
    float hitInterval;
    float curTime;
    float effectPlayTime;
    float hitTime;

    protected override void Awake()
    {
        base.Awake();
        // The skill id is fixed here and not taken from the caster.
        skillId = 3102;           // 지금은 아이디 하드코딩
    }


    public override void Activate(UnitData data)
    {
        base.Activate(data);
        lst_targets.Clear();
        curTime = 0f;
        effectPlayTime = GlobalUtil.GetParticleSystemDuration(gameObject) + 0.1f;
        // For example, a particle duration of 1.9 s and hitCount 4 give an interval of 2.0 / 4 =
        // 0.5 s.
        hitInterval = effectPlayTime / hitCount;
        // The timer starts full, so the first hit lands on the first Update after activation.
        hitTime = hitInterval;
        unitData = data;
    }

    public override void SetData(Vector3 forward)
    {
        moveForward = forward;
    }

    protected override void Update()
    {
        curTime += Time.deltaTime;
        UpdateHit();
        Move();
    }

    protected override void Move()
    {
        Vector3 move = moveForward;
        move *= Time.deltaTime * moveSpeed;
        move.y = 0f;
        // Unlike the heal blasts, this adds to the current position directly, so SetData only has
        // to provide the direction.
        transform.position += move;
    }

    void UpdateHit()
    {
        hitTime += Time.deltaTime;
        if (hitTime >= hitInterval)
        {
            hitTime = 0f;
            // currentUseSkillID is only set while the hits are sent and is reset to 0 after every
            // Update, hit or not.
            unitData.currentUseSkillID = skillId;
            for (int i = 0; i < lst_targets.Count; i++)
            {
                // The message goes to each target's parent transform, so every collected collider
                // is expected to have one.
                lst_targets[i].transform.parent.SendMessage("Hit", Tuple.Create(CharacterManager.instance.GetCurrentCharacter(), unitData), SendMessageOptions.DontRequireReceiver);
            }
        }
        unitData.currentUseSkillID = 0;
    }
}
