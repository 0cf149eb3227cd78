/// <summary>
/// A channel id paired with the maximum number of users allowed.
/// </summary>
public class CreateChannel
{
    public int id;
    public int maxUserCount;
}
