/*
 * Shows or hides a highlight sprite on a hero panel button in response to UI events, and raises a
 * panel-change event when clicked. Awake caches the "SpriteOn" child sprite. Start registers four
 * UI_RELATION listeners on this object: two turn the sprite on (TUTORIAL_UI_HERO, UI_HERO_UPGRADE)
 * and two turn it off (TUTORIAL_UPGRADE_UI_HERO, UI_HERO_CHANGE_PANEL_1). The handlers read the
 * cached sprite, so Awake must run before any of these events arrives.
 */
using UnityEngine;


public class UI_HeroPanelStatusBtn : MonoBehaviour {
    UISprite effect;
    // Use this for initialization
    void Awake() {        
        effect = transform.Find("SpriteOn").GetComponent<UISprite>();
    }

    void Start () {
        // Each registration passes the hash code of the UI_HeroInfoManager instance, so that
        // instance must already exist when Start runs.
        EventManager.EventObject e = EventManager.instance.CreateEventObject((int)EventManager.eEventType.UI_RELATION, (int)EventManager.eUIEvent.TUTORIAL_UI_HERO, this.gameObject);
        e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventOnEffect);

        e = EventManager.instance.CreateEventObject((int)EventManager.eEventType.UI_RELATION, (int)EventManager.eUIEvent.UI_HERO_UPGRADE, this.gameObject);
        e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventOnEffect);

        e = EventManager.instance.CreateEventObject((int)EventManager.eEventType.UI_RELATION, (int)EventManager.eUIEvent.TUTORIAL_UPGRADE_UI_HERO, this.gameObject);
        e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventOffEffect);

        e = EventManager.instance.CreateEventObject((int)EventManager.eEventType.UI_RELATION, (int)EventManager.eUIEvent.UI_HERO_CHANGE_PANEL_1, this.gameObject);
        e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventOffEffect);
    }

    // Update is called once per frame
    void Update () {

    }

    public void CreateEventOnClick() {
        // The event goes out with no dissemination and carries a parameter object whose payload is
        // null.
        EventManager.Event e = EventManager.instance.CreateEvent((int)EventManager.eEventType.UI_RELATION, (int)EventManager.eUIEvent.UI_HERO_CHANGE_PANEL_2, EventManager.eEventDisseminate.None);
        e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        e.event_param.param = null;
        EventManager.instance.RegisterEvent(e);
    }

    public void EventOnEffect(EventManager.EventParam event_param_) {
        if (null == effect) {
            LogMgr.Log(LogEnum.Default, "fail to create effect in UI_HeroPanelStatusBtn !!!");
            return;
        }
        effect.gameObject.SetActive(true);
    }
    public void EventOffEffect(EventManager.EventParam event_param_) {

        if (null == effect) {
            LogMgr.Log(LogEnum.Default, "fail to create effect in UI_HeroPanelStatusBtn !!!");
            return;
        }
        effect.gameObject.SetActive(false);

    }


}
