/*
 * Response with the gold balance, a price item and the book list, which starts empty.
 */
using System.Collections.Generic;
using System;
[System.Serializable]
public class RES_SELL_SECRET_BOOK : RES_BASE
{
    public RES_SELL_SECRET_BOOK()
    {
        BookItems = new List<SecretBook>();
    }

    public long Gold { get; set; }
    public BaseItem Price { get; set; }
    public List<SecretBook> BookItems { get; set; }
}
