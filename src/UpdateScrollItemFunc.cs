/*
 * Callback signature that takes a CommonClass.ItemInfo and a UI_ItemObjectSlot and returns
 * nothing.
 */
using static CommonClass;

public delegate void UpdateScrollItemFunc(CommonClass.ItemInfo data, UI_ItemObjectSlot slot);
