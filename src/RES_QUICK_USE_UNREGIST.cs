/// <summary>
/// Quick-use removal request carrying only a short type; the response returns that type with an
/// unregistered item ID and type, all starting at zero.
/// </summary>
public class REQ_QUICK_USE_UNREGIST : REQ_BASE
{
	public REQ_QUICK_USE_UNREGIST()
	{
		cmd = WebCmd.QUICK_USE_UNREGIST;
		this.QuickUseType = 0;
	}	
	public short QuickUseType { get; set; }
}

public class RES_QUICK_USE_UNREGIST : RES_BASE
{
		public short QuickUseType;
	public RES_QUICK_USE_UNREGIST()
	{
		this.QuickUseType = 0;
		UnregistItemID = 0;
		UnregistItemType = 0;
	}
		
		public int UnregistItemID { get; set; }
		public int UnregistItemType { get; set; }
}
