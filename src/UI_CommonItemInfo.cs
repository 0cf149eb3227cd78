/*
 * Plays a reveal popup for a received item or a vehicle. Each init overload hides every part of
 * the popup, fills in the item or vehicle data and records which kind it is in isItem, then calls
 * AnimationStart. AnimationStart registers the popup with SupportManager, plays a sound and an
 * effect, and starts three timed coroutines: the item appears at 2 s, the main UI at 4 s, and the
 * buttons at 5 s. Skip cancels those timers and runs all three steps at once. CloseEvent is
 * registered as the popup's close callback; it clears the animation flag and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class UI_CommonItemInfo : MonoBehaviour 
{
	public GameObject MainUIObj;
	public GameObject EffectObj;
	public GameObject CloseButton;
	public GameObject item_parent;
    public GameObject ChangeButton;

    public UILabel TitleLabel;
    public UILabel ItemNameLabel;
    public UILabel ButtonLabel;
    public UILabel ChangeTitleLabel;
    public UILabel ChangeButtonLabel;

	public GameObject VehicleObj;
	public UISprite VehicleIcon;
	public UISprite VehicleBG;
	public UISprite VehicleGrade;
	public UISprite[] VehicleBGdeco;

    public GameObject SkipButton;
	/// <summary>
	/// Set only when the received equipment passes CheckAbilityUP. AnimationEnd reads it to decide
	/// whether the change button is shown.
	/// </summary>
	public bool ItemChangeCh = false;
    /// <summary>
    /// Assigned only in the ability-up case. itemEquipButtonClick sends its equip request from this
    /// value.
    /// </summary>
    private BaseEquipItem equipitemInfo = null;
	/// <summary>
	/// Created lazily on the first item init and then reused by later init calls on the same popup.
	/// </summary>
	private UI_ItemObjectSlot itemSlot = null;
	private bool isItem = false;

    void Start()
    {
        ChangeTitleLabel.text = CommonMethod.GetLocalText("IDS_Option_5013");
        ChangeButtonLabel.text = CommonMethod.GetLocalText("IDS_Option_5012");
    }

	public void init(CommonClass.ItemInfo iteminfo)
	{
		MainUIObj.SetActive(false);
		EffectObj.SetActive(false);
		CloseButton.SetActive(false);
        ChangeButton.SetActive(false);
        VehicleObj.SetActive(false);
        // Only the item overload shows the skip button; the vehicle overload leaves it as it was.
        SkipButton.SetActive(true);
        ItemChangeCh = false;
		isItem = true;
		ItemDataSetting(iteminfo);
		AnimationStart();
	}
	
	void ItemDataSetting(CommonClass.ItemInfo iteminfo)
	{
		if(item_parent != null)
		{
			if(itemSlot == null)
			{
				itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
				itemSlot.gameObject.SetActive(true);
				if (item_parent != null)
					itemSlot.gameObject.transform.parent = item_parent.transform;
				
				itemSlot.gameObject.transform.localPosition = Vector3.zero;
				itemSlot.gameObject.transform.localRotation = Quaternion.identity;
				itemSlot.gameObject.transform.localScale = Vector3.one;
			}
		}
		// Unity's bool conversion of a component is false when it is null or destroyed, so without
		// item_parent no slot data or name is set.
		if(itemSlot)
		{
			itemSlot.SetSlotData(iteminfo, ItemSlotSize.Small);
            itemSlot.SetViewOnly(true);
			// Kept hidden so that ItemObjOn can reveal it 2 s into the animation.
			itemSlot.gameObject.SetActive(false);
			ItemNameLabel.text = GameItem.instance.GetItemName(iteminfo.item_type , iteminfo.table_id);
		}

        TitleLabel.text = CommonMethod.GetLocalText("IDS_Ticket_Title");
        ButtonLabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");

        if(CommonMethod.CheckAbilityUP(iteminfo.equip_item))
        {
            equipitemInfo = iteminfo.equip_item;
            ItemChangeCh = true;
        }
        
	}

	public void init(int id)
	{
		MainUIObj.SetActive(false);
		EffectObj.SetActive(false);
		CloseButton.SetActive(false);
        ChangeButton.SetActive(false);
		VehicleObj.SetActive(false);
		isItem = false;
        ItemChangeCh = false;
        vehicleDataSetting(id);
        AnimationStart();
    }

    void vehicleDataSetting(int id)
    {
		if(item_parent != null)
		{
			// The name is cleared first, so a missing table row leaves it empty rather than
			// showing the previous popup's text.
			ItemNameLabel.text = string.Empty;
			TableDataVehicleInfo info = TableManager.instance.tableDataVehicleInfo.GetData(id);
			if(info != null)
			{
				vehicleIconSetting(info);
			}
			// The vehicle stays hidden until ItemObjOn turns it on.
			VehicleObj.SetActive(false);
		}
        TitleLabel.text = CommonMethod.GetLocalText("IDS_Vehicle_Popup_Title");
        ButtonLabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
    }
	
	void vehicleIconSetting(TableDataVehicleInfo info)
	{
		// Sprite names are built by appending the grade. For example, grade 5 gives
		// "item_tag_grade_large_05" and "item_bg_grade_large_05", and the switch then picks deco
		// sprite "item_deco_grade_02".
		int grade = info.grade;
		int decograde = 0;
		bool deco = false;
		
		VehicleGrade.spriteName = "item_tag_grade_large_0" + grade;
		VehicleBG.spriteName = "item_bg_grade_large_0" + grade;
		CommonMethod.SetSprite(VehicleIcon , info.spriteName);
		ItemNameLabel.text = CommonMethod.GetLocalText("IDS_Vehicle_Call_Desc" , CommonMethod.GetLocalText(info.name));
		
		// Grades 0–3 show no decoration, and grades 4–7 map to deco levels 1–4. Any other grade
		// matches no case, so deco stays false and all decorations are hidden.
		switch(grade)
		{
		case 0:
		case 1:
		case 2:
		case 3:
			deco = false;
			break;
		case 4:
			deco = true;
			decograde = 1;
			break;
		case 5:
			deco = true;
			decograde = 2;
			break;
		case 6:
			deco = true;
			decograde = 3;
			break;
		case 7:
			deco = true;
			decograde = 4;
			break;
		}
		
		if(deco)
		{
			// Both loops index four decoration sprites, so VehicleBGdeco needs at least four
			// entries.
			for(int i = 0 ; i < 4 ; ++i)
			{
				VehicleBGdeco[i].spriteName = "item_deco_grade_0" + decograde;
				VehicleBGdeco[i].gameObject.SetActive(deco);
			}
		}
		else
		{
			for(int i = 0 ; i < 4 ; ++i)
			{
				VehicleBGdeco[i].gameObject.SetActive(deco);
			}
		}
		
	}

	void AnimationStart()
	{
        // Stays true until CloseEvent clears it.
        SupportManager.instance.IsAnimation = true;
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.COMMON_ITEM_INFO, new EventDelegate(CloseEvent) , null);
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_GACHATICKET_OPEN));
		EffectObj.SetActive(true);
		// All three coroutines start together, so their delays are measured from this moment and
		// are not chained.
		StartCoroutine(ItemObjOn(2.0f));
		StartCoroutine(UIOn(4.0f));
		StartCoroutine(AnimationEnd(5.0f));
	}
	
	IEnumerator ItemObjOn(float time)
	{
		yield return new WaitForSeconds(time);
		
		if(isItem)
		{
			itemSlot.gameObject.SetActive(true);
		}
		else
		{
			VehicleObj.gameObject.SetActive(true);
		}
		
		// Yielding a value only waits one more frame before the coroutine ends.
		yield return true;
	}
	
	IEnumerator UIOn(float time)
	{
		yield return new WaitForSeconds(time);
		MainUIObj.SetActive(true);

		yield return true;
	}
	
	IEnumerator AnimationEnd(float time)
	{
		yield return new WaitForSeconds(time);
		CloseButton.SetActive(true);

        if(ItemChangeCh)
        {
            // The change button appears only when an equipment upgrade was detected during
            // ItemDataSetting.
            ChangeButton.SetActive(true);
        }

        // The skip button is hidden once everything is on screen.
        SkipButton.SetActive(false);
		yield return true;
	}
	
    public void itemEquipButtonClick()
    {
        if (equipitemInfo == null)
            return;
        // The item is equipped into whatever slot index UserInfo reports as the quick-equip slot.
        int nEquipSlot = NetworkData.UserInfo.instance.GetQuickEquipSlotIndex();
        if(WorldMap_PacketManager.instance != null)
        {
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Equip_Equip(
				MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_EQUIP , nEquipSlot , equipitemInfo.EquipType, equipitemInfo.ID));
        }
        // The UI closes even when no packet manager exists and nothing was sent.
        SupportManager.instance.CloseUI(0);
    }
    
    void CloseEvent()
    {
        SupportManager.instance.IsAnimation = false;
        SupportManager.instance.CloseCommonItemInfo();
        GameObject.Destroy(this.gameObject);
    }
    
    public void OnClickCloseButton()
    {
		SupportManager.instance.CloseUI(0);
    }

    public void OnClickSkipButton()
    {
		SoundManager.instance.StopSFX(null);

		// The particle child is hidden so the effect does not keep playing after the jump to the
		// end state.
		EffectObj.transform.Find("FX_UI_Enchant_Success001").gameObject.SetActive(false);

		// Stopping the pending timers and restarting them with zero delay makes the item, the main
		// UI and the buttons appear almost at once.
		StopAllCoroutines();

		StartCoroutine(ItemObjOn(0.0f));
		StartCoroutine(UIOn(0.0f));
		StartCoroutine(AnimationEnd(0.0f));
    }
}
