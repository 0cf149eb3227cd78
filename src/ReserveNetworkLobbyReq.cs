/// <summary>
/// Lobby reservation: user id, nickname, lobby id and character string.
/// </summary>
public class ReserveNetworkLobbyReq
{
    public string userID;
    public string nickName;
    public int networkLobbyID;
	public string character;
}
