using System;
using System.Collections.Generic;
using MMO;
using UnityEngine;

public class UI_GuildManager : MonoBehaviour
{
	/// <summary>
	/// Param for SetSelectGuildIconPanel: the base param gets TableManager's guild flag table and
	/// selected_icon gets the current pick, which is -1 after a confirm or close resets it.
	/// </summary>
	public class EventParamSelectGuildIcon : EventManager.EventParam
	{
		public int selected_icon;
	}

	/// <summary>
	/// Param for SetSearchGuildPanel and UpdateSearchGuildPanel; the base param holds GuildData's
	/// search list and guild_search_info is the curr_guild_search_info object itself, not a copy,
	/// so later edits to curr are visible through it.
	/// </summary>
	public class EventParamGuildSearch : EventManager.EventParam
	{
		public UI_GuildManager.GuildSearchInfo guild_search_info;
	}

	/// <summary>
	/// Read by EventChangeSearchOption: the base param carries a GuildOptionType value choosing
	/// which filter changes, and value carries the new number.
	/// </summary>
	public class EventParamChangeSearchOption : EventManager.EventParam
	{
		public int value;
	}

	/// <summary>
	/// Param for UpdateGuildInfo: the base param holds the affected RES_GuildMemberEntity; type is
	/// Delete after an exile result and Change after a grade change.
	/// </summary>
	public class EventParamUpdateGuildInfo : EventManager.EventParam
	{
		public UI_GuildManager.UpdateGuildInfoType type;
	}

	/// <summary>
	/// Param for SetMemberDetailInfoPanel; nick_name is filled from
	/// selected_user_nickname_for_show_detail, the name stored when the show-detail button was
	/// clicked.
	/// </summary>
	public class EventParamShowGuildMember : EventManager.EventParam
	{
		public string nick_name;
	}

	public class EventParamFailToRecvPacket : EventManager.EventParam
	{
		public object result;
	}

	/// <summary>
	/// Search filters plus a paging cursor. The manager keeps two: next_guild_search_info gathers
	/// what the option panel edits and is what ReqGuildSearch sends; curr_guild_search_info is
	/// overwritten from next only when a search result arrives, so it describes what the listed
	/// rows came from.
	/// </summary>
	public class GuildSearchInfo
	{
		public string str;

		/// <summary>
		/// Offset sent with the request. In curr it is the number of rows now in GuildData's search
		/// list; in next it is 0 for a fresh search or curr's value when paging on.
		/// </summary>
		public int skip;

		public bool Option;

		public int expRank;

		public int warRank;

		public int Level;

		public int MinMem;

		public int MaxMem;

		/// <summary>
		/// Join-type codes 1, 2 and 3; ReqGuildSearch turns their presence into the flags "A", "M"
		/// and "B". The search-option checkbox handler keeps at least one code in the list.
		/// </summary>
		public List<int> ApplyType;

		/// <summary>
		/// True once a page came back empty; EventScrollViewReachEndPoint then stops asking for
		/// more pages until a result with rows clears it.
		/// </summary>
		public bool no_more_info;

		public GuildSearchInfo()
		{
			this.Initialize();
		}

		/// <summary>
		/// Sets the default filter: no name, ranks and level 0, members 1 to 50, all three join
		/// types, offset 0. A new list is made on each call, so anyone still holding the old
		/// ApplyType keeps the old contents.
		/// </summary>
		public void Initialize()
		{
			this.str = null;
			this.skip = 0;
			this.Option = false;
			this.expRank = 0;
			this.warRank = 0;
			this.Level = 0;
			this.MinMem = 1;
			this.MaxMem = 50;
			this.no_more_info = false;
			this.ApplyType = new List<int>();
			// The bound 4 yields exactly the codes 1, 2 and 3, the ones ReqGuildSearch maps to
			// flags.
			for (int i = 1; i < 4; i++)
			{
				this.ApplyType.Add(i);
			}
		}
	}

	/// <summary>
	/// Selected tab; states 1, 11 and 16 compare clicked_panel against MyGuild, GuildSearch and
	/// EnjoySearch. None (-1) matches none of them.
	/// </summary>
	public enum ClickedPanel
	{
		MyGuild,
		GuildSearch,
		EnjoySearch,
		None = -1
	}

	// The GuildState ids (the states CreateEventState registers) under the names the guild panels use.
	public const int E_SET_PANEL = (int)GuildState.Guild;
	public const int E_SET_NO_MY_GUILD_INFO = (int)GuildState.Guild;
	public const int E_SET_SELECT_GUILD_ICON = (int)GuildState.Guild;
	public const int E_SET_ENTER_WAR = (int)GuildState.Guild;
	public const int E_SET_GUILD_NAME = (int)GuildState.Guild;
	public const int E_GUILD_INFO = (int)GuildState.Guild;
	public const int E_UPDATE_GUILD_INFO = (int)GuildState.Guild;
	public const int E_UPDATE_SCROLL_VIEW = (int)GuildState.Guild;
	/// <summary>
	/// Resolves to state 2, registered with GuildData.IsGuild(); of the others, MANAGEMENT is 4
	/// (management flag), AUTHORITY_NOT_MASTER is 21 (IsGuildMember), NO_MY_GUILD_INFO is 7
	/// (!IsGuild), SELECT_GUILD_ICON is 9 and SEARCH_OPTION is 13.
	/// </summary>
	public const int E_REFRESH_MY_GUILD = (int)GuildState.Joined;
	public const int E_REFRESH_MY_GUILD_MANAGEMENT = (int)GuildState.ManageMent;
	public const int E_REFRESH_MY_GUILD_AUTHORITY_NOT_MASTER = (int)GuildState.GuildMember;
	// The joined panel hides on it where it is false (UI_GuildPanelMyGuildJoined): the joined state.
	public const int E_REFRESH_NO_MY_GUILD = (int)GuildState.Joined;
	public const int E_REFRESH_NO_MY_GUILD_INFO = (int)GuildState.NoJoined;
	public const int E_REFRESH_SELECT_GUILD_ICON = (int)GuildState.SelectGuildIcon;
	public const int E_REFRESH_SEARCH_OPTION = (int)GuildState.SearchOption;

	/// <summary>
	/// Each value equals a registered state id: FUNC_CREATE_GUILD 8 (create panel flag),
	/// FUNC_SEARCH 11, FUNC_SEARCH_OPTION_SET 13, FUNC_DETAIL_INFO 15, FUNC_ENJOY_SEARCH 16,
	/// DETIAL_SET_JOIN 18 (IsGuild) and DETIAL_SET_NO_JOIN 22 (!IsGuild).
	/// </summary>
	public enum eSubEventType
	{
		FUNC_CREATE_GUILD = (int)GuildState.CreateGuild,
		FUNC_SEARCH = (int)GuildState.GuildSearch,
		FUNC_SEARCH_OPTION_SET = (int)GuildState.SearchOption,
		FUNC_DETAIL_INFO = (int)GuildState.GuildDetailInfo,
		FUNC_ENJOY_SEARCH = (int)GuildState.EnjoySearch,
		DETIAL_SET_JOIN = (int)GuildState.GuildJoined,
		DETIAL_SET_NO_JOIN = (int)GuildState.GuildNoJoined,
	}

	/// <summary>
	/// These values are state ids as well: None is 0, the state whose predicate is always true;
	/// Guild is 4, GuildMember 5, JoinApplied 6, Search 11 and Member 17.
	/// </summary>
	public enum DisplayInfoMode
	{
		None = (int)GuildState.Guild,
		Guild = (int)GuildState.ManageMent,
		GuildMember = (int)GuildState.ShowGuildMemberList,
		JoinApplied = (int)GuildState.ShowAppliedJoinList,
		Search = (int)GuildState.GuildSearch,
		Member = (int)GuildState.ShowMemberInfo,
	}

	/// <summary>
	/// Ids 4, 5 and 17: the management panel flag, the member-list choice and the member-info flag.
	/// </summary>
	public enum DefineObjectIndex
	{
		MemberManagementPanel = (int)GuildState.ManageMent,
		ScrollView = (int)GuildState.ShowGuildMemberList,
		InfoPanel = (int)GuildState.ShowMemberInfo,
	}

	/// <summary>
	/// Event ids under EventManager.eEventLocalObject.GuildManager. RegisterEvent binds the inbound
	/// ones (clicks, inputs, Result*, MMO_*) to handlers; the Set*, Update*, Refresh and
	/// GuildMemberListButtonChange ids are raised by this class for the panels. Members are
	/// numbered by position, so inserting one renumbers every later id.
	/// </summary>
	public enum GuildEvent
	{
		Open,
		Close,
		Refresh,
		NetworkResultTooltip,
		UpdateScrollView,
		UpdateGuildInfo,
		ActiveMyGuild,
		ActiveGuildSearch,
		ActiveEnjoySearch,
		ClickedShowDetailButton,
		ClickedDeportationButton,
		ClickedDemotionButton,
		ClickedPromotionButton,
		ClickedMandateButton,
		MMO_ResultDeportation,
		MMO_ResultDemotion,
		MMO_ResultPromotion,
		MMO_ResultMandate,
		SetNoGuildInfo,
		ClickedCancelApplingGuild,
		SetGuildInfo,
		ClickedSendMessageToAllButton,
		ClickedGuildDropOutButton,
		ClickedCheckToEnterWarButton,
		ResultEnterWarButton,
		MMO_ResultEnterWarButton,
		SetEnterWar,
		ResultGuildDropOut,
		MMO_ResultGuildDropOut,
		ClickedScrollItemGuildMember,
		SetGuildName,
		SetCreateGuildPanelInfo,
		InputGuildName,
		ClickedCreateGuildButton,
		ResultCreatingGuild,
		ClickedManagementListTypeButton,
		SetGuildManagementPanel,
		SetGuildManagementPanelByCacheInfo,
		ClickedRejectJoinButton,
		ClickedApproveJoinButton,
		MMO_ResultApproveGuildJoin,
		MMO_ResultRejectGuildJoin,
		ClickedSaveGuildInfo,
		MMO_ResultSaveGuildInfo,
		ResultFailSaveGuildInfo,
		InputNotice,
		SetSelectGuildIconPanel,
		ClickedResultInSelectGuildIconPanel,
		ClickedIconInSelectGuildIconPanel,
		SetGuildType,
		ClickedCheckBoxGuildType,
		MMO_ResultSearchingGuild,
		SetSearchGuildPanel,
		UpdateSearchGuildPanel,
		ClickedSearchButton,
		ScrollViewReachEndPoint,
		FinishScrollingSearch,
		InputGuildSearchName,
		SetGuildTypeInSearchOption,
		ClickedCheckBoxGuildTypeInSearchOption,
		SetSearchOptionPanel,
		ChangeSearchOption,
		ClickedGuildDetailInfoOpenButton,
		ClickedGuildDetailInfoCloseButton,
		ClickedGuildRegisterEnjoySearchButton,
		ClickedGuildDetailInfoApplyJoinButton,
		ResultGuildInfo,
		MMO_ResultGuildInfo,
		SetGuildDetailInfo,
		MMO_ResultReqJoinGuild_A,
		MMO_ResultReqJoinGuild_M,
		MMO_ResultReqCancelJoinGuild,
		ResultFailToApplyJoinGuild,
		MMO_ResultRegisterEnjoySearchButton,
		MMO_ResultUnRegisterEnjoySearchButton,
		SetEnjoySearchPanel,
		MMO_ResultBookmarkGuildList,
		ResultShowMemberDetailInfo,
		SetMemberDetailInfoPanel,
		ClickedMemberInfoCloseButton,
		ClickedSelectingPanelButton,
		ClickedSearchOptionPanelOpenButton,
		ClickedSearchOptionPanelCloseButton,
		ClickedSelectGuildIconPanelOpenButton,
		ClickedSelectGuildIconPanelCloseButton,
		ClickedSelectGuildManagementPanelOpenButton,
		ClickedSelectGuildManagementPanelCloseButton,
		ClickedCreateGuildPanelOpenButton,
		ClickedCreateGuildPanelCloseButton,
		MMO_Guild_Not_Exist,
		MMO_Guild_Approval_Exist_Info,
		GuildMemberListButtonChange
	}

