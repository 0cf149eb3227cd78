/// <summary>
/// Three attribute kinds numbered 0 to 2; ELEMENT_ATT, at zero, is the default.
/// </summary>
public enum AttributeType
{
	ELEMENT_ATT = 0,
	RACE_ATT = 1,
	RACE_DEF = 2,
}
