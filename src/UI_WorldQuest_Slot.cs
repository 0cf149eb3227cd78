/*
 * Drives one row of the world-map quest list: it paints labels, colors, sprites and effect objects
 * from a QuestInfo, and turns clicks into navigation, popups, scroll registration, warp packets or
 * server requests. SetSlotData is the entry point. It calls InitSlot to cache child widgets and
 * build the HUD tables, stores the quest and its QuestType, then runs SetHeadline, SetContents and
 * SetComplete in that order. A click flows OnClickedQuest → DecisionSlotAction → QuestPathFind →
 * Call_PathFind, and the FindPathResult that comes back decides whether a warp packet or a
 * progress request follows. Shared state is the eQuestType/questInfo pair and singletons whose
 * current quest ID of -1 means no quest is being followed; SetSlotData must run before any click
 * handler.
 */
using static CommonClass;
using MMO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using static UI_Common;
using UnityEngine;
using static CommonMethod;
using Debug = UnityEngine.Debug;

/// <summary>
/// One slot is reused for MMO and SCROLL quests; most methods branch on the stored eQuestType, and
/// the REGISTER layout swaps in a different child tree.
/// </summary>
public class UI_WorldQuest_Slot : MonoBehaviour
{
    public GameObject obj_bg = null;
    /// <summary>
    /// Completion badge root; VisibleComplete toggles it together with lbl_complete's text.
    /// </summary>
    public GameObject obj_complete = null;
    /// <summary>
    /// Parent of the category head sprite and head label; InitSlot resolves spt_category_head and
    /// lbl_head beneath it, and the MMO headline shows it.
    /// </summary>
    public GameObject obj_category = null;
    /// <summary>
    /// Scroll header root holding lbl_head and spt_icon; hidden by InitSlot and shown only by the
    /// SCROLL branch of SetHeadline.
    /// </summary>
    public GameObject obj_scrollType = null;
    UISprite spt_category_head = null;
    UILabel lbl_complete = null;
    UILabel lbl_head = null;
    UILabel lbl_title = null;
    UILabel lbl_title_register = null;
    UILabel lbl_progress = null;
    UIButton btn_info = null;
    UILabel lbl_scrollHead = null;
    UISprite spt_scrollIcon = null;
    /// <summary>
    /// Stays NONE until SetSlotData assigns it; SetContents and SetComplete return early for any
    /// type ordered below NORMAL, so an unset slot paints nothing.
    /// </summary>
    private QuestType eQuestType = QuestType.NONE;
    /// <summary>
    /// Set only by SetSlotData, and read without null checks by the click and path-finding methods,
    /// so those must not run on a slot that never received data.
    /// </summary>
    private QuestInfo questInfo = null;
    /// <summary>
    /// Parallel to strHUD: both hold 8 entries indexed by hudType - 1, so a hudType of 1..8 selects
    /// one color and one caption.
    /// </summary>
    Color32[] colorHUD = null;
    Color32 colorWhite = new Color32(255, 255, 255, 255);
    string[] strHUD = null;
    public bool bClicked = false;
    Transform slotFX = null;
    Transform completeFX = null;
    Transform tutorialFX = null;
    /// <summary>
    /// slotNormal and slotRegister are alternate layouts; after SetSlotData exactly one of them is
    /// active, chosen by the quest's eSlotScroll.
    /// </summary>
    Transform slotNormal = null;
    Transform slotRegister = null;


    /// <summary>
    /// SetHeadline picks between these two icon sprites from the scroll quest's repeatType; other
    /// repeatType values keep whatever icon the prefab already shows.
    /// </summary>
    const string SPRITE_SCROLL_SINGLE = "item_wealth_15_BB";
    const string SPRITE_SCROLL_PARTY = "item_wealth_15_AA";

    MeshRenderer[] _renderers = null;

    /// <summary>
    /// Resets the slot to a blank state. SetSlotData calls it on every refresh, so the tables are
    /// rebuilt and every label is cleared before the new quest is painted. Each Find path must
    /// exist under the slot's prefab hierarchy; a missing child makes Find return null and the
    /// chained GetComponent throw.
    /// </summary>
    public void InitSlot()
    {
        // Indexed by hudType - 1. For example, hudType 2 gives index 1, which yields the
        // MainMission caption from strHUD and the color (93, 255, 102) for both the head and title
        // labels.
        colorHUD = new Color32[8];
        colorHUD[0] = new Color32(200, 238, 255, 255); //em_hud_event
        colorHUD[1] = new Color32(93, 255, 102, 255);  //em_hud_main
        colorHUD[2] = new Color32(255, 210, 81, 255);  //em_hud_sub
        colorHUD[3] = new Color32(255, 134, 239, 255); //em_hud_day_repair
        colorHUD[4] = new Color32(255, 191, 140, 255); //em_hud_week_repair
        colorHUD[5] = new Color32(240, 162, 134, 255); //em_hud_errand
        colorHUD[6] = new Color32(255, 204, 85, 255);  //em_hud_class_change
        colorHUD[7] = new Color32(199, 255, 255, 255); //em_hud_castle

        // Captions must stay in the same order as colorHUD, because SetHeadline reads both arrays
        // with one shared index.
        strHUD = new string[8];
        strHUD[0] = CommonMethod.GetLocalText("IDS_Quest_Category_Event");
        strHUD[1] = CommonMethod.GetLocalText("IDS_Quest_Category_MainMission");
        strHUD[2] = CommonMethod.GetLocalText("IDS_Quest_Category_SubMission");
        strHUD[3] = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Single");
        strHUD[4] = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Party");
        strHUD[5] = CommonMethod.GetLocalText("IDS_Quest_Hud_Epic");
        strHUD[6] = CommonMethod.GetLocalText("IDS_Quest_Hud_ClassChange");
        strHUD[7] = CommonMethod.GetLocalText("IDS_Quest_Hud_Castle");

        // These lookups are relative to the three public roots or to this slot's own transform, so
        // the references must be assigned in the inspector before InitSlot runs.
        spt_category_head = obj_category.transform.Find("spt_head_bg").GetComponent<UISprite>();
        lbl_complete = obj_complete.transform.Find("lbl_complete").GetComponent<UILabel>();
        lbl_complete.text = string.Empty;
        lbl_head = obj_category.transform.Find("lbl_head").GetComponent<UILabel>();
        lbl_head.text = string.Empty;
        lbl_title = transform.Find("Normal/lbl_title").GetComponent<UILabel>();
        lbl_title.text = string.Empty;
        lbl_title_register = transform.Find("Register/lbl_title").GetComponent<UILabel>();
        lbl_title_register.text = string.Empty;
        lbl_progress = transform.Find("Normal/lbl_progress").GetComponent<UILabel>();
        lbl_progress.text = string.Empty;
        btn_info = transform.Find("Normal/btn_info").GetComponent<UIButton>();
        lbl_scrollHead = obj_scrollType.transform.Find("lbl_head").GetComponent<UILabel>();
        lbl_scrollHead.text = string.Empty;
        // The scroll header starts with the single-scroll caption; SetHeadline replaces it when a
        // SCROLL quest has a hudType between 1 and 8.
        lbl_scrollHead.text = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Single");
        spt_scrollIcon = obj_scrollType.transform.Find("spt_icon").GetComponent<UISprite>();
        slotNormal = transform.Find("Normal").GetComponent<Transform>();
        slotRegister = transform.Find("Register").GetComponent<Transform>();


        // All optional parts start hidden. SetHeadline shows the scroll header for SCROLL quests,
        // SetSlotData shows the info button only while the quest is proceeding, and SetComplete
        // shows the badge.
        obj_scrollType.gameObject.SetActive(false);
        btn_info.gameObject.SetActive(false);
        obj_complete.gameObject.SetActive(false);

        //FX 정리
        slotFX = transform.Find("Normal/Fx_UI_QuestListOn_A");
        // Each effect is looked up and immediately hidden; the Display_ helpers skip a missing
        // effect child, so a prefab without one of these nodes still initializes.
        Display_QuestSlotFX(false);
        completeFX = transform.Find("Normal/FX_UI_QuestListClear");
        Display_QuestCompleteFX(false);
        tutorialFX = transform.Find("Normal/FX_UI_TutorialFinger001");
        Display_TutorialFX(false);
    }

    /// <summary>
    /// Gives callers the QuestInfo last passed to SetSlotData, or null if none was passed.
    /// </summary>
    public QuestInfo GetQuestInfo()
    {
        return questInfo;
    }

