/// <summary>
/// Channel reservation request: user id, nickname and target channel id.
/// </summary>
public class ReserveReq
{
    public string userID;
    public string nickName;
    public int channelID;
}
