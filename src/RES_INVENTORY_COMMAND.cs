/*
 * Response to an inventory command returning the affected characters, equipment and cost items,
 * the gold and crystal balances, a slot number and the slot contents. The constructor creates all
 * four lists empty.
 */
using System.Collections.Generic;
using System;
[System.Serializable]
public class RES_INVENTORY_COMMAND : RES_BASE
{
    public List<CharacterStatus> Characters;
    public List<BaseEquipItem> Equipments;
    public List<BaseItem> CostItems;

    public RES_INVENTORY_COMMAND()
    {
        Characters = new List<CharacterStatus>();
        Equipments = new List<BaseEquipItem>();
        CostItems = new List<BaseItem>();
        slotInfo = new List<BaseEquipItem>(); 
    }

    public long Gold { get; set; }
    public long Crystal { get; set; }
    public int slotNum { get; set; }
    public List<BaseEquipItem> slotInfo { get; set; }
}
