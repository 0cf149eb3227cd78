/// <summary>
/// Three entry states numbered zero to two, AllClear being the default.
/// </summary>
public enum TowerOfOrdealEnterState : int
{
	AllClear,
	Enable,
	Disable
}
