/*
 * Summoned turret that runs a four-state machine (START, IDLE, ATTACK, END) through per-state
 * activate, update and deactivate delegates. Its IDLE and ATTACK handlers are chosen once in
 * Awake, depending on whether the world map is active. Offline, it finds the nearest target in its
 * weapon area, turns toward it and replays its attack clip in volleys, and the public Fire methods
 * spawn arrows at that target. On the world map, strike packets drive it: Attack queues each
 * packet and restarts the clip, and each Fire call dequeues one packet and aims an Arrow_World at
 * that packet's first target. Lifetime expiry, lost life or a die packet moves it to END, whose
 * finished clip releases it.
 */
using MMO;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Bow_SkillTurretObj : UnitController
{
    /// <summary>
    /// Remaining hit points. Hit subtracts each damage and moves the turret to END at zero or
    /// below.
    /// </summary>
    public float life;
    /// <summary>
    /// Seconds the turret stays up after being enabled. Update moves it to END once accumTime
    /// reaches this.
    /// </summary>
    public float lifeTime;
    public int powerOfAttack;
    public float speedOfAttack;
    /// <summary>
    /// Shots per offline volley. When fireCount reaches it, the turret waits delayTimeOfAttack
    /// before the next volley.
    /// </summary>
    public float countOfAttack;
    public float delayTimeOfAttack;
    /// <summary>
    /// Angle passed to the weapon area search that picks the nearest target.
    /// </summary>
    public float angleOfAttack;
    public float distanceOfAttack;
    public int costOfSummon;
    /// <summary>
    /// Skill id of the summon. Its grade picks the landing and arrow effects, and OnEnable reads
    /// the collider radius from unitData's entry for it. Awake resets it to 0.
    /// </summary>
    public int mySkill_ID;

    public uint attackerObjectID;
    public bool isDie = false;
    /// <summary>
    /// Strike packets received since the last enable.
    /// </summary>
    public int receivePacketCount = 0;

    public uint catapultObjectID = 0;

    // state machine
    private E_SkillTurretState state;
    /// <summary>
    /// State handler tables keyed by state. SetState and Update index them without checking, so
    /// RegistryState gives every state an entry in each table.
    /// </summary>
    private Dictionary<E_SkillTurretState, Action> dic_stateActivate = new Dictionary<E_SkillTurretState, Action>();
    private Dictionary<E_SkillTurretState, Action> dic_stateUpdate = new Dictionary<E_SkillTurretState, Action>();
    private Dictionary<E_SkillTurretState, Action> dic_stateDeactivate = new Dictionary<E_SkillTurretState, Action>();

    /// <summary>
    /// Seconds since the last enable, compared against lifeTime.
    /// </summary>
    private float accumTime = 0.0f;

    private Transform firePos;
    private UnitMagnification magnification;

    /// <summary>
    /// Attack clip plays counted in the current offline volley.
    /// </summary>
    private int fireCount = 0;

    private Transform target;
    private float accumTime_attack = 0.0f;

    /// <summary>
    /// Strike packets waiting to become arrows, oldest first. Attack adds them, each world-map Fire
    /// call removes one, and ReceiveDiePacket drains the rest.
    /// </summary>
    Queue<Receive_SkillStrike> que_attackPacket = new Queue<Receive_SkillStrike>();

    private Receive_SkillStrike currentSkillStrike;

    /// <summary>
    /// Set once IDLE has found a target, so Update_Idle stops searching. Activate_Idle clears it.
    /// </summary>
    private bool isTargetOn = false;

    protected override void Awake()
    {
        base.Awake();
        // The handler tables must be filled before the first SetState, and OnEnable, which runs
        // after Awake, performs one.
        RegistryState();
        firePos = transform.Find("FirePos");
        magnification = GetComponent<UnitMagnification>();
        mySkill_ID = 0;
    }

    protected override void Start()
    {
        base.Start();
    }

    // pool에서 꺼내지면서 활성화됨.
    private void OnEnable()
    {
        accumTime = 0;
        // state is set to START just before SetState(START), so SetState sees no change and
        // returns. The START activate handler therefore does not run here.
        state = E_SkillTurretState.START;
        SetState(E_SkillTurretState.START);

        // 구조물 충돌체 범위 다시 셋팅...
        if(GlobalUtil.GetCheckWorldmap() == false)
        {
            // Each child SphereCollider gets the radius from unitData's skill entry for
            // mySkill_ID. On the world map, or while unitData is unset, radii stay as they are.
            if (unitData != null)
            {
                SphereCollider[] allCol = gameObject.GetComponentsInChildren<SphereCollider>();
                float colRadius = unitData.dic_skillInfo[mySkill_ID].colliderRadius;
                for (int i = 0; i < allCol.Length; i++)
                {
                    allCol[i].radius = colRadius;
                }
            }
        }

        isDie = false;
        receivePacketCount = 0;

        fireCount = 0;
    }

    protected override void Update()
    {
        // The current state's handler runs first, then the lifetime advances. Once accumTime
        // reaches lifeTime the turret switches to END. Later frames in END change nothing, because
        // SetState ignores the same state.
        dic_stateUpdate[state]();

        accumTime += Time.deltaTime;
        // lifeTime역시 서버에서 넘어와야 하지 않을까?
        if (accumTime >= lifeTime)
        {
            SetState(E_SkillTurretState.END);
            return;
        }
    }

    public override void Hit(Tuple<GameObject, UnitData> tuple)
    {
        var attacker = tuple.Item2;
        // Damage comes from the attacker's GetDamage against this turret's unitData. Example: life
        // 100 and damage 40 leaves 60, and a further 60 brings it to 0 and ends it.
        float damage = attacker.GetDamage(1, unitData, unitData.GetCriticalDamage());
        life -= damage;
        base.Hit(tuple);
        // die, dead
        if (life <= 0)
        {
            SetState(E_SkillTurretState.END);
            return;
        }
    }

    // 이제 release시에 catapult snipe도 release.
    public void Release()
    {
        // With no world-map field manager, the turret goes back to the local pool and the caster's
        // catapult is released. Otherwise the world-map player manager takes it back, and nothing
        // is released if that manager is null.
        if (WorldMap_FieldManager.instance == null) // 없으면, 싱글
        {
            PoolManager.instance.Release(E_PoolObjectType.SKILL_TURRET, gameObject);

            ReleaseCatapult();
        }
        else
        {
            WorldMap_PlayerManager pm = WorldMap_FieldManager.instance.GetPlayerManager();
            if (pm != null)
                pm.ReleaseTurret(mySkill_ID, gameObject);
        }
    }

    public void Detect()
    {

    }

    public void MessageEnemyHit()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.HIT_7, false));
    }

    public void AniEventStart()
    {
        // Grades 2 and 3 pick their own landing effect, and any other grade keeps the first one.
        EffectType type = EffectType.BOW_SKILL_TURRET_LAND_1;
        switch (CommonMethod.GetSkillGradeFromSkillID(mySkill_ID))
        {
            case 2:
                type = EffectType.BOW_SKILL_TURRET_LAND_2;
                break;
            case 3:
                type = EffectType.BOW_SKILL_TURRET_LAND_3;
                break;
        }

        EffectManager.instance.Fetch(type, transform.position, transform.rotation);
    }

    public void Attack(Receive_SkillStrike _strike)
    {
        // Each packet is queued for a later Fire call and restarts the attack clip from its first
        // frame, so N packets give N queued shots.
        que_attackPacket.Enqueue(_strike);

        receivePacketCount++;
        // 스킬시전 요청이 7번 오면 7번 공격한다.
        Network_Activate_Attack();
    }

    public void ReceiveDiePacket()
    {
        // 공격패킷을 8번까지 받음... 차이는 발생하지 않을까?
        // 플레이어 컨트롤러로 직접 보내자.
        isDie = true;

        // Moving to END first stops further firing. The queued packets are then sent as hits
        // straight to each attacking player's controller instead of becoming arrows.
        SetState(E_SkillTurretState.END);

        // The count is read before the loop because Dequeue shrinks the queue.
        int packetCount = que_attackPacket.Count;
        for (int i = 0; i < packetCount; i++)
        {
            var packet = que_attackPacket.Dequeue();
            if (packet == null)
                continue;

            var playercontroller = WorldMap_FieldManager.instance.GetPlayerController(packet.attackerID);
            if (playercontroller == null)
                continue;

            playercontroller.TargetStrike(new WorldMap_MonsterManager.WorldMap_HitInfo(packet, 1, 0));
            playercontroller.ObjectHitForce();
        }
    }

    // 나의 skill_id에 맞는 카타펄트를 찾아서 없애준다.
    private void ReleaseCatapult()
    {
        if (unitData != null)
        {
            // Asks the caster's catapult state component that matches mySkill_ID (3413, 3414 or
            // 3415) to release its catapult, and keeps the count it returns. If that count is zero
            // or below, or no component matches, SetActiveRune is called with false for this
            // skill.
            int activeRuneCount = 0;
            if (mySkill_ID == 3413)
            {
                PC_State_Skill_Archer_Catapult_1st catapultOwner = unitData.gameObject.GetComponent<PC_State_Skill_Archer_Catapult_1st>();
                if (catapultOwner != null)
                {
                    activeRuneCount = catapultOwner.ReleaseCatapult();
                }
            }
            else if (mySkill_ID == 3414)
            {
                PC_State_Skill_Archer_Catapult_2nd catapultOwner = unitData.gameObject.GetComponent<PC_State_Skill_Archer_Catapult_2nd>();
                if (catapultOwner != null)
                {
                    activeRuneCount = catapultOwner.ReleaseCatapult();
                }
            }
            else if (mySkill_ID == 3415)
            {
                PC_State_Skill_Archer_Catapult_3rd catapultOwner = unitData.gameObject.GetComponent<PC_State_Skill_Archer_Catapult_3rd>();
                if (catapultOwner != null)
                {
                    activeRuneCount = catapultOwner.ReleaseCatapult();
                }
            }

            if (activeRuneCount <= 0)
                unitData.SetActiveRune(mySkill_ID, 3, false);
        }
    }

    public void AniEventPlaySound(string soundName)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false));
    }

    #region STATE_FUNCTION

    #region ATTACK STATE
    private void Activate_Attack()
    {
        // The clip plays at the unit's attack speed multiplier, and this first play counts as shot
        // 1 of the volley.
        animator.speed = magnification.attackSpeed;
        animator.Play("Base Layer.Attack", 0, 0.0f);
        fireCount = 1;
        accumTime_attack = 0.0f;

        target = weaponArea.GetShortDistanceTargetTransform(transform, angleOfAttack);
    }

    private void Deactivate_Attack()
    {
        // Restores normal clip speed when leaving ATTACK.
        animator.speed = 1.0f;
    }

    private void Update_Attack()
    {
        // A target that is gone or inactive is replaced by the current nearest one before turning.
        if (target == null || target.gameObject.activeSelf == false)
        {
            target = weaponArea.GetShortDistanceTargetTransform(transform, angleOfAttack);
        }

        if (target != null)
        {
            Vector3 pos = target.position;
            // Zeroing the height difference keeps the turret upright while it turns toward the
            // target.
            pos.y = transform.position.y;
            transform.LookAt(pos, Vector3.up);
        }

        // Example with countOfAttack 3: the activating play counts as 1, and two replays bring it
        // to 3. The delay then runs, resets the count to 0, and three more replays make the next
        // volley. If no target is left after the delay, the turret returns to IDLE.
        if (fireCount >= countOfAttack)
        {
            accumTime_attack += Time.deltaTime;
            if (accumTime_attack >= delayTimeOfAttack)
            {
                accumTime_attack = 0.0f;
                fireCount = 0;

                target = weaponArea.GetShortDistanceTargetTransform(transform, angleOfAttack);
                if (target == null)
                {
                    SetState(E_SkillTurretState.IDLE);
                    return;
                }
            }
        }
        else
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // A finished clip (normalizedTime 1 or more) is replayed from the start and counted as
            // one more shot.
            if (stateInfo.IsName("Base Layer.Attack") && stateInfo.normalizedTime >= 1.0f)
            {
                animator.Play("Base Layer.Attack", 0, 0.0f);
                fireCount++;
                return;
            }
        }
    }

    // target이 있을때만 호출됨.
    private GameObject FireArrow_Single(Vector3 _pos, Quaternion _rot)
    {
        // Spawns the muzzle effect and a grade-specific arrow at the given pose. It then sets up
        // the arrow's Arrow component with this turret as attacker, the unit's power and
        // speedOfAttack.
        EffectType type = EffectType.BOW_SKILL_TURRET_ARROW_1;
        switch (CommonMethod.GetSkillGradeFromSkillID(mySkill_ID))
        {
            case 2:
                type = EffectType.BOW_SKILL_TURRET_ARROW_2;
                break;
            case 3:
                type = EffectType.BOW_SKILL_TURRET_ARROW_3;
                break;
        }

        EffectManager.instance.Fetch(EffectType.BOW_SKILL_TURRET_ACTIVE, _pos, _rot);
        GameObject arrow = EffectManager.instance.Fetch(type, _pos, _rot);
        if (null != arrow)
        {
            // Player targets get the arrow re-aimed at a point 0.5 above their position. Other
            // targets keep the passed rotation.
            UnitData td = target.gameObject.GetComponent<UnitData>();
            if (td != null && td.unitType == UnitDataType.PLAYER)
            {

                Vector3 tPos = Vector3.zero;
                tPos = target.transform.position;
                tPos.y += 0.5f;
                arrow.transform.LookAt(tPos, transform.up);
            }

            //화살의 방향과 세팅해줌
            Arrow arconArw = arrow.GetComponent<Arrow>();
            arconArw.SetAttacker(gameObject, type);
            arconArw.SetPower(unitData);
            arconArw.SetSpeed(this.speedOfAttack);
            arconArw.SetDirection();
            // 벽뚫여부 설정 넣고...
            arconArw.SetTurretAttack(mySkill_ID);
        }
        return arrow;
    }

    // network버전.
    private GameObject FireArrow_World(Vector3 _pos, Quaternion _rot, CSPACKET_SKILLSTRUCK _strike, uint _attackerID)
    {
        // World-map arrow setup. The Arrow_World component gets the strike entry and the attacker
        // id, plus power and direction, at the given pose.
        EffectType type = EffectType.BOW_SKILL_TURRET_ARROW_1;
        switch (CommonMethod.GetSkillGradeFromSkillID(mySkill_ID))
        {
            case 2:
                type = EffectType.BOW_SKILL_TURRET_ARROW_2;
                break;
            case 3:
                type = EffectType.BOW_SKILL_TURRET_ARROW_3;
                break;
        }
        EffectManager.instance.Fetch(EffectType.BOW_SKILL_TURRET_ACTIVE, _pos, _rot);
        GameObject arrow = EffectManager.instance.Fetch(type, _pos, _rot);
        if (arrow != null)
        {
            Arrow_World arconArw = arrow.GetComponent<Arrow_World>();
            arconArw.SetAttacker(gameObject, type);

            arconArw.SetTurretAttack(_strike, _attackerID);
            arconArw.SetPower(unitData);

            arconArw.SetDirection();
        }

        return null;
    }

    // network버전.
    private GameObject FireArrow_World(Vector3 _pos, Quaternion _rot, Receive_SkillStrike _strikePacket, CSPACKET_SKILLSTRUCK _strike, uint _attackerID)
    {
        EffectType type = EffectType.BOW_SKILL_TURRET_ARROW_1;
        switch (CommonMethod.GetSkillGradeFromSkillID(mySkill_ID))
        {
            case 2:
                type = EffectType.BOW_SKILL_TURRET_ARROW_2;
                break;
            case 3:
                type = EffectType.BOW_SKILL_TURRET_ARROW_3;
                break;
        }
        EffectManager.instance.Fetch(EffectType.BOW_SKILL_TURRET_ACTIVE, _pos, _rot);
        GameObject arrow = EffectManager.instance.Fetch(type, _pos, _rot);
        if (arrow != null)
        {
            Arrow_World arconArw = arrow.GetComponent<Arrow_World>();
            arconArw.SetAttacker(gameObject, type);

            arconArw.SetTurretAttack(_strike, _attackerID);
            arconArw.SetTurretAttack(_strikePacket);
            arconArw.SetPower(unitData);

            arconArw.SetDirection();
        }

        return null;
    }

    public void Fire()
    {
        // Offline, Fire turns the turret toward the target on the ground plane and fires one arrow
        // from FirePos, and does nothing without a target. On the world map, it takes the oldest
        // queued packet and aims at that packet's first target, then fires an Arrow_World carrying
        // the packet's first strike entry.
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            if (target != null)
            {
                Vector3 pos = target.position;

                pos.y = transform.position.y;
                transform.LookAt(pos, Vector3.up);

                Vector3 targetPos = target.position;
                Quaternion rot = Quaternion.LookRotation(targetPos - firePos.position, Vector3.up);
                // y축은 건드리지 않는다. 높낮이 차이가 생김
                rot.x = 0;
                rot.z = 0;

                GameObject obj = FireArrow_Single(firePos.position, rot);
            }
        }
        else
        {
            // An empty queue means there is nothing to fire, so the turret drops back to IDLE.
            if (que_attackPacket.Count == 0)
            {
                SetState(E_SkillTurretState.IDLE);
                return;
            }

            Receive_SkillStrike packet = que_attackPacket.Dequeue();
            // A packet with an empty target list, or an id that resolves to no player or monster,
            // gives no target and sends the turret to IDLE. That packet is already dequeued and is
            // not fired.
            var t = GetTarget(packet);
            if (t == null)
            {
                SetState(E_SkillTurretState.IDLE);
                return;
            }

            Vector3 pos = t.position;
            Quaternion rot = Quaternion.LookRotation(pos - transform.position, Vector3.up);
            // y축은 건드리지 않는다. 높낮이 차이가 생김
            rot.x = 0;
            rot.z = 0;

            if (packet != null)
            {
                if (packet.lst_info.Count == 0)
                {
                    FireArrow_World(firePos.position, rot, new CSPACKET_SKILLSTRUCK(), packet.attackerID);
                }
                else
                {
                    FireArrow_World(firePos.position, rot, packet.lst_info[0], packet.attackerID);
                }
            }

            // After firing, the turret body turns to face the target on the horizontal plane.
            Vector3 dir = pos - transform.position;
            dir.y = 0;
            transform.rotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
        }
    }

    public void Fire_left()
    {
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            if (target != null)
            {
                Vector3 pos = target.position;

                pos.y = transform.position.y;
                transform.LookAt(pos, Vector3.up);

                Vector3 targetPos = target.position;
                Quaternion rot = Quaternion.LookRotation(targetPos - firePos.position, Vector3.up);
                // Cross(up, dir) points to the right of the line of fire, for example (1,0,0) for
                // a target straight ahead along +z. Subtracting it starts the arrow 0.1 to the
                // left of FirePos.
                Vector3 offSetPos = firePos.position - Vector3.Cross(Vector3.up, (targetPos - firePos.position).normalized) * 0.1f;
                // y축은 건드리지 않는다. 높낮이 차이가 생김
                rot.x = 0;
                rot.z = 0;

                GameObject obj = FireArrow_Single(offSetPos, rot);
            }
        }
        else
        {
            if (que_attackPacket.Count == 0)
            {
                SetState(E_SkillTurretState.IDLE);
                return;
            }

            Receive_SkillStrike packet = que_attackPacket.Dequeue();
            var t = GetTarget(packet);
            if (t == null)
            {
                SetState(E_SkillTurretState.IDLE);
                return;
            }

            Vector3 pos = t.position;
            Quaternion rot = Quaternion.LookRotation(pos - firePos.position, Vector3.up);
            // y축은 건드리지 않는다. 높낮이 차이가 생김
            rot.x = 0;
            rot.z = 0;

            if (packet != null)
            {
                if (packet.lst_info.Count == 0)
                {
                    FireArrow_World(firePos.position, rot, new CSPACKET_SKILLSTRUCK(), packet.attackerID);
                }
                else
                {
                    FireArrow_World(firePos.position, rot, packet.lst_info[0], packet.attackerID);
                }
            }

            Vector3 dir = pos - transform.position;
            dir.y = 0;
            transform.rotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
        }
    }

    public void Fire_right()
    {
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            if (target != null)
            {
                Vector3 pos = target.position;

                pos.y = transform.position.y;
                transform.LookAt(pos, Vector3.up);

                Vector3 targetPos = target.position;
                Quaternion rot = Quaternion.LookRotation(targetPos - firePos.position, Vector3.up);
                // Adding the same cross product starts the arrow 0.1 to the right of FirePos.
                Vector3 offSetPos = firePos.position + Vector3.Cross(Vector3.up, (targetPos - firePos.position).normalized) * 0.1f;
                // y축은 건드리지 않는다. 높낮이 차이가 생김
                rot.x = 0;
                rot.z = 0;

                GameObject obj = FireArrow_Single(offSetPos, rot);
            }
        }
    }

    public void Fire_triple()
    {
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            if (target != null)
            {
                List<Quaternion> rotList = new List<Quaternion>();
                Vector3 targetPos = target.position;
                Quaternion rot = Quaternion.LookRotation(targetPos - firePos.position, Vector3.up);
                // The fan is the direct line to the target plus that line turned 15 degrees each
                // way. Multiplying on the right turns in the aimed rotation's own frame, so the
                // turn is about its local up axis.
                rotList.Add(rot * Quaternion.AngleAxis(-15.0f, Vector3.up));
                rotList.Add(rot);
                rotList.Add(rot * Quaternion.AngleAxis(15.0f, Vector3.up));

                for (int i = 0; i < rotList.Count; i++)
                {
                    GameObject obj = FireArrow_Single(firePos.position, rotList[i]);
                }
            }
        }
        else
        {
            if (que_attackPacket.Count == 0)
            {
                SetState(E_SkillTurretState.IDLE);
                return;
            }

            // World-map triple shot fires a single Arrow_World from one queued packet, the same
            // way Fire does.
            Receive_SkillStrike packet = que_attackPacket.Dequeue();
            var t = GetTarget(packet);
            if (t == null)
            {
                SetState(E_SkillTurretState.IDLE);
                return;
            }

            Vector3 pos = t.position;
            Quaternion rot = Quaternion.LookRotation(pos - firePos.position, Vector3.up);
            // y축은 건드리지 않는다. 높낮이 차이가 생김
            rot.x = 0;
            rot.z = 0;

            if (packet != null)
            {
                if (packet.lst_info.Count == 0)
                {
                    FireArrow_World(firePos.position, rot, new CSPACKET_SKILLSTRUCK(), packet.attackerID);
                }
                else
                {
                    FireArrow_World(firePos.position, rot, packet.lst_info[0], packet.attackerID);
                }
            }

            Vector3 dir = pos - transform.position;
            dir.y = 0;
            transform.rotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
        }
    }

    private bool SetDirection()
    {
        if(que_attackPacket.Count <= 0)
            return false;

        Receive_SkillStrike packet = que_attackPacket.Peek();

        if(packet.lst_info.Count <= 0)
            return false;

        eWorldMapTarget type =
            (eWorldMapTarget)WorldMap_FieldManager.instance.GetObjectIDType(packet.lst_info[0].objectID);

        Transform t = null;
        if (type == eWorldMapTarget.PC)
        {
            var target = WorldMap_FieldManager.instance.GetPlayerController(packet.lst_info[0].objectID);
            if (target == null)
                return false;

            t = target.transform;
        }
        else if (type == eWorldMapTarget.MONSTER)
        {
            var target = WorldMap_FieldManager.instance.GetMonsterController(packet.lst_info[0].objectID);
            if (target == null)
                return false;

            t = target.transform;
        }
        else
        {
            return false;
        }

        Vector3 dir = transform.forward;
        if (t != null)
        {
            dir = t.position - transform.position;
        }
        dir.y = 0f;

        // 방향 틀어주기
        transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        return true;
    }

    private void Network_Activate_Attack()
    {
        // 모션 그대로 다시 시작
        animator.speed = magnification.attackSpeed;
        // Serves both as the world-map ATTACK activate handler and as the restart for every
        // received packet. It replays the clip at attack speed and resets the volley timer, but
        // leaves fireCount unchanged.
        animator.Play("Base Layer.Attack", 0, 0.0f);
        accumTime_attack = 0.0f;

        return;
    }

    private void Network_Update_Attack()
    {
    }

    private Transform GetTarget(Receive_SkillStrike _strike)
    {
        // Resolves only the first strike entry's object id: a PC id gives the player transform and
        // a MONSTER id gives the monster transform. An empty list, any other type or an unknown id
        // gives null.
        Transform t = null;
        if (_strike.lst_info.Count <= 0)
            return null;

        var type = (eWorldMapTarget)WorldMap_FieldManager.instance.GetObjectIDType(_strike.lst_info[0].objectID);
        if (type == eWorldMapTarget.PC)
        {
            t = WorldMap_FieldManager.instance.GetPlayer(_strike.lst_info[0].objectID);
        }
        else if (type == eWorldMapTarget.MONSTER)
        {
            t = WorldMap_FieldManager.instance.GetMonster(_strike.lst_info[0].objectID);
        }

        return t;
    }
    #endregion

    #region END STATE

    private void Activate_End()
    {
        // Writes the entered state's enum value into the animator's State integer. START and IDLE
        // do the same on entry, while ATTACK plays its clip directly.
        animator.SetInteger("State", (int)state);
    }

    private void Deactivate_End()
    {

    }

    private void Update_End()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // The turret is released once the End clip has played through.
        if (stateInfo.IsName("Base Layer.End") && stateInfo.normalizedTime >= 1.0f)
        {
            Release();
        }
    }
    #endregion

    #region IDLE STATE

    private void Activate_Idle()
    {
        animator.SetInteger("State", (int)state);
        isTargetOn = false;
    }

    private void Deactivate_Idle()
    {

    }

    private void Update_Idle()
    {
        // Offline idle polls the weapon area every frame until a target appears, then switches to
        // ATTACK.
        if (isTargetOn)
            return;

        // 무기영역에서 확인
        Transform t = weaponArea.GetShortDistanceTargetTransform(transform, angleOfAttack);
        if (t != null)
        {
            isTargetOn = true;
            SetState(E_SkillTurretState.ATTACK);
            return;
        }
    }

    private void Network_Update_Idle()
    {
        // World-map idle waits for packets. With an empty queue and isDie set, it moves to END.
        if (que_attackPacket.Count == 0)
        {
            if(isDie)
                SetState(E_SkillTurretState.END);

            return;
        }
    }
    #endregion

    #region START STATE
    private void Activate_Start()
    {
        animator.SetInteger("State", (int)state);
    }

    private void Deactivate_Start()
    {

    }

    private void Update_Start()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Leaves START for IDLE when the Start clip finishes.
        if (stateInfo.IsName("Base Layer.Start") && stateInfo.normalizedTime >= 1.0f)
        {
            SetState(E_SkillTurretState.IDLE);
            return;
        }
    }
    #endregion

    public void SetState(E_SkillTurretState state)
    {
        // Asking for the current state does nothing, so a state's activate handler never runs
        // twice in a row. Otherwise the old state's deactivate handler runs before the new state's
        // activate handler.
        if (this.state == state)
            return;

        dic_stateDeactivate[this.state]();
        this.state = state;
        dic_stateActivate[this.state]();
    }

    // 레질리아 컨트롤러에서 무기 장착시 호출.
    public void SetUnitData(UnitData data)
    {
        unitData = data;
    }

    private void RegistryState()
    {
        // START and END handlers are shared by both modes, and so is the ATTACK deactivate
        // handler. The IDLE update and the ATTACK activate and update handlers come in offline and
        // world-map versions. The version is chosen from the world-map check at Awake, and a later
        // change of mode does not swap them.
        dic_stateActivate.Add(E_SkillTurretState.START, Activate_Start);
        dic_stateActivate.Add(E_SkillTurretState.IDLE, Activate_Idle);
        dic_stateActivate.Add(E_SkillTurretState.END, Activate_End);

        dic_stateDeactivate.Add(E_SkillTurretState.START, Deactivate_Start);
        dic_stateDeactivate.Add(E_SkillTurretState.IDLE, Deactivate_Idle);
        dic_stateDeactivate.Add(E_SkillTurretState.END, Deactivate_End);
        dic_stateDeactivate.Add(E_SkillTurretState.ATTACK, Deactivate_Attack);

        dic_stateUpdate.Add(E_SkillTurretState.START, Update_Start);
        dic_stateUpdate.Add(E_SkillTurretState.END, Update_End);

        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            dic_stateUpdate.Add(E_SkillTurretState.IDLE, Update_Idle);
            dic_stateActivate.Add(E_SkillTurretState.ATTACK, Activate_Attack);
            dic_stateUpdate.Add(E_SkillTurretState.ATTACK, Update_Attack);
        }
        else
        {
            dic_stateUpdate.Add(E_SkillTurretState.IDLE, Network_Update_Idle);
            dic_stateActivate.Add(E_SkillTurretState.ATTACK, Network_Activate_Attack);
            dic_stateUpdate.Add(E_SkillTurretState.ATTACK, Network_Update_Attack);
        }
    }
    #endregion
}
