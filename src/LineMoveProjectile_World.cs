/*
 * Moves a world-map skill projectile whose hits are resolved through WorldMap_FieldManager instead
 * of physics triggers, which are empty here. Fire sets a 3-second lifetime and builds a hit info
 * from the owner's last Receive_SkillStrike packet. Update moves the projectile, builds that hit
 * info later if it is still missing, and passes it to ProjectileHits each frame, keeping the
 * result. Destroy clears the field manager's hits, resets the shared state and releases the object
 * to EffectManager.
 */
using MMO;
using UnityEngine;

public class LineMoveProjectile_World : LineMoveSkill
{
    private WorldMap_PC_Controller controller = null;
    
    private WorldMap_MonsterManager.WorldMap_HitInfo _hitInfo = null;

    /// <summary>
    /// Set when the strike packet has no hit entries; Update then skips hit processing until
    /// Destroy clears it.
    /// </summary>
    private bool pass;

    #region virtual

    protected override void Awake()
    {
        if (GlobalUtil.GetCheckWorldmap() == false)
            enabled = false;
    }

    protected override void Update()
    {
        Move();

        curTime += Time.deltaTime;

        // Expiry is checked after moving, so the projectile still moves on its last frame before
        // Destroy.
        if (curTime >= aliveTime)
        {
            Destroy();
            return;
        }

        // 모든 투사체 효과에서 작동하도록
        if (pass == true)
            return;
        
        // Retries each frame while the owner, its controller or a strike packet is not yet
        // available.
        if (_hitInfo == null)
        {
            if ( unitData == null )
                return;
            
            if (controller == null)
            {
                controller = unitData.GetComponent<WorldMap_PC_Controller>();
                    
                if (controller == null)
                {
                    LogMgr.LogWarning(LogEnum.Default,
                        "Return Not Found WorldMap_PC_Controller");
                    return;
                }
            }
            
            Receive_SkillStrike lastStrikePacket = controller.pcState.allSkill.GetSkillStrikePacket() as Receive_SkillStrike;
            
            if (lastStrikePacket == null)
                return;
            
            if (lastStrikePacket.lst_info.Count > 0) {
                _hitInfo = new WorldMap_MonsterManager.WorldMap_HitInfo(
                    lastStrikePacket,
                    1,
                    WorldMap_FieldManager.instance.GetTargetObjectID(controller.GetTargetMonster()) 
                );
            } else {
                pass = true;
            }
        }

        // The returned hit info replaces the stored one. A null result makes the block above
        // rebuild it from the latest packet on the next frame.
        _hitInfo = WorldMap_FieldManager.instance.ProjectileHits(transform, _hitInfo);
    }
    
    
    public override void Fire(int _skill_grade = 0)
    {
        // Lifetime is reset here, so it always comes from Fire rather than from any earlier value.
        aliveTime = 3;
        curTime = 0;

        if (unitData == null) {
            return;
        }

        if (controller == null)
        {
            controller = unitData.GetComponent<WorldMap_PC_Controller>();
                
            if (controller == null)
            {
                return;
            }
        }

        Receive_SkillStrike lastStrikePacket = controller.pcState.allSkill.GetSkillStrikePacket() as Receive_SkillStrike;

        if (lastStrikePacket != null)
        {
            if (lastStrikePacket.lst_info.Count > 0) {
                _hitInfo = new WorldMap_MonsterManager.WorldMap_HitInfo(
                    lastStrikePacket,
                    1,
                    WorldMap_FieldManager.instance.GetTargetObjectID(controller.GetTargetMonster()) 
                );
            } else {
                pass = true;
            }
        }

    }
    
    
    protected override void Destroy()
    {
        if (_hitInfo != null)
        {
            // 투사체를 비우는 메서드
            WorldMap_FieldManager.instance.ClearProjectileHits(transform, _hitInfo);
            _hitInfo = null;
        }

        // Clearing controller and pass makes a later Fire on this instance look the controller up
        // again and resume hit processing.
        controller = null;
        pass = false;

        EffectManager.instance.Release(effectType, this.gameObject);
    }
    public override void OnTriggerEnter(Collider col) { }

    public override void OnTriggerExit(Collider col) { }

    #endregion
}
