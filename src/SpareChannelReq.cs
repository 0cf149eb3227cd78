/// <summary>
/// Request that carries a single channel count.
/// </summary>
public class SpareChannelReq
{
    public int count;
}
