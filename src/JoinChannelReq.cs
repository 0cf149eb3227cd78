/*
 * Join request that carries only the target channel id.
 */
using MMO;

public class JoinChannelReq
{
    public int channelID;
}
