/// <summary>
/// Guild war events. eGuildWarEvents holds main keys: BossStageUnitDeath is raised (sub key
/// EventManager.eEventTriggerType.DeathMonster, the dead unit as param) when a unit of the guild
/// war boss stage dies. The number is above those of EventManager.Keys.cs.
/// </summary>
public class GuildWarManager
{
    public enum eGuildWarEvents
    {
        BossStageUnitDeath = 909,
    }
}
