/*
 * Shows a guild's information panel: level and name, mark, experience bar, ranks, master and
 * notice, filled from a RES_GuildInfoDataContainer when the open event fires. Opening registers a
 * popup whose callback only hides the panel, while the close event also closes the scene UI when
 * IsOpen is set. Opening user details moves the panel far off screen and closing them moves it
 * back, so its contents and IsOpen stay as they were.
 */
using UnityEngine;
using MMO;

public class UI_PanelGuildInfo : MonoBehaviour
{
    private NGUIContainer ui_container;

    private const string LB_TITLE = "GuildInfo/LabelTitle";
    private const string BT_CLOSE = "CloseButton";
    private const string BT_HELPE = "HelpButton";
    private const string SPT_GUILD_MARK = "GuildInfo/SpriteGuildMark";
    private const string PB_EXP = "GuildExp";
    private const string LB_RANKING_VALUE = "Ranking/LabelValue";
    private const string LB_MASTER_VALUE = "Master/LabelValue";
    private const string LB_POINT_VALUE = "Point/LabelValue";

    private const string LB_RANKING = "Ranking/LabelName";
    private const string LB_MASTER = "Master/LabelName";
    private const string LB_POINT = "Point/LabelName";

    private const string LB_NOTICE = "LabelContents";

    /// <summary>
    /// Set by EventOpen and cleared by both close paths; it decides whether EventClose calls
    /// CloseUI.
    /// </summary>
    private bool IsOpen;

    void Awake()
    {
        EventManager.EventObject event_object;

        event_object = EventManager.instance.CreateEventObject(EventType.UI, (int)UI_WINDOW_LIST.OPEN_GUILD_INFO, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpen, true);

        event_object = EventManager.instance.CreateEventObject(EventType.UI, (int)UI_WINDOW_LIST.CLOSE_GUILD_INFO, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClose, true);
        
		EventManager.EventObject openUserInfoDetail = EventManager.instance.CreateEventObject(EventType.UI, (int)UI_WINDOW_LIST.OPEN_USER_INFO_DETAIL, gameObject);
		openUserInfoDetail.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenUserInfoDetail, true);

		EventManager.EventObject closeUserInfoDetail = EventManager.instance.CreateEventObject(EventType.UI, (int)UI_WINDOW_LIST.CLOSE_USER_INFO_DETAIL, gameObject);
		closeUserInfoDetail.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseUserInfoDetail, true);

        // Built after the event registrations; the static captions get their localized text once,
        // here.
        ui_container = new NGUIContainer(this.transform);
        ui_container.GetNGUI<UILabel>(LB_TITLE);
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(delegate
        {
            CommonMethod.CreateEventCloseGuildInfo();
        }));
        ui_container.GetNGUI<UIButton>(BT_HELPE).onClick.Add(new EventDelegate(delegate
        {
            CommonMethod.CallHelper(HelperType.MYGUILD);
        }));

        ui_container.GetNGUI<UISprite>(SPT_GUILD_MARK);
        ui_container.GetNGUI<UI_ProgressBar>(PB_EXP);
        ui_container.GetNGUI<UILabel>(LB_RANKING_VALUE);
        ui_container.GetNGUI<UILabel>(LB_MASTER_VALUE);
        ui_container.GetNGUI<UILabel>(LB_RANKING).text = CommonMethod.GetLocalText("IDS_Guild_Main_Rank");
        ui_container.GetNGUI<UILabel>(LB_MASTER).text = CommonMethod.GetLocalText("IDS_Guild_Term_Leader");
        ui_container.GetNGUI<UILabel>(LB_POINT).text = CommonMethod.GetLocalText("IDS_System_Menu_War");
        ui_container.GetNGUI<UILabel>(LB_NOTICE);
    }

    /// <summary>
    /// Ignores the event unless its parameter is the guild info container. Ranks of 0 show "-" and
    /// then the rank unit text.
    /// </summary>
    private void EventOpen(EventManager.EventParam param_)
    {
        RES_GuildInfoDataContainer data = param_.param as RES_GuildInfoDataContainer;
        if (data == null) return;
        gameObject.SetActive(true);

        // 길드 렙, 이름
        ui_container.GetNGUI<UILabel>(LB_TITLE).text = "LV." + data.guildEntity.level.ToString() + " " + data.guildEntity.name;

        // 길드 마크
        TableDataGuildFlag table_data = TableManager.instance.tableDataGuildFlag.GetData(data.guildEntity.markId);
        // An empty sprite name is used when the mark id has no flag row.
        ui_container.GetNGUI<UISprite>(SPT_GUILD_MARK).spriteName = table_data == null ? string.Empty : table_data.sprite_name;
       
        // 길드 경험치
        TableDataGuildLevel table_data2 = TableManager.instance.tableDataGuildLevel.GetData(data.guildEntity.level);
        // The bar gets the guild's experience against its level's required experience, or 0 of 0
        // when the level has no row.
        if (table_data2 != null)
            ui_container.GetNGUI<UI_ProgressBar>(PB_EXP).SetValue((int)data.guildEntity.exp, table_data2.exp);
        else
            ui_container.GetNGUI<UI_ProgressBar>(PB_EXP).SetValue(0, 0);

        // 길드 등수
        ui_container.GetNGUI<UILabel>(LB_RANKING_VALUE).text = (data.guildEntity.expRank == 0 ? "-" : data.guildEntity.expRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");

        // 길드마스터
        ui_container.GetNGUI<UILabel>(LB_MASTER_VALUE).text = data.guildEntity.masterUserNickname; 

        // 길드 승급전 순위
        ui_container.GetNGUI<UILabel>(LB_POINT_VALUE).text = (data.guildEntity.warRank == 0 ? "-" : data.guildEntity.warRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");

        // 가입인사
        ui_container.GetNGUI<UILabel>(LB_NOTICE).text = data.guildEntity.notice;

        // Unlike the attendance panel, the popup is registered on every open, even if the panel is
        // already open.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GUILD_INFO, new EventDelegate(CloseEvnet), null);
        IsOpen = true;
    }

    /// <summary>
    /// Hides the panel, calls SupportManager.CloseUI only if it was opened through EventOpen, then
    /// clears IsOpen.
    /// </summary>
    private void EventClose(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
        if (IsOpen)
        {
            SupportManager.instance.CloseUI((int)UI_TYPE.SCENE);
        }
        IsOpen = false;
    }

    /// <summary>
    /// Popup callback: it hides the panel and clears IsOpen without calling CloseUI.
    /// </summary>
    private void CloseEvnet()
    {
        gameObject.SetActive(false);
        IsOpen = false;
    }

	// 유저 상세 정보를 열면 길드 정보를 가림.
	private void EventOpenUserInfoDetail(EventManager.EventParam param_)
	{
		// Moving the panel 10000 units to the side hides it without deactivating the object, so
		// its event handlers and state stay as they are.
		transform.localPosition = new Vector3(10000f, 0, 0);
	}
	private void EventCloseUserInfoDetail(EventManager.EventParam param_)
	{
		// Brings the panel back to its parent's origin.
		transform.localPosition = Vector3.zero;
	}
}
