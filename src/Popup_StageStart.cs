/*
 * Shows a stage-start banner with a top label and a bottom label when the open event arrives, then
 * plays a slide, a fade and a close in that order. EventOpenPopup fills both labels from
 * EventParamPopupStageStart, keeps the completion callback, and starts both position tweens for
 * `time` seconds. Only the top position tween has a finish handler. FinishTweenPosition runs the
 * callback and starts half-second fades on both labels, and the top fade's finish handler then
 * asks CommonMethod for the close event. EventClosePopup, registered next to the open handler in
 * Start, turns off the effect object and the popup.
 */
using UnityEngine;

public class EventParamPopupStageStart : EventManager.EventParam
{
    public string Top;
    public string Bottom;
    public System.Action onCompleteAction;
}
public class UI_Popup_StageStart : MonoBehaviour {


    UILabel label_top;
    UILabel label_bottom;


    TweenPosition top_tween;
    TweenPosition bottom_tween;

    TweenAlpha top_alpha_tween;
    TweenAlpha bottom_alpha_tween;

    /// <summary>
    /// Callback from the latest open parameter; it runs once the top label's slide ends, before the
    /// labels fade.
    /// </summary>
    System.Action onCompleteAction;
    /// <summary>
    /// Duration in seconds for both slide tweens; it is an int, so the Inspector cannot set
    /// fractional times.
    /// </summary>
    public int time;

    public GameObject eff;
    void Awake()
    {
        label_top = transform.Find("TopPanel/LabelTop").GetComponent<UILabel>();
        label_bottom = transform.Find("BottomPanel/LabelBottom").GetComponent<UILabel>();

        top_tween = transform.Find("TopPanel/LabelTop").GetComponent<TweenPosition>();
        bottom_tween = transform.Find("BottomPanel/LabelBottom").GetComponent<TweenPosition>();

        top_alpha_tween = transform.Find("TopPanel/LabelTop").GetComponent<TweenAlpha>();
        bottom_alpha_tween = transform.Find("BottomPanel/LabelBottom").GetComponent<TweenAlpha>();
    }

    void Start()
    {
        RegisterEventObject();
    }

    void RegisterEventObject()
    {
        EventManager.EventObject evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_OPEN_POPUP_STAGESTART, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup, true);

        evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_STAGESTART, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    void EventOpenPopup(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        if(eff != null)
        {
            eff.SetActive(true);
        }

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGE_START, false));

        EventParamPopupStageStart data = event_param_ as EventParamPopupStageStart;

        if (label_top)
        {
            // The labels are reused on every open, so resetting to opaque white undoes the alpha
            // left by the previous fade-out.
            label_top.color = Color.white;
            label_top.text = data.Top;
        }


        if (label_bottom)
        {
            label_bottom.color = Color.white;
            label_bottom.text = data.Bottom;
        }
        // The fades stay off during the slide; FinishTweenPosition turns them back on afterward.
        if (top_alpha_tween)
            top_alpha_tween.enabled = false;
        if (bottom_alpha_tween)
            bottom_alpha_tween.enabled = false;

        if (top_tween)
        {
            top_tween.duration = time;
            top_tween.ResetToBeginning();
            top_tween.PlayForward();
            // Only the top tween gets a handler; the bottom tween uses the same duration, so both
            // end together.
            top_tween.SetOnFinished(FinishTweenPosition);
        }

        if (bottom_tween)
        {
            bottom_tween.duration = time;
            bottom_tween.ResetToBeginning();
            bottom_tween.PlayForward();
        }

        onCompleteAction = data.onCompleteAction;
     }

    void FinishTweenPosition()
    {
        if (onCompleteAction != null)
        {
            onCompleteAction();
        }


        // Dropping the handler leaves the position tween with no callback until the next open sets
        // one again.
        top_tween.onFinished.Clear();

        if (top_alpha_tween)
        {
            top_alpha_tween.enabled = true;
            top_alpha_tween.duration = 0.5f;
            top_alpha_tween.ResetToBeginning();
            top_alpha_tween.PlayForward();
            top_alpha_tween.SetOnFinished(FinishTweenAlpha);
        }
        if (bottom_alpha_tween)
        {
            bottom_alpha_tween.enabled = true;
            bottom_alpha_tween.duration = 0.5f;
            bottom_alpha_tween.ResetToBeginning();
            bottom_alpha_tween.PlayForward();
        }
    }

    void FinishTweenAlpha()
    {
        // Only the top fade reports completion; both fades last 0.5 seconds, so the bottom one
        // ends at the same moment.
        top_alpha_tween.onFinished.Clear();
        CommonMethod.CreateEventClosePopupStageStart();
    }
    void EventClosePopup(EventManager.EventParam event_param_)
    {
        if (eff != null)
        {
            eff.SetActive(false);
        }

        gameObject.SetActive(false);
    }

}
