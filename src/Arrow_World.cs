/*
 * The world-map projectile. SetTargetInfo resolves the target's type and transform through
 * WorldMap_FieldManager; until it succeeds, curTargetType stays -1 and collisions are ignored.
 * Non-catapult arrows re-aim at the target every frame, while catapult arrows fly along a
 * direction fixed when the shot is set up. A trigger hit on the collider that maps to
 * targetObjectID calls TargetHit. Release also calls it when the arrow expires unhit with a known
 * target. Non-catapult hits go through the attacker's ObjectHit, while catapult hits pass the
 * stored packet damage straight to the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrow_World : Arrow
{
    private EffectType effectType;
    private Transform targetTransform = null;
    private uint targetObjectID;

    // 패킷 정보
    private int curTargetType = -1;
    private int hp = 0;
    private int damage;
    private int damageType;
    private List<int> lstElementDamage = new List<int>();

    private bool hit = false;
    private bool isCatapult = false;

    private int actionType;
    private Vector3 destPos = Vector3.zero;
    private Vector3 catapultDirection = Vector3.zero;

    private void Awake()
    {
        // The reverse of Arrow: this component stays active only on the world map.
        if (!GlobalUtil.GetCheckWorldmap())
            this.enabled = false;
        // -1 marks "no target", which makes OnTriggerEnter return early.
        this.curTargetType = -1;
    }

    void OnDisable()
    {
        // On field maps only this component is removed.
        if (GlobalUtil.GetCheckWorldmap() == false)
            Destroy(this);
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void Update()
    {
        life_time += Time.deltaTime;

        if (accumulateTime >= existTime)
        {
            // Returns after releasing, so an expired arrow does not move this frame.
            this.Release();
            return;
        }
        // Without unitData the arrow neither moves nor ages, so existTime does not elapse.
        if (unitData == null)
            return;

        if (isCatapult)
        {
            // Catapult shots fly straight along the direction fixed in SetTurretAttack.
            myTransform.Translate(catapultDirection * speed * Time.deltaTime, Space.World);
            accumulateTime += Time.deltaTime;
            return;
        }
        Vector3 dir = this.GetDirection();
        myTransform.Translate(dir * speed * Time.deltaTime, Space.World);
        accumulateTime += Time.deltaTime;
    }

    protected override void OnTriggerEnter(Collider col)
    {
        if (this.curTargetType == -1)
            return;
        // Only bodies on the Player or Unit_Body layer can be hit.
        if (col.gameObject.layer != LayerMask.NameToLayer("Player") && col.gameObject.layer != LayerMask.NameToLayer("Unit_Body"))
            return;

        // The collider must map to exactly the stored target ID; any other unit is passed through.
        uint objectID = WorldMap_FieldManager.instance.GetTargetObjectID(this.curTargetType, col.transform);
        if (objectID != this.targetObjectID)
            return;

        if (!col.gameObject.activeInHierarchy)
            return;

        this.TargetHit();

        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0f);

        // Set before Release so that Release does not apply the same hit again.
        this.hit = true;
        Release();
    }

    protected override void OnCollisionEnter(Collision col)
    {
    }

    protected override void Release()
    {
        base.Release();
        // An arrow that times out without colliding still lands its hit, provided the target ID is
        // nonzero and its transform was found.
        if (!this.hit && this.targetObjectID > 0 && this.targetTransform != null)
            this.TargetHit();

        // Clears the target and packet fields so the pooled object starts clean.
        this.curTargetType = -1;
        this.targetObjectID = 0;
        this.hp = 0;
        this.actionType = 0;
        this.destPos = Vector3.zero;
        this.damage = 0;
        this.damageType = 0;
        this.targetTransform = null;
        this.isCatapult = false;
        this.hit = false;
    }

    public override void SetPower(UnitData data)
    {
        base.SetPower(data);
    }

    public override void SetDirection()
    {
        Vector3 dir = transform.forward;

        // Aims from the shooter's position, not the arrow's, so unitData must be set before this
        // call whenever a target is known.
        if (this.targetTransform != null)
            dir = (targetTransform.position - this.unitData.transform.position).normalized;

        this.rot_forward = Quaternion.LookRotation(dir, Vector3.up);

        this.life_time = 0f;
        this.mass_point = transform.position + transform.forward * 2f;
        transform.rotation = Quaternion.LookRotation(mass_point - transform.position, Vector3.up);
        this.init_rot_forward = transform.rotation;
    }

    public void SetTargetInfo(uint _targetObjectID, int _hp, int _damageType, int _damage, int _actionType, Vector3 _dest, int _elementDamage)
    {
        // An ID whose type cannot be resolved makes the whole call a no-op, keeping the previous
        // fields.
        int _curTargetType = WorldMap_FieldManager.instance.GetObjectIDType(_targetObjectID);
        if (_curTargetType == -1)
            return;

        this.targetObjectID = _targetObjectID;
        this.hp = _hp;
        this.damageType = _damageType;
        this.damage = _damage;
        this.actionType = _actionType;
        this.destPos = _dest;

        this.curTargetType = _curTargetType;
        // The int overload marks a normal shot, so TargetHit routes through the attacker's
        // ObjectHit instead of applying damage.
        this.isCatapult = false;

        this.targetTransform = WorldMap_FieldManager.instance.GetTarget(_targetObjectID, _curTargetType);
    }

    public void SetTargetInfo(uint _targetObjectID, int _hp, int _damageType, int _damage, int _actionType, Vector3 _dest, List<int> _elementDamage)
    {
        int _curTargetType = WorldMap_FieldManager.instance.GetObjectIDType(_targetObjectID);
        if (_curTargetType == -1)
            return;

        this.targetObjectID = _targetObjectID;
        this.hp = _hp;
        this.damageType = _damageType;
        this.damage = _damage;
        // Keeps a reference to the caller's list rather than copying it.
        this.lstElementDamage = _elementDamage;
        this.actionType = _actionType;
        this.destPos = _dest;

        this.curTargetType = _curTargetType;
        // The list overload marks a catapult shot, so TargetHit sends damageType, damage and hp
        // directly to the target.
        this.isCatapult = true;

        this.targetTransform = WorldMap_FieldManager.instance.GetTarget(_targetObjectID, _curTargetType);
    }

    private Vector3 GetDirection()
    {
        Vector3 oResultDir = transform.forward.normalized;
        if (this.targetTransform == null)
            return oResultDir;

        // Against a dead target the arrow keeps its current heading instead of chasing the body.
        bool dieMonster = false;
        if (this.curTargetType == (int)eWorldMapTarget.PC)
        {
            var oPC = this.targetTransform.GetComponent<WorldMap_PC_Controller>();
            if (oPC == null)
                oPC = this.targetTransform.GetComponentInParent<WorldMap_PC_Controller>();

            if (oPC != null && oPC.GetDieState())
                dieMonster = true;
        }
        else if (this.curTargetType == (int)eWorldMapTarget.MONSTER)
        {
            var oMonsgter = this.targetTransform.GetComponent<WorldMap_Monster_Controller>();
            if (oMonsgter == null)
                oMonsgter = this.targetTransform.GetComponentInParent<WorldMap_Monster_Controller>();

            if (oMonsgter != null)
            {
                if (oMonsgter.state.curState == E_MonsterState.DIE || oMonsgter.IsDie)
                    dieMonster = true;
            }
        }

        if (dieMonster == false)
        {
            oResultDir = (this.targetTransform.position - this.transform.position).normalized;
            // y is zeroed after normalizing, so vertical offset slows the arrow: a direction of
            // (0.6, 0.8, 0) becomes (0.6, 0, 0), giving 0.6 of the speed.
            oResultDir.y = 0f;
            this.transform.rotation = Quaternion.LookRotation(oResultDir);
        }
        
        return oResultDir;
    }

    private void TargetHit()
    {
        // The shooter's PC controller, if any. Without one, monster hits do nothing at all and PC
        // hits only apply catapult damage.
        var oAttackerPC = this.unitData.GetComponent<WorldMap_PC_Controller>();
        if (this.curTargetType == (int)eWorldMapTarget.PC)
        {
            var oPC = this.targetTransform.GetComponent<WorldMap_PC_Controller>();
            if (oPC == null)
                oPC = this.targetTransform.GetComponentInParent<WorldMap_PC_Controller>();

            if (oPC != null)
            {
                if (oAttackerPC != null)
                    UI_Combo.instance.AddCombo(oAttackerPC.objectID);

                if (this.isCatapult == false)
                {
                    if (oAttackerPC != null)
                        oAttackerPC.ObjectHit(false);
                }
                else
                {
                    // Catapult hits on a PC apply the packet values through BaseHit without
                    // needing an attacker PC.
                    oPC.BaseHit(this.unitData.transform, this.damageType, this.damage, this.hp, this.actionType, this.destPos, lstElementDamage);
                }
            }
        }
        else if (this.curTargetType == (int)eWorldMapTarget.MONSTER)
        {
            var oMonsgter = this.targetTransform.GetComponent<WorldMap_Monster_Controller>();
            if (oMonsgter == null)
                oMonsgter = this.targetTransform.GetComponentInParent<WorldMap_Monster_Controller>();

            if (oMonsgter != null && oAttackerPC != null)
            {
                // Unlike the PC branch, monster hits need both controllers before either the combo
                // or the damage is applied.
                UI_Combo.instance.AddCombo(oAttackerPC.objectID);
                if (this.isCatapult == false)
                {
                    oAttackerPC.ObjectHit(false);
                }
                else
                {
                    oMonsgter.Hit(this.unitData.transform, oAttackerPC.objectID, this.damageType, this.damage, (uint)this.hp, 1, this.lstElementDamage, true);
                }
            }
        }
    }

    public void SetTurretAttack(MMO.CSPACKET_SKILLSTRUCK _turretAttack, uint _attackerID)
    {
        this.life_time = 0f;
        this.accumulateTime = 0f;

        this.isCatapult = true;
        this.hit = false;
        // The destination is flattened onto the ground plane.
        Vector3 oTargetPos = new Vector3(_turretAttack.newPos.x, 0f, _turretAttack.newPos.z);

        // If the target ID's type is unknown, the target fields keep the values from the last
        // Release, while isCatapult and hit are already set.
        this.SetTargetInfo(_turretAttack.objectID, (int)_turretAttack.hp, (int)_turretAttack.damageType, _turretAttack.damage, (int)_turretAttack.actionType, oTargetPos, _turretAttack.lstElementDamage);

        if (this.targetTransform != null)
        {
            // The direction is computed once and flattened, so the shot does not home afterwards.
            this.catapultDirection = (this.targetTransform.position - this.transform.position).normalized;
            this.catapultDirection.y = 0f;
        }
        else
        {
            this.catapultDirection = this.transform.forward;
        }
    }

    /// <summary>
    /// Forwards the strike to the attacker's TargetStrike, using the attacker's current monster
    /// target. No target is set here, so unless SetTargetInfo ran earlier, trigger hits are ignored
    /// and the arrow flies until existTime. unitData must be set beforehand.
    /// </summary>
    public void SetTurretAttack(MMO.Receive_SkillStrike _strike)
    {
        this.life_time = 0f;
        this.accumulateTime = 0f;
        this.isCatapult = true; 

        var oAttackerPC = this.unitData.GetComponent<WorldMap_PC_Controller>();
        if (oAttackerPC != null)
            oAttackerPC.TargetStrike(new WorldMap_MonsterManager.WorldMap_HitInfo(_strike, (int)eWorldMapTarget.MONSTER, WorldMap_FieldManager.instance.GetTargetObjectID(oAttackerPC.GetTargetMonster())));
    }
}
