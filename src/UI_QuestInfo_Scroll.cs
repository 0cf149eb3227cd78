/*
 * Shows a detail popup for one quest scroll and drives its accept, direct-move, complete and
 * give-up actions. SetScrollData stores the QuestInfo, binds and resets widgets through InitQuest,
 * then fills the top, summary, contents, reward and button areas in that order. The first fill
 * that shows the panel registers it with SupportManager, passing CloseEvent as the close callback.
 * Visible keeps IsQuestInfo, chat and active state in step, and clears reward slots on hide. Click
 * handlers pick a QuestGuideManager request from the same Proceeding/Complete states that
 * SetButton uses to label the buttons.
 */
#define ENABLE_LOGS2
using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using static CommonClass;

public class UI_QuestInfo_Scroll : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static UI_QuestInfo_Scroll instance;

    public GameObject obj_top;
    public GameObject obj_summary;
    public GameObject obj_reward;
    public GameObject obj_contents;
    public GameObject obj_status_progress;
    public GameObject obj_status_complete;
    public GameObject obj_buttonGroup;

    /// <summary>
    /// True while the panel is shown; it guards against registering the popup with SupportManager
    /// twice and lets OnClicked_Close act only on an open panel.
    /// </summary>
    public bool IsQuestInfo;

    #region - TOP -

    private Transform tran_btn_giveup;
    private Transform tran_btn_right;
    private Transform tran_btn_left;

    private UISprite spt_rank;
    private UILabel lbl_title_quest;

    #endregion

    #region - SUMMARY -

    private UISprite spt_questIcon;
    private UILabel lbl_title;
    private UILabel lbl_description;
    private UILabel lbl_count;
    

    #endregion

    #region - CONTENTS -

    private UILabel lbl_npc;
    private UILabel lbl_place;

    #endregion

    #region - REWARD -

    private UILabel lbl_title_reward;
    private UILabel lbl_reward_warnning;

    #endregion

    #region - BUTTON -

    private UILabel lbl_right; // 왼쪽 오른쪽 버튼들
    private UILabel lbl_giveup_button; // 포기하기 버튼
    private UILabel lbl_buttonDirectMove_Title;
    private UILabel lbl_buttonDirectMove_Cost;
    private UISprite spt_buttonDirectMove;

    #endregion

    /// <summary>
    /// One reward line for a slot: type 0 is used here for gold and experience, and type 1 ids are
    /// converted in QuestReward_Item before display.
    /// </summary>
    public class RewardInfo
    {
        public RewardInfo()
        {
            type = 0;
            id = 0;
            count = 0;
        }
        public RewardInfo(int _type, int _id, int _count)
        {
            type = _type;
            id = _id;
            count = _count;
        }

        public int type { get; set; }
        public int id { get; set; }
        public int count { get; set; }
    }

    public QuestInfo questInfo = null;

    private List<GameObject> listItemSlots = new List<GameObject>();

    private Vector3[] arrItemStartPos;
    private UIScrollView scroll;
    private UIGrid grid;

    private int startPosIndex;

    /// <summary>
    /// colorTitle holds this many entries, indexed by the scroll's repeatType in SetSummary.
    /// </summary>
    private int MAX_COLOR = 5;
    private Color32[] colorTitle;
    private const int MAX_ITEM = 3;
    private const int TABLE_GOLD_ID = 50000001;
    private const int TABLE_EXP_ID = 50000006;
    private const string REWARD_SLOT_PATH = "Prefabs/OutGame/Quest/Reward_slot_FX";
    private string SPRITE_SCROLL_SINGLE = "item_wealth_15_B";
    private string SPRITE_SCROLL_PARTY = "item_wealth_15_A";

    /// <summary>
    /// Finds the NPC and place labels and the reward scroll view and grid here, because InitQuest
    /// writes to the labels and ClearInfo uses the scroll view and grid.
    /// </summary>
    void Awake()
    {
        UI_QuestInfo_Scroll.instance = this;

        lbl_npc = obj_contents.transform.Find("Npc/lbl_name").GetComponent<UILabel>();
        lbl_place = obj_contents.transform.Find("Location/lbl_name").GetComponent<UILabel>();

        scroll = obj_reward.transform.Find("ListSlots/ScrollView").GetComponent<UIScrollView>();
        grid = obj_reward.transform.Find("ListSlots/ScrollView/Grid").GetComponent<UIGrid>();

        // Each start position is shifted left by half a grid cell from the previous one. With
        // cellWidth 100 the three x values are 0, -50 and -100.
        arrItemStartPos = new Vector3[MAX_ITEM];
        arrItemStartPos[0] = Vector3.zero;
        Vector3 secondPos = arrItemStartPos[0];
        secondPos.x -= grid.cellWidth * 0.5f;
        arrItemStartPos[1] = secondPos;
        Vector3 thirdPos = arrItemStartPos[1];
        thirdPos.x -= grid.cellWidth * 0.5f;
        arrItemStartPos[2] = thirdPos;

        startPosIndex = 0;
        IsQuestInfo = false;
        // Hiding the panel also clears slots and restarts chat, and deactivates the object until
        // SetScrollData shows it.
        Visible(false);
    }

    /// <summary>
    /// Rebuilt on every SetScrollData call: it re-finds widgets, writes static localized captions,
    /// and hides the count label and both status badges. A status case that SetSummary does not
    /// match therefore stays hidden.
    /// </summary>
    public void InitQuest()
    {
        colorTitle = new Color32[MAX_COLOR];
        colorTitle[0] = new Color32(255, 123, 109, 255);
        colorTitle[1] = new Color32(173, 198, 255, 255); 
        colorTitle[2] = new Color32(255, 227, 129, 255); 
        colorTitle[3] = new Color32(255, 122, 108, 255); 
        colorTitle[4] = new Color32(243, 110, 255, 255);

        spt_rank = obj_reward.transform.Find("spt_rank").GetComponent<UISprite>();
        lbl_title_quest = obj_top.transform.Find("lbl_title_quest").GetComponent<UILabel>();
        
        spt_questIcon = obj_summary.transform.Find("spt_questicon").GetComponent<UISprite>();
        lbl_title = obj_summary.transform.Find("lbl_title").GetComponent<UILabel>();
        lbl_description = obj_summary.transform.Find("lbl_discription").GetComponent<UILabel>();
        lbl_count = obj_summary.transform.Find("lbl_count").GetComponent<UILabel>();
        
        lbl_npc.text = CommonMethod.GetLocalText("IDS_QuestInfo_Npc_Name");
        lbl_place.text = CommonMethod.GetLocalText("IDS_QuestInfo_Place_Name");

        lbl_title_reward = obj_reward.transform.Find("lbl_title").GetComponent<UILabel>();
        lbl_title_reward.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Reward");
        lbl_reward_warnning = obj_reward.transform.Find("lbl_warnning").GetComponent<UILabel>();
        lbl_reward_warnning.text = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Warnning");

        tran_btn_giveup = obj_buttonGroup.transform.Find("btn_giveup").GetComponent<Transform>();
        tran_btn_right = obj_buttonGroup.transform.Find("btn_right").GetComponent<Transform>();
        tran_btn_left = obj_buttonGroup.transform.Find("btn_left").GetComponent<Transform>();

        lbl_right = tran_btn_right.transform.Find("lbl_text").GetComponent<UILabel>();
        lbl_right.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");

        lbl_buttonDirectMove_Title = tran_btn_left.transform.Find("lbl_text").GetComponent<UILabel>();
        lbl_buttonDirectMove_Title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");
        lbl_buttonDirectMove_Cost = tran_btn_left.transform.Find("lbl_cost").GetComponent<UILabel>();
        spt_buttonDirectMove = tran_btn_left.transform.Find("spt_icon").GetComponent<UISprite>();

        lbl_giveup_button = tran_btn_giveup.transform.Find("lbl_text").GetComponent<UILabel>();
        lbl_giveup_button.text = CommonMethod.GetLocalText("IDS_QuestScroll_Button_Giveup");

        // Only the GameObject is hidden; SetSummary still writes lbl_count.text and appends it to
        // the description.
        lbl_count.gameObject.SetActive(false);

        obj_status_progress.gameObject.SetActive(false);
        obj_status_complete.gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes every reward slot this panel created, then re-lays out the grid, rewinds the scroll
    /// view and refreshes the panel.
    /// </summary>
    private void ClearInfo()
    {
        startPosIndex = 0;

        if (listItemSlots != null)
        {
            for (int i = 0; i < listItemSlots.Count; ++i)
            {
                if (listItemSlots == null )
                    continue;

                // Object.Destroy takes effect only at the end of the frame, so each slot is first
                // moved out of the grid; otherwise the Reposition below would still lay it out.
                listItemSlots[i].transform.parent = scroll.gameObject.transform.parent;
                GameObject.Destroy(listItemSlots[i]);
            }
            listItemSlots.Clear();
        }

        if (grid != null)
            grid.Reposition();

        if (scroll != null)
            scroll.ResetPosition();

        UIPanel panel = this.GetComponent<UIPanel>();
        if( panel != null)
            panel.Refresh();
    }

    /// <summary>
    /// A null quest only logs and returns, leaving the previous quest and widgets in place.
    /// </summary>
    public void SetScrollData(QuestInfo _quest, QuestType _type)
    {
        if (_quest == null)
        {
            LogMgr.Log(LogEnum.Default, "Inven Item Null");
            return;
        }

        questInfo = _quest;

        // InitQuest must come first because the later Set methods read the widgets and colours it
        // prepares.
        InitQuest();
        SetTop();
        SetSummary();
        SetContents();
        SetReward();
        SetButton();
                
        // If SetReward found rewards, QuestReward_Item has already registered the popup and shown
        // the panel, so this check skips a second OpenUIPopup.
        if (IsQuestInfo == false)
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.QUEST_INFO, new EventDelegate(CloseEvent));
        }

        Visible(true);
    }

    // 보여주느냐 ?
    void Visible(bool _visible)
    {
        // Showing pauses the chat UI; hiding restarts chat for the current scene and destroys the
        // reward slots. IsQuestInfo is set before the object's active state changes.
        if (_visible == true) // 보임
        {
            IsQuestInfo = true;

            if(UI_Chatting.instance != null)
			{
                UI_Chatting.instance.StopChat_UI();
			}
        }
        else // 꺼짐
        {
            IsQuestInfo = false;

            if(UI_Chatting.instance != null)
			{
                UI_Chatting.instance.StartChat_UI(CommonMethod.GetCurrentSceneName());
			}

            ClearInfo();
        }
        this.gameObject.SetActive(_visible);
    }

    // TOP
    public void SetTop()
    {
        // Rank
        if (questInfo == null)
            return;
                
        // For iconID 1 to 5, passes the current rank sprite name and that digit to
        // ChangeSpriteName_Last. Any other iconID leaves the sprite unchanged.
        switch(questInfo.QuestScroll.iconID) {
            case 1:
                spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(spt_rank.spriteName, "1");
                break;
            case 2:
                spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(spt_rank.spriteName, "2");
                break;
            case 3:
                spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(spt_rank.spriteName, "3");
                break;
            case 4:
                spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(spt_rank.spriteName, "4");
                break;
            case 5:
                spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(spt_rank.spriteName, "5");
                break;
        }
    }

    // SUMMARY
    public void SetSummary()
    {
        // Fills the quest title, icon, progress title, count, description and status badge. Each
        // text field is written only when its localization key is non-empty.
        if (questInfo == null)
        {
            return;
        }
        
        // Title Text
        if (TableManager.instance != null && questInfo.QuestScroll.localize_questtitle.Length > 0) {
            lbl_title_quest.text = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_questtitle);
        }
    
        // Sprite
        if( spt_questIcon != null) {
            switch(questInfo.QuestScroll.repeatType) {
                case (int)MMO.QuestRepeatType.TYPE_SCROLL_COLLECT: {
                    spt_questIcon.spriteName = SPRITE_SCROLL_SINGLE;
                    break;
                }
                case (int)MMO.QuestRepeatType.TYPE_SCROLL_BATTLE: {
                    spt_questIcon.spriteName = SPRITE_SCROLL_PARTY;
                    break;
                }
            }
        }
        // Title
        if (TableManager.instance != null && questInfo.QuestScroll.localize_title.Length > 0)
        {
            string titleText = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_title);
            // With title "Hunt", CurCount 2 and count_condition 5, the label reads "Hunt 2/5".
            lbl_title.text = string.Format("{0} {1}/{2}", titleText, questInfo.CurCount.ToString(), questInfo.QuestScroll.count_condition.ToString());
        }


        // Title Color
        if (questInfo.QuestScroll.repeatType < MAX_COLOR)
        {
            lbl_title.color = colorTitle[questInfo.QuestScroll.repeatType];
        }

        // Count Text
        if (lbl_count && questInfo.QuestScroll.count_condition > 0)
        {
            lbl_count.text = (questInfo.CurCount).ToString() + "/" +
                                  questInfo.QuestScroll.count_condition.ToString();
        }
        else
        {
            // With no count condition, the text is emptied so that the description built below
            // gets no count suffix.
            lbl_count.text = string.Empty;
            lbl_count.enabled = false;
        }

        // About Entire text
        if (TableManager.instance != null && questInfo.QuestScroll.localize_description.Length > 0)
        {
            string descText = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_description);
            // Joins the description and count with three spaces, for example "Defeat wolves
            // 2/5".
            string entireText = string.Format("{0}   {1}", descText, lbl_count.text);
            lbl_description.text = entireText;
        }

        // Complete plus Proceeding shows the complete badge, and so does a not-Complete quest with
        // Reward set, because that check comes before the in-progress one. Complete without
        // Proceeding matches no branch and keeps both badges hidden.
        if (questInfo.Complete == false && questInfo.Proceeding == false)
        {
            obj_status_progress.gameObject.SetActive(false);
            obj_status_complete.gameObject.SetActive(false);
        }
        else if (questInfo.Complete == true && questInfo.Proceeding == true)
        {
            obj_status_progress.gameObject.SetActive(false);
            obj_status_complete.gameObject.SetActive(true);
        }
        else if (questInfo.Complete == false && questInfo.Reward == true)
        {
            obj_status_progress.gameObject.SetActive(false);
            obj_status_complete.gameObject.SetActive(true);
        }
        else if (questInfo.Complete == false && questInfo.Proceeding == true)
        {
            obj_status_progress.gameObject.SetActive(true);
            obj_status_complete.gameObject.SetActive(false);
        }
    }

    // CONTENTS
    public void SetContents()
    {
        if (questInfo == null)
        {
            return;
        }
        // Replaces InitQuest's caption with the condition NPC's nickname. If the NPC id is not in
        // the table, the direct-complete text is shown instead.
        TableDataNPCPlayer table_data_npcPlayer = TableManager.instance.tableDataNPCPlayer.GetData(questInfo.QuestScroll.npcid_condition);
        if (table_data_npcPlayer != null)
        {
            lbl_npc.text = CommonMethod.GetLocalText(table_data_npcPlayer.localize_nickname);
        }
        else
        {
            lbl_npc.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectComplete");
        }

        // Cleared first so that an empty detail key leaves no text from a previous quest.
        lbl_place.text = string.Empty;
        if (questInfo.QuestScroll.localize_description_detail.Length > 0)
        {
            string description = CommonMethod.GetQuestLocalText(questInfo.QuestScroll.localize_description_detail);
            lbl_place.text = description;
        }
    }

    // REWARD
    public void SetReward()
    {
        // Clears old slots, then builds up to three rewards from the quest scroll table row, in
        // this order: the item reward, gold and experience.
        ClearInfo();
        TableDataQuestScroll tdqs = TableManager.instance.tableDataQuestScroll.GetData(questInfo.QuestID);
        if (tdqs == null)
        {
            return;
        }

        List<RewardInfo> infoData = new List<RewardInfo>();

        // Each entry is added only when positive. With no item, 500 gold and no experience, the
        // list holds one entry: (0, TABLE_GOLD_ID, 500).
        if (tdqs.reward1_id > 0)
        {
            infoData.Add(new RewardInfo(tdqs.reward1_type, tdqs.reward1_id, tdqs.reward1_conunt));
        }
        if (tdqs.rewardGold > 0)
        {
            infoData.Add(new RewardInfo(0, TABLE_GOLD_ID, tdqs.rewardGold));
        }
        if (tdqs.rewardExp > 0)
        {
            infoData.Add(new RewardInfo(0, TABLE_EXP_ID, tdqs.rewardExp));
        }

        if (infoData.Count > 0)
        {
            startPosIndex = 0;
            QuestReward_Item(infoData, listItemSlots, arrItemStartPos, scroll, grid, startPosIndex);
        }
    }

    // BUTTON
    public void SetButton()
    {
        // Not Proceeding takes precedence, so the accept label is shown even when Complete is set.
        // Only the in-progress state enables the left direct-move button, and that button shows
        // the ticket icon and fee.
        if (!questInfo.Proceeding)
        {
            lbl_right.text = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Accept");
            ChangeButton(tran_btn_left, false);
            ChangeButton(tran_btn_right, true);
        }
        else if(!questInfo.Complete)
        {
            lbl_right.text = CommonMethod.GetLocalText("IDS_Quest_Category_Progress");

            string iconPath = GameItem.instance.GetItemIconPath(ProductType.MaterialItem,
                               questInfo.QuestScroll.directMoveTicketID,
                               CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
            CommonMethod.SetSprite(spt_buttonDirectMove, iconPath);

            ChangeButton(tran_btn_left, true);
            ChangeButton(tran_btn_right, false);
            lbl_buttonDirectMove_Title.alignment = NGUIText.Alignment.Left;
            // The fee gets thousands separators, so 12500 becomes "12,500" and 0 becomes "0".
            lbl_buttonDirectMove_Cost.text = questInfo.QuestScroll.directMoveTicketFee.ToString("#,##0");
            spt_buttonDirectMove.gameObject.SetActive(true);
        }
        else
        {
            lbl_right.text = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Complete");

            ChangeButton(tran_btn_left, false);
            ChangeButton(tran_btn_right, true);
        }
    }

    /// <summary>
    /// Sets the UIButton state and the BoxCollider, which decides whether NGUI clicks reach the
    /// button. Then it changes the alpha of direct child labels and sprites while keeping their RGB
    /// values.
    /// </summary>
    void ChangeButton(Transform _tranBtn, bool _enable)
	{
        if (_tranBtn == null)
        {
            return;
        }

        if (!_enable)
        {
            UIButton uiButton = (_tranBtn.transform).GetComponent<UIButton>();
            uiButton.SetState(UIButtonColor.State.Disabled, true);

            BoxCollider boxCollider = (_tranBtn.transform).GetComponent<BoxCollider>();
            boxCollider.enabled = false;

            for (int i = 0; i < _tranBtn.childCount; ++i)
            {
                UILabel label = _tranBtn.GetChild(i).GetComponent<UILabel>();
                if (label != null)
                {
                    // Colour channels are floats from 0 to 1, scaled and truncated to bytes (0.5
                    // becomes 127). Alpha 80 dims the child to about 31 percent opacity.
                    label.color = new Color32((byte)(label.color.r * 255),
                                              (byte)(label.color.g * 255),
                                              (byte)(label.color.b * 255),
                                              (byte)80);
                }

                UISprite sprite = _tranBtn.GetChild(i).GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.color = new Color32((byte)(sprite.color.r * 255),
                                              (byte)(sprite.color.g * 255),
                                              (byte)(sprite.color.b * 255),
                                              (byte)80);
                }
            }
        }
        else
        {
            UIButton uiButton = (_tranBtn.transform).GetComponent<UIButton>();
            uiButton.SetState(UIButtonColor.State.Normal, true);

            BoxCollider boxCollider = (_tranBtn.transform).GetComponent<BoxCollider>();
            boxCollider.enabled = true;

            for (int i = 0; i < _tranBtn.childCount; ++i)
            {
                UILabel label = _tranBtn.GetChild(i).GetComponent<UILabel>();
                if (label != null)
                {
                    label.color = new Color32((byte)(label.color.r * 255),
                                              (byte)(label.color.g * 255),
                                              (byte)(label.color.b * 255),
                                              (byte)255);
                }

                UISprite sprite = _tranBtn.GetChild(i).GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.color = new Color32((byte)(sprite.color.r * 255),
                                              (byte)(sprite.color.g * 255),
                                              (byte)(sprite.color.b * 255),
                                              (byte)255);
                }
            }
        }
	}

    /// <summary>
    /// Shows the panel and registers the popup if needed, then fills one slot per reward and
    /// re-lays out the grid.
    /// </summary>
    void QuestReward_Item(List<RewardInfo> _infoData, List<GameObject> _slotsTo, Vector3[] _arrItemStartPos, UIScrollView ref_scroll, UIGrid ref_grid, int _startPosIndex)
    {
        if (_infoData == null || _slotsTo == null || ref_scroll == null || ref_grid == null)
        {
            return;
        }

        if (IsQuestInfo == false)
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.QUEST_INFO, new EventDelegate(CloseEvent));
        }

        Visible(true);

        for (int i = 0; i < _infoData.Count; i++)
        {
            int productType = _infoData[i].type;
            switch (productType)
            {
                // Type 1 ids go through Convert_BaseInfoItem. A result of -1 keeps the table id,
                // and any other result replaces the id in the shared RewardInfo.
                case 1:
                    int convrtItem = GlobalUtil.Convert_BaseInfoItem(_infoData[i].id.ToString());
                    if (convrtItem != -1)
                    {
                        // id update
                        _infoData[i].id = convrtItem;
                    }
                    break; 
            }

            // A slot already under the grid at this index is reused and re-initialized. If there
            // is none, the reward slot prefab is loaded from the asset bundle and added as a new
            // child.
            Transform tran = grid.GetChild(i);
            if (tran != null)
            {
                tran.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, 
                                                                GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), 
                                                                questInfo.QuestID, false);
            }
            else
            {
                GameObject goSlotSrc = RENNOTIA.AssetBundleManager.instance.Load(REWARD_SLOT_PATH, false) as GameObject;
                if (goSlotSrc != null)
                {
                    GameObject goSlot = NGUITools.AddChild(grid.gameObject, goSlotSrc);
                    if (goSlot != null)
                    {
                        goSlot.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count,
                                                                          GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), 
                                                                          questInfo.QuestID, false);
                        // Recorded so that ClearInfo can detach and destroy it when the panel is
                        // refilled or hidden.
                        listItemSlots.Add(goSlot);
                    }
                }
            }
        }

        ref_grid.Reposition();
        ref_scroll.ResetPosition();
    }

    /// <summary>
    /// Returns the characters in reverse order, so "abc" becomes "cba".
    /// </summary>
    string ReverseString(string input)
    {
        char[] charArray = input.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }

    /// <summary>
    /// Goes through SupportManager instead of hiding directly, so the registered CloseEvent runs.
    /// Clicks while the panel is hidden do nothing.
    /// </summary>
    public void OnClicked_Close()
    {
        if (IsQuestInfo)
        {
            SupportManager.instance.CloseUI();
        }
    }

    /// <summary>
    /// Hides the panel, which also clears the reward slots, and resets the world quest slot
    /// effects.
    /// </summary>
    private void CloseEvent()
    {
        Visible(false);
        UI_WorldQuest_Manager.instance.Reset_SlotFX();
    }


    /// <summary>
    /// Uses the same state order as SetButton: accept requests progress (only for a positive
    /// QuestID), in-progress opens a paid direct-move confirmation, and complete requests
    /// completion. The panel closes in every case. questInfo is not cleared on hide, so
    /// Request_DirectMove later still targets this quest.
    /// </summary>
    public void OnClicked_Any()
    {
        if (!questInfo.Proceeding)
        {
            if (QuestGuideManager.instance != null)
            {
                if (questInfo.QuestID > 0)
                {
                    QuestGuideManager.instance.Request_QuestProgress(questInfo.QuestID, questInfo.eQuestType, 0, true);
                }
            }
        }
        else if (!questInfo.Complete)
        {
            CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Quest_DirectMove"),
                                                   questInfo.QuestScroll.directMoveTicketFee, questInfo.QuestScroll.directMoveTicketID, 
                                                   CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove"), Request_DirectMove);
        }
        else
        {
            QuestGuideManager.instance.Request_QuestComplete(questInfo.QuestID, questInfo.eQuestType,0);
        }

        OnClicked_Close();
    }

    /// <summary>
    /// Opens a one-button confirmation naming the quest, with QuestScrollGiveUp as the accept
    /// action. If the quest is not in the scroll table, no popup appears.
    /// </summary>
    public void OnClicked_GiveUp()
    {
        if (questInfo == null)
        {
            return;
        }

        TableDataQuestScroll table_data_questScroll = TableManager.instance.tableDataQuestScroll.GetData(questInfo.QuestID);

        // 정말 포기하시겠습니까 창
        if (table_data_questScroll != null)
        {
            string questName = CommonMethod.GetQuestLocalText(table_data_questScroll.localize_title);
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_QuestScroll_Giveup", questName), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                                                          true, QuestScrollGiveUp, null, CommonMethod.GetLocalText("IDS_System_Button_Accept"));
        }
    }

    /// <summary>
    /// Sends the give-up request only for a quest in progress, then hides the panel directly with
    /// Visible(false).
    /// </summary>
    private void QuestScrollGiveUp()
    {
        if (QuestGuideManager.instance != null)
        {
            if (questInfo.Proceeding == true)
            {
                QuestGuideManager.instance.Request_QuestScroll_GiveUp(questInfo.QuestID);
                Visible(false);
            }
        }
    }

    /// <summary>
    /// Confirm callback from OnClicked_Any; sends the direct-move request for the quest still held
    /// in questInfo.
    /// </summary>
    public void Request_DirectMove()
    {
        if (QuestGuideManager.instance != null)
        {
            QuestGuideManager.instance.Request_Quest_DirectMove(questInfo.QuestID);
        }
    }
}
