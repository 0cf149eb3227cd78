/*
 * Runs the guild war screen. It keeps a few UI flags in a UI_Status, exposes them and
 * UI_GuildWarData queries to the EventManager as numbered states, and routes button, press, drag
 * and packet events to handlers chosen by which of those states hold. Awake registers the state
 * predicates and the handler table, Start seeds the flags and raises the first display events, and
 * OnDestroy releases both under the same keys. Handlers change the flags or UI_GuildWarData and
 * then raise display events such as ChangeStatus, SetDefAllocatePanel or FocusPreparedTower
 * through EventManager. Server round trips send a WorldMap_PacketManager request and finish in a
 * callback registered with PacketProcessResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MMO;
using UnityEngine;

public class UI_GuildWarManager : MonoBehaviour
{
	/// <summary>
	/// State ids registered under this class's group key in CreateState. Each id is paired with a
	/// predicate and linked to another id (DEFAULT at the root), giving the nesting shown by the
	/// dotted comments there. Handler state lists in RegisteEvent refer to these numbers, so
	/// renumbering a member changes every list built from it.
	/// </summary>
	private enum UIState
	{
		DEFAULT = 0,
		IsOpen = 1,
		Mywar_field = 2,
		Enemy_field = 3,
		AllocatePanel_open = 4,
		Mywar_allocate = 5,
		Enemy_allocate = 6,
		DefAllocate_Dragging = 7,
		DefAllocate_NoDragging = 8,
		DefAllocate_Tower = 9,
		DefAllocate_Tower_Selected = 10,
		DefAllocate_Tower_NoSelected = 11,
		DefAllocate_Soldier = 12,
		DefAllocate_Soldier_Selected = 13,
		DefAllocate_Soldier_NoSelected = 14,
		DefAllocate_General = 15,
		DefAllocate_Maintenance = 16,
		DefAllocate_Battle = 17,
		CombatSituationPanel_Open = 18,
		GuildLeader = 19,
	}

	/// <summary>
	/// The UIState ids under the names the guild war panels use; they are joined into the state
	/// lists of EventObject.SetEventFunc ("1,!17"), so they are plain numbers.
	/// </summary>
	public static class EVENT_STATE
	{
		/// <summary>
		/// Each constant is cast from a UIState member, so it always tracks that member's number.
		/// </summary>
		public const int OPEN_PANEL = (int)UIState.IsOpen;
		public const int SET_MY_GUILD_STATE = (int)UIState.Mywar_field;
		public const int SET_OPPENENT_GUILD_STATE = (int)UIState.Enemy_field;
		public const int OPEN_ALLOCATE_PANEL = (int)UIState.AllocatePanel_open;
		public const int SET_PANEL_FRONT = (int)UIState.Mywar_allocate;
		public const int SET_PANEL_OPPONENT = (int)UIState.Enemy_allocate;
		public const int TOWER_LIST = (int)UIState.DefAllocate_Tower;
		public const int MERCENARY_LIST = (int)UIState.DefAllocate_Soldier;
		// The defence panel shows the master's setup buttons under START_WAR and hides them under REGISTERED_NO:
		// the setup is the maintenance's (this manager takes it then only), the battle's panel is read-only.
		public const int REGISTERED_NO = (int)UIState.DefAllocate_Battle;
		public const int START_WAR = (int)UIState.DefAllocate_Maintenance;
		// The status bar (UI_GuildWarPanelStatus) is filled while the screen is open, not only with the combat situation.
		public const int SET_PANEL_STATUS = (int)UIState.IsOpen;
		public const int GET_AUTHORITY = (int)UIState.GuildLeader;
	}

	/// <summary>
	/// Event ids for EventManager. CLASS is the group id passed to every CreateEventObject and
	/// CreateEventRegister call and to ReleaseEventObject. It has the value 8, the same as
	/// SetDefAllocatePanel; C# enums allow that, and the two are passed in different argument
	/// positions.
	/// </summary>
	private enum UIEvent
	{
		CLASS = 8,

		ClickedFinishGuildWar = 0,
		ClickedUser = 1,
		ClickedChangeField = 2,
		ChangeField = 3,
		SetWarField = 4,
		SetDateTime = 5,
		GuildWarReady = 6,
		SetGuildWarState = 7,
		SetDefAllocatePanel = 8,
		ClickedBackPanel = 9,
		ClickedPreparedMercenary = 11,
		PreparedTowerClicked = 12,
		SettingComplete = 13,
		AutoAllocate = 14,
		EventSetGeneralPanel = 15,
		ClickedChangeAllocateType = 16,
		ChangeAllocateType = 17,
		SelectPreparedSoldier = 18,
		MyOpenSelectGeneralPanel = 19,
		MyCloseSelectGeneralPanel = 21,
		EventDescisionGeneral = 22,
		EventPreparedGeneral = 23,
		AllocatePanelCloseButton = 24,
		PressedPreparedTower = 25,
		ReleasedPreparedTower_SelectedDrag = 26,
		PressedPreparedSoldier = 28,
		ReleasedPreparedSoldier_SelectedDrag = 29,
		DraggingPreparedTower = 30,
		MyEnterAllocatedTower = 32,
		MyExitAllocatedTower = 33,
		ClickedOpenPanel_My = 34,
		ClickedOpenPanel_Enemy = 35,
		CombatSituationPanelCloseButton = 36,
		Invansion = 37,
		ChangeStatus = 38,
		UserCombatStartEnd = 39,
	}

	/// <summary>
	/// Slots in the UI_Status flag set, read by the state predicates in CreateState.
	/// IDX_STATUS_CHANGEFIELD true selects Mywar_field and false selects Enemy_field.
	/// </summary>
	private const int IDX_STATUS_CHANGEFIELD = 0;
	private const int IDX_STATUS_ISOPEN = 2;
	/// <summary>
	/// True while the defence allocation panel is open; gates state AllocatePanel_open (4) and
	/// every allocation handler under it.
	/// </summary>
	private const int IDX_STATUS_ALLOCATEPANEL = 3;
	/// <summary>
	/// True when the allocation panel shows our own guild (Mywar_allocate, 5) and false for the
	/// opponent (Enemy_allocate, 6).
	/// </summary>
	private const int IDX_STATUS_MYGUILD = 4;
	/// <summary>
	/// True while the general selection panel is open; drives DefAllocate_General (15), which gates
	/// the decision and prepared-general handlers.
	/// </summary>
	private const int IDX_STATUS_SELECTGENERAL = 5;
	/// <summary>
	/// True while the combat situation panel for a clicked member is open; state 18 gates the
	/// invasion and close handlers.
	/// </summary>
	private const int IDX_STATUS_COMABTSITUATION = 6;
	/// <summary>
	/// Set by CoroutineCheckDragging after a press is held 0.2 s and cleared on release; it picks
	/// between the dragging and the click release handlers.
	/// </summary>
	private const int IDX_STATUS_DRAGGING = 7;

	public UI_TopMenu topMenu;
	private UI_Status status;
	/// <summary>
	/// Switches the allocation panel between the tower and soldier lists (states 9 and 12). It
	/// starts at the enum's zero value and is flipped by EventClickedChangeAllocateType.
	/// </summary>
	private DeffenceAllocateType deffence_allocate_type;

	/// <summary>
	/// The pending hold-to-drag coroutine from the last press, kept so a release or an early drag
	/// can stop it. It is not reset to null once the coroutine finishes.
	/// </summary>
	private IEnumerator CheckDragging;

	/// <summary>
	/// status is created before CreateState because every predicate registered there reads it when
	/// EventManager evaluates a state.
	/// </summary>
	private void Awake()
	{
		status = new UI_Status();

		CreateState();
		RegisteEvent();
	}

	/// <summary>
	/// Every state is registered under the hash code of this type, the same key GetEventState and
	/// ReleaseEventState use. The predicates are lambdas evaluated later, so they see the current
	/// flags, allocation type and UI_GuildWarData at each check.
	/// </summary>
	public void CreateState()
	{
		// DEFAULT always holds and is the root the other states hang from.
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DEFAULT, (int)UIState.DEFAULT, () => true);
		//open
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, (int)UIState.DEFAULT, () => status.GetStatus(IDX_STATUS_ISOPEN));
		//field
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.Mywar_field, (int)UIState.IsOpen, () => status.GetStatus(IDX_STATUS_CHANGEFIELD));
		// Mywar_field and Enemy_field read the same flag negated, so while the screen is open
		// exactly one of them holds.
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.Enemy_field, (int)UIState.IsOpen, () => !status.GetStatus(IDX_STATUS_CHANGEFIELD));
		//allocate
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, (int)UIState.DEFAULT, () => status.GetStatus(IDX_STATUS_ALLOCATEPANEL));
		//allocate.my
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.Mywar_allocate, (int)UIState.AllocatePanel_open, () => status.GetStatus(IDX_STATUS_MYGUILD));
		//allocate.enemy
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.Enemy_allocate, (int)UIState.AllocatePanel_open, () => !status.GetStatus(IDX_STATUS_MYGUILD));
		//dragging
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Dragging, (int)UIState.DEFAULT, () => status.GetStatus(IDX_STATUS_DRAGGING) == true);
		// The dragging pair is split the same way, so "7" and "!7" in a handler list select
		// opposite branches of a press.
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_NoDragging, (int)UIState.DEFAULT, () => !status.GetStatus(IDX_STATUS_DRAGGING));
		//allocate.settingtype.tower
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Tower, (int)UIState.Mywar_allocate, () => deffence_allocate_type == DeffenceAllocateType.Tower);
		//allocate.settingtype.tower.selected
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Tower_Selected, (int)UIState.DefAllocate_Tower, () => UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Tower) == true);
		//allocate.settingtype.tower.noselected
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Tower_NoSelected, (int)UIState.DefAllocate_Tower, () => !UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Tower));
		//allocate.settingtype.soldier
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Soldier, (int)UIState.Mywar_allocate, () => deffence_allocate_type == DeffenceAllocateType.Soldier);
		//allocate.settingtype.soldier.selected
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Soldier_Selected, (int)UIState.DefAllocate_Soldier, () => UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Soldier) == true);
		//allocate.settingtype.soldier.noselected
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Soldier_NoSelected, (int)UIState.DefAllocate_Soldier, () => !UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Soldier));
		//allocate.settingtype.general
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_General, (int)UIState.Mywar_allocate, () => status.GetStatus(IDX_STATUS_SELECTGENERAL));
		//battlestate.maintenance
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Maintenance, (int)UIState.DEFAULT, () => UI_GuildWarData.GetGuildWarState() == GuildWarState.MAINTENANCE);
		//battlestate.battle
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Battle, (int)UIState.DEFAULT, () => UI_GuildWarData.GetGuildWarState() == GuildWarState.BATTLE);
		//combat situation panel
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.CombatSituationPanel_Open, (int)UIState.DEFAULT, () => status.GetStatus(IDX_STATUS_COMABTSITUATION));
		//guild leader
		EventManager.instance.CreateEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.GuildLeader, (int)UIState.DEFAULT, () => GuildData.IsGuildLeader() || GuildData.IsGuildSubLeader());
	}

	/// <summary>
	/// Each block creates an event object for one UIEvent id on this GameObject and binds handlers
	/// to state lists. An int list holds one state id. A string list joins ids with commas, and a
	/// leading "!" negates one, as in "4,!7". One event can carry several handlers on different
	/// lists, so the current state decides which of them applies.
	/// </summary>
	public void RegisteEvent()
	{
		//user clicked
		EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedUser, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventClickedUser);

		//open panel.my
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedOpenPanel_My, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventClickedMyGuildAllocatePanelOpenButton);
		//open panel.enemy
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedOpenPanel_Enemy, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventClickedEnemyAllocatePanelOpenButton);
		//finish guild war
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedFinishGuildWar, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventClickedFinishGuildWar);
		//change field
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedChangeField, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventClickedChangeField);
		//change guild war state
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.GuildWarReady, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventClickedChangeGuildwarState);
		//send state
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.SetGuildWarState, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.IsOpen, EventSetGuildWarState);
		//back panel
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedBackPanel, this.gameObject);
		// The back handler is tied to state 10, so it applies only while a prepared tower is
		// selected.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Tower_Selected, EventClickedBackPanel);
		//select prepared mercenary
		//non select prepared mercenary
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.PreparedTowerClicked, this.gameObject);
		// A click on an allocated tower slot goes to one of four handlers by state. "10,16,5"
		// places the selected prepared tower, "11,16,5" relieves the slot, and the soldier pair
		// uses 13 and 14. All four also require maintenance (16) and our own guild's panel (5).
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Tower_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString(), EventClickedAllocatedTower_PreparedTowerSelected);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Tower_NoSelected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString(), EventClickedAllocatedTower_PreparedTowerNoSelected);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Soldier_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString(), EventClickedAllocatedTower_PreparedSoldierSelected);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Soldier_NoSelected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString(), EventClickedAllocatedTower_PreparedSoldierNoSelected);
		//my - mercenary - setting complete
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.SettingComplete, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, EventClickedSettingComplete);
		//my - mercenary - auto allocate
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.AutoAllocate, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, EventClickedAutoAllocate);
		//my - mercenary - change type
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ClickedChangeAllocateType, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString(), EventClickedChangeAllocateType);
		//my - mercenary - select prepared soldier
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.SelectPreparedSoldier, this.gameObject);
		// Soldier slot clicks also list DefAllocate_Soldier (12), so they apply only while the
		// soldier list is the active allocation type.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Soldier_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString() + "," + ((int)UIState.DefAllocate_Soldier).ToString(), EventClickedAllocatedSoldierMySelect);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Soldier_NoSelected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString() + "," + ((int)UIState.DefAllocate_Soldier).ToString(), EventClickedAllocatedSoldierMyNoSelect);
		//my - general - prepared open panel
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.MyOpenSelectGeneralPanel, this.gameObject);
		// The list resolves to "4,16,5,!13,!10": the allocation panel is open, the war is in
		// maintenance, our guild is shown, and no prepared soldier or tower is selected.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.Mywar_allocate).ToString() + ",!" + ((int)UIState.DefAllocate_Soldier_Selected).ToString() + ",!" + ((int)UIState.DefAllocate_Tower_Selected).ToString(), EventClickedOpenSelectGeneralPanel);
		//my - general - prepared close panel
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.MyCloseSelectGeneralPanel, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, EventClickedCloseSelectGeneralPanel);
		//my - general - allocated button
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.EventDescisionGeneral, this.gameObject);
		// Both general handlers need state 15, which holds only while IDX_STATUS_SELECTGENERAL is
		// true.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_General, EventClickedDecisionGeneral);
		//my - general - prepared button
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.EventPreparedGeneral, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_General, EventClickedPreparedGeneral);
		//enemy.battlelog.panel.close button
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.CombatSituationPanelCloseButton, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.CombatSituationPanel_Open, EventClickedCombatSituationCloseButton);
		//allocatepanel.close button
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.AllocatePanelCloseButton, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, EventClickedAllocatePanelCloseButton);
		//enemy.battlelog.panel.invasion button
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.Invansion, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.CombatSituationPanel_Open, EventClickedInvansionButton);
		//my - mercenary - select start in dragging
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.PressedPreparedTower, this.gameObject);
		// A press starts the hold timer only when no tower is already selected (!10) and the war
		// is in maintenance (16).
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + ",!" + ((int)UIState.DefAllocate_Tower_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString(), EventPressedPreparedTower);
		//my - mercenary - selected in drag
		//my - mercenary - non selected in drag
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ReleasedPreparedTower_SelectedDrag, this.gameObject);
		// Release is split by the dragging flag. "4,7" goes to the drag drop. Without 7, "10,16,9"
		// or "11,16,9" goes to the click handlers, depending on whether a tower was already
		// selected.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + "," + ((int)UIState.DefAllocate_Dragging).ToString(), EventReleasedPreparedTower_Dragging);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Tower_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.DefAllocate_Tower).ToString() + ",!" + ((int)UIState.DefAllocate_Dragging).ToString(), EventReleasedPreparedTower_Selected);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Tower_NoSelected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.DefAllocate_Tower).ToString() + ",!" + ((int)UIState.DefAllocate_Dragging).ToString(), EventReleasedPreparedTower_NoSelected);
		//my - mercenary - dragging
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.DraggingPreparedTower, this.gameObject);
		// Both this block and the next one create the DraggingPreparedTower id. This registration
		// routes it to the soldier drag handler and the next one to the tower drag handler, each
		// under "4,!7".
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + ",!" + ((int)UIState.DefAllocate_Dragging).ToString(), EventDragPreparedSoldier);

		//my - mercenary - select start in dragging
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.PressedPreparedSoldier, this.gameObject);
		// The soldier press mirrors the tower press with states 13 and 12 in place of 10 and 9.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + ",!" + ((int)UIState.DefAllocate_Soldier_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString(), EventPressedPreparedSoldier);
		//my - mercenary - selected in drag
		//my - mercenary - non selected in drag
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.ReleasedPreparedSoldier_SelectedDrag, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + "," + ((int)UIState.DefAllocate_Dragging).ToString(), EventReleasedPreparedSoldier_Dragging);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Soldier_Selected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.DefAllocate_Soldier).ToString() + ",!" + ((int)UIState.DefAllocate_Dragging).ToString(), EventReleasedPreparedSoldier_Selected);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.DefAllocate_Soldier_NoSelected).ToString() + "," + ((int)UIState.DefAllocate_Maintenance).ToString() + "," + ((int)UIState.DefAllocate_Soldier).ToString() + ",!" + ((int)UIState.DefAllocate_Dragging).ToString(), EventReleasedPreparedSoldier_NoSelected);
		//my - mercenary - dragging
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.DraggingPreparedTower, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), ((int)UIState.AllocatePanel_open).ToString() + ",!" + ((int)UIState.DefAllocate_Dragging).ToString(), EventDragPreparedTower);
		//my - mercenary - enter allocated
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.MyEnterAllocatedTower, this.gameObject);
		// Enter and exit pass an int slot index into UI_GuildWarData.
		// ReleasedPreparedMercenary_Dragging later reads a slot from UI_GuildWarData through
		// GetAllocatedTowerDragging.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, EventEnterAllocatedTower);
		//my - mercenary - exit allocated
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.MyExitAllocatedTower, this.gameObject);
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.AllocatePanel_open, EventExitAllocatedTower);
		//usercombat
		event_object = EventManager.instance.CreateEventObject((int)UIEvent.CLASS, (int)UIEvent.UserCombatStartEnd, this.gameObject);
		// Combat start and end updates are tied to DEFAULT, which always holds, so they apply on
		// any panel.
		event_object.SetEventFunc((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DEFAULT, EventUserCombatStartEnd);
	}

	/// <summary>
	/// Runs after Awake, so the states and handlers already exist when these first display events
	/// are raised.
	/// </summary>
	void Start()
	{
		UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick += SetBackButtonToLobby;
		topMenu.SetPageName("IDS_GuildWar_MenuTitle_GuildWar");

		// init from prev data
		status.SetStatus(IDX_STATUS_CHANGEFIELD, UI_GuildWarData.selected_friendly_field);
		status.SetStatus(IDX_STATUS_ISOPEN, true);
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, false);
		status.SetStatus(IDX_STATUS_MYGUILD, true);
		status.SetStatus(IDX_STATUS_SELECTGENERAL, false);
		status.SetStatus(IDX_STATUS_COMABTSITUATION, false);

		// The first display events go out in this order. CreateEventClosePanelAlloate already
		// raises ChangeStatus, so the line after it raises ChangeStatus a second time.
		CreateEventChangeField();
		CreateEventSetWarField();
		CreateEventClosePanelAlloate();
		CreateEventChangeStatus();

        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOBBY_BGM, isLoop: true);
	}

	/// <summary>
	/// Each frame, holding E calls EventClickedFinishGuildWar, which sends the end-time request and
	/// skips the timer update for that frame.
	/// </summary>
	void Update()
	{
		if ( Input.GetKey(KeyCode.E) )
		{
			EventClickedFinishGuildWar(null);
			return;
		}		
		
		UpdateTime();
	}

	/// <summary>
	/// UpdateTime() returns a TimeSpan, and Seconds is only its seconds component (-59..59). A
	/// remaining time of -90 s gives -30 and passes, while 2 min 10 s gives 10 and takes the else
	/// branch. While the test holds in BATTLE or MAINTENANCE, a status request is sent every frame.
	/// </summary>
	void UpdateTime()
	{
		if ( UI_GuildWarData.UpdateTime().Seconds < 0 &&
			(GuildData.GuildWarState() == GuildWarState.BATTLE || GuildData.GuildWarState() == GuildWarState.MAINTENANCE) )
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Status(WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS));
			}
		}
		else
		{
			// Otherwise SetDateTime is raised every frame so the displayed remaining time keeps
			// updating.
			CreateEventSetRestTime();
		}
	}

	/// <summary>
	/// Releases the event objects and states under the same two keys used in Awake, so none of the
	/// predicates or handlers that reference this object outlive it.
	/// </summary>
	void OnDestroy()
	{
		EventManager.instance.ReleaseEventObject((int)UIEvent.CLASS);
		EventManager.instance.ReleaseEventState((int)typeof(UI_GuildWarManager).GetHashCode());
	}

	//display
	public void CreateEventChangeField()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.ChangeField);
	}

	public void CreateEventSetWarField()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.SetWarField);
	}

	//display
	public void CreateEventOpenPanelAllocate()
	{
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, true);
		CreateEventChangeStatus();
	}

	//display
	public void CreateEventClosePanelAlloate()
	{
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, false);
		CreateEventChangeStatus();
	}

	//display
	public void CreateEventSetDefAllocatePanel()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.SetDefAllocatePanel);
	}

	//display
	public void CreateEventSetRestTime()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.SetDateTime);
	}

	//display
	public void CreateEventFocusPreparedTower()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.ClickedPreparedMercenary);
	}

	//display
	public void CreateEventChangeAllocateType()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.ChangeAllocateType);
	}

	//display
	public void CreateEventChangeStatus()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.ChangeStatus);
	}

	//display
	public void CreateEventSetGeneralPanel()
	{
		EventManager.instance.CreateEventRegister((int)UIEvent.CLASS, (int)UIEvent.EventSetGeneralPanel);
	}

	/// <summary>
	/// Only raises ChangeStatus. Call it after IDX_STATUS_DRAGGING changes so listeners see the new
	/// drag state.
	/// </summary>
	private void CreateEventActiveDraggingObject()
	{
		CreateEventChangeStatus();
	}

	//user clicked
	// param : string(user nick)
	private void EventClickedUser(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.SetClickedMember(event_param_.param as string);

		status.SetStatus(IDX_STATUS_COMABTSITUATION, true);
		CreateEventChangeStatus();
	}

	/// <summary>
	/// Marks the panel as our guild's first. A leader or sub-leader in maintenance gets fresh tower
	/// info from the server, and the panel opens only in MMOPacketResultGuildTowerInfo after
	/// UpdateMercenaryInfo succeeds. Without a packet manager nothing opens on that path. Anyone
	/// else sees the panel at once with the data already held.
	/// </summary>
	private void EventClickedMyGuildAllocatePanelOpenButton(EventManager.EventParam event_param_)
	{
		status.SetStatus(IDX_STATUS_MYGUILD, true);

		// maintenance && guild leader
		if (EventManager.instance.GetEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Maintenance) && EventManager.instance.GetEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.GuildLeader))
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Tower_Info(WorldMap_CM_Protocol.CM_GUILD_TOWER_INFO));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO.ToString(), MMOPacketResultGuildTowerInfo);
			}
		}
		else
		{
			status.SetStatus(IDX_STATUS_ALLOCATEPANEL, true);
			CreateEventChangeStatus();
			CreateEventSetDefAllocatePanel();
		}
	}

	/// <summary>
	/// The opponent's panel needs no fetch. Clearing IDX_STATUS_MYGUILD switches the state from
	/// Mywar_allocate to Enemy_allocate, which every editing handler excludes.
	/// </summary>
	private void EventClickedEnemyAllocatePanelOpenButton(EventManager.EventParam event_param_)
	{
		status.SetStatus(IDX_STATUS_MYGUILD, false);
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, true);
		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	/// <summary>
	/// Public and called from Update with a null param. It sends the SET_END_TIME cheat key, and
	/// the reply asks the server for a fresh war status through MMO_PacketResultCheat.
	/// </summary>
	public void EventClickedFinishGuildWar(EventManager.EventParam event_param_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Cheatkey(WorldMap_CM_Protocol.CM_GUILD_WAR_CHEATKEY, (uint)eCheatKeyCode.SET_END_TIME));
			PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY.ToString(), MMO_PacketResultCheat);
		}
	}

	/// <summary>
	/// Flips between our field and the enemy's, as the paired predicates in CreateState read the
	/// flag.
	/// </summary>
	public void EventClickedChangeField(EventManager.EventParam event_param_)
	{
		status.SetStatus(IDX_STATUS_CHANGEFIELD, !status.GetStatus(IDX_STATUS_CHANGEFIELD));
		CreateEventChangeField();
	}

	/// <summary>
	/// Moves the war one stage through cheat keys: maintenance sends NTS_BATTLE and battle sends
	/// SET_END_TIME. In any other state nothing is sent. Each reply leads to a new status request.
	/// </summary>
	public void EventClickedChangeGuildwarState(EventManager.EventParam event_param_)
	{
		// maintenance to battle
		if ( EventManager.instance.GetEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Maintenance) )
		{
			if(WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Cheatkey(WorldMap_CM_Protocol.CM_GUILD_WAR_CHEATKEY, (uint)eCheatKeyCode.NTS_BATTLE));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY.ToString(), MMO_PacketResultCheat);
			}
		}
		// battle to end
		else if( EventManager.instance.GetEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Battle) )
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Cheatkey(WorldMap_CM_Protocol.CM_GUILD_WAR_CHEATKEY, (uint)eCheatKeyCode.SET_END_TIME));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY.ToString(), MMO_PacketResultCheat);
			}
		}
	}

	/// <summary>
	/// Accepts a status container, a cheat-key reply or a status reply, wrapping the last two in
	/// RES_GuildWarStatusDataContainer. Any other payload returns without change. The local status
	/// shadows the UI_Status field here.
	/// </summary>
	public void EventSetGuildWarState(EventManager.EventParam event_param_)
	{
        RES_GuildWarStatusDataContainer status = null;
        RES_GuildWarStatusDataContainer cheat_status = event_param_.param as RES_GuildWarStatusDataContainer;
		if( cheat_status == null ) 
        {
            Receive_Guild_War_Cheatkey cheatkey_status = event_param_.param as Receive_Guild_War_Cheatkey;
            if( cheatkey_status == null ) 
            {
                Receive_Guild_War_Status scStatus = event_param_.param as Receive_Guild_War_Status;
                if (scStatus == null)
                {
                    return;
                }
                else
                {
                    status = new RES_GuildWarStatusDataContainer(scStatus);
                }
            }
            else
            {
                status = new RES_GuildWarStatusDataContainer(cheatkey_status);
            }
        }
        else
        {
            status = cheat_status;
        }

		if(status == null) return;

		// The data is stored before branching, so both the refresh branch and the end popup work
		// from the new status.
		UI_GuildWarData.SetInfo(status);

		// BATTLE and MAINTENANCE keep the screen open and refresh the allocation panel, the status
		// and the war field. Any other state shows the end popup, whose button asks for guild info
		// and leaves for the guild lobby when the reply arrives.
		if (
			status.guildWarStatusEntity.guildWarState == (int)GuildWarState.BATTLE ||
			status.guildWarStatusEntity.guildWarState == (int)GuildWarState.MAINTENANCE
		)
		{
			UI_GuildWarData.SetInfo(status);
			CreateEventSetDefAllocatePanel();
			CreateEventChangeStatus();
			CreateEventSetWarField();
		}
		else
		{
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(
				CommonMethod.GetLocalText("IDS_GuildWar_EndDesc"),
				CommonMethod.GetLocalText("IDS_GuildWar_EndButton"),
				() =>
				{
					if (WorldMap_PacketManager.instance)
					{
						WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
						PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), PacketResultGuildTowerInfoGoToLobby);
					}
				},
				null
			);
		}
	}

	void EventEnterAllocatedTower(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.EnterAllocatedTower((int)event_param_.param);
	}

	void EventExitAllocatedTower(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.ExitAllocatedTower((int)event_param_.param);
	}

	/// <summary>
	/// The param must be an EventParamGuildWarUserCombatStartEnd. The defender's in-battle mark is
	/// set on both start and end, but scores change only on end (is_start false).
	/// </summary>
	void EventUserCombatStartEnd(EventManager.EventParam param_)
	{
		EventParamGuildWarUserCombatStartEnd param = param_ as EventParamGuildWarUserCombatStartEnd;
		UI_GuildWarData.UpdateDuringBattle(param.is_start, param.defender);

		if (!param.is_start)
		{
			UI_GuildWarData.UpdateUserScore(param.attacker, param.defender, param.star, param.destroyed_rate, param.attack_order);
		}

		CreateEventSetWarField();
		CreateEventChangeStatus();
	}

    public void SetBackButtonToLobby(GameObject btn)
	{
        topMenu.OnClickGotoLobby();
	}

	/// <summary>
	/// Orders members by BattleCnt ascending, matching the Comparison&lt;GuildWarMember&gt;
	/// signature that List.Sort accepts.
	/// </summary>
	public int Compare(GuildWarMember a, GuildWarMember b)
	{
		return a.BattleCnt.CompareTo(b.BattleCnt);
	}

	// toggles tower / soldier allocation
	public void EventClickedChangeAllocateType(EventManager.EventParam event_param_)
	{
		deffence_allocate_type = (deffence_allocate_type == DeffenceAllocateType.Tower) ? DeffenceAllocateType.Soldier : DeffenceAllocateType.Tower;
		CreateEventChangeAllocateType();
	}

	// back
	public void EventClickedBackPanel(EventManager.EventParam event_param_)
	{
		CreateEventChangeStatus();
		CreateEventFocusPreparedTower();
	}

	//my tower allocated - tower prepared selected
	public void EventClickedAllocatedTower_PreparedTowerSelected(EventManager.EventParam event_param_)
	{
		int index = (int)event_param_.param;
		UI_GuildWarData.AllocateMercenary(GuildStrengthType.Tower, index);
		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.Tower, null);

		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
		CreateEventFocusPreparedTower();
	}

	//my tower allocated - tower prepared non selected
	public void EventClickedAllocatedTower_PreparedTowerNoSelected(EventManager.EventParam event_param_)
	{
		int index = (int)event_param_.param;
		UI_GuildWarData.RelieveMercenary(GuildStrengthType.Tower, index);
		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.Tower, null);

		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
		CreateEventFocusPreparedTower();
	}

	//my tower allocated - soldier prepared selected
	public void EventClickedAllocatedTower_PreparedSoldierSelected(EventManager.EventParam event_param_)
	{
		int index = (int)event_param_.param;
		UI_GuildWarData.AllocateMercenary(GuildStrengthType.Soldier, index);

		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	//my tower allocated - soldier prepared non selected
	public void EventClickedAllocatedTower_PreparedSoldierNoSelected(EventManager.EventParam event_param_)
	{
		int index = (int)event_param_.param;
		UI_GuildWarData.RelieveMercenary(GuildStrengthType.Soldier, index);

		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	//my soldier allocated - soldier prepared selected
	private void EventClickedAllocatedSoldierMySelect(EventManager.EventParam event_param_)
	{
		int index = (int)event_param_.param;
		UI_GuildWarData.AllocateMercenary(GuildStrengthType.Soldier, index);

		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	//my soldier allocated - soldier prepared non selected
	private void EventClickedAllocatedSoldierMyNoSelect(EventManager.EventParam event_param_)
	{
		// This calls RelieveMercenary, as the tower case does.
		int index = (int)event_param_.param;
		UI_GuildWarData.RelieveMercenary(GuildStrengthType.Soldier, index);

		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	//my tower prepared - tower prepared selected
	public void EventClickedPreparedTower_Selected(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;

		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.Tower, self);
		if( !UI_GuildWarData.IsSelectedPareparedMercenary(GuildStrengthType.Tower) )
		{
			CreateEventChangeStatus();
		}
		CreateEventFocusPreparedTower();
	}

	//my tower prepared - tower prepared non selected
	public void EventClickedPreparedTower_NoSelected(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;

		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.Tower, self);
		CreateEventChangeStatus();
		CreateEventFocusPreparedTower();
	}

	//my mercenary - setting complete
	public void EventClickedSettingComplete(EventManager.EventParam event_param_)
	{
		if (UI_GuildWarData.ResultToAllocate.Success != UI_GuildWarData.CheckSettingComplete())
		{
			string msg = string.Empty;

			switch(UI_GuildWarData.CheckSettingComplete())
			{
			case UI_GuildWarData.ResultToAllocate.MissingTower:
				msg = CommonMethod.GetLocalText("IDS_GuildWar_Msg_TowerMissed");
				break;
			case UI_GuildWarData.ResultToAllocate.MissingSoldier:
				msg = CommonMethod.GetLocalText("IDS_GuildWar_Msg_NorUnitMissed");
				break;
			case UI_GuildWarData.ResultToAllocate.MissingGeneral:
				msg = CommonMethod.GetLocalText("IDS_GuildWar_Msg_SpUnitMissed");
				break;
			case UI_GuildWarData.ResultToAllocate.MissingPlayer:
				msg = CommonMethod.GetLocalText("IDS_GuildWar_Msg_ChartMissed");
				break;
			}

			CommonMethod.CreateEventOpenTooltip(msg);
			return;
		}

		// Each allocation map becomes setting entries with the key cast to ushort and the value to
		// uint, tagged TOWER, ALLOCATED_SOLDIER or GENERAL in that order. All three go out in one
		// request, and the reply only shows the saved tooltip.
		if (WorldMap_PacketManager.instance)
		{
			List<MMO.CSPACKET_Guild_War_Setting> settings = new List<MMO.CSPACKET_Guild_War_Setting>();

			foreach (KeyValuePair<int, int> pair in UI_GuildWarData.GetAllocatedTower())
			{
				settings.Add(new MMO.CSPACKET_Guild_War_Setting((ushort)pair.Key, (ushort)eGuildStrengthType.TOWER, (uint)pair.Value));
			}
			foreach (KeyValuePair<int, int> pair in UI_GuildWarData.GetAllocatedSoldier())
			{
				settings.Add(new MMO.CSPACKET_Guild_War_Setting((ushort)pair.Key, (ushort)eGuildStrengthType.ALLOCATED_SOLDIER, (uint)pair.Value));
			}
			foreach (KeyValuePair<int, int> pair in UI_GuildWarData.GetAllocatedGeneral())
			{
				settings.Add(new MMO.CSPACKET_Guild_War_Setting((ushort)pair.Key, (ushort)eGuildStrengthType.GENERAL, (uint)pair.Value));
			}
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Tower_Setting(WorldMap_CM_Protocol.CM_GUILD_WAR_TOWER_SETTING, settings));
			PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING.ToString(), MMO_PacketResultSettingComplete);
		}
	}

	/// <summary>
	/// Fills the allocation through UI_GuildWarData.AutoAllocate and redraws the panel; nothing is
	/// sent until setting complete.
	/// </summary>
	void EventClickedAutoAllocate(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.AutoAllocate();
		CreateEventSetDefAllocatePanel();
	}

	private void EventClickedPreparedSoldierMySelect(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;

		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.Soldier, self);
		CreateEventChangeStatus();
		CreateEventFocusPreparedTower();
	}

	private void EventClickedPreparedSoldierMyNoSelect(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;

		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.Soldier, self);
		CreateEventChangeStatus();
		CreateEventFocusPreparedTower();
	}

	//general ui
	void EventClickedOpenSelectGeneralPanel(EventManager.EventParam event_param_)
	{
		int index = (int)event_param_.param;
		UI_GuildWarData.SetClickedAlloacatedGeneralIndex(index);
		CreateEventSetGeneralPanel();
		status.SetStatus(IDX_STATUS_SELECTGENERAL, true);
		CreateEventChangeStatus();
	}

	//general ui
	void EventClickedCloseSelectGeneralPanel(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.General, null);
		status.SetStatus(IDX_STATUS_SELECTGENERAL, false);
		CreateEventChangeStatus();
	}

	//general ui
	void EventClickedDecisionGeneral(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.AllocateMercenary(GuildStrengthType.General, UI_GuildWarData.GetClickedAllocatedGeneralIndex());
		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.General, null);
		status.SetStatus(IDX_STATUS_SELECTGENERAL, false);
		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	//general ui
	void EventClickedPreparedGeneral(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;

		UI_GuildWarData.SetSelectedPreparedMercenary(GuildStrengthType.General, self);
		CreateEventSetGeneralPanel();
	}

	//user combat 
	private void EventClickedCombatSituationCloseButton(EventManager.EventParam event_param_)
	{
		status.SetStatus(IDX_STATUS_COMABTSITUATION, false);
		CreateEventChangeStatus();
	}

	//allocate panel
	private void EventClickedAllocatePanelCloseButton(EventManager.EventParam event_param_)
	{
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, false);
		CreateEventChangeStatus();
	}

	//user combat
	public void EventClickedInvansionButton(EventManager.EventParam event_param_)
	{
		if(!EventManager.instance.GetEventState((int)typeof(UI_GuildWarManager).GetHashCode(), (int)UIState.DefAllocate_Battle))
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_AttackFail"));
		}
		else if (UI_GuildWarData.GetClickedMember().IsDuringBattle())
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_Underattack"));
		}
		else if (UI_GuildWarData.GetClickedMember().lose_score >= UI_GuildWarData.MAX_SCORE )
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Retry"));
		}
		else if ((UI_GuildWarData.end_time - DateTime.UtcNow).TotalMinutes <= 3)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_three_minutes_youcannot_continue_fight"));
		}
		else
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Battle_Start(WorldMap_CM_Protocol.CM_GUILD_WAR_BATTLE_START, UI_GuildWarData.GetClickedMember().nick_name));
				PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START.ToString(), MMOPacketResultClickedInvansionButton);
			}
		}
	}

	/// <summary>
	/// Starts the hold timer for a press. A quick release stops it and is taken as a click, while a
	/// 0.2 s hold picks the mercenary up for dragging.
	/// </summary>
	public void PressedPreparedMercenary(GuildStrengthType type_, UI_GuildWarData.Mercenary mercenary_)
	{
		CheckDragging = CoroutineCheckDragging(type_, mercenary_);
		StartCoroutine(CheckDragging);
	}

	/// <summary>
	/// After 0.2 s the mercenary becomes the selection and IDX_STATUS_DRAGGING is set, so state 7
	/// holds and the next release goes to the _Dragging handler.
	/// </summary>
	IEnumerator CoroutineCheckDragging(GuildStrengthType type_, UI_GuildWarData.Mercenary mercenary_)
	{
		yield return new WaitForSeconds(0.2f);

		UI_GuildWarData.SetSelectedPreparedMercenary(type_, mercenary_);

		status.SetStatus(IDX_STATUS_DRAGGING, true);
		CreateEventActiveDraggingObject();
	}

	/// <summary>
	/// GetAllocatedTowerDragging returns -1 when no slot is under the release, and then nothing is
	/// allocated. Either way the selection and drag flag are cleared and the panel, focus and
	/// status are refreshed.
	/// </summary>
	public void ReleasedPreparedMercenary_Dragging(GuildStrengthType type_)
	{
		int index = UI_GuildWarData.GetAllocatedTowerDragging();
		if (index != -1)
		{
			UI_GuildWarData.AllocateMercenary(type_, index);
		}

		UI_GuildWarData.SetSelectedPreparedMercenary(type_, null);

		status.SetStatus(IDX_STATUS_DRAGGING, false);
		CreateEventSetDefAllocatePanel();
		CreateEventFocusPreparedTower();
		CreateEventChangeStatus();
	}

	/// <summary>
	/// A release before the hold ends stops the timer, so dragging never starts, and the press is
	/// handled as a click that sets the selection.
	/// </summary>
	public void ReleasedPreparedMercenary_Selected(GuildStrengthType type_, UI_GuildWarData.Mercenary mercenary_)
	{
		if (CheckDragging != null) StopCoroutine(CheckDragging);
		UI_GuildWarData.SetSelectedPreparedMercenary(type_, mercenary_);

		if( !UI_GuildWarData.IsSelectedPareparedMercenary(type_) )
		{
			CreateEventChangeStatus();
		}
		CreateEventFocusPreparedTower();
	}

	public void ReleasedPreparedMercenary_NoSelected(GuildStrengthType type_, UI_GuildWarData.Mercenary mercenary_)
	{
		if (CheckDragging != null) StopCoroutine(CheckDragging);
		UI_GuildWarData.SetSelectedPreparedMercenary(type_, mercenary_);

		CreateEventChangeStatus();
		CreateEventFocusPreparedTower();
	}

	/// <summary>
	/// Applies only while not yet dragging (state "!7"). A move before the 0.2 s hold ends stops
	/// the timer and clears the selection, so the move does not pick the mercenary up.
	/// </summary>
	public void DragPreparedMercenary(GuildStrengthType type_)
	{
		if (CheckDragging == null) return;

		StopCoroutine(CheckDragging);
		UI_GuildWarData.SetSelectedPreparedMercenary(type_, null);
	}

	/// <summary>
	/// The tower and soldier handlers below unwrap a Mercenary param, return on null or another
	/// type, and pass the strength type to the shared press, release and drag methods.
	/// </summary>
	public void EventPressedPreparedTower(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;
		PressedPreparedMercenary(GuildStrengthType.Tower, self);
	}

	public void EventReleasedPreparedTower_Dragging(EventManager.EventParam event_param_)
	{
		ReleasedPreparedMercenary_Dragging(GuildStrengthType.Tower);
	}
	public void EventReleasedPreparedTower_Selected(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;
		ReleasedPreparedMercenary_Selected(GuildStrengthType.Tower, self);
	}
	public void EventReleasedPreparedTower_NoSelected(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;
		ReleasedPreparedMercenary_NoSelected(GuildStrengthType.Tower, self);
	}

	public void EventDragPreparedTower(EventManager.EventParam event_param_)
	{
		DragPreparedMercenary(GuildStrengthType.Tower);
	}

	public void EventPressedPreparedSoldier(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;
		PressedPreparedMercenary(GuildStrengthType.Soldier, self);
	}

	public void EventReleasedPreparedSoldier_Dragging(EventManager.EventParam event_param_)
	{
		ReleasedPreparedMercenary_Dragging(GuildStrengthType.Soldier);
	}
	public void EventReleasedPreparedSoldier_Selected(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;
		ReleasedPreparedMercenary_Selected(GuildStrengthType.Soldier, self);
	}
	public void EventReleasedPreparedSoldier_NoSelected(EventManager.EventParam event_param_)
	{
		UI_GuildWarData.Mercenary self = event_param_.param as UI_GuildWarData.Mercenary;
		if (self == null) return;
		ReleasedPreparedMercenary_NoSelected(GuildStrengthType.Soldier, self);
	}

	public void EventDragPreparedSoldier(EventManager.EventParam event_param_)
	{
		DragPreparedMercenary(GuildStrengthType.Soldier);
	}

	/// <summary>
	/// Takes a ready RES_GuildTowerInfoDataContainer. On failure UpdateMercenaryInfo fills err,
	/// which is shown, and the panel stays closed.
	/// </summary>
	private void PacketResultGuildTowerInfo(object result_)
	{		
		string err = string.Empty;
		if (!UI_GuildWarData.UpdateMercenaryInfo(result_ as RES_GuildTowerInfoDataContainer, ref err))
		{
			CommonMethod.CreateEventOpenPopup_OneBtn(err);
			return;
		}
		
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, true);
		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	/// <summary>
	/// Registered by EventClickedMyGuildAllocatePanelOpenButton. It wraps the raw
	/// Receive_Guild_Tower_Info reply and opens the allocation panel only if the mercenary info
	/// update succeeds.
	/// </summary>
	private void MMOPacketResultGuildTowerInfo(object result_)
	{
		string err = string.Empty;
		if (!UI_GuildWarData.UpdateMercenaryInfo(new RES_GuildTowerInfoDataContainer(result_ as Receive_Guild_Tower_Info), ref err))
		{
			CommonMethod.CreateEventOpenPopup_OneBtn(err);
			return;
		}
		
		status.SetStatus(IDX_STATUS_ALLOCATEPANEL, true);
		CreateEventChangeStatus();
		CreateEventSetDefAllocatePanel();
	}

	private void MMO_PacketResultSettingComplete(object result_)
	{
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_SaveSet"));
	}

	/// <summary>
	/// Returns early if the reply is not a battle start reply. It builds the enemy container, shows
	/// its debug_log if init fails, and otherwise stores it on UserInfo and applies the defender's
	/// status list to its Character. It then takes the first GUILD stage event, so at least one
	/// must exist, loads the stage monsters and our character data, and loads that stage's scene.
	/// </summary>
	private void MMOPacketResultClickedInvansionButton(object result_)
	{
		Receive_Guild_War_Battle_Start recv = result_ as Receive_Guild_War_Battle_Start;
		if (recv == null) return;
		RES_GUILDWAR_ENEMY_ATTACK_START guildWarBattleStartDataContainer = new RES_GUILDWAR_ENEMY_ATTACK_START(new RES_GuildWarBattleStartDataContainer(recv));
		
		if( !guildWarBattleStartDataContainer.init_success )
		{
			CommonMethod.CreateEventOpenPopup_OneBtn(guildWarBattleStartDataContainer.debug_log);
			return;
		}

		NetworkData.UserInfo.instance.attack_guild_war_enemy = guildWarBattleStartDataContainer;
		if(NetworkData.UserInfo.instance.attack_guild_war_enemy.Character != null)
		{
			NetworkData.UserInfo.instance.attack_guild_war_enemy.Character.SetCharcterAbilitys(recv.m_destInfo.m_listStatus);
		}

		List<StageEventInfo> eventVector = TableManager.instance.stageEventBaseData.GetTypeList(E_StageEventType.GUILD);
		Main.SetStageInfo(eventVector[0]);
		TableManager.instance.LoadStageMonster(guildWarBattleStartDataContainer);
		
		SingleDungeonData.instance.SetCharacterData_Guild(recv.m_myInfo);
		CommonMethod.LoadLevel(eventVector[0].sceneName, true);
	}

	/// <summary>
	/// Asks for a fresh war status after a cheat-key reply, the same as MMO_PacketResultCheat.
	/// </summary>
	private void PacketResultCheat(object result_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Status(WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS));
		}
	}

	private void MMO_PacketResultCheat(object result_)
	{
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Status(WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS));
		}
	}

	/// <summary>
	/// Locks packet processing when a packet manager exists, then loads the guild lobby scene.
	/// </summary>
	private void PacketResultGuildTowerInfoGoToLobby(object result_)
	{
		if (WorldMap_PacketManager.instance != null)
			WorldMap_PacketManager.instance.PacketProcessLock(true);
		CommonMethod.LoadLevel("Level_GuildLobby_A", false);
	}

    /// <summary>
    /// Opens the shared helper for the guild war topic.
    /// </summary>
    public void OnClick_Helper()
    {
        CommonMethod.CallHelper(HelperType.GUILDWAR);
    }
}