    /// <summary>
    /// A null quest only logs and returns, so the slot keeps whatever it showed before and InitSlot
    /// is not run. Otherwise the slot is fully reset and repainted. The type defaults to MMO when
    /// the caller omits it.
    /// </summary>
    public void SetSlotData(QuestInfo _quest, QuestType _type = QuestType.MMO)
    {
        if (_quest == null)
        {
            LogMgr.Log(LogEnum.Default, "Inven Item Null");
            return;
        }
        InitSlot();

        eQuestType = _type;
        questInfo = _quest;


        // Runs before the layout choice, so the register title is prepared even though only the
        // REGISTER layout displays it.
        SetHeadline_Regist();

        // In the REGISTER layout none of the painters, effects or auto-process run; a click on
        // such a slot goes to OnClicked_Register instead.
        if (_quest.eSlotScroll == eQuestSlot_Scroll.REGISTER)
        {
            slotNormal.gameObject.SetActive(false);
            slotRegister.gameObject.SetActive(true);

        }
        else
        {
            slotNormal.gameObject.SetActive(true);
            slotRegister.gameObject.SetActive(false);

            // The info button is offered only for quests already in progress; OnClicked_QuestInfo
            // also does nothing for quests that are not proceeding.
            if (questInfo.Proceeding)
            {
                btn_info.gameObject.SetActive(true);
            }
            else
            {
                btn_info.gameObject.SetActive(false);
            }
            // The info button is moved vertically by type: y = 0 for MMO and y = 20 for SCROLL,
            // keeping x and z. Any other type leaves the button where the prefab placed it.
            Vector3 vLocal = btn_info.transform.localPosition;


            switch (eQuestType)
            {
                case QuestType.MMO:
                    btn_info.transform.localPosition = new Vector3(vLocal.x, 0, vLocal.z);

                    break;
                case QuestType.SCROLL:
                    btn_info.transform.localPosition = new Vector3(vLocal.x, 20.0f, vLocal.z);

                    break;
            }

            // The order matters. SetContents writes lbl_progress, then SetComplete either
            // overwrites it with the title and count once the reward is taken, or appends the
            // completion-step text to it.
            SetHeadline(eQuestType);
            SetContents(eQuestType);
            SetComplete(eQuestType);
            if (_quest.Clicked)
            {
                // The selection effect mirrors the quest's Clicked flag, while the completion
                // effect is always hidden on refresh.
                Display_QuestSlotFX(true);
            }
            else
            {
                Display_QuestSlotFX(false);
            }
            Display_QuestCompleteFX(false);

            // The tutorial finger appears only for an MMO quest whose tutorial value is exactly 1,
            // that has not been clicked and is not complete. Tutorial values above 1 are handled
            // by Exception_TutorialQuest instead.
            if (_quest.QuestMMO != null && _quest.QuestMMO.tutorial == 1 && _quest.Clicked == false && _quest.Complete == false)
                Display_TutorialFX(true);
            else
                Display_TutorialFX(false);

            // Runs last, after the slot is fully painted, because it may schedule timers that
            // simulate a click on this slot.
            AutoQuestProcess();
        }
    }

