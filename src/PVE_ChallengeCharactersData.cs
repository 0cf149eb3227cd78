/// <summary>
/// PvE challenge record for one character; char_skill is a reference, so copies of the struct share
/// one array.
/// </summary>
public struct PVE_ChallengeCharactersData
{
	public long char_guid;

	public int char_id;

	public int char_lv;

	public float char_power;

	public int[] char_skill;
}
