/*
 * Holds a list of ChannelInfo entries, created empty rather than null.
 */
using MMO;
using System.Collections.Generic;

public class ChatPlayerCount
{
    public List<ChannelInfo> channels = new List<ChannelInfo>();
}
