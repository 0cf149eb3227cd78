/*
 * Plays a monster's short or long skill, chosen by the state manager's current state. It loads the
 * skill's table data from the controller's skill list (slot 1 for the long skill, slot 0
 * otherwise) and watches the matching animator state. When that animation ends the state returns
 * to IDLE. If the monster entered with hp at zero and a controller that allows dying by skill, it
 * instead swells, tints orange and goes to DIE. While movement is switched on through
 * ChangeIsMove, the monster dashes toward where the target stood when the dash began, and
 * monster_passaction skills end on arrival there.
 */
using UnityEngine;
using System.Collections.Generic;



public class MonsterState_GSkill : MonsterState_Abstract
{
    #region .....................................Member Variable Definitions.........................................
    public float ScaleTime = 1.0f;
    /// <summary>
    /// Set on activation when hp is at or below zero and the controller allows dying by skill; it
    /// makes the end of the skill lead to DIE.
    /// </summary>
    public bool SkillToDie = false;
    public bool ScaleUp = false;
    /// <summary>
    /// Growth added to the base scale of 1, rising 0.75 per second and capped at 0.7. The cap gives
    /// a scale of 1.7 after about 0.93 seconds (0.7 / 0.75).
    /// </summary>
    public float ScaleFactor = 0.0f;
    public Color normalColor;
    /// <summary>
    /// Strength of the orange tint, from 0 to 1, rising 1.5 per second, so it is full after about
    /// 0.67 seconds.
    /// </summary>
    public float ColorFactor = 0.0f;
    /// <summary>
    /// Turns the dash in StateUpdate on or off; it is set by ChangeIsMove and reset on
    /// deactivation.
    /// </summary>
    public bool isMove = false;

    /// <summary>
    /// Set after the dash speed and goal are captured, so they are computed only on the first
    /// moving frame.
    /// </summary>
    public bool checktarget = false;
    TableDataSkillInfo baseSkill;
    /// <summary>
    /// Per-second dash displacement: the vector to the target divided by 0.7, so the whole gap is
    /// covered in about 0.7 seconds.
    /// </summary>
    Vector3 targetpos_gap = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Target position captured when the dash began, so later target movement does not change the
    /// goal.
    /// </summary>
    Vector3 targetpos = new Vector3(0.0f, 0.0f, 0.0f);
    #endregion
    #region .....................................unity.........................................    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region .....................................MonsterState_Abstract.........................................
    public override void ActivateState()
    {
        // base.ActivateState is not called here; only the animator main state parameter is set
        // from the current state.
        this.animator.SetInteger(this.hashData.paramMainState, (int)this.stateMgr.curState);
        MonsterController monsterCtrl = this.gameObject.GetComponent<MonsterController>();
        if (monsterCtrl.SkillToDie() == true && this.unitData.hp <= 0)
        {
            this.SkillToDie = true;
            this.ScaleUp = true;
        }

        // The long skill reads the second entry of the controller's skill list and every other
        // state reads the first, so the list must hold those entries.
        if (this.stateMgr.curState == E_MonsterState.BATTLE_LONG_SKILL)
            this.baseSkill = TableManager.instance.tableDataSkillInfo.GetData(controller.m_MySkillList[1].skill_id);
        else
            this.baseSkill = TableManager.instance.tableDataSkillInfo.GetData(controller.m_MySkillList[0].skill_id);
    }

    public override void ChangeIsMove(bool st)
    {
        this.isMove = st;

        // The NavMeshAgent is enabled only while moving, and it is then pointed each frame at the
        // position StateUpdate sets.
        this.stateMgr.unit.nav.enabled = st;
    }

    public override void DeactivateState()
    {
        // The prefab registered for the current skill id is released, and the id cleared, only
        // while that object is still parented under an object named SkillEffectParent.
        if (unitData.currentUseSkillID != 0)
        {
            GameObject obj = unitData.dic_skillPrefab[unitData.currentUseSkillID];
            if (obj.transform.parent.name.CompareTo("SkillEffectParent") == 0)
            {
                unitData.Release(obj);
                unitData.currentUseSkillID = 0;
            }
        }

        base.DeactivateState();

        this.stateMgr.unit.nav.enabled = false;

        // Cleared so the next activation captures a fresh dash goal.
        this.checktarget = false;
        this.isMove = false;
    }

    public override void StateUpdate()
    {
        AnimatorStateInfo stateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        string animName = null;

        if(this.stateMgr.curState == E_MonsterState.BATTLE_SHORT_SKILL)
            animName = "Base Layer.Short_Skill";
        else
            animName = "Base Layer.Long_Skill";

        bool isDying = false;
        if (this.SkillToDie == true)
        {
            // Either skill animation counts here, whichever slot was used.
            if (stateInfo.IsName("Base Layer.Short_Skill") || stateInfo.IsName("Base Layer.Long_Skill"))
            {
                // normalizedTime reaches 1 at the end of the first play-through.
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    ChangeState(E_MonsterState.DIE);
                    this.ScaleUp = false;
                    this.ScaleFactor = 0.0f;
                    this.ColorFactor = 0.0f;

                    unitData.currentUseSkillID = 0;

                    // Undoes the swelling and clears the tint by passing black before DIE takes
                    // over.
                    this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    UnitController unitCtrl = this.gameObject.GetComponent<UnitController>();
                    if (unitCtrl != null)
                    {
                        this.ColorFactor = 0.0f;
                        Color color = new Color(0.0f, 0.0f, 0.0f);
                        unitCtrl.SkinnedMeshColorChange(color, true);
                    }
                    // Keeps the normal end-of-skill branch below from also switching to IDLE in
                    // the same frame.
                    isDying = true;
                }
            }
        }
        

