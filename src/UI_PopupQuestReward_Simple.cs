/*
 * Shows a short quest-complete popup that fills a reward display from a QuestInfo and fades its
 * frame in, and on close can use a quest scroll item automatically. Awake caches the description
 * label and four TweenAlpha components and attaches one Display_QuestReward child. Start binds the
 * POPUP_QUEST_REWARD_SIMPLE_OPEN and POPUP_QUEST_REWARD_SIMPLE_CLOSE events. The open handler
 * keeps its parameter in _info until close, where a SCROLL quest triggers AutoUseScorll before
 * _info is dropped.
 */
using UnityEngine;

public class EventParamQuestReward_Simple : EventManager.EventParam
{
	public string	questDescription;
	/// <summary>
	/// Passed to the reward display and checked for QuestType.SCROLL on close, where it is read
	/// without a null check.
	/// </summary>
	public QuestInfo questInfo = null;
}

public class UI_PopupQuestReward_Simple : MonoBehaviour 
{
	private UILabel		lbl_description;

	private TweenAlpha	tween_alpha_frame;
	private TweenAlpha	tween_alpha_all;
	private TweenAlpha	tween_alpha_top;
	private TweenAlpha	tween_alpha_bottom;

	private GameObject	obj_reward;

	/// <summary>
	/// Holds the open parameter until the close handler; AutoUseScorll reads it, so it must still
	/// be set when that runs.
	/// </summary>
	private EventParamQuestReward_Simple	_info;

	void Awake()
	{
		lbl_description = transform.Find("Bg_images/LabelReward").GetComponent<UILabel>();
		tween_alpha_all		= transform.Find("Bg_images").GetComponent<TweenAlpha>();
		tween_alpha_frame	= transform.Find("Bg_images/bg_frame").GetComponent<TweenAlpha>();
		tween_alpha_top		= transform.Find("Bg_images/bg_deco_top").GetComponent<TweenAlpha>();
		tween_alpha_bottom	= transform.Find("Bg_images/bg_deco_bottom").GetComponent<TweenAlpha>();


		transform.Find("Bg_images/lb_name").GetComponent<UILabel>().text	= CommonMethod.GetLocalText("IDS_QuestScrollInfo_Complete");

		// Set to null before Init_QuestReward, so a failed load leaves it null and
		// CreateUI_QuestReward then does nothing.
		obj_reward			= null;
		Init_QuestReward();
	}
	
	void Start () 
	{
		Initialize();
		RegisterEventObject();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	
    //---------------------------------------------------------------------
	// Init - 초기화
	//---------------------------------------------------------------------
	private void Initialize()
	{
		
	}
    //---------------------------------------------------------------------
	// RegisterEventObject
	//---------------------------------------------------------------------
	private void RegisterEventObject()
	{
		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_QUEST_REWARD_SIMPLE_OPEN,
			gameObject
		);
		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
			EventOpenQuestReward_Simple, true);

