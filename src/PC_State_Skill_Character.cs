/*
 * Generic skill state driven by the skill tables. Activating it with a skill ID picks the animator
 * clip name, the number of effects and the blend parameter from the skill's table data, and marks
 * the skill's rune as active on the unit's data. Animation events then call the public Skill_*,
 * FetchSkillObject and AttachProjectileAttack methods. These spawn effect prefabs, place them from
 * the effect table, and trigger single, continuous or projectile attacks through CommonSkill and
 * SkillObject components. UpdateCustom returns to IDLE when the named clip finishes and, while the
 * follow flags are set, keeps the spawned effect on the character's position and yaw. Hits taken
 * in this state apply damage, raise UI events and switch to DIE at zero HP.
 */
using UnityEngine;
using System.Collections.Generic;

public class PC_State_Skill_Character : PC_AbstractState
{
    #region Field
    /// <summary>
    /// The skill being played. It is set by ActivateState(int); the parameterless ActivateState
    /// reuses whatever value is already stored.
    /// </summary>
    protected int m_skillid = 0;
    /// <summary>
    /// Animator state name, taken from the part of the skill's name_eng before the first
    /// underscore; e.g. "Slash_02" gives "Slash".
    /// </summary>
    protected string stateName;
    protected Transform skillEffectParent;
    /// <summary>
    /// Effect object most recently returned by GetSkillEffect_Character. The attack, knock-back and
    /// follow logic act on it, so they depend on Skill_Effect_Setting having run first.
    /// </summary>
    protected GameObject skillEffctObj;

    /// <summary>
    /// Follow flags, set by Skill_FollowChar_* and Skill_RotateFollowChar_* (also from the effect
    /// table in Skill_Effect_Setting) and read every frame in UpdateCustom.
    /// </summary>
    protected bool IsUpdatePos;
    protected bool IsUpdateRot;

    /// <summary>
    /// Number of effects spawned in the current cast; reset to 0 when the effect at lastIndex is
    /// spawned.
    /// </summary>
    protected int effectCount;
    /// <summary>
    /// Index of the final effect for the skill: the count of non-zero prefab IDs minus one, clamped
    /// to 0.
    /// </summary>
    protected int lastIndex;

    /// <summary>
    /// Skill range from the unit's skill info, passed to CommonSkill when effect 0 is spawned.
    /// </summary>
    protected float range;

    // 캐릭터 넉백 여부
    protected int isKnock;
    /// <summary>
    /// Knock-back values are applied to the effect only when Skill_OneAttack receives a negative
    /// angle.
    /// </summary>
    protected int isKnockPer;
    #region :: 락온
    protected int skill_btn_num;  // 스킬 버튼 숫자. -1은 일반
    protected int apply_rune_type;  // 1 : 생성당시 / 2: 타격당 -> 타게팅 기준
    #endregion
    #endregion // Field

    public PC_State_Skill_Character() : base()
    {
    }

    /// <summary>
    /// Main-state value that SetAnimation writes to the animator, derived from the skill ID by
    /// GetSkillState.
    /// </summary>
    public E_PC_State skillState
    {
        get;
        set;
    }

    /// <summary>
    /// 스킬 ID 값으로 상태를 변경한다.
    /// </summary>
    /// <param name="skillId"></param>
    public override void ActivateState(int skillId)
    {
        // Stored before InitState runs, because InitState and SetAnimation look up every table by
        // m_skillid.
        m_skillid = skillId;

        // skillState must also be set before InitState, because SetAnimation writes it into the
        // animator's main-state parameter.
        skillState = GetSkillState(skillId);

        base.ActivateState();
        InitState();

        // While in demon form, the aura is hidden for the duration of the skill; DeactivateState
        // turns it back on.
        if (con.isDemonForm == true)
        {
            con.EnableDemonFormAura(false);
        }

        SetActiveRune(m_skillid, true);
    }

