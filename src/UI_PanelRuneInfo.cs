/*
 * Toggles this game object's visibility in response to UI events for the hero rune skill info.
 * Awake caches the UIPanel and the LabelSkillName label, logging and returning early if either is
 * missing. Start then registers one open and one close handler with EventManager, each simply
 * setting the object active or inactive.
 */
using UnityEngine;

public class UI_PanelRuneInfo : MonoBehaviour
{
    UIPanel panel;

    UILabel skill_name;

    private void Awake()
    {
        panel = GetComponent<UIPanel>();
        if (panel == null)
        {
            LogMgr.Log(LogEnum.Default, "panel is null in UI_PanelRuneInfo");
            return;
        }

        skill_name = transform.Find("LabelSkillName").GetComponent<UILabel>();
        if (skill_name == null)
        {
            LogMgr.Log(LogEnum.Default, "skill_name is null in UI_PanelRuneInfo");
            return;
        }
    }

    // Use this for initialization
    private void Start()
    {
        EventManager.EventObject eventobject = EventManager.instance.CreateEventObject(EventManager.EVENT_TYPE.UI, (int)EventManager.UI_EVENT_ID.HERO_PANEL_OPEN_RUNE_SKILLINFO, this.gameObject);
        // Handlers are keyed by UI_HeroInfoManager.instance's hash code, so that instance must
        // already exist when Start runs, or this call throws.
        eventobject.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventOpenPanel);

        eventobject = EventManager.instance.CreateEventObject(EventManager.EVENT_TYPE.UI, (int)EventManager.UI_EVENT_ID.HERO_PANEL_CLOSE_RUNE_SKILLINFO, this.gameObject);
        eventobject.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventClosePanel);
    }

    private void EventOpenPanel(EventManager.EventParam event_param_ = null)
    {
        this.gameObject.SetActive(true);
    }

    private void EventClosePanel(EventManager.EventParam event_param_ = null)
    {
        this.gameObject.SetActive(false);
    }
}
