/*
 * Holds a gacha inventory's size, its previous open time, its item ids and its bead bytes. Because
 * this is a struct, copies share the same list and array.
 */
using System.Collections.Generic;
using UnityEngine;

public struct GachaInventoryInfo {
	public int						inventorySize;
	public long						preOpenTime;
	public List<uint>				lstItem;
	public byte[]					lstBead;
	/// <summary>
	/// Starts with an empty item list and five zeroed bead bytes.
	/// </summary>
	public GachaInventoryInfo(int _size, long _time) {
		inventorySize 					= _size;
		preOpenTime 					= _time;
		lstItem 						= new List<uint>();
		lstBead 						= new byte[5];
	}

	/// <summary>
	/// Stores the given list and array references as they are, with no copy.
	/// </summary>
	public GachaInventoryInfo(int _size, long _time, List<uint> _lstItem, byte[] _lstBead) {
		inventorySize 					= _size;
		preOpenTime 					= _time;
		lstItem 						= _lstItem;
		lstBead 						= _lstBead;
	}
}
