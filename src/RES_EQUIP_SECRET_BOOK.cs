/*
 * Response holding a character status and a book list, with the list created empty rather than
 * left null.
 */
using System.Collections.Generic;
[System.Serializable]
public class RES_EQUIP_SECRET_BOOK : RES_BASE
{
    public RES_EQUIP_SECRET_BOOK()
    {
        BookList = new List<SecretBook>();
    }
    public CharacterStatus Character { get; set; }
    public List<SecretBook> BookList { get; set; }
}
