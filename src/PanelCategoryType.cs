/// <summary>
/// Event keys named PanelCategoryType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum PanelCategoryType
{
    Smithy = 13,
}
