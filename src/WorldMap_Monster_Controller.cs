/*
 * Drives one networked world-map monster on the client: it turns server packets about movement,
 * hits, buffs, death and attacks into state changes on the attached WorldMap_Monster_State, damage
 * pop-ups and HP bars. Packets are buffered in queues filled by setters such as SetMoveStateData,
 * AddHitInfo and TrapAttack, and drained one at a time by UpdateMoveStateData, HitEvent,
 * AddStateAttribute and NormalAttack. Activate and Deactivate bracket each reuse of the object:
 * Activate resets flags and re-initializes the state machine, while Deactivate clears the packet
 * queues and identifiers. Death runs through Die, which either waits in the _Die coroutine or
 * calls DieForce; both end by returning the monster to IDLE and handing it back through
 * ReleaseMonster. Animation events call the AniEvent methods to spawn skill effects and play
 * sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;

/// <summary>
/// Expects a NavMeshAgent, Animator, BattleAttribute, WorldMap_UnitData and WorldMap_Monster_State
/// on the same object, and child transforms named BodyCollider, TargetMark and SkillEffectParent;
/// Awake and Activate look these up by type or by name.
/// </summary>
public class WorldMap_Monster_Controller : UnitController
{
    #region Network variable

    /// <summary>
    /// Read in Activate as the key for the world-map RP table row that sets isAlliance; ClearData
    /// resets it to 0.
    /// </summary>
    public uint zenID;
    /// <summary>
    /// Identifies this monster to the nickname manager and the monster-info UI, and is passed to
    /// ReleaseMonster at the end of death; it is 0 after ClearData.
    /// </summary>
    public uint objectID;

    private Transform myTransform;
    /// <summary>
    /// Backing field for hashData; stays null until the getter or UpdateHashData finds a scene
    /// object named HashData.
    /// </summary>
    private MonsterHashData monsterHashData;

    public MMO.Receive_GrabStruck grabInfo;

    [HideInInspector]
    public BattleAttribute battleAttribute;

    /// <summary>
    /// Effect fetched as the projectile in LongAttack.
    /// </summary>
    public EffectType projectileEffectType;

    [HideInInspector]
    public bool immune;

    [HideInInspector]
    public bool isTrap;

    [HideInInspector]
    public int maxHp;

    /// <summary>
    /// The knock-back movers act only when this is 1; any other value leaves the monster where it
    /// is.
    /// </summary>
    [HideInInspector]
    public int m_KnockBackIs; //0, 1

    [HideInInspector]
    public int m_KnockOutIs;

    [HideInInspector]
    public int m_KnockAirIs;

    [HideInInspector]
    public float m_WalkSpeed;

    [HideInInspector]
    public float m_KnockBackPos;

    /// <summary>
    /// Target of the knock-back moves, built from a hit's new position with the monster's own
    /// height kept, so knock-backs never change Y.
    /// </summary>
    [HideInInspector]
    public Vector3 m_KnockBackNewPos;

    [HideInInspector]
    public bool ColliderCheck;
    private float lookTime;

    [HideInInspector]
    public bool receiveDie;

    [HideInInspector]
    public int lateAttackCount_normal;

    [HideInInspector]
    public uint lookTargetID;

    [HideInInspector]
    public int lateMonsterBuff;

    /// <summary>
    /// Awake resets this to NORMAL; HitEvent stops after applying damage when it is TRAP, so traps
    /// never react to hits.
    /// </summary>
    public e_MonsterType monsterType;
    /// <summary>
    /// A value above 0 makes a death hide the monster-info panel for this class; a value of 4
    /// stretches the _Die wait to 10 seconds.
    /// </summary>
    public int monsterClass;
    /// <summary>
    /// 0 lets Activate enable the NavMeshAgent; any other value disables the agent and freezes the
    /// rigidbody entirely.
    /// </summary>
    public int noMove;

    /// <summary>
    /// Skill used by the raid attack animation events; 0 makes those events do nothing.
    /// </summary>
    [HideInInspector]
    public int attackSkillID;

    [HideInInspector]
    public bool isAlliance;

    /// <summary>
    /// ClearAllPacket empties this together with the other public packet queues.
    /// </summary>
    public Queue<WorldMap_MonsterState> que_packet = new Queue<WorldMap_MonsterState>();
    public Queue<CSPACKET_NORMALSTRUCK> que_hit = new Queue<CSPACKET_NORMALSTRUCK>();

    public Queue<WorldMap_MonsterState> que_move_packet = new Queue<WorldMap_MonsterState>();
    public Queue<CSPACKET_BUFFINFO> que_stateAttribute = new Queue<CSPACKET_BUFFINFO>();

    public Queue<Receive_NormalStruck> que_hitPlayer = new Queue<Receive_NormalStruck>();
    /// <summary>
    /// Differs from que_hitPlayer only by case and holds a different packet type; TrapAttack fills
    /// it, and Hit and HitEvent remove one entry when a hit lands during BATTLE_ATTACK while the
    /// attacker is in SKILL_MACHO_COUNTERATTACK.
    /// </summary>
    public Queue<Receive_SkillStrike> que_HitPlayer = new Queue<Receive_SkillStrike>();
    public Queue<Receive_SkillStrike> que_skillHitPlayer = new Queue<Receive_SkillStrike>();
    /// <summary>
    /// Arrow packets wait here until a NormalAttack animation call fires one; SetNormalArrowStrike
    /// drops packets while the object is inactive.
    /// </summary>
    public Queue<Receive_Archer_NormalAttack> que_hitPlayerArrow = new Queue<Receive_Archer_NormalAttack>();

    [HideInInspector]
    public float MaxKnockBack = 0.3f;

    [HideInInspector]
    public Vector3 m_KnockBackNewPosForce = Vector3.zero;

    [HideInInspector]
    public Vector3 m_KnockBackNormalPos = Vector3.zero;

    /// <summary>
    /// Assigned in Activate from the WorldMap_Monster_State component, so it is null on a monster
    /// that has never been activated.
    /// </summary>
    public WorldMap_Monster_State state { get; private set; }

    [HideInInspector]
    public Queue<int> que_newBead = new Queue<int>();

    [HideInInspector]
    public GameObject targetMark
    {
        get;
        private set;
    }

    [HideInInspector]
    public WorldMap_BuffState buffState
    {
        get;
        private set;
    }

    /// <summary>
    /// Order matters: index 0 is the short skill read by StartSkill, AniMonsetSkill_ShortAttack and
    /// SkillToDie, and index 1 is the long skill. SetMonsterSkill appends in call order, so skills
    /// must be registered in that order.
    /// </summary>
    public List<WorldMap_MonsterSkillInfo> m_MySkillList = new List<WorldMap_MonsterSkillInfo>();

    /// <summary>
    /// Passed to the state's NormalAttackEffects by the normal-attack animation event.
    /// </summary>
    public int normalAttackId
    {
        get;
        set;
    }

    /// <summary>
    /// Toggled by the raid skill-move animation events; starts true.
    /// </summary>
    [HideInInspector]
    public bool isSkillMove = true;

    #endregion

    /// <summary>
    /// Resolved lazily: while the cached value is null, each read searches the scene for an object
    /// named HashData, so a missing object costs one search per read and the getter returns null.
    /// </summary>
    public MonsterHashData hashData
    {
        get
        {
            if (monsterHashData == null)
            {
                GameObject hashDataObject = GameObject.Find("HashData");
                if (hashDataObject != null)
                {
                    monsterHashData = hashDataObject.GetComponent<MonsterHashData>();
                }
            }

            return monsterHashData;
        }
        set
        {
            monsterHashData = value;
        }
    }

    [HideInInspector]
    public float animSpeed_walk = 1.0f;

    public float animSpeed_attack = 1.0f;

    /// <summary>
    /// Hit details waiting for HitEvent. This queue is separate from the public que_hit and is
    /// emptied only by HitEvent, _Die and DieForce, not by ClearAllPacket.
    /// </summary>
    private Queue<WorldMap_MonsterManager.WorldMap_HitInfo_Detail> que_Hit = new Queue<WorldMap_MonsterManager.WorldMap_HitInfo_Detail>();

    [HideInInspector]
    public float grabDistance
    {
        get;
        set;
    }

    public Transform skillEffectParent
    {
        get;
        set;
    }

    /// <summary>
    /// While true, Hit and HitEvent still apply damage and death but skip the hit-reaction state
    /// changes.
    /// </summary>
    [HideInInspector]
    public bool returnMove
    {
        get;
        private set;
    }

    /// <summary>
    /// Copied from the body capsule's radius in Awake when a CheckCollider child exists; otherwise
    /// it stays 0.
    /// </summary>
    public float CHECKCOLLIDERRADIUS
    {
        get;
        private set;
    }

    /// <summary>
    /// Caches components and child objects once per object lifetime. The BodyCollider and
    /// TargetMark lookups are dereferenced without a check, so both children are required;
    /// CheckCollider is optional.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        myTransform = transform;

        GameObject hashDataObject = GameObject.Find("HashData");
        if (hashData != null)
        {
            hashData = hashDataObject.GetComponent<MonsterHashData>();
        }

        navMeshAgent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        animator = gameObject.GetComponent<Animator>();

        bodyCol = myTransform.Find("BodyCollider").GetComponent<CapsuleCollider>();
        // Puts the body collider on the Unit_Body layer whatever layer the prefab gave it.
        bodyCol.gameObject.layer = LayerMask.NameToLayer("Unit_Body");

        targetMark = myTransform.Find("TargetMark").gameObject;

        battleAttribute = gameObject.GetComponent<BattleAttribute>();

        unitData = GetComponent<WorldMap_UnitData>();

        // The check capsule is made identical to the body capsule, so both cover the same volume.
        Transform checkCollider = myTransform.Find("CheckCollider");
        if (checkCollider != null)
        {
            var checkColliderCapsuleCollider = checkCollider.GetComponent<CapsuleCollider>();
            checkColliderCapsuleCollider.center = bodyCol.center;
            checkColliderCapsuleCollider.radius = bodyCol.radius;
            checkColliderCapsuleCollider.height = bodyCol.height;
            checkColliderCapsuleCollider.direction = bodyCol.direction;

            CHECKCOLLIDERRADIUS = bodyCol.radius;
        }
        this.IsDie = false;

        // The buff component is created here rather than looked up, once per Awake, and is
        // initialized with the root transform.
        this.buffState = gameObject.AddComponent<WorldMap_BuffState>();
        this.buffState.Initialize(this.transform, false);

        // Defaults for a normal, class-0 monster that can move. Activate reads noMove, so any
        // override must be set before Activate runs.
        monsterType = e_MonsterType.NORMAL;
        monsterClass = 0;

        noMove = 0;

        skillEffectParent = myTransform.Find("SkillEffectParent");

        this.isTrap = false;
    }

    protected override void Start()
    {
        base.Start();
        this.targetMark.SetActive(false);

        // Stops the agent 0.1 short of attack distance so it halts inside attack range; for
        // example, an attackDistance of 2.0 gives a stopping distance of 1.9.
        navMeshAgent.stoppingDistance = battleAttribute.attackDistance - 0.1f;

        // Uses cheap avoidance and disables automatic off-mesh traversal; with autoRepath off, an
        // invalidated path is not recomputed on its own.
        navMeshAgent.obstacleAvoidanceType = UnityEngine.AI.ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        navMeshAgent.autoTraverseOffMeshLink = false;
        navMeshAgent.autoRepath = false;
    }

    /// <summary>
    /// Hit effects show when the option draws all effects. Otherwise they show only when the marker
    /// under SkillEffectParent is active and the attacker is the local player, so other players'
    /// hits stay hidden under reduced drawing.
    /// </summary>
    private bool IsEffectVisible(uint attackerID)
    {
        if (GameOption.instance.GetEffectDrawType() == (int)EffectDrawType.ALL)
        {
            return true;
        }

        Transform effectMarker = myTransform.Find("SkillEffectParent/ButtEffect/FX_Marker001");
        if (effectMarker != null &&
            effectMarker.gameObject.activeSelf &&
            WorldMap_FieldManager.instance.CheckLocalPlayer(attackerID))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same test without the attacker check: under reduced drawing, an active marker alone is
    /// enough. Dot damage, race damage and skill effects use this overload.
    /// </summary>
    public override bool IsEffectVisible()
    {
        if (GameOption.instance.GetEffectDrawType() == (int)EffectDrawType.ALL)
        {
            return true;
        }

        Transform effectMarker = myTransform.Find("SkillEffectParent/ButtEffect/FX_Marker001");
        if (effectMarker != null &&
            effectMarker.gameObject.activeSelf)
        {
            return true;
        }

        return false;
    }

    private void OnDestroy()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Applies at most one queued move state per call. It peeks first, so a packet that cannot be
    /// applied yet stays at the head and blocks those behind it. From IDLE any packet becomes a
    /// full state change; otherwise a packet is applied in place only when it repeats the current
    /// state and that state is a knock, pull, stun or attack. For example, with the current state
    /// KNOCKDOWN, a KNOCKDOWN packet is applied, while a CHASE packet waits until the monster is
    /// IDLE.
    /// </summary>
    public void UpdateMoveStateData()
    {
        if (que_move_packet.Count == 0) { return; }

        // This local shadows the state property: this.state below is the state machine, and state
        // is the packet.
        WorldMap_MonsterState state = que_move_packet.Peek();

        if (this.state.curState == E_MonsterState.IDLE)
        {
            this.state.ChangeState(que_move_packet.Dequeue());
        }
        else if (this.state.curState == state.nextState)
        {
            if (state.nextState == E_MonsterState.KNOCKOUT ||
                state.nextState == E_MonsterState.KNOCKDOWN ||
                state.nextState == E_MonsterState.KNOCKFLOATAIR ||
                state.nextState == E_MonsterState.PULLED ||
                state.nextState == E_MonsterState.STUN ||
                state.nextState == E_MonsterState.BATTLE_ATTACK
                )
            {
                this.state.UpdateMonsterState(que_move_packet.Dequeue());
            }
        }
    }

    /// <summary>
    /// Repeats the HashData search and overwrites the cached reference; when no such object exists,
    /// the cached value is left unchanged.
    /// </summary>
    public void UpdateHashData()
    {
        GameObject hashDataObject = GameObject.Find("HashData");
        if (hashDataObject != null)
        {
            hashData = hashDataObject.GetComponent<MonsterHashData>();
        }
    }

    /// <summary>
    /// When Activate turns an inactive object on, this runs first and clears the death and collider
    /// flags.
    /// </summary>
    void OnEnable()
    {
        IsDie = false;
        this.ColliderCheck = false;
        SetShadow (true);
    }

    /// <summary>
    /// Prepares a pooled monster for a new spawn. It turns the object on, enables the body
    /// collider, and chooses between the NavMeshAgent and a frozen kinematic rigidbody according to
    /// noMove. It then resets the death flags and state attributes, re-initializes the state
    /// machine and restores the renderer. zenID and noMove must be set before the call, since both
    /// are read here.
    /// </summary>
    public virtual void Activate()
    {
        gameObject.SetActive(true);
        bodyCol.enabled = true;

        if (noMove == 0)
        {
            navMeshAgent.enabled = true;
        }
        else
        {
            navMeshAgent.enabled = false;

            _rigidbody.isKinematic = true;
            _rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }

        this.IsDie = false;
        this.receiveDie = false;
        this.ColliderCheck = false;
        unitData.AllDelStateAttribute();

        this.state = GetComponent<WorldMap_Monster_State>();
        this.state.Initialize();

        unitData.targetTag = E_TagDefine.ENEMY;

        // Alliance comes from the table row for zenID: an alliance value of 1 gives true and any
        // other value false. Without a row, the previous isAlliance value stays.
        TableDataWorldMapRP reward = TableManager.instance.tableDataWorldMapRP.GetData((int)this.zenID);
        if (reward != null)
        {
            isAlliance = (reward.alliance == 1) ? true : false;
        }

        // Restores the tint, re-enables the renderer, and puts the first material back to a zero
        // _DestroyValue with the USE_BURN_DISSOLVE keyword off.
        SkinnedMeshColorChange(conditionColor, 1f);
        if (null != this.skinnedRender)
        {
            this.skinnedRender.enabled = true;
            this.skinnedRender.materials[0].SetFloat("_DestroyValue", 0);
            this.skinnedRender.materials[0].DisableKeyword("USE_BURN_DISSOLVE");
        }
    }

    /// <summary>
    /// A _knockOut of 0 allows back holds; any other value forbids them.
    /// </summary>
    public void SetEnableBackHold(int _knockOut)
    {
        this.battleAttribute.canBackHold = (_knockOut == 0) ? true : false;
    }

    /// <summary>
    /// Records the server's death notice and starts a 5-second fallback. Die stops that coroutine
    /// by name, so the fallback forces death only if no local path has called Die by then.
    /// </summary>
    public void ReceiveDie()
    {
        this.receiveDie = true;
        StartCoroutine("DieMessage_Network");
    }

    public void SetReturnMove(bool _returnMove)
    {
        returnMove = _returnMove;
    }

    /// <summary>
    /// Treats the monster as dead when any one signal says so: a DIE or DIE2 state, local hp at or
    /// below 0, a server death notice, or an inactive object. For example, hp 0 while the state is
    /// still HIT returns true.
    /// </summary>
    public override bool IsObjectDie()
    {
        if (state.curState == E_MonsterState.DIE || state.curState == E_MonsterState.DIE2)
        {
            return true;
        }

        if (unitData.hp <= 0)
        {
            return true;
        }

        if (this.receiveDie)
        {
            return true;
        }

        if (!gameObject.activeInHierarchy)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows at most one pending bead; an empty queue or a bead number of 0 does nothing.
    /// </summary>
    public void ViewBead()
    {
        int beadNumber = 0;
        if (que_newBead.Count > 0)
        {
            beadNumber = que_newBead.Dequeue();
        }

        if (beadNumber == 0) { return; }

        // Bead numbers start at 1 and map onto consecutive effect types from BEAD_10001; for
        // example, bead 3 gives BEAD_10001 + 2.
        FetchEffect((EffectType)((int)EffectType.BEAD_10001 + (beadNumber - 1)), myTransform.position, Quaternion.identity, true);
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_BEAD_DROP));
    }

    /// <summary>
    /// Stores the new maximum and redraws the nickname bar as full, with the current value equal to
    /// the maximum.
    /// </summary>
    public void UpdateMaxHP(int _maxHp)
    {
        maxHp = _maxHp;

        WorldMap_NickNameManager nickManager = GlobalUtil.GetNickNameManager();
        if (nickManager != null)
        {
            GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, maxHp, maxHp);
        }
    }

    /// <summary>
    /// Returns the monster to an idle pooled condition: the object is hidden first, then the packet
    /// queues and identifiers are cleared and the NavMeshAgent is disabled.
    /// </summary>
    public void Deactivate(bool stopCoroutine)
    {
        gameObject.SetActive(false);

        ClearAllPacket();
        ClearData();

        navMeshAgent.enabled = false;

        if (stopCoroutine)
        {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Empties the public packet queues and resets both lateness counters; the private que_Hit and
    /// que_newBead are left as they are.
    /// </summary>
    public void ClearAllPacket()
    {
        que_hit.Clear();

        que_hitPlayer.Clear();
        que_HitPlayer.Clear();
        que_hitPlayerArrow.Clear();

        que_move_packet.Clear();

        que_packet.Clear();
        que_skillHitPlayer.Clear();

        que_stateAttribute.Clear();

        lateAttackCount_normal = 0;
        lateMonsterBuff = 0;
    }

    /// <summary>
    /// Forgets identity and movement data and clears buffs. Because the position is reset to the
    /// origin first, any pending bead that ViewBead shows appears at the origin.
    /// </summary>
    public void ClearData()
    {
        zenID = 0;
        objectID = 0;

        myTransform.position = Vector3.zero;

        m_WalkSpeed = 0;

        lookTargetID = 0;

        receiveDie = false;
        IsDie = false;

        this.buffState.AllBuffClear();

        ViewBead();
    }

    /// <summary>
    /// Passes a buff straight to the unit data, and does nothing when unitData is not a
    /// WorldMap_UnitData.
    /// </summary>
    public void AddStateAttribute(int _buffID, float _durationlifetime, float _durationvalue)
    {
        WorldMap_UnitData worldUnitData = this.unitData as WorldMap_UnitData;
        if (worldUnitData == null)
        {
            return;
        }

        worldUnitData.AddStateAttribute(_buffID, _durationlifetime, _durationvalue);
    }

    public void DelStateAttribute(int _buffID)
    {
        WorldMap_UnitData worldUnitData = this.unitData as WorldMap_UnitData;
        if (worldUnitData == null)
        {
            return;
        }

        worldUnitData.DelStateAttribute(_buffID);
    }

    public void SetMonterNormalAttack(int id)
    {
        this.normalAttackId = id;
    }

    /// <summary>
    /// Registers one skill id and appends it to m_MySkillList. Id 0 appends a placeholder entry.
    /// For other ids, the skill prefab and Skill_Info are loaded and cached until a prefab exists
    /// for the id. A passive_character skill returns without being appended, and is applied as a
    /// state attribute when its duration equals 10005.
    /// </summary>
    public void SetMonsterSkill(int id)
    {
        if (id == 0)
        {
            WorldMap_Monster_Controller Find_MonsterController = gameObject.GetComponent<WorldMap_Monster_Controller>();
            WorldMap_MonsterSkillInfo tempMonsterSkill = new WorldMap_MonsterSkillInfo(id);
            Find_MonsterController.m_MySkillList.Add(tempMonsterSkill);
            return;
        }
        else
        {
            if (id != 0)
            {
                if (unitData != null)
                {
                    //prefab Load
                    unitData.m_skillmanager.init(this.transform.gameObject, 2);
                    // Everything in this block is skipped once a prefab is cached for the id; a
                    // repeated id is then only appended again, so the list can hold duplicates.
                    if (!unitData.dic_skillPrefab.ContainsKey(id))
                    {
                        GameObject _instantiate_prefab = unitData.m_skillmanager.LoadSkillPrefabs(id);
                        if (_instantiate_prefab != null)
                        {
                            unitData.dic_skillPrefab.Add(id, _instantiate_prefab);
                        }

                        //Skill Info
                        Skill_Info tempSkillInfo = new Skill_Info();
                        // An existing Skill_Info for the id is reused, so the passive checks below
                        // read the cached values.
                        if (!unitData.dic_skillInfo.ContainsKey(id))
                        {
                            tempSkillInfo.Initialize(id, 0, -1, 0);
                            unitData.dic_skillInfo.Add(id, tempSkillInfo);
                        }
                        else
                        {
                            tempSkillInfo = unitData.dic_skillInfo[id];
                        }

                        // Passive character skills leave here without being added to
                        // m_MySkillList.
                        if (tempSkillInfo.skill_type == "passive_character")
                        {
                            if (tempSkillInfo.duration == 10005)
                            {
                                AddStateAttribute(id, tempSkillInfo.durationlifetime, tempSkillInfo.durationvalue);
                            }
                            return;
                        }

                        if (unitData.dic_skillPrefab.ContainsKey(id))
                        {
                            SkillObject skillObject = unitData.dic_skillPrefab[id].GetComponent<SkillObject>();
                            if (skillObject != null)
                            {
                                // Prefers level-1 data and falls back to level 0, logging a
                                // warning when neither exists; the range is applied with the
                                // Player tag.
                                TableDataSkillLevelUp<int> findTable = TableManager.instance.tableSkillLevelUp.GetData(id, 1);

                                if (findTable == null)
                                {
                                    findTable = TableManager.instance.tableSkillLevelUp.GetData(id, 0);

                                    if (findTable == null)
                                    {
                                        LogMgr.LogWarning(LogEnum.Default, string.Format("[WorldMap_Monster_Controller : SetMonsterSkill] Not Found Skill Data. ID {0}", id));
                                    }
                                }

                                if (findTable != null)
                                {
                                    skillObject.SetCommonSkillData(findTable.range, "Player");
                                }
                            }
                        }
                    }
                }
            }
        }
        WorldMap_Monster_Controller ownController = gameObject.GetComponent<WorldMap_Monster_Controller>();
        WorldMap_MonsterSkillInfo newSkillInfo = new WorldMap_MonsterSkillInfo(id);
        ownController.m_MySkillList.Add(newSkillInfo);
    }

    /// <summary>
    /// Applies one server-reported hit. It shows the hit effect, splits the damage across multi-hit
    /// counts and updates the pop-ups, camera, nickname and info UI. It then applies the damage to
    /// unitData and picks a reaction state. hp is the server's value after the hit and decides
    /// death, while damage only feeds the local bar and unitData. Passing _firstCh as false skips
    /// the info-panel refresh.
    /// </summary>
    public void Hit(Transform attacker, uint attackerID, int _damageType, int _damage, uint hp, int _maxHitCount, List<int> _elementDamage, bool _firstCh = true)
    {
        if (!IsDie)
        {
            // Visual hit feedback is skipped once IsDie is set, but the damage and UI updates
            // below still run.
            this.Hit(new Hit_Data());

            if (ChangeDamageType(_damageType, HpType.SHIELD) == HpType.SHIELD)
            {
                if (gameObject.activeInHierarchy && !this.m_EffectRechargeShieldHitObj.activeSelf)
                {
                    StartCoroutine(_HitShieldEffect());
                }
            }
            else
            {
                if (gameObject.activeInHierarchy &&
                    this.m_EffectHitObj != null &&
                    !this.m_EffectHitObj.activeSelf &&
                    IsEffectVisible(attackerID))
                {
                    StartCoroutine(_HitEffect());
                }
            }
        }

        int damage = _damage;
        List<int> temp_elementDamage = _elementDamage;
        // The damage arrives as a total for all hits and is split per hit with integer division,
        // element entries included. The list is the caller's own list, so it is divided in place.
        // For example, _damage 300 with _maxHitCount 3 and elements [30, 60] gives 100 and [10,
        // 20], while 100 over 3 gives 33. With a null element list, nothing is split.
        if (_maxHitCount != 0)
        {
            if (temp_elementDamage != null)
            {
                damage = damage / _maxHitCount;
                for (int k = 0; k < temp_elementDamage.Count; ++k)
                {
                    temp_elementDamage[k] = temp_elementDamage[k] / _maxHitCount;
                }
            }
            else
            {
                Debug.LogWarning("WHAT?");
            }
        }

        int tmepHp = unitData.hp;
        // Pop-ups appear only while local HP is above 0, so hits on an already emptied monster
        // show no numbers.
        if (tmepHp > 0)
        {
            // 여기에 몬스터 데미지
            UIRaceDamageMMO(temp_elementDamage);
            UpdateUIDamage(GetNormalDamage(damage, temp_elementDamage), _damageType, attackerID);
        }

        // Screen shake on critical hits happens only for the local player's own attacks.
        if (WorldMap_FieldManager.instance.CheckLocalPlayer(attackerID) && ChangeDamageType(_damageType, HpType.CRITICAL) == HpType.CRITICAL)
        {
            #region 임시 (카메라 쉐이킹 원복 테스트)

            if (GlobalUtil.GetUseFreeCamera())
            {
                MainCameraManager.instance.CriticalCamera();
            }
            else
            {
                CameraManager.instance.CriticalCamera();
            }

            #endregion
        }

        // Shield hits leave the nickname HP bar alone; other hits show the server's hp on it.
        if (ChangeDamageType(_damageType, HpType.SHIELD) != HpType.SHIELD)
        {
            GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, (int)hp, maxHp);
        }

        if (_firstCh)
        {
            if (UI_MonsterInfo_MMO.instance != null)
            {
                Common_Monster_NickName mob = GlobalUtil.GetNickNameManager().GetNickInfo(objectID);
                if (mob != null)
                {
                    UI_MonsterInfo_MMO.instance.Activate(monsterClass, mob.nickName, attackerID, objectID, mob.subClass);
                }
            }

            // Shield hits update the dungeon shield bar; other hits animate the info bar from the
            // current local HP down by damage.
            if (ChangeDamageType(_damageType, HpType.SHIELD) == HpType.SHIELD)
            {
                tmepHp = unitData.rechargeShieldHp;
                if (UI_DungeonManager.instance != null)
                {
                    UI_DungeonManager.instance.SetUI_ShieldHp(tmepHp, unitData.rechargeShieldMaxHp);
                }
            }
            else
            {
                tmepHp = unitData.hp;
                if (tmepHp > 0 && UI_MonsterInfo_MMO.instance != null)
                {
                    UI_MonsterInfo_MMO.instance.SetHp(tmepHp, tmepHp - damage, unitData.maxHp, monsterClass, objectID, true);
                }
            }
        }

        // Shield hits take the server value as the new shield HP; other hits subtract damage
        // locally.
        if (ChangeDamageType(_damageType, HpType.SHIELD) == HpType.SHIELD)
        {
            unitData.SetCurrentRechargeShieldHP((int)hp);
        }
        else
        {
            unitData.HitDamage(damage);
        }

        // A monster that is already dying receives damage and UI updates but no state change.
        if (IsDie)
        {
            return;
        }

        bool isSkillDie = false;

        WorldMap_Monster_Controller monsterController = gameObject.GetComponent<WorldMap_Monster_Controller>();
        // A SkillToDie monster at server hp 0 stays in its skill or HIT_NOMOTION state instead of
        // dying here; in other states it skips the death check and falls through to the reaction
        // checks.
        if (monsterController.SkillToDie() && hp <= 0)
        {
            isSkillDie = true;
        }

        if (isSkillDie)
        {
            if (state.curState == E_MonsterState.BATTLE_LONG_SKILL ||
                state.curState == E_MonsterState.BATTLE_SHORT_SKILL ||
                state.curState == E_MonsterState.EXPANSION_SKILL_1 ||
                state.curState == E_MonsterState.EXPANSION_SKILL_2 ||
                state.curState == E_MonsterState.EXPANSION_SKILL_3 ||
                state.curState == E_MonsterState.HIT_NOMOTION)
            {
                return;
            }
        }

        // 실드 부서졌을때 
        if (ChangeDamageType(_damageType, HpType.SHIELD) != HpType.SHIELD)
        {
            // Death is decided by the server hp reaching 0, not by local HP.
            if (hp == 0 && !isSkillDie)
            {
                state.ChangeState(E_MonsterState.DIE);

                if (monsterClass > 0)
                {
                    if (UI_MonsterInfo_MMO.instance != null)
                    {
                        UI_MonsterInfo_MMO.instance.Deactivate(monsterClass);
                    }
                }

                return;
            }
        }

        // A hit that lands mid-attack while the attacker is counterattacking consumes one queued
        // strike from que_HitPlayer.
        if (state.curState == E_MonsterState.BATTLE_ATTACK)
        {
            if (attacker != null)
            {
                WorldMap_PC_Controller playerController = attacker.GetComponent<WorldMap_PC_Controller>();
                if (playerController != null && playerController.pcState.curState == E_PC_State.SKILL_MACHO_COUNTERATTACK)
                {
                    que_HitPlayer.Dequeue();
                }
            }
        }

        if (returnMove)
        {
            return;
        }

        // In skill, attack, appear, groggy, angry and no-motion states, hits cause no reaction.
        if (state.curState == E_MonsterState.BATTLE_LONG_SKILL ||
            state.curState == E_MonsterState.BATTLE_SHORT_SKILL ||
            state.curState == E_MonsterState.BATTLE_ATTACK ||
            state.curState == E_MonsterState.EXPANSION_SKILL_1 ||
            state.curState == E_MonsterState.EXPANSION_SKILL_2 ||
            state.curState == E_MonsterState.EXPANSION_SKILL_3 ||
            state.curState == E_MonsterState.HIT_NOMOTION ||
            state.curState == E_MonsterState.APPEAR ||
            state.curState == E_MonsterState.GROGGY ||
            state.curState == E_MonsterState.ANGRY
            )
        {
            return;
        }

        // Knocks and stun keep running; a plain hit never interrupts them.
        if (state.curState == E_MonsterState.KNOCKDOWN ||
            state.curState == E_MonsterState.KNOCKOUT ||
            state.curState == E_MonsterState.KNOCKFLOATAIR ||
            state.curState == E_MonsterState.STUN)
        {
            return;
        }

        if (state.curState == E_MonsterState.HIT_NOMOTION || state.curState == E_MonsterState.BACKHOLD)
        {
            return;
        }
        else if (state.curState == E_MonsterState.CHASE)
        {
            if (unitData.unitType == UnitDataType.BOSS)
            {
                state.ChangeState(E_MonsterState.HIT_NOMOTION);
            }
            else
            {
                state.ChangeState(E_MonsterState.HIT);
            }
        }
        else if (battleAttribute.hitType == E_Monster_Hit_Type.HIT_PASS)
        {
            state.ChangeState(E_MonsterState.HIT_NOMOTION);
        }
        else
        {
            if (unitData.unitType == UnitDataType.BOSS)
            {
                state.ChangeState(E_MonsterState.HIT_NOMOTION);
            }
            else
            {
                state.ChangeState(E_MonsterState.HIT);
            }

            return;
        }
    }

    /// <summary>
    /// Applies damage over time locally and shows its pop-up, returning true only when a pop-up was
    /// created. It returns false on death, missing unit data, a SkillToDie monster at 0 HP (whose
    /// state attributes are then all removed), effects hidden by the draw option, and missing UI
    /// cameras or pool. An hpType of 1 targets the recharge shield; any other value targets HP.
    /// </summary>
    public bool DotDamage(int hpType, int damage, E_PoolObjectType _type, E_DAMAGE_TPYE _damageType)
    {
        if (IsDie)
        {
            return false;
        }

        if (null == this.unitData)
        {
            return false;
        }

        if (SkillToDie() && unitData.hp <= 0)
        {
            unitData.AllDelStateAttribute();
            return false;
        }

        this.Hit();

        if (hpType == 1)
        {
            // The shield bar receives the value read before the damage was applied.
            int tempHp = unitData.rechargeShieldHp;
            unitData.HitRechargeShieldDamage(damage);

            if (UI_DungeonManager.instance != null)
            {
                UI_DungeonManager.instance.SetUI_ShieldHp(tempHp, unitData.rechargeShieldMaxHp);
            }
        }
        else
        {
            // The info bar animates from the pre-damage HP down by the damage; for example, 500
            // with damage 40 goes from 500 to 460.
            int tempHp = unitData.hp;
            unitData.HitDamage(damage);

            if (GlobalUtil.GetNickNameManager() != null)
            {
                GlobalUtil.GetNickNameManager().UpdateNickHP(objectID, unitData.hp, unitData.maxHp);
            }

            if (UI_MonsterInfo_MMO.instance != null)
            {
                UI_MonsterInfo_MMO.instance.SetHp(tempHp, tempHp - damage, unitData.maxHp, this.monsterClass, this.objectID, true);
            }
        }

        // 실드 부서졌을때 = 실드 받은게 아닐 때
        if ((hpType != 1) && unitData.hp == 0 && receiveDie && state != null)
        {
            state.ChangeState(E_MonsterState.DIE);

            if (monsterClass > 0)
            {
                if (UI_MonsterInfo_MMO.instance != null)
                {
                    UI_MonsterInfo_MMO.instance.Deactivate(monsterClass);
                }
            }

            // 몬스터가 죽으면은 리턴시킨다
            return false;
        }

        if(this.targetMark != null)
        {
            UI_UnitPointVariation_Dot(damage, _type, this.targetMark.transform.position, Quaternion.identity);
        }

        if (null == UI_Camera.GetCurrentCamera(null) || null == PoolManager.instance)
        {
            return false;
        }

        if (null == UnityEngine.Camera.main)
        {
            return false;
        }

        GameObject temp = null;
        if (IsEffectVisible())
        {
            // The pop-up is placed by projecting the target mark through the main camera to screen
            // space and back into the UI camera's world space, so it sits over the monster in the
            // UI.
            temp = PoolManager.instance.Fetch(_type, UI_Camera.GetCurrentCamera(null).ScreenToWorldPoint(UnityEngine.Camera.main.WorldToScreenPoint(this.targetMark.transform.position)), Quaternion.identity);
        }

        if (null == temp)
        {
            return false;
        }
        if (null != UIManager.instance)
        {
            temp.transform.parent = UIManager.instance.parent_damage;
        }

        EventManager.instance?.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.AttachMonsterHP,
            EventManager.instance?.CreateEventParam().SetInfo(temp), true, EventManager.eEventDisseminate.None);

        temp.transform.localScale = Vector3.one;

        UI_Damage tempUI_Damage = temp.GetComponent<UI_Damage>();
        if (tempUI_Damage != null)
        {
            tempUI_Damage.SetDamage(damage, _type, false, false);
        }

        Animation tempDamageList = temp.GetComponent<Animation>();
        if (tempDamageList != null)
        {
            tempDamageList.Play();
        }

        // The pop-up is destroyed once its animation stops.
        StartCoroutine("UpdateDamageUI", temp);

        return true;
    }

    /// <summary>
    /// True when the first listed skill is non-zero and its skill-info type is monster_timeattack,
    /// compared ignoring case; false for an empty list or a placeholder id of 0.
    /// </summary>
    public bool SkillToDie()
    {
        if (this.m_MySkillList.Count <= 0)
        {
            return false;
        }

        int myskill = this.m_MySkillList[0].skill_id;
        if (myskill != 0)
        {
            var table = TableManager.instance.tableDataSkillInfo.GetData(myskill);
            if (table.type.Equals("monster_timeattack", System.StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handles hits that carry a displacement. Action type 1 knocks down, 2 knocks out, 3 floats
    /// the monster, and 4 pulls it toward newPos with the attacker as target. Damage, UI and death
    /// follow Hit's rules, except that the shield case is tested as _damageType 1 and the HP bar
    /// update as _damageType 0. A monster in BACKHOLD takes the damage without reacting.
    /// </summary>
    public void KnockDownHit(Transform attacker, uint attackerID, vector2 newPos, int _damageType, int _damage, uint hp, int _maxHitCount, int _actionType, List<int> _elementDamage)
    {
        // Bosses are never knocked around, and action types other than 1 to 4 have no knock
        // state. These hits go through the normal Hit path.
        if (unitData.unitType == UnitDataType.BOSS || _actionType < 1 || _actionType > 4)
        {
            this.Hit(attacker, attackerID, _damageType, _damage, hp, _maxHitCount, _elementDamage, true);
            return;
        }
        this.Hit(new Hit_Data());
        if (_damageType == 1)
        {
            if (!this.m_EffectRechargeShieldHitObj.activeSelf)
            {
                StartCoroutine(_HitShieldEffect());
            }
        }
        else
        {
            if (this.m_EffectHitObj != null && !this.m_EffectHitObj.activeSelf && IsEffectVisible(attackerID))
            {
                StartCoroutine(_HitEffect());
            }
        }

        int damage = _damage;
        List<int> temp_elementDamage = _elementDamage;
        // The per-hit split works as in Hit: the total is divided by _maxHitCount with integer
        // division, writing into the caller's element list.
        if (_maxHitCount != 0)
        {
            damage = damage / _maxHitCount;
            for (int k = 0; k < temp_elementDamage.Count; ++k)
            {
                temp_elementDamage[k] = temp_elementDamage[k] / _maxHitCount;
            }
        }

        UIRaceDamageMMO(temp_elementDamage);
        UpdateUIDamage(GetNormalDamage(damage, temp_elementDamage), _damageType, attackerID);

        if (UI_MonsterInfo_MMO.instance != null)
        {
            Common_Monster_NickName mob = GlobalUtil.GetNickNameManager().GetNickInfo(objectID);
            if (mob != null)
            {
                UI_MonsterInfo_MMO.instance.Activate(monsterClass, mob.nickName, attackerID, objectID, mob.subClass);
            }
        }

        if (_damageType == 1)
        {
            int tmepHp = unitData.rechargeShieldHp;
            if (UI_DungeonManager.instance != null)
            {
                UI_DungeonManager.instance.SetUI_ShieldHp(tmepHp, unitData.rechargeShieldMaxHp);
            }
        }
        else if (_damageType == 0)
        {
            int tmepHp = unitData.hp;
            if (UI_MonsterInfo_MMO.instance != null)
            {
                if (tmepHp > 0)
                {
                    UI_MonsterInfo_MMO.instance.SetHp(tmepHp, tmepHp - damage, unitData.maxHp, monsterClass, objectID, true);
                }
            }
        }

        //보스 그랩 넉백 처리
        if (_damageType == 1)
        {
            unitData.HitRechargeShieldDamage(damage);
        }
        else
        {
            GlobalUtil.GetNickNameManager().UpdateNickHP(objectID, (int)hp, maxHp);
            unitData.HitDamage(damage);
        }

        if (IsDie || state.curState == E_MonsterState.BACKHOLD)
        {
            return;
        }

        bool isSkillDie = false;

        WorldMap_Monster_Controller monsterController = gameObject.GetComponent<WorldMap_Monster_Controller>();
        if (monsterController.SkillToDie() && hp <= 0)
        {
            isSkillDie = true;
        }

        if (isSkillDie)
        {
            if (state.curState == E_MonsterState.BATTLE_LONG_SKILL ||
                state.curState == E_MonsterState.BATTLE_SHORT_SKILL ||
                state.curState == E_MonsterState.EXPANSION_SKILL_1 ||
                state.curState == E_MonsterState.EXPANSION_SKILL_2 ||
                state.curState == E_MonsterState.EXPANSION_SKILL_3 ||
                state.curState == E_MonsterState.HIT_NOMOTION)
            {
                return;
            }
        }

        // 실드 부서졌을때 
        if (_damageType != 1)
        {
            if (hp == 0 && !isSkillDie)
            {
                state.ChangeState(E_MonsterState.DIE);

                if (monsterClass > 0)
                {
                    if (UI_MonsterInfo_MMO.instance != null)
                    {
                        UI_MonsterInfo_MMO.instance.Deactivate(monsterClass);
                    }
                }

                return;
            }
        }

        // The knock target keeps the current height. The monster turns toward the attacker, with
        // the quaternion's x and z components cleared, before the knock state starts.
        m_KnockBackNewPos = new Vector3(newPos.x, myTransform.position.y, newPos.z);
        Quaternion _look = Quaternion.LookRotation((attacker.position - myTransform.position));
        _look.x = 0.0f;
        _look.z = 0.0f;
        myTransform.rotation = _look;

        if (_actionType == 1)
        {
            state.ChangeState(E_MonsterState.KNOCKDOWN);
        }
        else if (_actionType == 2)
        {
            state.ChangeState(E_MonsterState.KNOCKOUT);
        }
        else if (_actionType == 3)
        {
            state.ChangeState(E_MonsterState.KNOCKFLOATAIR);
        }
        else if (_actionType == 4)
        {
            // A pull carries its own start, destination and target in a state packet instead of
            // using m_KnockBackNewPos.
            WorldMap_MonsterState attackState = new WorldMap_MonsterState();
            attackState.nextState = E_MonsterState.PULLED;
            attackState.targetObject = attacker;
            attackState.curPos = myTransform.position;
            attackState.destnation = new Vector3(newPos.x, myTransform.position.y, newPos.z);
            state.ChangeState(attackState);
        }
        else
        {
            Hit(attacker, attackerID, _damageType, _damage, hp, _maxHitCount, _elementDamage);
        }
    }

    /// <summary>
    /// Places the monster on the line from _startpos to m_KnockBackNewPos at the fraction distance,
    /// capped at 1 so it never passes the target; for example, 0.5 puts it halfway. The agent's
    /// destination is set to the new position, so the agent has no distance left to travel.
    /// </summary>
    public void KnockBack(Vector3 _startpos, float distance)
    {
        if (m_KnockBackIs == 1)
        {
            navMeshAgent.enabled = true;
            if (distance > 1f)
            {
                distance = 1f;
            }
            myTransform.position = Vector3.Lerp(_startpos, m_KnockBackNewPos, distance);
            navMeshAgent.destination = myTransform.position;
        }
    }

    /// <summary>
    /// Steps distance units toward m_KnockBackNewPos on each call; for example, 0.2 moves 0.2
    /// units. The unit direction is kept in m_KnockBackNormalPos, and the step length does not
    /// depend on the remaining distance.
    /// </summary>
    public void KnockBackOut(float distance)
    {
        if (m_KnockBackIs == 1)
        {
            Vector3 tempPos = m_KnockBackNewPos;
            navMeshAgent.enabled = true;

            m_KnockBackNormalPos = (tempPos - myTransform.position).normalized;
            myTransform.position += m_KnockBackNormalPos * distance;
            navMeshAgent.destination = myTransform.position;
        }
    }

    /// <summary>
    /// Moves by animation time at double speed: the fraction is aninTime × 2, and Vector3.Lerp
    /// clamps it at 1, so the target is reached at aninTime 0.5. For example, 0.25 gives halfway.
    /// Turning is frozen while aninTime is below 1 and set to 120 once it reaches 1.
    /// </summary>
    public void KnockBackOut_LerpAnimTime(Vector3 StartPos, float aninTime)
    {
        if (m_KnockBackIs == 1)
        {
            navMeshAgent.enabled = true;

            if (aninTime >= 1f)
            {
                aninTime = 1f;
                navMeshAgent.angularSpeed = 120.0f;
            }
            else
            {
                navMeshAgent.angularSpeed = 0.0f;
            }

            myTransform.position = Vector3.Lerp(StartPos, m_KnockBackNewPos, aninTime * 2f);
            navMeshAgent.destination = myTransform.position;
        }
    }

    #region Grab function

    /// <summary>
    /// Refuses only a monster in DIE; otherwise it records the holder and enters BACKHOLD.
    /// </summary>
    public bool Grab(Transform _target)
    {
        if (state.curState == E_MonsterState.DIE)
        {
            return false;
        }

        state.BackHoldTarget(_target);
        state.ChangeState(E_MonsterState.BACKHOLD);

        return true;
    }

    /// <summary>
    /// Called twice per grab. The first call (grabHitCount 0) uses the first damage values and the
    /// second call uses the others, with the counter flipping between 0 and 1 on each call. On the
    /// first call, the nickname bar shows hp plus _damage2; for example, hp 500 with _damage2 100
    /// shows 600, and the second call shows 500.
    /// </summary>
    public void GrabHit(int _damage1, int _damage2, uint hp, List<int> _elementDamage1, List<int> _elementDamage2, uint attackerID)
    {
        int damage = grabHitCount == 0 ? _damage1 : _damage2;
        List<int> temp_elementDamage = grabHitCount == 0 ? _elementDamage1 : _elementDamage2;

        this.Hit();

        UIRaceDamageMMO(temp_elementDamage);

        UpdateUIDamage(GetNormalDamage(damage, temp_elementDamage), 0, attackerID);

        //NickName UI 갱신
        // 붙잡기 후 피격일때
        if (grabHitCount.Equals(0))
        {
            GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, (int)hp + _damage2, maxHp);
        }
        // 던지기 후 피격일때
        else
        {
            GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, (int)hp, maxHp);
        }

        if (UI_MonsterInfo_MMO.instance != null)
        {
            Common_Monster_NickName mob = GlobalUtil.GetNickNameManager().GetNickInfo(objectID);
            if (mob != null)
            {
                UI_MonsterInfo_MMO.instance.Activate(monsterClass, mob.nickName, attackerID, objectID, mob.subClass);
            }
        }

        int tmepHp = unitData.hp;
        if (UI_MonsterInfo_MMO.instance != null)
        {
            UI_MonsterInfo_MMO.instance.SetHp(tmepHp, tmepHp - damage, unitData.maxHp, monsterClass, objectID, true);
        }
            
        // Local HP drops by this call's damage only after the info bar has been given the before
        // and after values.
        unitData.HitDamage(damage);

        if (grabHitCount.Equals(0))
        {
            grabHitCount++;
        }
        else
        {
            grabHitCount = 0;
        }
    }

    /// <summary>
    /// Applies the throw's damage in one step. The number pop-up shows the part not counted as
    /// element damage (for example, 250 with element 50 shows 200), and the element part goes to
    /// the race pop-up. A server hp of 0 kills the monster; anything else knocks it out.
    /// </summary>
    public void GrabThrowHit(int _damage, uint _hp, int _elementDamage, uint attackerID)
    {
        this.Hit();

        UIRaceDamageMMO(_elementDamage);

        UpdateUIDamage(_damage - _elementDamage, 0, attackerID);

        //NickName UI 갱신
        GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, (int)_hp, maxHp);

        if (UI_MonsterInfo_MMO.instance != null)
        {
            Common_Monster_NickName mob = GlobalUtil.GetNickNameManager().GetNickInfo(objectID);
            if (mob != null)
            {
                UI_MonsterInfo_MMO.instance.Activate(monsterClass, mob.nickName, attackerID, objectID, mob.subClass);
            }
        }

        int tmepHp = unitData.hp;
        if (UI_MonsterInfo_MMO.instance != null)
        {
            UI_MonsterInfo_MMO.instance.SetHp(tmepHp, tmepHp - _damage, unitData.maxHp, monsterClass, objectID, true);
        }

        unitData.HitDamage(_damage);

        if (_hp == 0)
        {
            state.ChangeState(E_MonsterState.DIE);
        }
        else
        {
            state.ChangeState(E_MonsterState.KNOCKOUT);
        }
    }
    #endregion

    /// <summary>
    /// Applies one queued buff packet per call, and a dead monster drops all waiting buffs.
    /// lateMonsterBuff counts calls that found the queue empty, and each later call that finds a
    /// packet pays one back; for example, two empty calls followed by a packet leave it at 1.
    /// </summary>
    public void AddStateAttribute()
    {
        if (IsDie || state.curState == E_MonsterState.DIE)
        {
            que_stateAttribute.Clear();
            return;
        }

        WorldMap_UnitData worldUnitData = this.unitData as WorldMap_UnitData;
        if (worldUnitData == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Monster_Controller : AddStateAttribute] Apply Buff Fail. Not Found WorldMap_UnitData");
            return;
        }

        if (que_stateAttribute.Count == 0)
        {
            lateMonsterBuff++;
            return;
        }
        else
        {
            if (lateMonsterBuff > 0)
            {
                lateMonsterBuff--;
            }
        }

        CSPACKET_BUFFINFO currentPacket = que_stateAttribute.Dequeue();
        this.buffState.AddBuff(currentPacket, true);
    }

    /// <summary>
    /// Logs the ending buff at warning level and hands the end info to the buff component.
    /// </summary>
    public void DelStateAttribute(CSPACKET_BUFFENDINFO _info)
    {
        LogMgr.LogWarning(LogEnum.Default, "END BUFF {0}", (StateAttribute)_info.buffID);
        this.buffState.EndBuff(_info);
    }

    /// <summary>
    /// Ignored when IsDie is already set; otherwise the monster enters DIE.
    /// </summary>
    public void Killed()
    {
        if (IsDie)
        {
            return;
        }

        state.ChangeState(E_MonsterState.DIE);
    }

    /// <summary>
    /// Runs the death cleanup once, guarded by IsDie, which it sets. It shows a pending bead,
    /// disables collisions and navigation, zeroes HP, clears buffs and the nickname, zeroes the
    /// info bar if it shows this monster, and clears the packet queues. The despawn runs as the
    /// _Die coroutine on an active object and immediately through DieForce on an inactive one,
    /// since coroutines cannot start on inactive objects.
    /// </summary>
    public void Die(bool isdie2 = false)
    {
        if (!IsDie)
        {
            ViewBead();

            bodyCol.enabled = false;

            if (this.throwHitArea != null)
            {
                this.throwHitArea.enabled = false;
            }

            navMeshAgent.enabled = false;
            IsDie = true;
            unitData.SetHP(0);

            this.buffState.AllBuffClear();
            que_stateAttribute.Clear();

            GlobalUtil.GetNickNameManager().UnRegisterNickInfo(this.objectID);

            if (UI_MonsterInfo_MMO.instance != null && UI_MonsterInfo_MMO.instance.CheckObjectID(this.objectID))
            {
                UI_MonsterInfo_MMO.instance.SetHp(0, 0, unitData.maxHp, monsterClass, objectID, true);
            }

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("_Die", isdie2);
            }
            else
            {
                Debug.LogWarning("Die Force");
                DieForce();
            }

            SetShadow(false);

            ClearAllPacket();

            // Cancels the 5-second fallback started by ReceiveDie.
            StopCoroutine("DieMessage_Network");
        }
    }

    /// <summary>
    /// Hands the drop reward to the field-drop UI at once, then waits: 2 seconds with _isDelay, 3
    /// without, and 10 for monsterClass 4 either way. It then restores the colliders and
    /// constraints, returns to IDLE with IsDie cleared, hides the marker and releases the monster
    /// to the field manager.
    /// </summary>
    public IEnumerator _Die(bool _isDelay)
    {
        float waitTime = _isDelay ? 2f : 3f;
        if (monsterClass == 4)
        {
            waitTime = 10f;
        }

        if (UI_WorldMap_FieldDrop.instance != null)
        {
            if (dropInfo != null)
            {
                UI_WorldMap_FieldDrop.instance.AddReward(dropInfo);
            }
        }
        dropInfo = null;

        que_Hit.Clear();

        yield return new WaitForSeconds(waitTime);

        bodyCol.enabled = true;

        if (this.throwHitArea != null)
        {
            this.throwHitArea.enabled = true;
        }

        navMeshAgent.enabled = false;

        // Leaves only rotation and height frozen, which replaces the FreezeAll that Activate sets
        // for noMove monsters.
        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
                                 RigidbodyConstraints.FreezePositionY;
        receiveDie = false;
        state.ChangeState(E_MonsterState.IDLE);

        IsDie = false;

        Transform marker = myTransform.Find("SkillEffectParent/ButtEffect/FX_Marker001");
        if (marker != null)
        {
            marker.gameObject.SetActive(false);
        }

        WorldMap_FieldManager.instance.ReleaseMonster(objectID);

        yield return null;
    }

    /// <summary>
    /// Performs the same reset as the end of _Die, immediately and without waiting.
    /// </summary>
    public void DieForce()
    {
        SetShadow(false);

        if (UI_WorldMap_FieldDrop.instance != null)
        {
            if (dropInfo != null)
            {
                UI_WorldMap_FieldDrop.instance.AddReward(dropInfo);
            }
        }
        dropInfo = null;

        que_Hit.Clear();

        bodyCol.enabled = true;

        if (this.throwHitArea != null)
        {
            this.throwHitArea.enabled = true;
        }

        navMeshAgent.enabled = false;

        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
                                 RigidbodyConstraints.FreezePositionY;
        receiveDie = false;
        state.ChangeState(E_MonsterState.IDLE);
        IsDie = false;

        Transform marker = myTransform.Find("SkillEffectParent/ButtEffect/FX_Marker001");
        if (marker != null)
        {
            marker.gameObject.SetActive(false);
        }

        WorldMap_FieldManager.instance.ReleaseMonster(objectID);
    }

    /// <summary>
    /// Only queues the state; UpdateMoveStateData applies it later.
    /// </summary>
    public void SetMoveStateData(WorldMap_MonsterState state)
    {
        que_move_packet.Enqueue(state);
    }

    /// <summary>
    /// Switches the raid boss shield visuals so exactly one of the idle and crash effects is on:
    /// SHIELD shows the idle loop and SHIELD_CRASH shows the crash. The end effect is turned off in
    /// both cases, and other values are ignored.
    /// </summary>
    public void SetBuffEffect(EffectType _effect)
    {
        if (this.buffState == null)
        {
            return;
        }

        if (_effect == EffectType.RAID_BOSS_SHIELD)
        {
            this.buffState.SetEffect(EffectType.RAID_BOSS_SHIELD_END, "Shield_End", null, false);
            this.buffState.SetEffect(EffectType.RAID_BOSS_SHIELD_CRASH, "Shield_Crash", null, false);
            this.buffState.SetEffect(EffectType.RAID_BOSS_SHIELD, "Shield_Idle", null, true);
        }
        else if (_effect == EffectType.RAID_BOSS_SHIELD_CRASH)
        {
            this.buffState.SetEffect(EffectType.RAID_BOSS_SHIELD_END, "Shield_End", null, false);
            this.buffState.SetEffect(EffectType.RAID_BOSS_SHIELD, "Shield_Idle", null, false);
            this.buffState.SetEffect(EffectType.RAID_BOSS_SHIELD_CRASH, "Shield_Crash", null, true);
        }
    }

    /// <summary>
    /// Shows the element damage pop-up a quarter second after the main number, offset slightly
    /// right of and below the target mark. Once its animation ends, the pop-up goes back to the
    /// pool under its recorded type.
    /// </summary>
    IEnumerator RaceDamage(int damage)
    {
        yield return new WaitForSeconds(0.25f);
        GameObject uiDispDamage = null;

        if (IsEffectVisible())
        {
            Vector3 offsetPos = new Vector3(0.1f, -0.2f, 0.0f);
            uiDispDamage = PoolManager.instance.Fetch(E_PoolObjectType.UI_RACE_MONSTER, UI_Camera.GetCurrentCamera(null).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(targetMark.transform.position + offsetPos)), Quaternion.identity);
        }

        if (uiDispDamage != null)
        {
            uiDispDamage.transform.parent = UIManager.instance.parent_damage;
            uiDispDamage.transform.localScale = Vector3.one;
            uiDispDamage.GetComponent<UI_Damage>().SetDamage(damage, E_PoolObjectType.UI_RACE_MONSTER, false, false);
            Animation ani = uiDispDamage.GetComponentInChildren<Animation>();
            ani.Play();

            while (ani.isPlaying)
            {
                yield return null;
            }

            E_PoolObjectType temp = uiDispDamage.GetComponent<UI_Damage>()._temptype;
            PoolManager.instance.Release(temp, uiDispDamage);
        }

        yield return true;
    }

    /// <summary>
    /// Only positive damage on an active object starts a pop-up, since coroutines cannot start on
    /// inactive objects.
    /// </summary>
    public void UIRaceDamageMMO(int damage)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        if (damage > 0)
        {
            StartCoroutine("RaceDamage", damage);
        }
    }

    /// <summary>
    /// Spawns the damage number for a hit; nothing shows in support mode. Critical damage uses the
    /// critical pool type, and the immune kinds use the normal number with the hit-normal flag set.
    /// isCri is truncated to int before these tests, and the number appears only when
    /// IsEffectVisible passes for the attacker.
    /// </summary>
    public void UpdateUIDamage(int damage, float isCri, uint attackerID)
    {
        if (SupportManager.instance != null)
        {
            if (SupportManager.instance.IsSupport() == true)
            {
                return;
            }
        }

        E_PoolObjectType _type = E_PoolObjectType.UI_MONSTERDAMAGE;
        bool _hitNormal = false;

        if (ChangeDamageType((int)isCri, HpType.CRITICAL) == HpType.CRITICAL)
        {
            _type = E_PoolObjectType.UI_CRITICALDAMAGE_MONSTER;
        }
        else if (ChangeDamageType((int)isCri, HpType.IMMUNE) == HpType.IMMUNE ||
                 ChangeDamageType((int)isCri, HpType.IMMUNE_DAMAGE) == HpType.IMMUNE_DAMAGE)
        {
            _hitNormal = true;
        }

        if (null != PoolManager.instance && null != UI_Camera.GetCurrentCamera(null) && null != Camera.main && null != this.targetMark)
        {
            GameObject temp = null;
            if (IsEffectVisible(attackerID))
            {
                temp = PoolManager.instance.Fetch(_type, UI_Camera.GetCurrentCamera(null).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(this.targetMark.transform.position)), Quaternion.identity);
            }

            if (temp == null)
            {
                return;
            }

            if (null != UIManager.instance)
            {
                temp.transform.parent = UIManager.instance.parent_damage;
            }

            EventManager.instance?.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.AttachMonsterHP,
                EventManager.instance?.CreateEventParam().SetInfo(temp), true, EventManager.eEventDisseminate.None);

            temp.transform.localScale = Vector3.one;
            UI_Damage tempUI_Damage = temp.GetComponent<UI_Damage>();
            if (tempUI_Damage != null)
            {
                tempUI_Damage.SetDamage(damage, _type, _hitNormal, false);
            }

            Animation tempDamageList = temp.GetComponentInChildren<Animation>();
            if (tempDamageList != null)
            {
                tempDamageList.Play();
            }

            StartCoroutine("UpdateDamageUI", temp);
        }
    }

    /// <summary>
    /// Polls once per frame until the pop-up or its animation is gone or stopped, then destroys the
    /// pop-up.
    /// </summary>
    IEnumerator UpdateDamageUI(GameObject obj)
    {
        while (true)
        {
            if (obj == null || obj.GetComponentInChildren<Animation>() == null || !obj.GetComponentInChildren<Animation>().isPlaying)
            {
                break;
            }

            yield return null;
        }

        if (obj != null)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Fallback started by ReceiveDie: after 5 seconds it clears IsDie so that Die's guard lets the
    /// cleanup run.
    /// </summary>
    IEnumerator DieMessage_Network()
    {
        yield return new WaitForSeconds(5f);

        IsDie = false;
        Die();
    }

    /// <summary>
    /// Shows the monster hit effect for m_Hit03fSecond, then hides the hit and barrier-hit objects.
    /// Callers start it only when the hit object is inactive, so the effects do not stack.
    /// </summary>
    IEnumerator _HitEffect()
    {
        SetHitEffect(EffectType.MONSTER_HIT, effectPos);
        yield return m_Hit03fSecond;

        if (null != m_EffectHitObj)
        {
            m_EffectHitObj.SetActive(false);
        }

        if (null != m_EffectBarrierHitObj)
        {
            m_EffectBarrierHitObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shield version of _HitEffect: shows the shield hit for the same time, then hides it.
    /// </summary>
    IEnumerator _HitShieldEffect()
    {
        SetHitEffect(EffectType.RAID_BOSS_SHIELD_HIT, effectPos);
        yield return m_Hit03fSecond;

        if (null != m_EffectRechargeShieldHitObj)
        {
            m_EffectRechargeShieldHitObj.SetActive(false);
        }
    }

    private void SetShadow(bool _isShadowActive)
    {
    }

    /// <summary>
    /// False while the monster is knocked down, knocked out, floating, stunned or pulled; true
    /// otherwise, including in the dead states.
    /// </summary>
    public bool PossibleAttackState()
    {
        if (state.curState == E_MonsterState.KNOCKDOWN ||
          state.curState == E_MonsterState.KNOCKFLOATAIR ||
          state.curState == E_MonsterState.KNOCKOUT)
        {
            return false;
        }

        if (state.curState == E_MonsterState.STUN || state.curState == E_MonsterState.PULLED)
        {
            return false;
        }

        return true;
    }

    public void LookAttackTarget(Transform _target)
    {
        this.transform.LookAt(_target, Vector3.up);
    }

    /// <summary>
    /// Arrow packets for an inactive monster are dropped instead of queued.
    /// </summary>
    public void SetNormalArrowStrike(Receive_Archer_NormalAttack _attack)
    {
        if (!gameObject.activeSelf) { return; }
        que_hitPlayerArrow.Enqueue(_attack);
    }

    /// <summary>
    /// Records the skill in use while the field manager resolves its hits. The id is cleared to 0
    /// only when that call returns true; otherwise it stays set.
    /// </summary>
    public void AttackStrike(Receive_SkillStrike _strike)
    {
        unitData.currentUseSkillID = _strike.skillID;
        if (WorldMap_FieldManager.instance.PlayerSkillAttackHits(_strike, (int)_strike.skillID, 0, 0))
        {
            unitData.currentUseSkillID = 0;
        }
    }

    /// <summary>
    /// Same flow as AttackStrike.
    /// </summary>
    public void SkillStrike(Receive_SkillStrike _skillStrike)
    {
        unitData.currentUseSkillID = _skillStrike.skillID;
        if (WorldMap_FieldManager.instance.PlayerSkillAttackHits(_skillStrike, (int)_skillStrike.skillID, 0, 0))
        {
            unitData.currentUseSkillID = 0;
        }
    }

    /// <summary>
    /// Fires one projectile for a server arrow packet, only for long-range monsters with a known
    /// target. Towers keep their facing and spawn the projectile at the target; other monsters turn
    /// toward the target and fire from the weapon transform.
    /// </summary>
    public void LongAttack(Receive_Archer_NormalAttack _hit, float angle)
    {
        if (battleAttribute.attackType != E_Monster_Attack_Type.Long) { return; }

        Transform target = WorldMap_FieldManager.instance.GetPlayer(_hit.info.targetID);
        if (target == null) { return; }

        if (battleAttribute.monsterType != MonsterType.TOWER)
        {
            myTransform.LookAt(target, target.up);
        }

        GameObject obj = FetchEffectOptionIgnore(projectileEffectType, Vector3.zero, Quaternion.identity, true);
        if (obj == null) { return; }

        if (battleAttribute.monsterType == MonsterType.TOWER)
        {
            obj.transform.position = target.position;
        }
        else
        {
            obj.transform.position = battleAttribute.weaponTransform.position;
        }
        obj.transform.rotation = myTransform.rotation;

        var controller = obj.GetComponentInChildren<Projectile_World>();
        if (controller == null) { return; }

        // A target outside half of the projectile's targetAngle from the facing is shot straight
        // ahead; otherwise the shot aims at it. For example, with targetAngle 60 and the target 40
        // degrees off, 40 is at least 30, so the shot goes forward.
        Vector3 direction = (target.position - myTransform.position);
        float _angle = Vector3.Angle(direction, myTransform.forward);
        if (_angle >= controller.targetAngle * 0.5f)
        {
            direction = myTransform.forward;
        }
        else
        {
            direction = direction.normalized;
            myTransform.LookAt(target.position, Vector3.up);
        }
        controller.Activate_Network(_hit, direction, target);
    }

    /// <summary>
    /// Animation call for a normal attack. An angle of 0 becomes 180, and long-range monsters fire
    /// the oldest queued arrow packet and then discard it, even when LongAttack returned early.
    /// </summary>
    public void NormalAttack(float angle)
    {
        if (angle == 0.0f)
        {
            angle = 180;
        }

        if (battleAttribute.attackType == E_Monster_Attack_Type.Long && que_hitPlayerArrow.Count > 0)
        {
            LongAttack(que_hitPlayerArrow.Peek(), angle);
            que_hitPlayerArrow.Dequeue();
        }
    }

    #region animation event, for normal skill attack

    /// <summary>
    /// Runs the short skill's one-shot attack on the SkillObject found under SkillEffectParent in a
    /// child named after the skill id; an id of 0 does nothing.
    /// </summary>
    public void AniMonsetSkill_ShortAttack(float angle)
    {

        if (state.controller.m_MySkillList[0].skill_id == 0)
        {
            return;
        }

        int id = 0;

        id = state.controller.m_MySkillList[0].skill_id;
        Transform Monster_EffectParent = myTransform.Find("SkillEffectParent");
        Transform skillTransform = Monster_EffectParent.Find(id.ToString());
        if (skillTransform != null)
        {
            SkillObject bladeAura = skillTransform.GetComponentInChildren<SkillObject>();
            if (bladeAura != null)
            {
                bladeAura.MonOneAttack(angle);
            }
        }


    }

    #endregion

    /// <summary>
    /// Activates the effect for the current skill state: BATTLE_SHORT_SKILL uses list entry 0 and
    /// BATTLE_LONG_SKILL uses entry 1, while other states do nothing. It is also skipped when the
    /// id is 0 or effects are hidden.
    /// </summary>
    public void StartSkill(int num)
    {
        int id = 0;

        if (state.curState == E_MonsterState.BATTLE_SHORT_SKILL)
        {
            id = state.controller.m_MySkillList[0].skill_id;
        }
        else if (state.curState == E_MonsterState.BATTLE_LONG_SKILL)
        {
            id = state.controller.m_MySkillList[1].skill_id;
        }
        else
        {
            return;
        }

        if (id == 0)
        {
            return;
        }

        if (IsEffectVisible() == false)
        {
            return;
        }

        GameObject prefab = state.controller.unitData.FetchPrefab(id, 2);
        if (prefab != null)
        {
            state.controller.unitData.SetActiveSkill(id, state.skillEffectT.position, state.skillEffectT.rotation);
            SkillObject skillObject = prefab.GetComponent<SkillObject>();

            if (skillObject != null)
            {
                skillObject.Activate(state.controller.unitData);
                skillObject.SetData(myTransform.forward);
            }
        }

        animationEventCount++;
    }

    /// <summary>
    /// 0 before the first grab hit and 1 between the two hits; see GrabHit.
    /// </summary>
    private int grabHitCount = 0;
    private int animationEventCount = 0;

    #region Event Function
    public void AniEventMonSound(string _name)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(_name));
    }

    public void AniEventMonSoundGroup(string groupdName)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(groupdName));
    }

    public void AniEventNormalAttack_Effect(int _skillIndex)
    {
        state.NormalAttackEffects(this.normalAttackId, _skillIndex);
    }

    public void AniEventRaidAttack_Normal()
    {
    }


    public void AniEventSkillSound(string _name)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(_name));
    }

    /// <summary>
    /// Opens the raid skill movement window through isSkillMove; the matching Stop event closes it.
    /// </summary>
    public void AniEventRaidSkillMove_Start()
    {
        this.isSkillMove = true;
    }

    public void AniEventRaidSkillMove_Stop()
    {
        this.isSkillMove = false;
    }

    /// <summary>
    /// Spawns and activates attackSkillID's effect at the state's skill effect transform, aimed
    /// along the monster's forward direction. It does nothing for id 0 or hidden effects, and warns
    /// when no prefab exists.
    /// </summary>
    public void AniEventRaidAttack_Start()
    {
        int id = attackSkillID;
        if (id == 0)
        {
            return;
        }

        if (IsEffectVisible() == false)
        {
            return;
        }

        GameObject prefab = state.controller.unitData.FetchPrefab(id, 2);
        if (prefab == null)
        {
            Debug.LogWarning(string.Format("Prefab Is Null = {0}", id));
            return;
        }
        state.controller.unitData.SetActiveSkill(id, state.skillEffectT.position, state.skillEffectT.rotation);
        SkillObject skillObject = prefab.GetComponent<SkillObject>();

        if (skillObject != null)
        {
            skillObject.Activate(state.controller.unitData);
            skillObject.SetData(myTransform.forward);
        }
    }

    /// <summary>
    /// Triggers the skill object's one-shot attack with an angle of 360, under the same id and
    /// visibility checks.
    /// </summary>
    public void AniEventRaidAttack_Hit(string _name)
    {
        int id = attackSkillID;
        if (id == 0)
        {
            return;
        }

        if (IsEffectVisible() == false)
        {
            return;
        }

        GameObject prefab = state.controller.unitData.FetchPrefab(id, 2);
        if (prefab == null)
        {
            return;
        }

        SkillObject skillObject = prefab.GetComponentInChildren<SkillObject>();
        if (skillObject != null)
        {
            skillObject.Activate(state.controller.unitData);
            skillObject.MonOneAttack(360);
        }
    }

    /// <summary>
    /// Scatters effectNumber copies of the skill's first listed effect around the monster.
    /// intParameter sets the count (default 1) and floatParameter the maximum distance (default 1).
    /// Each copy gets a random distance from 1 up to that maximum and a random scale from 0.5 to 2.
    /// </summary>
    public void AniEventRaidAttack_Start_RandomRange(AnimationEvent animationEvent)
    {
        int id = attackSkillID;
        if (id == 0)
        {
            return;
        }

        if (IsEffectVisible() == false)
        {
            return;
        }

        int effectNumber = (animationEvent.intParameter > 0) ? animationEvent.intParameter : 1;

        var table = TableManager.instance.tableDataSkillInfo.GetData(id);
        if (table == null) { return; }

        var infoEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(table.prefabs[0]);
        if (infoEffect == null) { return; }

        Vector3[] position = new Vector3[effectNumber];
        for (int i = 0; i < effectNumber; i++)
        {
            float range = animationEvent.floatParameter > 0 ? animationEvent.floatParameter : 1.0f;
            float randDistance = Random.Range(1.0f, range);
            // Copies are spread by integer angle steps: 4 copies sit at 0, 90, 180 and 270
            // degrees, and 7 copies at multiples of 51. The table's position offset is added in
            // world space.
            float angle = (360 / effectNumber) * i;
            Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.up);
            position[i] = (rotation * base.transform.forward) * randDistance + base.transform.position + infoEffect.position;
        }

        // The effect key is the last segment of the prefab path.
        string[] splitPath = infoEffect.prefab_path.Split('/');

        //Set First Ground Effect
        GameObject instant = state.controller.FetchEffect(splitPath[splitPath.Length - 1]);
        if (instant != null)
        {
            instant.transform.parent = state.skillEffectT;
            instant.transform.localRotation = Quaternion.Euler(infoEffect.rotation);
            instant.transform.localScale = Vector3.one * Random.Range(0.5f, 2.0f);
            instant.name = table.reference_id.ToString();
            instant.SetActive(true);
            instant.transform.position = position[0];
        }

        //Create Other Ground Effect
        for (int i = 1; i < effectNumber; i++)
        {
            GameObject go = EffectManager.instance.Fetch(splitPath[splitPath.Length - 1], position[i], Quaternion.Euler(infoEffect.rotation));
            if (go != null)
                go.transform.localScale = Vector3.one * Random.Range(0.5f, 2.0f);
        }
    }

    //animation event [prefab_path] onAttackStart
    //This code is Not Network
    public void AniEventAnythingEffectPlay(string effectPrefabName)
    {
        EffectManager.instance.Fetch(effectPrefabName, base.transform.position, base.transform.rotation);
    }
    #endregion

    #region HitEvent
    /// <summary>
    /// Only queues the hit; HitEvent applies it later.
    /// </summary>
    public void AddHitInfo(WorldMap_MonsterManager.WorldMap_HitInfo_Detail _hitInfo)
    {
        que_Hit.Enqueue(_hitInfo);
    }

    /// <summary>
    /// Applies the oldest queued hit, one per call. Shield hits set the shield to the server's hp.
    /// Other hits play the hit effect and subtract damage locally, and local HP at or below 0
    /// enters DIE. Traps stop after the damage. Otherwise, action types 1 to 3 knock the monster
    /// out facing the attacker, type 4 pulls it, and other types fall through to the usual reaction
    /// by state.
    /// </summary>
    public void HitEvent()
    {
        if (que_Hit.Count == 0 || this.unitData == null) { return; }

        WorldMap_MonsterManager.WorldMap_HitInfo_Detail currentPacket = que_Hit.Dequeue();

        int tmepHp = unitData.hp;
        if (tmepHp > 0)
        {
            UIRaceDamageMMO(currentPacket.lst_ElementDamage);
            UpdateUIDamage(GetNormalDamage(currentPacket.damage, currentPacket.lst_ElementDamage), currentPacket.damageType, currentPacket.attackerID);
        }

        if (WorldMap_FieldManager.instance != null && WorldMap_FieldManager.instance.CheckLocalPlayer(currentPacket.attackerID) && ChangeDamageType(currentPacket.damageType, HpType.CRITICAL) == HpType.CRITICAL)
        {
            #region 임시 (카메라 쉐이킹 원복 테스트)

            if (GlobalUtil.GetUseFreeCamera())
            {
                if (MainCameraManager.instance != null)
                {
                    MainCameraManager.instance.CriticalCamera();
                }
            }
            else
            {
                if (CameraManager.instance != null)
                {
                    CameraManager.instance.CriticalCamera();
                }
            }

            #endregion
        }

        ShowMonsterInfo(currentPacket);

        if (currentPacket.isSound && SoundManager.instance != null)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
        }

        if (ChangeDamageType(currentPacket.damageType, HpType.SHIELD) == HpType.SHIELD)
        {
            if (null != m_EffectRechargeShieldHitObj && !m_EffectRechargeShieldHitObj.activeSelf)
            {
                StartCoroutine(_HitShieldEffect());
            }

            unitData.SetCurrentRechargeShieldHP((int)currentPacket.hp);
        }
        else
        {
            // The nickname bar receives the predicted HP before the local damage is applied.
            GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, unitData.hp - currentPacket.damage, maxHp);

            this.Hit();
            if (m_EffectHitObj != null && !m_EffectHitObj.activeSelf &&
                IsEffectVisible(currentPacket.attackerID))
            {
                StartCoroutine(_HitEffect());
            }

            unitData.HitDamage(currentPacket.damage);

            if (unitData.hp <= 0)
            {
                if (state != null)
                {
                    state.ChangeState(E_MonsterState.DIE);
                }

                // 실제 몬스터라면
                if (monsterClass > 0)
                {
                    if (UI_MonsterInfo_MMO.instance != null)
                    {
                        UI_MonsterInfo_MMO.instance.Deactivate(monsterClass);
                    }
                }
                return;
            }
        }

        if (monsterType == e_MonsterType.TRAP)
        {
            return;
        }

        // Same counterattack rule as in Hit: one queued strike is consumed.
        if (state != null && state.curState == E_MonsterState.BATTLE_ATTACK)
        {
            Transform player = WorldMap_FieldManager.instance.GetPlayer(currentPacket.attackerID);
            if (player == null) { return; }

            WorldMap_PC_Controller controller = player.GetComponent<WorldMap_PC_Controller>();
            if (controller != null)
            {
                if (controller.pcState != null && controller.pcState.curState == E_PC_State.SKILL_MACHO_COUNTERATTACK)
                {
                    que_HitPlayer.Dequeue();
                }
            }
        }

        if (returnMove)
        {
            return;
        }

        // All three knock types become KNOCKOUT here. When the attacker is not found nothing
        // happens, but the hit is consumed either way.
        if (currentPacket.actionType == 1 || currentPacket.actionType == 2 || currentPacket.actionType == 3)
        {
            m_KnockBackNewPos = new Vector3(currentPacket.newPos.x, myTransform.position.y, currentPacket.newPos.z);

            Transform targetTransform = WorldMap_FieldManager.instance.GetPlayer(currentPacket.attackerID);
            if (targetTransform != null)
            {
                Quaternion _look = Quaternion.LookRotation((targetTransform.position - myTransform.position));
                _look.x = 0.0f;
                _look.z = 0.0f;
                myTransform.rotation = _look;
                state.ChangeState(E_MonsterState.KNOCKOUT);
            }

            return;
        }
        else if (currentPacket.actionType == 4)
        {
            Transform targetTransform = WorldMap_FieldManager.instance.GetPlayer(currentPacket.attackerID);
            if (targetTransform != null)
            {
                WorldMap_MonsterState attackState = new WorldMap_MonsterState();
                attackState.curPos = myTransform.position;
                attackState.destnation = new Vector3(currentPacket.newPos.x, myTransform.position.y, currentPacket.newPos.z);
                attackState.targetObject = targetTransform;
                attackState.nextState = E_MonsterState.PULLED;
                state.ChangeState(attackState);

            }

            return;
        }

        if (state == null)
        {
            return;
        }

        if (state.curState == E_MonsterState.KNOCKDOWN ||
            state.curState == E_MonsterState.KNOCKFLOATAIR ||
            state.curState == E_MonsterState.KNOCKOUT)
        {
            return;
        }

        if (state.curState == E_MonsterState.BATTLE_LONG_SKILL ||
            state.curState == E_MonsterState.BATTLE_SHORT_SKILL ||
            state.curState == E_MonsterState.EXPANSION_SKILL_1 ||
            state.curState == E_MonsterState.EXPANSION_SKILL_2 ||
            state.curState == E_MonsterState.EXPANSION_SKILL_3)
        {
            return;
        }

        if (state.curState == E_MonsterState.HIT_NOMOTION)
        {
            return;
        }

        if (state.curState == E_MonsterState.STUN)
        {
            return;
        }
        else if (state.curState == E_MonsterState.CHASE)
        {
            if (unitData.unitType == UnitDataType.BOSS)
            {
                state.ChangeState(E_MonsterState.HIT_NOMOTION);
            }
            else
            {
                state.ChangeState(E_MonsterState.HIT);
            }
        }
        else if (battleAttribute.hitType == E_Monster_Hit_Type.HIT_PASS)
        {
            state.ChangeState(E_MonsterState.HIT_NOMOTION);
        }
        else
        {
            // Unlike the chase and HIT_PASS branches, this ordinary reaction does not interrupt an
            // ongoing attack.
            if (state.curState == E_MonsterState.BATTLE_ATTACK)
            {
                return;
            }

            if (unitData.unitType == UnitDataType.BOSS)
            {
                state.ChangeState(E_MonsterState.HIT_NOMOTION);
            }
            else
            {
                state.ChangeState(E_MonsterState.HIT);
            }
        }
    }

    /// <summary>
    /// Only the local player's own hits refresh the monster-info panel.
    /// </summary>
    public void ShowMonsterInfo(WorldMap_MonsterManager.WorldMap_HitInfo_Detail _hitInfo)
    {
        if (WorldMap_FieldManager.instance.CheckLocalPlayer(_hitInfo.attackerID))
        {
            ShowMonsterInfo(_hitInfo.damageType, _hitInfo.damage, _hitInfo.attackerID, _hitInfo.isShowInfo);
        }
    }

    /// <summary>
    /// Applies a hit passed in directly rather than taken from the queue. Damage and death work as
    /// in HitEvent. Any non-zero action type knocks the monster out, and this is checked before
    /// returnMove, so knocks apply even during a return move.
    /// </summary>
    public void NoneOwnerHitEvent(WorldMap_MonsterManager.WorldMap_HitInfo_Detail _detailHitInfo)
    {

        int tmepHp = unitData.hp;
        if (tmepHp > 0)
        {
            UIRaceDamageMMO(_detailHitInfo.lst_ElementDamage);
            UpdateUIDamage(GetNormalDamage(_detailHitInfo.damage, _detailHitInfo.lst_ElementDamage), _detailHitInfo.damageType, _detailHitInfo.attackerID);
        }

        ShowMonsterInfo(_detailHitInfo);

        if (ChangeDamageType(_detailHitInfo.damageType, HpType.SHIELD) == HpType.SHIELD)
        {
            if (!m_EffectRechargeShieldHitObj.activeSelf)
            {
                StartCoroutine(_HitShieldEffect());
            }

            unitData.SetCurrentRechargeShieldHP((int)_detailHitInfo.hp);
        }
        else
        {
            this.Hit();

            GlobalUtil.GetNickNameManager().UpdateNickHP(this.objectID, unitData.hp - _detailHitInfo.damage, maxHp);

            if (gameObject.activeInHierarchy &&
                m_EffectHitObj != null &&
                !m_EffectHitObj.activeSelf &&
                IsEffectVisible(_detailHitInfo.attackerID))
            {
                StartCoroutine(_HitEffect());
            }

            unitData.HitDamage(_detailHitInfo.damage);

            if (unitData.hp <= 0)
            {
                state.ChangeState(E_MonsterState.DIE);
                // 실제 몬스터라면
                if (monsterClass > 0)
                {
                    if (UI_MonsterInfo_MMO.instance != null)
                    {
                        UI_MonsterInfo_MMO.instance.Deactivate(monsterClass);
                    }
                }
                return;
            }
        }

        if (_detailHitInfo.actionType != 0)
        {
            m_KnockBackNewPos = new Vector3(_detailHitInfo.newPos.x, myTransform.position.y, _detailHitInfo.newPos.z);

            // The rotation looks from the destination toward the monster, so the monster faces
            // away from the destination and is pushed backward.
            Quaternion _look = Quaternion.LookRotation((myTransform.position - m_KnockBackNewPos));
            _look.x = 0.0f;
            _look.z = 0.0f;
            myTransform.rotation = _look;
            state.ChangeState(E_MonsterState.KNOCKOUT);
            return;
        }

        //DashAttack중일때는 넉백을 그대로 넘기고 패퉁을 하지 않는다
        if (returnMove)
        {
            return;
        }

        if (_detailHitInfo.actionType == 1 ||
             _detailHitInfo.actionType == 2 ||
             _detailHitInfo.actionType == 3)
        {

            m_KnockBackNewPos = new Vector3(_detailHitInfo.newPos.x, myTransform.position.y, _detailHitInfo.newPos.z);

            Transform targetTransform = WorldMap_FieldManager.instance.GetPlayer(_detailHitInfo.attackerID);
            Quaternion _look = Quaternion.LookRotation((targetTransform.position - myTransform.position));
            _look.x = 0.0f;
            _look.z = 0.0f;
            myTransform.rotation = _look;
            state.ChangeState(E_MonsterState.KNOCKOUT);
            return;

        }
        else if (_detailHitInfo.actionType == 4)
        {
            Transform targetTransform = WorldMap_FieldManager.instance.GetPlayer(_detailHitInfo.attackerID);
            WorldMap_MonsterState attackState = new WorldMap_MonsterState();
            attackState.curPos = myTransform.position;
            attackState.destnation = new Vector3(_detailHitInfo.newPos.x, myTransform.position.y, _detailHitInfo.newPos.z);
            attackState.targetObject = targetTransform;
            attackState.nextState = E_MonsterState.PULLED;
            state.ChangeState(attackState);

            return;
        }


        if (state.curState == E_MonsterState.KNOCKDOWN ||
            state.curState == E_MonsterState.KNOCKFLOATAIR ||
            state.curState == E_MonsterState.KNOCKOUT)
        {
            return;
        }

        if (state.curState == E_MonsterState.BATTLE_LONG_SKILL ||
            state.curState == E_MonsterState.BATTLE_SHORT_SKILL ||
            state.curState == E_MonsterState.EXPANSION_SKILL_1 ||
            state.curState == E_MonsterState.EXPANSION_SKILL_2 ||
            state.curState == E_MonsterState.EXPANSION_SKILL_3)
        {
            return;
        }

        if (state.curState == E_MonsterState.HIT_NOMOTION)
        {
            return;
        }

        if (state.curState == E_MonsterState.STUN)
        {
            return;
        }
        else if (state.curState == E_MonsterState.CHASE)
        {
            if (unitData.unitType == UnitDataType.BOSS)
            {
                state.ChangeState(E_MonsterState.HIT_NOMOTION);
            }
            else
            {
                state.ChangeState(E_MonsterState.HIT);
            }
        }
        else if (battleAttribute.hitType == E_Monster_Hit_Type.HIT_PASS)
        {
            state.ChangeState(E_MonsterState.HIT_NOMOTION);
        }
        else
        {
            if (unitData.unitType == UnitDataType.BOSS)
            {
                state.ChangeState(E_MonsterState.HIT_NOMOTION);
            }
            else
            {
                state.ChangeState(E_MonsterState.HIT);
            }
        }
    }

    /// <summary>
    /// Opens the info panel for this monster when the nickname manager knows it. It then updates
    /// the shield bar for shield hits, or animates the HP bar from the current local HP down by
    /// _damage while HP is positive. A _showMonsterInfo of false skips all of this.
    /// </summary>
    public void ShowMonsterInfo(int _damageType, int _damage, uint _attackerID, bool _showMonsterInfo)
    {
        if (_showMonsterInfo == false)
        {
            return;
        }

        if (UI_MonsterInfo_MMO.instance != null)
        {
            int tempHp = 0;

            Common_Monster_NickName mob = GlobalUtil.GetNickNameManager().GetNickInfo(objectID);
            if (mob != null)
            {
                UI_MonsterInfo_MMO.instance.Activate(monsterClass, mob.nickName, _attackerID, objectID, mob.subClass);
            }

            // 실드 타입
            if (ChangeDamageType(_damageType, HpType.SHIELD) == HpType.SHIELD)
            {
                tempHp = unitData.rechargeShieldHp;
                if (UI_DungeonManager.instance != null)
                {
                    UI_DungeonManager.instance.SetUI_ShieldHp(tempHp, unitData.rechargeShieldMaxHp);
                }
            }
            // 체력 타입
            else
            {
                tempHp = unitData.hp;
                if (tempHp > 0)
                {
                    UI_MonsterInfo_MMO.instance.SetHp(tempHp, tempHp - _damage, unitData.maxHp, monsterClass, objectID, true);
                }
            }
        }
    }
    #endregion

    #region Trap Function
    /// <summary>
    /// Starts the trap's attack state with the object and skill ids taken from the packet.
    /// </summary>
    public virtual void TrapAttackStart(Receive_SkillAttack _skillAttack)
    {
        WorldMap_MonsterState attackState = new WorldMap_MonsterState();
        attackState.nextState = E_MonsterState.BATTLE_ATTACK;
        attackState.objectID = _skillAttack.info.objectID;
        attackState.skillID = _skillAttack.info.skillID;
        state.ChangeState(attackState);
    }

    /// <summary>
    /// Trap hits go through the same queued path as other hits.
    /// </summary>
    public void TrapHit()
    {
        HitEvent();
    }

    /// <summary>
    /// Queues the strike in que_HitPlayer, the queue that Hit and HitEvent draw from during
    /// counterattacks.
    /// </summary>
    public virtual void TrapAttack(Receive_SkillStrike _skillStrike)
    {
        que_HitPlayer.Enqueue(_skillStrike);
    }
    #endregion

    /// <summary>
    /// Stored until death, when _Die or DieForce hands it to the field-drop UI once and clears it.
    /// </summary>
    public void SetDropItemInfo(Receive_Monster_Reward_Info _info)
    {
        dropInfo = _info;
    }

    private Receive_Monster_Reward_Info dropInfo;
}
