/*
 * Shows one dispatched tower with its row of mercenary slot items, plus an arrow marker that
 * guild-war events switch on and off. Awake caches the widgets and finds the child slot
 * components; SetIndex then gives each slot an encoded index, and one of the two SetInfo overloads
 * fills the tower and its slots, either from a mercenary or from an opponent location. A click
 * posts this GameObject itself as the event payload. Also declared is an event-parameter subclass
 * holding a start flag, two name strings, a star count, a rate and an order byte.
 */
using UnityEngine;

// ========================================================================

public class EventParamGuildWarUserCombatStartEnd : EventManager.EventParam
{
	public bool		is_start;
	public string	attacker;
	public string	defender;
	public int		star;
	public int		destroyed_rate;
	public byte		attack_order;
}

// ========================================================================

/// <summary>
/// ギルド戦 配置終了 派遣塔.
/// </summary>
public class UI_GuildWarAllocatedTower : MonoBehaviour
{
	public int index = 0;

	private NGUIContainer ui_container;

	private const string SPT_ARROW	= "SpriteArrow";
	private const string SPT_EFFECT	= "SpriteEffect";
	private const string SPT_TOWER	= "SpriteTower";
	private const string SPT_LEVEL	= "SpriteLevel";
	private const string LB_LEVEL	= SPT_LEVEL + "/LabelLv";
	private const string LB_NAME	= "Name";

	/// <summary>
	/// One entry per slot; the length must match the number of "SpriteMonsterN" children found in
	/// Awake.
	/// </summary>
	private UI_GuildWarAllocatedMercenaryItem[] mercenary_item = new UI_GuildWarAllocatedMercenaryItem[UI_GuildWarData.MERCENARY_NUM_PER_TOWER];

	public UI_GuildWarAllocatedTower(){}

