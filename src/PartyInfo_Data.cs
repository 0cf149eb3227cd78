/*
 * Plain data holders for party state: the party's identity, each member's display and health
 * fields, a minimal crew entry, and a matching request. PartyInfo and PartyMemberInfo return to
 * zero or empty values through Reset, so one instance can be reused, and IsEmpty tests for exactly
 * those reset values.
 */
using UnityEngine;

public class PartyInfo
{
	public long partyID;
	public long partyMasterKey;

	public void Reset()
    {
		partyID = 0;
		partyMasterKey = 0;
	}

	public string Log()
	{
		return string.Format("partyID : {0}, partyMasterKey : {1}", partyID, partyMasterKey);
	}
}

public class PartyMemberInfo
{
    public long partyMemberKey;
    public int regionCode;
    public bool localPlayer;

    public uint objectID;
    public string nickName;
    public int charType;
    public int level;

    public bool host;
    public bool offline;

    public float HP;
    public float MaxHP;
    public PartyMemberInfo()
	{
        Reset();
	}

    public void Reset()
    {
        partyMemberKey = 0;
        regionCode = 0;
        localPlayer = false;

        objectID = 0;
        nickName = string.Empty;
        charType = 0;
        level = 0;

        host = false;
        offline = false;

        HP = 0;
        MaxHP = 0;
    }

    /// <summary>
    /// A member counts as empty only while key, nickname and level all still hold their Reset
    /// values, so setting any one of them makes it non-empty.
    /// </summary>
    public bool IsEmpty()
    {
        if (partyMemberKey == 0 && nickName == string.Empty && level == 0)
            return true;
        return false;
    }

    public void SetHP(float _HP, float _MaxHP)
    {
        HP = _HP;
        MaxHP = _MaxHP;
    }

    public string Log()
	{
        return string.Format("ObjectID : {0}, nickName : {1}, partyMemberKey : {2}", objectID, nickName, partyMemberKey);
    }
}

public class CrewInfo_Simple
{
	public uint objectID;
	public string nickName;
	public bool localPlayer;
	public CrewInfo_Simple()
	{
	}

	public string Log()
	{
		return string.Format("ObjectID : {0}, nickName : {1}", objectID, nickName);
	}
}

public class PartyInfo_Request
{
	public PARTY_REQUEST_CLASS job;
	public uint table_id;
    public string job_label;

	public bool isJoin;

	public PartyInfo_Request()
	{
		clear();
	}

	/// <summary>
	/// Returns job to NONE and isJoin to false, and looks the default label up by text key each
	/// time it runs, including from the constructor.
	/// </summary>
	public void clear()
	{
		job = PARTY_REQUEST_CLASS.NONE;
		job_label = CommonMethod.GetLocalText("IDS_MMO_Msg_Party_ReadyMatching");
		table_id = 0;
		isJoin = false;
	}
}
