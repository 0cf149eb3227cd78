/*
 * Shows and hides a stage info popup with a scale tween. Awake makes this object the tween's event
 * receiver so the finish callback name is invoked on it, then hides the popup. CloseStageInfo
 * plays the tween in reverse and deactivates the popup once it finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_StageInfo : MonoBehaviour
{
    public UI_StageInfoWindow stageInfoWindow;


    private TweenScale twn_scale = null;


    public List<int> lst_myCharacter = new List<int>(); // 스테이지에 대응되는 내 화면에 보여줄 캐릭터 정보.
    public List<int> lst_stagemonster = new List<int>();

    void Awake()
    {
        twn_scale = this.GetComponent<TweenScale>();
        twn_scale.eventReceiver = this.gameObject;

        this.gameObject.SetActive(false);
    }

    public void Initialize(int index, int clearGrade)
    {
        this.gameObject.SetActive(true);

        // Clearing the callback stops a close callback left by CloseStageInfo from hiding the
        // popup when the opening tween ends.
        twn_scale.callWhenFinished = null;
        twn_scale.PlayForward();
    }

    public void CloseStageInfo()
    {
        twn_scale.callWhenFinished = "_CloseStageInfo";
        twn_scale.PlayReverse();
    }

    private void _CloseStageInfo()
    {
        this.gameObject.SetActive(false);
    }



}
