/*
 * Builds the reward strip for one quest. initUI picks the scroll-table or MMO-table rewards for
 * the quest, keeps the item, gold and experience entries that exist, and feeds them to a recycling
 * list view through two callbacks. It then shifts the strip sideways so that fewer entries stay
 * centered. The list view asks OnGetQuestRewardCount for the size and calls OnUpdateQuestReward
 * for each slot, which fills the icon and label from the matching item table. _list_QuestSlot is
 * the state both sides share: it is cleared on every initUI before being refilled, and the panel
 * is hidden whenever it ends up empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Quest_RewardDisplay : MonoBehaviour
{
    /// <summary>
    /// One reward row: a type code, a table id, an amount, and the completion step it was built
    /// for.
    /// </summary>
    public class RewardInfo
    {
        public eQuestCompleteSTEP eOverStep;

        public int type { get; set; }
        public int id { get; set; }
        public int count { get; set; }

        public RewardInfo()
        {
            type = 0;
            id = 0;
            count = 0;
            eOverStep = eQuestCompleteSTEP.NONE;
        }

        public RewardInfo(int _type, int _id, int _count, eQuestCompleteSTEP _eOverType)
        {
            type = _type;
            id = _id;
            count = _count;
            eOverStep = _eOverType;
        }

        /// <summary>
        /// eOverStep is not assigned here and keeps the enum's default value.
        /// </summary>
        public RewardInfo(int _type, int _id, int _count)
        {
            type = _type;
            id = _id;
            count = _count;
        }
    }

    private UILabel lbl_title;                                          // 의뢰 제목

    private TweenAlpha tween_alpha;                                // 페이드인 유지 트윈

    private Transform tran_scroll;                                  // 보상목록 중앙 정렬 여부 확인
    private QuestInfo currentQuestInfo;

    private UIScrollView scrollReward;                              // 보상목록
    private UIGrid gridReward;                                      // 보상목록

    public CUIListView listSV_Quest;
    private List<RewardInfo> _list_QuestSlot = new List<RewardInfo>();

    /// <summary>
    /// Fixed table ids used for the gold and experience entries, since the quest tables store those
    /// rewards as plain amounts.
    /// </summary>
    private const int TABLE_GOLD_ID = 50000001;
    private const int TABLE_EXP_ID = 50000006;

    #region Init
    /// <summary>
    /// At most three reward entries are produced, and there is one start position for each possible
    /// count.
    /// </summary>
    private const int MAX_ITEM = 3;
    /// <summary>
    /// Strip positions indexed by how many slots are missing: index 0 for three rewards, 1 for two,
    /// 2 for one.
    /// </summary>
    private Vector3[] arrItemStartPos = null;
    /// <summary>
    /// Original local position of ListSlots, read once so that later shifts never become the new
    /// base.
    /// </summary>
    private Vector3 tranPos_Scroll;
    #endregion

    // 내부 위젯 할당
    private void initWidget()
    {
        // Each lookup runs only while its field is still null, so repeated initUI calls reuse the
        // widgets already found.
        if (lbl_title == null)
        {
            lbl_title = this.transform.Find("Frame/Title/lbl_title").GetComponent<UILabel>();
        }

        if (tween_alpha == null)
        {
            tween_alpha = this.transform.Find("Frame").GetComponent<TweenAlpha>();
        }

        if (scrollReward == null)
        {
            scrollReward = this.transform.Find("Frame/ListSlots/ScrollView").GetComponent<UIScrollView>();
        }

        if (gridReward == null)
        {
            gridReward = this.transform.Find("Frame/ListSlots/ScrollView/Grid").GetComponent<UIGrid>();
        }

        if (tran_scroll == null)
        {
            tran_scroll = this.transform.Find("Frame/ListSlots").GetComponent<Transform>();
            // Captured only on the first lookup, before SetReward has ever moved the strip.
            tranPos_Scroll = tran_scroll.localPosition;
        }

        #region 최초 좌표 순서
        if (tran_scroll != null)
        {
            // Rebuilt on every call from the same stored base, so the offsets never accumulate.
            arrItemStartPos = new Vector3[MAX_ITEM];

            arrItemStartPos[0] = tranPos_Scroll;

            Vector3 tempPos = arrItemStartPos[0];
            // Each step adds half a cell. With cellWidth 100 and base x 0 the positions are x 0,
            // 50 and 100, so two entries shift by 50 and one entry by 100.
            tempPos.x += gridReward.cellWidth * 0.5f;
            arrItemStartPos[1] = tempPos;

            tempPos = arrItemStartPos[1];
            tempPos.x += gridReward.cellWidth * 0.5f;
            arrItemStartPos[2] = tempPos;
        }
        #endregion

        // Leaves the panel hidden; initUI turns it back on only when rewards were found.
        SetVisible(false);
    }


    #region UI 초기화 및 파괴
    public void initUI(QuestInfo _info)
    {
        // A null quest only hides the panel; no widgets are looked up and the previous list is
        // left as it was.
        if (_info == null)
        {
            SetVisible(false);
            return;
        }

        initWidget();
        if (currentQuestInfo == null)
            currentQuestInfo = new QuestInfo();

        currentQuestInfo = _info;
        // Clearing before SetReward keeps entries from an earlier quest out of the new list.
        Reset_RewardList();
        SetReward();

        // SetReward fills _list_QuestSlot only through SetQuestData, so a count of zero here means
        // no reward passed its checks.
        if (_list_QuestSlot.Count == 0)
        {
            SetVisible(false);
        }
        else
        {
            SetVisible(true);
        }

        // Layout and scroll reset run after the list is filled, so the new slots are placed from
        // the start of the scroll area.
        gridReward.repositionNow = true;
        scrollReward.ResetPosition();

        if (tween_alpha)
        {
            // Restarting the alpha tween from its beginning makes the fade run again on every
            // initUI, not only on first display.
            tween_alpha.ResetToBeginning();
            tween_alpha.PlayForward();
        }
    }

    void Reset_RewardList()
    {
        listSV_Quest.Clear();
        _list_QuestSlot.Clear();

        if (listSV_Quest != null)
        {
            // Reassigning both callbacks before Init points the list view at this component's
            // count and update methods.
            listSV_Quest.OnUpdateItem = OnUpdateQuestReward;
            listSV_Quest.OnGetItemCount = OnGetQuestRewardCount;

            listSV_Quest.Init(false);
        }
    }

    // 객체 파괴시
    private void OnDestroy()
    {
        ClearInfo();
    }
    #endregion


    #region 페이드 인/아웃
    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }
    #endregion


    #region 세팅
    // 정보 초기화
    private void ClearInfo()
    {
        // Called from OnDestroy. Each widget is touched only if initWidget found it, and the panel
        // only if one sits on this object.
        if (gridReward != null)
        {
            gridReward.Reposition();
        }

        if (scrollReward != null)
        {
            scrollReward.ResetPosition();
        }

        UIPanel tempPanel = base.GetComponent<UIPanel>();
        if (tempPanel != null)
        {
            tempPanel.Refresh();
        }
    }

    // 의뢰 보상목록 정보 세팅
    public void SetReward()
    {
        if (currentQuestInfo == null)
            return;

        // A quest counts as scroll-based when it has scroll data but no MMO data; this flag picks
        // which table row is read below.
        bool bTBDQuest = false;
        if (currentQuestInfo.QuestMMO == null && currentQuestInfo.QuestScroll != null)
            bTBDQuest = true;

        // Both rows are fetched by the same QuestID whatever the flag says; only the one matching
        // the flag is read.
        TableDataQuestMMO tableMMO = TableManager.instance.tableDataQuestMMO.GetData(currentQuestInfo.QuestID);
        TableDataQuestScroll tablever = TableManager.instance.tableDataQuestScroll.GetData(currentQuestInfo.QuestID);

        //최대 3가지중 보유한것만 되도록(우선순위 보상 -> 골드 -> 경험치)
        List<RewardInfo> tempList = new List<RewardInfo>();
        if (bTBDQuest)
        {
            // Entries are added in the order item, gold, experience, which is also the display
            // order and caps the list at three.
            if (tablever.reward1_id > 0)
            {
                tempList.Add(new RewardInfo(tablever.reward1_type, tablever.reward1_id, tablever.reward1_conunt, currentQuestInfo.eCompleteStep));
            }
            // The scroll-table gold and experience entries use the constructor without a step,
            // unlike the item entry.
            if (tablever.rewardGold > 0)
            {
                tempList.Add(new RewardInfo(0, TABLE_GOLD_ID, tablever.rewardGold));
            }
            if (tablever.rewardExp > 0)
            {
                tempList.Add(new RewardInfo(0, TABLE_EXP_ID, tablever.rewardExp));
            }
        }
        else
        {
            if (tableMMO.reward1_id > 0)
            {
                tempList.Add(new RewardInfo(tableMMO.reward1_type, tableMMO.reward1_id, tableMMO.reward1_conunt, currentQuestInfo.eCompleteStep));
            }
            // Rank selects a column of gradeRewardGold and gradeRewardExp: S is 0, A is 1, B is 2,
            // C is 3. The column only decides whether an entry appears; its amount comes from
            // QuestGuideManager. For example, a GRADE_B quest with gradeRewardGold[2] = 0 and
            // gradeRewardExp[2] = 30 gets only the item entry (if any) and an experience entry.
            // Any other rank adds no gold or experience.
            switch (currentQuestInfo.eRank)
            {
                case eQuestRank.GRADE_S:
                    if (tableMMO.gradeRewardGold[0] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_GOLD_ID
                            , QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    if (tableMMO.gradeRewardExp[0] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_EXP_ID
                            , QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    break;
                case eQuestRank.GRADE_A:
                    if (tableMMO.gradeRewardGold[1] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_GOLD_ID
                            , QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    if (tableMMO.gradeRewardExp[1] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_EXP_ID
                            , QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    break;
                case eQuestRank.GRADE_B:
                    if (tableMMO.gradeRewardGold[2] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_GOLD_ID
                            , QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    if (tableMMO.gradeRewardExp[2] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_EXP_ID
                            , QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    break;
                case eQuestRank.GRADE_C:
                    if (tableMMO.gradeRewardGold[3] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_GOLD_ID
                            , QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    if (tableMMO.gradeRewardExp[3] > 0)
                    {
                        tempList.Add(new RewardInfo(0, TABLE_EXP_ID
                            , QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo, true)
                            , currentQuestInfo.eCompleteStep));
                    }
                    break;
            }
        }

        // When no reward exists, SetQuestData is skipped and the strip keeps its last position.
        if (tran_scroll != null && tempList.Count > 0)
        {
            //위젯 중앙 정렬
            SetQuestData(tempList);
            switch (tempList.Count)
            {
                // Fewer entries pick a later start position, moving the strip right by half a cell
                // for each missing entry.
                case 3:                                 //아이콘 크기만큼 이동
                    tran_scroll.localPosition = arrItemStartPos[0];
                    break;
                case 2:
                    tran_scroll.localPosition = arrItemStartPos[1];
                    break;
                case 1:
                    tran_scroll.localPosition = arrItemStartPos[2];
                    break;
            }
        }
    }
    #endregion


    #region _list_QuestSlot (현재 Quest 관련 정보가 담겨있는 슬롯 리스트)
    public void SetQuestData(List<RewardInfo> _questList)
    {
        if (_questList != null)
        {
            for (int i = 0; i < _questList.Count; i++)
            {
                if (_questList[i] == null)
                {
                    LogMgr.Log(LogEnum.Default, "[QuestCategory_Slot] Add QuestInfo Null");
                    // Returning here keeps the entries added before the null one and skips
                    // listSV_Quest.Reset.
                    return;
                }

                SetSlot_Quest(_questList[i]);
            }
        }

        // Called once, after all entries are added, so the list view works from the full list.
        listSV_Quest.Reset();
    }

    public void SetSlot_Quest(RewardInfo _quest)
    {
        // Contains compares references, because RewardInfo does not override Equals. Two separate
        // entries with the same values are both kept; only re-adding the same object is ignored.
        if (false == _list_QuestSlot.Contains(_quest))
        {
            _list_QuestSlot.Add(_quest);
        }
    }

    public void OnUpdateQuestReward(int index, GameObject obj)
    {
        // Rejects an index past the current entries, for example index 3 when three rewards exist;
        // the slot object is then left untouched.
        if (index >= _list_QuestSlot.Count)
        {
            LogMgr.LogWarning(LogEnum.Default, "[QuestCategory_Slot] Quest index가 없습니다. - {0}", index);
            return;
        }

        SetSlotData_QuestReward(_list_QuestSlot[index], obj);
    }
    #endregion

    //보상 슬롯 하나
    public void SetSlotData_QuestReward(RewardInfo _Info, GameObject _slot)
    {
        UISprite spr_icon = _slot.transform.Find("spt_icon").GetComponent<UISprite>();
        UILabel lbl_Name = _slot.transform.Find("lbl_text").GetComponent<UILabel>();

        if (_Info.type == (int)E_ITEM_TYPE.ITEM_N)
        {
            // For normal items the id goes through GlobalUtil.Convert_BaseInfoItem. A result of -1
            // keeps the original id; any other result is written back into the stored RewardInfo
            // itself.
            int tempTableID = GlobalUtil.Convert_BaseInfoItem(_Info.id.ToString());
            if (tempTableID != -1)
                _Info.id = tempTableID;
        }

        // The icon is chosen after the conversion, so it uses the converted id.
        CommonMethod.SetSprite(spr_icon, GameItem.instance.GetIconSpritePath(_Info.type, _Info.id));

        int count = 0;
        count = _Info.count;

        switch (_Info.type)
        {
            case (int)E_ITEM_TYPE.WEALTH:
                //금,명성
                string name = count.ToString("#,##0");
                lbl_Name.text = name;
                break;
            case (int)E_ITEM_TYPE.ITEM_N: // 아이템 - 1
                TableDataBaseItem tableBase_Item = TableManager.instance.tableBaseItemInfo.GetData(_Info.id);
                if (tableBase_Item != null)
                {
                    lbl_Name.text = CommonMethod.GetLocalText( tableBase_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.ITEM_S: // 재료 - 2
                TableDataMaterialItem tableMaterial_Item = TableManager.instance.tableMaterialItem.GetData(_Info.id);
                if (tableMaterial_Item != null)
                {
                    lbl_Name.text = CommonMethod.GetLocalText( tableMaterial_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.ITEM_C: // 코인 - 3
                TableDataUpgradeItem tableCoin_Item = TableManager.instance.tableDataUpgradeItem.GetData(_Info.id);
                if (tableCoin_Item != null)
                {
                    lbl_Name.text = CommonMethod.GetLocalText(tableCoin_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.PAPERPIECE: // 종이조각 - 4
                lbl_Name.text = string.Empty;
                break;
            // Game cube entries, and any type not listed, keep whatever label text the reused slot
            // already had.
            case (int)E_ITEM_TYPE.GAMECUBE: // 게임큐브 - 5
                break;
        }
    }

    //슬롯 갯수
    public int OnGetQuestRewardCount()
    {
        // Count callback for the list view; it matches the range of indices OnUpdateQuestReward
        // can serve.
        return _list_QuestSlot.Count;
    }
}
