/*
 * Applies a table-driven state attribute to units in the skill's range, and only in battle scenes,
 * because Awake removes the component when GlobalUtil reports the world map. SetSkillInfo reads
 * the level-up table row, sets life_time, sets adjust_time to 0.5 s and picks the target tag
 * passed to SetCommonSkillData. When is_keep is false, Update applies the attribute once to every
 * collected target after adjust_time runs out. When is_keep is true, OnEnter and OnExit add and
 * remove the attribute as units cross the range, and Update strips it from the remaining targets
 * once life_time ends.
 */
using UnityEngine;
using System;

public class CommonBuff : SkillObject
{
    /// <summary>
    /// Counts down every frame. SetSkillInfo sets it to the particle duration for one-shot buffs
    /// and to status_lifeTime minus 0.1 for keep-type buffs.
    /// </summary>
    private float life_time;
    /// <summary>
    /// Delay before the one-shot application in Update. SetSkillInfo sets it to 0.5.
    /// </summary>
    private float adjust_time;
    /// <summary>
    /// Makes the end-of-life removal run only once. SetSkillInfo resets it so a reused object can
    /// expire again.
    /// </summary>
    private bool is_removed = false;

    // 항상 남아 있는 스킬 타입
    public Boolean is_keep = false;

    /// <summary>
    /// 이 스킬을 사용하여 plaplay 이펙트를 플레이 할 시.
    /// 이펙트들 이름이 "plaplay~" 이런 식이라 해당 이펙트만 공용으로 사용하므로 만들때 prefab명 맨 앞부분 추가필요
    /// ex) plaplay_Load_Start, plaplay_Aura01
    /// </summary>
    public EffectType _myeffecttpye = EffectType.NONE;


