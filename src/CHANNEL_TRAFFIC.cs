/// <summary>
/// Four traffic levels numbered 0 to 3, with MAX equal to their count.
/// </summary>
public enum CHANNEL_TRAFFIC
{
	LEVEL1 = 0,
	LEVEL2 = 1,
	LEVEL3 = 2,
	LEVEL4 = 3,
	MAX = 4,
}
