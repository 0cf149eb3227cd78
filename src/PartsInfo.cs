/*
 * Serializable value that describes one equipment part and its prefab name.
 */
using System;

[Serializable]
public struct PartsInfo
{
	public int item_id;

	public int partsType;

	public ePARTS_EQUIP_TYPE equipType;

	public string prefabName;
}
