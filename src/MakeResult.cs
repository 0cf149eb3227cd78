/// <summary>
/// Result of one made item (the result bytes of the make item answer): 0 fail, 1 success, 2 great
/// success, as PlayMakeResultSound plays them.
/// </summary>
public enum MakeResult : byte
{
    MAKEITEM_FAIL = 0,
    MAKEITEM_SUCCESS = 1,
    MAKEITEM_BIGSUCCESS = 2,
}
