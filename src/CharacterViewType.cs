/// <summary>
/// Character view modes; None is zero, followed by the user and vehicle info modes.
/// </summary>
public enum CharacterViewType
{
	None = 0,
	UserInfo = 1,
	VehicleInfo = 2,
}
