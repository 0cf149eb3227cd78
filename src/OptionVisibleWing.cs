/// <summary>
/// Wing visibility option (GameOption.visibleWing): 0 none, 1 only the local player's own wing
/// (the option screen's "mine"), 2 all.
/// </summary>
public enum OptionVisibleWing
{
    None = 0,
    InParty = 1,
}
