/// <summary>
/// Gauge refilled by a max-HP change (WorldMap_PlayerManager.HpChange_Max): 0 HP, 1 the recharge
/// shield.
/// </summary>
public enum E_HPTYPE
{
	HP = 0,
	MP = 1,
}
