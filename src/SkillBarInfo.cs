using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Per-skill effect entry. m_accumulate_count holds the stack count.
/// </summary>
public class AttrbuteInfo
{
    public int m_SkillID;//스킬 ID
    public float m_LifeTime;//스킬 지속시간
    public float m_Value;//스킬 값수치입니다.
    public int m_accumulate_count;
}


//Skill 적용시 UnitState 
//ex) 스킬 적용당시 Unit이 불상태인지

public class UnitState_Skill
{
    public bool IsSturn;
    public float IsSlowvalue; //스킬에 의한 이동속도
    public float IsSlowAttackValue;
    public bool IsDotDam;
    public bool IsDotHeal;
    public bool IsStaminabarrier;
    public int barrierHP;
    public bool IsFreeze;
    public Color RealRimColor;
}
