/*
 * Pairs a request naming a post box type and the post IDs to delete with a response that returns a
 * list of post IDs.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class REQ_DELETE_POST : REQ_BASE
{
	public REQ_DELETE_POST()
	{
		cmd = WebCmd.REQUEST_DELETE_POST;
	}

	public PostBoxType BoxType { get; set; }
	public List<long> PostIDs { get; set; }
}

[Serializable]
public class RES_DELETE_POST : RES_BASE
{
	public RES_DELETE_POST()
	{
	}

	public List<long> PostIDs { get; set; }
}
