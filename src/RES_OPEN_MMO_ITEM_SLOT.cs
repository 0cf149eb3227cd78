/*
 * Response with the slot count, an open-time timestamp and the crystal balance.
 */
using System;

[System.Serializable]
public class RES_OPEN_MMO_ITEM_SLOT : RES_BASE
{
    public RES_OPEN_MMO_ITEM_SLOT()
    { }

    public int SlotCnt { get; set; }
    public DateTime UseOpenTime { get; set; }
    public long Crystal { get; set; }
}
