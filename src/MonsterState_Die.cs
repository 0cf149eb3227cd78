/*
 * Death state that picks a die animation, enables the burn-dissolve keyword on the first material
 * and calls the controller's Die. Each frame it raises the material's _DestroyValue from 0.4 by
 * 0.25 per second. A SkillToDie unit with no HP skips the animation, the keyword and the animator
 * speed reset, and its _DestroyValue jumps straight to 1.
 */
using System;
using UnityEngine;

public class MonsterState_Die : MonsterState_Abstract
{
	private float f_DieShaderTime;

	private bool ShaderOff;

	public bool _isdietype;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		this.f_DieShaderTime = 0.4f;
		MonsterController monster = base.gameObject.GetComponent<MonsterController>();
		if (monster.SkillToDie() && this.unitData.hp <= 0)
		{
			this.ShaderOff = true;
			this.controller.Die(this._isdietype);
			return;
		}
		this.stateMgr.unit.animator.speed = 1f;
		int dieMotion;
		// Units holding attribute 10006 or 10003 always use die motion 8. Other units use 9 with a
		// 70% chance (rolls 30 to 99), which also sets _isdietype.
		if (this.unitData.m_SkillAttribute.ContainsKey(10006))
		{
			dieMotion = 8;
		}
		else if (this.unitData.m_SkillAttribute.ContainsKey(10003))
		{
			dieMotion = 8;
		}
		else
		{
			int roll = UnityEngine.Random.Range(0, 100);
			if (roll >= 30)
			{
				dieMotion = 9;
				this._isdietype = true;
			}
			else
			{
				dieMotion = 8;
			}
		}
		if (this.animator)
		{
			this.animator.SetInteger(this.hashData.paramMainState, dieMotion);
		}
		if (this.controller.skinnedRender != null)
		{
			this.controller.skinnedRender.materials[0].EnableKeyword("USE_BURN_DISSOLVE");
		}
		this.controller.Die(this._isdietype);
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
		this.f_DieShaderTime = 0f;
		this.ShaderOff = false;
		if (this.controller.skinnedRender != null)
		{
			this.controller.skinnedRender.materials[0].DisableKeyword("USE_BURN_DISSOLVE");
		}
		if (this.controller.skinnedRender != null)
		{
			this.controller.skinnedRender.materials[0].SetFloat("_DestroyValue", 0f);
		}
	}

	public override void StateUpdate()
	{
		if (this.ShaderOff)
		{
			this.f_DieShaderTime = 1f;
		}
		else
		{
			// Starting from 0.4, the value reaches 1 after 2.4 seconds.
			this.f_DieShaderTime += Time.deltaTime * 0.25f;
		}
		if (this.controller.skinnedRender != null)
		{
			this.controller.skinnedRender.materials[0].SetFloat("_DestroyValue", this.f_DieShaderTime);
		}
	}
}
