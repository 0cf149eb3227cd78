/*
 * Shows or hides the item-type list sprite and its background, and turns a click on the list
 * button into a PanelOptionMaterial event. The INITIALIZE and REFRESH event objects each get the
 * same three registrations: a handler for panel NONE with true, EventOn for panel ITEM_TYPE_LIST
 * with true, and EventOff for that same panel with false. In the shown code the two sprites are
 * switched together, and only by these event callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 아이템 종류 선택 패널 정보 제어 클래스
/// </summary>
public class UI_SmithyPanelItemTypeList : MonoBehaviour {

	//UI Container 변화 데이터
	private NGUIContainer ui_container;
	//UI Widget
	const string BT_ITEM_TYPE_LIST				= "ButtonItemTypeList";
	const string SPT_ITEM_TYPE_LIST				= "SpriteItemTypeList";
	const string SPT_BG							= "SpriteBG";

	void Awake() {

		//변화 데이터 Setup.
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UISprite>(SPT_ITEM_TYPE_LIST);
		ui_container.GetNGUI<UISprite>(SPT_BG);
		// The click raises the event with no parameter; this component does not change its own
		// sprites in response to the click.
		ui_container.GetNGUI<UIButton> (BT_ITEM_TYPE_LIST).onClick.Add (new EventDelegate (() => {

			//이벤트 전달
			EventManager.instance.CreateEventRegister((int)UI_SmithyManager.E_EVENT.DEFINE
			                                          							, eEventID.UI_SmithyManager_PanelOptionMaterial
			                                          							, EventManager.eEventDisseminate.None);

		}));



		//이벤트 설정
		EventManager.EventObject eo;
		//초기화 / 초기화 리플래시 요청 이벤트
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.INITIALIZE, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventInitialize), true);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_TYPE_LIST
		                 , new EventManager.EventFunc (EventOn), true);
		// Registered for the same panel as EventOn but with false as the last argument; keep this
		// pair matched with the identical pair on the REFRESH object below, or the sprites can be
		// left in the wrong state.
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_TYPE_LIST
		                 , new EventManager.EventFunc(EventOff), false);


		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.REFRESH, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventRefresh), true);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_TYPE_LIST
		                 , new EventManager.EventFunc (EventOn), true);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_TYPE_LIST
		                 , new EventManager.EventFunc(EventOff), false);
	}


	private void Start() {
		
	}

	private void EventOn(EventManager.EventParam param_) {

		//Label Item Type List
		ui_container.GetNGUI<UISprite>(SPT_ITEM_TYPE_LIST).gameObject.SetActive(true);
		ui_container.GetNGUI<UISprite>(SPT_BG).gameObject.SetActive(true);
	}

	/// <summary>
	/// Mirrors EventOn, so the list sprite and the background are hidden together.
	/// </summary>
	private void EventOff(EventManager.EventParam param_) {

		//Label Item Type List
		ui_container.GetNGUI<UISprite>(SPT_ITEM_TYPE_LIST).gameObject.SetActive(false);
		ui_container.GetNGUI<UISprite>(SPT_BG).gameObject.SetActive(false);
	}

	private void EventInitialize(EventManager.EventParam param_) {

	}

	private void EventRefresh(EventManager.EventParam param_) {

	}
}
