/*
 * Shows a quest-reward popup with up to three centred item slots, driven by the common UI event
 * system. Start binds the POPUP_QUEST_REWARD_OPEN and POPUP_QUEST_REWARD_CLOSE events to
 * EventOpenQuestReward and EventCloseQuestReward. The open handler builds one slot per reward item
 * from the passed EventParamQuestReward and activates the object. The confirm button runs
 * onConfirmMethod, which calls the caller's callback and then raises the close event. Closing only
 * deactivates the object, and OnDisable then destroys the slots through ClearInfo, so the next
 * open starts from an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventParamQuestReward : EventManager.EventParam
{
	public UICommonEvent.OnClickConfirm onConfirmMethod;		//< 버튼 클릭 시 창 닫기
	public string questDescription;
	public string subDescription;
	/// <summary>
	/// Must hold at least one item for the popup to open; the open handler returns early on an
	/// empty list.
	/// </summary>
	public List<CommonClass.ItemInfo>	listGetItemInfo = new List<CommonClass.ItemInfo>();
}

public class UI_PopupQuestReward : MonoBehaviour 
{
	/// <summary>
	/// Kept from the last open so the confirm button can reach that open's callback.
	/// </summary>
	private EventParamQuestReward data;

	private Vector3[] arrItemStartPos;
	private UIScrollView scroll;
	private UIGrid grid;
	private UILabel lbl_description;
	private UILabel lbl_subdescription;
	/// <summary>
	/// Holds every slot created by the last open; ClearInfo destroys them and empties the list.
	/// </summary>
	private List<GameObject> listItemSlots = new List<GameObject>();
	/// <summary>
	/// Insertion index for GOODS slots in listItemSlots, reset to 0 by ClearInfo.
	/// </summary>
	private int startPosIndex = 0;
	private const int MAX_ITEM = 3;


	void Awake()
	{
		scroll = transform.Find("ListSlots/Scroll View").GetComponent<UIScrollView>();
		grid = transform.Find("ListSlots/Scroll View/Grid").GetComponent<UIGrid>();
		lbl_description = transform.Find("LabelReward").GetComponent<UILabel>();
		lbl_subdescription = transform.Find("LabelSubInfo").GetComponent<UILabel>();
		
		//Button_X1, X2, X3에 놓을 위치 설정해 두기. grid 가운디 정렬 쓰지 않기 위함.
		arrItemStartPos			= new Vector3[ MAX_ITEM ];
		// Entry n-1 is the x of the first slot when n slots are shown, each a further half cell to
		// the left so the row stays centred on zero: with cellWidth 100 the starts are 0, -50 and
		// -100, giving slots at 0; at -50 and 50; and at -100, 0 and 100.
		arrItemStartPos[0]		= Vector3.zero;
		Vector3 cur				= arrItemStartPos[0];
		cur.x					-= grid.cellWidth * 0.5f;
		arrItemStartPos[1]		= cur;
		cur						= arrItemStartPos[1];
		cur.x					-= grid.cellWidth * 0.5f;
		arrItemStartPos[2]		= cur;
	}

	void Start () 
	{
		// Handlers are registered here, so Unity must have run Start, which needs the object to
		// have been active once, before an open event can reach this popup.
		Initialize();
		RegisterEventObject();
		LocalTextSetting();
	}

	void OnDisable()
	{
		// The close handler only deactivates the object; slot cleanup happens here, whichever path
		// disables it.
		ClearInfo();
	}

	private void ClearInfo()
	{
		startPosIndex = 0;
		if(listItemSlots!=null)
		{
			for(int i=0; i<listItemSlots.Count; ++i)
			{
				if(listItemSlots==null)
					continue;
				listItemSlots[i].transform.parent = scroll.gameObject.transform.parent;
				// Unity defers Destroy to the end of the frame, so the objects linger until then
				// while the list is already cleared.
				Destroy(listItemSlots[i]);
			}
			listItemSlots.Clear();
		}
		if(grid != null)
		{
			// Re-lays out the grid and rewinds the scroll view and panel, so the next open starts
			// from a reset layout.
			grid.Reposition();
		}
		if(scroll != null)
		{
			scroll.ResetPosition();
		}

		UIPanel p = GetComponent<UIPanel>();
		if(p != null)
		{
			p.Refresh();
		}
	}
	//---------------------------------------------------------------------
	// Init - 초기화
	//---------------------------------------------------------------------
	private void Initialize()
	{
		
	}

	//---------------------------------------------------------------------
	// LocalTextSetting
	//---------------------------------------------------------------------
	private void LocalTextSetting()
	{
		// 획득했습니다.
		if(transform.Find("Bg_images/lb_name") != null)	transform.Find("Bg_images/lb_name").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Reward_Confirm");
		
		// 보상 수령 버튼
		if(transform.Find("SpriteClose/Label") != null)	transform.Find("SpriteClose/Label").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
	}
	//---------------------------------------------------------------------
	// RegisterEventObject
	//---------------------------------------------------------------------
	private void RegisterEventObject()
	{
		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_QUEST_REWARD_OPEN,
			gameObject
		);
		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
			EventOpenQuestReward, true);

		eventObj = EventManager.instance.CreateEventObject(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_QUEST_REWARD_CLOSE,
			gameObject
		);
		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
			EventCloseQuestReward, true);
	}

	/// <summary>
	/// Raises POPUP_QUEST_REWARD_CLOSE with an empty EventParamQuestReward; EventCloseQuestReward
	/// does not read the parameter.
	/// </summary>
	public void CreateEventClickedClosebutton()
	{
		EventManager.Event _event = EventManager.instance.CreateEvent(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_QUEST_REWARD_CLOSE,
			EventManager.eEventDisseminate.None
		);
		_event.event_param = EventManager.instance.CreateEventParam<EventParamQuestReward>();
		EventManager.instance.RegisterEvent(_event);
	}

	//---------------------------------------------------------------------
	// Event 
	//---------------------------------------------------------------------
	private void EventOpenQuestReward(EventManager.EventParam event_param_)
	{
		EventParamQuestReward param = event_param_ as EventParamQuestReward;
		
		// A null parameter, a parameter of the wrong type or an empty item list leaves the popup
		// closed and plays no sound.
		if(param == null || param.listGetItemInfo.Count == 0)
			return;

		//효과음 셋팅.
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_SEND_REWARD));


		data = param;

		base.gameObject.SetActive(true);
		
		int offset = 0;
		// offset is the item count capped at MAX_ITEM and picks the start position from
		// arrItemStartPos. With five items offset is 3 and cur.x is -cellWidth, so the fourth and
		// fifth slots continue to the right past the centred three.
		if(param.listGetItemInfo.Count >= MAX_ITEM)
		{
			offset = MAX_ITEM;
		}
		else
		{
			offset = param.listGetItemInfo.Count;
		}
		// 아이템 갯수에 따른 위치 조정
		Vector3 cur = arrItemStartPos[offset-1];

		if(lbl_description != null && param.questDescription.Length > 0)
		{
			lbl_description.text = param.questDescription;
		}

		if(lbl_subdescription != null)
		{
			// An empty subDescription blanks the label, so text from a previous open does not
			// remain.
			if(param.subDescription.Length > 0)
				lbl_subdescription.text = param.subDescription;
			else
				lbl_subdescription.text = string.Empty;
		}

		// Slot i is placed at cur.x + i * cellWidth from its loop index, so the order inside
		// listItemSlots has no effect on layout.
		for(int i=0; i<param.listGetItemInfo.Count;++i)
		{
			//아이템 슬롯을 만들어 둔다.
			GameObject itemSlot = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big")) as GameObject;
			// A prefab that fails to load skips this item; the later slots keep their index-based
			// positions, leaving a gap at this one.
			if(itemSlot == null)
				continue;

			// Parented beside the scroll view rather than under the grid, so its position is the
			// one set here and not the grid's layout.
			itemSlot.transform.parent		= scroll.gameObject.transform.parent;
			itemSlot.transform.localPosition = new Vector3(cur.x + (grid.cellWidth * i), cur.y, cur.z);
			itemSlot.transform.localRotation = Quaternion.identity;
			itemSlot.transform.localScale	= Vector3.one;
			itemSlot.layer					= gameObject.layer;

			//테스트눈에 안뛰어서 이펙트 추가
			GameObject effect	= Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_ItemCardDraw001")) as GameObject;	
			if(effect != null)
			{
				effect.transform.parent			= itemSlot.transform;
				effect.transform.localPosition	= Vector3.zero;
				effect.transform.localScale		= Vector3.one;
				effect.layer					= LayerMask.NameToLayer("Notify");
				
				// GetComponentsInChildren includes the effect's own transform, so every object in
				// the effect ends up on the Notify layer.
				Transform[] tm = effect.transform.GetComponentsInChildren<Transform>();
				foreach(Transform obj in tm)
				{
					obj.gameObject.layer = LayerMask.NameToLayer("Notify");
				}

			}


			UI_ItemObjectSlot slot = itemSlot.GetComponent<UI_ItemObjectSlot>();
			if(slot == null)
				continue;
			
			slot.SetSlotData(param.listGetItemInfo[i], ItemSlotSize.Big  );
			slot.SetViewOnly(true);
			// GOODS slots are inserted at startPosIndex, so the first ones come ahead of other
			// items in the list; startPosIndex stops at MAX_ITEM-1, so any further GOODS all go in
			// at index 2. All other items are appended.
			if(param.listGetItemInfo[i].item_kind == ItemKind.GOODS)
			{
				itemSlot.SetActive(false);
				listItemSlots.Insert(startPosIndex, itemSlot);
				startPosIndex++;
				if(startPosIndex > MAX_ITEM-1)
				{
					startPosIndex = MAX_ITEM-1;
				}
			}
			else
			{
				itemSlot.SetActive(false);
				listItemSlots.Add(itemSlot);
			}
			itemSlot.SetActive(true);
		}
	}

	/// <summary>
	/// Clears the quest list's waiting-for-server flag before hiding; OnDisable then removes the
	/// slots.
	/// </summary>
	private void EventCloseQuestReward(EventManager.EventParam event_param_)
	{
		//서버 패킷 처리 끝난것 풀어두기
		UI_QuestListAll.instance.SetWaitResponseServer(false);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// 버튼 이벤트
	/// </summary>
	public void onConfirmMethod()
	{
		// Bound to the confirm button: runs the callback from the last open, if one was given, and
		// then raises the close event.
		if(data.onConfirmMethod != null)
		{
			data.onConfirmMethod.Invoke();
		}
		CreateEventClickedClosebutton();
	}
}
