/// <summary>
/// Post kinds 0 to 4, with Normal as the zero default.
/// </summary>
public enum PostType
{
	Normal = 0,
	SendMessage = 1,
	ReceiveMessage = 2,
	RewardItem = 3,
	GachaItem = 4
}
