/*
 * Pause menu opened and closed with a scale tween. The tween reports to this object, so its
 * callWhenFinished names _Active or _Deactive. Activate shows the menu, turns on the black screen
 * and sets Time.timeScale to 0, while ActivateNonStop only shows it. Deactivate plays the tween
 * backwards, and _Deactive then hides the menu and the black screen.
 */
using UnityEngine;

public class UI_Menu_mmo : MonoBehaviour
{
    /// <summary>
    /// Singleton object. 
    /// </summary>
    public static UI_Menu_mmo instance;

    public UIButton btn_continue;
    public UIButton btn_giveup;

    private TweenScale twn_scale = null;

    void Awake()
    {
        instance = this;

        // onClick 이벤트 등록
        UIEventListener.Get(btn_continue.gameObject).onClick = OnClickBtnContinue;
        // In the world map the give-up button gets no click handler.
        if (!GlobalUtil.GetCheckWorldmap())
        {
            UIEventListener.Get(btn_giveup.gameObject).onClick = OnClickBtnGiveup;
        }

        twn_scale = GetComponent<TweenScale>();
        twn_scale.eventReceiver = this.gameObject;
        // Kept off until Activate so the tween does not play on load.
        twn_scale.enabled = false;
    }

    public void Activate()
    {
        this.gameObject.SetActive(true);
        UI_BlackScreen.enabled = true;
        Time.timeScale = 0f;
        twn_scale.enabled = true;
        twn_scale.callWhenFinished = "_Active";
        twn_scale.PlayForward();
    }

    public void ActivateNonStop()
    {
        this.gameObject.SetActive(true);
        twn_scale.enabled = true;
        twn_scale.callWhenFinished = "_Active";
        twn_scale.PlayForward();
    }

    public void Deactivate()
    {
        twn_scale.callWhenFinished = "_Deactive";
        twn_scale.PlayReverse();
    }

    public void Start()
    {
        // The menu starts hidden after Awake has set up its buttons and tween.
        this.gameObject.SetActive(false);
    }

    public void OnTouch_Close()
    {
    }

    public void OnClickBtnContinue(GameObject btn)
    {
        Deactivate();

        // The close tween is started first, then normal time is restored.
        Time.timeScale = 1f;
    }

    public void OnClickBtnGiveup(GameObject btn)
    {
        // Restores time and clears the team status, but leaves the menu open.
        Time.timeScale = 1f;

        SingleDungeonData.instance.ClearTeamStatus();
    }

    private void _Active()
    {

    }

    private void _Deactive()
    {
        this.gameObject.SetActive(false);
        UI_BlackScreen.enabled = false;
    }
}
