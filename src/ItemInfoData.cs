/*
 * Initialize reads a base-character row by index and takes its baseWeaponIndex as itemIndex; an
 * unknown index changes nothing.
 */
using UnityEngine;
public class ItemInfoData : StatusInfo
{
    public int itemIndex { get; private set; }
    public int itemLevel { get; private set; }

	public ItemInfoData() : base() { }

	public void Initialize(int index, int level)
	{
		var info = TableManager.instance.tableBaseCharacter.GetData(index);
		if (info == null) return;

        itemIndex = info.baseWeaponIndex;
        itemLevel = level;
	}
}
