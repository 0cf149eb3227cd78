/// <summary>
/// Status ids a rune table row can carry (statusID), numbered as StateAttribute: the rune cool
/// time, duration, heal and heal-over-time values, and the archer's catapult buff marker.
/// </summary>
public enum eBaseRuneIDType
{
	CooltimePercent = (int)StateAttribute.RUNE_COOL_TIME,
	ON_ADDDURATION_TIME = (int)StateAttribute.RUNE_DURATION_TIME,
	ON_AUTOHEAL = (int)StateAttribute.RUNE_HEAL_VALUE,
	ON_DOT_AUTOHEAL = (int)StateAttribute.RUNE_DOT_HEAL_VALUE,
	ON_ARCHER_CATAPALT_BUFF = (int)StateAttribute.EXPLOSION_ARROW_MARKER2,
}
