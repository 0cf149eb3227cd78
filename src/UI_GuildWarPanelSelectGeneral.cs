/*
 * Shows the player's prepared general mercenaries in a scroll list, reusing pooled rows built from
 * a prefab loaded in Awake. Start registers handlers that open or close the panel depending on how
 * START_WAR accompanies OPEN_PANEL, and that refill the list under the mercenary-select performer.
 * The close and decision buttons only raise events for the guild-war manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_GuildWarPanelSelectGeneral : MonoBehaviour
{
	/// <summary>
	/// Pool of scroll rows: rows are only ever added, never destroyed, and rows beyond the current
	/// mercenary count stay hidden.
	/// </summary>
	private List<GameObject> lst_scroll_item;
	private GameObject prefab_scroll_item;
	private NGUIContainer ui_container;

	private const string TS_FRAME = "SpriteFrame";
	private const string BT_CLOSE = "CloseButton";
	private const string BT_DECISION = "DecisionButton"; 
	private const string SV_SCROLL_VIEW = "Scroll View";
	private const string GR_GRID = "Scroll View";


	void Awake()
	{
		lst_scroll_item = new List<GameObject>();
		// Loaded once; every new row is a copy of this prefab.
		prefab_scroll_item = RENNOTIA.AssetBundleManager.instance.Load( "Prefabs/OutGame/" + "GuildWar/" + "GuildWarPreparedGeneralScrollItem" , false , false ) as GameObject;
		
		ui_container = new NGUIContainer( transform );

		ui_container.GetNGUI<UIButton>( BT_CLOSE ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClickedCloseButton )));
		ui_container.GetNGUI<UIButton>( BT_DECISION ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClickedDecisionButton ) ));

		ui_container.GetNGUI<UIScrollView>( SV_SCROLL_VIEW );
		ui_container.GetNGUI<UIGrid>( GR_GRID);


	}

	void Start ()
	{
		EventManager.EventObject eo = EventManager.instance.CreateEventObject(EventManager.eEventPerformer.GUILDWAR_MANAGER , EventManager.eEventPerformer.UI_GUILD_WAR_PANEL,gameObject);
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                 UI_GuildWarManager.EVENT_STATE.OPEN_PANEL + "," + 
		                 UI_GuildWarManager.EVENT_STATE.START_WAR ,
		                 new EventManager.EventFunc( EventOpenPanel ) );
		// Same states as the registration above, but with START_WAR prefixed by "!" and bound to
		// closing instead of opening.
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                 UI_GuildWarManager.EVENT_STATE.OPEN_PANEL + ",!" + 
		                 UI_GuildWarManager.EVENT_STATE.START_WAR ,
		                 new EventManager.EventFunc( EventClosePanel ) );

		eo = EventManager.instance.CreateEventObject(EventManager.eEventPerformer.GUILDWAR_MANAGER , EventManager.eEventPerformer.UI_GUILD_WAR_PANEL,gameObject);
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                 UI_GuildWarManager.EVENT_STATE.OPEN_PANEL ,
		                 new EventManager.EventFunc( EventClosePanel ) , false);

		eo = EventManager.instance.CreateEventObject(EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                             EventManager.eEventPerformer.UI_GUILD_WAR_POPUP_MERCENARY_SELECT,gameObject);
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                 UI_GuildWarManager.EVENT_STATE.OPEN_PANEL ,
		                 new EventManager.EventFunc( EventSetPanel ) , true );
	}

	private void EventOpenPanel( EventManager.EventParam event_param_ )
	{
		gameObject.SetActive( true );
	}

	private void EventClosePanel( EventManager.EventParam event_param_ )
	{
		gameObject.SetActive( false );
	}
	public void CreateEventClickedCloseButton()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_MERCENARY_SCROLL_ITEM ,
		                                          EventManager.eEventDisseminate.None );
	}

	public void CreateEventClickedDecisionButton()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_MERCENARY_SCROLL ,
		                                          EventManager.eEventDisseminate.None );
	}

	/// <summary>
	/// Rebuilds the list from GetMercenaries(General, false). With 5 pooled rows and 3 mercenaries,
	/// rows 0-2 are refilled and shown while rows 3-4 stay hidden; with 3 rows and 5 mercenaries,
	/// two rows are added under the scroll view.
	/// </summary>
	private void EventSetPanel( EventManager.EventParam event_param_ )
	{

		// Hides every row first so that leftover rows from a longer previous list do not stay
		// visible.
		for( int index = 0; index < lst_scroll_item.Count; index++ )
		{
			lst_scroll_item[index].SetActive( false );
		}

		List<UI_GuildWarData.Mercenary> lst_mercenary = UI_GuildWarData.GetMercenaries( GuildStrengthType.General , false );

		GameObject go_scroll_item = null;
		UI_GuildWarPreparedGeneralScrollItem ui_scroll_item = null;
		
		for( int index = 0; index < lst_mercenary.Count; index++ )
		{
			if( index < lst_scroll_item.Count  )
			{
				go_scroll_item = lst_scroll_item[index];
			}
			else
			{
				go_scroll_item = NGUITools.AddChild( ui_container.GetNGUI<UIScrollView>( SV_SCROLL_VIEW ).gameObject , prefab_scroll_item );
				lst_scroll_item.Add( go_scroll_item);
			}
			
			ui_scroll_item = go_scroll_item.GetComponent<UI_GuildWarPreparedGeneralScrollItem>();
			if( go_scroll_item != null )
			{
				ui_scroll_item.SetInfo( lst_mercenary[index ] );
				ui_scroll_item.gameObject.SetActive( true );
			}
			
		}
		// Layout runs with the panel forced active, then the saved active state is restored, so
		// refilling a hidden panel leaves it hidden.
		bool active = gameObject.activeSelf;
		gameObject.SetActive( true );
		ui_container.GetNGUI<UIGrid>( GR_GRID ).Reposition();
		ui_container.GetNGUI<UIScrollView>( SV_SCROLL_VIEW ).ResetPosition();
		
		gameObject.SetActive( active );
	}
}
