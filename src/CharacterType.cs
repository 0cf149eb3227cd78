/// <summary>
/// Playable characters by character id (as E_CHARACTER), under the names the item id conversion
/// uses: bow female, sorcerer (taoist) female, and the two male characters.
/// </summary>
public enum CharacterType
{
	KUNG_MALE = (int)E_CHARACTER.LONG_SWARD,
	AMSALJA_MALE = (int)E_CHARACTER.Macho,
	KUNG_FEMALE = (int)E_CHARACTER.BOW,
	DOSA_FEMALE = (int)E_CHARACTER.SORCERER,
}
