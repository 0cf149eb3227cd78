/*
 * Holds the combat state of one unit (player, AI player or monster): hit points, skill slots,
 * cooldowns, special-skill gauges and timed status effects. Initialize fills statusData, the skill
 * dictionaries and the cooldowns, and it must run before the damage and cooldown methods, which
 * read statusData without null checks. GetDamage picks a damage formula by unit type, then handles
 * immunity, reflection and the damage totals kept by CharacterManager. AddStateAttribute and
 * DelStateAttribute keep m_SkillAttribute in step with visual effects, buff icons, repeating ticks
 * and end-of-effect coroutines. Skill prefabs are cached one per skill ID, shown by SetActiveSkill
 * and hidden again after their particle duration.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// The same GameObject must carry a UnitMagnification component, because UpdateUnitSpeed reads it
/// without a null check. PlayerUnitController2 or MonsterController are looked up for UI and effect
/// work, and most of those lookups are checked for null.
/// </summary>
public class UnitData : MonoBehaviour
{
	public float chargeAttackTime;
	/// <summary>
	/// Source of every stat getter used below. Initialize sets it from a team lookup, from a passed
	/// object or as a fresh monster status. SetShinmu replaces it with another unit's statusData.
	/// </summary>
	public StatusData statusData;
	/// <summary>
	/// Picks nearly every branch in this class. PLAYER and AI_PLAYER share the skill-slot setup,
	/// and MONSTER loads table-driven monster skills instead.
	/// </summary>
	public UnitDataType unitType;
	public int currentUseSkillID;
	/// <summary>
	/// Players take this from statusData.unitID and monsters from the unitIndex argument. It is the
	/// key into the base-character and job-step tables, and AddStateAttribute compares it with the
	/// attacker's unitId to decide whether runes are switched on.
	/// </summary>
	public int unitId { get; set; }
    /// <summary>
    /// Reads straight through statusData, so it throws a NullReferenceException if it is read
    /// before Initialize or SetShinmu has set statusData.
    /// </summary>
    public string unitName
	{
		get
        {
			return statusData.unitName;
        }
    }
    // 몬스터의 유형( 일반 , 보스 , 이벤트 )
    public int monster_type { get; set; }
    /// <summary>
    /// The six hp, sp and mp values can only be written from inside this class hierarchy. The
    /// setters here do not clamp, except that AddHP and AddPoint cap at the maximum and HitDamage
    /// floors hp at 0.
    /// </summary>
    public int maxHp { get; protected set; }
    public int maxSp { get; protected set; }
    public int maxMp { get; protected set; }
    public int hp { get; protected set; }
    public int sp { get; protected set; }
    public int mp { get; protected set; }
    public int jobStep { get; protected set; }

    /// <summary>
    /// A separate shield pool. The bleeding, poison and electric ticks check rechargeShieldHp &gt;
    /// 0 to send their damage to the shield instead of to health.
    /// </summary>
    public int rechargeShieldMaxHp { get; protected set; }
    public int rechargeShieldHp { get; protected set; }
    /// <summary>
    /// Damage multiplier read only by GetDamage_Shinmu. Initialize resets it to 1 and SetShinmu
    /// sets it to the AddDamage argument.
    /// </summary>
    protected float increaseDamage;
	/// <summary>
	/// Filled in Initialize from a child named "SkillEffectParent". SetDurationEffect dereferences
	/// it without a check, so any unit that receives status effects needs that child.
	/// </summary>
	public Transform skillEffectParent;
    public Transform skillEffectParentTop;
    public Transform skillEffectParentButtom;
    public float dash_max_time = 1f;
    public float vehicle_height = 0.7f;
	public float moveSpeed { get; set; }
	public float attackSpeed { get; protected set; }
    public bool IsCritical { get; protected set; }
    public bool IsImmune { get; set; }
    public int attribute
    {
        get { return statusData.attribute; }
    }
	/// <summary>
	/// One-second wait object, created once in Awake so it can be reused.
	/// </summary>
	public WaitForSeconds m_DOT01fSecond;
	/// <summary>
	/// The five three-slot arrays below share one index: 0, 1 and 2 match E_BUTTONS.SKILL1, SKILL2
	/// and SKILL3. skill_ID holds the base skill, special_skillID the table's max_skill_id,
	/// special_skillAmount and special_SkillMax the gauge, and curPossibleSkill the skill the slot
	/// offers at the moment.
	/// </summary>
	public int[] skill_ID = new int[3];
    public int[] special_skillID = new int[3];
    public int[] special_skillAmount = new int[3];
    public int[] special_SkillMax = new int[3];
    public int[] curPossibleSkill = new int[3];
    /// <summary>
    /// UpdateUnitSpeed overwrites walkSpeed and dashSpeed. Slow and freeze effects act on them
    /// through m_unitstate_skill.IsSlowAttackValue.
    /// </summary>
    public float walkSpeed;
	public float dashSpeed;
	public float rotationSpeed;
	public float walkAccel;
	public float battleDashSpeed;
	public float battleAccel;
	public float dashDis_MAX;
	public float dashDis_MIN;
	public int spawn_index;
    /// <summary>
    /// When false, AddStateAttribute drops STUN before it creates or refreshes any entry.
    /// </summary>
    public bool IsSturn_OK = true;

	/// <summary>
	/// Skill_Info per skill ID. Initialize, SetMonsterSkill and FetchPrefab fill it, and several of
	/// those steps use Add with no guard. Dictionary.Add throws on a duplicate key, so Initialize
	/// runs on fresh dictionaries, or the same IDs would throw on a second run.
	/// </summary>
	public Dictionary<int, Skill_Info> dic_skillInfo = new Dictionary<int, Skill_Info>();
    /// <summary>
    /// One prefab instance per skill ID. The SetActiveSkill methods move and reactivate this same
    /// object on each use instead of creating new ones.
    /// </summary>
    public Dictionary<int, GameObject> dic_skillPrefab = new Dictionary<int, GameObject>();
    public bool IseventBoss = false;
	/// <summary>
	/// Both cooldown dictionaries are keyed by the skill ID turned into a string. The getters below
	/// return -1 for a key that is missing.
	/// </summary>
	protected Dictionary<string, float> dic_skillCoolTime = new Dictionary<string, float>();
	protected Dictionary<string, float> dic_remainTime = new Dictionary<string, float>();   //아직 남아있는 쿨타임
    /// <summary>
    /// Initialize sets ENEMY for players and AI players and PLAYER for monsters.
    /// GetTargetTag_String returns it in lower case.
    /// </summary>
    public E_TagDefine targetTag;
    public bool isChargeOn = false;
    /// <summary>
    /// init is called with 1 for character skills and with 2 for monster skills before prefabs are
    /// loaded. FetchPrefab passes its own st value.
    /// </summary>
    public SkillManager m_skillmanager = new SkillManager();
    /// <summary>
    /// Active status effects keyed by the StateAttribute value as an int, with at most one entry
    /// per effect kind. A new application either creates the entry or refreshes the existing one.
    /// </summary>
    public Dictionary<int, AttrbuteInfo> m_SkillAttribute = new Dictionary<int, AttrbuteInfo>();
    /// <summary>
    /// Set up in other code. This class never writes attackStartID, btypeAttackStartID or the
    /// hit-count fields.
    /// </summary>
    public int attackStartID; //일반 공격 어택스타트 아이디.
    public int btypeAttackStartID; // 채공 시작 아이디
    public int specialActionID;
    public int chargetAttackID;
    public int currentHitCount;  //일반 공격 콤보
    public int maxHitCount;  //일반 맥스 공격 콤보
    public int currentSkillSection;
    public int currentSkillHitCount;

    /// <summary>
    /// Flags shared with the effect code: IsSturn, IsFreeze, IsStaminabarrier with barrierHP, and
    /// IsSlowAttackValue. A value of 0 in IsSlowAttackValue means no speed factor applies.
    /// </summary>
    public UnitState_Skill m_unitstate_skill = new UnitState_Skill();

    // Use this for initialization
    protected virtual void Awake()
    {
        m_DOT01fSecond = new WaitForSeconds(1f);
    }

    /// <summary>
    /// Sets the unit up in order: log registration, cooldown reset, effect anchors, statusData, hp,
    /// then skills by unit type, and finally speeds. _status is needed for monsters, because the
    /// MONSTER branch reads it without a null check.
    /// </summary>
    public virtual void Initialize(int unitIndex, int level, string nick_name_, TableDataStageMonsters _status = null, StatusData _statusData = null)
    {
        // 전투에서 사용된 캐릭터 info 리스트에 추가
        if (unitType == UnitDataType.PLAYER || unitType == UnitDataType.AI_PLAYER)
        {
            // Friendly player units go into the character log list. In PVE stages an enemy-side
            // player unit goes into the enemy log list instead.
            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
            if (p != null && !p.isEnemy)
            {
                CharacterManager.instance.RegistLogData(unitIndex);
            }
            if (Main.stageType == E_StageEventType.PVE)
            {
                if (p != null && p.isEnemy)
                {
                    CharacterManager.instance.RegistEnemyLogData(unitIndex);
                }
            }
        }
        // 쿨타임 데이터 초기화
        ClearSkillCoolTimeData();

        skillEffectParent = transform.Find("SkillEffectParent");
        if (skillEffectParent != null)
        {
            skillEffectParentTop = skillEffectParent.Find("TopEffect");
            skillEffectParentButtom = skillEffectParent.Find("ButtEffect");
        }
        // When _status is given, its status_index picks the monster stats instead of unitIndex.
        // For example, unitIndex 5 with status_index 0 uses 5, and status_index 12 uses 12. unitId
        // stays unitIndex either way.
        int debug_monster_index = 0;
        if (_status != null)
        {
            debug_monster_index = _status.status_index;
        }
        if (unitType == UnitDataType.PLAYER)
        {
            if (_statusData == null)
            {
                if (nick_name_ != null)
                {
                    statusData = SingleDungeonData.instance.GetTeamCharacterStatusData(nick_name_ + unitIndex.ToString());
                }
            }
            else
            {
                statusData = _statusData;
            }
            this.unitId = statusData.unitID;
        }
        else
        {
            statusData = new StatusData();
            statusData.Activate_Monster( (debug_monster_index == 0 ? unitIndex : debug_monster_index) , level, unitType);
            this.unitId = unitIndex;
            if (_status != null)
            {
                monster_type = _status.monster_type;
            }
        }

        // hp and maxHp both come from DefaultHP cut down to an int. mp, sp and their maximums are
        // not set here; InitializeHP, SetShinmu and Revival are the paths shown that set them.
        maxHp = hp = (int)statusData.DefaultHP;

        demonformGauge_amount = 0;
        //신무 게이지 차는 양
        if (UI_Shinmu.instance != null)
        {
            // Slot index 3 in FindSpecialSkillMaxValue returns the transform gauge. This has to
            // come after unitId is set, because that lookup uses unitId.
            UI_Shinmu.instance.AccumMaxGauge(this.FindSpecialSkillMaxValue(3));
        }

        if (unitType == UnitDataType.PLAYER || unitType == UnitDataType.AI_PLAYER)
        {
            targetTag = E_TagDefine.ENEMY;
            // PC가 사용하는 스킬
            m_skillmanager.init(this.gameObject, 1);

            // The charge attack ID is read by unitIndex, while the speed data at the end of this
            // method is read by unitId. For players those two IDs can differ.
            TableDataBaseCharacter tableBaseCharacterData = TableManager.instance.tableBaseCharacter.GetData(unitIndex);
            if (tableBaseCharacterData != null)
            {
                chargetAttackID = tableBaseCharacterData.chargeAttackID;
            }
            GameObject prefab = null;

            if (statusData.originStatus != null)
            {
                // The job step is stored before the skills. GetNormalAttackMaxCount and the other
                // job-step getters depend on it later.
                SetJobStep(statusData.originStatus.JobStep);
                // SelectSkills is keyed by the strings "0", "1" and "2". A slot with no selection,
                // or whose selected ID is missing from Skills, is skipped and keeps its earlier
                // array values.
                for (int cnt = 0; cnt < 3; cnt++)
                {
                    string str_skillID = cnt.ToString();
                    if(statusData.originStatus.SelectSkills.ContainsKey(str_skillID) == false)
                    {
                        continue;
                    }

                    int skillId = statusData.originStatus.SelectSkills[str_skillID];

                    CSkillV tmp_skill = null;
                    for (int hh = 0; hh < statusData.originStatus.Skills.Count; hh++)
                    {
                        if (statusData.originStatus.Skills[hh].ID == statusData.originStatus.SelectSkills[str_skillID])
                        {
                            tmp_skill = statusData.originStatus.Skills[hh];
                            break;
                        }
                    }

                    if(tmp_skill == null)
                    {
                        continue;
                    }

                    Skill_Info normalSkillInfo = new Skill_Info();
                    normalSkillInfo.Initialize(skillId, tmp_skill.Lv, 0, 0);
                    // A skill with a secret book but no loaded book info gets the book from the
                    // inventory. The item returned is used without a null check.
                    if (tmp_skill.SecretBookID > 0)
                    {
                        if(tmp_skill.BookInfo == null || tmp_skill.BookInfo.UniqueID == 0)
                        {
                            CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem(tmp_skill.SecretBookID);
                            tmp_skill.BookInfo = item.skill_book;
                        }
                    }
                    if (tmp_skill.BookInfo != null)
                    {
                        normalSkillInfo.SetSkillBookOption(tmp_skill.BookInfo.ID, tmp_skill.BookInfo.LifeTime, tmp_skill.BookInfo.Percent, tmp_skill.BookInfo.Value);
                    }

                    if(tmp_skill.Rune != null)
                    {
                        for(int hh = 0; hh < tmp_skill.Rune.Count; hh++)
                        {
                            normalSkillInfo.SetRuneOption(tmp_skill.Rune[hh].ID, tmp_skill.Rune[hh].Value);
                        }
                    }
                    
                    // The guard lets the same skill ID sit in more than one slot without Add
                    // throwing. The first slot's Skill_Info, with its book and rune options, is
                    // kept.
                    if (dic_skillInfo.ContainsKey(skillId) == false)
                    {
                        dic_skillInfo.Add(skillId, normalSkillInfo);
                    }
                    
                    if (dic_skillPrefab.ContainsKey(skillId) == false)
                    {
                        prefab = m_skillmanager.LoadSkillPrefabs_Character(skillId);

                        dic_skillPrefab.Add(skillId, prefab);
                    }

                    // This must come after the Skill_Info is stored, because SetSkillCoolTime
                    // applies rune_coolTime_per only when dic_skillInfo already holds the skill.
                    SetSkillCoolTime(unitId, skillId, nick_name_, (int)tmp_skill.Lv);

                    // The table row must exist here, since it is dereferenced directly. Its
                    // max_skill_id is the skill the slot switches to once the gauge fills in
                    // AccumSkillSpecialCharge.
                    TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(skillId);
                    int max_skill_id = table.max_skill_id;
                    int special_skill_lv = 1;
                    // The special skill takes the same book and rune options as its base skill,
                    // but is fixed at level 1.
                    if (dic_skillInfo.ContainsKey(max_skill_id) == false)
                    {
                        Skill_Info maxSkillInfo = new Skill_Info();
                        maxSkillInfo.Initialize(max_skill_id, special_skill_lv, 0, 0);
                        if (tmp_skill.BookInfo != null)
                        {
                            maxSkillInfo.SetSkillBookOption(tmp_skill.BookInfo.ID, tmp_skill.BookInfo.LifeTime, tmp_skill.BookInfo.Percent, tmp_skill.BookInfo.Value);
                        }
                        if (tmp_skill.Rune != null)
                        {
                            for (int hh = 0; hh < tmp_skill.Rune.Count; hh++)
                            {
                                maxSkillInfo.SetRuneOption(tmp_skill.Rune[hh].ID, tmp_skill.Rune[hh].Value);
                            }
                        }
                        dic_skillInfo.Add(max_skill_id, maxSkillInfo);
                    }
                    if (dic_skillPrefab.ContainsKey(max_skill_id) == false)
                    {
                        prefab = m_skillmanager.LoadSkillPrefabs_Character(max_skill_id);

                        dic_skillPrefab.Add(max_skill_id, prefab);
                    }


                    skill_ID[cnt] = skillId;
                    special_skillID[cnt] = max_skill_id;
                    special_skillAmount[cnt] = 0;
                    special_SkillMax[cnt] = this.FindSpecialSkillMaxValue(cnt);


                    CSkillV special_skill = null;
                    // If the unit does not own the special skill, a level 1 CSkillV is added to
                    // originStatus.Skills. This changes the shared status list, and later lookups
                    // by ID then find it.
                    special_skill = statusData.originStatus.Skills.Find(x => x.ID == max_skill_id);
                    if (special_skill == null)
                    {
                        special_skill = new CSkillV();
                        special_skill.ID = max_skill_id;
                        special_skill.Lv = 1;
                        statusData.originStatus.Skills.Add(special_skill);
                    }

                    SetSkillCoolTime(unitId, max_skill_id, nick_name_, special_skill_lv);

                    // Every filled slot starts on its base skill. The special skill becomes
                    // available only after the gauge fills.
                    curPossibleSkill[cnt] = skill_ID[cnt];
                }

                // Unit 10104001 also gets an entry for skill 1405. Add throws if 1405 was already
                // registered by a slot.
                if (statusData.unitID == 10104001)
                {
                    Skill_Info skillinfo = new Skill_Info();
                    skillinfo.Initialize(1405, 0, 0, 0);
                    dic_skillInfo.Add(1405, skillinfo);
                }

                //기본 스킬 정보 저장.
                Skill_Info info = new Skill_Info();
                info.Initialize(1001, 0, 0, 0);
                dic_skillInfo.Add(1001, info);

            }

        }
        else if (unitType == UnitDataType.MONSTER)
        {
            targetTag = E_TagDefine.PLAYER;
            // Monsters load up to three table skills. The third slot has no cooldown and no summon
            // data. A skill ID of 0 loads nothing, but SetMonsterSkill still adds a list entry for
            // it.
            SetMonsterSkill(_status.monster_skill1, _status.monster_skill1cool, _status.summon_index_1, _status.summon_count, _status.summon_countmax);
            skill_ID[0] = _status.monster_skill1;
            SetMonsterSkill(_status.monster_skill2, _status.monster_skill2cool, _status.summon_index_2, _status.summon_count_2, _status.summon_countmax_2);
            skill_ID[1] = _status.monster_skill2;
            SetMonsterSkill(_status.monster_skill3, 0, 0, 0, 0);
            skill_ID[2] = _status.monster_skill3;

            IseventBoss = _status.monster_type == (int)MonsterType.EVENTBOSS ? true : false;
        }

        // Copies the table's base move and attack speeds into UnitMagnification before
        // UpdateUnitSpeed reads them. If the table row or the component is missing, the speeds
        // already on the component are kept.
        TableDataBaseCharacter tableData = TableManager.instance.tableBaseCharacter.GetData(unitId);
        UnitMagnification tempUnitM = this.GetComponent<UnitMagnification>();

        if (tableData != null && tempUnitM != null)
        {
            tempUnitM.moveSpeed = tableData.base_move_speed;
            tempUnitM.attackSpeed = tableData.base_attack_speed;
            specialActionID = tableData.specialActionID;
        }

        // Needs statusData and the UnitMagnification component. increaseDamage is reset after it,
        // so an earlier SetShinmu multiplier does not survive a fresh Initialize.
        UpdateUnitSpeed();
        increaseDamage = 1f;
    }

	/// <summary>
	/// Empty here. Being virtual, it can be overridden by a subclass.
	/// </summary>
	public virtual void Clear()
    {

    }

    /// <summary>
    /// Second overload with an empty body. A subclass can override it with a network-style setup
    /// that takes speeds and selected skills.
    /// </summary>
    public virtual void Initialize(int _unitID, float _moveSpeed, float _attackSpeed, ushort[] _selectSkills, bool isLocal = false)
    {

    }

    /// <summary>
    /// Sets both values as given. Nothing checks that _hp stays at or below _maxHp.
    /// </summary>
    public void InitializeHP(int _hp, int _maxHp)
    {
        hp = _hp;
        maxHp = _maxHp;
    }

    public void ClearSkillCoolTimeData()
    {
        if (null != dic_skillCoolTime)
        {
            dic_skillCoolTime.Clear();
        }

        if (null != dic_remainTime)
        {
            dic_remainTime.Clear();
        }
    }

    /// <summary>
    /// Cooldown = table coolTime × (1 − base reduction), minus the ascension ability × 0.001,
    /// floored at 0, then × (1 − rune reduction). For example, 10 with 0.2 gives 8, ability 500
    /// makes it 7.5, and a rune of 0.1 gives 6.75. Missing table rows log a warning and leave the
    /// cooldown unchanged.
    /// </summary>
    public virtual void SetSkillCoolTime(int _unitId, int _skillId, string _nickname, int _lv)
    {
        TableDataSkillInfo tableData = TableManager.instance.tableDataSkillInfo.GetData(_skillId);
        if (tableData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[UnitData : SetSkillCooltime] Not Found TableDataSkillInfo : {0}", _skillId);
            return;
        }

        TableDataSkillLevelUp<int> tableLvUpData = TableManager.instance.tableSkillLevelUp.GetData(_skillId, _lv);
        if (tableLvUpData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[PlayerUnitController2 : SetSkillCooltime] Not Found tableLvUpData : {0}", _skillId);
            return;
        }
        //쿨타임 : 설정된 쿨타임 - (쿨타임 * 쿨타임 감소 비율)
        float cooltime = tableLvUpData.coolTime - (tableLvUpData.coolTime * statusData.GetBase_DecreaseCooltiem_Percent());

        // 쿨타임 감소 어센션 스킬 검사
        if (null != SingleDungeonData.instance)
        {
            // The character status is found by name plus unitId, which is the same key form
            // Initialize uses with nickname plus index.
            string characterName = this.unitName + this.unitId.ToString();
            CharacterStatus temp_status = SingleDungeonData.instance.GetCharacterStatus(characterName);
            if (temp_status != null)
            {
                float decise_cooltime = temp_status.GetCharcterStatusAbility(_skillId, 50101);
                decise_cooltime = decise_cooltime * 0.001f;

                cooltime -= decise_cooltime;
                // The floor only applies in this branch. The rune step that follows can only
                // shrink a non-negative value, so the result stays at 0 or above.
                cooltime = Mathf.Max(0, cooltime);
            }
        }

        if(dic_skillInfo.ContainsKey(_skillId) == true)
        {
            cooltime -= cooltime * dic_skillInfo[_skillId].rune_coolTime_per;
        }

        if (dic_skillCoolTime.ContainsKey(_skillId.ToString()))
        {
            dic_skillCoolTime[_skillId.ToString()] = cooltime;
        }
        else
        {
            dic_skillCoolTime.Add(_skillId.ToString(), cooltime);
        }
        // Storing or updating a cooldown always resets the remaining time for that skill to 0.
        SetRemainCoolTime(_skillId.ToString(), 0);
    }

    /// <summary>
    /// Raw setter by string key, with none of the table or rune arithmetic. It adds the key first
    /// if it is missing, then overwrites it.
    /// </summary>
    public void SetSkillCoolTime(string _skillID, float _coolTime)
    {
        if(dic_skillCoolTime.ContainsKey(_skillID) == false)
        {
            dic_skillCoolTime.Add(_skillID, 0f);
        }

        dic_skillCoolTime[_skillID] = _coolTime;
    }
    /// <summary>
    /// Returns -1 when the skill has no entry, so callers can tell "unknown" apart from a cooldown
    /// of 0.
    /// </summary>
    public float GetSkillCoolTime(string _skillId)
    {
        if (!dic_skillCoolTime.ContainsKey(_skillId))
        {
            return -1f;
        }

        return dic_skillCoolTime[_skillId];
    }
    public void SetRemainCoolTime(string _skillId, float _time)
    {
        if (dic_remainTime.ContainsKey(_skillId))
        {
            dic_remainTime[_skillId.ToString()] = _time;
        }
        else
        {
            dic_remainTime.Add(_skillId.ToString(), _time);
        }
    }
    /// <summary>
    /// Returns -1 for an unknown skill, the same convention as GetSkillCoolTime.
    /// </summary>
    public float GetRemainCoolTime(string _skillId)
    {
        if (!dic_remainTime.ContainsKey(_skillId))
        {
            return -1f;
        }

        return dic_remainTime[_skillId];
    }

    /// <summary>
    /// Loads and caches a monster skill, then adds a MonsterSkillInfo to the MonsterController's
    /// list. Returning early skips that list entry: when the prefab fails to load, and for every
    /// passive_character skill. A skill already in dic_skillPrefab skips loading but is still added
    /// to the list.
    /// </summary>
    public void SetMonsterSkill(int id, float _cooltime, int _summonindex, int _summoncount, int _summonmax)
    {
        float skill_range = 0f;
        if (id != 0)
        {
            //몬스터가 쓰는 스킬
            m_skillmanager.init(this.gameObject, 2);
            if (!dic_skillPrefab.ContainsKey(id))
            {
                GameObject prefab = m_skillmanager.LoadSkillPrefabs(id);
                if (prefab == null)
                {
                    return;
                }
                // The prefab takes the unit's scale, so skills on a scaled-up monster scale with
                // it.
                prefab.transform.localScale = transform.localScale;
                Skill_Info skillInfo = new Skill_Info();
                if (!dic_skillInfo.ContainsKey(id))
                {
                    // Monster skills are set up at level 0 with the third argument -1, and get
                    // empty book options.
                    skillInfo.Initialize(id, 0, -1, 0);
                    skillInfo.SetSkillBookOption(0, 0, 0, 0);
                    dic_skillInfo.Add(id, skillInfo);
                }
                else
                {
                    skillInfo = dic_skillInfo[id];
                }
                // A passive skill is cached, and put on the monster itself as a status effect,
                // only when its duration attribute is 10005. Other passive skills are neither
                // cached nor listed.
                if (skillInfo.skill_type == "passive_character")
                {
                    if (skillInfo.duration == 10005)
                    {
                        TableDataSkillInfo tableDataSkillInfo = TableManager.instance.tableDataSkillInfo.GetData(id);
                        if (tableDataSkillInfo != null)
                        {
                            TableDataBaseInfoSkillEffect tableData = TableManager.instance.tableDataInfoSkillEffect.GetData(tableDataSkillInfo.prefabs[0]);
                            if (tableData != null)
                            {
                                // Multiplies each axis of the unit's scale by the effect table's
                                // scale. For example, a unit scale of 2 and a table x of 1.5 give
                                // x = 3.
                                prefab.transform.localScale = new Vector3(transform.localScale.x * tableData.scale.x,
                                    transform.localScale.y * tableData.scale.y,
                                    transform.localScale.z * tableData.scale.z);
                            }
                        }
                        dic_skillPrefab.Add(id, prefab);
                        AddStateAttribute(this, id, skillInfo.duration, skillInfo.durationlifetime, skillInfo.durationvalue);
                    }
                    return;
                }
                else
                {
                    dic_skillPrefab.Add(id, prefab);

                    // AI에서 소환스킬에 대한 사거리를 측정해야하므로 몬스터스킬의 사거리를 구한다.
                    SkillObject skill_object = dic_skillPrefab[id].GetComponent<SkillObject>();
                    if (skill_object != null)
                    {
                        // Range is read from the level 0 row. When found, it is passed to the
                        // skill object with the "Player" tag and kept in skill_range.
                        TableDataSkillLevelUp<int> _table = TableManager.instance.tableSkillLevelUp.GetData(id, 0);
                        if (_table == null)
                        {
                            _table = TableManager.instance.tableSkillLevelUp.GetData(id, 0);
                            if (_table == null)
                            {
                                LogMgr.LogWarning(LogEnum.Default, string.Format("[UnitData : SetMonsterSkill] Not Found Skill Data. ID {0}", id));
                            }
                        }

                        if (_table != null)
                        {
                            skill_object.SetCommonSkillData(_table.range, "Player");
                            skill_range = _table.range;
                        }
                    }
                }
            }
        }
        MonsterController _monster = gameObject.GetComponent<MonsterController>();
        MonsterSkillInfo skillinfo_ = new MonsterSkillInfo(id, _cooltime, _summonindex, _summoncount, _summonmax);
        if (_monster != null)
        {
            // Without a MonsterController on the object, the skill is loaded but the AI does not
            // get a list entry.
            _monster.m_MySkillList.Add(skillinfo_);
        }
    }

    /// <summary>
    /// SP regenerates while idle, and while in the hit state as long as no button is held.
    /// </summary>
    public void UpdateRecovery(int state, bool isBtnPress)
    {
        if (state == (int)E_PC_State.IDLE)
        {
            RecoverySP();
        }
        else if (state == (int)E_PC_State.HIT && isBtnPress == false )
        {
            RecoverySP();
        }
    }
    /// <summary>
    /// Only forwards the soul amount to the Shinmu UI gauge. Unlike the SHINMU orb in CatchOrb, it
    /// does not add to demonformGauge_amount.
    /// </summary>
    public void SetSoul(float soulPower)
    {
        if (UI_Shinmu.instance != null)
            UI_Shinmu.instance.AccumCharge(soulPower);
    }

    /// <summary>
    /// Applies a picked-up orb. On the world map, only the local player's WorldMap_PC_Controller
    /// applies it, so remote copies ignore the pickup.
    /// </summary>
    public void CatchOrb(OrbType type, int mount)
    {
    	if (WorldMap_PacketManager.instance != null)
		{
            WorldMap_PC_Controller pc_con = GetComponent<WorldMap_PC_Controller>();
            if (pc_con != null)
            {
                if (WorldMap_FieldManager.instance.CheckLocalPlayer(pc_con.objectID) == false)
                {
                    return;
                }
            }
        }

        switch (type)
        {
            case OrbType.HP:
                {
                    // AddPoint caps at the maximum but does not floor, so a negative mount can
                    // push hp below 0.
                    hp = AddPoint(hp, maxHp, mount);
                }
                break;
            case OrbType.MP:
                {
                    mp = AddPoint(mp, maxMp, mount);
                }
                break;
            case OrbType.SHINMU:
                {
                    if(statusData != null)
                    {
                        // Adds the return-soul bonus and truncates it. For example, mount 100 with
                        // GetReturnSoul 0.25 gives 125. The same rule applies to the three skill
                        // orbs below.
                        mount += (int)((float)mount * statusData.GetReturnSoul());  //오브
                    }
                    demonformGauge_amount += mount;
                    if(UI_Shinmu.instance != null)
                    {
                        UI_Shinmu.instance.AccumCharge(mount);
                    }
                }
                break;
            case OrbType.SKILL_A:
                {
                    if (statusData != null)
                    {
                        mount += (int)((float)mount * statusData.GetReturnSoul());
                    }
                    // SKILL_A charges slot 0 against that slot's gauge maximum. SKILL_B and
                    // SKILL_C charge slots 1 and 2 in the same way.
                    AccumSkillSpecialCharge(E_BUTTONS.SKILL1, mount, this.special_SkillMax[0]);
                }
                break;
            case OrbType.SKILL_B:
                {
                    if (statusData != null)
                    {
                        mount += (int)((float)mount * statusData.GetReturnSoul());
                    }
                    AccumSkillSpecialCharge(E_BUTTONS.SKILL2, mount, this.special_SkillMax[1]);
                }
                break;
            case OrbType.SKILL_C:
                {
                    if (statusData != null)
                    {
                        mount += (int)((float)mount * statusData.GetReturnSoul());
                    }
                    AccumSkillSpecialCharge(E_BUTTONS.SKILL3, mount, this.special_SkillMax[2]);
                }
                break;
        }
    }

    /// <summary>
    /// Plain setter with no clamping against 0 or maxHp.
    /// </summary>
    public void SetHP(int HP)
    {
        hp = HP;
    }

    public DropOrbInfo DropOrbInfo()
    {
        return statusData.GetOrbInfo();
    }

    /// <summary>
    /// Same as InitializeHP.
    /// </summary>
    public void SetUnitHP(int _hp, int _maxHp)
    {
        InitializeHP(_hp, _maxHp);
    }

    /// <summary>
    /// Counts SHINMU orb charge gathered in battle. Initialize resets it to 0.
    /// </summary>
    public int demonformGauge_amount { get; set; }
    
    public void SetCurrentRechargeShieldHP(int _shieldHp)
    {
    	rechargeShieldHp = _shieldHp;
    }
    /// <summary>
    /// Sets current and maximum shield together without checking one against the other.
    /// </summary>
    public void SetUnitRechargeShieldHP(int _shieldHp, int _shieldMaxHp)
    {
    	rechargeShieldHp = _shieldHp;
    	rechargeShieldMaxHp = _shieldMaxHp;
    }

    // return 최종데미지 (치명타 포함)
    public float GetDamage(int combo, UnitData targetData, float criticalDamage, int skillID = 0)
    {
        float damage = 0f;
        if (unitType == UnitDataType.PLAYER || unitType == UnitDataType.AI_PLAYER)
        {
            // Unit ID 10105001 takes the GetDamage_Shinmu path, which ignores criticalDamage and
            // skillID.
            if (unitId == 10105001)
            {
                damage = GetDamage_Shinmu(combo, targetData);
            }
            else
            {
                damage = GetDamage_Player(combo, targetData, criticalDamage, skillID);
            }
        }
        else
        {
            damage = GetDamage_Monster(combo, targetData, criticalDamage, skillID);
        }

        //면역 무적 판정
        if (targetData.IsImmune)
        {
            damage = 0f;
        }

        //반사 판정
        if (CheckReflect(targetData, damage))
        {
            // Reflection only applies while this attacker still has hp. The reflected hit goes
            // through HitDamage, so a stamina barrier on the attacker absorbs it first.
            if (hp > 0)
            {
                if (this.unitType == UnitDataType.MONSTER)
                {
                    MonsterController tempMons = this.gameObject.GetComponent<MonsterController>();
                    HitDamage((int)damage);
                    tempMons.UpdateUIDamage((int)damage, criticalDamage);

                    if (tempMons.hpBar != null)
                    {
                        tempMons.hpBar.SetHp(hp, maxHp);
                    }
                    // barrierHP above 0 means the barrier absorbed the reflected hit. The monster
                    // panels are then given the current hp for both values instead of hp minus the
                    // damage.
                    if (0 >= m_unitstate_skill.barrierHP)
                    {
                        if (UI_MonsterInfo.instance != null)
                            UI_MonsterInfo.instance.SetHp(hp, hp - (int)damage, maxHp, monster_type, 0, true);

                        UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo info = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(
                            (int)EventDefine.eCategory.UI,
                            (int)EventDefine.eEvent_UI.SWITCH_MONSTERINFO,
                            EventManager.eEventDisseminate.None).event_param;
                        info.SetInfo(hp, hp - (int)damage, this);
                    }
                    else
                    {
                        if (UI_MonsterInfo.instance != null)
                            UI_MonsterInfo.instance.SetHp(hp, hp, maxHp, monster_type, 0, true);

                        UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo info = (UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(
                            (int)EventDefine.eCategory.UI,
                            (int)EventDefine.eEvent_UI.SWITCH_MONSTERINFO,
                            EventManager.eEventDisseminate.None).event_param;
                        info.SetInfo(hp, hp, this);
                    }
                }
                else
                {
                    PlayerUnitController2 tempPlayer = this.gameObject.GetComponent<PlayerUnitController2>();
                    HitDamage((int)damage);
                    if (tempPlayer != null)
                    {
                        tempPlayer.UpdateUIDamage((int)damage, false);
                        if (tempPlayer.isAutoChar == false)
                        {
                            EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
                        }
                        else
                        {
                            if (Main.stageType == E_StageEventType.STORY)
                            {
                                EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI_AI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
                            }
                        }
                    }
                }
            }
        }
        // Runs whether or not damage landed, so IsImmune guards exactly one GetDamage call.
        targetData.IsImmune = false;   //데미지가 들어가기 1회만 무적되도록 한다.

        // Damage totals: a friendly player adds its attack total, and in PVE the enemy's hit
        // total. An enemy-side player adds the hit total of the target and, in PVE, its own enemy
        // attack total. Monsters only add the hit total of the target.
        if (this.unitType == UnitDataType.PLAYER)
        {
            PlayerUnitController2 tempPlayer = this.GetComponent<PlayerUnitController2>();
            if (tempPlayer.isEnemy == true)
            {
                CharacterManager.instance.SetPlayerTotalHitDamege(targetData.unitId, damage);
                if (Main.stageType == E_StageEventType.PVE)
                {
                    CharacterManager.instance.SetEnemyPlayerTotalAttackDamege(this.unitId, damage);
                }
            }
            else
            {
                CharacterManager.instance.SetPlayerTotalAttackDamege(this.unitId, damage);
                if (Main.stageType == E_StageEventType.PVE)
                {
                    CharacterManager.instance.SetEnemyPlayerTotalHitDamege(targetData.unitId, damage);
                }
            }
        }
        else if (this.unitType == UnitDataType.AI_PLAYER)
        {
            PlayerUnitController2 tempPlayer = this.GetComponent<PlayerUnitController2>();
            if (tempPlayer.isEnemy == true)
            {
                CharacterManager.instance.SetPlayerTotalHitDamege(targetData.unitId, damage);
                if (Main.stageType == E_StageEventType.PVE)
                {
                    CharacterManager.instance.SetEnemyPlayerTotalAttackDamege(this.unitId, damage);
                }
            }
            else
            {
                CharacterManager.instance.SetPlayerTotalAttackDamege(this.unitId, damage);
                if (Main.stageType == E_StageEventType.PVE)
                {
                    CharacterManager.instance.SetEnemyPlayerTotalHitDamege(targetData.unitId, damage);
                }
            }
        }
        else if (this.unitType == UnitDataType.MONSTER)
        {
            CharacterManager.instance.SetPlayerTotalHitDamege(targetData.unitId, damage);
        }

        return damage;
    }

    public bool CheckAvoid()
    {
        // UnityEngine.Random.Range with ints excludes the maximum, so the roll is 1 to 10000. For
        // example, an avoid rate of 0.15 succeeds on rolls 1 to 1500, which is 15 percent.
        int rand = UnityEngine.Random.Range(1, 10001);
        if (rand <= (statusData.GetHit_Avoid() * 10000))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rolls the target's immunity rate on the same 1 to 10000 scale. A rate of 0 or below returns
    /// false.
    /// </summary>
    public bool CheckImmune(UnitData targetData)
    {
        int rand = UnityEngine.Random.Range(1, 10001);
        if (targetData.statusData.GetHit_Immune() > 0)
        {
            if (rand <= (targetData.statusData.GetHit_Immune() * 10000))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same roll as the overload above, using this unit's own immunity rate.
    /// </summary>
    public bool CheckImmune()
    {
        int rand = UnityEngine.Random.Range(1, 10001);
        if (statusData.GetHit_Immune() > 0)
        {
            if (rand <= (statusData.GetHit_Immune() * 10000))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Rolls the target's reflect rate on the 1 to 10000 scale, and only when damage is positive
    /// and the rate is above 0.
    /// </summary>
    public bool CheckReflect(UnitData targetData, float damage)
    {
        int rand = UnityEngine.Random.Range(1, 10001);
        if (damage > 0)
        {
            if (targetData.statusData.GetHit_ReflectRate() > 0)
            {
                if (rand <= (targetData.statusData.GetHit_ReflectRate() * 10000))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool CheckStateAttribute(float attackChance, float resistRate)
    {
        int rand = UnityEngine.Random.Range(1, 100);
        if (rand <= (attackChance * 100))
        {
            return false;     //공격자 St4 부여 확률에 도달했는 가 확인.
        }
        else
        {
            //방어자 St8 저항 확률 확인
            rand = UnityEngine.Random.Range(1, 100);
            if (rand <= (resistRate * 100))
            {
                return false;
            }
        }
        return false;
    }

    // return 최종데미지
    public float GetDamage_Monster(int combo, UnitData targetData, float criticalDamage, int skillID = 0)
    {
        float damage = 0;

        float baseDmg = statusData.GetBaseDamage();
        damage = GetApplySkillDamage(baseDmg, skillID, targetData);

        // criticalDamage is a bonus fraction. For example, 1000 with 0.5 gives 1500, and 0 leaves
        // it unchanged.
        damage += criticalDamage * damage;
        // 예: 레벨 차이 따른 추가 증감 효과
        int dif = statusData.unitLevel - targetData.statusData.unitLevel;
        if (dif < 4)
        {
            damage *= 1;
        }
        else if (dif >= 4 && dif <= 5)
        {
            damage *= 1.5f;
        }
        else if (dif >= 6 && dif <= 10)
        {
            damage *= 2;
        }
        else if (dif >= 11 && dif <= 15)
        {
            damage *= 2.5f;
        }
        else if (dif >= 16 && dif <= 20)
        {
            damage *= 3;
        }
        else if (dif >= 21)
        {
            damage *= 4;
        }

        // 예: 방어력 따른 최종 대미지 절감,
        float defense = targetData.GetDefence();
        if (defense > 0)
        {
            damage -= defense;
        }

        if (damage <= 0)
        {
            // Random.Range(1, 51) with ints gives 1 to 50.
            damage = UnityEngine.Random.Range(1, 51);
        }
        return damage;
    }

    /// <summary>
    /// Shinmu damage is base × increaseDamage, minus defense only when defense does not exceed it,
    /// then +5 percent per combo hit after the first. For example, base 1000, defense 200 and combo
    /// 5 give 800 × 1.2 = 960. Combo 0 gives ×0.95.
    /// </summary>
    public float GetDamage_Shinmu(int combo, UnitData targetData)
    {
        float damage = 0;

        float baseDmg = statusData.GetBaseDamage();
        baseDmg *= increaseDamage;
        // 예: 방어력 따른 최종 대미지 절감,
        float defense = targetData.GetDefence();
        if (defense > 0 && baseDmg >= defense)
        {
            damage = baseDmg - defense;
        }
        else
        {
            damage = baseDmg;
        }

        float comboMuitply = 1 + (combo - 1) * 0.05f;
        damage *= comboMuitply;

        return damage;
    }


    // return 최종데미지
    public float GetDamage_Player(int combo, UnitData targetData, float criticalDamage, int skillID = 0)
    {
        PlayerUnitController2 player = GetComponent<PlayerUnitController2>();
        float damage = 0;

        float baseDmg = statusData.GetBaseDamage();
		// With a skill, the skill's bonus percentage and status rolls apply. Without one,
		// GetApplyNormalDamage only rolls status effects (skipped while isDemonAni), and damage
		// stays equal to base damage.
		if (skillID != 0)
		{
			damage = GetApplySkillDamage(baseDmg, skillID, targetData);
		}
		else
		{
            if (player.isDemonAni == false)
            {
                GetApplyNormalDamage(baseDmg, targetData);
            }
			damage = baseDmg;
		}

        // The combo code is mapped to a table fraction. For example, atk_2 = 0.3 turns 1000 into
        // 1300. Unknown codes add nothing.
        float normalMultiple = 1f + GetNormalAttackdam(combo);
        damage *= normalMultiple;
        damage += criticalDamage * damage;
        // The flat normal-damage bonus is added to every hit, skills included. The skill bonus is
        // added only when skillID > 0.
        damage += statusData.GetAddNormalDamage();
        if (skillID > 0)
        {
            damage += statusData.GetAddSkillDamage();
        }

        // Only a target carrying a MonsterController gets an adjustment. A MONSTER target adds the
        // boss or common bonus. A PLAYER-typed target with that component subtracts the matching
        // reduction instead.
        MonsterController tempMonC = targetData.gameObject.GetComponent<MonsterController>();
        if (tempMonC != null)
        {
            if (targetData.unitType == UnitDataType.MONSTER)      
            {
                if (tempMonC.battleAttribute.monsterType == MonsterType.BOSS)
                {
                    damage += statusData.GetAddDamage_BossMonster();
                }
                else
                {
                    damage += statusData.GetAddDamage_CommonMonster();
                }
            }
            else if (targetData.unitType == UnitDataType.PLAYER)
            {
                if (tempMonC.battleAttribute.monsterType == MonsterType.BOSS)
                {
                    damage -= statusData.GetReduceHitDamage_BossMonster();
                }
                else
                {
                    damage -= statusData.GetReduceHitDamage_CommonMonster();
                }
            }
        }

        // 예: 방어력 따른 최종 대미지 절감,
        float defense = targetData.GetDefence();

        if (Main.stageType == E_StageEventType.PVE)
        {
            // PVE uses (damage × PK attack − defense × (1 + target PK defense)) × 0.5. For
            // example, 2000 × 1.1 − 300 × 1.2 = 1840, which halves to 920. Other stages subtract
            // positive defense only.
            damage = damage * statusData.GetPK_Attack() - defense * (1f + targetData.statusData.GetPK_Defence());
            damage *= 0.5f;
        }
        else if (defense > 0)
        {
            damage -= defense;
        }

        if (damage <= 0)
        {
            // Any result at or below 0 becomes a random 1 to 5. Random.Range excludes the upper
            // int.
            damage = UnityEngine.Random.Range(1, 6);
        }

        // Life steal is truncated to an int and capped at maxHp through AddHP. For example, 920
        // with 0.05 heals 46. The UI refresh event goes to the manual or auto-player panel.
        int heal = (int)((float)damage * statusData.GetStealHP_Percent());
        if (heal > 0)
        {
            AddHP(heal);
            if (player != null)
            {
                if (player.isAutoChar == false)
                {
                    EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
                }
                else
                {
                    if (Main.stageType == E_StageEventType.STORY)
                    {
                        EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI_AI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
                    }
                }
            }
        }

        //리셋쿨타임
        if (player != null)
        {
            if (player.isAutoChar == false)
            {
                // Only a manually controlled player can trigger this. A rate of 0.07 becomes 7,
                // and Random.Range(0, 100) < 7 succeeds 7 percent of the time, taking 1 second off
                // every skill cooldown.
                int per = (int)(statusData.GetAttack_DecreaseCooltiem_Percent() * 100f);
                if (UnityEngine.Random.Range(0, 100) < per)
                {
                    player.AllSkillCoolTimeDown(1f);
                }
            }
        }

        return damage;
    }

    /// <summary>
    /// Combo codes 1 to 4 map to the normal attacks, 5 to 7 to the batk entries, 10 to the charge
    /// attack, and 11 and 12 to the catch attacks. Any other code, or a missing table row, returns
    /// 0.
    /// </summary>
    public float GetNormalAttackdam(int comb)
    {
        TableDataSingleAtk tableData = TableManager.instance.tableDataSingleAtk.GetData(statusData.unitID); //기본 데미지를 가져오기 위함.
        if (tableData == null)
            return 0;

        switch (comb)
        {
            case 1:
                return tableData.atk_1;
            case 2:
                return tableData.atk_2;
            case 3:
                return tableData.atk_3;
            case 4:
                return tableData.atk_4;
            case 5:
                return tableData.batk_1;
            case 6:
                return tableData.batk_2;
            case 7:
                return tableData.batk_3;
            case 10:
                return tableData.chargeatk;
            case 11:
                return tableData.catchdam_1;
            case 12:
                return tableData.catchdam_2;
        }
        return 0;
    }

    /// <summary>
    /// 상성에 맞는 데미지를 리턴 한다. (상성 값에 따라 데미지가 증가 할 수 있음)
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="targetData"></param>
    /// <returns></returns>
    public List<AttibuteDamage> GetRaceDamage(float damage, UnitData targetData)
    {
        List<AttibuteDamage> resultList = new List<AttibuteDamage>();
        List<AttributeData> attackList = new List<AttributeData>();
        List<AttributeData> defenceList = new List<AttributeData>();
        AttibuteDamage attDmg = null;
        float result = 0f;
        float tempDamage = damage;

        // The types 1 and 2 choose the attacker-side and defender-side attribute lists. The lists
        // are replaced by whatever GetAttributelistType returns.
        attackList = statusData.GetAttributelistType(ref attackList, 1);                        //공격자의 종속성을 가져온다.
        defenceList = targetData.statusData.GetAttributelistType(ref defenceList, 2);           //방어자의 종속성을 가져온다.

        bool checkRace = false;

        //공격자의 종속에 따른 상성
        if (attackList.Count > 0)
        {
            for (int i = 0; i < attackList.Count; i++)
            {
                for (int j = 0; j < defenceList.Count; j++)
                {
                    if (attackList[i].AdvantageID.Equals(defenceList[j].ID))
                    {
                        checkRace = true;
                        result = attackList[i].Rate - defenceList[j].Rate;
                        break;
                    }
                }
                if (checkRace)
                {
                    if (result > 0)
                    {
                        attDmg = new AttibuteDamage();
                        attDmg.ID = attackList[i].ID;
                        attDmg.Damage = tempDamage * result;
                        resultList.Add(attDmg);
                    }
                    checkRace = false;
                }
                else
                {
                    result = attackList[i].Rate;
                    attDmg = new AttibuteDamage();
                    attDmg.ID = attackList[i].ID;
                    attDmg.Damage = tempDamage * result;
                    resultList.Add(attDmg);
                }
            }
        }
        return resultList;
    }

    /// <summary>
    /// Adds up the same per-attribute amounts that GetRaceDamage lists and returns only that bonus,
    /// not damage plus bonus. For example, one matched attribute at 0.2 and one unmatched at 0.3 on
    /// 1000 give 500.
    /// </summary>
    public float RaceDamage(float damage, UnitData targetData)
    {
        List<AttributeData> attackList = new List<AttributeData>();
        List<AttributeData> defenceList = new List<AttributeData>();
        float result = 0f;
        float resultDamage = 0f;
        float tempDamage = damage;

        attackList = statusData.GetAttributelistType(ref attackList, 1);                        //공격자의 종속성을 가져온다.
        defenceList = targetData.statusData.GetAttributelistType(ref defenceList, 2);           //방어자의 종속성을 가져온다.

        bool checkRace = false;

        //공격자의 종속에 따른 상성
        if (attackList.Count > 0)
        {
            for (int i = 0; i < attackList.Count; i++)
            {
                for (int j = 0; j < defenceList.Count; j++)
                {
                    if (attackList[i].AdvantageID.Equals(defenceList[j].ID))
                    {
                        checkRace = true;
                        result = attackList[i].Rate - defenceList[j].Rate;
                        break;
                    }
                }
                if (checkRace)
                {
                    if (result > 0)
                    {
                        resultDamage += tempDamage * result;
                    }
                    checkRace = false;
                }
                else
                {
                    result = attackList[i].Rate;
                    resultDamage += tempDamage * result;
                }
            }
        }

        return resultDamage;
    }

    public float GetDefence()
    {
        return statusData.GetDefencePoint();
    }

    /// <summary>
    /// Applies a hit to hp or to a stamina barrier. After the stage has ended, hits are ignored.
    /// Overflow past the barrier carries into hp. For example, barrierHP 100 and damage 250 leave
    /// −150: the barrier is removed and hp drops by 150, floored at 0.
    /// </summary>
    public void HitDamage(int damage)
    {
        if (CharacterManager.instance != null)
        {
            if (CharacterManager.instance.GetEndStage() == true)
            {
                LogMgr.LogWarning(LogEnum.Default, "Stage End, No Damage");
                return;
            }
        }
        if (m_unitstate_skill.IsStaminabarrier == true)
        {
            m_unitstate_skill.barrierHP -= damage;
            
            if (m_unitstate_skill.barrierHP <= 0)
            {
                // The barrier is removed before the overflow is applied. DelStateAttribute does
                // not touch barrierHP, so the negative leftover is still there when the next line
                // reads it.
                DelStateAttribute((int)StateAttribute.STAMINA_BARRIER);
                this.hp += m_unitstate_skill.barrierHP;
                m_unitstate_skill.barrierHP = 0;
                if(this.hp < 0)
                {
                    this.hp = 0;
                }
            }
        }
        else
        {
            hp -= damage;
            if (hp < 0)
            {
                hp = 0;
            }
        }

    	// During a tutorial, a PLAYER unit is refilled to maxHp right after every hit, so it
    	// cannot die there.
    	if (TutorialManager.instance != null)
		{
			if (TutorialManager.instance.IsTutorial() == true)
			{
				if (this.unitType.Equals(UnitDataType.PLAYER))
				{
					this.AddHP(maxHp);
				}
			}
		}
	}
    /// <summary>
    /// The shield only floors at 0. Damage beyond the shield is not carried into hp.
    /// </summary>
    public void HitRechargeShieldDamage(int damage)
    {
        rechargeShieldHp -= damage;

        if (rechargeShieldHp < 0)
        {
            rechargeShieldHp = 0;
        }
    }
    /// <summary>
    /// Caps at maxHp but does not floor, so a negative _value can drop hp below 0.
    /// </summary>
    public void AddHP(int _value)
    {
        int tempHp = hp + _value;

        if (maxHp < tempHp)
        {
            hp = maxHp;
        }
        else
        {
            hp = tempHp;
        }
    }

    /// <summary>
    /// Per-second costs (charge, guard, move) are scaled by Time.deltaTime, while one-shot actions
    /// use fixed costs. States with no cost are always enabled.
    /// </summary>
    public bool SpActionEnable(E_PC_State state)
    {
        float sp_consume = GetConsumeSp(state);

        if (sp_consume > sp) //sp가 부족한 경우 false
            return false;

        return true;
    }

    /// <summary>
    /// Returns true without checking or spending SP.
    /// </summary>
    public bool SpAction(E_PC_State state)
    {
		// SP 적용 안함
		return true;
    }

    /// <summary>
    /// Fails without spending when the cost is above mp. Otherwise it subtracts the truncated cost,
    /// and for PLAYER units it refreshes the MP bar.
    /// </summary>
    public bool MpAction(E_PC_SKILL state)
    {
        float mp_consume = GetConsumeMp(state);

        if (mp_consume > mp) //mp가 부족한 경우 false
            return false;

        mp -= (int)mp_consume;

		if (unitType == UnitDataType.PLAYER)
		{
			if (UI_UserInfo.instance != null)
			{
                UI_UserInfo.instance.SetMp(mp, maxMp);
            }
		}
        return true;
    }

    /// <summary>
    /// The cost is fixed at 0, so this returns true whenever mp is not negative and leaves mp
    /// unchanged.
    /// </summary>
    public bool MpAction_Skill(int id)
    {
        //MP 사용 안함
        int mp_consume = 0;

        if (mp_consume > mp) //mp가 부족한 경우 false
            return false;

        mp -= mp_consume;

        if (unitType == UnitDataType.PLAYER)
        {
            if (UI_UserInfo.instance != null)
            {
                UI_UserInfo.instance.SetMp(mp, maxMp);
            }
        }
        return true;
    }

    /// <summary>
    /// Refills hp, sp and mp to their maximums, then raises the manual or auto-player UI refresh
    /// event for PLAYER units.
    /// </summary>
    public void Revival()
    {
        hp = maxHp;
        sp = maxSp;
        mp = maxMp;

		if (unitType == UnitDataType.PLAYER)
		{
			PlayerUnitController2 playerUnit = this.gameObject.GetComponent<PlayerUnitController2>();
			if (playerUnit != null)
			{
                if (playerUnit.isAutoChar == false)
				{
					EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
				}
				else
				{
					if(Main.stageType == E_StageEventType.STORY)
					{
						EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI_AI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
					}
				}
			}
		}
    }
    /// <summary>
    /// Restores hp only, then refreshes the world user panel and raises the battle UI event
    /// unconditionally.
    /// </summary>
    public void Revival_World()
    {
        hp = maxHp;
        if (UI_UserInfo.instance != null)
            UI_UserInfo.instance.SetHp(hp, maxHp, false);
        EventManager.instance.CreateEventRegister((int)EventDefine.eCategory.UI, (int)EventDefine.eEvent_UI.SETTING_ON_BATTLE_PLAYER_UI, EventManager.eEventDisseminate.None).event_param.param = this.gameObject;
    }
    /// <summary>
    /// Adds 1 to hp with no cap at maxHp.
    /// </summary>
    public void Swap()
    {
        hp += 1;
    }

    /// <summary>
    /// Float division, so 250 of 1000 gives 0.25. A maxHp of 0 gives NaN or infinity rather than an
    /// exception.
    /// </summary>
    public float GetHPUIGage()
    {
        return (float)hp / (float)maxHp;
    }

    /// <summary>
    /// 경험치 획득 시 유닛 속도를 갱신한다.
    /// </summary>
    /// <param name="exp"></param>
	public void AddExp(int exp)
    {
        UpdateUnitSpeed();
    }

	/// <summary>
	/// Takes another unit's statusData and pools, fills hp, mp and sp to those maximums, and writes
	/// the given speeds into UnitMagnification. AddDamage becomes the multiplier used by
	/// GetDamage_Shinmu. Speeds are not recomputed here.
	/// </summary>
	public void SetShinmu(UnitData data, float AddDamage, float attackSpeed, float moveSpeed)
    {
        statusData = data.statusData;
        int maxHp = data.maxHp;
        this.maxHp = maxHp;
        hp = maxHp;

        int maxMp = data.maxMp;
        this.maxMp = maxMp;
        mp = maxMp;

        int maxSp = data.maxSp;
        this.maxSp = maxSp;
        sp = maxSp;
        UnitMagnification moveObj = this.GetComponent<UnitMagnification>();
        if(moveObj != null)
        {
            moveObj.attackSpeed = attackSpeed;
            moveObj.moveSpeed = moveSpeed;
        }
		increaseDamage = AddDamage;
    }

    /// <summary>
    /// Returns the critical bonus fraction, or 0 when the roll misses. For example, a chance of
    /// 0.25 becomes 2500, and Random.Range(0, 10001) hits on 0 to 2500. A hit with a damage stat at
    /// or below 0 returns 0.01, so a critical still adds something.
    /// </summary>
    public float GetCriticalDamage()
    {
        float chance = statusData.GetCriticalChance();
        int rand = UnityEngine.Random.Range(0, 10001);
        int chance_ = (int)(chance * 10000);
        if (rand > chance_)
        {
            //치명타 해당 없음
            return 0;
        }

        float result = statusData.GetCriticalDamage();
        if (result <= 0)
        {
            result = 0.01f;
        }
        return result;
    }

    /// <summary>
    /// Returns damage with the skill's bonus applied; adddmg_per is in ten-thousandths, so 1500
    /// adds 15 percent. It also rolls the skill's status effect and its skill book effect onto
    /// target. Unknown skill IDs return damage unchanged.
    /// </summary>
    private float GetApplySkillDamage(float damage, int skillID, UnitData target)
    {
        if (skillID == 0) return damage;
        if (!dic_skillInfo.ContainsKey(skillID)) return damage;

        Skill_Info info = dic_skillInfo[skillID];
        
		if (info.adddmg_per != 0)
		{
            damage += damage * ((float)info.adddmg_per * 0.0001f);
		}

        if (info.duration != 0)
        {
            bool result = SkillDuration(info, target);

            if(result == true)
            {
                float time = DurationTime(info.duration, info.durationlifetime, target);  //상태 이상 시간(대상 자원에 의해서 상태이상 시간이 변화되어야 함)
                float value = DurationValue(info.duration, info.durationvalue, target, damage); //속성 별 수치
                // In a tutorial, skill 1405 does not apply its main status effect. Its skill book
                // effect below is not affected by this check.
                if (TutorialManager.instance != null)
                {
                    if (TutorialManager.instance.IsTutorial() == true)
                    {
                        if (skillID.Equals(1405) == false)
                        {
                            target.AddStateAttribute(this, skillID, info.duration, time, value);
                        }
                    }
                    else
                    {
                        target.AddStateAttribute(this, skillID, info.duration, time, value);
                    }
                }
                else
                {
                    target.AddStateAttribute(this, skillID, info.duration, time, value);
                }
            }
        }
        if(info.duration_skillbook != 0)
        {
            bool result = SkillDuration(info, target, true);

            if (result == true)
            {
                float time = DurationTime(info.duration_skillbook, info.durationlifetime_skillbook, target);  //상태 이상 시간(대상 자원에 의해서 상태이상 시간이 변화되어야 함)
                float value = DurationValue(info.duration_skillbook, info.durationvalue_skillbook, target, damage); //속성 별 수치
                target.AddStateAttribute(this, skillID, info.duration_skillbook, time, value);
            }
        }
        return damage;
    }

    /// <summary>
    /// Rolls five status effects for a normal hit, each with a 3 second base and 5 percent of
    /// damage as its base value. The negative numbers passed as skillID are what AddStateAttribute
    /// compares when it decides whether to refresh an existing entry or count it again.
    /// </summary>
    private void GetApplyNormalDamage(float damage, UnitData target)
    {
        float time = 3f;
        float value = damage * 0.05f;    //5%

        if (NormalDuration(StateAttribute.SLOW, target) == true)    //느림
        {
            float time_dur = DurationTime((int)StateAttribute.SLOW, time, target);  //상태 이상 시간(대상 자원에 의해서 상태이상 시간이 변화되어야 함)
            float value_dur = DurationValue((int)StateAttribute.SLOW, value, target, damage); //속성 별 수치
            target.AddStateAttribute(this, -1, (int)StateAttribute.SLOW, time_dur, value_dur);
        }

        if (NormalDuration(StateAttribute.POISON_DOT, target) == true)    //독
        {
            float time_dur = DurationTime((int)StateAttribute.POISON_DOT, time, target);
            float value_dur = DurationValue((int)StateAttribute.POISON_DOT, value, target, damage);
            target.AddStateAttribute(this, -10, (int)StateAttribute.POISON_DOT, time_dur, value_dur);
        }

        if (NormalDuration(StateAttribute.BLEEDING, target) == true)    //출혈
        {
            float time_dur = DurationTime((int)StateAttribute.BLEEDING, time, target);
            float value_dur = DurationValue((int)StateAttribute.BLEEDING, value, target, damage);
            target.AddStateAttribute(this, -100, (int)StateAttribute.BLEEDING, time_dur, value_dur);
        }

        if (NormalDuration(StateAttribute.FREEZE, target) == true)      //빙결
        {
            float time_dur = DurationTime((int)StateAttribute.FREEZE, time, target);
            float value_dur = DurationValue((int)StateAttribute.FREEZE, value, target, damage);
            target.AddStateAttribute(this, -100, (int)StateAttribute.FREEZE, time_dur, value_dur);
        }

        if (NormalDuration(StateAttribute.ELECTRIC, target) == true)    //감전
        {
            float time_dur = DurationTime((int)StateAttribute.ELECTRIC, time, target);
            float value_dur = DurationValue((int)StateAttribute.ELECTRIC, value, target, damage);
            target.AddStateAttribute(this, -1000, (int)StateAttribute.ELECTRIC, time_dur, value_dur);
        }
    }

    /// <summary>
    /// For attributes 10003, 10006, 10008 and 10014, value = damage × rate/10000 × (1 −
    /// resist/10000); a PLAYER attacker also adds its increase stat to the rate. For example, 1000
    /// × (500 + 100)/10000 × 0.8 = 48. Other attributes return the raw value. A result at or below
    /// 0 becomes a random 1 to 25.
    /// </summary>
    private float DurationValue(int _attribute, float _attributevalue, UnitData target, float damage)
    {
        float result = 0f;
        float increase_ = 0f;
        float resist_ = 0f;

        bool isStopCheck = false;
        switch (_attribute)
        {
            case 10003:
                increase_ = statusData.GetConditionData(13003);
                resist_ = target.statusData.GetConditionData(13103);
                break;
            case 10006:
                increase_ = statusData.GetConditionData(13006);
                resist_ = target.statusData.GetConditionData(13106);
                break;
            case 10008:
                increase_ = statusData.GetConditionData(13008);
                resist_ = target.statusData.GetConditionData(13108);
                break;
            case 10014:
                increase_ = statusData.GetConditionData(13014);
                resist_ = target.statusData.GetConditionData(13114);
                break;
            default:
                isStopCheck = true;
                break;
        }

        if (isStopCheck)
        {
            result = _attributevalue;
        }
        else
        {
            if (unitType.Equals(UnitDataType.PLAYER))
            {
                result = damage * (float)((_attributevalue + increase_) * 0.0001f) * (1 - resist_ * 0.0001f);
            }
            else
            {
                result = damage * (float)(_attributevalue * 0.0001f) * (1 - resist_ * 0.0001f);
            }
        }

        if (result <= 0)
        {
            result = UnityEngine.Random.Range(1, 26);
        }

        return result;
    }

    /// <summary>
    /// Known attributes scale the time. A PLAYER attacker gets time × (1 + (increase −
    /// resist)/10000): 3 with 2000 and 500 gives 3.45. Other attackers get time × (1 −
    /// resist/10000). There is no clamp, and a result at or below 0 makes AddStateAttribute ignore
    /// the effect.
    /// </summary>
    private float DurationTime(int _attribute, float _atrributetime,UnitData target)
    {
        float result = 0f;
        float increase_ = 0f;
        float resist_ = 0f;

        bool isStopCheck = false;

		switch (_attribute)
		{
            case 10000:
                increase_ = statusData.GetConditionData(12000);
                resist_ = target.statusData.GetConditionData(12100);
                break;
            case 10001:
                increase_ = statusData.GetConditionData(12001);
                resist_ = target.statusData.GetConditionData(12101);
                break;
			case 10003:
				increase_ = statusData.GetConditionData(12003);
				resist_ = target.statusData.GetConditionData(12103);
				break;
			case 10006:
				increase_ = statusData.GetConditionData(12006);
				resist_ = target.statusData.GetConditionData(12106);
				break;
			case 10008:
				increase_ = statusData.GetConditionData(12008);
				resist_ = target.statusData.GetConditionData(12108);
				break;
			case 10014:
				increase_ = statusData.GetConditionData(12014);
				resist_ = target.statusData.GetConditionData(12114);
				break;
            default:
                isStopCheck = true;
                break;
		}

        if (isStopCheck)
        {
            result = _atrributetime;
        }
        else
        {
            if (unitType.Equals(UnitDataType.PLAYER))
            {
                result = _atrributetime + (float)(_atrributetime * ((increase_ - resist_) * 0.0001f));
            }
            else
            {
                result = _atrributetime - (float)(_atrributetime * (resist_ * 0.0001f));
            }
        }

        return result;
    }

    /// <summary>
    /// Chance is out of 10000. A PLAYER attacker uses rate + increase − resist, and others use rate
    /// − resist. For example, 3000 + 500 − 1000 = 2500 gives 25 percent. Attributes not in the
    /// switch succeed without a roll.
    /// </summary>
    private bool SkillDuration(Skill_Info info, UnitData target, bool skillbookst = false)
    {
        bool result = false;
        float lastper = 0f;
        float per_ = 0f;
        float duraincrease_ = 0f;
        float duraresist_ = 0f;
        int attribute_ = 0;

        if (skillbookst)
        {
            per_ = info.durationpercent_skillbook;
            attribute_ = info.duration_skillbook;
        }
        else
        {
            per_ = info.durationpercent;
            attribute_ = info.duration;
        }

        switch (attribute_)
		{
            case 10000:
                duraincrease_ = statusData.GetConditionData(11000);
                duraresist_ = target.statusData.GetConditionData(11100);
                break;
            case 10008:
                duraincrease_ = statusData.GetConditionData(11008);
                duraresist_ = target.statusData.GetConditionData(11108);
                break;
            case 10001:
                duraincrease_ = statusData.GetConditionData(11001);
                duraresist_ = target.statusData.GetConditionData(11101);
                break;
            case 10003:
                duraincrease_ = statusData.GetConditionData(11003);
                duraresist_ = target.statusData.GetConditionData(11103);
                break;
            case 10006:
                duraincrease_ = statusData.GetConditionData(11006);
                duraresist_ = target.statusData.GetConditionData(11106);
                break;
            case 10014:
                duraincrease_ = statusData.GetConditionData(11014);
                duraresist_ = target.statusData.GetConditionData(11114);
                break;
            default:
                result = true;
                break;
		}

		if (unitType.Equals(UnitDataType.PLAYER))
		{
            lastper = per_ + duraincrease_ - duraresist_;
        }
        else
        {
            lastper = per_ - duraresist_;
        }

        if (result == false)
        {
            int rand = UnityEngine.Random.Range(1, 10001);
            if ((int)lastper >= rand )
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }      

        return result;
    }

    /// <summary>
    /// per_ starts at 0 and is not changed, so the chance is the attacker's increase stat minus the
    /// target's resist, out of 10000. Attributes not listed, or a chance at or below 0, return
    /// false without rolling.
    /// </summary>
    private bool NormalDuration(StateAttribute _attribute, UnitData target)
    {
        bool bcheck = false;
        int result = 0;

        float per_ = 0f;
        float duraincrease_ = 0f;
        float duraresist_ = 0f;

        switch ((int)_attribute)
        {
            case 10001:
                duraincrease_ = statusData.GetConditionData(11001);
                duraresist_ = target.statusData.GetConditionData(11101);
                bcheck = true;
                break;
            case 10003:
                duraincrease_ = statusData.GetConditionData(11003);
                duraresist_ = target.statusData.GetConditionData(11103);
                bcheck = true;
                break;
            case 10006:
                duraincrease_ = statusData.GetConditionData(11006);
                duraresist_ = target.statusData.GetConditionData(11106);
                bcheck = true;
                break;
            case 10014:
                duraincrease_ = statusData.GetConditionData(11014);
                duraresist_ = target.statusData.GetConditionData(11114);
                bcheck = true;
                break;
            case 10008:
                duraincrease_ = statusData.GetConditionData(11008);
                duraresist_ = target.statusData.GetConditionData(11108);
                bcheck = true;
                break;
            default:
                break;
        }
        
        result = (int)(per_ + duraincrease_ - duraresist_);

        if (result <= 0 || !bcheck)
        {
            return false;
        }

        int rand = UnityEngine.Random.Range(1, 10001);
        if (result >= rand)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Regenerates 300 SP per second, scaled by deltaTime, capped at maxSp and truncated to an int.
    /// For example, sp 100 with deltaTime 0.016 gives 104.
    /// </summary>
    private void RecoverySP()
    {
        float plus_sp = 300f * Time.deltaTime;
        sp = (int)(sp + plus_sp >= maxSp ? maxSp : sp + plus_sp);

        if (unitType == UnitDataType.PLAYER)
        {
            if (UI_UserInfo.instance != null)
            {
                UI_UserInfo.instance.SetSp(sp, maxSp);
            }
        }
    }

    /// <summary>
    /// Refills hp to maxHp. For PLAYER units it then calls the SP setter of the user panel.
    /// </summary>
    public void RecoveryHP()
    {
        hp = maxHp;

		if (unitType == UnitDataType.PLAYER)
		{
			if (UI_UserInfo.instance != null)
			{
				UI_UserInfo.instance.SetSp(sp, maxSp);
			}
		}
    }

    /// <summary>
    /// walkSpeed = base × (1 + move bonus), times IsSlowAttackValue when that is non-zero, and dash
    /// is 1.5× walk. For example, base 4 with a 0.25 bonus and a slow factor of 0.73 give 3.65 walk
    /// and 5.475 dash.
    /// </summary>
    public void UpdateUnitSpeed()
    {
        UnitMagnification tempUnit = this.GetComponent<UnitMagnification>();
        walkSpeed = tempUnit.moveSpeed + (tempUnit.moveSpeed * statusData.GetMoveSpeed());
        if (m_unitstate_skill.IsSlowAttackValue != 0)
        {
            walkSpeed *= m_unitstate_skill.IsSlowAttackValue;
        }

        dashSpeed = walkSpeed * 1.5f;
        moveSpeed = walkSpeed;

        if (this.moveSpeed <= 0f)
            this.moveSpeed = 0f;
        // With both table rows present, attackSpeed = (1 + (dex × bonus + plus × 10000)/10000) ×
        // base. For example, dex 50, bonus 20 and plus 0.1 give 2000/10000, so 1.2 × base.
        // Otherwise the component's attack speed is scaled by the bonus.
        TableDataBaseCharacter tableData = TableManager.instance.tableBaseCharacter.GetData(unitId);
        TableDataStatusPoint<int> table = TableManager.instance.tableDataStatusPoint.GetData(unitId, 102);

        if(tableData != null && table != null)
        {
            float baseAttackSpeed = tableData.base_attack_speed;
            float dex = statusData.GetDexterity();
            float plusAttackSpeed = statusData.GetAttackSpeed();
            float basebonus = (float)table.target_value[1];
            float lastper = (dex * basebonus + plusAttackSpeed * 10000f);
            attackSpeed = (1 + lastper / 10000f) * baseAttackSpeed;
            attackSpeed = Mathf.Max(0, attackSpeed);
        }
        else
        {
            attackSpeed = tempUnit.attackSpeed + (tempUnit.attackSpeed * statusData.GetAttackSpeed());
        }
        if (m_unitstate_skill.IsSlowAttackValue != 0)
        {
            attackSpeed *= m_unitstate_skill.IsSlowAttackValue;
        }

		// A PLAYER unit whose AI is running reinitialises its navigation so the new speed takes
		// effect. ai_con is read without a null check.
		if (unitType == UnitDataType.PLAYER)
		{
            PlayerUnitController2 puc = this.gameObject.GetComponent<PlayerUnitController2>();
            if (puc != null && puc.ai_con.isPlayAI == true)
            {
                puc.ai_con.InitNevi();
            }
        }
    }

    /// <summary>
    /// Fixed SP costs for one-shot actions, and per-frame costs through deltaTime for held actions.
    /// Unlisted states cost 0.
    /// </summary>
    private float GetConsumeSp(E_PC_State state)
    {
        switch (state)
        {
            case E_PC_State.ATTACK: return 100;
            case E_PC_State.BACKHOLD: return 300;
            case E_PC_State.CHARGE_ATTACK: return 300 * Time.deltaTime;
            case E_PC_State.GUARD: return 100 * Time.deltaTime;
            case E_PC_State.JUMP: return 200;
            case E_PC_State.MOVE: return 100 * Time.deltaTime;
            case E_PC_State.ROLL: return 150;
            case E_PC_State.SWAP: return 300;
        }
        return 0;
    }

    /// <summary>
    /// Fixed MP costs for the four listed skills. Any other value costs 0.
    /// </summary>
    private float GetConsumeMp(E_PC_SKILL state)
    {
        switch (state)
        {
            case E_PC_SKILL.SKILL_RAIN: return 500;
            case E_PC_SKILL.SKILL_SWING: return 100;
            case E_PC_SKILL.SKILL_TURRET: return 300;
            case E_PC_SKILL.SKILL_TYPHOONSHOT: return 200;
        }
        return 0;
    }

    /// <summary>
    /// Caps the sum at maxValue. There is no lower bound.
    /// </summary>
    private int AddPoint(int curValue, int maxValue, int addMount)
    {
        int m_value = curValue + addMount;
        if (m_value > maxValue)
        {
            m_value = maxValue;
        }
        return m_value;
    }

    /// <summary>
    /// Returns the cached prefab, or loads one and caches it along with a level 1 Skill_Info. A
    /// null load result is cached too, and dic_skillInfo.Add throws if that ID already has an
    /// entry.
    /// </summary>
    public virtual GameObject FetchPrefab(int skillID, int st)
    {
        if (dic_skillPrefab.ContainsKey(skillID))
        {
            return dic_skillPrefab[skillID];
        }

        m_skillmanager.init(this.gameObject, st);
        GameObject pref = null;
        if (unitType == UnitDataType.PLAYER)
        {
            pref = m_skillmanager.LoadSkillPrefabs_Character(skillID);
        }
        else
        {
            pref = m_skillmanager.LoadSkillPrefabs(skillID);
        }

        dic_skillPrefab.Add(skillID, pref);
        Skill_Info skillinfo = new Skill_Info();
        skillinfo.Initialize(skillID, 1, -1, 0);
        dic_skillInfo.Add(skillID, skillinfo);
        return pref;
    }

    /// <summary>
    /// Places the cached instance at pos and rot, adds the effect table's offset, activates it,
    /// restarts its animators, animations and particles, and by default hides it again after its
    /// particle duration. A missing or null prefab returns without doing anything.
    /// </summary>
    public void SetActiveSkill(int skillID, Vector3 pos, Quaternion rot, bool st = true, bool isAutoRelease = true)
    {
        if (!dic_skillPrefab.ContainsKey(skillID))
        {
            return;
        }

        GameObject skill = dic_skillPrefab[skillID];

        if (skill == null)
        {
            return;
        }

        skill.transform.position = pos;
        skill.transform.rotation = rot;

        TableDataSkillInfo tableDataSkillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        if (tableDataSkillInfo != null)
        {
            TableDataBaseInfoSkillEffect tableData = TableManager.instance.tableDataInfoSkillEffect.GetData(tableDataSkillInfo.prefabs[0]);
            if (tableData != null)
            {
                // The offset is added to localPosition after the world position was set, so it is
                // measured in the parent's space.
                skill.transform.localPosition += tableData.position;
                // With body_follow, the table rotation is used as given. Otherwise it is added to
                // the unit's own local rotation.
                if (tableData.body_follow == true)
                {
                    skill.transform.localRotation = Quaternion.Euler(tableData.rotation);
                }
                else
                {
                    skill.transform.localRotation = Quaternion.Euler(this.gameObject.transform.localRotation.eulerAngles + tableData.rotation);
                }
            }
        }
        
        skill.SetActive(st);

		Animator anim = skill.GetComponentInChildren<Animator>();
		if (anim != null)
		{
			AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			anim.Play(stateInfo.fullPathHash);
		}
		Animation anime = skill.GetComponentInChildren<Animation>();
		if (anime != null)
		{
			anime.Play();
		}

		// GetComponentsInChildren returns an array, empty when there are no particle systems, so
		// the loop simply runs zero times.
		ParticleSystem[] particle = skill.GetComponentsInChildren<ParticleSystem>();
		if (particle != null)
		{
			Array.ForEach(particle, (particle_) =>
			{
				particle_.Play();
			});
		}

        // Records the skill last shown through either SetActiveSkill method.
        currentUseSkillID = skillID;

        if( isAutoRelease )
        {
		    StartCoroutine(_Release(skill));          
        }
    }

    /// <summary>
    /// Unlike SetActiveSkill, this indexes the cache and the skill table directly, so the skill
    /// must already be cached and have a table row. Non-projectile skills show only the child at
    /// fxChildIndex and release that child; projectiles show and release the whole object.
    /// </summary>
    public virtual void SetActiveSkill_Character(int skillID, Vector3 pos, Quaternion rot, bool st, int fxChildIndex = 0, bool isFinish = false , bool isAutoRelease = true )
    {
        bool check = false;
        GameObject skill = dic_skillPrefab[skillID];
        skill.transform.position = pos;
        skill.transform.rotation = rot;

        TableDataSkillInfo table = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        GameObject fx = null;

        skill.SetActive(st);
        if (table.TypeProjectile == 0)
        {
            GameObject fxObj = skill.transform.GetChild(fxChildIndex).gameObject;
            fxObj.SetActive(st);
            fx = fxObj;
            check = true;
        }
        else
        {
            fx = skill;
            check = false;
        }

        Animator anim = fx.GetComponentInChildren<Animator>();
        if (anim != null)
        {
            AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            anim.Play(stateInfo.fullPathHash);
        }
        Animation anime = fx.GetComponentInChildren<Animation>();
        if (anime != null)
        {
            anime.Play();
        }

        ParticleSystem[] particle = fx.GetComponentsInChildren<ParticleSystem>();
        if (particle != null)
        {
            Array.ForEach(particle, (particle_) =>
            {
                particle_.Play();
            });
        }

        currentUseSkillID = skillID;

        if( isAutoRelease )
        {
            if (check)
            {
                // For a child effect, isFinish also hides the parent prefab when the release
                // coroutine ends.
                StartCoroutine(_ReleaseChild(fx, isFinish));
            }
            else
            {
                StartCoroutine(_Release(fx));
            }
        }
	}

    /// <summary>
    /// Only deactivates the object. Being virtual, a subclass can change how release works.
    /// </summary>
    public virtual void Release(GameObject obj)
    {
        if (null == obj) return;

        obj.SetActive(false);
    }

	/// <summary>
	/// Waits for the effect's particle duration, as computed by GlobalUtil, then releases it.
	/// </summary>
	private IEnumerator _Release(GameObject obj)
	{
		yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(obj));
		Release(obj);
	}

	public IEnumerator _ReleaseChild(GameObject childObj, bool isFinish)
    {
        yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(childObj));
        Release(childObj);
        if (isFinish)
        {
            Release(childObj.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Hides one child effect of a cached skill at once. The dictionary indexer throws if the skill
    /// was never cached, and GetChild throws for an out-of-range index.
    /// </summary>
    public void NowReleaseSkill(int skillID, int fxChildIndex)
    {
        GameObject skill = dic_skillPrefab[skillID];
        if (skill == null)
        {
            return;
        }
        GameObject fx = skill.transform.GetChild(fxChildIndex).gameObject;
        if (fx == null)
        {
            return;
        }
        Release(fx);
    }

    #region 스킬상태이상(Attribute) 1. 상태이상

    /// <summary>
    /// 치유 수치를 가져오는 함수
    /// 0일경우 치유 상태이상 없다고 간주,
    /// 힐인가 dot힐인가 바꿀수 있으니 type, heal, dot 구별 필수
    /// </summary>
    /// <param name="_attacker">공격자 유닛 데이터 가져오기</param>
    /// <param name="_skillID">어떤 스킬로 공격했는지 데이터 가져오기</param>
    /// <param name="_type">헬인가 도트힐인가 구별하기</param>
    public float GetHealValue(UnitData _attacker, int _skillID, StateAttribute _type)
    {
        float value = 0f;
        value = _attacker.statusData.GetIntelligence() * 7f + (_attacker.statusData.unitLevel * 3);
        value += value * _attacker.dic_skillInfo[_skillID].adddmg_per * 0.0001f;

        if (_type == StateAttribute.HEAL)
            value += _attacker.dic_skillInfo[_skillID].rune_heal_value;
        else if(_type == StateAttribute.HEAL_DOT)
            value += _attacker.dic_skillInfo[_skillID].rune_heal_dot_value;

        return value;
    }

    /// <summary>
    /// 상태이상 추가하기
    /// </summary>
    /// <param name="_time">몇초 유지시킬건지</param>
    /// <param name="num">어떤 품목의 상태이상인지 넘겨주기</param>
    public virtual void AddStateAttribute(UnitData attacker, int skillID, int num, float _time, float _Value)
    {
        if (num != 0 && _time > 0)
        {
            //player, monster 둘다 기절과 무적은 방해 못함
            if ((IsSturn_OK == false && num == (int)StateAttribute.STUN) || this.m_unitstate_skill.IsStaminabarrier == true)
            {
                return;
            }

            // back stays false, so the per-effect setup in the switch below always runs.
            bool back = false;
            // 1. 상태이상 종류가 key_contains, 도트류 같은 아이들은 변경 안됨 효과
            if (!m_SkillAttribute.ContainsKey(num))
            {
                AttrbuteInfo info = new AttrbuteInfo();
                info.m_SkillID = skillID;
                info.m_LifeTime = _time;

                // 도트 & 힐 계산
                if (num.Equals((int)StateAttribute.HEAL_DOT))
                {
                    if (!m_SkillAttribute.ContainsKey((int)StateAttribute.BLEEDING))
                    {
                        info.m_Value = GetHealValue(attacker, skillID, StateAttribute.HEAL_DOT);

                        if (Main.stageType == E_StageEventType.PVE)
                        {
                            info.m_Value *= 0.5f;
                        }
                        info.m_accumulate_count = 1;
                        m_SkillAttribute.Add(num, info);
                    }
                    else
                    {
                        return;
                    }
                }
                else if (num.Equals((int)StateAttribute.BLEEDING))
                {
                    if (m_SkillAttribute.ContainsKey((int)StateAttribute.HEAL_DOT))
                    {
                        DelStateAttribute((int)StateAttribute.HEAL_DOT);
                    }
                    info.m_Value = _Value;

                    if (Main.stageType == E_StageEventType.PVE)
                    {
                        info.m_Value *= 0.5f;
                    }
                    info.m_accumulate_count = 1;
                    m_SkillAttribute.Add(num, info);
                }
                else
                {
                    //StunFreeze 둘다 상태이상 없을 경우
                    if (m_SkillAttribute.ContainsKey((int)StateAttribute.STUN) || m_SkillAttribute.ContainsKey((int)StateAttribute.FREEZE))
                    {
                        if (!num.Equals((int)StateAttribute.STUN) && !num.Equals((int)StateAttribute.FREEZE))
                        {
                            info.m_Value = _Value;

                            if (Main.stageType == E_StageEventType.PVE)
                            {
                                info.m_Value *= 0.5f;
                            }
                            info.m_accumulate_count = 1;
                            m_SkillAttribute.Add(num, info);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        info.m_Value = _Value;

                        if (Main.stageType == E_StageEventType.PVE)
                        {
                            info.m_Value *= 0.5f;
                        }
                        info.m_accumulate_count = 1;
                        m_SkillAttribute.Add(num, info);
                    }
                }

				// Runes with apply_rune 2 are switched on only when the unit applies the effect to
				// itself.
				if (attacker.unitId == unitId)
				{
                    SetActiveRune(skillID, 2, true);
				}

            }
            else
            {
                //상태이상에 새로 들어오는 스킬 아이디와 기존 스킬 아이디를 비교해서 다를경우 갱신 같으면 그대로
                if (m_SkillAttribute[num].m_SkillID != skillID)
                {
                    m_SkillAttribute[num].m_LifeTime = _time;
                    //힐도트는 value값 넣을시 수치가 이상해지므로 분기처리.
                    if (num == (int)StateAttribute.HEAL_DOT)
                    {
                        m_SkillAttribute[num].m_Value = GetHealValue(attacker, skillID, StateAttribute.HEAL_DOT);
                    }
                    else
                    {
                        m_SkillAttribute[num].m_Value = _Value;
                    }

                    if (Main.stageType == E_StageEventType.PVE)
                    {
                        m_SkillAttribute[num].m_Value *= 0.5f;
                    }
                }
                else
                {
                    m_SkillAttribute[num].m_LifeTime = _time;
                    //힐도트는 value값 넣을시 수치가 이상해지므로 분기처리.
                    if (num == (int)StateAttribute.HEAL_DOT)
                    {
                        m_SkillAttribute[num].m_Value = GetHealValue(attacker, skillID, StateAttribute.HEAL_DOT);
                    }
                    else
                    {
                        m_SkillAttribute[num].m_Value = _Value;
                    }

                    if (Main.stageType == E_StageEventType.PVE)
                    {
                        m_SkillAttribute[num].m_Value *= 0.5f;
                    }
                    m_SkillAttribute[num].m_accumulate_count++;
                }

                // On refresh, the rune is switched on when the unit applied the effect to itself
                // and switched off otherwise.
                if (attacker.unitId == unitId)
                {
                    SetActiveRune(skillID, 2, true);
                }
                else
                {
                    SetActiveRune(skillID, 2, false);

                }
                //같은 slow스킬이 들어오면 기존 코루틴 처리를 stop시킨다.
                if (num == (int)StateAttribute.SLOW)
                {
                    StopCoroutine("SlowProcess");
                }
            }

            StateAttribute stateType = (StateAttribute)num;
            switch (stateType)
            {
                case StateAttribute.STUN:
                    {
                        {
                            string nodeName = "Stun";
                            // Stun is the only effect placed under the "TopEffect" node. The other
                            // effects pass null, which anchors them at skillEffectParent itself.
                            SetDurationEffect(num, EffectType.STUN_APPLY, "TopEffect", nodeName);
                        }
                        m_unitstate_skill.IsSturn = true;
                        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Stun), 0f);

                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if (p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }
                                    UI_InGameUserInfo.EventParamRegisterBuffIcon info = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                        EventManager.eEventDisseminate.None);
                                    info.SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                            }
                        }
                        break;
                    }
                case StateAttribute.SLOW:
                    {
                        string nodeName = "Slow";
                        SetDurationEffect(num, EffectType.SLOW_APPLY, null, nodeName);
                            
                        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Slow), 0f);

                        if (unitType == UnitDataType.PLAYER)    //플레이어의 경우 이속 줄이기
						{
                            
                            // Speed factor for players = 1 − value/10000 × (1 − resist/10000). For
                            // example, 3000 with 1000 resist gives 1 − 0.3 × 0.9 = 0.73, and
                            // UpdateUnitSpeed applies it at once.
                            m_unitstate_skill.IsSlowAttackValue = 1 - m_SkillAttribute[num].m_Value * 0.0001f * (1 - (statusData.GetConditionData(13101) * 0.0001f)) ;
                            UpdateUnitSpeed();

                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if (p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }
                                    UI_InGameUserInfo.EventParamRegisterBuffIcon info = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                        EventManager.eEventDisseminate.None);
                                    info.SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                                Color color = CommonData.ConditionColor[0];
                                p.SkinnedMeshColorChangeCondition(color, true, 0);
                            }
                        }
                        else if (unitType == UnitDataType.MONSTER) //몬스터의 경우 공격속도 줄이기
                        {

                            // Monsters also add the attacker's condition stat 13001 to the value.
                            // UpdateUnitSpeed is not called here, so the factor is picked up by
                            // whatever reads IsSlowAttackValue next.
                            m_unitstate_skill.IsSlowAttackValue = 1 - (m_SkillAttribute[num].m_Value + attacker.statusData.GetConditionData(13001)) * 0.0001f * (1 - (statusData.GetConditionData(13101) * 0.0001f));
                            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                            if (monster != null)
                            {
                                Color color = new Color32(51, 13, 98, 255);
                                monster.SkinnedMeshColorChangeCondition(color, true, 0);
                            }
                        }

                        // Removes the slow after _time seconds through DelStateAttribute.
                        StartCoroutine("SlowProcess", _time);
                        break;
                    }
                case StateAttribute.POISON_DOT:
                    {
                        if (back == false)
                        {
                            string nodeName = "Posion";
                            SetDurationEffect(num, EffectType.POISON_APPLY, null, nodeName);
                            // Cancelling first leaves a single one-second tick running even after
                            // a refresh. The first tick comes one second after application.
                            CancelInvoke("PoisonProcess");
                            InvokeRepeating("PoisonProcess", 1f, 1f);
                            if (unitType == UnitDataType.PLAYER)
                            {
                                PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                                if (p != null)
                                {
                                    if(p.isAutoChar == false)
                                    {
                                        if (UI_UserInfo.instance != null)
                                        {
                                            UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                        }
                                        UI_InGameUserInfo.EventParamRegisterBuffIcon info = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                            (int)EventDefine.eCategory.UI,
                                            (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                            EventManager.eEventDisseminate.None);
                                        info.SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }
                                    Color color = CommonData.ConditionColor[1];
                                    p.SkinnedMeshColorChangeCondition(color, true, 0);
                                }
                            }
                            else if (unitType == UnitDataType.MONSTER)
                            {
                                MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                                if (monster != null)
                                {
                                    Color color = CommonData.ConditionColor[1];
                                    monster.SkinnedMeshColorChangeCondition(color, true, 0);
                                }
                            }
                        }
                        break;
                    }
                // The heal-over-time icon event receives the value × 100, unlike the other
                // effects, which send the raw value.
                case StateAttribute.HEAL_DOT:
                    {
                        if (back == false)
                        {
                            string nodeName = "DotHeal";
                            SetDurationEffect(num, EffectType.HP_APPLY, null, nodeName);
                            CancelInvoke("DotHealProcess");
                            InvokeRepeating("DotHealProcess", 1f, 1f);
                            if (unitType == UnitDataType.PLAYER)
                            {
                                PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                                if (p != null && p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value * 100);
                                }
                            }
                        }
                        break;
                    }

                case StateAttribute.STAMINA_BARRIER:
                    {
                        m_unitstate_skill.IsStaminabarrier = true;
                        // Barrier hp = current hp × value/10000. For example, 5000 hp with 2000
                        // gives 1000. While it is up, the early return above refuses every new
                        // effect, including another barrier.
                        m_unitstate_skill.barrierHP = (int)((float)hp * _Value * 0.0001f);
                        
                        Color color = new Color(0.67f, 0.72f, 0.94f, 0.00f);
                        SetSkinShader(false, color, 1.00f);
                        break;
                    }
                case StateAttribute.BLEEDING:
                    {
                        if (back == false)
                        {
                            string nodeName = "Bleeding";
                            SetDurationEffect(num, EffectType.BLEEDING_APPLY, null, nodeName);
                            CancelInvoke("BleedingProcess");
                            InvokeRepeating("BleedingProcess", 1f, 1f);
                            if (unitType == UnitDataType.PLAYER)
                            {
                                PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                                if (p != null)
                                {
                                    if(p.isAutoChar == false)
                                    {
                                        if (UI_UserInfo.instance != null)
                                        { 
                                            UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                        }
                                        UI_InGameUserInfo.EventParamRegisterBuffIcon info = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                            (int)EventDefine.eCategory.UI,
                                            (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                            EventManager.eEventDisseminate.None);
                                        info.SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }
                                    Color color = CommonData.ConditionColor[2];
                                    p.SkinnedMeshColorChangeCondition(color, true, 0);
                                }
                            }
                            else if (unitType == UnitDataType.MONSTER)
                            {
                                MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                                if (monster != null)
                                {
                                    Color color = CommonData.ConditionColor[2];
                                    monster.SkinnedMeshColorChangeCondition(color, true, 0);
                                }
                            }
                        }
                        break;
                    }
                case StateAttribute.FREEZE:
                    {
                        // Freeze takes effect only when the unit is not already stunned, knocked
                        // out, knocked into the air or knocked down. When it does, the stored
                        // value is used directly as the speed factor.
                        bool bcheck = false;
                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                E_PC_State status = p.stateMgr.state;
                                if (status != E_PC_State.STUN
                                    && status != E_PC_State.KNOCKOUT
                                    && status != E_PC_State.KNOCKFLOATAIR
                                    && status != E_PC_State.KNOCKDOWN)
                                {
                                    if(p.isAutoChar == false)
                                    {
                                        if (UI_UserInfo.instance != null)
                                        {
                                            UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                        }
                                        EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                            (int)EventDefine.eCategory.UI,
                                            (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                            EventManager.eEventDisseminate.None)
                                            .SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }

                                    Color color = CommonData.ConditionColor[3];
                                    p.SkinnedMeshColorChangeCondition(color, true, 0);
                                    bcheck = true;
                                }

                            }
                        }
                        else if (unitType == UnitDataType.MONSTER)
                        {
                            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                            if (monster != null)
                            {
                                E_MonsterState status = monster.stateMgr.curState;
                                if (status != E_MonsterState.STUN
                                    && status != E_MonsterState.KNOCKOUT
                                    && status != E_MonsterState.KNOCKFLOATAIR
                                    && status != E_MonsterState.KNOCKDOWN)
                                {
                                    Color color = CommonData.ConditionColor[3];
                                    monster.SkinnedMeshColorChangeCondition(color, true, 0);
                                    bcheck = true;
                                }
                            }
                        }

                        // No removal timer is started in this branch. The flags are reset in the
                        // FREEZE case of DelStateAttribute.
                        if (bcheck == true)
                        {
                            m_unitstate_skill.IsFreeze = true;
                            m_unitstate_skill.IsSlowAttackValue = m_SkillAttribute[num].m_Value;
                            string nodeName = "Freeze";
                            
                            SetDurationEffect(num, EffectType.FREEZE_APPLY, null, nodeName);
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Freeze), 0f);
                            bcheck = false;
                        }
                        break;
                    }
				case StateAttribute.ELECTRIC:
					{
                        string nodeName = "Electric";
                        SetDurationEffect(num, EffectType.ELECTRIC_APPLY, null, nodeName);
                        CancelInvoke("ElectricProcess");
                        InvokeRepeating("ElectricProcess", 1f, 1f);
                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if(p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                    }
                                    UI_InGameUserInfo.EventParamRegisterBuffIcon info = EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                        EventManager.eEventDisseminate.None);
                                    info.SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                                Color color = CommonData.ConditionColor[4];
                                p.SkinnedMeshColorChangeCondition(color, true, 0);
                            }
                        }
                        else if (unitType == UnitDataType.MONSTER)
                        {
                            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                            if (monster != null)
                            {
                                Color color = CommonData.ConditionColor[4];
                                monster.SkinnedMeshColorChangeCondition(color, true, 0);
                            }
                        }
                    }
					break;
				// The three buff kinds below apply only to non-monsters, through the buff status
				// keyed by the entry's skill ID. This one starts no removal timer here.
				case StateAttribute.RESIST_CRIDAM:
                    {
                        if (unitType != UnitDataType.MONSTER)
                        {
                            statusData.buffStatus.RegisterBuff(m_SkillAttribute[num].m_SkillID, stateType, m_SkillAttribute[num].m_Value);
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (unitType == UnitDataType.PLAYER && p != null && p.isAutoChar == false)
                            {
                                if (UI_UserInfo.instance != null)
                                {
                                    UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                    (int)EventDefine.eCategory.UI,
                                    (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                    EventManager.eEventDisseminate.None)
                                    .SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                            }
                        }
                    }
					break;
				case StateAttribute.SLOW_RESIST:
                    {
                        if (unitType != UnitDataType.MONSTER)
                        {
                            statusData.buffStatus.RegisterBuff(m_SkillAttribute[num].m_SkillID, stateType, m_SkillAttribute[num].m_Value);
                            // Speeds are recomputed at once so the resist buff takes effect
                            // straight away.
                            UpdateUnitSpeed();

                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (unitType == UnitDataType.PLAYER && p != null && p.isAutoChar == false)
                            {
                                if (UI_UserInfo.instance != null)
                                {
                                    UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                    (int)EventDefine.eCategory.UI,
                                    (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                    EventManager.eEventDisseminate.None)
                                    .SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                            }
                        }
                    }
                    break;
				case StateAttribute.ATK_DAM_BUFF:
				    {
                        if (unitType != UnitDataType.MONSTER)
                        {
                            string nodeName = "Atk_dam_buff";
                            SetDurationEffect(num, EffectType.ADD_ATACKUP, null, nodeName);
                            statusData.buffStatus.RegisterBuff(m_SkillAttribute[num].m_SkillID, stateType, m_SkillAttribute[num].m_Value);
							// Restarting the named coroutine makes the buff end _time seconds
							// after its latest application. RETURNSOUL_BUFF below works the same
							// way.
							StopCoroutine("Atk_Dam_BuffProcess");
                            StartCoroutine("Atk_Dam_BuffProcess", _time);

                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (unitType == UnitDataType.PLAYER && p != null && p.isAutoChar == false)
                            {
                                if (UI_UserInfo.instance != null)
                                {
                                    UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                    (int)EventDefine.eCategory.UI,
                                    (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                    EventManager.eEventDisseminate.None)
                                    .SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                            }
                        }
                    }
                    break;
				case StateAttribute.RETURNSOUL_BUFF:
                    {
                        if (unitType != UnitDataType.MONSTER)
                        {
                            string nodeName = "ReturnSoul";
                            SetDurationEffect(num, EffectType.ADD_RETURNUP, null, nodeName);
                            statusData.buffStatus.RegisterBuff(m_SkillAttribute[num].m_SkillID, stateType, m_SkillAttribute[num].m_Value);
                            StopCoroutine("ReturnSoulProcess");
                            StartCoroutine("ReturnSoulProcess", _time);

                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (unitType == UnitDataType.PLAYER && p != null && p.isAutoChar == false)
                            {
                                if (UI_UserInfo.instance != null)
                                {
                                    UI_UserInfo.instance.RegisterBuffIcon(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                                }
                                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                    (int)EventDefine.eCategory.UI,
                                    (int)EventDefine.eEvent_Game.BUFFICON_REGISTER,
                                    EventManager.eEventDisseminate.None)
                                    .SetInfo(num, m_SkillAttribute[num].m_LifeTime, m_SkillAttribute[num].m_Value);
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 강제로 없애는 상태이상 _isComplusion = true
    /// </summary>
    /// <param name="num">무슨 상태이상인지</param>
    public void DelStateAttribute(int num, bool _isCompulsion = false)
    {
        if(_isCompulsion == true)
        {
            if (m_SkillAttribute.ContainsKey(num) == true)
            {
                switch ((StateAttribute)num)
                {
                    case StateAttribute.RESIST_CRIDAM:
                    case StateAttribute.SLOW_RESIST:
                        {
                            CompulsionReleaseEffect(m_SkillAttribute[num].m_SkillID);
                        }
                        break;
                }
            }
        }
        DelStateAttribute(num);
    }

    /// <summary>
    /// Does nothing for kinds that are not active. Otherwise it turns the rune off, undoes the
    /// kind's flags, visuals, ticks and icons, and for player units raises a battle-power update.
    /// </summary>
    public virtual void DelStateAttribute(int num)
    {
        
        if (m_SkillAttribute.ContainsKey(num))
        {
            SetActiveRune(m_SkillAttribute[num].m_SkillID, 2, false);

            switch ((StateAttribute)num)
            {
                case StateAttribute.STUN:
                    {
                        string nodeName = "Stun";
                        SetDurationEffect(0, EffectType.STUN_APPLY, null, nodeName, false);

						if (m_unitstate_skill != null)
						{
							m_unitstate_skill.IsSturn = false;
						}

						if (unitType == UnitDataType.PLAYER)
						{
							PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
							if (p != null)
							{
                                if (p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                            }
						}

                        m_SkillAttribute.Remove(num);
                        break;
                    }
                case StateAttribute.SLOW:
                    {
                        string nodeName = "Slow";
                        SetDurationEffect(0, EffectType.SLOW_APPLY, null, nodeName, false);

                        if (m_unitstate_skill != null)
                        {
                            // 0 means no speed factor. Players then recompute speeds and reset
                            // animation speed right away.
                            m_unitstate_skill.IsSlowAttackValue = 0;
                        }

                        if (unitType == UnitDataType.PLAYER)
                        {
                            UpdateUnitSpeed();
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if(p != null)
                            {
                                if (p.stateMgr != null)
                                {
                                    p.stateMgr.ResetAniSpeed();
                                }

                                if (p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                                p.SkinnedMeshColorChangeCondition(Color.cyan, false, num);
                            }
                        }
                        else if (unitType == UnitDataType.MONSTER)
                        {
                            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                            if (monster != null)
                            {
                                monster.SkinnedMeshColorChangeCondition(Color.cyan, false, num);
                            }
                        }
                        m_SkillAttribute.Remove(num);
                        break;
                    }
                case StateAttribute.POISON_DOT:
                    {
						string nodeName = "Posion";
						SetDurationEffect(0, EffectType.POISON_APPLY, null, nodeName, false);

						if (unitType == UnitDataType.PLAYER)
						{
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if (p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                                Color color = Color.cyan;
                                p.SkinnedMeshColorChangeCondition(color, false, num);
						    }
						}
						else if (unitType == UnitDataType.MONSTER)
						{
							MonsterController monster = this.gameObject.GetComponent<MonsterController>();
							if (monster != null)
							{
								Color color = Color.green;
								monster.SkinnedMeshColorChangeCondition(color, false, num);
							}
						}

						// Stops the repeating tick started in AddStateAttribute. The bleeding,
						// heal-over-time, electric and freeze cases cancel their own ticks the
						// same way.
						CancelInvoke("PoisonProcess");
                        m_SkillAttribute.Remove(num);
                        break;
                    }
                case StateAttribute.HEAL_DOT:
                    {
                        string nodeName = "DotHeal";
                        SetDurationEffect(0, EffectType.HP_APPLY, null, nodeName, false);

                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if(p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                            }
                        }

                        CancelInvoke("DotHealProcess");
                        m_SkillAttribute.Remove(num);
                        break;
                    }
                case StateAttribute.STAMINA_BARRIER:
                    {
                        // The barrier's effect node is found under skillEffectParent by the skill
                        // ID as text. It is hidden, and a crush effect is played at the parent's
                        // position.
                        string skillID = m_SkillAttribute[num].m_SkillID.ToString();
						if(skillEffectParent != null)
						{
							Transform nodeTransform = skillEffectParent.Find(skillID);
							nodeTransform.gameObject.SetActive(false);
							EffectManager.instance.Fetch(EffectType.MONSTER_BARRIER_CRUSH, skillEffectParent.position, Quaternion.identity);
						}

                        if (m_unitstate_skill != null)
                        {
                            m_unitstate_skill.IsStaminabarrier = false;
                            SetSkinShader(false, m_unitstate_skill.RealRimColor, 0f);
                        }
                        
                        m_SkillAttribute.Remove(num);

                        break;
                    }
                case StateAttribute.BLEEDING:
                    {

                        string nodeName = "Bleeding";
                        SetDurationEffect(0, EffectType.BLEEDING_APPLY, null, nodeName, false);

                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if(p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                                Color color = Color.red;
                                p.SkinnedMeshColorChangeCondition(color, false, num);
                            }
                        }
                        else if (unitType == UnitDataType.MONSTER)
                        {
                            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                            if (monster != null)
                            {
                                Color color = Color.red;
                                monster.SkinnedMeshColorChangeCondition(color, false, num);
                            }
                        }

                        CancelInvoke("BleedingProcess");
                        m_SkillAttribute.Remove(num);
                        break;
                    }
				case StateAttribute.ELECTRIC:
					{
						string nodeName = "Electric";
						SetDurationEffect(0, EffectType.ELECTRIC_APPLY, null, nodeName, false);

						if (unitType == UnitDataType.PLAYER)
						{
							PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
							if (p != null)
							{
								Color color = Color.yellow;
								p.SkinnedMeshColorChangeCondition(color, false, num);
							}
						}
						else if (unitType == UnitDataType.MONSTER)
						{
							MonsterController monster = this.gameObject.GetComponent<MonsterController>();
							if (monster != null)
							{
								Color color = Color.yellow;
								monster.SkinnedMeshColorChangeCondition(color, false, num);
							}
						}
						CancelInvoke("ElectricProcess");
						m_SkillAttribute.Remove(num);
					}
					break;
				case StateAttribute.FREEZE:
                    {
                        // 몇 초 이후 초깃값으로 되돌리는 형식
                        if (m_unitstate_skill != null)
                        {
                            // Clears both the freeze flag and the speed factor. Players then get
                            // their speeds and animation speed restored.
                            m_unitstate_skill.IsFreeze = false;
                            m_unitstate_skill.IsSlowAttackValue = 0;
                        }
                        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Freeze_Break), 0f);

                        if (unitType == UnitDataType.PLAYER)
                        {
                            UpdateUnitSpeed();
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if (p.stateMgr != null)
                                {
                                    p.stateMgr.ResetAniSpeed();
                                }
                                if(p.isAutoChar == false && UI_UserInfo.instance != null)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                                p.SkinnedMeshColorChangeCondition(Color.blue, false, num);
                            }
                        }
                        else if (unitType == UnitDataType.MONSTER)
                        {
                            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
                            if (monster != null)
                            {
                                monster.SkinnedMeshColorChangeCondition(Color.blue, false, num);
                            }
                        }

                        string nodeName = "Freeze";
                        SetDurationEffect(0, EffectType.FREEZE_APPLY, null, nodeName, false);

                        CancelInvoke("FreezeProcess");
                        m_SkillAttribute.Remove(num);
                        break;
                    }
                case StateAttribute.RESIST_CRIDAM:
                    {
                        if (m_SkillAttribute.ContainsKey(num))
                        {
                            AttrbuteInfo resultInfo = m_SkillAttribute[num];
                            // AttrbuteInfo is changed through the dictionary's indexer elsewhere,
                            // so it is a class, and this decrement changes the stored entry. For
                            // example, a count of 2 becomes 1 and the buff stays; at 0 the buff
                            // and entry are removed.
                            int accumulate = --resultInfo.m_accumulate_count;
                            if (accumulate <= 0)
                            {
                                if (statusData != null && statusData.buffStatus != null)
                                {
                                    statusData.buffStatus.UnRegisterBuff(m_SkillAttribute[num].m_SkillID);
                                }
                                m_SkillAttribute.Remove(num);
                                if (unitType == UnitDataType.PLAYER)
                                {
                                    PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                                    if (p != null)
                                    {
                                        if(p.isAutoChar == false)
                                        {
                                            if (UI_UserInfo.instance != null)
                                            {
                                                UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                            }
                                            EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                                (int)EventDefine.eCategory.UI,
                                                (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                                EventManager.eEventDisseminate.None)
                                                .SetInfo(num, 0, 0);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                case StateAttribute.RETURNSOUL_BUFF:
                    {
                        string nodeName = "ReturnSoul";
                        SetDurationEffect(0, EffectType.ADD_RETURNUP, null, nodeName, false);
                        // This buff is unregistered at once, but the entry is removed only when
                        // its stack count reaches 0. The icon is removed in both cases.
                        // SLOW_RESIST and ATK_DAM_BUFF below follow the same pattern.
                        if (statusData != null && statusData.buffStatus != null)
                        {
                            statusData.buffStatus.UnRegisterBuff(m_SkillAttribute[num].m_SkillID);
                        }
                        if (m_SkillAttribute.ContainsKey(num))
                        {
                            AttrbuteInfo resultInfo = m_SkillAttribute[num];
                            int accumulate = --resultInfo.m_accumulate_count;
                            if (accumulate <= 0)
                            {
                                m_SkillAttribute.Remove(num);
                            }
                        }
                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null)
                            {
                                if(p.isAutoChar == false)
                                {
                                    if (UI_UserInfo.instance != null)
                                    {
                                        UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                    }
                                    EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                        (int)EventDefine.eCategory.UI,
                                        (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                        EventManager.eEventDisseminate.None)
                                        .SetInfo(num, 0, 0);
                                }
                            }
                        }
                        break;
                    }
                case StateAttribute.SLOW_RESIST:
                    {
                        if (statusData != null && statusData.buffStatus != null)
                        {
                            statusData.buffStatus.UnRegisterBuff(m_SkillAttribute[num].m_SkillID);
                        }
                        if (m_SkillAttribute.ContainsKey(num))
                        {
                            AttrbuteInfo resultInfo = m_SkillAttribute[num];
                            int accumulate = --resultInfo.m_accumulate_count;
                            if (accumulate <= 0)
                            {
                                m_SkillAttribute.Remove(num);
                            }
                        }
                        UpdateUnitSpeed();

                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null && p.isAutoChar == false)
                            {
                                if (UI_UserInfo.instance != null)
                                {
                                    UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                }
                                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                    (int)EventDefine.eCategory.UI,
                                    (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                    EventManager.eEventDisseminate.None)
                                    .SetInfo(num, 0, 0);
                            }
                        }
                        break;
                    }
                case StateAttribute.ATK_DAM_BUFF:
                    {
                        string nodeName = "Atk_dam_buff";
                        SetDurationEffect(0, EffectType.ADD_ATACKUP, null, nodeName, false);
                        if (statusData != null && statusData.buffStatus != null)
                        {
                            statusData.buffStatus.UnRegisterBuff(m_SkillAttribute[num].m_SkillID);
                        }
                        if (m_SkillAttribute.ContainsKey(num))
                        {
                            AttrbuteInfo resultInfo = m_SkillAttribute[num];
                            int accumulate = --resultInfo.m_accumulate_count;
                            if (accumulate <= 0)
                            {
                                m_SkillAttribute.Remove(num);
                            }
                        }

                        if (unitType == UnitDataType.PLAYER)
                        {
                            PlayerUnitController2 p = this.gameObject.GetComponent<PlayerUnitController2>();
                            if (p != null && p.isAutoChar == false)
                            {
                                if (UI_UserInfo.instance != null)
                                {
                                    UI_UserInfo.instance.UnRegisterBuffIcon(num);
                                }
                                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>(
                                    (int)EventDefine.eCategory.UI,
                                    (int)EventDefine.eEvent_Game.BUFFICON_UNREGISTER,
                                    EventManager.eEventDisseminate.None)
                                    .SetInfo(num, 0, 0);
                            }
                        }
                        break;
                    }
                default: break;
            }

            // Runs for every kind that was found, including stacked buffs that were only
            // decremented.
            PlayerUnitController2 player = this.gameObject.GetComponent<PlayerUnitController2>();
            if(player != null)
            {
                //전투력 변경 적용.
                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamUpdateBattlePower>(
                    (int)EventDefine.eCategory.UI,
                    (int)EventDefine.eEvent_UI.BATTLE_POWER_UPDATED,
                    EventManager.eEventDisseminate.None)
                    .SetInfo((int)statusData.GetTotalPower(true), player.isAutoChar);
            }
        }
    }

    /// <summary>
    /// 모든 상태이상 삭제
    /// </summary>
    public void AllDelStateAttribute()
    {
        // Force-removes the kinds numbered 10000 to 10012 inclusive. Entries outside that range
        // stay.
        for (int i = 10000; i <= 10012; i++)
        {
            if (m_SkillAttribute.ContainsKey(i))
            {
                DelStateAttribute(i, true);
            }
        }
    }
    #endregion

    /// <summary>
    /// Empty body, so the barrier calls that pass colours have no visible effect here.
    /// </summary>
    public void SetSkinShader(bool isreturn, Color _color, float rimpower)
    {
    }

    /// <summary>
    /// Shows or hides an effect node under skillEffectParent found by name. If the node is missing,
    /// it fetches a pooled effect, places it at posnode (or at the parent when posnode is null),
    /// and names it serchnode, so the next Find reuses it. skillEffectParent must be set.
    /// </summary>
    public void SetDurationEffect(int num,EffectType _type, string posnode, string serchnode , bool isShow = true)
    {
        if(isShow == true)
        {
            Transform fxNodeTransform = skillEffectParent.Find(serchnode);
            if (fxNodeTransform != null)
            {
                fxNodeTransform.gameObject.SetActive(true);
            }
            else
            {
                Transform temp = null;
                if (posnode == null)
                {
                    temp = skillEffectParent;
                }
                else
                {
                    temp = skillEffectParent.Find(posnode);
                }

                // A posnode that does not exist cancels the effect instead of falling back to the
                // parent.
                if (temp == null)
                    return;

                GameObject efx = EffectManager.instance.Fetch(_type, false);
                if (null != efx)
                {
                    efx.transform.parent = skillEffectParent;
                    efx.transform.position = temp.position;
                    efx.transform.rotation = temp.rotation;
                    efx.name = serchnode;
                    efx.SetActive(true);
                }
            }
        }
        else
        {
            Transform fxNodeTransform = skillEffectParent.Find(serchnode);
            if (fxNodeTransform != null)
            {
                fxNodeTransform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// SlowProcess, FreezeProcess, ReturnSoulProcess and Atk_Dam_BuffProcess each wait for the
    /// given time and then remove one effect kind. DelayProcess does the same for any kind passed
    /// in.
    /// </summary>
    IEnumerator SlowProcess(float _time)
    {
        yield return new WaitForSeconds(_time);
        DelStateAttribute((int)StateAttribute.SLOW);
    }

    IEnumerator FreezeProcess(float _time)
    {
        yield return new WaitForSeconds(_time);
        DelStateAttribute((int)StateAttribute.FREEZE);
    }

    IEnumerator DelayProcess(float _time, StateAttribute type)
    {
        yield return new WaitForSeconds(_time);
        DelStateAttribute((int)type);
    }

    IEnumerator ReturnSoulProcess(float _time)
    {
        yield return new WaitForSeconds(_time);
        DelStateAttribute((int)StateAttribute.RETURNSOUL_BUFF);
    }

    IEnumerator Atk_Dam_BuffProcess(float _time)
    {
        yield return new WaitForSeconds(_time);
        DelStateAttribute((int)StateAttribute.ATK_DAM_BUFF);
    }


    /// <summary>
    /// Runs every second. Each tick takes 1 from the lifetime, deals the value to the shield when
    /// rechargeShieldHp &gt; 0 or to health otherwise, and removes bleeding once the lifetime
    /// reaches 0 or the unit dies. For example, a lifetime of 3 ticks at 1, 2 and 3 seconds and
    /// ends on the third.
    /// </summary>
    void BleedingProcess()
    {
        HpType hptype = HpType.HEALTH;
        bool isLive_ = true;
        m_SkillAttribute[(int)StateAttribute.BLEEDING].m_LifeTime -= 1.0f;
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Bleed), 0f);

        if (unitType == UnitDataType.MONSTER)
        {
            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
            if (monster.unitData.rechargeShieldHp > 0)
            {
                hptype = HpType.SHIELD;
            }
            else
            {
                hptype = HpType.HEALTH;
            }
            isLive_ = monster.DotDamage((int)hptype, (int)(m_SkillAttribute[(int)StateAttribute.BLEEDING].m_Value), E_PoolObjectType.UI_BLEEDINGDAMAGE_MONSTER, E_DAMAGE_TPYE.BLEEDING);
        }
        else
        {
            PlayerUnitController2 player = this.gameObject.GetComponent<PlayerUnitController2>();
            if (player.unitData.rechargeShieldHp > 0)
            {
                hptype = HpType.SHIELD;
            }
            else
            {
                hptype = HpType.HEALTH;
            }
            isLive_ = player.DotDamage((int)hptype, (int)(m_SkillAttribute[(int)StateAttribute.BLEEDING].m_Value), E_PoolObjectType.UI_BLEEDINGDAMAGE, E_DAMAGE_TPYE.BLEEDING);
        }
        
		if (m_SkillAttribute.ContainsKey((int)StateAttribute.BLEEDING))
		{
			if ((m_SkillAttribute[(int)StateAttribute.BLEEDING].m_LifeTime <= 0) || !isLive_)
			{
				DelStateAttribute((int)StateAttribute.BLEEDING);
			}
		}
    }

    /// <summary>
    /// Same tick pattern as bleeding, with the poison pool types and sound. The entry is read
    /// before its ContainsKey check, so the entry must still exist when the tick fires.
    /// </summary>
    void PoisonProcess()
    {
        HpType hptype = HpType.HEALTH;

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Poison), 0f);

        bool isLive_ = true;
        m_SkillAttribute[(int)StateAttribute.POISON_DOT].m_LifeTime -= 1.0f;
        if (unitType == UnitDataType.MONSTER)
        {
            MonsterController monster = this.gameObject.GetComponent<MonsterController>();
            if (monster.unitData.rechargeShieldHp > 0)
            {
                hptype = HpType.SHIELD;
            }
            else
            {
                hptype = HpType.HEALTH;
            }
            isLive_ = monster.DotDamage((int)hptype, (int)(m_SkillAttribute[(int)StateAttribute.POISON_DOT].m_Value), E_PoolObjectType.UI_POSIONDAMAGE_MONSTER, E_DAMAGE_TPYE.POSION);
        }
        else
        {
            PlayerUnitController2 player = this.gameObject.GetComponent<PlayerUnitController2>();
            if (player.unitData.rechargeShieldHp > 0)
            {
                hptype = HpType.SHIELD;
            }
            else
            {
                hptype = HpType.HEALTH;
            }
            isLive_ = player.DotDamage((int)hptype, (int)(m_SkillAttribute[(int)StateAttribute.POISON_DOT].m_Value), E_PoolObjectType.UI_POSIONDAMAGE, E_DAMAGE_TPYE.POSION);
        }

		if (m_SkillAttribute.ContainsKey((int)StateAttribute.POISON_DOT))
		{
			if ((m_SkillAttribute[(int)StateAttribute.POISON_DOT].m_LifeTime <= 0) || !isLive_)
			{
				DelStateAttribute((int)StateAttribute.POISON_DOT);
			}
		}
	}

	/// <summary>
	/// Same tick pattern for electric damage, using the electric pool objects.
	/// </summary>
	void ElectricProcess()
	{
        HpType hptype = HpType.HEALTH;
        bool isLive_ = true;
		m_SkillAttribute[(int)StateAttribute.ELECTRIC].m_LifeTime -= 1.0f;
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Electric), 0f);

        if (unitType == UnitDataType.MONSTER)
		{
			MonsterController monster = this.gameObject.GetComponent<MonsterController>();
            if(monster.unitData.rechargeShieldHp > 0)
            {
                hptype = HpType.SHIELD;
            }
            else
            {
                hptype = HpType.HEALTH;
            }
            isLive_ = monster.DotDamage((int)hptype, (int)(m_SkillAttribute[(int)StateAttribute.ELECTRIC].m_Value), E_PoolObjectType.UI_ELECTRICDAMAGE_MONSTER, E_DAMAGE_TPYE.BLEEDING);
        }
		else
		{
			PlayerUnitController2 player = this.gameObject.GetComponent<PlayerUnitController2>();
            if (player.unitData.rechargeShieldHp > 0)
            {
                hptype = HpType.SHIELD;
            }
            else
            {
                hptype = HpType.HEALTH;
            }
            isLive_ = player.DotDamage((int)hptype, (int)(m_SkillAttribute[(int)StateAttribute.ELECTRIC].m_Value), E_PoolObjectType.UI_ELECTRICDAMAGE, E_DAMAGE_TPYE.BLEEDING);
		}

		if (m_SkillAttribute.ContainsKey((int)StateAttribute.ELECTRIC))
		{
			if ((m_SkillAttribute[(int)StateAttribute.ELECTRIC].m_LifeTime <= 0) || !isLive_)
			{
				DelStateAttribute((int)StateAttribute.ELECTRIC);
			}
		}
	}

	/// <summary>
	/// Each second, non-monsters heal by the value through AddHP_Skill. Monsters only count down.
	/// isLive_ stays true, so only the lifetime ends this effect.
	/// </summary>
	void DotHealProcess()
    {
		bool isLive_ = true;
        m_SkillAttribute[(int)StateAttribute.HEAL_DOT].m_LifeTime -= 1.0f;

        if (unitType != UnitDataType.MONSTER)
        {
            PlayerUnitController2 player = this.gameObject.GetComponent<PlayerUnitController2>();
            int tempInt = (int)(m_SkillAttribute[(int)StateAttribute.HEAL_DOT].m_Value);
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.Heal), 0f);
            player.AddHP_Skill(tempInt);
		}

		if ((m_SkillAttribute[(int)StateAttribute.HEAL_DOT].m_LifeTime <= 0) || !isLive_)
		{
			DelStateAttribute((int)StateAttribute.HEAL_DOT);
		}
    }

    /// <summary>
    /// Only for PLAYER units. Skill grade g is read at level 1 + (g − 1) × 5, so grades 1, 2 and 3
    /// use levels 1, 6 and 11. The rune is switched on or off only when the row's apply_rune equals
    /// _useType.
    /// </summary>
    public void SetActiveRune(int _skillId, int _useType, bool _isSet)
    {
        if (unitType != UnitDataType.PLAYER)
            return;

        int skillGrade = 1;
        TableDataSkillInfo tableSkillData = TableManager.instance.tableDataSkillInfo.GetData(_skillId);
        if (tableSkillData != null && tableSkillData.skill_grade > 0)
        {
            skillGrade = 1 + ((tableSkillData.skill_grade - 1) * 5);
        }

        TableDataSkillLevelUp<int> tempLevelUpSkillData = TableManager.instance.tableSkillLevelUp.GetData(_skillId, skillGrade);
        if (tempLevelUpSkillData != null)
        {
            int tempApplyRune = tempLevelUpSkillData.apply_rune;
            if (tempApplyRune == _useType)
            {
                if (statusData == null)
                    return;
                if (statusData.runeStatus == null)
                    return;
                if (_isSet == true)
                {
                    statusData.runeStatus.RegisterActiveRune(_skillId);
                }
                else
                {
                    statusData.runeStatus.UnRegisterActiveRune(_skillId);
                }
            }
        }
    }

    /// <summary>
    /// Returns the slot's special skill while its gauge is full, and the base skill otherwise.
    /// </summary>
    public int GetUserSkillID(int _skillIndex)
    {
		if (GetUserSpecialSkill(_skillIndex))
		{
			return special_skillID[_skillIndex];
		}
		return skill_ID[_skillIndex];
	}

    /// <summary>
    /// Full means amount &gt;= max, so a slot whose maximum is 0 counts as full even with no
    /// charge.
    /// </summary>
    public bool GetUserSpecialSkill(int skill_index)
    {
        int max = 0;
        int amount_ = 1;

        max = special_SkillMax[skill_index];
        amount_ = special_skillAmount[skill_index];

        if (amount_ >= max)
        {
            return true;
        }

        return false;
	}

    public void ClearSpecialSkillCharge()
    {
        for (int i = 0; i < special_skillAmount.Length; i++)
            ClearSpecialSkillCharge(i);
    }

    /// <summary>
    /// Resets the slot's gauge to 0, ends the button's charge display, restores the base skill's
    /// icon (or an empty path with no table row), and turns off the button effect.
    /// UI_Buttons.instance is used without a null check.
    /// </summary>
    public void ClearSpecialSkillCharge(int skill_index)
    {
        special_skillAmount[skill_index] = 0;
        TableDataSkillInfo tableData = TableManager.instance.tableDataSkillInfo.GetData(skill_ID[skill_index]);
        E_BUTTONS btn = E_BUTTONS.SKILL1;
        if(skill_index == 0)
        {
            btn = E_BUTTONS.SKILL1;
        }
        else if(skill_index == 1)
        {
            btn = E_BUTTONS.SKILL2;
        }
        else if(skill_index == 2)
		{
			btn = E_BUTTONS.SKILL3;
		}
        UI_Buttons.instance.EndSkillSpecialCharge(btn);
        string iconname = string.Empty;
        if(tableData != null)
        {
            iconname = tableData.icon_path;
        }
        UI_ButtonIcons.SetButtonIcon(btn , iconname , 0);
        curPossibleSkill[skill_index] = special_skillID[skill_index];
        UI_Buttons.instance.ShowBtnEffect(btn, false);
    }

    /// <summary>
    /// Adds charge to the slot's amount before any check. The UI decides whether the gauge is full;
    /// if so, the slot offers its special skill and a sound plays, otherwise it offers its base
    /// skill. Non-skill buttons, and slots whose base ID is 0 or below, return false.
    /// </summary>
    public virtual bool AccumSkillSpecialCharge(E_BUTTONS e_button, int charge, float accumulationMax)
    {        
        int target_id = 0;
        int target_target_id = 0;
        int skillidct = 0;

        if (e_button == E_BUTTONS.SKILL1)
        {
            skillidct = 0;
            special_skillAmount[skillidct] += charge;
            target_id = skill_ID[skillidct];
            target_target_id = special_skillID[skillidct];
        }
        else if (e_button == E_BUTTONS.SKILL2)
        {
            skillidct = 1;
            special_skillAmount[skillidct] += charge;
            target_id = skill_ID[skillidct];
            target_target_id = special_skillID[skillidct];
        }
        else if(e_button == E_BUTTONS.SKILL3)
		{
			skillidct = 2;
			special_skillAmount[skillidct] += charge;
            target_id = skill_ID[skillidct];
            target_target_id = special_skillID[skillidct];
        }
        else
        {
            return false;
        }

        var id_ = target_id;

        if(id_ <= 0)
            return false;

        bool result = UI_Buttons.instance.AccumSkillSpecialCharge(e_button, charge, accumulationMax, false);
        if (result == true)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILLGUAGE_FULLCHARGE), 0f);
            id_ = target_target_id;
            curPossibleSkill[skillidct] = special_skillID[skillidct];
        }
        else
        {
            id_ = target_id;
            curPossibleSkill[skillidct] = skill_ID[skillidct];
        }
        if (id_ <= 0)
        {
            return false;
        }

        return result;
    }
    
    public string GetTargetTag_String()
    {
       // For example, ENEMY becomes "enemy".
       return targetTag.ToString().ToLower();
    }

    /// <summary>
    /// 상태이상에 해당하는 이펙트 강제 제거
    /// </summary>
    /// <param name="_skill_id">스킬 아이디</param>
    public void CompulsionReleaseEffect(int _skill_id)
    {
        TableDataSkillInfo tableSkillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skill_id);
        if (null != tableSkillInfo)
        {
            for (int i = 0; i < tableSkillInfo.prefabs.Count; i++)
            {
                TableDataBaseInfoSkillEffect tempFX = TableManager.instance.tableDataInfoSkillEffect.GetData(tableSkillInfo.prefabs[i]);
                if (null == tempFX)
                    continue;

                string[] splitText = tempFX.prefab_path.Split('/');
                if (splitText.Length <= 0)
                    continue;
                EffectManager.instance.CompulsionRelease(splitText[splitText.Length - 1]);
            }
        }
    }

	public void SetJobStep(int _step)
	{
        jobStep = _step;
	}

    public TableDataJobStep<int> GetJobInfo(int _classID, int _jobStep)
    {
        // Returns the row for the given class and step, or null when there is none.
        TableDataJobStep<int> jobInfo = TableManager.instance.tableDataJobStep.GetData(_classID, _jobStep);
        if (null == jobInfo)
            return null;
        else
            return jobInfo;
    }

    /// <summary>
    /// Uses this unit's ID and job step. Without a row it falls back to 3 normal attacks; the two
    /// getters below fall back to 1 charge combo and a 6 second charge cooldown.
    /// </summary>
    public int GetNormalAttackMaxCount()
    {
        TableDataJobStep<int> jobInfo = TableManager.instance.tableDataJobStep.GetData(unitId, jobStep);
        if (null == jobInfo)
            return 3;
        return jobInfo.normalAttackCount;
    }

    public int GetBTypeComboMaxCount()
    {
        TableDataJobStep<int> jobInfo = TableManager.instance.tableDataJobStep.GetData(unitId, jobStep);
        if (null == jobInfo)
            return 1;
        return jobInfo.chargeAttackCombo;
    }

    public float GetChargeCoolTime()
    {
        TableDataJobStep<int> jobInfo = TableManager.instance.tableDataJobStep.GetData(unitId, jobStep);
        if (null == jobInfo)
            return 6f;
        return jobInfo.ChargeCoolTime;
	}

    public int GetSpecialActionSkillID()
    {
		// Reads the local player's character and job step, not this unit's. Without a row it
		// returns the specialActionID copied from the base table in Initialize.
		TableDataJobStep<int> jobInfo = TableManager.instance.tableDataJobStep.GetData(CommonMethod.GetLoclaPlayerCharacterID(), CommonMethod.GetLocalPlayerJobStep());
		if (null == jobInfo)
            return specialActionID;
        
        return jobInfo.specialActionID;
    }

    /// <summary>
    /// Fills in only anchors that are still null, so it can be called repeatedly and before
    /// Initialize.
    /// </summary>
    public void SetSkillEffectParentRoot()
    {
        if (skillEffectParent == null)
		{
			skillEffectParent = transform.Find("SkillEffectParent");
		}

		if (skillEffectParent != null)
		{
            if(skillEffectParentTop == null)
            {
                skillEffectParentTop = skillEffectParent.Find("TopEffect");
            }
            if (skillEffectParentButtom == null)
            {
                skillEffectParentButtom = skillEffectParent.Find("ButtEffect");
            }
        }
    }
    /// <summary>
    /// Indices 0 to 2 give the slot gauges and 3 gives the transform gauge, all read by unitId. A
    /// missing row or any other index returns 1000.
    /// </summary>
    public int FindSpecialSkillMaxValue(int skillIdx)
    {
        TableDataBaseCharacter tableData = TableManager.instance.tableBaseCharacter.GetData(unitId);
        if (tableData != null)
        {
            if (skillIdx == 0)
            {
                return tableData.skillslot1_power_gauge;
            }
            else if (skillIdx == 1)
            {
                return tableData.skillslot2_power_gauge;
            }
            else if (skillIdx == 2)
            {
                return tableData.skillslot3_power_gauge;
            }
            else if (skillIdx == 3)
            {
                return tableData.transform_gauge;
            }
        }
        return 1000;
    }
}
