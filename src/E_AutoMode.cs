/// <summary>
/// Two auto modes; HUNTING is zero and is therefore the default.
/// </summary>
public enum E_AutoMode
{
	HUNTING = 0,
	COLLECT = 1,
}
