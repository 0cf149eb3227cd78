/*
 * Request under SELL_SECRET_BOOK listing the IDs of the books to sell.
 */
using System.Collections.Generic;

public class REQ_SELL_SECRET_BOOK : REQ_BASE
{
    public REQ_SELL_SECRET_BOOK()
    {
        cmd = WebCmd.SELL_SECRET_BOOK;
    }
    public List<long> SellIDs { get; set; }
}
