/*
 * Shows a dropped item's name and icons, then floats the item upward and fades it out. SetIndex
 * chooses a slot. SetItemData fills in the text, grade color and sprites, and places the object
 * either at a projected monster position or at that slot. ShowDropItem scales the object in and
 * schedules ActionStart after showTime seconds. When the alpha tween started in ActionStart
 * finishes, its OnFinished callback runs ActionEnd, which hides the sprites, clears isAction and
 * deactivates the object.
 */
using UnityEngine;
using static CommonClass;

public class UI_WorldMap_FieldDrop_Item : MonoBehaviour 
{
	///////////////////////////////////////////////////////////////////////////
	// 아이템 드랍시 뜨는 아이템 이름
	///////////////////////////////////////////////////////////////////////////
    private int itemID;

	UILabel lbl_ItemName;
    UISprite spt_itemBG;
    UISprite spt_itemIcon;
    EventDelegate finishiAnimation;
	
	/// <summary>
	/// There are six slots, so showIndex must be 0 to 5. ActionStart reads this array with
	/// showIndex even when the item is placed at a monster position.
	/// </summary>
	Vector3[] originalPosition = {
								new Vector3(50,-20,0),
								new Vector3(70,10,0),
								new Vector3(90,40,0),
								new Vector3(110,70,0),
								new Vector3(130,100,0),
      							new Vector3(150,130,0)};

	float showTime;
	int showIndex;

    Camera mainCam;
    public bool isAction { get; private set; }
	Transform myTrans;

	bool isMyPos;
	
	private void Awake()
    {
		lbl_ItemName = GetComponentInChildren<UILabel>();
		// Bound by method name and registered on the alpha tween below, so the fade started in
		// ActionStart ends the item when it finishes.
		finishiAnimation = new EventDelegate(this, "ActionEnd");

		Transform _trans = transform.Find("spt_ItemBG");
		spt_itemBG = _trans.GetComponent<UISprite>();

		_trans = transform.Find("spt_ItemIcon");
		spt_itemIcon = _trans.GetComponent<UISprite>();

        TweenAlpha temp_twAlpha = GetComponent<TweenAlpha>();
        temp_twAlpha.AddOnFinished(finishiAnimation);

		ActiveItemInfo (false);
		showTime = 3;

		myTrans = transform;
		isMyPos = false;
		gameObject.SetActive (false);
	}

    private void OnEnable()
    {
        mainCam = Camera.main;
    }

	public void SetItemData(WorldMap_DropItem _item, float _showTime)
    {
        isAction = true;
        itemID = _item.itemID;
        ProductType itemType = (ProductType)_item.itemType;
        // The grade is shifted down by one before its color is looked up.
        int itemGrade = GameItem.instance.GetItemGrade(itemType, itemID) - 1;
        Color gardeColor = GameItem.instance.GetItemGradeColor(itemGrade);

        string colorText = GameItem.instance.GetItemIconPath(itemType, _item.itemID, CommonClass.ItemInfo.IconProperty.GradeName, CommonClass.ItemInfo.IconSize.Small);
        string itemNameText = GameItem.instance.GetItemIconPath(itemType, _item.itemID, CommonClass.ItemInfo.IconProperty.ItemName, CommonClass.ItemInfo.IconSize.Small);

        string itemName = "[[##]" + colorText + "]" + itemNameText;
        // Material items use only the name, without the grade markup.
        if (itemType == ProductType.MaterialItem) itemName = "[##]" + itemNameText;
        lbl_ItemName.text = itemName;		
		lbl_ItemName.color = gardeColor;

		showTime = _showTime;
		
		if(!_item.isMyPosition)
		{
			if(mainCam != null)
            {
                // Converts the monster's world position to screen space with the main camera, then
                // into the UI camera's world space. If no main camera was found on enable, the
                // object keeps its previous position.
                transform.position = UI_Camera.GetCurrentCamera(myTrans).ScreenToWorldPoint(mainCam.WorldToScreenPoint(_item.monsterPosition));
            }
		}
		else
        {
			// This reads showIndex, so SetIndex must be called before this method.
			transform.localPosition = originalPosition[showIndex];
		}

        CommonMethod.SetSprite(spt_itemBG, GameItem.instance.GetIconBGSpritePath(_item.itemType, _item.itemID));
        CommonMethod.SetSprite(spt_itemIcon, GameItem.instance.GetIconSpritePath(_item.itemType, _item.itemID));

        isMyPos = _item.isMyPosition;
	}

