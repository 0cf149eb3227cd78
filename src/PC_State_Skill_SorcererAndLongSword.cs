/*
 * Defines one player-character skill state per skill tier, for a sorcerer skill set and a
 * long-sword skill set, each a subclass of PC_State_Skill_Character. In its parameterless
 * ActivateState, each class writes a fixed id into m_skillid and a per-skill E_PC_State value into
 * skillState, then defers to the base class. All four tiers of a skill (1st, 2nd, 3rd, Special)
 * share one E_PC_State value and differ only in the id. Every other override just forwards to the
 * base, except the 2nd, 3rd and Special tiers of Oneswordcut. Their per-frame UpdateCustom also
 * sends movement input through con during the early part of the matching animation.
 */
using UnityEngine;

/// <summary>
/// Tier 1 of the sorcerer heal skill: id 3501, under SKILL_SORCERER_HEAL. Tiers 2, 3 and Special
/// share that value and use ids 3502, 3503 and 3516.
/// </summary>
public class PC_State_Skill_Sorcerer_Heal_1 : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_Heal_1()
    {
    }

    /// <summary>
    /// The id and state are assigned before base.ActivateState is called, so they are already set
    /// when the base runs. Reversing the order would let any use the base makes of them see the
    /// values from an earlier activation.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3501;
        skillState = E_PC_State.SKILL_SORCERER_HEAL;
        base.ActivateState();
    }

    /// <summary>
    /// This overload assigns neither m_skillid nor skillState itself. The caller's skillId goes
    /// straight to the base, so the fixed 3501 applies only when the parameterless overload is
    /// used.
    /// </summary>
    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }


    /// <summary>
    /// Adds no teardown of its own; the base undoes whatever activation set up.
    /// </summary>
    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    /// <summary>
    /// The per-frame hook only runs the base update; no movement input is sent from this tier.
    /// </summary>
    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }
}
/// <summary>
/// Tier 2 of the sorcerer heal skill, id 3502. It shares SKILL_SORCERER_HEAL with the other heal
/// tiers, so only m_skillid distinguishes it.
/// </summary>
public class PC_State_Skill_Sorcerer_Heal_2 : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_Heal_2()
    {
    }

    /// <summary>
    /// Same order as tier 1: id and state first, then the base activation.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3502;
        skillState = E_PC_State.SKILL_SORCERER_HEAL;
        base.ActivateState();
    }

    /// <summary>
    /// Passes the given id through untouched; nothing here overrides it with 3502.
    /// </summary>
    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }
    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }
}

/// <summary>
/// Tier 3 of the sorcerer heal skill, id 3503. It completes the consecutive run 3501 to 3503.
/// </summary>
public class PC_State_Skill_Sorcerer_Heal_3 : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_Heal_3()
    {
    }

    /// <summary>
    /// Fields are set before the base call, as in every parameterless ActivateState here.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3503;
        skillState = E_PC_State.SKILL_SORCERER_HEAL;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }
    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

/// <summary>
/// Special tier of the sorcerer heal skill. Its id, 3516, sits after all fifteen regular sorcerer
/// ids, 3501 to 3515, rather than next to 3503.
/// </summary>
public class PC_State_Skill_Sorcerer_Heal_Special : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_Heal_Special()
    {
    }

    /// <summary>
    /// For heal, the Special id 3516 is fifteen above the 1st-tier id 3501.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3516;
        skillState = E_PC_State.SKILL_SORCERER_HEAL;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

/// <summary>
/// Tier 1 of the sorcerer ice-fog skill, id 3507, under SKILL_SORCERER_ICEFOG. Tiers 2, 3 and
/// Special use 3508, 3509 and 3518.
/// </summary>
public class PC_State_Skill_Sorcerer_IceFog_1st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_IceFog_1st()
    {
    }

    /// <summary>
    /// Writes 3507 and the ice-fog state, then activates through the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3507;
        skillState = E_PC_State.SKILL_SORCERER_ICEFOG;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }
}

/// <summary>
/// Tier 2 of the ice-fog skill, id 3508.
/// </summary>
public class PC_State_Skill_Sorcerer_IceFog_2st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_IceFog_2st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3508;
        skillState = E_PC_State.SKILL_SORCERER_ICEFOG;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

/// <summary>
/// Tier 3 of the ice-fog skill, id 3509.
/// </summary>
public class PC_State_Skill_Sorcerer_IceFog_3st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_IceFog_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3509;
        skillState = E_PC_State.SKILL_SORCERER_ICEFOG;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

