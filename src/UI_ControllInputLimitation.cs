/*
 * Keeps a blocking overlay visible while any open requests are outstanding. Each open event raises
 * a counter and tints the SpriteBG sprite with the requested alpha, each close event lowers it,
 * and the object hides only when the count reaches zero. CreateEventCloseTooltip builds and
 * registers that same close event for other code to use.
 */
using UnityEngine;

public class UI_ControllInputLimitation : MonoBehaviour
{
    #region ?????? ??????

    UISprite sprite_bt;
    /// <summary>
    /// Count of open requests not yet matched by a close.
    /// </summary>
    int reference_count;

    #endregion

    #region ???Լ?

    #region Unity Function

    void Awake()
    {
        sprite_bt = transform.Find("SpriteBG").GetComponent<UISprite>();

    }

    // Use this for initialization
    void Start()
    {
        Initialize();
        RegisterEventObject();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region Button Event Function

    #endregion

    #region Custom Function

    void Initialize()
    {

    }

    void RegisterEventObject()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.OpenControllInputLimitation, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventOpenControllInputLimitation), true);

        event_object = EventManager.instance.CreateEventObject((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.CloseControllInputLimitation, this.gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(EventCloseControllInputLimitation), true);
    }

    /// <summary>
    /// Posts the close event this object listens for, carrying a plain EventParam with no payload.
    /// </summary>
    public void CreateEventCloseTooltip()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent((int)MapEvent.eEventGroup.UI, (int)EventNumber.UI.CloseControllInputLimitation, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(event_);
    }

    #region Event Function

    void EventOpenControllInputLimitation(EventManager.EventParam event_param_)
    {
        ++reference_count;
        if (sprite_bt)
        {
            // The param must box a float; it becomes the SpriteBG alpha, and the colour is forced
            // to white.
            sprite_bt.color = new Color(1, 1, 1, (float)event_param_.param);
        }
        gameObject.SetActive(true);
    }

    void EventCloseControllInputLimitation(EventManager.EventParam event_param_)
    {
        --reference_count;
        // Extra closes are clamped at zero, so after them a single open still needs only one close
        // to hide.
        if (reference_count < 0)
        {
            reference_count = 0;
        }

        // Example: two opens then one close leaves the count at 1 and the overlay shown; the
        // second close hides it.
        if (reference_count == 0)
        {
            gameObject.SetActive(false);
        }
    }

    #endregion

    #endregion
    #endregion
}
