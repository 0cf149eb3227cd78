/// <summary>
/// Close kinds handed to SupportManager.CloseUI (an int). CLOSE_BARNOLY 0 closes the popup and runs
/// the close event it registered.
/// </summary>
public static class POPUP_CLOSE_TYPE
{
    public const int CLOSE_BARNOLY = 0;
}
