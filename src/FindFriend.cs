/// <summary>
/// Nickname search request; the response returns that player's nickname, leader, character level
/// and an IsApply short.
/// </summary>
public class REQ_FIND_FRIEND : REQ_BASE
{
	public REQ_FIND_FRIEND()
	{
		cmd = WebCmd.REQUEST_FIND_FRIEND;
	}

    public string Nickname { get; set; }
}

public class RES_FIND_FRIEND : RES_BASE
{
	public RES_FIND_FRIEND()
	{

	}

    public string Nickname { get; set; }
    public int Leader { get; set; }
    public int CharacterLv { get; set; }
    public short IsApply { get; set; }
}
