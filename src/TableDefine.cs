/// <summary>
/// Fixed keys of the tables. MAKEITEM holds the first key of Normal_MakeItem rows (passed to
/// TableParserTwokey.GetData without a cast, so an int constant); the plain make item rows use
/// 0, as the other callers pass.
/// </summary>
public static class TableDefine
{
    public static class MAKEITEM
    {
        public const int NONE = 0;
    }
}
