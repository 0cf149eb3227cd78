/*
 * Nickname registration request with a name and character ID; the response returns a success flag
 * plus character and team lists, both starting empty.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class REQ_REGIST_NICK : REQ_BASE
{
	public REQ_REGIST_NICK ()
	{
		cmd = WebCmd.REGIST_NICK;
	}

	public string NickName;
	public int CharacterID;	
}

[Serializable]
public class RES_REGIST_NICK : RES_BASE
{
	public RES_REGIST_NICK ()
	{
		charaters = new List<CharacterStatus> ();
		team = new List<CharacterStatus> ();
	}
	public List<CharacterStatus> charaters;	
	public List<CharacterStatus> team;

	public bool isSuccess;
}
