/// <summary>
/// Event keys of the common reward and web view popups: the main key (passed without a cast, so an
/// int constant), the open/close sub keys and the state index of their handlers. The main key takes
/// a number no key of EventManager.Keys.cs uses.
/// </summary>
public static class ManagedObject
{
    public static class eEventObjectManage
    {
        public const int COMMON_UI = 900;
    }

    public enum eEvnet_COMMON_UI
    {
        POPUP_REWARD_OPEN = 1,
        POPUP_REWARD_CLOSE,
        POPUP_QUEST_REWARD_OPEN,
        POPUP_QUEST_REWARD_CLOSE,
        POPUP_QUEST_REWARD_SIMPLE_OPEN,
        POPUP_QUEST_REWARD_SIMPLE_CLOSE,
        POPUP_WEB_VIEW_OPEN,
        POPUP_WEB_VIEW_CLOSE,
    }

    public enum eEventFunc
    {
        Staic = 0,
    }
}
