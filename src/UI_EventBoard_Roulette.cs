/*
 * Drives an event roulette screen: a wheel of item slots that spins to a result chosen by the
 * server, plus a list of items bought with mileage points. Start registers three EventManager
 * handlers, finds scene objects, fills slots from the event roulette table and lays the wheel
 * slots out on a circle. A gamble button checks crystals, sets drawCount and sends a play request.
 * Each result event spins the wheel in RotateRoulette, then StopRoulette applies mileage and shows
 * the result, and FinishRotateRoulette sends the next request while draws remain. Table ids up to
 * 10 map to wheel slots and ids from 11 to reward slots run by UI_EventBoard_Roulette_RewardSlot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMO;

public class UI_EventBoard_Roulette : MonoBehaviour
{
    /// <summary>
    /// Parent of the wheel slots; its TweenRotation spins the wheel, and its z angle is read each
    /// frame to keep the slot icons upright.
    /// </summary>
    private Transform rouletteListObject;
    private GameObject PlayingRoulette;
    private GameObject itemInfoTooltip;
    private TweenRotation roulette;

    /// <summary>
    /// Spins still to run in the current gamble: set to 1 or 10 by the buttons, lowered at the
    /// start of each spin and checked in FinishRotateRoulette to decide whether to request the next
    /// one.
    /// </summary>
    private int drawCount;
    /// <summary>
    /// Group id sent with every play request; SlotDataSetting takes it from the last table row it
    /// reads.
    /// </summary>
    private int currentGruopId;
    /// <summary>
    /// Wheel slots in child order; index i is filled from table row i and is matched with result id
    /// i+1 for the spin angle and the tooltip.
    /// </summary>
    private List<UI_ItemObjectSlot> rouletteItemList = new List<UI_ItemObjectSlot>();
    /// <summary>
    /// Reward slot objects created from a prefab; entry i belongs to table id 11+i.
    /// </summary>
    private List<GameObject> mileageItemList = new List<GameObject>();
    /// <summary>
    /// Result of the current spin; read by StopRoulette and set to null by FinishRotateRoulette,
    /// which only acts while it is non-null.
    /// </summary>
    private Receive_Event_Roulette_Play rouletteResultItem = new Receive_Event_Roulette_Play();

    /// <summary>
    /// Order matters: slots must be found before SlotDataSetting fills them and before their
    /// positions are arranged on the circle.
    /// </summary>
    void Start()
    {
        EventSetting();
        InitObjectSetting();
        SlotDataSetting();
        LocalTextSetting();

        TestRouletteItemSlotPositionSetting();
    }

    #region>>SETTING
    /// <summary>
    /// Registers handlers for the play result, the mileage purchase and the reward slot click; the
    /// click event is raised by UI_EventBoard_Roulette_RewardSlot.OnClickItemSlot with the slot's
    /// table id as parameter.
    /// </summary>
    private void EventSetting()
    {
        //룰렛 진행결과
        EventManager.EventObject eventObject = EventManager.instance.CreateEventObject((int)eEventViewID.EventPanel, (int)eEventPanel_ID.EventBoard_Roulette_ApplyResult, gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventReceiveRouletteResult);

        //포인트 교환(아이템)
        eventObject = EventManager.instance.CreateEventObject((int)eEventViewID.EventPanel, (int)eEventPanel_ID.EventBoard_Roulette_BuyItem, gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventReceivePointBuyItem);

        //포인트 교환 아이템 툴팁 셋팅
        eventObject = EventManager.instance.CreateEventObject((int)eEventViewID.EventPanel, (int)eEventPanel_ID.EventBoard_Roulette_ClickItemSlot, gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventRouletteItemSlotClick);
    }

    private void InitObjectSetting()
    {
        Transform trans = transform.Find("Center/Roulette/RouletteItemList");
        if (trans != null)
        {
            rouletteListObject = trans;
            trans = null;
        }
        trans = transform.Find("PlayingRoulette");
        if (trans != null)
        {
            PlayingRoulette = trans.gameObject;
            trans = null;
        }
        //Slot Setting
        trans = transform.Find("Center/Roulette/RouletteItemList/List");
        if (trans != null)
        {
            // Only children that contain an ItemObjectSlot_Small are added, so list position
            // follows child order.
            for (int i = 0; i < trans.childCount; ++i)
            {
                Transform childTrans = trans.GetChild(i).Find("ItemObjectSlot_Small");
                if (childTrans != null)
                {
                    UI_ItemObjectSlot itemSlot = childTrans.GetComponent<UI_ItemObjectSlot>();
                    rouletteItemList.Add(itemSlot);
                }
            }
            trans = null;
        }
        trans = transform.Find("Right/ScrollView/Grid");
        if (trans != null)
        {
            GameObject slotPrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/EventBoard/Event_Roulette_ExchangeItem_Slot", false, false) as GameObject;
            if (slotPrefab != null)
            {
                // One reward slot per table id from 11 up to the table count inclusive; with a
                // count of 15 that is five slots, ids 11 to 15. Reposition lays out the grid after
                // they are added.
                for(int index = 11; index <= TableManager.instance.tableDataEventRoulette.GetCount(); ++index)
                {
                    mileageItemList.Add(NGUITools.AddChild(trans.gameObject, slotPrefab));
                }
                trans.GetComponent<UIGrid>().Reposition();
            }
            trans = null;
        }
        trans = transform.Find("ItemInfoTooltip");
        if (trans != null)
        {
            itemInfoTooltip = trans.gameObject;
            trans = null;
        }
        // rouletteListObject must have been found above, because its TweenRotation is the wheel
        // animation.
        roulette = rouletteListObject.GetComponent<TweenRotation>();
    }

    private void SlotDataSetting()
    {
        // Wheel slots are filled by row position, not by id; each filled row overwrites
        // currentGruopId, so the group of the last row found is the one used in play requests.
        for (int i = 0; i < rouletteItemList.Count; ++i)
        {
            TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetDataByIndex(i);
            if (tableData != null)
            {
                rouletteItemList[i].SetSlotData(new CommonClass.ItemInfo(tableData.resultId), ItemSlotSize.Small);
                rouletteItemList[i].SetItemCount(true, tableData.resultValue, ItemSlotSize.Small);
           
                currentGruopId = tableData.groupId;
            }
        }

        for (int i = 0; i < mileageItemList.Count; ++i)
        {
            UI_EventBoard_Roulette_RewardSlot rewardSlot = mileageItemList[i].GetComponent<UI_EventBoard_Roulette_RewardSlot>();
            // Reward slot i is tied to table id 11+i, matching the range created in
            // InitObjectSetting.
            rewardSlot.InitDataSetting(11 + i);
        }
    }
    #endregion

    private void LocalTextSetting()
    {
        UpdateLabel(transform.Find("Top/lbl_text"), CommonMethod.GetLocalText("IDS_Event_roulette_Title01"));
        UpdateLabel(transform.Find("Right/lbl_point"), CommonMethod.GetLocalText("IDS_Event_roulette_Title02"));
        UpdateLabel(transform.Find("Right/lbl_point_exchange_item"), CommonMethod.GetLocalText("IDS_Event_roulette_Title03"));
        UpdateLabel(transform.Find("Right/lbl_point_change_item"), CommonMethod.GetLocalText("IDS_Event_roulette_Title03"));
        UpdateLabel(transform.Find("Center/Buttons/btn_gamble_once/lbl_text"), CommonMethod.GetLocalText("IDS_Event_roulette_button01"));
        UpdateLabel(transform.Find("Center/Buttons/btn_gamble_ten/lbl_text"), CommonMethod.GetLocalText("IDS_Event_roulette_button02"));
        UpdateLabel(transform.Find("Left/lbl_desc"), CommonMethod.GetLocalText("IDS_Event_roulette_desc03"));

        // The mileage label starts from the balance UserInfo holds now and is redrawn later
        // through MileageSetting.
        MileageSetting(NetworkData.UserInfo.instance.GetGoods(WealthType.Mileage));
    }

    private void MileageSetting(long milegageValue)
    {
        // The [n] token in the localized text is replaced by the comma-formatted balance.
        UpdateLabel(transform.Find("Right/lbl_my_point"), CommonMethod.GetLocalText("IDS_Event_roulette_desc02").Replace("[n]", CommonMethod.GetCommaText(milegageValue)));
    }

    private void UpdateLabel(Transform tr, string text)
    {
        if (tr != null)
            tr.GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// slotIndex is a table id: ids above 10 map to reward slot slotIndex-11 and the rest to wheel
    /// slot slotIndex-1, so id 12 points at mileageItemList[1] and id 3 at rouletteItemList[2].
    /// </summary>
    private void ItemInfoTooltipSetting(int slotIndex)
    {
        Vector3 posOffset = new Vector3(0, -0.1f, 0);

        Transform tooltipTarget = slotIndex > 10 ? mileageItemList[slotIndex - 11].transform : rouletteItemList[slotIndex - 1].transform;
        // Subtracting the negative offset places the tooltip 0.1 world units above the slot.
        itemInfoTooltip.transform.position = tooltipTarget.position - posOffset;

        //툴팁에 들어갈 아이템 정보 셋팅
        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData((int)slotIndex);
        if (tableData != null)
        {
            CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(tableData.resultId);
            if (itemInfo != null)
            {
                Transform childTrans = itemInfoTooltip.transform.Find("ItemObjectSlot_Small");
                if (childTrans != null)
                {
                    UI_ItemObjectSlot itemSlot = childTrans.GetComponent<UI_ItemObjectSlot>();
                    if (itemSlot != null)
                    {
                        itemSlot.SetSlotData(itemInfo, ItemSlotSize.Small);
                        // The count on the tooltip icon is hidden because the amount is written
                        // into the text below instead.
                        itemSlot.SetItemCount(false, 0, ItemSlotSize.Big);
                    }
                }

                // The text reads item name, a space, the row's resultValue and the localized unit
                // word.
                string itemName = GameItem.instance.GetItemName(itemInfo.item_type, itemInfo.table_id) + " " + tableData.resultValue + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit");

                UpdateLabel(itemInfoTooltip.transform.Find("ItemExplain"), itemName);
            }
        }
    }

    /// <summary>
    /// Places the wheel slots on a circle: each slot's parent takes the previous parent's offset
    /// from the centre plate, rotated by -36 degrees about z, then shifted back by the centre
    /// position. Slot 0 stays where the scene put it, and ten slots at 36 degrees fill the full
    /// 360.
    /// </summary>
    private void TestRouletteItemSlotPositionSetting()
    {
        Transform centerObj = transform.Find("Center/Roulette/spt_centerPlate");

        for (int itemIndex = 1; itemIndex < rouletteItemList.Count; ++itemIndex)
        {
            Vector3 prevItemPostion = rouletteItemList[itemIndex -1].transform.parent.position - centerObj.position;
                
            Quaternion rotation = Quaternion.Euler(0, 0, -36);

            rouletteItemList[itemIndex].transform.parent.position = rotation * prevItemPostion;
            rouletteItemList[itemIndex].transform.parent.position += centerObj.position;
        }
    }

    /// <summary>
    /// Runs one spin: uses up one draw, shows the PlayingRoulette overlay and tweens the wheel to a
    /// full turn plus the result angle, for example 360 + 108 = 468 degrees for result id 4.
    /// </summary>
    private IEnumerator RotateRoulette(float angle)
    {
        if (roulette != null)
        {
            drawCount--;
            PlayingRoulette.SetActive(true);

            roulette.enabled = true;
            roulette.PlayForward();
            roulette.to = new Vector3(0, 0, 360 + angle);
            while (true)
            {
                for (int i = 0; i < rouletteItemList.Count; ++i)
                {
                    // Each slot's parent is turned against the wheel's z angle so its icon stays
                    // upright while the wheel turns.
                    rouletteItemList[i].transform.parent.localRotation = Quaternion.Euler(0, 0, -rouletteListObject.eulerAngles.z);
                }
                // The tween disables itself when it ends; that is the signal to hand over to
                // StopRoulette.
                if (!roulette.enabled)
                {
                    StartCoroutine(StopRoulette());
                    yield break;
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Keeps the result on screen in three timed phases of 0.5, 2 and 0.5 seconds; a stop from
    /// OnClickStop sets all three to zero so everything is applied at once.
    /// </summary>
    private IEnumerator StopRoulette(bool isClickStop = false)
    {
        float[] stopSeconds = new float[] { 0.5f, 2, 0.5f};

        if (isClickStop)
        {
            stopSeconds[0] = stopSeconds[1] = stopSeconds[2] = 0f;
        }

        yield return new WaitForSeconds(stopSeconds[0]);

        // The server's final mileage is written into UserInfo, and the label is redrawn from the
        // same value.
        NetworkData.UserInfo.instance.SetGoods(WealthType.Mileage, rouletteResultItem.mileageFinal);
        MileageSetting((long)rouletteResultItem.mileageFinal);

        ShowTooltipResultItem((int)rouletteResultItem.rouletteID);

        yield return new WaitForSeconds(stopSeconds[1]);

        // Resetting the tween and the slot rotations returns the wheel to its start pose for the
        // next spin.
        roulette.ResetToBeginning();
        if (isClickStop)
        {
            //정지 화면이 보여지지 않도록
            roulette.enabled = false;
        }

        for (int i = 0; i < rouletteItemList.Count; ++i)
        {
            rouletteItemList[i].transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
        }

        yield return new WaitForSeconds(stopSeconds[2]);

        // FinishRotateRoulette decides between sending another request and closing the overlay.
        FinishRotateRoulette(isClickStop);

        yield break;
    }

    //결과 토스트 출력
    private void ShowTooltipResultItem(int id)
    {
        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData(id);
        if (tableData != null)
        {
            CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(tableData.resultId);
            CommonMethod.CreateEventOpenTooltip(GameItem.instance.GetItemName(itemInfo.item_type, itemInfo.table_id) + CommonMethod.GetLocalText("IDS_System_Chat_Notice_016"));
        }
    }

    /// <summary>
    /// Ends a spin. Stops every coroutine on this component, then, only if a result is held, clears
    /// it and either requests the next draw (not stopped and drawCount above zero) or hides the
    /// overlay. A ten-draw thus runs as ten request, result and spin cycles; after the tenth spin
    /// drawCount is 0 and the overlay closes.
    /// </summary>
    private void FinishRotateRoulette(bool isStop)
    {
        StopAllCoroutines();
        if (rouletteResultItem != null)
        {
            rouletteResultItem = null;
            if (!isStop && drawCount > 0)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Event_Roulette_Play(WorldMap_CM_Protocol.CM_EVENT_ROULETTE_PLAY, currentGruopId));
            }
            else
            {
                PlayingRoulette.SetActive(false);
            }
        }
    }


    #region>>ObjectEvent
    /// <summary>
    /// Starts a single draw; the crystal price is row 1's conditionCount, and on a shortfall
    /// drawCount goes back to 0 and no request is sent.
    /// </summary>
    public void OnClickGambleOnce()
    {
        drawCount = 1;

        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData(1);
        if (NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal) < tableData.conditionCount)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_BuyGem"));
            drawCount = 0;
            return;
        }
      WorldMap_PacketManager.instance.SendPacket(new Request_Event_Roulette_Play(WorldMap_CM_Protocol.CM_EVENT_ROULETTE_PLAY, currentGruopId));
    }

    public void OnClickGambleTen()
    {
        drawCount = 10;

        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData(1);
        // Ten draws need ten times row 1's conditionCount up front, e.g. 30 crystals at a price of
        // 3, although each draw is requested separately.
        if (NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal) < tableData.conditionCount * drawCount)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_BuyGem"));
            drawCount = 0;
            return;
        }
        WorldMap_PacketManager.instance.SendPacket(new Request_Event_Roulette_Play(WorldMap_CM_Protocol.CM_EVENT_ROULETTE_PLAY, currentGruopId));
    }

    public void OnClickItemSlot(GameObject slot)
    {
        itemInfoTooltip.SetActive(!itemInfoTooltip.activeSelf);
        // The slot object's name is parsed as a zero-based number, so a slot named 0 opens the
        // tooltip for table id 1.
        if (itemInfoTooltip.activeSelf)
            ItemInfoTooltipSetting(int.Parse(slot.name) + 1);
    }

    public void OnClickItemInfoTooltip()
    {
        itemInfoTooltip.SetActive(false);
    }

    public void OnClickInputLimit()
    {
        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Event_roulette_WarnningMsg"));
    }

    public void OnClickStop()
    {
        // Asks for confirmation first; the popup's callback stops the running spin coroutines and
        // runs StopRoulette with zero delays, which also ends the draw chain because
        // FinishRotateRoulette then gets isStop true.
        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Event_roulette_StopMsg"),
        CommonMethod.GetLocalText("IDS_System_Button_Cancel"), CommonMethod.GetLocalText("IDS_System_Button_Accept"), null, () =>
        {
            StopAllCoroutines();
            StartCoroutine(StopRoulette(true));
        });
    }

    #endregion

    #region EventFunc
    public void EventReceiveRouletteResult(EventManager.EventParam param)
    {
        Receive_Event_Roulette_Play result = param.param as Receive_Event_Roulette_Play;
        rouletteResultItem = result;

        // Turns rouletteID into a wheel angle of 36 degrees per step: id 1 gives 0 and id 4 gives
        // 108. An id whose zero-based position is not below the slot count, such as 11 with ten
        // slots, falls back to 0.
        float rotateAngle = rouletteItemList.Count <= (int)(rouletteResultItem.rouletteID - 1) ? 0 : (36 * (rouletteResultItem.rouletteID - 1));

        StartCoroutine(RotateRoulette(rotateAngle));
    }

    public void EventReceivePointBuyItem(EventManager.EventParam param)
    {
        Receive_Event_Roulette_Point_BuyItem result = param.param as Receive_Event_Roulette_Point_BuyItem;
        // The purchased item's name comes from the row for the result's rouletteID; the mileage
        // label is then redrawn from the balance held in UserInfo.
        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData((int)result.rouletteID);
        CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(tableData.resultId);
        CommonMethod.CreateEventOpenTooltip(GameItem.instance.GetItemName(itemInfo.item_type, itemInfo.table_id) + CommonMethod.GetLocalText("IDS_System_Chat_Notice_016"));

        MileageSetting(NetworkData.UserInfo.instance.GetGoods(WealthType.Mileage));
    }

    public void EventRouletteItemSlotClick(EventManager.EventParam param)
    {
        itemInfoTooltip.SetActive(!itemInfoTooltip.activeSelf);
        if (itemInfoTooltip.activeSelf)
        {
            // param carries the reward slot's table id set in
            // UI_EventBoard_Roulette_RewardSlot.OnClickItemSlot.
            ItemInfoTooltipSetting((int)param.param);
        }
    }
    #endregion
}

/// <summary>
/// One reward slot per table id from 11, shown in the mileage list and used to buy that row's item
/// with mileage points.
/// </summary>
public class UI_EventBoard_Roulette_RewardSlot : MonoBehaviour
{
    [SerializeField]
    private UI_ItemObjectSlot itemSlot;
    private int slotID;

    private void UpdateLabel(Transform tr, string text)
    {
        if (tr != null)
            tr.GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// Binds the slot to a table id and fills its icon, count and a description whose [n] becomes
    /// the mileage price.
    /// </summary>
    public void InitDataSetting(int index)
    {
        slotID = index;

        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData(slotID);
        itemSlot.SetSlotData(new CommonClass.ItemInfo(tableData.resultId), ItemSlotSize.Small);

        itemSlot.SetItemCount(true, tableData.resultValue, ItemSlotSize.Small);
        UpdateLabel(transform.Find("lbl_point_info"), CommonMethod.GetLocalText(tableData.eventDesc).Replace("[n]", tableData.conditionCount.ToString()));
        UpdateLabel(transform.Find("btn_point_exchange/lbl_text"), CommonMethod.GetLocalText("IDS_Event_roulette_button03"));
    }

    public void OnClickExchange()
    {
        TableDataEventRoulette tableData = TableManager.instance.tableDataEventRoulette.GetData(slotID);
        // Checks the mileage balance held in UserInfo against the row's conditionCount before
        // sending the purchase request; the reply arrives through EventReceivePointBuyItem on the
        // board.
        if (NetworkData.UserInfo.instance.GetGoods(WealthType.Mileage) < tableData.conditionCount)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
            return;
        }
        WorldMap_PacketManager.instance.SendPacket(new Request_Event_Roulette_Point_BuyItem(WorldMap_CM_Protocol.CM_EVENT_ROULETTE_POINT_BUYITEM, slotID));
    }

    public void OnClickItemSlot()
    {
        // Raises the ClickItemSlot event with this slot's table id so the board can toggle and
        // place its tooltip.
        EventManager.instance.CreateEventRegister((int)eEventViewID.EventPanel, (int)eEventPanel_ID.EventBoard_Roulette_ClickItemSlot, EventManager.eEventDisseminate.None).event_param.param = slotID;
    }
}
