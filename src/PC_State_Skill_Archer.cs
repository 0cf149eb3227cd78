/*
 * Defines the archer's skill states as thin subclasses of PC_State_Skill_Character. Each
 * parameterless ActivateState stores its skill id in m_skillid and its family's state in
 * skillState before calling the base. So the tiers of one family, such as the ExplosionArrow tiers
 * and their special one, share a state and differ only by id. The other overrides forward to the
 * base, apart from the few that set something first. The catapult family adds a shared base that
 * counts live catapults, keeps a grade, and clears and restores the skill button's isCool flag
 * with a 10-second timer that a second cast ends early.
 */
using UnityEngine;

//아처 스킬 360 연사 1차
public class PC_State_Skill_Archer_ExplosionArrow_1st : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		// Both fields are assigned before base.ActivateState, so they are already set when the
		// base activation runs.
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_EXPLOSIONARROW;
		skillState = E_PC_State.SKILL_ARCHER_EXPLOSIONARROW;
		base.ActivateState();
	}
	/// <summary>
	/// The id overload sets neither field and just passes the given id to the base.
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

//아처 스킬 360 연사 2차
public class PC_State_Skill_Archer_ExplosionArrow_2nd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_EXPLOSIONARROW2;
		// Every ExplosionArrow tier uses the same skillState; only m_skillid tells them apart.
		skillState = E_PC_State.SKILL_ARCHER_EXPLOSIONARROW;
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

//아처 스킬 360 연사 3차
public class PC_State_Skill_Archer_ExplosionArrow_3rd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_EXPLOSIONARROW3;
		skillState = E_PC_State.SKILL_ARCHER_EXPLOSIONARROW;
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

//아처 스킬 360 연사 특수
public class PC_State_Skill_Archer_ExplosionArrow_Special : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = 3417;
		// The special tier reuses the family's skillState as well.
		skillState = E_PC_State.SKILL_ARCHER_EXPLOSIONARROW;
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

//아처 스킬 전방위관통 1차
public class PC_State_Skill_Archer_ChainArrow_1st : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CHAINARROW;
		// ChainArrow tiers likewise share SKILL_ARCHER_CHAINARROW.
		skillState = E_PC_State.SKILL_ARCHER_CHAINARROW;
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

//아처 스킬 전방위관통 2차
public class PC_State_Skill_Archer_ChainArrow_2nd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CHAINARROW2;
		skillState = E_PC_State.SKILL_ARCHER_CHAINARROW;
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

//아처 스킬 전방위관통 3차
public class PC_State_Skill_Archer_ChainArrow_3rd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CHAINARROW3;
		skillState = E_PC_State.SKILL_ARCHER_CHAINARROW;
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

//아처 스킬 전방위관통 특수
public class PC_State_Skill_Archer_ChainArrow_Special : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = 3419;
		skillState = E_PC_State.SKILL_ARCHER_CHAINARROW;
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

//아처 스킬 비사의비 1차
public class PC_State_Skill_Archer_ArrowRain_2nd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_ARROWRAIN2;
		// The ArrowRain tiers here start at ARROWRAIN2, and all of them share
		// SKILL_ARCHER_ARROWRAIN.
		skillState = E_PC_State.SKILL_ARCHER_ARROWRAIN;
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

//아처 스킬 비사의비 2차
public class PC_State_Skill_Archer_ArrowRain_3rd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_ARROWRAIN3;
		skillState = E_PC_State.SKILL_ARCHER_ARROWRAIN;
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

//아처 스킬 화염 비사의비
public class PC_State_Skill_Archer_ArrowRain_Special : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_ARROWRAIN_SPECIAL;
		// The special tier has its own id but the same ArrowRain state.
		skillState = E_PC_State.SKILL_ARCHER_ARROWRAIN;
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

