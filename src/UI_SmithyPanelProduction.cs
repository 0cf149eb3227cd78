/*
 * Drives the item production panel: it fills the title, probability label and cost from the
 * selected production item, shows or hides itself, and slides its frame with a TweenPosition.
 * Close raises PanelItemList and produce raises UI_SmithyPanelProductionRequest, both without a
 * parameter. Data arrives through REFRESH and ITEM_PRODUCTION_REFRESH as a UI_SmithyData whose
 * GetSelectedProductionItem supplies every field. The forward tween starts a coroutine that keeps
 * the material scroll view repainted while the frame moves, and the reverse tween hands control to
 * the item type list once it finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 제작용 패널 정보.
/// </summary>
public class UI_SmithyPanelProduction : MonoBehaviour {

	//UI Container 변화 데이터
	private NGUIContainer ui_container;
	//UI Widget
	const string LB_TITLE				= "LabelTitle";
	const string BT_CLOSE				= "CloseButton";
	const string TP_MOVE				= "PanelInfo/Frame";
	const string LB_PROBABILITY			= "LabelProbability";
	const string BT_PRODUCE				= "ProduceButton";
	const string LB_PRODUCE_COST		= "ProduceButton/LabelCost";
	const string SPT_PRODUCE_COST		= "ProduceButton/SpriteCost";


	void Awake() {

		//변화 데이터 Setup.
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UILabel> (LB_TITLE);
		ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add (new EventDelegate (()=>{
			EventManager.instance.CreateEventRegister(
				(int)UI_SmithyManager.E_EVENT.DEFINE
				,eEventID.UI_SmithyManager_PanelItemList
				, EventManager.eEventDisseminate.None);;
		}));
		ui_container.GetNGUI<UIButton>(BT_PRODUCE).onClick.Add (new EventDelegate (()=>{
			EventManager.instance.CreateEventRegister(
				(int)UI_SmithyManager.E_EVENT.DEFINE, 
				eEventID.UI_SmithyPanelProductionRequest
				, EventManager.eEventDisseminate.None);;
		}));
		ui_container.GetNGUI<UILabel> (LB_PROBABILITY);
		ui_container.GetNGUI<UILabel> (LB_PRODUCE_COST);
		ui_container.GetNGUI<UISprite> (SPT_PRODUCE_COST);


		//이벤트 설정
		EventManager.EventObject eo;
		//초기화 / 초기화 리플래시 요청 이벤트
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.INITIALIZE, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventSmithyPanelInitialize), true);

		// EventOn and EventOff share the same panel with true and false; the REFRESH object
		// repeats this pair, so both INITIALIZE and REFRESH can change whether the whole panel is
		// active.
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventOn), true);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventOff), false);

		// ITEM_PRODUCTION_OPENED only snaps the frame back to its local origin; no label is
		// repainted.
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.ITEM_PRODUCTION_OPENED, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventOpend), true);

		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.REFRESH, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventSmithyPanelRefresh), true);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventOn), true);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventOff), false);


		// This refresh repaints the labels without the on/off pair, so it leaves the panel's
		// active state alone.
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.ITEM_PRODUCTION_REFRESH, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventSmithyPanelRefresh), true);


		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.GO_FORWARD_TWEEN, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventPanelForward), true);

		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.GO_REVERSE_TWEEN, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.ITEM_PRODUCTION
		                 , new EventManager.EventFunc (EventPanelReverse), true);


	}

	private void EventOn(EventManager.EventParam param_) {

		gameObject.SetActive(true);
	}

	private void EventOff(EventManager.EventParam param_) {

		gameObject.SetActive(false);
	}

	private void EventOpend(EventManager.EventParam param_) {

		ui_container.GetNGUI<TweenPosition> (TP_MOVE).transform.localPosition = Vector3.zero;
	}

	private void EventSmithyPanelInitialize(EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		if (ui_smithy_data == null) return;
	}

	private void EventSmithyPanelRefresh(EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		if (ui_smithy_data == null) return;

		ui_container.GetNGUI<UILabel>(LB_TITLE).text = ui_smithy_data.GetSelectedProductionItem().GetPanelTitle();

		// Tested from the lowest bound up: for example 9500 fails the tests against 2500 and 9000
		// and takes the third colour, and anything from 10000 upward gets the gradient.
		if (ui_smithy_data.GetSelectedProductionItem().GetProbability() < 2500) {

			// applyGradient is set in every branch because the same label is reused; a
			// solid-colour item shown after a top-tier one would otherwise keep the gradient.
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).applyGradient = false;
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).color = new Color(0.854901960784314f, 0.854901960784314f, 0.854901960784314f);
		}
		else if (ui_smithy_data.GetSelectedProductionItem().GetProbability() < 9000) {

			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).applyGradient = false;
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).color = new Color(1.0f, 0.352941176470588f, 0.0f);
		}
		else if (ui_smithy_data.GetSelectedProductionItem().GetProbability() < 10000) {

			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).applyGradient = false;
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).color = new Color(1.0f, 0.658823529411765f, 0.0f);
		}
		else {

			// color is reset to white because the lower branches overwrite it, so no tint from a
			// previous item stays on the label.
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).applyGradient = true;
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).color = new Color(1.0f, 1.0f, 1.0f);
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).gradientTop = new Color(1.0f, 0.937254901960784f, 0.635294117647059f);
			ui_container.GetNGUI<UILabel>(LB_PROBABILITY).gradientBottom =new Color(0.901960784313726f, 0.68627450980392f, 0.329411764705882f);
		}

		ui_container.GetNGUI<UILabel>(LB_PROBABILITY).text = ui_smithy_data.GetSelectedProductionItem().GetProbabilityToString();

		ui_container.GetNGUI<UILabel>(LB_PRODUCE_COST).text = ui_smithy_data.GetSelectedProductionItem().GetCostValue().ToString();
		CommonMethod.SetSprite (ui_container.GetNGUI<UISprite>(SPT_PRODUCE_COST), ui_smithy_data.GetSelectedProductionItem().GetCostIconPath());
	}

	private void EventPanelForward(EventManager.EventParam param_) {

		ui_container.GetNGUI<TweenPosition> (TP_MOVE).PlayForward ();
		// Clearing onFinished removes the handler EventPanelReverse attached, so this forward
		// tween does not raise the item type list event when it ends.
		ui_container.GetNGUI<TweenPosition> (TP_MOVE).onFinished.Clear ();

		StartCoroutine (PanelUpdate(ui_container.GetNGUI<TweenPosition> (TP_MOVE).duration));
	}

	/// <summary>
	/// 선택된 아이템을 보여주기 위해,
	/// 패널을 드레그하기 때문에 패널이 활성화 되는 시점에 강제로 Update를 호출해 준다.
	/// </summary>
	/// <returns>The update.</returns>
	private IEnumerator PanelUpdate(float time_) {

		LogMgr.Log (LogEnum.Default, "PanelUpdate : {0}", time_);
		// Counts down by each frame's delta: with a 0.3 s duration and 0.016 s frames the body
		// runs 18 times (0.012 remains after 18 subtractions, the 19th goes below zero), then the
		// line after the loop repaints once more.
		while (0 < (time_ -= Time.deltaTime)) {

			ui_container.GetNGUI<UIPanel> ("MainMaterial/Scroll View").SetDirty ();
			yield return null;
		}
		ui_container.GetNGUI<UIPanel> ("MainMaterial/Scroll View").SetDirty ();
	}

	private void EventPanelReverse(EventManager.EventParam param_) {

		StopCoroutine ("PanelUpdate");
		ui_container.GetNGUI<TweenPosition> (TP_MOVE).PlayReverse ();
		ui_container.GetNGUI<TweenPosition> (TP_MOVE).onFinished.Clear ();
		// onFinished is cleared and exactly one delegate added, so repeated reverse plays do not
		// stack handlers, and PanelItemTypeList is raised only when the reverse tween ends.
		ui_container.GetNGUI<TweenPosition> (TP_MOVE).onFinished.Add (new EventDelegate (() => {

			EventManager.instance.CreateEventRegister(
				(int)UI_SmithyManager.E_EVENT.DEFINE,
				eEventID.UI_SmithyManager_PanelItemTypeList 
				, EventManager.eEventDisseminate.None);
		}));
	}

}
