/*
 * Drags a hit monster toward a destination derived from the attacker's position, then leaves for
 * STUN, FREEZE or IDLE according to the unit's flags. Each hit stores the attacker in
 * target_object and runs the destination strategy held in FuncMethod, which ActivateState sets to
 * Method01; Method02 spreads several pulled monsters apart through CalculatePosition, and Method03
 * takes its offset from CommonMethod.GetPulledPosition. Move sets ExitState on arrival, as does
 * touching a Player or Enumy collider, and StateUpdate carries out the exit on its next call. Hits
 * also apply damage and switch to DIE at zero HP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MonsterState_Pulled : MonsterState_Abstract
{
    Vector3 destination = new Vector3();
    List<Vector3> lst_force = new List<Vector3>();
    GameObject target_object;

    float distance_for_design = 0.3f;
    bool ExitState = false;
    CapsuleCollider mine_collider;
    DelegateMethod FuncMethod;

    public MonsterState_Pulled()
    {
    }

    #region queue _target position method
    #region complex_target position method
    public void Method01(Hit_Data hit_data_)
    {
        Vector3 force_dir_ = Vector3.Normalize(transform.position - target_object.transform.position);
        CharacterController character_controller_ = target_object.GetComponentInChildren<CharacterController>(); ;
        CapsuleCollider mine_collider_ = GetComponentInChildren<CapsuleCollider>();

        // The attacker's CharacterController radius (or 0.3) plus this monster's capsule radius
        // (or 0.2) plus distance_for_design; e.g. 0.5 + 0.4 + 0.3 puts the destination 1.2 units
        // from the attacker, on the side facing this monster.
        float radius_sum = (character_controller_ != null ? character_controller_.radius : 0.3f) + (mine_collider_ != null ? mine_collider_.radius : 0.2f);
        radius_sum += distance_for_design;

        destination = target_object.transform.position + (force_dir_ * (radius_sum));

        NavMeshHit hit;

        NavMeshPath path_ = new NavMeshPath();

        // The destination is sampled on the NavMesh within 1 unit; if the path there is only
        // partial the pull is dropped for IDLE, and if sampling fails the raw destination is kept.
        if (NavMesh.SamplePosition(destination, out hit, 1f, this.navMeshAgent.areaMask))
        {
            NavMesh.CalculatePath(transform.position, hit.position, this.navMeshAgent.areaMask, path_);

            if (path_.status == NavMeshPathStatus.PathPartial)
            {
                ChangeState(E_MonsterState.IDLE);
                return;
            }
        }
    }
    #endregion

    #region circle target position method
    public void Method02(Hit_Data hit_data_)
    {
        destination = target_object.transform.position +
            Vector3.Normalize(transform.position - target_object.transform.position) * 0.1f;

        GameObject monster_list_ = GameObject.Find("Pool_Monster");
        Transform arrange_transform_ = null;
        Transform monster_ = null;
        MonsterStateManager monster_manager_ = null;
        List<Transform> find_monster_object_list_ = new List<Transform>();

        find_monster_object_list_.Add(target_object.transform);

        // Scans two levels under Pool_Monster, groups and then their monsters, and gathers every
        // other monster currently in PULLED after the attacker at index 0.
        for (int i = 0; i < monster_list_.transform.childCount; i++)
        {
            arrange_transform_ = monster_list_.transform.GetChild(i);
            for (int k = 0; k < arrange_transform_.childCount; k++)
            {
                monster_ = (arrange_transform_.GetChild(k));
                monster_manager_ = monster_.GetComponent<MonsterStateManager>();

                if (this.gameObject.transform != monster_ && monster_manager_ != null && monster_manager_.curState == E_MonsterState.PULLED)
                {
                    find_monster_object_list_.Add(monster_);
                }
            }
        }

        CalculatePosition(find_monster_object_list_, 5);
    }
    #endregion

    #region occupation target position method
    public void Method03(Hit_Data hit_data_)
    {
        destination = target_object.transform.position + CommonMethod.GetPulledPosition(CommonMethod._temp_occupation_position, transform.position - target_object.transform.position);
    }
    #endregion
    #endregion

    public override void ActivateState()
    {
        base.ActivateState();

        FuncMethod = Method01;
        ExitState = false;

    }

    /// <summary>
    /// Relaxes destination against each listed object: the step is the unit direction away from
    /// that object times (MyRadius + TargetRadius − distance), so overlap pushes out and a gap
    /// pulls in until the two just touch. E.g. radii 0.2 and 0.5 at distance 0.1 give a 0.6 push,
    /// leaving them 0.7 apart.
    /// </summary>
    void CalculatePosition(List<Transform> lst_force_object_, int count_)
    {
        float MyRadius = mine_collider.radius;
        float TargetRadius = 0.0f;
        Vector3 TragetPos = new Vector3();
        CapsuleCollider GetCollider;
        Vector3 temp_force = new Vector3();
        float distance_ = 0.0f;//distance Check
        lst_force.Clear();

        LogMgr.Log(LogEnum.Default, "Count : {0}", count_);
        for (int i = 0; i < lst_force_object_.Count; i++)
        {
            GetCollider = lst_force_object_[i].GetComponentInChildren<CapsuleCollider>();


            // An entry with neither a CapsuleCollider nor a CharacterController keeps TargetRadius
            // and TragetPos from the previous entry.
            if (GetCollider == null)
            {
                if (lst_force_object_[i].GetComponentInChildren<CharacterController>() != null)
                {
                    TargetRadius = lst_force_object_[i].GetComponentInChildren<CharacterController>().radius;
                    TragetPos = lst_force_object_[i].transform.position;
                }
            }
            else
            {
                TargetRadius = GetCollider.radius;

                // A pulled monster is measured by its planned destination rather than its current
                // position, so pulled monsters settle apart from each other's targets.
                if ((bool)lst_force_object_[i].GetComponentInChildren<MonsterState_Pulled>())
                {
                    TragetPos = lst_force_object_[i].GetComponentInChildren<MonsterState_Pulled>().destination;
                }
            }
            distance_ = Vector3.Distance(this.destination, TragetPos);
            // When the two points coincide, Vector3.Normalize returns zero, so that entry adds no
            // force.
            temp_force = Vector3.Normalize(this.destination - TragetPos) * ((MyRadius + TargetRadius) - distance_);

            destination += temp_force;
            if (temp_force != new Vector3(0, 0, 0))
            { lst_force.Add(temp_force); }

            LogMgr.Log(LogEnum.Default, "{0} Distance : {1}, MyRadius :{2}, TargetRadius : {3}, Force : {4}", lst_force_object_[i].ToString(), distance_, MyRadius, TargetRadius, temp_force);
        }

        // Recurses while any entry moved the destination; count_ drops by one each pass and
        // recursion stops once it is below 0, so a start of 5 allows at most seven passes.
        if (lst_force.Count > 0 && count_ >= 0)
        {
            LogMgr.Log(LogEnum.Default, "Destination : {0}", destination);
            CalculatePosition(lst_force_object_, count_ = count_ - 1);
        }
    }

    public override void DeactivateState()
    {
        if (mine_collider)
        {
            mine_collider.gameObject.SetActive(true);
        }
        
        base.DeactivateState();
    }

    public override void StateUpdate()
    {
        // A stun takes priority over a freeze; with neither flag set, the monster goes to IDLE.
        if (ExitState)
        {
            if (this.unitData.m_unitstate_skill.IsSturn)
                ChangeState(E_MonsterState.STUN);
            else if (this.unitData.m_unitstate_skill.IsFreeze)
                ChangeState(E_MonsterState.FREEZE);
            else
                ChangeState(E_MonsterState.IDLE);

            return;
        }

        base.StateUpdate();
    }

    protected override void Move()
    {
        // Moves 10 units per second by writing transform.position directly; at 60 fps a step is
        // about 0.17, small enough to land inside the 0.5 arrival radius.
        Vector3 targetDir = Vector3.Normalize(destination - transform.position);
        transform.position += targetDir * Time.deltaTime * 10;

        if (Vector3.Distance(destination, transform.position) < 0.5f)
        {
            ExitState = true;
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        // Contact with a collider tagged Player or Enumy ends the pull wherever the monster is.
        if (col.collider.tag == "Player" || col.collider.tag == "Enumy")
        {
            ExitState = true;
        }
      
    }

    public override void StateHit(Hit_Data hitData)
    {
        base.StateHit(hitData);

        // target_object must be set before FuncMethod runs, since every strategy measures from the
        // attacker.
        target_object = hitData.unitData.gameObject;
        FuncMethod(hitData);

        int beforeHp = unitData.hp;
        float tmpCritical = hitData.unitData.GetCriticalDamage();

        if (unitData.m_unitstate_skill.IsStaminabarrier)
            tmpCritical = 0.0f;

        float tmpDamage = hitData.unitData.GetDamage(1, unitData, tmpCritical, hitData.skill_id);

        List<AttibuteDamage> attibuteDamages = hitData.unitData.GetRaceDamage(tmpDamage, unitData);

        this.stateMgr.unit.UIRaceDamage(attibuteDamages);

        unitData.HitDamage((int)tmpDamage);
        this.stateMgr.unit.UpdateUIDamage((int)tmpDamage, tmpCritical);
        this.stateMgr.unit.UpdateUIDamage((int)tmpDamage, tmpCritical);


        if (stateMgr.unit.hpBar != null)
            stateMgr.unit.hpBar.SetHp(unitData.hp, unitData.maxHp);
        if (UI_MonsterInfo.instance != null)
            UI_MonsterInfo.instance.SetHp(beforeHp, unitData.hp, unitData.maxHp, unitData.monster_type);

        var temp_ = EventManager.instance.CreateEventRegisterT<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None);
        temp_.SetInfo(beforeHp, unitData.hp, unitData);
        if (0 >= unitData.hp)
        {
            stateMgr.ChangeState(E_MonsterState.DIE);

            return;;
        }
    }

    delegate void DelegateMethod(Hit_Data hit_data_);
}
