/*
 * Reward popup for a completed theme. Awake grabs its child widgets by path and hides the panel;
 * ReceiveReward shows it and fills the item text and sprites, and OnClickOK hides it and hands the
 * theme id to the callback registered through Init(ThemeRewardComplete).
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ThemeReward : MonoBehaviour
{
	public static UI_ThemeReward instance;
	public delegate void ThemeRewardComplete(int themeID);
	UILabel lbl_RewardThemeName;
	UILabel lbl_RewardDesc;
	UISprite spt_ItemIcon;
	UISprite spt_ItemGradeBG;
	int itemGrade;
	string spriteName;
	string itemName;
	ThemeRewardComplete completeReward;
	public int curCompleteTheme;

	/// <summary>
	/// Indexed by grade minus one, so item grades 1 to 7 map to entries 0 to 6.
	/// </summary>
	string[] colorHexCode = new string[7] {
		"[C5DEE9FF]",
		"[B4ECB2FF]",
		"[B8E8F1FF]",
		"[F5BDF8FF]",
		"[F8E5A4FF]",
		"[FFC494FF]",
		"[FF9D9BFF]"
	};

	void Awake()
	{
		instance = this;

		lbl_RewardThemeName = UI_Utility<UILabel>.GetUIComponent(transform, "spt_RewardFrame/lbl_RewardName");
		lbl_RewardDesc		= UI_Utility<UILabel>.GetUIComponent(transform, "lbl_Desc");
		spt_ItemIcon		= UI_Utility<UISprite>.GetUIComponent(transform, "spt_RewardItem");
		spt_ItemGradeBG		= UI_Utility<UISprite>.GetUIComponent(transform, "spt_RewardItem/spt_MiddleBG");

		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Init (ThemeRewardComplete com)
	{
		completeReward = com;
	}

	public void ReceiveReward (int themeID, List<BaseItem> rewardInfos)
	{
		gameObject.SetActive(true);

		// The stage-event table is keyed one higher than the theme id, while curCompleteTheme
		// keeps the unshifted id for the callback.
		int eventThemeID = themeID + 1;
		StageEventInfo data = TableManager.instance.stageEventBaseData.GetStageEventData(eventThemeID);

		int rewardItemID = 0;
		// Each reward overwrites the same labels, so the panel ends up showing the last entry of
		// the list.
		for (int i = 0; i < rewardInfos.Count; i++) {
			rewardItemID = rewardInfos[i].ID;

			Init(data.themeTitle, rewardItemID, rewardInfos[i].Value);
		}

		curCompleteTheme = themeID;
	}

	public void Init (string _themeName, int _itemID, int _itemCount)
	{
		gameObject.SetActive(true);

		TableDataBaseItem itemInfo = TableManager.instance.tableBaseItemInfo.GetData(_itemID);
		TableDataUpgradeItem upgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(_itemID);

		// The base item table wins; the upgrade table is used only when the base table has no row.
		// If neither has one, name, grade and sprite keep the previous call's values.
		if (UpdateItemData(itemInfo) == false)
			UpdateItemData(upgradeItem);

		lbl_RewardThemeName.text = CommonMethod.GetLocalText("SysMsg_Complete_Reward");
		lbl_RewardDesc.text = string.Format("{0}{1}[-] {2}개를 습득하였습니다.", colorHexCode[itemGrade], itemName, _itemCount);
		// Grade 3 gives itemGrade 2, so the background is item_bg_grade_03 and the name uses the
		// third color tag; the [-] in the text closes that color.
		spt_ItemGradeBG.spriteName = "item_bg_grade_0" + (itemGrade + 1);
		spt_ItemIcon.spriteName = spriteName;
	}

	public void OnClickOK()
	{
		gameObject.SetActive(false);

		if (completeReward != null)
			completeReward(curCompleteTheme);
	}

	bool UpdateItemData (TableDataBaseItem _itemInfo)
	{
		if (_itemInfo == null)
			return false;

		itemName		= CommonMethod.GetLocalText(_itemInfo.name_kor);
		itemGrade		= _itemInfo.grade - 1;
		spriteName		= _itemInfo.spriteName;

		return true;
	}

	bool UpdateItemData(TableDataUpgradeItem _upgradeItem)
	{
		if (_upgradeItem == null)
			return false;

		itemName = CommonMethod.GetLocalText(_upgradeItem.name_kor);
		itemGrade = _upgradeItem.grade - 1;
		spriteName = _upgradeItem.sprite_name;
		return true;
	}

}
