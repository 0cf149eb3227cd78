/*
 * Session record for a logged-in account: identifiers, status, access key, world, nickname, game
 * database index and token time. The constructor sets strings to empty rather than null and
 * tokenDate to DateTime.MinValue. A fresh session therefore gives callers empty text instead of
 * null.
 */
using System;
using MMO;

[System.Serializable]
public class SessionEntity
{
    public SessionEntity()
    {
        accountIdx                      = 0;
		accountStatus					= string.Empty;
		tokenId							= 0;
		accessKey						= string.Empty;
		worldIdx						= 0;
		nickname						= string.Empty;
		gamedbIdx						= 0;
		tokenDate					    = DateTime.MinValue;
	}
    
	public long   accountIdx	{    get;  set;  }
	public string accountStatus	{    get;  set;  }
	public long   tokenId		{    get;  set;  }
	public string accessKey		{    get;  set;  }
	public int    worldIdx		{    get;  set;  }
	public string nickname		{    get;  set;  }
	public short  gamedbIdx		{    get;  set;  }
	public DateTime tokenDate	{    get;  set;  }

	~SessionEntity()
    {
		accountIdx		= 0;
		accountStatus	= string.Empty;
		tokenId			= 0;
		accessKey		= string.Empty;
		worldIdx		= 0;
		nickname		= string.Empty;
		gamedbIdx		= 0;
		tokenDate		= DateTime.MinValue;
	}
}
