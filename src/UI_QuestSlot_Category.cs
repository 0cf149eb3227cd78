/*
 * Fills one quest list slot from a QuestInfo and sends a tap on it to the quest info window.
 * initUI must run first. It stores the quest, finds the child labels, sprites and state objects
 * under obj_top, obj_bottomL and obj_bottomR by name, builds the three category colours and then
 * calls Set_SlotData. Set_SlotData styles the slot by repeat type, reward state and rank, and
 * picks sprite variants by swapping the last character of the current sprite name through
 * ChangeSpriteName. OnClicked_QuestInfo uses the stored quest to find its guide node, and first
 * lets UI_WorldQuest_Alarm try to handle the quest through its target NPC.
 */
#define ENABLE_LOGS2
using UnityEngine;


public class UI_QuestSlot_Category : MonoBehaviour
{
	public GameObject obj_top;
	public GameObject obj_bottomL;
	public GameObject obj_bottomR;

	//UI
	GameObject obj_complete;
	GameObject obj_progress;
	UILabel lbl_title;
	UILabel lbl_category;
	UILabel lbl_description;
	UISprite spt_head;
	UISprite spt_rank;

	/// <summary>
	/// Set_SlotData picks a colour by repeat type: index 2 for type 1, index 0 for type 2 and index
	/// 1 for type 3; the array is built in initUI, so Set_SlotData must not run before initUI.
	/// </summary>
	Color32[] colorCategory;

	//DATA
	eQuestRank currentRank;
	QuestInfo currentQuestInfo;
	#region REGION_Init
	public void initUI(QuestInfo _info)
	{
		if (currentQuestInfo == null)
		{
			currentQuestInfo = new QuestInfo();
		}
		currentQuestInfo = _info;

		// Each lookup needs the named child to exist; Find returns null for a missing child, and
		// the chained GetComponent then throws NullReferenceException.
		lbl_title = obj_top.transform.Find("lbl_title").GetComponent<UILabel>();
		lbl_category = obj_top.transform.Find("lbl_category").GetComponent<UILabel>();
		lbl_description = obj_bottomL.transform.Find("lbl_description").GetComponent<UILabel>();

		obj_complete = obj_bottomR.transform.Find("complete").GetComponent<Transform>().gameObject;
		obj_progress = obj_bottomR.transform.Find("progress").GetComponent<Transform>().gameObject;

		spt_rank = obj_bottomR.transform.Find("spt_rank").GetComponent<UISprite>();
		spt_head = obj_top.transform.Find("spt_head").GetComponent<UISprite>();

		colorCategory = new Color32[3];
		colorCategory[0] = new Color32(159, 255, 148, 255);
		colorCategory[1] = new Color32(255, 221, 87, 255);
		colorCategory[2] = new Color32(146, 221, 255, 255);

		currentRank = eQuestRank.GRADE_B;

		// This call comes last because it writes to every field resolved above.
		Set_SlotData(_info);
	}
    #endregion
    void Set_SlotData(QuestInfo _info)
    {
        lbl_description.text = CommonMethod.GetQuestLocalText(_info.QuestMMO.localize_description);
        lbl_title.text = CommonMethod.GetQuestLocalText(_info.QuestMMO.localize_questtitle);

        // Repeat types outside 1 to 3 leave the category text, the colours and the head sprite as
        // they were.
        switch (_info.QuestMMO.repeatType)
        {
            case 1://이벤트
                lbl_category.text = CommonMethod.GetLocalText("IDS_Quest_Category_Event");
                lbl_title.color = colorCategory[2];
                lbl_category.color = colorCategory[2];
                spt_head.spriteName = ChangeSpriteName(spt_head.spriteName, "3");
                break;
            case 2://반복
                lbl_category.text = CommonMethod.GetLocalText("IDS_Quest_Category_MainMission");
                lbl_title.color = colorCategory[0];
                lbl_category.color = colorCategory[0];
                spt_head.spriteName = ChangeSpriteName(spt_head.spriteName, "1");
                break;
            case 3://횟수 제한
                lbl_category.text = CommonMethod.GetLocalText("IDS_Quest_Category_SubMission");
                lbl_title.color = colorCategory[1];
                lbl_category.color = colorCategory[1];
                spt_head.spriteName = ChangeSpriteName(spt_head.spriteName, "2");
                break;
        }
        //퀘스트 완료 , 진행중중 구분 
        if (_info.Reward)//퀘스트 보상 획득
        {
            // For a rewarded quest, the complete marker takes the rank sprite's place by copying
            // its local position.
            spt_rank.gameObject.SetActive(false);

            obj_complete.gameObject.SetActive(true);
            obj_complete.transform.localPosition = spt_rank.transform.localPosition;

            obj_progress.gameObject.SetActive(false);
        }
        else if (!_info.Proceeding)//완료 대기중
        {
            // A quest that is not rewarded and not proceeding hides all three indicators.
            obj_complete.gameObject.SetActive(false);
            obj_progress.gameObject.SetActive(false);
            spt_rank.gameObject.SetActive(false);
        }
        else//퀘스트 진행중
        {

            // In this branch the active state of spt_rank stays as an earlier call left it.
            obj_complete.gameObject.SetActive(false);
            obj_progress.gameObject.SetActive(true);
        }

        currentRank = _info.eRank;

        // A tutorial value above 1 forces suffix 4 whatever the rank; the sprite name is still
        // changed even when spt_rank was hidden above.
        if (_info.QuestMMO.tutorial > 1)
        {
            spt_rank.spriteName = ChangeSpriteName(spt_rank.spriteName, "4");
        }
        else
        {
            // Ranks other than S, A, B and C keep the current sprite name.
            switch (currentRank)
            {
                case eQuestRank.GRADE_S:
                    spt_rank.spriteName = ChangeSpriteName(spt_rank.spriteName, "2");
                    break;
                case eQuestRank.GRADE_A:
                    spt_rank.spriteName = ChangeSpriteName(spt_rank.spriteName, "3");
                    break;
                case eQuestRank.GRADE_B:
                    spt_rank.spriteName = ChangeSpriteName(spt_rank.spriteName, "4");
                    break;
                case eQuestRank.GRADE_C:
                    spt_rank.spriteName = ChangeSpriteName(spt_rank.spriteName, "5");
                    break;
            }
        }
    }

