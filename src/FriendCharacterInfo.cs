/*
 * Request for a friend's character by nickname and leader id; the response holds a single
 * string-keyed character status pair.
 */
using System.Collections.Generic;

public class REQ_FRIEND_CHARACTER_INFO : REQ_BASE
{
	public REQ_FRIEND_CHARACTER_INFO()
	{
		cmd = WebCmd.FRIEND_CHARACTER_INFO;
	}

    public string Nickname { get; set; }
    public int Leader { get; set; }
}

public class RES_FRIEND_CHARACTER_INFO : RES_BASE
{
	public RES_FRIEND_CHARACTER_INFO()
	{
        // A default KeyValuePair has a null string Key, so the pair reads as unset until the
        // response fills it.
        SubCharacter = new KeyValuePair<string, CharacterStatus>();
	}

    public KeyValuePair<string, CharacterStatus> SubCharacter { get; set; }
}
