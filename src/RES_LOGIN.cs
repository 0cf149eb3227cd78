/*
 * Login response carrying the user's index, ID and nickname, a platform list, status, attendance
 * values, a first-login flag, a login reward item and chat server details.
 */
using System.Collections.Generic;

public class RES_LOGIN : RES_BASE
{
    public RES_LOGIN()
    {

    }

    public long userIDX { get; set; }
	public string userId;
    public List<string> platformList { get; set; }
    public int  status;

    public string nickName;

    public int contAttend { get; set; }
    public int attendType { get; set; }
    public int normalAttend { get; set; }
    public bool firstLogin { get; set; }
    public BaseItem loginReward { get; set; }
    public ChatServerInfo infoChatServer;
}
