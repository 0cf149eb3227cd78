/// <summary>
/// Keys of the game tables. MAINCATEGORYTYPE holds ids of the UI main category table
/// (TableDataUIMainCategory, whose unlockLevel gates the content): 10 is the journal/collection
/// entry as UI_PopupEtcItemInfo reads it, 13 making, 104 riding; market and title take the
/// ids between.
/// </summary>
public static class TABLE_DataType
{
    public enum MAINCATEGORYTYPE
    {
        COLLECTIONBOOK = 10,
        MARKET = 11,
        NICKTITLE = 12,
    }
}
