/// <summary>
/// Request to apply for friendship with a nickname, with an IsApply flag; the response adds no
/// fields.
/// </summary>
public class REQ_APPLY_FRIEND : REQ_BASE
{
	public REQ_APPLY_FRIEND()
	{
		cmd = WebCmd.REQUEST_APPLY_FRIEND;
	}

    public bool IsApply { get; set; }
    public string Nickname { get; set; }
}

public class RES_APPLY_FRIEND : RES_BASE
{
	public RES_APPLY_FRIEND()
	{

	}
}
