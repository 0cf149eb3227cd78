/*
 * Inventory response holding characters, equipment, cost items, secret books, a list of long IDs,
 * and a map from int keys to equipment lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class RES_INVENTORY_INFO : RES_BASE
{
    /// <summary>
    /// Every collection is created empty here, so a fresh instance never exposes a null list or
    /// dictionary.
    /// </summary>
    public RES_INVENTORY_INFO()
    {
        charaters = new List<CharacterStatus>();
        SlotInfos = new Dictionary<int, List<BaseEquipItem>>();
		equipments = new List<BaseEquipItem> ();
		newItemList = new List <long> ();
		costItems = new List<BaseItem> ();
		bookItems = new List<SecretBook> ();
    }

	public List<BaseEquipItem> equipments;
	public List<long> newItemList;

	public List<BaseItem> costItems;
	public List<SecretBook> bookItems;
    public List<CharacterStatus> charaters { get; set; }
    public Dictionary<int, List<BaseEquipItem>> SlotInfos { get; set; }
}
