/// <summary>
/// Quick-use registration request with an item ID and a short quick-use type, both zeroed; the
/// response reports registered and unregistered item IDs and types.
/// </summary>
public class REQ_QUICK_USE_REGIST : REQ_BASE
{
	public REQ_QUICK_USE_REGIST()
	{
		cmd = WebCmd.QUICK_USE_REGIST;
		this.QuickUseType = 0;
		RegistItemID = 0;
	}

	public int RegistItemID { get; set; }
	public short QuickUseType { get; set; }
}

public class RES_QUICK_USE_REGIST : RES_BASE
{
		/// <summary>
		/// Declared as a public field, unlike the other members, which are properties.
		/// </summary>
		public short QuickUseType;
	  public RES_QUICK_USE_REGIST()
	  {
			this.QuickUseType = 0;
		RegistItemID = 0;
		RegistItemType = 0;
		UnregistItemID = 0;
			UnregistItemType = 0;
	  }
		
		public int RegistItemID { get; set; }
		public int RegistItemType { get; set; }

		public int UnregistItemID { get; set; }
		public int UnregistItemType { get; set; }
}
