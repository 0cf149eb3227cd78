/*
 * Shows a sliding popup when a quest runs out of time. Showing plays a position tween forward,
 * attaches a pooled effect after a delay and schedules its own close. Hiding plays the tween back
 * and deactivates the object once it ends. Visible is the single entry point for both directions,
 * the guild scenes suppress it, and the last instance to wake is published as a static reference.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 의뢰 시간 초과시 관련 UI 출력
/// </summary>

public class UI_QuestAlarm_Over : MonoBehaviour
{
    public static UI_QuestAlarm_Over instance;

    private UILabel lbl_title;
    private UILabel lbl_description;

    private TweenPosition obj_tweenpos;

    private const float FX_START_TIME = 1.0f;
    private const float WAIT_TIME = 3.0f;

    private EventDelegate endAnimation;


    void Awake()
    {
        instance = this;

        lbl_title = this.transform.Find("Frame/lbl_title").GetComponent<UILabel>();
        lbl_description = this.transform.Find("Frame/lbl_description").GetComponent<UILabel>();
        lbl_title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Alarm");
        lbl_description.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_AlarmDesc");

        obj_tweenpos = this.transform.Find("Frame").GetComponent<TweenPosition>();
        obj_tweenpos.enabled = false;

        endAnimation = new EventDelegate(this, "EndAnimation");

        Visible(false);
    }

    #region Click_Event
    public void OnClicked_Close()
    {
        Visible(false);
    }
	#endregion Click_Event


	#region Alarm_Over
	public void Visible(bool _visible)
    {
        // 특정 씬에서 의뢰 알림 Off
        switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
        {
            case E_SceneType.GUILD:
            case E_SceneType.GUILDLOBBY:
                // Forcing false sends guild scenes through the hide branch even when a show was
                // requested.
                _visible = false;
                break;
            default:
                break;
        }

        if (_visible)
		{
            this.gameObject.SetActive(true);
            // An earlier hide attached EndAnimation to the tween's finish; removing it keeps the
            // forward play from deactivating the popup when it ends.
            obj_tweenpos.RemoveOnFinished(endAnimation);
            obj_tweenpos.enabled = true;
            obj_tweenpos.PlayForward();
            StartCoroutine("_WaitClosePopUp");
        }
		else
		{
            obj_tweenpos.PlayReverse();
            // EndAnimation runs only when the reverse play finishes, so the object stays active
            // until the slide-out is done.
            obj_tweenpos.AddOnFinished(endAnimation);
        }
    }

    IEnumerator _WaitClosePopUp()
    {
        GameObject obj = null;
        Transform originalParent = null;

        // Timeline from showing: the effect appears at 1 s and the close starts at 1 + 3 = 4 s.
        yield return new WaitForSeconds(FX_START_TIME);
        obj = EffectManager.instance.Fetch(EffectType.QUEST_OVER, false);
        if (null != obj)
        {
            originalParent = obj.transform.parent;
            // Parenting under Frame with zero position and unit scale makes the effect move with
            // the sliding frame.
            obj.transform.parent = this.transform.Find("Frame");
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }

        yield return new WaitForSeconds(WAIT_TIME);

        OnClicked_Close();

        if (null != obj)
        {
            //이팩트 시스템으로 돌려주기 전에 부모를 반드시 미리 다시 돌려줘야함            
            obj.transform.parent = originalParent;
            EffectManager.instance.Release(EffectType.QUEST_OVER, obj);
        }

        yield return null;
    }

    void EndAnimation()
    {
        this.gameObject.SetActive(false);
    }
    #endregion Alarm_Over
}
