/*
 * Drives one entry of the collection book: a root, top or bottom category row, or an item slot.
 * InitSlot records the type and table id and renames the object to the id, which the book window
 * matches parents by. For category types it then trims the shared prefab to the matching Root, Top
 * or Bottom part and sets the name label; for item slots it fills the sprites from the base item
 * table. SetSelectSlot toggles the highlight, and OnClickButton sends the id back to the window by
 * type.
 */
using UnityEngine;
using static CommonClass;

public class UI_ItemCollectionBookListItem : MonoBehaviour {

	/// <summary>
	/// Max until InitSlot runs; OnClickButton has no case for Max, so a click then does nothing.
	/// </summary>
	public UI_ItemCollectionBook.ListItemType curType = UI_ItemCollectionBook.ListItemType.Max;

	/// <summary>
	/// A collection-book row id for category entries, a base item id for item slots.
	/// </summary>
	private int tableId = 0;

	private GameObject rootObject = null;
	private GameObject topObject = null;
	private GameObject bottomObject = null;

	private GameObject selectEffOn = null;
	private GameObject selectEffOff = null;

	private void InitCategoryObjectLink() {
		Transform findTransform = transform.Find ("Root");
		if (findTransform != null) {
			rootObject = findTransform.gameObject;
			rootObject.SetActive (false);
			findTransform = null;
		}

		findTransform = transform.Find ("Top");
		if (findTransform != null) {
			topObject = findTransform.gameObject;
			topObject.SetActive (false);
			findTransform = null;
		}

		findTransform = transform.Find ("Bottom");
		if (findTransform != null) {
			bottomObject = findTransform.gameObject;
			bottomObject.SetActive (false);
			findTransform = null;
		}

		// Root and top entries use their single SelectOn object for both fields, while bottom
		// entries have separate SelectOn and SelectOff objects; all start hidden.
		switch (curType)
		{
			case UI_ItemCollectionBook.ListItemType.CategoryTopRoot:
				findTransform = transform.Find ("Root/SelectOn");
				if (findTransform != null) {
					selectEffOn = selectEffOff = findTransform.gameObject;
					selectEffOn.SetActive(false);
					selectEffOff.SetActive(false);
					findTransform = null;
				}

				break;

            case UI_ItemCollectionBook.ListItemType.CategoryTop:
				findTransform = transform.Find ("Top/SelectOn");
				if (findTransform != null) {
                    selectEffOn = selectEffOff = findTransform.gameObject;
                    selectEffOn.SetActive(false);
                    selectEffOff.SetActive(false);
                    findTransform = null;
				}

                break;
			case UI_ItemCollectionBook.ListItemType.CategoryBottom:
				findTransform = transform.Find ("Bottom/SelectOn");
				if (findTransform != null) {
					selectEffOn = findTransform.gameObject;
					selectEffOn.SetActive(false);
					findTransform = null;
				}

				findTransform = transform.Find ("Bottom/SelectOff");
				if (findTransform != null) {
					selectEffOff = findTransform.gameObject;
					selectEffOff.SetActive(false);
					findTransform = null;
				}
					
				break;
		}
	}

	private void SetCategorySlot() {
		InitCategoryObjectLink ();

		// Shows only the part for the type. Top and bottom entries destroy each other's part,
		// while a root leaves Top and Bottom hidden.
		switch(curType)
		{
			case UI_ItemCollectionBook.ListItemType.CategoryTopRoot:
				rootObject.SetActive (true);
				SetCategoryName (rootObject.transform);
				break;
			case UI_ItemCollectionBook.ListItemType.CategoryTop:
	            topObject.SetActive (true);
				Destroy(bottomObject);
				SetCategoryName (topObject.transform);
				break;
			case UI_ItemCollectionBook.ListItemType.CategoryBottom:
				bottomObject.SetActive (true);
				Destroy (topObject);
				SetCategoryName (bottomObject.transform);
				break;		
		}			
	}

	private void SetCategoryName(Transform tr) {
		// tableId is a collection-book row here; its categoryName feeds the localised label on the
		// shown part.
		TableDataCollectBookItem tableCollection = TableManager.instance.tableDataCollectionBookItem.GetData (tableId);
		Transform findTransform = tr.Find ("txt_Name");

		if (findTransform != null && tableCollection != null) {
			findTransform.GetComponent <UILabel> ().text = CommonMethod.GetLocalText (tableCollection.categoryName);
		}
	}

	private void SetItemSlot() {
		// For item slots tableId is a base item id; a missing row leaves the prefab's sprites
		// untouched.
		TableDataBaseItem tableData = TableManager.instance.tableBaseItemInfo.GetData (tableId);

		if (tableData != null) {
			Transform findTransform = transform.Find ("IconBG");
			if (findTransform != null) {
				CommonMethod.SetSprite (findTransform.GetComponent <UISprite> (), tableData.bg_big);
				findTransform = null;
			}

			findTransform = transform.Find ("img_Icon");
			if (findTransform != null) {
				CommonMethod.SetSprite (findTransform.GetComponent <UISprite> (), tableData.spriteName);
				findTransform = null;
			}

			findTransform = transform.Find ("img_Grade");
			if (findTransform != null) {
				string temp = GameItem.instance.GetItemGradeRankSpriteName (tableData.grade);
				CommonMethod.SetSprite (findTransform.GetComponent <UISprite> (), temp);
				findTransform = null;
			}

			findTransform = transform.Find ("img_Job");
			if (findTransform != null) {
				string temp = string.Empty;

				// The job value selects one of four character icon names; any other job leaves the
				// name empty, so only the folder path is passed.
				if (tableData.job == 10101001) {
					temp = "icon_character_01";
				} else if (tableData.job == 10103001) {
					temp = "icon_character_02";
				} else if (tableData.job == 10102001) {
					temp = "icon_character_03";
				} else if (tableData.job == 10104001) {
					temp = "icon_character_04";
				} 
					
				string testSpriteName = "UI/prefab/Character_select/" + temp;
				CommonMethod.SetSprite (findTransform.GetComponent <UISprite> (), testSpriteName);

				findTransform = null;
			}
		}
	}

	public void InitSlot(UI_ItemCollectionBook.ListItemType type, int id) {
		curType = type;
		tableId = id;

		// SetTopCategory compares this name with category values to find each entry's parent.
		name = tableId.ToString ();

		if (curType != UI_ItemCollectionBook.ListItemType.ItemList) {
			
			SetCategorySlot ();
		} else {
			SetItemSlot ();
		}
	}

	public void SetSelectSlot(bool isVisible) {
		if (isVisible) {
			if (selectEffOn != null) {
				selectEffOn.SetActive (true);
			}
		} else {
			if (selectEffOff != null) {
				selectEffOn.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Relies on UI_ItemCollectionBook.instance, which is set in that window's Start.
	/// </summary>
	public void OnClickButton() {
		switch (curType) {
		case UI_ItemCollectionBook.ListItemType.CategoryTopRoot:
			UI_ItemCollectionBook.instance.RootListItemClick (tableId);
			break;
		case UI_ItemCollectionBook.ListItemType.CategoryTop:
			UI_ItemCollectionBook.instance.TopListItemClick (tableId);
			break;
		case UI_ItemCollectionBook.ListItemType.CategoryBottom:
			UI_ItemCollectionBook.instance.BottomListItemClick (tableId);
			break;
		case UI_ItemCollectionBook.ListItemType.ItemList:
			UI_ItemCollectionBook.instance.ItemInfoListItemClick (tableId);
			break;
		}
	}
}
