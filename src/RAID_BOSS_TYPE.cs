/// <summary>
/// TableDataWorld_BossRaid.dungeon_type: 1 the raid boss of the seal stone (sign board opens at
/// once, no time limit), 2 the event raid boss (timed, asks the server for the portal raid info).
/// </summary>
public enum RAID_BOSS_TYPE
{
    RAID_BOSS = 1,
    EVENT_RAID_BOSS = 2,
}