	public void SetIndex(int _index)
    {
		showIndex = _index;
	}
	
	public void ShowDropItem()
    {
		gameObject.SetActive (true);

		ActiveItemInfo (true);

		TweenScale tween_Alpha = GetComponent<TweenScale>();
		if(tween_Alpha != null)
        {
			tween_Alpha.duration = 0.1f;
			tween_Alpha.from = new Vector3(0,0,0);
			tween_Alpha.to	= new Vector3(1,1,1);
			
			tween_Alpha.ResetToBeginning();
			tween_Alpha.PlayForward();
		}

        if (IsInvoking("ActionStart")) CancelInvoke("ActionStart");
        // Any pending ActionStart is cancelled first, so showing the item again restarts the full
        // showTime wait. That wait is three seconds unless SetItemData set another value.
        Invoke("ActionStart", showTime );
	}

	void ActiveItemInfo(bool _isActive)
    {
		UISprite[] localSprites = GetComponentsInChildren<UISprite>();
		float setAlpha = _isActive ? 1.0f : 0.0f; 

		for (int i = 0; i < localSprites.Length; i++) {
			localSprites[i].alpha = setAlpha;
		}
	}

	public void DeactiveItemInfo()
    {
        // Cancels the pending float and ends the item at once, without the fade.
        if (IsInvoking("ActionStart")) CancelInvoke("ActionStart");
        ActionEnd();
	}

	///////////////////////////////////////////////////////////////////////////
	// 아이템 등급별 텍스트 가져오기
	///////////////////////////////////////////////////////////////////////////
	public string GetItemGradeText(int _grade)
    {
		return CommonMethod.GetLocalText("IDS_Item_Grade_" + _grade);
	}

	///////////////////////////////////////////////////////////////////////////
	// 아이템 애니메이션
	///////////////////////////////////////////////////////////////////////////
	public void ActionStart ()
    {
		TweenPosition tween_Position = GetComponent<TweenPosition>();
		tween_Position.duration = 0.5f;

		Vector3 originPos = originalPosition[showIndex];
		Vector3 dropItemPos = new Vector3( originalPosition[showIndex].x, originalPosition[showIndex].y + 150.0f, originalPosition[showIndex].z);
		
		if(!isMyPos)
		{
			// Items at a monster position rise from their current position, offset by their index.
			// Index 2, for example, adds (40, 60, 0) before the 150-unit lift.
			Vector3 dropItemPosition = (myTrans.localPosition) + new Vector3(20, 30, 0) * showIndex;
			originPos = dropItemPosition;
			dropItemPos = dropItemPosition;
			dropItemPos.y += 150;
		}
		
		tween_Position.from = originPos;
		tween_Position.to	= dropItemPos;
		
		tween_Position.ResetToBeginning();
		tween_Position.PlayForward();

		TweenAlpha tween_Alpha = GetComponent<TweenAlpha>();
		tween_Alpha.duration = 0.5f;
		tween_Alpha.from = 1.0f;
		tween_Alpha.to	= 0.0f;

		tween_Alpha.ResetToBeginning();
		tween_Alpha.PlayForward ();
	}

	public void ActionEnd ()
    {
		ActiveItemInfo (false);
        isAction = false;
        gameObject.SetActive(false);
	}
}
