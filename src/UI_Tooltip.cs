/*
 * Shows a short text message from a prefab that is loaded on first use, opened and closed through
 * UI_COMMON events registered in Awake. The normal open restarts fade tweens on the background and
 * frame. When the frame's fade finishes, it raises the close event so the tooltip hides itself.
 * The manual open sets fixed alpha values and disables both tweens, so the tooltip stays up until
 * a close event arrives. Both opens write the event parameter's string into the content label and
 * share the lazily created child.
 */
using UnityEngine;

public class UI_Tooltip : MonoBehaviour 
{
    /// <summary>
    /// The instance of the tooltip prefab: null until an open adds it, then reused by later opens.
    /// </summary>
    GameObject child;
    const string path = "Prefabs/CommonUI/Tooltip";

    NGUIContainer ui_container;
    const string LB_CONTENT = "LabelContent";
    const string TA_BG = "SpriteBG";
    const string TA_FRAME = "SpriteFrame";

    // Use this for initialization
	void Awake () 
    {
        // Components are fetched from this container with the name constants above.
        ui_container = new NGUIContainer(transform);
        // Registering in Awake means the handlers exist as soon as the object wakes, before any
        // Start runs.
        RegisterEventObject();
    }

    void RegisterEventObject()
    {
        EventManager.EventObject event_object;
        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TOOLTIP_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp, true);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TOOLTIP_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp, true);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TOOLTIP_MANUAL_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp_Manual, true);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TOOLTIP_MANUAL_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp_Manual, true);
    }
	
    public void CreateEventCloseTooltip()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TOOLTIP_CLOSE, EventManager.eEventDisseminate.None);
    }

    public void CreateEventCloseTooltip_Manual()
    {
        // Raises TOOLTIP_CLOSE, the same event as CreateEventCloseTooltip, which EventCloseTooltp
        // handles.
        EventManager.instance.CreateEventRegister((int)eEventType.EVENT_UI_COMMON, (int)UI_COMMON.TOOLTIP_CLOSE, EventManager.eEventDisseminate.None);
    }

    void EventOpenTooltp(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        // The prefab is added only once. If NGUITools.AddChild returns null, the tooltip
        // deactivates and the open stops.
        if (child == null)
        {
            Object obj = RENNOTIA.AssetBundleManager.instance.Load(path, false, false);
            if (obj != null)
            {
                child = NGUITools.AddChild(gameObject, obj as GameObject);
                if (child == null)
                {
                    gameObject.SetActive(false);
                    return;
                }

				// Clearing first leaves a single auto-close delegate on the frame fade. The hook
				// is added only when this method creates the child, so a child first created by
				// the manual open never gets it.
				ui_container.GetNGUI<TweenAlpha>(TA_FRAME).onFinished.Clear();
				ui_container.GetNGUI<TweenAlpha>(TA_FRAME).onFinished.Add(new EventDelegate(CreateEventCloseTooltip));
            }
        }

        // A param that is not a string leaves the label text null.
        ui_container.GetNGUI<UILabel>(LB_CONTENT).text = event_param_.param as string;

        // Enabling, rewinding and replaying restarts each fade from the beginning, even if a
        // previous fade was still running.
        ui_container.GetNGUI<TweenAlpha>(TA_BG).enabled = true;
        ui_container.GetNGUI<TweenAlpha>(TA_BG).ResetToBeginning();
        ui_container.GetNGUI<TweenAlpha>(TA_BG).PlayForward();
        
        ui_container.GetNGUI<TweenAlpha>(TA_FRAME).enabled = true;
        ui_container.GetNGUI<TweenAlpha>(TA_FRAME).ResetToBeginning();
        ui_container.GetNGUI<TweenAlpha>(TA_FRAME).PlayForward();

        if (SupportManager.instance != null)
            SupportManager.instance.FriendButtonOn();
    }

    void EventOpenTooltp_Manual(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        if (child == null)
        {
            Object obj = RENNOTIA.AssetBundleManager.instance.Load(path, false, false);
            if (obj != null)
            {
                child = NGUITools.AddChild(gameObject, obj as GameObject);
                if (child == null)
                {
                    gameObject.SetActive(false);
                    return;
                }

				// Clearing the finish callbacks keeps a child created here from closing itself.
				ui_container.GetNGUI<TweenAlpha>(TA_FRAME).onFinished.Clear();
            }
        }

        ui_container.GetNGUI<UILabel>(LB_CONTENT).text = event_param_.param as string;

        // With the tweens disabled below, these alphas hold: the frame fully opaque and the
        // background at half opacity.
        ui_container.GetNGUI<UISprite>(TA_FRAME).alpha = 1f;
        ui_container.GetNGUI<UISprite>(TA_BG).alpha = 0.5f;

		ui_container.GetNGUI<TweenAlpha>(TA_FRAME).enabled = false;
		ui_container.GetNGUI<TweenAlpha>(TA_BG).enabled = false;

        if (SupportManager.instance != null)
            SupportManager.instance.FriendButtonOn();
    }

    void EventCloseTooltp(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }

    void EventCloseTooltp_Manual(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }
}
