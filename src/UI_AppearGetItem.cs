/*
 * Reveals the reward items one at a time and then hands over to the ui_getItem list view. SetData
 * filters the rewards into listGetItemData. SequenceUpdate runs each frame: once visibleTime has
 * passed and the previous reveal has finished, it starts the next entry through StartAction, and
 * after the last entry it calls Deacitvate. isPlaying links the steps: SequenceUpdate sets it when
 * a reveal starts, and EndReverse schedules NextPlaySlot to clear it 0.7 seconds later. Both
 * tweens are on this same object, so ResetTween hides the whole object and PlayTween shows it
 * again, which fires OnEnable on every reveal.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_AppearGetItem : UI_Sequence {
    private UI_ItemObjectSlot item_slot;
    public GameObject fx_normal;
    public GameObject fx_rare;
    /// <summary>
    /// Minimum number of seconds between the starts of two reveals. SetSequenceTime fills it only
    /// when it is zero or negative.
    /// </summary>
    public float visibleTime;
    public float startVisibleTime;
    public UI_ResultGetItem ui_getItem; // 획득 아이템

    private int visibleCount;
    private CharacterStatus resultCharStat;
    private TweenPosition tweenPos;
	private TweenScale tweenScale;
	public GameObject destPos_oneItem;
	public GameObject destPos_twoItem;
	public GameObject destPos_manyItem;
    
    /// <summary>
    /// Index of the next entry in listGetItemData to reveal. It only ever grows.
    /// </summary>
    int visibleIndex;
    /// <summary>
    /// Captured once in Awake. PlayTween can then add one second for rare items without the extra
    /// second building up over several reveals.
    /// </summary>
    float tweenDelay_org;

	/// <summary>
	/// True from the start of a reveal until NextPlaySlot runs. While it is set, SequenceUpdate
	/// starts nothing.
	/// </summary>
	bool isPlaying = false;
	/// <summary>
	/// Set only for a rare item, between StartAction and PlayTween. PlayTween reads it to lengthen
	/// the tween delay and then clears it.
	/// </summary>
	bool isViewRare = false;

    #region - Data - 

    List<ResultItemData> listGetItemData = new List<ResultItemData>();

    #endregion

    private void Awake() {
        tweenPos = GetComponent<TweenPosition>();
        tweenScale = GetComponent<TweenScale>();
        // tweenPos is read here without a null check, so a TweenPosition must be on this object.
        tweenDelay_org = tweenPos.delay;

        // The big slot is instantiated once as a child with an identity local transform. It stays
        // hidden until InitAppearItem shows it, and every reveal reuses it.
        GameObject obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big",false,false) as GameObject;
        if (obj != null) {
            GameObject slot = Instantiate(obj) as GameObject;
            if (slot != null) {
                slot.transform.parent = this.transform;
                slot.transform.localPosition = Vector3.zero;
                slot.transform.localRotation = Quaternion.identity;
                slot.transform.localScale = Vector3.one;

                item_slot = slot.GetComponent<UI_ItemObjectSlot>();
                item_slot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Also runs each time PlayTween reactivates this object, so StartMoveItem is called once per
    /// reveal as well as on the first enable.
    /// </summary>
    void OnEnable()
    {
        if (ui_getItem != null) {
            ui_getItem.StartMoveItem();
        }
    }
    public override void Activate() {
        if(currentSequenceComplete) return;
        if (ui_getItem != null) {
            ui_getItem.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// The inspector's visibleTime wins whenever it is positive. For example, visibleTime 0.5 with
    /// orderTime 2 stays 0.5.
    /// </summary>
    public override void SetSequenceTime(float waitTime, float orderTime) {
        this.completedWait = waitTime;
        if (visibleTime <= 0 ) {
            visibleTime = orderTime;
        }
    }

    public override void SequenceUpdate() {
		if(isViewRare)
			return;
		
        currentTime += Time.deltaTime;
        // currentTime keeps counting while a reveal plays, so once isPlaying clears, the next
        // reveal starts on the following frame. Example: visibleTime 1 and EndReverse arriving 3
        // seconds after a start put the next start about 3.7 seconds later.
        if (currentTime > visibleTime ){
			if( isPlaying )
				return;
			
            if ( visibleIndex >= visibleCount ) {
                Deacitvate();
                return;
            }
			isPlaying = true;
			currentTime = 0;
			StartAction(visibleIndex);
			visibleIndex ++;
            
        }
    }

	/// <summary>
	/// Entries whose itemType is -1 are dropped. Kept entries are appended to listGetItemData, and
	/// visibleCount takes the list's full count. That count both ends the loop in SequenceUpdate
	/// and picks the anchor in ResetTween.
	/// </summary>
	public override void SetData(List<CommonClass.ItemInfo> lst_item_info_, List<CharacterStatus> character_status_, bool is_clear_) {
        //lst_info_ 보상인데, 재화 등을 구분/정제해야 한다.
        //구분해서 리스트에 저장
        if (lst_item_info_ != null) {
            for (int i = 0; i < lst_item_info_.Count; ++i) {
                ResultItemData item = new ResultItemData(lst_item_info_[i]);
                if (item.itemType != -1)
                    listGetItemData.Add(item);
            }
        }

        if (listGetItemData != null) {
            this.visibleCount = listGetItemData.Count;
        }

        if (ui_getItem != null) {
            ui_getItem.SetData(listGetItemData);
        }

    }

    public override void Skip() {
        base.Skip();

        if (ui_getItem != null) {
            ui_getItem.gameObject.SetActive(true);
            ui_getItem.Skip();
        }
    }

    public void InitAppearItem(CommonClass.ItemInfo item_info_) {
        if (item_slot != null) {
            item_slot.gameObject.SetActive(true);
            item_slot.SetSlotData(item_info_, ItemSlotSize.Big);
            item_slot.SetViewOnly(true);
            item_slot.SetCollider(true);
        }
    }

	//연출 트위능
	public void StartAction(int _index) {
		ResetTween();
		if( listGetItemData[_index].item_info == null )
			return;
		
		// itemType 1 is an item. Grade 5 or above gets both effects, the rare sound and a tween
		// delay one second longer. Lower grades get the normal effect and sound.
		if ( listGetItemData[_index].itemType == 1 ) {
	        InitAppearItem(listGetItemData[_index].item_info);

			//레어템이면
			if( listGetItemData[_index].item_info.grade >= 5) {
				fx_normal.SetActive(true);
				fx_rare.SetActive(true);
				isViewRare = true;
				
				PlayTween();
				
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_APPEAR_RARE_ITEM, false), 0);
			}else {
				fx_normal.SetActive(true);
				fx_rare.SetActive(false);
				isViewRare = false;
				
				PlayTween();
				
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_APPEAR_NORMAL_ITEM, false), 0);
			}
		}else {
			//재화
			InitAppearItem(listGetItemData[_index].item_info);
			
			// Any other kept type shows only the normal effect and leaves fx_rare unchanged.
			fx_normal.SetActive(true);
			
			PlayTween();
				
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.STAGECLEAR_APPEAR_NORMAL_ITEM, false), 0);
		}
        
    }

    public void ResetTween() {
        if (tweenPos != null) {
            // The anchor depends on the total count: 1 uses destPos_oneItem, 2 uses
            // destPos_twoItem, and 3 or more use destPos_manyItem. Moving there in world space and
            // then reading localPosition turns the anchor into the tween's local target.
            if( visibleCount == 1 )
				this.transform.position = destPos_oneItem.transform.position;
			else if( visibleCount == 2 )
				this.transform.position = destPos_twoItem.transform.position;
			else
				this.transform.position = destPos_manyItem.transform.position;
			
			tweenPos.to = this.transform.localPosition;
			
            this.transform.localPosition = tweenPos.from;
            tweenPos.ResetToBeginning();
            tweenPos.enabled = false;
            // tweenPos is on this object, so this line hides the whole reveal until PlayTween
            // shows it again.
            tweenPos.gameObject.SetActive(false);
        }
		if( tweenScale != null ) {
			tweenScale.gameObject.transform.localScale = tweenScale.from;
			tweenScale.ResetToBeginning();
			tweenScale.enabled = false;
			tweenScale.gameObject.SetActive(false);
		}
    }
	
	public void PlayTween () {
		if( tweenPos != null ) {
			tweenPos.gameObject.SetActive(true);
            tweenPos.enabled = true;
			
			if( isViewRare )
				tweenPos.delay = tweenDelay_org + 1.0f;
			else
				tweenPos.delay = tweenDelay_org;
			
			tweenPos.PlayForward();
		}
		
		if( tweenScale != null ) {
			tweenScale.gameObject.SetActive(true);
			tweenScale.enabled = true;
			
			if( isViewRare )
				tweenScale.delay = tweenDelay_org + 1.0f;
			else
				tweenScale.delay = tweenDelay_org;
			
			tweenScale.PlayForward();
		}
		
		if( isViewRare )
			isViewRare = false;
	}
	
    /// <summary>
    /// Ignored unless a reveal is running. It hides both effects, rewinds the tweens and activates
    /// ui_getItem.
    /// </summary>
    public void EndReverse()
    {
		if( isPlaying )
		{
			Invoke("NextPlaySlot", 0.7f);
			
			fx_normal.SetActive(false);
			fx_rare.SetActive(false);
			
	        ResetTween();
	
	        if (ui_getItem != null) {
	            ui_getItem.Activate();
	        }
		}
    }
	
	void NextPlaySlot () {
		isPlaying = false;
	}
}
