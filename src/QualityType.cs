/// <summary>
/// Quality tiers ascending from NONE (0) to LEGENDARY (4).
/// </summary>
public enum QualityType
{
	NONE = 0,
	WELLMADE = 1,
	MASTER = 2,
	VIRTUOSO = 3,
	LEGENDARY = 4
}
