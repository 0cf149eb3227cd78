/// <summary>
/// Request with no payload that only sets the SECRET_BOOK_INFO command.
/// </summary>
[System.Serializable]
public class REQ_SECRET_BOOK_INFO : REQ_BASE
{
    public REQ_SECRET_BOOK_INFO()
    {
        cmd = WebCmd.SECRET_BOOK_INFO;
    }
}
