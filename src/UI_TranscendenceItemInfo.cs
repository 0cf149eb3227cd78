/*
 * Fills a transcendence info panel built from item slots. Awake creates one small current-item
 * slot and three add-item slots and parents each under a fixed child path. InitSlotData shows the
 * item being transcended and clears the three add slots. SetSlotData then sorts a list of items
 * into those slots by kind and leaves only the material slot interactive.
 */
using UnityEngine;

public class UI_TranscendenceItemInfo : MonoBehaviour {
    /// <summary>
    /// These values index addItem_slot: 0 holds the consumed equipment, and 1 and 2 hold scrolls.
    /// </summary>
    enum SlotType
    {
        MATERIAL    = 0,
        SLOT_1      = 1,
        SLOT_2      = 2,
    }

    private UI_ItemObjectSlot currentItem_slot; //현재 아이템
    private UI_ItemObjectSlot[] addItem_slot;   //소모아이템(인덱스0)과 스크롤(1~2)

    private void Awake()
    {
        InitObject();
    }
    
    //각 정보창 변수 할당
    private void InitObject()
    {
        GameObject thisSlot = transform.Find("CurrentItem/Item_Parent").gameObject;
        // The current slot is made only once. Each new slot is parented under Item_Parent and gets
        // its local transform reset, so it sits at the parent's origin at unit scale.
        if(currentItem_slot == null)
        {
            currentItem_slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
            currentItem_slot.gameObject.SetActive(true);
            
            if(thisSlot != null)
                currentItem_slot.gameObject.transform.parent = thisSlot.transform;

            currentItem_slot.gameObject.transform.localPosition = Vector3.zero;
            currentItem_slot.gameObject.transform.localRotation = Quaternion.identity;
            currentItem_slot.gameObject.transform.localScale = Vector3.one;
        }
        
        addItem_slot = new UI_ItemObjectSlot[3];
        for (int i = 0; i < 3; i++ )
        {
            thisSlot = null;
            // The path is built from the loop index. For example, i = 2 gives
            // "MaterialInfo_AddItem/Group_AddItem_2/Item_Parent".
            thisSlot = transform.Find("MaterialInfo_AddItem/Group_AddItem_" + i.ToString() + "/Item_Parent").gameObject;
            if (addItem_slot[i] == null)
            {
                addItem_slot[i] = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
                addItem_slot[i].gameObject.SetActive(true);

                if (thisSlot != null)
                    addItem_slot[i].gameObject.transform.parent = thisSlot.transform;

                addItem_slot[i].gameObject.transform.localPosition = Vector3.zero;
                addItem_slot[i].gameObject.transform.localRotation = Quaternion.identity;
                addItem_slot[i].gameObject.transform.localScale = Vector3.one;
            }
        }
    }
    
    //현재 아이템 슬롯 처리
    public void InitSlotData(CommonClass.ItemInfo item)
    {
        if(currentItem_slot != null)
        {
            currentItem_slot.SetSlotData(item, ItemSlotSize.Small);
            currentItem_slot.SetViewOnly(true);
        }

        // All add slots start empty and view-only until SetSlotData fills them.
        for(int i =0; i< addItem_slot.Length; i++)
        {
            if (addItem_slot[i] == null)
                continue;
            
            addItem_slot[i].SetEmptySlot();
            addItem_slot[i].SetViewOnly(true);
        }
    }
    
    //슬롯 레벨에따른 재료 표시
    public void SetSlotData(System.Collections.Generic.List<CommonClass.ItemInfo> _list)
    {
        // Clearing first means a slot that no list entry maps to shows empty rather than an
        // earlier item.
        for (int i = 0; i < addItem_slot.Length; i++)
        {
            if (addItem_slot[i] == null)
                continue;

            addItem_slot[i].SetEmptySlot();
        }

        int index = -1;
        for(int i=0;i<_list.Count;i++)
        {
            index = -1;
            // Rate and enchant scrolls share slot 1, so if both are in the list, the later one
            // wins. For example, [protect scroll, Equip item] fills slot 2, then slot 0. Any other
            // kind that is not ProductType.Equip keeps index -1 and is skipped.
            switch(_list[i].item_kind)
            {
                case ItemKind.TRANSCENDENCE_RATE_SCROLL :
                    index = (int)SlotType.SLOT_1;
                    break;
                    
                case ItemKind.TRANSCENDENCE_PROTECT_SCROLL :
                    index = (int)SlotType.SLOT_2;
                    break;

                case ItemKind.TRANSCENDENCE_ENCHANT_SCROLL:
                    index = (int)SlotType.SLOT_1;
                    break;

                default:
					if (_list[i].item_type == ProductType.Equip)
						index = (int)SlotType.MATERIAL;
                    break;
            }
            
            if (index == -1)
                continue;

            // The slot is set to the transcendence tab before its data is assigned.
            addItem_slot[index].SettingSlot(CHAR_MANAGEMENT_TAB.TRANSCENDENCE);
            addItem_slot[index].SetSlotData(_list[i], ItemSlotSize.Small);
            
            // Only the material slot responds to input; the scroll slots stay view-only.
            if (index == (int)SlotType.MATERIAL)
                addItem_slot[index].SetViewOnly(false);
            else
                addItem_slot[index].SetViewOnly(true);
        }
    }
}
