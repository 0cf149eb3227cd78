/*
 * Drives the guild-war defence allocation panel, which shows the three allocated general slots and
 * the tower slots for either the player's guild or the opponent. It also turns button clicks into
 * EventManager events for the guild-war manager. Awake looks up the widgets, collects each tower
 * object under SpriteFrame/PanelTowers, and registers handlers keyed on combinations of
 * UI_GuildWarManager states. Those handlers open the panel in an authority layout (taller frame
 * with action buttons) or a read-only layout, close it, or refill it through SetPanel. SetPanel
 * gives each tower a 1-based index, which EventClickedRegisteredTower reads back and forwards when
 * a tower is clicked.
 */
using UnityEngine;

public class UI_GuildWarPanelDefenceAllocate : MonoBehaviour
{
	/// <summary>
	/// Resolves widgets by their path under this transform; it is created in Awake, so every other
	/// method expects Awake to have run first.
	/// </summary>
	private NGUIContainer ui_container;

	private const string BT_CLOSE = "ButtonClose";

	private const string LB_GUILD_NAME = "LabelGuildName";
	private const string SPT_FRAME = "SpriteFrame";
	private const string SPT_FRAME_LINE = "SpriteFrameLine";

	private const string BT_SWITCH = "ButtonSwitch";
	private const string LB_SWITCH = "ButtonSwitch/Label";
	private const string BT_AUTO_ALLOCATE = "ButtonRandomAllocate";
	private const string BT_SETTING_COMPLETE = "ButtonSettingComplete";
	/// <summary>
	/// Slot buttons 1 to 3; the number in each path matches the slot number passed to GetMercenary
	/// in SetPanel and the param sent by the matching click handler.
	/// </summary>
	private const string BT_ALLOCATED_GENERAL1 = "AllocatedGeneral1";
	private const string BT_ALLOCATED_GENERAL2 = "AllocatedGeneral2";
	private const string BT_ALLOCATED_GENERAL3 = "AllocatedGeneral3";
	
	
	private const string SPT_ALLOCATED_GENERAL1 = "AllocatedGeneral1/SpriteIcon";
	private const string SPT_ALLOCATED_GENERAL2 = "AllocatedGeneral2/SpriteIcon";
	private const string SPT_ALLOCATED_GENERAL3 = "AllocatedGeneral3/SpriteIcon";
	
	private const string SPT_ALLOCATED_LEVEL1 = "AllocatedGeneral1/SpriteLevel";
	private const string SPT_ALLOCATED_LEVEL2 = "AllocatedGeneral2/SpriteLevel";
	private const string SPT_ALLOCATED_LEVEL3 = "AllocatedGeneral3/SpriteLevel";
	
	private const string LB_ALLOCATED_LEVEL1 = "AllocatedGeneral1/SpriteLevel/LabelLv";
	private const string LB_ALLOCATED_LEVEL2 = "AllocatedGeneral2/SpriteLevel/LabelLv";
	private const string LB_ALLOCATED_LEVEL3 = "AllocatedGeneral3/SpriteLevel/LabelLv";
	
	private const string LB_ALLOCATED_NAME1 = "AllocatedGeneral1/Name";
	private const string LB_ALLOCATED_NAME2 = "AllocatedGeneral2/Name";
	private const string LB_ALLOCATED_NAME3 = "AllocatedGeneral3/Name";
	
	/// <summary>
	/// One entry per tower, filled in Awake from children named Tower1 to TowerN; entry i holds the
	/// tower whose index is i + 1.
	/// </summary>
	private GameObject[] arr_allocated_tower = new GameObject[UI_GuildWarData.TOWER_NUM];
	/// <summary>
	/// The authority layout is 153 units taller (622 - 469) to make room for the divider line and
	/// the switch, auto-allocate and setting-complete buttons, which the read-only layout hides.
	/// </summary>
	private const int frame_height_has_authority = 622;
	private const int frame_height_no_authority = 469;

