/*
 * Shows one costume shop entry. Init fills its image, name and tag ribbon, plus either the price
 * or the owned text, from a CostumeItemData; UI_CostumeShop later toggles the selection image and
 * switches the entry to owned after a purchase. A click raises COSTUMESHOP_LISTITEM_CLICK with
 * this object's name parsed as an integer, the list index UI_CostumeShop gave it.
 */
using UnityEngine;

public class UI_CostumeShopListItem : MonoBehaviour
{
    CostumeItemData Data;

    // 선택 이미지
    public GameObject SelectImg;

    // 이벤트 상품
    public UISprite EventBG;
    public UILabel EventLabel;

    // 아이템 이미지
    public UISprite ItemImg;
    // 아이템 이름
    public UILabel NameLabel;

    // 코스트 아이콘
    public UISprite CostImg;
    // 코스트 가격
    public UILabel CostLabel;

    public void Init( CostumeItemData _data)
    {
        Data = _data;
        SelectImg.SetActive(false);

        CommonMethod.SetSprite(ItemImg, Data.Data.m_wstrPackageImage);
        NameLabel.text = CommonMethod.GetLocalText(Data.Data.m_wstrName);
        TagSetting((int)Data.Data.m_nPackage_Tag);

        if (_data.IsBuy)
        {
            SelectItemBuySetting();
        }
        else
        {
            CommonMethod.SetSprite(CostImg, GameItem.instance.GetIconSpritePath(0, (int)Data.Data.m_nWealth_Type));
            CostLabel.text = Data.Data.m_nWealth_Value.ToString();
        }
    }

    /// <summary>
    /// Tags 1 to 3 choose a ribbon sprite; 0 or any other value hides the ribbon.
    /// </summary>
    void TagSetting(int id)
    {
        switch( id )
        {
            case 0:
                EventBG.gameObject.SetActive(false);
            break;
            case 1:
                EventBG.spriteName = "goods_rebon_01";
            break;
            case 2:
                EventBG.spriteName = "goods_rebon_02";
            break;
            case 3:
                EventBG.spriteName = "goods_rebon_03";
            break;
            default:
                EventBG.gameObject.SetActive(false);
            break;
        }
    }

    public void SelectImgSetting(bool value)
    {
        SelectImg.SetActive(value);
    }

    /// <summary>
    /// Hides the price icon and replaces the price with the owned text.
    /// </summary>
    public void SelectItemBuySetting()
    {
        CostImg.gameObject.SetActive(false);
        CostLabel.text = CommonMethod.GetLocalText("IDS_Costume_Holding");
    }

    /// <summary>
    /// 리스트 버튼 클릭
    /// NGUI EventDelegate 사용
    /// </summary>
    public void OnClickButton()
    {
        // The name must be numeric, since int.Parse throws otherwise; UI_CostumeShop names each
        // item by its list index.
        EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EVENT_GROUP.PANEL,
            (int)EVENT_PANEL.COSTUMESHOP_LISTITEM_CLICK,
            EventManager.eEventDisseminate.None
            );

        _event.event_param.param = int.Parse(transform.name);
    }
}
