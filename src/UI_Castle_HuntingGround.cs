/*
 * Drives the castle hunting ground screen: castle details, the player's daily score and rank, the
 * top rankers, the castle's drop icons, a daily score reward and a rank-reward popup. Both Open
 * overloads store the castle table data, attach button handlers, write the localized labels, fill
 * player and castle info, build the drop icons and then register CloseEvent with SupportManager.
 * The overload taking server castle info also fills the rankers and the reward button. rewardState
 * is set on open and by ReceiveReward, and the rank-reward list is built the first time its popup
 * is shown.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class UI_Castle_HuntingGround : MonoBehaviour
{
	private void Awake()
	{
	}

	public void Open(worldMapData _data)
	{
		// Resetting this flag makes the rank-reward list be built again the first time its popup
		// is shown after this open.
		this.createRankReward = false;
		this.UpdateCastleData(_data);
		this.RegisterButtonEvent();
		this.UpdateFrameUI();
		// This overload passes fixed player values, and the level argument is not shown by that
		// UpdateUserInfo overload.
		this.UpdateUserInfo("어쌔신", 12, 300, 20);
		this.UpdateCastleInfo(1, string.Empty, string.Empty);
		this.CreateRewarItemList();
		SupportManager.instance.OpenUI(UI_STATE.CASTLE_HUNTING_GROUND, new EventDelegate(new EventDelegate.Callback(this.CloseEvent)));
	}

	public void Open(MMO.Receive_CastleInfo _info)
	{
		this.createRankReward = false;
		// The region code from the server selects the world map entry, which is stored before
		// UpdateCastleData so later steps can read this.data even if the castle table has no row.
		this.data = SupportManager.instance.GetWorldmapData((int)_info.regionCode);
		this.UpdateCastleData(this.data);
		this.RegisterButtonEvent();
		this.UpdateFrameUI();
		this.UpdateUserInfo((int)_info.dailyScore, (int)_info.rank);
		this.UpdateCastleInfo((int)_info.guildMark, _info.guildName, _info.guildMasterNick);
		this.CreateRewarItemList();
		// Each ranker fills the row at the same position in the list; a ranker with an empty
		// nickname hides its row.
		for (int i = 0; i < _info.lst_ranker.Count; i++)
		{
			this.UpdateRankInfo(i, _info.lst_ranker[i]);
		}
		// Only a dailyReward value of exactly 1 counts as already claimed.
		this.rewardState = (_info.dailyReward == 1);
		this.UpdateRewardButton((int)_info.dailyScore, this.rewardState);
		SupportManager.instance.OpenUI(UI_STATE.CASTLE_HUNTING_GROUND, new EventDelegate(new EventDelegate.Callback(this.CloseEvent)));
	}

	/// <summary>
	/// Disables the reward button when the score is below the castle's needScore or the reward was
	/// already taken. It greys the sprite and label and clears the onClick list so OnClickReward
	/// can no longer fire. It never enables the button again.
	/// </summary>
	private void UpdateRewardButton(int point, bool dailyReward)
	{
		TableDataBaseCastle data = TableManager.instance.tableDataBaseCastle.GetData(this.data.regionCode);
		if (data == null)
		{
			return;
		}
		if (point < data.needScore || dailyReward)
		{
			// The grey sprite, the grey label colour and the cleared click list are applied
			// together, so a disabled button also stops sending requests.
			Transform rewardButton = base.transform.Find("Center/Right/RewardPoint/btn_Reward");
			if (rewardButton != null)
			{
				CommonMethod.SetSprite(rewardButton.GetComponent<UISprite>(), "btn_set_02");
				Transform buttonLabelTransform = base.transform.Find("Center/Right/RewardPoint/btn_Reward/lbl_ButtonText");
				if (buttonLabelTransform != null)
				{
					UILabel buttonLabel = buttonLabelTransform.GetComponent<UILabel>();
					buttonLabel.color = new Color(0.69803923f, 0.69803923f, 0.69803923f);
				}
				rewardButton.GetComponent<UIEventTrigger>().onClick = null;
			}
		}
	}

	public void ReceiveReward(MMO.Receive_CastleReward _reward)
	{
		// The tooltip appears only when the reply turns an unclaimed reward into a claimed one,
		// not when it repeats a state already known.
		if (!this.rewardState && (int)_reward.dailyReward > 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_ScoreReward_Send"));
		}
		this.rewardState = (_reward.dailyReward == 1);
		// A score of 0 makes the first test in UpdateRewardButton true whenever needScore is above
		// zero, so the button is disabled after any reply in that case.
		this.UpdateRewardButton(0, this.rewardState);
	}

	/// <summary>
	/// Removes every object under the rank-reward popup that carries a UIDragScrollView, then
	/// closes the UI through SupportManager. popupRankReward must already be cached by
	/// UpdateFrameUI. Because Open resets createRankReward, the list is rebuilt the next time it is
	/// shown.
	/// </summary>
	public void Close()
	{
		UIDragScrollView[] componentsInChildren = this.popupRankReward.GetComponentsInChildren<UIDragScrollView>();
		if (componentsInChildren.Length > 0)
		{
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
			}
		}
		SupportManager.instance.CloseUI(EXIT_EFFECT_STATE.NONE);
		SupportManager.instance.CloseCastleHunting();
	}

	/// <summary>
	/// Runs as the close callback registered in Open. It does the same cleanup as Close but only
	/// notifies SupportManager of the hunting screen closing, without calling CloseUI.
	/// </summary>
	public void CloseEvent()
	{
		UIDragScrollView[] componentsInChildren = this.popupRankReward.GetComponentsInChildren<UIDragScrollView>();
		if (componentsInChildren.Length > 0)
		{
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
			}
		}
		SupportManager.instance.CloseCastleHunting();
	}

	/// <summary>
	/// When the region has no castle row, nothing is stored, so data, castleDesc, lstDropItem and
	/// rankRewardGroupID keep whatever they held before.
	/// </summary>
	private void UpdateCastleData(worldMapData _data)
	{
		TableDataBaseCastle data = TableManager.instance.tableDataBaseCastle.GetData(_data.regionCode);
		if (data == null)
		{
			return;
		}
		this.data = _data;
		this.castleDesc = data.desc;
		this.lstDropItem = data.lstItemIcon;
		this.rankRewardGroupID = data.rankRewardGroupID;
	}

	/// <summary>
	/// Besides writing the static localized labels, this caches popupRankReward and hides it.
	/// Close, CloseEvent and OnClickShowRewardList all use that field, so this must run before any
	/// of them.
	/// </summary>
	private void UpdateFrameUI()
	{
		Transform center = base.transform.Find("Center");
		CommonMethod.UpdateUILabel(center, "spt_Frame/lbl_FrameName", CommonMethod.GetLocalText("IDS_Hunting_Casle"));
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserPoint", CommonMethod.GetLocalText("IDS_Battle_Point_5"));
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserRank", CommonMethod.GetLocalText("IDS_Battle_Ranking"));
		CommonMethod.UpdateUILabel(center, "Right/RewardPoint/lbl_PointReward", CommonMethod.GetLocalText("IDS_Score_Reward"));
		CommonMethod.UpdateUILabel(center, "Right/RewardPoint/btn_Reward/lbl_ButtonText", CommonMethod.GetLocalText("IDS_Score_Reward"));
		CommonMethod.UpdateUILabel(center, "Right/Rank/lbl_Rank", CommonMethod.GetLocalText("IDS_Rank_Info"));
		CommonMethod.UpdateUILabel(center, "Right/ButtonSet/btn_RankInfo/lbl_RankInfo", CommonMethod.GetLocalText("IDS_Rank_Reward_Button"));
		CommonMethod.UpdateUILabel(center, "Right/ButtonSet/btn_Enter/lbl_Enter", CommonMethod.GetLocalText("IDS_Indun_Start_Button0001"));
		CommonMethod.UpdateUILabel(center, "Left/Reward/lbl_RewardInfo", CommonMethod.GetLocalText("IDS_Available Items"));
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/GuildName/lbl_Guild", CommonMethod.GetLocalText("IDS_Occupy_Guild"));
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/GuildOwner/lbl_GuildOwner", CommonMethod.GetLocalText("IDS_Occupy_Master"));
		CommonMethod.UpdateUILabel(center, "Popup_RankReward/spt_Frame/lbl_Name", CommonMethod.GetLocalText("IDS_Rank_Reward_Title"));
		CommonMethod.UpdateUILabel(center, "Popup_RankReward/spt_Frame/btn_Button/lbl_ButtonName", CommonMethod.GetLocalText("IDS_System_Button_Accept"));
		CommonMethod.UpdateUILabel(center, "Right/spt_HeadLine/lbl_HealineText", CommonMethod.GetLocalText("IDS_Castle_Refresh_Time"));
		this.popupRankReward = center.Find("Popup_RankReward");
		this.popupRankReward.gameObject.SetActive(false);
	}

	private void UpdateUserInfo(string _userNickName, int _level, int _point, int _rank)
	{
		Transform center = base.transform.Find("Center");
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserName", _userNickName);
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserPoint/lbl_UserPointValue", _point.ToString());
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserRank/lbl_UserRankValue", _rank.ToString());
		TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(CommonMethod.GetLoclaPlayerCharacterID());
		if (data == null)
		{
			return;
		}
		CommonMethod.SetSprite(CommonMethod.GetUISprite(center, "Right/UserInfo/spt_UserIconFrame/spt_UserIcon"), data.fath_spritename_icon);
	}

	/// <summary>
	/// Shows the local player's level, name, score and rank. It then fills the reward gauge against
	/// the castle's needScore and sets the character icon. If the castle row is missing, the reward
	/// label reads "0/0" and both the gauge and the icon are left unchanged.
	/// </summary>
	private void UpdateUserInfo(int _point, int _rank)
	{
		Transform center = base.transform.Find("Center");
		int localPlayerLevel = CommonMethod.GetLocalPlayerLevel();
		string localPlayerName = CommonMethod.GetLocalPlayerName();
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserLevel", string.Format("LV {0}", localPlayerLevel.ToString()));
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserName", localPlayerName);
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserPoint/lbl_UserPointValue", _point.ToString());
		CommonMethod.UpdateUILabel(center, "Right/UserInfo/lbl_UserRank/lbl_UserRankValue", _rank.ToString());
		TableDataBaseCastle data = TableManager.instance.tableDataBaseCastle.GetData(this.data.regionCode);
		if (data == null)
		{
			CommonMethod.UpdateUILabel(center, "Right/RewardPoint/lbl_PointReward/lbl_PointRewardValue", string.Format("{0}/{1}", 0, 0));
			return;
		}
		// The score is capped at needScore so the gauge never passes full: with needScore 300, a
		// score of 450 shows "300/300" and a value of 1, while 150 shows "150/300" and 0.5.
		if (_point > data.needScore)
		{
			_point = data.needScore;
		}
		UISlider gaugeSlider = center.Find("Right/RewardPoint/Gauge").GetComponent<UISlider>();
		if (gaugeSlider != null)
		{
			gaugeSlider.value = (float)_point / (float)data.needScore;
		}
		CommonMethod.UpdateUILabel(center, "Right/RewardPoint/lbl_PointReward/lbl_PointRewardValue", string.Format("{0}/{1}", _point, data.needScore));
		TableDataBaseCharacter characterData = TableManager.instance.tableBaseCharacter.GetData(CommonMethod.GetLoclaPlayerCharacterID());
		if (characterData == null)
		{
			return;
		}
		CommonMethod.SetSprite(CommonMethod.GetUISprite(center, "Right/UserInfo/spt_UserIconFrame/spt_UserIcon"), characterData.fath_spritename_icon);
	}

	/// <summary>
	/// Rows are found by a path built from the ranker index plus one, so index 0 targets "Rank_01".
	/// An empty nickname hides that row instead of showing blank text.
	/// </summary>
	private void UpdateRankInfo(int _index, MMO.CSPACKET_CASTLE_RANKER _info)
	{
		Transform center = base.transform.Find("Center");
		if (string.IsNullOrEmpty(_info.nickName))
		{
			center.Find(string.Format("Right/Rank/Rank_0{0}", _index + 1)).gameObject.SetActive(false);
			return;
		}
		center.Find(string.Format("Right/Rank/Rank_0{0}", _index + 1)).gameObject.SetActive(true);
		CommonMethod.UpdateUILabel(center, string.Format("Right/Rank/Rank_0{0}/lbl_Name", _index + 1), _info.nickName);
		CommonMethod.UpdateUILabel(center, string.Format("Right/Rank/Rank_0{0}/lbl_Point", _index + 1), _info.score.ToString());
	}

	/// <summary>
	/// The tip, the level range and the castle name are written for every castle. When both the
	/// guild name and the guild master are empty, the castle counts as unoccupied and
	/// EmptyCastleGuild fills placeholders instead. The castle icon is only set for an occupied
	/// castle.
	/// </summary>
	private void UpdateCastleInfo(int _guildMark, string _guildName, string _guildMaster)
	{
		Transform center = base.transform.Find("Center");
		CommonMethod.UpdateUILabel(center, "Left/Tip/lbl_TipText", CommonMethod.GetLocalText(this.castleDesc));
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/spt_Level/lbl_Level", string.Format("{0} {1} ~ {2}", CommonMethod.GetLocalText("IDS_Require_Level"), this.data.min_lv, this.data.max_lv));
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/lbl_CastleName", CommonMethod.GetLocalText(this.data.name));
		if (string.IsNullOrEmpty(_guildName) && string.IsNullOrEmpty(_guildMaster))
		{
			this.EmptyCastleGuild();
			return;
		}
		CommonMethod.SetSprite(CommonMethod.GetUISprite(center, "Left/CastleInfo/spt_CastleIcon"), this.data.icon);
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/GuildName/lbl_GuildName", _guildName);
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/GuildOwner/lbl_UserName", _guildMaster);
		// The guild master detail button is hidden for an occupied castle as well as an empty one.
		CommonMethod.UpdateGameObjectVisible(center, "Left/CastleInfo/GuildOwner/btn_Detail", false);
		// A guild mark with no flag row hides the guild icon rather than leaving the previous
		// sprite visible.
		TableDataGuildFlag data = TableManager.instance.tableDataGuildFlag.GetData(_guildMark);
		if (data == null)
		{
			CommonMethod.UpdateGameObjectVisible(center, "Left/CastleInfo/GuildName/spt_GuildIcon", false);
			return;
		}
		CommonMethod.UpdateGameObjectVisible(center, "Left/CastleInfo/GuildName/spt_GuildIcon", true);
		CommonMethod.UpdateUISprite(center, "Left/CastleInfo/GuildName/spt_GuildIcon", data.sprite_name);
	}

	private void EmptyCastleGuild()
	{
		Transform center = base.transform.Find("Center");
		if (center == null)
		{
			return;
		}
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/GuildName/lbl_GuildName", CommonMethod.GetLocalText("IDS_Not_Occupy_Guild"));
		CommonMethod.UpdateUILabel(center, "Left/CastleInfo/GuildOwner/lbl_UserName", "-");
		CommonMethod.UpdateGameObjectVisible(center, "Left/CastleInfo/GuildName/spt_GuildIcon", false);
		CommonMethod.UpdateGameObjectVisible(center, "Left/CastleInfo/GuildOwner/btn_Detail", false);
	}

	/// <summary>
	/// Reparents a spawned rank-reward row under the grid and fills its icon, rank text and item
	/// name with count. Returns without doing anything if either transform is null.
	/// </summary>
	private void UpdateRankRewardItem(Transform _parent, Transform _target, TableDataBaseCastleRankReward<int> _data)
	{
		if (_parent == null || _target == null)
		{
			return;
		}
		_target.parent = _parent;
		// Assigning transform.parent keeps the world transform, so the local position and scale
		// are reset to sit the row cleanly in the grid.
		_target.localPosition = Vector3.zero;
		_target.localScale = Vector3.one;
		string rankText = string.Empty;
		// A single-rank entry, such as 1 to 1, uses the one-value text with that rank. A range,
		// such as 4 to 10, uses the two-value text with the low rank first and then the high.
		if (_data.rankValueHigh == _data.rankValueLow)
		{
			rankText = CommonMethod.GetLocalText("IDS_Rank_Value_Decs_01", _data.rankValueLow.ToString());
		}
		else
		{
			rankText = CommonMethod.GetLocalText("IDS_Rank_Value_Decs_02", new string[]
			{
				_data.rankValueLow.ToString(),
				_data.rankValueHigh.ToString()
			});
		}
		string itemIconPath = GameItem.instance.GetItemIconPath((ProductType)_data.rewardItemType, _data.rewardItemID, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
		string itemName = GameItem.instance.GetItemName((ProductType)_data.rewardItemType, _data.rewardItemID);
		CommonMethod.SetSprite(_target.Find("spt_RewardIcon").GetComponent<UISprite>(), itemIconPath);
		CommonMethod.UpdateUILabel(_target, "lbl_RewardRank", rankText);
		CommonMethod.UpdateUILabel(_target, "lbl_RewardName", string.Format("{0} {1}", itemName, _data.rewardItemCount));
	}

	/// <summary>
	/// Spawns one icon from the shared prefab for each non-empty sprite path in lstDropItem and
	/// lays them out in the left-hand grid. It returns early if the grid or the prefab is missing.
	/// </summary>
	private void CreateRewarItemList()
	{
		Transform gridTransform = base.transform.Find("Center/Left/Reward/Panel_Reward/Grid");
		if (gridTransform == null)
		{
			return;
		}
		GameObject rewardItemPrefab = AssetBundleManager.instance.Load("Prefabs/InGame/Simple_RewardItem", false, false) as GameObject;
		if (rewardItemPrefab == null)
		{
			return;
		}
		GameObject rewardItem = null;
		for (int i = 0; i < this.lstDropItem.Count; i++)
		{
			// Empty entries in the table's icon list are skipped, so they leave no gap in the
			// grid.
			if (string.IsNullOrEmpty(this.lstDropItem[i]))
			{
				continue;
			}
			rewardItem = UnityEngine.Object.Instantiate<GameObject>(rewardItemPrefab);
			rewardItem.transform.parent = gridTransform;
			rewardItem.transform.localScale = Vector3.one;
			CommonMethod.SetSprite(rewardItem.transform.Find("spt_Icon").GetComponent<UISprite>(), this.lstDropItem[i]);
		}
		UIGrid grid = gridTransform.GetComponent<UIGrid>();
		grid.Reposition();
	}

	/// <summary>
	/// Builds one row for each entry in the castle's rank-reward group. Returns true only when the
	/// grid, the prefab, every row and the UIGrid are all available. A false result leaves
	/// createRankReward false, so the next click tries again.
	/// </summary>
	private bool CreateRankRewardItemList()
	{
		Dictionary<int, TableDataBaseCastleRankReward<int>> groupData = TableManager.instance.tableDataBaseCastleRankReward.GetGroupData(this.rankRewardGroupID);
		Transform gridTransform = this.popupRankReward.Find("RewardList/Grid");
		if (gridTransform == null)
		{
			return false;
		}
		GameObject rankRewardItemPrefab = AssetBundleManager.instance.Load("Prefabs/InGame/RankReward_Item", false, false) as GameObject;
		if (rankRewardItemPrefab == null)
		{
			return false;
		}
		GameObject rankRewardItem = null;
		foreach (KeyValuePair<int, TableDataBaseCastleRankReward<int>> data in groupData)
		{
			rankRewardItem = UnityEngine.Object.Instantiate<GameObject>(rankRewardItemPrefab);
			if (rankRewardItem == null)
			{
				return false;
			}
			this.UpdateRankRewardItem(gridTransform, rankRewardItem.transform, data.Value);
		}
		UIGrid grid = gridTransform.GetComponent<UIGrid>();
		if (grid == null)
		{
			return false;
		}
		// The grid component is enabled before Reposition so that the newly parented rows are laid
		// out.
		grid.enabled = true;
		grid.Reposition();
		return true;
	}

	/// <summary>
	/// Binds the close, enter, rank info, reward, guild master detail and popup accept buttons to
	/// this component's handlers by method name, so renaming a handler breaks its binding without a
	/// compile error.
	/// </summary>
	private void RegisterButtonEvent()
	{
		UIEventTrigger trigger = base.transform.Find("Center/spt_Frame/btn_Close").GetComponent<UIEventTrigger>();
		trigger.onClick.Add(new EventDelegate(this, "OnClickClose"));
		trigger = base.transform.Find("Center/Right/ButtonSet/btn_Enter").GetComponent<UIEventTrigger>();
		trigger.onClick.Add(new EventDelegate(this, "OnClickEnter"));
		trigger = base.transform.Find("Center/Right/ButtonSet/btn_RankInfo").GetComponent<UIEventTrigger>();
		trigger.onClick.Add(new EventDelegate(this, "OnClickShowRewardList"));
		trigger = base.transform.Find("Center/Right/RewardPoint/btn_Reward").GetComponent<UIEventTrigger>();
		trigger.onClick.Add(new EventDelegate(this, "OnClickReward"));
		trigger = base.transform.Find("Center/Left/CastleInfo/GuildOwner/btn_Detail").GetComponent<UIEventTrigger>();
		trigger.onClick.Add(new EventDelegate(this, "OnClickGuildMasterDetail"));
		trigger = base.transform.Find("Center/Popup_RankReward/spt_Frame/btn_Button").GetComponent<UIEventTrigger>();
		trigger.onClick.Add(new EventDelegate(this, "OnClickRewardListClose"));
	}

	private void OnClickClose()
	{
		SupportManager.instance.CloseCastleHunting();
		SupportManager.instance.CloseUI(EXIT_EFFECT_STATE.NONE);
	}

	/// <summary>
	/// Asks for confirmation with the castle's localized name filled into the move message. The
	/// warp request is only sent from the popup's confirm callback, SendPacket_GoCastle.
	/// </summary>
	private void OnClickEnter()
	{
		string titleText = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
		string castleName = CommonMethod.GetLocalText(this.data.name);
		string message = CommonMethod.GetLocalText("IDS_GuildWar_MoveMsg", new string[]
		{
			castleName
		});
		CommonMethod.CreateEventOpenTitlePopup_OneBtn(message, titleText, true, new UICommonEvent.OnClickConfirm(this.SendPacket_GoCastle), null, null);
	}

	public void SendPacket_GoCastle()
	{
		// The region code of the opened castle is sent as the warp target.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DungeonPortalWarp(MMO.WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)this.data.regionCode));
	}

	public void SubPopupClose()
	{
		SupportManager.instance.CloseUI(EXIT_EFFECT_STATE.NONE);
	}

	/// <summary>
	/// Builds the rank-reward list only until one build succeeds. It then shows the popup and
	/// registers it with SupportManager, with CloseRankReward as the callback that hides it.
	/// </summary>
	private void OnClickShowRewardList()
	{
		if (!this.createRankReward)
		{
			this.createRankReward = this.CreateRankRewardItemList();
		}
		this.popupRankReward.gameObject.SetActive(true);
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.CASTLE_HUNTING_GROUND_RANK_REWARD, new EventDelegate(new EventDelegate.Callback(this.CloseRankReward)), null);
	}

	private void CloseRankReward()
	{
		this.popupRankReward.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the popup directly and also asks SupportManager to close it.
	/// </summary>
	private void OnClickRewardListClose()
	{
		this.CloseRankReward();
		SupportManager.instance.CloseUI(EXIT_EFFECT_STATE.NONE);
	}

	/// <summary>
	/// A reward already claimed only shows a tooltip. Otherwise a daily reward request is sent for
	/// this region; rewardState is not changed here, only in Open and ReceiveReward.
	/// </summary>
	private void OnClickReward()
	{
		if (this.rewardState)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Castle_Already_Reward"));
			return;
		}
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_CastleReward((uint)this.data.regionCode, MMO.CASTLE_REWARD_TYPE.CRT_DAILY));
	}

	private void OnClickGuildMasterDetail()
	{
		Debug.LogWarning("OnClickGuildMasterDetail");
	}

	/// <summary>
	/// The rank-reward popup, cached by UpdateFrameUI and kept hidden until OnClickShowRewardList.
	/// </summary>
	private Transform popupRankReward;

	/// <summary>
	/// World map entry of the castle on screen; its region code keys every castle table lookup and
	/// outgoing packet.
	/// </summary>
	private worldMapData data;

	private string castleDesc;

	private List<string> lstDropItem;

	private int rankRewardGroupID;

	/// <summary>
	/// True once CreateRankRewardItemList has succeeded since the last Open.
	/// </summary>
	private bool createRankReward;

	/// <summary>
	/// True when the server reports that the daily score reward was already claimed.
	/// </summary>
	private bool rewardState;
}
