/*
 * Read post request naming a long post ID; the response declares no fields of its own.
 */
using System;
using LitJson;

public class REQ_READ_POST : REQ_BASE
{
	public REQ_READ_POST()
	{
		cmd = WebCmd.REQUEST_READ_POST;
	}

	public long PostID { get; set; }
}

[Serializable]
public class RES_READ_POST : RES_BASE
{
	public RES_READ_POST()
	{
	}
}
