/*
 * Displays one featured store entry as a banner texture with a single button. SetScrollItem binds
 * a StoreData.PopularItem and loads its image from an asset bundle. It then looks up the matching
 * StoreItem across all store categories and sets the button's text and state from the goods get
 * type. A click posts a store event carrying the bound item.
 */
using UnityEngine;

public class UI_StoreScrollViewItemType3 : UI_ScrollItem
{
    NGUIContainer ui_container;

    const string TT_FRAME = "SpriteFrame";
    const string BT_BUY = "BuyButton";
    const string LB_BUY = "BuyButton/Label";

    public StoreData.PopularItem item;

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UITexture>(TT_FRAME);
        // The lambda reads the item field at click time, so it posts whatever was bound last.
        ui_container.GetNGUI<UIButton>(BT_BUY).onClick.Add(new EventDelegate(() => EventManager.instance.CreateEventRegister((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.STORE_EVENT
                                                                                                                           , EventManager.eEventDisseminate.None).event_param.param = item));
    }

    public override void SetScrollItem(object info_)
    {
        // Set before the null check, so even an unusable info leaves a default label.
        ui_container.GetNGUI<UILabel>(LB_BUY).text = CommonMethod.GetLocalText("IDS_System_Msg_BuyWelth");

        item = info_ as StoreData.PopularItem;

        if (item == null)
            return;

        Object bundle_object = RENNOTIA.AssetBundleManager.instance.Load(item.m_wstrImage, typeof(Texture), false, false);
        this.ui_container.GetNGUI<UITexture>(TT_FRAME).mainTexture = bundle_object as Texture;

        StoreData.StoreItem storeItem = null;
        // Scans every category list in StoreData and stops at the first StoreItem whose id equals
        // m_nGoodsID.
        foreach (var elem in StoreData.dic_store_item)
        {
            storeItem = elem.Value.Find(x => x.id == item.m_nGoodsID);

            if (storeItem != null)
                break;
        }

        // Get types 4 and 5 need no StoreItem; any other type without a match keeps the default
        // label. This guarantees storeItem is non-null in the type 3 branch below.
        if (storeItem == null && item.m_nGoodsGetType != 4 && item.m_nGoodsGetType != 5)
        {
            return;
        }

        if (item.m_nGoodsGetType == 3)
        {
            string message = string.Empty;
            bool button_enable = false;

            // A state outside the three listed cases leaves an empty label and a disabled, gray
            // button.
            switch (StoreData.CheckPackageState(storeItem.mission_package_id))
            {
                case StoreData.PackageState.EnablePurchase:
                    message = CommonMethod.GetLocalText("IDS_Trade_Btn_Buy");
                    button_enable = true;
                    break;
                case StoreData.PackageState.EnableReceive:
                    message = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
                    button_enable = true;
                    break;
                case StoreData.PackageState.None:
                    message = CommonMethod.GetLocalText("SysMsg_Sell_Complete");
                    break;
            }

            ui_container.GetNGUI<UILabel>(LB_BUY).text = message;
            ui_container.GetNGUI<UIButton>(BT_BUY).isEnabled = button_enable;
            ui_container.GetNGUI<UILabel>(LB_BUY).color = button_enable ? Color.white : Color.gray;
        }
        else if (item.m_nGoodsGetType == 4 || item.m_nGoodsGetType == 5) // 4 : 통상 구매 5 : 꾸미기 물품 구매
        {
            ui_container.GetNGUI<UILabel>(LB_BUY).text = CommonMethod.GetLocalText("IDS_Shop_Move_Button_01");
        }
    }
}
