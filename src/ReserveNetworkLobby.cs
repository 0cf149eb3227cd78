/// <summary>
/// Value that pairs a user id and a nickname with a lobby number.
/// </summary>
public struct ReserveNetworkLobby
{
	public string userID;

	public string nickName;

	public int NetworkLobbyNum;
}
