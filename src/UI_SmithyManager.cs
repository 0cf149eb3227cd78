/*
 * Runs the smithy screen as a hub on the SMITHY event channel. Panels raise click events, and the
 * handlers here update the open-panel flags in a UI_Status and the selection in one shared
 * UI_SmithyData. They then raise follow-up events (Refresh, SetProductionItemInfo,
 * SetSelectedMaterial, forward or reverse tweens, bubble speech) that carry that same data object
 * for the panels to redraw from. Awake must register states and handlers, build status and data,
 * then announce Initialize, in that order. A production result from the packet handlers starts a
 * coroutine that blocks input for a fixed wait, then moves to the success panel or back to
 * material setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_SmithyManager : MonoBehaviour
{
	/// <summary>
	/// Values are explicit and not contiguous: 8 to 11 have no member, and 12 to 15 are declared
	/// out of order. Ints cast into this enum, as in EventClickedItemTypeSelect, must match these
	/// numbers.
	/// </summary>
	public enum ItemType
	{
		HEAD = 0,
		ARMOR = 1,
		CLOAK = 2,
		WEAPON = 3,
		RING = 4,
		NECKLACE = 5,
		BOOTS = 6,
		HANDS = 7,
		SKILLBOOK = 14,
		GEM = 13,
		STONE = 12,
		CONSUM = 15,
		ENTIRE = 100
	}
	/// <summary>
	/// Event ids within GLOBALEVENT.SMITHY. The panel scripts use these members cast to int as
	/// keys, so renumbering one changes which listener receives that event.
	/// </summary>
	public enum SmithyEvent
	{
		Refresh = 0,
		Initialize = 1,
		ClickedSpecialPanelButtonForOpening = 2,
		ClickedSpecialPanelCloseButton = 3,
		ClickedUpDownButtonForListPanel = 4,
		ClickedItemTypeSelect = 5,
		ClickedCheckBoxForToLookEnableItemList = 6,
		ClickedItemListItem = 7,
		ClickedCloseItemProductionPanel = 8,
		OpenedProductionPanel = 9,
		ClickedMaterial = 10,
		ClickedDownMaterialPanel = 11,
		PanelForward = 12,
		PanelReverse = 13,
		OnFinished = 14,
		SetSelectedMaterial = 15,
		ClickedMainMaterial = 16,
		SetProductionItemInfo = 17,
		ClickedProduceButton = 18,
		SetSuccessPanel = 19,
		ClickedSuccessPanelCloseButton = 20,
		ClickedEquipButton = 21,
		ClickedGoToStage = 22,
		SetBubbleSpeech = 23,
		ItemProduceStart = 24,
		ItemProduceEnd = 25,
		EffectEnded = 26
	}

	/// <summary>
	/// Each state except Default is backed by the SmithyStatus flag of the same name; the two enums
	/// are offset by one, so always cast the SmithyStatus member, never the SmithyState value, when
	/// touching status.
	/// </summary>
	/// <summary>
	/// Smithy events under the names the panels use: DEFINE is the main key (GLOBALEVENT.SMITHY),
	/// the others are SmithyEvent ids.
	/// </summary>
	public enum E_EVENT
	{
		DEFINE = (int)GLOBALEVENT.SMITHY,
		REFRESH = (int)SmithyEvent.Refresh,
		INITIALIZE = (int)SmithyEvent.Initialize,
		ITEM_PRODUCTION_OPENED = (int)SmithyEvent.OpenedProductionPanel,
		GO_FORWARD_TWEEN = (int)SmithyEvent.PanelForward,
		GO_REVERSE_TWEEN = (int)SmithyEvent.PanelReverse,
		DEFINE__SET_MATERIAL_INFO = (int)SmithyEvent.SetSelectedMaterial,
		ITEM_PRODUCTION_REFRESH = (int)SmithyEvent.SetProductionItemInfo,
		DIALOGUE_PAUSE_SETUP = (int)SmithyEvent.SetBubbleSpeech,
	}

	/// <summary>
	/// SmithyState under the names the panels use.
	/// </summary>
	public enum E_PANEL
	{
		NONE = (int)SmithyState.Default,
		SPECIAL_ITEM_LIST = (int)SmithyState.OpenedSpecialItemList,
		ITEM_TYPE_LIST = (int)SmithyState.OpenedSelectItemTypeList,
		ITEM_PRODUCTION = (int)SmithyState.OpenedProductionPanel,
	}

	public enum SmithyState
	{
		Default = 0,
		OpenedGeneralItemList = 1,
		OpenedSpecialItemList = 2,
		OpenedSelectItemTypeList = 3,
		CheckedLookEnableItemList = 4,
		OpenedProductionPanel = 5,
		OpenedSuccessPanel = 6,
		ItemProducing = 7
	}

	public enum SmithyStatus
	{
		OpenedGeneralItemList = 0,
		OpenedSpecialItemList = 1,
		OpenedSelectItemTypeList = 2,
		CheckedLookEnableItemList = 3,
		OpenedProductionPanel = 4,
		OpenedSuccessPanel = 5,
		ItemProducing = 6
	}
	/// <summary>
	/// Optional; when it is unassigned, Start skips wiring the back button and setting the page
	/// title.
	/// </summary>
	public UI_TopMenu topMenu;
	/// <summary>
	/// Open-panel flags indexed by SmithyStatus. The predicates registered in RegisterState read
	/// these live each time a state is queried.
	/// </summary>
	private UI_Status status;
	/// <summary>
	/// The one data object every raised event carries as its param. It is a class, so all listeners
	/// read the same selection and results through one reference.
	/// </summary>
	private UI_SmithyData smithy_data;
	void Awake()
	{
		// Registration comes first because the predicate lambdas capture this and read status only
		// when evaluated. That makes it fine for status to be assigned a few lines later, as long
		// as no state is queried in between.
		RegisterState();
		RegisteEvent();
		status = new UI_Status();
		// Starts with the general item list open and every other flag off. This is the pairing the
		// special-panel open and close bindings in RegisteEvent rely on.
		status.SetStatus((int)SmithyStatus.OpenedGeneralItemList, true);
		status.SetStatus((int)SmithyStatus.OpenedSpecialItemList, false);
		status.SetStatus((int)SmithyStatus.OpenedSelectItemTypeList, false);
		status.SetStatus((int)SmithyStatus.CheckedLookEnableItemList, false);
		status.SetStatus((int)SmithyStatus.OpenedProductionPanel, false);
		status.SetStatus((int)SmithyStatus.OpenedSuccessPanel, false);
		status.SetStatus((int)SmithyStatus.ItemProducing, false);
		smithy_data = new UI_SmithyData();
		// Must come after smithy_data is built, because both the Initialize event and the entering
		// bubble speech carry it.
		CreateEventInitialize();
		SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOBBY_BGM, true, false);
	}
	void Start()
	{
		if (topMenu != null) {
			UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick += (go) =>
			{
				topMenu.OnClickGotoLobby();
			};
			topMenu.SetPageName("IDS_Make_Title");
		}
	}
	void OnDestroy()
	{
		// Releases with the same keys used to register: the SMITHY event group for handlers and
		// this type's hash code for states.
		EventManager.instance.ReleaseEventObject((int)GLOBALEVENT.SMITHY);
		EventManager.instance.ReleaseEventState(typeof(UI_SmithyManager).GetHashCode());
	}
	private void RegisterState()
	{
		// The type's hash code keys this screen's state table; the panel scripts pass the same key
		// when binding their handlers.
		var hash_code = typeof(UI_SmithyManager).GetHashCode();
		// Default's predicate is constant true, unlike the others, which read live flags from
		// status.
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.Default, (int)GLOBALEVENT.None, () =>
		{
			return true;
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.OpenedGeneralItemList, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.OpenedGeneralItemList);
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.OpenedSpecialItemList, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.OpenedSpecialItemList);
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.OpenedSelectItemTypeList, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.OpenedSelectItemTypeList);
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.CheckedLookEnableItemList, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.CheckedLookEnableItemList);
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.OpenedProductionPanel, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.OpenedProductionPanel);
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.OpenedSuccessPanel, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.OpenedSuccessPanel);
		});
		EventManager.instance.CreateEventState(hash_code, (int)SmithyState.ItemProducing, (int)GLOBALEVENT.None, () =>
		{
			return status.GetStatus((int)SmithyStatus.ItemProducing);
		});
	}

	private void RegisteEvent()
	{
		// One event gets two handlers under two states. The open and close handlers always swap
		// the OpenedGeneralItemList and OpenedSpecialItemList flags together, so exactly one of
		// those states holds at a time and the single button alternates between opening and
		// closing the special list.
		EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedSpecialPanelButtonForOpening, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.OpenedGeneralItemList, EventClickedSpecialPanelButtonForOpening, true);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.OpenedSpecialItemList, EventClickedSpecialPanelCloseButton, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedUpDownButtonForListPanel, gameObject);
		// Every handler from here on is bound under Default, so none of them waits on a panel
		// flag.
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedUpDownButtonForListPanel, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedItemTypeSelect, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedItemTypeSelect, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedCheckBoxForToLookEnableItemList, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedCheckBoxForToLookEnableItemList, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedItemListItem, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedItemListItem, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedCloseItemProductionPanel, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedCloseItemProductionPanel, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedMaterial, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedMaterial, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedDownMaterialPanel, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedDownMaterialPanel, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.OnFinished, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventOnFinished, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedProduceButton, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedProduceButton, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedMainMaterial, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedMainMaterial, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedSuccessPanelCloseButton, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedSuccessPanelCloseButton, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedEquipButton, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedEquipButton, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ClickedGoToStage, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventClickedGoToStage, true);

		event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.EffectEnded, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.Default, EventEffectEnded, true);
	}

	private void CreateEventInitialize()
	{
		// Passes smithy_data as the param so listeners can build their first view from it.
		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.Initialize, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;

		// Makes the entering greeting the first bubble speech.
		CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType.BubbleSpeechEnter);
	}

	private void CreateEventRefresh()
	{
		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.Refresh, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void CreateEventOpenedProductionPanel()
	{
		// Carries no param; listeners get only the signal.
		EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.OpenedProductionPanel, EventManager.eEventDisseminate.None);
	}

	private void CreateEventSetProductionItemInfo()
	{
		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.SetProductionItemInfo, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void CreateEventSetSelectedMaterial()
	{
		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.SetSelectedMaterial, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void CreateEventPanelForward()
	{
		EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.PanelForward, EventManager.eEventDisseminate.None);
	}

	private void CreateEventPanelReverse()
	{
		EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.PanelReverse, EventManager.eEventDisseminate.None);
	}

	private void CreateEventSetSuccessPanel()
	{
		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.SetSuccessPanel, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType speech_type_)
	{
		// The speech type is stored in smithy_data before the event is raised, because the event
		// carries only the data object and listeners read the current speech from it.
		smithy_data.SetCurrentSpeech(speech_type_);
		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.SetBubbleSpeech, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void CreateEventItemProduceStart()
	{
		// Blocks player input for the whole production wait; CreateEventItemProduceEnd lifts it
		// again with 0.1 as its second argument.
		CommonMethod.CreateEventControllInputLimitation(true, 0.0f);
		// Sets the flag so the ItemProducing state predicate reports true while the coroutine
		// waits.
		status.SetStatus((int)SmithyStatus.ItemProducing, true);

		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ItemProduceStart, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void CreateEventItemProduceEnd()
	{
		CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
		status.SetStatus((int)SmithyStatus.ItemProducing, false);

		var event_param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)SmithyEvent.ItemProduceEnd, EventManager.eEventDisseminate.None);
		event_param.event_param.param = smithy_data;
	}

	private void EventClickedSpecialPanelButtonForOpening(EventManager.EventParam param_)
	{
		// Swaps both list flags together so that exactly one list state stays true, then plays the
		// forward tween.
		status.SetStatus((int)SmithyStatus.OpenedGeneralItemList, false);
		status.SetStatus((int)SmithyStatus.OpenedSpecialItemList, true);
		CreateEventPanelForward();
	}

	private void EventClickedSpecialPanelCloseButton(EventManager.EventParam param_)
	{
		status.SetStatus((int)SmithyStatus.OpenedGeneralItemList, true);
		status.SetStatus((int)SmithyStatus.OpenedSpecialItemList, false);
		CreateEventPanelReverse();
	}

	private void EventClickedUpDownButtonForListPanel(EventManager.EventParam param_)
	{
		// Toggles the type dropdown: a false flag becomes true and opens it, a true flag becomes
		// false and closes it, and Refresh then redraws from the flag.
		bool enable_ = status.GetStatus((int)SmithyStatus.OpenedSelectItemTypeList);
		status.SetStatus((int)SmithyStatus.OpenedSelectItemTypeList, !enable_);
		CreateEventRefresh();
	}

	private void EventClickedItemTypeSelect(EventManager.EventParam param_)
	{
		// param must hold a boxed ItemType or its underlying int, or the unboxing cast throws. The
		// dropdown is closed after each pick.
		smithy_data.SetSelectedItemTypeList((ItemType)param_.param);
		status.SetStatus((int)SmithyStatus.OpenedSelectItemTypeList, false);
		CreateEventRefresh();
	}

	private void EventClickedCheckBoxForToLookEnableItemList(EventManager.EventParam param_)
	{
		// The special list and the general list keep separate enable-only filters. The checkbox
		// flips the filter for whichever list is open, as reported by the OpenedSpecialItemList
		// state predicate.
		if (EventManager.instance.GetEventState(typeof(UI_SmithyManager).GetHashCode(), (int)SmithyState.OpenedSpecialItemList)) {
			smithy_data.SetCheckEnableSpecial(!smithy_data.GetCheckEnableSpecial());
		} else {
			smithy_data.SetCheckEnable(!smithy_data.GetCheckEnable());
		}
		CreateEventRefresh();
	}

	private void EventClickedItemListItem(EventManager.EventParam param_)
	{
		// A param that is not a ProductionItem is ignored.
		var item = param_.param as UI_SmithyData.ProductionItem;
		if (item == null) {
			return;
		}

		// The item is stored first because the following calls act on the selected item. A locked
		// item is still selected but only gets the locked speech; the panel does not open.
		smithy_data.SetSelectedProductionItem(item);
		if (item.IsLocked())
		{
			CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType.BubbleSpeechLocked);
		}
		else {
			// Clears any main material left from an earlier visit and resets the selected material
			// type to Product before the main-material list is rebuilt.
			item.SetItem(UI_SmithyData.MaterialType.MainMaterial, null);
			smithy_data.SetSelectedMaterialType(UI_SmithyData.MaterialType.Product);
			smithy_data.InitSelectedProductionMainMaterial();

			// The flag is set before Refresh so the redraw sees the production panel open; the
			// item info and the opened signal follow.
			status.SetStatus((int)SmithyStatus.OpenedProductionPanel, true);
			CreateEventRefresh();
			CreateEventSetProductionItemInfo();
			CreateEventOpenedProductionPanel();


			// CheckProduceMaterial picks the speech, telling whether the player currently holds
			// the needed materials.
			if (smithy_data.CheckProduceMaterial()) {
				CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType.BubbleSpeechUnlockedPossible);
			}
			else {
				CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType.BubbleSpeechUnlockedImpossible);
			}
		}
	}

	private void EventClickedCloseItemProductionPanel(EventManager.EventParam param_)
	{
		// Only the flag changes; the selection in smithy_data is kept.
		status.SetStatus((int)SmithyStatus.OpenedProductionPanel, false);
		CreateEventRefresh();
	}

	private void EventClickedMaterial(EventManager.EventParam param_)
	{
		// param must be a boxed MaterialType, or the unboxing cast throws. Slots the selected item
		// does not use are ignored.
		UI_SmithyData.MaterialType type = (UI_SmithyData.MaterialType)param_.param;
		if (!smithy_data.GetSelectedProductionItem().IsSetting(type)) {
			return;
		}

		// Three cases. If no material is open, it sets the type, fills the select panel and tweens
		// forward. If a different material is open, it sets the type and tweens back, leaving
		// EventOnFinished to reopen the panel. Clicking the open material again does nothing.
		if (smithy_data.IsSelectedMaterial())
		{
			if (smithy_data.GetSelectedMaterialType() != type) {
				smithy_data.SetSelectedMaterialType(type);
				CreateEventPanelReverse();
			}
		}
		else {
			smithy_data.SetSelectedMaterialType(type);
			CreateEventSetSelectedMaterial();
			CreateEventPanelForward();
		}
	}

	private void EventClickedDownMaterialPanel(EventManager.EventParam param_)
	{
		// Resets the selection to Product, the value used when the production panel opens, then
		// plays the reverse tween.
		smithy_data.SetSelectedMaterialType(UI_SmithyData.MaterialType.Product);
		CreateEventPanelReverse();
	}

	private void EventOnFinished(EventManager.EventParam param_)
	{
		// This is the second half of a material switch: when OnFinished arrives while a material
		// is still selected, the panel tweens forward and is refilled for the new type.
		if (smithy_data.IsSelectedMaterial()) {
			CreateEventPanelForward();
			CreateEventSetSelectedMaterial();
		}
	}

	private void EventClickedProduceButton(EventManager.EventParam param_)
	{
		// Production is refused with a tooltip unless IsProduce passes.
		if (!smithy_data.IsProduce()) {
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GetItemPopup_Msg"));
			return;
		}

		var item = smithy_data.GetSelectedProductionItem().GetItem(UI_SmithyData.MaterialType.MainMaterial);
		LogMgr.LogError(LogEnum.Default ,"Not Use Web ============= EventClickedProduceButton");
	}

	private void EventClickedMainMaterial(EventManager.EventParam param_)
	{
		// Params that are not slots are ignored, and locked slots only show an error tooltip and
		// are never placed.
		UI_SmithyData.ItemSlotParam param = param_.param as UI_SmithyData.ItemSlotParam;
		if (param == null) {
			return;
		}

		if (param.IsLock()){
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_ItemMake_EquipLock_Error_001"));
			return;
		}

		// Places the slot as the main material and redraws the material info panel.
		smithy_data.GetSelectedProductionItem().SetItem(UI_SmithyData.MaterialType.MainMaterial, param);
		CreateEventSetProductionItemInfo();
	}

	private void EventClickedSuccessPanelCloseButton(EventManager.EventParam param_)
	{
		// Each non-null part of the last result is inserted back through InsertMainMaterial. The
		// equip and book entries pass 1 as the fourth argument where the cost entry passes its
		// Value, and the cost entry passes 1 where the others pass a level or value.
		var equip_item = smithy_data.GetItemResult().equip_item;
		if (equip_item != null) {
			smithy_data.InsertMainMaterial(equip_item.ID, equip_item.ItemID, ProductType.Equip, 1, equip_item.ItemLevel);
		}
		var book_item = smithy_data.GetItemResult().book_item;
		if (book_item != null) {
			smithy_data.InsertMainMaterial(book_item.UniqueID, book_item.ID, ProductType.SecretBook, 1, book_item.Value);
		}
		var cost_item = smithy_data.GetItemResult().cost_item;
		if (cost_item != null) {
			smithy_data.InsertMainMaterial(cost_item.ID, cost_item.ID, (ProductType)cost_item.Type, cost_item.Value, 1);
		}

		// Clears only the success flag; the production panel flag was already cleared when the
		// success panel opened.
		status.SetStatus((int)SmithyStatus.OpenedSuccessPanel, false);
		CreateEventRefresh();
	}

	private void EventClickedEquipButton(EventManager.EventParam param_)
	{
		// param must be a boxed ProductType. Equip and any other type close the success panel;
		// SecretBook instead opens the active skill tab and leaves the success flag set.
		ProductType type = (ProductType)param_.param;
		if (type == ProductType.Equip)
		{
			LogMgr.LogError(LogEnum.Default, "Not Use Web ============= EventClickedEquipButton");
			status.SetStatus((int)SmithyStatus.OpenedSuccessPanel, false);
			CreateEventRefresh();
		}
		else if (type == ProductType.SecretBook)
		{
			UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
		}
		else {
			status.SetStatus((int)SmithyStatus.OpenedSuccessPanel, false);
			CreateEventRefresh();
		}
	}

	private void EventClickedGoToStage(EventManager.EventParam param_)
	{
		UI_SmithyData.ItemSlotParam param = param_.param as UI_SmithyData.ItemSlotParam;
		if (param == null){
			return;
		}
	}

	private void EventEffectEnded(EventManager.EventParam param_)
	{
		// Shows the production-failed tooltip.
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_MakeResult_Failed"));
	}

	#region REQ / RES
	private void PacketResultProduceEquipItem(object result_)
	{
		// Each result handler ignores a param of another type and adds the new item to inventory
		// only when ItemInfo is set. It then records the result in smithy_data and starts the
		// production coroutine with it.
		var result = result_ as RES_MAKE_ITEM_EQUIP;
		if (result == null) {
			return;
		}

		if (result.ItemInfo != null) {
			GameItem.instance.AddNewItem(result.ItemInfo);
		}

		smithy_data.GetItemResult().SetByEquipResult(result);
		StartCoroutine(CoroutineItemProducing(smithy_data.GetItemResult()));
	}

	private void PacketResultProduceSecretBookItem(object result_)
	{
		var result = result_ as RES_MAKE_ITEM_SECRETBOOK;
		if (result == null) {
			return;
		}

		if (result.ItemInfo != null) {
			// Secret books go through the skill-book insert rather than AddNewItem.
			GameItem.instance.AddNewItem_SkillBook(result.ItemInfo);
		}

		smithy_data.GetItemResult().SetBySecretBookResult(result);
		StartCoroutine(CoroutineItemProducing(smithy_data.GetItemResult()));
	}

	private void PacketResultProduceCostItem(object result_)
	{
		var result = result_ as RES_MAKE_ITEM_COST;
		if (result == null) {
			return;
		}

		if (result.ItemInfo != null) {
			GameItem.instance.AddNewItem(result.ItemInfo);
		}

		smithy_data.GetItemResult().SetByCostResult(result);
		StartCoroutine(CoroutineItemProducing(smithy_data.GetItemResult()));
	}

	private void PacketResultEquipItem(object result_)
	{
		// Only shows a confirmation tooltip.
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Make_EquipAccepted"));
	}

	private void PacketResultGoToStage(object result_)
	{
		CommonMethod.Disconnect_WorldMap();
	}
	#endregion

	#region COROUTINE
	/// <summary>
	/// result_ is the ItemResult held by smithy_data, so each handler records its result before
	/// starting this coroutine.
	/// </summary>
	private IEnumerator CoroutineItemProducing(UI_SmithyData.ProducedResult result_)
	{
		CreateEventItemProduceStart();

		// Fixed wait with input blocked, during which the ItemProducing state holds.
		yield return new WaitForSeconds(5.5f);

		CreateEventItemProduceEnd();
		// Clears production state in smithy_data first, then branches on is_success as read after
		// the wait.
		smithy_data.InitializeAfterProduce();
		if (!result_.is_success)
		{
			// On failure the production panel stays open: the main-material list is rebuilt, and
			// the info and select panels are redrawn from the reset data.
			smithy_data.InitSelectedProductionMainMaterial();
			CreateEventSetProductionItemInfo();
			CreateEventSetSelectedMaterial();

			CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType.BubbleSpeechFail);

			SoundManager.instance.PlaySFX(SoundManager.instance.Load("Impact_MakeItem_Fail", false), 0.0f);
		}
		else
		{
			// On success the production flag is swapped for the success flag before Refresh, so
			// the redraw shows the success panel; SetSuccessPanel is raised just before Refresh.
			status.SetStatus((int)SmithyStatus.OpenedProductionPanel, false);
			status.SetStatus((int)SmithyStatus.OpenedSuccessPanel, true);

			CreateEventSetSuccessPanel();
			CreateEventRefresh();

			CreateEventSetBubbleSpeech(UI_SmithyData.BubbleSpeech.BubbleSpeechType.BubbleSpeechSuccess);

			SoundManager.instance.PlaySFX(SoundManager.instance.Load("Impact_MakeItem_Success", false), 0.0f);
		}
	}
	#endregion
}
