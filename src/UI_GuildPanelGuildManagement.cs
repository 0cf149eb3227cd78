/*
 * Drives the guild management panel: it listens for guild events from the EventManager, fills a
 * member list and a join-application list from GuildData, and raises events back when the player
 * closes, saves, edits the notice or opens the icon picker. Awake builds the NGUIContainer before
 * it registers handlers, so every handler can reach widgets by path. Both lists use one row prefab
 * and keep a pool of rows per list in lst_scroll_item, indexed by ManagementListType. A refill
 * hides the whole pool, reuses rows by index and creates rows only when the data outgrows the
 * pool. After each change the table and the scroll view are laid out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildPanelGuildManagement : MonoBehaviour 
{
	NGUIContainer ui_container = null;

	const string LB_GUILD_NAME = "GuildInfo/LabelGuildNameLevel";
	const string SPT_GUILD_ICON = "GuildInfo/GuildMark/Icon";

	const string LB_NOTICE = "ButtonEditNotice/LabelContent";
	const string IP_INPUT = "ButtonEditNotice";
	const string SPT_APPROVAL_DIRTY = "GuildApplicationButton/SpriteDirty";

	/// <summary>
	/// Both arrays are indexed by the ManagementListType value, so their entry order must match
	/// that enum; SetUpdateGuildInfo walks indices 0 and 1 and casts them back to it.
	/// </summary>
	string[] SV_GUILD_MEMBER = new string[] { "ScrollViewGuildMember", "ScrollViewJoinApplied" };
	/// <summary>
	/// Uses the same paths as SV_GUILD_MEMBER, so each list's UITable is looked up on the same
	/// object as its UIScrollView.
	/// </summary>
	string[] TB_GUILD_MEMBER = new string[] { "ScrollViewGuildMember", "ScrollViewJoinApplied" };


	GameObject scroll_item_prefab = null;

	/// <summary>
	/// Row pool per list, indexed like the arrays above. Rows are never destroyed here: rows past
	/// the current data count stay pooled and hidden, and a deleted member's row is moved to the
	/// end of its pool.
	/// </summary>
	List<GameObject>[] lst_scroll_item = new List<GameObject>[2];

	//~Constructor~ 
	public UI_GuildPanelGuildManagement()
	{
		
	}

	//~Awake~
	void Awake()
	{
		// Initialize must run first, because the handlers registered next reach widgets through
		// ui_container and use the row pools that Initialize creates.
		Initialize();
		RegisterEvent();
	}
	
	//~Initialize~
	void Initialize()
	{
		ui_container = new NGUIContainer(transform);
		
		ui_container.GetNGUI<UILabel>(LB_GUILD_NAME);
		ui_container.GetNGUI<UISprite>(SPT_GUILD_ICON);

		ui_container.GetNGUI<UILabel>(LB_NOTICE);
		ui_container.GetNGUI<UIInput>(IP_INPUT);

		// The approval marker starts hidden. Only SetInfo and EventApprovalExistInfo turn it on,
		// from GuildData.GetIsApproval().
		ui_container.GetNGUI<UISprite>(SPT_APPROVAL_DIRTY).gameObject.SetActive(false);

		for (int i = 0; i < SV_GUILD_MEMBER.Length; ++i )
			ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[i]);

		for (int i = 0; i < TB_GUILD_MEMBER.Length; ++i)
			ui_container.GetNGUI<UITable>(TB_GUILD_MEMBER[i]);

		lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member] = new List<GameObject>();
		lst_scroll_item[(int)UI_GuildManager.ManagementListType.Join] = new List<GameObject>();
		scroll_item_prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/GuildScrollItemGuildMember", false, false) as GameObject;

		// Localized prompt that stays in the label until SetInfo or its cache variant overwrites
		// it with the guild's notice.
		ui_container.GetNGUI<UILabel>(LB_NOTICE).text = CommonMethod.GetLocalText("IDS_Guild_Msg_TypeNotice");
	}

	//~RegisterEvent~
	void RegisterEvent()
	{
		EventManager.EventObject event_object = null;
		// Each event object binds handlers for one event mode. Every handler is keyed by the hash
		// of the UI_GuildManager type plus a key chosen per display mode.
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.AI_MODE, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Guild, new EventManager.EventFunc(EventRefreshGuildSearch), true);//show
		// The key is the display mode with a leading "!", the counterpart of the show key above.
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), "!" + (int)UI_GuildManager.DisplayInfoMode.Guild, new EventManager.EventFunc(EventRefresNoGuildSearch));//hide

		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.GuildMember, new EventManager.EventFunc(EventShowGuildMember), true);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.JoinApplied, new EventManager.EventFunc(EventShowjoinApplied), true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SET_MANAGEMENT_PANEL, gameObject);
		// These string keys join the display mode and the member grade with a comma. For the Guild
		// mode, a Member grade runs EventSetPanel and a Master grade runs EventSetPanelMaster; the
		// two differ only in the master flag given to the member rows.
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.Guild).ToString() + "," + ((int)RES_GuildMemberEntity.Grade.Member).ToString(), new EventManager.EventFunc(EventSetPanel));
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.Guild).ToString() + "," + ((int)RES_GuildMemberEntity.Grade.Master).ToString(), new EventManager.EventFunc(EventSetPanelMaster));

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SET_MANAGEMENT_PANEL_BY_CACHE, gameObject);
		// Both grades map to one handler, which only rewrites the icon and the notice and uses no
		// grade.
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.Guild).ToString() + "," + ((int)RES_GuildMemberEntity.Grade.Member).ToString(), new EventManager.EventFunc(EventSetPanelByCacheInfo));
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.Guild).ToString() + "," + ((int)RES_GuildMemberEntity.Grade.Master).ToString(), new EventManager.EventFunc(EventSetPanelByCacheInfo));
		
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_UPDATE_SCROLLVIEW, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Guild, new EventManager.EventFunc(EventUpdateScrollView), true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_UPDATE_GUILD_INFO, gameObject);
		// Keyed on DisplayInfoMode.None rather than Guild. The grade again selects whether changed
		// rows are refreshed with the master flag.
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.None).ToString() + "," + ((int)RES_GuildMemberEntity.Grade.Member).ToString(), new EventManager.EventFunc(EventUpdateGuildInfo));
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.None).ToString() + "," + ((int)RES_GuildMemberEntity.Grade.Master).ToString(), new EventManager.EventFunc(EventUpdateGuildInfoMaster));

		//길드 가입 + 데이터 받아오기
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_JOIN_APPROVED, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Guild, new EventManager.EventFunc(EventApprovalExistInfo), true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_UPDATE_MEMBER_BUTTON, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Guild, new EventManager.EventFunc(SetUpdateMemberButton), true);
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//Function...
	void SetActive(bool active_)
	{
		gameObject.SetActive(active_);
	}

	void SetInfo()
	{
		// Builds the title as "LV." + level + a space + name; a level-5 guild named Alpha shows
		// "LV.5 Alpha".
		ui_container.GetNGUI<UILabel>(LB_GUILD_NAME).text = "LV." + GuildData.GetGuildEntity().level + " " + GuildData.GetGuildEntity().name;
		ui_container.GetNGUI<UISprite>(SPT_GUILD_ICON).spriteName = GuildData.GetGuildMark();

		ui_container.GetNGUI<UILabel>(LB_NOTICE).text = GuildData.GetGuildEntity().notice;
		// The notice is copied into both the label and the input, so editing starts from the
		// current notice, and CreateEventInput sends the edited text from the input.
		ui_container.GetNGUI<UIInput>(IP_INPUT).value = GuildData.GetGuildEntity().notice;
		ui_container.GetNGUI<UISprite>(SPT_APPROVAL_DIRTY).gameObject.SetActive(GuildData.GetIsApproval());
	}

	/// <summary>
	/// Cache variant: updates the icon, the notice and the approval marker but leaves the
	/// name/level label untouched, and takes the icon from info_.icon rather than from the current
	/// guild.
	/// </summary>
	void SetInfo(GuildData.GuildInfo info_)
	{
		ui_container.GetNGUI<UISprite>(SPT_GUILD_ICON).spriteName = GuildData.GetGuildMark(info_.icon);

		ui_container.GetNGUI<UILabel>(LB_NOTICE).text = info_.notice;
		ui_container.GetNGUI<UIInput>(IP_INPUT).value = info_.notice;
		ui_container.GetNGUI<UISprite>(SPT_APPROVAL_DIRTY).gameObject.SetActive(GuildData.GetIsApproval());
	}

	void SetScrollViewGuildMember(List<RES_GuildMemberEntity> lst_, bool master_)
	{
		// A null list returns before anything is hidden, so the previous rows stay on screen; an
		// empty list hides every row.
		if (null == lst_)
			return;

		GameObject scroll_item = null;

		// Hides the whole pool first, so rows at index lst_.Count or beyond stay hidden. With 5
		// pooled rows and 3 members, rows 0-2 are reused and rows 3-4 stay hidden; with 7 members,
		// all 5 are reused and 2 new rows are created and pooled.
		for (int i = 0; i < lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member].Count; ++i)
			lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member][i].SetActive(false);

		for(int i=0; i<lst_.Count; ++i)
		{
			if(lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member].Count > i)
			{
				scroll_item = lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member][i];
			}
			else
			{
				scroll_item = NGUITools.AddChild(ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Member]).gameObject, scroll_item_prefab);
				lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member].Add(scroll_item);
			}

			// A row lacking the row component is still pooled and positioned, but it stays hidden.
			if(scroll_item.GetComponent<UI_GuildScrollItemGuildMember>()!=null)
			{
				scroll_item.SetActive(true);
				scroll_item.GetComponent<UI_GuildScrollItemGuildMember>().SetInfoGuildMemberInManagement(lst_[i], master_);
			}

			// Each row is zeroed so that RepositionTable lays the rows out from a known start.
			scroll_item.transform.localPosition = new Vector3(0, 0, 0);
		}

		// The table lays the rows out before the scroll view is reset, so the reset sees the new
		// row positions.
		RepositionTable(UI_GuildManager.ManagementListType.Member);

		Reposition(UI_GuildManager.ManagementListType.Member);
	}

	/// <summary>
	/// Same pooling as the member list, but each row gets only the nickname, user index and
	/// character type, and rows are not zeroed before layout.
	/// </summary>
	void SetScrollViewJoinApplied(List<RES_GuildMemberEntity> lst_)
	{
		if (null == lst_)
			return;

		GameObject scroll_item = null;

		for (int i = 0; i < lst_scroll_item[(int)UI_GuildManager.ManagementListType.Join].Count; ++i)
			lst_scroll_item[(int)UI_GuildManager.ManagementListType.Join][i].SetActive(false);

		for (int i = 0; i < lst_.Count; ++i)
		{
			if (lst_scroll_item[(int)UI_GuildManager.ManagementListType.Join].Count > i)
			{
				scroll_item = lst_scroll_item[(int)UI_GuildManager.ManagementListType.Join][i];
			}
			else
			{
				scroll_item = NGUITools.AddChild(ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Join]).gameObject, scroll_item_prefab);
				lst_scroll_item[(int)UI_GuildManager.ManagementListType.Join].Add(scroll_item);
			}

			if (scroll_item.GetComponent<UI_GuildScrollItemGuildMember>() != null)
			{
				scroll_item.SetActive(true);
				scroll_item.GetComponent<UI_GuildScrollItemGuildMember>().SetInfoJoinApplied(lst_[i].nickName, lst_[i].userIdx, lst_[i].charType);
			}
		}

		RepositionTable(UI_GuildManager.ManagementListType.Join);

		Reposition(UI_GuildManager.ManagementListType.Join);
	}

	void Reposition(UI_GuildManager.ManagementListType type_)
	{
		// Saves the panel and scroll-view activity, forces both on for ResetPosition, then
		// restores the saved states. The reset therefore runs even while the panel or the list is
		// hidden, and visibility ends up unchanged.
		bool go_active = gameObject.activeSelf;
		bool sv_active = ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)type_]).gameObject.activeSelf;
		if (!go_active || !sv_active)
		{
			gameObject.SetActive(true);
			ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)type_]).gameObject.SetActive(true);
		}

		ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)type_]).ResetPosition();

		ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)type_]).gameObject.SetActive(sv_active);
		gameObject.SetActive(go_active);

		// After the reset, every pooled row, hidden ones included, gets x = 0 while keeping its y
		// and z, so the column stays left-aligned.
		for (int i = 0; i < lst_scroll_item[(int)type_].Count; ++i)
		{
			lst_scroll_item[(int)type_][i].transform.localPosition = new Vector3(0, lst_scroll_item[(int)type_][i].transform.localPosition.y, lst_scroll_item[(int)type_][i].transform.localPosition.z);
		}
	}

	void RepositionTable(UI_GuildManager.ManagementListType type_)
	{
		// Same activate, act and restore pattern as Reposition, wrapped around UITable.Reposition.
		bool go_active = gameObject.activeSelf;
		bool tb_active = ui_container.GetNGUI<UITable>(TB_GUILD_MEMBER[(int)type_]).gameObject.activeSelf;
		if (!go_active || !tb_active)
		{
			gameObject.SetActive(true);
			ui_container.GetNGUI<UITable>(TB_GUILD_MEMBER[(int)type_]).gameObject.SetActive(true);
		}

		ui_container.GetNGUI<UITable>(TB_GUILD_MEMBER[(int)type_]).Reposition();

		ui_container.GetNGUI<UITable>(TB_GUILD_MEMBER[(int)type_]).gameObject.SetActive(tb_active);
		gameObject.SetActive(go_active);

		for (int i = 0; i < lst_scroll_item[(int)type_].Count; ++i)
		{
			lst_scroll_item[(int)type_][i].transform.localPosition = new Vector3(0, lst_scroll_item[(int)type_][i].transform.localPosition.y, lst_scroll_item[(int)type_][i].transform.localPosition.z);
		}
	}

	void SetUpdateGuildInfo(EventManager.EventParam event_param_, bool master_)
	{
		// The param must be an EventParamUpdateGuildInfo whose param is a RES_GuildMemberEntity;
		// anything else returns with no change.
		UI_GuildManager.EventParamUpdateGuildInfo param = event_param_ as UI_GuildManager.EventParamUpdateGuildInfo;
		RES_GuildMemberEntity info = param != null ? param.param as RES_GuildMemberEntity : null;

		if (param == null || info == null)
			return;

		// Searches both pools, the member list first, for the row whose GetUserGUID() equals
		// info.userIdx. Hidden rows are searched too, and only the first match is handled because
		// of the return below.
		for (int j = 0; j < 2; ++j)
		{
			for (int i = 0; i < lst_scroll_item[j].Count; ++i)
			{
				if (lst_scroll_item[j][i].GetComponent<UI_GuildScrollItemGuildMember>().GetUserGUID() == info.userIdx)
				{
					switch (param.type)
					{
						case UI_GuildManager.UpdateGuildInfoType.Change:
							{
								lst_scroll_item[j][i].GetComponent<UI_GuildScrollItemGuildMember>().SetInfoGuildMemberInManagement(info, master_);
							}
							break;

						case UI_GuildManager.UpdateGuildInfoType.Delete:
							{
								// Moves the row to the end of its pool and hides it, so the
								// remaining rows keep their order in the table. The list is
								// changed mid-loop, which holds only because the method returns
								// right after.
								GameObject scroll_item = lst_scroll_item[j][i];
								lst_scroll_item[j].Remove(scroll_item);
								lst_scroll_item[j].Add(scroll_item);
								scroll_item.SetActive(false);

								// Only the table is laid out again; the scroll view's position is
								// not reset.
								RepositionTable((UI_GuildManager.ManagementListType)j);
							}
							break;
					}

					return;
					
				}
			}
		}
	}

	void SetUpdateMemberButton(EventManager.EventParam event_param_)
	{
		if (null == lst_scroll_item)
			return;

		if (null == lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member])
			return;

		// Refreshes every pooled member row, hidden ones included; the join rows are left alone.
		for (int i = 0; i < lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member].Count; ++i)
		{
			lst_scroll_item[(int)UI_GuildManager.ManagementListType.Member][i].GetComponent<UI_GuildScrollItemGuildMember>().SetInfoGuildMemberEtc();
		}
	}
	
	/////////////////////////////////////////////////////////////////////////////////////////
	//Create Event...
	public void CreateEventOpenSelectGuildIcon()
	{
		// Raises an event with an empty param. The close and save methods below follow the same
		// pattern and differ only in the event mode.
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_OPEN_SELECT_GUILD_ICON, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventClickedClose()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_MANAGEMENT_CLOSE, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventClickedSaveButton()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SAVE_SETING_AND_CLOSE, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventInput()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_UI_MESSAGE_INPUT, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		// Carries the input's current text, which SetInfo seeded with the guild notice.
		event_object.event_param.param = ui_container.GetNGUI<UIInput>(IP_INPUT).value;
		EventManager.instance.RegisterEvent(event_object);
	}
	
	/////////////////////////////////////////////////////////////////////////////////////////
	//Event...
	void EventRefreshGuildSearch(EventManager.EventParam event_param_)
	{
		SetActive(true);
	}

	void EventRefresNoGuildSearch(EventManager.EventParam event_param_)
	{
		SetActive(false);
	}

	void EventShowGuildMember(EventManager.EventParam event_param_)
	{
		// The two list views are shown one at a time: this handler shows the members and hides the
		// applications, and EventShowjoinApplied does the reverse. Each view is checked first, so
		// a missing scroll view is skipped.
		if (ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Member]))
			ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Member]).gameObject.SetActive(true);
		if (ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Join]))
			ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Join]).gameObject.SetActive(false);
	}

	void EventShowjoinApplied(EventManager.EventParam event_param_)
	{
		if (ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Member]))
			ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Member]).gameObject.SetActive(false);
		if (ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Join]))
			ui_container.GetNGUI<UIScrollView>(SV_GUILD_MEMBER[(int)UI_GuildManager.ManagementListType.Join]).gameObject.SetActive(true);
	}

	void EventSetPanel(EventManager.EventParam event_param_)
	{
		SetInfo();
		// Full refresh from GuildData: the header, the member rows without the master flag, then
		// the application rows.
		SetScrollViewGuildMember(GuildData.GetMembers(), false);
		SetScrollViewJoinApplied(GuildData.GetApprovalList());
	}

	void EventSetPanelMaster(EventManager.EventParam event_param_)
	{
		SetInfo();
		SetScrollViewGuildMember(GuildData.GetMembers(), true);
		SetScrollViewJoinApplied(GuildData.GetApprovalList());
	}

	void EventSetPanelByCacheInfo(EventManager.EventParam event_param_)
	{
		SetInfo(GuildData.GetCacheGuildInfo());
	}
	
	void EventUpdateScrollView(EventManager.EventParam event_param_)
	{
		// Lays out both tables again from the current pools, without refilling data or resetting
		// scroll positions.
		RepositionTable(UI_GuildManager.ManagementListType.Member);
		RepositionTable(UI_GuildManager.ManagementListType.Join);
	}

	void EventUpdateGuildInfo(EventManager.EventParam event_param_)
	{
		SetUpdateGuildInfo(event_param_, false);
	}
	
	void EventUpdateGuildInfoMaster(EventManager.EventParam event_param_)
	{
		SetUpdateGuildInfo(event_param_, true);
	}

	void EventApprovalExistInfo(EventManager.EventParam param_)
	{
		// Only the approval marker changes; the lists and the header stay as they are.
		ui_container.GetNGUI<UISprite>(SPT_APPROVAL_DIRTY).gameObject.SetActive(GuildData.GetIsApproval());
	}
}
