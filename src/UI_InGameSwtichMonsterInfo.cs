/*
 * Switches between a soldier and a general monster info panel and forwards HP changes to the one
 * that matches the hit monster. INIT dims both panels. Each UI_REFRESH_MONSTER_HP_BAR event
 * carrying EventParamSwitchMonsterInfo dims both again and raises the panel chosen by monster type
 * to full alpha. It then passes current, next and max HP plus the localized monster name to that
 * panel's UI_InGameMonsterInfo.
 */
using UnityEngine;

public class UI_InGameSwtichMonsterInfo : MonoBehaviour
{
	// --------------------------------------------------------- //
	private NGUIContainer ui_container;
	/// <summary>
	/// The order must match MonsterType: index 0 (Soldier) is the soldier panel, and index 1 (Boss)
	/// is the general panel.
	/// </summary>
	private	string[] PN = new string[2] { "UI_InGameMonsterInfoSoldier", "UI_InGameMonsterInfoGeneral" };




	// --------------------------------------------------------- //
	// Sub key of the monster info refresh this screen handles in EventMonsterHit.
	public enum eSubType { UPDATE_INFO = (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR }

	public enum MonsterType
	{
		Soldier,
		Boss,
	}




	// --------------------------------------------------------- //
	public class	EventParamSwitchMonsterInfo : EventManager.EventParam
	{
		public int	curr_hp;
		public int	next_hp;
		public UnitData	unit_data;
		public int max_hp;
		public MonsterType monster_type;
		
		/// <summary>
		/// Call this before sending the param. unit_data must not be null, because maxHp and
		/// monster_type are read from it.
		/// </summary>
		public void		SetInfo( int curr_hp_, int next_hp_, UnitData unit_data_ )
		{
			curr_hp = curr_hp_;
			// Negative next HP is clamped, so -30 becomes 0 while 120 stays 120.
			next_hp = next_hp_ < 0 ? 0 : next_hp_;
			unit_data = unit_data_;
			max_hp = unit_data.maxHp;
			// Only the server boss type maps to Boss; every other monster_type value falls back to
			// Soldier.
			monster_type = (unit_data.monster_type == (int)GaldeNorCommon.eMonsterTypeServer.MST_TYPE_BOSS) ? MonsterType.Boss : MonsterType.Soldier;
		}
	}

	
	// --------------------------------------------------------- //
	void	Awake()
	{
		ui_container = new NGUIContainer( this.transform );

		// -- Container
		for( int i=0;i<PN.Length;++i )
		{
			ui_container.GetNGUI<UIPanel>(PN[i]);
		}

		// Event
		EventManager.EventObject		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.INIT, gameObject );
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventGameInitialize, true);

		event_object = EventManager.instance.CreateEventObject( (int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, gameObject );
		event_object.SetEventFunc( typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventMonsterHit, true );
	}


	// --------------------------------------------------------- //
	public	void	EventGameInitialize( EventManager.EventParam event_param_ )
	{
		// Stage Base UI Setting
		for( int i=0;i<PN.Length;++i )
		{
			// Both panels start dimmed, so neither is fully shown until the first HP refresh.
			ui_container.GetNGUI<UIPanel>(PN[i]).alpha = 0.01f;
		}
	}


	// --------------------------------------------------------- //
	public	void	EventMonsterHit( EventManager.EventParam event_param_ )
	{
		EventParamSwitchMonsterInfo		param = event_param_ as EventParamSwitchMonsterInfo;
		// Other param types are ignored, and the panels keep their current alpha.
		if( param == null ) { return; }

		for( int i=0;i<PN.Length;++i )
		{
			ui_container.GetNGUI<UIPanel>(PN[i]).alpha = 0.01f;
		}
		// Dimming both first leaves exactly one panel at full alpha; for example, a Boss param
		// raises PN[1], the general panel.
		ui_container.GetNGUI<UIPanel>(PN[(int)param.monster_type]).alpha = 1.0f;
		
		// The name comes from the base monster table keyed by unitId and is localized before being
		// passed to SetHp.
		TableDataBaseMonster			mob_data = TableManager.instance.tableBaseMonster.GetData( param.unit_data.unitId );
		//		몬스터 이름
		ui_container.GetNGUI<UIPanel>(PN[(int)param.monster_type]).GetComponent<UI_InGameMonsterInfo>().SetHp( param.curr_hp, param.next_hp, param.max_hp, CommonMethod.GetLocalText(mob_data.name_kor), true );
	}
}
