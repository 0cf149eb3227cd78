/// <summary>
/// Challenge setup steps, with COMMON (0) first, then character selection and then positioning.
/// </summary>
public enum PvE_ChallengeReadyState
{
	COMMON = 0,
	SELECT_CONTROLL_CHARACTER = 1,
	SET_BATTLE_POSITION = 2
}