    public CommonBuff()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // Destroy(this) removes only this component, not the GameObject it sits on.
        if(GlobalUtil.GetCheckWorldmap() == true)
        {
            Destroy(this);
            return;
        }
    }   // func : Awake

    protected override void Update()
    {
        // Both timers keep counting down on the world map, because they are decremented before the
        // early return.
        life_time   -= Time.deltaTime;
        adjust_time -= Time.deltaTime;

        if(GlobalUtil.GetCheckWorldmap() == true)
            return;

        // Example: after SetSkillInfo sets adjust_time to 0.5, this block runs on the first frame
        // that is about half a second later.
        if (adjust_time <= 0)
        {
            if (is_keep == false)
            {
                for (int i = 0; i < lst_targets.Count; ++i)
                {
                    // Targets tagged "gadget", in any letter case, never receive the attribute.
                    if (lst_targets[i].tag.ToLower().CompareTo("gadget") == 0)
                        continue;

                    GameObject target_object = null;

                    // The UnitData may sit on the collider's own object or on its parent. The
                    // parent is checked only when the object has none, and targets with neither
                    // are skipped.
                    if (lst_targets[i].GetComponent<UnitData>() != null)
                        target_object = lst_targets[i];
                    else if (lst_targets[i].transform.parent.GetComponent<UnitData>() != null)
                        target_object = lst_targets[i].transform.parent.gameObject;

                    if (table_data_skill_level_up != null && target_object != null)
                    {
                        // This path passes the table's status_lifeTime, so a one-shot attribute
                        // expires on its own, with no removal step here.
                        target_object.GetComponent<UnitData>().AddStateAttribute(unitData,
                            table_data_skill_level_up.reference_id,
                            table_data_skill_level_up.status_id,
                            table_data_skill_level_up.status_lifeTime,
                            table_data_skill_level_up.status_value);
                    }
                }
            }

            // Pushes the timer far ahead so the application does not repeat. Only a new
            // SetSkillInfo call, which resets the timer to 0.5, re-arms it.
            adjust_time = 9999f;
        }

        // Only keep-type buffs remove their attributes here. Their OnEnter passes a long lifetime,
        // so they need this final pass to end.
        if(is_keep == true && life_time <= 0f && is_removed == false)
        {
            is_removed = true;
            {
                for (int i = 0; i < lst_targets.Count; ++i)
                {
                    GameObject target_object = null;

                    if (lst_targets[i].GetComponent<UnitData>() != null)
                        target_object = lst_targets[i];
                    else if (lst_targets[i].transform.parent.GetComponent<UnitData>() != null)
                        target_object = lst_targets[i].transform.parent.gameObject;

                    if (table_data_skill_level_up != null && target_object != null)
                    {
                        if(target_object.GetComponent<UnitData>().unitType == UnitDataType.MONSTER)
                        {
                            // Dead monsters are left as they are, and no removal call is made for
                            // them.
                            if(target_object.GetComponent<MonsterController>().IsDie == true)
                            {
                                continue;
                            }
                        }

                        target_object.GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);
                    }
                }

                // The shared effect is returned to EffectManager only when an effect type was
                // assigned.
                if(_myeffecttpye != EffectType.NONE)
                    EffectManager.instance.Release(_myeffecttpye, gameObject);
            }
        }
    }   // func : Update

    /// <summary>
    /// Passes 999 as the lifetime, so the attribute stays until OnExit or the end-of-life pass in
    /// Update deletes it.
    /// </summary>
    public override void OnEnter(GameObject object_)
    {
        // 일회성 스킬은 OnEnter 무시
        if (is_keep == false)
            return;

        if (life_time <= 0f)
            return;

        if (GlobalUtil.GetCheckWorldmap() == true)
            return;

        GameObject target_object = null;

        if (object_.GetComponent<UnitData>() != null)
            target_object = object_;
        else if (object_.transform.parent.GetComponent<UnitData>() != null)
            target_object = object_.transform.parent.gameObject;

        if (table_data_skill_level_up != null && target_object != null)
        {
            target_object.GetComponent<UnitData>().AddStateAttribute(unitData,
                table_data_skill_level_up.reference_id,
                table_data_skill_level_up.status_id,
                999f,
                table_data_skill_level_up.status_value);
        }
    }   // func : OnEnter

    public override void OnExit(GameObject object_)
    {
        // 일회성 스킬은 OnOut 무시
        if (is_keep == false)
            return;

        // Once life_time has run out this does nothing, because Update's final pass removes the
        // attribute from everyone still listed.
        if (life_time <= 0f)
            return;

        if (GlobalUtil.GetCheckWorldmap() == true)
            return;

        GameObject target_object = null;

        if (object_.GetComponent<UnitData>() != null)
            target_object = object_;
        else if (object_.transform.parent.GetComponent<UnitData>() != null)
            target_object = object_.transform.parent.gameObject;

        if (table_data_skill_level_up != null && target_object != null)
        {
            target_object.GetComponent<UnitData>().DelStateAttribute(table_data_skill_level_up.status_id);
        }
    }   // func : OnExit

    public override void SetSkillInfo(int skill_id_)
    {
        // base.SetSkillInfo fills table_data_skill_level_up. Without that row, no timer or range
        // is set.
        base.SetSkillInfo(skill_id_);

        if (table_data_skill_level_up != null)
        {
            if (is_keep == false)
            {
                life_time = GlobalUtil.GetParticleSystemDuration(gameObject);
            }
            else
            {
                // Example: status_lifeTime 5 gives life_time 4.9, so the end-of-life removal runs
                // a tenth of a second before the table duration.
                life_time = table_data_skill_level_up.status_lifeTime - 0.1f;
            }
            is_removed = false;
            
            adjust_time = 0.5f;

            // apply_target 2 flips the caster's side: a caster tag of "player" gives "enemy" and
            // vice versa, compared in lower case. A caster tag that is neither leaves "Player".
            // Target 3 copies the caster's tag, target 4 gives "all", and any other value keeps
            // "Player".
            string tag_ = "Player";
            if (table_data_skill_level_up.apply_target == 2) // 상대 진영
            {
                // 공포 스킬때처럼 나한테 거는 RANGE_TYPE 스킬 만들시 Player, Enemy 외 진영도 추가 필요
                if ((unitData.tag.ToLower() == "player"))
                    tag_ = "enemy";
                else if ((unitData.tag.ToLower() == "enemy"))
                    tag_ = "player";
            }
            else if (table_data_skill_level_up.apply_target == 3) // 아군 진영
            {
                tag_ = unitData.tag;
            }
            else if (table_data_skill_level_up.apply_target == 4) // 양쪽 진영
            {
                tag_ = "all";
            }
            SetCommonSkillData(table_data_skill_level_up.range, tag_);
        }
    }   // func : SetSkillInfo
}   // class : CommonBuff
