/// <summary>
/// Post box kinds 0 to 5; RewardItem (3) and GachaItem (4) share their values with PostType.
/// </summary>
public enum PostBoxType
{
	Normal = 0,
	ReceivePostBox = 1,
	SendPostBox = 2,
	RewardItem = 3,
	GachaItem = 4,
	PurchaseItem = 5
}
