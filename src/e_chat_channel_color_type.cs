/// <summary>
/// Chat color kinds as raw message types: the connect notice has the number of
/// e_chatting_type.CHATTING_SYSTEM_CONNECT.
/// </summary>
public enum e_chat_channel_color_type
{
	CHAT_CONNECT_MESSAGE = 8,
}
