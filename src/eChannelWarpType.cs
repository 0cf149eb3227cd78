/// <summary>
/// Kind of a region warp (Receive_RegionWarp.warptype): 3 is the move into the party's channel.
/// </summary>
public enum eChannelWarpType
{
	PARTYCHANNEL_WARP = 3,
}
