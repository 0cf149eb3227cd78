/*
 * Event parameter carrying a confirm callback, an equipment item and a popup position.
 */
using UnityEngine;

public class EventParamPopupSimpleItem : EventManager.EventParam
{
    public UICommonEvent.OnClickConfirm onConfirmMethod = null;
    public BaseEquipItem itemInfo = null;
    public Vector3 popup_position = Vector3.zero;
}
