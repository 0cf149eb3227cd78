/*
 * Shows the special production panel: its term, its job label and a check mark, with a frame that
 * scales in and out. Awake hooks the check button to raise UseSpeciality and subscribes four
 * handlers on UI_SmithyManager event objects. INITIALIZE fills all three widgets from the
 * UI_SmithyData parameter, REFRESH for panel SPECIAL_ITEM_LIST updates only the check mark, and
 * the two tween events play the frame's TweenScale forward or in reverse.
 */
using UnityEngine;

/// <summary>
/// 전문제작
/// </summary>
public class UI_SmithyPanelSpecialItemList : MonoBehaviour {

	//UI Container 변화 데이터
	private NGUIContainer ui_container;
	//UI Widget
	const string TS_FRAME						= "SpriteFrame";
	const string LB_DATE						= "LabelDate";
	const string LB_JOB							= "SpriteJob/Label";
	const string BT_CHECK						= "SpriteEnableItemCheck";
	const string SPT_CHECK						= "SpriteChecked";

	void Awake() {

		//변화 데이터 Setup.
		ui_container = new NGUIContainer(transform);
		// Raises the same UseSpeciality event as the item list panel's check button; the check
		// mark here only follows the data delivered on the next INITIALIZE or REFRESH.
		ui_container.GetNGUI<UIButton> (BT_CHECK).onClick.Add (new EventDelegate (() => {

			//전문가 선택 여부 변경
			EventManager.instance.CreateEventRegister((int)UI_SmithyManager.E_EVENT.DEFINE
			                                          							, eEventID.UI_SmithyManager_UseSpeciality
			                                          							, EventManager.eEventDisseminate.None);;

		}));
		ui_container.GetNGUI<UISprite> (SPT_CHECK);
		ui_container.GetNGUI<TweenScale> (TS_FRAME);
		ui_container.GetNGUI<UILabel>(LB_DATE);
		ui_container.GetNGUI<UILabel>(LB_JOB);

		//이벤트 설정
		EventManager.EventObject eo;
		//초기화 / 초기화 리플래시 요청 이벤트
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.INITIALIZE, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventInitialize), true);
		
												  
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.REFRESH, gameObject);
		// Registered for SPECIAL_ITEM_LIST rather than NONE, unlike INITIALIZE above; EventRefresh
		// rewrites only the check mark, so the date and job labels keep their values from
		// initialization.
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.SPECIAL_ITEM_LIST
		                 , new EventManager.EventFunc (EventRefresh), true);
		
												  
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.GO_FORWARD_TWEEN, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , "!" + (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventPanelForward));
		
												  
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.GO_REVERSE_TWEEN, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , "!" + (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventPanelReverse));
	}




	private void EventInitialize(EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		if (ui_smithy_data == null) return;


		// The bracketed hex code is NGUI colour markup, so the term after it is drawn in that
		// colour while the localized prefix keeps the label's own colour.
		ui_container.GetNGUI<UILabel>(LB_DATE).text = CommonMethod.GetLocalText("IDS_Make_SpecialPeriod2")
													+ " [FFC744FF]" + ui_smithy_data.GetSpecialItemTerm();

		ui_container.GetNGUI<UILabel>(LB_JOB).text = ui_smithy_data.GetSpecialItemJob();

		ui_container.GetNGUI<UISprite>(SPT_CHECK).gameObject.SetActive(ui_smithy_data.GetCheckEnableSpecial());
	}

	private void EventRefresh(EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		if (ui_smithy_data == null) return;

		ui_container.GetNGUI<UISprite>(SPT_CHECK).gameObject.SetActive(ui_smithy_data.GetCheckEnableSpecial());
	}


	private void EventPanelForward(EventManager.EventParam param_) {

		ui_container.GetNGUI<TweenScale> (TS_FRAME).PlayForward ();
	}

	private void EventPanelReverse(EventManager.EventParam param_) {

		ui_container.GetNGUI<TweenScale> (TS_FRAME).PlayReverse ();
	}
}
