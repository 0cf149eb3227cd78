/// <summary>
/// Ticket kinds with explicit large codes; NONE (0) is the default.
/// </summary>
public enum SingleTicketType
{
	NONE = 0,
	StoryTicket = 56001001,
	DayDungeonTicket = 56002001,
	InfiniteTicket = 56003001,
	EliteDungeonTicket = 56004001,
	HeroCombatTicket = 56005001
}
