/// <summary>
/// Event keys of the storage screen.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EventTable
{
    public static class ID
    {
        /// <summary>
        /// Slot clicks use 203 for the inventory and 280 for storage, apart from the receive block
        /// below.
        /// </summary>
        public const int INVENTORY_SLOT_CLICK = 203;
        public const int POPUP_STATE_CHANGE_POPUPAREANAME = 252;
        /// <summary>
        /// The RECV_ keys run from 253 to 262 without gaps, in name order, one for each keep, take,
        /// consume or slot-buy result, and 252 just before them is the popup state key.
        /// </summary>
        public const int RECV_EQUIP_KEEP = 253;
        public const int RECV_EQUIP_TAKE = 254;
        public const int RECV_GOLD_KEEP = 255;
        public const int RECV_GOLD_TAKE = 256;
        public const int RECV_ITEM_CONSUME = 257;
        public const int RECV_ITEM_KEEP = 258;
        public const int RECV_ITEM_TAKE = 259;
        public const int RECV_SKILLBOOK_KEEP = 260;
        public const int RECV_SKILLBOOK_TAKE = 261;
        public const int RECV_SLOT_BUY = 262;
        public const int STORAGE_SLOT_CLICK = 280;
        public const int UPDATE_INVEN_SIZE = 366;
        public const int UPDATE_INVENTORY_SUCCESS = 367;
    }
}
