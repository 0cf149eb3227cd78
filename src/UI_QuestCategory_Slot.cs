/*
 * Fills one quest slot of the quest category list from a QuestInfo. The first initUI call looks up
 * the child widgets by path and builds the localized HUD label and color tables, and later calls
 * reuse them. Each initUI first removes the reward slots it spawned before. Set_SlotData then sets
 * title, description, HUD label, color, icon and status icons, and SetReward collects the table
 * reward plus rank-based gold and experience rows for QuestReward_Item to show in the reward grid.
 * A click opens the world quest info dialog in a mode chosen from the quest's state and NPC
 * targeting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct QuestSlotInfo
{   
	public QuestInfo questInfo;
};

public class UI_QuestCategory_Slot : MonoBehaviour
{
	private GameObject obj_complete;
	private GameObject obj_progress_icon;
	private GameObject obj_complete_icon;
	
	private UILabel lbl_title;
	private UILabel lbl_category;
	private UILabel lbl_description;

	private UISprite spt_head;
	private UISprite spt_rank;

	private GameObject Dimmed;
	private GameObject CurrentQuestEffect = null;


	/// <summary>
	/// While this is null, initUI treats the widgets as not yet looked up and calls initWidget.
	/// </summary>
	private QuestInfo currentQuestInfo = null;

	private UIScrollView scrollReward;
	private UIGrid gridReward;
	/// <summary>
	/// Item ids used for the gold and experience rows that SetReward adds; they go to the reward
	/// slot like any other item id.
	/// </summary>
	private const int TABLE_GOLD_ID = 50000001;
	private const int TABLE_EXP_ID = 50000006;
	/// <summary>
	/// Both arrays hold 8 entries indexed by hudType minus one, so only hudType 1 to 8 selects a
	/// label and color.
	/// </summary>
	private Color32[] colorHUD;
	private string[] strHUD;

	private const int MAX_ITEM = 3;
	private const string REWARD_SLOT_PATH = "Prefabs/OutGame/Quest/Reward_slot_tiny";
	/// <summary>
	/// Holds only the reward slots this component spawned, so ClearInfo destroys those and never
	/// the grid children that were already there.
	/// </summary>
	private List<GameObject> listItemSlots = new List<GameObject>();
	
	/// <summary>
	/// One reward row. SetReward uses type 0 for gold and experience, and QuestReward_Item converts
	/// the id of type 1 rows.
	/// </summary>
	public class RewardInfo
	{
		public int type
		{
			get; set;
		}
		
		public int id
		{
			get; set;
		}
		
		public int count
		{
			get; set;
		}
		
		public eQuestCompleteSTEP eOverStep;
		
		
		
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
		
		
		
		
	}
	
	
	/// <summary>
	/// Every path here except the three optional lbl_text children must exist, since a missing one
	/// makes Find return null and the GetComponent call throw.
	/// </summary>
	private void initWidget()
	{
		lbl_title = transform.Find("Frame/Top/lbl_title").GetComponent<UILabel>();
		lbl_category = transform.Find("Frame/Top/lbl_category").GetComponent<UILabel>();
		lbl_description = transform.Find("Frame/Bottom/lbl_description").GetComponent<UILabel>();
		spt_head = transform.Find("Frame/Top/spt_head").GetComponent<UISprite>();
		obj_complete = transform.Find("Frame/Bottom/Right_Group/complete").GetComponent<UnityEngine.Transform>().gameObject;
		obj_progress_icon = transform.Find("Frame/Bottom/Right_Group/progress_icon").GetComponent<UnityEngine.Transform>().gameObject;
		obj_complete_icon = transform.Find("Frame/Bottom/Right_Group/complete_icon").GetComponent<UnityEngine.Transform>().gameObject;


		if(obj_complete.transform.Find("lbl_text"))
		{
			obj_complete.transform.Find("lbl_text").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");
		}

		if(obj_progress_icon.transform.Find("lbl_text"))
		{
			obj_progress_icon.transform.Find("lbl_text").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Quest_Category_Progress");
		}

		if(obj_complete_icon.transform.Find("lbl_text"))
		{
			obj_complete_icon.transform.Find("lbl_text").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");
		}

		CurrentQuestEffect = transform.Find("Frame/FX_UI_TutorialBTN002b").GetComponent<UnityEngine.Transform>().gameObject;
		Dimmed = transform.Find("Frame/spt_dimmed").GetComponent<UnityEngine.Transform>().gameObject;
		spt_rank = transform.Find("Frame/Bottom/Right_Group/spt_rank").GetComponent<UISprite>();

		scrollReward = transform.Find("Frame/Reward").GetComponent<UIScrollView>();
		gridReward = transform.Find("Frame/Reward/Grid").GetComponent<UIGrid>();

		// Entry order follows hudType: for hudType 3 the index is 2, so the category label gets
		// the SubMission text and this color.
		colorHUD = new Color32[8];
		colorHUD[0] = new Color32(146, 221, 255 ,255);
		colorHUD[1] = new Color32(159, 255, 148 ,255);
		colorHUD[2] = new Color32(255, 212, 87 ,255);
		colorHUD[3] = new Color32(255 ,174 ,240 ,255);
		colorHUD[4] = new Color32(255 ,162 ,140 ,255);
		colorHUD[5] = new Color32(240 ,100 ,95 ,255);
		colorHUD[6] = new Color32(185 ,165 ,119 ,255);
		colorHUD[7] = new Color32(140 ,207 ,249 ,255);
		
		strHUD = new string[8];
		strHUD[0] = CommonMethod.GetLocalText("IDS_Quest_Category_Event");
		strHUD[1] = CommonMethod.GetLocalText("IDS_Quest_Category_MainMission");
		strHUD[2] = CommonMethod.GetLocalText("IDS_Quest_Category_SubMission");
		strHUD[3] = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Single");
		strHUD[4] = CommonMethod.GetLocalText("IDS_QuestScrollInfo_Party");
		strHUD[5] = CommonMethod.GetLocalText("IDS_Quest_Hud_Epic");
		strHUD[6] = CommonMethod.GetLocalText("IDS_Quest_Hud_ClassChange");
		strHUD[7] = CommonMethod.GetLocalText("IDS_Quest_Hud_Castle");


		SetVisible(true);
	}

	/// <summary>
	/// The field is set before ClearInfo and SetReward run, because SetReward reads
	/// currentQuestInfo rather than the parameter.
	/// </summary>
	public void initUI(QuestInfo _info)
	{
		if(currentQuestInfo == null)
		{
			initWidget();
			currentQuestInfo = new QuestInfo();
		}

		currentQuestInfo = _info;
		ClearInfo();

		Set_SlotData(_info);
		SetReward();
	}

	/// <summary>
	/// Destroys the spawned reward slots together with the slot.
	/// </summary>
	void OnDestroy()
	{
		ClearInfo();
	}


	public void SetVisible(bool _visible)
	{
		this.gameObject.SetActive(_visible);
	}


	private void Set_SlotData(QuestInfo _info)
	{
		if(_info == null)
		{
			return;
		}

		// A hudType outside 1 to 8 leaves the category label, the colors and the head icon as an
		// earlier quest left them.
		int ihudType = _info.QuestMMO.hudType;

		if(ihudType > 0 && ihudType <= 8)//1~8
		{
			int index = ihudType-1;

			//강조색 TEXT
			lbl_category.text = strHUD[index];
			lbl_category.color = colorHUD[index];
			lbl_title.color = colorHUD[index];

			//ICON
			string sprite_name = spt_head.spriteName;
			sprite_name = CommonMethod.ChangeSpriteName_Last(sprite_name, _info.QuestMMO.hudType.ToString());
			spt_head.spriteName = sprite_name;
		}

		lbl_description.text = CommonMethod.GetQuestLocalText(_info.QuestMMO.localize_description);
		lbl_title.text = CommonMethod.GetQuestLocalText(_info.QuestMMO.localize_questtitle);
		
		// A rewarded quest hides the rank and moves the complete banner to the rank's position. It
		// also shows the complete icon, dims the slot and turns the highlight effect off.
		if(_info.Reward)
		{
			spt_rank.gameObject.SetActive(false);
			obj_complete.gameObject.SetActive(true);

			obj_complete.transform.localPosition = spt_rank.transform.localPosition;
			obj_progress_icon.gameObject.SetActive(false);
			obj_complete_icon.gameObject.SetActive(true);
			Dimmed.gameObject.SetActive(true);

			SetQuestSlotEffect(false);
		}
		else
		{
			// A quest that is not proceeding hides every status icon and the effect. A proceeding
			// quest only shows the progress icon and leaves the rank and the effect as they were.
			if(!_info.Proceeding)
			{
				obj_complete.gameObject.SetActive(false);
				obj_progress_icon.gameObject.SetActive(false);
				obj_complete_icon.gameObject.SetActive(false);
				spt_rank.gameObject.SetActive(false);
				
				SetQuestSlotEffect(false);
			}
			else// IF PROGRESS QUEST
			{
				obj_complete.gameObject.SetActive(false);
				obj_progress_icon.gameObject.SetActive(true);
				obj_complete_icon.gameObject.SetActive(false);
			}
			Dimmed.gameObject.SetActive(false);
		}
		
	}
	//현재 퀘스트 슬롯 강조 표현
	public void SetQuestSlotEffect(bool visible)
	{
		CurrentQuestEffect.gameObject.SetActive(visible);
	}


	/// <summary>
	/// Each spawned slot is moved out of the grid before Destroy. Unity finishes Destroy only at
	/// the end of the frame, so the Reposition below would otherwise still lay them out.
	/// </summary>
	void ClearInfo()
	{
		if(listItemSlots != null)
		{
			for(int i = 0; i < listItemSlots.Count; ++i)
			{
				if(listItemSlots[i] == null)
				{
					continue;
				}
				
				listItemSlots[i].transform.parent = scrollReward.gameObject.transform.parent;
				Destroy(listItemSlots[i]);
			}
			
			listItemSlots.Clear();
		}
		
		if(gridReward != null)
		{
			gridReward.Reposition();
		}
		
		if(scrollReward != null)
		{
			scrollReward.ResetPosition();
		}

		UIPanel panel = GetComponent<UIPanel>();
		if(panel != null)
		{
			panel.Refresh();
		}
	}
	
	/// <summary>
	/// A null or already rewarded quest shows no rewards, since initUI has already cleared the
	/// earlier ones.
	/// </summary>
	public void SetReward()
	{
		if((this.currentQuestInfo == null) || (this.currentQuestInfo != null && this.currentQuestInfo.Reward == true))
		{
			return;
		}
		
		// A quest id with no table row adds no rewards.
		TableDataQuestMMO _mmo = TableManager.instance.tableDataQuestMMO.GetData(this.currentQuestInfo.QuestID);
		if(_mmo == null)
		{			
			return;
		}
		
		List<RewardInfo> listData = new List<RewardInfo>();		
		
		
		// The table reward is added only when its id is positive.
		if(_mmo.reward1_id > 0)
		{
			listData.Add(new RewardInfo(_mmo.reward1_type, _mmo.reward1_id, _mmo.reward1_conunt,currentQuestInfo.eCompleteStep));
		}
		
		// The rank picks the column that decides whether gold and experience rows appear: S uses
		// 0, A uses 1, B uses 2, C uses 3, and any other rank adds neither. The amount comes from
		// QuestGuideManager, not from that column. For rank B with gradeRewardGold[2] equal to 0
		// and a positive gradeRewardExp[2], only the experience row is added.
		switch(this.currentQuestInfo.eRank)
		{
		case eQuestRank.GRADE_S:
			{
				if(_mmo.gradeRewardGold[0] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo,true),  currentQuestInfo.eCompleteStep));
				}
				if(_mmo.gradeRewardExp[0] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo,true), currentQuestInfo.eCompleteStep));
				}
				break;
			}
		case eQuestRank.GRADE_A:
			{
				if(_mmo.gradeRewardGold[1] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo,true),  currentQuestInfo.eCompleteStep));
				}
				if(_mmo.gradeRewardExp[1] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo,true),  currentQuestInfo.eCompleteStep));
				}
				break;
			}
		case eQuestRank.GRADE_B:
			{
				if(_mmo.gradeRewardGold[2] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo,true), currentQuestInfo.eCompleteStep));
				}
				if(_mmo.gradeRewardExp[2] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo,true),  currentQuestInfo.eCompleteStep));
				}
				break;
			}
		case eQuestRank.GRADE_C:
			{
				if(_mmo.gradeRewardGold[3] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(currentQuestInfo,true), currentQuestInfo.eCompleteStep));
				}
				if(_mmo.gradeRewardExp[3] > 0)
				{
					listData.Add(new RewardInfo(0, TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(currentQuestInfo,true), currentQuestInfo.eCompleteStep));
				}
				break;
			}
		};
		
		if(listData.Count > 0)
		{
			QuestReward_Item(listData);
		}
	}


	/// <summary>
	/// Returns the characters of input in reverse order.
	/// </summary>
	private string ReverseString(string input)
	{
		char[] charArray = input.ToCharArray();
		
		Array.Reverse(charArray);
		
		return new string(charArray);
	}
	
	
	
	/// <summary>
	/// For each row i it updates the grid's existing child at index i, or spawns a new reward slot
	/// when the grid has none there. Item-type ids are converted first.
	/// </summary>
	private void QuestReward_Item(List<RewardInfo> _infoData)
	{
		if(_infoData == null || _infoData.Count == 0)
		{
			return;
		}
		this.gameObject.SetActive(true);
		
		int ii = 0;
		
		if(_infoData.Count >= MAX_ITEM)
		{
			ii = MAX_ITEM;
		}
		else
		{
			ii = _infoData.Count;
		}

		for(int i=0; i<_infoData.Count; i++)
		{
			int itype = _infoData[i].type;
			if( itype == 1)
			{
				int changeItem = GlobalUtil.Convert_BaseInfoItem(_infoData[i].id.ToString());
				// A result of -1 keeps the table id unchanged.
				if(changeItem != -1)
				{
					_infoData[i].id = changeItem;
				}
			}
			
			Transform findSlot = gridReward.GetChild(i);
			if(findSlot != null)//존재하면 갱신
			{
				findSlot.GetComponent<UI_Quest_RewardSlot_Tiny>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id),currentQuestInfo.QuestID);
			}
			else//없으면 만든다.
			{
				// If the prefab fails to load, this row is skipped and the next row still runs.
				GameObject prefabItem = RENNOTIA.AssetBundleManager.instance.Load(REWARD_SLOT_PATH) as GameObject;
				
				if(prefabItem != null)
				{
					GameObject instance = NGUITools.AddChild(gridReward.gameObject, prefabItem);
					
					if(instance != null)
					{
						instance.GetComponent<UI_Quest_RewardSlot_Tiny>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count,GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id),currentQuestInfo.QuestID);
						listItemSlots.Add(instance);
					}
				}
			}
		}

		// The grid is laid out once, after every row has been placed, and the scroll view returns
		// to its start.
		gridReward.Reposition();
		scrollReward.ResetPosition();
	}

	
	
	
	
	
	
	
	/// <summary>
	/// For example, "icon_1" with "3" gives "icon_3". An empty name throws, because Substring gets
	/// a length of -1.
	/// </summary>
	private string ChangeSpriteName(string _oriName, string _changeName)
	{
		// 입력받은 이름에서 마지막 문자를 제거하고 반환합니다.
		string result = _oriName.Substring(0, _oriName.Length - 1);
		return result + _changeName;
	}

	public void OnClicked_QuestInfo()
	{
		if(currentQuestInfo == null)
		{
			return;
		}

		// Nothing happens without an info dialog instance or when the guide has no node for this
		// quest.
		if(UI_WorldQuest_Info.instance != null)
		{
			QuestNodeInfo pQuest = QuestGuideManager.instance.FindQuest_ID(currentQuestInfo.QuestMMO.questID);
			if(pQuest == null)
				return;

			//target_npc_id가 있을 경우 먼저 npc를 지정한다.
			bool npc_overlap = UI_WorldQuest_Alarm.instance.ExecuteTargetNPC(currentQuestInfo.QuestMMO.questID);

			// Immediate-complete mode is used only when no target NPC took the click, the quest
			// has no end NPC, and it is complete, proceeding and not yet rewarded. Every other
			// case opens the default mode.
			if(npc_overlap == false && currentQuestInfo.QuestMMO.npc_end_id == 0)
			{
				if(currentQuestInfo.Complete && currentQuestInfo.Proceeding && currentQuestInfo.Reward == false)
				{
					UI_WorldQuest_Info.instance.SetQuestData(pQuest,  DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.IMMEDIATELY_COMPLETE);	
				}
				else
				{
					UI_WorldQuest_Info.instance.SetQuestData(pQuest,  DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.DEFAULT);
				}
			}
			else
			{
				UI_WorldQuest_Info.instance.SetQuestData(pQuest,  DialogType.DIALOG_MMO, null, 0, eQUEST_MODE.DEFAULT);				
			}
		}
	}
}
