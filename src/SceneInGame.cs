/// <summary>
/// Event handles of the in-game scene for EventManager.CreateEventRegister: the event group
/// (eEventCreateHandle) and the event in it (eEventExcuteHandle). ShowBossStatg reaches the
/// in-game UI's monster HP bar (UI_InGameSwtichMonsterInfo).
/// </summary>
public class SceneInGame
{
	public enum eEventCreateHandle
	{
		ShowBossStatg = EventManager.eGameEvent.GE_IN_GAME_UI,
	}

	public enum eEventExcuteHandle
	{
		ShowBossStatg = InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR,
	}
}
