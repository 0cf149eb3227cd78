/*
 * Builds the row of obtained-item slots on the result screen. Awake loads a big item-slot prefab
 * and keeps one inactive copy as a template. SetData appends item data, each Activate clones the
 * template for the next entry, and Skip clones all remaining entries at once. Every clone goes
 * under scrollGrid at a start marker chosen by item count, with a UI_ResultGetItemSlot mover and
 * its item data. StartMoveItem then tells every mover to take a step.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ResultGetItem : UI_Sequence
{

#region Inspector_public
	private GameObject ItemClone_Big;
	public GameObject startPos_oneItem;
	public GameObject startPos_twoItem;
	public GameObject startPos_manyItem;
	public UIGrid scrollGrid;
	public float itemMoveValue;
	public float tweenPosDuration;
#endregion
	
#region Private_Variable
	private int itemCount;
	private int curItemIndex;
	private bool isSkip;
	private List<ResultItemData> listGetItemData = new List<ResultItemData>();
	private List<GameObject> listItemObjects = new List<GameObject>();
#endregion
	
#region Unity_Standard_Function

	public void Awake()
	{
		// If loading fails, ItemClone_Big stays null and CreateItemObject returns without making
		// anything.
		GameObject prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/"
            + "ItemObjectSlot_Big", false, false) as GameObject;
		if( prefab != null )
		{
			ItemClone_Big = Instantiate(prefab);
			if( ItemClone_Big != null )
			{
				ItemClone_Big.SetActive(false);
				// The template is parented here and left inactive; only its clones are shown.
				ItemClone_Big.transform.parent = transform;
			}
		}
	}
	
#endregion

	public override void Activate()
	{
        if (listGetItemData.Count <= 0)
            return;
		// A null entry or itemType -1 returns without advancing curItemIndex, so later calls stop
		// at the same entry.
		if( listGetItemData[curItemIndex] == null || listGetItemData[curItemIndex].itemType == -1 ) 
			return;

		MakeItem( listGetItemData[curItemIndex] );
		++curItemIndex;
	}


	public override void SetData( List<ResultItemData> info )
	{
		for (int i = 0; i < info.Count; ++i)
		{
			listGetItemData.Add( info[i] );
		}
		// itemCount is the total after appending, so repeated SetData calls accumulate entries.
		itemCount = listGetItemData.Count;
	}

	public override void Skip()
	{
		base.Skip();
		isSkip = true;

		int index = curItemIndex;
		// Creates every entry from curItemIndex to the end in one pass, with isSkip already set so
		// they use the skip positions.
		for( int i = index ; i < itemCount; ++i )
		{
			MakeItem( listGetItemData[i] );
			++curItemIndex;
		}

		// The grid is only repositioned when more than three items were made.
		if( itemCount > 3 )
		{
			scrollGrid.Reposition();
		}
	}



	public void StartMoveItem()
	{
		for( int i = 0; i < listItemObjects.Count; ++i )
		{
			UI_ResultGetItemSlot slot = listItemObjects[i].GetComponent<UI_ResultGetItemSlot>() ;
			if (slot == null ) continue;
			slot.StartMoveGetItemSlot();
		}
	}

	#region Util_Function

	private void MakeItem( ResultItemData _makeInfo ) 
	{
		CreateItemObject( _makeInfo );
	}

	public void CreateItemObject( ResultItemData _makeInfo ) 
	{
		GameObject obj_equip = null;
		if( ItemClone_Big == null )
			return;

		obj_equip = Instantiate(ItemClone_Big) as GameObject;
		if( obj_equip == null )
			return;


		obj_equip.SetActive(true);
		obj_equip.transform.parent =scrollGrid.transform;
			
		Vector3 curPos = Vector3.zero;
		if( isSkip == true )
		{
			curPos = InitStartItemPos_Skip();
		}
		else
		{
			curPos = InitStartItemPos();
		}
		// The newest object is inserted at index 0, so the list runs from newest to oldest.
		listItemObjects.Insert(0,obj_equip);
		listItemObjects[0].transform.localPosition = curPos;
		listItemObjects[0].transform.localRotation = Quaternion.identity;
		listItemObjects[0].transform.localScale = new Vector3( 0.9f, 0.9f, 0.9f );
			
		UI_ResultGetItemSlot moveUp = listItemObjects[0].AddComponent<UI_ResultGetItemSlot>();
		if( moveUp != null )
			moveUp.InitGetItemSlot( itemMoveValue, tweenPosDuration, isSkip );

		UI_ItemObjectSlot itemObject = listItemObjects[0].GetComponent<UI_ItemObjectSlot>();
		if( itemObject != null )
		{
			// Without item_info the clone keeps the template's look, and the view-only and
			// collider settings are not applied.
			if( null == _makeInfo.item_info )
				return;

			itemObject.SetSlotData( _makeInfo.item_info, ItemSlotSize.Big );
			itemObject.SetViewOnly( true );
			itemObject.SetCollider( true );
		}
	}
	private void SetNextMovePosition()
	{
		for( int i = 0; i < listItemObjects.Count; ++i )
		{
			// Appends "_" and the current index to each name; for example, "Slot" with
			// curItemIndex 3 becomes "Slot_3".
			listItemObjects[i].name = listItemObjects[i].name + "_" + curItemIndex.ToString();
			UI_ResultGetItemSlot slot = listItemObjects[i].GetComponent<UI_ResultGetItemSlot>() ;
			if( slot == null )
				continue;
		}
	}
	private Vector3 InitStartItemPos()
	{
		Vector3 pos = Vector3.zero;

		// One item uses the one-item marker and two use the two-item marker; any other count, zero
		// included, uses the many-item marker.
		if( itemCount == 1 )
		{
			pos =  startPos_oneItem.transform.localPosition;
		}
		else if ( itemCount == 2 )
		{
			pos =  startPos_twoItem.transform.localPosition;
		}
		else
		{
			pos =   startPos_manyItem.transform.localPosition;
		}

		return pos;
	}
	/// <summary>
	/// Skipped items take only an x offset with y and z 0. One item uses the negated x of the
	/// many-item marker, two use the negated x of the two-item marker, and more use the x of the
	/// one-item marker.
	/// </summary>
	private Vector3 InitStartItemPos_Skip()
	{
		Vector3 pos = Vector3.zero;
		
		if( itemCount == 1 )
		{
			pos =  new Vector3( startPos_manyItem.transform.localPosition.x * -1, 0, 0 );
		}
		else if ( itemCount == 2 )
		{
			pos =  new Vector3( startPos_twoItem.transform.localPosition.x * -1, 0, 0 );
		}
		else
		{
			pos =   new Vector3( startPos_oneItem.transform.localPosition.x, 0, 0 );
		}
		
		return pos;
	}

	#endregion
}
