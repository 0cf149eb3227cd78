/*
 * Renders one entry of the server list and sends the world selection when tapped. SetScrollItem
 * stores the world info, clamps out-of-range event tab and status codes to defaults, and sets
 * name, tag sprite and text, the has-character marker and the colored status. The click handler
 * set up in Awake uses that stored info to request the world, so SetScrollItem must run first.
 */
using MMO;
using UnityEngine;

public class UI_ServerScrollItem : UI_ScrollItem
{
	private NGUIContainer ui_container;

	private const string LB_NAME = "LabelServerName";

	private const string SPT_EVENT = "SpriteEvent";

	private const string LB_EVENT = "SpriteEvent/Label";

	private const string SPT_IS_CHAR = "SpriteIsCharacter";

	private const string LB_STATE = "LabelState";

	private RES_WorldEntity info;

	/// <summary>
	/// Indexed by eventTab - 1; entry i here pairs with entry i of SERVER_EVENT_LABEL_NAME.
	/// </summary>
	private string[] SERVER_EVENT_SPRITE_NAME = new string[5] { "Label_NewServer", "Label_RecommendServer", "Label_NormalServer", "Label_TestServer", "Label_EventServer" };

	private string[] SERVER_EVENT_LABEL_NAME = new string[5] { "IDS_Server_New", "IDS_Server_Recommend", "IDS_Server_Normal", "IDS_Server_Test", "IDS_Server_Event" };

	private string[] LOCALIZE_SERVER_STATE = new string[3] { "IDS_Server_Connect_1", "IDS_Server_Connect_2", "IDS_Server_Connect_3" };

	/// <summary>
	/// Indexed by worldStatus - 1 in step with LOCALIZE_SERVER_STATE.
	/// </summary>
	private Color[] COLOR_SERVER_STATE = new Color[3]
	{
		new Color(0.29411766f, 1f, 0.39215687f),
		new Color(1f, 0.19607843f, 0.09803922f),
		new Color(1f, 0.6862745f, 0.33333334f)
	};

	private void Awake()
	{
		ui_container = new NGUIContainer(base.transform);
		ui_container.GetNGUI<UILabel>("LabelServerName");
		ui_container.GetNGUI<UISprite>("SpriteEvent");
		ui_container.GetNGUI<UILabel>("SpriteEvent/Label");
		ui_container.GetNGUI<UISprite>("SpriteIsCharacter");
		ui_container.GetNGUI<UILabel>("LabelState");
		// The button is looked up by the item's own transform name.
		ui_container.GetNGUI<UIButton>(base.transform.name).onClick.Add(new EventDelegate(delegate
		{
			// Disabling the button first stops further clicks from sending another selection while
			// loading is shown.
			ui_container.GetNGUI<UIButton>(base.transform.name).enabled = false;
			CommonMethod.CreateEventOpenLoading();
			// Sends worldIdx, while the role-info call below uses realWorldID and the name.
			WorldMap_PacketManager.instance.SendPacket(new Request_World_select(WorldMap_CM_Protocol.CM_WORLD_SELECT, info.worldIdx));
			QuickSDKEventHandler.instance.SetGameRoleInfo(info.realWorldID.ToString(), info.worldname);
		}));
	}

	public override void SetScrollItem(object info_)
	{
		// Input that is not a RES_WorldEntity leaves info null and the item's display unchanged.
		info = info_ as RES_WorldEntity;
		if (info == null)
		{
			return;
		}
		ui_container.GetNGUI<UILabel>("LabelServerName").text = info.worldname;
		// Out-of-range tabs fall back to 3, e.g. 0 or 7 become "Label_NormalServer"; this changes
		// the shared info object itself.
		if (info.eventTab < 1 || info.eventTab > 5)
		{
			info.eventTab = 3;
		}
		ui_container.GetNGUI<UISprite>("SpriteEvent").spriteName = SERVER_EVENT_SPRITE_NAME[info.eventTab - 1];
		ui_container.GetNGUI<UILabel>("SpriteEvent/Label").text = CommonMethod.GetLocalText(SERVER_EVENT_LABEL_NAME[info.eventTab - 1]);
		// The marker shows only when the account's world list has an entry with the same worldIdx.
		ui_container.GetNGUI<UISprite>("SpriteIsCharacter").gameObject.SetActive(NetworkManager.instance.lst_account_world.Find((RES_AccountWorldListEntity x) => x.worldIdx == info.worldIdx) != null);
		// An unknown status is set to 1, showing "IDS_Server_Connect_1" in the first (green)
		// color.
		if (info.worldStatus < 1 || info.worldStatus > 3)
		{
			info.worldStatus = 1;
		}
		ui_container.GetNGUI<UILabel>("LabelState").text = CommonMethod.GetLocalText(LOCALIZE_SERVER_STATE[info.worldStatus - 1]);
		ui_container.GetNGUI<UILabel>("LabelState").color = COLOR_SERVER_STATE[info.worldStatus - 1];
	}
}
