/*
 * Send post request with a nickname and a message; the response declares no fields.
 */
using System;

public class REQ_SEND_POST : REQ_BASE
{
	public REQ_SEND_POST()
	{
		cmd = WebCmd.REQUEST_SEND_POST;
	}

	public string NickName { get; set; }
	public string Message { get; set; }
}

[Serializable]
public class RES_SEND_POST : RES_BASE
{
	public RES_SEND_POST()
	{
	}
}