        if (isDying == false && stateInfo.IsName(animName))
        {
            if (stateInfo.normalizedTime >= 1.0f)
            {
                // Short skills always end in IDLE when the animation finishes. Long skills end
                // that way only when their type is not monster_passaction; those end on reaching
                // the dash goal instead.
                if (animName.Equals("Base Layer.Short_Skill") == true ||
                   this.baseSkill.type.ToLower().CompareTo("monster_passaction") != 0)
                {//음... short스킬이니까 상관없다고 생각하지만 long 스킬은 걸릴 수 있다 . ice_ball
                    ChangeState(E_MonsterState.IDLE);
                    unitData.currentUseSkillID = 0;
                }
            }
        }

        if (this.ScaleUp == true)
        {
            this.ScaleFactor += Time.deltaTime * 0.75f;
            this.unitData.gameObject.transform.localScale = new Vector3(1f + this.ScaleFactor, 1f + this.ScaleFactor, 1f + this.ScaleFactor);
            if (this.ScaleFactor > 0.7f)
            {
                this.ScaleFactor = 0.7f;
            }
            this.ColorFactor += Time.deltaTime * 1.5f;
            if (this.ColorFactor > 1.0f)
            {
                this.ColorFactor = 1.0f;
            }

            UnitController unitCtrl = this.gameObject.GetComponent<UnitController>();
            if (unitCtrl != null)
            {               
                // Example: at ColorFactor 0.5 the tint is about (0.42, 0.15, 0), half of the full
                // (216, 76, 0) out of 255.
                Color color = new Color((216.0f / 255.0f) * this.ColorFactor, (76.0f / 255.0f) * this.ColorFactor, 0.0f);
                unitCtrl.SkinnedMeshColorChange(color, false);
            }
        }

        if (this.isMove == true)
        {
            if (this.checktarget == false)
            {
                // Example: a target 3.5 units away gives 5 units per second, so each step at 60
                // frames per second is about 0.083 units.
                float fDistance = Vector3.Distance(this.target.transform.position, this.transform.position);
                Vector3 dir = (this.target.transform.position - this.transform.position).normalized;
                this.targetpos_gap = (fDistance / 0.7f) * dir;
                this.targetpos = this.target.transform.position;
                this.checktarget = true;
            }
            Vector3 step = (this.targetpos_gap) * Time.deltaTime;
            // For monster_passaction skills, a step that would reach or pass the goal lands
            // exactly on it, so the 0.4 arrival test below is not stepped over. Other types keep
            // moving by full steps.
            if (this.baseSkill != null &&
                this.baseSkill.type.ToLower().CompareTo("monster_passaction") == 0 &&
                step.sqrMagnitude >= (this.targetpos - this.transform.position).sqrMagnitude)
                this.transform.position = this.targetpos;
            else
                this.transform.position += step;


            //움직이는 속도대로라면
            this.stateMgr.unit.nav.destination = this.transform.position;

            if (this.baseSkill != null &&
                this.baseSkill.type.ToLower().CompareTo("monster_passaction") == 0)
            {
                float distance = Vector3.Distance(this.targetpos, this.transform.position);
                // Within 0.4 of the captured goal, the dash and the skill end together.
                if (distance < 0.4f)
                {
                    this.isMove = false;
                    ChangeState(E_MonsterState.IDLE);
                }
            }
        }
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        int prevHp = unitData.hp;

        float criticalDamage = hitData.unitData.GetCriticalDamage();
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
            criticalDamage = 0.0f;

        // Immunity is re-evaluated on every hit and stored on the unit data. When the monster is
        // immune, as with a stamina barrier, the critical amount becomes zero.
        unitData.IsImmune = unitData.CheckImmune();
        if (unitData.IsImmune)
        {
            criticalDamage = 0.0f;
        }
        // The combo is fixed at 1 here rather than taken from the hit.
        float iDamage = hitData.unitData.GetDamage(1, unitData, criticalDamage, hitData.skill_id);
        List<AttibuteDamage> raceDamages = hitData.unitData.GetRaceDamage(iDamage, unitData);
        this.stateMgr.unit.UIRaceDamage(raceDamages);
        unitData.HitDamage((int)iDamage);
        this.stateMgr.unit.UpdateUIDamage((int)iDamage, criticalDamage);
        if (this.stateMgr.unit.hpBar != null)
            this.stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);

        if (UI_MonsterInfo.instance != null) // 몬스터 정보 표시
            UI_MonsterInfo.instance.SetHp(prevHp, unitData.hp, unitData.maxHp, unitData.monster_type, 0, true);

        UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo p1 = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(
        (int)SceneInGame.eEventCreateHandle.ShowBossStatg,
        (int)SceneInGame.eEventExcuteHandle.ShowBossStatg,
        EventManager.eEventDisseminate.None).event_param;
        p1.SetInfo(prevHp, unitData.hp, this.unitData);
    }
    #endregion
}
