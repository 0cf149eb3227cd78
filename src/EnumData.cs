/// <summary>
/// Rows of the system client command table named by the market: whether the seller name column
/// is shown (first parameter 1).
/// </summary>
public enum EnumData
{
	SYSTEM_CLIENT_COMMAND_AUCTION_SELLER_NAME = 4,
}