//아처 스킬 도약탄 1차
public class PC_State_Skill_Archer_SupportingFire_1st : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_SUPPORTINGFIRE;
		// All four SupportingFire classes share SKILL_ARCHER_SUPPORTINGFIRE.
		skillState = E_PC_State.SKILL_ARCHER_SUPPORTINGFIRE;
		base.ActivateState();
	}
	public override void ActivateState(int skillId)
	{
		// Only this tier clears CommonMethod._temp_occupation_position, and only on the id path,
		// before the base activation runs.
		CommonMethod._temp_occupation_position.Clear ();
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

//아처 스킬 도약탄 2차
public class PC_State_Skill_Archer_SupportingFire_2nd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_SUPPORTINGFIRE2;
		skillState = E_PC_State.SKILL_ARCHER_SUPPORTINGFIRE;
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

//아처 스킬 도약탄 3차
public class PC_State_Skill_Archer_SupportingFire_3rd : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_SUPPORTINGFIRE3;
		skillState = E_PC_State.SKILL_ARCHER_SUPPORTINGFIRE;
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

//아처 스킬 빙결속사
public class PC_State_Skill_Archer_SupportingFire_Special : PC_State_Skill_Character
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL;
		skillState = E_PC_State.SKILL_ARCHER_SUPPORTINGFIRE;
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

//아처 스킬 공성병기 소환
public class PC_State_Skill_Archer_Catapult_Base : PC_State_Skill_Character
{
	/// <summary>
	/// 1 while the 10-second InitCool timer is pending after a first cast, 0 otherwise.
	/// </summary>
	private int count = 0;
	/// <summary>
	/// Raised on each activation outside the world map and lowered by ReleaseCatapult, which keeps
	/// it from going below 0.
	/// </summary>
	private int alive_cnt = 0; //살아있는 카타펄트 숫자
	/// <summary>
	/// Grades below 3 take part in the isCool timer; a grade-3 instance never raises count, so it
	/// takes neither branch.
	/// </summary>
	protected int skill_grade = 1; //1=일반,2=2차,3=특수

	/// <summary>
	/// Runs after the subclass has assigned m_skillid, skillState and skill_grade.
	/// </summary>
	public override void ActivateState()
	{
		base.ActivateState();

		// SetBtnNum runs before skill_btn_num is used to index con.isCool.
		SetBtnNum();

		if(!GlobalUtil.GetCheckWorldmap())
			alive_cnt++;

		// Trace for grade 1 or 2: a cast at 0 s clears isCool, sets count to 1 and schedules
		// InitCool for 10 s. A recast at 4 s takes the next branch, restoring isCool and count at
		// once and cancelling the timer. With no recast, InitCool does the same at 10 s.
		if(count == 0 && skill_grade < 3)
		{
			con.isCool[skill_btn_num] = false;

			count++;

			Invoke("InitCool", 10);
		}
		else if(count == 1)
		{
			InitCool();
			// Cancelling after the direct call stops the pending InitCool invocation from firing
			// later.
			CancelInvoke("InitCool");
		}
	}

	void InitCool()
	{
		// Restores the button flag and lets the next cast take the first branch again.
		con.isCool[skill_btn_num] = true;

		count = 0;
	}

	/// <summary>
	/// Same logic as the parameterless overload. Only the grade 3 subclass overloads of this method
	/// set skill_grade; otherwise it keeps its last value (1 before any other assignment).
	/// </summary>
	public override void ActivateState(int skillId)
	{
		base.ActivateState (skillId);

		SetBtnNum();
	
		if(!GlobalUtil.GetCheckWorldmap())
			alive_cnt++;

		if(count == 0 && skill_grade < 3)
		{
			con.isCool[skill_btn_num] = false;

			count++;

			Invoke("InitCool", 10);
		}
		else if(count == 1)
		{
			InitCool();
			CancelInvoke("InitCool");
		}
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
	}

	public override void UpdateCustom()
	{
		base.UpdateCustom();
	}

	/// <summary>
	/// Returns the live count after one release: 2 gives 1, and 0 stays 0. A negative count is
	/// reset to 0 rather than lowered.
	/// </summary>
	public int ReleaseCatapult()
	{
		if(alive_cnt > 0)
		{
			alive_cnt--;
		}
		else if(alive_cnt < 0)
		{
			alive_cnt = 0;
		}

		return alive_cnt;
	}
}

//아처 스킬 공성병기 소환1차
public class PC_State_Skill_Archer_Catapult_1st : PC_State_Skill_Archer_Catapult_Base
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CATAPULT;
		skillState = E_PC_State.SKILL_ARCHER_CATAPULT;
		// Grade is set before base.ActivateState, because the catapult base's cooldown branch
		// reads it.
		skill_grade = 1;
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

//아처 스킬 공성병기 소환2차
public class PC_State_Skill_Archer_Catapult_2nd : PC_State_Skill_Archer_Catapult_Base
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CATAPULT2;
		skillState = E_PC_State.SKILL_ARCHER_CATAPULT;
		// In the cooldown logic grade 2 acts like grade 1; only being below 3 matters there.
		skill_grade = 2;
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

//아처 스킬 공성병기 소환3차
public class PC_State_Skill_Archer_Catapult_3rd : PC_State_Skill_Archer_Catapult_Base
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CATAPULT3;
		skillState = E_PC_State.SKILL_ARCHER_CATAPULT;
		// Grade 3 skips the isCool timer; the id overload sets it too, so that path skips the
		// timer as well.
		skill_grade = 3;
		base.ActivateState();
	}
	public override void ActivateState(int skillId)
	{
		skill_grade = 3;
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

//아처 스킬 기간틱캐터펄트
public class PC_State_Skill_Archer_Catapult_Special : PC_State_Skill_Archer_Catapult_Base
{
	public override void ActivateState()
	{
		m_skillid = (int)E_PC_SKILL_ID.SKILL_ARCHER_CATAPULT_SPECIAL;
		skillState = E_PC_State.SKILL_ARCHER_CATAPULT;
		// The special tier also uses grade 3, so the catapult base never starts the isCool timer
		// for it.
		skill_grade = 3;
		base.ActivateState();
	}
	public override void ActivateState(int skillId)
	{
		skill_grade = 3;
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
