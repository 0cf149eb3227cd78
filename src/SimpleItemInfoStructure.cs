/// <summary>
/// Simple item info of the store. eTabType.Type_Store is the store's state index for the
/// package notice and goods panel handlers: UI_StoreManager.StoreState.Store (0), the state that is
/// always on while the store is open.
/// </summary>
public class SimpleItemInfoStructure
{
    public enum eTabType
    {
        Type_Store = 0,
    }
}
