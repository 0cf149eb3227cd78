/*
 * Shows a countdown for the shield gimmick. OpenUI shows the popup group and starts a timer that
 * ends the given number of seconds after now. A repeating update rewrites the mm:ss label once a
 * second; when time runs out it writes 00 : 00 and stops itself. The group and labels are found by
 * path the first time Awake or OpenUI runs, and the group starts hidden. CloseUI only hides the
 * group and does not cancel the update.
 */
using UnityEngine;
using System;

public class UI_Dungeon_Timer : MonoBehaviour
{
    private GameObject obj_popup;

	private UILabel label_time;
    private UILabel label_text;
    private DateTime startTime;
    private DateTime endTime;

    private bool isInit;

    private void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// _playTime is in seconds counted from the moment of the call.
    /// </summary>
    public void OpenUI(uint _playTime)
    {
        if (obj_popup != null)
        {
            obj_popup.SetActive(true);
        }

        InitTimer(_playTime);
    }

    public void CloseUI()
    {
        if (obj_popup != null)
        {
            obj_popup.SetActive(false);
        }
    }

    private void InitObjectLink()
    {
        Transform temp = transform.Find("Group_ShieldGimmickTimer");
        if (temp != null)
        {
            obj_popup = temp.gameObject;
        }

        temp = transform.Find("Group_ShieldGimmickTimer/LabelTime");
        if (temp != null)
        {
            label_time = temp.GetComponent<UILabel>();
        }

        temp = transform.Find("Group_ShieldGimmickTimer/LabelText");
        if (temp != null)
        {
            label_text = temp.GetComponent<UILabel>();
        }

        // The group stays hidden until OpenUI shows it.
        CloseUI();

        isInit = true;
    }

    private void InitTimer(uint _playTime)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        gameObject.SetActive(true);

        if (label_text != null)
        {
            // The caption always shows the localized shield-time text.
            label_text.text = CommonMethod.GetLocalText("IDS_Indun_ShieldTime");
        }

        startTime = DateTime.Now;
        endTime = startTime.AddSeconds(_playTime);

        // The repeat is looked up by method name, and its first call runs immediately, so the
        // label fills at once.
        InvokeRepeating("UpdateLimitTime", 0f, 1f);
    }

    private void UpdateLimitTime()
    {
        TimeSpan remainTime = endTime - DateTime.Now;
        if (remainTime <= TimeSpan.Zero)
        {
            if (label_time != null)
            {
                label_time.text = "00 : 00";
            }

            CancelInvoke("UpdateLimitTime");

            return;
        }

        // Only the minutes component is shown, so hours are dropped. Running values print as mm:ss
        // without spaces, while the finished state prints 00 : 00.
        int minutes = remainTime.Minutes;
        int seconds = remainTime.Seconds;

        if (label_time != null)
        {
            label_time.text = (minutes < 10 ? ("0" + minutes.ToString()) : minutes.ToString()) + ":" + (seconds < 10 ? ("0" + seconds.ToString()) : seconds.ToString());
        }
    }

    private void ResetTime()
    {
        startTime = System.DateTime.UtcNow;
        CancelInvoke("UpdateLimitTime");

        gameObject.SetActive(false);
    }
}
