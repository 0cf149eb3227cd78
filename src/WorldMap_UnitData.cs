/*
 * Keeps per-unit skill, speed and status-effect state for units on the world map, and drives their
 * skill effect objects. Initialize, or later SkillChange, fills three skill slots from the tables.
 * Each slot also gets the skill's max_skill_id as its special skill, and every skill gets a
 * rounded cooldown in dic_skillCoolTime. AddStateAttribute records a buff or debuff in
 * m_SkillAttribute and starts its effect, timer or per-second damage tick. DelStateAttribute
 * undoes it and removes the entry, whether it is called from a timer, a tick or outside. Skill
 * effect prefabs are cached in dic_skillPrefab, so Clear must run before Initialize is called
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldMap_UnitData : UnitData
{
    /// <summary> 내 캐릭터 전용 그랩 공격 ID </summary>
    public int grabAttackID { get; private set; }
    /// <summary> 원래 공격속도. 스피드의 증가에 따라 배율변경이 있기때문에 0.6 이 던전에 들어갔을때 0.72 로 바뀐다.(원래 0.6의 져장값만 가지고 있어야함) </summary>
    public float originalAttackSpeed { get; private set; }
    /// <summary> 원래 움직임 속도. </summary>
    public float originalMoveSpeed { get; private set; }

    public UnitState_Skill unitstate_skill = new UnitState_Skill();

    /// <summary>
    /// Skill IDs per slot (0 to 2), written by Initialize and SkillChange. A slot whose incoming ID
    /// is 0 is skipped and keeps whatever value it had before.
    /// </summary>
    public int[] skillSlotIndex = new int[3];
    /// <summary>
    /// Taken in Start from the first material's "_Emit" colour on the chosen skinned mesh. It keeps
    /// the default Color when no renderer matches or the shader lacks that property.
    /// </summary>
    public Color normalColor { get; private set; }
    Transform myTransform;
    /// <summary>
    /// Caches the effect anchor transforms and reads the body's emissive colour. Which renderer
    /// counts as the body depends on unitType at the moment Start runs. Any type other than
    /// monster, boss, guardian or player leaves meshRenderer null, so normalColor is not set.
    /// </summary>
    private void Start()
    {
        myTransform = transform;
        // skillEffectParent must exist for the barrier removal in DelStateAttribute, which looks
        // up a child of it by skill ID.
        skillEffectParent = myTransform.Find("SkillEffectParent");
        if (skillEffectParent != null)
        {
            skillEffectParentTop = skillEffectParent.Find("TopEffect");
            skillEffectParentButtom = skillEffectParent.Find("ButtEffect");
        }

        SkinnedMeshRenderer meshRenderer = null;
        SkinnedMeshRenderer[] meshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        // There is no break, so when several renderers sit on the matching layer, the last one
        // found wins.
        for (int i = 0; i < meshRenderers.Length; ++i)
        {
            if (unitType == UnitDataType.MONSTER || unitType == UnitDataType.BOSS || unitType == UnitDataType.GUARDIAN)
            {
                if (meshRenderers[i].gameObject.layer == LayerMask.NameToLayer("Unit_Body"))
                {
                    meshRenderer = meshRenderers[i];
                }
            }
            else if(unitType == UnitDataType.PLAYER)
            {
                if (meshRenderers[i].gameObject.layer == LayerMask.NameToLayer("Player"))
                {
                    meshRenderer = meshRenderers[i];
                }
            }
        }

        if (meshRenderer != null)
        {
            // The HasProperty check keeps GetColor from running on a shader that has no "_Emit"
            // property.
            if (meshRenderer.materials[0].HasProperty("_Emit"))
            {
                normalColor = meshRenderer.materials[0].GetColor("_Emit"); 
            }
        }
    }
    /// <summary>
    /// Sets up a player unit: speeds, three skill slots and their special skills, cooldowns, attack
    /// IDs from the base character table, and the grab attack ID. _selectSkills must hold at least
    /// three entries. Because skills are stored with Dictionary.Add, calling this twice without
    /// Clear throws on the repeated IDs. The same happens if two slots carry the same non-zero ID.
    /// </summary>
    public override void Initialize(int _unitID, float _moveSpeed, float _attackSpeed, ushort[] _selectSkills, bool isLocal = false)
    {
        unitId = _unitID;

        TableDataBaseCharacter baseData = TableManager.instance.tableBaseCharacter.GetData(_unitID);
        if (baseData != null)
        {
            // walkSpeed comes from the table here, but SetAbility later overwrites it with the
            // server value.
            walkSpeed = baseData.base_move_speed;
        }

        rotationSpeed = 10.0f;

        float speed = _moveSpeed;
        // The unclamped move speed becomes the baseline that ReturnToOriginalUnitSpeed restores.
        moveSpeed = originalMoveSpeed = speed;

        // Attack speed is capped at 2.0: an input of 2.5 becomes 2.0, and 0.6 stays 0.6.
        // UnitMagnification below still receives the uncapped _attackSpeed.
        speed = (_attackSpeed >= 2.0f ? 2.0f : _attackSpeed);
        attackSpeed = originalAttackSpeed = speed;

        int[] skillArray = new int[3];
        // Slot types passed to Skill_Info.Initialize: slots 0 and 1 use 3, slot 2 uses 1.
        int[] skillTypeArray = new int[3] { 3, 3, 1 };
        int[] tempSpecialSkillID = new int[3];

        skillArray[0] = _selectSkills[0];
        skillArray[1] = _selectSkills[1];
        skillArray[2] = _selectSkills[2];

        unitType = UnitDataType.PLAYER;

        // Only the local unit initialises the skill manager and loads skill prefabs. Remote units
        // get skill info and cooldowns but no prefabs from this method.
        if (isLocal)
        {
            m_skillmanager.init(gameObject, 1);
        }

        Skill_Info obj;
        GameObject skillPrefab = null;
        TableDataSkillInfo tableSkillInfoData = null;
        TableDataSkillLevelUp<int> tableLvUpData = null;
        for (int i = 0; i < 3; i++)
        {
            // An ID of 0 marks an empty slot. That slot gets no Skill_Info, no cooldown, and no
            // write to skillSlotIndex or skill_ID.
            if (skillArray[i] == 0)
            {
                continue;
            }

            obj = new Skill_Info();
            obj.Initialize(skillArray[i], skillTypeArray[i], 0, 0);
            dic_skillInfo.Add(skillArray[i], obj);

            if (isLocal)
            {
                if (!dic_skillPrefab.ContainsKey(skillArray[i]))
                {
                    skillPrefab = m_skillmanager.LoadSkillPrefabs_Character(skillArray[i], true);
                    dic_skillPrefab.Add(skillArray[i], skillPrefab);
                }
            }

            skillSlotIndex[i] = skillArray[i];
            // Each non-zero skill ID must have rows in both the skill info table and the level-up
            // table, because both rows are dereferenced without a null check.
            tableSkillInfoData = TableManager.instance.tableDataSkillInfo.GetData(skillArray[i]);
            
            // Picks the level used for cooldown lookups from the gap between the skill and its
            // max_skill_id. A gap of 0 gives level 0, a gap of 1 gives level 6, and any other gap
            // gives level 1. For example, skill 1001 with max 1002 gives level 6, and with max
            // 1005 gives level 1.
            int nValue = tableSkillInfoData.max_skill_id - skillArray[i];
            nValue = (nValue == 0 ? 0 : nValue == 1 ? 6 : 1);
            tableLvUpData = TableManager.instance.tableSkillLevelUp.GetData(skillArray[i], nValue);
            // Skill_Info keeps the raw table cooldown, which is what GetSkillCooltime returns.
            // SetSkillCoolTime below stores a rounded copy in dic_skillCoolTime.
            dic_skillInfo[skillArray[i]].coolTime = tableLvUpData.coolTime;

            // The slot's max_skill_id becomes its special skill. When a skill is already its own
            // max, the special ID equals the normal ID.
            tempSpecialSkillID[i] = tableSkillInfoData.max_skill_id;
            skill_ID[i] = skillArray[i];
            SetSkillCoolTime(unitId, skill_ID[i], string.Empty, nValue);
        }

        // Registers the special skills. Zero entries come from empty slots and are skipped, so
        // those slots keep their earlier special values.
        for (int i = 0; i < tempSpecialSkillID.Length; i++)
        {
            if (tempSpecialSkillID[i] == 0)
            {
                continue;
            }

            // The guard avoids a duplicate Add when the special ID equals a normal skill already
            // added above, which happens when the gap was 0.
            if (!dic_skillInfo.ContainsKey(tempSpecialSkillID[i]))
            {
                obj = new Skill_Info();
                obj.Initialize(tempSpecialSkillID[i], 0, 0, 0);
                dic_skillInfo.Add(tempSpecialSkillID[i], obj);
            }

            if (isLocal)
            {
                if (!dic_skillPrefab.ContainsKey(tempSpecialSkillID[i]))
                {
                    skillPrefab = m_skillmanager.LoadSkillPrefabs_Character(tempSpecialSkillID[i], true);
                    dic_skillPrefab.Add(tempSpecialSkillID[i], skillPrefab);
                }

            }

            special_skillID[i] = tempSpecialSkillID[i];
            special_skillAmount[i] = 0;
            special_SkillMax[i] = FindSpecialSkillMaxValue(i);

            // Special skill cooldowns are always looked up at level 1.
            SetSkillCoolTime(unitId, special_skillID[i], string.Empty, 1);
            curPossibleSkill[i] = skill_ID[i];
        }

        TableDataBaseCharacter baseCharacterData = TableManager.instance.tableBaseCharacter.GetData(unitId);
        UnitMagnification uMagni = GetComponent<UnitMagnification>();
        // Attack IDs and the magnification speeds are set only when both the base character row
        // and the UnitMagnification component exist.
        if (baseCharacterData != null && uMagni != null)
        {
            uMagni.moveSpeed = _moveSpeed;
            uMagni.attackSpeed = _attackSpeed;
            attackStartID = baseCharacterData.attackStart_ID;
            btypeAttackStartID = baseCharacterData.bTypeAttackStartID;
            specialActionID = baseCharacterData.specialActionID;
            chargetAttackID = baseCharacterData.chargeAttackID;
        }

        TableDataCommonSkill tableCommonData = null;
        // Scans the whole common skill table and keeps the reference_id of the first row for this
        // character whose type is "catch_attack". With no match, grabAttackID keeps its previous
        // value.
        List<int> termList = TableManager.instance.tableDataCommonSkill.GetIDList();
        for (int i = 0; i < termList.Count; i++)
        {
            tableCommonData = TableManager.instance.tableDataCommonSkill.GetData(termList[i]);
            if (tableCommonData.char_id == _unitID && tableCommonData.type == "catch_attack")
            {
                grabAttackID = tableCommonData.reference_id;
                break;
            }
        }

        if (UI_Shinmu.instance != null)
        {
            // Sends the value for index 3 to the special gauge, next to the per-slot indices 0 to
            // 2 used above.
            UI_Shinmu.instance.AccumMaxGauge(FindSpecialSkillMaxValue(3));
        }
    }

    /// <summary>
    /// Tears down what Initialize built. Prefabs are released while dic_skillPrefab still holds
    /// them, because ReleaseSkillPrefab looks them up there. After the dictionaries are cleared,
    /// Initialize can Add the same IDs again.
    /// </summary>
    public override void Clear()
    {
        ReleaseSkillPrefab(skill_ID);
        ReleaseSkillPrefab(special_skillID);
        m_skillmanager.Destroy();
        dic_skillCoolTime.Clear();
        dic_remainTime.Clear();
        dic_skillInfo.Clear();
        dic_skillPrefab.Clear();
    }

    /// <summary>
    /// Returns each cached prefab for the given IDs to the skill manager. IDs with no cached prefab
    /// are skipped. The entries stay in dic_skillPrefab, so the caller has to clear or remove them.
    /// </summary>
    public void ReleaseSkillPrefab(int[] _skillID)
    {
        for (int i = 0; i < _skillID.Length; i++)
        {
            if (dic_skillPrefab.ContainsKey(_skillID[i]))
            {
                m_skillmanager.ReleaseSkillPrefab(_skillID[i], dic_skillPrefab[_skillID[i]]);
            }
        }
    }

    /// <summary>
    /// Returns the unrounded cooldown stored on Skill_Info, or 0 for a skill this unit does not
    /// have.
    /// </summary>
    public float GetSkillCooltime(int _skillID)
    {
        if (!dic_skillInfo.ContainsKey(_skillID))
        {
            return 0.0f;
        }

        return dic_skillInfo[_skillID].coolTime;
    }

    /// <summary>
    /// Applies a server ability packet. The attack speed here becomes the new baseline without the
    /// 2.0 cap. originalMoveSpeed is left alone, so after Initialize with move 5 and SetAbility
    /// with move 6, ReturnToOriginalUnitSpeed sets move speed back to 5.
    /// </summary>
    public void SetAbility(MMO.CSPACKET_OBJ_ABILITY _ability)
    {
        SetUnitHP((int)_ability.hp, (int)_ability.maxHp);
        walkSpeed = _ability.moveSpeed;
        attackSpeed = originalAttackSpeed = _ability.attackSpeed;
        UpdateUnitSpeed(_ability.attackSpeed, _ability.moveSpeed);
    }

    /// <summary>
    /// Writes the speeds both to this unit and to UnitMagnification. The component must be present,
    /// since it is used without a null check.
    /// </summary>
    public void UpdateUnitSpeed(float _attackSpeed, float _moveSpeed)
    {
        UnitMagnification uMagni = GetComponent<UnitMagnification>();
        attackSpeed = uMagni.attackSpeed = _attackSpeed;
        moveSpeed = uMagni.moveSpeed = _moveSpeed;
    }

    /// <summary>
    /// Restores the baseline speeds taken in Initialize, or the attack speed most recently set by
    /// SetAbility.
    /// </summary>
    public void ReturnToOriginalUnitSpeed()
    {
        UnitMagnification uMagni = GetComponent<UnitMagnification>();
        attackSpeed = uMagni.attackSpeed = originalAttackSpeed;
        moveSpeed = uMagni.moveSpeed = originalMoveSpeed;
    }

    /// <summary>
    /// Reacts to a buff packet whose effect shows at once. HEAL and HEAL_DOT do nothing here. The
    /// icon paths read m_SkillAttribute by buff ID, so that entry must already have been added, for
    /// example through AddStateAttribute.
    /// </summary>
    public void ImmediatelyAttribute( MMO.CSPACKET_BUFFINFO _buffInfo)
    {
        switch( (StateAttribute)_buffInfo.buffID )
        {
            case StateAttribute.HEAL:
                {
                    
                } break;

            case StateAttribute.HEAL_DOT:
                {
                    
                } break;

            case StateAttribute.INCREASE_ATTACK_SPD:
                {
                    // Only logs the value. The actual speed change reaches the unit through
                    // UpdateUnitSpeed or SetAbility.
                    UnitMagnification uMagni = GetComponent<UnitMagnification>();
                    if (uMagni != null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData : AddStateAttribute.case :TK_SPD_BUFF] attack Speed Value = {0}", _buffInfo.value);
                    }

                    if (this.unitType == UnitDataType.PLAYER)
                    {
                        if (UI_UserInfo_mmo.instance != null)
                        {
                            UI_UserInfo_mmo.instance.RegisterBuffIcon(_buffInfo.buffID, m_SkillAttribute[(int)_buffInfo.buffID].m_LifeTime, m_SkillAttribute[_buffInfo.buffID].m_Value, string.Empty);
                        }

                        // On top of the direct UI call, requests a CHANGE_BUFF_ICON event
                        // parameter and fills it with the buff's stored lifetime and value.
                        UI_InGameUserInfo.EventParamRegisterBuffIcon eventParams =
                        EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>((int)EventID.UI, (int)EventSubID.UI.CHANGE_BUFF_ICON, EventManager.eEventDisseminate.None);
                        eventParams.SetInfo(_buffInfo.buffID, m_SkillAttribute[(int)_buffInfo.buffID].m_LifeTime, m_SkillAttribute[_buffInfo.buffID].m_Value);
                    }

                } break;

            case StateAttribute.INCREASE_DEF:
                {
                    // Unlike the attack speed case, this one only updates UI_UserInfo_mmo and
                    // raises no event.
                    if (this.unitType == UnitDataType.PLAYER)
                    {
                        if (UI_UserInfo_mmo.instance != null)
                        {
                            UI_UserInfo_mmo.instance.RegisterBuffIcon(_buffInfo.buffID, m_SkillAttribute[(int)_buffInfo.buffID].m_LifeTime, m_SkillAttribute[_buffInfo.buffID].m_Value, string.Empty);
                        }
                    }
                }
                break;

            case StateAttribute.MACHO_GUARD_ACTION:
                {
                    WorldMap_PC_Controller pcCon = GetComponent<WorldMap_PC_Controller>();
                    if (pcCon == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData : ImmediatelyAttribute] Not Found WorldMap_PC_Controller.");
                        // This break leaves the whole switch, so nothing else runs when the
                        // controller is missing.
                        break;
                    }

                    pcCon.SetSpecialActionGuard(_buffInfo.pos, _buffInfo.dir);
                }
                break;

            default:
                {
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData: ImmediatelyAttribute] This BuffID is Can't Immediately. Buff ID = {0}", _buffInfo.buffID);
                }
                break;
        }
    }

    /// <summary>
    /// Ends an instantly shown buff. It does nothing unless m_SkillAttribute still holds the ID,
    /// and that check also applies to MACHO_GUARD_ACTION, which never removes its entry.
    /// </summary>
    public void ImmediatelyAttributeEnd(ushort _buffID)
    {
        if (!m_SkillAttribute.ContainsKey((int)_buffID))
        {
            return;
        }

        switch ((StateAttribute)_buffID)
        {
            case StateAttribute.HEAL:
                {

                }
                break;

            case StateAttribute.HEAL_DOT:
                {

                }
                break;

            case StateAttribute.INCREASE_DEF:
                {
                    // The decrement is written to the stored entry. With a count of 2, the first
                    // end leaves 1 and changes nothing visible. The second end removes the entry
                    // and the icon.
                    AttrbuteInfo info = m_SkillAttribute[_buffID];
                    if ((--info.m_accumulate_count) <= 0)
                    {
                        m_SkillAttribute.Remove((int)_buffID);

                        if (this.unitType == UnitDataType.PLAYER)
                        {
                            if (UI_UserInfo_mmo.instance != null)
                            {
                                UI_UserInfo_mmo.instance.UnRegisterBuffIcon(_buffID);
                            }

                            UI_InGameUserInfo.EventParamRegisterBuffIcon eventParams =
                            EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>((int)EventID.UI, (int)EventSubID.UI.REMOVE_BUFF_ICON, EventManager.eEventDisseminate.None);
                            eventParams.SetInfo(_buffID, 0.0f, 0.0f);
                        }
                    }
                } break;

            case StateAttribute.INCREASE_ATTACK_SPD:
                {
                    // Attack speed removal ignores m_accumulate_count and drops the entry on the
                    // first end.
                    m_SkillAttribute.Remove((int)_buffID);

                    if (this.unitType == UnitDataType.PLAYER)
                    {
                        if (UI_UserInfo_mmo.instance != null)
                        {
                            UI_UserInfo_mmo.instance.UnRegisterBuffIcon(_buffID);
                        }

                        UI_InGameUserInfo.EventParamRegisterBuffIcon eventParams =
                        EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>((int)EventID.UI, (int)EventSubID.UI.REMOVE_BUFF_ICON, EventManager.eEventDisseminate.None);
                        eventParams.SetInfo(_buffID, 0.0f, 0.0f);
                    }
                }
                break;

            case StateAttribute.MACHO_GUARD_ACTION:
                {
                    WorldMap_PC_Controller pcCon = GetComponent<WorldMap_PC_Controller>();
                    if (pcCon == null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData : ImmeditelyAttributeEnd] Not Found WorldMap_PC_Controller.");
                        break;
                    }

                    pcCon.SetSpecialActionGuardEnd();
                } break;

            default:
                {
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData : ImmeditelyAttributeEnd] This BuffID is Can't Immediately End. Buff ID = {0}", _buffID);
                }
                break;
        }
    }
    /// <summary>
    /// Records and starts a status effect. ID 0 is ignored. The entry is created only on the first
    /// add, so a repeat add keeps the first lifetime and value in m_SkillAttribute while the switch
    /// below still runs again.
    /// </summary>
    public void AddStateAttribute(int _buffID, float _duration, float _value)
    {
        if (_buffID == 0)
        {
            return;
        }

        // Nothing sets this flag, so the poison and bleeding branches run on every add.
        bool IsRepetationAbility = false;
        if (!m_SkillAttribute.ContainsKey(_buffID))
        {
            AttrbuteInfo info = new AttrbuteInfo();
            info.m_SkillID = _buffID;
            info.m_LifeTime = _duration;
            info.m_Value = _value;
            info.m_accumulate_count = 1;
            m_SkillAttribute.Add(_buffID, info);
        }

        switch (_buffID)
        {
            case 10000://스턴
                {
                    string effectKey = "Stun";
                    SetDurationEffect(_buffID, EffectType.STUN_APPLY, null, effectKey, true);

                    m_unitstate_skill.IsSturn = true;
                    break;
                }
            case 10001://슬로우
                {
                    // The stored value is a percentage turned into a fraction: 30 gives 0.3.
                    m_unitstate_skill.IsSlowvalue = m_SkillAttribute[_buffID].m_Value * 0.01f;
                    string effectKey = "Slow";
                    SetDurationEffect(_buffID, EffectType.SLOW_APPLY, null, effectKey, true);
                    // Started by name, with this call's duration. When it finishes,
                    // DelStateAttribute(10001) ends the slow, and that call does nothing if the
                    // entry is already gone.
                    StartCoroutine("SlowProcess", _duration);
                    break;
                }
            case 10002:
                break;
            case 10003:// 포이즌
                {
                    if (!IsRepetationAbility)
                    {
                        string effectKey = "Posion";
                        SetDurationEffect(_buffID, EffectType.POISON_APPLY, null, effectKey, true);
                        
                        // The first damage tick comes one second after the add, then one each
                        // second until DelStateAttribute cancels it.
                        InvokeRepeating("World_PoisonProcess", 1.0f, 1.0f);
                    }
                }
                break;
            case 10005:// 배리어
                {
                    m_unitstate_skill.IsStaminabarrier = true;
                    // Uses this call's _value rather than the stored one. With hp 1000 and _value
                    // 0.3, the barrier gets 300.
                    m_unitstate_skill.barrierHP = (int)(hp * _value);
                    Color color = new Color(0.67f, 0.72f, 0.94f, 0.0f);
                    SetSkinShader(false, color, 1.0f);
                }
                break;
            case 10006:// 출혈
                {
                    if (!IsRepetationAbility)
                    {
                        string effectKey = "Bleeding";
                        SetDurationEffect(_buffID, EffectType.BLEEDING_APPLY, null, effectKey, true);

                        InvokeRepeating("World_BleedingProcess", 1.0f, 1.0f);
                    }
                }
                break;
            case 10008:// 빙결
                {
                    // Same percent-to-fraction rule as slow, applied to the attack slow value: 50
                    // gives 0.5.
                    m_unitstate_skill.IsSlowAttackValue = m_SkillAttribute[_buffID].m_Value * 0.01f;
                    string effectKey = "Freeze";
                    SetDurationEffect(_buffID, EffectType.FREEZE_APPLY, null, effectKey, true);
                    StartCoroutine("FreezeProcess", _duration);
                    break;
                }
            // Other IDs, and 10002, only get a stored entry. DelStateAttribute does not remove
            // them later.
            default:
                {
                    break;
                }
        }



    }

    /// <summary>
    /// Undoes an effect started by AddStateAttribute and removes its entry. An ID with no entry is
    /// ignored. 10002 and unknown IDs keep their entry. Because of the entry check, calls from a
    /// finished timer after an earlier removal do nothing.
    /// </summary>
    public override void DelStateAttribute(int _buffID)
    {
        if (m_SkillAttribute.ContainsKey(_buffID))
        {
            switch (_buffID)
            {
                case 10000://스턴
                    {
                        string effectKey = "Stun";
                        SetDurationEffect(0, EffectType.STUN_APPLY, null, effectKey, false);

                        m_unitstate_skill.IsSturn = false;
                        m_SkillAttribute.Remove(_buffID);
                    }
                    break;
                case 10001://슬로우
                    {
                        m_unitstate_skill.IsSlowvalue = 0.0f;
                        string effectKey = "Slow";
                        SetDurationEffect(0, EffectType.SLOW_APPLY, null, effectKey, false);
                        m_SkillAttribute.Remove(_buffID);
                    }
                    break;
                case 10002:

                    break;
                case 10003:// 포이즌
                    {
                        string effectKey = "Posion";
                        SetDurationEffect(0, EffectType.POISON_APPLY, null, effectKey, false);

                        // Cancelling the repeat is what stops further ticks, which would otherwise
                        // read a removed dictionary entry.
                        CancelInvoke("World_PoisonProcess");
                        m_SkillAttribute.Remove(_buffID);
                        break;
                    }
                case 10005:// 배리어
                    {
                        // The barrier visual is a child of skillEffectParent named after the skill
                        // ID, for example "10005". Both the parent and that child must exist.
                        string str = m_SkillAttribute[_buffID].m_SkillID.ToString();
                        Transform barrierTarns = skillEffectParent.Find(str);
                        barrierTarns.gameObject.SetActive(false);
                        EffectManager.instance.Fetch(EffectType.MONSTER_BARRIER_CRUSH, skillEffectParent.position, Quaternion.identity, true);
                        m_unitstate_skill.IsStaminabarrier = false;

                        // Puts the rim colour back from m_unitstate_skill.RealRimColor after the
                        // barrier colour set in AddStateAttribute.
                        SetSkinShader(false, m_unitstate_skill.RealRimColor, 0.0f);
                        m_SkillAttribute.Remove(_buffID);
                    }
                    break;
                case 10006:// 출혈
                    {
                        string effectKey = "Bleeding";
                        SetDurationEffect(0, EffectType.BLEEDING_APPLY, null, effectKey, false);

                        CancelInvoke("World_BleedingProcess");
                        m_SkillAttribute.Remove(_buffID);
                        break;
                    }
                case 10008:// 빙결
                    {
                        m_unitstate_skill.IsSlowAttackValue = 0.0f;
                        string effectKey = "Freeze";
                        SetDurationEffect(0, EffectType.FREEZE_APPLY, null, effectKey, false);
                        m_SkillAttribute.Remove(_buffID);
                    }
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// One bleeding tick, run once per second by InvokeRepeating. Each tick takes 1 off the stored
    /// lifetime and deals (int)m_Value, to the shield while rechargeShieldHp is above 0 and to
    /// health otherwise. It ends when the lifetime drops below 0 or DotDamage returns false. A
    /// duration of 3 gives lifetimes 2, 1, 0, then -1, so four damage ticks.
    /// </summary>
    private void World_BleedingProcess()
    {
        HpType hpType = HpType.HEALTH;
        bool bResult = true;
        m_SkillAttribute[10006].m_LifeTime--;

        if (unitType == UnitDataType.MONSTER)
        {
            // Units that are not MONSTER take the PC branch, so every such unit needs a
            // WorldMap_PC_Controller, and monsters need a WorldMap_Monster_Controller.
            WorldMap_Monster_Controller monCon = gameObject.GetComponent<WorldMap_Monster_Controller>();
            if (monCon.unitData.rechargeShieldHp > 0)
            {
                hpType = HpType.SHIELD;
            }
            else
            {
                hpType = HpType.HEALTH;
            }

            bResult = monCon.DotDamage((int)hpType, (int)m_SkillAttribute[10006].m_Value, E_PoolObjectType.UI_BLEEDINGDAMAGE_MONSTER, E_DAMAGE_TPYE.BLEEDING);
        }
        else
        {
            WorldMap_PC_Controller PcCon = gameObject.GetComponent<WorldMap_PC_Controller>();
            if (PcCon.unitData.rechargeShieldHp > 0)
            {
                hpType = HpType.SHIELD;
            }
            else
            {
                hpType = HpType.HEALTH;
            }

            bResult = PcCon.DotDamage((int)hpType, (int)m_SkillAttribute[10006].m_Value, E_PoolObjectType.UI_BLEEDINGDAMAGE, E_DAMAGE_TPYE.BLEEDING);
        }

        if (m_SkillAttribute[10006].m_LifeTime < 0 || !bResult)
        {
            DelStateAttribute(10006);
        }
    }

    /// <summary>
    /// Works like the bleeding tick, using poison entry 10003 and the poison damage pool types.
    /// </summary>
    private void World_PoisonProcess()
    {
        HpType hpType = HpType.HEALTH;
        bool bResult = true;
        m_SkillAttribute[10003].m_LifeTime--;

        if (unitType == UnitDataType.MONSTER)
        {
            WorldMap_Monster_Controller monCon = gameObject.GetComponent<WorldMap_Monster_Controller>();
            if (monCon.unitData.rechargeShieldHp > 0)
            {
                hpType = HpType.SHIELD;
            }
            else
            {
                hpType = HpType.HEALTH;
            }

            bResult = monCon.DotDamage((int)hpType, (int)m_SkillAttribute[10003].m_Value, E_PoolObjectType.UI_POSIONDAMAGE_MONSTER, E_DAMAGE_TPYE.POSION);
        }
        else
        {
            WorldMap_PC_Controller PcCon = gameObject.GetComponent<WorldMap_PC_Controller>();
            if (PcCon.unitData.rechargeShieldHp > 0)
            {
                hpType = HpType.SHIELD;
            }
            else
            {
                hpType = HpType.HEALTH;
            }

            bResult = PcCon.DotDamage((int)hpType, (int)m_SkillAttribute[10003].m_Value, E_PoolObjectType.UI_POSIONDAMAGE, E_DAMAGE_TPYE.POSION);
        }

        if (m_SkillAttribute[10003].m_LifeTime < 0 || !bResult)
        {
            DelStateAttribute(10003);
        }
    }

    /// <summary>
    /// Waits the duration given by AddStateAttribute, then ends the slow through DelStateAttribute.
    /// </summary>
    private IEnumerator SlowProcess(float _time)
    {
        yield return new WaitForSeconds(_time);

        DelStateAttribute(10001);
    }

    /// <summary>
    /// Waits the duration given by AddStateAttribute, then ends the freeze and clears the attack
    /// slow value.
    /// </summary>
    private IEnumerator FreezeProcess(float _time)
    {
        yield return new WaitForSeconds(_time);

        DelStateAttribute(10008);
    }



    /// <summary>
    /// Returns the cached effect prefab for a skill, or loads it and caches it. On a miss, the
    /// skill manager is initialised with st. Players load through the character loader and every
    /// other unit type through the generic one.
    /// </summary>
    public override GameObject FetchPrefab( int _skillID, int st )
    {
        if (dic_skillPrefab.ContainsKey(_skillID))
        {
            return dic_skillPrefab[_skillID];
        }

        m_skillmanager.init(gameObject, st);
        GameObject prefab = null;

        if (unitType == UnitDataType.PLAYER)
        {
            prefab = m_skillmanager.LoadSkillPrefabs_Character(_skillID, true);
        }
        else
        {
            prefab = m_skillmanager.LoadSkillPrefabs(_skillID);
        }

        dic_skillPrefab.Add(_skillID, prefab);
        return prefab;
    }

    /// <summary>
    /// Shows a cached skill effect at the given pose and restarts its animation and particles.
    /// Skills not in dic_skillPrefab are ignored. With isAutoRelease, the shown object is hidden
    /// again after its particle duration.
    /// </summary>
    public override void   SetActiveSkill_Character(int _skillID, Vector3 _pos, Quaternion _rot, bool _st, int _fxChildIndex = 0, bool _isFinish = false, bool isAutoRelease = true)
    {
        if (dic_skillPrefab.ContainsKey(_skillID))
        {
            bool isChild = false;
            GameObject obj = dic_skillPrefab[_skillID];
            obj.transform.position = _pos;
            obj.transform.rotation = _rot;
            TableDataSkillInfo tInfo = TableManager.instance.tableDataSkillInfo.GetData(_skillID);
            GameObject targetObj = null;
            obj.SetActive(_st);
            // A non-projectile skill (TypeProjectile 0) plays only the child at _fxChildIndex.
            // With three children and index 1, child 1 plays. With index 3, or with no table row,
            // the whole object is the target.
            if (( tInfo != null ) && ( tInfo.TypeProjectile == 0 ) && ( obj.transform.childCount > _fxChildIndex ))
            {
                GameObject fxObj = obj.transform.GetChild(_fxChildIndex).gameObject;
                if (null != fxObj)
                {
                    fxObj.SetActive(_st);
                    targetObj = fxObj;
                    isChild = true;
                }
            }
            else
            {
                targetObj = obj;
                isChild = false;
            }

            Animator anim = targetObj.GetComponentInChildren<Animator>();
            if (anim != null)
            {
                // Replays the state the animator is currently in on layer 0.
                AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
                anim.Play(stateInfo.fullPathHash);
            }

            Animation animation = targetObj.GetComponentInChildren<Animation>();
            if (animation != null)
            {
                animation.Play();
            }

            ParticleSystem[] particles = targetObj.GetComponentsInChildren<ParticleSystem>();
            if (particles != null)
            {
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].Play();
                }
            }

            // A child target goes through _ChildRelease, which can also hide the root when
            // _isFinish is set. A whole-object target goes through _Release.
            if (isAutoRelease)
            {
                if (isChild)
                {
                    StartCoroutine(_ChildRelease(targetObj, _isFinish));
                }
                else
                {
                    StartCoroutine(_Release(targetObj));
                }
            }
        }
    }

    /// <summary>
    /// Hides the object instead of destroying it, so the cached prefab can be shown again. Null is
    /// ignored.
    /// </summary>
    public override void Release(GameObject _obj)
    {
        if( _obj == null )
        {
            return;
        }

        _obj.SetActive(false);
    }

    private IEnumerator _Release( GameObject _obj )
    {
        // The wait time comes from GlobalUtil.GetParticleSystemDuration for this object.
        yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(_obj));
        Release(_obj);
    }

    private IEnumerator _ChildRelease( GameObject _childObj, bool _isFinish )
    {
        yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(_childObj));
        Release(_childObj);
        // With _isFinish, the child's parent, which is the cached prefab root, is hidden as well.
        if (_isFinish)
        {
            Release(_childObj.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Replaces the three skills with a new set from the server. The skill info, cooldown and
    /// remaining time dictionaries are cleared first, so the Adds below cannot collide with old
    /// IDs. dic_skillPrefab is left as is, because ChangeSkillPrefab swaps the prefabs. Unlike
    /// Initialize, this does not update curPossibleSkill or load prefabs. Skills must hold at least
    /// three entries.
    /// </summary>
    public void SkillChange(uint[] Skills)
    {
        int[] skillArray         = new int[3];
        int[] skillTypeArray     = new int[3] { 3, 3, 1 };
        int[] tempSpecialSkillID = new int[3];
        skillArray[0] = ( int )Skills[0];
        skillArray[1] = ( int )Skills[1];
        skillArray[2] = ( int )Skills[2];
        unitType      = UnitDataType.PLAYER;

        m_skillmanager.init( gameObject, 1 );

        Skill_Info          obj;
        TableDataSkillInfo  tableSkillInfoData  = null;
        TableDataSkillLevelUp<int>  tableLvUpData = null;
        
        dic_skillInfo.Clear();
        dic_skillCoolTime.Clear();
        dic_remainTime.Clear();
        
        for (int i = 0; i < 3; i++)
        {
            if (skillArray[i] == 0)
            {
                continue;
            }

            obj = new Skill_Info();
            obj.Initialize(skillArray[i], skillTypeArray[i], 0, 0);
            dic_skillInfo.Add(skillArray[i], obj);
            
            skillSlotIndex[i] = skillArray[i];
            tableSkillInfoData = TableManager.instance.tableDataSkillInfo.GetData(skillArray[i]);

            int nValue = tableSkillInfoData.max_skill_id - skillArray[i];
            // Same level rule as in Initialize: a gap of 0 gives level 0, 1 gives level 6, and
            // anything else gives level 1.
            nValue = (nValue == 0 ? 0 : nValue == 1 ? 6 : 1);
            tableLvUpData = TableManager.instance.tableSkillLevelUp.GetData(skillArray[i], nValue);
            dic_skillInfo[skillArray[i]].coolTime = tableLvUpData.coolTime;

            tempSpecialSkillID[i] = tableSkillInfoData.max_skill_id;
            skill_ID[i] = skillArray[i];
            SetSkillCoolTime(unitId, skill_ID[i],string.Empty, nValue);
        }

        for (int i = 0; i < tempSpecialSkillID.Length; i++)
        {
            // These are written before the zero check, so an empty slot's special ID, amount and
            // max are reset here. In Initialize, such slots keep their old values.
            special_skillID[i] = tempSpecialSkillID[i];
            special_skillAmount[i] = 0;
            special_SkillMax[i] = FindSpecialSkillMaxValue(i);
            
            if (tempSpecialSkillID[i] == 0)
            {
                continue;
            }

            if (!dic_skillInfo.ContainsKey(tempSpecialSkillID[i]))
            {
                obj = new Skill_Info();
                obj.Initialize(tempSpecialSkillID[i], 0, 0, 0);
                dic_skillInfo.Add(tempSpecialSkillID[i], obj);
            }

            SetSkillCoolTime(unitId, special_skillID[i], string.Empty, 1);
        }
    }

    /// <summary>
    /// For each old skill that is not in the new set, releases its prefab. Then it loads the
    /// new skill at the same index if that prefab is missing. _change must be at least as long as
    /// sorces.
    /// </summary>
    public void ChangeSkillPrefab(int[] sorces, int[] _change)
    {
        GameObject skillPrefab = null;
        bool result = false;
        for (int i = 0; i < sorces.Length; i++)
        {
            result = true;
            // The inner loop has no break, but result only ever flips to false, so one match is
            // enough to keep the old prefab.
            for (int j = 0; j < _change.Length; j++)
            {
                if (sorces[i] == _change[j])
                {
                    result = false;
                }
            }

            // Example: old {11,12,13} and new {12,14,15}. IDs 11 and 13 are released and dropped
            // from the cache, and 12 stays.
            if (result && dic_skillPrefab.ContainsKey(sorces[i]))
            {
                m_skillmanager.ReleaseSkillPrefab(sorces[i], dic_skillPrefab[sorces[i]]);
                dic_skillPrefab.Remove(sorces[i]);
            }
            // Continuing that example, 12 is already cached, while 14 and 15 are loaded at indices
            // 1 and 2.
            if (!dic_skillPrefab.ContainsKey(_change[i]))
            {
                skillPrefab = m_skillmanager.LoadSkillPrefabs_Character(_change[i], true);
                dic_skillPrefab.Add(_change[i], skillPrefab);
            }
        }
    }

    /// <summary>
    /// Stores a skill's cooldown, read at level _lv, under the skill ID as a string and resets its
    /// remaining time to 0. When the skill row or the level row is missing, it only logs, and any
    /// earlier cooldown stays.
    /// </summary>
    public override void SetSkillCoolTime(int _unitId, int _skillId, string _nickname, int _lv)
    {
        TableDataSkillInfo tableSkillData = TableManager.instance.tableDataSkillInfo.GetData(_skillId);
        if (tableSkillData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData : SetSkillCooltime] Not Found TableDataSkillInfo : {0}", _skillId);
            return;
        }

        TableDataSkillLevelUp<int> tableLvUpData = TableManager.instance.tableSkillLevelUp.GetData(_skillId, _lv);
        if (tableLvUpData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_UnitData : SetSkillCooltime] Not Found tableLvUpData : {0}", _skillId);
            return;
        }

        float nCoolTime = tableLvUpData.coolTime;
        // Rounds to the nearest whole number: 2.4 gives 2 and 2.6 gives 3.
        nCoolTime = Mathf.Round(nCoolTime);

        // Updates or adds the entry, so repeated calls for the same skill are allowed.
        if (dic_skillCoolTime.ContainsKey(_skillId.ToString()))
        {
            dic_skillCoolTime[_skillId.ToString()] = nCoolTime;
        }
        else
        {
            dic_skillCoolTime.Add(_skillId.ToString(), nCoolTime);
        }

        SetRemainCoolTime(_skillId.ToString(), 0.0f);
    }

    /// <summary>
    /// Moves special skill cameras to a new skill set. Old IDs that are not in the new set lose
    /// their camera, and every new ID, kept ones included, gets SetSpecialSkillCamera. With old
    /// {11,12,13} and new {12,14,15}, cameras 11 and 13 are released and 12, 14 and 15 are set.
    /// Without a WorldMap_PC_Controller, nothing happens.
    /// </summary>
    public void ChangeSkillSpecialCamera(int[] sorces, int[] _change)
    {
        WorldMap_PC_Controller pcCon = GetComponent<WorldMap_PC_Controller>();
        if (pcCon == null)
        {
            return;
        }

        bool releaseAble = false;
        for (int i = 0; i < sorces.Length; i++)
        {
            for (int j = 0; j < _change.Length; j++)
            {
                if (sorces[i] == _change[j])
                {
                    releaseAble = true;
                    break;
                }
            }

            if(releaseAble)
            {
                // The flag is reset before the next old ID, so a match for one ID does not carry
                // over to the next.
                releaseAble = false;
                continue;
            }

            pcCon.pcState.allSkill.ReleaseSpecialSkillCamera(sorces[i]);
        }

        for (int i = 0; i < _change.Length; i++)
        {
            pcCon.pcState.allSkill.SetSpecialSkillCamera(_change[i]);
        }
    }
}
