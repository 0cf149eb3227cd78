/// <summary>
/// Two pool object modes; Immediate is zero and so is the default.
/// </summary>
public enum PoolObjectType
{
	Immediate = 0,
	Fast = 1
}