    //왼쪽 상단에 등록된거 아닌거 체크
    public void SetHeadline_Regist()
    {
        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    switch (questInfo.eSlotScroll_Register)
                    {
                        case eQuestSlot_Scroll_Register.ANYTHING:
                            lbl_title_register.text = CommonMethod.GetLocalText("IDS_Quest_Btn_Register");
                            break;
                        case eQuestSlot_Scroll_Register.SINGLE:
                            lbl_title_register.text = CommonMethod.GetLocalText("IDS_Quest_Slot_Single_Regist");
                            break;
                        case eQuestSlot_Scroll_Register.PARTY:
                            lbl_title_register.text = CommonMethod.GetLocalText("IDS_Quest_Slot_Party_Regist");
                            break;

                        default:
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The parameter shadows the field of the same name, so the type passed in decides the branch.
    /// SetSlotData passes the stored type, so both agree there.
    /// </summary>
    public void SetHeadline(QuestType eQuestType)
    {
        if (questInfo == null || eQuestType < QuestType.NORMAL)
            return;
        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    // A hudType outside 1..8 leaves the head caption empty and the label colors
                    // unchanged. Only the sprite rename and the title text are still applied.
                    int nHudType = questInfo.QuestMMO.hudType;
                    if (nHudType > 0 && nHudType <= 8)
                    {
                        int nIndex = nHudType - 1;
                        lbl_head.text = strHUD[nIndex];
                        lbl_head.color = colorHUD[nIndex];
                        lbl_title.color = colorHUD[nIndex];
                    }
                    if (spt_category_head != null)
                    {
                        string strSpriteName = spt_category_head.spriteName;
                        // The head background sprite name is rebuilt from its current name and the
                        // hudType as text, so the sprite tracks the quest's hud category.
                        strSpriteName = CommonMethod.ChangeSpriteName_Last(strSpriteName, questInfo.QuestMMO.hudType.ToString());
                        spt_category_head.spriteName = strSpriteName;
                    }

                    // The title is filled only when the table manager exists and the quest has a
                    // non-empty title key; otherwise it stays empty from InitSlot.
                    if (TableManager.instance != null && questInfo.QuestMMO.localize_title.Length > 0)
                    {
                        lbl_title.text = CommonMethod.GetQuestLocalText(questInfo.QuestMMO.localize_questtitle);
                    }

                    // MMO quests show the category head label and hide the scroll header; the
                    // SCROLL branch does the opposite, so only one header is visible.
                    lbl_head.gameObject.SetActive(true);
                    obj_scrollType.gameObject.SetActive(false);
                }
                break;
            case QuestType.SCROLL:
                {
                    int nHudType = questInfo.QuestScroll.hudType;
                    if (nHudType > 0 && nHudType <= 8)
                    {
                        int nIndex = nHudType - 1;
                        lbl_scrollHead.text = strHUD[nIndex];
                        lbl_scrollHead.color = colorHUD[nIndex];
                        lbl_title.color = colorHUD[nIndex];
                    }

                    // repeatType 4 selects the single-scroll icon and 5 the party-scroll icon. No
                    // other value changes the icon.
                    switch(questInfo.QuestScroll.repeatType)
                    {
                        case 4:
                            spt_scrollIcon.spriteName = SPRITE_SCROLL_SINGLE;
                            break;
                        case 5:
                            spt_scrollIcon.spriteName = SPRITE_SCROLL_PARTY;
                            break;
                    }

                    if (spt_category_head != null)
                    {
                        string strSpriteName = spt_category_head.spriteName;
                        strSpriteName = CommonMethod.ChangeSpriteName_Last(strSpriteName, questInfo.QuestScroll.hudType.ToString());
                        spt_category_head.spriteName = strSpriteName;
                    }

                    if (TableManager.instance != null && questInfo.QuestScroll.localize_title.Length > 0)
                    {
                        lbl_title.text = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_questtitle);
                    }

                    lbl_head.gameObject.SetActive(false);
                    obj_scrollType.gameObject.SetActive(true);
                }
                break;
        }      
    }

    /// <summary>
    /// Replaces only the last character of a sprite name. For example, "head_2" with "5" becomes
    /// "head_5". An empty original name makes Substring throw, because the length passed would be
    /// -1.
    /// </summary>
    private string ChangeSpriteName(string _oriName, string _changeName)
    {
        string changeName = _oriName.Substring(0, _oriName.Length - 1);
        return changeName + _changeName;
    }

    /// <summary>
    /// Builds the progress line as the localized description, followed by " current/required" when
    /// the quest counts something. Nothing is written if the table manager is missing or the
    /// description key is empty.
    /// </summary>
    public void SetContents(QuestType eType)
    {
        if (questInfo == null || eQuestType < QuestType.NORMAL)
            return;

        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    if (TableManager.instance != null && questInfo.QuestMMO.localize_description.Length > 0)
                    {
                        string strDesc = CommonMethod.GetQuestLocalText(questInfo.QuestMMO.localize_description);
                        // A count_condition of 0 means no counter, so only the description is
                        // shown.
                        if (questInfo.QuestMMO.count_condition > 0)
                        {
                            // A completed MMO quest whose condition is met shows the full count
                            // regardless of CurCount. For example, with count_condition 10 and
                            // CurCount 7 the text reads "desc 10/10", while an unfinished quest
                            // reads "desc 7/10".
                            if (questInfo.Complete && questInfo.IsMeet)
                            {
                                lbl_progress.text = strDesc + " " + questInfo.QuestMMO.count_condition.ToString() + "/" + questInfo.QuestMMO.count_condition.ToString();
                            }
                            else {
                                lbl_progress.text = strDesc + " " + questInfo.CurCount.ToString() + "/" + questInfo.QuestMMO.count_condition.ToString();
                            }
                        }
                        else
                        {
                            lbl_progress.text = strDesc;
                        }

                    }
                }
                break;
            case QuestType.SCROLL:
                {
                    if (TableManager.instance != null && questInfo.QuestScroll.localize_description.Length > 0)
                    {
                        string strDesc = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_description);
                        if (questInfo.QuestScroll.count_condition > 0)
                        {
                            // Scroll quests always show the live CurCount, with no met-condition
                            // override.
                            lbl_progress.text = strDesc + " " + questInfo.CurCount.ToString() + "/" + questInfo.QuestScroll.count_condition.ToString();
                        }
                        else
                        {
                            lbl_progress.text = strDesc;
                        }

                    }
                }
                break;
        }   
    }

    /// <summary>
    /// Decides the completion badge and adjusts lbl_progress, so it must run after SetContents. A
    /// rewarded quest replaces the progress line with its title plus count. A completed but
    /// unrewarded MMO quest keeps the description and appends a completion-step note.
    /// </summary>
    public void SetComplete(QuestType eType)
    {
        if (questInfo == null || eQuestType < QuestType.NORMAL)
            return;
        switch (eQuestType)
        {
            case QuestType.MMO:
                // Once the reward is taken, the text switches to the title key. The count part is
                // added only when count_condition > 0; otherwise the description from SetContents
                // remains.
                if (questInfo.Reward)
                {
                    if (TableManager.instance != null && questInfo.QuestMMO.localize_title.Length > 0)
                    {
                        string strTitle = CommonMethod.GetQuestLocalText(questInfo.QuestMMO.localize_title);
                        if (questInfo.QuestMMO.count_condition > 0)
                        {
                            lbl_progress.text = strTitle + " " + questInfo.CurCount.ToString() + "/" + questInfo.QuestMMO.count_condition.ToString();
                        }
                    }
                    VisibleComplete(true);
                    break;
                }
                else
                {
                    if (questInfo.Complete)
                    {
                        // The localized step text takes a single format argument, so the step is
                        // passed as a one-element array.
                        string[] strOver = new string[1];
                        switch (questInfo.eCompleteStep)
                        {
                            case eQuestCompleteSTEP.SETP_1:
                                strOver[0] = "1";
                                break;
                            case eQuestCompleteSTEP.SETP_2:
                                strOver[0] = "2";
                                break;
                            case eQuestCompleteSTEP.SETP_3:
                                // Step 3 shows "MAX" when the quest has reached its full count,
                                // and "3" otherwise.
                                if (false == questInfo.bFullCount)
                                {
                                    strOver[0] = "3";
                                }
                                else
                                {
                                    strOver[0] = "MAX";
                                }
                                break;
                            default:
                                strOver[0] = "0";
                                break;
                        }

                        // NONE falls to the default "0" above, but this check keeps that value
                        // from ever being appended. Each call to SetComplete appends once onto the
                        // text SetContents just wrote.
                        if (questInfo.eCompleteStep != eQuestCompleteSTEP.NONE)
                        {
                            lbl_progress.text = lbl_progress.text + " " + CommonMethod.GetLocalText("IDS_QuestInfo_OverType_Desc", strOver);
                        }

                        VisibleComplete(true);

                    }
                    else
                    {
                        VisibleComplete(false);
                    }
                    break;
                }
            case QuestType.SCROLL:
                // Scroll quests show the badge when rewarded or complete, but never append step
                // text.
                if (questInfo.Reward)
                {
                    if (TableManager.instance != null && questInfo.QuestScroll.localize_title.Length > 0)
                    {
                        string strTitle = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_title);
                        if (questInfo.QuestScroll.count_condition > 0)
                        {
                            lbl_progress.text = strTitle + " " + questInfo.CurCount.ToString() + "/" + questInfo.QuestScroll.count_condition.ToString();
                        }
                    }
                    VisibleComplete(true);
                }
                else if (questInfo.Complete)
                {
                    VisibleComplete(true);
                }
                else
                {
                    VisibleComplete(false);
                }
                break;
        }   
    }

    /// <summary>
    /// Keeps the badge object and its label in step: the label is filled with the localized
    /// complete text only while the badge is visible, and cleared when it is hidden.
    /// </summary>
    public void VisibleComplete(bool _visible)
    {
        obj_complete.gameObject.SetActive(_visible);
        if(_visible)
        {
            lbl_complete.text = CommonMethod.GetLocalText("IDS_Quest_Category_Complete");
        }
        else
        {
            lbl_complete.text = string.Empty;
        }

    }

    /// <summary>
    /// Decides whether a click should stop the current navigation and whether to path-find for this
    /// quest. It returns the result of QuestPathFind, or an untouched new FindPathResult when no
    /// branch path-finds. The flags separate a plain user click (all false), an automatic return to
    /// the NPC, a user-forced return to the NPC, and a user-forced return to hunting.
    /// </summary>
    public FindPathResult DecisionSlotAction(bool _autoReturnNPC = false, bool _UserForceReturnNPC = false, bool _UserForceReturnHunt = false)
    {
        FindPathResult result = new FindPathResult();

        if (QuestGuideManager.instance == null)
        {
            return result;
        }
        LogMgr.LogWarning(LogEnum.Default, "[Pass3] DecisionSlotAction IN~~");

        // A pending channel auto-move clears the followed quest to -1 and resets the flag, so the
        // click falls into the no-current-quest branch below.
        if (SupportManager.instance.AutoMoveCh)
        {
            NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
            SupportManager.instance.AutoMoveCh = false;
        }

        int nCurrentID = NetworkData.UserInfo.instance.GetCurrentQuestID();
        // A quest is already being followed, so navigation is stopped for this quest's ID first.
        // Path-finding then happens only when there is something to hand in: complete and not yet
        // rewarded.
        if (nCurrentID != -1)
        {
            if (QuestGuideManager.instance != null)
            {
                switch (eQuestType)
                {
                    case QuestType.MMO:
                        {
                            // A plain click, or a user-forced return to the NPC, always stops
                            // navigation. It path-finds only for a complete, unrewarded quest, so
                            // clicking an unfinished followed quest just stops movement.
                            if (!_autoReturnNPC || _UserForceReturnNPC == true)
                            {
                                QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);

                                if (questInfo.Complete && !questInfo.Reward)
                                {
                                    result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                                }
                            }
                            else if (_autoReturnNPC == true && questInfo.Complete && !questInfo.Reward)
                            {
                                if (GameOption.instance != null)
                                {
                                    // The battle-type option is read as the quest progress
                                    // priority; it decides whether an automatic return interrupts
                                    // hunting.
                                    e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
                                    switch (eProgressType)
                                    {
                                        case e_Option_QuestProgressType.HUNTING_PRIORITY: //사냥 우선이면~
                                            {
                                                // Under hunting priority an automatic return
                                                // proceeds only when the count is full for MISSION
                                                // or SYSTEM quests, or before the count is full for
                                                // TUTORIAL_CAPTURE_AI quests. Every other case
                                                // leaves navigation running and returns an empty
                                                // result.
                                                if (questInfo.bFullCount == true)
                                                {
                                                    if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.MISSION || questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.SYSTEM)
                                                    {
                                                        QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);

                                                        result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                                                    }
                                                }
                                                else
                                                {
                                                    if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.TUTORIAL_CAPTURE_AI)
                                                    {
                                                        QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);

                                                        result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                                                    }
                                                }
                                            }
                                            break;
                                        case e_Option_QuestProgressType.MISSION_PRIORITY: //퀘스트 우선이면~
                                            // Mission priority always stops navigation and heads
                                            // for the hand-in.
                                            QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);

                                            result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);

                                            LogMgr.LogWarning(LogEnum.Default, "[Pass4] MISSION_PRIORITY Naigation_Stop() IN~~");
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    case QuestType.SCROLL:
                        {
                            // Scroll quests follow the same click rule as MMO quests, but an
                            // automatic return always proceeds, as mission priority does for MMO.
                            if (!_autoReturnNPC || _UserForceReturnNPC == true)
                            {
                                QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);

                                if (questInfo.Complete && !questInfo.Reward)
                                {
                                    result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                                }
                            }
                            else if (_autoReturnNPC == true && questInfo.Complete && !questInfo.Reward)
                            {
                                QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);

                                result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);

                                LogMgr.LogWarning(LogEnum.Default, "[Pass4_SCROLL] MISSION_PRIORITY 처럼 동작하면됨 Naigation_Stop() IN~~");
                            }
                        }
                        break;
                }
            }
        }
        else
        {
            // No quest is being followed. In the field a plain or forced click first stops any
            // running auto-battle, and then path-finds. If the field has no local player
            // controller, nothing happens and the result stays empty.
            if (!_autoReturnNPC || _UserForceReturnNPC == true)
            {
                E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
                switch (eSceneType)
                {
                    case E_SceneType.FIELD:
                        WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                        if (pcController != null)
                        {
                            if (pcController.IsAuto() == true)
                            {
                                pcController.AutoStop();
                            }
                            result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                        }
                        break;
                    default:
                        result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                        break;
                }
            }
            else
            {
                // Automatic returns with no followed quest path-find directly, without touching
                // auto-battle.
                result = QuestPathFind(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns whether the NPC dialog may start for the next point. It is true when there is no
    /// point or the reward was already taken. Otherwise it is true only when PathGuideManager
    /// reports the point as the destination, meaning the player is already there.
    /// </summary>
    private bool PushStartDialog(PointInfo _nextPoint)
    {
        if (_nextPoint == null)
            return true;

        if (questInfo.Reward == false)   //보상
        {
            bool bResult = PathGuideManager.instance.IsDestination(_nextPoint);
            if(bResult == false)
            {
                LogMgr.LogWarning(LogEnum.Default, "[NPC Dialog 예외처리3] PushStartDialog~~");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs path-finding for the stored quest and copies the warp data of the next point into the
    /// result. For MMO quests it may also start the target NPC dialog; bResult_TargetNPC records
    /// whether that happened, and OnClickedQuest reads it to decide whether to request quest
    /// progress.
    /// </summary>
    private FindPathResult QuestPathFind(bool _autoReturnNPC = false, bool _UserForceReturnNPC = false, bool _UserForceReturnHunt = false)
    {
        FindPathResult result = new FindPathResult();

        bool bResult = false;

        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    // All three flags are passed through, so PathGuideManager can choose a
                    // return-to-NPC or return-to-hunt point.
                    PointInfo nextPoint = Call_PathFind(questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);

                    // The warp fields are copied only from a non-null point; Call_PathFind returns
                    // null for level-up quests that are not complete and for the portal-box case.
                    if (nextPoint != null)
                    {
                        result.direct_warp = nextPoint._directWarp;
                        result.region_code = nextPoint._region_code;
                        result.dest_sub_type = nextPoint._dest_sub_type;
                    }

                    // The NPC dialog is attempted only when the quest alarm UI is active and
                    // PushStartDialog allows it, so a player far from the NPC just walks there.
                    if (UI_WorldQuest_Alarm.instance != null && UI_WorldQuest_Alarm.instance.isActiveAndEnabled && PushStartDialog(nextPoint))
                    {
                        bResult = UI_WorldQuest_Alarm.instance.ExecuteTargetNPC(questInfo.QuestID);
                    }

                    // No dialog was started and the quest has no ending NPC (npc_end_id 0), so
                    // completion is handled on the spot. After a plain click, a second path-find
                    // with the return-hunt flag set sends the player back to hunting.
                    if (false == bResult && questInfo.QuestMMO.npc_end_id == 0)
                    {
                        ImmediatelyComplete(_autoReturnNPC, _UserForceReturnNPC);

                        if (_autoReturnNPC == false && _UserForceReturnNPC == false)
                        {
                            Call_PathFind(questInfo.QuestID, false, false, true);
                        }
                    }
                }
                break;
            case QuestType.SCROLL:
                {
                    // Scroll quests path-find with default flags, and always try immediate
                    // completion, since nothing here starts an NPC dialog for them.
                    PointInfo nextPoint = Call_PathFind(questInfo.QuestID);

                    if (nextPoint != null)
                    {
                        result.direct_warp = nextPoint._directWarp;
                        result.region_code = nextPoint._region_code;
                        result.dest_sub_type = nextPoint._dest_sub_type;
                    }

                    ImmediatelyComplete();
                }
                break;
        }

        // Stays false for every SCROLL path, so OnClickedQuest treats scroll clicks as not handled
        // by an NPC.
        result.bResult_TargetNPC = bResult;
        return result;
    }

    /// <summary>
    /// Handles a quest that can be finished without walking to an NPC. A complete, proceeding,
    /// unrewarded quest opens its info window in immediate-complete mode, or the scroll window. A
    /// proceeding MMO quest that is not complete may start its tutorial, open the quest category,
    /// or open its info. Returns at once when the guide manager is missing.
    /// </summary>
    public void ImmediatelyComplete(bool _autoReturnNPC = false, bool _UserForceReturnNPC = false)
    {
        if (QuestGuideManager.instance == null)
        {
            return;
        }

        LogMgr.LogWarning(LogEnum.Default, "[Pass5] ImmediatelyComplete IN~~");

        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    if (GameOption.instance != null)
                    {
                        e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
                        switch (eProgressType)
                        {
                            case e_Option_QuestProgressType.HUNTING_PRIORITY:
                                {
                                    // Under hunting priority, a MISSION quest that has not reached
                                    // its full count stops here for non-tutorial quests (tutorial
                                    // <= 1), at most opening the info panel. A user-forced return
                                    // to the NPC breaks out of the priority switch instead and
                                    // continues to the checks below.
                                    if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.MISSION && !questInfo.bFullCount)
                                    {
                                        if (_autoReturnNPC == false && _UserForceReturnNPC == true)
                                        {
                                            break;
                                        }

                                        if (questInfo.QuestMMO.tutorial <= 1)
                                        {
                                            if (questInfo.QuestMMO.force_info_visible == 1)
                                            {
                                                OnClicked_QuestInfo();
                                            }
                                            return;
                                        }
                                    }
                                }
                                break;
                            case e_Option_QuestProgressType.MISSION_PRIORITY:
                                LogMgr.LogWarning(LogEnum.Default, "[Pass6] ImmediatelyComplete IN~~  Skip");
                                break;
                        }
                    }
                }
                break;
            case QuestType.SCROLL:
                break;
        }


        // Auto-battle is stopped in the field before any info window opens, so the player does not
        // walk away while the completion dialog is shown.
        if(questInfo.Complete == true && questInfo.Proceeding == true && !questInfo.Reward)  //보상
        {
            E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
            switch (eSceneType)
            {
                case E_SceneType.FIELD:
                    {
                        WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                        if (pcController != null)
                        {
                            pcController.AutoStop();
                            LogMgr.LogWarning(LogEnum.Default, "[Pass7] ImmediatelyComplete IN~~ AutoStop");
                        }
                    }
                    break;
            }

            switch (eQuestType)
            {
                case QuestType.MMO:
                    // The MMO info window acts as a toggle: if it is already open this call only
                    // closes it; otherwise it opens it for this quest in immediate-complete mode.
                    if (UI_WorldQuest_Info.instance.gameObject.activeSelf == true)
                    {
                        UI_WorldQuest_Info.instance.OnClickedClose();

                        LogMgr.LogWarning(LogEnum.Default, "[Pass8] ImmediatelyComplete IN~~ UI_WorldQuest_Info 열려있으면 닫는다.");
                    }
                    else
                    {
                        if (UI_WorldQuest_Info.instance != null)
                        {
                            // The quest node is looked up by the table quest ID; if the guide
                            // manager does not know the quest, nothing opens.
                            QuestNodeInfo findMMO = QuestGuideManager.instance.FindQuest_ID(questInfo.QuestMMO.questID);
                            if (findMMO == null)
                                return;

                            UI_WorldQuest_Info.instance.SetQuestData(findMMO, DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.IMMEDIATELY_COMPLETE);

                            LogMgr.LogWarning(LogEnum.Default, "[Pass9] ImmediatelyComplete IN~~ UI_WorldQuest_Info 열기");
                        }
                    }
                    break;
                case QuestType.SCROLL:
                    if (UI_QuestInfo_Scroll.instance != null)
                    {
                        QuestNodeInfo findScroll = QuestGuideManager.instance.FindScroll_ID(questInfo.QuestScroll.questID);
                        if (findScroll == null)
                            return;

                        // The scroll window is filled from the node's own QuestInfo and type, and
                        // auto-battle is stopped again in the field after it opens.
                        UI_QuestInfo_Scroll.instance.SetScrollData(findScroll._qinfo, findScroll._qinfo.eQuestType);

                        eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
                        switch (eSceneType)
                        {
                            case E_SceneType.FIELD:
                                {
                                    WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                                    if (pcController != null)
                                    {
                                        pcController.AutoStop();
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
        }
        else if (questInfo.Complete == false && questInfo.Proceeding == true && eQuestType == QuestType.MMO && !questInfo.Reward)  //보상
        {
            // An in-progress MMO quest also toggles: an open info window is closed and nothing
            // else happens on this call.
            if (UI_WorldQuest_Info.instance.gameObject.activeSelf == true)
            {
                UI_WorldQuest_Info.instance.OnClickedClose();
                return;
            }

            QuestNodeInfo findMMO = QuestGuideManager.instance.FindQuest_ID(questInfo.QuestMMO.questID);
            if (findMMO == null)
                return;

            #region 2017-12-07 온라인 튜트리얼 돌파기
            // Starts the tutorial flow first, for quests with tutorial > 1, before any window
            // opens.
            Exception_TutorialQuest(questInfo);

            // questType 603 opens the quest category view instead of the info panel; other types
            // open the info panel only when force_info_visible is 1.
            if (questInfo.QuestMMO.questType == 603)
            {
                UI_WorldMap.instance.OpenQuestCategory(questInfo);
            }
            else
            {
                if (questInfo.QuestMMO.force_info_visible == 1)
                {
                    OnClicked_QuestInfo();
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Handles a click on a slot that still needs a scroll registered. It checks the inventory for
    /// single and party quest scrolls. If the accepted kind is missing it shows a tooltip and
    /// stops; otherwise it opens character management on consumables sorted by quest scroll.
    /// ANYTHING is blocked only when both lists are empty.
    /// </summary>
    public void OnClicked_Register()
    {
        List<CommonClass.ItemInfo> listScrollIn = GameItem.instance.GetFindItems_Kind(ItemKind.Q_SCROLL);
        List<CommonClass.ItemInfo> listScrollParty = GameItem.instance.GetFindItems_Kind(ItemKind.Q_SCROLL_PARTY);

        switch (questInfo.eSlotScroll_Register)
        {
            case eQuestSlot_Scroll_Register.ANYTHING:
                if (listScrollIn.Count == 0 && listScrollParty.Count == 0)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Slot_None_Regist"));
                    return;
                }
                break;
            case eQuestSlot_Scroll_Register.SINGLE:
                if (listScrollIn.Count == 0)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Slot_None_Regist"));
                    return;
                }
                break;
            case eQuestSlot_Scroll_Register.PARTY:
                if (listScrollParty.Count == 0)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Slot_None_Regist"));
                    return;
                }
                break;
        }

        // Private and guild lobbies skip opening character management, but the click is still
        // logged.
        E_SceneType eCurrSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (eCurrSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                break;             
            default:
                SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM, ItemSortType.TYPE_QUEST_SCROLL);
                break;
        }
        
        LogMgr.LogWarning(LogEnum.Default, "[Clicked] UI_QuestSlot_Register ~~");
    }

    /// <summary>
    /// Only MMO quests with a tutorial value above 1 start a tutorial; that value is passed to
    /// TutorialManager, and the guide manager is told to treat the quest as a tutorial exception. A
    /// value of 1 only drives the finger effect in SetSlotData.
    /// </summary>
    private void Exception_TutorialQuest(QuestInfo _qInfo)
    {
        if (_qInfo == null || eQuestType != QuestType.MMO)
                return;

        if (_qInfo.QuestMMO.tutorial > 1)
        {
            TutorialManager.instance.QuestTutorialStart(_qInfo.QuestMMO.tutorial);
        
            QuestGuideManager.instance.ExceptionQuest_Tutorial(_qInfo.QuestID);
        }
    }

    private void TutorialQuest_FX()
    {

    }

    /// <summary>
    /// Confirm callback of the "go complete" popups. It first replays the click as a user-forced
    /// return to the NPC, then, for MMO quests, records the forced goto target and clears the
    /// return-to-hunt flag. Scroll quests only get the replayed click.
    /// </summary>
    private void UserForceReturnNPC()
    {
        OnClickedQuest(false, true);

        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    if(questInfo != null)
                    {
                        QuestGuideManager.instance.SetUserForceGoto(questInfo.QuestMMO.questID);
                        QuestGuideManager.instance.Set_UserForceReturnHunt(false);
                        LogMgr.LogWarning(LogEnum.Default, "[예외처리 사냥 우선일때 되돌아가기 555] Set~~");
                    }
                }
                break;
            case QuestType.SCROLL:
                break;
        }        
    }

    /// <summary>
    /// Second-button callback of the "go hunt" popup. Under hunting priority it replays the click
    /// as a forced return to hunting and sets the matching flag in the guide manager; under mission
    /// priority it does nothing.
    /// </summary>
    private void UserForceDestination()
    {
        if(GameOption.instance != null)
        {
            e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
            switch (eProgressType)
            {
                case e_Option_QuestProgressType.HUNTING_PRIORITY:
                    {
                        OnClickedQuest(false, false, true);
                        QuestGuideManager.instance.Set_UserForceReturnHunt(true);
                        LogMgr.LogWarning(LogEnum.Default, "[예외처리 사냥 우선일때] 사냥터로 다시 돌라가기 555~~~");
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reports whether the local player is standing idle inside a portal collider that leads
    /// somewhere other than NONE or a dungeon. It always returns false while a quest is being
    /// followed, or while the local player is navigating.
    /// </summary>
    private bool Trigger_InPortalCollider()
    {
        int nCurQuestID = NetworkData.UserInfo.instance.GetCurrentQuestID();
        if (nCurQuestID != -1)
            return false;

        E_SceneType eInPortalTrigger = E_SceneType.NONE;

        E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (eSceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                {
                    if (Lobby.instance != null)
                    {
                        PC_LobbyController pcController = Lobby.instance.GetPCController();
                        if (pcController != null && !pcController.IsNavigation())
                        {
                            // The portal check runs only when the scene's player controller exists
                            // and is not navigating; otherwise eInPortalTrigger stays NONE and the
                            // method returns false.
                            eInPortalTrigger = WorldMap_PortalManager.instance.IsInPortalCollider();
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                {
                    WorldMap_PC_LobbyController pcController = WorldMapLobby.instance.GetLocalPlayerController();
                    if (pcController != null && !pcController.IsNavigation())
                    {
                        eInPortalTrigger = WorldMap_PortalManager.instance.IsInPortalCollider();
                    }
                }
                break;
            case E_SceneType.FIELD:
                {
                    WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (pcController != null && !pcController.IsNavigation())
                    {
                        // The field branch also tolerates a missing portal manager, treating it as
                        // not being in a portal.
                        if (WorldMap_PortalManager.instance == null)
                        {
                            eInPortalTrigger = E_SceneType.NONE;
                        }
                        else
                        {
                            eInPortalTrigger = WorldMap_PortalManager.instance.IsInPortalCollider();
                        }
                    }
                }
                break;
            default:
                break;
        }

        switch (eInPortalTrigger)
        {
            case E_SceneType.NONE:
            case E_SceneType.DUNGEON:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// Entry for a tap on the slot widget, which is also the target of the auto-process timer. Each
    /// tap performs at most one action: it closes an open quest or scroll info window, or, when no
    /// quest is followed, cancels a go-to autopilot or a gadget state. Only when none of these
    /// apply does it run OnClickedQuest.
    /// </summary>
    public void OnClickedQuest_OnlyWidget()
    {
        if (UI_WorldQuest_Info.instance.gameObject.activeSelf == true)
        {
            UI_WorldQuest_Info.instance.OnClickedClose();
            return;
        }

        if (UI_QuestInfo_Scroll.instance.gameObject.activeSelf == true)
        {
            UI_QuestInfo_Scroll.instance.OnClicked_Close();
            return;
        }

        if (NetworkData.UserInfo.instance.GetCurrentQuestID() == -1)
        {
            E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
            switch (eSceneType)
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    {
                        WorldMap_PC_LobbyController pcController = WorldMapLobby.instance.GetLocalPlayerController();
                        if (pcController != null && NetworkData.UserInfo.instance.IsAutoPilot_GoTo() == true)
                        {
                            QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1);
                            return;
                        }
                    }
                    break;
                case E_SceneType.FIELD:
                    {
                        WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                        if (pcController != null)
                        {
                            // In the field an active gadget state is dropped back to IDLE, and
                            // that alone consumes the tap.
                            if (pcController.pcState.curState == E_PC_State.ACTIVATE_GADGET)
                            {
                                pcController.pcState.ChangeState(E_PC_State.IDLE);
                                return;
                            }

                            if(NetworkData.UserInfo.instance.IsAutoPilot_GoTo() == true)
                            {
                                QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1);
                                return;
                            }
                        }
                    }
                    break;
            }
        }

        OnClickedQuest();
    }

    /// <summary>
    /// Main click handler. Ignored while a server response is pending, unless _noResponseServer is
    /// set. REGISTER slots go to OnClicked_Register. Others pass scene-specific guards, then
    /// auto-mode, navigation or idle handling that may show a popup and return. Otherwise
    /// DecisionSlotAction runs, after which a progress request and a warp packet or map leave may
    /// follow.
    /// </summary>
    public void OnClickedQuest(bool _autoReturnNPC = false, bool _UserForceReturnNPC = false, bool _UserForceReturnHunt= false, bool _noResponseServer = false)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Pass2] OnClickedQuest IN~~");

        if (!_noResponseServer && QuestGuideManager.instance.GetWaitResponseServer() == true)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Waiting] Server 응답 대기중...");
            return;
        }

        // The REGISTER layout never path-finds; registration replaces the whole click flow.
        if (questInfo.eSlotScroll == eQuestSlot_Scroll.REGISTER) //왼쪽 상단에 등록된거 아님
        {
            OnClicked_Register();
        }
        else
        {
            bool bAutoMode = false;
            bool bIsNavigation = false;

            E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
            switch (eSceneType)
            {
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    {
                        WorldMap_PC_LobbyController pcController = WorldMapLobby.instance.GetLocalPlayerController();
                        if (pcController != null)
                        {
                            #region 2017-12-07 온라인 튜트리얼 돌파기
                            // In lobby and base scenes a plain click on a non-tutorial quest
                            // clears any forced goto. If some quest is already being followed, the
                            // click only stops navigation.
                            if (_autoReturnNPC == false && _UserForceReturnNPC == false && QuestGuideManager.instance.IsTutorialQuest(questInfo.QuestID) == false)
                            {
                                QuestGuideManager.instance.ResetUserForceGoto();
                                int nCurrentID = NetworkData.UserInfo.instance.GetCurrentQuestID();
                                if (nCurrentID != -1)
                                {
                                    QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);
                                    LogMgr.LogWarning(LogEnum.Default, "[예외처리 사냥 우선일때 되돌아가기 222] Reset~~");
                                    return;
                                }
                            } 
                            #endregion

                            bIsNavigation = pcController.IsNavigation();
                        }
                    }
                    break;
                case E_SceneType.FIELD:
                    {
                        WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                        if (pcController != null && WorldMap_FieldManager.instance != null)
                        {
                            // In the field a click during a warp, or while the character's skinned
                            // mesh is hidden, is ignored.
                            if (pcController.GetIsWarp())
                            {
                                return;
                            }

                            if (pcController.GetComponentInChildren<SkinnedMeshRenderer>().enabled == false)
                            {
                                return;
                            }

                            LogMgr.LogWarning(LogEnum.Default, "=========== WorldMap_PC_Controller : {0},  Skinned : {1}", new object[] { pcController.GetIsWarp(), pcController.GetComponentInChildren<SkinnedMeshRenderer>().enabled });

                            // A dead player stops both the controller's navigation and the guide
                            // navigation, and nothing else happens.
                            if (pcController.IsDieState() == true)
                            {
                                pcController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PLAYER_DIE);
                                QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);

                                return;
                            }

                            // Only the field sets bAutoMode; lobby and base scenes can only report
                            // navigation.
                            bAutoMode = pcController.IsAutoMode();
                            bIsNavigation = pcController.IsNavigation();
                        }
                    }
                    break;
                default:
                    break;
            }

            if (bAutoMode == true)
            {
                switch (eQuestType)
                {
                    case QuestType.MMO:
                        {
                            int nCurrentID = NetworkData.UserInfo.instance.GetCurrentQuestID();
                            if (nCurrentID != -1)
                            {
                                // Auto mode on the followed quest, once it is complete but not at
                                // full count, asks under hunting priority whether to go complete
                                // it. Accepting calls UserForceReturnNPC; the other button does
                                // nothing and hunting continues. The button caption depends on
                                // whether an ending NPC exists (npc_end_id != 0).
                                if (nCurrentID == questInfo.QuestID)
                                {
                                    if (questInfo.Complete && !questInfo.bFullCount && !_autoReturnNPC && !_UserForceReturnNPC)
                                    {
                                        if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.MISSION || questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.SYSTEM)
                                        {
                                            if (GameOption.instance != null)
                                            {
                                                e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
                                                switch (eProgressType)
                                                {
                                                    case e_Option_QuestProgressType.HUNTING_PRIORITY:
                                                        {
                                                            if (questInfo.QuestMMO.npc_end_id == 0)
                                                            {
                                                                CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
                                                                    , CommonMethod.GetLocalText("IDS_Quest_Message_GoComplete")
                                                                    , CommonMethod.GetLocalText("IDS_Quest_Message_Button_Complete")
                                                                    , CommonMethod.GetLocalText("IDS_Quest_Message_Button_Hunt")
                                                                    , UserForceReturnNPC, null);
                                                            }
                                                            else
                                                            {
                                                                CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_GoComplete"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_Button_NPC"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_Button_Hunt"),
                                                                    UserForceReturnNPC, null);
                                                            }
                                                            return;
                                                        }
                                                    case e_Option_QuestProgressType.MISSION_PRIORITY:
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Auto mode while a different quest is followed: the click
                                    // only stops navigation, passing this quest's ID.
                                    QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);
                                    return;
                                }
                            }
                        }
                        break;
                    case QuestType.SCROLL:
                        break;
                }
            }
            else if (bIsNavigation == true)
            {
                // Navigating without auto mode: if a quest is followed, the click stops navigation
                // and clears the forced goto, and nothing else runs.
                int nCurrentID = NetworkData.UserInfo.instance.GetCurrentQuestID();
                if (nCurrentID != -1)
                {
                    QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, questInfo.QuestID, _autoReturnNPC, _UserForceReturnNPC);
                    QuestGuideManager.instance.ResetUserForceGoto();
                    LogMgr.LogWarning(LogEnum.Default, "[예외처리 사냥 우선일때 되돌아가기 111] Reset~~");
                    return;
                }
            }
            else
            {
                switch (eQuestType)
                {
                    case QuestType.MMO:
                        {
                            // Idle player on MISSION or SYSTEM quests: with no quest followed and
                            // a plain click on a quest that is complete, unrewarded and not at
                            // full count, hunting priority asks whether to complete now
                            // (UserForceReturnNPC) or keep hunting (UserForceDestination).
                            if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.MISSION || questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.SYSTEM)
                            {
                                int nCurrentID = NetworkData.UserInfo.instance.GetCurrentQuestID();
                                if (nCurrentID == -1)
                                {
                                    if (!_UserForceReturnNPC && !_autoReturnNPC && !_UserForceReturnHunt)
                                    {
                                        if (questInfo.Complete && !questInfo.Reward && !questInfo.bFullCount)
                                        {
                                            if (GameOption.instance != null)
                                            {
                                                e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
                                                switch (eProgressType)
                                                {
                                                    case e_Option_QuestProgressType.HUNTING_PRIORITY:
                                                        {
                                                            if (questInfo.QuestMMO.npc_end_id == 0)
                                                            {
                                                                CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_GoHunt"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_Button_Complete"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_Button_Hunt"),
                                                                    UserForceReturnNPC,
                                                                    UserForceDestination
                                                                    );
                                                            }
                                                            else
                                                            {
                                                                CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_GoHunt"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_Button_NPC"),
                                                                    CommonMethod.GetLocalText("IDS_Quest_Message_Button_Hunt"),
                                                                    UserForceReturnNPC,
                                                                    UserForceDestination
                                                                    );
                                                            }
                                                            return;
                                                        }
                                                    case e_Option_QuestProgressType.MISSION_PRIORITY:
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if(questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.REGISTER_SCROLL_IN || questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.REGISTER_SCROLL_PARTY)
                            {
                                // Scroll-registration quests that are not complete send the click
                                // to registration instead of path-finding.
                                if (questInfo.Complete == false)
                                {
                                    OnClicked_Register();
                                    return;
                                }
                            }    
                            else if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.INSPECTION)
                            {
                                // Non-tutorial INSPECTION quests that are not complete never
                                // path-find. With a makeItem ID they open the crafting UI, only
                                // when that recipe needs no NPC (Npc_Id 0). Without one they offer
                                // a paid direct move using the quest's ticket ID and fee, and
                                // confirming sends the direct-move request.
                                if (questInfo.QuestMMO.tutorial <= 1)
                                {
                                    if (questInfo.Complete == false)
                                    {
                                        if (questInfo.QuestMMO.makeItem != 0)
                                        {
                                            TableDataNormal_MakeItem<int> makeItemData = TableManager.instance.tableDataNormalMakeItem.GetData(0, questInfo.QuestMMO.makeItem);
                                            if (makeItemData != null && makeItemData.Npc_Id == 0)
                                            {
                                                SupportManager.instance.MakeItemLinkId = questInfo.QuestMMO.makeItem;
                                                SupportManager.instance.OpenMakeItem(0);
                                            }
                                        }
                                        else
                                        {
                                            CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                                                CommonMethod.GetLocalText("IDS_Quest_DirectMove"),
                                                questInfo.QuestMMO.directMoveTicketFee,
                                                questInfo.QuestMMO.directMoveTicketID,
                                                CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove"),
                                                new UICommonEvent.OnClickConfirm(() =>
                                                {
                                                    QuestGuideManager.instance.Request_Quest_DirectMove(questInfo.QuestID);
                                                }), null, UI_Common.CostType.MATERIALITEM, false);
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                        break;

                    case QuestType.SCROLL:
                        break;
                }
            }

            LogMgr.LogWarning(LogEnum.Default, "=========== UI_WorldQuest_Slot OnClickedQuest() 발생 ");

            // Every branch that did not return ends here; the flags are passed through unchanged
            // so DecisionSlotAction applies the same click semantics.
            FindPathResult findResult = DecisionSlotAction(_autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);

            // When no NPC dialog took over and the quest is neither complete nor proceeding, the
            // click starts the quest on the server. MMO passes its starting NPC ID, SCROLL passes
            // 0, and MMO then checks for a tutorial to start.
            if (findResult.bResult_TargetNPC == false)
            {
                if (questInfo.Complete == false && questInfo.Proceeding == false)
                {
                    if (QuestGuideManager.instance != null)
                    {
                        switch (eQuestType)
                        {
                            case QuestType.MMO:
                                QuestGuideManager.instance.Request_QuestProgress(questInfo.QuestID, questInfo.eQuestType, questInfo.QuestMMO.npc_start_id, true);

                                Exception_TutorialQuest(questInfo);
                                break;
                            case QuestType.SCROLL:
                                QuestGuideManager.instance.Request_QuestProgress(questInfo.QuestID, questInfo.eQuestType, 0, true);
                                break;
                        }
                    }
                }
            }

            // WARP_IN sends a dungeon portal warp. Castle destinations and unmatched subtypes use
            // the point's region code, while MINE and PVP use fixed codes. WARP_OUT leaves the
            // special map through the shortcut UI, if it exists.
            if (findResult.direct_warp == DirectWarp.WARP_IN)
            {
                if (findResult.dest_sub_type == E_FIELDSCENE_SUBTYPE.CASTLE)
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DungeonPortalWarp(MMO.WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)findResult.region_code));
                }
                else if (findResult.dest_sub_type == E_FIELDSCENE_SUBTYPE.MINE)
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DungeonPortalWarp(MMO.WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)100001));
                }
                else if (findResult.dest_sub_type == E_FIELDSCENE_SUBTYPE.PVP)
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DungeonPortalWarp(MMO.WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)100002));
                }
                else
                {
                    WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DungeonPortalWarp(MMO.WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)findResult.region_code));
                }
            }
            else if (findResult.direct_warp == DirectWarp.WARP_OUT)
            {
                if (UI_Shortcut_MMO.instance != null)
                {
                    UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
                }
            }
        }
    }

    /// <summary>
    /// Asks for confirmation before giving up a scroll quest. The scroll table is looked up by this
    /// slot's quest ID, and a missing entry shows nothing; accepting the popup calls
    /// QuestScrollGiveUp.
    /// </summary>
    public void OnQuestGiveUp()
    {
        if(questInfo == null)
            return;
        TableDataQuestScroll findData = TableManager.instance.tableDataQuestScroll.GetData(questInfo.QuestID);
        if(findData != null)
        {
            string title = CommonMethod.GetQuestLocalText(findData.localize_title);

            CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_QuestScroll_Giveup", title)
                , CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
                , true
                , QuestScrollGiveUp
                , null
                , CommonMethod.GetLocalText("IDS_System_Button_Accept"));
        }
    }

    /// <summary>
    /// Sends the give-up request only for SCROLL slots with quest data and a guide manager; an MMO
    /// slot does nothing even if the popup was shown.
    /// </summary>
    public void QuestScrollGiveUp()
    {
        if(QuestGuideManager.instance != null && questInfo != null)
        {
            switch (eQuestType)
            {
                case QuestType.SCROLL:
                    {
                        QuestGuideManager.instance.Request_QuestScroll_GiveUp(questInfo.QuestID);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The three Display_ helpers only toggle their effect object and quietly skip one that
    /// InitSlot could not find.
    /// </summary>
    public void Display_QuestSlotFX(bool bVisible)
    {
        if (slotFX != null)
            slotFX.gameObject.SetActive(bVisible);
    }

    public void Display_QuestCompleteFX(bool bVisible)
    {
        if (completeFX != null)
            completeFX.gameObject.SetActive(bVisible);
    }

    public void Display_TutorialFX(bool bVisible)
    {
        if (tutorialFX != null)
            tutorialFX.gameObject.SetActive(bVisible);
    }

    /// <summary>
    /// Opens or closes the info window for a proceeding quest. Tutorial MMO quests (tutorial &gt;
    /// 0) are blocked, except quest ID 11009, which first advances the tutorial step and then
    /// continues. A quest that is not proceeding does nothing.
    /// </summary>
    public void OnClicked_QuestInfo()
    {
        if (questInfo.QuestMMO != null && questInfo.QuestMMO.tutorial > 0)
        {
            if (questInfo.QuestID.Equals(11009))
            {
                TutorialManager.instance.TouchTutorialNextStep();
            }
            else
            {
                return;
            }
        }

        if (questInfo.Proceeding)
        {
            // Acts as a toggle: any open quest or scroll info window is closed instead of opening
            // a new one.
            if (UI_WorldQuest_Info.instance.gameObject.activeSelf == true)
            {
                UI_WorldQuest_Info.instance.OnClickedClose();
                return;
            }

            if (UI_QuestInfo_Scroll.instance.gameObject.activeSelf == true)
            {
                UI_QuestInfo_Scroll.instance.OnClicked_Close();
                return;
            }

            if (UI_WorldQuest_Info.instance != null && QuestGuideManager.instance != null)
            {
                switch (eQuestType)
                {
                    case QuestType.MMO:
                        {
                            // The MMO window needs the guide manager's node for this quest; a
                            // quest it cannot find opens nothing.
                            QuestNodeInfo findMMO = QuestGuideManager.instance.FindQuest_ID(questInfo.QuestMMO.questID);
                            if (findMMO == null)
                                return;

                            UI_WorldQuest_Info.instance.SetQuestData(findMMO, DialogType.DIALOG_MMO);
                        }
                        break;
                    case QuestType.SCROLL:
                        {
                            QuestNodeInfo findScroll = QuestGuideManager.instance.FindScroll_ID(questInfo.QuestScroll.questID);
                            if (findScroll == null)
                                return;

                            UI_QuestInfo_Scroll.instance.SetScrollData(findScroll._qinfo, findScroll._qinfo.eQuestType);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Starts path-finding to the given point unless the player is already at that destination and
    /// moving would be pointless. For MISSION or SYSTEM quests the skip applies under hunting
    /// priority when the quest is complete, unrewarded and at full count, and under mission
    /// priority when it is complete and unrewarded. The check switches on the quest's own type.
    /// </summary>
    private void DecisionPathStart(PointInfo _pInfo)
    {
        if (questInfo == null || _pInfo == null)
            return;

        bool bIsDestination = PathGuideManager.instance.IsDestination(_pInfo);
        if (bIsDestination)
        {
            switch (questInfo.eQuestType)
            {
                case QuestType.MMO:
                    {
                        if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.MISSION || questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.SYSTEM)
                        {
                            if (GameOption.instance != null)
                            {
                                e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
                                switch (eProgressType)
                                {
                                    case e_Option_QuestProgressType.HUNTING_PRIORITY:
                                        {
                                            if (questInfo.Complete == true && questInfo.Reward == false && questInfo.bFullCount == true)
                                            {
                                                LogMgr.LogWarning(LogEnum.Default, "[PathFind Skip] DecisionPathStart 목적지에서 이동할 이유가 없어서 길찾기 중단함1");
                                                return;
                                            }
                                        }
                                        break;
                                    case e_Option_QuestProgressType.MISSION_PRIORITY:
                                        if (questInfo.Complete == true && questInfo.Reward == false)
                                        {
                                            LogMgr.LogWarning(LogEnum.Default, "[PathFind Skip] DecisionPathStart 목적지에서 이동할 이유가 없어서 길찾기 중단함2");
                                            return;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    break;
                case QuestType.SCROLL:
                    break;
            }
        }
        PathGuideManager.instance.PathFind_Start(_pInfo);
    }
    
    /// <summary>
    /// When the player stands idle in a portal collider, with no quest followed, the slot not yet
    /// clicked and autopilot off, this selects the quest and arms an auto-start after the warp
    /// instead of path-finding. Returning true makes Call_PathFind return null.
    /// </summary>
    private bool IsPortalBox_SelectWarp(PointInfo _nextPoint)
    {
        if (Trigger_InPortalCollider() == true)
        {
            if (questInfo.Clicked == false && NetworkData.UserInfo.instance.IsAutoPilot() == false)
            {
                QuestGuideManager.instance.SetWarpEnterAfter_AutoStart(true);
                QuestGuideManager.instance.Select_QuestSlot(questInfo.QuestID);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Asks PathGuideManager for the next point of the quest and starts path-finding to it when the
    /// rules allow. It returns null when the guide manager is missing, when a level-up quest is not
    /// complete, or when the portal case takes over. A point at Vector3.zero counts as having no
    /// next point.
    /// </summary>
    public PointInfo Call_PathFind(int _questID, bool _autoReturnNPC = false, bool _UserForceReturnNPC = false, bool _UserForceReturnHunt = false)
    {
        if (QuestGuideManager.instance == null)
        {
            return null;
        }

        // Starts as a fresh PointInfo, so a missing table row or missing PathGuideManager still
        // returns a non-null point with its default fields, which QuestPathFind then copies.
        PointInfo nextPoint = new PointInfo();

        switch (eQuestType)
        {
            case QuestType.MMO:
                {
                    TableDataQuestMMO findData = TableManager.instance.tableDataQuestMMO.GetData(_questID);
                    if (findData != null)
                    {
                        // An incomplete level-up quest has no place to walk to, so path-finding is
                        // skipped.
                        if (findData.questType == (int)InfoManagerEnum.questType.LEVEL_UP && questInfo.Complete == false)
                        {
                            LogMgr.LogWarning(LogEnum.Default, "[PathFind Skip] LevelUp Quest미며, Complete false이다");
                            return null;
                        }

                        if (PathGuideManager.instance != null)
                        {
                            nextPoint = PathGuideManager.instance.NextPathPoint(questInfo, _autoReturnNPC, _UserForceReturnNPC, _UserForceReturnHunt);
                            if (nextPoint.position != Vector3.zero)
                            {
                                if (IsPortalBox_SelectWarp(nextPoint) == true)
                                    return null;

                                // A plain or forced click goes through DecisionPathStart's
                                // at-destination check. An automatic return of a complete,
                                // unrewarded quest applies the same priority rules as
                                // DecisionSlotAction, but starts path-finding directly.
                                if (!_autoReturnNPC || _UserForceReturnNPC == true)
                                {
                                    DecisionPathStart(nextPoint);
                                }
                                else if (_autoReturnNPC == true && questInfo.Complete && !questInfo.Reward)
                                {
                                    if (GameOption.instance != null)
                                    {
                                        e_Option_QuestProgressType eProgressType = (e_Option_QuestProgressType)GameOption.instance.BattleType;
                                        switch (eProgressType)
                                        {
                                            case e_Option_QuestProgressType.HUNTING_PRIORITY: //사냥 우선이면~
                                                if (questInfo.bFullCount == true)
                                                {
                                                    PathGuideManager.instance.PathFind_Start(nextPoint);
                                                }
                                                else
                                                {
                                                    if (questInfo.QuestMMO.questType == (int)InfoManagerEnum.questType.TUTORIAL_CAPTURE_AI)
                                                        PathGuideManager.instance.PathFind_Start(nextPoint);
                                                }
                                                break;
                                            case e_Option_QuestProgressType.MISSION_PRIORITY: //퀘스트 우선이면~
                                                PathGuideManager.instance.PathFind_Start(nextPoint);
                                                break;
                                        }
                                    }
                                }
                                
                                // After a valid point is found, an unclicked slot is selected in
                                // the guide manager unless autopilot is already running.
                                if (questInfo.Clicked == false && NetworkData.UserInfo.instance.IsAutoPilot() == false)
                                {
                                    QuestGuideManager.instance.Select_QuestSlot(questInfo.QuestID);
                                }
                            }
                        }
                    }
                }
                break;
            case QuestType.SCROLL:
                {
                    TableDataQuestScroll findData = TableManager.instance.tableDataQuestScroll.GetData(_questID);
                    if (findData != null)
                    {
                        if (findData.questType == (int)InfoManagerEnum.questType.LEVEL_UP && questInfo.Complete == false)
                        {
                            LogMgr.LogWarning(LogEnum.Default, "[PathFind Skip] LevelUp Quest미며, Complete false이다");
                            return null;
                        }

                        if (PathGuideManager.instance != null)
                        {
                            nextPoint = PathGuideManager.instance.NextPathPoint(questInfo);
                            if (nextPoint.position != Vector3.zero)
                            {
                                if (IsPortalBox_SelectWarp(nextPoint) == true)
                                    return null;

                                // Scroll quests start path-finding to any valid point without the
                                // at-destination check.
                                PathGuideManager.instance.PathFind_Start(nextPoint);
                                if (questInfo.Clicked == false && NetworkData.UserInfo.instance.IsAutoPilot() == false)
                                {
                                    QuestGuideManager.instance.Select_QuestSlot(questInfo.QuestID);
                                }
                            }
                            else
                            {
                                // With no valid point, a scroll quest outside the field returns
                                // null. In the field it selects the slot, then auto-battles in
                                // place when the slot is clicked, and otherwise stops auto.
                                if (WorldMap_FieldManager.instance == null)
                                {
                                    return null;
                                }

                                if (questInfo.Clicked == false && NetworkData.UserInfo.instance.IsAutoPilot() == false)
                                {
                                    QuestGuideManager.instance.Select_QuestSlot(questInfo.QuestID);
                                }

                                WorldMap_PC_Controller pcController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                                if (pcController != null)
                                {
                                    if (questInfo.Clicked == true)
                                    {
                                        pcController.AutoStart(QuestTitleType.NONE);
                                    }
                                    else
                                    {
                                        pcController.AutoStop();
                                    }
                                }
                            }
                        }
                    }
                }
                break;
        }

        return nextPoint;
    }

    /// <summary>
    /// Lets one slot pick up a pending auto-process request. When the option is on and the guide
    /// manager holds a repeat type equal to this MMO quest's repeatType, and the quest is
    /// proceeding, a one-second polling timer starts. The pending type is cleared, so later slots
    /// do not trigger too.
    /// </summary>
    void AutoQuestProcess()
    {
        if (GameOption.instance.isAutoQuestProcess == false || QuestGuideManager.instance.autoProcessQuestType == QuestRepeatType.NONE)
            return;

        if (questInfo.QuestMMO != null && questInfo.QuestMMO.repeatType == (int)QuestGuideManager.instance.autoProcessQuestType && questInfo.Proceeding)
        {
            // Invoke and CancelInvoke find methods by these string names, so renaming the methods
            // would silently stop the chain.
            InvokeRepeating("WaitQuestProcess", 0.0f, 1.0f);
            QuestGuideManager.instance.autoProcessQuestType = QuestRepeatType.NONE;
        }
    }

    /// <summary>
    /// First timer stage: it repeats every second until the slot's GameObject is active. It then
    /// drops any gadget state to IDLE, starts the server-wait poll and cancels itself.
    /// </summary>
    void WaitQuestProcess()
    {
        if (gameObject.activeSelf)
        {
            if (WorldMap_FieldManager.instance != null)
            {
                WorldMap_PC_Controller localPc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (localPc != null)
                {
                    if (localPc.pcState.curState == E_PC_State.ACTIVATE_GADGET)
                    {
                        //Custom Controller 차단
                        localPc.pcState.ChangeState(E_PC_State.IDLE);
                    }
                }
            }

            InvokeRepeating("WaitQuestProcessResponServer", 0.0f, 1.0f);
            CancelInvoke("WaitQuestProcess");
        }
    }

    /// <summary>
    /// Second timer stage: it polls every second until no server response is pending. It then
    /// schedules a simulated widget tap after 0.8 seconds, except for quest ID 11009, and stops
    /// polling.
    /// </summary>
    void WaitQuestProcessResponServer()
    {
        if (QuestGuideManager.instance.GetWaitResponseServer() == false)
        {
            if (questInfo.QuestID != 11009)
                Invoke("OnClickedQuest_OnlyWidget", 0.8f);

            CancelInvoke("WaitQuestProcessResponServer");
        }
    }
}
