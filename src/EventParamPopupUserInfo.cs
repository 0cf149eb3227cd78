using UnityEngine;
using System.Collections.Generic;
using UICommonEvent;

/// <summary>
/// Profile popup data; equip_items starts as an empty list, so it is never null unless reassigned.
/// </summary>
public class EventParamPopupUserInfo : EventManager.EventParam
{
    public OnClickConfirm onConfirmMethod;
    public string nick_name;
    public int char_id; // 캐릭터 아이디
    public int char_level; // 캐릭터 레벨
    public float char_power; // 캐릭터 전투력
    public bool isGuildMember; // 길드원인가 아닌가
    public string guild_name; // 길드명
    public int grade_in_guild; // int to getlocaltxt
    public string guild_mark;
    public List<BaseEquipItem> equip_items = new List<BaseEquipItem>();
}
