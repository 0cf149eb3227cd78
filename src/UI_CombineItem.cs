/*
 * Holds the combine panel's inventory references, shows one chosen item in a small slot, and marks
 * which combine tab is current on a row of tab buttons. Awake selects the ITEM tab, so
 * arrBtnCombineTab must already be filled in before the component wakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_CombineItem : MonoBehaviour
{
	public GameObject slotObject;

	public UIScrollView scrollView;

	public UIGrid scrollGrid;

	public UI_InvenItemSlot selectItemSlot;

	public List<UI_InvenItemSlot> listInvenItems = new List<UI_InvenItemSlot>();

	public List<BaseEquipItem> listInvenInfo = new List<BaseEquipItem>();

	public UIButton[] arrBtnCombineTab;

	private CommonClass.ItemInfo selectItemInfo;

	public COMBINE_TAB curCombineTab;

	private void Awake()
	{
		this.ResetInventory(COMBINE_TAB.ITEM);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitCombineInven(CommonClass.ItemInfo item)
	{
		this.selectItemInfo = item;
		// Unity's object-to-bool test: a missing or destroyed slot skips the display, but the item
		// is still stored.
		if (this.selectItemSlot)
		{
			this.selectItemSlot.SetSlotData(this.selectItemInfo, ItemSlotSize.Small);
		}
	}

	public void ResetInventory(COMBINE_TAB tab)
	{
		this.curCombineTab = tab;
		this.SetCombineTab(tab);
	}

	private void SetCombineTab(COMBINE_TAB tab)
	{
		for (int i = 0; i < this.arrBtnCombineTab.Length; i++)
		{
			Transform background = this.arrBtnCombineTab[i].transform.Find("Background");
			if (background == null)
			{
				continue;
			}
			else
			{
				UISprite backgroundSprite = background.GetComponent<UISprite>();
				if (backgroundSprite == null)
				{
					continue;
				}
				else
				{
					UIButton tabButton = this.arrBtnCombineTab[i].GetComponent<UIButton>();
					// A button's array index is matched to the enum value, so the array must
					// follow COMBINE_TAB order. A button without a Background UISprite keeps its
					// old look.
					if (i == (int)tab)
					{
						tabButton.normalSprite = "bg_tab_01_on";
						tabButton.hoverSprite = "bg_tab_01_on";
						tabButton.pressedSprite = "bg_tab_01_on";
						backgroundSprite.spriteName = "bg_tab_01_on";
					}
					else
					{
						tabButton.normalSprite = "bg_tab_01_off";
						tabButton.hoverSprite = "bg_tab_01_off";
						tabButton.pressedSprite = "bg_tab_01_off";
						backgroundSprite.spriteName = "bg_tab_01_off";
					}
				}
			}
		}
	}
}
