/*
 * Sword skill state for skill 3101. It plays the SkillB clip and returns to IDLE when the clip
 * ends, while animation events spawn the skill effect at the sword hand and aim its SkillObject
 * along the character's facing. The controller is cached as a PC_WarriorController in Start, so
 * the effect events depend on Start having run and on the unit being of that type.
 */
using UnityEngine;

public class PC_State_Skill_TyphoonShot : PC_AbstractState
{
    private PC_WarriorController warriorCon;

    /// <summary>
    /// Set on deactivation. SkillBEffectStart returns early when it is set, and does nothing
    /// further otherwise.
    /// </summary>
    private bool isSkillCancle;

    private int m_skillid = 3101;

    public PC_State_Skill_TyphoonShot()
        : base()
    {

    }

    public override void Start()
    {
        warriorCon = stateMgr.unit as PC_WarriorController;
    }

    public override void ActivateState()
    {
        animator.SetInteger(hashData.paramMainState, (int)stateMgr.state);

        isSkillCancle = false;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        isSkillCancle = true;
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);

        if (animationState.IsName("SkillB") && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    /// <summary>
    /// Animation Event.
    /// </summary>
    public void SkillBEffectStart()
    {
        if (isSkillCancle == true)
        {
            return;
        }
    }

    /// <summary>
    /// Animation Event.
    /// </summary>
    public void SkillBEffectEnd()
    {
        // Fetches the skill's prefab at index 1. A null result skips activation entirely.
        GameObject EffTemp = unitData.FetchPrefab(m_skillid, 1);

        if (null != EffTemp)
        {
            unitData.SetActiveSkill(m_skillid, warriorCon.SwordHandT.position, Quaternion.identity, true, true);
            SkillObject skillObject = EffTemp.GetComponent<SkillObject>();
            skillObject.Activate(unitData);
            skillObject.SetData(this.transform.forward);
        }
    }

    /// <summary>
    /// Variant event that activates the SkillObject on child fxChildIndex of the fetched effect
    /// instead of on its root. That child must exist and carry a SkillObject.
    /// </summary>
    public void SkillEffectEnd_TyphoonShot(int fxChildIndex)
    {
        GameObject EffTemp = unitData.FetchPrefab(m_skillid, 1);

        if (null != EffTemp)
        {

            unitData.SetActiveSkill(m_skillid, warriorCon.SwordHandT.position, Quaternion.identity, true, true);
            GameObject child = EffTemp.transform.GetChild(fxChildIndex).gameObject;

            SkillObject skillObject = child.GetComponent<SkillObject>();

            skillObject.Activate(unitData);
            skillObject.SetData(this.transform.forward);
        }
    }



    #region AI
    public override void AI_ActivateState()
    {
        animator.SetInteger(hashData.paramMainState, (int)stateMgr.state);

        isSkillCancle = false;
    }

    public override void AI_DeactivateState()
    {
        base.AI_DeactivateState();

        isSkillCancle = true;
    }

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);

        if (animationState.IsName("SkillB") && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }
    #endregion
}
