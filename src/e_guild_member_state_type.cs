/// <summary>
/// Guild war state of a guild member (isDefence): 1 placed on defence.
/// </summary>
public enum e_guild_member_state_type
{
	DEFENSE = 1,
}
