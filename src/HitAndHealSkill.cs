/*
 * Runs the single-scene blast that damages and heals. Fire widens the sphere collider to the table
 * range and sets targetTag to "all". OnTriggerEnter collects any player, enemy or gadget it
 * touches into lst_targets. Every movetime seconds UpdateHit fires the blast: it uses the caster's
 * tag to choose who is damaged through SkillHitSend and who is healed through the "AddHP_Skill"
 * message, plays the sounds, and releases its own effect. Move slides the object along the
 * flattened forward vector that SetData stored.
 */
using UnityEngine;

public class HitAndHealSkill : SkillObject
{
    public int hitCount;
    public EffectType _blasteffecttpye; // 폭발 이펙트 타입
    public EffectType _myeffecttpye; // 내 이펙트 타입
    protected int skillId;
    protected Vector3 moveForward;
    public float movetime;
    protected float curTime;
    protected float hitTime;
    protected Vector3 expos;

    protected override void Awake()
    {
        // 월드맵일 경우에는 스킬 액션을 안쓰기 때문에 꺼줌
        if (GlobalUtil.GetCheckWorldmap())
        {
            // On the world map the component stays disabled and base.Awake is skipped, so
            // sphereCol is only found later, when SetCommonSkillData runs.
            enabled = false;
            return;
        }

        base.Awake();
    }

    public override void Activate(UnitData data)
    {
        base.Activate(data);
        // Targets left over from an earlier pooled use are cleared, so a blast only affects
        // colliders met during this activation.
        lst_targets.Clear();

        hitTime = 0f;
        curTime = 0f;
        skillId = data.currentUseSkillID;
        unitData = data;
    }

    public override void SetData(Vector3 forward)
    {
        moveForward = forward;
        // expos is seeded from the spawn position. Move overwrites transform.position with it
        // every frame, so SetData must be called after the object is placed.
        expos = transform.position;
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
        expos += move;
        transform.position = expos;
    }

    public override void Fire(int _skill_grade = 0)
    {
        // The caster's current skill id is switched to the table reference id. Activate reads
        // currentUseSkillID into skillId, so the order of Fire and Activate decides which id the
        // blast uses.
        unitData.currentUseSkillID = table_data_skill_info.reference_id;
        float skillRange = table_data_skill_level_up.range;
        string _target = "all";
        // The "all" target tag lets the base OnTriggerExit filter pass every exiting collider, so
        // anything that leaves the sphere is removed from lst_targets.
        SetCommonSkillData(skillRange, _target);
    }



    public override void OnTriggerEnter(Collider col)
    {
        // Unlike the base handler, this one ignores targetTag and accepts player, enemy and gadget
        // colliders alike. It also never calls OnEnter. Tag comparison is case-insensitive.
        if (col.tag.ToLower().CompareTo("player") != 0
            && col.tag.ToLower().CompareTo("enemy") != 0
            && col.tag.ToLower().CompareTo("gadget") != 0)
        {
            return;
        }

        // 타격했기 때문에 리스트에 추가
        if(!lst_targets.Contains(col.gameObject))
        {
            lst_targets.Add(col.gameObject);
        }
    }

    public override void OnTriggerExit(Collider col)
    {
        base.OnTriggerExit(col);
    }

    protected virtual void UpdateHit()
    {
        bool isSound = false;
        hitTime += Time.deltaTime;
        if (hitTime >= movetime)
        {
            hitTime = 0f;
            // One Hit_Data is built per blast and shared by every damaged target.
            Hit_Data new_data = new Hit_Data(unitData, gameObject, skillId);
            EffectManager.instance.Fetch(_blasteffecttpye, transform.position, Quaternion.identity); // 폭발 이펙트

            // The caster's tag picks the side. A player caster damages enemies and gadgets and
            // heals players, and an enemy caster damages players and heals enemies. Any other
            // caster tag only gets the effect and the sounds.
            string _target = unitData.transform.tag.ToLower();

            // 컨트롤러임
            if (_target.CompareTo("player") == 0)
            {
                for (int i = 0; i < lst_targets.Count; i++)
                {
                    if (lst_targets[i].transform.tag.ToLower().CompareTo("enemy") == 0)
                    {
                        // A collider named "BodyCollider" is a child of the unit, so the hit is
                        // sent to its parent transform instead.
                        if (lst_targets[i].transform.name == "BodyCollider")
                        {
                            SkillHitSend(lst_targets[i].transform.parent, new_data);
                        }
                        else
                        {
                            SkillHitSend(lst_targets[i].transform, new_data);
                        }
                        isSound = true;
                    }
                    else if (lst_targets[i].transform.tag.ToLower().CompareTo("gadget") == 0)
                    {
                        if (lst_targets[i].transform.name == "BodyCollider")
                        {
                            SkillHitSend(lst_targets[i].transform.parent, new_data);
                        }
                        else
                        {
                            SkillHitSend(lst_targets[i].transform, new_data);
                        }
                        isSound = true;
                    }
                    else if (lst_targets[i].transform.tag.ToLower().CompareTo("player") == 0)
                    {
                        // The heal value is recomputed for each healed target and sent by message.
                        // Targets without an AddHP_Skill receiver are skipped silently.
                        float heal_value = GetHealValue();
                        lst_targets[i].SendMessage("AddHP_Skill", heal_value, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else if (_target.CompareTo("enemy") == 0)
            {
                for (int i = 0; i < lst_targets.Count; i++)
                {
                    if (lst_targets[i].transform.tag.ToLower().CompareTo("player") == 0)
                    {
                        if (lst_targets[i].transform.name == "BodyCollider")
                        {
                            SkillHitSend(lst_targets[i].transform.parent, new_data);
                        }
                        else
                        {
                            SkillHitSend(lst_targets[i].transform, new_data);
                        }
                        isSound = true;
                    }
                    else if (lst_targets[i].transform.tag.ToLower().CompareTo("enemy") == 0)
                    {
                        float heal_value = GetHealValue();
                        lst_targets[i].SendMessage("AddHP_Skill", heal_value, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            switch (skillId)
            {
                case 3513:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_1));
                    break;
                case 3514:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_2));
                    break;
                case 3515:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_3));
                    break;
                case 3520:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_3));
                    break;
                default:
                    break;
            }

            // The generic hit sound plays at most once per blast, and only if something was
            // damaged.
            if (isSound)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
            }

            // The object's own effect is released after the first blast in which the timer reached
            // movetime.
            EffectManager.instance.Release(_myeffecttpye, gameObject);
        }
    }

    public float GetHealValue()
    {
        // Intelligence times 30, plus 200 divided by the unit level, plus a flat 500. With
        // intelligence 10 this gives 800 plus the level term.
        float addHp = unitData.statusData.GetIntelligence() * 30.0f + 200 / unitData.statusData.unitLevel + 500.0f;
        // adddmg_per is scaled by 0.0001. A value of 1500 adds 15 percent, so a base of 1000
        // becomes 1150. The lookup needs skillId to be present in dic_skillInfo.
        return addHp + (addHp * unitData.dic_skillInfo[skillId].adddmg_per * 0.0001f);
    }
}
