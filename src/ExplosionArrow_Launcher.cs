/*
 * Waits a short delay after Fire, then spawns one explosion arrow at its own position and
 * rotation. It fires every enabled SkillObject on that arrow with a grade derived from the skill
 * id, then disarms itself. Fire sets the lifetime to the particle duration and the delay to 0.45
 * s.
 */
using UnityEngine;

public class ExplosionArrow_Launcher : ArcherProjectile
{
    private float _attacktime = 0.9f;
    public ExplosionArrow_Launcher()
    {
        
    }
    protected override void Update()
    {
        base.Update();
        if ((_attacktime -= Time.deltaTime) <= 0)
        {
            // The last two digits of the skill id map onto grades 1 to 3 in cycles of three: 05
            // gives 5 - 3 = 2, 09 gives 9 - 6 = 3, and 00 gives 0.
            int skill_grade = this.table_data_skill_info.reference_id % 100;
            int multi_num = ((skill_grade - 1) / 3) * 3;

            skill_grade = skill_grade - multi_num;

            if (null == unitData)
                return;

            Vector3 dir = unitData.transform.forward;

            TableDataBaseInfoSkillEffect table_data = TableManager.instance.tableDataInfoSkillEffect.GetData(this.table_data_skill_info.prefabs[1]);
            string[] splits = table_data.prefab_path.Split('/');

            if (splits.Length <= 0)
                return;
            
            GameObject obj = null; ;

            Quaternion _quat;
            _quat = new Quaternion();
            // A zero-degree turn is the identity, so the arrow takes this launcher's rotation.
            _quat = transform.rotation * Quaternion.AngleAxis(0, Vector3.up);

            obj = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_EXPLOSION_ARROW, transform.position, _quat, false);
                
            if (obj != null)
            {
                SkillObject[] objects = obj.GetComponents<SkillObject>();
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i] != null && objects[i].enabled == true)
                    {
                        objects[i].Activate(this.unitData);
                        objects[i].SetData(this.transform.forward);
                        objects[i].SetSkillInfo(this.table_data_skill_info.reference_id);
                        
                        objects[i].Fire(skill_grade);
                        
                        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_READY));
                    }
                }
            }
            // A very large delay stops further launches during this object's life; the early
            // return on a missing owner skips this, so the check repeats on the next frame.
            _attacktime = 10000f;
        }
    }
    public override void Fire(int _skill_grade = 0)
    {
        this.aliveTime = GlobalUtil.GetParticleSystemDuration(gameObject);
        _attacktime = 0.45f;
    }
}