	public enum GuildMemberSortType
	{
		Base,
		Level,
		Connection
	}

	/// <summary>
	/// Selector carried in EventParamChangeSearchOption.param: Rank edits expRank, Level edits
	/// Level, and Min and Max edit the member bounds. No member maps to warRank.
	/// </summary>
	public enum GuildOptionType
	{
		Rank,
		Level,
		Min,
		Max
	}

	/// <summary>
	/// Ordinals are the state ids used by CreateEventState and SetEventFunc: Guild 0, MyGuild 1,
	/// Joined 2, ManageMent 4, NoJoined 7, GuildSearch 11, EnjoySearch 16, GuildJoined 18,
	/// GuildMaster 19. Reordering members changes those ids, and the raw numbers in
	/// CreateEventState and RegisterEvent would no longer line up.
	/// </summary>
	public enum GuildState
	{
		Guild,
		MyGuild,
		Joined,
		JoinedDefalt,
		ManageMent,
		ShowGuildMemberList,
		ShowAppliedJoinList,
		NoJoined,
		CreateGuild,
		SelectGuildIcon,
		SelectedIcon,
		GuildSearch,
		NoSearchOption,
		SearchOption,
		Searching,
		GuildDetailInfo,
		EnjoySearch,
		ShowMemberInfo,
		GuildJoined,
		GuildMaster,
		GuildSubMaster,
		GuildMember,
		GuildNoJoined,
		InitializedGuildSearch
	}

	/// <summary>
	/// Ordinals are slot indices in the UI_Status object. Handlers pass (int)GuildStatus values,
	/// while the CreateEventState predicates use raw numbers, e.g. GetStatus(2) is
	/// SearchOptionOpened and GetStatus(6) is GuildScrollSearching.
	/// </summary>
	public enum GuildStatus
	{
		ManagementOpend,
		CreateGuildOpend,
		SearchOptionOpened,
		SelectGuildIconOpened,
		GuildDetailInfoOpend,
		ShowMemberInfoOpend,
		GuildScrollSearching
	}

	/// <summary>
	/// Tab inside the management panel; states 5 and 6 test it for Member and Join.
	/// </summary>
	public enum ManagementListType
	{
		Member,
		Join,
		num
	}

	public enum UpdateGuildInfoType
	{
		Change,
		Delete,
		Create
	}

	/// <summary>
	/// Read by the predicates of states 1, 11 and 16; EventClickedSelectingPanelButton sets it
	/// before doing anything else.
	/// </summary>
	private UI_GuildManager.ClickedPanel clicked_panel;

	/// <summary>
	/// Member or Join tab of the management panel, tested by states 5 and 6; InitializeGuildScene
	/// resets it to Member.
	/// </summary>
	private UI_GuildManager.ManagementListType mamagetment_lst_type;

	/// <summary>
	/// Open/closed flags indexed by GuildStatus. Created in InitializeGuildScene, so the state
	/// predicates that read it rely on Start having reached that call.
	/// </summary>
	private UI_Status status;

	/// <summary>
	/// Guild shown in the detail popup: set from ResultGuildInfo or MMO_ResultGuildInfo and cleared
	/// on close. The apply-join, bookmark and _M result handlers dereference it, so they rely on
	/// the detail popup having been filled.
	/// </summary>
	private RES_GuildOpponentInfoDataContainer selected_guild_info;

	/// <summary>
	/// Icon picked in the icon panel; -1 means no pick, and state 10 holds whenever it is anything
	/// else. Both confirm and close reset it to -1.
	/// </summary>
	private int selected_guild_icon;

	/// <summary>
	/// Set by the first GuildSearch tab click; InitializeGuildScene does not clear it, so later
	/// clicks during this object's life only refresh instead of searching.
	/// </summary>
	private bool initialized_guild_search;

	private UI_GuildManager.GuildSearchInfo curr_guild_search_info;

	private UI_GuildManager.GuildSearchInfo next_guild_search_info;

	/// <summary>
	/// Nickname from the last show-detail click, attached to SetMemberDetailInfoPanel by
	/// CreateEventSetGuildMemberDetailInfo.
	/// </summary>
	private string selected_user_nickname_for_show_detail;

	/// <summary>
	/// Becomes true on any guild-name input event; the create button refuses to send while it is
	/// false.
	/// </summary>
	private bool guildname_input;

	/// <summary>
	/// Guild index of the last detail request; EventMMO_Guild_Not_Exist removes that guild from the
	/// bookmark list and sets this back to 0.
	/// </summary>
	private long selected_enjoy_guild;

	/// <summary>
	/// Looks up panel widgets by path under this transform; built in Awake so that EventOpen and
	/// EventClose can use it.
	/// </summary>
	private NGUIContainer ui_container;

	private const string BT_HELPER = "HelpButton";

	private void Awake()
	{
		this.ui_container = new NGUIContainer(base.transform);
		this.ui_container.GetNGUI<UIPanel>("PanelGuild");
	}

