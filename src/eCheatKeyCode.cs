/// <summary>
/// Guild war cheat keys sent with CM_GUILD_WAR_CHEATKEY (a test aid): NTS_BATTLE moves the war
/// from maintenance to battle, SET_END_TIME ends the battle.
/// </summary>
public enum eCheatKeyCode
{
	NTS_BATTLE = 1,
	SET_END_TIME = 2,
}
