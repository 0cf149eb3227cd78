/// <summary>
/// Request with no payload that only sets the OPEN_MMO_ITEM_SLOT command.
/// </summary>
[System.Serializable]
public class REQ_OPEN_MMO_ITEM_SLOT : REQ_BASE
{
    public REQ_OPEN_MMO_ITEM_SLOT()
    {
        cmd = WebCmd.OPEN_MMO_ITEM_SLOT;
    }
}
