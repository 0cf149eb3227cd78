namespace MMO
{
    /// <summary>
    /// Main keys of the events raised from server packets. GUILD_SERVER is the key the guild
    /// donation answer (SM_GUILD_DONATION) is raised under: FSMState.TradeGuildFields.
    /// </summary>
    public enum GLOBAL_EVENT
    {
        GUILD_SERVER = (int)global::FSMState.TradeGuildFields,
    }

    /// <summary>
    /// Sub keys under GLOBAL_EVENT.GUILD_SERVER; GUILD_DONATION is GuildFieldEvent.GUILD_DONATION,
    /// the sub key WorldMap_FieldManager raises the donation answer with.
    /// </summary>
    public enum MINOR50_EVENT
    {
        GUILD_DONATION = (int)global::GuildFieldEvent.GUILD_DONATION,
    }
}
