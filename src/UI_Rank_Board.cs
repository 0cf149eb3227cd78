/*
 * Drives a ranking window with three levels: board tabs for character, guild, PVP and raid,
 * sub-tabs under each board, and a list of rank rows plus one slot for the local player. Open,
 * close and tab clicks arrive as events. A selection is merged into the shared selectDepth, the
 * matching sub-panel is shown and a list request goes out through WorldMap_PacketManager. The
 * matching PacketResult_ method turns the reply into RES_ entities, caches them and rebuilds the
 * rows. On open the window stays hidden until a character reply reaches RankBoard_OpenPopUP_After,
 * and both close paths wipe caches and selection through ClearData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Rank_Board : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake to whichever instance woke last; nothing in this class resets it.
	/// </summary>
	public static UI_Rank_Board instance;
	private UILabel lbl_title_top;
	private UILabel lbl_warning;
	private UIScrollView scrollView_Depth0;
	private UIGrid grid_Depth0;
	private UnityEngine.Transform tran_depth1_char;
	private UIScrollView SV_Depth1_Char;
	private UITable uitable_Depth1_Char;
	private UnityEngine.Transform tran_depth1_guild;
	private UIScrollView SV_Depth1_Guild;
	private UIGrid grid_Depth1_Guild;
	private UnityEngine.Transform tran_depth1_pvp;
	private UIScrollView SV_Depth1_PVP;
	private UIGrid grid_Depth1_PVP;
	private UnityEngine.Transform tran_depth1_raid;
	private UIScrollView SV_Depth1_Raid;
	private UIGrid grid_Depth1_Raid;
	private UnityEngine.Transform tran_player;
	private GameObject obj_player;
	private UnityEngine.Transform tran_depth3_char;
	private UIScrollView scrollView_Depth3_Char;
	private UIGrid grid_Depth3_Char;
	private UnityEngine.Transform tran_depth3_guild;
	private UIScrollView scrollView_Depth3_Guild;
	private UIGrid grid_Depth3_Guild;
	private UnityEngine.Transform tran_depth3_pvp;
	private UIScrollView scrollView_Depth3_PVP;
	private UIGrid grid_Depth3_PVP;
	private UnityEngine.Transform tran_depth3_raid;
	private UIScrollView scrollView_Depth3_Raid;
	private UIGrid grid_Depth3_Raid;
	private UnityEngine.Transform tran_help;
	private UILabel lbl_title_help;
	/// <summary>
	/// Holds LABEL_CONTENTS_MAX help labels, looked up and filled in Awake and again on every open.
	/// </summary>
	private UILabel[] lbl_title_help_contents;

	/// <summary>
	/// Mirrors visibility: only SetVisible writes it, true when showing and false when hiding.
	/// </summary>
	public bool IsRankBoard;

	/// <summary>
	/// Resource paths handed to the asset bundle manager. The depth-3 player prefab is instantiated
	/// once into tran_player; the other three are instantiated once per slot.
	/// </summary>
	private const string SLOT_DEPTH_0 = "Prefabs/OutGame/OutGameEtc/Rank_Depth0";
	private const string SLOT_DEPTH_1 = "Prefabs/OutGame/OutGameEtc/Rank_Depth1";
	private const string SLOT_DEPTH_3 = "Prefabs/OutGame/OutGameEtc/Rank_Slot";
	private const string SLOT_DEPTH_3_PLAYER = "Prefabs/OutGame/OutGameEtc/Rank_Slot_Player";

	/// <summary>
	/// Reusable buffers of row infos, one per board. Each Update_Depth3_ method clears and refills
	/// its own buffer before passing it to MakeUI_Depth3.
	/// </summary>
	private System.Collections.Generic.List<RankBoardInfo> _depth3_char;
	private System.Collections.Generic.List<RankBoardInfo> _depth3_guild;
	private System.Collections.Generic.List<RankBoardInfo> _depth3_pvp;
	private System.Collections.Generic.List<RankBoardInfo> _depth3_raid;

	/// <summary>
	/// Top lists cached per character type, keyed by the charType of each list's first entry. A
	/// list is added only when its key is missing, so within one open session the first list
	/// received for a type is the one kept. ClearData empties it.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_CharacterBattlePowerEntity>> dic_charBattlePowerList_Top100;
	/// <summary>
	/// The local player's own entry from the latest battle power reply; the player slot shows it
	/// only when its charType matches the type of the list being drawn.
	/// </summary>
	private RES_CharacterBattlePowerEntity charBattlePower;
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_CharacterBattlePowerEntity>> dic_charExperienceList_Top100;
	private RES_CharacterBattlePowerEntity charExperience;
	private RES_GuildLevelRankEntity myGuildLevelRankEntity;
	private System.Collections.Generic.List<RES_GuildLevelRankEntity> guildLevelRankList;
	private RES_GuildLevelRankEntity myGuildHonorRankEntity;
	private System.Collections.Generic.List<RES_GuildLevelRankEntity> guildHonorRankList;
	private RES_CombatRankEntity myPVPRankEntity;
	private System.Collections.Generic.List<RES_CombatRankEntity> PVPRankList;
	private RES_CombatRankEntity myFreeBattleRankEntity;
	private System.Collections.Generic.List<RES_CombatRankEntity> FreebattleRankList;
	/// <summary>
	/// Raid entries for the local player; each raid reply replaces this with a one-element list.
	/// </summary>
	private System.Collections.Generic.List<RES_RaidRankEntity> myRaidRankEntityList;
	/// <summary>
	/// Raid top lists keyed by group id, with the same first-list-wins rule as the character
	/// caches.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_RaidRankEntity>> dic_charRaidList;

	/// <summary>
	/// True from RankBoard_OpenPopUP_After until a close; RankBoard_ClosePopUP reads it to decide
	/// whether the SupportManager entry must also be closed.
	/// </summary>
	private bool IsOpen;
	private bool IsHelpOpen;
	/// <summary>
	/// While true, IsWaitResponseServer rejects new selections unless the selected info reports
	/// IsClick.
	/// </summary>
	private bool waitResponse_Receiver;
	/// <summary>
	/// Set when an open starts and cleared only by RankBoard_OpenPopUP_After. While it is true,
	/// every RequestPacket_ method except RequestPacket_Open returns without sending, so
	/// re-selections made during opening send no extra requests.
	/// </summary>
	private bool waitForOpen;
	/// <summary>
	/// Copy of the selection whose request is in flight; the After_ methods read it to highlight
	/// the matching sub-tab and then clear it.
	/// </summary>
	private RankBoardInfo _waitResponseParam;
	/// <summary>
	/// The single current selection shared by every step; incoming infos are merged into this
	/// object rather than replacing it.
	/// </summary>
	private RankBoardInfo selectDepth = new RankBoardInfo();
	/// <summary>
	/// Character name saved when a measure sub-tab clears the name; restored when total power or
	/// experience is chosen again while the name is NONE.
	/// </summary>
	private eRankDepth1_CharName eSelectDepth1_CharName_Old = eRankDepth1_CharName.NONE;
	/// <summary>
	/// Help label count: hierarchy objects Label1 to Label13, with text keys IDS_Rank_Help_Label_0
	/// to IDS_Rank_Help_Label_12.
	/// </summary>
	private int LABEL_CONTENTS_MAX = 13;

	/// <summary>
	/// Maps each info used to build a slot to that slot, so the refresh methods can re-apply labels
	/// using the info each slot was built from.
	/// </summary>
	private System.Collections.Generic.Dictionary<RankBoardInfo, UI_Rank_Depth0> depth0RankBoardInfos = new System.Collections.Generic.Dictionary<RankBoardInfo, UI_Rank_Depth0>();
	private System.Collections.Generic.Dictionary<RankBoardInfo, UI_Rank_Depth1> depth1RankBoardInfos = new System.Collections.Generic.Dictionary<RankBoardInfo, UI_Rank_Depth1>();

	/// <summary>
	/// Caches every widget by hierarchy path. Transform.Find returns null for a missing path, so
	/// any missing child makes the following GetComponent call throw at wake-up.
	/// </summary>
	private void Awake()
	{
		instance = this;
		this.lbl_title_top = base.transform.Find("Frame/TopBorder/lbl_text").GetComponent<UILabel>();
		this.lbl_warning = base.transform.Find("Frame/TopBorder/lbl_warning").GetComponent<UILabel>();
		this.scrollView_Depth0 = base.transform.Find("Frame/Depth_0").GetComponent<UIScrollView>();
		this.grid_Depth0 = base.transform.Find("Frame/Depth_0/Grid").GetComponent<UIGrid>();
		this.tran_help = base.transform.Find("Frame/Help").GetComponent<UnityEngine.Transform>();
		this.lbl_title_help = base.transform.Find("Frame/Help/lbl_text").GetComponent<UILabel>();
		this.lbl_title_help_contents = new UILabel[LABEL_CONTENTS_MAX];
		for (int i = 0; i < LABEL_CONTENTS_MAX; i++)
		{
			// The object index is one ahead of the text key index: for i = 0 the label is Label1
			// and the key is IDS_Rank_Help_Label_0.
			string path = string.Format("Frame/Help/Contents/Label{0}", i + 1);
			this.lbl_title_help_contents[i] = base.transform.Find(path).GetComponent<UILabel>();
			string key = string.Format("IDS_Rank_Help_Label_{0}", i);
			this.lbl_title_help_contents[i].text = CommonMethod.GetLocalText(key);
		}
		// obj_player is set to null here so that Build_Depth3_LocalPlayer, called from Start,
		// creates the player slot.
		this.tran_player = base.transform.Find("Frame/Depth_3/Tran_player").GetComponent<UnityEngine.Transform>();
		this.obj_player = null;
		this.tran_depth1_char = base.transform.Find("Frame/Depth_1/Depth_1_Char").GetComponent<UnityEngine.Transform>();
		this.SV_Depth1_Char = base.transform.Find("Frame/Depth_1/Depth_1_Char").GetComponent<UIScrollView>();
		this.uitable_Depth1_Char = base.transform.Find("Frame/Depth_1/Depth_1_Char/Table").GetComponent<UITable>();
		this.tran_depth1_guild = base.transform.Find("Frame/Depth_1/Depth_1_Guild").GetComponent<UnityEngine.Transform>();
		this.SV_Depth1_Guild = base.transform.Find("Frame/Depth_1/Depth_1_Guild").GetComponent<UIScrollView>();
		this.grid_Depth1_Guild = base.transform.Find("Frame/Depth_1/Depth_1_Guild/Grid").GetComponent<UIGrid>();
		this.tran_depth1_pvp = base.transform.Find("Frame/Depth_1/Depth_1_PVP").GetComponent<UnityEngine.Transform>();
		this.SV_Depth1_PVP = base.transform.Find("Frame/Depth_1/Depth_1_PVP").GetComponent<UIScrollView>();
		this.grid_Depth1_PVP = base.transform.Find("Frame/Depth_1/Depth_1_PVP/Grid").GetComponent<UIGrid>();
		this.tran_depth1_raid = base.transform.Find("Frame/Depth_1/Depth_1_Raid").GetComponent<UnityEngine.Transform>();
		this.SV_Depth1_Raid = base.transform.Find("Frame/Depth_1/Depth_1_Raid").GetComponent<UIScrollView>();
		this.grid_Depth1_Raid = base.transform.Find("Frame/Depth_1/Depth_1_Raid/Grid").GetComponent<UIGrid>();
		this.tran_depth3_char = base.transform.Find("Frame/Depth_3/Depth_3_Char").GetComponent<UnityEngine.Transform>();
		this.scrollView_Depth3_Char = base.transform.Find("Frame/Depth_3/Depth_3_Char").GetComponent<UIScrollView>();
		this.grid_Depth3_Char = base.transform.Find("Frame/Depth_3/Depth_3_Char/Grid").GetComponent<UIGrid>();
		this.tran_depth3_guild = base.transform.Find("Frame/Depth_3/Depth_3_Guild").GetComponent<UnityEngine.Transform>();
		this.scrollView_Depth3_Guild = base.transform.Find("Frame/Depth_3/Depth_3_Guild").GetComponent<UIScrollView>();
		this.grid_Depth3_Guild = base.transform.Find("Frame/Depth_3/Depth_3_Guild/Grid").GetComponent<UIGrid>();
		this.tran_depth3_pvp = base.transform.Find("Frame/Depth_3/Depth_3_PVP").GetComponent<UnityEngine.Transform>();
		this.scrollView_Depth3_PVP = base.transform.Find("Frame/Depth_3/Depth_3_PVP").GetComponent<UIScrollView>();
		this.grid_Depth3_PVP = base.transform.Find("Frame/Depth_3/Depth_3_PVP/Grid").GetComponent<UIGrid>();
		this.tran_depth3_raid = base.transform.Find("Frame/Depth_3/Depth_3_Raid").GetComponent<UnityEngine.Transform>();
		this.scrollView_Depth3_Raid = base.transform.Find("Frame/Depth_3/Depth_3_Raid").GetComponent<UIScrollView>();
		this.grid_Depth3_Raid = base.transform.Find("Frame/Depth_3/Depth_3_Raid/Grid").GetComponent<UIGrid>();
		// _waitResponseParam must exist before Start's ClearData calls Clear on it.
		this._waitResponseParam = new RankBoardInfo();
		this.tran_help.gameObject.SetActive(false);
	}

	/// <summary>
	/// Registers five TOOLTIP events on this object, routing open, close, board select, sub-tab
	/// select and character name select to their handlers. Each registration is keyed by the hash
	/// of typeof(UI_Common). Start is the only caller.
	/// </summary>
	private void CreateEventState()
	{
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.OpenRankBoard, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.RankBoard_OpenPopUP), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.CloseRankBoard, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.RankBoard_ClosePopUP), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.SelectRankBoard, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.Set_SelectDepth0), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.SelectRankBoard_Depth1, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.Set_SelectDepth1), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.SelectRankBoard_Depth1_CharName, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.Set_SelectDepth1_CharName), true);
	}

	/// <summary>
	/// Resets every cached list and local-player entry, the selection and the pending-request
	/// param, then releases event state under this class's type hash. The three dictionaries are
	/// cleared rather than set to null, so they must exist before the first call; that is why Start
	/// creates them first. Because both close paths run this, the next open finds empty caches and
	/// RequestPacket_Open sends a fresh request.
	/// </summary>
	private void ClearData()
	{
		this.dic_charBattlePowerList_Top100.Clear();
		this.charBattlePower = null;
		this.dic_charExperienceList_Top100.Clear();
		this.charExperience = null;
		this.myPVPRankEntity = null;
		this.PVPRankList = null;
		this.myFreeBattleRankEntity = null;
		this.FreebattleRankList = null;
		this.myGuildLevelRankEntity = null;
		this.guildLevelRankList = null;
		this.myGuildHonorRankEntity = null;
		this.guildHonorRankList = null;
		this.myRaidRankEntityList = null;
		this.dic_charRaidList.Clear();
		this.selectDepth.Clear();
		this._waitResponseParam.Clear();
		EventManager.instance.ReleaseEventState(typeof(UI_Rank_Board).GetHashCode());
	}

	/// <summary>
	/// Creates the caches, wipes state and registers events. It then selects character, total power
	/// and CHAR_10101001 by default, builds the three slot levels and applies the default
	/// selection. The Build_ calls must run before Set_SelectDepth0, because selection highlighting
	/// walks the slots they create.
	/// </summary>
	private void Start()
	{
		this.dic_charBattlePowerList_Top100 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_CharacterBattlePowerEntity>>();
		this.dic_charExperienceList_Top100 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_CharacterBattlePowerEntity>>();
		this.dic_charRaidList = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_RaidRankEntity>>();
		// ClearData runs before CreateEventState, so its event release happens before this
		// object's events are registered.
		this.ClearData();
		this._depth3_char = new System.Collections.Generic.List<RankBoardInfo>();
		this._depth3_guild = new System.Collections.Generic.List<RankBoardInfo>();
		this._depth3_pvp = new System.Collections.Generic.List<RankBoardInfo>();
		this._depth3_raid = new System.Collections.Generic.List<RankBoardInfo>();
		this.CreateEventState();
		this.selectDepth.SetRankBoardInfo(eRankBoard_Type.CHARACTER, CommonMethod.GetLocalText("IDS_Rank_Btn_Character"));
		// Default sub-tab for the first build; RankBoard_OpenPopUP replaces it on every open
		// according to the player's level.
		this.selectDepth.SetRankBoardInfo(eRankDepth1_Char.TOTALPOWER, eRankDepth1_CharName.CHAR_10101001, CommonMethod.GetLocalText("IDS_Rank_Btn_Character"));
		this.Build_Depth0();
		this.Build_Depth1();
		this.Build_Depth3();
		// selectDepth is initialised at its declaration and never assigned null in this class, so
		// this branch always runs.
		if (this.selectDepth != null)
		{
			EventManager.EventParam eventParam = new EventManager.EventParam();
			eventParam.param = this.selectDepth;
			this.Set_SelectDepth0(eventParam);
		}
		if(this.lbl_title_top != null)
		{
			this.lbl_title_top.text = CommonMethod.GetLocalText("IDS_System_Menu_Rank");
		}
		if (this.lbl_warning != null)
		{
			this.lbl_warning.text = CommonMethod.GetLocalText("IDS_Rank_Renewal");
		}
		if (this.lbl_title_help != null)
		{
			this.lbl_title_help.text = CommonMethod.GetLocalText("IDS_Rank_Btn_Help");
		}
	}

	/// <summary>
	/// Showing the board pauses the chat UI. Hiding it restarts chat with the active scene name and
	/// drops the wait-for-server flag, so a hidden board leaves no pending block on later clicks.
	/// The GameObject is toggled last.
	/// </summary>
	private void SetVisible(bool _visible)
	{
		if (_visible)
		{
			if (UI_Chatting.instance != null)
			{
				UI_Chatting.instance.StopChat_UI();
			}
			this.IsRankBoard = true;
		}
		else
		{
			if (UI_Chatting.instance != null)
			{
				UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
			}
			this.IsRankBoard = false;
			this.SetWaitResponseServer(false);
		}
		base.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// Handler for the open event. A null payload only deactivates the object. Any other payload
	/// must be a bool, and only true does any work. It resets the board to character, refreshes
	/// texts and sub-tab states, sets waitForOpen and sends the first request. The window becomes
	/// visible only when that reply's handler calls RankBoard_OpenPopUP_After.
	/// </summary>
	public void RankBoard_OpenPopUP(EventManager.EventParam param_)
	{
		if (param_.param == null)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			bool isOpen = (bool)param_.param;
			if (isOpen)
			{
				// Only the board type and title are set here; the next step picks the sub-type
				// from the player's level.
				this.selectDepth.SetRankBoardInfo(eRankBoard_Type.CHARACTER, CommonMethod.GetLocalText("IDS_Rank_Btn_Character"));
				// Chooses the sub-tab by level. Total power is picked when the row returned by
				// GetData(5) exists and its first parameter is at most the player's level;
				// otherwise experience is picked. With a first parameter of 30, a level 30 player
				// gets total power and a level 29 player gets experience; a missing row also gives
				// experience.
				TableDataSystemClientCommand data = TableManager.instance.tableDataSystemClientCommand.GetData(5);
				if (data != null && data.listParams[0] <= NetworkData.UserInfo.instance.GetLevel())
				{
					this.selectDepth.SetRankBoardInfo(eRankDepth1_Char.TOTALPOWER, eRankDepth1_CharName.CHAR_10101001, CommonMethod.GetLocalText("IDS_Rank_Btn_Character"));
				}
				else
				{
					this.selectDepth.SetRankBoardInfo(eRankDepth1_Char.EXPERIENCE, eRankDepth1_CharName.CHAR_10101001, CommonMethod.GetLocalText("IDS_Rank_Btn_Character"));
				}
				// Looks up the help labels again and re-reads their localised text on every open,
				// using the same index mapping as Awake.
				for (int i = 0; i < this.LABEL_CONTENTS_MAX; i++)
				{
					string path = string.Format("Frame/Help/Contents/Label{0}", i + 1);
					this.lbl_title_help_contents[i] = base.transform.Find(path).GetComponent<UILabel>();
					string key = string.Format("IDS_Rank_Help_Label_{0}", i);
					this.lbl_title_help_contents[i].text = CommonMethod.GetLocalText(key);
				}
				if (this.lbl_title_top != null)
				{
					this.lbl_title_top.text = CommonMethod.GetLocalText("IDS_System_Menu_Rank");
				}
				if (this.lbl_warning != null)
				{
					this.lbl_warning.text = CommonMethod.GetLocalText("IDS_Rank_Renewal");
				}
				if (this.lbl_title_help != null)
				{
					this.lbl_title_help.text = CommonMethod.GetLocalText("IDS_Rank_Btn_Help");
				}
				// Labels and lock states of all tab slots are recomputed on every open from the
				// infos the slots were built with.
				this.RefreshDepth0Label();
				this.RefreshDepth1();
				// waitForOpen must be set before Modify_CharacterDepth1. That method may re-select
				// through Set_SelectDepth1, and with the flag set those selections change state
				// but send no packets. RequestPacket_Open does not check the flag, so at most one
				// request leaves, for the board chosen above.
				this.waitForOpen = true;
				this.Modify_CharacterDepth1();
				this.RequestPacket_Open();
			}
		}
	}

	/// <summary>
	/// Finishes an open once a character list arrives. It does nothing unless waitForOpen is set,
	/// so later character replies in the same session only refresh rows. It shows the window,
	/// re-applies the selection to highlight tabs and puts the player's class on the board tabs. It
	/// then clears waitForOpen and registers with SupportManager, with MainCloseEvent as the close
	/// callback. waitForOpen is cleared last so that the re-selection sends no requests.
	/// </summary>
	private void RankBoard_OpenPopUP_After()
	{
		if (this.waitForOpen)
		{
			this.SetVisible(this.waitForOpen);
			if (this.selectDepth != null)
			{
				EventManager.EventParam eventParam = new EventManager.EventParam();
				eventParam.param = this.selectDepth;
				this.Set_SelectDepth0(eventParam);
			}
			this.Modify_CharacterDepth0();
			this.IsOpen = true;
			this.waitForOpen = false;
			SupportManager.instance.OpenUI(UI_STATE.RANK, new EventDelegate(new EventDelegate.Callback(this.MainCloseEvent)));
		}
	}

	/// <summary>
	/// Handler for the close event. A null payload only deactivates the object. A false payload
	/// hides the board, wipes its data and, only if the open had completed, closes the
	/// SupportManager entry and clears IsOpen. A true payload is ignored.
	/// </summary>
	public void RankBoard_ClosePopUP(EventManager.EventParam param_)
	{
		if (param_.param == null)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			bool isOpen = (bool)param_.param;
			if (!isOpen)
			{
				this.SetVisible(false);
				this.ClearData();
				if (this.IsOpen)
				{
					SupportManager.instance.CloseUI(1);
					this.IsOpen = false;
				}
			}
		}
	}

	/// <summary>
	/// Close callback given to SupportManager in RankBoard_OpenPopUP_After. IsOpen is cleared
	/// first, so a later RankBoard_ClosePopUP does not call CloseUI a second time; the board is
	/// then hidden and its data wiped.
	/// </summary>
	private void MainCloseEvent()
	{
		this.IsOpen = false;
		this.SetVisible(false);
		this.ClearData();
	}

	/// <summary>
	/// Walks the map filled by MakeUI_Depth0 and re-applies each board tab's label from the info it
	/// was built with.
	/// </summary>
	private void RefreshDepth0Label()
	{
		System.Collections.Generic.Dictionary<RankBoardInfo, UI_Rank_Depth0>.Enumerator enumerator = this.depth0RankBoardInfos.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<RankBoardInfo, UI_Rank_Depth0> keyValuePair = enumerator.Current;
			RankBoardInfo key = keyValuePair.Key;
			UI_Rank_Depth0 value = keyValuePair.Value;
			value.RefreshLabel(key);
		}
	}

	/// <summary>
	/// Builds the four board tabs in display order. Each info carries its own board's default
	/// sub-type and NONE for the other boards' sub-types. The title key is the first text argument
	/// and the second is empty. It clears the slot map but not existing grid children, and in this
	/// class only Start calls it.
	/// </summary>
	private void Build_Depth0()
	{
		this.depth0RankBoardInfos.Clear();
		System.Collections.Generic.List<RankBoardInfo> list = new System.Collections.Generic.List<RankBoardInfo>();
		list.Add(new RankBoardInfo(eRankBoard_Type.CHARACTER, eRankDepth1_Char.TOTALPOWER, eRankDepth1_CharName.CHAR_10101001, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, "IDS_Rank_Btn_Character", string.Empty));
		list.Add(new RankBoardInfo(eRankBoard_Type.GUILD, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.LEVEL, eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, "IDS_Rank_Btn_Guild", string.Empty));
		list.Add(new RankBoardInfo(eRankBoard_Type.PVP, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.MUTU, eRankDepth1_Raid.NONE, "IDS_Rank_Btn_Pvp", string.Empty));
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_1, "IDS_Rank_Btn_Raid", string.Empty));
		this.MakeUI_Depth0(list, 0);
	}

	/// <summary>
	/// Creates one tab slot per non-null info under grid_Depth0, initialises it with the given
	/// selected index and records it in depth0RankBoardInfos. A slot is skipped silently when its
	/// prefab fails to load or the child cannot be added. Reposition and ResetPosition run right
	/// after the loop, so the layout is done in this frame.
	/// </summary>
	private void MakeUI_Depth0(System.Collections.Generic.List<RankBoardInfo> _depth0, int _selectDepth0)
	{
		if (_depth0.Count == 0)
		{
			return;
		}
		System.Collections.Generic.List<RankBoardInfo>.Enumerator enumerator = _depth0.GetEnumerator();
		while (enumerator.MoveNext())
		{
			RankBoardInfo current = enumerator.Current;
			if (current != null)
			{
				// The prefab is requested from the asset bundle manager again for every entry, not
				// once per call.
				GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load(SLOT_DEPTH_0, true, false) as GameObject;
				if (slotPrefab != null)
				{
					GameObject slot = NGUITools.AddChild(this.grid_Depth0.gameObject, slotPrefab);
					if (slot != null)
					{
						UI_Rank_Depth0 depth0Slot = slot.GetComponent<UI_Rank_Depth0>();
						depth0Slot.initUI(current, _selectDepth0);
						this.depth0RankBoardInfos[current] = depth0Slot;
					}
				}
			}
		}
		this.grid_Depth0.Reposition();
		this.scrollView_Depth0.ResetPosition();
	}

	/// <summary>
	/// Clears the sub-tab map once; each builder then adds its sub-tabs, so the map ends up holding
	/// the sub-tabs of all four boards.
	/// </summary>
	private void Build_Depth1()
	{
		this.depth1RankBoardInfos.Clear();
		this.Build_Depth1_Character();
		this.Build_Depth1_Guild();
		this.Build_Depth1_PVP();
		this.Build_Depth1_Raid();
	}

	/// <summary>
	/// Character sub-tabs sit in a UITable, so this uses the UITable overload of MakeUI_Depth1.
	/// Only the total power entry carries a character name; the experience entry starts with NONE.
	/// </summary>
	private void Build_Depth1_Character()
	{
		System.Collections.Generic.List<RankBoardInfo> list = new System.Collections.Generic.List<RankBoardInfo>();
		list.Add(new RankBoardInfo(eRankBoard_Type.CHARACTER, eRankDepth1_Char.TOTALPOWER, eRankDepth1_CharName.CHAR_10101001, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, "IDS_Status_Power"));
		list.Add(new RankBoardInfo(eRankBoard_Type.CHARACTER, eRankDepth1_Char.EXPERIENCE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, "IDS_Rank_Btn_Character_Experience"));
		this.MakeUI_Depth1(list, this.SV_Depth1_Char, this.uitable_Depth1_Char, 0);
	}

	private void Build_Depth1_Guild()
	{
		System.Collections.Generic.List<RankBoardInfo> list = new System.Collections.Generic.List<RankBoardInfo>();
		list.Add(new RankBoardInfo(eRankBoard_Type.GUILD, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.LEVEL, eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, "IDS_Rank_Btn_Guild_Level"));
		list.Add(new RankBoardInfo(eRankBoard_Type.GUILD, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.GUILDWAR, eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, "IDS_System_Menu_War"));
		this.MakeUI_Depth1(list, this.SV_Depth1_Guild, this.grid_Depth1_Guild, 0);
	}

	private void Build_Depth1_PVP()
	{
		System.Collections.Generic.List<RankBoardInfo> list = new System.Collections.Generic.List<RankBoardInfo>();
		list.Add(new RankBoardInfo(eRankBoard_Type.PVP, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.MUTU, eRankDepth1_Raid.NONE, string.Empty, "IDS_Rank_Btn_Pvp_MutuWar"));
		list.Add(new RankBoardInfo(eRankBoard_Type.PVP, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.FREEBATTLE, eRankDepth1_Raid.NONE, string.Empty, "IDS_GreatBattle_Title"));
		this.MakeUI_Depth1(list, this.SV_Depth1_PVP, this.grid_Depth1_PVP, 0);
	}

	/// <summary>
	/// Six raid sub-tabs, Raid_1 to Raid_6 in that order, all under grid_Depth1_Raid.
	/// </summary>
	private void Build_Depth1_Raid()
	{
		System.Collections.Generic.List<RankBoardInfo> list = new System.Collections.Generic.List<RankBoardInfo>();
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_1, string.Empty, "IDS_Rank_Btn_Raid_Dungeon1"));
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_2, string.Empty, "IDS_Rank_Btn_Raid_Dungeon2"));
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_3, string.Empty, "IDS_Rank_Btn_Raid_Dungeon3"));
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_4, string.Empty, "IDS_Rank_Btn_Raid_Dungeon4"));
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_5, string.Empty, "IDS_Rank_Btn_Raid_Dungeon5"));
		list.Add(new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE, eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_6, string.Empty, "IDS_Rank_Btn_Raid_Dungeon6"));
		this.MakeUI_Depth1(list, this.SV_Depth1_Raid, this.grid_Depth1_Raid, 0);
	}

	/// <summary>
	/// Re-applies the label and lock state of every sub-tab slot from the info it was built with;
	/// RankBoard_OpenPopUP runs this on every open.
	/// </summary>
	private void RefreshDepth1()
	{
		System.Collections.Generic.Dictionary<RankBoardInfo, UI_Rank_Depth1>.Enumerator enumerator = this.depth1RankBoardInfos.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<RankBoardInfo, UI_Rank_Depth1> keyValuePair = enumerator.Current;
			RankBoardInfo key = keyValuePair.Key;
			UI_Rank_Depth1 value = keyValuePair.Value;
			value.RefreshLabel(key);
			value.RefreshLockUI();
		}
	}

	/// <summary>
	/// UITable variant of the sub-tab builder, otherwise the same as the UIGrid one. It does
	/// nothing for an empty list or a missing parent. repositionNow defers layout to NGUI's next
	/// update, unlike the immediate Reposition used for board tabs.
	/// </summary>
	private void MakeUI_Depth1(System.Collections.Generic.List<RankBoardInfo> _depth0, UIScrollView _parentScrollView, UITable _ParentComponent, int _selectDepth1)
	{
		if (_depth0.Count == 0 || _ParentComponent == null || _parentScrollView == null)
		{
			return;
		}
		System.Collections.Generic.List<RankBoardInfo>.Enumerator enumerator = _depth0.GetEnumerator();
		while (enumerator.MoveNext())
		{
			RankBoardInfo current = enumerator.Current;
			if (current != null)
			{
				GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load(SLOT_DEPTH_1, true, false) as GameObject;
				if (slotPrefab != null)
				{
					GameObject slot = NGUITools.AddChild(_ParentComponent.gameObject, slotPrefab);
					if (slot != null)
					{
						UI_Rank_Depth1 depth1Slot = slot.GetComponent<UI_Rank_Depth1>();
						depth1Slot.initUI(current, _selectDepth1);
						this.depth1RankBoardInfos[current] = depth1Slot;
					}
				}
			}
		}
		_ParentComponent.repositionNow = true;
		_parentScrollView.ResetPosition();
	}

	/// <summary>
	/// UIGrid variant used for guild, PVP and raid sub-tabs. Besides its own parent it flags the
	/// character UITable for repositioning, so the character table is laid out again whenever
	/// another sub-tab group is built.
	/// </summary>
	private void MakeUI_Depth1(System.Collections.Generic.List<RankBoardInfo> _depth0, UIScrollView _parentScrollView, UIGrid _ParentComponent, int _selectDepth1)
	{
		if (_depth0.Count == 0 || _ParentComponent == null || _parentScrollView == null)
		{
			return;
		}
		System.Collections.Generic.List<RankBoardInfo>.Enumerator enumerator = _depth0.GetEnumerator();
		while (enumerator.MoveNext())
		{
			RankBoardInfo current = enumerator.Current;
			if (current != null)
			{
				GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load(SLOT_DEPTH_1, true, false) as GameObject;
				if (slotPrefab != null)
				{
					GameObject slot = NGUITools.AddChild(_ParentComponent.gameObject, slotPrefab);
					if (slot != null)
					{
						UI_Rank_Depth1 depth1Slot = slot.GetComponent<UI_Rank_Depth1>();
						depth1Slot.initUI(current, _selectDepth1);
						this.depth1RankBoardInfos[current] = depth1Slot;
					}
				}
			}
		}
		if (this.uitable_Depth1_Char != null)
		{
			this.uitable_Depth1_Char.repositionNow = true;
		}
		_ParentComponent.repositionNow = true;
		_parentScrollView.ResetPosition();
	}

	private void Build_Depth3()
	{
		this.Build_Depth3_LocalPlayer();
	}

	/// <summary>
	/// Creates the local player's slot under tran_player only when none exists, initialised with
	/// the current selection; later changes reach it through Update_Depth3_LocalPlayer. If the
	/// prefab fails to load, obj_player stays null and every later player update returns early.
	/// </summary>
	private void Build_Depth3_LocalPlayer()
	{
		if (this.obj_player == null)
		{
			GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load(SLOT_DEPTH_3_PLAYER, true, false) as GameObject;
			if (slotPrefab != null)
			{
				this.obj_player = NGUITools.AddChild(this.tran_player.gameObject, slotPrefab);
				if (this.obj_player != null)
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().initUI(this.selectDepth);
				}
			}
		}
	}

	/// <summary>
	/// Puts the local player's character name, or NONE when it cannot be read, on every board tab.
	/// </summary>
	private void Modify_CharacterDepth0()
	{
		eRankDepth1_CharName type = this.GetCharNameType();
		this.Update_Depth0_CharacterID(type);
	}

	/// <summary>
	/// Aligns selectDepth's character name with the current character sub-tab, and only on the
	/// character board. Total power forces CHAR_TOTAL; experience takes the local player's class
	/// from GetCharNameType. Set_SelectDepth1 re-selects only when the name actually changes. The
	/// only caller runs this while waitForOpen is set, so that re-selection sends no packet.
	/// </summary>
	private void Modify_CharacterDepth1()
	{
		eRankDepth1_CharName eRankDepth1_CharName = eRankDepth1_CharName.NONE;
		eRankBoard_Type eRankBoard_Type = this.selectDepth._eRankBoard_Type;
		if (eRankBoard_Type != eRankBoard_Type.CHARACTER)
		{
		}
		else
		{
			EventManager.EventParam eventParam = new EventManager.EventParam();
			eRankDepth1_Char eRankDepth1_Char = this.selectDepth._eRankDepth1_Char;
			if (eRankDepth1_Char != eRankDepth1_Char.TOTALPOWER)
			{
				if (eRankDepth1_Char == eRankDepth1_Char.EXPERIENCE)
				{
					eRankDepth1_CharName = this.GetCharNameType();
					if (this.selectDepth._eSelectDepth1_CharName != eRankDepth1_CharName)
					{
						this.selectDepth._eSelectDepth1_CharName = eRankDepth1_CharName;
						eventParam.param = this.selectDepth;
						this.Set_SelectDepth1(eventParam);
					}
				}
			}
			else
			{
				eRankDepth1_CharName = eRankDepth1_CharName.CHAR_TOTAL;
				if (this.selectDepth._eSelectDepth1_CharName != eRankDepth1_CharName)
				{
					this.selectDepth._eSelectDepth1_CharName = eRankDepth1_CharName;
					eventParam.param = this.selectDepth;
					this.Set_SelectDepth1(eventParam);
				}
			}
		}
	}

	/// <summary>
	/// Fills the player slot with the local player's entry for the list being shown, or with null
	/// for an empty state. Character lists require the cached entry's charType to equal
	/// _selectCharType. Guild level needs a positive guildIdx, and MUTU and free battle need a
	/// positive rankNum. Guild war needs only the entry to exist, and raid looks the entry up by
	/// group id.
	/// </summary>
	private void Update_Depth3_LocalPlayer(eRankDepth1_Char _selectedType = eRankDepth1_Char.NONE, int _selectCharType = 0)
	{
		if (this.obj_player == null)
		{
			return;
		}

		switch (selectDepth._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER:
			switch (selectDepth._eRankDepth1_Char)
			{
			case eRankDepth1_Char.TOTALPOWER:
				
				// If charBattlePower.charType is 10102001 but the list was drawn for 10103001, the
				// slot is shown empty.
				if (this.charBattlePower != null && this.charBattlePower.charType == _selectCharType)
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, charBattlePower);
				}
				else
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
				}
				break;
			case eRankDepth1_Char.EXPERIENCE:
				
				if (this.charExperience != null && this.charExperience.charType == _selectCharType)
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, this.charExperience);
				}
				else
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
				}
				break;
			}
			break;
		case eRankBoard_Type.GUILD:
			switch (this.selectDepth._eRankDepth1_Guild)
			{
			case eRankDepth1_Guild.LEVEL:
				if (this.myGuildLevelRankEntity != null)
				{
					if (this.myGuildLevelRankEntity.guildIdx > 0L)
					{
						this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, this.myGuildLevelRankEntity);
					}
					else
					{
						this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
					}
				}
				else
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
				}
				break;
			case eRankDepth1_Guild.GUILDWAR:
				if (this.myGuildHonorRankEntity != null)
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, this.myGuildHonorRankEntity);
				}
				else
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
				}
				break;
			}
			break;
		case eRankBoard_Type.PVP:
			switch (this.selectDepth._eRankDepth1_PVP)
			{
			case eRankDepth1_PVP.MUTU:
				if (this.myPVPRankEntity != null)
				{
					if (this.myPVPRankEntity.rankNum > 0L)
					{
						this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, this.myPVPRankEntity);
					}
					else
					{
						this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
					}
				}
				else
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
				}
				break;
			case eRankDepth1_PVP.FREEBATTLE:
				if (this.myFreeBattleRankEntity != null)
				{
					if (this.myFreeBattleRankEntity.rankNum > 0L)
					{
						this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, this.myFreeBattleRankEntity);
					}
					else
					{
						this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
					}
				}
				else
				{
					this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
				}
				break;
			}
			break;
		case eRankBoard_Type.RAID:
			// The list holds the single entry from the latest raid reply. GetMyRaidRankEntity may
			// still return null, and updateUI then receives that null.
			if (this.myRaidRankEntityList != null && this.myRaidRankEntityList.Count > 0)
			{
				RES_RaidRankEntity myRaidRankEntity = this.GetMyRaidRankEntity(_selectCharType);
				this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, myRaidRankEntity);
			}
			else
			{
				this.obj_player.GetComponent<UI_Rank_SlotPlayer>().updateUI(this.selectDepth, null);
			}
			break;
		}
	}

	/// <summary>
	/// Returns the first saved entry with the given group id and a non-zero rank, or null when the
	/// list is missing or nothing matches; a rank of 0 counts as unranked.
	/// </summary>
	private RES_RaidRankEntity GetMyRaidRankEntity(int _selectCharType = 0)
	{
		if (this.myRaidRankEntityList == null)
		{
			return null;
		}
		return this.myRaidRankEntityList.Find((RES_RaidRankEntity item) => item.groupId == _selectCharType && item.rankNum != 0L);
	}

	/// <summary>
	/// Destroys grid children from index _indexLast onward and keeps the first _indexLast. Each
	/// pass destroys the child at that index so that the following children move down into it. The
	/// loop stops when childCount reaches _indexLast, where the grid has no child at that index.
	/// With _indexLast 0 every child is removed and the while condition ends the loop. A null grid
	/// is ignored.
	/// </summary>
	private void GridClear(UIGrid _refGrid, int _indexLast = 0)
	{
		if (_refGrid != null)
		{
			UnityEngine.Transform transform = _refGrid.transform;
			while (transform.childCount > 0)
			{
				if (transform.childCount == _indexLast && _refGrid.GetChild(_indexLast) == null)
				{
					break;
				}
				NGUITools.Destroy(transform.GetChild(_indexLast).gameObject);
			}
		}
	}

	/// <summary>
	/// Turns a character top list into row infos and redraws the character list. Each row keeps the
	/// selected sub-type and gets the character name matching its entity's charType. Entities whose
	/// charType is none of the four E_CHARACTER cases get no row. The player slot is updated before
	/// the rows are drawn.
	/// </summary>
	private void Update_Depth3_Character(System.Collections.Generic.List<RES_CharacterBattlePowerEntity> _topCharacterList, int CurrentCharacterType = 0)
	{
		if (this.tran_depth3_char == null)
		{
			return;
		}

		int characterType = 0;

		this._depth3_char.Clear();
		for (int i = 0; i < _topCharacterList.Count; i++)
		{
			RES_CharacterBattlePowerEntity entity = _topCharacterList[i];
			if (entity == null)
			{
				continue;
			}

			// characterType ends as the value for the last non-null entity: CurrentCharacterType
			// when it is non-zero, else that entity's charType. An empty or all-null list leaves
			// 0, so the player slot is then matched against type 0.
			// PacketResult_RankBattleCharacter passes 0, so a list of 10103001 rows yields
			// 10103001.
			characterType = CurrentCharacterType == 0 ? entity.charType : CurrentCharacterType;

			switch ((E_CHARACTER)entity.charType)
			{
			case E_CHARACTER.LONG_SWARD:
				
				RankBoardInfo rankBoardInfo = new RankBoardInfo(eRankBoard_Type.CHARACTER,this.selectDepth._eRankDepth1_Char, eRankDepth1_CharName.CHAR_10101001, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
				rankBoardInfo.SetNetwork_RankEntity(_topCharacterList[i]);
				this._depth3_char.Add(rankBoardInfo);
				break;
			case E_CHARACTER.Macho:
				RankBoardInfo rankBoardInfo2 = new RankBoardInfo(eRankBoard_Type.CHARACTER, this.selectDepth._eRankDepth1_Char, eRankDepth1_CharName.CHAR_10102001, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
				rankBoardInfo2.SetNetwork_RankEntity(_topCharacterList[i]);
				this._depth3_char.Add(rankBoardInfo2);
				break;
			case E_CHARACTER.BOW:
				RankBoardInfo rankBoardInfo3 = new RankBoardInfo(eRankBoard_Type.CHARACTER, this.selectDepth._eRankDepth1_Char, eRankDepth1_CharName.CHAR_10103001, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
				rankBoardInfo3.SetNetwork_RankEntity(_topCharacterList[i]);
				this._depth3_char.Add(rankBoardInfo3);
				break;
			case E_CHARACTER.SORCERER:
				RankBoardInfo rankBoardInfo4 = new RankBoardInfo(eRankBoard_Type.CHARACTER, this.selectDepth._eRankDepth1_Char, eRankDepth1_CharName.CHAR_10104001, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
				rankBoardInfo4.SetNetwork_RankEntity(_topCharacterList[i]);
				this._depth3_char.Add(rankBoardInfo4);
				break;
			}
		}

		this.Update_Depth3_LocalPlayer(this.selectDepth._eRankDepth1_Char, characterType );
		this.MakeUI_Depth3(this._depth3_char, this.scrollView_Depth3_Char, this.grid_Depth3_Char);
	}

	/// <summary>
	/// Builds guild rows from the level list or the war list, depending on the selected guild
	/// sub-type. A null list or any other sub-type gives no rows, and MakeUI_Depth3 then empties
	/// the grid.
	/// </summary>
	private void Update_Depth3_Guild()
	{
		if (this.tran_depth3_guild == null)
		{
			return;
		}
		this._depth3_guild.Clear();
		switch (this.selectDepth._eRankDepth1_Guild)
		{
		case eRankDepth1_Guild.LEVEL:
			if (this.guildLevelRankList != null)
			{
				for (int i = 0; i < this.guildLevelRankList.Count; i++)
				{
					RES_GuildLevelRankEntity entity = this.guildLevelRankList[i];
					if (entity == null)
					{
						continue;
					}
					RankBoardInfo rankBoardInfo = new RankBoardInfo(eRankBoard_Type.GUILD, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.LEVEL,eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
					rankBoardInfo.SetNetwork_RankEntity(this.guildLevelRankList[i]);
					this._depth3_guild.Add(rankBoardInfo);
				}
			}
			break;
		case eRankDepth1_Guild.GUILDWAR:
			if (this.guildHonorRankList != null)
			{
				for (int i = 0; i < this.guildHonorRankList.Count; i++)
				{
					RES_GuildLevelRankEntity entity = this.guildHonorRankList[i];
					if (entity == null)
					{
						continue;
					}
					RankBoardInfo rankBoardInfo2 = new RankBoardInfo(eRankBoard_Type.GUILD, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.GUILDWAR,eRankDepth1_PVP.NONE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
					rankBoardInfo2.SetNetwork_RankEntity(this.guildHonorRankList[i]);
					this._depth3_guild.Add(rankBoardInfo2);
				}
			}
			break;
		}
		this.Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, 0);
		this.MakeUI_Depth3(this._depth3_guild, this.scrollView_Depth3_Guild, this.grid_Depth3_Guild);
	}

	/// <summary>
	/// Same pattern for PVP: rows come from the combat list for MUTU or the free battle list for
	/// FREEBATTLE, each tagged with that sub-type.
	/// </summary>
	private void Update_Depth3_PVP()
	{
		if (this.tran_depth3_pvp == null)
		{
			return;
		}
		this._depth3_pvp.Clear();
		switch (this.selectDepth._eRankDepth1_PVP)
		{
		case eRankDepth1_PVP.MUTU:
			if (this.PVPRankList != null)
			{
				for (int i = 0; i < this.PVPRankList.Count; i++)
				{
					RES_CombatRankEntity entity = this.PVPRankList[i];
					if (entity == null)
					{
						continue;
					}
					RankBoardInfo rankBoardInfo = new RankBoardInfo(eRankBoard_Type.PVP, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.MUTU, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
					rankBoardInfo.SetNetwork_RankEntity(this.PVPRankList[i]);
					this._depth3_pvp.Add(rankBoardInfo);
				}
			}
			break;
		case eRankDepth1_PVP.FREEBATTLE:
			if (this.FreebattleRankList != null)
			{
				for (int i = 0; i < this.FreebattleRankList.Count; i++)
				{
					RES_CombatRankEntity entity = this.FreebattleRankList[i];
					if (entity == null)
					{
						continue;
					}
					RankBoardInfo rankBoardInfo2 = new RankBoardInfo(eRankBoard_Type.PVP, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.FREEBATTLE, eRankDepth1_Raid.NONE, string.Empty, string.Empty);
					rankBoardInfo2.SetNetwork_RankEntity(this.FreebattleRankList[i]);
					this._depth3_pvp.Add(rankBoardInfo2);
				}
			}
			break;
		}
		this.Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, 0);
		this.MakeUI_Depth3(this._depth3_pvp, this.scrollView_Depth3_PVP, this.grid_Depth3_PVP);
	}

	/// <summary>
	/// Builds raid rows from a cached top list, which is null when nothing is cached for the group;
	/// a null list gives no rows. raidId ends as the group id of the last non-null entry and
	/// selects the player's entry; with no entries it stays 0.
	/// </summary>
	private void Update_Depth3_Raid(System.Collections.Generic.List<RES_RaidRankEntity> _topCharacterRaidList)
	{
		if (this.tran_depth3_raid == null)
		{
			return;
		}

		int raidId = 0;
		
		this._depth3_raid.Clear();
		if (_topCharacterRaidList != null)
		{
			for (int i = 0; i < _topCharacterRaidList.Count; i++)
			{
				RES_RaidRankEntity entity = _topCharacterRaidList[i];
				if (entity == null)
				{
					continue;
				}

				raidId = entity.groupId;

				// The group id is cast straight to eRankDepth1_Raid, so a row is made only when
				// the id's numeric value equals one of Raid_1 to Raid_8; other ids are skipped.
				switch ((eRankDepth1_Raid)entity.groupId)
				{
				case eRankDepth1_Raid.Raid_1:
					RankBoardInfo rankBoardInfo = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_1, string.Empty, string.Empty);
					rankBoardInfo.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo);
					break;
				case eRankDepth1_Raid.Raid_2:
					RankBoardInfo rankBoardInfo2 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_2, string.Empty, string.Empty);
					rankBoardInfo2.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo2);
					break;
				case eRankDepth1_Raid.Raid_3:
					RankBoardInfo rankBoardInfo3 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_3, string.Empty, string.Empty);
					rankBoardInfo3.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo3);
					break;
				case eRankDepth1_Raid.Raid_4:
					RankBoardInfo rankBoardInfo4 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_4, string.Empty, string.Empty);
					rankBoardInfo4.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo4);
					break;
				case eRankDepth1_Raid.Raid_5:
					RankBoardInfo rankBoardInfo5 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_5, string.Empty, string.Empty);
					rankBoardInfo5.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo5);
					break;
				case eRankDepth1_Raid.Raid_6:
					RankBoardInfo rankBoardInfo6 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_6, string.Empty, string.Empty);
					rankBoardInfo6.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo6);
					break;
				case eRankDepth1_Raid.Raid_7:
					RankBoardInfo rankBoardInfo7 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_7, string.Empty, string.Empty);
					rankBoardInfo7.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo7);
					break;
				case eRankDepth1_Raid.Raid_8:
					RankBoardInfo rankBoardInfo8 = new RankBoardInfo(eRankBoard_Type.RAID, eRankDepth1_Char.NONE, eRankDepth1_CharName.NONE, eRankDepth1_Guild.NONE,eRankDepth1_PVP.NONE, eRankDepth1_Raid.Raid_8, string.Empty, string.Empty);
					rankBoardInfo8.SetNetwork_RankEntity(_topCharacterRaidList[i]);
					this._depth3_raid.Add(rankBoardInfo8);
					break;
				}
			}
		}
		Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, raidId);
		this.MakeUI_Depth3(this._depth3_raid, this.scrollView_Depth3_Raid, this.grid_Depth3_Raid);
	}

	/// <summary>
	/// Syncs a row grid with a list of infos while reusing existing slots. The slot at each placed
	/// index is refreshed with updateUI. A new slot is instantiated and initialised only when the
	/// grid has fewer children than that. A missing scroll view or grid returns at once and leaves
	/// the grid unchanged.
	/// </summary>
	private void MakeUI_Depth3(System.Collections.Generic.List<RankBoardInfo> _depth3, UIScrollView _parentSV, UIGrid _parentGrid)
	{
		if (_parentSV == null || _parentGrid == null)
		{
			return;
		}
		int placedCount = 0;
		System.Collections.Generic.List<RankBoardInfo>.Enumerator enumerator = _depth3.GetEnumerator();
		while (enumerator.MoveNext())
		{
			RankBoardInfo current = enumerator.Current;
			if (current != null)
			{
				// placedCount counts only the entries that were placed, so it doubles as the number of
				// children to keep when trimming.
				Transform child = _parentGrid.GetChild(placedCount++);
				if (child == null)
				{
					GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load(SLOT_DEPTH_3, true, false) as GameObject;
					if (slotPrefab != null)
					{
						GameObject slot = NGUITools.AddChild(_parentGrid.gameObject, slotPrefab);
						if (slot != null)
						{
							slot.GetComponent<UI_Rank_Slot>().initUI(current);
						}
					}
				}
				else
				{
					child.gameObject.GetComponent<UI_Rank_Slot>().updateUI(current);
				}
			}
		}
		// Trimming has to come after filling: placedCount is final only once every entry has been placed.
		// Example: 30 entries on a grid that held 100 updates slots 0 to 29 and destroys the other
		// 70.
		this.GridClear(_parentGrid, placedCount);
		_parentGrid.repositionNow = true;
		_parentSV.ResetPosition();
	}

	/// <summary>
	/// Exit button. If the help was opened through OnClicked_Help it is closed first, then the rank
	/// board close event is raised through CommonMethod.
	/// </summary>
	public void OnClicked_Exit()
	{
		if (this.IsHelpOpen)
		{
			this.OnClicked_Help_Exit();
		}
		CommonMethod.CreateEventCloseRankBoard();
	}

	/// <summary>
	/// Marks the help as open and asks CommonMethod for the ranking help; OnClicked_Exit reads
	/// IsHelpOpen to decide whether to close that help first.
	/// </summary>
	public void OnClicked_Help()
	{
		this.IsHelpOpen = true;
		CommonMethod.CallHelper(HelperType.RANKING_MANAGER);
	}

	public void OnClicked_Help_Exit()
	{
		SupportManager.instance.CloseUI(0);
	}

	private void HelpCloseEvent()
	{
		this.IsHelpOpen = false;
		this.tran_help.gameObject.SetActive(false);
	}

	/// <summary>
	/// The warning label is shown only on the character board with the experience sub-type and
	/// hidden for every other combination.
	/// </summary>
	private void Visible_Warning(RankBoardInfo _param)
	{
		if (_param._eRankBoard_Type == eRankBoard_Type.CHARACTER && _param._eRankDepth1_Char == eRankDepth1_Char.EXPERIENCE)
		{
			this.lbl_warning.gameObject.SetActive(true);
		}
		else
		{
			this.lbl_warning.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Board tab handler. A null info, or a tab that reports IsActive, only re-lays out the current
	/// rows through Refresh_Grid, so clicking the open tab fetches nothing. Otherwise, unless a
	/// pending server reply blocks it, it records the board type and passes the same event to
	/// Set_SelectDepth1 for sub-panels and requests. It then highlights the tab whose board type
	/// matches.
	/// </summary>
	public void Set_SelectDepth0(EventManager.EventParam param_)
	{
		RankBoardInfo rankBoardInfo = param_.param as RankBoardInfo;
		if (rankBoardInfo == null || rankBoardInfo.IsActive)
		{
			this.Refresh_Grid(rankBoardInfo);
			return;
		}
		// The wait check comes after the IsActive check, so clicking the active tab still resets
		// its rows while a reply is pending.
		if (this.IsWaitResponseServer(rankBoardInfo))
		{
			return;
		}
		if (this.grid_Depth0 != null)
		{
			this.Visible_Warning(rankBoardInfo);
			this.selectDepth._eRankBoard_Type = rankBoardInfo._eRankBoard_Type;
			this.Set_SelectDepth1(param_);
			BetterList<Transform> childList = this.grid_Depth0.GetChildList();
			for (int i = 0; i < childList.size; i++)
			{
				// Tabs are compared by board type only; the matching tab receives its own info and
				// the others receive null.
				RankBoardInfo info_depth = childList[i].gameObject.GetComponent<UI_Rank_Depth0>().GetInfo_depth0();
				if (info_depth._eRankBoard_Type == this.selectDepth._eRankBoard_Type)
				{
					childList[i].gameObject.GetComponent<UI_Rank_Depth0>().Visible_Selected(true, info_depth);
				}
				else
				{
					childList[i].gameObject.GetComponent<UI_Rank_Depth0>().Visible_Selected(false, null);
				}
			}
			this.grid_Depth0.Reposition();
			this.scrollView_Depth0.ResetPosition();
		}
	}

	/// <summary>
	/// Sub-tab handler, also the shared path for board changes. SelectDepth1 merges the info into
	/// selectDepth, then each board's sub-panel gets a turn. A panel whose sub-type is NONE in
	/// selectDepth hides itself; any other panel stores _waitResponseParam and sends its request.
	/// Set_SelectDepth3 then shows the row container for the board type.
	/// </summary>
	public void Set_SelectDepth1(EventManager.EventParam param_)
	{
		RankBoardInfo rankBoardInfo = param_.param as RankBoardInfo;
		if (rankBoardInfo == null || rankBoardInfo.IsActive)
		{
			this.Refresh_Grid(rankBoardInfo);
			return;
		}
		if (this.IsWaitResponseServer(rankBoardInfo))
		{
			return;
		}
		this.Visible_Warning(rankBoardInfo);
		// Each Set_SelectDepth1_ call below reads only its own sub-type field of selectDepth, so
		// the fields left set by SelectDepth1 decide which panels show and which requests go out.
		this.selectDepth.SelectDepth1(rankBoardInfo);
		this.Set_SelectDepth1_Char(this.selectDepth);
		this.Set_SelectDepth1_Guild(this.selectDepth);
		this.Set_SelectDepth1_PVP(this.selectDepth);
		this.Set_SelectDepth1_Raid(this.selectDepth);
		this.Set_SelectDepth3(this.selectDepth);
	}

	/// <summary>
	/// Shows the character sub-panel, requests the selected list and highlights the sub-tab with
	/// the same character sub-type. It then handles the character name. Total power and experience
	/// resend through Set_SelectDepth1_CharName, restoring the saved name when the name is NONE.
	/// The two measure sub-types save the current name, clear it and resend.
	/// </summary>
	public void Set_SelectDepth1_Char(RankBoardInfo _selectDepth)
	{
		if (this.uitable_Depth1_Char == null)
		{
			return;
		}
		if (_selectDepth._eRankDepth1_Char == global::eRankDepth1_Char.NONE)
		{
			this.tran_depth1_char.gameObject.SetActive(false);
			return;
		}
		this.tran_depth1_char.gameObject.SetActive(true);
		// Set before the request so that After_SelectDepth1_CharName can read it when the reply
		// arrives; a later panel in Set_SelectDepth1 overwrites it if its own sub-type is also
		// set.
		this._waitResponseParam.SetRankBoardInfo(_selectDepth);
		this.RequestPacket_CharName(_selectDepth._eSelectDepth1_CharName);
		for (int i = 0; i < this.uitable_Depth1_Char.transform.childCount; i++)
		{
			UI_Rank_Depth1 depth1Slot = this.uitable_Depth1_Char.transform.GetChild(i).GetComponent<UI_Rank_Depth1>();
			if (depth1Slot != null)
			{
				if (depth1Slot.GetRankBoardInfo()._eRankDepth1_Char == _selectDepth._eRankDepth1_Char)
				{
					depth1Slot.Visible_Selected(true);
				}
				else
				{
					depth1Slot.Visible_Selected(false);
				}
			}
		}
		eRankDepth1_Char eRankDepth1_Char = _selectDepth._eRankDepth1_Char;
		if (eRankDepth1_Char != eRankDepth1_Char.TOTALPOWER && eRankDepth1_Char != eRankDepth1_Char.EXPERIENCE)
		{
			if (eRankDepth1_Char == eRankDepth1_Char.RETENSION_MEASURE || eRankDepth1_Char == eRankDepth1_Char.HEALTH_MEASURE)
			{
				// Example: with experience and CHAR_10103001 selected, choosing HEALTH_MEASURE
				// saves CHAR_10103001 and clears the name. Choosing experience again while the
				// name is NONE restores CHAR_10103001 in the branch below. Before any measure
				// choice the saved value is NONE.
				this.eSelectDepth1_CharName_Old = _selectDepth._eSelectDepth1_CharName;
				_selectDepth._eSelectDepth1_CharName = eRankDepth1_CharName.NONE;
				this.Set_SelectDepth1_CharName(_selectDepth);
			}
		}
		else
		{
			if (_selectDepth._eSelectDepth1_CharName == eRankDepth1_CharName.NONE)
			{
				_selectDepth._eSelectDepth1_CharName = this.eSelectDepth1_CharName_Old;
			}
			this.Set_SelectDepth1_CharName(_selectDepth);
		}
	}

	public void After_SelectDepth1_Char()
	{
	}

	/// <summary>
	/// Pushes a character name to every character sub-tab slot in the table; children without a
	/// UI_Rank_Depth1 are skipped.
	/// </summary>
	private void Update_Depth1_CharacterID(eRankDepth1_CharName _eSelectDepth1_CharName)
	{
		if (this.uitable_Depth1_Char == null)
		{
			return;
		}
		for (int i = 0; i < this.uitable_Depth1_Char.transform.childCount; i++)
		{
			UI_Rank_Depth1 depth1Slot = this.uitable_Depth1_Char.transform.GetChild(i).GetComponent<UI_Rank_Depth1>();
			if (depth1Slot != null)
			{
				depth1Slot.Update_CharName(_eSelectDepth1_CharName);
			}
		}
	}

	/// <summary>
	/// Pushes a character name to every board tab; Modify_CharacterDepth0 calls it when an open
	/// completes.
	/// </summary>
	private void Update_Depth0_CharacterID(eRankDepth1_CharName _eSelectDepth1_CharName)
	{
		BetterList<Transform> childList = this.grid_Depth0.GetChildList();
		for (int i = 0; i < childList.size; i++)
		{
			UI_Rank_Depth0 depth0Slot = childList[i].gameObject.GetComponent<UI_Rank_Depth0>();
			if (depth0Slot != null)
			{
				depth0Slot.Update_CharName(_eSelectDepth1_CharName);
			}
		}
	}

	/// <summary>
	/// Maps a character name to the integer used in requests and caches, which is the number in the
	/// member's name; CHAR_TOTAL and any other name give 0.
	/// </summary>
	private int GetCharacterType(eRankDepth1_CharName _eSelectDepth1_CharName)
	{
		switch (_eSelectDepth1_CharName)
		{
		case eRankDepth1_CharName.CHAR_10101001:
			return 10101001;
		case eRankDepth1_CharName.CHAR_10102001:
			return 10102001;
		case eRankDepth1_CharName.CHAR_10103001:
			return 10103001;
		case eRankDepth1_CharName.CHAR_10104001:
			return 10104001;
		case eRankDepth1_CharName.CHAR_TOTAL:
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// For an active info, flags its board's row grid for layout and resets its scroll; null or
	/// inactive input does nothing. The select handlers reach this when an already-active tab is
	/// clicked again.
	/// </summary>
	private void Refresh_Grid(RankBoardInfo _param)
	{
		if (_param != null && _param.IsActive)
		{
			eRankBoard_Type eRankBoard_Type = _param._eRankBoard_Type;
			if (eRankBoard_Type != eRankBoard_Type.CHARACTER)
			{
				if (eRankBoard_Type != eRankBoard_Type.GUILD)
				{
					if (eRankBoard_Type != eRankBoard_Type.PVP)
					{
						if (eRankBoard_Type == eRankBoard_Type.RAID)
						{
							this.grid_Depth3_Raid.repositionNow = true;
							this.scrollView_Depth3_Raid.ResetPosition();
						}
					}
					else
					{
						this.grid_Depth3_PVP.repositionNow = true;
						this.scrollView_Depth3_PVP.ResetPosition();
					}
				}
				else
				{
					this.grid_Depth3_Guild.repositionNow = true;
					this.scrollView_Depth3_Guild.ResetPosition();
				}
			}
			else
			{
				this.grid_Depth3_Char.repositionNow = true;
				this.scrollView_Depth3_Char.ResetPosition();
			}
		}
	}

	/// <summary>
	/// Handler for the character name event. Infos from other boards are ignored. For a character
	/// info it first copies the board, sub-type and name into selectDepth, because
	/// RequestPacket_CharName builds its request from selectDepth. It then calls the overload with
	/// the incoming info.
	/// </summary>
	public void Set_SelectDepth1_CharName(EventManager.EventParam param_)
	{
		RankBoardInfo rankBoardInfo = param_.param as RankBoardInfo;
		if (rankBoardInfo == null || rankBoardInfo.IsActive)
		{
			this.Refresh_Grid(rankBoardInfo);
			return;
		}
		if (this.IsWaitResponseServer(rankBoardInfo))
		{
			return;
		}
		eRankBoard_Type eRankBoard_Type = rankBoardInfo._eRankBoard_Type;
		if (eRankBoard_Type != eRankBoard_Type.CHARACTER)
		{
		}
		else
		{
			this.selectDepth._eRankBoard_Type = rankBoardInfo._eRankBoard_Type;
			this.selectDepth._eRankDepth1_Char = rankBoardInfo._eRankDepth1_Char;
			this.selectDepth._eSelectDepth1_CharName = rankBoardInfo._eSelectDepth1_CharName;
			this.Set_SelectDepth1_CharName(rankBoardInfo);
		}
	}

	/// <summary>
	/// Checks the server wait again and sets the warning for the info. It then stores the info in
	/// _waitResponseParam for After_SelectDepth1_CharName and requests the list.
	/// </summary>
	public void Set_SelectDepth1_CharName(RankBoardInfo _param)
	{
		if (this.IsWaitResponseServer(_param))
		{
			return;
		}
		if (this.uitable_Depth1_Char == null)
		{
			return;
		}
		this.Visible_Warning(_param);
		this._waitResponseParam.SetRankBoardInfo(_param);
		this.RequestPacket_CharName(_param._eSelectDepth1_CharName);
	}

	/// <summary>
	/// Runs from character list replies. It highlights the character sub-tab matching selectDepth
	/// and lets each slot mark its child entry from _waitResponseParam and the selected name, then
	/// clears _waitResponseParam. A second reply arriving later finds the param already cleared.
	/// </summary>
	private void After_SelectDepth1_CharName()
	{
		for (int i = 0; i < this.uitable_Depth1_Char.transform.childCount; i++)
		{
			UI_Rank_Depth1 depth1Slot = this.uitable_Depth1_Char.transform.GetChild(i).GetComponent<UI_Rank_Depth1>();
			if (depth1Slot != null)
			{
				if (depth1Slot.GetRankBoardInfo()._eRankDepth1_Char == this.selectDepth._eRankDepth1_Char)
				{
					depth1Slot.Visible_Selected(true);
				}
				else
				{
					depth1Slot.Visible_Selected(false);
				}
				depth1Slot.Visible_Selected_Child(this._waitResponseParam, this.selectDepth._eSelectDepth1_CharName);
			}
		}
		this._waitResponseParam.Clear();
	}

	/// <summary>
	/// Shows the guild sub-panel when a guild sub-type is selected, stores the selection and
	/// requests the list; NONE hides the panel and sends nothing. Highlighting waits for the reply.
	/// </summary>
	public void Set_SelectDepth1_Guild(RankBoardInfo _selectDepth)
	{
		if (this.grid_Depth1_Guild == null)
		{
			return;
		}
		if (_selectDepth._eRankDepth1_Guild == eRankDepth1_Guild.NONE)
		{
			this.tran_depth1_guild.gameObject.SetActive(false);
			return;
		}
		this.tran_depth1_guild.gameObject.SetActive(true);
		this._waitResponseParam.SetRankBoardInfo(_selectDepth);
		this.RequestPacket_Guild(_selectDepth);
	}

	/// <summary>
	/// Runs from guild replies: highlights the guild sub-tab whose sub-type matches
	/// _waitResponseParam, then clears it. The PVP and raid After_ methods follow the same pattern.
	/// </summary>
	public void After_SelectDepth1_Guild()
	{
		if (this.grid_Depth1_Guild == null)
		{
			return;
		}
		for (int i = 0; i < this.grid_Depth1_Guild.transform.childCount; i++)
		{
			UI_Rank_Depth1 depth1Slot = this.grid_Depth1_Guild.transform.GetChild(i).GetComponent<UI_Rank_Depth1>();
			if (depth1Slot != null)
			{
				if (depth1Slot.GetRankBoardInfo()._eRankDepth1_Guild == this._waitResponseParam._eRankDepth1_Guild)
				{
					depth1Slot.Visible_Selected(true);
				}
				else
				{
					depth1Slot.Visible_Selected(false);
				}
			}
		}
		this._waitResponseParam.Clear();
	}

	/// <summary>
	/// Same as the guild version for PVP sub-types: NONE hides the panel, anything else shows it,
	/// stores the selection and requests.
	/// </summary>
	public void Set_SelectDepth1_PVP(RankBoardInfo _selectDepth)
	{
		if (this.grid_Depth1_PVP == null)
		{
			return;
		}
		if (_selectDepth._eRankDepth1_PVP == eRankDepth1_PVP.NONE)
		{
			this.tran_depth1_pvp.gameObject.SetActive(false);
			return;
		}
		this.tran_depth1_pvp.gameObject.SetActive(true);
		this._waitResponseParam.SetRankBoardInfo(_selectDepth);
		this.RequestPacket_PVP(_selectDepth);
	}

	private void After_SelectDepth1_PVP()
	{
		if (this.grid_Depth1_PVP == null)
		{
			return;
		}
		for (int i = 0; i < this.grid_Depth1_PVP.transform.childCount; i++)
		{
			UI_Rank_Depth1 depth1Slot = this.grid_Depth1_PVP.transform.GetChild(i).GetComponent<UI_Rank_Depth1>();
			if (depth1Slot != null)
			{
				if (depth1Slot.GetRankBoardInfo()._eRankDepth1_PVP == this._waitResponseParam._eRankDepth1_PVP)
				{
					depth1Slot.Visible_Selected(true);
				}
				else
				{
					depth1Slot.Visible_Selected(false);
				}
			}
		}
		this._waitResponseParam.Clear();
	}

	/// <summary>
	/// Raid_1 to Raid_8 map to 1 to 8; NONE and any other value give 0.
	/// </summary>
	private int GetRaidID(eRankDepth1_Raid _eSelectDepth1_Raid)
	{
		switch (_eSelectDepth1_Raid)
		{
		case eRankDepth1_Raid.Raid_1:
			return 1;
		case eRankDepth1_Raid.Raid_2:
			return 2;
		case eRankDepth1_Raid.Raid_3:
			return 3;
		case eRankDepth1_Raid.Raid_4:
			return 4;
		case eRankDepth1_Raid.Raid_5:
			return 5;
		case eRankDepth1_Raid.Raid_6:
			return 6;
		case eRankDepth1_Raid.Raid_7:
			return 7;
		case eRankDepth1_Raid.Raid_8:
			return 8;
		}
		return 0;
	}

	/// <summary>
	/// Same pattern for raid sub-tabs; RequestPacket_Raid takes the raid from selectDepth when
	/// building the request.
	/// </summary>
	public void Set_SelectDepth1_Raid(RankBoardInfo _selectDepth)
	{
		if (this.grid_Depth1_Raid == null)
		{
			return;
		}
		if (_selectDepth._eRankDepth1_Raid == eRankDepth1_Raid.NONE)
		{
			this.tran_depth1_raid.gameObject.SetActive(false);
			return;
		}
		this.tran_depth1_raid.gameObject.SetActive(true);
		this._waitResponseParam.SetRankBoardInfo(_selectDepth);
		this.RequestPacket_Raid(_selectDepth._eRankDepth1_Raid);
	}

	private void After_SelectDepth1_Raid()
	{
		if (this.grid_Depth1_Raid == null)
		{
			return;
		}
		for (int i = 0; i < this.grid_Depth1_Raid.transform.childCount; i++)
		{
			UI_Rank_Depth1 depth1Slot = this.grid_Depth1_Raid.transform.GetChild(i).GetComponent<UI_Rank_Depth1>();
			if (depth1Slot != null)
			{
				if (depth1Slot.GetRankBoardInfo()._eRankDepth1_Raid == this._waitResponseParam._eRankDepth1_Raid)
				{
					depth1Slot.Visible_Selected(true);
				}
				else
				{
					depth1Slot.Visible_Selected(false);
				}
			}
		}
		this._waitResponseParam.Clear();
	}

	/// <summary>
	/// Shows exactly the row container of the given board type and hides the other three; an
	/// unlisted board type hides all four.
	/// </summary>
	public void Set_SelectDepth3(RankBoardInfo _selectDepth)
	{
		switch (_selectDepth._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER:
			this.tran_depth3_char.gameObject.SetActive(true);
			this.tran_depth3_guild.gameObject.SetActive(false);
			this.tran_depth3_pvp.gameObject.SetActive(false);
			this.tran_depth3_raid.gameObject.SetActive(false);
			break;
		case eRankBoard_Type.GUILD:
			this.tran_depth3_char.gameObject.SetActive(false);
			this.tran_depth3_guild.gameObject.SetActive(true);
			this.tran_depth3_pvp.gameObject.SetActive(false);
			this.tran_depth3_raid.gameObject.SetActive(false);
			break;
		case eRankBoard_Type.PVP:
			this.tran_depth3_char.gameObject.SetActive(false);
			this.tran_depth3_guild.gameObject.SetActive(false);
			this.tran_depth3_pvp.gameObject.SetActive(true);
			this.tran_depth3_raid.gameObject.SetActive(false);
			break;
		case eRankBoard_Type.RAID:
			this.tran_depth3_char.gameObject.SetActive(false);
			this.tran_depth3_guild.gameObject.SetActive(false);
			this.tran_depth3_pvp.gameObject.SetActive(false);
			this.tran_depth3_raid.gameObject.SetActive(true);
			break;
		default:
			this.tran_depth3_char.gameObject.SetActive(false);
			this.tran_depth3_guild.gameObject.SetActive(false);
			this.tran_depth3_pvp.gameObject.SetActive(false);
			this.tran_depth3_raid.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// First request of an open, sent for the current selection regardless of waitForOpen. It works
	/// only in the five listed scene types; elsewhere nothing is sent, so no reply arrives to show
	/// the window. Character and raid lists are requested only when their caches are empty. Guild
	/// and PVP lists are requested only when the saved player entry is missing; otherwise the
	/// player slot is refreshed from the cache. Guild requests also need a guild, and PVP requests
	/// need a current character status.
	/// </summary>
	public void RequestPacket_Open()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			if (this.selectDepth._eRankBoard_Type == eRankBoard_Type.CHARACTER)
			{
				if (this.selectDepth._eRankDepth1_Char == eRankDepth1_Char.TOTALPOWER)
				{
					if (this.dic_charBattlePowerList_Top100 != null && this.dic_charBattlePowerList_Top100.Count == 0)
					{
						WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Character_Battlepower_List(MMO.WorldMap_CM_Protocol.CM_RANK_CHARACTER_BATTLEPOWER_LIST, this.GetCharacterType(this.selectDepth._eSelectDepth1_CharName)));
					}
				}
				else if (this.selectDepth._eRankDepth1_Char == eRankDepth1_Char.EXPERIENCE && this.dic_charExperienceList_Top100 != null && this.dic_charExperienceList_Top100.Count == 0)
				{
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Character_Exp_List(MMO.WorldMap_CM_Protocol.CM_RANK_CHARACTER_EXP_LIST, this.GetCharacterType(this.selectDepth._eSelectDepth1_CharName)));
				}
			}
			else if (this.selectDepth._eRankBoard_Type == eRankBoard_Type.GUILD)
			{
				if (this.selectDepth._eRankDepth1_Guild == eRankDepth1_Guild.LEVEL)
				{
					// With no guild the request is skipped and the else branch draws the player
					// slot empty, since myGuildLevelRankEntity is still null.
					if (this.myGuildLevelRankEntity == null && GuildData.GetGuildEntity() != null)
					{
						WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Guild_Exp_List(MMO.WorldMap_CM_Protocol.CM_RANK_GUILD_EXP_LIST));
					}
					else
					{
						this.Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, 0);
					}
				}
				else if (this.selectDepth._eRankDepth1_Guild == eRankDepth1_Guild.GUILDWAR)
				{
					if (this.myGuildHonorRankEntity == null && GuildData.GetGuildEntity() != null)
					{
						WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Guild_War_List(MMO.WorldMap_CM_Protocol.CM_RANK_GUILD_WAR_LIST));
					}
					else
					{
						this.Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, 0);
					}
				}
			}
			else if (this.selectDepth._eRankBoard_Type == eRankBoard_Type.PVP)
			{
				if (this.selectDepth._eRankDepth1_PVP == eRankDepth1_PVP.MUTU)
				{
					if (this.myPVPRankEntity == null)
					{
						if (NetworkData.UserInfo.instance.GetCurrentCharacterStatus() != null)
						{
							WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Combat_List(MMO.WorldMap_CM_Protocol.CM_RANK_COMBAT_LIST));
						}
					}
					else
					{
						this.Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, 0);
					}
				}
				else if (this.selectDepth._eRankDepth1_PVP == eRankDepth1_PVP.FREEBATTLE)
				{
					if (this.myFreeBattleRankEntity == null)
					{
						if (NetworkData.UserInfo.instance.GetCurrentCharacterStatus() != null)
						{
							WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Freebattle_List(MMO.WorldMap_CM_Protocol.CM_RANK_FREEBATTLE_LIST));
						}
					}
					else
					{
						this.Update_Depth3_LocalPlayer(eRankDepth1_Char.NONE, 0);
					}
				}
			}
			else if (this.selectDepth._eRankBoard_Type == eRankBoard_Type.RAID)
			{
				if (this.dic_charRaidList != null && this.dic_charRaidList.Count == 0)
				{
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Raid_Group_List(MMO.WorldMap_CM_Protocol.CM_RANK_RAID_GROUP_LIST, this.GetRaidID(this.selectDepth._eRankDepth1_Raid)));
				}
			}
			break;
		}
	}

	/// <summary>
	/// Sends the character list request for the sub-type and name held in selectDepth, so callers
	/// update selectDepth before calling. Unlike RequestPacket_Open it does not check the caches,
	/// so every name change asks again, yet the reply is cached only when its type is new. Nothing
	/// is sent while waitForOpen is set or outside the listed scenes.
	/// </summary>
	public void RequestPacket_CharName(eRankDepth1_CharName _selectCharName)
	{
		if (this.waitForOpen)
		{
			return;
		}
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			switch (this.selectDepth._eRankDepth1_Char)
			{
			case eRankDepth1_Char.TOTALPOWER:
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Character_Battlepower_List(MMO.WorldMap_CM_Protocol.CM_RANK_CHARACTER_BATTLEPOWER_LIST, this.GetCharacterType(this.selectDepth._eSelectDepth1_CharName)));
				break;
			case eRankDepth1_Char.EXPERIENCE:
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Character_Exp_List(MMO.WorldMap_CM_Protocol.CM_RANK_CHARACTER_EXP_LIST, this.GetCharacterType(this.selectDepth._eSelectDepth1_CharName)));
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Requests the raid group list for the id GetRaidID derives from selectDepth's raid; requires
	/// a current character status and is suppressed while waitForOpen is set.
	/// </summary>
	public void RequestPacket_Raid(eRankDepth1_Raid _selectRaid)
	{
		if (this.waitForOpen)
		{
			return;
		}
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			if (NetworkData.UserInfo.instance.GetCurrentCharacterStatus() != null)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Raid_Group_List(MMO.WorldMap_CM_Protocol.CM_RANK_RAID_GROUP_LIST, this.GetRaidID(this.selectDepth._eRankDepth1_Raid)));
			}
			break;
		}
	}

	/// <summary>
	/// Requests the level or war list for selectDepth's guild sub-type, and only when the player
	/// has a guild; suppressed while waitForOpen is set.
	/// </summary>
	public void RequestPacket_Guild(RankBoardInfo _selectInfo)
	{
		if (this.waitForOpen)
		{
			return;
		}
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			if (this.selectDepth._eRankDepth1_Guild != eRankDepth1_Guild.NONE)
			{
				switch (this.selectDepth._eRankDepth1_Guild)
				{
				case eRankDepth1_Guild.LEVEL:
					if (GuildData.GetGuildEntity() != null)
					{
						WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Guild_Exp_List(MMO.WorldMap_CM_Protocol.CM_RANK_GUILD_EXP_LIST));
					}
					break;
				case eRankDepth1_Guild.HONOR:
					if (GuildData.GetGuildEntity() != null)
					{
						
					}
					break;
				case eRankDepth1_Guild.GUILDWAR:
					if (GuildData.GetGuildEntity() != null)
					{
						WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Guild_War_List(MMO.WorldMap_CM_Protocol.CM_RANK_GUILD_WAR_LIST));
					}
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Requests the combat or free battle list for selectDepth's PVP sub-type. Unlike
	/// RequestPacket_Open, it sends without checking the character status.
	/// </summary>
	public void RequestPacket_PVP(RankBoardInfo _selectInfo)
	{
		if (this.waitForOpen)
		{
			return;
		}
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			if (this.selectDepth._eRankDepth1_PVP != eRankDepth1_PVP.NONE)
			{
				switch (this.selectDepth._eRankDepth1_PVP)
				{
				case eRankDepth1_PVP.MUTU:
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Combat_List(MMO.WorldMap_CM_Protocol.CM_RANK_COMBAT_LIST));
					break;
				case eRankDepth1_PVP.FREEBATTLE:
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Rank_Freebattle_List(MMO.WorldMap_CM_Protocol.CM_RANK_FREEBATTLE_LIST));
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Converts one ranked character from a reply into a RES_CharacterBattlePowerEntity. The level
	/// is derived from total experience through TableManager.GetExpToLevel, and the score is stored
	/// as battlePower. The character type comes from the caller, not from the row.
	/// </summary>
	private RES_CharacterBattlePowerEntity CharacterDataChange(int _char_type, MMO.CSPACKET_RANK_CHARACTER_INFO data)
	{
		return new RES_CharacterBattlePowerEntity
		{
			nick = data.wstrNickName,
			guildNick = data.wstrGuildName,
			charIdx = (long)data.nUserID,
			charType = _char_type,
			charLevel = TableManager.instance.GetExpToLevel(data.nTotalExp),
			battlePower = (int)data.nScore,
			rankNum = data.nRank
		};
	}

	/// <summary>
	/// Same conversion for rows of the all-character reply.
	/// </summary>
	private RES_CharacterBattlePowerEntity CharacterDataChange(int _char_type, MMO.CSPACKET_RANK_CHARACTER_ALL_INFO data)
	{
		return new RES_CharacterBattlePowerEntity
		{
			nick = data.wstrNickName,
			guildNick = data.wstrGuildName,
			charIdx = (long)data.nUserID,
			charType = _char_type,
			charLevel = TableManager.instance.GetExpToLevel(data.nTotalExp),
			battlePower = (int)data.nScore,
			rankNum = data.nRank
		};
	}

	/// <summary>
	/// Converts one guild level row. The guild level is derived from guild experience, except that
	/// a row with an empty guild name gets level 0. The score goes to guildPoint.
	/// </summary>
	private RES_GuildLevelRankEntity GuildCharacterDataChange(MMO.CSPACKET_RANK_GUILD_INFO data)
	{
		RES_GuildLevelRankEntity entity = new RES_GuildLevelRankEntity();
		entity.guildIdx = (long)data.nGuildId;
		entity.nick = data.wstrGuildName;
		entity.masterNick = data.wstrNickName;
		entity.markId = (int)data.nGuildMark;
		entity.memberCnt = data.nMemberQty;
		entity.memberMaxCnt = data.nMemberMaxQty;
		entity.exp = (long)data.nGuildExp;
		if (string.IsNullOrEmpty(entity.nick))
		{
			entity.guildLevel = 0;
		}
		else
		{
			entity.guildLevel = TableManager.instance.GetGuildExpToLevel((long)data.nGuildExp);
		}
		entity.guildPoint = (int)data.nScore;
		entity.rankNum = data.nRank;
		return entity;
	}

	/// <summary>
	/// Guild war variant: it carries war, win and loss counts and keeps the float score in Score
	/// instead of guildPoint; the same empty-name rule applies to the level.
	/// </summary>
	private RES_GuildLevelRankEntity GuildCharacterDataChange(MMO.CSPACKET_RANK_GUILD_WAR_INFO data)
	{
		RES_GuildLevelRankEntity entity = new RES_GuildLevelRankEntity();
		entity.rankNum = data.nRank;
		entity.guildIdx = (long)data.nGuildId;
		entity.exp = (long)data.nGuildExp;
		entity.markId = (int)data.nGuildMark;
		entity.nick = data.wstrGuildName;
		entity.masterNick = data.wstrNickName;
		entity.warCnt = data.nWarCnt;
		entity.warWinCnt = data.nWarWinCnt;
		entity.warLoseCnt = data.nWarLoseCnt;
		if (string.IsNullOrEmpty(entity.nick))
		{
			entity.guildLevel = 0;
		}
		else
		{
			entity.guildLevel = TableManager.instance.GetGuildExpToLevel((long)data.nGuildExp);
		}
		entity.Score = data.fScore;
		return entity;
	}

	/// <summary>
	/// MUTU rows keep their combat grade and are marked freeBattleCheck false.
	/// </summary>
	private RES_CombatRankEntity CombatCharacterDataChange(MMO.CSPACKET_RANK_COMBAT_CHARACTER_INFO data)
	{
		return new RES_CombatRankEntity
		{
			nick = data.wstrNickName,
			guildNick = data.wstrGuildName,
			charIdx = (long)data.nUserID,
			charLevel = TableManager.instance.GetExpToLevel(data.nTotalExp),
			combatGradeId = data.nCombatGrade,
			combatScore = (long)data.nScore,
			rankNum = data.nRank,
			freeBattleCheck = false
		};
	}

	/// <summary>
	/// Free battle rows arrive as character-info packets, get no combat grade and are marked
	/// freeBattleCheck true.
	/// </summary>
	private RES_CombatRankEntity CombatCharacterDataChangeFreeBattle(MMO.CSPACKET_RANK_CHARACTER_INFO data)
	{
		return new RES_CombatRankEntity
		{
			nick = data.wstrNickName,
			guildNick = data.wstrGuildName,
			charIdx = (long)data.nUserID,
			charLevel = TableManager.instance.GetExpToLevel(data.nTotalExp),
			combatScore = (long)data.nScore,
			rankNum = data.nRank,
			freeBattleCheck = true
		};
	}

	/// <summary>
	/// Every raid row gets the group id of the whole reply, and its score is stored as charRaidExp.
	/// </summary>
	private RES_RaidRankEntity RaidCharacterDataChange(int _group_id, MMO.CSPACKET_RANK_CHARACTER_INFO data)
	{
		return new RES_RaidRankEntity
		{
			groupId = _group_id,
			nick = data.wstrNickName,
			guildNick = data.wstrGuildName,
			charIdx = (long)data.nUserID,
			charLevel = TableManager.instance.GetExpToLevel(data.nTotalExp),
			charRaidExp = (long)data.nScore,
			rankNum = data.nRank
		};
	}

	/// <summary>
	/// Reply to a battle power request. Every row is stamped with the reply's character type, the
	/// player's own entry is saved and the list is cached by type. Then the pending open is
	/// finished, sub-tab highlights are applied and the rows are redrawn. Finishing the open first
	/// makes the window visible and applies the selection before any rows are drawn.
	/// </summary>
	public void PacketResult_RankBattleCharacter(object param_)
	{
		RES_RankCharacterDataContainer container = new RES_RankCharacterDataContainer();

		MMO.Receive_Rank_Character_Battlepower_List receive_Rank_Character_Battlepower_List = (MMO.Receive_Rank_Character_Battlepower_List)param_;
		container.characterBattlePowerList = this.CharacterDataChange((int)receive_Rank_Character_Battlepower_List.nCharacterType, receive_Rank_Character_Battlepower_List.sMyInfo);
		
		for (int i = 0; i < receive_Rank_Character_Battlepower_List.listRank.Count; i++)
		{
			container.topCharacterBattlePowerList.Add(this.CharacterDataChange((int)receive_Rank_Character_Battlepower_List.nCharacterType, receive_Rank_Character_Battlepower_List.listRank[i]));
		}
		this.charBattlePower = container.characterBattlePowerList;
		// On an empty list charType is -1 and nothing is cached, so the empty list just received is
		// used: the window still opens, and shows no rows for that class.
		int charType = this.SetData_RankBattleCharacter(container.topCharacterBattlePowerList);
		System.Collections.Generic.List<RES_CharacterBattlePowerEntity> rankBattleCharacter = this.GetRankBattleCharacter(charType) ?? container.topCharacterBattlePowerList;
		if (rankBattleCharacter != null)
		{
			this.RankBoard_OpenPopUP_After();
			this.After_SelectDepth1_CharName();
			this.Update_Depth3_Character(rankBattleCharacter);
		}
	}

	/// <summary>
	/// Same flow as the battle power reply for the experience list, saving the player's entry in
	/// charExperience and caching in the experience dictionary.
	/// </summary>
	public void PacketResult_RankExperienceCharacter(object param_)
	{
		RES_RankCharacterDataContainer container = new RES_RankCharacterDataContainer();

		MMO.Receive_Rank_Character_Exp_List receive_Rank_Character_Exp_List = (MMO.Receive_Rank_Character_Exp_List)param_;
		container.characterBattlePowerList = this.CharacterDataChange((int)receive_Rank_Character_Exp_List.nCharacterType, receive_Rank_Character_Exp_List.sMyInfo);
		
		for (int i = 0; i < receive_Rank_Character_Exp_List.listRank.Count; i++)
		{
			container.topCharacterBattlePowerList.Add(this.CharacterDataChange((int)receive_Rank_Character_Exp_List.nCharacterType, receive_Rank_Character_Exp_List.listRank[i]));
		}
		this.charExperience = container.characterBattlePowerList;
		int charType = this.SetData_RankExperienceCharacter(container.topCharacterBattlePowerList);
		System.Collections.Generic.List<RES_CharacterBattlePowerEntity> rankExperienceCharacter = this.GetRankExperienceCharacter(charType) ?? container.topCharacterBattlePowerList;
		if (rankExperienceCharacter != null)
		{
			this.RankBoard_OpenPopUP_After();
			this.After_SelectDepth1_CharName();
			this.Update_Depth3_Character(rankExperienceCharacter);
		}
	}

	/// <summary>
	/// Reply covering all character types. Each row keeps its own character type and nothing is
	/// cached. The player's own type is passed to Update_Depth3_Character: with 10102001 passed,
	/// characterType is 10102001, so under total power the player slot shows charBattlePower.
	/// </summary>
	public void PacketResuilt_RankBattleAllCharacter(MMO.Receive_Rank_Character_BattlePower_All_List receive)
	{
		MMO.Receive_Rank_Character_BattlePower_All_List receive_Rank_Character_BattlePower_List = receive;
		RES_RankCharacterDataContainer container = new RES_RankCharacterDataContainer();
		container.characterBattlePowerList = this.CharacterDataChange((int)receive_Rank_Character_BattlePower_List.MyInfo.nCharacterType, receive_Rank_Character_BattlePower_List.MyInfo);
		for (int i = 0; i < receive_Rank_Character_BattlePower_List.listRank.Count; i++)
		{
			container.topCharacterBattlePowerList.Add(this.CharacterDataChange((int)receive_Rank_Character_BattlePower_List.listRank[i].nCharacterType, receive_Rank_Character_BattlePower_List.listRank[i]));
		}
		this.charBattlePower = container.characterBattlePowerList;
		if (container.topCharacterBattlePowerList != null)
		{
			this.RankBoard_OpenPopUP_After();
			this.After_SelectDepth1_CharName();
			this.Update_Depth3_Character(container.topCharacterBattlePowerList, charBattlePower.charType);
		}
	}

	/// <summary>
	/// Caches a list under the charType of its first entry and returns that type, or -1 for an
	/// empty list, which is not cached. An existing list for that type is kept: a second 10101001
	/// list in the same session is dropped, and GetRankBattleCharacter keeps returning the first.
	/// </summary>
	private int SetData_RankBattleCharacter(System.Collections.Generic.List<RES_CharacterBattlePowerEntity> _entityList)
	{
		if (this.dic_charBattlePowerList_Top100 == null)
		{
			this.dic_charBattlePowerList_Top100 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_CharacterBattlePowerEntity>>();
		}
		int charType = -1;
		if (_entityList.Count > 0)
		{
			charType = _entityList[0].charType;
			if (!this.dic_charBattlePowerList_Top100.ContainsKey(charType))
			{
				this.dic_charBattlePowerList_Top100.Add(charType, _entityList);
			}
		}
		return charType;
	}

	/// <summary>
	/// Same rule as the battle power cache, applied to the experience cache.
	/// </summary>
	private int SetData_RankExperienceCharacter(System.Collections.Generic.List<RES_CharacterBattlePowerEntity> _entityList)
	{
		if (this.dic_charExperienceList_Top100 == null)
		{
			this.dic_charExperienceList_Top100 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_CharacterBattlePowerEntity>>();
		}
		int charType = -1;
		if (_entityList.Count > 0)
		{
			charType = _entityList[0].charType;
			if (!this.dic_charExperienceList_Top100.ContainsKey(charType))
			{
				this.dic_charExperienceList_Top100.Add(charType, _entityList);
			}
		}
		return charType;
	}

	/// <summary>
	/// Public lookup of a cached list by sub-type and character name. CHAR_TOTAL and NONE look up
	/// key 0, and sub-types other than total power and experience return null.
	/// </summary>
	public System.Collections.Generic.List<RES_CharacterBattlePowerEntity> GetRankCharacter(eRankDepth1_Char _charDepthType, eRankDepth1_CharName _selectCharName)
	{
		int charType = 0;
		switch (_selectCharName)
		{
		case eRankDepth1_CharName.CHAR_10101001:
			charType = 10101001;
			break;
		case eRankDepth1_CharName.CHAR_10102001:
			charType = 10102001;
			break;
		case eRankDepth1_CharName.CHAR_10103001:
			charType = 10103001;
			break;
		case eRankDepth1_CharName.CHAR_10104001:
			charType = 10104001;
			break;
		}
		switch (_charDepthType)
		{
		case eRankDepth1_Char.TOTALPOWER:
			return this.GetRankBattleCharacter(charType);

		case eRankDepth1_Char.EXPERIENCE:
			return this.GetRankExperienceCharacter(charType);
		}
		return null;
	}

	/// <summary>
	/// Returns the cached list for a type or null; the dictionary must already exist, as Start
	/// creates it.
	/// </summary>
	private System.Collections.Generic.List<RES_CharacterBattlePowerEntity> GetRankBattleCharacter(int _charType)
	{
		System.Collections.Generic.List<RES_CharacterBattlePowerEntity> result = null;
		if (this.dic_charBattlePowerList_Top100.TryGetValue(_charType, out result))
		{
			return result;
		}
		return null;
	}

	private System.Collections.Generic.List<RES_CharacterBattlePowerEntity> GetRankExperienceCharacter(int _charType)
	{
		System.Collections.Generic.List<RES_CharacterBattlePowerEntity> result = null;
		if (this.dic_charExperienceList_Top100.TryGetValue(_charType, out result))
		{
			return result;
		}
		return null;
	}

	/// <summary>
	/// Guild level reply: saves the player's guild entry and the list, highlights the guild sub-tab
	/// from _waitResponseParam and redraws rows for the selected guild sub-type.
	/// </summary>
	public void PacketResult_GuildLevel(object param_)
	{
		RES_RankGuildLevelMainDataContainer container = new RES_RankGuildLevelMainDataContainer();
		MMO.Receive_Rank_Guild_Exp_List receive_Rank_Guild_Exp_List = (MMO.Receive_Rank_Guild_Exp_List)param_;
		container.guildLevelRankEntity = this.GuildCharacterDataChange(receive_Rank_Guild_Exp_List.sMyInfo);
		for (int i = 0; i < receive_Rank_Guild_Exp_List.listRank.Count; i++)
		{
			container.guildLevelRankList.Add(this.GuildCharacterDataChange(receive_Rank_Guild_Exp_List.listRank[i]));
		}
		this.myGuildLevelRankEntity = container.guildLevelRankEntity;
		this.guildLevelRankList = container.guildLevelRankList;
		this.After_SelectDepth1_Guild();
		this.Update_Depth3_Guild();
	}

	/// <summary>
	/// The honor reply writes the same fields as the war reply, so the guild war rows show
	/// whichever of the two arrived last.
	/// </summary>
	public void PacketResult_GuildHonor(object param_)
	{
		RES_RankGuildLevelMainDataContainer container = new RES_RankGuildLevelMainDataContainer();
		MMO.Receive_Rank_Guild_Honor_List receive_Rank_Guild_Honor_List = (MMO.Receive_Rank_Guild_Honor_List)param_;
		container.guildLevelRankEntity = this.GuildCharacterDataChange(receive_Rank_Guild_Honor_List.sMyInfo);
		for (int i = 0; i < receive_Rank_Guild_Honor_List.listRank.Count; i++)
		{
			container.guildLevelRankList.Add(this.GuildCharacterDataChange(receive_Rank_Guild_Honor_List.listRank[i]));
		}
		this.myGuildHonorRankEntity = container.guildLevelRankEntity;
		this.guildHonorRankList = container.guildLevelRankList;
		this.After_SelectDepth1_Guild();
		this.Update_Depth3_Guild();
	}

	public void PacketResult_GuildWar(object param_)
	{
		RES_RankGuildLevelMainDataContainer container = new RES_RankGuildLevelMainDataContainer();
		MMO.Receive_Rank_Guild_War_List receive_Rank_Guild_War_List = (MMO.Receive_Rank_Guild_War_List)param_;
		container.guildLevelRankEntity = this.GuildCharacterDataChange(receive_Rank_Guild_War_List.sMyInfo);
		for (int i = 0; i < receive_Rank_Guild_War_List.listRank.Count; i++)
		{
			container.guildLevelRankList.Add(this.GuildCharacterDataChange(receive_Rank_Guild_War_List.listRank[i]));
		}
		this.myGuildHonorRankEntity = container.guildLevelRankEntity;
		this.guildHonorRankList = container.guildLevelRankList;
		this.After_SelectDepth1_Guild();
		this.Update_Depth3_Guild();
	}

	/// <summary>
	/// MUTU reply: saves the player's combat entry and the list, highlights the PVP sub-tab and
	/// redraws the PVP rows.
	/// </summary>
	public void PacketResult_RankPVPMain(object param_)
	{
		RES_RankCombatMainDataContainer container = new RES_RankCombatMainDataContainer();
		MMO.Receive_Rank_Combat_List receive_Rank_Combat_List = (MMO.Receive_Rank_Combat_List)param_;
		container.combatRankEntity = this.CombatCharacterDataChange(receive_Rank_Combat_List.sMyInfo);
		for (int i = 0; i < receive_Rank_Combat_List.listRank.Count; i++)
		{
			container.combatRankList.Add(this.CombatCharacterDataChange(receive_Rank_Combat_List.listRank[i]));
		}
		this.myPVPRankEntity = container.combatRankEntity;
		this.PVPRankList = container.combatRankList;
		this.After_SelectDepth1_PVP();
		this.Update_Depth3_PVP();
	}

	/// <summary>
	/// Free battle reply: same flow as MUTU, writing the free battle fields that the FREEBATTLE
	/// branches read.
	/// </summary>
	public void PacketResult_RankFreebattle(object param_)
	{
		RES_RankCombatMainDataContainer container = new RES_RankCombatMainDataContainer();
		MMO.Receive_Rank_Freebattle_List receive_Rank_Freebattle_List = (MMO.Receive_Rank_Freebattle_List)param_;
		container.combatRankEntity = this.CombatCharacterDataChangeFreeBattle(receive_Rank_Freebattle_List.sMyInfo);
		for (int i = 0; i < receive_Rank_Freebattle_List.listRank.Count; i++)
		{
			container.combatRankList.Add(this.CombatCharacterDataChangeFreeBattle(receive_Rank_Freebattle_List.listRank[i]));
		}
		this.myFreeBattleRankEntity = container.combatRankEntity;
		this.FreebattleRankList = container.combatRankList;
		this.After_SelectDepth1_PVP();
		this.Update_Depth3_PVP();
	}

	/// <summary>
	/// Raid reply. The player's entry replaces myRaidRankEntityList as a one-element list, the top
	/// list is cached by group id, and the cached list for that id is drawn. If that group was
	/// already cached, the earlier list is drawn. An empty reply caches nothing and gives -1, so
	/// the lookup returns null and the grid is emptied.
	/// </summary>
	public void PacketResult_RankRaid(object param_)
	{
		RES_RankRaidMainDataContainer container = new RES_RankRaidMainDataContainer();
		MMO.Receive_Rank_Raid_Group_List receive_Rank_Raid_Group_List = (MMO.Receive_Rank_Raid_Group_List)param_;
		container.raidRankList.Add(this.RaidCharacterDataChange(receive_Rank_Raid_Group_List.nGroupId, receive_Rank_Raid_Group_List.sMyInfo));
		for (int i = 0; i < receive_Rank_Raid_Group_List.listRank.Count; i++)
		{
			container.topRaidRankList.Add(this.RaidCharacterDataChange(receive_Rank_Raid_Group_List.nGroupId, receive_Rank_Raid_Group_List.listRank[i]));
		}
		this.myRaidRankEntityList = container.raidRankList;
		int groupId = this.SetData_RankRaid(container.topRaidRankList);
		System.Collections.Generic.List<RES_RaidRankEntity> rankRaid = this.GetRankRaid(groupId);
		this.After_SelectDepth1_Raid();
		this.Update_Depth3_Raid(rankRaid);
	}

	/// <summary>
	/// Same first-entry rule as the character caches; returns the group id, or -1 for an empty
	/// list.
	/// </summary>
	private int SetData_RankRaid(System.Collections.Generic.List<RES_RaidRankEntity> _entityList)
	{
		if (this.dic_charRaidList == null)
		{
			this.dic_charRaidList = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RES_RaidRankEntity>>();
		}
		int groupId = -1;
		if (_entityList.Count > 0)
		{
			groupId = _entityList[0].groupId;
			if (!this.dic_charRaidList.ContainsKey(groupId))
			{
				this.dic_charRaidList.Add(groupId, _entityList);
			}
		}
		return groupId;
	}

	public System.Collections.Generic.List<RES_RaidRankEntity> GetRankRaid(int _raidGroupID)
	{
		System.Collections.Generic.List<RES_RaidRankEntity> result = null;
		if (this.dic_charRaidList.TryGetValue(_raidGroupID, out result))
		{
			return result;
		}
		return null;
	}

	/// <summary>
	/// Setter for the flag read by IsWaitResponseServer; inside this class the flag is only
	/// cleared, by SetVisible(false).
	/// </summary>
	public void SetWaitResponseServer(bool _wait)
	{
		this.waitResponse_Receiver = _wait;
	}

	public bool GetWaitResponseServer()
	{
		return this.waitResponse_Receiver;
	}

	/// <summary>
	/// Returns true after showing a waiting tooltip when a reply is pending and the info is not
	/// marked IsClick; callers then drop the selection entirely.
	/// </summary>
	private bool IsWaitResponseServer(RankBoardInfo _param)
	{
		if (this.waitResponse_Receiver && !_param.IsClick)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_waiting_For_Server_respones"));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads the local player's character id, from the lobby controller in the lobby, guild lobby
	/// and base scenes or from the field controller in the field scene. It maps that id to a
	/// character name through E_CHARACTER. Any other scene, a missing controller or an id outside
	/// the four cases gives NONE.
	/// </summary>
	private eRankDepth1_CharName GetCharNameType()
	{
		int characterID = -1;
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		{
			WorldMap_PC_LobbyController localPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
			if (localPlayerController != null)
			{
				characterID = localPlayerController.characterID;
			}
			break;
		}
		case E_SceneType.FIELD:
		{
			WorldMap_PC_Controller fieldPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if (fieldPlayerController != null)
			{
				characterID = fieldPlayerController.unitData.unitId;
			}
			break;
		}
		default:
			break;
		}
		eRankDepth1_CharName result = eRankDepth1_CharName.NONE;
		// characterID is still -1 when no controller supplied a value, and -1 falls through to
		// NONE.
		switch ((E_CHARACTER)characterID)
		{
		case E_CHARACTER.LONG_SWARD:
			result = eRankDepth1_CharName.CHAR_10101001;
			break;
		case E_CHARACTER.Macho:
			result = eRankDepth1_CharName.CHAR_10102001;
			break;
		case E_CHARACTER.BOW:
			result = eRankDepth1_CharName.CHAR_10103001;
			break;
		case E_CHARACTER.SORCERER:
			result = eRankDepth1_CharName.CHAR_10104001;
			break;
		}
		return result;
	}
}
