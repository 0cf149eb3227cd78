/*
 * Response with an item map keyed by long and the next box open time. ItemList stays null until it
 * is set.
 */
using System.Collections.Generic;
using System;
[System.Serializable]
public class RES_INVEN_MMOBAG_INFO : RES_BASE
{
    public RES_INVEN_MMOBAG_INFO()
    {
    }

    public Dictionary<long, int> ItemList { get; set; }
    public DateTime NextBoxOpenTime { get; set; }
}
