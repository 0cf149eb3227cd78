using UnityEngine;

/// <summary>
/// World map variant. OnEnter and OnExit are empty, so it adds and removes no status. It only
/// counts down life_time and releases its effect.
/// </summary>
public class CommonBuff_World : SkillObject
{
    private float life_time;
    private float adjust_time;

    // 항상 남아 있는 스킬 타입
    public bool is_keep = false;

    /// <summary>
    /// 이 스킬을 사용하여 plaplay 이펙트를 플레이 할 시.
    /// 이펙트들 이름이 "plaplay~" 이런 식이라 해당 이펙트만 공용으로 사용하므로 만들때 prefab명 맨 앞부분 추가필요
    /// ex) plaplay_Load_Start, plaplay_Aura01
    /// </summary>
    public EffectType _myeffecttype = EffectType.NONE;

    protected override void Awake()
    {
        base.Awake();

        // This class runs only on the world map. It removes itself elsewhere, the mirror of
        // CommonBuff.
        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            Destroy(this);
            return;
        }
    }   // func : Awake

    protected override void Update()
    {
        life_time -= Time.deltaTime;
        adjust_time -= Time.deltaTime;

        if (life_time <= 0f)
        {
            if (_myeffecttype != EffectType.NONE)
            {
                // 이펙트 종료하기
                EffectManager.instance.Release(_myeffecttype, gameObject);
            }
        }
    }   // func : Update

    public override void OnEnter(GameObject object_)
    {
    }   // func : OnEnter

    public override void OnExit(GameObject object_)
    {
    }   // func : OnExit

    public override void SetSkillInfo(int skill_id_)
    {
        base.SetSkillInfo(skill_id_);


        if (table_data_skill_level_up != null)
        {
            // Here life_time always comes from the table minus 0.1 s, whatever is_keep says.
            life_time = table_data_skill_level_up.status_lifeTime - 0.1f;
            
            adjust_time = 0.5f;

            SetCommonSkillData(table_data_skill_level_up.range, string.Empty);
        }
    }   // func : SetSkillInfo
}   // class : CommonBuff_World
