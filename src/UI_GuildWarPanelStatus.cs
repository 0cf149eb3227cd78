/*
 * Shows the guild-war status header: both guilds' names, marks, combat power, scores with progress
 * bars and attack counts, plus the war phase, the remaining time and the attack-chance counter,
 * all read from UI_GuildWarData. Awake registers EventSetPanel and EventSetTime on
 * SET_PANEL_STATUS under separate performers, and ties the my-guild and opponent state events to
 * which switch button is visible. The buttons only raise events for the guild-war manager. When
 * stars were gained since the last refresh, EventSetPanel also plays a particle effect and resets
 * the star count.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class UI_GuildWarPanelStatus : MonoBehaviour
{
	private NGUIContainer ui_container;

	private const string BT_STATE = "State/State";

	private const string LB_MY_GUILD_NAME = "MyGuild/LabelGuildName";
	private const string LB_MY_GUILD_COMBAT_POWER = "MyGuild/LabelCombatPower";
	private const string LB_MY_GUILD_SCORE = "LabelMyGuildScore";
	private const string SPT_MY_GUILD_SCORE = "MyProgressBar/SpriteForeground";
	private const string LB_MY_GUILD_ATTACK_COUNT = "MyGuild/LabelAttackCount";

	private const string LB_ENEMY_GUILD_NAME = "EnemyGuild/LabelGuildName";
	private const string LB_ENEMY_GUILD_COMBAT_POWER = "EnemyGuild/LabelCombatPower";
	private const string LB_ENEMY_GUILD_SCORE = "LabelEnemyGuildScore";
	private const string SPT_ENEMY_GUILD_SCORE = "EnemyProgressBar/SpriteForeground";
	private const string LB_ENEMY_GUILD_ATTACK_COUNT = "EnemyGuild/LabelAttackCount";

	private const string LB_WAR_STATE = "LabelWarDuration";
	private const string LB_WAR_TIME = "LabelWarDurationTime";

	private const string BT_MY_GUILD = "SwitchButton/MyGuildButton";
	private const string BT_OPPENENT_GUILD = "SwitchButton/OppenentGuildButton";

	private const string SPT_MY_GUILD_ICON = "MyGuild/SpriteMarkIcon";
	private const string SPT_OPPENENT_GUILD_ICON = "EnemyGuild/SpriteMarkIcon";


	private const string BT_MYGUILD_ENCAMPMENT = "MyGuildEncampmentButton";
	private const string BT_ENEMY_ENCAMPMENT = "EnemyEncampmentButton";

	private const string LB_ATTACK_CHANCE = "AttckChance/Label";

	/// <summary>
	/// First ParticleSystem found among the children; it may be null, in which case Awake skips
	/// hiding it.
	/// </summary>
	private ParticleSystem particle_system;

	void Awake()
	{
		ui_container = new NGUIContainer( transform );

		ui_container.GetNGUI<UIButton>( BT_STATE ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClckcedStateChange )) );

		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_NAME );
		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_COMBAT_POWER );
		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_SCORE  );
		ui_container.GetNGUI<UISprite>( SPT_MY_GUILD_SCORE  );
		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_ATTACK_COUNT );


		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_NAME );
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_COMBAT_POWER );
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_SCORE );
		ui_container.GetNGUI<UISprite>( SPT_ENEMY_GUILD_SCORE );
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_ATTACK_COUNT );

		ui_container.GetNGUI<UISprite>( SPT_MY_GUILD_ICON );
		ui_container.GetNGUI<UISprite>( SPT_OPPENENT_GUILD_ICON );

		ui_container.GetNGUI<UILabel>( LB_WAR_STATE );
		ui_container.GetNGUI<UILabel>( LB_WAR_TIME );

		ui_container.GetNGUI<UIButton>( BT_MY_GUILD ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClickedSwitchButton )) );
		ui_container.GetNGUI<UIButton>( BT_OPPENENT_GUILD ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClickedSwitchButton )));

		ui_container.GetNGUI<UIButton>( BT_MYGUILD_ENCAMPMENT ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClickedMyGuildEncampmentButton )));
		ui_container.GetNGUI<UIButton>( BT_ENEMY_ENCAMPMENT ).onClick.Add( new EventDelegate( new EventDelegate.Callback( CreateEventClickedEnemyEncampmentButton )));

		ui_container.GetNGUI<UILabel>( LB_ATTACK_CHANCE );

		particle_system = GetComponentInChildren<ParticleSystem>();
		
		// Turning off playOnAwake and hiding the object keeps the effect from showing until
		// CoroutineStarEffect activates it.
		if( particle_system != null)
		{
			particle_system.playOnAwake = false;
			particle_system.gameObject.SetActive( false );
		}

		// Handlers are keyed on the UI_GuildWarManager type hash, the same key the other guild-war
		// panels use.
		EventManager.EventObject eo = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER , EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_STATE,gameObject);
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                UI_GuildWarManager.EVENT_STATE.SET_PANEL_STATUS ,
		                new EventManager.EventFunc( EventSetPanel ) , true );
	
		eo = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER , EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_STATE_TIME,gameObject);
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                UI_GuildWarManager.EVENT_STATE.SET_PANEL_STATUS ,
		                new EventManager.EventFunc( EventSetTime ) , true );


		eo = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER , EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_STATE_SWITCH ,gameObject);
		// The mapping is crossed: setting the my-guild state shows only the opponent button, and
		// setting the opponent state shows only the my-guild button, so the visible button names
		// the other side. Both buttons raise the same switch event.
		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                UI_GuildWarManager.EVENT_STATE.SET_MY_GUILD_STATE ,
		                new EventManager.EventFunc( EventClickedSwitchButtonOppenentGuild ) , true );

		eo.SetEventFunc( 	typeof( UI_GuildWarManager ).GetHashCode() ,
		                UI_GuildWarManager.EVENT_STATE.SET_OPPENENT_GUILD_STATE ,
		                new EventManager.EventFunc( EventClickedSwitchButtonMyGuild ) , true );
	}
	
	public void EventSetPanel( EventManager.EventParam event_param_ )
	{
		// acquire_star is reset inside the coroutine, so the effect plays once per gain rather
		// than on every refresh.
		if( UI_GuildWarData.acquire_star > 0 )
		{
			StartCoroutine( CoroutineStarEffect() );
		}

		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_NAME ).text = UI_GuildWarData.GetGuildName();
		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_COMBAT_POWER ).text = UI_GuildWarData.GetGuildCombatPower().ToString();
		
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_NAME ).text = UI_GuildWarData.GetOppenentGuildName();
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_COMBAT_POWER ).text = UI_GuildWarData.GetOppenentGuildCombatPower().ToString();
		
		// Only MAINTENANCE and BATTLE have localized labels; any other state shows a fixed
		// fallback string.
		ui_container.GetNGUI<UILabel>( LB_WAR_STATE).text = UI_GuildWarData.GetGuildWarState() == GuildWarState.MAINTENANCE ? CommonMethod.GetLocalText( "IDS_GuildWar_Main_Status_PreparePeriod" ) : 
			UI_GuildWarData.GetGuildWarState() == GuildWarState.BATTLE ? CommonMethod.GetLocalText( "IDS_GuildWar_Main_Status_OnFire") :
				"상태오류";
		
		ui_container.GetNGUI<UISprite>( SPT_MY_GUILD_ICON ).spriteName = UI_GuildWarData.GetGuildMark();
		ui_container.GetNGUI<UISprite>( SPT_OPPENENT_GUILD_ICON ).spriteName = UI_GuildWarData.GetOppenentGuildMark();

		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_SCORE ).text = UI_GuildWarData.GetGuildTotalScore().ToString();
		// fillAmount is the score ratio, so a score of 30 out of a 120 maximum gives 0.25; the
		// float casts keep integer division from truncating that to 0.
		ui_container.GetNGUI<UISprite>( SPT_MY_GUILD_SCORE ).fillAmount = (float)UI_GuildWarData.GetGuildTotalScore()/(float)UI_GuildWarData.GetGuildMaxScore();

		// The player's guild shows "count / max" with spaces around the slash, while the enemy
		// line below uses "count/max".
		ui_container.GetNGUI<UILabel>( LB_MY_GUILD_ATTACK_COUNT ).text =CommonMethod.GetLocalText("IDS_Guild_WarCount") + " "
																				+ UI_GuildWarData.GetGuildAttackCount()+" / "+UI_GuildWarData.GetGuildAttackMaxCount();
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_SCORE ).text = UI_GuildWarData.GetOppenentTotalScore().ToString();
		ui_container.GetNGUI<UISprite>( SPT_ENEMY_GUILD_SCORE ).fillAmount = (float)UI_GuildWarData.GetOppenentTotalScore()/(float)UI_GuildWarData.GetOppenentMaxScore();
		ui_container.GetNGUI<UILabel>( LB_ENEMY_GUILD_ATTACK_COUNT ).text = CommonMethod.GetLocalText("IDS_Guild_WarCount") + " "
																				+UI_GuildWarData.GetOppenentAttackCount() +"/"+ UI_GuildWarData.GetOppenentAttackMaxCount();
		
		// Reads as the localized label followed by "(current/max)", so 2 of 5 battles gives
		// "(2/5)".
		ui_container.GetNGUI<UILabel>( LB_ATTACK_CHANCE ).text = CommonMethod.GetLocalText("IDS_GuildWar_Main_AtkOpp")+"(" +UI_GuildWarData.GetCurBattleCout().ToString()+"/"+ UI_GuildWarData.GetMaxBattleCout().ToString() +")";

	}

	/// <summary>
	/// Resets the star count first, shows the particle object and waits half a second; Stop
	/// followed by Play then restarts the effect from its beginning.
	/// </summary>
	IEnumerator CoroutineStarEffect()
	{
		UI_GuildWarData.acquire_star = 0;
		particle_system.gameObject.SetActive( true );
		yield return new WaitForSeconds( 0.5f );
		particle_system.Stop();
		particle_system.Play();

	}

	public void EventSetTime( EventManager.EventParam event_param_ )
	{
		// Negative components are clamped to zero. Only the Hours and Minutes components are used,
		// so 1 day 2 hours 5 minutes reads as 2 hours 5 minutes, and 2:45 gives "2" + hour text +
		// "45" + minute text.
		TimeSpan remaind_time = UI_GuildWarData.GetRemaindTime();
		int hour = remaind_time.Hours > 0 ? remaind_time.Hours : 0;
		int min = remaind_time.Minutes > 0 ? remaind_time.Minutes : 0;
		ui_container.GetNGUI<UILabel>( LB_WAR_TIME).text = hour + CommonMethod.GetLocalText("IDS_Guild_Main_OfflineHour") + min + CommonMethod.GetLocalText("IDS_Status_Min");
	}

	
	public void EventClickedSwitchButtonMyGuild( EventManager.EventParam param_ )
	{
		ui_container.GetNGUI<UIButton>( BT_MY_GUILD ).gameObject.SetActive( true );
		ui_container.GetNGUI<UIButton>( BT_OPPENENT_GUILD ).gameObject.SetActive( false );
		
	}

	public void EventClickedSwitchButtonOppenentGuild( EventManager.EventParam param_ )
	{
		ui_container.GetNGUI<UIButton>( BT_MY_GUILD ).gameObject.SetActive( false );
		ui_container.GetNGUI<UIButton>( BT_OPPENENT_GUILD ).gameObject.SetActive( true );
	}
	
	/// <summary>
	/// Raises UI_GUILD_WAR_STATE_CHANGE with an explicit null param, while
	/// CreateEventClckcedStateChange, wired to the state button in Awake, raises the same event
	/// without setting the param.
	/// </summary>
	public void CreateEventOnClick()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_STATE_CHANGE ,
		                                          EventManager.eEventDisseminate.None ).event_param.param = null;
	}
	
	public void CreateEventClickedFinishGuildWar()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_FINISH ,
		                                          EventManager.eEventDisseminate.None );
	}

	/// <summary>
	/// Wired to both switch buttons in Awake; which side is shown next is left to the manager.
	/// </summary>
	public void CreateEventClickedSwitchButton()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_SWITCH_GUILD ,
		                                          EventManager.eEventDisseminate.None ).event_param.param = null;
	}


	/// <summary>
	/// The two encampment buttons open the allocation detail for the player's guild or for the
	/// enemy, each through its own performer.
	/// </summary>
	public void CreateEventClickedMyGuildEncampmentButton()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_DETAIL_ALLOCATED,
		                                          EventManager.eEventDisseminate.None );
	}

	public void CreateEventClickedEnemyEncampmentButton()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_PANEL_DETAIL_ALLOCATED_ENEMY,
		                                          EventManager.eEventDisseminate.None ); 
	}
	public void CreateEventClckcedStateChange()
	{
		EventManager.instance.CreateEventRegister( EventManager.eEventPerformer.GUILDWAR_MANAGER , 
		                                          EventManager.eEventPerformer.UI_GUILD_WAR_STATE_CHANGE ,
		                                          EventManager.eEventDisseminate.None );
	}


}
