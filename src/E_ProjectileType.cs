/// <summary>
/// Projectile kind of a skill (TableDataSkillInfo.TypeProjectile); 0 is a melee skill without a
/// projectile, as UnitData and WorldMap_UnitData read it.
/// </summary>
public enum E_ProjectileType
{
    PROJECTILE_NONE = 0,
}
