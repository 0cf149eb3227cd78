/*
 * Request that carries only the channel id to look up.
 */
using MMO;

public class FindChannelReq
{
    public int channelID;
}