		eventObj = EventManager.instance.CreateEventObject(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_QUEST_REWARD_SIMPLE_CLOSE,
			gameObject
		);

		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
			EventCloseQuestReward_Simple, true);
	}

	//---------------------------------------------------------------------
	// Event 
	//---------------------------------------------------------------------
	private void EventOpenQuestReward_Simple(EventManager.EventParam event_param_)
	{
		_info = event_param_ as EventParamQuestReward_Simple;

		if(_info == null)
			return;

		// Filled before activation; with no reward display or no questInfo, the display keeps
		// whatever it showed before.
		CreateUI_QuestReward(_info.questInfo);

		if(lbl_description != null && _info.questDescription.Length > 0)
		{
			lbl_description.text = _info.questDescription;
	    }
		base.gameObject.SetActive(true);

		//tween
		if(tween_alpha_all)
		{
			// Each tween is rewound and then played forward, so every open replays the fade from
			// its start even if an earlier fade was cut short by closing.
			tween_alpha_all.ResetToBeginning();
			tween_alpha_all.PlayForward();
		}
		if(tween_alpha_frame)
		{
			tween_alpha_frame.ResetToBeginning();
			tween_alpha_frame.PlayForward();
		}
		if(tween_alpha_top)
		{
			tween_alpha_top.ResetToBeginning();
			tween_alpha_top.PlayForward();
		}
		if(tween_alpha_bottom)
		{
			tween_alpha_bottom.ResetToBeginning();
			tween_alpha_bottom.PlayForward();
		}
		
		//퀘스트완료 사운드재생
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_QUEST_CLEAR));
	}

	private void EventCloseQuestReward_Simple(EventManager.EventParam event_param_)
	{
		if(_info != null)
		{
			// Runs before _info is cleared, because AutoUseScorll reads _info.questInfo.
			if(_info.questInfo.eQuestType == QuestType.SCROLL)
			{
				AutoUseScorll();
			}
			_info = null;
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Display_QuestReward.prefab을 초기화시켜둔다.
	/// </summary>
	private void Init_QuestReward()
	{
			GameObject obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Quest/Display_QuestReward", true) as GameObject;
			if(obj == null)
			{
				return;
			}
			// NGUITools.AddChild instantiates the prefab under this object, so the reward display
			// is built once in Awake and reused on every open.
			obj_reward = NGUITools.AddChild(this.gameObject,obj);
			if(obj_reward == null)
			{
				LogMgr.LogWarning( LogEnum.Default, "[Attach Error] Display_QuestReward.prefabs~~~~");
			}								
	}

	private void CreateUI_QuestReward(QuestInfo _qInfo)
	{
		if((obj_reward == null)||(_qInfo==null))
		{
			return;
		}
		
		UI_Quest_RewardDisplay rewardDisplay = obj_reward.GetComponent<UI_Quest_RewardDisplay>();
		if(rewardDisplay != null)
		{
			rewardDisplay.initUI(_qInfo);
		}
	}


	public void AutoUseScorll()
	{
        // Outside the tutorial, auto use depends on quest 11012: a missing node only logs and
        // returns, and a node whose Reward is false shows a tooltip instead of using the scroll.
        if(TutorialManager.instance.IsTutorial() == false)
        {
            QuestNodeInfo _nodeInfo = QuestGuideManager.instance.FindQuest_ID(11012);
			if(_nodeInfo == null)
			{
				LogMgr.Log( LogEnum.Default, "Error");
				return;
			}
            if(_nodeInfo._qinfo.Reward == false)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
                return;
            }
        }

		// Both the game option and the quest type must allow it, and an inventory item matched to
		// the quest's ID must exist.
		if(GameOption.instance.isAutoQuestScroll)		//스크롤 자동 사용일때.
		{
			if(_info.questInfo.eQuestType == QuestType.SCROLL)	//넘어온 퀘스트가 스크롤일때
			{
				//스크롤이 있는지 확인
				CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem_QuestID(_info.questInfo.QuestID);
				if(item != null)
				{
					//사용 패킷보냄
					switch (GlobalUtil.GetApplicationLoaded_SceneType())
					{
						// The request asks to use one item, with the lobby protocol in lobby,
						// guild lobby, base and guild scenes and with the field protocol in FIELD;
						// other scenes send nothing but still play the start sound below.
						case E_SceneType.LOBBY:
						case E_SceneType.GUILDLOBBY:
						case E_SceneType.BASE:
						case E_SceneType.GUILD:
						{
							QuestGuideManager.instance.isAutoQuestScroll = true;
							WorldMap_PacketManager.instance.SendPacket( new MMO.Request_Item_Use(MMO.WorldMap_CM_Protocol.LOBBY_CM_ITEM_USE, (uint)item.table_id, (uint)1 ));
							break;
						}
						case E_SceneType.FIELD:
						{
							QuestGuideManager.instance.isAutoQuestScroll = true;
							WorldMap_PacketManager.instance.SendPacket( new MMO.Request_Item_Use(MMO.WorldMap_CM_Protocol.FIELD_CM_ITEM_USE, (uint)item.table_id, (uint)1 ));
							break;
						}
					}
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGE_START));
				}
			}
		}
	}
}
