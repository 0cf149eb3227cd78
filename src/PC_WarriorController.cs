/*
 * Handles the warrior player unit's hit, knockdown, gadget and revival responses on top of
 * PlayerUnitController2. Hits come only through Hit_Data: the tuple overload is empty, and
 * KnockDownHit either downgrades to Hit under a stamina barrier or picks a knock state from
 * isKnock. Demon form and skill states make the unit ignore hits unless the active skill is the
 * macho counterattack. InGadget and OutGadget swap btnAction between the gadget's action and
 * Normal, and EndActivateGadget returns to IDLE first.
 */
using UnityEngine;


public class PC_WarriorController : PlayerUnitController2
{
    public Transform SwordHandT;
    public Transform EnChantNode_Parent;
    public GameObject EnChantNode;
    public Transform wingTransform;

    protected override void Awake()
    {
        base.Awake();

        // Only the parent bone is looked up here and EnChantNode starts cleared; a null result
        // from Find leaves EnChantNode_Parent null.
        EnChantNode_Parent          =   transform.Find("root_bone/Bip001/Bip001 Prop1");
        EnChantNode                 =   null;
        wingTransform                           =       transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
    }
    protected override void Start()
    {
        base.Start();

        UpdateWing();
    }
    protected override void Update()
    {
        base.Update();
        
    }
    public override void Hit(System.Tuple<GameObject, UnitData> tuple)
    {
    }
    public override void Hit(Hit_Data hitData)
    {
        if (!gameObject.activeSelf)
            return;

        if (stateMgr.state == E_PC_State.SWAP)
            return;

        // In demon form a hit counts only while the current state maps to a skill component whose
        // skillState is SKILL_MACHO_COUNTERATTACK; otherwise, including when there is no
        // component, the hit is dropped.
        if (isDemonForm)
        {
            var skill = GetSkillTypeComponent(stateMgr.state);
            if (skill != null)
            {
                if (skill.skillState != E_PC_State.SKILL_MACHO_COUNTERATTACK)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        float old_hp = unitData.hp;

        // A frozen unit is not switched to HIT, so it stays frozen while StateHit still processes
        // the hit.
        if (stateMgr.state != E_PC_State.FREEZE)
            stateMgr.SetState(E_PC_State.HIT);
        stateMgr.StateHit(hitData);

        // base.Hit runs only when StateHit actually changed HP, so a hit that dealt no damage
        // skips it.
        if (old_hp != unitData.hp)
        {
            base.Hit(hitData);
        }

        // Stun is checked before freeze, so a unit with both flags ends in STUN; charging is
        // stopped unless the unit is in CHARGE_ATTACK.
        if (unitData.hp > 0 && unitData.m_unitstate_skill.IsSturn)
        {
            if (stateMgr.state != E_PC_State.CHARGE_ATTACK)
                SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
            stateMgr.SetState(E_PC_State.STUN);
        }
        else if (unitData.hp > 0 && unitData.m_unitstate_skill.IsFreeze)
        {
            if (stateMgr.state != E_PC_State.CHARGE_ATTACK)
                SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
            stateMgr.SetState(E_PC_State.FREEZE);
        }
        
    }
    public override void KnockDownHit(Hit_Data hitData)
    {
        if (IsDie)
        {
            return;
        }

        if (stateMgr.state == E_PC_State.BACKHOLD)
            return;

        // In SKILL_A, SKILL_B or SKILL_C the knockdown is ignored unless the skill is the
        // counterattack; the demon-form check applies only outside these skill states.
        if (stateMgr.state == E_PC_State.SKILL_A || stateMgr.state == E_PC_State.SKILL_B || stateMgr.state == E_PC_State.SKILL_C)
        {
            var skill = GetSkillTypeComponent(stateMgr.state);
            if (skill != null)
            {
                if (skill.skillState != E_PC_State.SKILL_MACHO_COUNTERATTACK)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if (isDemonForm)
        {
            return;
        }

        // Under a stamina barrier isKnock is zeroed and the hit goes through the plain Hit path,
        // so no knock state is set.
        if (unitData.m_unitstate_skill.IsStaminabarrier)
        {
            hitData.isKnock = 0;
            Hit(hitData);
            return;
        }

        if (stateMgr.state != E_PC_State.CHARGE_ATTACK)
            SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
        base.Hit(hitData);
        // isKnock values 1 to 4 map to KNOCKDOWN, KNOCKOUT, KNOCKFLOATAIR and PULLED; any other
        // value leaves the state unchanged, but StateHit still runs.
        if (hitData.isKnock == 1)
        {
            stateMgr.SetState(E_PC_State.KNOCKDOWN);
        }
        else if (hitData.isKnock == 2)
        {
            stateMgr.SetState(E_PC_State.KNOCKOUT);
        }
        else if(hitData.isKnock == 3)
        {
            stateMgr.SetState(E_PC_State.KNOCKFLOATAIR);
        }
        else if (hitData.isKnock == 4)
        {
            stateMgr.SetState(E_PC_State.PULLED);
        }
        stateMgr.StateHit(hitData);
    }
    public override void InGadget(GadgetInfo info)
    {
        LogMgr.Log(LogEnum.Default, "InGadget start");
        stateMgr.gadgetObject = info;
        btnAction = GetGadgetAction(info.type);
    }
    public override void OutGadget()
    {
        LogMgr.Log(LogEnum.Default, "OutGadget start");
        stateMgr.gadgetObject.target = null;
        btnAction = Normal;
    }

    public override void INBoxOpen(GameObject target)
    {
    }
    public override void OUTBoxOpen()
    {
    }

    public GameObject[] GetNormalAttackTarget()
    {
        float range = 180.0f;
        GameObject[] target = weaponArea.GetTargets(range);

        return target;
    }
    public void MessageEnemyHit()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.HIT), 0.0f);
    }
    public override void Revival()
    {
        base.Revival();

        controller.enabled = true;
        if (CharacterManager.instance.GetCurrentCharacter() == gameObject)
        {
            // swapFlag is cleared before the SWAP state is set for the currently selected
            // character.
            swapFlag = false;
            stateMgr.SetState(E_PC_State.SWAP);
        }
    }
    public override void MessageForceIdleState()
    {
        moveStick.ResetJoystickPosition();
        stateMgr.SetState(E_PC_State.IDLE);
    }

    public void EndActivateGadget()
    { stateMgr.SetState(E_PC_State.IDLE); OutGadget(); }
}
