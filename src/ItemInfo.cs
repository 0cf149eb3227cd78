/// <summary>
/// Exposes two mutable public static strings, "inapp" and "auto", as item type values.
/// </summary>
public static class ItemInfo
{
    public static string inapp_type = "inapp";
    public static string auto_type = "auto";
}
