/*
 * Plays the stage-start banner and runs a completion callback. Awake hides every tween and maps
 * each digit 0 to 9 to its sprite name. Activate picks a path from the stage type and raid flag.
 * The single path sets digit sprites, builds a title and raises a start popup, or calls back
 * directly when the network is off. The raid path runs a timed tween coroutine and calls back only
 * when not in raid mode. onCompleteAction is shared state read by both coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class UI_StartMessage : MonoBehaviour
{
    public TweenScale twn_background;
    public TweenScale twn_stateNumber;
    public TweenScale twn_raidName;
    /// <summary>
    /// Slots 0 and 1 hold theme digits and slots from 2 on hold stage digits.
    /// </summary>
    public UISprite[] arr_spt_stageNumber;
    private const string NUMBER_NAME = "stage_text_num_";

    private Dictionary<int, string> dic_numberName = new Dictionary<int, string>();

    private System.Action onCompleteAction;
    void Awake()
    {
        SetSingleModeActive(false);
        SetRaideModeActive(false);

        for (int i = 0; i < 10; i++)
        {
            dic_numberName.Add(i, NUMBER_NAME + i.ToString());
        }
    }

    public void Activate(System.Action onComplete = null)
    {
        this.gameObject.SetActive( true );

        // A stage ID of 0 is replaced by 101 before the table lookup.
        if (0 == Main.stageId) Main.stageId = 101;

        StageEventInfo tableData = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
   
        // Stored so the coroutines can call it after their tweens finish.
        onCompleteAction = onComplete;

        if (tableData.stageType == E_StageEventType.GUILD)
        {
            SingleModeStart(tableData, onComplete);
        }
        else
        {
            if (!NetworkManager.instance.isRaidMode)
            {
                SingleModeStart(tableData, onComplete);
            }
            else
            {
                RaidModeStart(tableData);
            }
        }
    }

    private void SingleModeStart(StageEventInfo tableData, System.Action OnComplete)
    {
        string[] number = new string[] { tableData.themeIndex.ToString(), tableData.stageIndex.ToString() };

        for (int i = 0, end = arr_spt_stageNumber.Length; i < end; i++)
        {
            arr_spt_stageNumber[i].enabled = false;
        }
        // Example: theme 7 fills only slot 1 with digit 7, while theme 12 fills slot 0 with 1 and
        // slot 1 with 2.
        if (tableData.themeIndex < 10)
        {
            arr_spt_stageNumber[1].enabled = true;
            arr_spt_stageNumber[1].spriteName = dic_numberName[Convert.ToInt32(number[0])];
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                arr_spt_stageNumber[i].enabled = true;
                arr_spt_stageNumber[i].spriteName = dic_numberName[Convert.ToInt32(number[0][i].ToString())];
            }
        }

        // Stage digits fill slots 2 upward, one per digit. Example: stage 15 gives the text "15",
        // so the loop runs i = 2 and 3, showing 1 then 5. The array needs at least 2 plus the
        // digit count slots.
        for (int i = 2, length = number[1].Length + 1; i <= length; i++)
        {
            arr_spt_stageNumber[i].enabled = true;
            arr_spt_stageNumber[i].spriteName = dic_numberName[Convert.ToInt32(number[1][i - 2].ToString())];
        }


        twn_raidName.gameObject.SetActive(false);

        string name = CommonMethod.GetLocalText(tableData.ingame_uptheme);
        // The default title is the localized ingame_uptheme. Guild stages use the clicked member's
        // nickname, theme and story stages append "3 - 5" style numbering, and ordeal stages
        // prefix the trial floor.
        switch (tableData.stageType)
        {
        case E_StageEventType.GUILD:
            name = UI_GuildWarData.GetClickedMember().nick_name;
            break;
        case E_StageEventType.THEME:
        case E_StageEventType.STORY:
            name = name + " " + tableData.themeIndex + " - " + tableData.stageIndex;
            break;
        case E_StageEventType.ORDEAL:
            TableDataStageResultTrial data = TableManager.instance.tableDataStageResultTrial.GetData(Main.stageId);
            name = data.Floor + name;
            break;
        }

        // With the network on, the popup event receives the title, the localized ingame_downtheme
        // and the callback. Otherwise the callback runs immediately.
        if (NetworkManager.instance.UseNetwork)
        {
            CommonMethod.CreateEventOpenPopupStageStart(name, CommonMethod.GetLocalText(tableData.ingame_downtheme), onCompleteAction);
        }
        else
        {
            onCompleteAction.Invoke();
        }
    }

    private void SetSingleModeActive(bool isActivate)
    {
        twn_background.gameObject.SetActive(isActivate);
        twn_stateNumber.gameObject.SetActive(isActivate);
        twn_background.enabled = isActivate;
        twn_stateNumber.enabled = isActivate;
    }

    IEnumerator _ActivateSingleMode()
    {
        SetSingleModeActive(true);

        // Waits one frame after activation before rewinding and playing the tweens.
        yield return null;
        twn_background.ResetToBeginning();
        twn_stateNumber.ResetToBeginning();

        twn_background.PlayForward();
        twn_stateNumber.PlayForward();
        
        // The start effect appears 0.9 s after the tweens begin, the tweens reverse at 2.0 s, and
        // the banner hides at 3.0 s.
        yield return new WaitForSeconds(0.9f);
        GameObject fx = EffectManager.instance.Fetch(EffectType.GAME_START, true);

        if (null != fx)
        {
            fx.transform.parent = transform;
            fx.transform.localPosition = Vector3.zero;
        }

        yield return new WaitForSeconds(1.1f);

        twn_background.PlayReverse();
        twn_stateNumber.PlayReverse();

        yield return new WaitForSeconds(1f);

        if (null != onCompleteAction) onCompleteAction();

        SetSingleModeActive(false);
    }

    private void PVE_Start(System.Action OnComplete)
    {
        StartCoroutine("_ActivatePVE", OnComplete);
    }

    private void RaidModeStart(StageEventInfo info)
    {
        // Raid mode swaps the stage number for the raid name.
        twn_stateNumber.gameObject.SetActive( false );
        twn_raidName.gameObject.SetActive(true);

        StartCoroutine("_ActiveRaidMode");
    }

    private void SetRaideModeActive(bool isActivate)
    {
        twn_background.gameObject.SetActive(isActivate);
        twn_raidName.gameObject.SetActive(isActivate);
        twn_background.enabled = isActivate;
        twn_raidName.enabled = isActivate;

        // The stage-number object is hidden whatever the argument is.
        twn_stateNumber.gameObject.SetActive(false);
    }


    IEnumerator _ActiveRaidMode()
    {
        SetRaideModeActive(true);

        yield return null;
        twn_background.ResetToBeginning();
        twn_raidName.ResetToBeginning();

        twn_background.PlayForward();
        twn_raidName.PlayForward();
        yield return new WaitForSeconds(0.9f);
        GameObject fx = EffectManager.instance.Fetch(EffectType.GAME_START, true);

        if (null != fx)
        {
            fx.transform.parent = transform;
            fx.transform.localPosition = Vector3.zero;
        }

        yield return new WaitForSeconds(1.1f);

        twn_background.PlayReverse();
        twn_raidName.PlayReverse();

        yield return new WaitForSeconds(1f);

        SetRaideModeActive(false);

        // While raid mode is on, the stored callback is not called.
        if (null != onCompleteAction && NetworkManager.instance.isRaidMode == false)
            onCompleteAction();
    }
}
