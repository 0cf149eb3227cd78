/// <summary>
/// Five length units, three metric then two imperial, numbered from zero.
/// </summary>
public enum Units
{
	Millimeter,
	Centimeter,
	Meter,
	Inch,
	Foot
}
