/*
 * Drives the end-of-dungeon presentation. Activate hides every popup piece, tells the dungeon
 * manager the dungeon is over, and starts a coroutine that, six seconds later, plays a clear or
 * fail sound and opens the victory or defeat popup. On success it also runs the player's victory
 * action and asks the dungeon manager to play the result. Confirming the defeat popup goes through
 * OnResurrectionAccept to the manager's field-accept request. ActiveWindow and ActiveSequence
 * later hand the stored stage result and the isClear flag to the sequence manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;

/// <summary>
///  스테이지 클리어 UI
/// </summary>
public class UI_DungeonComplete : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened component; other classes reach
    /// this UI through it.
    /// </summary>
    public static UI_DungeonComplete instance = null;

    public int goldBonus { get; set; }
    public int expBonus { get; set; }
    public bool isClear { get; set; }

    public GameObject obj_StageClearMessage;

    public GameObject obj_stageFailMessage;
    public GameObject obj_ExitWindow;

    public GameObject obj_StageCompleteWindow;
    public GameObject obj_BlackScreen;
    public GameObject obj_NextStageButton;
    public GameObject obj_DeactiveNextStageButton;

    public UISprite spt_windowText;
    public UILabel lbl_RevivalCost;
    public UILabel lbl_Message;
    public UI_SequenceManager ui_sequenceManager;
    public UI_ResultGetHighRank ui_resultGetHighRank;

    public GameObject fx_crush;

    public GameObject btn_skip;

    private List<int> lst_dropItem = new List<int>();

    private const int LEAVETIME = 12;
    /// <summary>
    /// Created empty and passed to the sequence manager by ActiveWindow and ActiveSequence; this
    /// class only reads it.
    /// </summary>
    private CommonClass.StageResultInfo stage_result = new CommonClass.StageResultInfo();

    public void Awake()
    {
        instance = this;
        lst_dropItem.Clear();

        // Resetting here makes the window, messages and black screen start hidden whatever state
        // the scene saved them in.
        ResetPopupBox();
    }

    void Update()
    {
    }

    public void OnDisable()
    {
        // Resetting on disable means the next time the object is enabled it again starts with
        // every popup piece hidden.
        ResetPopupBox();
    }

    /// <summary>
    /// Awake, OnDisable and Activate each call this, so every result starts from the same
    /// all-hidden state.
    /// </summary>
    void ResetPopupBox()
    {
        obj_StageCompleteWindow.SetActive(false);

        obj_StageClearMessage.SetActive(false);
        obj_stageFailMessage.SetActive(false);

        obj_ExitWindow.SetActive(false);

        obj_StageCompleteWindow.SetActive(false);
        obj_BlackScreen.SetActive(false);
    }

    public void Activate(E_UIResultDungeon messageType)
    {
        ResetPopupBox();
        // Only the popup and sound wait the 6 seconds; everything below in Activate runs at once,
        // so those state changes take effect before the popup appears.
        StartCoroutine(ShowClearMessageTooltip(6, messageType));
        if (UI_DungeonManager.instance != null)
        {
            // Set for both outcomes, so a failed run is also marked as finished; watch mode is
            // switched off at the same time.
            UI_DungeonManager.instance.isDungeonClear = true;
            UI_DungeonManager.instance.ActiveWatchMode(false);
        }

        // 던전마다 플레이 시작 시 마다 항상, 이전 채팅 내용 보여져 올라오는 것 제거
        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.StopChat_UI();
        }

        if (UI_WorldMap_SealStone.instance != null)
        {
            UI_WorldMap_SealStone.instance.ResetKillSealStone();
        }

        CommonMethod.CreateEventClosePopupTwoButtonCost();

        if (UI_WorldDie.instance != null)
        {
            UI_WorldDie.instance.Deactivate();
        }

        switch (messageType)
        {
            // On success the victory action runs now, while the popup still waits for the
            // coroutine. FAIL needs nothing more here because the defeat popup opened by the
            // coroutine carries the accept callback.
            case E_UIResultDungeon.SUCCESS:
                {
                    // 카메라의 타겟이 플레이어가 아닌 상태에서 승리 정보가 오면
                    // 카메라의 타겟이 강제로 변경되기 때문에 UI_DungeonComplete.Awake() 상태에서는 처리할 수 없었다.
                    SetVictoryAction();
                    // 결과창 보여줌
                    if (UI_DungeonManager.instance.ui_result != null)
                    {
                        // 일정 시간 후에 결과창 보여줌.
                        UI_DungeonManager.instance.PlayDungeonResult();
                    }
                }
                break;
            case E_UIResultDungeon.FAIL:
                break;
        }
    }

    /// <summary>
    /// Any message type other than SUCCESS or FAIL does nothing after the wait.
    /// </summary>
    private IEnumerator ShowClearMessageTooltip(float _waitTime, E_UIResultDungeon _messageType)
    {
        yield return new WaitForSeconds(_waitTime);

        if (_messageType == E_UIResultDungeon.SUCCESS)
        {
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_CLEAR, false, false);

            CommonMethod.CreateEventOpenPopupVictory(null);
        }
        else if (_messageType == E_UIResultDungeon.FAIL)
        {
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_FAIL, false, false);

            // Confirming the defeat popup calls OnResurrectionAccept, which sends the field accept
            // through the dungeon manager.
            CommonMethod.CreateEventOpenPopupDefeat(new UICommonEvent.OnClickConfirm(OnResurrectionAccept));
        }
    }

    public void OnResurrectionAccept()
    {
        if (UI_DungeonManager.instance != null)
        {
            UI_DungeonManager.instance.SendFieldAccept();
        }
    }

    /// <summary>
    /// Waits the given number of seconds, then behaves as if the player had confirmed the defeat
    /// popup.
    /// </summary>
    private IEnumerator DungeonLeave(int _time)
    {
        yield return new WaitForSeconds(_time);
        OnResurrectionAccept();
        yield return null;
    }

    /// <summary>
    /// Hides the exit window and marks the player as dead in the dungeon manager; nothing is sent
    /// when the manager is missing.
    /// </summary>
    public void OnResurrectionCancel()
    {
        obj_ExitWindow.SetActive(false);

        if (UI_DungeonManager.instance != null)
        {
            UI_DungeonManager.instance.SetDungeonDie(true);
        }
    }

    // ClearResult
    public void ReceivedData(MMO.Receive_Indun_Success _successData)
    {

    }

    void SetVictoryAction()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_FieldManager.instance.ShowPlayerVictoryAction();
        }
    }

    // 연출 활성화
    public void ActiveWindow()
    {
        obj_StageCompleteWindow.SetActive(true);

        // Only this stage type starts the sequence straight from ActiveWindow; other stage types
        // show the window and leave the sequence to ActiveSequence.
        if (Main.stageType == E_StageEventType.WAYOFASCETICISM)
        {

            ui_sequenceManager.SetData(stage_result,isClear);
            ui_sequenceManager.Activate();
        }
    }

    public void ActiveSequence()
    {
        // The crush effect and its sound play only when fx_crush is assigned; the sequence below
        // starts either way.
        if (fx_crush != null)
        {
            fx_crush.SetActive(true);

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_CRASH, false));
        }
        ui_sequenceManager.SetData(stage_result,isClear);
        ui_sequenceManager.Activate();
    }
}
