/*
 * Pairs an item's unique id with its table id.
 */
using UnityEngine;

public class QuickEquipInfo {
	public long		unique_id;
	public int		table_id;

	public QuickEquipInfo(long _unique_id, int _table_id) {
		unique_id 	= _unique_id;
		table_id 	= _table_id;
	}
}
