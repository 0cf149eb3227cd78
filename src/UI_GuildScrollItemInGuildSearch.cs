/*
 * Fills one row of the guild search list from a server guild entity and, when the row is clicked,
 * raises an event asking the guild manager to open that guild's details. Awake wraps the row's
 * transform in an NGUIContainer and looks up each widget by its child name. SetScrollItem then
 * fetches the same widgets by name to write the row and stores the guild id. CreateEventOnClick
 * sends that id, so it only carries a real guild once SetScrollItem has run.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Linq.Expressions;

public class UI_GuildScrollItemInGuildSearch : MonoBehaviour
{
	private NGUIContainer ui_container;

	private const string SPT_ICON        = "SpriteGuildMark";
	private const string LB_RANK         = "LabelRank";
	private const string LB_LEVEL        = "LabelLevel";
	private const string LB_NAME         = "LabelName";
	private const string LB_WINCNT       = "LabelWinCount";
	private const string LB_GUILD_POINT  = "LabelGuildPoint";
	private const string LB_MASTER       = "LabelMaster";
	private const string LB_MEMBERCNT    = "LabelGuildMemberCount";
	private const string LB_APPLY_TYPE   = "LabelApplyType";

	/// <summary>
	/// Stays 0 until SetScrollItem runs; the click event sends whatever is stored here.
	/// </summary>
	private long guild_guid = 0;

	private void Awake()
	{
		ui_container = new NGUIContainer(transform);
		// The results are discarded here; SetScrollItem resolves each widget again by the same
		// constant names.
		ui_container.GetNGUI<UISprite>(SPT_ICON);
		ui_container.GetNGUI<UILabel>(LB_RANK);
		ui_container.GetNGUI<UILabel>(LB_LEVEL);
		ui_container.GetNGUI<UILabel>(LB_NAME);
		ui_container.GetNGUI<UILabel>(LB_WINCNT);
		ui_container.GetNGUI<UILabel>(LB_GUILD_POINT);
		ui_container.GetNGUI<UILabel>(LB_MASTER);
		ui_container.GetNGUI<UILabel>(LB_MEMBERCNT);
		ui_container.GetNGUI<UILabel>(LB_APPLY_TYPE);
	}

	private void Start()
	{
	}

	public void SetScrollItem(RES_GuildInfoEntity info_)
	{
		guild_guid = info_.guildIdx;
		ui_container.GetNGUI<UISprite>(SPT_ICON).spriteName = GuildData.GetGuildMark(info_.markId);
		// A rank of 0 shows as "-"; either way the localized rank unit follows, e.g. expRank 3
		// gives "3" plus the unit.
		ui_container.GetNGUI<UILabel>(LB_RANK).text = (((info_.expRank == 0) ? "-" : info_.expRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit"));
		// Pads single-digit levels to two digits and appends a dot: level 7 gives "07.", level 12
		// gives "12.".
		ui_container.GetNGUI<UILabel>(LB_LEVEL).text = ((info_.level < 10) ? "0" : string.Empty) + info_.level.ToString() + ".";
		ui_container.GetNGUI<UILabel>(LB_NAME).text = info_.name;
		ui_container.GetNGUI<UILabel>(LB_MASTER).text = info_.masterUserNickname;
		ui_container.GetNGUI<UILabel>(LB_MEMBERCNT).text = info_.memberCnt.ToString();

		// Fallback text, shown when the join type maps to none of CHECK, FREE or STOP.
		string apply_text = "타입정보오류";
		switch(GuildData.JoinTypeToApplyState(info_.joinType))
		{
		case ApplyState.CHECK:	{ apply_text = CommonMethod.GetLocalText("IDS_Guild_Manage_AcceptRequest"); } break;
		case ApplyState.FREE:	{ apply_text = CommonMethod.GetLocalText("IDS_Guild_Manage_Join_Free"); } break;
		case ApplyState.STOP:	{ apply_text = CommonMethod.GetLocalText("IDS_Guild_Manage_Join_Suspend"); } break;
		}
		ui_container.GetNGUI<UILabel>(LB_APPLY_TYPE).text = apply_text;
	}

	public void CreateEventOnClick()
	{
		// The returned event's param is set to this row's guild id, so the GuildManager handler
		// knows which guild was clicked.
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.ClickedGuildDetailInfoOpenButton, EventManager.eEventDisseminate.None).event_param.param = guild_guid;
	}
}
