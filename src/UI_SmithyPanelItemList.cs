/*
 * Shows the item-type summary label and a check mark for the item list panel, and slides its frame
 * in and out. Awake hooks the check button to raise the UseSpeciality event and subscribes
 * handlers on UI_SmithyManager event objects. INITIALIZE and REFRESH both redraw from the
 * UI_SmithyData passed as the event parameter, and the two tween events play the frame's
 * TweenPosition forward or in reverse. Clicking the check button does not change the check mark
 * here; it changes only when a later event delivers new data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 아이템 종류 선택 패널 정보 제어 클래스
/// </summary>
public class UI_SmithyPanelItemList : MonoBehaviour {

	//UI Container 변화 데이터
	private NGUIContainer ui_container;
	//UI Widget
	const string LB_ITEM_TYPE	= "SpriteItemType/Label";
	const string BT_CHECK		= "SpriteEnableItemCheck";
	const string SPT_CHECK		= "SpriteChecked";
	const string TP_FRAME		= "SpriteFrame";

	void Awake() {

		//변화 데이터 Setup.
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UILabel>(LB_ITEM_TYPE);
		ui_container.GetNGUI<UISprite>(SPT_CHECK);
		// The click raises the event with no parameter attached; the check sprite itself is set
		// only by EventSmithyPanelInitialize.
		ui_container.GetNGUI<UIButton> (BT_CHECK).onClick.Add (new EventDelegate (() => {

			//전문가 선택 여부 변경
			EventManager.instance.CreateEventRegister((int)UI_SmithyManager.E_EVENT.DEFINE
			                                          							,eEventID.UI_SmithyManager_UseSpeciality
			                                          							, EventManager.eEventDisseminate.None);

		}));
		ui_container.GetNGUI<TweenPosition> (TP_FRAME);


		//이벤트 설정
		EventManager.EventObject eo;
		//초기화 / 초기화 리플래시 요청 이벤트
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.INITIALIZE, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventSmithyPanelInitialize), true);

		// REFRESH is routed to EventSmithyPanelInitialize as well, so a refresh repaints the label
		// and check mark exactly as initialization does.
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.REFRESH, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventSmithyPanelInitialize), true);

		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.GO_FORWARD_TWEEN, gameObject);
		// Unlike the registrations above, the panel filter here is a string with a "!" prefix and
		// the trailing boolean is omitted; the tween handlers ignore their parameter.
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , "!" + (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventPanelForward));

		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.GO_REVERSE_TWEEN, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , "!" + (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventPanelReverse));
	}





	private void EventSmithyPanelInitialize(EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		// A parameter that is not UI_SmithyData leaves the label and check mark as they were.
		if (ui_smithy_data == null) return;

		//Label Item Type List
		ui_container.GetNGUI<UILabel>(LB_ITEM_TYPE).text = ui_smithy_data.GetSelectedTiemTypeListToString();
		//체크 박스
		ui_container.GetNGUI<UISprite>(SPT_CHECK).gameObject.SetActive(ui_smithy_data.GetCheckEnable());
	}

	private void EventSmithyPanelRefresh(EventManager.EventParam param_) {


	}

	private void EventPanelForward(EventManager.EventParam param_) {

		ui_container.GetNGUI<TweenPosition> (TP_FRAME).PlayForward ();
	}

	private void EventPanelReverse(EventManager.EventParam param_) {

		ui_container.GetNGUI<TweenPosition> (TP_FRAME).PlayReverse ();
	}
}
