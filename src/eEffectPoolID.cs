/// <summary>
/// Skill effect pool passed to UnitData.FetchPrefab (the skill manager's init type): 1 the
/// player's normal pool, as the other player states pass it. FetchPrefab takes an int, so these
/// are int constants.
/// </summary>
public static class eEffectPoolID
{
	public const int NORMAL = 1;
}
