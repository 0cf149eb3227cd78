/// <summary>
/// Channel creation request: starting key, how many channels, and per-channel user cap.
/// </summary>
public class CreateChannelReq
{
    public int keyBegin;
    public int count;
    public int maxUserCount;
}
