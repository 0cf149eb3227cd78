/*
 * Plays a reward reveal. An OPEN_DIRECT_GET_ITEM event with a non-empty item list opens the panel,
 * merges duplicate items and builds one hidden slot per item. Update then steps a state machine:
 * StartView shows each view object of the event for its own time, GetItemList reveals slots one by
 * one with position tweens, and DirectEnd moves the slots into the scrollable grid and shows the
 * confirm button. States advance through coChangeNextSequence, and isPlayDirect pauses Update
 * during its waits. Skip jumps straight to the final layout, and disabling the panel destroys all
 * slots through ClearInfo.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;


public class UI_DirectGetItem : MonoBehaviour 
{	
	/// <summary>
	/// Local position that every slot's tween starts from.
	/// </summary>
	GameObject AppearMove = null;
	/// <summary>
	/// Landing positions in a row, built in Awake from Destination_1 and spaced by grid.cellWidth.
	/// </summary>
	Vector3[] arrDestMovePos;

	GameObject DestMovePos = null;
	UIScrollView scroll = null;
	UIGrid grid = null;

	/// <summary>
	/// Tween duration and pause per slot, set in Awake; their sum of 0.3 seconds is how long
	/// GetItemList waits between revealing two slots.
	/// </summary>
	float slotMoveSpeed = 0f;
	float delaySlotMove = 0f;
	
	UIButton btn_confirm = null;
	UIButton btn_skip = null;
	
	/// <summary>
	/// Event parameter of the open panel, null while closed; ClearInfo empties its lists and
	/// destroys its view objects.
	/// </summary>
	EventParamDirectGetItem directInfo = null;
	/// <summary>
	/// Instantiated reward slots, one per merged item, in reveal order.
	/// </summary>
	List<GameObject> listItemSlots=new List<GameObject>();
	/// <summary>
	/// Sets the length of arrDestMovePos, while Awake fills indices 0 to 4 by hand, so the two must
	/// agree.
	/// </summary>
	int wealth_direct_count = 5;
	/// <summary>
	/// Index of the view object or slot being played in the current state; every state change
	/// resets it.
	/// </summary>
	int curSequence_index = 0;
	float curTime = 0f;
	/// <summary>
	/// Gate for PlayDirectSequence; it is false during the timed waits of coChangeNextSequence.
	/// </summary>
	bool isPlayDirect = false;
	
	e_DirectGetItemState curState = e_DirectGetItemState.Ready;
	/// <summary>
	/// Index into arrDestMovePos given to every new slot; this class only ever sets it to 0.
	/// </summary>
	int startPosIndex = 0;

	void Awake()
	{
		curState = e_DirectGetItemState.Ready;
		curSequence_index = 0;
		slotMoveSpeed = 0.2f;
		delaySlotMove = 0.1f;
		startPosIndex = 0;
		
		AppearMove							= transform.Find("DirectItemSlot/ListSlots/AppearMove_GetItem").gameObject;
		DestMovePos							= transform.Find("DirectItemSlot/ListSlots/Destination_1").gameObject;
		scroll								= transform.Find("DirectItemSlot/ListSlots/Scroll View").GetComponent<UIScrollView>();	
		grid								= transform.Find("DirectItemSlot/ListSlots/Scroll View/Grid").GetComponent<UIGrid>();

		btn_confirm = transform.Find("DirectItemSlot/Btn_Confirm").GetComponent<UIButton>();
		if(btn_confirm != null)
		{
			btn_confirm.gameObject.SetActive(false);
		}

		btn_skip = transform.Find("DirectItemSlot/Btn_Skip").GetComponent<UIButton>();
		if(btn_skip != null)
		{
			btn_skip.gameObject.SetActive(false);
		}
		
		// Example: Destination_1 at x = -300 with cellWidth 150 gives x = -300, -150, 0, 150, 300.
		arrDestMovePos = new Vector3[wealth_direct_count];

		arrDestMovePos[0] = DestMovePos.transform.localPosition;

		Vector3 v_pos1 = arrDestMovePos[0];
		v_pos1.x = v_pos1.x + grid.cellWidth;
		arrDestMovePos[1] = v_pos1;

		Vector3 v_pos2 = arrDestMovePos[1];
		v_pos2.x = v_pos2.x + grid.cellWidth;
		arrDestMovePos[2] = v_pos2;

		Vector3 v_pos3 = arrDestMovePos[2];
		v_pos3.x = v_pos3.x + grid.cellWidth;
		arrDestMovePos[3] = v_pos3;

		Vector3 v_pos4 = arrDestMovePos[3];
		v_pos4.x = v_pos4.x + grid.cellWidth;
		arrDestMovePos[4] = v_pos4;

		Transform lb_name = transform.Find("DirectItemSlot/Bg_images/lb_name");
		if(lb_name != null)
		{
			UILabel text = lb_name.GetComponent<UILabel>();
			if(text != null)
				text.text = CommonMethod.GetLocalText("IDS_Reward_Confirm");
		}
		      
	}

	/// <summary>
	/// Start runs the first time this object is enabled, so the open and close events are only
	/// received after that.
	/// </summary>
	void Start()
	{
		Initialize();
		RegisterEventObject();
	}

	void Update()
	{
		PlayDirectSequence();
	}

	/// <summary>
	/// Any deactivation, including the close event, tears down slots and state, so each open starts
	/// from scratch.
	/// </summary>
	void OnDisable()
	{
		ClearInfo();	
	}

	void Initialize()
	{
		
	}
		
	void RegisterEventObject()
	{
		EventManager.EventObject eo = EventManager.instance.CreateEventObject((int)EventManager.eEventClassification.OUT_GAME, (int)EventManager.outGameEvent.OPEN_DIRECT_GET_ITEM, this.gameObject);	
		eo.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, (EventManager.EventFunc)this.EventOpenDirectGetItem, true);
		eo = EventManager.instance.CreateEventObject((int)EventManager.eEventClassification.OUT_GAME, (int)EventManager.outGameEvent.CLOSE_DIRECT_GET_ITEM, this.gameObject);	
		eo.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, (EventManager.EventFunc)this.EventCloseDirectGetItem, true);
	}

	/// <summary>
	/// Posts a close event with an empty parameter; the handler registered above hides the panel,
	/// which runs ClearInfo through OnDisable.
	/// </summary>
	public void CreateEventCloseDirectGetItem()
	{
		EventManager.Event event_register = EventManager.instance.CreateEvent((int)EventManager.eEventClassification.OUT_GAME, (int)EventManager.outGameEvent.CLOSE_DIRECT_GET_ITEM, EventManager.eEventDisseminate.None);
		event_register.event_param = EventManager.instance.CreateEventParam<EventParamDirectGetItem>();
		EventManager.instance.RegisterEvent(event_register);
	}

	void EventOpenDirectGetItem(EventManager.EventParam event_param_)
	{
		EventParamDirectGetItem eventParam = event_param_ as EventParamDirectGetItem;
		// A null, missing or empty item list leaves the panel untouched.
		if(eventParam == null){ return; }
		if(eventParam.listGetItemsInfo == null){ return; }
		if(eventParam.listGetItemsInfo.Count <= 0){ return; }

		this.gameObject.SetActive(true);


		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_REWARD_BOX_POPUP_OPEN));

		SetReady(eventParam);

		// Ready is the state being left, so with no wait this moves straight to StartView and
		// shows the skip button.
		StartCoroutine( coChangeNextSequence(e_DirectGetItemState.Ready, 0f) );
	}

	void EventCloseDirectGetItem(EventManager.EventParam event_param_)
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnClick_DirectConfirm()
	{
		// The confirm callback runs before the close event, while directInfo is still set;
		// ClearInfo nulls it afterwards.
		if(directInfo.onConfirmMethod != null)
		{
			directInfo.onConfirmMethod();
		}
		CreateEventCloseDirectGetItem();

	}

	public void OnClick_Skip()
	{
		// With a zero wait the coroutine runs to its end right here, so curState is already
		// DirectEnd and Update is paused before the slots are rearranged below.
		StartCoroutine( coChangeNextSequence(e_DirectGetItemState.DirectEnd, 0f) );
		
		// Hides every view object, since skip can come during StartView.
		if(directInfo != null)
		{
			for(int i = 0; directInfo.listViewDirectObjInfo.Count > i;i++)
			{
				ShowViewDirect(i, false);
			}
		}

		for(int i = 0; i < listItemSlots.Count; i++)
		{
			if( listItemSlots[i] == null ){ continue; }

			listItemSlots[i].SetActive(true);
			
			// Removing a running position tween keeps it from pulling the slot away from its grid
			// cell.
			TweenPosition cTweenPos = listItemSlots[i].GetComponent<TweenPosition>();
			if(cTweenPos != null)
			{
				Destroy(cTweenPos);
			}
			
			UIDragScrollView dragScrollView = listItemSlots[i].GetComponent<UIDragScrollView>();
			if(dragScrollView == null)
			{
				dragScrollView = listItemSlots[i].AddComponent<UIDragScrollView>();
				if(dragScrollView == null){ continue; }
			}
			dragScrollView.scrollView = scroll;
			
			// Slots sit outside the grid while animating; moving them in lets grid.Reposition lay
			// them out.
			listItemSlots[i].transform.parent = grid.gameObject.transform;

			// Toggling after reparenting makes the slot's components run OnDisable and OnEnable
			// again under the new parent.
			listItemSlots[i].SetActive(false);
			listItemSlots[i].SetActive(true);
			
		}

		if( grid != null )
		{
			grid.enabled = true;
			grid.Reposition();
		}
		
		if(scroll != null)
		{
			scroll.ResetPosition();
		}
						
		UIPanel uiPanel = this.GetComponent<UIPanel>();
		if(uiPanel != null){ uiPanel.Refresh(); }

		if(btn_skip != null)
		{
			btn_skip.gameObject.SetActive(false);
		}
		
		if(btn_confirm != null)
		{
			btn_confirm.gameObject.SetActive(true);
		}

	}

	void Activate()
	{
		isPlayDirect = true;
	}
	
	void Deactivate()
	{
		isPlayDirect = false;		
	}

	void ClearInfo()
	{
		isPlayDirect = false;
		curState = e_DirectGetItemState.Ready;
		curSequence_index = 0;
		curTime = 0f;
		startPosIndex = 0;

		if(directInfo != null)
		{
			if(directInfo.listGetItemsInfo != null)
			{
				// The lists belong to the event parameter, so the caller's item list is emptied
				// and its view objects are destroyed, not just dropped.
				directInfo.listGetItemsInfo.Clear();
			}
			
			if(directInfo.listViewDirectObjInfo != null)
			{
				for(int i = 0; i < directInfo.listViewDirectObjInfo.Count; i++)
				{
					if(directInfo.listViewDirectObjInfo == null){ continue; }
					
					if(directInfo.listViewDirectObjInfo[i].view_direct_object != null)
					{
						Destroy(directInfo.listViewDirectObjInfo[i].view_direct_object);
					}	
				}
				directInfo.listViewDirectObjInfo.Clear();
			}
			directInfo = null;
		}

		if(listItemSlots != null)
		{
			for(int i = 0; i < listItemSlots.Count; i++)
			{
				if(listItemSlots == null){ continue; }
				
				// Destroy takes effect at the end of the frame, so each slot is moved out of the
				// grid first to keep it out of the Reposition below.
				listItemSlots[i].transform.parent = scroll.gameObject.transform.parent;
				Destroy(listItemSlots[i]);
			}
			listItemSlots.Clear();
		}
				
		if( grid != null )
		{
			grid.Reposition();
		}
		
		if(scroll != null)
		{
			scroll.ResetPosition();
		}
		
		UIPanel uiPanel = this.GetComponent<UIPanel>();
		if(uiPanel != null){ uiPanel.Refresh(); }

		// Restores the buttons for the next open: skip visible, confirm hidden.
		if(btn_skip != null)
		{
			btn_skip.gameObject.SetActive(true);
		}

		if(btn_confirm != null)
		{
			btn_confirm.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Every view object starts hidden; PlayDirectSequence then shows them one at a time.
	/// </summary>
	void SetReady(EventParamDirectGetItem _info)
	{
		directInfo = _info;

		if( directInfo != null )
		{
			for(int i = 0; directInfo.listViewDirectObjInfo.Count > i;i++)
			{
				ShowViewDirect(i, false);	
			}
		}
		MakeListItems();
	}
	
	/// <summary>
	/// _state is the state being left: Ready goes to StartView, StartView to GetItemList (revealing
	/// slot 0), GetItemList to DirectEnd (grid layout and confirm button), and DirectEnd stays and
	/// pauses. A positive wait pauses Update first, so PlayDirectSequence cannot start another
	/// transition during the delay.
	/// </summary>
	IEnumerator coChangeNextSequence(e_DirectGetItemState _state, float _waitTime)
	{
		if(_waitTime > 0f)
		{
			Deactivate();
			yield return new WaitForSeconds(_waitTime);
			Activate();
		}
		else
		{
			_waitTime = 0f;
			Activate();
		}
		
		curSequence_index = 0;
		curTime = 0f;
		
		if(_state == e_DirectGetItemState.Ready)
		{
			curState = e_DirectGetItemState.StartView;

			if(btn_skip != null)
			{
				btn_skip.gameObject.SetActive(true);
			}
		}
		else if(_state == e_DirectGetItemState.StartView)
		{
			curState = e_DirectGetItemState.GetItemList;
			ShowResultItem(curSequence_index);
			
		}
		else if(_state == e_DirectGetItemState.GetItemList)
		{
			curState = e_DirectGetItemState.DirectEnd;
			EndResultItem();

			if(btn_skip != null)
			{
				btn_skip.gameObject.SetActive(false);
			}
			
			if(btn_confirm != null)
			{
				btn_confirm.gameObject.SetActive(true);
			}
		}
		else if(_state == e_DirectGetItemState.DirectEnd)
		{
			curState = e_DirectGetItemState.DirectEnd;
			Deactivate();
		}
	}
	
	void PlayDirectSequence()
	{
		if(isPlayDirect == false){ return; }
		if(curState == e_DirectGetItemState.Ready){ return; }
		if(curState == e_DirectGetItemState.DirectEnd){ return; }
				
		// A missing directInfo ends the sequence at once.
		if(directInfo == null){ 
			StartCoroutine( coChangeNextSequence(e_DirectGetItemState.DirectEnd, 0f) );
			return; 
		}

		if(curState == e_DirectGetItemState.StartView)
		{
			// With no view objects the reveal of items starts after 0.2 seconds.
			if(directInfo.listViewDirectObjInfo.Count <= 0)
			{
				StartCoroutine( coChangeNextSequence(curState, 0.2f) );
				return;
			}

			// Each view object stays shown for its own view_direct_time, summed frame by frame;
			// then on a later frame it is hidden and the index moves on. Past the last one, the
			// state changes after 0.2 seconds.
			if(curSequence_index < directInfo.listViewDirectObjInfo.Count && curTime < directInfo.listViewDirectObjInfo[curSequence_index].view_direct_time)
			{
				curTime += Time.deltaTime;
				ShowViewDirect(curSequence_index, true);
			}
			else
			{
				if(curSequence_index >= directInfo.listViewDirectObjInfo.Count)
				{
					StartCoroutine( coChangeNextSequence(curState, 0.2f) );
					return;
				}
				else
				{
					curTime = 0f;
					ShowViewDirect(curSequence_index, false);
					curSequence_index ++;
				}
			}
		}
		else if(curState == e_DirectGetItemState.GetItemList)
		{
			// Slot 0 was revealed by the state change, and each further slot appears after 0.3
			// seconds. With three slots: slot 1 near 0.3 s, slot 2 near 0.6 s, and at 0.9 s the
			// index reaches 3, which ends the state after another 0.2 s.
			if(curTime < (slotMoveSpeed + delaySlotMove))
			{
				curTime += Time.deltaTime;
			}
			else
			{
				curSequence_index ++;
				if(curSequence_index >= listItemSlots.Count)
				{
					StartCoroutine( coChangeNextSequence(curState, 0.2f) );
					return;
				}
				else
				{
					curTime = 0f;
					ShowResultItem(curSequence_index);
				}
			}
		}
		
	}

	/// <summary>
	/// Returns true only when the object's active state actually changed; an index out of range, a
	/// missing object or an unchanged state gives false.
	/// </summary>
	bool ShowViewDirect(int _index, bool _isShow)
	{
		if(directInfo == null){ return false; }
		if(directInfo.listViewDirectObjInfo.Count <= _index){ return false; }
		if(directInfo.listViewDirectObjInfo[_index].view_direct_object == null){ return false; }
		if(directInfo.listViewDirectObjInfo[_index].view_direct_object.activeSelf == _isShow){ return false; }

		directInfo.listViewDirectObjInfo[_index].view_direct_object.SetActive(_isShow);
		return true;
	}

	void ShowResultItem(int _index)
	{
		if(directInfo == null){ return; }

		// Reveals the slot at _index, then restarts the tween on every slot, revealed or not, and
		// plays the slide sound once per slot in the list.
		listItemSlots[_index].SetActive(true);
		var db_slotMove_list = listItemSlots;

		for(int i=0; i< db_slotMove_list.Count; i++){
			
			UI_TweenSlot uiTweenPositionSlot = db_slotMove_list[i].GetComponent<UI_TweenSlot>();
			if(uiTweenPositionSlot != null)
			{
				uiTweenPositionSlot.PlayTweenPositionSlot();
			}
			
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_REWARD_BOX_CARDSLIDE));
		}

	}
	
	/// <summary>
	/// Moves every slot into the grid and makes it drag the scroll view, so the list scrolls after
	/// the reveal.
	/// </summary>
	void EndResultItem()
	{
		var db_ItemSlot_list = listItemSlots;

		for(int i=0; i< db_ItemSlot_list.Count; i++){
			db_ItemSlot_list[i].transform.parent = grid.gameObject.transform;
			
			UIDragScrollView dragScrollView = db_ItemSlot_list[i].GetComponent<UIDragScrollView>();
			if(dragScrollView == null)
			{
				dragScrollView = db_ItemSlot_list[i].AddComponent<UIDragScrollView>();
				if(dragScrollView == null){ continue; }
			}
			dragScrollView.scrollView = scroll;
		}

	}

	void MakeListItems()
	{
		if(directInfo == null){ return; }

		// Entries sharing a unique_id collapse into the first one, whose item_amount grows in
		// place on the caller's ItemInfo object. Example: A 2, B 1, A 3 becomes A 5, B 1.
		var _tempList = new List<CommonClass.ItemInfo>();

		if(directInfo.listGetItemsInfo != null){ 
			for(int i=0;i<directInfo.listGetItemsInfo.Count;i++)
			{
				var _tempInfo = _tempList.Find((x) => { return x.unique_id == directInfo.listGetItemsInfo[i].unique_id; });
				if(_tempInfo != null)
					_tempInfo.item_amount += directInfo.listGetItemsInfo[i].item_amount;
				else
					_tempList.Add(directInfo.listGetItemsInfo[i]);
			} 
		}
		directInfo.listGetItemsInfo = _tempList;

		for(int i = 0; i < directInfo.listGetItemsInfo.Count; i++)
		{
			if(directInfo.listGetItemsInfo[i] == null){ continue; }
			GameObject itemSlot = Instantiate( AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big") ) as GameObject;
			if(itemSlot == null){ continue; }
			
			// New slots sit beside the scroll view rather than in the grid, so the grid does not
			// lay them out while they animate.
			itemSlot.transform.parent = scroll.gameObject.transform.parent;
			itemSlot.transform.localPosition = Vector3.zero;
			itemSlot.transform.localRotation = Quaternion.identity;
			itemSlot.transform.localScale = Vector3.one;
			itemSlot.layer = this.gameObject.layer;
			
			UI_TweenSlot uiTweenPositionSlot = itemSlot.AddComponent<UI_TweenSlot>();
			if(uiTweenPositionSlot != null)
			{
				uiTweenPositionSlot.InitTweenPositionSlot(AppearMove.transform.localPosition,
				                                          arrDestMovePos[startPosIndex],
				                                          slotMoveSpeed,
				                                          itemSlot,
				                                          "EndTweenPositionSlot");
				uiTweenPositionSlot.SetSlideMoveDistance(grid.cellWidth);
			}

			GameObject effectCard = Instantiate( AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_ItemCardDraw001") ) as GameObject;
			if(effectCard != null)
			{
				effectCard.transform.parent = itemSlot.transform;
				effectCard.transform.localPosition = Vector3.zero;
				effectCard.transform.localScale = Vector3.one;
				// The card effect and all its children are put on the Notify layer.
				effectCard.layer = LayerMask.NameToLayer("Notify");
				
				var arrTransform = effectCard.transform.GetComponentsInChildren<Transform>();
				foreach(var item in arrTransform)
					item.gameObject.layer = LayerMask.NameToLayer("Notify");
			}
			
			UI_ItemObjectSlot itemObjSlot = itemSlot.GetComponent<UI_ItemObjectSlot>();
			// A slot without UI_ItemObjectSlot is not added, so listItemSlots can be shorter than
			// the merged item list.
			if(itemObjSlot == null){ continue; }
			
			itemObjSlot.SetSlotData(directInfo.listGetItemsInfo[i], ItemSlotSize.Big);
			itemObjSlot.SetViewOnly(true);
			itemObjSlot.SetCollider(true);
			// Slots stay hidden until ShowResultItem or skip activates them.
			itemSlot.SetActive(false);
			
			listItemSlots.Add(itemSlot);
		}
	}

	/// <summary>
	/// Sequence states in the order coChangeNextSequence walks them.
	/// </summary>
	enum e_DirectGetItemState
	{
		Ready = 0,
		StartView = 1,
		GetItemList = 2,
		DirectEnd = 3,

	};
}
