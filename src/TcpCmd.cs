/// <summary>
/// TCP command codes, with Unknown as zero and most requests paired with an acknowledgement on the
/// next value. ServerBegin at 100 splits the first block (1 to 20) from the second (101 to 122),
/// and MAX at 123 sits one past the last command. So a new command must go below MAX, and MAX must
/// be raised to match.
/// </summary>
public enum TcpCmd : int
{
	Unknown,
	PacketError = 1,
	ChannelChatReq = 2,
	ChannelChatAck = 3,
	ChannelJoinReq = 4,
	ChannelJoinAck = 5,
	ChannelLeaveReq = 6,
	ChannelLeaveAck = 7,
	NetworkLobbyReq = 8,
	NetworkLobbyAck = 9,
	NetworkLobbyJoinReq = 10,
	NetworkLobbyJoinAck = 11,
	NetworkLobbyLeaveReq = 12,
	NetworkLobbyLeaveAck = 13,
	NetworkRoomJoinReq = 14,
	NetworkRoomJoinAck = 15,
	NetworkRoomReq = 16,
	NetworkRoomAck = 17,
	NetworkRoomLeaveReq = 18,
	NetworkRoomLeaveAck = 19,
	NoticeNotifyMsg = 20,
	ServerBegin = 100,
	GetSpareChatRoomReq = 101,
	GetSpareChatRoomAck = 102,
	ReserveTokenReq = 103,
	ReserveTokenAck = 104,
	VerifyChatRoomReq = 105,
	VerifyChatRoomAck = 106,
	ChatReq = 107,
	ChatNfy = 108,
	Notify = 109,
	VerifyGuildChatRoomReq = 110,
	VerifyGuildChatRoomAck = 111,
	GuildChatReq = 112,
	GuildChatNfy = 113,
	GuildNotify = 114,
	GetSpareNetworkLobbyReq = 115,
	GetSpareNetworkLobbyAck = 116,
	VerifyNLNetworkReq = 117,
	VerifyNLNetworkAck = 118,
	NetworkLobbyCmdReq = 119,
	NetworkLobbyCmdRes = 120,
	JoinNetworkLobbyAck = 121,
	PingPong = 122,
	MAX = 123
}
