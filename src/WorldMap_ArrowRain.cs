/*
 * Drives the world-map arrow rain: after Fire, it sends two strikes through the owner's arrow-rain
 * packet call, one 0.2 s and one 1.0 s after firing, with a grade-specific sound on the second.
 * Awake removes the component off the world map and picks one of three per-grade update methods
 * from arrow_rain_grade. Update calls that method every frame after the base update.
 */
using UnityEngine;

public class WorldMap_ArrowRain : ArcherProjectile
{
    private float first_attack_time = 0.2f;   // 단계1 공격
    private float second_attack_time = 1.0f;  // 단계2 공격

    private float attack_time;
    private int attack_count;

    /// <summary>
    /// This is read once in Awake, so changing it later does not switch the update method.
    /// </summary>
    public WorldMap_ArrowRain.ArrowRainGrade arrow_rain_grade;
    private delegate void delegate_no_re_no_ar(); ////Del_Update

    public enum ArrowRainGrade
    {
        arrow_rain_1st,
        arrow_rain_2nd,
        arrow_rain_3th,
    }

    WorldMap_ArrowRain.delegate_no_re_no_ar Del_Update;

    protected override void Awake()
    {
        base.Awake();

        if (GlobalUtil.GetCheckWorldmap() == false)
        {
            // Off the world map, the component is destroyed and the method returns before
            // Del_Update is assigned.
            GameObject.Destroy(this);
            return;
        }


        //스킬 타입에 따라 업데이트를 따로 관리
        switch (arrow_rain_grade)
        {
            case WorldMap_ArrowRain.ArrowRainGrade.arrow_rain_1st:
                Del_Update = Update_1st;
                break;

            case WorldMap_ArrowRain.ArrowRainGrade.arrow_rain_2nd:
                Del_Update = Update_2nd;
                break;

            case WorldMap_ArrowRain.ArrowRainGrade.arrow_rain_3th:
                Del_Update = Update_3th;
                break;
        }

    }

    protected override void Update()
    {
        base.Update();

        //스킬 타입에 따른 Update 처리 호출
        Del_Update();
    }

    public override void Fire(int _skill_grade = 0)
    {
        if (table_data_skill_level_up != null && sphereCol != null)
        {
            // The hit sphere radius follows the level-up range when both the table row and the
            // collider exist.
            sphereCol.radius = table_data_skill_level_up.range;
        }

        // 첫번째 공격 준비
        attack_time = 0;
        aliveTime = 2.0f;
        attack_count = 0;

        base.Fire(0);

        if (SoundManager.instance != null)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_DROP));
    }

    //스킬 단계별로 데미지 보내는 업데이트,  공격 타격 실행까지의 딜레이를 처리 시킨다.
    private void Update_1st()
    {
        // 첫번째 때림
        attack_time += Time.deltaTime;
        // attack_count gates each strike: 0 allows the first at 0.2 s, 1 allows the second at 1.0
        // s, and after two nothing more fires; the else keeps both from landing in one frame.
        if (attack_time >= first_attack_time && attack_count == 0)
        {
            Attack(false);
        }

        // 두번째 때림
        else if (attack_time >= second_attack_time && attack_count == 1)
        {
            Attack(true);

            // Only the second strike plays a sound, and the three update methods differ only in
            // which sound that is.
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_1ST));
        }
    }

    private void Update_2nd()
    {
        // 첫번째 때림
        attack_time += Time.deltaTime;
        if (attack_time >= first_attack_time && attack_count == 0)
        {
            Attack(false);
        }

        // 두번째 때림
        else if (attack_time >= second_attack_time && attack_count == 1)
        {
            Attack(true);

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_2ND));
        }
    }

    private void Update_3th()
    {
        // 첫번째 때림
        attack_time += Time.deltaTime;
        if (attack_time >= first_attack_time && attack_count == 0)
        {
            Attack(false);
        }

        // 두번째 때림
        else if (attack_time >= second_attack_time && attack_count == 1)
        {
            Attack(true);

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ARROWRAIN_3RD));
        }
    }

    //타격 보내는 지점
    private void Attack(bool isknock)
    {
        
        unitData.currentUseSkillID = table_data_skill_info.reference_id;

        // WorldMap은 서버로 패킷을 아려 처리하기 때문에 따로 패킷을 보내는 작업을 해줘야 한다.
        WorldMap_PC_Controller wmPcMgr = unitData.GetComponent<WorldMap_PC_Controller>();
        if (wmPcMgr != null)
        {
            // The packet is sent only when the owner has a world-map player controller, but the
            // strike is counted either way.
            wmPcMgr.pcState.allSkill.SkillArrowRainSecondPacket();
        }

        attack_count++;
    }    
}
