/*
 * Lets the store switch between its normal and mission panels through one menu button. Awake
 * builds the widget container, makes the button click raise the Store ClickedChangeStore event,
 * and registers EventSetMenuTypeButton for the SetMenuTypeButton event. That handler reads event
 * states 1, 2 and 3 under the UI_StoreManager type-hash key to choose which panels show, the
 * button label and dot, and whether the button can be used or shows as locked.
 */
using UnityEngine;

public class UI_StorePanelSelectMenu : MonoBehaviour
{
    NGUIContainer ui_container;

    #region BUTTON_NAME
    const string BT_CHANGE_STORE = "MissionPackageButton";
    const string LB_CHANGE_STORE = "MissionPackageButton/Label";
    const string SPT_CHANGE_STORE_LOCK = "MissionPackageButton/SpriteLock";
    const string SPT_BUTTON_DOT = "MissionPackageButton/Dot";
    #endregion

    GameObject normal_store;
    GameObject mission_store;

	void Awake ()
    {
        #region UI_LInk

        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIButton>(BT_CHANGE_STORE).onClick.Add(new EventDelegate(() =>
        {
            EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.ClickedChangeStore, EventManager.eEventDisseminate.None);
        }));
        ui_container.GetNGUI<UILabel>(LB_CHANGE_STORE);
        ui_container.GetNGUI<UISprite>(SPT_CHANGE_STORE_LOCK);
        ui_container.GetNGUI<UISprite>(SPT_BUTTON_DOT);
        #endregion


        // Transform.Find without a slash searches direct children only, so both panels must sit
        // directly under this object with exactly these names; if either is missing, reading
        // .gameObject throws here in Awake.
        normal_store = transform.Find("NomalStore").gameObject;
        mission_store = transform.Find("MissionStore").gameObject;

        EventManager.EventObject e_obj = EventManager.instance.CreateEventObject(
         (int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton,
         gameObject);
        e_obj.SetEventFunc((int)typeof(UI_StoreManager).GetHashCode(), 0,
            EventSetMenuTypeButton,
            true);
	}

	void EventSetMenuTypeButton(EventManager.EventParam param_)
	{
		// States 1 and 2 are read separately, so nothing here keeps exactly one panel visible.
		normal_store.gameObject.SetActive(EventManager.instance.GetEventState((int)typeof(UI_StoreManager).GetHashCode(), 1));
		mission_store.gameObject.SetActive(EventManager.instance.GetEventState((int)typeof(UI_StoreManager).GetHashCode(), 2));

        ui_container.GetNGUI<UILabel>(LB_CHANGE_STORE).text = CommonMethod.GetLocalText(
            EventManager.instance.GetEventState((int)typeof(UI_StoreManager).GetHashCode(), 1) == true
            ? "IDS_Store_menu_01" : "IDS_Store_menu_02");

        // The dot can appear only while state 1 holds and SupportManager reports it; in every
        // other case it is hidden.
        if (EventManager.instance.GetEventState((int)typeof(UI_StoreManager).GetHashCode(), 1) == true)
        {
            ui_container.GetNGUI<UISprite>(SPT_BUTTON_DOT).gameObject.SetActive(SupportManager.instance.GetMissionPackageDotInfoShop());
        }
        else
        {
            ui_container.GetNGUI<UISprite>(SPT_BUTTON_DOT).gameObject.SetActive(false);
        }
        
        // State 3 drives two widgets in opposite ways: true enables the button and hides the lock,
        // false disables the button and shows the lock.
        bool isMenu = EventManager.instance.GetEventState((int)typeof(UI_StoreManager).GetHashCode(), 3);
        ui_container.GetNGUI<UIButton>(BT_CHANGE_STORE).isEnabled = isMenu;

        ui_container.GetNGUI<UISprite>(SPT_CHANGE_STORE_LOCK).gameObject.SetActive(!isMenu);
    }
}