/// <summary>
/// Special tier of the ice-fog skill, id 3518. It comes after the increase-power Special id 3517,
/// even though the ice-fog regular ids come after the increase-power ones.
/// </summary>
public class PC_State_Skill_Sorcerer_IceFog_Special : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_IceFog_Special()
    {
    }

    /// <summary>
    /// Same activation pattern as the other Special tiers; only the id and state value differ.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3518;
        skillState = E_PC_State.SKILL_SORCERER_ICEFOG;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

/// <summary>
/// Tier 1 of the sorcerer increase-power skill, id 3504, under SKILL_SORCERER_INCREASEPOWER. Its
/// regular ids 3504 to 3506 fall between heal and ice fog, and its Special id is 3517.
/// </summary>
public class PC_State_Skill_Sorcerer_IncreasePower_1st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_IncreasePower_1st()
    {
    }

    /// <summary>
    /// The fields are written before base.ActivateState so the base call happens with them in
    /// place.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3504;
        skillState = E_PC_State.SKILL_SORCERER_INCREASEPOWER;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_IncreasePower_2st : PC_State_Skill_Character
{
    /// <summary>
    /// Tier 2 of the increase-power skill, id 3505.
    /// </summary>
    public PC_State_Skill_Sorcerer_IncreasePower_2st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3505;
        skillState = E_PC_State.SKILL_SORCERER_INCREASEPOWER;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_IncreasePower_3st : PC_State_Skill_Character
{
    /// <summary>
    /// Tier 3 of the increase-power skill, id 3506.
    /// </summary>
    public PC_State_Skill_Sorcerer_IncreasePower_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3506;
        skillState = E_PC_State.SKILL_SORCERER_INCREASEPOWER;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_IncreasePower_Special : PC_State_Skill_Character
{
    /// <summary>
    /// Special tier of the increase-power skill, id 3517.
    /// </summary>
    public PC_State_Skill_Sorcerer_IncreasePower_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3517;
        skillState = E_PC_State.SKILL_SORCERER_INCREASEPOWER;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_Judgment_1st : PC_State_Skill_Character
{
    /// <summary>
    /// Tier 1 of the sorcerer judgment skill, id 3513, under SKILL_SORCERER_JUDGMENT. Its tiers 2
    /// and 3 use 3514 and 3515, the last of the regular sorcerer ids.
    /// </summary>
    public PC_State_Skill_Sorcerer_Judgment_1st()
    {
    }

    /// <summary>
    /// Sets 3513 and the judgment state, then activates through the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3513;
        skillState = E_PC_State.SKILL_SORCERER_JUDGMENT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 2 of the judgment skill, id 3514.
/// </summary>
public class PC_State_Skill_Sorcerer_Judgment_2st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_Judgment_2st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3514;
        skillState = E_PC_State.SKILL_SORCERER_JUDGMENT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_Judgment_3st : PC_State_Skill_Character
{
    /// <summary>
    /// Tier 3 of the judgment skill, id 3515.
    /// </summary>
    public PC_State_Skill_Sorcerer_Judgment_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3515;
        skillState = E_PC_State.SKILL_SORCERER_JUDGMENT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_Judgment_Special : PC_State_Skill_Character
{
    /// <summary>
    /// Special tier of the judgment skill. Its id, 3520, is the highest sorcerer id in this set.
    /// </summary>
    public PC_State_Skill_Sorcerer_Judgment_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3520;
        skillState = E_PC_State.SKILL_SORCERER_JUDGMENT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }
}

/// <summary>
/// Tier 1 of the sorcerer returned-soul skill, id 3510, under SKILL_SORCERER_RETURNEDSOUL. Tiers 2,
/// 3 and Special use 3511, 3512 and 3519.
/// </summary>
public class PC_State_Skill_Sorcerer_ReturnedSoul_1st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_ReturnedSoul_1st()
    {
    }

    /// <summary>
    /// Sets 3510 and the returned-soul state, then activates through the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3510;
        skillState = E_PC_State.SKILL_SORCERER_RETURNEDSOUL;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_ReturnedSoul_2st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_ReturnedSoul_2st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3511;
        skillState = E_PC_State.SKILL_SORCERER_RETURNEDSOUL;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_ReturnedSoul_3st : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_ReturnedSoul_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3512;
        skillState = E_PC_State.SKILL_SORCERER_RETURNEDSOUL;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}public class PC_State_Skill_Sorcerer_ReturnedSoul_Special : PC_State_Skill_Character
{
    public PC_State_Skill_Sorcerer_ReturnedSoul_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3519;
        skillState = E_PC_State.SKILL_SORCERER_RETURNEDSOUL;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

//블러드 로스트
public class PC_State_Skill_BloodLust_1st : PC_State_Skill_Character
{
    public PC_State_Skill_BloodLust_1st()
    {
    }

    /// <summary>
    /// Writes 3118 and the blood-lust state, then activates through the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3118;
        skillState = E_PC_State.SKILL_BLOODLUST;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 2 of the blood-lust skill, id 3119.
/// </summary>
public class PC_State_Skill_BloodLust_2nd : PC_State_Skill_Character
{
    public PC_State_Skill_BloodLust_2nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3119;
        skillState = E_PC_State.SKILL_BLOODLUST;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 3 of the blood-lust skill, id 3120, the last of the regular long-sword ids.
/// </summary>
public class PC_State_Skill_BloodLust_3nd : PC_State_Skill_Character
{
    public PC_State_Skill_BloodLust_3nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3120;
        skillState = E_PC_State.SKILL_BLOODLUST;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Special tier of the blood-lust skill. Its id, 3125, is the highest long-sword id in this set.
/// </summary>
public class PC_State_Skill_BloodLust_Special : PC_State_Skill_Character
{
    public PC_State_Skill_BloodLust_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3125;
        skillState = E_PC_State.SKILL_BLOODLUST;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

//일도양단
public class PC_State_Skill_Hundredlongcut_1st : PC_State_Skill_Character
{
    public PC_State_Skill_Hundredlongcut_1st()
    {
    }

    /// <summary>
    /// Sets 3106 and the skill state before the base activation.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3106;
        skillState = E_PC_State.SKILL_HUNDREDLONGCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 2 of the hundred-long-cut skill, id 3107.
/// </summary>
public class PC_State_Skill_Hundredlongcut_2nd : PC_State_Skill_Character
{
    public PC_State_Skill_Hundredlongcut_2nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3107;
        skillState = E_PC_State.SKILL_HUNDREDLONGCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 3 of the hundred-long-cut skill, id 3108.
/// </summary>
public class PC_State_Skill_Hundredlongcut_3st : PC_State_Skill_Character
{
    public PC_State_Skill_Hundredlongcut_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3108;
        skillState = E_PC_State.SKILL_HUNDREDLONGCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Special tier of the hundred-long-cut skill, id 3121, the first of the long-sword Special ids,
/// 3121 to 3125.
/// </summary>
public class PC_State_Skill_Hundredlongcut_Special : PC_State_Skill_Character
{
    public PC_State_Skill_Hundredlongcut_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3121;
        skillState = E_PC_State.SKILL_HUNDREDLONGCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

//일섬
public class PC_State_Skill_Oneswordcut_1st : PC_State_Skill_Character
{
    public PC_State_Skill_Oneswordcut_1st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3109;
        skillState = E_PC_State.SKILL_ONESWORDCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    /// <summary>
    /// Only the base update runs, so this tier has no animation-timed movement.
    /// </summary>
    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 2 of the one-sword-cut skill, id 3110. Its update drives character movement during the
/// first 40 percent of the skill's animation.
/// </summary>
public class PC_State_Skill_Oneswordcut_2nd : PC_State_Skill_Character
{
    public PC_State_Skill_Oneswordcut_2nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3110;
        skillState = E_PC_State.SKILL_ONESWORDCUT;
        base.ActivateState();
      
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    /// <summary>
    /// Runs the base update first, then adds movement input when the animation checks below pass.
    /// </summary>
    public override void UpdateCustom()
    {
        base.UpdateCustom();
        // Only layer 0, the animator's base layer, is inspected; other layers never affect the
        // check.
        AnimatorStateInfo st = animator.GetCurrentAnimatorStateInfo(0);

        // Movement is sent only while layer 0 reports the state named by stateName. While it still
        // reports any other state, such as the previous one during a transition, nothing is sent.
        if (st.IsName(stateName))
        {
            
            // normalizedTime is the played fraction of the clip. For a 1.2 s clip, 0.36 s in gives
            // 0.3 and moves, and 0.6 s in gives 0.5 and does not. This tier stops at 0.4, earlier
            // than the 3rd and Special tiers, which stop at 0.5.
            if (st.normalizedTime <= 0.4f)
            {
                // Called on every frame that passes both checks, always with the same fixed
                // arguments, rather than once per activation.
                con.CharMoveInput(0.5f, 2);

            }
        }
    }
}
/// <summary>
/// Tier 3 of the one-sword-cut skill, id 3111. It moves the character for the first half of the
/// animation.
/// </summary>
public class PC_State_Skill_Oneswordcut_3st : PC_State_Skill_Character
{
    public PC_State_Skill_Oneswordcut_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3111;
        skillState = E_PC_State.SKILL_ONESWORDCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    /// <summary>
    /// Same structure as tier 2, with a longer window.
    /// </summary>
    public override void UpdateCustom()
    {
        base.UpdateCustom();
        // Reads layer 0 afresh each frame, so the time check below always uses the current frame's
        // value.
        AnimatorStateInfo st = animator.GetCurrentAnimatorStateInfo(0);

        if (st.IsName(stateName))
        {
            
            // With a 0.5 limit, a 1.2 s clip moves the character up to 0.6 s in. A looping clip
            // would report 1.0 or more after its first pass and get no further movement.
            if (st.normalizedTime <= 0.5f)
            {
                // Same fixed arguments as tier 2, repeated on each qualifying frame.
                con.CharMoveInput(0.5f, 2);

            }
        }
    }

}
/// <summary>
/// Special tier of the one-sword-cut skill, id 3122. Its movement window matches tier 3 at 0.5.
/// </summary>
public class PC_State_Skill_Oneswordcut_Special : PC_State_Skill_Character
{
    public PC_State_Skill_Oneswordcut_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3122;
        skillState = E_PC_State.SKILL_ONESWORDCUT;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    /// <summary>
    /// The base update runs before the state lookup, as in the other one-sword-cut tiers.
    /// </summary>
    public override void UpdateCustom()
    {
        base.UpdateCustom();

        AnimatorStateInfo st = animator.GetCurrentAnimatorStateInfo(0);
        // The name check keeps movement from starting until layer 0 is in the skill's own state.
        if (st.IsName(stateName))
        {
            // At exactly 0.5 the character still moves, because the comparison is inclusive.
            if (st.normalizedTime <= 0.5f)
            {
                con.CharMoveInput(0.5f, 2);

            }
        }
    }

}

//회오리돌풍
public class PC_State_Skill_SpiritTornado_1st : PC_State_Skill_Character
{
    public PC_State_Skill_SpiritTornado_1st()
    {
    }

    /// <summary>
    /// Sets 3115 and the tornado state, then activates through the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3115;
        skillState = E_PC_State.SKILL_SPIRITTORNADO;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 2 of the spirit-tornado skill, id 3116.
/// </summary>
public class PC_State_Skill_SpiritTornado_2nd : PC_State_Skill_Character
{
    public PC_State_Skill_SpiritTornado_2nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3116;
        skillState = E_PC_State.SKILL_SPIRITTORNADO;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }
}
/// <summary>
/// Tier 3 of the spirit-tornado skill, id 3117.
/// </summary>
public class PC_State_Skill_SpiritTornado_3nd : PC_State_Skill_Character
{
    public PC_State_Skill_SpiritTornado_3nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3117;
        skillState = E_PC_State.SKILL_SPIRITTORNADO;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Special tier of the spirit-tornado skill, id 3124.
/// </summary>
public class PC_State_Skill_SpiritTornado_Special : PC_State_Skill_Character
{
    public PC_State_Skill_SpiritTornado_Special()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3124;
        skillState = E_PC_State.SKILL_SPIRITTORNADO;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}

//흔들리는 몸짓
public class PC_State_Skill_SwayingAttack_1st : PC_State_Skill_Character
{
    public PC_State_Skill_SwayingAttack_1st()
    {
    }

    /// <summary>
    /// Sets 3112 and the swaying-attack state, then activates through the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3112;
        skillState = E_PC_State.SKILL_SWAYINGATTACK;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 2 of the swaying-attack skill, id 3113.
/// </summary>
public class PC_State_Skill_SwayingAttack_2nd : PC_State_Skill_Character
{
    public PC_State_Skill_SwayingAttack_2nd()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3113;
        skillState = E_PC_State.SKILL_SWAYINGATTACK;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Tier 3 of the swaying-attack skill, id 3114.
/// </summary>
public class PC_State_Skill_SwayingAttack_3st : PC_State_Skill_Character
{
    public PC_State_Skill_SwayingAttack_3st()
    {
    }

    public override void ActivateState()
    {
        m_skillid = 3114;
        skillState = E_PC_State.SKILL_SWAYINGATTACK;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
/// <summary>
/// Special tier of the swaying-attack skill, id 3123.
/// </summary>
public class PC_State_Skill_SwayingAttack_Special : PC_State_Skill_Character
{
    public PC_State_Skill_SwayingAttack_Special()
    {
    }

    /// <summary>
    /// The same set-then-activate order as every other tier. Changing only the id here changes
    /// which tier this state reports to the base.
    /// </summary>
    public override void ActivateState()
    {
        m_skillid = 3123;
        skillState = E_PC_State.SKILL_SWAYINGATTACK;
        base.ActivateState();
    }

    public override void ActivateState(int skillId)
    {
        base.ActivateState(skillId);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();
    }

}
