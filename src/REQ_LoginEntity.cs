/*
 * Login request payload: the constructor selects WebCmd.LOGIN through the base cmd setter, which
 * also fills cmdString, and every string field starts empty rather than null. Platform identity,
 * invite, alarm, push token, device, market and locale values are then set by the caller.
 */
using UnityEngine;
using System;
using NEW_PACKET;

[Serializable]
public class REQ_LoginEntity : REQ_BASEEntity
{
	public string platformType { get; set; }
	public string platformUserId { get; set; }
    public string platformAccessToken { get; set; }

    public short accountType { get; set; }
    public int inviteType { get; set; }
    public string inviteInfo { get; set; }
    public short smsAlarm { get; set; }
    public short pushAlarm { get; set; }
    public short pushTokenOs { get; set; }
    public string pushToken { get; set; }
    public string phoneIdx { get; set; }
    public short currMarket { get; set; }
    public short osType { get; set; }
    public short market { get; set; }
    public string country { get; set; }
    public string language { get; set; }
    public string timezone { get; set; }

    public REQ_LoginEntity()
    {
        // Assigning through the property, not mCmd, is what sets cmdString to "LOGIN" as well.
        cmd = WebCmd.LOGIN;
		// Strings start as string.Empty, so no string field is null after construction.
		platformType = string.Empty;
        platformUserId = string.Empty;
        platformAccessToken = string.Empty;

        // Numeric codes all start at 0 and must be set explicitly when a different value is meant.
        accountType = 0;
        inviteType = 0;
        inviteInfo = string.Empty;
        smsAlarm = 0;
        pushAlarm = 0;
        pushTokenOs = 0;
        pushToken = string.Empty;
        phoneIdx = string.Empty;
        currMarket = 0;
        osType = 0;
        market = 0;
        country = string.Empty;
        language = string.Empty;
        timezone = string.Empty;
    }

    ~REQ_LoginEntity()
    {
        cmd = WebCmd.LOGIN;
        platformType = string.Empty;
        platformUserId = string.Empty;
        platformAccessToken = string.Empty;

        accountType = 0;
        inviteType = 0;
        inviteInfo = string.Empty;
        smsAlarm = 0;
        pushAlarm = 0;
        pushTokenOs = 0;
        pushToken = string.Empty;
        phoneIdx = string.Empty;
        currMarket = 0;
        osType = 0;
        market = 0;
        country = string.Empty;
        language = string.Empty;
        timezone = string.Empty;
    }
}
