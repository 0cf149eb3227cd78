/// <summary>
/// Guide (red dot) notices. eTYPE holds the sub keys raised under the notice main keys; the
/// collection book takes NoticeManager's Current_CollectionBook.
/// </summary>
public class GuideManager
{
    public enum eTYPE
    {
        COLLECTION_BOOK = (int)NoticeManager.eNoticeEvent.Current_CollectionBook,
    }
}