	private void Awake()
	{
		ui_container = new NGUIContainer( this.transform );

		ui_container.GetNGUI<UISprite>( SPT_ARROW );
		ui_container.GetNGUI<UISprite>( SPT_EFFECT );
		ui_container.GetNGUI<UISprite>( SPT_TOWER );
		ui_container.GetNGUI<UISprite>( SPT_LEVEL );
		ui_container.GetNGUI<UILabel>( LB_LEVEL );
		ui_container.GetNGUI<UILabel>( LB_NAME );

		// 塔
		EventManager.EventObject e = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER, EventManager.eEventPerformer.UI_GUILD_WAR_PANEL, gameObject );
		// The tower uses id 10 where the slot items use 13, so the tower arrow and slot arrows
		// respond to different events; id 16 only hides it.
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 10, EventOnArrow, true );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 10, EventOffArrow, false );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 16, EventOffArrow, false );

		// 傭兵
		e = EventManager.instance.CreateEventObject( 8/*GuildWar*/, 17/*BattlefieldLocator*/, gameObject );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 10, EventOnArrow, true );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 10, EventOffArrow, false );

		for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++ ){
			// Children are named from 1, so slot i is "SpriteMonster" + (i + 1); a missing child
			// makes Find return null and the GetComponent call fails.
			mercenary_item[i] = transform.Find( "SpriteMonster" + ( i + 1 ) ).GetComponent<UI_GuildWarAllocatedMercenaryItem>();
		}
	}

	public void CreateEventOnClick()
	{
		EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
			EventManager.eEventPerformer.GUILDWAR_MANAGER,
			EventManager.eEventPerformer.UI_GUILD_WAR_ALLOCATED_TOWER,
			EventManager.eEventDisseminate.None
		);
		// Unlike the slot items, which send an int index, the tower sends its own GameObject.
		e.event_param.param = gameObject;
	}

	public void EventOnArrow( EventManager.EventParam event_param_ )
	{
		ui_container.GetNGUI<UISprite>( SPT_ARROW ).gameObject.SetActive( true );
	}

	public void EventOffArrow( EventManager.EventParam event_param_ )
	{
		ui_container.GetNGUI<UISprite>( SPT_ARROW ).gameObject.SetActive( false );
	}

	public void SetIndex( int index_ )
	{
		index = index_;

		for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++){
			// Encodes tower and slot in one int: tower 3 gives 301, 302 and so on, which stays
			// unambiguous only while a tower has fewer than 100 slots.
			mercenary_item[i].index = ( index * 100 ) + ( i + 1 );
		}
	}

	/// <summary>
	/// 派遣傭兵のコールバック付き情報設定
	/// </summary>
	/// <param name="mercenary_">Mercenary_.</param>
	public void SetInfo( UI_GuildWarData.Mercenary mercenary_ )
	{
		// An empty tower hides the tower sprite and level badge but leaves the effect at half
		// alpha, and disables every slot.
		if( mercenary_ == null ){
			ui_container.GetNGUI<UISprite>( SPT_TOWER ).alpha = 0.0f;
			ui_container.GetNGUI<UISprite>( SPT_EFFECT ).alpha = 0.5f;
			ui_container.GetNGUI<UISprite>( SPT_LEVEL ).alpha = 0.0f;
			ui_container.GetNGUI<UILabel>( LB_NAME ).text = string.Empty;

			for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++ ){
				mercenary_item[i].gameObject.SetActive( false );
				mercenary_item[i].SetInfo( null );
			}
		} else {
			// The tower sprite comes from the mercenary's dispose-sprite path, and alpha is raised
			// again since an empty call may have zeroed it.
			CommonMethod.SetSprite( ui_container.GetNGUI<UISprite>( SPT_TOWER ), mercenary_.GetDisposeSpritePath() );
			ui_container.GetNGUI<UISprite>( SPT_TOWER ).alpha = 1.0f;
			ui_container.GetNGUI<UISprite>( SPT_EFFECT ).alpha = 1.0f;

			for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++ ){
				// Activating before SetInfo matters: the slot's SetInfo uses the container built
				// in its own Awake, which runs when the object first becomes active.
				mercenary_item[i].gameObject.SetActive( true );
				// Each slot gets the mercenary's child at the same position, so slot i shows
				// GetChildMercenary(i), which may be null and then shows empty.
				mercenary_item[i].SetInfo( mercenary_.GetChildMercenary(i) );
			}
				// The level badge and name are set after the loop, reading from the tower
				// mercenary itself, not its children.
				ui_container.GetNGUI<UISprite>( SPT_LEVEL ).alpha = 1.0f;
				ui_container.GetNGUI<UILabel>( LB_LEVEL ).text = mercenary_.GetLevelToString();
				ui_container.GetNGUI<UILabel>( LB_NAME ).text = mercenary_.GetMonsterName();
		}
	}

	/// <summary>
	/// 対戦相手の塔の情報をセットする
	/// </summary>
	/// <param name="location_">Location.</param>
	public void SetInfo( UI_GuildWarData.Location location_ )
	{
		// Both a null location and a location without a Tower mercenary fall back to the same
		// empty look as the other overload.
		if( location_ == null ){
			ui_container.GetNGUI<UISprite>( SPT_TOWER ).alpha = 0.0f;
			ui_container.GetNGUI<UISprite>( SPT_EFFECT ).alpha = 0.5f;
			ui_container.GetNGUI<UISprite>( SPT_LEVEL ).alpha = 0.0f;
			ui_container.GetNGUI<UILabel>( LB_NAME ).text = string.Empty;

			for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++ ){
				mercenary_item[i].gameObject.SetActive( false );
				mercenary_item[i].SetInfo( null );
			}
		} else {
			UI_GuildWarData.Mercenary m = location_.GetMercenary( GuildStrengthType.Tower );
			if( m == null ){
				ui_container.GetNGUI<UISprite>( SPT_TOWER ).alpha = 0.0f;
				ui_container.GetNGUI<UISprite>( SPT_EFFECT ).alpha = 0.5f;
				ui_container.GetNGUI<UISprite>( SPT_LEVEL ).alpha = 0.0f;
				ui_container.GetNGUI<UILabel>( LB_NAME ).text = string.Empty;

				for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++ ){
					mercenary_item[i].gameObject.SetActive( false );
					mercenary_item[i].SetInfo( null );
				}
			} else {
				CommonMethod.SetSprite( ui_container.GetNGUI<UISprite>( SPT_TOWER ), m.GetDisposeSpritePath() );
				ui_container.GetNGUI<UISprite>( SPT_TOWER ).alpha = 1.0f;
				ui_container.GetNGUI<UISprite>( SPT_EFFECT ).alpha = 1.0f;
				ui_container.GetNGUI<UISprite>( SPT_LEVEL ).alpha = 1.0f;
				ui_container.GetNGUI<UILabel>( LB_LEVEL ).text = m.GetLevelToString();
				ui_container.GetNGUI<UILabel>( LB_NAME ).text = m.GetMonsterName();

				// m is reused for the Soldier mercenary, and every slot receives that same one
				// object, unlike the mercenary overload, which gives each slot its own child.
				m = location_.GetMercenary( GuildStrengthType.Soldier );
				for( int i = 0; i < UI_GuildWarData.MERCENARY_NUM_PER_TOWER; i ++ ){
					mercenary_item[i].gameObject.SetActive( true );
					mercenary_item[i].SetInfo( m );
				}
			}
		}
	}
}
