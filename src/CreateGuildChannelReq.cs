/// <summary>
/// Guild channel creation request carrying a name and a user cap.
/// </summary>
public class CreateGuildChannelReq
{
    public string name;
    public int maxUserCount;
}
