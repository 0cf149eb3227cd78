/// <summary>
/// Event keys of the common reward and web view popups: the main key (passed without a cast, so an
/// int constant), the open/close sub keys and the state index of their handlers. They are the keys
/// their senders use: EventType.TOOLTIP and the UI_Common.CommonEvent ids (CommonMethod's
/// CreateEventOpenWebView, CreateEventOpenQuestReward ...).
/// </summary>
public static class ManagedObject
{
    public static class eEventObjectManage
    {
        public const int COMMON_UI = EventManager.EventType.TOOLTIP;
    }

    public enum eEvnet_COMMON_UI
    {
        POPUP_REWARD_OPEN = (int)UI_Common.CommonEvent.OpenPopup_Reward,
        POPUP_REWARD_CLOSE = (int)UI_Common.CommonEvent.ClosePopup_Reward,
        POPUP_QUEST_REWARD_OPEN = (int)UI_Common.CommonEvent.OpenQuestReward,
        POPUP_QUEST_REWARD_CLOSE = (int)UI_Common.CommonEvent.CloseQuestReward,
        POPUP_QUEST_REWARD_SIMPLE_OPEN = (int)UI_Common.CommonEvent.OpenQuestReward_Simple,
        POPUP_QUEST_REWARD_SIMPLE_CLOSE = (int)UI_Common.CommonEvent.CloseQuestReward_Simple,
        POPUP_WEB_VIEW_OPEN = (int)UI_Common.CommonEvent.OpenPopupWebView,
        POPUP_WEB_VIEW_CLOSE = (int)UI_Common.CommonEvent.ClosePopupWebView,
    }

    public enum eEventFunc
    {
        Staic = 0,
    }
}