	void Awake()
	{
		ui_container = new NGUIContainer( transform );
		
		ui_container.GetNGUI<UIButton>( BT_CLOSE ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedCloseCloseButton )));
		// These lookups discard their result; the same paths are fetched again in SetPanel and the
		// open handlers.
		ui_container.GetNGUI<UILabel>( LB_GUILD_NAME );
		ui_container.GetNGUI<UISprite>( SPT_FRAME );
		ui_container.GetNGUI<UISprite>( SPT_FRAME_LINE );
		ui_container.GetNGUI<UIButton>( BT_SWITCH ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedSwitchButton )));
		ui_container.GetNGUI<UISprite>( LB_SWITCH );
		ui_container.GetNGUI<UIButton>( BT_AUTO_ALLOCATE ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedAutoAllocate )));
		ui_container.GetNGUI<UIButton>( BT_SETTING_COMPLETE ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedAllocateComplete )));
		ui_container.GetNGUI<UIButton>( BT_ALLOCATED_GENERAL1 ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedAllocatedGeneral1 )));
		ui_container.GetNGUI<UIButton>( BT_ALLOCATED_GENERAL2 ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedAllocatedGeneral2 )));
		ui_container.GetNGUI<UIButton>( BT_ALLOCATED_GENERAL3 ).onClick.Add( new EventDelegate(new EventDelegate.Callback(CreateEventClickedAllocatedGeneral3 )));
	
		ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL1 );
		ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL2 );	
		ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL3 );	

		ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL1 );
		ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL2 );	
		ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL3 );
		
		
		ui_container.GetNGUI<UILabel>( LB_ALLOCATED_LEVEL1 );
		ui_container.GetNGUI<UILabel>( LB_ALLOCATED_LEVEL2 );	
		ui_container.GetNGUI<UILabel>( LB_ALLOCATED_LEVEL3 );

		ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME1 );
		ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME2 );	
		ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME3 );

		for( int index = 0 ; index < UI_GuildWarData.TOWER_NUM; index++ )
		{
			// For index 0 this finds "SpriteFrame/PanelTowers/Tower1"; if a child is missing, Find
			// returns null and reading gameObject throws, so the hierarchy must hold TOWER_NUM
			// towers.
			arr_allocated_tower[index] = transform.Find( "SpriteFrame/PanelTowers/Tower" + (index+1) ).gameObject;
		}
		

		// This first event object holds four handlers that choose the layout, each with a state
		// string that joins UI_GuildWarManager states by commas. Here START_WAR together with the
		// open, authority and front states opens the authority layout.
		EventManager.EventObject eo = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER ,   EventManager.eEventPerformer.UI_GUILD_WAR_PANEL, gameObject );
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
		                UI_GuildWarManager.EVENT_STATE.OPEN_ALLOCATE_PANEL + "," + 
		                UI_GuildWarManager.EVENT_STATE.GET_AUTHORITY + "," +
		                UI_GuildWarManager.EVENT_STATE.SET_PANEL_FRONT + "," + 
		                UI_GuildWarManager.EVENT_STATE.START_WAR ,
		                new EventManager.EventFunc( EventOpenPanelAuthority ));

		// With REGISTERED_NO in place of START_WAR, the same states open the read-only layout
		// instead.
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
			 UI_GuildWarManager.EVENT_STATE.OPEN_ALLOCATE_PANEL + "," + 
			UI_GuildWarManager.EVENT_STATE.GET_AUTHORITY + "," +
			UI_GuildWarManager.EVENT_STATE.SET_PANEL_FRONT + "," + 
			UI_GuildWarManager.EVENT_STATE.REGISTERED_NO ,
			new EventManager.EventFunc( EventOpenPanelNoAuthority ));
		
		// Here GET_AUTHORITY carries a "!" prefix, unlike the two strings above; this combination
		// also opens the read-only layout.
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
			UI_GuildWarManager.EVENT_STATE.OPEN_ALLOCATE_PANEL + ",!" 
			+ UI_GuildWarManager.EVENT_STATE.GET_AUTHORITY  + ","
			+ UI_GuildWarManager.EVENT_STATE.SET_PANEL_FRONT,
			new EventManager.EventFunc( EventOpenPanelNoAuthority ));

		// Showing the opponent side pairs with the read-only layout; no authority state is part of
		// this string.
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
		                UI_GuildWarManager.EVENT_STATE.OPEN_ALLOCATE_PANEL + "," +  
		                UI_GuildWarManager.EVENT_STATE.SET_PANEL_OPPONENT,
		                new EventManager.EventFunc( EventOpenPanelNoAuthority ));

		// A separate event object binds OPEN_ALLOCATE_PANEL alone to closing, with false as the
		// last argument where the refill handlers below pass true.
		eo = EventManager.instance.CreateEventObject(	EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                             EventManager.eEventPerformer.UI_GUILD_WAR_PANEL, gameObject );
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
		                UI_GuildWarManager.EVENT_STATE.OPEN_ALLOCATE_PANEL ,
		                new EventManager.EventFunc( EventClosePanel ) , false);
		
		eo = EventManager.instance.CreateEventObject(	EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                             EventManager.eEventPerformer.GUILDWAR_MANAGER, gameObject );		
		// SET_PANEL_FRONT and SET_PANEL_OPPONENT refill the panel with the player's or the
		// opponent's data through SetPanel.
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
		                UI_GuildWarManager.EVENT_STATE.SET_PANEL_FRONT ,
		                new EventManager.EventFunc( EventSetPanelFriendly ) , true );
		
		eo = EventManager.instance.CreateEventObject(	EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                             EventManager.eEventPerformer.GUILDWAR_MANAGER, gameObject );		
		eo.SetEventFunc(	typeof( UI_GuildWarManager ).GetHashCode(),
		                UI_GuildWarManager.EVENT_STATE.SET_PANEL_OPPONENT ,
		                new EventManager.EventFunc( EventSetPanelEnemy  ) , true );
		
		eo = EventManager.instance.CreateEventObject(	EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                             EventManager.eEventPerformer.UI_GUILD_WAR_ALLOCATED_TOWER, gameObject );
		// Tower clicks arrive through the UI_GUILD_WAR_ALLOCATED_TOWER performer while the panel
		// is open with authority; the clicked tower's GameObject comes in the event param.
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode(),
		                UI_GuildWarManager.EVENT_STATE.OPEN_ALLOCATE_PANEL + "," +
		                UI_GuildWarManager.EVENT_STATE.GET_AUTHORITY ,
		                new EventManager.EventFunc( EventClickedRegisteredTower )  );

	}

	/// <summary>
	/// Fills every tower and general slot from UI_GuildWarData; enemy_ true reads the opponent's
	/// data and guild name, false the player's own. Each call rewrites every slot, except that an
	/// empty general slot keeps its old level label text while its level sprite is hidden.
	/// </summary>
	public void SetPanel( bool enemy_ )
	{
		UI_GuildWarData.Location location = null;
		UI_GuildWarAllocatedTower ui_tower = null;
		int tower_index = 0;

		for( int index = 0; index < arr_allocated_tower.Length; index++ )
		{
			// Tower indices are 1-based: array entry 0 gets index 1, and that index is both the
			// location key and the value echoed back when the tower is clicked.
			tower_index = index + 1;
			location = UI_GuildWarData.GetLocation( tower_index , enemy_ );
			
			ui_tower = arr_allocated_tower[index].GetComponent<UI_GuildWarAllocatedTower>();
			ui_tower.SetIndex( tower_index );
			ui_tower.SetInfo( location );
		}

		ui_container.GetNGUI<UILabel>( LB_GUILD_NAME ).text = enemy_ ? UI_GuildWarData.GetOppenentGuildName() : UI_GuildWarData.GetGuildName();
		
		UI_GuildWarData.Mercenary ds_mercenary = null;
		// Each general slot is filled the same way with slot numbers 1, 2 and 3; a null result
		// means nothing is allocated in that slot.
		ds_mercenary = UI_GuildWarData.GetMercenary( GuildStrengthType.General , 1 , enemy_);
		if(  ds_mercenary != null )
		{
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL1 ) , ds_mercenary.GetIconPath() );
			ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL1 ).alpha = 1f;
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_LEVEL1 ).text = ds_mercenary.GetLevelToString();
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME1 ).text = ds_mercenary.GetMonsterName();
		}
		else
		{
			// An empty slot shows the "None" sprite, hides the level badge by setting its alpha to
			// 0 and clears the name; the level label text is left unchanged.
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL1 ) , "None" );
			ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL1 ).alpha = 0f;
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME1 ).text = string.Empty;
		}


		ds_mercenary = UI_GuildWarData.GetMercenary(  GuildStrengthType.General , 2 , enemy_);
		if(  ds_mercenary != null )
		{
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL2 ) , ds_mercenary.GetIconPath() );
			ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL2 ).alpha = 1f;
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_LEVEL2 ).text = ds_mercenary.GetLevelToString();
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME2 ).text = ds_mercenary.GetMonsterName();

		}
		else
		{
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL2 ) , "None" );
			ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL2 ).alpha = 0f;
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME2 ).text = string.Empty;

		}


		ds_mercenary = UI_GuildWarData.GetMercenary( GuildStrengthType.General , 3 , enemy_);
		if(  ds_mercenary != null )
		{
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL3 ) , ds_mercenary.GetIconPath() );
			ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL3 ).alpha = 1f;
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_LEVEL3 ).text = ds_mercenary.GetLevelToString();
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME3 ).text = ds_mercenary.GetMonsterName();
		}
		else
		{
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_GENERAL3 ) , "None" );
			ui_container.GetNGUI<UISprite>( SPT_ALLOCATED_LEVEL3 ).alpha = 0f;
			ui_container.GetNGUI<UILabel>( LB_ALLOCATED_NAME3 ).text = string.Empty;
		}


		// The switch button names the list it will switch to: while TOWER_LIST is set it offers
		// the mercenary list, and while MERCENARY_LIST is set it offers the tower list. If neither
		// state is set, the label keeps its previous text.
		if( EventManager.instance.GetEventState( typeof( UI_GuildWarManager ).GetHashCode() ,UI_GuildWarManager.EVENT_STATE.TOWER_LIST ))
		{
			ui_container.GetNGUI<UILabel>( LB_SWITCH ).text = CommonMethod.GetLocalText( "IDS_GuildWar_Msg_ViewMercList" );
		}
		else if( EventManager.instance.GetEventState( typeof( UI_GuildWarManager ).GetHashCode() , UI_GuildWarManager.EVENT_STATE.MERCENARY_LIST ))
		{
			ui_container.GetNGUI<UILabel>( LB_SWITCH ).text = CommonMethod.GetLocalText( "IDS_GuildWar_Msg_ViewTowerList" );
		}
	}

	private void CreateEventClickedOpenGeneralPanel()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_SELECT_GENERAL ,
		                                          EventManager.eEventDisseminate.None );
	}

	/// <summary>
	/// Each click handler raises an event from GUILDWAR_MANAGER, with a performer naming the action
	/// and no dissemination; the guild-war manager decides what follows.
	/// </summary>
	private void CreateEventClickedCloseCloseButton()
	{
		EventManager.instance.CreateEventRegister( 	EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_DEFENCE,
		                                          EventManager.eEventDisseminate.None );
		
	}

	private void CreateEventClickedSwitchButton()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_MANAGER ,
		                                          EventManager.eEventDisseminate.None );

	}

	private void CreateEventClickedAutoAllocate()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_AUTO_ALLOCATE ,
		                                          EventManager.eEventDisseminate.None );

	}

	private void CreateEventClickedAllocateComplete()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_ALLOCATE_COMPLETE ,
		                                          EventManager.eEventDisseminate.None );
 	
	}

	/// <summary>
	/// The three general-slot handlers raise the same event and differ only in the slot number, 1,
	/// 2 or 3, placed in the param.
	/// </summary>
	private void CreateEventClickedAllocatedGeneral1()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_ALLOCATED_GENERAL ,
		                                          EventManager.eEventDisseminate.None ).event_param.param = 1;
	}

	private void CreateEventClickedAllocatedGeneral2()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_ALLOCATED_GENERAL ,
		                                          EventManager.eEventDisseminate.None ).event_param.param = 2;

	}

	private void CreateEventClickedAllocatedGeneral3()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_ALLOCATED_GENERAL ,
		                                          EventManager.eEventDisseminate.None ).event_param.param = 3;

	}

	/// <summary>
	/// Authority layout: taller frame, divider line and the three action buttons shown, and only
	/// then is the panel itself activated.
	/// </summary>
	public void EventOpenPanelAuthority( EventManager.EventParam event_param_ )
	{
		ui_container.GetNGUI<UISprite>( SPT_FRAME ).height = frame_height_has_authority;
		ui_container.GetNGUI<UISprite>( SPT_FRAME_LINE ).gameObject.SetActive( true );
		ui_container.GetNGUI<UIButton>( BT_SWITCH ).gameObject.SetActive( true );
		ui_container.GetNGUI<UIButton>( BT_AUTO_ALLOCATE ).gameObject.SetActive( true );
		ui_container.GetNGUI<UIButton>( BT_SETTING_COMPLETE ).gameObject.SetActive( true );


		gameObject.SetActive( true );
	}

	/// <summary>
	/// Read-only layout: mirrors the authority handler, with the shorter frame and the line and
	/// buttons hidden.
	/// </summary>
	public void EventOpenPanelNoAuthority( EventManager.EventParam event_param_ )
	{
		ui_container.GetNGUI<UISprite>( SPT_FRAME ).height = frame_height_no_authority;
		ui_container.GetNGUI<UISprite>( SPT_FRAME_LINE ).gameObject.SetActive( false );
		ui_container.GetNGUI<UIButton>( BT_SWITCH ).gameObject.SetActive( false );
		ui_container.GetNGUI<UIButton>( BT_AUTO_ALLOCATE ).gameObject.SetActive( false );
		ui_container.GetNGUI<UIButton>( BT_SETTING_COMPLETE ).gameObject.SetActive( false );

		gameObject.SetActive( true );
	}

	public void EventClosePanel( EventManager.EventParam event_param_ )
	{
		gameObject.SetActive( false );
	}

	public void EventSetPanelFriendly( EventManager.EventParam event_param_ )
	{
		SetPanel( false );
	}

	public void EventSetPanelEnemy( EventManager.EventParam event_param_ )
	{
		SetPanel( true );
	}

	/// <summary>
	/// Ignores a param that is not a GameObject or lacks a UI_GuildWarAllocatedTower. Otherwise it
	/// forwards that tower's 1-based index, set by SetPanel, as the UI_GUILD_WAR_REGISTERED_TOWER
	/// param.
	/// </summary>
	private void EventClickedRegisteredTower( EventManager.EventParam event_param_ )
	{
		GameObject go = event_param_.param as GameObject;
		if( go == null )
			return;
		
		UI_GuildWarAllocatedTower ui_allocated_tower = go.GetComponent<UI_GuildWarAllocatedTower>();
		
		if( ui_allocated_tower == null )
			return;
		
		EventManager.instance.CreateEventRegister<EventManager.EventParam>( EventManager.eEventPerformer.GUILDWAR_MANAGER ,
			EventManager.eEventPerformer.UI_GUILD_WAR_REGISTERED_TOWER ,
			EventManager.eEventDisseminate.None ).event_param.param = ui_allocated_tower.index;
		
	}
}
