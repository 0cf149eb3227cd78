/*
 * Carries a confirm callback plus lists of view-direction entries and item info for an event
 * parameter of the event manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventParamDirectGetItem : EventManager.EventParam
{
    public UICommonEvent.OnClickConfirm onConfirmMethod;
    public List<ViewDirectInfo> listViewDirectObjInfo = new List<ViewDirectInfo>();

    public List<CommonClass.ItemInfo> listGetItemsInfo = new List<CommonClass.ItemInfo>();
}
