/*
 * Shows the skill book equipped to one skill as a small view-only item icon and opens the skill
 * book popup when clicked. The icon slot is built once, under the child Item_Parent, by whichever
 * of Awake or InitSlot runs first; InitSlot then stores the skill id, unlock level and book that
 * the click handler needs.
 */
using UnityEngine;

public class UI_EquipSkillBookSlot : MonoBehaviour
{
	private UI_ItemObjectSlot	slot = null;

	private int skillId = 0;
	private int unlock_lv = 0;

	private SecretBook equipData = null;

	private bool isInit = false;
	private void Awake()
	{
		if (isInit == false)
		{
			InitObjectLink();
		}
	}

	public void InitSlot(int _skillId, int _unlock_lv, SecretBook _data, bool _isEquip)
	{
		// Unity skips Awake on an inactive object, so the link is made here too.
		if (isInit == false)
		{
			InitObjectLink();
		}

		skillId = _skillId;
		unlock_lv = _unlock_lv;
		equipData = _data;

		if (slot != null)
		{
			if (_isEquip == true && _data != null)
			{
				slot.gameObject.SetActive(true);
				slot.SetSlotData(new CommonClass.ItemInfo(_data), ItemSlotSize.Small);
				slot.SetViewOnly(true);
			}
			else
			{
				slot.gameObject.SetActive(false);
			}
		}
	}

	private void InitObjectLink()
	{
		GameObject sloot = transform.Find("Item_Parent").gameObject;
		if (sloot != null)
		{
			slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			if (slot != null)
			{
				slot.gameObject.SetActive(true);
				if (sloot != null)
				{
					slot.gameObject.transform.parent = sloot.transform;
				}
				// Reset after reparenting so the icon sits on Item_Parent's origin at its own
				// size.
				slot.gameObject.transform.localPosition = Vector3.zero;
				slot.gameObject.transform.localRotation = Quaternion.identity;
				slot.gameObject.transform.localScale = Vector3.one;
			}
		}

		isInit = true;
	}

	public void OnClick_Slot()
	{
		int curLv = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;
		// Unlocked when the level equals unlock_lv, e.g. level 30 against 30 opens the popup.
		if (curLv >= unlock_lv)
		{
			if (UI_SkillManagement.instance != null)
			{
				UI_SkillManagement.instance.panel_skillBook.OpenPopup(skillId, equipData, SkillBook_InvenTab.INVEN);
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SkillBook_LevelLimit"));
		}
	}
}
