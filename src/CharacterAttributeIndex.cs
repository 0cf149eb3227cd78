/// <summary>
/// Attribute table keys of the race attack attributes, numbered as ELEMENT (the taoist race is
/// ELEMENT's ASCETUC).
/// </summary>
public enum CharacterAttributeIndex
{
	HUMAN_ATTACK = (int)ELEMENT.HUMAN_ATTACK,
	DRAGON_ATTACK = (int)ELEMENT.DRAGON_ATTACK,
	DEMON_ATTACK = (int)ELEMENT.DEMON_ATTACK,
	TAOIST_ATTACK = (int)ELEMENT.ASCETUC_ATTACK,
}
