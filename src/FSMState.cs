using System.Text;
using UnityEngine;

/// <summary>
/// As a struct it is copied on assignment and when passed by value. Changing a field on a copy
/// leaves the original untouched, and a new instance starts with false and 0 in its bool and int
/// fields.
/// </summary>
public struct FindPathResult
{
    public bool bResult_TargetNPC;
    public DirectWarp direct_warp;
    public int region_code;
    public E_FIELDSCENE_SUBTYPE dest_sub_type;
}

public interface ITuple
{
    /// <summary>
    /// This is an overload that takes a StringBuilder, separate from object.ToString(). Callers
    /// must pass the builder to reach it.
    /// </summary>
    string ToString(System.Text.StringBuilder sb);
    int Size { get; }
}

/// <summary>
/// Event keys named FSMState by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum FSMState
{
    WorldField = EventManager.EventType.TOOLTIP,    // as WorldMapLobby raises the mail replies: (3, 210-214)
    Guild = 5,    // the guild screen's events (UI_GuildManager.GuildEvent), as WorldMapLobby raises the guild replies
    EventBoard = 27,    // the roulette's replies in the field: the key the lobby raises them under (27)
    Inventory = 21,    // the monster book's events (UI_CollectionBook), as WorldMapLobby raises them
    TradeAuction = 24,    // the market's events: EventManager.eEventType.EventType_World
    Make = EVENT_OBJECT.UI_NORMALMAKEITEM,    // as WorldMapLobby raises the make-item replies: (26, 130/132)
    PVP = 22,    // free battle's events (UI_Pvp), as WorldMapLobby raises its reward
    CostumeShop = 29,    // the costume shop's events, as WorldMapLobby raises them: (29, 181)
    Shop = 12,    // the store's events: EventManager.UIType.Store
    GuildexWar_Ready = 18,    // as WorldMapLobby raises SM_GUILD_WAR_INFO: (18, 0)
    GuildWar = 8,    // the guild war's events, as WorldMapLobby raises them: (8, 7/39)
    TradeGuildFields = 10,    // as WorldMapLobby raises the guild donation's answer: (10, 178)
}
