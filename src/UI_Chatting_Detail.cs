/*
 * Runs the chat panel. It shows one of three list views: messages for the current tab, whisper
 * partners, or blocked users. It also handles sending, channel changes and location sharing. The
 * current tab lives on UI_Chatting.instance.curTab, and most methods read it from there. SetTab is
 * the main path: it writes curTab, picks the visible list through SetWhiseperPersonList and
 * relabels the whisper tab. Each list view pulls its data through the count and update callbacks
 * wired in InitScroll, which read from chat_manager or ChattingManager.instance.
 * InitChatting_Detail has to run before the lists work, while InitObjectLink binds the child
 * objects lazily from Awake, OnEnable or InitChatting_Detail.
 */
using MMO;
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Chatting_Detail : MonoBehaviour
{
	/// <summary>
	/// Selects which of the three scroll areas is visible; SetScrollType, UpdateScroll and
	/// EnableRefreshScroll treat any value that is neither CHAT nor BLOCK_SLOT as the whisper
	/// partner list.
	/// </summary>
	public enum e_chatting_scroll_type
	{
		WHISPER_LIST = 0,
		CHAT = 1,
		BLOCK_SLOT = 2
	}

	public UIInput inputMessage;

	public UI_InvenTap tab_object;

	public UIScrollView scrollview;

	public UITable ui_scroll_table;

	/// <summary>
	/// Bound only by InitObjectLink through the child path Input_Channel/lb_channel_id.
	/// </summary>
	private UILabel lb_channel_id;

	/// <summary>
	/// Public, but InitObjectLink overwrites it with the Input_Channel child whatever the inspector
	/// set; the same holds for the three scroll_* objects below.
	/// </summary>
	public UIInput input_channel;

	public UISprite icon_whisperBack;

	public UILabel lb_tab_whisperText;

	public GameObject scroll_chat;

	public GameObject scroll_whisperList;

	public GameObject scroll_blockList;

	//위치 체크용 bool값
	public bool isPress { get; set; }

	/// <summary>
	/// On entry to SetTab with the whisper tab, false asks for the partner list and true asks for
	/// the chat with the selected partner; after SetWhiseperPersonList runs, true means the partner
	/// list is showing.
	/// </summary>
	public bool isWhisperList { get; set; }

	//초기화 판단 여부
	private bool isInit;

	/// <summary>
	/// Prefab component, loaded from the asset bundle once and cached, then copied by
	/// IntItemSlotObject into a hidden template for listView.
	/// </summary>
	private UI_Chatting_Slot obj_slot;

	private UI_ChattingSlot_WhisperList obj_whisperList_slot;

	private UI_Chatting_BlockSlot obj_block_slot;

	public CUIListView listView;

	public CUIListView listView_whisper;

	public CUIListView listView_BlockList;

	/// <summary>
	/// Written by OnGetItemCount and also by OnGetItemCount_WhisperList; OnUpdateItem reads it to
	/// turn a row index into a reversed message index.
	/// </summary>
	private int curItemCnt;

	//이동 체크 이전 스크롤위치
	private int moveRange;

	/// <summary>
	/// Last known message count per tab. InitChatting_Detail seeds six keys, and both UpdateScroll
	/// and SaveBeforeChatTypeCount keep them current.
	/// </summary>
	private Dictionary<e_chatting_type, int> beforeTabChatCount = new Dictionary<e_chatting_type, int>();

	/// <summary>
	/// Zero-based channel number; the int default of 0 makes OnEnable show channel 1 until another
	/// id is set.
	/// </summary>
	private int channel_id;

	/// <summary>
	/// Records the scroll area chosen last by SetScrollType; UpdateScroll and EnableRefreshScroll
	/// branch on it.
	/// </summary>
	public e_chatting_scroll_type scroll_type;

	private void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}

	/// <summary>
	/// Each enable re-applies the channel label and falls back to the All tab when party or guild
	/// membership no longer holds. It then refreshes the input-limit notice.
	/// </summary>
	private void OnEnable()
	{
		if (!isInit)
		{
			InitObjectLink();
		}

		//channel 설정
		if (channel_id >= 0)
		{
			SetChannel(channel_id);
		}

		//파티
		if (UI_Chatting.instance.curTab == e_chatting_type.CHATTING_PARTY)
		{
			//파티인지 체크
			if (UI_Party_mmo.instance == null)
			{
				SetTab(e_chatting_type.CHATTING_ALL);
				// Returning here also skips the input-limit toggle at the end of this method for
				// this enable; the guild case below does not return.
				return;
			}
			else if (!UI_Party_mmo.instance.IsParty_LocalPlayer())
			{
				SetTab(e_chatting_type.CHATTING_ALL);
				return;
			}
		}
		//길드
		else if (UI_Chatting.instance.curTab == e_chatting_type.CHATTING_GUILD)
		{
			//길드인지 체크
			if (!GuildData.IsGuild())
			{
				SetTab(e_chatting_type.CHATTING_ALL);
			}
		}
        // The notice is hidden when SupportManager's isNotCheckChatCondition is set; otherwise it
        // shows only while the player level is below the value of system variable row 5018. A
        // missing row leaves it as it was.
        Transform trLimitText = transform.Find("Input_Field/InputLimit");

		if (trLimitText != null && SupportManager.instance != null)
		{
			if (SupportManager.instance.isNotCheckChatCondition)
			{
				trLimitText.gameObject.SetActive(false);
			}
			else
			{
				TableDataSystemVariable data = TableManager.instance.tableDataSystemVariable.GetData(5018);

				if (data != null)
				{
					trLimitText.gameObject.SetActive(NetworkData.UserInfo.instance.GetLevel() < data.value);
				}
			}
		}
	}

	private void OnDisable()
	{
		if (UI_Chatting.instance != null)
		{
			// Stores the active tab's message count before the panel goes away, so
			// beforeTabChatCount matches what was last shown.
			SaveBeforeChatTypeCount(UI_Chatting.instance.curTab);
		}
	}

	//초기 세팅
	public void InitChatting_Detail()
	{
		if (!isInit)
		{
			InitObjectLink();
		}

		// The tab is read before any setup so that SetTab below can reapply the same tab and sync
		// the tab visuals with it.
		e_chatting_type type = UI_Chatting.instance.curTab;
		// UpdateScroll passes this to BetweenLast to decide whether a new message pulls the view
		// to the newest chat.
		moveRange = 2;

		//채팅 스크롤 초기화
		InitScroll(e_chatting_scroll_type.CHAT);
		// Each InitScroll call instantiates another hidden slot template under ui_scroll_table and
		// rebinds that list view's callbacks.
		InitScroll(e_chatting_scroll_type.WHISPER_LIST);
		InitScroll(e_chatting_scroll_type.BLOCK_SLOT);

		// The chat area is shown first; SetTab right after may switch to the whisper or block area
		// to match the tab.
		SetScrollType(e_chatting_scroll_type.CHAT);

		//탭 초기화
		if (tab_object != null)
		{
			tab_object.InitTab("frame_23", "frame_23");
			// SetTab does nothing without tab_object, so the tab is applied only in this guarded
			// branch.
			SetTab(type);
		}

		//입력가능 제한글자
		TableDataChat data = TableManager.instance.tableDataChat.GetData(1);
		if (data != null && inputMessage != null)
		{
			inputMessage.characterLimit = data.word_limit;
		}

		if (input_channel != null)
		{
			// Three characters cover the channel range 1 to 999 accepted by OnClick_ChangeChannel.
			input_channel.characterLimit = 3;
		}

		if (beforeTabChatCount != null)
		{
			// Dictionary.Add throws on an existing key, so this method can run only once per
			// instance.
			beforeTabChatCount.Add(e_chatting_type.CHATTING_ALL, 0);
			beforeTabChatCount.Add(e_chatting_type.CHATTING_COMMON, 0);
			beforeTabChatCount.Add(e_chatting_type.CHATTING_GUILD, 0);
			beforeTabChatCount.Add(e_chatting_type.CHATTING_PARTY, 0);
			beforeTabChatCount.Add(e_chatting_type.CHATTING_SYSTEM, 0);
			beforeTabChatCount.Add(e_chatting_type.CHATTING_WHISPER, 0);
		}
	}

	/// <summary>
	/// _id is zero-based and shown one higher; for example _id 4 displays "5 " followed by the
	/// localized title, in both the input placeholder and the label.
	/// </summary>
	public void SetChannel(int _id)
	{
		channel_id = _id;

		if (input_channel != null)
		{
			input_channel.defaultText = (_id + 1).ToString() + " " + CommonMethod.GetLocalText("IDS_System_Chat_Title_007");
		}

		if (lb_channel_id != null)
		{
			lb_channel_id.text = (_id + 1).ToString() + " " + CommonMethod.GetLocalText("IDS_System_Chat_Title_007");
		}
	}

	public void GotoWhisperList()
	{
		// Setting false before SetTab makes SetTab clear the selected user and show the partner
		// list.
		isWhisperList = false;
		SetTab(e_chatting_type.CHATTING_WHISPER);
	}

	public void GotoWhisperChat()
	{
		// Setting true before SetTab makes it show the chat with the currently selected partner.
		// ActivateWhisperTabState then reads that partner's nick, so a partner must be selected.
		isWhisperList = true;
		SetTab(e_chatting_type.CHATTING_WHISPER);
	}

	//스크롤 리스트 초기화
	public void InitScroll(e_chatting_scroll_type _type)
	{
		// Each branch loads or reuses its prefab, installs a new template copy, points the list
		// view's callbacks at this class and re-initialises it. Any type other than CHAT and
		// BLOCK_SLOT goes to the whisper list.
		if (_type == e_chatting_scroll_type.CHAT)
		{
			if (listView != null)
			{
				IntItemSlotObject();
				listView.OnUpdateItem = OnUpdateItem;
				listView.OnGetItemCount = OnGetItemCount;
				listView.Init(false);
			}
		}
		else if (_type == e_chatting_scroll_type.BLOCK_SLOT)
		{
			if (listView_BlockList != null)
			{
				IntItemSlotObject_BlockList();
				listView_BlockList.OnUpdateItem = OnUpdateItem_BlockList;
				listView_BlockList.OnGetItemCount = OnGetItemCount_BlockList;
				listView_BlockList.Init(false);
			}
		}
		else
		{
			if (listView_whisper != null)
			{
				IntItemSlotObject_WhisperList();
				listView_whisper.OnUpdateItem = OnUpdateItem_WhisperList;
				listView_whisper.OnGetItemCount = OnGetItemCount_WhisperList;
				listView_whisper.Init(false);
			}
		}
	}

	//스크롤 타입 변경
	public void SetScrollType(e_chatting_scroll_type _type)
	{
		// Exactly one of the three scroll objects ends up active, as long as all three exist.
		scroll_type = _type;

		if (_type == e_chatting_scroll_type.CHAT)
		{
			if (scroll_chat != null)
			{
				scroll_chat.SetActive(true);
			}

			if (scroll_whisperList != null)
			{
				scroll_whisperList.SetActive(false);
			}

			if (scroll_blockList != null)
			{
				scroll_blockList.SetActive(false);
			}
		}
		else if (_type == e_chatting_scroll_type.BLOCK_SLOT)
		{
			if (scroll_chat != null)
			{
				scroll_chat.SetActive(false);
			}

			if (scroll_whisperList != null)
			{
				scroll_whisperList.SetActive(false);
			}

			if (scroll_blockList != null)
			{
				scroll_blockList.SetActive(true);
			}
		}
		else
		{
			if (scroll_chat != null)
			{
				scroll_chat.SetActive(false);
			}

			if (scroll_whisperList != null)
			{
				scroll_whisperList.SetActive(true);
			}

			if (scroll_blockList != null)
			{
				scroll_blockList.SetActive(false);
			}
		}
	}


	//스크롤 리스트 유지 업데이트 (채팅개수에 변화 생길시 호출되어질 것)
	public void UpdateScroll()
	{
		// Only the active scroll area is refreshed. BLOCK_SLOT is left alone here, because
		// UpdateBlockListScroll handles it.
		switch (scroll_type)
		{
			case e_chatting_scroll_type.CHAT:
				{
					// Counted per tab, or for the selected whisper partner on the whisper tab;
					// with no partner selected it stays 0.
					int beforeCount = 0;

					//전체, 파티, 길드, 일반 (추후) 귓말 리스트
					if (UI_Chatting.instance.curTab != e_chatting_type.CHATTING_WHISPER)
					{
						beforeCount = UI_Chatting.instance.chat_manager.GetCountChattingMessage(UI_Chatting.instance.curTab);
					}
					//귓말 대상자 선정
					else
					{
						if (UI_Chatting.instance.selectUserData != null)
						{
							beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisper(UI_Chatting.instance.selectUserData.user_nick);
						}
					}

					// Tabs without a key in beforeTabChatCount skip both the count update and the
					// list refresh.
					if (beforeTabChatCount.ContainsKey(UI_Chatting.instance.curTab))
					{
						beforeTabChatCount[UI_Chatting.instance.curTab] = beforeCount;

						if (listView != null)
						{
							// Five or more messages use Refresh and fewer use Reset; FocusLastChat
							// applies the same threshold.
							if (beforeCount >= 5)
							{
								listView.Refresh();
							}
							else
							{
								listView.Reset();
							}

							//최근 대화내용 갱신이 이루어진게 있을 경우
							//이전 스크롤 위치가 moveRange보다 크면
							if (UI_Chatting.instance.chat_manager.isNewMessage)
							{
								// The flag is cleared before the focus check, so one new message
								// triggers at most one jump, even when BetweenLast declines it.
								UI_Chatting.instance.chat_manager.isNewMessage = false;

								if (listView.BetweenLast(moveRange))
								{
									FocusLastChat();
								}
							}
						}
					}

					// With exactly one message, CoUpdateMyChat reruns this method 0.1 s later.
					// Each rerun that still counts one schedules another, so polling goes on until
					// the count changes, the area leaves CHAT or the object goes inactive.
					if (beforeCount == 1)
					{
						StartCoroutine(CoUpdateMyChat());
					}

					break;
				}
			case e_chatting_scroll_type.BLOCK_SLOT:
				break;
			default:
				{
					// The Refresh or Reset choice uses the selected partner's whisper count, not
					// the partner list size. Unlike the chat branch, the focus check here runs on
					// every call without the new-message flag.
					int beforeCount = 0;

					//귓말 대상자 선정
					if (UI_Chatting.instance.selectUserData != null)
					{
						beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisper(UI_Chatting.instance.selectUserData.user_nick);
					}

					if (listView_whisper != null)
					{
						if (beforeCount >= 5)
						{
							listView_whisper.Refresh();
						}
						else
						{
							listView_whisper.Reset();
						}

						if (listView_whisper.BetweenLast(moveRange))
						{
							FocusLastChat_WhisperList();
						}
					}

					break;
				}
		}

	}

	//My 메시지 갱신
	private IEnumerator CoUpdateMyChat()
	{
		yield return new WaitForSeconds(0.1f);

		UpdateScroll();
	}

	//스크롤 refresh
	public void EnableRefreshScroll()
	{
		// Rebuilds the active list and, for the chat and partner lists, jumps to the newest entry.
		// The block list gets no focus step.
		if (scroll_type == e_chatting_scroll_type.CHAT)
		{
			if (listView != null)
			{
				listView.Init(false);
				FocusLastChat();
			}
		}
		else if (scroll_type == e_chatting_scroll_type.BLOCK_SLOT)
		{
			if (listView_BlockList != null)
			{
				listView_BlockList.Init(false);
			}
		}
		else
		{
			if (listView_whisper != null)
			{
				listView_whisper.Init(false);
				FocusLastChat_WhisperList();
			}
		}
	}

	//채팅 리스트 스크롤 업데이트 처리 (채팅)
	public void OnUpdateItem(int index, GameObject go)
	{
		// The list view supplies row indexes; rows are read newest-first from the end of the
		// store.
		UI_Chatting_Slot slot = go.GetComponent<UI_Chatting_Slot>();

		ChatMessage message = null;

		if (UI_Chatting.instance.curTab != e_chatting_type.CHATTING_WHISPER)
		{
			// The index is reversed against curItemCnt, which OnGetItemCount set; for example,
			// with 10 messages row 0 reads message 9 and row 9 reads message 0.
			message = UI_Chatting.instance.chat_manager.GetChattingMessage(UI_Chatting.instance.curTab, curItemCnt - index - 1);
		}
		else
		{
			if (UI_Chatting.instance.selectUserData != null)
			{
				message = UI_Chatting.instance.chat_manager.GetWhisper(UI_Chatting.instance.selectUserData.user_nick, curItemCnt - index - 1);
			}
		}

		if (message != null)
		{
			// Messages whose nick matches my_nick get true, except those with m_system_msg_type 2,
			// which get false like everyone else's.
			if (message.m_user_nick == UI_Chatting.instance.my_nick)
			{
				if (message.m_system_msg_type == 2)
				{
					slot.InitSlot(index, message, false);
				}
				else
				{
					slot.InitSlot(index, message, true);
				}
			}
			else
			{
				slot.InitSlot(index, message, false);
			}
		}
	}

	//아이템 갯수 제어(채팅)
	public int OnGetItemCount()
	{
		if (UI_Chatting.instance == null)
		{
			return 0;
		}

		// On the whisper tab with no selected partner the field is not written, so the value
		// returned is the one stored before.
		if (UI_Chatting.instance.curTab != e_chatting_type.CHATTING_WHISPER)
		{
			curItemCnt = UI_Chatting.instance.chat_manager.GetCountChattingMessage(UI_Chatting.instance.curTab);
		}
		else
		{
			if (UI_Chatting.instance.selectUserData != null)
			{
				curItemCnt = UI_Chatting.instance.chat_manager.GetCountWhisper(UI_Chatting.instance.selectUserData.user_nick);
			}
		}


		return curItemCnt;
	}

	//슬롯 오브젝트 설정 (채팅)
	public void IntItemSlotObject()
	{
		// The prefab is loaded once and cached. Each call still creates a new copy, places it
		// under ui_scroll_table at zero position and unit scale, hands it to listView as the item
		// template and hides it.
		if (obj_slot == null)
		{
			GameObject obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Chatting/Slot_Chatting", true, false) as GameObject;

			if (obj != null)
			{
				obj_slot = obj.GetComponent<UI_Chatting_Slot>();
			}
		}

		if (obj_slot != null)
		{
			UI_Chatting_Slot slot = GameObject.Instantiate(obj_slot).GetComponent<UI_Chatting_Slot>();

			if (slot != null)
			{
				slot.transform.parent = ui_scroll_table.transform;
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localScale = Vector3.one;

				listView.m_Item = slot.gameObject;

				slot.gameObject.SetActive(false);
				listView.m_ItemPadding = new Vector2(0, 0);
			}
		}
	}

	//최근대화 내역으로 포커스 이동
	public void FocusLastChat(float _power = 8.0f)
	{
		// Skipped while isPress is set. Otherwise it targets the last index when there are at
		// least 5 messages; for example, 12 messages call SetMove(0.8) and then SetFocus(11, 8).
		if (isPress)
		{
			return;
		}

		if (UI_Chatting.instance == null)
		{
			return;
		}

		int beforeCount = 0;

		//전체, 파티, 길드, 일반 (추후) 귓말 리스트
		if (UI_Chatting.instance.curTab != e_chatting_type.CHATTING_WHISPER)
		{
			beforeCount = UI_Chatting.instance.chat_manager.GetCountChattingMessage(UI_Chatting.instance.curTab);
		}
		//귓말 대상자 선정
		else
		{
			if (UI_Chatting.instance.selectUserData != null)
			{
				beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisper(UI_Chatting.instance.selectUserData.user_nick);
			}
		}

		if (listView != null && beforeCount >= 5)
		{
			listView.SetMove(0.8f);
			listView.SetFocus(beforeCount - 1, _power);
		}
	}

	//최근대화 내역으로 Move
	public void MoveLastChat(float _rate = 1.0f)
	{
		// Uses the same guards and five-message threshold as FocusLastChat, but only calls SetMove
		// with the given rate.
		if (isPress)
		{
			return;
		}

		if (UI_Chatting.instance == null)
		{
			return;
		}

		int beforeCount = 0;

		//전체, 파티, 길드, 일반 (추후) 귓말 리스트
		if (UI_Chatting.instance.curTab != e_chatting_type.CHATTING_WHISPER)
		{
			beforeCount = UI_Chatting.instance.chat_manager.GetCountChattingMessage(UI_Chatting.instance.curTab);
		}
		//귓말 대상자 선정
		else
		{
			if (UI_Chatting.instance.selectUserData != null)
			{
				beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisper(UI_Chatting.instance.selectUserData.user_nick);
			}
		}

		if (listView != null && beforeCount >= 5)
		{
			listView.SetMove(_rate);
		}
	}

	//리스트 스크롤 업데이트 처리 (귓말리스트)
	public void OnUpdateItem_WhisperList(int index, GameObject go)
	{
		// Partner rows map straight to index order, with no reversal, unlike the chat list.
		ChatUserInfoData message = UI_Chatting.instance.chat_manager.GetWhisperId_number(index);

		UI_ChattingSlot_WhisperList slot = go.GetComponent<UI_ChattingSlot_WhisperList>();

		if (slot != null)
		{
			slot.InitWhisperList(message);
		}
	}

	//아이템 갯수 제어(귓말리스트)
	public int OnGetItemCount_WhisperList()
	{
		if (UI_Chatting.instance == null)
		{
			return 0;
		}

		// Overwrites curItemCnt, the same field the chat list's OnUpdateItem reads.
		curItemCnt = UI_Chatting.instance.chat_manager.GetCountWhisperId_number();
		return curItemCnt;
	}

	//슬롯 오브젝트 설정 (귓말리스트)
	public void IntItemSlotObject_WhisperList()
	{
		if (obj_whisperList_slot == null)
		{
			GameObject obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Chatting/Slot_ChatWhisper", true, false) as GameObject;

			if (obj != null)
			{
				obj_whisperList_slot = obj.GetComponent<UI_ChattingSlot_WhisperList>();
			}
		}

		if (obj_whisperList_slot != null)
		{
			UI_ChattingSlot_WhisperList slot = GameObject.Instantiate(obj_whisperList_slot).GetComponent<UI_ChattingSlot_WhisperList>();

			if (slot != null)
			{
				slot.transform.parent = ui_scroll_table.transform;
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localScale = Vector3.one;

				listView_whisper.m_Item = slot.gameObject;

				slot.gameObject.SetActive(false);
				// The partner slots get a vertical padding of 7, while chat and block slots use 0.
				listView_whisper.m_ItemPadding = new Vector2(0, 7);
			}
		}
	}

	//최근대화 내역으로 포커스 이동
	public void FocusLastChat_WhisperList(float _power = 8.0f)
	{
		if (isPress)
		{
			return;
		}

		if (UI_Chatting.instance == null)
		{
			return;
		}

		// The five-entry threshold counts partners here, not messages.
		int beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisperId_number();

		if (listView_whisper != null && beforeCount >= 5)
		{
			listView.SetMove(0.8f);
			listView_whisper.SetFocus(beforeCount - 1, _power);
		}
	}

	//최근대화 내역으로 Move
	public void MoveLastChat_WhisperList(float _rate = 1.0f)
	{
		if (isPress)
		{
			return;
		}

		if (UI_Chatting.instance == null)
		{
			return;
		}

		int beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisperId_number();

		if (listView != null && beforeCount >= 5)
		{
			listView.SetMove(_rate);
		}
	}

	//입력 텍스트 초기값 설정
	public void SetDefaultInputMessageField()
	{
		// The chat table is keyed by the tab's enum value, and the All tab borrows the Common row;
		// for example, CHATTING_ALL looks up GetData((int)CHATTING_COMMON).
		e_chatting_type type = UI_Chatting.instance.curTab;

		if (type == e_chatting_type.CHATTING_ALL)
		{
			type = e_chatting_type.CHATTING_COMMON;
		}

		TableDataChat data = TableManager.instance.tableDataChat.GetData((int)type);

		if (data != null)
		{
			inputMessage.defaultText = CommonMethod.GetLocalText(data.default_input_text);
		}
	}

	//리스트 스크롤 업데이트 처리 (차단UI)
	public void OnUpdateItem_BlockList(int index, GameObject go)
	{
		UI_Chatting_BlockSlot slot = go.GetComponent<UI_Chatting_BlockSlot>();

		// Block data comes from the ChattingManager singleton, not from UI_Chatting's
		// chat_manager. A slot or entry that is missing leaves the row untouched.
		ChatBlockUserData data = ChattingManager.instance.GetBlackListData(index);

		if (slot != null && data != null)
		{
			slot.InitBlockList(data.user_nick, data.character_type);
		}
	}

	//아이템 갯수 제어(차단UI)
	public int OnGetItemCount_BlockList()
	{
		return ChattingManager.instance.GetBlackListCount();
	}

	//슬롯 오브젝트 설정 (차단UI)
	public void IntItemSlotObject_BlockList()
	{
		if (obj_block_slot == null)
		{
			GameObject obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Chatting/Slot_ChatBlock", true, false) as GameObject;

			if (obj != null)
			{
				obj_block_slot = obj.GetComponent<UI_Chatting_BlockSlot>();
			}
		}

		if (obj_block_slot != null)
		{
			UI_Chatting_BlockSlot slot = GameObject.Instantiate(obj_block_slot).GetComponent<UI_Chatting_BlockSlot>();

			if (slot != null)
			{
				slot.transform.parent = ui_scroll_table.transform;
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localScale = Vector3.one;

				listView_BlockList.m_Item = slot.gameObject;

				slot.gameObject.SetActive(false);
				listView_BlockList.m_ItemPadding = new Vector2(0, 0);
			}
		}
	}

	//차단목록 스크롤 갱신
	public void UpdateBlockListScroll()
	{
		if (listView_BlockList != null)
		{
			listView_BlockList.Reset();
		}
	}

	//오브젝트 초기화
	private void InitObjectLink()
	{
		// Any missing child path throws before isInit is set, so the next Awake, OnEnable or
		// InitChatting_Detail tries again. The two whisper-tab references are looked up only when
		// the inspector left them empty.
		lb_channel_id = transform.Find("Input_Channel/lb_channel_id").GetComponent<UILabel>();
		input_channel = transform.Find("Input_Channel").GetComponent<UIInput>();

		scroll_chat = transform.Find("Scroll View").gameObject;
		scroll_whisperList = transform.Find("Scroll View_Whisper").gameObject;
		scroll_blockList = transform.Find("Scroll View_Block").gameObject;

		if (icon_whisperBack == null)
		{
			icon_whisperBack = transform.Find("Group_Tab/Tab_Whisper/icon_arrow").GetComponent<UISprite>();
		}

		if (lb_tab_whisperText == null)
		{
			lb_tab_whisperText = transform.Find("Group_Tab/Tab_Whisper/LB_text").GetComponent<UILabel>();
		}

		isInit = true;
	}

	//귓말 입력 리스트로 전환
	private void SetWhiseperPersonList(e_chatting_type _type, bool _isWhisperList, bool _isInit = true)
	{
		//변경 전 refresh필요 체크용
		isWhisperList = _isWhisperList;
		_isInit = false;

		// The partner list and the chat list both end by jumping to the newest entry, while the
		// block list does not.
		if (_isWhisperList)
		{
			SetScrollType(e_chatting_scroll_type.WHISPER_LIST);

			if (_isInit)
			{
				listView_whisper.Init(false);
			}
			else
			{
				listView_whisper.Reset();
			}

			FocusLastChat_WhisperList();
		}
		else if (_type == e_chatting_type.CHATTING_BLACK_LIST)
		{
			SetScrollType(e_chatting_scroll_type.BLOCK_SLOT);

			if (_isInit)
			{
				listView_BlockList.Init(false);
			}
			else
			{
				listView_BlockList.Reset();
			}
		}
		else
		{
			SetScrollType(e_chatting_scroll_type.CHAT);

			if (_isInit)
			{
				listView.Init(false);
			}
			else
			{
				listView.Reset();
			}

			FocusLastChat();
		}
	}

	/// <summary>
	/// Nothing happens, not even the curTab write, when tab_object is missing.
	/// </summary>
	private void SetTab(e_chatting_type _type)
	{
		if (tab_object != null)
		{
			// curTab is written first because SetDefaultInputMessageField and every list callback
			// read it from UI_Chatting.instance.
			UI_Chatting.instance.curTab = _type;
			tab_object.SetInvenTab((int)_type);

			SetDefaultInputMessageField();

			//귓말 예외처리
			if (_type == e_chatting_type.CHATTING_WHISPER)
			{
				// Leaving any other tab sets isWhisperList to false through SetWhiseperPersonList,
				// so entering the whisper tab from elsewhere always lands on the partner list.
				if (!isWhisperList)
				{
					UI_Chatting.instance.ClearSelectUserData();
					SetWhiseperPersonList(_type, true);
				}
				else
				{
					SetWhiseperPersonList(_type, false);
				}

				// This reads isWhisperList after SetWhiseperPersonList has updated it, so the
				// label matches the view now showing.
				ActivateWhisperTabState(true, isWhisperList);
			}
			else if (_type == e_chatting_type.CHATTING_BLACK_LIST)
			{
				// Every tab other than the whisper tab drops the selected whisper partner.
				UI_Chatting.instance.ClearSelectUserData();
				SetWhiseperPersonList(_type, false);

				ActivateWhisperTabState(false);
			}
			else
			{
				UI_Chatting.instance.ClearSelectUserData();
				SetWhiseperPersonList(_type, false);

				ActivateWhisperTabState(false);
			}
		}
	}

	private string GetWhisperCommendNick(string _message)
	{
		bool isWhisperCommand = false;

		//공백 시 2개 이상의 문자열 단위로 나뉜다
		string[] words = _message.Split(' ');

		//분할된 문자가 3개 이상이어야 귓말을 날릴 수 있다
		if (words.Length <= 2)
		{
			isWhisperCommand = false;
		}
		else
		{
			if (words[0] == "/w")
			{
				isWhisperCommand = true;
			}
			else
			{
				isWhisperCommand = false;
			}
		}

		if (isWhisperCommand)
		{
			//First Word
			return words[0];
		}

		return string.Empty;
	}

	private string GetWhisperCommendMessage(string _message)
	{
		bool isWhisperCommand = false;

		//공백 시 2개 이상의 문자열 단위로 나뉜다
		string[] words = _message.Split(' ');

		//분할된 문자가 3개 이상이어야 귓말을 날릴 수 있다
		if (words.Length <= 2)
		{
			isWhisperCommand = false;
		}
		else
		{
			if (words[0] == "/w")
			{
				isWhisperCommand = true;
			}
			else
			{
				isWhisperCommand = false;
			}
		}

		if (isWhisperCommand)
		{
			//First + Second Words Length + 2
			string return_str = _message.Substring(words[0].Length + 1 + words[1].Length + 1);

			return return_str;
		}

		return _message;
	}

	//리스트 슬롯의 사이즈 변경
	private void ChangeSlotSize(bool _isWhisperList)
	{
		GameObject slot = null;

		if (_isWhisperList)
		{
			slot = obj_whisperList_slot.gameObject;
			listView.m_Item = slot;
			listView.m_ItemPadding = new Vector2(0, 7);
		}
		else
		{
			slot = obj_slot.gameObject;
			listView.m_Item = slot;
			listView.m_ItemPadding = new Vector2(0, 0);
		}
	}

	//귓말 탭 활성화 처리
	private void ActivateWhisperTabState(bool _isActive, bool _isWhisperList = false)
	{
		// Only the partner chat view shows the partner's nick and the back arrow; the partner list
		// and every other tab show the generic title with the arrow hidden.
		if (_isActive)
		{
			if (_isWhisperList)
			{
				if (lb_tab_whisperText != null)
				{
					lb_tab_whisperText.text = CommonMethod.GetLocalText("IDS_System_Chat_Title_005");
				}

				if (icon_whisperBack != null)
				{
					icon_whisperBack.gameObject.SetActive(false);
				}
			}
			else
			{
				if (lb_tab_whisperText != null)
				{
					lb_tab_whisperText.text = UI_Chatting.instance.selectUserData.user_nick;
				}

				if (icon_whisperBack != null)
				{
					icon_whisperBack.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			if (lb_tab_whisperText != null)
			{
				lb_tab_whisperText.text = CommonMethod.GetLocalText("IDS_System_Chat_Title_005");
			}

			if (icon_whisperBack != null)
			{
				icon_whisperBack.gameObject.SetActive(false);
			}
		}
	}


	//미리 메세지 개수 저장해놨다가 갯수 체크하려면 쓰고, 아니면 이전 갯수 저장해놓을 필요 없음
	private void SaveBeforeChatTypeCount(e_chatting_type _type)
	{
		// Counting follows UpdateScroll: per tab, or for the selected partner on the whisper tab,
		// and 0 when no partner is selected.
		int beforeCount = 0;

		if (_type != e_chatting_type.CHATTING_WHISPER)
		{
			beforeCount = UI_Chatting.instance.chat_manager.GetCountChattingMessage(_type);
		}
		else
		{
			if (UI_Chatting.instance.selectUserData != null)
			{
				beforeCount = UI_Chatting.instance.chat_manager.GetCountWhisper(UI_Chatting.instance.selectUserData.user_nick);
			}
		}

		if (beforeTabChatCount.ContainsKey(_type))
		{
			if (beforeTabChatCount[_type] != beforeCount)
			{
				beforeTabChatCount[_type] = beforeCount;
			}
		}
		else
		{
			beforeTabChatCount.Add(UI_Chatting.instance.curTab, beforeCount);
		}
	}

	public void OnClick_CharPosSharing()
	{
        // Location sharing is refused with a tooltip in the guild lobby scene.
        E_SceneType loadedScene_type = GlobalUtil.GetApplicationLoaded_SceneType(null);
        if (E_SceneType.GUILDLOBBY == loadedScene_type)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Location_NotNotice"));
            return;
        }

		// CharPosSharing is passed as the second callback, after null, matching the second button
		// label.
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Share_Location"),
			CommonMethod.GetLocalText("IDS_Share_Location_Notic"),
			CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
			CommonMethod.GetLocalText("IDS_System_Button_Accept"), null, CharPosSharing, eTitlePopupTwoBtn_Type.DEFAULT);
	}

	private void CharPosSharing()
	{
		// The client tab is converted to the server's chat type before the request is sent.
		int chat_type = ChattingManager.instance.GetChatTabType_Server(UI_Chatting.instance.curTab);
		WorldMap_PacketManager.instance.SendPacket(new Request_Position_Sharing(chat_type));
	}

	public void OnClickInputOk()
	{
		if (inputMessage == null)
		{
			return;
		}

		if (UI_Chatting.instance == null)
		{
			return;
		}

		// While punished the player only sees the remaining amount with the notice text, and the
		// typed text is discarded.
		if (UI_Chatting.instance.isPunishment)
		{
            string strWarningMsg = UI_Chatting.instance.remainPunishment.ToString() + CommonMethod.GetLocalText("IDS_System_Chat_Notice_013");
            CommonMethod.CreateEventOpenTooltip(strWarningMsg);
            inputMessage.value = string.Empty;
			return;
		}

		// The tab and the partner are captured up front; curTab is remapped from All to Common
		// further down.
		e_chatting_type curTab = UI_Chatting.instance.curTab;
		ChatUserInfoData whisper_user = UI_Chatting.instance.selectUserData;
        string inputValue = inputMessage.value;
        // Each "[" becomes "[[##]"; for example, "a[b" turns into "a[[##]b" before the
        // forbidden-word check.
        inputValue = inputValue.Replace("[", "[[##]");

        // 금지어 검사
        if (!ChattingManager.instance.CheckPossibleMessage(inputValue))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_011"));
            inputMessage.value = string.Empty;
            return;
        }

		CustomGameCheat custom_game_cheat = GetComponent<CustomGameCheat>();

		// Cheat commands run on the raw field value, not the escaped copy. A handled command is
		// echoed locally as a type 5 message and is never sent as chat.
		if (custom_game_cheat != null && custom_game_cheat.ExecuteCommand(inputMessage.value))
		{
			if (UI_Chatting.instance != null)
			{
				ChatMessage newChat = UI_Chatting.instance.chat_manager.CreateChatData(UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, 5, inputMessage.value, 0);
				UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(newChat);

				UI_Chatting.instance.UpdateChatting();

				inputMessage.value = string.Empty;
			}

			return;
		}

		// Lines starting with '@' are also echoed locally as type 5. They go to the server as a
		// cheat-key packet only while a WorldMap_FieldManager exists.
		if (inputMessage.value[0].Equals('@'))
		{
			ChatMessage newChat = null;

			if (UI_Chatting.instance != null)
			{
				newChat = UI_Chatting.instance.chat_manager.CreateChatData(UI_Chatting.instance.my_nick, NetworkData.UserInfo.instance.data.LeaderCharater, 5, inputMessage.value, 0);
				UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(newChat);

				UI_Chatting.instance.UpdateChatting();

				if (WorldMap_FieldManager.instance != null)
				{
					Request_CheatKey req_cheatkey = new Request_CheatKey(WorldMap_CM_Protocol.FIELD_CM_ADDCHEATKEY, inputMessage.value);
					WorldMap_PacketManager.instance.SendPacket(req_cheatkey);
				}

				inputMessage.value = string.Empty;
			}

			return;
		}

        // 기존 채팅 로직 적용
        if (UI_Chatting.instance != null && UI_Chatting.instance.chat_manager != null)
        {
            inputValue = UI_Chatting.instance.chat_manager.ApplyProhibitedWords(inputValue);
        }

        // The escaped and word-filtered text is written back to the field, and SetMyChat later
        // sends what the field holds.
        inputMessage.value = inputValue;

        if (curTab == e_chatting_type.CHATTING_SYSTEM)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_014"));
			inputMessage.value = string.Empty;
			return;
		}

		if (curTab == e_chatting_type.CHATTING_BLACK_LIST)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Blacklist"));
			inputMessage.value = string.Empty;
			return;
		}

		//WHISPER TYPE이면 선택한 유저가 없을 경우 메시지 전송 불가
		if (curTab == e_chatting_type.CHATTING_WHISPER)
		{
			if (whisper_user == null)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_015"));
				inputMessage.value = string.Empty;

				return;
			}
		}

		//채팅 지연시간
		if (UI_Chatting.instance.delaySendMessageTime > 0)
		{
			//채팅 지연 메세지를 전송합니다. -입니다-
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Chatting_Delay_Msg"));
			return;
		}


		if (curTab == e_chatting_type.CHATTING_ALL)
		{
			curTab = e_chatting_type.CHATTING_COMMON;
		}

		// The limit comes from the row of the tab being sent to and takes effect on the next
		// input.
		TableDataChat data = TableManager.instance.tableDataChat.GetData((int)curTab);

		if (data != null)
		{
			inputMessage.characterLimit = data.word_limit;
		}

		// When chat_manager is missing nothing is sent, and the field keeps its text.
		if (UI_Chatting.instance.chat_manager != null)
		{
			if (curTab != e_chatting_type.CHATTING_WHISPER)
			{
				UI_Chatting.instance.SetMyChat(inputMessage.value);
			}
			else
			{
				UI_Chatting.instance.SetMyChat_Whisper(whisper_user.user_nick, inputMessage.value);
			}

			inputMessage.value = string.Empty;

			// After a send, system variable row 5020 sets the delay that blocks the next send
			// until UI_Chatting lowers it.
			TableDataSystemVariable variableData = TableManager.instance.tableDataSystemVariable.GetData(5020);
			if (variableData != null)
			{
				UI_Chatting.instance.delaySendMessageTime = variableData.value;
			}
		}
	}

	public void OnClick_Tab_All()
	{
		SetTab(e_chatting_type.CHATTING_ALL);
	}

	public void OnClick_Tab_Common()
	{
		SetTab(e_chatting_type.CHATTING_COMMON);
	}

	public void OnClick_Tab_Party()
	{
		// Both a missing party UI and not being in a party show the same tooltip and keep the
		// current tab.
		if (UI_Party_mmo.instance == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_005"));
			return;
		}

		if (!UI_Party_mmo.instance.IsParty_LocalPlayer())
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_005"));
			return;
		}

		SetTab(e_chatting_type.CHATTING_PARTY);
	}

	public void OnClick_Tab_Guild()
	{
		bool isGuild = GuildData.IsGuild();

		//길드 체크
		if (!isGuild)
		{
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_006"));
            return;
		}
		else
		{
			// When the player has a guild but no local member entry, guild info is requested; the
			// tab still switches right away.
			if (isGuild && GuildData.GetMyEntity() == null)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
			}
		}

		SetTab(e_chatting_type.CHATTING_GUILD);
	}

	//whisper의 경우 귓말 일지와 귓말 채팅으로 나뉜다
	public void OnClick_Tab_Whisper()
	{
		//selcetUser 체크
		if (UI_Chatting.instance.curTab == e_chatting_type.CHATTING_WHISPER)
		{
			if (!isWhisperList)
			{
				GotoWhisperList();
			}
		}
		else
		{
			SetTab(e_chatting_type.CHATTING_WHISPER);
		}
	}

	public void OnClick_Tab_System()
	{
		SetTab(e_chatting_type.CHATTING_SYSTEM);
	}

	public void OnClick_Tab_BlackList()
	{
		SetTab(e_chatting_type.CHATTING_BLACK_LIST);
	}

	public void OnClick_ChangeChannel()
	{
		if (input_channel == null)
		{
			return;
		}

		// Text rejected by the forbidden-word check ends the change with no tooltip.
		if (!ChattingManager.instance.CheckPossibleMessage(input_channel.value))
		{
			inputMessage.value = string.Empty;
			return;
		}

		if (UI_Chatting.instance != null)
		{
			int channel;

			// Accepts 1 to 999 and sends the zero-based value; for example, typing "12" sends 11,
			// which SetChannel displays as 12 again.
			if (!int.TryParse(input_channel.value, out channel) || channel <= 0 || channel > 999)
			{
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_012"));
                return;
			}

			if (UI_Chatting.instance.chat_manager != null)
			{
				UI_Chatting.instance.chat_manager.SendChangeChatChannel(channel - 1);
			}

			// The label is not updated here; only the input is cleared.
			input_channel.value = string.Empty;
		}
	}

	public void OnClick_InputChat()
	{
		if (SupportManager.instance != null)
		{
			// This only warns: the tooltip replaces "[n]" with the value of row 5018 when the
			// player level is below it, and input is not blocked here.
			if (!SupportManager.instance.isNotCheckChatCondition)
			{
				TableDataSystemVariable data = TableManager.instance.tableDataSystemVariable.GetData(5018);

				if (data != null)
				{
					if (NetworkData.UserInfo.instance.GetLevel() < data.value)
					{
						string msg = CommonMethod.GetLocalText("IDS_Limit_Chatting_Level");
						msg = msg.Replace("[n]", data.value.ToString());

						CommonMethod.CreateEventOpenTooltip(msg);
					}
				}
			}
		}
	}
}