    /// <summary>
    /// 기본 상태값이므로 다른 함수를 호출한다.
    /// </summary>
    public override void ActivateState() 
    {
        // Reuses the m_skillid left by the last ActivateState(int) call, or 0 if there was none.
        base.ActivateState();

        InitState();

        if (con.isDemonForm == true)
        {
            con.EnableDemonFormAura(false);
        }

        SetActiveRune(m_skillid, true);
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        
        if (con.isDemonForm == true)
        {
            con.EnableDemonFormAura(true);
        }

        SetActiveRune(m_skillid, false);
    }

    public override void UpdateCustom()
    {
        base.UpdateCustom();

        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animationState.IsName(this.stateName), animationState.normalizedTime);

        if (animationState.IsName(stateName) && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }

        if (skillEffctObj != null && IsUpdatePos == true)
        {
            skillEffctObj.transform.localPosition = this.transform.localPosition;
        }

        if (skillEffctObj != null && IsUpdateRot == true)
        {
            skillEffctObj.transform.localRotation = new Quaternion(0, transform.localRotation.y, 0, transform.localRotation.w);
        }
    }

    #region :: 락온
    /// <summary>
    /// Rune activation is skipped entirely when a WorldMap_PacketManager instance exists or the
    /// controller has no unit data.
    /// </summary>
    protected void SetActiveRune(int _skillId, bool _isSet)
    {
        if (WorldMap_PacketManager.instance != null == true)
            return;
   
        if (con.unitData == null == true)
            return;

        // SkillLevel 파악이 불가능한 상황에서 
        int skill_level = 1;
        TableDataSkillInfo skillData = TableManager.instance.tableDataSkillInfo.GetData(_skillId);
        if (skillData != null == true)
        {
            // The level is estimated from the skill grade as 1 + (grade - 1) * 5: grade 1 gives
            // level 1, grade 2 gives 6, grade 3 gives 11. A grade of 0 or missing skill data keeps
            // level 1.
            if (skillData.skill_grade > 0)
                skill_level = 1 + ((skillData.skill_grade - 1) * 5);
        }
        TableDataSkillLevelUp<int> skillLevelUpData = TableManager.instance.tableSkillLevelUp.GetData(_skillId, skill_level);
        if (skillLevelUpData != null == true)
        {
            // apply_rune values 1 and 3 are switched on when the state activates, but only value 1
            // is switched off by this method on deactivation.
            if (_isSet == true)
            { 
                if ((skillLevelUpData.apply_rune == 1) || (skillLevelUpData.apply_rune == 3))
                {
                    con.unitData.SetActiveRune(_skillId, skillLevelUpData.apply_rune, _isSet);
                }               
            }
            else
            {
                if (skillLevelUpData.apply_rune == 1)
                {
                    con.unitData.SetActiveRune(_skillId, skillLevelUpData.apply_rune, _isSet);
                }     
            }           
        }
    }
    #endregion

    /// <summary>
    /// Stores the index of m_skillid in skill_ID or, if it is not there, in special_skillID. Both
    /// searches write the same 0-based field. If the ID is in neither array, skill_btn_num keeps
    /// its previous value.
    /// </summary>
    protected void SetBtnNum()
    {
        for (int i = 0; i < con.unitData.skill_ID.Length; ++i)
        {
            if (m_skillid == con.unitData.skill_ID[i])
            {
                skill_btn_num = i;
                return;
            }
        }

        for (int i = 0; i < con.unitData.special_skillID.Length; ++i)
        {
            if (m_skillid == con.unitData.special_skillID[i])
            {
                skill_btn_num = i;
                return;
            }
        }
    }

    /// <summary>
    /// Caches the effect parent, reads range and knock-back from unitData.dic_skillInfo (the lookup
    /// throws if m_skillid is not a key), then derives stateName and lastIndex and configures the
    /// animator.
    /// </summary>
    private void InitState()
    {
        if (null == skillEffectParent)
        {
            skillEffectParent = this.transform.Find("SkillEffectParent");
        }

        range = unitData.dic_skillInfo[m_skillid].range;
        isKnock = unitData.dic_skillInfo[m_skillid].isKnock;
        isKnockPer = unitData.dic_skillInfo[m_skillid].isKnockPer;

        // con is filled from the state manager's unit when unset. ActivateState checks demon form
        // after InitState returns, so that check sees this value.
        if (this.con == null)
        {
            this.con = this.stateMgr.unit;
        }

        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);

        string[] st_name = data.name_eng.Split('_');      
        this.stateName = st_name[0];

        // 캐릭터 생성. skillIndex의 마지막
        int prefab_count = 0;
        // For example, prefabs {11, 12, 0} counts two and gives lastIndex 1. An empty list, or one
        // holding only zeros, gives -1, which is then clamped to 0.
        for (int i = 0; i < data.prefabs.Count; i++)
        {
            if (0 != data.prefabs[i])
            {
                prefab_count++;
            }
        }
        lastIndex = prefab_count - 1;        
        if (lastIndex < 0)
        {
            lastIndex = 0;
        }

        SetAnimation();
    }

    protected virtual void SetAnimation()
    {
        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);
        if (data != null)
        {
            // The table value is multiplied by 0.0001, so 25000 becomes 2.5 for the SkillState
            // float.
            float param = (float)(data.animationParamater * 0.0001);
            animator.SetFloat("SkillState", param);
            animator.SetInteger(hashData.paramMainState, (int) skillState);
        }
    }

    /// <summary>
    /// 타겟 hit 처리
    /// </summary>
    /// <param name="hitData"></param>
    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // The hit-flash coroutine starts only when the hit effect object is inactive, so
        // overlapping hits do not start a second one.
        if (!con.m_EffectHitObj.activeSelf)
        {
            StartCoroutine(_Hiteffect());
        }

     
        // Damage is computed by the attacker's unit data against this unit, using the attacker's
        // critical damage and the hit's skill ID, then truncated to int.
        int damage = (int) hitData.unitData.GetDamage(E_DamageType.NORMAL, this.unitData, hitData.unitData.GetCriticalDamage(), hitData.skill_id);
        
        this.animator.SetFloat(hashData.paramDamage, GetDamageState(damage));

        // UI Flow Text를 위한 속성 데미지 데이터 생성. 속성 데이터는 defence 속성 값을 참조해서 계산됨.
        List<AttibuteDamage> value = hitData.unitData.GetRaceDamage(damage, unitData);
       
        // UI Flow Text 생성
        stateMgr.unit.UIRaceDamage(value);
        // HP is reduced after the per-race damage breakdown has been built from the same damage
        // value.
        unitData.HitDamage(damage);
      
        //데미지 뿌요뿌요
        stateMgr.unit.UpdateUIDamage(damage);

        // Manual characters always raise the Debuff UI event; auto characters raise AutoDebuff
        // only in story stages.
        if (con.isAutoChar == false)
        {
            // 자동 캐릭터의 경우 무적일 때 UI를 갱신하지 않는다.
            EventManager.Event _event_params = EventManager.instance.CreateEventRegister(EventDefine.EventTypes.ui, (int)EventDefine.UIEvent.Debuff, EventManager.eEventDisseminate.None);
            _event_params.event_param.param = this.gameObject;
        }
        else
        {
            if (Main.stageType == E_StageEventType.STORY)
            {
                // 플레이어인 경우 무적 여부에 따라서 UI 갱신
                EventManager.Event _event_params = EventManager.instance.CreateEventRegister(EventDefine.EventTypes.ui, (int)EventDefine.UIEvent.AutoDebuff, EventManager.eEventDisseminate.None);
                _event_params.event_param.param = this.gameObject;
            }
        }

        // Zero or negative HP switches to DIE and schedules Die two seconds later.
        if (0 >= unitData.hp)
        {
            stateMgr.SetState(E_PC_State.DIE);

            Invoke("Die", 2.0f);
            return;
        }
    }

    protected void SetKnockBackData(int knock, int per)
    {
        // Needs skillEffctObj to be set; the values are written to the CommonSkill on it, if it
        // has one.
        CommonSkill data = skillEffctObj.GetComponent<CommonSkill>();
        if (data != null)
        {
            data.isknock = knock;
            data.isknockper = per;
        }
    }

    /// <summary>
    /// Called once per effect index while the skill plays. It spawns the effect, positions child
    /// skillIndex from the effect table and updates the follow flags. On index 0 it also activates
    /// the CommonSkill with the unit, range and target tag.
    /// </summary>
    public void Skill_Effect_Setting(int skillIndex)
    {
        bool lastEffect = false;
        if (skillIndex == lastIndex)
        {
            lastEffect = true;
        }

        // 스킬 이펙트 생성
        skillEffctObj = GetSkillEffect_Character(this.m_skillid, this.skillEffectParent.transform.position, this.skillEffectParent.transform.rotation, skillIndex, lastEffect);

        if (skillEffctObj != null)
        {
            CommonSkill cs = skillEffctObj.GetComponent<CommonSkill>();
            // The returned effect object is expected to have a child for each effect index, so
            // child skillIndex must exist.
            GameObject setEffObj = cs.transform.GetChild(skillIndex).gameObject;

            TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);
            TableDataBaseInfoSkillEffect effData = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[skillIndex]);

            // Only the first effect initialises the CommonSkill; later indices only place their
            // child and set the follow flags.
            if (skillIndex == 0)
            {
                cs.Activate(unitData);
                cs.SetCommonSkillData(range, unitData.GetTargetTag_String());
            }

            EffectTransform(setEffObj, skillIndex);
            ++effectCount;

            // The follow flags are reset for each effect, so each effect-table entry decides on
            // its own whether the object tracks the body's position and yaw.
            if (effData != null)
            {
                //몸따라가기
                if (effData.body_follow == true)
                {
                    Skill_FollowChar_Start();
                }
                else
                {
                    Skill_FollowChar_End();
                }

                //회전값 따라가기
                if (effData.rotation_follow == true)
                {
                    Skill_RotateFollowChar_Start();
                }
                else
                {
                    Skill_RotateFollowChar_End();
                }
            }

            // 마지막 스킬의 경우 effect 숫자를 0으로 초기화
            if (skillIndex == lastIndex)
            {
                effectCount = 0;
            }
        }
    }

    /// <summary>
    /// Fetches the effect named by the last segment of the effect's prefab_path (e.g.
    /// "Fx/Skill/Blast" gives "Blast") at the effect parent. It fires each enabled SkillObject on
    /// it along the character's forward, then offsets it by the table position rotated into the
    /// character's facing.
    /// </summary>
    public void FetchSkillObject(int effect_index_)
    {
        Transform skillEffectParent = transform.Find("SkillEffectParent");
        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);

        // A missing table entry, a missing parent or an empty prefab list skips the spawn.
        // Otherwise effect_index_ must be within the prefab list.
        if ((skillInfo != null) && (skillEffectParent != null) && (skillInfo.prefabs.Count > 0))
        {
            TableDataBaseInfoSkillEffect effData = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[effect_index_]);
            
            string[] st_name = effData.prefab_path.Split('/');
          
            TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);
            TableDataBaseInfoSkillEffect e_Data = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[effect_index_]);

            GameObject tempObj = EffectManager.instance.Fetch(st_name[st_name.Length - 1], skillEffectParent.position, transform.rotation, false);
            
            if (tempObj != null)
            {
                SkillObject[] skillObjects = tempObj.GetComponents<SkillObject>();

                for (int i = 0; i < skillObjects.Length; ++i)
                {
                    if ((skillObjects[i] != null) && (skillObjects[i].enabled == true))
                    {
                        skillObjects[i].Activate(unitData);
                        skillObjects[i].SetData(this.transform.forward);
                        skillObjects[i].SetSkillInfo(m_skillid);
                        skillObjects[i].Fire(0);
                    }
                }

                // The offset is added in world space after Fire has been called.
                tempObj.transform.position += transform.rotation * e_Data.position;
            }
        }
    }


    /// <summary>
    /// Same firing sequence as FetchSkillObject, but for a fixed effect type, and each SkillObject
    /// is first set up as a projectile of that type.
    /// </summary>
    public void AttachProjectileAttack(EffectType type)
    {
        Transform skillEffectParent = transform.Find("SkillEffectParent");
        
        if (skillEffectParent != null)
        {
            GameObject effect = EffectManager.instance.Fetch(type, skillEffectParent.position, transform.rotation, true);
        
            if( null != effect )
            {
                SkillObject[] Objects = effect.GetComponents<SkillObject>();
        
                for (int i = 0; i < Objects.Length; ++i)
                {
                    if ((Objects[i] != null) && (Objects[i].enabled == true))
                    {
                        Objects[i].InitProjectile(type, -1f);

                        Objects[i].Activate(unitData);
                        Objects[i].SetData(this.transform.forward);
                        Objects[i].SetSkillInfo(m_skillid);
                        Objects[i].Fire(0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The sign of the angle from the animation event doubles as a knock-back flag. For example,
    /// -90 applies the skill's knock-back and attacks over 90 degrees, while 90 sets knock-back to
    /// 0 and 0.
    /// </summary>
    public void Skill_OneAttack(float angle)
    {
        if (skillEffctObj == null)
        {
            return;
        }

        if (angle < 0)
        {
            SetKnockBackData(isKnock, isKnockPer);
            angle *= -1;
        }
        else
        {
            SetKnockBackData(0, 0);
        }

        CommonSkill cs = skillEffctObj.GetComponent<CommonSkill>();

        if (cs != null)
        {
            cs.OneAttack(angle);
        }
    }

    /// <summary>
    /// Like Skill_OneAttack, this acts on the effect spawned by Skill_Effect_Setting.
    /// </summary>
    public void Skill_ContinuousAttack(int hitCount)
    {
        CommonSkill cs = skillEffctObj.GetComponent<CommonSkill>();
        if (cs != null)
        {
            cs.PlayContinuousAttack(hitCount);
        }
    }

    public void Skill_FxRelease(int childIndex)
    {
        unitData.NowReleaseSkill(m_skillid, childIndex);
    }

    // 캐릭터 몸에 자연스럽게 따라다니기
    public void Skill_FollowChar_Start()
    {
        IsUpdatePos = true;
    }

    public void Skill_FollowChar_End()
    {
        IsUpdatePos = false;
    }

    public void Skill_RotateFollowChar_Start()
    {
        IsUpdateRot = true;
    }

    public void Skill_RotateFollowChar_End()
    {
        IsUpdateRot = false;
    }

    /// <summary>
    /// Overwrites the local transform with the table values. EffectTransformForFetch instead adds
    /// the position and multiplies the rotation onto the existing local transform. Both set scale
    /// outright.
    /// </summary>
    protected void EffectTransform(GameObject obj, int count)
    {
        TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);
        TableDataBaseInfoSkillEffect effData = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[count]);

        obj.transform.localPosition = effData.position;
        obj.transform.localRotation = Quaternion.Euler(effData.rotation);
        obj.transform.localScale = effData.scale;
    }

    protected void EffectTransformForFetch(GameObject obj, int count)
    {
        TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(m_skillid);
        TableDataBaseInfoSkillEffect effData = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[count]);

        obj.transform.localPosition += effData.position;
        obj.transform.localRotation *= Quaternion.Euler(effData.rotation);
        obj.transform.localScale = effData.scale;
    }

    #region AI
    /// <summary>
    /// The AI path skips the base activation and rune handling and takes no skill ID; it uses the
    /// m_skillid already stored.
    /// </summary>
    public override void AI_ActivateState()
    {
        InitState();

		if (con.isDemonForm == true)
		{
			con.EnableDemonFormAura(false);
		}
	}

	public override void AI_DeactivateState()
	{
		base.AI_DeactivateState();

		if (con.isDemonForm == true)
		{
			con.EnableDemonFormAura(true);
		}
	}

	/// <summary>
	/// Same as UpdateCustom, but without the CheckPlayingAniMotion call.
	/// </summary>
	public override void AI_UpdateCustom()
    {
        base.AI_UpdateCustom();

        AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);

        if (animationState.IsName(stateName) == true && animationState.normalizedTime >= 1.0f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }

        if (skillEffctObj != null && IsUpdatePos == true)
        {
            skillEffctObj.transform.localPosition = this.transform.localPosition;
        }

        if (skillEffctObj != null && IsUpdateRot == true)
        {
            skillEffctObj.transform.localRotation = new Quaternion(0, transform.localRotation.y, 0, transform.localRotation.w);
        }
    }
    #endregion
}
