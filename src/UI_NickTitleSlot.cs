/*
 * Displays one row of a title list. It shows the title's name, then either its option description
 * when the title is owned or its acquisition condition when it is not, along with an equipped mark
 * and equip and unequip buttons. Child widgets are looked up by path once, in Awake or InitData,
 * whichever runs first. InitData fills the row and clears the selection. OnClick toggles selection
 * through UI_NickNameTitle, and the equip buttons send a title change request with this slot's id,
 * or 0 to unequip.
 */
using UnityEngine;

public class UI_NickTitleSlot : MonoBehaviour
{
	UIButton btn_equip;
	UIButton btn_unEquip;

	UILabel lb_title_name;
	UILabel lb_get_desc;
	UILabel lb_option_desc;

	GameObject obj_equip;
	GameObject obj_select;
	GameObject obj_dimmed;

	UILabel lb_btn_equip_text;
	UISprite spt_btn_equip_frame;

	bool isInit = false;
	NickTitleInfo slot_data = null;

	bool isSelect = false;

	/// <summary>
	/// Returns 0 while the slot has no data.
	/// </summary>
	public int id
	{
		get
		{
			if (slot_data != null)
			{
				return slot_data.id;
			}
				return 0;
		}
	}

	void Awake()
	{
		if(!isInit)
			InitObjectLink();
	}

	public void InitData(int _slot_index, NickTitleInfo _data)
	{
		// Null data is logged, and the row keeps its previous contents.
		if (_data == null)
		{
			LogMgr.LogError(LogEnum.Default, string.Format("UI_NickTitleSlot - InitData - data is null : slot_index : {0}", _slot_index));
			return;
		}

		isSelect = false;
		slot_data = _data;

		// InitData can run before Awake, for example on an inactive object, so the links are made
		// here if needed.
		if (!isInit)
			InitObjectLink();

		SetTitleName(slot_data.name);
		// Owned titles get an active equip button unless already equipped. Unowned titles show
		// their condition and a disabled, dimmed equip button.
		if (slot_data.isGet)
		{
			if (!slot_data.isEquip)
				EnableButton_Equip(true);

			SetEquip(slot_data.isEquip);
			SetOptionDesc(true, _data.title_desc);
			SetGetDesc(false, null);
		}
		else
		{
			SetOptionDesc(false, string.Empty);
			SetGetDesc(true, _data);
			SetEquip(false);

			EnableButton_Equip(false);
		}

		SetSelect(isSelect);
	}

	public void SetSelect(bool _isSelect)
	{
		isSelect = _isSelect;
		if(obj_select != null)
			obj_select.gameObject.SetActive(_isSelect);
	}

	/// <summary>
	/// Equipping hides the equip button and shows the unequip button. Unequipping reverses this and
	/// re-enables the equip button only if the title is owned.
	/// </summary>
	public void SetEquip(bool _isEquip)
	{
		if (obj_equip != null)
			obj_equip.SetActive(_isEquip);

		if (btn_equip != null)
			btn_equip.gameObject.SetActive(!_isEquip);

		if (btn_unEquip != null)
			btn_unEquip.gameObject.SetActive(_isEquip);

		if (slot_data != null && !_isEquip)
			EnableButton_Equip(slot_data.isGet);
	}

	void SetTitleName(string _text)
	{
		if (lb_title_name != null)
			lb_title_name.text = _text;
	}

	void SetGetDesc(bool _isShow, NickTitleInfo _data)
	{
		// The condition text is requested even when hidden, and InitData passes null data in that
		// case; UI_NickNameTitle.instance must exist.
		string get_condi_text = UI_NickNameTitle.instance.GetNickNeedCondition(_data);
		if (lb_get_desc != null)
		{
			lb_get_desc.gameObject.SetActive(_isShow);
			if(_isShow)
				lb_get_desc.text = get_condi_text;
		}
	}

	void SetOptionDesc(bool _isShow, string _text = "")
	{
		if (lb_option_desc != null)
		{
			lb_option_desc.gameObject.SetActive(_isShow);
			if (_isShow)
				lb_option_desc.text = _text;
		}
	}

	/// <summary>
	/// Enabling sets the regular sprite, the label text and the button state, and hides the dimmed
	/// overlay. Disabling sets the frame sprite and the other text, and shows the overlay.
	/// </summary>
	void EnableButton_Equip(bool _isEnable)
	{
		if(_isEnable)
		{
			if (btn_equip != null)
				btn_equip.normalSprite = "btn_regular_01";

			if(spt_btn_equip_frame != null)
				spt_btn_equip_frame.spriteName = "btn_regular_01";

			if(lb_btn_equip_text != null)
				lb_btn_equip_text.text = CommonMethod.GetLocalText("IDS_Title_EquipBtn_2");
		}
		else
		{
			if (btn_equip != null)
				btn_equip.normalSprite = "Btn_Frame_01";

			if (spt_btn_equip_frame != null)
				spt_btn_equip_frame.spriteName = "Btn_Frame_01";

			if (lb_btn_equip_text != null)
				lb_btn_equip_text.text = CommonMethod.GetLocalText("IDS_Title_EquipBtn_3");
		}

		if(btn_equip != null)
			btn_equip.isEnabled = _isEnable;

		if (obj_dimmed != null)
			obj_dimmed.SetActive(!_isEnable);
	}

	/// <summary>
	/// Every path must exist in the slot prefab, because each Find result is used directly.
	/// </summary>
	void InitObjectLink()
	{
		btn_equip = transform.Find("Btn_Equip").GetComponent<UIButton>();
		btn_unEquip = transform.Find("Btn_UnEquip").GetComponent<UIButton>();

		lb_title_name = transform.Find("bg_text_frame/LB_nick_title_name").GetComponent<UILabel>();
		lb_get_desc = transform.Find("lb_get_desc").GetComponent<UILabel>();
		lb_option_desc = transform.Find("lb_option_desc").GetComponent<UILabel>();

		obj_equip = transform.Find("icon_equip_mark").gameObject;
		obj_select = transform.Find("img_select").gameObject;
		obj_dimmed = transform.Find("Btn_Equip/img_dimmed").gameObject;

		lb_btn_equip_text = transform.Find("Btn_Equip/lb_btn").GetComponent<UILabel>();
		spt_btn_equip_frame = transform.Find("Btn_Equip/Background").GetComponent<UISprite>();

		isInit = true;
	}

	/// <summary>
	/// Clicking a selected slot clears the selection; clicking any other slot selects it by id.
	/// </summary>
	public void OnClick()
	{
		if(isSelect)
		{
			if(UI_NickNameTitle.instance != null)
				UI_NickNameTitle.instance.ClearSelect();
		}
		else
		{
			if(UI_NickNameTitle.instance != null && slot_data != null)
				UI_NickNameTitle.instance.SelectSlot(slot_data.id);
		}
	}

	public void OnClick_Equip()
	{
		// If a tutorial is running, this click also advances it a step.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_TitleChange(MMO.WorldMap_CM_Protocol.CM_TITLE_CHANGE, id));
		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
			TutorialManager.instance.TouchTutorialNextStep();
	}


	public void OnClick_UnEquip()
	{
		// Sends the same request with 0 as the title id, the value id also returns when the slot
		// has no data.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_TitleChange(MMO.WorldMap_CM_Protocol.CM_TITLE_CHANGE, 0));
	}
}
