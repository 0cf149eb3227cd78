/// <summary>
/// Log category codes numbered 1 to 20 with no zero member, so default(LogEnum), which is 0, names
/// no category.
/// </summary>
public enum LogEnum
{
	Default = 1,
	PakcetProcessResult = 2,
	AssetBundleManager = 3,
	SetStoreItem = 4,
	GuildStrength = 5,
	GuildLobby = 6,
	GuildWar = 7,
	Purchase = 8,
	MMOPacket = 9,
	PacketEncoder = 10,
	Profiling = 11,
	TowerOfOrdeal = 12,
	UILogs = 13,
	SendReceive = 14,
	KeepAliveCheck = 15,
	QuickSDK = 16,
	Build = 17,
	SelviMexSDK = 18,
	DranetecSdk = 19,
	SMSdk = 20
}
