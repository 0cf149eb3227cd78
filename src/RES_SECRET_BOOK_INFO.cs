/*
 * Response listing secret books, with BookInfo created empty rather than left null.
 */
using System.Collections.Generic;
using System;
[System.Serializable]
public class RES_SECRET_BOOK_INFO : RES_BASE
{
    public RES_SECRET_BOOK_INFO()
    {
        BookInfo = new List<SecretBook>();
    }
    public List<SecretBook> BookInfo { get; set; }
}
