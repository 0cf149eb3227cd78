/*
 * Plays a volley effect that hits every non-dead target in lst_targets attack_count times, at
 * evenly spaced moments over the particle system's duration. When the time runs out it releases
 * itself and, off the world map, turns off the owner's life rune for this skill. Fire sets up the
 * timing, and Update spends it at most one wave per frame.
 */
using UnityEngine;

public class SupportArrow : ArcherProjectile
{
    // 애니 이벤트에 의해 세팅됨...
    // 스킬이펙트 쪽을 호출함 (이펙트에 스킬중복 스크립트 걸어서 ㄱㄱ)
    public int attack_count;
    /// <summary>
    /// Waves still to deliver; counts down from attack_count.
    /// </summary>
    private int tempcount=0;
    /// <summary>
    /// Seconds between waves.
    /// </summary>
    private float attacktime=0;
    /// <summary>
    /// Remaining life at which the first wave may land, which is 0.5 s after Fire.
    /// </summary>
    private float firstattacktime = 0f;
    public SupportArrow()
    {
      
    }

    protected override void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap())
        {
            enabled = false;
        }
    }

    public override void Fire(int _skill_grade = 0)
    {
        this.aliveTime = GlobalUtil.GetParticleSystemDuration(gameObject);
        tempcount = attack_count;
        // Example: a 2.5 s effect with attack_count 4 gives firstattacktime 2.0 and attacktime
        // 0.5, so waves land when 2.0, 1.5, 1.0 and 0.5 s remain; with attack_count 0, no wave
        // ever fires.
        firstattacktime = aliveTime-0.5f;
        attacktime = firstattacktime/ attack_count;
    }

    protected override void Update()
    {
        aliveTime -= Time.deltaTime;
        // A wave fires once the remaining time is at or below both the first-wave time and
        // attacktime times the waves left, so only one wave lands per frame even if a slow frame
        // passes several thresholds.
        if(tempcount!=0 &&aliveTime<=firstattacktime &&  attacktime*tempcount >=aliveTime)
        {
            tempcount--;
            unitData.currentUseSkillID = this.table_data_skill_info.reference_id;
            Hit_Data hit_data = new Hit_Data(unitData, this.gameObject, this.table_data_skill_info.reference_id,false);

            for (int i = 0; i < lst_targets.Count; i++)
            {
                // Dead targets are skipped; a target whose state or gadget component is missing is
                // logged and still hit, and so is a target with any other tag.
                if (lst_targets[i].tag.ToLower().CompareTo("enemy") == 0)
                {
                    MonsterStateManager stateMgr = lst_targets[i].GetComponentInParent<MonsterStateManager>();
                    if (stateMgr != null)
                    {
                        if (stateMgr.curState == E_MonsterState.DIE)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        PC_StateManager pcstateMgr = lst_targets[i].GetComponentInParent<PC_StateManager>();
                        if (pcstateMgr == null)
                        {
                            LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                        }                       
                        else
                        {
                            if (pcstateMgr.state == E_PC_State.DIE)
                            {
                                continue;
                            }
                        }
                    }
                }
                else if (lst_targets[i].tag.ToLower().CompareTo("player") == 0)
                {
                    PC_StateManager stateMgr = lst_targets[i].GetComponentInParent<PC_StateManager>();
                    if (stateMgr == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                    }
                    else
                    {
                        if (stateMgr.state == E_PC_State.DIE)
                        {
                            continue;
                        }
                    }
                }
                else if (lst_targets[i].tag.ToLower().CompareTo("gadget") == 0)
                {
                    GadgetController gadget = lst_targets[i].GetComponent<GadgetController>();
                    if (gadget == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
                    }
                    else
                    {
                        if (gadget.m_Gadgetobject.isDie)
                        {
                            continue;
                        }
                    }
                }

                if (lst_targets[i].transform.name == "BodyCollider")
                    SkillHitSend(lst_targets[i].transform.parent, hit_data);
                else
                    SkillHitSend(lst_targets[i].transform, hit_data);
            }
        }

        if (aliveTime <= 0)
        {
            this.Release();
			// The rune is cleared only outside the world map.
			if (!GlobalUtil.GetCheckWorldmap())
				ReleaseRune();
        }
    }

    private void ReleaseRune()
    {
        if (table_data_skill_info == null)
        {
            return;
        }
        
        if (unitData != null)
        {
            // Turns off the owner's rune for this skill id under the LIFE property.
            unitData.SetActiveRune(table_data_skill_info.reference_id, (int)TableDataSkillInfo.E_Skill_Property.LIFE, false);
        }
    }
}
