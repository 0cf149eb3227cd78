/*
 * Item detail tooltip: the open event positions the frame, sets the grade header and name, and
 * hands the item to the status, random option, gem and set option child components, whose
 * references are looked up by path on first open. When not in the inventory, or when on the
 * transcendence tab, it also registers with SupportManager. IsOpen records that registration so
 * the close handler calls CloseUI only for a registered popup. Both the close button and the
 * SupportManager callback run the optional confirm callback and then request the close event.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventParamPopupDetailItem : EventManager.EventParam
{
  public UICommonEvent.OnClickConfirm onConfirmMethod;
  public BaseEquipItem itemInfo;
  public Vector3 popup_position;
  public List<ItemKind> listEquipSetItemTypes;
}

public class UI_Popup_DetailItem : MonoBehaviour
{
  /// <summary>
  /// Public, but reassigned from fixed child paths in InitObjectLink on first open, so any
  /// inspector values are replaced.
  /// </summary>
  public UILabel lb_name;
  public UISprite bg_grade;

  private GameObject popup_object;
  private UI_ItemStatusInfo statusInfo;
  private UI_ItemRandomOption randomOptionInfo;
  private UI_GemInfo gemInfo;
  private UI_ItemSetOption setOptionInfo;

  private bool isInit = false;
  private bool IsOpen = false;
  private EventParamPopupDetailItem data;

  private void Start()
  {
    Initialize();
    RegisterEventObject();
  }

  private void Initialize()
  {
  }

  private void RegisterEventObject()
  {
    EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.EventType.TOOLTIP, (int)UI_Common.EventTooltip.OPEN_POPUP_DETAILITEM, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopupDetailItem, true);

    event_object = EventManager.instance.CreateEventObject((int)EventManager.EventType.TOOLTIP, (int)UI_Common.EventTooltip.CLOSE_POPUP_DETAILITEM, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopupDetailItem, true);
  }

  public void CreateEventClosePopupDetailItem()
  {
    // Raises a Layer3 close event carrying a newly created param with no fields set here.
    EventManager.Event event_data = EventManager.instance.CreateEvent((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.CLOSE_DETAILITEM_POPUP, EventManager.eEventDisseminate.None);
    event_data.event_param = EventManager.instance.CreateEventParam<EventParamPopupDetailItem>();
    EventManager.instance.RegisterEvent(event_data);
  }

  private void EventOpenPopupDetailItem(EventManager.EventParam event_param_)
  {
    this.gameObject.SetActive(true);

    if (isInit == false)
      InitObjectLink();

    // A direct cast, so a param of another type throws InvalidCastException; a null param skips
    // all filling.
    data = (EventParamPopupDetailItem)event_param_;

    if (data != null)
    {
      popup_object.transform.localPosition = data.popup_position; // 팝업창 위치 설정
      SetInfoData(data.itemInfo); // 그레이드 색상, 아이템 이름
      if (statusInfo != null)
      {
        statusInfo.InitItemStatusInfo(new CommonClass.ItemInfo(data.itemInfo));
        statusInfo.SetAddValue(false);
      }
      if (randomOptionInfo != null)
      {
        randomOptionInfo.InitItemRandomStatusInfo(data.itemInfo);
      }

      if (gemInfo != null)
      {
        gemInfo.InitGemInfo(new CommonClass.ItemInfo(data.itemInfo));
      }

      if (setOptionInfo != null)
      {
        setOptionInfo.InitItemSetOption_OtherCharacter(data.listEquipSetItemTypes, new CommonClass.ItemInfo(data.itemInfo));
      }

      // Only in this case is the popup registered with SupportManager, and IsOpen is set so the
      // later close knows to call CloseUI.
      if (UI_CharManagement.instance.IsInventory == false || UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.TRANSCENDENCE)
      {
        IsOpen = true;
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.RANK_USER_ITEM_INFO, new EventDelegate(CloseEvent));
      }
    }
  }

  private void EventClosePopupDetailItem(EventManager.EventParam event_param_)
  {
    this.gameObject.SetActive(false);

    if (IsOpen)
    {
      SupportManager.instance.CloseUI(1);
      IsOpen = false;
    }
  }

  public void OnClick_ClosePopupDetailItem()
  {
    if (data.onConfirmMethod != null)
      data.onConfirmMethod();
    CommonMethod.CreateEventClosePopupDetailItem();
  }

  /// <summary>
  /// Clears IsOpen before requesting the close event, so EventClosePopupDetailItem skips CloseUI(1)
  /// when SupportManager itself started the close.
  /// </summary>
  private void CloseEvent()
  {
    IsOpen = false;
    if (data.onConfirmMethod != null)
      data.onConfirmMethod();
    CommonMethod.CreateEventClosePopupDetailItem();
  }

  private void InitObjectLink()
  {
    lb_name = transform.Find("Frame/Popup_ItemInfo/LB_ItemName").GetComponent<UILabel>();
    bg_grade = transform.Find("Frame/Popup_ItemInfo/BgGroup/Bg_Head").GetComponent<UISprite>();

    popup_object = transform.Find("Frame").gameObject;

    statusInfo = transform.Find("Frame/Popup_ItemInfo/StatusGroup").GetComponent<UI_ItemStatusInfo>();
    randomOptionInfo = transform.Find("Frame/Popup_ItemInfo/RandomGroup").GetComponent<UI_ItemRandomOption>();

    gemInfo = transform.Find("Frame/Popup_ItemInfo/GemInfo").GetComponent<UI_GemInfo>();

    setOptionInfo = transform.Find("Frame/Popup_ItemInfo/SetItemGroup").GetComponent<UI_ItemSetOption>();

    isInit = true;
  }

  /// <summary>
  /// A grade of 1 or more picks color index grade − 1, e.g. grade 3 uses color 2; grade 0 keeps the
  /// label's current color, while the header sprite is still set.
  /// </summary>
  private void SetInfoData(BaseEquipItem item)
  {
    if (item == null)
    {
      return;
    }
    TableDataBaseItem tableItem = TableManager.instance.tableBaseItemInfo.GetData(item.ItemID);
    if (tableItem == null)
    {
      return;
    }
    CommonMethod.SetSprite(bg_grade, GameItem.instance.GetItemGradeHeadLineSpriteName(tableItem.grade));
    if (tableItem.grade >= 1)
      lb_name.color = GameItem.instance.GetItemGradeColor(tableItem.grade - 1);
    lb_name.text = CommonMethod.GetLocalText(tableItem.name_kor);
  }
}
