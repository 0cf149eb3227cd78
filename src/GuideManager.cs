/// <summary>
/// Guide (red dot) notices. eTYPE holds the sub keys raised under the notice main keys; the
/// collection book takes the number of NoticeType.COLLECTION_BOOK.
/// </summary>
public class GuideManager
{
    public enum eTYPE
    {
        COLLECTION_BOOK = (int)NoticeType.COLLECTION_BOOK,
    }
}
