/// <summary>
/// A notice broadcast to players: its kind, whom it is for, and the message as JSON, which
/// TcpManager reads as the type registered for the kind.
/// ClientNetwork.Broadcast posts it; the server hands it on as Notify.data.
/// </summary>
public class NetBroadcast
{
    public NotifyType type;
    public NotifyTarget target;
    public string jsonMessage;
}

/// <summary>
/// A notice to one guild: the guild, which members it is for, the guild war state, and like
/// NetBroadcast a kind and a JSON message. GuildNotify.data carries it.
/// </summary>
public class GuildBroadcast
{
    public NotifyType type;
    public GuildNotifyTarget target;
    public string guildName;
    public GuildWarState guildState;
    public string jsonMessage;
}

public class Notify : TcpHeader
{
    public NetBroadcast data;

    public Notify()
        : base(TcpCmd.Notify)
    {
    }
}

public class GuildNotify : TcpHeader
{
    public GuildBroadcast data;

    public GuildNotify()
        : base(TcpCmd.GuildNotify)
    {
    }
}

public class ChatNfy : TcpHeader
{
    public string nickName;
    public string message;

    public ChatNfy()
        : base(TcpCmd.ChatNfy)
    {
    }
}
