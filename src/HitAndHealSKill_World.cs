/*
 * Moves a blast object across the world map and plays its explosion effect and sound, without
 * dealing damage or healing. Activate records the caster and skill id, and SetData seeds the start
 * position and direction. Each Update checks the blast timer first and then moves. Once movetime
 * seconds have passed, it fetches the blast effect at the current position, releases its own
 * effect and picks a sound by skill id.
 */
using UnityEngine;


/// <summary>
/// 일단 단일씬과 월드맵 분리해서 짬
/// </summary>
public class HitAndHealSKill_World : SkillObject
{
    public int hitCount;
    public EffectType _blasteffecttpye; // 폭발 이펙트 타입
    public EffectType _myeffecttpye; // 내 이펙트 타입

    protected int skillId;
    protected Vector3 moveForward;
    public float movetime;
    protected float hitTime;
    protected Vector3 expos;

    protected override void Awake()
    {
        // 월드맵이 아닐 경우에는 꺼줌
        if (!GlobalUtil.GetCheckWorldmap())
        {
            // Outside the world map the component stays disabled, so Update never runs. base.Awake
            // is skipped as well, which leaves sphereCol unset.
            enabled = false;
            return;
        }

        base.Awake();
    }


    public override void Activate(WorldMap_UnitData data)
    {
        base.Activate(data);
        // Targets from an earlier pooled use are dropped, although this world-map version never
        // adds any because its trigger handlers are empty.
        lst_targets.Clear();

        hitTime = 0f;
        skillId = data.currentUseSkillID;
        unitData = data;
    }

    public override void SetData(Vector3 forward)
    {
        moveForward = forward;
        // expos has to be seeded from the spawn position here. Move writes it back to
        // transform.position every frame, so without this call the object would jump to a stale or
        // zero position.
        expos = transform.position;
    }

    protected override void Update()
    {
        UpdateHit();
        Move();
    }

    protected override void Move()
    {
        Vector3 move = moveForward;
        move *= Time.deltaTime * moveSpeed;
        move.y = 0f;
        // Movement is flattened to the XZ plane. For example, forward (0, 0.5, 1), moveSpeed 4 and
        // deltaTime 0.02 give a step of (0, 0, 0.08).
        expos += move;
        transform.position = expos;
    }

    public override void OnTriggerEnter(Collider col)
    {

    }

    public override void OnTriggerExit(Collider col)
    {

    }

    protected virtual void UpdateHit()
    {
        hitTime += Time.deltaTime;
        if (hitTime >= movetime)
        {
            hitTime = 0f;

            EffectManager.instance.Fetch(_blasteffecttpye, transform.position, Quaternion.identity); // 폭발 이펙트
            EffectManager.instance.Release(_myeffecttpye, gameObject);

            switch (skillId)
            {
                // 3515 and 3520 share the third blast sound, and any other id plays no blast
                // sound.
                case 3513:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_1));
                    break;
                case 3514:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_2));
                    break;
                case 3515:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_3));
                    break;
                case 3520:
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SORERCER_JUDGMENT_BLASET_3));
                    break;
                default:
                    break;
            }
        }
    }
}
