/*
 * Request under INVENTORY_COMMAND in which the ItemCmd selects the action, and the target ID,
 * source IDs, character, slot and value fields supply its arguments.
 */
using System.Collections.Generic;

public class REQ_INVENTORY_COMMAND : REQ_BASE
{
    public ItemCmd ICmd;
    public long TargetID;
    public List<long> SourceID;
    public int CharacterID;
    public int SlotNum;
    public int Value;

    public REQ_INVENTORY_COMMAND()
    {
        cmd = WebCmd.INVENTORY_COMMAND;
    }
}
