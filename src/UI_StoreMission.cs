/*
 * Shows or hides the mission store panel in response to shop-load events and fills its repurchase
 * and buy-type labels. Awake builds an NGUIContainer over the panel, then registers four handlers,
 * all filtered to the Mission tab. Two handlers use the InitStore code from
 * UI_StoreManager.StoreEvent and two use StoreEventType.INIT_STORE. In each pair, the handler
 * registered with true shows the panel and the one registered with false hides it. The INIT_STORE
 * show handler also reads a RES_ShopMissionPackageEntity from the event parameter and writes both
 * labels from its missionPackageId.
 */
using UnityEngine;

public class UI_StoreMission : MonoBehaviour
{
    private NGUIContainer ui_container = null;

    private const string LB_REPURCHASE = "LabelRepurchase";

    private const string LB_BUY_TYPE = "LabelBuyType";

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_REPURCHASE);
        ui_container.GetNGUI<UILabel>(LB_BUY_TYPE);

        EventManager.EventObject event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)UI_StoreManager.StoreEvent.InitStore, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Mission, _param => { gameObject.SetActive(true); }, true);
        event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)UI_StoreManager.StoreEvent.InitStore, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Mission, _param => { gameObject.SetActive(false); }, false);

        // 선택 미션패키지 결과 받음
        event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.INIT_STORE, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Mission, _param =>
        {
            RES_ShopMissionPackageEntity entity = _param.param as RES_ShopMissionPackageEntity;

            // A parameter that is not a RES_ShopMissionPackageEntity leaves both labels and the
            // panel's active state untouched.
            if (entity == null) return;

            ui_container.GetNGUI<UILabel>(LB_REPURCHASE).text = StoreData.GetLabelRepurcahse(entity.missionPackageId);
            ui_container.GetNGUI<UILabel>(LB_BUY_TYPE).text = StoreData.GetLabelBuyType(entity.missionPackageId);

            gameObject.SetActive(true);
        }, true);
        event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.INIT_STORE, this.gameObject);
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Mission, _param => { gameObject.SetActive(false); }, false);
    }

    
}
