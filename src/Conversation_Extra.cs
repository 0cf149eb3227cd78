/// <summary>
/// Fixed numbers of the conversation tables: entries of a group are numbered from 1.
/// </summary>
public enum Conversation_Extra
{
	START_INDEX = 1,
}
