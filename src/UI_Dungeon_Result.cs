/*
 * Drives the dungeon clear result screen. InitResult fills the rank sprite, clear time,
 * bonus-condition icons and up to four party rows from the success packet, and Play starts a timed
 * animation chain ten seconds later. The chain is the list of steps in lst_sequence. Each step
 * plays NGUI tweeners and registers OnFinishedSequence on the tween that ends last, which waits
 * the matching lst_DelayTime entry and then runs the next step. When no step remains, Update shows
 * a countdown and, after MAX_REMAIN_TIME seconds, asks the dungeon manager to send the field
 * return.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UI_Dungeon_Result : MonoBehaviour {
    /// <summary>
    /// Step kinds that lst_sequence can list; GetStartFunction maps each one to the method that
    /// animates it, and RANK_BACK plays clear time, conditions and map name together.
    /// </summary>
    public enum DirectionSequence {
        RANK = 0,
        RANK_BACK,
        PLAYER,
        NORMAL_ITEM,
        ADD_ITEM,
    }

    public UITweener.Method testMethods;
    public Transform testTransform;

    /// <summary>
    /// Fixed slot counts. Awake looks up party rows and condition icons by these counts with child
    /// names numbered from 01, so the hierarchy must hold at least this many.
    /// </summary>
    private const int MAX_PARTY_PLAYER = 4;
    private const int MAX_CONDITION = 5;

    private UISprite spt_Grade;
    private UISprite txt_black;

    private UILabel lbl_DungeonName;
    private UILabel lbl_clearTime;
    private UILabel lbl_remainTime;

    private string preFieldName;
    private string leaveLocalizeName;

    private UILabel lbl_Condition_Success_Count;

    // 클리어 조건
    private UISprite[] conditionIcons = new UISprite[MAX_CONDITION];
    private UISprite[] conditionCheck = new UISprite[MAX_CONDITION];

    //파티원 정보
    private UI_Dungeon_Result_Player[] players = new UI_Dungeon_Result_Player[MAX_PARTY_PLAYER];

    /// <summary>
    /// Maps a step index to its start method and is filled once in Awake from lst_sequence. Keys
    /// run from 0 to Count-1 in list order, and _DelayTime ends the chain at the first missing key.
    /// </summary>
    private Dictionary<int, VoidVoidDelegate> dic_Sequence = new Dictionary<int, VoidVoidDelegate>();

    /// <summary>
    /// Set when the last step has finished; until then Update does nothing, and it is cleared again
    /// once the field return is sent.
    /// </summary>
    private bool directionEnd = false;

    /// <summary>
    /// Inspector-set order of steps and the pause after each one. Entry n of lst_DelayTime is
    /// waited after step n finishes, so a shorter delay list ends the chain early.
    /// </summary>
    public List<DirectionSequence> lst_sequence = new List<DirectionSequence>();
    public List<float> lst_DelayTime = new List<float>();

    /// <summary>
    /// Seconds the countdown runs; remainTime accumulates frame time in Update and is compared
    /// against this value.
    /// </summary>
    private float MAX_REMAIN_TIME = 10f;
    private float remainTime = 0f;

    /// <summary>
    /// Index of the step currently running, shared by SequenceStart, _DelayTime and UIAllClear.
    /// </summary>
    private int sequence = 0;

    // --------------------------------------------------
    // Name : Awake()
    // Desc :
    // --------------------------------------------------
    void Awake() {
        // Caches every widget by hierarchy path; GetComponent is called directly on each Find
        // result, so every path here must exist.
        spt_Grade = transform.Find("Result_Info/spt_Result_Rank").GetComponent<UISprite>();
        txt_black = transform.Find("txt_BlackScreen").GetComponent<UISprite>();

        lbl_DungeonName = transform.Find("Result_Info/spt_DungeonName/lbl_DungeonName").GetComponent<UILabel>();
        lbl_remainTime = transform.Find("lbl_ReturnToLobbyTime").GetComponent<UILabel>();

        lbl_clearTime = transform.Find("Result_Info/ClearTime/lbl_Clear_Time").GetComponent<UILabel>();

        lbl_Condition_Success_Count = transform.Find("Result_Info/Condition_Success/lbl_Condition_Success_Count").GetComponent<UILabel>();


        // The {0} placeholder is filled with 1 to 5, so the icons are spt_Icon_01 to spt_Icon_05
        // and each check mark is a child of its icon.
        string strConditionIconPath = "Result_Info/Condition_Success/Condition_Icon/spt_Icon_0{0}";
        string strCheckIconPath = strConditionIconPath + "/spt_Check_Icon";
        for(int i = 0; i < MAX_CONDITION; i++) {
            conditionIcons[i] = transform.Find(string.Format(strConditionIconPath, (i + 1))).GetComponent<UISprite>();
        }
        for(int i = 0; i < MAX_CONDITION; i++) {
            conditionCheck[i] = transform.Find(string.Format(strCheckIconPath, (i + 1))).GetComponent<UISprite>();
        }

        for(int i = 0; i < MAX_PARTY_PLAYER; i++) {
            players[i] = transform.Find(string.Format("Player_0{0}", (i + 1))).GetComponent<UI_Dungeon_Result_Player>();
        }

        UILabel lbl_Rank = transform.Find("Result_Info/spt_Result_Rank/lbl_Grade").GetComponent<UILabel>();
        if(lbl_Rank != null) {
            lbl_Rank.text = CommonMethod.GetLocalText("IDS_Indun_Rank");
        }

        UILabel lbl_Clear = transform.Find("Result_Info/ClearTime/lbl_Clear_Name").GetComponent<UILabel>();
        if(lbl_Clear != null) {
            lbl_Clear.text = CommonMethod.GetLocalText("IDS_Indun_ResultTime");
        }
        UILabel lbl_Condition = transform.Find("Result_Info/Condition_Success/lbl_Condition_Name").GetComponent<UILabel>();
        if(lbl_Condition != null) {
            lbl_Condition.text = CommonMethod.GetLocalText("IDS_Indun_AddCondition_Achievement");
        }

        // The step table must exist before Play is called, and all child tweeners are disabled and
        // rewound so nothing animates before SequenceStart.
        remainTime = 0f;
        RegistSequence();

        StopTweeners();

        UIAllClear(transform);

        // The black backdrop stays hidden until the chain starts, and the countdown label until it
        // ends.
        txt_black.enabled = false;
        lbl_remainTime.enabled = false;
    }

    // --------------------------------------------------
    // Name : Update()
    // Desc :
    // --------------------------------------------------
    void Update() {
        // Everything below runs only after the animation chain has ended.
        if(directionEnd == false) {
            return;
        }

        // Opens the chat UI for the active scene once per result screen; isShowChat is not reset
        // anywhere here.
        if(isShowChat == false && UI_Chatting.instance != null) {
            UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
            isShowChat = true;
        }

        remainTime += Time.deltaTime;

        // Whole seconds left: with remainTime 3.7 the first argument is 10 - 3 = 7, and the second
        // is the name of the field being returned to.
        string[] textArgs = { (MAX_REMAIN_TIME - (int)remainTime).ToString(), preFieldName };
        lbl_remainTime.text = CommonMethod.GetLocalText(leaveLocalizeName, textArgs);

        // The timer resets only when the manager exists and the request is sent, so the return is
        // requested once per countdown.
        if(remainTime > MAX_REMAIN_TIME) {
            if(UI_DungeonManager.instance != null) {
                UI_DungeonManager.instance.SendFieldAccept();

                remainTime = 0f;
                directionEnd = false;
            }
        }
    }

    // --------------------------------------------------
    // Name : InitResult()
    // Desc : 결과창 초기화
    // --------------------------------------------------
    bool isShowChat = false;
    /// <summary>
    /// Fills all static content from the success packet; it starts no animation, which is left to
    /// Play.
    /// </summary>
    public void InitResult(MMO.Receive_Indun_Success _success) {

        // The return field name and the countdown text key are set only when the packet manager
        // exists. The key comes from the raid localization row for the current dungeon ID.
        if(WorldMap_PacketManager.instance != null) {
            preFieldName = GetPreFieldName();

            TableDataWorld_BossRaidLocalize raidLocalize = TableManager.instance.tableDataWorldRaidLocal.GetData(WorldMap_FieldManager.instance.dungeonID);
            if(raidLocalize == null) {
                LogMgr.LogWarning(LogEnum.Default, "Not Found raidLocalize Name. DungeonID = {0}", WorldMap_FieldManager.instance.dungeonID);
            }
            else {
                leaveLocalizeName = raidLocalize.dungeon_waitleave;
            }
        }

        // 던전 이름
        lbl_DungeonName.text = CommonMethod.GetLocalText("IDS_Indun_Result");

        // 클리어 시간
        string[] timeArgs = { (_success.clearTime / 60).ToString(), (_success.clearTime % 60).ToString() };
        // clearTime is split into minutes and remaining seconds; an integer value of 125 gives 2
        // and 5.
        lbl_clearTime.text = CommonMethod.GetLocalText("IDS_Indun_ResultTimer", timeArgs);

        // 클리어 조건 정보
        SetCompleteMission();

        // 자동 사냥 중지
        WorldMap_PC_Controller playerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
        // The local player's auto-hunting is stopped when the result appears.
        if(playerController != null) {
            playerController.AutoStop();
        }

        spt_Grade.spriteName = GetClearRankSprite(_success.clearRank);

        // 4인 정보
        for(int i = 0; i < players.Length; i++) {
            // Rows beyond the packet's item list are hidden, so a two-member party fills rows 1
            // and 2 and hides 3 and 4. An item list longer than four is cut off at the four rows.
            if(i >= _success.lst_itemInfo.Count) {
                players[i].PlayerSlotOnOff(false);
                continue;
            }

            players[i].UpdatePlayerSlot(WorldMap_FieldManager.instance.dungeonID, _success.lst_itemInfo[i]);
        }
    }

    public void Play() {
        // SequenceStart is invoked by name after a fixed 10 second delay, so this string must
        // match the method name.
        Invoke("SequenceStart", 10f);
    }

    /// <summary>
    /// Forwarded to every party row. Each row disables touch info on all its reward slots except
    /// the one identified by object ID, reward type and slot index.
    /// </summary>
    public void CloseTouchInfo(uint _objectId, int _type, int _slotIndex) {
        for(int i = 0; i < players.Length; i++) {
            if(players[i] == null) {
                continue;
            }

            players[i].CloseTouchInfo(_objectId, _type, _slotIndex);
        }
    }

    // --------------------------------------------------
    // Name : GetPreFieldName()
    // Desc :
    // --------------------------------------------------
    private string GetPreFieldName() {
        // Reads the stored portal index (0 if the key is unset), follows it to a scene row and
        // returns that scene's localized name. A missing portal or scene row yields an empty
        // string.
        int portalIndex = PlayerPrefs.GetInt("PortalIndex");

        TableDataPortal portal_data = TableManager.instance.tableDataPortal.GetData(portalIndex);
        if(portal_data == null) {
            return string.Empty;
        }

        TableDataSceneInfo tableDataSceneInfo = TableManager.instance.tableDataSceneInfo.GetData(portal_data.sceneNum);
        if(tableDataSceneInfo == null) {
            return string.Empty;
        }

        return CommonMethod.GetLocalText(tableDataSceneInfo.localizeName);
    }

    // --------------------------------------------------
    // Name : GetClearRankSprite()
    // Desc :
    // --------------------------------------------------
    private string GetClearRankSprite(int _clearRank) {
        // Ranks 1 to 6 append their digit, so rank 3 gives Icon_Raid_Rank_03; any other value
        // leaves the name without a final digit.
        StringBuilder sbSpriteName = new StringBuilder("Icon_Raid_Rank_0");

        switch(_clearRank) {
            case 1:
            sbSpriteName.Append("1");
            break;
            case 2:
            sbSpriteName.Append("2");
            break;
            case 3:
            sbSpriteName.Append("3");
            break;
            case 4:
            sbSpriteName.Append("4");
            break;
            case 5:
            sbSpriteName.Append("5");
            break;
            case 6:
            sbSpriteName.Append("6");
            break;
        }
        return sbSpriteName.ToString();
    }

    // --------------------------------------------------
    // Name : SetCompleteMission()
    // Desc : 
    // --------------------------------------------------
    private void SetCompleteMission() {
        // Exits early, leaving the icons and count label untouched, when the packet manager or
        // either mission list is missing.
        if(WorldMap_PacketManager.instance == null) { 
            return;
        }

        int completeCondition = 0;

        List<int> completeMission_id = UI_DungeonManager.instance.ui_addMission.GetCompleteMission_ID();
        if(completeMission_id == null) {
            return;
        }

        List<bool> completeInfo = UI_DungeonManager.instance.ui_addMission.GetCompleteMission_Info();
        if(completeInfo == null) {
            return;
        }

        // Up to five conditions are shown, and the ID list decides how many. completeInfo is read
        // at the same index, so it needs at least as many entries as the IDs used.
        for(int i = 0; i < MAX_CONDITION; i++) {
            if(i >= completeMission_id.Count) {
                continue;
            }

            TableDataWorld_BossRaidAddCondition add_condition = TableManager.instance.tableDataWorldRaidAddCondition.GetData(completeMission_id[i]);
            if(add_condition == null) {
                continue;
            }

            // A condition is counted only if its table row, icon and check sprite all exist; a
            // missing row or icon leaves that slot's check untouched.
            if(conditionIcons[i] == null) {
                continue;
            }
            CommonMethod.SetSprite(conditionIcons[i], add_condition.addCondition_icon);

            if(conditionCheck[i] == null) {
                continue;
            }

            conditionCheck[i].gameObject.SetActive(completeInfo[i]);

            if(completeInfo[i] == true) {
                ++completeCondition;
            }
        }

        if(lbl_Condition_Success_Count != null) {
            // The [n1] token in the localized text is replaced by the completed count; three
            // checked conditions give 3.
            lbl_Condition_Success_Count.text = CommonMethod.GetLocalText("IDS_Indun_AddCondition").Replace("[n1]", completeCondition.ToString());
        }
    }

    /// <summary>
    /// Rewinds and plays forward every tweener attached to the target itself, not to its children.
    /// PlayForward enables tweeners again after StopTweeners disabled them.
    /// </summary>
    private void UITweenerPlay(Transform _target, bool _reset = true) {
        UITweener[] tweens = _target.GetComponents<UITweener>();
        if(tweens == null) {
            return;
        }

        for(int i = 0; i < tweens.Length; i++) {
            tweens[i].ResetToBeginning();
            tweens[i].PlayForward();
        }
    }

    /// <summary>
    /// Works like the other overload but first overwrites each tweener's easing method with
    /// _method.
    /// </summary>
    private void UITweenerPlay(Transform _target, UITweener.Method _method) {
        UITweener[] tweens = _target.GetComponents<UITweener>();
        if(tweens == null) {
            return;
        }

        for(int i = 0; i < tweens.Length; i++) {
            tweens[i].ResetToBeginning();
            tweens[i].method = _method;
            tweens[i].PlayForward();
        }
    }

    // ===============================================
    // Timing
    private void UIAllClear(Transform _target) {
        // Rewinds the tweeners on active objects under _target to their start values and resets
        // the step index to 0.
        UITweener[] tweens = _target.GetComponentsInChildren<UITweener>();
        if(tweens == null) {
            return;
        }

        for(int i = 0; i < tweens.Length; i++) {
            tweens[i].ResetToBeginning();
        }

        sequence = 0;
    }

    // Timing
    // ===============================================

    private void StopTweeners() {
        // 모든 자식한테 연출 스크립트 전부 꺼준다.
        UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
        // Disabled tweeners stop updating until a later PlayForward enables them again.
        for(int i = 0; i < tweens.Length; i++) {
            tweens[i].enabled = false;
        }
    }

    // --------------------------------------------------
    // Name : GetLongTimeTweener()
    // Desc :
    // --------------------------------------------------
    public static UITweener GetLongTimeTweener(Transform _target) {
        // Picks the tweener on _target itself whose delay plus duration is largest, which is the
        // one that ends last. For example, 0.2+0.5 and 0.4+0.5 picks the second. The first one
        // wins a tie, and null is returned when there are none or every total is 0.
        UITweener tweener = null;

        float fMax = 0f;
        float fTime = 0f;

        UITweener[] forughtTweens = _target.GetComponents<UITweener>();
        for(int i = 0; i < forughtTweens.Length; i++) {
            fTime = forughtTweens[i].duration + forughtTweens[i].delay;
            if(fTime > fMax) {
                tweener = forughtTweens[i];
                fMax = fTime;
            }
        }

        return tweener;
    }

    // --------------------------------------------------
    // Name : RegistFinished()
    // Desc :
    // --------------------------------------------------
    private static void RegistFinished(MonoBehaviour _target, string _functionName, UITweener _tweener) {
        // The callback is bound by method name and marked one-shot, so it fires once when the
        // tween finishes and must be registered again for a later replay.
        EventDelegate finished = new EventDelegate(_target, _functionName);
        finished.oneShot = true;

        _tweener.AddOnFinished(finished);
    }

    #region Direction
    // --------------------------------------------------
    // Name : RegistSequence()
    // Desc :
    // --------------------------------------------------
    private void RegistSequence() {
        // Keys are list positions. Awake is the only caller, so keys are added once, and a value
        // GetStartFunction does not recognise is stored as null.
        for(int i = 0; i < lst_sequence.Count; i++) {
            dic_Sequence.Add(i, GetStartFunction(lst_sequence[i]));
        }
    }

    // --------------------------------------------------
    // Name : GetStartFunction()
    // Desc :
    // --------------------------------------------------
    private VoidVoidDelegate GetStartFunction(DirectionSequence _sequence) {
        switch(_sequence) {
            case DirectionSequence.RANK:
            return new VoidVoidDelegate(RankSequence);
            case DirectionSequence.RANK_BACK:
            return new VoidVoidDelegate(ClearTimeAndConditionAndMapName);

            case DirectionSequence.PLAYER:
            return new VoidVoidDelegate(PlayerSequence);
            case DirectionSequence.NORMAL_ITEM:
            return new VoidVoidDelegate(NormalItemSequence);
            case DirectionSequence.ADD_ITEM:
            return new VoidVoidDelegate(AddItemSequence);
        }

        return null;
    }

    public void SequenceStart() {
        // Entry point of the chain. It resets every row's reward tween endpoints and positions,
        // shows the backdrop and runs step 0, which requires lst_sequence to be non-empty.
        CommonMethod.CreateEventClosePopupVictory();

        UI_Dungeon_Result_Player[] playerList = GetComponentsInChildren<UI_Dungeon_Result_Player>();
        if(playerList != null) {
            for(int i = 0; i < playerList.Length; i++) {
                playerList[i].ResetStartPosition();
            }
        }

        txt_black.enabled = true;

        sequence = 0;
        dic_Sequence[sequence].Invoke();

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_BOSSRAID_REWARD, false), 0f);

    }

    public void OnFinishedSequence() {
        // Every step ends here; the coroutine is started by name and waits before moving on.
        StartCoroutine("_DelayTime");
    }

    // --------------------------------------------------
    // Name : RankSequence()
    // Desc :
    // --------------------------------------------------
    private void RankSequence() {
        // If the rank sprite has no tweener with a positive end time, the step is skipped at once.
        UITweener spt_Rank = GetLongTimeTweener(spt_Grade.transform);
        if(spt_Rank == null) {
            OnFinishedSequence();
            return;
        }

        UITweenerPlay(spt_Grade.transform);

        RegistFinished(this, "OnFinishedSequence", spt_Rank);
    }

    void MapNameSequence() {
        Transform mapNameRow = lbl_DungeonName.transform.parent;
        if(mapNameRow == null) {
            OnFinishedSequence();
            return;
        }

        UITweener lbl_MapName = GetLongTimeTweener(mapNameRow);
        if(lbl_MapName == null) {
            OnFinishedSequence();
            return;
        }

        UITweenerPlay(mapNameRow);

        RegistFinished(this, "OnFinishedSequence", lbl_MapName);
    }

    /// <summary>
    /// Plays all three groups together. Only MapNameSequence registers the finish callback, so when
    /// all three groups animate, the map-name tween's end advances the chain.
    /// </summary>
    void ClearTimeAndConditionAndMapName() {
        SuccessConditionSequence();
        ClearTimeSequence();
        MapNameSequence();
    }

    /// <summary>
    /// Plays the clear-time group without a finish callback; it advances the chain itself only when
    /// the group or its tweener is missing.
    /// </summary>
    private void ClearTimeSequence() {
        Transform clearTime = transform.Find("Result_Info/ClearTime");
        if(clearTime == null) {
            OnFinishedSequence();
            return;
        }

        UITweener lbl_ClearTime = GetLongTimeTweener(clearTime);
        if(lbl_ClearTime == null) {
            OnFinishedSequence();
            return;
        }

        UITweenerPlay(clearTime);
    }

    /// <summary>
    /// Same pattern as ClearTimeSequence, for the success-condition group.
    /// </summary>
    private void SuccessConditionSequence() {
        Transform successCondition = transform.Find("Result_Info/Condition_Success");
        if(successCondition == null) {
            OnFinishedSequence();
            return;
        }

        UITweener lbl_SuccessCondition = GetLongTimeTweener(successCondition);
        if(lbl_SuccessCondition == null) {
            OnFinishedSequence();
            return;
        }

        UITweenerPlay(successCondition);
    }

    /// <summary>
    /// Plays every row's own tweeners at once and advances the chain when the last row's longest
    /// tween finishes, so a row whose tweens end later than the last row's is not waited for.
    /// </summary>
    private void PlayerSequence() {
        UI_Dungeon_Result_Player[] playerList = GetComponentsInChildren<UI_Dungeon_Result_Player>();
        if(playerList == null) {
            OnFinishedSequence();
            return;
        }

        Transform target = null;
        UITweener tweener = null;
        for(int i = 0; i < playerList.Length; i++) {
            target = playerList[i].transform;
            UITweenerPlay(target);

            if(i == (playerList.Length - 1)) {
                tweener = GetLongTimeTweener(target);
                RegistFinished(this, "OnFinishedSequence", tweener);
            }
        }
    }

    /// <summary>
    /// Animates Normal_Reward only for rows that received normal rewards and waits for whichever of
    /// those tweens ends last; with no such row the chain moves on immediately.
    /// </summary>
    private void NormalItemSequence() {
        UI_Dungeon_Result_Player[] playerList = GetComponentsInChildren<UI_Dungeon_Result_Player>();
        if(playerList == null) {
            OnFinishedSequence();
            return;
        }

        Transform target = null;
        UITweener tweener = null;
        UITweener highlighteTweener = null;
        float maxT = 0f;
        float t = 0f;
        for(int i = 0; i < playerList.Length; i++) {
            target = playerList[i].transform.Find("Normal_Reward");

            if(playerList[i].emptyNormalItemBox == false) {
                UITweenerPlay(target);

                highlighteTweener = GetLongTimeTweener(target);

                t = (highlighteTweener.delay + highlighteTweener.duration);
                if(t > maxT) {
                    tweener = highlighteTweener;
                    maxT = t;
                }
            }
        }

        if(tweener == null) {
            OnFinishedSequence();
        }
        else {
            RegistFinished(this, "OnFinishedSequence", tweener);
        }
    }

    /// <summary>
    /// Same as NormalItemSequence but for the Add_Reward groups, judged by emptyAddItemBox.
    /// </summary>
    private void AddItemSequence() {
        UI_Dungeon_Result_Player[] playerList = GetComponentsInChildren<UI_Dungeon_Result_Player>();
        if(playerList == null) {
            OnFinishedSequence();
            return;
        }

        Transform target = null;
        UITweener tweener = null;
        UITweener highlighteTweener = null;
        float maxT = 0f;
        float t = 0f;
        for(int i = 0; i < playerList.Length; i++) {
            target = playerList[i].transform.Find("Add_Reward");

            if(playerList[i].emptyAddItemBox == false) {
                UITweenerPlay(target);

                highlighteTweener = GetLongTimeTweener(target);

                t = (highlighteTweener.delay + highlighteTweener.duration);
                if(t > maxT) {
                    tweener = highlighteTweener;
                    maxT = t;
                }
            }
        }

        if(tweener == null) {
            OnFinishedSequence();
        }
        else {
            RegistFinished(this, "OnFinishedSequence", tweener);
        }

        //
        // normalBox 연출 묶음
        //
        for(int i = 0; i < playerList.Length; i++) {
            // A second pass covers rows with normal rewards. Rows that also have add rewards get
            // the second portrait faded in, and each Normal_Reward group is replayed. Its tweeners
            // read from and to while playing, so after UpdateNormalItemBox the replay holds alpha
            // at 1 and moves the group from -58 to 156.
            target = playerList[i].transform.Find("Normal_Reward");

            if(playerList[i].emptyNormalItemBox == false) {
                // 보상이 둘다 있을 경우에는 Picture 텍스쳐를 씌어준다.
                if(playerList[i].emptyAddItemBox == false &&
                playerList[i].emptyNormalItemBox == false) {
                    playerList[i].AddPicture();
                }

                tweener = GetLongTimeTweener(target);

                UITweenerPlay(target);
                playerList[i].UpdateNormalItemBox();
            }
        }
    }

    #endregion
    /// <summary>
    /// Pauses after the step at sequence, then runs the next one. With five steps and five delays,
    /// step 4 finishing waits lst_DelayTime[4], sequence becomes 5, and since no key 5 exists the
    /// countdown starts. If the delay list has no entry for the current step, the chain ends
    /// without waiting.
    /// </summary>
    IEnumerator _DelayTime() {
        if(lst_DelayTime.Count > sequence) {
            yield return new WaitForSeconds(lst_DelayTime[sequence]);

            ++sequence;

            if(dic_Sequence.ContainsKey(sequence) == false) {
                directionEnd = true;
                lbl_remainTime.enabled = true;
            }
            else {
                dic_Sequence[sequence].Invoke();
            }
        }
        else {
            directionEnd = true;
            lbl_remainTime.enabled = true;
        }
    }
}
