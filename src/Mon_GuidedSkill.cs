/*
 * A homing monster projectile that moves toward a chosen target each frame and deals its hit only
 * when it touches that exact target. MonSkill_Target must supply the target and attacker before
 * Update runs, since Update reads the target's position without a check. On contact the hit is
 * credited to the attacker and an optional blast effect plays. Then the object deactivates itself.
 */
using UnityEngine;

public class Mon_GuidedSkill : SkillObject
{
    protected GameObject attacker = null;
    private float accumulateTime = 0f;	// 누적 시간

    public EffectType _blasteffect = EffectType.NONE;

    protected bool turretAttack = false;
	protected int skillId;

    private float life_time = 0; /// 스킬 생존 시간

    protected override void Awake()
    {
        base.Awake();
    }

    protected virtual void Start()
    {

    }

    void OnEnable()
    {
        if (sphereCol == null)
            sphereCol = GetComponent<SphereCollider>();
        if (sphereCol != null)
            sphereCol.enabled = true;

        // Enabling the object restarts its lifetime count from zero.
        life_time = 0;
    }

    void OnDisable()
    {
        lst_targets.Clear();
        if (sphereCol == null)
            sphereCol = GetComponent<SphereCollider>();
        if (sphereCol != null)
            sphereCol.enabled = false;
    }

    public override void Activate(UnitData data)
    {
        base.Activate(data);

        skillId = data.currentUseSkillID;

        sphereCol = GetComponent<SphereCollider>();
        if(sphereCol != null)
        {
            sphereCol.enabled = true;
            sphereCol.isTrigger = true;
        }
    }

    // 타겟 설정.
    public override void MonSkill_Target(Transform _target, Transform _attacker)
    {
        target_transform = _target;
        attacker = _attacker.gameObject;
    }

    protected override void Update()
    {
        float deltatime = Time.deltaTime;

        life_time += deltatime;
        Vector3 targetPos = target_transform.position;

        /// 타겟 무릎 위치를 목표로.
        targetPos.y += 0.5f;
        // The direction points at the raised point, while LookAt faces the target's pivot. Because
        // the direction is normalised, the speed is moveSpeed units per second at any distance.
        Vector3 direction = targetPos - transform.position;

        transform.LookAt(target_transform);

        transform.position += direction.normalized * deltatime * moveSpeed;
    }

    public override void OnTriggerEnter(Collider col)
    {
        // Overlaps with anything other than the chosen target's own transform are ignored,
        // including other units.
        if (col.transform != target_transform)
            return;

        // Hit_Data names the stored attacker as the source, not this projectile.
        Hit_Data hitData = new Hit_Data(unitData, attacker, skillId);

        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));

        if (col.transform.name == "BodyCollider")
            SkillHitSend(col.transform.parent, hitData);
        else
            SkillHitSend(col.transform, hitData);

        // 폭탄은 맞으면 이펙트 재생
        if (_blasteffect != EffectType.NONE)
            EffectManager.instance.Fetch(_blasteffect, transform.position, Quaternion.identity);

        // Deactivating triggers OnDisable, which clears lst_targets and turns the collider off.
        Release();
    }

    protected void Release()
    {
        gameObject.SetActive(false);
    }
}
