/*
 * Shows the joined-guild panel: guild mark, level and name, notice, a pooled list of member rows,
 * the war-entry marker and the management button, all driven by events from the guild manager.
 * Awake resolves the scroll view, table, row prefab and the named child widgets. Start then
 * registers handlers that show or hide the panel, fill it, patch single rows and switch button
 * states. EventSetPanel rebuilds everything from GuildData and reuses the row objects kept in
 * lst_scroll_item. Both it and the row-update handler end by re-laying out the table so the
 * visible rows stay packed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildPanelMyGuildJoined : MonoBehaviour
{
	/// <summary>
	/// Pool of member rows in display order; nothing here ever shrinks it, and rows past the
	/// current member count are kept hidden for reuse.
	/// </summary>
	private List<GameObject> lst_scroll_item;

	private UIScrollView scroll_view;
	/// <summary>
	/// The same "Scroll View" object carries both the UIScrollView and this UITable, so member rows
	/// are added as its children.
	/// </summary>
	private UITable table;
	private GameObject scroll_item_prefab;

	/// <summary>
	/// Child paths below the panel root, resolved through ui_container.
	/// </summary>
	const string SPT_GUILD_ICON               = "GuildInfo/GuildMark/Icon";
	const string LB_GUILD_NAME                = "GuildInfo/LabelGuildNameLevel";
	const string LB_GUILD_NOTICE              = "GuildNotice/LabelContent";
	const string BT_ALL_NOTE                  = "GuildInfo/Buttons/AllNoteButton";
	const string LB_ALL_NOTE                  = "GuildInfo/Buttons/AllNoteButton/Label";
	const string BT_MANAGEMENT                = "GuildInfo/Buttons/GuildManagementButton";
	const string LB_MANAGEMENT                = "GuildInfo/Buttons/GuildManagementButton/Label";
    const string SPT_IS_ENTER_WAR             = "GuildInfo/SpriteIsEnterWar";
	const string SPT_APPROVAL_DIRTY           = "GuildInfo/Buttons/GuildManagementButton/SpriteDirty";
	
	NGUIContainer ui_container;


    void Awake()
	{
		lst_scroll_item      = new List<GameObject>();
		scroll_view          = transform.Find ("Scroll View").GetComponent<UIScrollView>();
		table                = transform.Find ("Scroll View").GetComponent<UITable>();
		// Prefab cloned whenever the pool has fewer rows than there are members.
		scroll_item_prefab   = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/GuildScrollItemGuildMember", false, false) as GameObject;

		ui_container = new NGUIContainer(transform);
		// Each widget path is looked up here before any handler runs. The all-note button is
		// greyed, disabled and hidden outright, and the approval marker starts hidden until
		// EventSetPanel or EventApprovalExistInfo reads GuildData.
		ui_container.GetNGUI<UISprite>  (SPT_GUILD_ICON);
		ui_container.GetNGUI<UILabel>   (LB_GUILD_NAME);
		ui_container.GetNGUI<UILabel>   (LB_GUILD_NOTICE);
		ui_container.GetNGUI<UIButton>  (BT_ALL_NOTE).disabledColor = Color.gray;
		ui_container.GetNGUI<UILabel>   (LB_ALL_NOTE).color         = Color.gray;
		ui_container.GetNGUI<UIButton>  (BT_ALL_NOTE).isEnabled     = false;
        ui_container.GetNGUI<UIButton>  (BT_ALL_NOTE).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>  (BT_MANAGEMENT).disabledColor = Color.gray;
		ui_container.GetNGUI<UILabel>   (LB_MANAGEMENT);
		ui_container.GetNGUI<UISprite>  (SPT_IS_ENTER_WAR);
		ui_container.GetNGUI<UISprite>  (SPT_APPROVAL_DIRTY).gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start() 
	{
		// Handlers are registered here, after Awake has set every field they use.
		RegisterEvent ();
	}
	
	void RegisterEvent()
	{
		EventManager.EventObject event_object = null;

		// The refresh registrations come in pairs that differ only by a '!' before the second key
		// and bind opposite handlers: the management key picks whether the member list is shown or
		// hidden, and the authority key picks whether the management button is enabled or
		// disabled.
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.Refresh, gameObject); 
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_MY_GUILD.ToString()                 + ",!" + UI_GuildManager.E_REFRESH_MY_GUILD_MANAGEMENT.ToString(),				  EventRefreshMyGuild);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_MY_GUILD.ToString() + "," + UI_GuildManager.E_REFRESH_MY_GUILD_MANAGEMENT.ToString(),					      EventRefreshMyGuildManagement);
        // E_REFRESH_NO_MY_GUILD on its own hides the whole panel.
        event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_NO_MY_GUILD,														  EventRefreshNoMyGuild, false);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_MY_GUILD.ToString() + "," + UI_GuildManager.E_REFRESH_MY_GUILD_AUTHORITY_NOT_MASTER.ToString(), EventDisableManagementButton);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_MY_GUILD.ToString() + ",!" + UI_GuildManager.E_REFRESH_MY_GUILD_AUTHORITY_NOT_MASTER.ToString(), EventEnableManagementButton);

		// Each remaining event kind gets its own event object bound to this GameObject, with one
		// handler apiece.
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.SetPanel,  gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_SET_PANEL, EventSetPanel, true);

		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.UpdateScrollView,  gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_UPDATE_SCROLL_VIEW, EventUpdateScrollView, true);

		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.UpdateGuildInfo,  gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_UPDATE_GUILD_INFO, EventUpdateGuildInfo, true);

        event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.SetEnterWar, gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_SET_ENTER_WAR, EventSetEnterWar, true);

		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.GuildApprovalType, gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_GUILD_INFO, EventApprovalExistInfo, true);
		
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.SetGuildName, gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_SET_GUILD_NAME, EventSetGuildName, true);
	}

	void SetActive(bool active_)
	{
		gameObject.SetActive (active_);
	}

	/// <summary>
	/// Resets the scroll position with the panel switched on, then restores the panel's own active
	/// state. It then pins every pooled row, hidden ones included, to x = 0 while keeping its y and
	/// z.
	/// </summary>
	void UpdateScrollView()
	{
		bool is_prefab_opened = gameObject.activeSelf;
		bool is_view_opened   = scroll_view.gameObject.activeSelf;

		gameObject.SetActive(true);
		gameObject.SetActive(true);
		scroll_view.ResetPosition();
		gameObject.SetActive(is_view_opened);
		gameObject.SetActive(is_prefab_opened);

		for(int i = 0; i < lst_scroll_item.Count; i++)
		{
			lst_scroll_item[i].transform.localPosition = new Vector3(0.0f, lst_scroll_item[i].transform.localPosition.y, lst_scroll_item[i].transform.localPosition.z);
		}
	}

	/// <summary>
	/// Repositions with the panel and the table switched on, then restores both active states in
	/// reverse order. It then pins each pooled row to x = 0 and keeps y and z, so a row left at
	/// (12, -80, 0) ends at (0, -80, 0).
	/// </summary>
	void UpdateTable()
	{
		bool is_prefab_opened = gameObject.activeSelf;
		bool is_view_opened   = table.gameObject.activeSelf;

		gameObject.SetActive(true);
		table.gameObject.SetActive(true);
		table.Reposition();
		table.gameObject.SetActive(is_view_opened);
		gameObject.SetActive(is_prefab_opened);

		for(int i = 0; i < lst_scroll_item.Count; i++)
		{
			lst_scroll_item[i].transform.localPosition = new Vector3(0.0f, lst_scroll_item[i].transform.localPosition.y, lst_scroll_item[i].transform.localPosition.z);
		}
	}

    void SetEnterWarButton(bool enter_)
    {
        ui_container.GetNGUI<UISprite>(SPT_IS_ENTER_WAR).gameObject.SetActive(enter_);
	}

	/// <summary>
	/// Public click targets: each raises one guild-manager event kind through CreateEventRegister
	/// and does nothing else here.
	/// </summary>
	public void CreateEventOpenGuildManagement()
	{
		EventManager.instance.CreateEventRegister (EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.ShowGuildManagement, EventManager.eEventDisseminate.None);
	}

	public void CreateEventClickedSendMessageToAllButton()
	{
		EventManager.instance.CreateEventRegister (EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.ClickSendMessageToAllButton, EventManager.eEventDisseminate.None);
	}

	public void CreateEventClickedGuildDropOutButton()
	{
		EventManager.instance.CreateEventRegister (EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.ClickGuildDropOutButton, EventManager.eEventDisseminate.None);
	}

	public void CreateEventClickedCheckToEnterWarButton()
	{
		EventManager.instance.CreateEventRegister (EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.ClickGuildCheckToEnterWarButton, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// Unlike the other buttons, renaming opens the shared name-change popup directly in guild mode
	/// instead of raising an event.
	/// </summary>
	public void CreateEventClickedGuildNameChangeButton()
	{
		UI_Common.instance.OpenNameChangeUI(UI_PopupNameChange.NameChangeType.GUILD);
	}

	/// <summary>
	/// Shows the panel together with its member list.
	/// </summary>
	void EventRefreshMyGuild(EventManager.EventParam event_param_)
	{
        SetActive(true);
		scroll_view.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Shows the panel but hides the member list, so only the guild info and buttons remain
	/// visible.
	/// </summary>
	void EventRefreshMyGuildManagement(EventManager.EventParam event_param_)
	{
		SetActive(true);
		scroll_view.gameObject.SetActive (false);
	}
	
	void EventRefreshNoMyGuild(EventManager.EventParam event_param_)
	{
		SetActive(false);
	}

    /// <summary>
    /// event_param_.param must hold a boxed bool; anything else makes the cast throw.
    /// </summary>
    void EventSetEnterWar(EventManager.EventParam event_param_)
	{
        SetEnterWarButton((bool)event_param_.param);
	}
	
	/// <summary>
	/// The label colour is switched together with isEnabled: white when enabled, grey when
	/// disabled.
	/// </summary>
	void EventEnableManagementButton(EventManager.EventParam event_param_)
	{
		ui_container.GetNGUI<UIButton>(BT_MANAGEMENT).isEnabled = true;
		ui_container.GetNGUI<UILabel> (LB_MANAGEMENT).color = Color.white;
	}
	
	void EventDisableManagementButton(EventManager.EventParam event_param_)
	{
		ui_container.GetNGUI<UIButton>(BT_MANAGEMENT).isEnabled = false;
		ui_container.GetNGUI<UILabel> (LB_MANAGEMENT).color = Color.gray;
	}
	
	void EventSetPanel(EventManager.EventParam event_param_)
	{
        // Without the player's own member entity nothing is updated, so the panel keeps whatever
        // it showed before.
        RES_GuildMemberEntity mE = GuildData.GetMyEntity();
        if (mE == null)
            return;

        // isEntryWar is an int flag, and only the value 1 shows the marker.
        SetEnterWarButton(mE.isEntryWar == 1);

		ui_container.GetNGUI<UISprite>(SPT_GUILD_ICON).spriteName = GuildData.GetGuildMark();
		ui_container.GetNGUI<UILabel>(LB_GUILD_NAME).text         = string.Format("LV.{0} {1}", GuildData.GetGuildEntity().level, GuildData.GetGuildEntity().name);
		ui_container.GetNGUI<UILabel>(LB_GUILD_NOTICE).text       = GuildData.GetGuildEntity().notice;

        // Every pooled row is hidden first, so rows beyond the member count stay hidden.
        for (int i = 0; i < lst_scroll_item.Count; i++)
			lst_scroll_item[i].SetActive(false);
		
		GameObject scroll_item;
		
		List<RES_GuildMemberEntity> ls = GuildData.GetMembers();
        // Row i is reused when the pool has it, and cloned otherwise. With 5 pooled rows and 7
        // members, rows 0 to 4 are reused and 2 are created. With 3 members, rows 3 and 4 stay
        // hidden.
        for (int i = 0; i < ls.Count; i++)
		{
			if (lst_scroll_item.Count > i)
				scroll_item = lst_scroll_item[i];
			else
            {
                scroll_item = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
                lst_scroll_item.Add(scroll_item);
            }

            // A row without UI_GuildScrollItemGuildMember is neither shown nor filled here.
            if (scroll_item.GetComponent<UI_GuildScrollItemGuildMember>() != null)
            {
                scroll_item.SetActive(true);
                scroll_item.GetComponent<UI_GuildScrollItemGuildMember>().SetInfoGuildMember(ls[i]);
            }
		}

		ui_container.GetNGUI<UISprite>(SPT_APPROVAL_DIRTY).gameObject.SetActive(GuildData.GetIsApproval());

		// The table is laid out before the scroll view resets, so the reset sees the new row
		// positions.
		UpdateTable();
		UpdateScrollView();
	}

	/// <summary>
	/// Re-lays out the existing rows without refilling them from GuildData.
	/// </summary>
	void EventUpdateScrollView(EventManager.EventParam event_param_)
	{
		UpdateTable ();
	}

	void EventUpdateGuildInfo(EventManager.EventParam event_param_)
	{
		// Anything other than an EventParamUpdateGuildInfo carrying a RES_GuildMemberEntity is
		// ignored.
		UI_GuildManager.EventParamUpdateGuildInfo data = event_param_ as UI_GuildManager.EventParamUpdateGuildInfo;
		RES_GuildMemberEntity entity = data != null ? data.param as RES_GuildMemberEntity : null;

        if (data == null || entity == null)
            return;

		// Rows are matched to the entity by user id. The first match handles the update and the
		// method returns, so the loop never continues after the list has been reordered.
		for(int i = 0; i < lst_scroll_item.Count; i++)
		{
            if (lst_scroll_item[i].GetComponent<UI_GuildScrollItemGuildMember>().GetUserGUID() == entity.userIdx)
			{
                // Change refills the matching row in place, with no re-layout.
                if (data.type == UI_GuildManager.UpdateGuildInfoType.Change)
                {
                    lst_scroll_item[i].GetComponent<UI_GuildScrollItemGuildMember>().SetInfoGuildMember(entity);
                }
                else if (data.type == UI_GuildManager.UpdateGuildInfoType.Delete)
                {
                    // Delete moves the row to the end of the pool, hides it and re-lays out the
                    // table. Shown rows stay at the front, where EventSetPanel reuses them by
                    // index. With rows [A, B, C] and B deleted, the pool becomes [A, C, B] with B
                    // hidden.
                    GameObject scroll_item = lst_scroll_item[i];
                    lst_scroll_item.Remove(scroll_item);
                    lst_scroll_item.Add(scroll_item);

                    scroll_item.SetActive(false);

                    UpdateTable();
                }
                else if (data.type == UI_GuildManager.UpdateGuildInfoType.Create)
                {
                    return;
                }
				return;
			}
			
		}
	}

	void EventApprovalExistInfo(EventManager.EventParam param_)
	{
		// Re-reads the pending-approval flag from GuildData; the event's parameter is not used.
		ui_container.GetNGUI<UISprite>(SPT_APPROVAL_DIRTY).gameObject.SetActive(GuildData.GetIsApproval());
	}

	void EventSetGuildName(EventManager.EventParam param_)
	{
		// Only the name comes from the event, and the level is re-read: level 3 with param
		// "Falcons" gives "LV.3 Falcons".
		ui_container.GetNGUI<UILabel>(LB_GUILD_NAME).text = string.Format("LV.{0} {1}", GuildData.GetGuildEntity().level, param_.param);
	}
}
