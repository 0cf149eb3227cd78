/// <summary>
/// Response with the updated character status and the gold, crystal and cash balances.
/// </summary>
[System.Serializable]
public class RES_INVEN_EXPAND_SIZE : RES_BASE
{
    public RES_INVEN_EXPAND_SIZE()
    {
    }

    public CharacterStatus Character { get; set; }
    public long Gold { get; set; }
    public long Crystal { get; set; }
    public long Cash { get; set; }
}
