/*
 * Shows one mercenary slot under a tower: icon, level badge, name and an arrow marker. Awake
 * subscribes the arrow toggles to events, the tower sets index and calls SetInfo, and a click
 * posts index as an event.
 */
using UnityEngine;

/// <summary>
/// ギルド戦 配置終了 派遣傭兵 （派遣塔配下）.
/// </summary>
public class UI_GuildWarAllocatedMercenaryItem : MonoBehaviour
{
	public int index = 0;

	private NGUIContainer ui_container;

	private const string SPT_ICON = "SpriteMonster";
	private const string SPT_ARROW = "SpriteArrow";
	private const string SPT_LEVEL_MON = "SpriteLevelMonster";
	private const string LB_LEVEL_MON = SPT_LEVEL_MON + "/LabelLv";
	private const string LB_NAME_MON = "NameMonster";

	public UI_GuildWarAllocatedMercenaryItem(){}

	private void Awake()
	{
		ui_container = new NGUIContainer( this.transform );

		ui_container.GetNGUI<UISprite>( SPT_ICON );
		ui_container.GetNGUI<UISprite>( SPT_ARROW );
		ui_container.GetNGUI<UISprite>( SPT_LEVEL_MON );
		ui_container.GetNGUI<UILabel>( LB_LEVEL_MON );
		ui_container.GetNGUI<UILabel>( LB_NAME_MON );

		// 塔
		EventManager.EventObject e = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER, EventManager.eEventPerformer.UI_GUILD_WAR_PANEL, gameObject );
		// Id 13 is bound twice, showing the arrow under the true flag and hiding it under false;
		// id 16 can only hide it.
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 13, EventOnArrow, true );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 13, EventOffArrow, false );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 16, EventOffArrow, false );

		// 傭兵
		e = EventManager.instance.CreateEventObject( 8/*GuildWar*/, 17/*BattlefieldLocator*/, gameObject );
		// This second object uses raw performer numbers but binds the same arrow pair to id 13.
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 13, EventOnArrow, true );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 13, EventOffArrow, false );
	}

	/// <summary>
	/// 情報を設定.
	/// </summary>
	public void SetInfo( UI_GuildWarData.Mercenary _soldier )
	{
		// A null soldier gives an empty slot: "None" icon, badge at zero alpha, blank name; the
		// level label text keeps its old value.
		if( _soldier == null ){
			ui_container.GetNGUI<UISprite>( SPT_ICON ).spriteName = "None";
			ui_container.GetNGUI<UISprite>( SPT_LEVEL_MON ).alpha = 0.0f;
			ui_container.GetNGUI<UILabel>( LB_NAME_MON ).text = string.Empty;
		}
		else{
			CommonMethod.SetSprite( ui_container.GetNGUI<UISprite>( SPT_ICON ), _soldier.GetIconPath() );
			// The badge is restored to full alpha because an earlier empty call may have zeroed
			// it.
			ui_container.GetNGUI<UISprite>( SPT_LEVEL_MON ).alpha = 1.0f;
			ui_container.GetNGUI<UILabel>( LB_LEVEL_MON ).text = _soldier.GetLevelToString();
			ui_container.GetNGUI<UILabel>( LB_NAME_MON ).text = _soldier.GetMonsterName();
		}
	}

	public void CreateEventOnClick()
	{
		EventManager.Event e = EventManager.instance.CreateEventRegister(
			8/*GuildWar*/,
			18,
			EventManager.eEventDisseminate.None
		);
		// The payload is the index set by the tower's SetIndex, e.g. 302 for slot 2 of tower 3.
		e.event_param.param = index;
	}

	public void EventOnArrow( EventManager.EventParam event_param_ )
	{
		ui_container.GetNGUI<UISprite>( SPT_ARROW ).gameObject.SetActive( true );
	}

	public void EventOffArrow( EventManager.EventParam event_param_ )
	{
		ui_container.GetNGUI<UISprite>( SPT_ARROW ).gameObject.SetActive( false );
	}
}
