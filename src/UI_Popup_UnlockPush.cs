/*
 * Unlock notice that slides in two line sprites, fades the panel in, shows a message, then fades
 * out and passes the same text on to the unlock panel. Init caches the children and tweens and
 * leaves the object hidden with panel alpha 0. SupportManager.IsUnlockPush marks a notice as
 * showing, so an open event that arrives during one is dropped. After an open, the first line
 * tween's finish shows the text, the panel fade-in's finish starts the fade-out, and the
 * fade-out's finish runs ClosePopup, which hides everything and registers a
 * CONTENT_OPEN_PANEL_UNLOCK event carrying the text. The close event handler hides the same pieces
 * without raising that follow-up event.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;

public class UI_Popup_UnlockPush : MonoBehaviour {
	
	/// <summary>
	/// MAX sets the size of the LineSprite array, so it holds two entries, one per line sprite.
	/// </summary>
	private enum SPRITE_TYPE{

		LINE0 = 0,
		LINE1,
		MAX

	}
	
	private enum SWITCH {

		OFF = 0,
		ON,

	}

	/// <summary>
	/// Delays and durations, in seconds, for the panel's TweenAlpha fade-in and fade-out.
	/// </summary>
	public float Ani_FadeInDelay = 2f;
    public float Ani_FadeInDuration = 2f;

    public float Ani_FadeOutDelay = 2f;
    public float Ani_FadeOutDuration = 2f;

    private UISprite [] LineSprite;
	private UILabel txt_info;

	private TweenAlpha twCom;

	private string[] LineSpriteName;

	private GameObject Effect;
	
	private TweenAlpha textAlphaTw = null;
    private TweenPosition tweenPos_1;
    private TweenPosition tweenPos_2;

    private Transform img_BG;

    void Start () {

        // The events are registered before Init, so they stay registered even when Init fails
        // partway and only logs the error.
        RegisterEventObject();
        
		if (Init() == false) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init error");
            return;
			
		}

	}

    void RegisterEventObject()
    {
        EventManager.EventObject evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_OPEN_POPUP_UNLOCK, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopup_Unlock, true);

        evt_obj = EventManager.instance.CreateEventObject((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_CLOSE_POPUP_UNLOCK, this.gameObject);
        evt_obj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopup, true);
    }

    void EventOpenPopup_Unlock(EventManager.EventParam data)
    {
      // A notice already on screen takes priority; this open request is ignored, not queued.
      if(SupportManager.instance.IsUnlockPush == true)
            return;


        SupportManager.instance.IsUnlockPush = true;
        gameObject.SetActive(true);
        // param must hold a string or null; any other type throws InvalidCastException.
        string say = (string)data.param;
        txt_info.text = say;

        AlphaAnimation();

        if (tweenPos_1 != null)
        {
            tweenPos_1.ResetToBeginning();
            tweenPos_1.PlayForward();
        }
        if (tweenPos_2 != null)
        {
            tweenPos_2.ResetToBeginning();
            tweenPos_2.PlayForward();
        }

    }

    void EventClosePopup(EventManager.EventParam data)
    {
        SetShowText(false);
        gameObject.SetActive(false);
        Effect.SetActive(false);
    }
    
    void ClosePopup()
    {
        SetShowText(false);
        gameObject.SetActive(false);
        Effect.SetActive(false);
        // The next panel opens through a new event that carries the shown text via SetInfo, after
        // this popup has hidden itself.
        EventManager.instance.CreateEventRegisterReturnParam<UI_PanelUnLock.EventParamUnLock>((int)EventManager.eEventObjectType.POPUP_NONE_BLOCK,
            (int)EventManager.EventID.CONTENT_OPEN_PANEL_UNLOCK, EventManager.eEventDisseminate.None).SetInfo(txt_info.text);
    }

    bool Init () {
		
		// Each check returns false at the first missing child or component, which leaves the later
		// fields unset.
		LineSprite = new UISprite[(int) SPRITE_TYPE.MAX];
		Transform img_Line0  = null;
		img_Line0 = transform.Find("img_Line0");

		if (img_Line0 == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - img_Line0 is null");
            return false;
		} 
        else
        {
            tweenPos_1 = img_Line0.GetComponent<TweenPosition>();
            EventDelegate ed = new EventDelegate(ShowText);
            // When the first line finishes sliding, the text and its background appear; the second
            // line has no handler.
            tweenPos_1.SetOnFinished(ed);
        }

        LineSprite[(int) SPRITE_TYPE.LINE0] = img_Line0.GetComponent<UISprite>();
		if (LineSprite[(int) SPRITE_TYPE.LINE0] == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - img_Line0 - UISprite Component is null");
            return false;
			
		}
		
		img_Line0 = null;
		img_Line0 = transform.Find("img_Line1");
		
		if (img_Line0 == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - img_Line1 is null");
            return false;
			
		}
        else
        {
            tweenPos_2 = img_Line0.GetComponent<TweenPosition>();
        }

		LineSprite[(int) SPRITE_TYPE.LINE1] = img_Line0.GetComponent<UISprite>();
		if (LineSprite[(int) SPRITE_TYPE.LINE1] == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - img_Line1 - UISprite Component is null");
            return false;
			
		}

		img_Line0 = null;
		img_Line0 = transform.Find("img_BG/txt_Info");

		if (img_Line0 == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - txt_Info is null");
            return false;
		}
		
		txt_info = img_Line0.GetComponent<UILabel>();

		if (txt_info == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - txt_Info - UILabel Component is null");
            return false;
			
		}

		twCom = transform.GetComponent<TweenAlpha>();

		if (twCom == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - Panel_UnlockPush - TweenAlpha Component is null");
            return false;
			
		}
		
		UIPanel pan = transform.GetComponent<UIPanel>();
		
		if (pan == null) {

            LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_UnlockPush) - Init - Panel_UnlockPush - UIPanel Component is null");
            return false;
			
		}

        Effect = transform.Find("FX_UI_UnLockDungeonNotify001").gameObject;
        Effect.SetActive(false);

        img_BG = transform.Find("img_BG");
        textAlphaTw = img_BG.transform.GetComponent<TweenAlpha>();
        textAlphaTw.enabled = false;

        // The panel starts fully transparent; the tween in AlphaAnimation raises it from 0 to 1.
        pan.alpha = 0f;

        twCom.delay = Ani_FadeInDelay;
        twCom.duration = Ani_FadeInDuration;
        twCom.enabled = false;

        SetShowText(false);

        // Deactivating here keeps the popup hidden until the open event enables it, and resetting
        // the flag lets the first open through.
        gameObject.SetActive(false);

        SupportManager.instance.IsUnlockPush = false;

        return true;
		
	}

    void ShowText()
    {
        SetShowText(true);
    }
        

    void SetShowText(bool st)
    {
        if (st)
        {
            textAlphaTw.enabled = true;
            textAlphaTw.ResetToBeginning();
            textAlphaTw.PlayForward();
        }
        // Hiding turns off the label and background but does not stop the text fade tween.
        txt_info.gameObject.SetActive(st);
        img_BG.gameObject.SetActive(st);
    }

    private void AlphaAnimation () {

        // The duration is not set here, so it keeps its last value: Ani_FadeInDuration from Init
        // on the first show, and Ani_FadeOutDuration after a fade-out has run.
        twCom.delay = Ani_FadeInDelay;
		twCom.from = 0f;
		twCom.to = 1f;

        Effect.SetActive(true);
        // Clearing first leaves exactly one finish handler, so the fade-in ends by starting the
        // fade-out.
        twCom.onFinished.Clear();
		EventDelegate ed = new EventDelegate(AlphaAnimaionRewind);
		twCom.SetOnFinished(ed);
		twCom.ResetToBeginning();
		twCom.enabled = true;
		
		return;
		
	}

    IEnumerator EffectOn(float time)
    {
        
        yield return new WaitForSeconds(time);
        Effect.SetActive(true);
        yield return true;
    }

    private void AlphaAnimaionRewind () {
     
        // The same tween is reused in reverse: with the default values it waits 2 seconds, fades
        // from 1 to 0 over 2 seconds, and then ClosePopup runs.
        twCom.delay = Ani_FadeOutDelay;
		twCom.duration = Ani_FadeOutDuration;
		twCom.from = 1f;
		twCom.to = 0f;
		


        twCom.onFinished.Clear();

        EventDelegate ed = new EventDelegate(ClosePopup);
		twCom.SetOnFinished(ed);
		twCom.ResetToBeginning();
		twCom.enabled = true;
		
		return;
		
	}

}
