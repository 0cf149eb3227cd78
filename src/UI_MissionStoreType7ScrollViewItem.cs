/*
 * Renders one mission-package reward row: an icon, the reward count, condition text and a receive
 * button whose state comes from the player's purchase-mission progress. Awake creates the
 * NGUIContainer and looks up every child widget by path, so it must run before SetScrollItem.
 * SetScrollItem and the click handlers fetch widgets from that container. Pressing the button
 * posts a PackageMissionClear store event carrying the row's entity.
 */
using UnityEngine;

public class UI_MissionStoreType7ScrollViewItem : UI_ScrollItem
{
	RES_ShopMissionPackageEntity info;
	NGUIContainer ui_container;

	const string SPT_ICON1 = "SpriteIcon1";
	const string LB_COST1 = "SpriteIcon1/LabelCost";

	const string LB_CONDITION1 = "LabelCondition1";

	const string BT_RECEIVE_REWARD = "ReceiveButton";
	const string LB_RECEIVE_REWARD = "ReceiveButton/Label";

	const string SPT_DOT = "SpriteDot";


	void Awake()
	{
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UISprite>(SPT_ICON1);
		ui_container.GetNGUI<UILabel>(LB_COST1);

		ui_container.GetNGUI<UILabel>(LB_CONDITION1);

		// The delegate reads the info field when clicked, so it sends whatever entity the latest
		// SetScrollItem stored, or null if none was set.
		ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).onClick.Add(new EventDelegate(delegate ()
		{
			var ev = EventManager.instance.CreateEventRegister((int)EventManager.eInGame.STORE, (int)inGameStore.PackageMissionClear, EventManager.eEventDisseminate.None);
			ev.event_param.param = info;
		}));
		ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD);

		ui_container.GetNGUI<UISprite>(SPT_DOT);
	}

	public override void SetScrollItem(object info_)
	{
		// A null or non-entity argument leaves the row as it was and skips base.SetScrollItem.
		info = info_ as RES_ShopMissionPackageEntity;
		if (info == null)
			return;

		// The icon is hidden when the image name is null, empty or "0", though SetSprite below
		// still runs.
		ui_container.GetNGUI<UISprite>(SPT_ICON1).gameObject.SetActive(!(string.IsNullOrEmpty(info.rewardItemImg1) || info.rewardItemImg1.Equals("0")));
		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON1), info.rewardItemImg1);
		// When the atlas resolves the sprite, the widget takes that sprite's native width and
		// height.
		UISpriteData sprData = ui_container.GetNGUI<UISprite>(SPT_ICON1).GetAtlasSprite();
		if (sprData != null)
		{
			ui_container.GetNGUI<UISprite>(SPT_ICON1).width = sprData.width;
			ui_container.GetNGUI<UISprite>(SPT_ICON1).height = sprData.height;
		}		
		ui_container.GetNGUI<UILabel>(LB_COST1).text = info.rewardCount1.ToString();

		ui_container.GetNGUI<UILabel>(LB_CONDITION1).text = info.rewardMailTitle;

		// Progress is matched by comparing its missionId with this entity's missionPackageId.
		var data = StoreData._packet_result.purchasePackageMissionList.Find(x => x.missionId == info.missionPackageId);
		// With no progress record, the button is shown grey and disabled, the dot is hidden, and
		// the method returns before base.SetScrollItem.
		if (data == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "RES_ShopPurchasePackageMissionEntity is null");
			ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).text = "받기";
			ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).color = Color.gray;
			ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).isEnabled = false;
			ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
			return;
		}
		else
		{
			// An isComplete of 1 or more means the reward is already received, which switches the
			// label to localized text. canReceive needs an exact match, so clearValue 5 with
			// missionValue 5 enables the button, while 4 or 6 do not.
			bool isReceiveAll = (data.isComplete >= 1);
			bool canReceive = (info.clearValue == data.missionValue);

			ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).text = isReceiveAll ? CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_2") : "받기";
			ui_container.GetNGUI<UILabel>(LB_RECEIVE_REWARD).color = canReceive && !isReceiveAll ? Color.white : Color.gray;

			ui_container.GetNGUI<UIButton>(BT_RECEIVE_REWARD).isEnabled = canReceive && !isReceiveAll;

			// The dot is shown only when SupportManager exists and reports a dot for this package
			// and mission id pair.
			if(SupportManager.instance != null)
				ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(SupportManager.instance.GetMissionPackageDotInfoMission((uint)data.packageIdx, (uint)data.missionId) );
			else
				ui_container.GetNGUI<UISprite>(SPT_DOT).gameObject.SetActive(false);
		}

		base.SetScrollItem(info_);
	}

	public void OnClickItem()
	{
		if (info == null)
			return;
		// Opens the item info popup for rewardId1, anchored at this row; it does nothing until an
		// entity has been set.
		UI_Common.instance.OpenPopupSimpleItemInfoUI(info.rewardId1, transform);		
	}
}
