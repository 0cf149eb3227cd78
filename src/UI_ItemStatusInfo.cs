/*
 * Shows one item's stats, attribute and experience gauge, and previews how they change when
 * material items are fed to it. Awake resolves the child widgets by path once, or
 * InitItemStatusInfo does it if Awake has not run. InitItemStatusInfo then fills the labels from
 * table data and sets the gauge. SetPopupMaterialItem runs SetExp to work out the levels gained
 * and the final gauge fraction, stores them in LevelUpCount and LastExpValue, and DirectionCheck
 * animates the gauge toward that result with coroutines that track progress in LevelupCheck.
 * SetAddValue and the Set*AddValue methods show value differences beside the main stat and the
 * three sub stats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_ItemStatusInfo : MonoBehaviour
{
	/// <summary>
	/// Sub stat rows in ItemOption_1..3 order; index i shows the item's Abilitys[i] and pairs with
	/// listSubCompareValue[i].
	/// </summary>
	private List<GameObject> listSubStat = new List<GameObject>();
	private List<UI_CompareValue> listSubCompareValue = new List<UI_CompareValue>();
	public GameObject item_parent;

	private UI_ItemObjectSlot itemSlot;

	private UILabel lb_MainStat;
	private UILabel lb_MainStatNum;

	private GameObject notSubStat;

	private UI_CompareValue compareValue_Main;

	private UILabel lb_AttributeName;
	private UILabel lb_AttributePoint;

	private UIProgressBar BaseGauge;
	private UIProgressBar PlusGauge;
	private UILabel ItemExpGaugeLb;

	/// <summary>
	/// Levels gained and final gauge fraction from the latest SetExp; these are the targets that
	/// DirectionCheck and ItemExpAniStart animate toward.
	/// </summary>
	private int LevelUpCount = 0;
	private float LastExpValue = 0f;
	public bool AniCheck = false;
	/// <summary>
	/// Level count and fraction last handed to an animation; DirectionCheck compares the new
	/// targets with curLastExpValue to pick a direction.
	/// </summary>
	private int curLevelUpCount = 0;
	private float curLastExpValue = 0f;
	/// <summary>
	/// Number of level boundaries the gauge has already crossed on screen. PlusAni raises it,
	/// MinusAni lowers it and InitItemGaugeBar resets it to 0.
	/// </summary>
	private int LevelupCheck = 0;

	private int maxExp = 0;
	private int curExp = 0;
	private int increaseExp = 0;

	/// <summary>
	/// Makes InitObjectLink run once, whichever of Awake or InitItemStatusInfo reaches it first.
	/// </summary>
	private bool isInit = false;
	public bool IsMaxLv = false;

	// Use this for initialization
	void Awake () 
	{
		if(isInit == false)
			InitObjectLink();
	}

	/// <summary>
	/// Resolves each widget by its child path. A missing child leaves its field null, and later
	/// code skips that widget only where it checks for null. The lists are cleared first so a
	/// second call does not append duplicates.
	/// </summary>
	void InitObjectLink()
	{
		if(item_parent == null)
		{
			Transform item_parent_trans = transform.Find("Group_ItemInfo/Frame/StatusGroup/Item_Parent");
			if(item_parent_trans != null)
				item_parent = item_parent_trans.gameObject;
		}
		// Creates the small item slot only once, under item_parent, and resets its local transform
		// so it sits at the parent's origin with no rotation or scaling.
		if(item_parent != null && itemSlot == null)
		{
			itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			itemSlot.gameObject.SetActive(true);
			if(item_parent != null)
				itemSlot.gameObject.transform.parent = item_parent.transform;
			
			itemSlot.gameObject.transform.localPosition = Vector3.zero;
			itemSlot.gameObject.transform.localRotation = Quaternion.identity;
			itemSlot.gameObject.transform.localScale = Vector3.one;
		}

		Transform trans = null;
		trans = this.transform.Find ("LB_Status");
		if (trans != null) {
			lb_MainStat = trans.GetComponent<UILabel> ();
			trans = null;
		}

		trans = this.transform.Find ("LB_StatusNum");
		if (trans != null) {
			lb_MainStatNum = trans.GetComponent<UILabel> ();
			trans = null;
		}

		if (listSubStat != null)
			listSubStat.Clear ();
		else
			listSubStat = new List<GameObject> ();

		// Option rows are added in 1..3 order so that list index matches ability index; a missing
		// row shifts the later rows down by one.
		trans = this.transform.Find("ItemOption_1");
		if(trans != null)
		{
			listSubStat.Add (trans.gameObject);
			trans = null;
		}

		trans = this.transform.Find("ItemOption_2");
		if(trans != null)
		{
			listSubStat.Add (trans.gameObject);
			trans = null;
		}

		trans = this.transform.Find("ItemOption_3");
		if(trans != null)
		{
			listSubStat.Add (trans.gameObject);
			trans = null;
		}

		trans = this.transform.Find ("NoneSubNumGroup");
		if (trans != null) {
			notSubStat = trans.gameObject;
			trans = null;
		}

		trans = this.transform.Find("AddValue_Main");
		if (trans != null) {
			compareValue_Main = trans.GetComponent<UI_CompareValue>();
			trans = null;
		}

		if (listSubCompareValue != null)
			listSubCompareValue.Clear ();
		else
			listSubCompareValue = new List<UI_CompareValue> ();

		trans = this.transform.Find("AddValue_Option_1");
		if(trans != null)
		{
			listSubCompareValue.Add (trans.GetComponent<UI_CompareValue>());
			trans = null;
		}

		trans = this.transform.Find("AddValue_Option_2");
		if(trans != null)
		{
			listSubCompareValue.Add (trans.GetComponent<UI_CompareValue>());
			trans = null;
		}

		trans = this.transform.Find("AddValue_Option_3");
		if(trans != null)
		{
			listSubCompareValue.Add (trans.GetComponent<UI_CompareValue>());
			trans = null;
		}

		trans = this.transform.Find ("Attribute/AttributeName");
		if (trans != null) {
			lb_AttributeName = trans.GetComponent<UILabel> ();
			trans = null;
		}

		trans = this.transform.Find ("Attribute/AttributePoint");
		if (trans != null) {
			lb_AttributePoint = trans.GetComponent<UILabel> ();
			trans = null;
		}

		trans = this.transform.Find ("Gaugebar/Gauge0");
		if (trans != null) {
			BaseGauge = trans.GetComponent<UIProgressBar> ();
			trans = null;
		}

		trans = this.transform.Find ("Gaugebar/Gauge1");
		if (trans != null) {
			PlusGauge = trans.GetComponent<UIProgressBar> ();
			trans = null;
		}

		trans = this.transform.Find ("Gaugebar/LabelValue");
		if (trans != null) {
			ItemExpGaugeLb = trans.GetComponent<UILabel> ();
			trans = null;
		}

		isInit = true;
	}

	/// <summary>
	/// Links widgets first if Awake has not, then fills the slot, the stats and, when a base gauge
	/// exists, the experience bar.
	/// </summary>
	public void InitItemStatusInfo(CommonClass.ItemInfo item)
	{
		if(isInit == false)
			InitObjectLink ();

		TableDataBaseItem baseItemData = TableManager.instance.tableBaseItemInfo.GetData(item.table_id);

		if(itemSlot)
		{
			itemSlot.SetSlotData(item, ItemSlotSize.Small);
			itemSlot.SetViewOnly (true);
		}

		SetStatus (item.equip_item);

		if (BaseGauge != null)
			InitItemGaugeBar (item.equip_item);

		// IsMaxLv comes from ItemInfo.level against the table's maxlv; SetExp later overwrites it
		// with the projected level.
		if (item.level >= baseItemData.maxlv)
			IsMaxLv = true;
		else
			IsMaxLv = false;
	}

	private void SetStatus(BaseEquipItem item)
	{
		TableDataBaseItem baseItemData = TableManager.instance.tableBaseItemInfo.GetData(item.ItemID);

		// A negative option_main_type means no main stat, and the main labels keep whatever text
		// they had.
		if (baseItemData.option_main_type >= 0) {
			TableDataStatusID mainSttatInfo = TableManager.instance.tableDataStatusID.GetData (baseItemData.option_main_type);

			if (lb_MainStat != null) {
				lb_MainStat.text = CommonMethod.GetLocalText (mainSttatInfo.name_kor);
			}

			if (lb_MainStatNum != null) {
				lb_MainStatNum.text = GameItem.instance.GetItemOptionText (baseItemData.option_main_type, item.MainAbility.Value, false);
			}
		}

		// A null ability list is replaced with an empty one on the item itself, so the count
		// checks below, and later readers of the item, see a list.
		if (item.Abilitys == null)
			item.Abilitys = new List<StatV> ();

		for(int i=0; i<listSubStat.Count; i++)
		{
			// Rows beyond the item's ability count, or holding an ability id of 0 or less, are
			// hidden.
			if (i < item.Abilitys.Count) {
				if (item.Abilitys [i].ID > 0) {
					listSubStat [i].SetActive (true);
					SetSubStat (i, item.Abilitys [i]);
				} else {
					listSubStat [i].SetActive (false);
				}
			} else {
				listSubStat [i].SetActive (false);
			}
		}

		AttributeSetting (item.Attribute);

		if(notSubStat != null)
		{
			// The "no sub stat" marker depends only on the list being empty. A list whose entries
			// all have id 0 hides every row and also hides the marker.
			if(item.Abilitys.Count <= 0)
				notSubStat.SetActive(true);
			else
				notSubStat.SetActive(false);
		}
	}

	/// <summary>
	/// Expects the row to have an LB_Option child with a UILabel; AssumeNaturalSize resizes the
	/// label to fit its new text.
	/// </summary>
	private void SetSubStat(int index, StatV info)
	{
		Transform optionTransform = listSubStat [index].transform.Find ("LB_Option");
		optionTransform.GetComponent<UILabel> ().text = GameItem.instance.GetItemOptionText (info.ID, info.Value, true);
		optionTransform.GetComponent<UILabel> ().AssumeNaturalSize ();
	}

	/// <summary>
	/// Order matters: SetExp must set LevelUpCount, LastExpValue and IsMaxLv before DirectionCheck
	/// reads them.
	/// </summary>
	public void SetPopupMaterialItem(CommonClass.ItemInfo item, List<CommonClass.ItemInfo> materials)
	{
		SetExp (item, materials);
		DirectionCheck ();
	}

	/// <summary>
	/// Linear growth: base plus the per-level increase times level. For example, base 100, step 5
	/// and level 3 give 115.
	/// </summary>
	public static float GetMainOptionValue(int baseValue, int lvUpValue, int itemLv, int grade)
	{
		float value = baseValue + (lvUpValue * itemLv);

		return value;
	}

	/// <summary>
	/// Same formula with a fractional step. For example, base 10, step 1.5 and level 4 give 16.
	/// </summary>
	public static float GetSubOptionValue(int baseValue, float lvUpValue, int itemLv, int grade)
	{
		float value = baseValue + (lvUpValue * itemLv);

		return value;
	}

	/// <summary>
	/// Compares UI_CharManagement's SelectedItem with its SelectEquipItem. The main value is always
	/// compared. Each sub ability of the selected item is compared with the ability of the same id
	/// on the other item, or with 0 when that item has none. Values are cast to int first.
	/// </summary>
	public void SetAddValue(bool isShow)
	{
		if (isShow) {
			compareValue_Main.gameObject.SetActive (true);

			BaseEquipItem select_item = UI_CharManagement.instance.SelectedItem.equip_item;
			BaseEquipItem compare_item = UI_CharManagement.instance.SelectEquipItem.equip_item;

			int lhs = (int)select_item.MainAbility.Value;
			int rhs = (int)compare_item.MainAbility.Value;

			TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData (compare_item.MainAbility.ID);

			// Without status data for the main ability, the main widget stays active with its old
			// values and the sub widgets are left as they were.
			if (statusData == null)
				return;

			compareValue_Main.InitCompareValue (lhs, rhs, compare_item.MainAbility.ID);

			// All sub widgets are hidden first, so only abilities reached below end up shown.
			for (int i = 0; i < listSubCompareValue.Count; i++) {
				listSubCompareValue [i].gameObject.SetActive (false);
			}

			bool isSame = false;

			// Index i of the selected item's abilities drives listSubCompareValue[i], so the
			// selected item needs no more abilities than there are compare widgets.
			for (int i = 0; i < select_item.Abilitys.Count; i++) {
				isSame = false;

				if (select_item.Abilitys [i].ID <= 0)
					continue;

				for (int j = 0; j < compare_item.Abilitys.Count; j++) {
					if (compare_item.Abilitys [j].ID <= 0)
						continue;

					if (select_item.Abilitys [i].ID == compare_item.Abilitys [j].ID) {
						listSubCompareValue [i].gameObject.SetActive (true);

						TableDataStatusID subStatusData = TableManager.instance.tableDataStatusID.GetData (compare_item.Abilitys [j].ID);

						// Missing status data ends the search with isSame still false, so the
						// unmatched branch below runs for the same id.
						if (subStatusData == null)
							break;

						listSubCompareValue [i].InitCompareValue ((int)select_item.Abilitys [i].Value, (int)compare_item.Abilitys [j].Value, compare_item.Abilitys [j].ID);

						isSame = true;

						break;
					}
				}

				if (!isSame) {
					listSubCompareValue [i].gameObject.SetActive (true);

					TableDataStatusID subStatusData = TableManager.instance.tableDataStatusID.GetData (select_item.Abilitys [i].ID);

					// This break leaves the outer loop, so none of the remaining abilities are
					// compared.
					if (subStatusData == null)
						break;

					listSubCompareValue [i].InitCompareValue ((int)select_item.Abilitys [i].Value, 0, select_item.Abilitys [i].ID);
				}
			}
		} else {
			compareValue_Main.gameObject.SetActive (false);

			for (int i = 0; i < listSubCompareValue.Count; i++) {
				listSubCompareValue [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows or hides the main compare widget. When it is shown and the id has status data, the
	/// compare value is passed first, the original value second and the status type last.
	/// </summary>
	public void SetMainAddValue(bool _isShow, int _ability_id, float _org_value, float _compare_value)
	{
		compareValue_Main.gameObject.SetActive (_isShow);

		if (_isShow == false) {
			return;
		}

		TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData (_ability_id);

		if (statusData == null)
			return;

		compareValue_Main.InitCompareValue (_compare_value, _org_value, statusData.type);
	}

	/// <summary>
	/// Same as SetMainAddValue for the sub row at _index, which must lie within the compare list.
	/// The ability id itself is the last argument.
	/// </summary>
	public void SetSubAddValue(bool _isShow, int _index, int _ability_id, float _org_value, float _compare_value)
	{
		listSubCompareValue [_index].gameObject.SetActive (_isShow);

		if (_isShow == false ) {
			return;
		}

		TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData (_ability_id);

		if (statusData == null)
			return;

		listSubCompareValue [_index].InitCompareValue (_compare_value, _org_value, _ability_id);
	}

	/// <summary>
	/// The whole attribute group is the name label's parent, hidden for a null attribute or id 0.
	/// An id with no status data is logged and leaves the group shown with its old text.
	/// </summary>
	private void AttributeSetting(StatV info)
	{
		if (lb_AttributeName == null)
			return;

		if (info == null) {
			lb_AttributeName.transform.parent.gameObject.SetActive (false);
		} else {
			if(info.ID.Equals(0))
			{
				lb_AttributeName.transform.parent.gameObject.SetActive (false);
			}else{
				lb_AttributeName.transform.parent.gameObject.SetActive (true);

				TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData (info.ID);

				if (statusData == null) {
					LogMgr.Log (LogEnum.Default, "UI_ItemStatusInfo - AttributeSetting - TableDataStatusID is null {0}", info.ID);
					return;
				}

				lb_AttributeName.text = CommonMethod.GetLocalText(statusData.name_kor);
				SetAttributeNameColor(lb_AttributeName, info.ID);

				// The value gets a plus prefix, so 12 shows as "+12".
				lb_AttributePoint.text = string.Format ("+{0}", info.Value);
			}
		}		
	}

	/// <summary>
	/// Ids listed in pairs share one color. Any id not matched by the first three pairs, including
	/// 3204, 3214, 3205 and 3215, gets the default color.
	/// </summary>
	private void SetAttributeNameColor(UILabel _uiLabel, int id)
	{
		switch (id) {
		case 3201:
		case 3211:
			_uiLabel.color = new Color (1f, 0.36862746f, 0.36862746f);
			break;
		case 3202:
		case 3212:
			_uiLabel.color = new Color (0.47843137f, 0.85882354f, 1f);
			break;
		case 3203:
		case 3213:
			_uiLabel.color = new Color (1f, 0.8862745f, 0.5803922f);
			break;
		case 3204:
		case 3214:
		case 3205:
		case 3215:
		default:
			_uiLabel.color = new Color (0.8117647f, 0.7647059f, 0.9019608f);
			break;
		}
	}

	private void InitItemGaugeBar(BaseEquipItem item)
	{
		// Stops any running gauge coroutine so that none overwrites the values set here.
		StopAllCoroutines ();

		int item_exp = 0;
		int item_needExp = 0;

		TableDataBaseItem baseItemdata = TableManager.instance.tableBaseItemInfo.GetData(item.ItemID);
		// Level exp rows are keyed by the item's exp_id plus its level, so each level has its own
		// needExp row.
		TableDataLevelUpExpItem data = TableManager.instance.tableDataLevelUpExpItem.GetData (baseItemdata.exp_id + item.ItemLevel);

		item_exp = item.ItemExp;
		item_needExp = data.needExp;

		// At max level the exp is treated as full, so the bar reads 1.
		if (item.ItemLevel >= baseItemdata.maxlv) {
			item_exp = data.needExp;
		}

		if(BaseGauge != null)
		{
			BaseGauge.value = (float)item_exp / (float)item_needExp;

			if(item_exp <= 0)
				BaseGauge.gameObject.SetActive(false);
			else
				BaseGauge.gameObject.SetActive(true);
		}

		if(PlusGauge != null)
		{
			PlusGauge.value = 0f;

			if(item_exp <= 0)
				PlusGauge.gameObject.SetActive(false);
			else
				PlusGauge.gameObject.SetActive(true);
		}

		if(ItemExpGaugeLb != null)
		{
			if(item.ItemLevel >= baseItemdata.maxlv)
			{
				ItemExpGaugeLb.text = "MAX";
			}else{
				// Example: level 4 with 30 of 120 exp shows LV4 and 25 %; the percent is truncated
				// toward zero.
				ItemExpGaugeLb.text = string.Format("LV{0}        {1} %", item.ItemLevel, (int)(((float)item_exp / (float)item_needExp) * 100) );
			}
		}

		// Baseline for DirectionCheck: no levels crossed yet and the gauge at its current
		// fraction. This uses BaseGauge, which InitItemStatusInfo checks before calling.
		curLevelUpCount = 0;
		curLastExpValue = BaseGauge.value;
		LevelupCheck = 0;
	}

	/// <summary>
	/// Shows the base bar and restarts the fill from the stored SetExp results; AniCheck stays true
	/// until GaugeAni finishes.
	/// </summary>
	public void ItemExpAniStart()
	{
		AniCheck = true;
		BaseGauge.gameObject.SetActive (true);
		StopAllCoroutines();
		StartCoroutine(GaugeAni(LastExpValue, LevelUpCount));
	}

	/// <summary>
	/// Runs levelupCount + 1 passes. Each pass before the last fills the bar to 1, the first from
	/// the current value and later ones from 0. The last pass fills from 0 to lastValue. PlusGauge
	/// jumps to each pass's target while BaseGauge climbs one step per frame.
	/// </summary>
	IEnumerator GaugeAni(float lastValue, int levelupCount)
	{
		float vol = 0f;
		float target = 0f;

		for (int j = 0; j < levelupCount + 1; ++j )
		{			
			if (levelupCount.Equals (0)) {
				vol = BaseGauge.value;
				PlusGauge.value = lastValue;
				target = lastValue;
			} else {
				if (j < levelupCount) {

					if (j.Equals (0)) {
						vol = BaseGauge.value;
					} else {
						vol = 0f;	
					}
						
					PlusGauge.value = 1f;
					target = 1f;			
				} else {
					PlusGauge.value = lastValue;
					vol = 0f;
					target = lastValue;
				}
			}
			while (vol <= target) {
								// The step grows with the level count. For example, 2 levels give
								// 0.3 per frame, so each of the three passes from 0 takes four
								// frames.
								vol += 0.1f * (levelupCount + 1);
								BaseGauge.value = vol;

								yield return true;
						}
				   
			}
		// Clears the stored targets, so a second start without a new SetExp has nothing to add.
		LevelUpCount = 0;
		LastExpValue = 0f;
		AniCheck = false;
		yield return true;
	}

	/// <summary>
	/// Animates forward when the new result is more levels ahead than the gauge has crossed, or at
	/// the same level with an equal or higher fraction; otherwise it animates backward. For
	/// example, LevelupCheck 1 and LevelUpCount 3 run PlusAni over 2 levels, and LevelupCheck 2 and
	/// LevelUpCount 0 run MinusAni over 2.
	/// </summary>
	private void DirectionCheck()
	{
		bool Plus = false;
	
		if(LevelupCheck > LevelUpCount){
			Plus = false;	
		}else if(LevelupCheck == LevelUpCount){		
			if(curLastExpValue > LastExpValue){
				Plus = false;	
			}else{
				Plus = true;	
			}		
		}else{			
			Plus = true;
		}
		// When the result reaches max level, LevelUpCount is lowered by one before it is stored
		// and used for the level difference.
		if(IsMaxLv)
        {
			LevelUpCount--;
		}
		// The new targets become the reference for the next comparison.
		curLastExpValue = LastExpValue;
		curLevelUpCount = LevelUpCount;

		if(Plus) {
			StopAllCoroutines();
			StartCoroutine(PlusAni(curLastExpValue, curLevelUpCount - LevelupCheck));
		}
		else {
			StopAllCoroutines();
			StartCoroutine(MinusAni(curLastExpValue, LevelupCheck - curLevelUpCount));
		}
	}

	/// <summary>
	/// Pass 0 starts from the current bar value. Each later pass restarts at 0 and adds one to
	/// LevelupCheck, so a finished run raises LevelupCheck by exactly levelupCount. Every pass but
	/// the last ends at 1, and the last ends at lastValue.
	/// </summary>
	IEnumerator PlusAni(float lastValue, int levelupCount)
	{
		float vol = 0f;
		float target = 0f;

		for (int j = 0; j < levelupCount + 1; ++j) {
			if (levelupCount.Equals (0)) {
				vol = BaseGauge.value;
				target = lastValue;
			} else {
				if (j < levelupCount) {
					if (j.Equals (0)) {
						vol = BaseGauge.value;
					} else {
						vol = 0f;
						LevelupCheck += 1;
					}
					target = 1f;
				} else {
					vol = 0f;
					target = lastValue;
					LevelupCheck += 1;
				}
			}
			bool check = true;
			while (check) {
				                // The step scales with the level count and is clamped to the
				                // target. For example, 1 level gives 0.1 per frame.
				                vol += 0.05f * (levelupCount + 1);
				                if (vol >= target) {
					                    vol = target;
					                    check = false;                   
				                }
				                BaseGauge.value = vol;

				                if (vol <= 0)
					                    BaseGauge.gameObject.SetActive (false);
				                else
					                    BaseGauge.gameObject.SetActive (true);
			
				                yield return true;
				            }
						}

		// Unlike GaugeAni, this keeps the stored targets for the next DirectionCheck.
		AniCheck = false;
		yield return true;
	}

	/// <summary>
	/// Mirror of PlusAni. Later passes restart at 1, drain to 0 and each subtract one from
	/// LevelupCheck; the last pass drains from 1 to lastValue.
	/// </summary>
	IEnumerator MinusAni(float lastValue, int levelupCount)
	{
		float vol = 0f;
		float target = 0f;

		for (int j = 0; j < levelupCount + 1; ++ j) {
			if (levelupCount.Equals (0)) {
				vol = BaseGauge.value;
				target = lastValue;
			} else {
				if (j < levelupCount) {
					if (j.Equals (0)) {
						vol = BaseGauge.value;
					} else {
						vol = 1f;
						LevelupCheck -= 1;
					}
					target = 0f;
				} else {
					vol = 1f;
					target = lastValue;
					LevelupCheck -= 1;
				}
			}
			bool Check = true;
			while (Check) {
				vol -= 0.05f * (levelupCount + 1);
				if (vol <= target) {
					vol = target;
					Check = false;
				}
				BaseGauge.value = vol;
				if (vol <= 0)
					BaseGauge.gameObject.SetActive (false);
				else
					BaseGauge.gameObject.SetActive (true);

				yield return true;
			}
		}
		AniCheck = false;
		yield return true;
	}

	/// <summary>
	/// Sums the giveExp of all materials and spends the total on level costs to count the levels
	/// gained. It then sets LastExpValue, IsMaxLv, the gauge label, the slot level and the
	/// projected stats.
	/// </summary>
	private void SetExp(CommonClass.ItemInfo item, List<CommonClass.ItemInfo> materials)
	{
		if (item == null)
			return;
		
		int item_exp = 0;
		int item_needExp = 0;
		int giveExps = 0;

		TableDataBaseItem baseItemdata = TableManager.instance.tableBaseItemInfo.GetData(item.table_id);
		TableDataLevelUpExpItem data = TableManager.instance.tableDataLevelUpExpItem.GetData (baseItemdata.exp_id + item.level);

		item_exp = item.item_exp;
		item_needExp = data.needExp;

		// Needs a non-null list; each material's giveExp row comes from its own exp_id plus its
		// level.
		for (int i=0; i<materials.Count; ++i) {
			TableDataBaseItem materialbaseItemdata = TableManager.instance.tableBaseItemInfo.GetData (materials [i].table_id);
			TableDataLevelUpExpItem materialdata = TableManager.instance.tableDataLevelUpExpItem.GetData (materialbaseItemdata.exp_id + materials[i].level);
			giveExps += materialdata.giveExp;
		}

		int charExp = item_exp + giveExps;

		int curLevelCount = 0;
		int curExp = 0;

		if (charExp > 0) {
			// Each level from the current one up to maxlv - 1 is tested, and one that cannot be
			// paid does not stop the loop. Example: level 1, 50 own exp and 200 from materials,
			// with costs 100 and 150: 250 pays both, leaving 0 and a count of 2.
			for (int i = item.level; i <= baseItemdata.maxlv; i++) {
				TableDataLevelUpExpItem addlevel = TableManager.instance.tableDataLevelUpExpItem.GetData (baseItemdata.exp_id + i);

				if (i == baseItemdata.maxlv) {
					break;
				}

				if (charExp >= addlevel.needExp) {
					charExp -= addlevel.needExp;
					curLevelCount += 1;
				}
			}
		} else {
			curLevelCount = 0;
		}
					
		LevelUpCount = curLevelCount;

		// After a level-up the leftover charExp drives the fraction; the item's own exp is used
		// only when nothing was gained.
		if (curLevelCount > 0) {		
			curExp = 0;
		} else {		
			curExp = item_exp;	
		}

		if (item.level + curLevelCount >= baseItemdata.maxlv) {
			IsMaxLv = true;
		} else {
			IsMaxLv = false;
		}

		// Cost row of the projected level, used as the divisor for the gauge fraction.
		TableDataLevelUpExpItem nowlevel = TableManager.instance.tableDataLevelUpExpItem.GetData (baseItemdata.exp_id + item.level + curLevelCount);

		if (IsMaxLv) {
			if (ItemExpGaugeLb != null) {
				ItemExpGaugeLb.text = "MAX";
			}
			// At max level the target is a full bar.
			LastExpValue = 1f;
		} else {
			// Without materials, no leftover exp is shown after a level-up.
			if (materials.Count <= 0)
				charExp = 0;

			if (curLevelCount > 0) {
				LastExpValue = (float)charExp / (float)nowlevel.needExp;

				if (ItemExpGaugeLb != null) {
					ItemExpGaugeLb.text = string.Format ("LV{0}        {1} %", item.level + curLevelCount, (int)(LastExpValue * 100));
				}
			} else {
				// Example: 30 own exp plus 40 from materials against a cost of 100 gives 0.7 and
				// 70 %.
				LastExpValue = (float)(curExp + giveExps) / (float)nowlevel.needExp;

				if(ItemExpGaugeLb != null)
				{
					ItemExpGaugeLb.text = string.Format ("LV{0}        {1} %", item.level + curLevelCount, (int)(LastExpValue * 100));
				}
			}
		}

		// The level shown on the slot is capped at maxlv.
		int item_level = item.level + curLevelCount;

		if (item_level >= baseItemdata.maxlv)
			item_level = baseItemdata.maxlv;

		itemSlot.SetLevelText (item_level, true);


		// 업데이트 되는 값 설정 UI
		TableDataItemLevelUpInfo levelUpInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(item.table_id);
        float baseMainStat = 0f; //인챈트에 의한 스탯 상승치

		int nEnchantIndex = GameItem.instance.GetItemEnchantIndex(item.table_id);
		int nCurrentEnchantLevel = item.equip_item.enchant_level;
		float fEnchantValue = GameItem.instance.GetItemEnchantCorrentValue(item.equip_item.enchant_level);

		// The enchant bonus is added on top of the level-based stat: weapons use the row's
		// atkDmg_min, other kinds use option_main_value, and no row means no bonus.
		TableDataEnchantItem enchantData = TableDataEnchantItemBuilder.GetData(nEnchantIndex, nCurrentEnchantLevel);
		if(enchantData != null)
		{
			if(item.item_kind == ItemKind.WEAPON)
			{
				baseMainStat += enchantData.atkDmg_min;
			}
			else
			{
				baseMainStat += enchantData.option_main_value;
			}
				
		}

		float mainStat = 0f;

		// Category 1 uses the atkDmg_min columns and every other category uses option_main_value.
		// mainStat is at the current level; orgMainStat below is at the projected level.
		if (baseItemdata.item_category == 1) {
			mainStat = GetMainOptionValue (baseItemdata.atkDmg_min, levelUpInfo.atkDmg_min, item.level, baseItemdata.grade);
		} else if (baseItemdata.item_category == 2) {
			mainStat = GetMainOptionValue (baseItemdata.option_main_value, levelUpInfo.option_main_value, item.level, baseItemdata.grade);
		} else {
			mainStat = GetMainOptionValue (baseItemdata.option_main_value, levelUpInfo.option_main_value, item.level, baseItemdata.grade);
		}

        float orgMainStat = 0f;

        if (baseItemdata.item_category == 1)
        {
            orgMainStat = GetMainOptionValue(baseItemdata.atkDmg_min, levelUpInfo.atkDmg_min, item_level, baseItemdata.grade);
        }
        else if (baseItemdata.item_category == 2)
        {
            orgMainStat = GetMainOptionValue(baseItemdata.option_main_value, levelUpInfo.option_main_value, item_level, baseItemdata.grade);
        }
        else
        {
            orgMainStat = GetMainOptionValue(baseItemdata.option_main_value, levelUpInfo.option_main_value, item_level, baseItemdata.grade);
        }

        // The comparison is shown only when at least one level is gained.
        if (curLevelCount > 0) {
			SetMainAddValue (true, item.equip_item.MainAbility.ID, mainStat, orgMainStat);
		} else {
			SetMainAddValue (false, 0, 0f, 0f);
		}

        // Example: base 100 and step 5, taken from level 2 to level 4, give 120; with an enchant
        // bonus of 15 the label shows 135.
        float totalStat = orgMainStat + baseMainStat;

		TableDataStatusID mainSttatInfo = TableManager.instance.tableDataStatusID.GetData (baseItemdata.option_main_type);
		if (mainSttatInfo != null) {
            lb_MainStatNum.text = GameItem.instance.GetItemOptionText(baseItemdata.option_main_type, totalStat, false);
		}
        
        // Always handles three sub slots, so the table arrays and listSubStat need at least three
        // entries, and so does Abilitys when levels are gained.
        for (int i = 0; i < 3; i++) {
            float baseSubStat = 0f; //인챈트에 의한 보조스탯 상승치

			if (enchantData != null) {
				baseSubStat += enchantData.list_option_sub_value[i];
            }

			float subStat = GetSubOptionValue (baseItemdata.option_sub_value [i], levelUpInfo.option_sub_value [i], item.level, baseItemdata.grade);
            float orgSubStat = GetSubOptionValue(baseItemdata.option_sub_value[i], levelUpInfo.option_sub_value[i], item_level, baseItemdata.grade);

			if (curLevelCount > 0) {
				if (item.equip_item.Abilitys [i].ID > 0) {
					SetSubAddValue (true, i, item.equip_item.Abilitys [i].ID, subStat, orgSubStat);
				} else {
					SetSubAddValue (false, i, 0, 0f, 0f);
				}
			} else {
				SetSubAddValue (false, i, 0, 0f, 0f);
			}

            float value = orgSubStat + baseSubStat;
					
			// A sub slot whose table type has no status data keeps its old label.
			TableDataStatusID subStatInfo = TableManager.instance.tableDataStatusID.GetData(baseItemdata.option_sub_type[i]);
			if (subStatInfo != null) {
                Transform optionTransform = listSubStat [i].transform.Find ("LB_Option");
				optionTransform.GetComponent<UILabel> ().text = GameItem.instance.GetItemOptionText (baseItemdata.option_sub_type[i], value, true);
				optionTransform.GetComponent<UILabel> ().AssumeNaturalSize ();
			}
		}
	}
}
