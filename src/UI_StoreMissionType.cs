/// <summary>
/// 미션패키지 즉시보상
/// </summary>

using UnityEngine;

public class UI_StoreMissionType : MonoBehaviour
{
    /// <summary>
    /// Compared as an int with packageType from each INIT_STORE entity; on a mismatch this object
    /// hides itself and fills nothing.
    /// </summary>
    public StoreData.MissionType mission_type;
    private NGUIContainer ui_container = null;

    /// <summary>
    /// Set in the EnablePurchase branch and read by the buy button's click delegates when they run,
    /// so a click sends the item found by the latest INIT_STORE event, not the one current when the
    /// delegate was added.
    /// </summary>
    public StoreData.StoreItem purchasedStoreitem = null;

    private const string LB_HEADLINE = "ImmediatelyReward/SpriteHeadLine/Label";
    private const string BT_BUY = "ImmediatelyReward/BuyButton";
    private const string LB_BUY = "ImmediatelyReward/BuyButton/Label";
    private const string SPT_BUY = "ImmediatelyReward/BuyButton/Sprite";
    private const string TT_ICON = "ImmediatelyReward/TextureIcon";
    private const string LB_COST = "ImmediatelyReward/LabelCost";

    private const string TT_BG = "TextureBG";

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_HEADLINE);
        ui_container.GetNGUI<UIButton>(BT_BUY).disabledColor = Color.gray;
        ui_container.GetNGUI<UILabel>(LB_BUY);
        ui_container.GetNGUI<UILabel>(SPT_BUY);
        ui_container.GetNGUI<UITexture>(TT_ICON);
        ui_container.GetNGUI<UILabel>(LB_COST);
        ui_container.GetNGUI<UITexture>(TT_BG);

        EventManager.EventObject event_Object = EventManager.instance.CreateEventObject((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.INIT_STORE, gameObject);
        // Runs on INIT_STORE for the Mission tab with a RES_ShopMissionPackageEntity parameter. It
        // first decides visibility, then fills the background, headline, cost label and buy button
        // from the matching package goods entity and the package's state.
        event_Object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)StoreData.StoreTabType.Mission,
            (_param_) =>
            {
                var _mission_entity = _param_.param as RES_ShopMissionPackageEntity;
                // A wrong or missing parameter logs a warning and hides the object.
                if (_mission_entity == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "UI_StoreMissionType.cs Awake() InitStore param is null ");
                    gameObject.SetActive(false);
                    return;
                }

                if ((int)mission_type != _mission_entity.packageType)
                {
                    gameObject.SetActive(false);
                    return;
                }

                gameObject.SetActive(true);

                // The package goods entity is looked up by missionPackageId. If it is missing, the
                // object stays visible but keeps the background, texts and button state from the
                // previous event.
                var _package_entity = StoreData._packet_result.packageGoodsEntities.Find(x => x.missionPackageId == _mission_entity.missionPackageId);
                if (_package_entity == null)
                {
                    LogMgr.LogWarning(LogEnum.Default, "RES_ShopPackageGoodsEntity is null");
                    return;
                }

                ui_container.GetNGUI<UITexture>(TT_BG).mainTexture = RENNOTIA.AssetBundleManager.instance.Load(_package_entity.bgImage, false, false) as Texture;

                // Exactly one of goodsType1 and productId1 being -1 selects the headline.
                // goodsType1 set with productId1 at -1 gives SysMsg_Buy_Reward, the reverse gives
                // SysMsg_All_Reward, and both or neither at -1 give SysMsg_Not_setting_Value.
                if (_package_entity.goodsType1 != -1 && _mission_entity.productId1 == -1)
                {
                    ui_container.GetNGUI<UILabel>(LB_HEADLINE).text = CommonMethod.GetLocalText("SysMsg_Buy_Reward");
                }
                else if (_package_entity.goodsType1 == -1 && _mission_entity.productId1 != -1)
                {
                    ui_container.GetNGUI<UILabel>(LB_HEADLINE).text = CommonMethod.GetLocalText("SysMsg_All_Reward");
                }
                else
                {
                    ui_container.GetNGUI<UILabel>(LB_HEADLINE).text = CommonMethod.GetLocalText("SysMsg_Not_setting_Value");
                }

                //set cost
                ui_container.GetNGUI<UILabel>(LB_COST).text = CommonMethod.GetLocalText(_package_entity.name);

                // Empty text and a disabled button are the defaults, and they are what the default
                // case leaves.
                string _buy_text = string.Empty;
                bool _isEnable = false;

                // The package state picks the button. EnablePurchase shows a price and is
                // clickable, EnableReceive shows a receive text and is enabled, and None shows the
                // SysMsg_Sell_Complete text and is disabled.
                switch (StoreData.CheckPackageState(_mission_entity.missionPackageId))
                {
                    case StoreData.PackageState.EnablePurchase:
                        {
                            // The store item is the Mission group entry with the same
                            // mission_package_id as the package goods entity.
                            purchasedStoreitem = StoreData.dic_store_item[(int)StoreData.StoreItemGroup.Mission].Find(x => x.mission_package_id == _package_entity.missionPackageId);
                            // With no matching store item, the handler returns before the final
                            // text and enable lines, so the button keeps its previous label and
                            // state.
                            if (purchasedStoreitem == null)
                                return;

                            if (purchasedStoreitem.GetCostType() == StoreData.CostType.Normal)
                            {
                                // For a normal cost, the currency icon comes from the wealth table
                                // entry for cost_id. If that entry is missing, the icon is left as
                                // it was, but the price and layout are still set.
                                var goods = TableManager.instance.tableDataWealth.GetData(purchasedStoreitem.cost_id);
                                if (goods != null)
                                {
                                    ui_container.GetNGUI<UISprite>(SPT_BUY).gameObject.SetActive(true);
                                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_BUY), goods.IconImage);
                                }

                                _buy_text = CommonMethod.GetCommaText(purchasedStoreitem.GetCostValue());
                                ui_container.GetNGUI<UILabel>(LB_BUY).text = _buy_text;

                                // Centers icon plus price as one group. With icon width 40 and
                                // label width 60, W = 100, so the icon goes to -50 + 20 = -30 and
                                // the label to -30 + 50 = 20. The pair then spans -50 to 50 when
                                // both widgets are centered on their positions.
                                float _buy_width = ui_container.GetNGUI<UISprite>(SPT_BUY).width + ui_container.GetNGUI<UILabel>(LB_BUY).width;
                                float _buy_Position_x_02 = -(_buy_width * 0.5f) + (ui_container.GetNGUI<UISprite>(SPT_BUY).width * 0.5f);
                                float _buy_Position_x_03 = _buy_Position_x_02 + (_buy_width * 0.5f);

                                ui_container.GetNGUI<UISprite>(SPT_BUY).transform.localPosition = new Vector3(_buy_Position_x_02,0, 0);
                                ui_container.GetNGUI<UILabel>(LB_BUY).transform.localPosition = new Vector3(_buy_Position_x_03,0, 0);
                                _isEnable = true;

                                // Clicking raises STORE_SELECT_BUY_MISSION_PACKAGE with
                                // purchasedStoreitem as the event parameter; the cash branch adds
                                // the same delegate.
                                ui_container.GetNGUI<UIButton>(BT_BUY).onClick.Add(new EventDelegate(delegate {
                                    EventManager.Event _eventData = EventManager.instance.CreateEvent((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_SELECT_BUY_MISSION_PACKAGE, EventManager.eEventDisseminate.None);
                                    _eventData.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
                                    _eventData.event_param.param = purchasedStoreitem;
                                    EventManager.instance.RegisterEvent(_eventData);
                                }));
                            }
                            else if (purchasedStoreitem.GetCostType() == StoreData.CostType.Cash)
                            {
                                // A cash price is the nation cash code followed by the
                                // comma-grouped value. The icon is hidden and the label sits at
                                // the origin. The text itself is written after the switch.
                                _buy_text = GameOption.instance.GetNationCashCode() + CommonMethod.GetCommaText(purchasedStoreitem.GetCostValue());

                                ui_container.GetNGUI<UISprite>(SPT_BUY).gameObject.SetActive(false);
                                ui_container.GetNGUI<UILabel>(LB_BUY).transform.localPosition = Vector3.zero;
                                _isEnable = true;

                                ui_container.GetNGUI<UIButton>(BT_BUY).onClick.Add(new EventDelegate(delegate
                                {
                                    EventManager.Event _eventData = EventManager.instance.CreateEvent((int)EventType.RES_SHOP_LOAD, (int)StoreEventType.STORE_SELECT_BUY_MISSION_PACKAGE, EventManager.eEventDisseminate.None);
                                    _eventData.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
                                    _eventData.event_param.param = purchasedStoreitem;
                                    EventManager.instance.RegisterEvent(_eventData);
                                }));
                            }

                            break;
                        }
                    // Receiving enables the button and shows the receive text, but this branch
                    // adds no click delegate.
                    case StoreData.PackageState.EnableReceive:
                        {
                            _buy_text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
                            _isEnable = true;
                            ui_container.GetNGUI<UISprite>(SPT_BUY).gameObject.SetActive(false);
                            ui_container.GetNGUI<UILabel>(LB_BUY).transform.localPosition = Vector3.zero;

                            break;
                        }
                    case StoreData.PackageState.None:
                        {
                            _buy_text = CommonMethod.GetLocalText("SysMsg_Sell_Complete");
                            ui_container.GetNGUI<UISprite>(SPT_BUY).gameObject.SetActive(false);
                            ui_container.GetNGUI<UILabel>(LB_BUY).transform.localPosition = Vector3.zero;
                            break;
                        }
                    // Any other state leaves empty text and a disabled button.
                    default:
                        break;
                }

                ui_container.GetNGUI<UILabel>(LB_BUY).text = _buy_text;
                // The label turns gray whenever the button is disabled, in line with the gray
                // disabledColor set in Awake.
                ui_container.GetNGUI<UIButton>(BT_BUY).isEnabled = _isEnable;
                ui_container.GetNGUI<UILabel>(LB_BUY).color = _isEnable == true ? Color.white : Color.gray;
            }, true);
    }
}
