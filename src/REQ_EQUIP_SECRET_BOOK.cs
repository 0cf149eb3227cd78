/// <summary>
/// Request tagged with the EQUIP_SECRET_BOOK command, carrying a skill ID and a book ID.
/// </summary>
[System.Serializable]
public class REQ_EQUIP_SECRET_BOOK : REQ_BASE
{
    public REQ_EQUIP_SECRET_BOOK()
    {
        cmd = WebCmd.EQUIP_SECRET_BOOK;
    }

    public int SkillID { get; set; }
    public long BookID { get; set; }
}
