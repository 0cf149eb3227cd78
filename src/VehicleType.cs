/// <summary>
/// Five vehicle kinds spaced by 1000 from 1000, so the default zero has no member.
/// </summary>
public enum VehicleType : int
{
	HORSE = 1000,
	WOLF = 2000,
	TIGER = 3000,
	FOX = 4000,
	KIRIN = 5000
}
