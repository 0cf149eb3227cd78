/*
 * Shows which of three application modes a guild uses. Awake caches the clicked sprite of each
 * checkbox, Start subscribes to the guild data-acquired event for the info popup, and the handler
 * lights the sprite that matches the state it receives.
 */
using UnityEngine;

public class UI_GuildAllicationType : MonoBehaviour
{
    private UISprite sprite_check;
    private UISprite sprite_free;
    private UISprite sprite_stop;

    private void Awake()
    {
        sprite_check = transform.Find("CheckboxNeedApprove/SpriteClicked").GetComponent<UISprite>();
        sprite_free = transform.Find("CheckboxFreeApplication/SpriteClicked").GetComponent<UISprite>();
        sprite_stop = transform.Find("CheckboxStopApprove/SpriteClicked").GetComponent<UISprite>();
    }

    // Use this for initialization
    private void Start()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildState.GuildInfoPopup, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_Const.eGuildDataState.Acquired, EventSetType);
    }

    private void EventSetType(EventManager.EventParam event_param_)
    {
        // The event parameter is cast directly to ApplyState. Each sprite is active only when the
        // state equals its own value, so a value other than CHECK, FREE or STOP hides all three.
        var state = (ApplyState)event_param_.param;

        sprite_check.gameObject.SetActive(state == ApplyState.CHECK);
        sprite_free.gameObject.SetActive(state == ApplyState.FREE);
        sprite_stop.gameObject.SetActive(state == ApplyState.STOP);
    }
}
