using UnityEngine;

/// <summary>
/// 재료 표시할 우측 스크롤 뷰 아이템 정보
/// </summary>
public class UI_SmithyOptionMaterial : MonoBehaviour {

	//UI Container 변화 데이터
	private NGUIContainer ui_container;
	//UI Widget
	const string LB_DESC				= "LabelDesc";
	const string LB_GO_STAGE			= "GoStageButton/Label";
	const string BT_GO_STAGE			= "GoStageButton";


	/// <summary>
	/// Set from the selected production item each time this panel is filled; the go-stage button
	/// sends it as the event payload, so it holds whatever slot was shown last.
	/// </summary>
	private UI_SmithyData.ItemSlotParam item_slot;

	void Awake( ) {

		//변화 데이터 Setup.
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UILabel> (LB_DESC);
		ui_container.GetNGUI<UILabel> (LB_GO_STAGE);
		ui_container.GetNGUI<UIButton>(BT_GO_STAGE).onClick.Add (new EventDelegate(()=>{

			//스테이지 보기 버튼을 누를때 해당 정보를 전달하기 위한 정보를 담음.
			EventManager.instance.CreateEventRegister(
				 (int)UI_SmithyManager.E_EVENT.DEFINE
				,eEventID.UI_SmithyManager_MaterialShortage						//이벤트를 받을 타켓 및 이벤트
				, EventManager.eEventDisseminate.None).event_param.param = item_slot;	//이벤트 전파 방법
		}));


		//이벤트 설정
		EventManager.EventObject eo;
		//Item 선택 이벤트
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.DEFINE__SET_MATERIAL_INFO, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventSetInfo), true);
	}
		
	/// <summary>
	/// Main material hides this hint; any other material type shows its name and a button naming
	/// the stage that drops it.
	/// </summary>
	private void EventSetInfo (EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		if (ui_smithy_data == null) return;


		//메인 재료가 선택된 상태인 경우 비활성화
		if (ui_smithy_data.GetSelectedMaterialType() == UI_SmithyData.MaterialType.MainMaterial) {

			gameObject.SetActive(false);
		}
		else {

			item_slot = ui_smithy_data.GetSelectedProductionItem().GetItem(ui_smithy_data.GetSelectedMaterialType());
			ui_container.GetNGUI<UILabel>(LB_DESC).text = item_slot.GetItemName() + CommonMethod.GetLocalText("IDS_GetItemPopup_Msg");

			//스테이지 타입
			if (item_slot.GetStageType() == string.Empty || item_slot.GetStageType() == "none") {

				//정의되지 않은 재료에 대한 실수를 개발팀에서 알 수 있도록 툴팁 표시
				CommonMethod.CreateEventOpenTooltip ("약속되지 않은 값이 테이블에 셋팅되어 있습니다."
				                                     + "(재료는 MaterialItem에 get_id가 셋팅되어져 있어야 한다.");

				gameObject.SetActive (false);
				return;
			}

			// The button text is the story-mode label, the stage id and the go label, in that
			// order.
			ui_container.GetNGUI<UILabel>(LB_GO_STAGE).text = CommonMethod.GetLocalText("IDS_System_Menu_StoryMode") + " " + item_slot.GetStageIDToString() + CommonMethod.GetLocalText("IDS_Fast_Btn_Go");

			gameObject.SetActive(true);
		}
	}

}
