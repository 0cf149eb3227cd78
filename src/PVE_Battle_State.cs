/// <summary>
/// Battle outcome state; PLAY (0) is the default before any result.
/// </summary>
public enum PVE_Battle_State
{
	PLAY = 0,
	WIN = 1,
	DRAW = 2,
	LOSE = 3
}
