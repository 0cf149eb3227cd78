/*
 * Runs an inventory panel whose bag shows items in child slots named "spt_Item_N" under
 * "spr_bag_group". item_info holds one value per slot, where 0 means empty, and Item_Total is the
 * next slot to fill. Packet handlers append values through SetItemData plus Set_BagItem. A single
 * picked-up item is stored first and shown later by Display_ReceivedItem, which animates it in and
 * schedules EffectDisappear. InitBag redraws every slot from item_info. item_info is allocated in
 * Start, so the slot methods need Start to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMO;

public class UI_Inven_mmo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no panel exists.
    /// </summary>
    public static UI_Inven_mmo instance;

    public UI_InvenTap_mmo obj_tabGroup;
    public GameObject obj_inven_mmo;

    // 인벤토리 탭상태
    public INVEN_TAB_MMO curInvenTab;
    public INVEN_BAG_MMO curBagTab;

    // 주워진 재화들의 총합
    public int BagTotal = 2;
    /// <summary>
    /// Number of slots InitBag walks. Set_BagItem and Reset_BagItem use it as an upper bound.
    /// </summary>
    public int BagItemTotal = 20;

    public int Exp_Total;
    public int Money_Total;
    /// <summary>
    /// Index of the next slot to fill. Each placed item moves it up by one, and
    /// OnTouch_UnpackGachya resets it to 0.
    /// </summary>
    public int Item_Total;
    /// <summary>
    /// One value per bag slot, looked up as a key in the gacha item table. 0 means empty, and only
    /// positive values count as boxes in GetItemBoxCount.
    /// </summary>
    public int[] item_info;

    // 재화 라벨
    UILabel lbl_exp;
    UILabel lbl_money;

    /// <summary>
    /// 0 means no received item is waiting to be shown.
    /// </summary>
    public int Received_ItemID;

    void Awake()
    {
        instance = this;

        // The panel starts hidden; OnTouch_InvenTab toggles it.
        obj_inven_mmo.SetActive(false);
        // The money and exp labels are only assigned when a "Bottom Group" child exists.
        Transform BottomTr = obj_inven_mmo.transform.Find("Bottom Group");
        if (BottomTr != null)
        {
            lbl_exp = BottomTr.Find("txt_EXP_input").GetComponent<UILabel>();
            lbl_money = BottomTr.Find("txt_Money_input").GetComponent<UILabel>();
            SetExp(Exp_Total);
            SetMoney(Money_Total);
        }

        Received_ItemID = 0;

        E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (sceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                {

                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                {

                }
                break;
            case E_SceneType.FIELD:
                {

                }
                break;
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Activate()
    {

    }

    public void Deactivate()
    {

    }

    public void OnEnable()
    {
        E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (sceneType)
        {
            case E_SceneType.PRIVATELOBBY:
                {
                    
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                {

                }
                break;
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON: 
                {

                }
                break; 
        }
    }

    public void OnDisable()
    {
    }

    public void OnDungeonUI()
    {

    }

    public void Start()
    {
        item_info = new int[20];
    }

    public void SetExp(int input)
    {
        Exp_Total = input;
        lbl_exp.text = Exp_Total.ToString();
    }

    public void SetMoney(int input)
    {
        Money_Total = input;
        lbl_money.text = Money_Total.ToString();
    }

    public void InitInventory(int bagIndex)
    {
		for (int i = 0; i < BagTotal; i++)
        {
            string ChildName = "btn_Bag_" + i;
            Transform child = obj_inven_mmo.transform.Find(ChildName);
            if (child == null)
                continue;
            UIButton button = child.GetComponent<UIButton>();
            if (button == null)
                continue;

            Transform childBg = child.transform.Find("Background");
            if (childBg == null)
                continue;
            UISprite sprite = childBg.GetComponent<UISprite>();
            if (sprite == null)
                continue;

			// The selected bag uses "icon_mmo_box_02" for every button state and its background,
			// and the others use "_01". For example, bagIndex 1 with two bags styles btn_Bag_0 as
			// _01 and btn_Bag_1 as _02.
			if(i == bagIndex)
			{
	            button.normalSprite = "icon_mmo_box_02";
	            button.hoverSprite = "icon_mmo_box_02";
	            button.pressedSprite = "icon_mmo_box_02";

				sprite.spriteName = "icon_mmo_box_02";
			}
			else
			{
				button.normalSprite = "icon_mmo_box_01";
	            button.hoverSprite = "icon_mmo_box_01";
	            button.pressedSprite = "icon_mmo_box_01";

				sprite.spriteName = "icon_mmo_box_01";
			}
        }
    }

    public void InitBag(int bagIndex)
    {
        // For each slot, turns off both effects and the box fade, then shows or hides the sprites
        // from item_info. A missing child at any step skips the rest of that slot, including its
        // sprite update.
        for (int i = 0; i < BagItemTotal; i++)
        {
            Transform child = obj_inven_mmo.transform.Find("spr_bag_group");
            if (child == null)
                continue;

            string ChildName = "spt_Item_" + i;
            Transform child_item = child.transform.Find(ChildName);
            if (child_item == null)
                continue;

            // 이펙트 숨기기
            Transform effectAdded = child_item.transform.Find("FX_UI_InventoryAdded001");
            if (effectAdded == null)
            {
                continue;
            }
            effectAdded.gameObject.SetActive(false);

            Transform effectIdle = child_item.transform.Find("FX_UI_InventoryIdle001");
            if (effectIdle == null)
            {
                continue;
            }
            effectIdle.gameObject.SetActive(false);

            // 박스 스프라이트 트윈 알파 가져오기
            Transform childBox = child_item.transform.Find("spt_box");
            if (childBox == null)
                continue;
            TweenAlpha tween = childBox.GetComponent<TweenAlpha>();
            tween.enabled = false;
            UISprite spBox = childBox.GetComponent<UISprite>();
            if (spBox == null)
                continue;

            // 아이템 스프라이트 가져오기
            Transform childBg = child_item.transform.Find("spt_bg");
            if (childBg == null)
                continue;
            UISprite spBg = childBg.GetComponent<UISprite>();
            if (spBg == null)
                continue;

            int grade = item_info[i];
            if (grade == 0)
            {
                spBox.enabled = false;
                spBg.enabled = false;
            }
            else
            {
                // Restores full opacity that an earlier fade may have left lower.
                if (spBox.alpha < 1.0f) spBox.alpha = 1.0f;
				
                TableDataGachaItem itemData = TableManager.instance.tableDataGachaItem.GetData(grade);
                // With no table row for the value, the sprites keep whatever state they had.
                if (itemData != null)
                {
					CommonMethod.SetSprite(spBox,itemData.sprite_name);
					spBox.enabled = true;
					
					CommonMethod.SetSprite(spBg,itemData.bg_sprite_name);
					spBg.enabled = true;
                }
            }
            
        }
	}

    public void SetItemData(int index, int itemInfo)
    {
        // Indices 20 and above are ignored, matching the 20-element array made in Start.
        if (index >= 20)
            return;
        item_info[index] = itemInfo;
    }

    // 인벤 패킷 처리
    public void ReceivedPacket(Receive_Lobby_HeroDetailInfo Info)
    {
        // Redraws the bag from the current item_info first. The packet's items are then appended
        // from Item_Total, so they land after any slots already filled.
        ResetBag(INVEN_BAG_MMO.BAG1);

        if (Info.count > 0)
        {
            for (int i = 0; i < Info.count; i++)
            {
                int itemID = (int)Info.lst_itemList[i].Value;

                SetItemData(Item_Total, itemID);
                Set_BagItem(itemID, Item_Total++);
            }
        }
    }

    public void ReceivedPacket(Receive_HeroDetailInfo Info)
    {
        ResetBag(INVEN_BAG_MMO.BAG1);

        // Checked once before the loop, so Item_Total 14 with five items still fills slots 14 to
        // 18.
        if (Item_Total >= 15)
        {
            return;
        }

        if (Info.count > 0)
        {
            for (int i = 0; i < Info.count; i++)
            {
                int itemID = (int)Info.lst_itemIndex[i];

                SetItemData(Item_Total, itemID);
                Set_BagItem(itemID, Item_Total++);
            }
        }
    }

    // 받은 아이템 지연 출력
    public void ReceivedPacket(Receive_ItemGet itemInfo)
    {
        // Only stores the id; nothing is drawn until Display_ReceivedItem. A second packet before
        // then replaces the first.
        Received_ItemID = (int)itemInfo.itemID;        
    }

    public void Display_ReceivedItem()
    {
        if (Received_ItemID == 0)
            return;

        // The item goes into the slot at Item_Total after a 0.8 second wait during which the added
        // effect plays. WaitForSeconds uses scaled time, so the wait stalls while Time.timeScale
        // is 0.
        StartCoroutine(_DisplayItem(Item_Total, Received_ItemID, 0.8f));
        // 10초 후, 출력되는 이펙트를 사라지게 처리
        Invoke("EffectDisappear", 10.0f);

        // Clearing the id makes repeated calls do nothing until another item packet arrives.
        Received_ItemID = 0;
    }

    public IEnumerator _DisplayItem(int currentTotal, int grade, float time)
    {
        Transform child = obj_inven_mmo.transform.Find("spr_bag_group");
        if (child == null)
            yield return null;

        string ChildName = "spt_Item_" + currentTotal;

        // 이펙트 추가 출력
        Transform child_item = child.transform.Find(ChildName);
        if (child_item)
        {
            Transform effectAdded = child_item.transform.Find("FX_UI_InventoryAdded001");
            if (effectAdded != null)
            {
                effectAdded.gameObject.SetActive(true);
            }
        }        

        yield return new WaitForSeconds(time);
        
        // Uses Item_Total as it is when the wait ends, not the currentTotal argument. It then
        // advances Item_Total past the new slot.
        SetItemData(Item_Total, grade);
        Set_BagItem(grade, Item_Total++, true);

        // The idle effect is turned on in the slot found before the wait.
        Transform effectIdle = child_item != null ? child_item.transform.Find("FX_UI_InventoryIdle001") : null;
        if (effectIdle != null)
        {
            effectIdle.gameObject.SetActive(true);
        }
    }

    public void EffectDisappear()
    {
        Transform child = obj_inven_mmo.transform.Find("spr_bag_group");
        if (child == null)
            return;

        // Targets the most recently filled slot. With an empty bag, Item_Total is 0 and the method
        // returns.
        int index = Item_Total - 1;
        if (index < 0)
            return;

        string ChildName = "spt_Item_" + index;
        Transform child_item = child.transform.Find(ChildName);
        if (child_item)
        {
            Transform effectAdded = child_item.transform.Find("FX_UI_InventoryAdded001");
            if (effectAdded != null)
            {
                effectAdded.gameObject.SetActive(false);
            }

            Transform effectIdle = child_item.transform.Find("FX_UI_InventoryIdle001");
            if (effectIdle != null)
            {
                effectIdle.gameObject.SetActive(false);
            }
        }
    }

    public void Set_BagItem(int grade, int arrayIndex, bool bTweenAlpha = false)
	{
        // Indices up to and including BagItemTotal pass this check. A slot name with no matching
        // child then returns at the lookup below.
        if (arrayIndex > BagItemTotal)
            return;

        Transform child = obj_inven_mmo.transform.Find("spr_bag_group");
        if (child == null)
            return;

        string ChildName = "spt_Item_" + arrayIndex;
        Transform child_item = child.transform.Find(ChildName);
        if (child_item == null)
            return;

        Transform childBox = child_item.transform.Find("spt_box");
        if (childBox == null)
            return;
        UISprite spBox = childBox.GetComponent<UISprite>();
        if (spBox == null)
            return;

        // Replays the box fade from its start so a newly added item fades in.
        if (bTweenAlpha)
        {
            TweenAlpha tween = childBox.GetComponent<TweenAlpha>();
            tween.enabled = true;
            // 트윈 Alpha효과 출력
            if (tween)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }

        Transform childBg = child_item.transform.Find("spt_bg");
        if (childBg == null)
            return;
        UISprite spBg = childBg.GetComponent<UISprite>();
        if (spBg == null)
            return;
        
        // Value 0 hides both sprites and leaves the slot empty. Other values draw the box and
        // background from the table row.
        if (grade == 0)
        {
            spBox.enabled = false;
            spBg.enabled = false;
        }
        else
        {
            TableDataGachaItem itemData = TableManager.instance.tableDataGachaItem.GetData(grade);
            if (itemData != null)
            {
				CommonMethod.SetSprite(spBox,itemData.sprite_name);
				spBox.enabled = true;
				
				CommonMethod.SetSprite(spBg,itemData.bg_sprite_name);
				spBg.enabled = true;
            }
        }
    }

    public void Reset_BagItem(int arrayIndex)
    {
        if (arrayIndex > BagItemTotal)
            return;

        Transform child = obj_inven_mmo.transform.Find("spr_bag_group");
        if (child == null)
            return;

        string ChildName = "spt_Item_" + arrayIndex;
        Transform child_item = child.transform.Find(ChildName);
        if (child_item == null)
            return;

        Transform childBox = child_item.transform.Find("spt_box");
        if (childBox == null)
            return;
        // Stops the fade and hides both sprites. item_info and Item_Total are left unchanged, so a
        // later InitBag redraws the slot.
        TweenAlpha tween = childBox.GetComponent<TweenAlpha>();
        tween.enabled = false;
        UISprite spBox = childBox.GetComponent<UISprite>();
        if (spBox == null)
            return;

        Transform childBg = child_item.transform.Find("spt_bg");
        if (childBg == null)
            return;
        UISprite spBg = childBg.GetComponent<UISprite>();
        if (spBg == null)
            return;

        spBox.enabled = false;
        spBg.enabled = false;
    }

    public void OnTouch_Bag1()
    {
        ResetBag(INVEN_BAG_MMO.BAG1);
    }

    public void OnTouch_Bag2()
    {
        ResetBag(INVEN_BAG_MMO.BAG2);
    }

    public void OnTouch_InvenTab()
    {
        // Restyles the bag buttons for the INVEN tab and redraws the first bag before toggling the
        // panel's visibility.
        ResetInventory(INVEN_TAB_MMO.INVEN);
        ResetBag(INVEN_BAG_MMO.BAG1);
        if (obj_inven_mmo.activeSelf)
        {
            obj_inven_mmo.SetActive(false);
        }
        else
        {
            obj_inven_mmo.SetActive(true);
        }

        // In the field world map scene, the unpack button under "Inven/btn_UnpackGachya" is
        // hidden.
        if (WorldMap_FieldManager.instance != null)
        {
            Transform child = transform.Find("Inven/btn_UnpackGachya");
            if (child == null)
                return;
            child.gameObject.SetActive(false);
        }
    }

    public void ResetInventory(INVEN_TAB_MMO tab)
    {
        curInvenTab = tab;
        InitInventory((int)curInvenTab);
    }

    public void ResetBag(INVEN_BAG_MMO tab)
    {
        curBagTab = tab;
        InitBag((int)curBagTab);
    }

    public void OnTouch_UnpackGachya()
    {
        // Does nothing unless at least one slot holds a positive value. Otherwise it empties every
        // slot, restarts filling at slot 0 and redraws the bag, which hides all sprites and
        // effects.
        if (GetItemBoxCount() <= 0)
            return;
        for (int i = 0; i < item_info.Length; i++)
        {
            item_info[i] = 0;
        }
        Item_Total = 0;
        InitBag(0);
        InitBag(1);
    }

    public int GetItemBoxCount()
    {
        int count = 0;
        for (int i = 0; i < item_info.Length; i++)
        {
            if (item_info[i] > 0)
                count++;
        }

        return count;
    }
}
