/// <summary>
/// Character data names shared by the screens.
/// </summary>
public class CharacterData
{
	/// <summary>
	/// Playable characters by character id (as E_CHARACTER).
	/// </summary>
	public enum CharacterID
	{
		WARRIOR_MALE = (int)E_CHARACTER.LONG_SWARD,
		ARCHER_FEMALE = (int)E_CHARACTER.BOW,
		MAGE_FEMALE = (int)E_CHARACTER.SORCERER,
		THEIFKNIGHT_MALE = (int)E_CHARACTER.SHINMU,
	}
}
