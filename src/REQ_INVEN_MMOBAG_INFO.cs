/// <summary>
/// Request under INVEN_MMOBAG_INFO carrying a leader character value.
/// </summary>
public class REQ_INVEN_MMOBAG_INFO : REQ_BASE
{
    public REQ_INVEN_MMOBAG_INFO()
    {
        cmd = WebCmd.INVEN_MMOBAG_INFO;
    }

    public int LeaderCharacter { get; set; }
}
