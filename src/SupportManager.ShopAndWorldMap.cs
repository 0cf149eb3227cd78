/*
 * Opens the shop and builds the world-map popup with its layered views. Shop entry passes a
 * tutorial-quest gate, initializes the store manager on first use, then hands off to the store UI.
 * OpenWorldMap prepares the map data, builds the base-map view with player icons and an NPC tab,
 * and registers BackButton as the close callback that tears everything down. The tab handlers swap
 * the popup among its view states, rebuilding node items and list rows each time. Player and
 * portal positions go through GetUserMinimapPosition, which scales world coordinates from the
 * current field area onto the minimap.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public partial class SupportManager : MonoBehaviour
{
	/// <summary>
	/// Outside the tutorial, the shop opens only once the quest looked up by ID has been rewarded;
	/// a missing quest only logs and returns.
	/// </summary>
	public void OpenShop()
	{
		if (!TutorialManager.instance.IsTutorial())
		{
			// A null result means the quest guide has no such node, so the shop cannot be checked
			// and stays closed.
			QuestNodeInfo _QuestNodeInfo = QuestGuideManager.instance.FindQuest_ID(11023);
			if (_QuestNodeInfo == null)
			{
				LogMgr.Log(LogEnum.Default, "Error", new object[0]);
				return;
			}
			// Only the quest's Reward flag decides the gate; otherwise the player gets a localized
			// tooltip and nothing opens.
			if (!_QuestNodeInfo._qinfo.Reward)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
				return;
			}
		}
		// Short-circuit: InitializeStoreManager runs only while ShopManagerInit is false, so the
		// store manager is set up once and later calls skip straight to the shop.
		if (!this.ShopManagerInit && !this.InitializeStoreManager())
		{
			LogMgr.LogError(LogEnum.Default, "ShopMgr Initialize Fail", new object[0]);
			// On failure a shop category value is stored on CommonMethod before returning, and the
			// shop is not opened.
			CommonMethod.showshopcategory = 2;
			return;
		}
		CommonMethod.GoShop();
	}

	/// <summary>
	/// Same lazy store-manager initialization as OpenShop, but with no tutorial-quest gate, and it
	/// opens the store UI directly rather than through CommonMethod.GoShop.
	/// </summary>
	public void GoShopSub()
	{
		if (!this.ShopManagerInit && !this.InitializeStoreManager())
		{
			LogMgr.LogError(LogEnum.Default, "ShopMgr Initialize Fail", new object[0]);
			CommonMethod.showshopcategory = 2;
			return;
		}
		UI_StoreManager.instance.OpenStore(true);
	}

	public void OpenWorldMap()
	{
		// If the data setup reports failure, no popup objects are created and IsWorldMap stays
		// unchanged.
		if (!this.WorldMapPopupDataSetting())
		{
			return;
		}
		this.CreateWorldMapPopup();
		this.BaseMapUISetting();
		this.TopButtonNameSetting();
		this.ExceptionMapSetting();
		this.IsWorldMap = true;
		// BackButton is passed as the callback for this UI state, so the teardown in BackButton
		// runs when this state closes.
		this.OpenUI(UI_STATE.WORLD_MAP, new EventDelegate(new EventDelegate.Callback(this.BackButton)));
	}

	private void CloseWorldMap()
	{
		this.CloseUI(0);
	}

	/// <summary>
	/// Undoes what OpenWorldMap built: list rows, map nodes, user icons and the popup body, then
	/// clears IsWorldMap.
	/// </summary>
	private void BackButton()
	{
		this.ListItemClear();
		this.NodeItemClear();
		this.worldMapPopupObject.PopupBody.SetActive(false);
		this.UserIconClear();
		this.IsWorldMap = false;
	}

	/// <summary>
	/// Each tab handler returns early when its state is already shown, so pressing the active tab
	/// does not rebuild the nodes or list.
	/// </summary>
	private void MainWorldButton()
	{
		if (this.WorldMapPopupViewState.Equals(WorldMapState.MAIN_WORLD))
		{
			return;
		}
		this.ListItemClear();
		this.MainWorldMapUISetting();
		this.TopButtonNameSetting();
	}

	private void WorldButton()
	{
		if (this.WorldMapPopupViewState.Equals(WorldMapState.WORLD))
		{
			return;
		}
		this.ListItemClear();
		this.WorldMapUISetting();
		this.TopButtonNameSetting();
	}

	private void SubWorldButton()
	{
		if (this.WorldMapPopupViewState.Equals(WorldMapState.SUB_WORLD))
		{
			return;
		}
		this.ListItemClear();
		this.SubWorldUISetting();
		this.TopButtonNameSetting();
	}

	private void RegionButton()
	{
		if (this.WorldMapPopupViewState.Equals(WorldMapState.REGION))
		{
			return;
		}
	}

	/// <summary>
	/// The base-map view is stored under WorldMapState.REGION, and RegionButton returns early for
	/// that state.
	/// </summary>
	private void BaseMapUISetting()
	{
		this.WorldMapPopupViewState = WorldMapState.REGION;
		this.NodeItemClear();
		// The previous view's node root is destroyed before a new view is built, so node prefabs
		// from two views never stack under the map.
		if (this.worldMapPopupObject.nodeParent != null)
		{
			UnityEngine.Object.Destroy(this.worldMapPopupObject.nodeParent);
		}
		// Quest and base-map data load before the view is set up, because the NPC list below reads
		// worldmapQuestLst and basemapNpcInfo.
		this.QuestDataSetting();
		this.baseMapDataSetting();
		this.WoldMapViewSetting(WorldMapState.REGION);
		// The minimap sprite comes from the base-map entry, while the large background texture is
		// taken from the region-map entry.
		CommonMethod.SetSprite(this.worldMapPopupObject.MiniMap, this.worldmapTableInfo.baseMap.bg_image);
		this.worldMapPopupObject.WorldMapBG.mainTexture = (AssetBundleManager.instance.Load(this.worldmapTableInfo.regionMap.bg_image, true, false) as Texture);
		this.BaseMapPlayerSetting();
		// The NPC tab is selected by default each time the base map is built.
		this.BaseMapNpcListSetting(NPC_Info_Type.NPC);
	}

	/// <summary>
	/// Places a minimap icon for each party member whose world position can be found, using the
	/// field manager if present and the lobby otherwise.
	/// </summary>
	private void BaseMapPlayerSetting()
	{
		Vector3 playerPos = Vector3.zero;
		List<CrewInfo_Simple> list = null;
		if (UI_Party_mmo.instance != null)
		{
			list = UI_Party_mmo.instance.GetPlayerAll();
		}
		// Without a party list, a one-entry list is built for the local player alone; if neither
		// the field manager nor the lobby exists there is no way to find a position, so no icon is
		// placed.
		if (list == null)
		{
			list = new List<CrewInfo_Simple>();
			list.Add(new CrewInfo_Simple());
			list[0].localPlayer = true;
			if (WorldMap_FieldManager.instance != null)
			{
				list[0].objectID = WorldMap_FieldManager.instance.GetLocalPlayerController().objectID;
			}
			else
			{
				if (!(WorldMapLobby.instance != null))
				{
					return;
				}
				list[0].objectID = WorldMapLobby.instance.GetLocalPlayerObjectID();
			}
		}
		Vector2 minimapPos = Vector2.zero;
		for (int i = 0; i < list.Count; i++)
		{
			if (WorldMap_FieldManager.instance != null)
			{
				playerPos = WorldMap_FieldManager.instance.GetPlayerPosition(list[i].objectID);
			}
			else if (WorldMapLobby.instance != null)
			{
				Transform playerPosition = WorldMapLobby.instance.GetPlayerPosition(list[i].objectID);
				if (playerPosition != null)
				{
					playerPos = playerPosition.position;
				}
			}
			// A position equal to Vector3.zero is treated as unknown and gets no icon.
			if (!(playerPos == Vector3.zero))
			{
				minimapPos = this.GetUserMinimapPosition(playerPos);
				this.SetUserIcon(minimapPos, list[i].localPlayer);
			}
		}
	}

	/// <summary>
	/// Maps a world position linearly into minimap space using the current field area's bounds plus
	/// their offsets; with no area info it returns zero.
	/// </summary>
	private Vector2 GetUserMinimapPosition(Vector3 _userPos)
	{
		TableDataFieldArea fieldAreaInfo = WorldMap_Area.GetFieldAreaInfo(WorldMap_Area.LoadWorldMapAreaIndex());
		if (fieldAreaInfo == null)
		{
			return Vector2.zero;
		}
		Vector3 minPos;
		// The computed bounds are also stored in showMinAreaPos and showMaxAreaPos as a side
		// effect of every conversion.
		this.showMinAreaPos = (minPos = fieldAreaInfo.minPos + fieldAreaInfo.minOffSet);
		Vector3 areaMin = minPos;
		Vector3 maxPos;
		this.showMaxAreaPos = (maxPos = fieldAreaInfo.maxPos + fieldAreaInfo.maxOffSet);
		Vector3 areaMax = maxPos;
		Vector2 minimapPos = Vector2.zero;
		Vector3 areaSize = areaMax - areaMin;
		Vector3 userOffset = _userPos - areaMin;
		// X scales the world X offset to 0..512: for an area 1024 wide, a player 256 from the
		// minimum lands at 512 / 1024 * 256 = 128.
		minimapPos.x = 512f / areaSize.x * userOffset.x;
		// Y uses world Z and is shifted down by 512, so it runs from -512 at the area's minimum Z
		// to 0 at its maximum; for an area 2048 deep, a Z offset of 1024 gives 256 - 512 = -256.
		minimapPos.y = 512f / areaSize.z * userOffset.z - 512f;
		return minimapPos;
	}

	/// <summary>
	/// Re-parses the field-area table from its CSV, then, if the saved area index resolves to an
	/// entry, places the player icons against the fresh bounds.
	/// </summary>
	private void LoadFieldAreaInfo()
	{
		TableManager.instance.tableDataFieldArea = new TableParser<TableDataFieldArea>("Data/Table/GameData/World_FieldArea", E_TABLE_EXTENSION.CSV);
		TableDataFieldArea fieldAreaInfo = WorldMap_Area.GetFieldAreaInfo(WorldMap_Area.LoadWorldMapAreaIndex());
		if (fieldAreaInfo == null)
		{
			return;
		}
		this.BaseMapPlayerSetting();
	}

	/// <summary>
	/// Slot 0 of lstUserIcon is used for the local player; other members take the first inactive
	/// slot from index 1 upward and mark it active.
	/// </summary>
	private void SetUserIcon(Vector2 _minimapPos, bool _isLocalPlayer)
	{
		int iconIndex = 0;
		if (!_isLocalPlayer)
		{
			// If every slot from 1 up is active, iconIndex stays 0 and the local player's icon is moved
			// to this member's position.
			for (int i = 1; i < this.lstUserIcon.Count; i++)
			{
				if (!this.lstUserIcon[i].activeSelf)
				{
					iconIndex = i;
					this.lstUserIcon[i].SetActive(true);
					break;
				}
			}
		}
		else if (this.baseMapIdx.Equals(this.worldmapTableInfo.baseMap.reference_id))
		{
			// The local player's icon is shown only when baseMapIdx matches the table's base-map
			// reference ID; otherwise it is hidden, though it is still moved below.
			this.lstUserIcon[iconIndex].SetActive(true);
		}
		else
		{
			this.lstUserIcon[iconIndex].SetActive(false);
		}
		this.lstUserIcon[iconIndex].transform.localPosition = new Vector3(_minimapPos.x, _minimapPos.y, 0f);
	}

	/// <summary>
	/// Highlights the chosen tab: the matching button gets the "on" sprite and its effect object,
	/// the other two are switched off, then the NPC nodes and list are rebuilt for that type.
	/// </summary>
	private void BaseMapNpcListSetting(NPC_Info_Type type)
	{
		if (type.Equals(NPC_Info_Type.NPC))
		{
			this.worldMapPopupObject.NpcTypeButtons[0].normalSprite = "bg_tab_01_on";
			this.worldMapPopupObject.NpcTypeButtons[1].normalSprite = "bg_tab_01_off";
			this.worldMapPopupObject.NpcTypeButtons[2].normalSprite = "bg_tab_01_off";
			this.worldMapPopupObject.NpcTypeButtonsEff[0].gameObject.SetActive(true);
			this.worldMapPopupObject.NpcTypeButtonsEff[1].gameObject.SetActive(false);
			this.worldMapPopupObject.NpcTypeButtonsEff[2].gameObject.SetActive(false);
		}
		else if (type.Equals(NPC_Info_Type.MONSTER))
		{
			this.worldMapPopupObject.NpcTypeButtons[0].normalSprite = "bg_tab_01_off";
			this.worldMapPopupObject.NpcTypeButtons[1].normalSprite = "bg_tab_01_on";
			this.worldMapPopupObject.NpcTypeButtons[2].normalSprite = "bg_tab_01_off";
			this.worldMapPopupObject.NpcTypeButtonsEff[0].gameObject.SetActive(false);
			this.worldMapPopupObject.NpcTypeButtonsEff[1].gameObject.SetActive(true);
			this.worldMapPopupObject.NpcTypeButtonsEff[2].gameObject.SetActive(false);
		}
		else if (type.Equals(NPC_Info_Type.OTHER))
		{
			this.worldMapPopupObject.NpcTypeButtons[0].normalSprite = "bg_tab_01_off";
			this.worldMapPopupObject.NpcTypeButtons[1].normalSprite = "bg_tab_01_off";
			this.worldMapPopupObject.NpcTypeButtons[2].normalSprite = "bg_tab_01_on";
			this.worldMapPopupObject.NpcTypeButtonsEff[0].gameObject.SetActive(false);
			this.worldMapPopupObject.NpcTypeButtonsEff[1].gameObject.SetActive(false);
			this.worldMapPopupObject.NpcTypeButtonsEff[2].gameObject.SetActive(true);
		}
		this.NpcInfoSetting(type);
	}

	/// <summary>
	/// Rebuilds the minimap markers and scroll-list rows for one NPC category from basemapNpcInfo,
	/// matching each entry to a child of the node prefab by name.
	/// </summary>
	private void NpcInfoSetting(NPC_Info_Type type)
	{
		// Existing rows are hidden before the list is cleared, so old rows are not shown while the
		// new ones are built.
		for (int i = 0; i < this.ListItems.Count; i++)
		{
			if (this.ListItems[i].obj != null)
			{
				this.ListItems[i].obj.SetActive(false);
			}
		}
		this.ListItemClear();
		GameObject miniMapItemPrefab = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WorldMapMiniMapItem", true, false) as GameObject;
		// A fresh copy of the base map's node prefab is made on each call and parented under the
		// minimap at the origin with unit scale.
		GameObject nodePrefab = AssetBundleManager.instance.Load(this.worldmapTableInfo.baseMap.node_Prefab, true, false) as GameObject;
		if (nodePrefab != null)
		{
			this.worldMapPopupObject.npcNode = UnityEngine.Object.Instantiate<GameObject>(nodePrefab);
			if (this.worldMapPopupObject.npcNode != null)
			{
				this.worldMapPopupObject.npcNode.transform.parent = this.worldMapPopupObject.MiniMap.transform;
				this.worldMapPopupObject.npcNode.transform.localPosition = Vector3.zero;
				this.worldMapPopupObject.npcNode.transform.localScale = Vector3.one;
			}
		}
		// Only min(child nodes, NPC entries) entries are processed: with 10 child nodes and 12
		// entries, entries 10 and 11 are skipped.
		int itemCount = 0;
		int childCount = this.worldMapPopupObject.npcNode.transform.childCount;
		if (childCount < this.basemapNpcInfo.Count)
		{
			itemCount = childCount;
		}
		else
		{
			itemCount = this.basemapNpcInfo.Count;
		}
		GameObject npcListItemPrefab = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WorldMapNPCItem", true, false) as GameObject;
		for (int j = 0; j < itemCount; j++)
		{
			// Nodes are looked up by the string form of node_idx, so the prefab's child names must
			// equal those numbers; a missing node is logged and the entry skipped.
			Transform nodeTransform = this.worldMapPopupObject.npcNode.transform.Find(this.basemapNpcInfo[j].node_idx.ToString());
			if (nodeTransform == null)
			{
				LogMgr.Log(LogEnum.Default, string.Concat(new object[]
				{
					"SupportManager - NpcInfoSetting - Npc Node Find Error - node no : ",
					this.basemapNpcInfo[j].node_idx,
					", basemapobjectID : ",
					this.basemapNpcInfo[j].tbIdx
				}), new object[0]);
			}
			else if (this.basemapNpcInfo[j].obj_type.Equals((int)type) || this.basemapNpcInfo[j].obj_type.Equals(0))
			{
				// Entries of the selected type, plus entries with obj_type 0 (kept on every tab),
				// get a minimap marker built on their node.
				GameObject miniMapItem = NGUITools.AddChild(nodeTransform.gameObject, miniMapItemPrefab);
				miniMapItem.transform.localPosition = Vector3.zero;
				miniMapItem.transform.localScale = Vector3.one;
				miniMapItem.GetComponent<UI_WorldMapItem>().TYPE = WorldMapItemType.World_Icon;
				Transform child = miniMapItem.transform.Find("img_Icon");
				UISprite iconSprite = child.GetComponent<UISprite>();
				CommonMethod.SetSprite(iconSprite, this.basemapNpcInfo[j].icon);
				iconSprite.MakePixelPerfect();
				iconSprite.transform.localScale = new Vector3(this.basemapNpcInfo[j].icon_scale_x, this.basemapNpcInfo[j].icon_scale_y, 1f);
				// The icon's scale tween is set up here but left disabled; its from/to scales are
				// filled in further down.
				TweenScale iconTween = child.GetComponent<TweenScale>();
				iconTween.enabled = false;
				child = null;
				child = miniMapItem.transform.Find("img_Area");
				UISprite areaSprite = child.GetComponent<UISprite>();
				CommonMethod.SetSprite(areaSprite, this.basemapNpcInfo[j].area_imgae);
				areaSprite.MakePixelPerfect();
				areaSprite.transform.localScale = new Vector3(this.basemapNpcInfo[j].area_image_scale_x, this.basemapNpcInfo[j].area_image_scale_y, 1f);
				areaSprite.transform.localEulerAngles = new Vector3(0f, 0f, this.basemapNpcInfo[j].area_image_rotation_z);
				areaSprite.transform.localPosition = new Vector3(this.basemapNpcInfo[j].area_image_offset_x, this.basemapNpcInfo[j].area_image_offset_y, 0f);
				child = null;
				child = miniMapItem.transform.Find("Pivot/txt_Name_Tag");
				UILabel nameTagLabel = child.GetComponent<UILabel>();
				nameTagLabel.text = CommonMethod.GetLocalText(this.basemapNpcInfo[j].name_tag_id);
				nameTagLabel.transform.localPosition = new Vector3(this.basemapNpcInfo[j].name_tag_offset_x, this.basemapNpcInfo[j].name_tag_offset_y, 0f);
				child = null;
				child = miniMapItem.transform.Find("img_Quest");
				GameObject questMark = child.gameObject;
				questMark.SetActive(false);
				// The marker is kept inactive while being filled and activated only after its data
				// entry is added to ListItems.
				miniMapItem.gameObject.SetActive(false);
				GameObject npcListItem = null;
				// obj_type 0 entries get a marker on the map but no row in the scrollable list;
				// the row is named after node_idx.
				if (!this.basemapNpcInfo[j].obj_type.Equals(0))
				{
					npcListItem = NGUITools.AddChild(this.worldMapPopupObject.scrollGrid.gameObject, npcListItemPrefab);
					npcListItem.transform.localPosition = Vector3.zero;
					npcListItem.transform.localScale = Vector3.one;
					npcListItem.GetComponent<UI_WorldMapItem>().TYPE = WorldMapItemType.NPC_Item;
					npcListItem.GetComponent<UIDragScrollView>().scrollView = this.worldMapPopupObject.ScrollObj;
					npcListItem.name = this.basemapNpcInfo[j].node_idx.ToString();
				}
				NpcListItemData npcListItemData = new NpcListItemData();
				if (npcListItem != null)
				{
					npcListItemData.obj = npcListItem;
					npcListItemData.Eff = npcListItem.transform.Find("MapPointSelect").gameObject;
					npcListItemData.Eff.SetActive(false);
					npcListItemData.Button = npcListItem.transform.Find("btn_Move").gameObject;
					npcListItemData.Button.SetActive(false);
					npcListItem.transform.Find("Name").GetComponent<UILabel>().text = CommonMethod.GetLocalText(this.basemapNpcInfo[j].name);
					npcListItemData.QuestIcon = npcListItem.transform.Find("img_Quest").gameObject;
					npcListItemData.QuestIcon.SetActive(false);
					// A quest whose Npc_Id equals this entry's table index lights the row's quest
					// icon, the map marker's quest mark and the quest icon on the tab button for
					// obj_type 1, 2 or 3.
					for (int k = 0; k < this.worldmapQuestLst.Count; k++)
					{
						if (this.worldmapQuestLst[k].Npc_Id.Equals(this.basemapNpcInfo[j].tbIdx))
						{
							npcListItemData.QuestIcon.SetActive(true);
							questMark.SetActive(true);
							if (this.basemapNpcInfo[j].obj_type.Equals(1))
							{
								this.ButtonQuestIcon[0].SetActive(true);
							}
							else if (this.basemapNpcInfo[j].obj_type.Equals(2))
							{
								this.ButtonQuestIcon[1].SetActive(true);
							}
							else if (this.basemapNpcInfo[j].obj_type.Equals(3))
							{
								this.ButtonQuestIcon[2].SetActive(true);
							}
						}
					}
				}
				if (this.worldMapPopupObject.npcNode != null)
				{
					npcListItemData.NodeTw = iconTween;
					npcListItemData.Icon = iconSprite;
					npcListItemData.Area = areaSprite;
					npcListItemData.NameTag = nameTagLabel;
					npcListItemData.objType = this.basemapNpcInfo[j].obj_type;
					npcListItemData.NodeTw.from = npcListItemData.Icon.transform.localScale;
					// The tween grows the icon from its configured scale to 1.5 times it: a scale
					// of (0.8, 0.8, 1) tweens to (1.2, 1.2, 1.5).
					npcListItemData.NodeTw.to = new Vector3(npcListItemData.Icon.transform.localScale.x * 1.5f, npcListItemData.Icon.transform.localScale.y * 1.5f, npcListItemData.Icon.transform.localScale.z * 1.5f);
				}
				this.ListItems.Add(npcListItemData);
				miniMapItem.gameObject.SetActive(true);
			}
			else
			{
				// Entries from other tabs get no marker, but their pending quests still light the
				// quest icon on their own tab button.
				for (int l = 0; l < this.worldmapQuestLst.Count; l++)
				{
					if (this.worldmapQuestLst[l].Npc_Id.Equals(this.basemapNpcInfo[j].tbIdx))
					{
						if (this.basemapNpcInfo[j].obj_type.Equals(1))
						{
							this.ButtonQuestIcon[0].SetActive(true);
						}
						else if (this.basemapNpcInfo[j].obj_type.Equals(2))
						{
							this.ButtonQuestIcon[1].SetActive(true);
						}
						else if (this.basemapNpcInfo[j].obj_type.Equals(3))
						{
							this.ButtonQuestIcon[2].SetActive(true);
						}
					}
				}
			}
		}
		// The grid is repositioned and the scroll view reset after all rows are added, so rows
		// line up and the list starts at its top.
		this.worldMapPopupObject.scrollGrid.Reposition();
		this.worldMapPopupObject.ScrollObj.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// Converts a portal's end position from the portal table to minimap space; an unknown ID
	/// yields zero, and the Vector2 result becomes a Vector3 with z 0.
	/// </summary>
	private Vector3 GetIconMinimapPosition(int tableIdx)
	{
		Vector3 minimapPos = Vector3.zero;
		TableDataPortal data = TableManager.instance.tableDataPortal.GetData(tableIdx);
		if (data != null)
		{
			minimapPos = this.GetUserMinimapPosition(data.endPos);
		}
		return minimapPos;
	}

	/// <summary>
	/// Builds the sub-world view: one area item per regionmapInfo entry, placed on the node root's
	/// children named "1", "2", and so on.
	/// </summary>
	private void SubWorldUISetting()
	{
		this.WorldMapPopupViewState = WorldMapState.SUB_WORLD;
		this.NodeItemClear();
		if (this.worldMapPopupObject.nodeParent != null)
		{
			UnityEngine.Object.Destroy(this.worldMapPopupObject.nodeParent);
		}
		// Region data must be loaded before the loop, since regionmapInfo drives the item count.
		this.RegionMapDataSetting();
		this.WoldMapViewSetting(WorldMapState.SUB_WORLD);
		this.worldMapPopupObject.WorldMapBG.mainTexture = (AssetBundleManager.instance.Load(this.worldmapTableInfo.regionMap.bg_image, true, false) as Texture);
		GameObject nodeRootPrefab = AssetBundleManager.instance.Load(this.worldmapTableInfo.regionMap.node_prefab, true, false) as GameObject;
		GameObject nodeRoot = UnityEngine.Object.Instantiate<GameObject>(nodeRootPrefab);
		nodeRoot.transform.parent = this.worldMapPopupObject.WorldMapBG.transform;
		nodeRoot.transform.localPosition = Vector3.zero;
		nodeRoot.transform.localScale = Vector3.one;
		this.worldMapPopupObject.nodeParent = nodeRoot;
		GameObject areaItemPrefab = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WorldMapAreaItem", true, false) as GameObject;
		Transform regionNode = null;
		for (int i = 0; i < this.regionmapInfo.Count; i++)
		{
			// Node names are 1-based while the list is 0-based; the first missing node logs an
			// error and ends the loop, leaving the items already placed.
			regionNode = nodeRoot.transform.Find((i + 1).ToString());
			if (regionNode == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - SubWorldUISetting - Region Node Find Error", new object[0]);
				return;
			}
			GameObject areaItem = NGUITools.AddChild(regionNode.gameObject, areaItemPrefab);
			areaItem.transform.localPosition = Vector3.zero;
			areaItem.transform.localScale = Vector3.one;
			areaItem.GetComponent<UI_WorldMapItem>().TYPE = WorldMapItemType.Region_Item;
			this.NodeItems.Add(areaItem);
			// Entries with type 0 show only their localized name; other entries get the level
			// range added through AreaNameSetting.
			if (this.regionmapInfo[i].type.Equals(0))
			{
				areaItem.transform.Find("AreaName").GetComponent<UILabel>().text = CommonMethod.GetLocalText(this.regionmapInfo[i].name);
			}
			else
			{
				UILabel nameLabel = areaItem.transform.Find("AreaName").GetComponent<UILabel>();
				string localText = CommonMethod.GetLocalText(this.regionmapInfo[i].name);
				this.AreaNameSetting(nameLabel, localText, this.regionmapInfo[i].min_lv, this.regionmapInfo[i].max_lv);
			}
			GameObject pointMark = areaItem.transform.Find("Point").gameObject;
			// The point marker shows on the region whose ID equals the current base-map ID.
			if (this.regionmapInfo[i].id.Equals(this.currWorldMapData.baseMapId))
			{
				pointMark.SetActive(true);
			}
			else
			{
				pointMark.SetActive(false);
			}
			GameObject questMark = areaItem.transform.Find("img_Quest").gameObject;
			questMark.SetActive(false);
			questMark.transform.localPosition = this.QuestIconPosition1;
			// The quest mark shows if any quest's BaseMap_Id matches this region; later matches
			// only set it active again.
			for (int j = 0; j < this.worldmapQuestLst.Count; j++)
			{
				if (this.worldmapQuestLst[j].BaseMap_Id.Equals(this.regionmapInfo[i].id))
				{
					questMark.SetActive(true);
				}
			}
			GameObject iconObject = areaItem.transform.Find("img_Icon").gameObject;
			iconObject.SetActive(false);
			Transform flagTransform = areaItem.transform.Find("img_Flag");
			if (flagTransform != null)
			{
				flagTransform.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Prefixes the map name with its level range and colors the range using the NGUI color tag
	/// when the local player is below MinLv; MaxLv is shown but never compared.
	/// </summary>
	private void AreaNameSetting(UILabel lbCom, string MapName, int MinLv, int MaxLv)
	{
		int playerLevel = 0;
		// The player's level is read from the lobby controller in lobby-type scenes and from the
		// field controller in field scenes; any other scene, or a missing manager or controller,
		// leaves it at 0.
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		{
			if (WorldMapLobby.instance == null)
			{
				break;
			}
			WorldMap_PC_LobbyController lobbyPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
			if (lobbyPlayerController == null)
			{
				break;
			}
			playerLevel = lobbyPlayerController.level;
			break;
		}
		case E_SceneType.FIELD:
		{
			if (WorldMap_FieldManager.instance == null)
			{
				break;
			}
			WorldMap_PC_Controller fieldPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if (fieldPlayerController == null)
			{
				break;
			}
			playerLevel = fieldPlayerController.level;
			break;
		}
		}
		// Example: with a range of 20-30, a level-25 player sees "Lv20-30 Name" and a level-15
		// player sees the range wrapped in the color tag; at level 0 any MinLv above 0 is colored.
		if (playerLevel >= MinLv)
		{
			lbCom.text = string.Format("Lv{0}-{1} {2}", MinLv, MaxLv, MapName);
		}
		else
		{
			lbCom.text = string.Format("[FF0000]Lv{0}-{1}[-] {2}", MinLv, MaxLv, MapName);
		}
	}

	/// <summary>
	/// Picks the name-frame sprite: one sprite for CASTLE regions and another for every other
	/// region type.
	/// </summary>
	private string GetNameSprite(WorldMapRegionType _regionType)
	{
		if (_regionType != WorldMapRegionType.CASTLE)
		{
			return "guild_flag_03";
		}
		return "stage_map_line_cloud";
	}

	/// <summary>
	/// CASTLE regions get a fixed tinted color; every other region type uses white.
	/// </summary>
	private Color GetNameSpriteColor(WorldMapRegionType _regionType)
	{
		if (_regionType == WorldMapRegionType.CASTLE)
		{
			return new Color(1f, 0.29411766f, 0.29411766f);
		}
		return Color.white;
	}

	/// <summary>
	/// Builds the world view: one area item per worldmapInfo entry on the world node prefab, with
	/// level-range names, the current-region marker, quest marks, icons and castle flags.
	/// </summary>
	private void WorldMapUISetting()
	{
		this.WorldMapPopupViewState = WorldMapState.WORLD;
		this.NodeItemClear();
		if (this.worldMapPopupObject.nodeParent != null)
		{
			UnityEngine.Object.Destroy(this.worldMapPopupObject.nodeParent);
		}
		// World data must be loaded before the loop, since worldmapInfo drives the item count and
		// the panel pivot read at the end.
		this.WorldMapDataSetting();
		this.WoldMapViewSetting(WorldMapState.WORLD);
		this.worldMapPopupObject.MainWorld.mainTexture = (AssetBundleManager.instance.Load(this.worldmapTableInfo.worldMap.bgImage, true, false) as Texture);
		GameObject nodeRootPrefab = AssetBundleManager.instance.Load(this.worldmapTableInfo.worldMap.node_prefab, true, false) as GameObject;
		GameObject nodeRoot = UnityEngine.Object.Instantiate<GameObject>(nodeRootPrefab);
		nodeRoot.transform.parent = this.worldMapPopupObject.MainWorld.transform;
		nodeRoot.transform.localPosition = Vector3.zero;
		nodeRoot.transform.localScale = Vector3.one;
		this.worldMapPopupObject.nodeParent = nodeRoot;
		GameObject areaItemPrefab = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WorldMapAreaItem", true, false) as GameObject;
		Transform regionNode = null;
		for (int i = 0; i < this.worldmapInfo.Count; i++)
		{
			regionNode = nodeRoot.transform.Find((i + 1).ToString());
			if (regionNode == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - WorldMapUISetting - Region Node Find Error", new object[0]);
				return;
			}
			GameObject areaItem = NGUITools.AddChild(regionNode.gameObject, areaItemPrefab);
			areaItem.transform.localPosition = Vector3.zero;
			areaItem.transform.localScale = Vector3.one;
			areaItem.GetComponent<UI_WorldMapItem>().TYPE = WorldMapItemType.World_Item;
			areaItem.GetComponent<UI_WorldMapItem>().worldmapRegionType = (WorldMapRegionType)this.worldmapInfo[i].regionType;
			this.NodeItems.Add(areaItem);
			UILabel nameLabel = areaItem.transform.Find("AreaName").GetComponent<UILabel>();
			string localText = CommonMethod.GetLocalText(this.worldmapInfo[i].name);
			UISprite textFrame = areaItem.transform.Find("textFrame").GetComponent<UISprite>();
			// The text frame is enabled only for entries with regionType 2, the same value that
			// enables the castle-flag check below.
			textFrame.enabled = (this.worldmapInfo[i].regionType == 2);
			this.AreaNameSetting(nameLabel, localText, this.worldmapInfo[i].min_lv, this.worldmapInfo[i].max_lv);
			GameObject pointMark = areaItem.transform.Find("Point").gameObject;
			// The point marker shows on the entry whose ID equals the current region-map ID.
			if (this.worldmapInfo[i].id.Equals(this.currWorldMapData.regionMapId))
			{
				pointMark.SetActive(true);
			}
			else
			{
				pointMark.SetActive(false);
			}
			GameObject questMark = areaItem.transform.Find("img_Quest").gameObject;
			questMark.SetActive(false);
			questMark.transform.localPosition = this.QuestIconPosition2;
			for (int j = 0; j < this.worldmapQuestLst.Count; j++)
			{
				if (this.worldmapQuestLst[j].RegionMap_Id.Equals(this.worldmapInfo[i].id))
				{
					questMark.SetActive(true);
				}
			}
			UISprite iconSprite = areaItem.transform.Find("img_Icon").GetComponent<UISprite>();
			if (string.IsNullOrEmpty(this.worldmapInfo[i].icon))
			{
				iconSprite.gameObject.SetActive(false);
			}
			else
			{
				// Items with an icon get a taller collider (height 145, centered 50 up), so the
				// click area takes in the icon as well as the name.
				BoxCollider areaCollider = areaItem.GetComponent<BoxCollider>();
				areaCollider.center = new Vector3(0f, 50f, 0f);
				areaCollider.size = new Vector3(areaCollider.size.x, 145f, areaCollider.size.z);
				iconSprite.gameObject.SetActive(true);
				CommonMethod.SetSprite(iconSprite, this.worldmapInfo[i].icon);
			}
			Transform flagTransform = areaItem.transform.Find("img_Flag");
			if (flagTransform != null)
			{
				flagTransform.gameObject.SetActive(false);
				if (this.worldmapInfo[i].regionType == 2)
				{
					// List.Find returns 0 when no castle ID equals the region code, and the check
					// below treats 0 as no castle.
					int castleId = TableManager.instance.tableDataBaseCastle.GetIDList().Find((int id) => id == this.worldmapInfo[i].regionCode);
					if (castleId != 0)
					{
						// The flag is shown only when the castle row's onoffdisplay is 1.
						bool active = (TableManager.instance.tableDataBaseCastle.GetData(castleId).onoffdisplay == 1) ? true : false;
						flagTransform.gameObject.SetActive(active);
					}
				}
			}
		}
		// The panel moves by the pivot and its clip offset by the opposite amount, the usual NGUI
		// pairing that shifts the content while keeping the clip window in place.
		this.worldMapPopupObject.MainWorldPanel.transform.localPosition = new Vector3(this.worldmapTableInfo.regionMap.pivot, 0f, 0f);
		this.worldMapPopupObject.MainWorldPanel.clipOffset = new Vector2(this.worldmapTableInfo.regionMap.pivot * -1f, 0f);
	}
}
