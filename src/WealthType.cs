/// <summary>
/// Wealth kinds keyed by explicit eight-digit int IDs, with None as zero. Because every value is
/// set by hand, reordering members changes nothing, but editing a number changes which member a
/// stored or received code maps to.
/// </summary>
public enum WealthType : int
{
	None = 0,
	GatchaTicket = 34001001,
	Gold = 50000001,
	Crystal = 50000002,
	AP = 50000003,
	SkillPoint = 50000004,
	DayChallenge = 50000005,
	EXP = 50000006,
	StatPoint = 50000007,
	GuildPoint = 50000008,
	GuildEXP = 50000009,
	Cash = 50000010,
	Mileage = 50000011,
	PKGold = 50000012,
	MinePoint = 50000013,
	PKPoint = 50000019,
	guild_gold = 50000051,
	guild_seal = 50000052,
	guild_Contribution = 50000053,
	StoryTicket = 56001001,
	DayDungeonTicket = 56002001,
	InfiniteTicket = 56003001,
	EliteDungeonTicket = 56004001,
	HeroCombatTicket = 56005001,
	MemorialStone = 60000001
}