	/// <summary>
	/// Order matters: the states must exist before RegisterEvent binds handlers to their ids, and
	/// InitializeGuildScene creates status, which the state predicates read, before it raises the
	/// first Refresh.
	/// </summary>
	private void Start()
	{
		this.CreateEventState();
		this.RegisterEvent();
		this.InitializeGuildScene();
		// Raises Close, whose handler is EventClose under the always-true state 0, so PanelGuild
		// is hidden until an Open event arrives.
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.Close, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// Releases with the same local object and the same type-hash key that RegisterEvent and
	/// CreateEventState used.
	/// </summary>
	private void OnDestroy()
	{
		EventManager.instance.ReleaseEventObject(EventManager.eEventLocalObject.GuildManager);
		EventManager.instance.ReleaseEventState(typeof(UI_GuildManager).GetHashCode());
	}

	/// <summary>
	/// Builds the state tree. Each call passes an id, a second id naming a state registered earlier
	/// (0 for the roots), and a predicate. Chains: 1 → 2 → 4 → 5/6 for the MyGuild tab with a guild
	/// and management open; 1 → 7 → 8 without a guild; 11 → 12/13/14 on the search tab; 18 →
	/// 19/20/21 by membership rank. Predicates are lambdas, so they read field values at the time
	/// they are evaluated.
	/// </summary>
	private void CreateEventState()
	{
		// State 0 is always true; handlers bound to it run whatever tab or flag is active.
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 0, 0, new EventManager.SetState(() => true));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 1, 0, new EventManager.SetState(() => this.clicked_panel == UI_GuildManager.ClickedPanel.MyGuild));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 2, 1, new EventManager.SetState(() => GuildData.IsGuild()));
		// State 4: the management panel flag (GuildStatus.ManagementOpend, slot 0).
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 4, 2, new EventManager.SetState(() => this.status.GetStatus(0)));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 5, 4, new EventManager.SetState(() => this.mamagetment_lst_type == UI_GuildManager.ManagementListType.Member));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 6, 4, new EventManager.SetState(() => this.mamagetment_lst_type == UI_GuildManager.ManagementListType.Join));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 7, 1, new EventManager.SetState(() => !GuildData.IsGuild()));
		// State 8: create-guild panel flag (slot 1). States 9 and 10 below hang off state 1
		// directly, independent of membership.
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 8, 7, new EventManager.SetState(() => this.status.GetStatus(1)));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 9, 1, new EventManager.SetState(() => this.status.GetStatus(3)));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 10, 1, new EventManager.SetState(() => this.selected_guild_icon != -1));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 11, 0, new EventManager.SetState(() => this.clicked_panel == UI_GuildManager.ClickedPanel.GuildSearch));
		// States 12 and 13 are complements on slot 2 (search option panel), splitting search-tab
		// events by whether the option panel is open; state 14 is the scroll-paging flag (slot 6).
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 12, 11, new EventManager.SetState(() => !this.status.GetStatus(2)));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 13, 11, new EventManager.SetState(() => this.status.GetStatus(2)));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 14, 11, new EventManager.SetState(() => this.status.GetStatus(6)));
		// State 16 is the bookmark tab; 17 is the member-info flag (slot 5) and 15 the guild
		// detail flag (slot 4). All three are registered under 0, and only 16 tests clicked_panel.
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 16, 0, new EventManager.SetState(() => this.clicked_panel == UI_GuildManager.ClickedPanel.EnjoySearch));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 17, 0, new EventManager.SetState(() => this.status.GetStatus(5)));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 15, 0, new EventManager.SetState(() => this.status.GetStatus(4)));
		// States 18 and 22 are complementary membership states that do not look at the tab; 19 to
		// 21 refine 18 by rank from GuildData.
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 18, 0, new EventManager.SetState(() => GuildData.IsGuild()));
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 22, 0, new EventManager.SetState(() => !GuildData.IsGuild()));
		// State 19 checks IsGuild again before IsGuildLeader, so it is false whenever GuildData
		// reports no guild.
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 19, 18, delegate
		{
			if (!GuildData.IsGuild())
			{
				return false;
			}
			return GuildData.IsGuildLeader();
		});
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 20, 18, delegate
		{
			if (!GuildData.IsGuild())
			{
				return false;
			}
			return GuildData.IsGuildSubLeader();
		});
		EventManager.instance.CreateEventState(typeof(UI_GuildManager).GetHashCode(), 21, 18, () => GuildData.IsGuildMember());
	}

	/// <summary>
	/// Each block creates an event object for one GuildEvent id on this gameObject and binds a
	/// handler under a state id from the tree above. One event can carry several bindings so that
	/// the active state picks the handler: for example, InputNotice edits the management cache
	/// under 4 but the create-guild info under 7.
	/// </summary>
	private void RegisterEvent()
	{
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.Open, base.gameObject);
		// Open, Close, the result tooltip and the tab buttons bind to state 0, so they respond in
		// every state.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventOpen), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.Close, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClose), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.NetworkResultTooltip, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventNetworkResultTooltip), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSelectingPanelButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedSelectingPanelButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSearchOptionPanelOpenButton, base.gameObject);
		// Opening the search option panel needs the search tab (11); closing it needs the panel to
		// be open (13).
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventClickedSearchOptionButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSearchOptionPanelCloseButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 13, new EventManager.EventFunc(this.EventClickedCloseSearchOptionButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSelectGuildIconPanelOpenButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 1, new EventManager.EventFunc(this.EventClickedSelectGuildIconPanelOpenButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSelectGuildIconPanelCloseButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 1, new EventManager.EventFunc(this.EventClickedSelectGuildIconPanelCloseButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSelectGuildManagementPanelOpenButton, base.gameObject);
		// Management open binds to 2 (in a guild on the MyGuild tab); the handler additionally
		// checks states 19 and 20 for rank.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventClickedSelectGuildManagementPanelOpenButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSelectGuildManagementPanelCloseButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventClickedSelectGuildManagementPanelCloseButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCreateGuildPanelOpenButton, base.gameObject);
		// The create-guild panel opens under 7 (no guild), and its buttons and inputs bind to 8
		// (panel open).
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 7, new EventManager.EventFunc(this.EventClickedCreateGuildPanelOpenButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCreateGuildPanelCloseButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 8, new EventManager.EventFunc(this.EventClickedCreateGuildPanelCloseButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCreateGuildButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 8, new EventManager.EventFunc(this.EventClickedCreateGuildButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedManagementListTypeButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventClickedManagementListTypeButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedRejectJoinButton, base.gameObject);
		// Approve and reject bindings use a condition string built from state ids, here "6!19"
		// from the Join-list state and the leader state, instead of the int overload with the
		// trailing true.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 6 + "!" + 19, new EventManager.EventFunc(this.EventClickedRejectJoinButton));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedApproveJoinButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 6 + "!" + 19, new EventManager.EventFunc(this.EventClickedApproveJoinButton));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultApproveGuildJoin, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 6 + "!" + 19, new EventManager.EventFunc(this.EventMMOResultApproveGuildJoin));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultRejectGuildJoin, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 6 + "!" + 19, new EventManager.EventFunc(this.EventMMOResultRejectGuildJoin));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSaveGuildInfo, base.gameObject);
		// Saving, its results, notice input, and the management-side checkbox and icon confirm all
		// bind to 4, the management panel flag.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventClickedSaveGuildInfo), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultSaveGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventMMOResultSaveGuildInfo), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultFailSaveGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventResultFailSaveGuildInfo), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.InputNotice, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventInputNotice), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 7, new EventManager.EventFunc(this.EventInputNoticeNoJoined), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultGuildInfo, base.gameObject);
		// ResultGuildInfo gets separate event objects under 4, 16 and 11 with the management
		// handler, and more below with EventResultGuildInfo. Each handler returns early unless the
		// payload has its own type (RES_GuildInfoDataContainer or
		// RES_GuildOpponentInfoDataContainer).
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventResultGuildInfoInGuildManagement), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventResultGuildInfoInGuildManagement), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventResultGuildInfoInGuildManagement), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultGuildInfo, base.gameObject);
		// MMO_ResultGuildInfo works the same way: the management handler acts only on
		// Receive_Guild_Info, and EventMMOResultGuildInfo acts only on
		// Receive_Guild_Opponent_Info.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventMMOResultGuildInfoInGuildManagement), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventMMOResultGuildInfoInGuildManagement), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventMMOResultGuildInfo), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventMMOResultGuildInfo), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultGuildInfo, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventResultGuildInfo), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventResultGuildInfo), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSendMessageToAllButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventClickedSendMessageToAllButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedGuildDropOutButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventClickedGuildDropOutButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCheckToEnterWarButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventClickedCheckToEnterWarButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultEnterWarButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventResultEnterWarButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultEnterWarButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventMMOResultEnterWarButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultGuildDropOut, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventResultGuildDropOut), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultGuildDropOut, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 2, new EventManager.EventFunc(this.EventMMOResultGuildDropOut), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.InputGuildName, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 8, new EventManager.EventFunc(this.EventInputGuildName), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedIconInSelectGuildIconPanel, base.gameObject);
		// Icon clicks are gated by "9" (icon panel open). The confirm button is split by "10,8"
		// into the create panel and by "10,4" into management, both involving state 10, a picked
		// icon.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			9.ToString(), new EventManager.EventFunc(this.EventClickedIconInSelectGuildIconPanel));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedResultInSelectGuildIconPanel, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			10.ToString() + "," + 8.ToString(), new EventManager.EventFunc(this.EventClickedResultInSelectGuildIconPanel));
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			10.ToString() + "," + 4.ToString(), new EventManager.EventFunc(this.EventClickedResultInManagement));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCheckBoxGuildType, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 8, new EventManager.EventFunc(this.EventClickedCheckBoxGuildType), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 4, new EventManager.EventFunc(this.EventClickedCheckBoxGuildTypeInManagement), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCheckBoxGuildTypeInSearchOption, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 13, new EventManager.EventFunc(this.EventClickedCheckBoxGuildTypeInSearchOption), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultSearchingGuild, base.gameObject);
		// Search results are split on state 14, the scroll-paging flag: "!14" goes to the
		// full-refresh handler and "14" to the append handler. EventScrollViewReachEndPoint sets
		// that flag before it sends a paging request.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			"!" + 14.ToString(), new EventManager.EventFunc(this.EventMMOResultSearchingGuild));
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			14.ToString(), new EventManager.EventFunc(this.EventMMOResultSearchingGuildScrolling));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedSearchButton, base.gameObject);
		// Bound under the complementary states 13 and 12, option panel open or not.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 13, new EventManager.EventFunc(this.EventClickedSearchButtonOption), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 12, new EventManager.EventFunc(this.EventClickedSearchButtonNoOption), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ScrollViewReachEndPoint, base.gameObject);
		// Bound with "!14", the paging flag state; the handler also checks slot 6 itself before
		// sending.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			"!" + 14.ToString(), new EventManager.EventFunc(this.EventScrollViewReachEndPoint));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.FinishScrollingSearch, base.gameObject);
		// FinishScrollingSearch clears the paging flag and is bound under the whole search tab
		// ("11").
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			11.ToString(), new EventManager.EventFunc(this.EventFinishScrollingSearch));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.InputGuildSearchName, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 12, new EventManager.EventFunc(this.EventInputGuildSearchName), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ChangeSearchOption, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 13, new EventManager.EventFunc(this.EventChangeSearchOption), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedGuildDetailInfoOpenButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventClickedGuildDetailInfoOpenButton), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventClickedGuildDetailInfoOpenButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedGuildDetailInfoCloseButton, base.gameObject);
		// Detail close binds under both 15 and 16, and apply-join binds under 15 (detail open).
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 15, new EventManager.EventFunc(this.EventClickedGuildDetailInfoCloseButton), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventClickedGuildDetailInfoCloseButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedGuildDetailInfoApplyJoinButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 15, new EventManager.EventFunc(this.EventClickedGuildDetailInfoApplyJoinButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedCancelApplingGuild, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 7, new EventManager.EventFunc(this.EventClickedCancelApplingGuild), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultReqCancelJoinGuild, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 7, new EventManager.EventFunc(this.EventMMOResultCancelJoinGuild), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedGuildRegisterEnjoySearchButton, base.gameObject);
		// Bookmark button: "15,11" (detail open, search tab) registers the guild, while "15,16"
		// (detail open, bookmark tab) unregisters it.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			15.ToString() + "," + 11.ToString(), new EventManager.EventFunc(this.EventClickedGuildRegisterEnjoySearchButton));
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 
			15.ToString() + "," + 16.ToString(), new EventManager.EventFunc(this.EventClickedGuildUnRegisterEnjoySearchButton));
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultReqJoinGuild_A, base.gameObject);
		// Join results bind under the search and bookmark tabs (11, 16), the same two states the
		// detail-open button is bound under.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventMMOResultApplyJoinGuild_A), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventMMOResultApplyJoinGuild_A), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultReqJoinGuild_M, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventMMOResultApplyJoinGuild_M), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventMMOResultApplyJoinGuild_M), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ResultFailToApplyJoinGuild, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventResultFailToApplyJoinGuild), true);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventResultFailToApplyJoinGuild), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultRegisterEnjoySearchButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 11, new EventManager.EventFunc(this.EventMMOResultRegisterEnjoySearchButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultUnRegisterEnjoySearchButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 16, new EventManager.EventFunc(this.EventMMOResultUnRegisterEnjoySearchButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultBookmarkGuildList, base.gameObject);
		// Bookmark list results and the member actions bind to 0; the bookmark tab and
		// CreateEventSetEnjoySearchPanel rely on this binding to fill the panel.
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventMMOResultBookmarkGuildList), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedShowDetailButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedShowDetailButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedMemberInfoCloseButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedMemberInfoCloseButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedDeportationButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedDeportationButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedDemotionButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedDemotionButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedMandateButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedMandateButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.ClickedPromotionButton, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventClickedPromotionButton), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultDeportation, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventMMOResultDeportation), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultDemotion, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventMMOResultDemotion), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultPromotion, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventMMOResultPromotion), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_Guild_Not_Exist, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventMMO_Guild_Not_Exist), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.MMO_ResultMandate, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), 0, new EventManager.EventFunc(this.EventMMOResultMandate), true);
	}

	/// <summary>
	/// Resets per-open state: GuildData.OnOpen, fresh default search filters for curr and next, the
	/// MyGuild tab, the Member list, and a new UI_Status with the listed flags set false. It then
	/// raises Refresh, SetGuildInfo and SetNoGuildInfo so both MyGuild panel variants get data.
	/// Runs from Start and again from every EventOpen.
	/// </summary>
	private void InitializeGuildScene()
	{
		GuildData.OnOpen();
		this.curr_guild_search_info = new UI_GuildManager.GuildSearchInfo();
		this.next_guild_search_info = new UI_GuildManager.GuildSearchInfo();
		this.clicked_panel = UI_GuildManager.ClickedPanel.MyGuild;
		this.mamagetment_lst_type = UI_GuildManager.ManagementListType.Member;
		this.status = new UI_Status();
		this.status.SetStatus((int)GuildStatus.ManagementOpend, false);
		this.status.SetStatus((int)GuildStatus.CreateGuildOpend, false);
		this.status.SetStatus((int)GuildStatus.SearchOptionOpened, false);
		this.status.SetStatus((int)GuildStatus.SelectGuildIconOpened, false);
		this.status.SetStatus((int)GuildStatus.SelectGuildIconOpened, false);
		this.status.SetStatus((int)GuildStatus.GuildScrollSearching, false);
		this.CreateEventRefresh();
		this.CreateEventSetGuildInfo();
		this.CreateEventSetNoGuildInfo();
	}

	/// <summary>
	/// Sends CM_GUILD_SEARCH with next's filters. With drag_ true and every compared filter equal
	/// in curr and next, the offset continues from curr.skip; any difference, or drag_ false,
	/// restarts at 0. Example: 20 rows loaded and a scroll with the same filters gives skip 20; the
	/// same scroll after MaxMem changed from 50 to 30 gives skip 0, and the result handler then
	/// replaces the whole list.
	/// </summary>
	public void ReqGuildSearch(bool drag_ = false)
	{
		// skip and no_more_info are left out of the comparison; str is compared with ==, which
		// compares string contents and treats two nulls as equal.
		if (drag_ && this.curr_guild_search_info.str == this.next_guild_search_info.str && this.curr_guild_search_info.Option == this.next_guild_search_info.Option && this.curr_guild_search_info.expRank == this.next_guild_search_info.expRank && this.curr_guild_search_info.warRank == this.next_guild_search_info.warRank && this.curr_guild_search_info.Level == this.next_guild_search_info.Level && this.curr_guild_search_info.MinMem == this.next_guild_search_info.MinMem && this.curr_guild_search_info.MaxMem == this.next_guild_search_info.MaxMem && CommonMethod.EqualsList<int>(this.curr_guild_search_info.ApplyType, this.next_guild_search_info.ApplyType))
		{
			this.next_guild_search_info.skip = this.curr_guild_search_info.skip;
		}
		else
		{
			this.next_guild_search_info.skip = 0;
		}
		if (WorldMap_PacketManager.instance)
		{
			// List<int>.Find returns 0 when nothing matches, so comparing the result with the
			// sought code tests membership. For example, ApplyType [1, 3] sends an empty M flag,
			// "A" and "B". Ranks, level, member bounds and skip go as uint.
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Search(WorldMap_CM_Protocol.CM_GUILD_SEARCH, this.next_guild_search_info.str, (this.next_guild_search_info.ApplyType.Find((int x) => x == 2) == 2) ? "M" : string.Empty, (this.next_guild_search_info.ApplyType.Find((int x) => x == 1) == 1) ? "A" : string.Empty, (this.next_guild_search_info.ApplyType.Find((int x) => x == 3) == 3) ? "B" : string.Empty, (uint)this.next_guild_search_info.expRank, (uint)this.next_guild_search_info.warRank, (uint)this.next_guild_search_info.Level, (uint)this.next_guild_search_info.MinMem, (uint)this.next_guild_search_info.MaxMem, (uint)this.next_guild_search_info.skip));
		}
	}

	/// <summary>
	/// Raised after status flags, tabs or guild data change; it carries no param.
	/// </summary>
	private void CreateEventRefresh()
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.Refresh, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// Raises SetGuildType with the create info's apply state converted back to ApplyState, then
	/// SetCreateGuildPanelInfo carrying the create info itself. It uses CreateEvent plus
	/// RegisterEvent, so the param is set before registration.
	/// </summary>
	private void CreateEventSetCreateGuildPanel()
	{
		this.CreateEventSetGuildType(GuildData.JoinTypeToApplyState(GuildData.GetCreateGuildInfo().apply_state));
		EventManager.Event @event = EventManager.instance.CreateEvent(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetCreateGuildPanelInfo, EventManager.eEventDisseminate.None);
		@event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		@event.event_param.param = GuildData.GetCreateGuildInfo();
		EventManager.instance.RegisterEvent(@event);
	}

	private void CreateEventSetSelectGuildIconPanel()
	{
		UI_GuildManager.EventParamSelectGuildIcon eventParamSelectGuildIcon = EventManager.instance.CreateEventRegisterT<UI_GuildManager.EventParamSelectGuildIcon>(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetSelectGuildIconPanel, EventManager.eEventDisseminate.None);
		eventParamSelectGuildIcon.param = TableManager.instance.tableDataGuildFlag;
		eventParamSelectGuildIcon.selected_icon = this.selected_guild_icon;
	}

	private void CreateEventSetGuildType(ApplyState apply_state_)
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildType, EventManager.eEventDisseminate.None).event_param.param = apply_state_;
	}

	private void CreateEventSetGuildTypeInSearchOption(List<int> apply_state_)
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildTypeInSearchOption, EventManager.eEventDisseminate.None).event_param.param = apply_state_;
	}

	private void CreateEventSetGuildInfo()
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildInfo, EventManager.eEventDisseminate.None);
	}

	private void CreateEventSetNoGuildInfo()
	{
		// The param is GuildData.WaitingGuild(), the list that EventMMOResultApplyJoinGuild_M adds
		// to and the cancel result removes from.
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetNoGuildInfo, EventManager.eEventDisseminate.None).event_param.param = GuildData.WaitingGuild();
	}

	/// <summary>
	/// The checkboxes sent with the panel come from curr, the filters the listed rows came from,
	/// not from the pending edits in next.
	/// </summary>
	private void CreateEventSetGuildSearchPanel()
	{
		UI_GuildManager.EventParamGuildSearch eventParamGuildSearch = EventManager.instance.CreateEventRegisterT<UI_GuildManager.EventParamGuildSearch>(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetSearchGuildPanel, EventManager.eEventDisseminate.None);
		eventParamGuildSearch.param = GuildData.GetGuildSearchList();
		eventParamGuildSearch.guild_search_info = this.curr_guild_search_info;
		this.CreateEventSetGuildTypeInSearchOption(this.curr_guild_search_info.ApplyType);
	}

	/// <summary>
	/// Same payload as CreateEventSetGuildSearchPanel but raised as UpdateSearchGuildPanel, which
	/// the scroll-paging path uses after appending rows.
	/// </summary>
	private void CreateEventUpdateGuildSearchPanel()
	{
		UI_GuildManager.EventParamGuildSearch eventParamGuildSearch = EventManager.instance.CreateEventRegisterT<UI_GuildManager.EventParamGuildSearch>(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.UpdateSearchGuildPanel, EventManager.eEventDisseminate.None);
		eventParamGuildSearch.param = GuildData.GetGuildSearchList();
		eventParamGuildSearch.guild_search_info = this.curr_guild_search_info;
		this.CreateEventSetGuildTypeInSearchOption(this.curr_guild_search_info.ApplyType);
	}

	/// <summary>
	/// Sends next, the pending filters, so the option panel shows edits that have not been searched
	/// yet.
	/// </summary>
	private void CreateEventSetSearchOptionPanel()
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetSearchOptionPanel, EventManager.eEventDisseminate.None).event_param.param = this.next_guild_search_info;
	}

	private void CreateEventSetGuildDetailInfo(RES_GuildOpponentInfoDataContainer info_)
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildDetailInfo, EventManager.eEventDisseminate.None).event_param.param = info_;
	}

	/// <summary>
	/// Calls GuildData.CacheGuildInfo before raising the panel events; management edits to the
	/// notice, icon and apply state go to that cache until they are saved. The join type shown
	/// comes from the no-argument JoinTypeToApplyState.
	/// </summary>
	private void CreateEventSetGuildManagementPanel()
	{
		GuildData.CacheGuildInfo();
		this.CreateEventSetGuildType(GuildData.JoinTypeToApplyState());
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildManagementPanel, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// Redraws management from the cache without re-caching, so unsaved cache edits stay; used
	/// after the save results and after a management icon confirm.
	/// </summary>
	private void CreateEventSetGuildManagementPanelByCacheInfo()
	{
		this.CreateEventSetGuildType(GuildData.JoinTypeToApplyState(GuildData.GetCacheGuildInfo().apply_state));
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildManagementPanelByCacheInfo, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// Only requests CM_GUILD_BOOKMARK_LIST; SetEnjoySearchPanel is raised later by
	/// EventMMOResultBookmarkGuildList with the rebuilt list.
	/// </summary>
	private void CreateEventSetEnjoySearchPanel()
	{
		WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Bookmark_List(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_LIST));
	}

	private void CreateEventUpdateGuildInfo(UI_GuildManager.UpdateGuildInfoType type_, RES_GuildMemberEntity member_info_)
	{
		UI_GuildManager.EventParamUpdateGuildInfo eventParamUpdateGuildInfo = EventManager.instance.CreateEventRegisterT<UI_GuildManager.EventParamUpdateGuildInfo>(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.UpdateGuildInfo, EventManager.eEventDisseminate.None);
		eventParamUpdateGuildInfo.type = type_;
		eventParamUpdateGuildInfo.param = member_info_;
	}

	/// <summary>
	/// The param is a bool: true when the own member entity's isEntryWar is 1, false for 0 or any
	/// other value.
	/// </summary>
	private void CreateEventSetEnterWar()
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetEnterWar, EventManager.eEventDisseminate.None).event_param.param = (GuildData.GetMyEntity().isEntryWar == 1);
	}

	private void CreateEventSetGuildMemberDetailInfo(CharacterStatus status_)
	{
		UI_GuildManager.EventParamShowGuildMember eventParamShowGuildMember = EventManager.instance.CreateEventRegisterT<UI_GuildManager.EventParamShowGuildMember>(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetMemberDetailInfoPanel, EventManager.eEventDisseminate.None);
		eventParamShowGuildMember.param = status_;
		eventParamShowGuildMember.nick_name = this.selected_user_nickname_for_show_detail;
	}

	/// <summary>
	/// Stops the chat UI, resets all per-open state, and shows PanelGuild with its title. It then
	/// opens the guild attendance popup with closeEvent as its callback and sets IsGuildAttendance,
	/// which tells EventClose to close that popup.
	/// </summary>
	private void EventOpen(EventManager.EventParam param_)
	{
		UI_Chatting.instance.StopChat_UI();
		this.InitializeGuildScene();
		this.ui_container.GetNGUI<UIPanel>("PanelGuild").gameObject.SetActive(true);
		this.ui_container.GetNGUI<UILabel>("PanelGuild/PanelGuildCommon/SpriteFrame/Label_Title").text = CommonMethod.GetLocalText("IDS_Guild_Main_Manage");
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GUILD_ATTENDANCE, new EventDelegate(new EventDelegate.Callback(this.closeEvent)), null);
		SupportManager.instance.IsGuildAttendance = true;
	}

	/// <summary>
	/// Restarts the lobby chat unless the Login scene is current, and hides the window. It closes
	/// support UI 1 only when the attendance flag is set, then clears the flag and advances the
	/// tutorial if one is running.
	/// </summary>
	private void EventClose(EventManager.EventParam param_)
	{
		if (!CommonMethod.GetCurrentSceneName().Equals("Login"))
		{
			UI_Chatting.instance.StartChat_UI("Level_GuildLobby_A");
		}
		this.ui_container.GetNGUI<UIPanel>("PanelGuild").gameObject.SetActive(false);
		if (SupportManager.instance.IsGuildAttendance)
		{
			SupportManager.instance.CloseUI(1);
		}
		SupportManager.instance.IsGuildAttendance = false;
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
	}

	/// <summary>
	/// Callback of the attendance popup: restarts chat and hides the window like EventClose, but
	/// without the Login check, CloseUI or the tutorial step.
	/// </summary>
	private void closeEvent()
	{
		UI_Chatting.instance.StartChat_UI("Level_GuildLobby_A");
		this.ui_container.GetNGUI<UIPanel>("PanelGuild").gameObject.SetActive(false);
		SupportManager.instance.IsGuildAttendance = false;
	}

	/// <summary>
	/// The param must be a boxed Ref_CmdResult. Two codes get localized text; any other code shows
	/// the enum member's name as the tooltip.
	/// </summary>
	private void EventNetworkResultTooltip(EventManager.EventParam event_param_)
	{
		switch ((Ref_CmdResult)event_param_.param)
		{
		case Ref_CmdResult.WAITING_GUILD_JOIN:
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_JoinGuild"));
			break;
		case Ref_CmdResult.SOLDIER_IS_NOT_LEAVE_BATTLEFIELD:
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_LeaveDuringWar"));
			break;
		default:
			CommonMethod.CreateEventOpenTooltip(((Ref_CmdResult)event_param_.param).ToString());
			break;
		}
	}

	/// <summary>
	/// The param is a boxed ClickedPanel. clicked_panel is set first so that states 1, 11 and 16
	/// match the new tab for the events raised below.
	/// </summary>
	private void EventClickedSelectingPanelButton(EventManager.EventParam event_param_)
	{
		this.clicked_panel = (UI_GuildManager.ClickedPanel)event_param_.param;
		switch (this.clicked_panel)
		{
		case UI_GuildManager.ClickedPanel.MyGuild:
			// With a guild, fetches fresh guild info and raises SetGuildInfo and then Refresh when
			// SM_GUILD_INFO returns.
			if (GuildData.IsGuild())
			{
				if (WorldMap_PacketManager.instance)
				{
					WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), delegate(object result_)
					{
						this.CreateEventSetGuildInfo();
						this.CreateEventRefresh();
					}, null);
				}
			}
			else if (WorldMap_PacketManager.instance)
			{
				// Without a guild, first asks for the player's own approval info. When that
				// returns, GuildData is checked again: if it now reports a guild, guild info is
				// fetched as above; otherwise SetNoGuildInfo is raised with the waiting list.
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Approval_Myinfo(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO.ToString(), delegate(object result_)
				{
					if (GuildData.IsGuild())
					{
						if (WorldMap_PacketManager.instance)
						{
							WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
							PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), delegate(object result__)
							{
								this.CreateEventSetGuildInfo();
								this.CreateEventRefresh();
							}, null);
						}
					}
					else
					{
						this.CreateEventSetNoGuildInfo();
						this.CreateEventRefresh();
					}
				}, null);
			}
			break;
		case UI_GuildManager.ClickedPanel.GuildSearch:
			// The first visit runs a search with default filters at offset 0; later visits only
			// refresh.
			if (this.initialized_guild_search)
			{
				this.CreateEventRefresh();
			}
			else
			{
				this.EventClickedSearchButtonNoOption(null);
				this.initialized_guild_search = true;
			}
			break;
		case UI_GuildManager.ClickedPanel.EnjoySearch:
			// Refresh comes first, then the bookmark list request whose answer fills the tab.
			this.CreateEventRefresh();
			this.CreateEventSetEnjoySearchPanel();
			break;
		}
	}

	private void EventClickedSearchOptionButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.SearchOptionOpened, true);
		this.CreateEventRefresh();
		this.CreateEventSetSearchOptionPanel();
	}

	private void EventClickedCloseSearchOptionButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.SearchOptionOpened, false);
		this.CreateEventRefresh();
	}

	private void EventClickedSelectGuildIconPanelOpenButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.SelectGuildIconOpened, true);
		this.CreateEventRefresh();
		this.CreateEventSetSelectGuildIconPanel();
	}

	private void EventClickedSelectGuildIconPanelCloseButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.SelectGuildIconOpened, false);
		this.CreateEventRefresh();
		this.selected_guild_icon = -1;
	}

	/// <summary>
	/// Only a leader or sub-leader (states 19, 20) may open management; opening it also caches the
	/// guild info for editing.
	/// </summary>
	private void EventClickedSelectGuildManagementPanelOpenButton(EventManager.EventParam event_param_)
	{
		if (EventManager.instance.GetEventState(typeof(UI_GuildManager).GetHashCode(), 19) || EventManager.instance.GetEventState(typeof(UI_GuildManager).GetHashCode(), 20))
		{
			this.status.SetStatus((int)GuildStatus.ManagementOpend, true);
			this.CreateEventRefresh();
			this.CreateEventSetGuildManagementPanel();
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Unauthorized"));
		}
	}

	private void EventClickedSelectGuildManagementPanelCloseButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.ManagementOpend, false);
		this.CreateEventRefresh();
	}

	/// <summary>
	/// The param is the guild index as a boxed long. It is kept in selected_enjoy_guild so that a
	/// not-exist answer can drop that bookmark. The popup opens only when the opponent info answer
	/// arrives.
	/// </summary>
	private void EventClickedGuildDetailInfoOpenButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			this.selected_enjoy_guild = (long)event_param_.param;
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Opponent_Info(WorldMap_CM_Protocol.CM_GUILD_OPPONENT_INFO, (ulong)this.selected_enjoy_guild));
		}
	}

	/// <summary>
	/// Clears slot 4, so state 15 stops holding, and drops selected_guild_info.
	/// </summary>
	private void EventClickedGuildDetailInfoCloseButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.GuildDetailInfoOpend, false);
		this.CreateEventRefresh();
		this.selected_guild_info = null;
	}

	/// <summary>
	/// Bound under state 15, which is set only by the two detail result handlers, and each of them
	/// assigns selected_guild_info just before.
	/// </summary>
	private void EventClickedGuildDetailInfoApplyJoinButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Regist(WorldMap_CM_Protocol.CM_GUILD_MEMBER_REGIST, (ulong)this.selected_guild_info.guildEntity.guildIdx));
		}
	}

	/// <summary>
	/// The param is the guild index as a boxed long. It is stored in GuildData before sending
	/// because EventMMOResultCancelJoinGuild deletes the waiting entry by that stored index.
	/// </summary>
	private void EventClickedCancelApplingGuild(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			long longValue = (long)event_param_.param;
			GuildData.SetCancelApplingGuild(longValue);
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Approval_Myinfo_Delete(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE, (ulong)longValue));
		}
	}

	private void EventMMOResultCancelJoinGuild(EventManager.EventParam event_param_)
	{
		Receive_Guild_Member_Approval_Myinfo_Delete receive_Guild_Member_Approval_Myinfo_Delete = event_param_.param as Receive_Guild_Member_Approval_Myinfo_Delete;
		if (receive_Guild_Member_Approval_Myinfo_Delete == null)
		{
			return;
		}
		// When the answer carries a non-zero guild index, the cancel path is skipped: guild info
		// is re-fetched, and on SM_GUILD_INFO the IDS_Guild_Join tooltip, SetGuildInfo and Refresh
		// follow.
		if (receive_Guild_Member_Approval_Myinfo_Delete.m_nGuildIdx != 0uL)
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), delegate(object result_)
				{
					CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Join"));
					this.CreateEventSetGuildInfo();
					this.CreateEventRefresh();
				}, null);
			}
			return;
		}
		// For a zero index: remove the stored waiting guild, reset the stored index to 0, redraw
		// the no-guild panel, and redraw the detail popup if it holds a guild.
		GuildData.DeleteWaitingGuild(GuildData.GetCancelApplingGuild());
		GuildData.SetCancelApplingGuild(0L);
		this.CreateEventSetNoGuildInfo();
		if (this.selected_guild_info != null)
		{
			this.CreateEventSetGuildDetailInfo(this.selected_guild_info);
		}
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_JoinCanceled"));
	}

	/// <summary>
	/// Checks the local bookmark list first, so an already bookmarked guild gets a tooltip and no
	/// packet.
	/// </summary>
	private void EventClickedGuildRegisterEnjoySearchButton(EventManager.EventParam event_param_)
	{
		if (GuildData.IsEnjoyGuild(this.selected_guild_info.guildEntity.guildIdx))
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_ALREADY_BOOKMARK_GUILD"));
		}
		else if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Bookmark_Regist(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_REGIST, (ulong)this.selected_guild_info.guildEntity.guildIdx));
		}
	}

	/// <summary>
	/// Mirror of the register check: only a bookmarked guild is sent for deletion, and any other
	/// guild gets a tooltip.
	/// </summary>
	private void EventClickedGuildUnRegisterEnjoySearchButton(EventManager.EventParam event_param_)
	{
		if (GuildData.IsEnjoyGuild(this.selected_guild_info.guildEntity.guildIdx))
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Bookmark_Delete(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_DELETE, (ulong)this.selected_guild_info.guildEntity.guildIdx));
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_ALREADY_BOOKMARK_Cancel"));
		}
	}

	/// <summary>
	/// Accepts only RES_GuildOpponentInfoDataContainer. It stores the container, sets the detail
	/// flag (slot 4, state 15), refreshes, and raises SetGuildDetailInfo.
	/// </summary>
	private void EventResultGuildInfo(EventManager.EventParam event_param_)
	{
		RES_GuildOpponentInfoDataContainer rES_GuildOpponentInfoDataContainer = event_param_.param as RES_GuildOpponentInfoDataContainer;
		if (rES_GuildOpponentInfoDataContainer == null)
		{
			return;
		}
		this.selected_guild_info = rES_GuildOpponentInfoDataContainer;
		this.status.SetStatus((int)GuildStatus.GuildDetailInfoOpend, true);
		this.CreateEventRefresh();
		this.CreateEventSetGuildDetailInfo(this.selected_guild_info);
	}

	/// <summary>
	/// Wraps a Receive_Guild_Opponent_Info in a RES_GuildOpponentInfoDataContainer and then takes
	/// the same steps as EventResultGuildInfo; any other payload type returns.
	/// </summary>
	private void EventMMOResultGuildInfo(EventManager.EventParam event_param_)
	{
		Receive_Guild_Opponent_Info receive_Guild_Opponent_Info = event_param_.param as Receive_Guild_Opponent_Info;
		if (receive_Guild_Opponent_Info == null)
		{
			Receive_Guild_Opponent_Info receive_Guild_Opponent_Info2 = event_param_.param as Receive_Guild_Opponent_Info;
			if (receive_Guild_Opponent_Info2 == null)
			{
				return;
			}
		}
		this.selected_guild_info = new RES_GuildOpponentInfoDataContainer(receive_Guild_Opponent_Info);
		this.status.SetStatus((int)GuildStatus.GuildDetailInfoOpend, true);
		this.CreateEventRefresh();
		this.CreateEventSetGuildDetailInfo(this.selected_guild_info);
	}

	/// <summary>
	/// Join answer of the _A kind: the response's guild data goes into GuildData and the guild info
	/// panel is raised. In the guild lobby, with the shortcut bar present, the guild gold and seal
	/// balances from the answer are copied into the user's goods.
	/// </summary>
	private void EventMMOResultApplyJoinGuild_A(EventManager.EventParam event_param_)
	{
		Receive_Guild_Member_Regist_A receive_Guild_Member_Regist_A = event_param_.param as Receive_Guild_Member_Regist_A;
		if (receive_Guild_Member_Regist_A == null)
		{
			return;
		}
		GuildData.SetData(receive_Guild_Member_Regist_A);
		this.CreateEventSetGuildInfo();
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_JoinAllowed"));
		if (GlobalUtil.GetApplicationLoaded_SceneType(null).Equals(E_SceneType.GUILDLOBBY) && UI_Shortcut_MMO.instance != null)
		{
			NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, (long)receive_Guild_Member_Regist_A.m_GuildDetailInfo.guild_gold);
			NetworkData.UserInfo.instance.SetGoods(WealthType.guild_seal, (long)receive_Guild_Member_Regist_A.m_GuildDetailInfo.guild_seal);
		}
	}

	/// <summary>
	/// Join answer of the _M kind: ignored unless it is for the guild open in the detail popup and
	/// that guild is not already waiting. Otherwise a tooltip is shown, the guild is added to the
	/// waiting list, and the no-guild panel is redrawn. Needs selected_guild_info to be set.
	/// </summary>
	private void EventMMOResultApplyJoinGuild_M(EventManager.EventParam event_param_)
	{
		Receive_Guild_Member_Regist_M result = event_param_.param as Receive_Guild_Member_Regist_M;
		if (result == null)
		{
			return;
		}
		List<RES_GuildInfoEntity> list = GuildData.WaitingGuild();
		if ((long)result.m_GuildMemberRegist.guildIdx != this.selected_guild_info.guildEntity.guildIdx)
		{
			return;
		}
		RES_GuildInfoEntity rES_GuildInfoEntity = list.Find((RES_GuildInfoEntity x) => x.guildIdx == (long)result.m_GuildMemberRegist.guildIdx);
		if (rES_GuildInfoEntity != null)
		{
			return;
		}
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_DUPLICATION_GUILD"));
		GuildData.AddWaitingGuild(new RES_GuildInfoEntity(result.m_GuildInfo));
		this.CreateEventSetNoGuildInfo();
	}

	private void EventResultFailToApplyJoinGuild(object cmd_result_)
	{
	}

	/// <summary>
	/// Both bookmark answers re-request the whole list instead of editing it locally;
	/// EventMMOResultBookmarkGuildList then replaces GuildData's list and redraws the tab.
	/// </summary>
	private void EventMMOResultRegisterEnjoySearchButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Bookmark_List(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_LIST));
		}
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_Bookmarked"));
	}

	private void EventMMOResultUnRegisterEnjoySearchButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Bookmark_List(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_LIST));
		}
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_Unmarked"));
	}

	/// <summary>
	/// A List&lt;CSPACKET_Guild_Info&gt; payload rebuilds the bookmark list entry by entry; any
	/// other payload, including null, clears it. In both cases SetEnjoySearchPanel goes out
	/// carrying GuildData's list.
	/// </summary>
	private void EventMMOResultBookmarkGuildList(EventManager.EventParam event_param_)
	{
		List<CSPACKET_Guild_Info> list = event_param_.param as List<CSPACKET_Guild_Info>;
		if (list != null)
		{
			List<RES_GuildInfoEntity> guildList = new List<RES_GuildInfoEntity>();
			for (int i = 0; i < list.Count; i++)
			{
				guildList.Add(new RES_GuildInfoEntity(list[i]));
			}
			GuildData.SetGuildEnjoyList(guildList);
		}
		else
		{
			GuildData.ClearGuildEnjoyList();
		}
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetEnjoySearchPanel, EventManager.eEventDisseminate.None).event_param.param = GuildData.GetGuildEnjoyList();
	}

	/// <summary>
	/// Opens the create panel (slot 1, state 8) and fills it from GuildData's create info.
	/// </summary>
	private void EventClickedCreateGuildPanelOpenButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.CreateGuildOpend, true);
		this.CreateEventRefresh();
		this.CreateEventSetCreateGuildPanel();
	}

	private void EventClickedCreateGuildPanelCloseButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.CreateGuildOpend, false);
		this.CreateEventRefresh();
	}

	private void EventClickedSendMessageToAllButton(EventManager.EventParam event_param_)
	{
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_This_is_Miguhyun"));
	}

	/// <summary>
	/// A leader with other members still in the guild (member count above 1) cannot leave; a lone
	/// leader or any non-leader gets a confirm popup. Example: a leader of 3 members gets the
	/// tooltip, while a leader alone gets the popup.
	/// </summary>
	private void EventClickedGuildDropOutButton(EventManager.EventParam event_param_)
	{
		if (GuildData.IsGuildLeader() && GuildData.GetMembers().Count > 1)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_LEADER_IS_NOT_ALONE"));
		}
		else
		{
			CommonMethod.CreateEventOpenPopup_TwoBtn(CommonMethod.GetLocalText("IDS_Guild_PopUpLeave"), delegate
			{
				if (WorldMap_PacketManager.instance)
				{
					WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Unregist(WorldMap_CM_Protocol.CM_GUILD_MEMBER_UNREGIST));
					// The callback is keyed on SM_GUILD_REGIST and uses
					// MMO_PacketResultCreateGuild, which returns unless the payload is a
					// Receive_Guild_Regist.
					PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_REGIST.ToString(), new EventFunction(this.MMO_PacketResultCreateGuild), null);
				}
			}, null);
		}
	}

	/// <summary>
	/// Toggles war entry based on the own member entity: isEntryWar 0 sends an entry request and
	/// any other value sends an absence request. With no own entity, nothing is sent.
	/// </summary>
	private void EventClickedCheckToEnterWarButton(EventManager.EventParam event_param_)
	{
		RES_GuildMemberEntity myEntity = GuildData.GetMyEntity();
		if (myEntity == null)
		{
			return;
		}
		if (myEntity.isEntryWar == 0)
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Entry(WorldMap_CM_Protocol.CM_GUILD_WAR_ENTRY));
			}
		}
		else if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Absence(WorldMap_CM_Protocol.CM_GUILD_WAR_ABSENCE));
		}
	}

	/// <summary>
	/// Web-style answer: the command sets the new isEntryWar (ABSENCE 0, ENTRY 1). Other commands
	/// leave it unchanged, but SetEnterWar is still raised.
	/// </summary>
	private void EventResultEnterWarButton(EventManager.EventParam event_param_)
	{
		RES_BASEEntity rES_BASEEntity = event_param_.param as RES_BASEEntity;
		RES_GuildMemberEntity myEntity = GuildData.GetMyEntity();
		if (rES_BASEEntity == null || myEntity == null)
		{
			return;
		}
		switch (rES_BASEEntity.cmd)
		{
		case WebCmd.GUILD_WAR_ABSENCE:
			myEntity.isEntryWar = 0;
			break;
		case WebCmd.GUILD_WAR_ENTRY:
			myEntity.isEntryWar = 1;
			break;
		}
		this.CreateEventSetEnterWar();
	}

	/// <summary>
	/// Packet answer: the payload type decides, with entry setting 1 and absence 0. Any other
	/// payload leaves the value unchanged and still raises SetEnterWar.
	/// </summary>
	private void EventMMOResultEnterWarButton(EventManager.EventParam event_param_)
	{
		RES_GuildMemberEntity myEntity = GuildData.GetMyEntity();
		if (myEntity == null)
		{
			return;
		}
		Receive_Guild_War_Entry receive_Guild_War_Entry = event_param_.param as Receive_Guild_War_Entry;
		if (receive_Guild_War_Entry != null)
		{
			myEntity.isEntryWar = 1;
		}
		Receive_Guild_War_Absence receive_Guild_War_Absence = event_param_.param as Receive_Guild_War_Absence;
		if (receive_Guild_War_Absence != null)
		{
			myEntity.isEntryWar = 0;
		}
		this.CreateEventSetEnterWar();
	}

	/// <summary>
	/// Both drop-out answers reset GuildData. The packet path below also redraws the no-guild panel
	/// and, in the guild lobby, zeroes guild gold and seal.
	/// </summary>
	private void EventResultGuildDropOut(EventManager.EventParam event_param_)
	{
		GuildData.Reset();
		this.CreateEventRefresh();
	}

	private void EventMMOResultGuildDropOut(EventManager.EventParam event_param_)
	{
		GuildData.Reset();
		this.CreateEventRefresh();
		this.CreateEventSetNoGuildInfo();
		if (GlobalUtil.GetApplicationLoaded_SceneType(null).Equals(E_SceneType.GUILDLOBBY) && UI_Shortcut_MMO.instance != null)
		{
			NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, 0L);
			NetworkData.UserInfo.instance.SetGoods(WealthType.guild_seal, 0L);
		}
	}

	/// <summary>
	/// Stores the name in the create info and records that a name was entered; the length check
	/// waits for the create button.
	/// </summary>
	private void EventInputGuildName(EventManager.EventParam event_param_)
	{
		this.guildname_input = true;
		GuildData.GetCreateGuildInfo().guild_name = (event_param_.param as string);
	}

	/// <summary>
	/// Checks run in order: prohibited words in the notice (the notice is reset to the default text
	/// and the panel redrawn), a name entered, the cost row present, enough gold, and a name length
	/// of 2 to 8 characters. Only then is CM_GUILD_REGIST sent. An 8-character name passes; 1 or 9
	/// characters fail.
	/// </summary>
	private void EventClickedCreateGuildButton(EventManager.EventParam event_param_)
	{
		bool hasProhibitedWord = ChattingManager.instance.CheckProhibitedWords(GuildData.GetCreateGuildInfo().notice);
		if (hasProhibitedWord)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Notice"));
			GuildData.GetCreateGuildInfo().notice = CommonMethod.GetLocalText("IDS_Guild_Msg_TypeNotice");
			this.CreateEventSetCreateGuildPanel();
			return;
		}
		if (!this.guildname_input)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_GuildNameEmpty"));
			return;
		}
		// The gold cost is the value of the Guild_Create_Gold_Cost system variable; a missing row
		// stops here with a tooltip.
		TableDataSystemVariable data = TableManager.instance.tableDataSystemVariable.GetData("Guild_Create_Gold_Cost");
		if (data == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("길드 생성 소모 비용 테이블이 없습니다.(System_Variable)"));
			return;
		}
		if (NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) < data.value)
		{
			// With too little gold, a two-button popup appears whose confirm closes the guild
			// window through a Close event and opens the shop.
			CommonMethod.CreateEventOpenPopup_TwoBtn(CommonMethod.GetLocalText("IDS_PopupMsg_Showmethemoney"), new UICommonEvent.OnClickConfirm(
				() => {
					EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.Close, EventManager.eEventDisseminate.None);
					SupportManager.instance.OpenShop();
				}), null);
			return;
		}
		if (GuildData.GetCreateGuildInfo().guild_name.Length < 2 || GuildData.GetCreateGuildInfo().guild_name.Length > 8)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_GuildLimitName"));
			return;
		}
		if (WorldMap_PacketManager.instance)
		{
			// The notice string is passed as both of the last two arguments.
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Regist(WorldMap_CM_Protocol.CM_GUILD_REGIST, GuildData.GetCreateGuildInfo().guild_name, (uint)GuildData.GetCreateGuildInfo().icon, GuildData.GetCreateGuildInfo().apply_state, GuildData.GetCreateGuildInfo().notice, GuildData.GetCreateGuildInfo().notice));
			PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_REGIST.ToString(), new EventFunction(this.MMO_PacketResultCreateGuild), null);
		}
	}

	/// <summary>
	/// Accepts only Receive_Guild_Regist. It closes the create panel, refreshes, raises
	/// SetGuildInfo, and tells the shortcut bar whether the player is now leader.
	/// </summary>
	private void MMO_PacketResultCreateGuild(object result_)
	{
		Receive_Guild_Regist receive_Guild_Regist = result_ as Receive_Guild_Regist;
		if (receive_Guild_Regist == null)
		{
			return;
		}
		this.status.SetStatus((int)GuildStatus.CreateGuildOpend, false);
		this.CreateEventRefresh();
		this.CreateEventSetGuildInfo();
		bool isGuildLeader = GuildData.IsGuildLeader();
		UI_Shortcut_MMO.instance.SetParticipation(isGuildLeader);
	}

	/// <summary>
	/// The param is a boxed ManagementListType, stored first so that states 5 and 6 switch. The
	/// Join tab fetches the approval list, stores it, and redraws management; the Member tab only
	/// refreshes.
	/// </summary>
	private void EventClickedManagementListTypeButton(EventManager.EventParam event_param_)
	{
		this.mamagetment_lst_type = (UI_GuildManager.ManagementListType)event_param_.param;
		if (this.mamagetment_lst_type == UI_GuildManager.ManagementListType.Join)
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Approval_Info(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_INFO));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO.ToString(), delegate(object result_)
				{
					Receive_Guild_Member_Approval_Info receive_Guild_Member_Approval_Info = result_ as Receive_Guild_Member_Approval_Info;
					if (receive_Guild_Member_Approval_Info == null)
					{
						return;
					}
					GuildData.SetData(receive_Guild_Member_Approval_Info);
					this.CreateEventRefresh();
					this.CreateEventSetGuildManagementPanel();
				}, null);
			}
		}
		else
		{
			this.CreateEventRefresh();
		}
	}

	/// <summary>
	/// The param is the applicant's user index as a boxed long; the lists change in the MMO result
	/// handlers, not here.
	/// </summary>
	private void EventClickedRejectJoinButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			long value = (long)event_param_.param;
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Not_Approval(WorldMap_CM_Protocol.CM_GUILD_MEMBER_NOT_APPROVAL, (ulong)value));
		}
	}

	private void EventClickedApproveJoinButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			long value = (long)event_param_.param;
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Approval(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL, (ulong)value));
		}
	}

	/// <summary>
	/// Moves the approved applicant from the approval list into the members, then redraws
	/// management (which re-caches guild info) and the guild info panel.
	/// </summary>
	private void EventMMOResultApproveGuildJoin(EventManager.EventParam event_param_)
	{
		Receive_Guild_Member_Approval receive_Guild_Member_Approval = event_param_.param as Receive_Guild_Member_Approval;
		if (receive_Guild_Member_Approval == null)
		{
			return;
		}
		RES_GuildMemberEntity rES_GuildMemberEntity = new RES_GuildMemberEntity(receive_Guild_Member_Approval.m_GuildMemberInfo);
		if (rES_GuildMemberEntity == null)
		{
			return;
		}
		GuildData.DeleteApprovalList(rES_GuildMemberEntity.userIdx);
		GuildData.AddMember(rES_GuildMemberEntity);
		this.CreateEventSetGuildManagementPanel();
		this.CreateEventSetGuildInfo();
	}

	/// <summary>
	/// Only removes the applicant from the approval list and redraws management.
	/// </summary>
	private void EventMMOResultRejectGuildJoin(EventManager.EventParam event_param_)
	{
		Receive_Guild_Member_Not_Approval receive_Guild_Member_Not_Approval = event_param_.param as Receive_Guild_Member_Not_Approval;
		if (receive_Guild_Member_Not_Approval == null)
		{
			return;
		}
		GuildData.DeleteApprovalList((long)receive_Guild_Member_Not_Approval.m_nUserIdx);
		this.CreateEventSetGuildManagementPanel();
	}

	/// <summary>
	/// A notice with prohibited words is reverted to the live entity's notice, and
	/// SetGuildManagementPanel is raised directly, without CacheGuildInfo, so other unsaved cache
	/// edits stay. Otherwise the cached icon, apply state and notice (passed twice) are sent.
	/// </summary>
	private void EventClickedSaveGuildInfo(EventManager.EventParam event_param_)
	{
		bool hasProhibitedWord = ChattingManager.instance.CheckProhibitedWords(GuildData.GetCacheGuildInfo().notice);
		if (hasProhibitedWord)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Notice"));
			GuildData.GetCacheGuildInfo().notice = GuildData.GetGuildEntity().notice;
			EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.SetGuildManagementPanel, EventManager.eEventDisseminate.None);
			return;
		}
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info_Modify(WorldMap_CM_Protocol.CM_GUILD_INFO_MODIFY, (uint)GuildData.GetCacheGuildInfo().icon, GuildData.GetCacheGuildInfo().apply_state, GuildData.GetCacheGuildInfo().notice, GuildData.GetCacheGuildInfo().notice));
		}
	}

	/// <summary>
	/// On success, redraws management from the cache and the guild info panel, then shows the saved
	/// tooltip.
	/// </summary>
	private void EventMMOResultSaveGuildInfo(EventManager.EventParam event_param_)
	{
		this.CreateEventSetGuildManagementPanelByCacheInfo();
		this.CreateEventSetGuildInfo();
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_GuildInfoSaved"));
	}

	/// <summary>
	/// On failure, calls GuildData.GuildDataRestoreByCache before the same two redraws as the
	/// success path.
	/// </summary>
	private void EventResultFailSaveGuildInfo(EventManager.EventParam event_param_)
	{
		GuildData.GuildDataRestoreByCache();
		this.CreateEventSetGuildManagementPanelByCacheInfo();
		this.CreateEventSetGuildInfo();
	}

	/// <summary>
	/// Prohibited words only trigger a warning here; the text is stored anyway and checked again at
	/// save time. Input bound under state 4 edits the management cache.
	/// </summary>
	private void EventInputNotice(EventManager.EventParam event_param_)
	{
		bool hasProhibitedWord = ChattingManager.instance.CheckProhibitedWords(event_param_.param as string);
		if (hasProhibitedWord)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Word"));
		}
		GuildData.GetCacheGuildInfo().notice = (event_param_.param as string);
	}

	/// <summary>
	/// Same as EventInputNotice but writes to the create-guild info under state 7; the create
	/// button does the blocking check.
	/// </summary>
	private void EventInputNoticeNoJoined(EventManager.EventParam event_param_)
	{
		bool hasProhibitedWord = ChattingManager.instance.CheckProhibitedWords(event_param_.param as string);
		if (hasProhibitedWord)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Word"));
		}
		GuildData.GetCreateGuildInfo().notice = (event_param_.param as string);
	}

	/// <summary>
	/// Takes only RES_GuildInfoDataContainer, then redraws guild info and management, which
	/// re-caches from GuildData.
	/// </summary>
	private void EventResultGuildInfoInGuildManagement(EventManager.EventParam event_param_)
	{
		RES_GuildInfoDataContainer rES_GuildInfoDataContainer = event_param_.param as RES_GuildInfoDataContainer;
		if (rES_GuildInfoDataContainer == null)
		{
			return;
		}
		this.CreateEventSetGuildInfo();
		this.CreateEventSetGuildManagementPanel();
	}

	/// <summary>
	/// Takes only Receive_Guild_Info; performs the same redraws as the handler above.
	/// </summary>
	private void EventMMOResultGuildInfoInGuildManagement(EventManager.EventParam event_param_)
	{
		Receive_Guild_Info receive_Guild_Info = event_param_.param as Receive_Guild_Info;
		if (receive_Guild_Info == null)
		{
			Receive_Guild_Info receive_Guild_Info2 = event_param_.param as Receive_Guild_Info;
			if (receive_Guild_Info2 == null)
			{
				return;
			}
		}
		this.CreateEventSetGuildInfo();
		this.CreateEventSetGuildManagementPanel();
	}

	/// <summary>
	/// The param is the icon as a boxed int; it is only stored until a confirm button uses it.
	/// </summary>
	private void EventClickedIconInSelectGuildIconPanel(EventManager.EventParam event_param_)
	{
		this.selected_guild_icon = (int)event_param_.param;
	}

	/// <summary>
	/// Copies the pick into the create info, clears the pick, redraws the create panel, and closes
	/// the icon panel.
	/// </summary>
	private void EventClickedResultInSelectGuildIconPanel(EventManager.EventParam event_param_)
	{
		GuildData.GetCreateGuildInfo().icon = this.selected_guild_icon;
		this.selected_guild_icon = -1;
		this.CreateEventSetCreateGuildPanel();
		this.status.SetStatus((int)GuildStatus.SelectGuildIconOpened, false);
		this.CreateEventRefresh();
	}

	/// <summary>
	/// Management counterpart: the pick goes into the cache and the panel redraws from the cache;
	/// nothing is sent until save.
	/// </summary>
	private void EventClickedResultInManagement(EventManager.EventParam event_param_)
	{
		GuildData.GetCacheGuildInfo().icon = this.selected_guild_icon;
		this.selected_guild_icon = -1;
		this.CreateEventSetGuildManagementPanelByCacheInfo();
		this.status.SetStatus((int)GuildStatus.SelectGuildIconOpened, false);
		this.CreateEventRefresh();
	}

	/// <summary>
	/// The checkbox's ApplyState is stored as a join type and converted back for SetGuildType, so
	/// the displayed state is the result of that round trip.
	/// </summary>
	private void EventClickedCheckBoxGuildType(EventManager.EventParam event_param_)
	{
		GuildData.GetCreateGuildInfo().apply_state = GuildData.ApplyStateToJoinType((ApplyState)event_param_.param);
		this.CreateEventSetGuildType(GuildData.JoinTypeToApplyState(GuildData.GetCreateGuildInfo().apply_state));
	}

	/// <summary>
	/// Stores into the cache only, with no redraw.
	/// </summary>
	private void EventClickedCheckBoxGuildTypeInManagement(EventManager.EventParam event_param_)
	{
		GuildData.GetCacheGuildInfo().apply_state = GuildData.ApplyStateToJoinType((ApplyState)event_param_.param);
	}

	/// <summary>
	/// Toggles a join-type code in next's list but never removes the last one. Example: [1, 2] and
	/// a click on 2 gives [1]; [1] and a click on 1 stays [1]; [1] and a click on 3 gives [1, 3].
	/// </summary>
	private void EventClickedCheckBoxGuildTypeInSearchOption(EventManager.EventParam event_param_)
	{
		if (this.next_guild_search_info.ApplyType.Contains((int)event_param_.param))
		{
			if (this.next_guild_search_info.ApplyType.Count > 1)
			{
				this.next_guild_search_info.ApplyType.Remove((int)event_param_.param);
			}
		}
		else
		{
			this.next_guild_search_info.ApplyType.Add((int)event_param_.param);
		}
		this.CreateEventSetGuildTypeInSearchOption(this.next_guild_search_info.ApplyType);
	}

	/// <summary>
	/// Full-search answer. An empty page at a non-zero offset only sets no_more_info and keeps the
	/// list. Otherwise the rows from next.skip onward are replaced by the new page, curr takes
	/// next's filters, skip becomes the new row count, the option panel closes, and the panel
	/// redraws. Example: skip 0 with 20 old rows and 10 received gives RemoveRange(0, 20), an
	/// insert of 10, and curr.skip 10.
	/// </summary>
	private void EventMMOResultSearchingGuild(EventManager.EventParam event_param_)
	{
		Receive_Guild_Search receive_Guild_Search = event_param_.param as Receive_Guild_Search;
		if (receive_Guild_Search == null)
		{
			return;
		}
		if (receive_Guild_Search.m_listGuildInfo.Count == 0)
		{
			if (this.next_guild_search_info.skip != 0)
			{
				this.curr_guild_search_info.no_more_info = true;
				return;
			}
			// An empty first page still falls through, so the old rows are removed and an empty
			// list is shown.
			this.curr_guild_search_info.no_more_info = true;
		}
		else
		{
			this.curr_guild_search_info.no_more_info = false;
		}
		List<RES_GuildInfoEntity> list = new List<RES_GuildInfoEntity>();
		for (int i = 0; i < receive_Guild_Search.m_listGuildInfo.Count; i++)
		{
			list.Add(new RES_GuildInfoEntity(receive_Guild_Search.m_listGuildInfo[i]));
		}
		List<RES_GuildInfoEntity> guildSearchList = GuildData.GetGuildSearchList();
		// next.skip must be at most the list's Count for RemoveRange; ReqGuildSearch sets it
		// either to 0 or to curr.skip, which is set to that Count below.
		guildSearchList.RemoveRange(this.next_guild_search_info.skip, guildSearchList.Count - this.next_guild_search_info.skip);
		guildSearchList.InsertRange(this.next_guild_search_info.skip, list);
		// string.Copy gives curr its own string, and null stays null.
		this.curr_guild_search_info.str = ((this.next_guild_search_info.str != null) ? string.Copy(this.next_guild_search_info.str) : null);
		this.curr_guild_search_info.skip = guildSearchList.Count;
		this.curr_guild_search_info.Option = this.next_guild_search_info.Option;
		this.curr_guild_search_info.expRank = this.next_guild_search_info.expRank;
		this.curr_guild_search_info.warRank = this.next_guild_search_info.warRank;
		this.curr_guild_search_info.Level = this.next_guild_search_info.Level;
		this.curr_guild_search_info.MinMem = this.next_guild_search_info.MinMem;
		this.curr_guild_search_info.MaxMem = this.next_guild_search_info.MaxMem;
		// curr and next keep separate ApplyType list objects; the codes are brought over through
		// CommonMethod.CopyList.
		CommonMethod.CopyList<int>(this.curr_guild_search_info.ApplyType, this.next_guild_search_info.ApplyType);
		this.status.SetStatus((int)GuildStatus.SearchOptionOpened, false);
		this.CreateEventRefresh();
		this.CreateEventSetGuildSearchPanel();
	}

	/// <summary>
	/// Paging answer under state 14. A null or empty payload clears the paging flag, and an empty
	/// one also sets no_more_info. Rows are appended at next.skip and curr is updated as in the
	/// full-search handler, but the option flag is left alone and UpdateSearchGuildPanel is raised.
	/// Example: 20 rows at skip 20 and 10 received gives RemoveRange(20, 0), an insert at 20, and
	/// curr.skip 30.
	/// </summary>
	private void EventMMOResultSearchingGuildScrolling(EventManager.EventParam event_param_)
	{
		Receive_Guild_Search receive_Guild_Search = event_param_.param as Receive_Guild_Search;
		if (receive_Guild_Search == null)
		{
			this.status.SetStatus((int)GuildStatus.GuildScrollSearching, false);
			return;
		}
		if (receive_Guild_Search.m_listGuildInfo.Count == 0)
		{
			this.status.SetStatus((int)GuildStatus.GuildScrollSearching, false);
			this.curr_guild_search_info.no_more_info = true;
			return;
		}
		List<RES_GuildInfoEntity> list = new List<RES_GuildInfoEntity>();
		for (int i = 0; i < receive_Guild_Search.m_listGuildInfo.Count; i++)
		{
			list.Add(new RES_GuildInfoEntity(receive_Guild_Search.m_listGuildInfo[i]));
		}
		List<RES_GuildInfoEntity> guildSearchList = GuildData.GetGuildSearchList();
		guildSearchList.RemoveRange(this.next_guild_search_info.skip, guildSearchList.Count - this.next_guild_search_info.skip);
		guildSearchList.InsertRange(this.next_guild_search_info.skip, list);
		this.curr_guild_search_info.no_more_info = false;
		this.curr_guild_search_info.str = ((this.next_guild_search_info.str != null) ? string.Copy(this.next_guild_search_info.str) : null);
		this.curr_guild_search_info.skip = guildSearchList.Count;
		this.curr_guild_search_info.Option = this.next_guild_search_info.Option;
		this.curr_guild_search_info.expRank = this.next_guild_search_info.expRank;
		this.curr_guild_search_info.warRank = this.next_guild_search_info.warRank;
		this.curr_guild_search_info.Level = this.next_guild_search_info.Level;
		this.curr_guild_search_info.MinMem = this.next_guild_search_info.MinMem;
		this.curr_guild_search_info.MaxMem = this.next_guild_search_info.MaxMem;
		CommonMethod.CopyList<int>(this.curr_guild_search_info.ApplyType, this.next_guild_search_info.ApplyType);
		// The paging flag stays set on this path; the FinishScrollingSearch handler clears it.
		this.CreateEventRefresh();
		this.CreateEventUpdateGuildSearchPanel();
	}

	private void EventClickedSearchButtonOption(EventManager.EventParam event_param_)
	{
	}

	/// <summary>
	/// A plain search restarts at offset 0.
	/// </summary>
	private void EventClickedSearchButtonNoOption(EventManager.EventParam event_param_)
	{
		this.ReqGuildSearch(false);
	}

	/// <summary>
	/// Asks for the next page unless the last page was empty or a paging request is flagged (slot
	/// 6). The flag is set before sending, so repeated end-of-scroll events do not send duplicates,
	/// and Option is set false before ReqGuildSearch compares filters.
	/// </summary>
	private void EventScrollViewReachEndPoint(EventManager.EventParam event_param_)
	{
		if (this.curr_guild_search_info.no_more_info)
		{
			return;
		}
		if (this.status.GetStatus(6))
		{
			return;
		}
		this.status.SetStatus((int)GuildStatus.GuildScrollSearching, true);
		this.next_guild_search_info.Option = false;
		this.ReqGuildSearch(true);
	}

	private void EventFinishScrollingSearch(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.GuildScrollSearching, false);
	}

	/// <summary>
	/// Stores the typed name in next only; it takes effect with the next search.
	/// </summary>
	private void EventInputGuildSearchName(EventManager.EventParam event_param_)
	{
		this.next_guild_search_info.str = (event_param_.param as string);
	}

	/// <summary>
	/// Min and Max are clamped against each other. Example: with MinMem 10 and MaxMem 30, a Max of
	/// 5 becomes 10, a Min of 40 becomes 30, and a Max of 45 is kept. Rank and level are stored
	/// unchecked. The option panel then redraws from next.
	/// </summary>
	private void EventChangeSearchOption(EventManager.EventParam event_param_)
	{
		UI_GuildManager.EventParamChangeSearchOption eventParamChangeSearchOption = event_param_ as UI_GuildManager.EventParamChangeSearchOption;
		switch ((UI_GuildManager.GuildOptionType)eventParamChangeSearchOption.param)
		{
		case UI_GuildManager.GuildOptionType.Rank:
			this.next_guild_search_info.expRank = eventParamChangeSearchOption.value;
			break;
		case UI_GuildManager.GuildOptionType.Level:
			this.next_guild_search_info.Level = eventParamChangeSearchOption.value;
			break;
		case UI_GuildManager.GuildOptionType.Max:
			this.next_guild_search_info.MaxMem = ((eventParamChangeSearchOption.value >= this.next_guild_search_info.MinMem) ? eventParamChangeSearchOption.value : this.next_guild_search_info.MinMem);
			break;
		case UI_GuildManager.GuildOptionType.Min:
			this.next_guild_search_info.MinMem = ((eventParamChangeSearchOption.value <= this.next_guild_search_info.MaxMem) ? eventParamChangeSearchOption.value : this.next_guild_search_info.MaxMem);
			break;
		}
		this.CreateEventSetSearchOptionPanel();
	}

	/// <summary>
	/// Stores the nickname, then asks the chat manager for that character's info, passing 0 as the
	/// second argument; the detail panel event is later built from the stored name.
	/// </summary>
	private void EventClickedShowDetailButton(EventManager.EventParam event_param_)
	{
		this.selected_user_nickname_for_show_detail = (event_param_.param as string);
		UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(this.selected_user_nickname_for_show_detail, 0);
	}

	/// <summary>
	/// Clears slot 5, the flag behind state 17.
	/// </summary>
	private void EventClickedMemberInfoCloseButton(EventManager.EventParam event_param_)
	{
		this.status.SetStatus((int)GuildStatus.ShowMemberInfoOpend, false);
		this.CreateEventRefresh();
	}

	/// <summary>
	/// A confirm popup comes first; the lambda reads the member's user index from event_param_ only
	/// when the player confirms.
	/// </summary>
	private void EventClickedDeportationButton(EventManager.EventParam event_param_)
	{
		CommonMethod.CreateEventOpenPopup_TwoBtn(CommonMethod.GetLocalText("IDS_Guild_PopUpDeportation"), delegate
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Exile(WorldMap_CM_Protocol.CM_GUILD_MEMBER_EXILE, (ulong)((long)event_param_.param)));
			}
		}, null);
	}

	/// <summary>
	/// Demotion, mandate and promotion are sent at once with the user index, without confirmation.
	/// </summary>
	private void EventClickedDemotionButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Dismiss(WorldMap_CM_Protocol.CM_GUILD_DISMISS, (ulong)((long)event_param_.param)));
		}
	}

	private void EventClickedMandateButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Authority(WorldMap_CM_Protocol.CM_GUILD_AUTHORITY, (ulong)((long)event_param_.param)));
		}
	}

	private void EventClickedPromotionButton(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Entitle(WorldMap_CM_Protocol.CM_GUILD_ENTITLE, (ulong)((long)event_param_.param)));
		}
	}

	/// <summary>
	/// Looks up the exiled member before deleting so the Delete update can still carry the entity;
	/// an unknown user index changes nothing.
	/// </summary>
	private void EventMMOResultDeportation(EventManager.EventParam event_param_)
	{
		Receive_Guild_Member_Exile receive_Guild_Member_Exile = event_param_.param as Receive_Guild_Member_Exile;
		if (receive_Guild_Member_Exile == null)
		{
			return;
		}
		RES_GuildMemberEntity memberEntity = GuildData.GetMemberEntity((long)receive_Guild_Member_Exile.m_nUserIdx);
		if (memberEntity == null)
		{
			return;
		}
		GuildData.DeleteMember(memberEntity.userIdx);
		this.CreateEventUpdateGuildInfo(UI_GuildManager.UpdateGuildInfoType.Delete, memberEntity);
	}

	/// <summary>
	/// Writes the new grade from the answer into the cached member and raises a Change update; the
	/// promotion handler below does the same with its own packet type.
	/// </summary>
	private void EventMMOResultDemotion(EventManager.EventParam event_param_)
	{
		Receive_Guild_Dismiss receive_Guild_Dismiss = event_param_.param as Receive_Guild_Dismiss;
		if (receive_Guild_Dismiss == null)
		{
			return;
		}
		RES_GuildMemberEntity memberEntity = GuildData.GetMemberEntity((long)receive_Guild_Dismiss.m_GuildAuth.nUserIdx);
		if (memberEntity == null)
		{
			return;
		}
		memberEntity.memberGrade = (int)receive_Guild_Dismiss.m_GuildAuth.nMemberGrade;
		this.CreateEventUpdateGuildInfo(UI_GuildManager.UpdateGuildInfoType.Change, memberEntity);
	}

	private void EventMMOResultPromotion(EventManager.EventParam event_param_)
	{
		Receive_Guild_Entitle receive_Guild_Entitle = event_param_.param as Receive_Guild_Entitle;
		if (receive_Guild_Entitle == null)
		{
			return;
		}
		RES_GuildMemberEntity memberEntity = GuildData.GetMemberEntity((long)receive_Guild_Entitle.m_GuildAuth.nUserIdx);
		if (memberEntity == null)
		{
			return;
		}
		memberEntity.memberGrade = (int)receive_Guild_Entitle.m_GuildAuth.nMemberGrade;
		this.CreateEventUpdateGuildInfo(UI_GuildManager.UpdateGuildInfoType.Change, memberEntity);
	}

	/// <summary>
	/// Applies each grade change in the answer's list in order and raises a Change for each member;
	/// an unknown user index ends the handler, skipping the remaining entries, the button-change
	/// event and the re-fetch. After the loop, guild info is re-fetched and stored through
	/// guildInfoChange.
	/// </summary>
	private void EventMMOResultMandate(EventManager.EventParam event_param_)
	{
		Receive_Guild_Authority receive_Guild_Authority = event_param_.param as Receive_Guild_Authority;
		if (receive_Guild_Authority == null)
		{
			return;
		}
		long userIdx = GuildData.GetMyEntity().userIdx;
		RES_GuildMemberEntity rES_GuildMemberEntity = null;
		for (int i = 0; i < receive_Guild_Authority.m_listGuildAuth.Count; i++)
		{
			rES_GuildMemberEntity = GuildData.GetMemberEntity((long)receive_Guild_Authority.m_listGuildAuth[i].nUserIdx);
			if (rES_GuildMemberEntity == null)
			{
				return;
			}
			rES_GuildMemberEntity.memberGrade = (int)receive_Guild_Authority.m_listGuildAuth[i].nMemberGrade;
			this.CreateEventUpdateGuildInfo(UI_GuildManager.UpdateGuildInfoType.Change, rES_GuildMemberEntity);
		}
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)GuildEvent.GuildMemberListButtonChange, EventManager.eEventDisseminate.None);
		WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
		PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), new EventFunction(this.guildInfoChange), null);
	}

	/// <summary>
	/// Hard cast: the payload must be a Receive_Guild_Info, otherwise an InvalidCastException is
	/// thrown.
	/// </summary>
	private void guildInfoChange(object param)
	{
		Receive_Guild_Info netwrok_data_ = (Receive_Guild_Info)param;
		GuildData.SetData(netwrok_data_);
	}

	/// <summary>
	/// The guild from the last detail request does not exist: drop it from the bookmark list, reset
	/// the stored index, and re-request the list so the tab redraws.
	/// </summary>
	private void EventMMO_Guild_Not_Exist(EventManager.EventParam param_)
	{
		GuildData.RemoveEnjoyGuild(this.selected_enjoy_guild);
		this.selected_enjoy_guild = 0L;
		this.CreateEventSetEnjoySearchPanel();
	}

	/// <summary>
	/// Opens the MYGUILD help entry through CommonMethod.CallHelper.
	/// </summary>
	public void OnclickHelper()
	{
		CommonMethod.CallHelper(HelperType.MYGUILD);
	}
}