	/// <summary>
	/// Only the last character is replaced, e.g. "abc1" with "3" gives "abc3"; an empty _oriName
	/// makes Substring throw ArgumentOutOfRangeException.
	/// </summary>
	string ChangeSpriteName(string _oriName, string _changeName)
    {
		string prefix = _oriName.Substring(0, _oriName.Length - 1);
		return prefix + _changeName;
	}

	//UI추적 기능
    public void OnClicked_QuestInfo()
    {
		if (currentQuestInfo == null)
			return;

		if(UI_WorldQuest_Info.instance != null)
		{
			QuestNodeInfo node = QuestGuideManager.instance.FindQuest_ID(currentQuestInfo.QuestMMO.questID);
			
			if(node == null)
			{
				return;
			}
              
			// ExecuteTargetNPC may already start the NPC dialog when the alarm's stored NPC
			// matches this quest's start or end NPC; the info window below opens in both cases.
			bool targetNPC = UI_WorldQuest_Alarm.instance.ExecuteTargetNPC(currentQuestInfo.QuestMMO.questID);
			//스크롤 퀘스트와 NPC에 의해 수행되지 않는 퀘스트 NPC에서  Info호출  NPC id가 0일경우가 없어졌지만 두면 의미가 없지 않음 

           // 몬스터 사냥 5번 해야하는 경우엔 사냥을 이미 끝내고 된 상태 바로 보상을 받아야 한다.
           if (!targetNPC && currentQuestInfo.QuestMMO.npc_end_id == 0)
            {
                // A quest with no end NPC that is complete and proceeding but not yet rewarded
                // opens in IMMEDIATELY_COMPLETE mode, e.g. Complete=true, Proceeding=true,
                // Reward=false; every other state opens in DEFAULT mode.
                if (currentQuestInfo.Complete && currentQuestInfo.Proceeding && !currentQuestInfo.Reward)
                {
                    UI_WorldQuest_Info.instance.SetQuestData(node, DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.IMMEDIATELY_COMPLETE);
                }
                else
                {
                    UI_WorldQuest_Info.instance.SetQuestData(node, DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.DEFAULT);
                }
            }
            else
            {
                UI_WorldQuest_Info.instance.SetQuestData(node, DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.DEFAULT);
            }
		}
    }
}
