/*
 * Builds and clears the world map popup UI of SupportManager. MainWorldMapUISetting switches the
 * popup to the main world state and clears the items from an earlier build. It then loads the
 * background texture and a node prefab from the asset bundle manager and places one area item
 * under each numbered child node, marking the current map and any quest. WoldMapViewSetting
 * toggles the panels and top name buttons for each state, and in the REGION state fills the ticket
 * label from GetTicketCount. GetTicketCount reads an item count from the local player controller
 * of whichever scene is loaded. NodeItems, ListItems and lstUserIcon persist across calls, so the
 * clear methods release them before a rebuild.
 */
using UnityEngine;
using RENNOTIA;
public partial class SupportManager : MonoBehaviour
{
	#region 월드맵

	#region 월드맵 UI셋팅
	private void MainWorldMapUISetting()
	{
		/*메인월드 설정*/
		WorldMapPopupViewState = WorldMapState.MAIN_WORLD;
		// Items from an earlier build are destroyed first, then the old node prefab instance, so
		// only one set stays under the background.
		NodeItemClear();
		if (null != worldMapPopupObject.nodeParent)
		{
			Destroy(worldMapPopupObject.nodeParent);
		}

		// This runs before any item is built; the loop below reads mainWorldmapInfo,
		// currWorldMapData and worldmapQuestLst.
		MainWorldMapDataSetting();
		/*WorldMap 셋팅*/
		WoldMapViewSetting(WorldMapState.MAIN_WORLD);
		worldMapPopupObject.WorldMapBG.mainTexture = RENNOTIA.AssetBundleManager.instance.Load(worldmapTableInfo.worldMapList.bgImage) as Texture;

		GameObject nodeObj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load(worldmapTableInfo.worldMapList.node_prefab) as GameObject) as GameObject;
		// Parenting to the background with zero local position and unit scale keeps the node
		// layout relative to the map image.
		nodeObj.transform.parent = worldMapPopupObject.WorldMapBG.transform;
		nodeObj.transform.localPosition = Vector3.zero;
		nodeObj.transform.localScale = Vector3.one;
		// Kept so the next call can destroy this instance before making a new one.
		worldMapPopupObject.nodeParent = nodeObj;
		var mainWorldMapPopup = RENNOTIA.AssetBundleManager.instance.Load( "Prefabs/OutGame/OutGameEtc/UI_WorldMapAreaItem" ) as GameObject;
		Transform RegionKind = null;

		/*메인월드 아이템 셋팅*/
		for (int i = 0; i < mainWorldmapInfo.Count; i++)
		{
			// Child nodes are found by 1-based name: entry 0 goes under child "1", entry 1 under
			// "2", and so on. A missing child logs and returns, leaving earlier items built and
			// later ones not.
			RegionKind = nodeObj.transform.Find((i + 1).ToString());
			if(null == RegionKind)
			{
				LogMgr.LogError(LogEnum.Default,"SupportManager - MainWorldMapUISetting - Region Node Find Error");
				return;
			}
			var go = NGUITools.AddChild(RegionKind.gameObject, mainWorldMapPopup);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<UI_WorldMapItem>().TYPE = WorldMapItemType.MainWorld_Item;
			// Tracked so NodeItemClear destroys it on the next rebuild.
			NodeItems.Add(go);
			go.transform.Find("AreaName").GetComponent<UILabel>().text = CommonMethod.GetLocalText(mainWorldmapInfo[i].name);

			GameObject isThePoint = go.transform.Find("Point").gameObject;
			// The Point marker shows only on the entry whose id equals the current world map id.
			if (mainWorldmapInfo[i].id.Equals(currWorldMapData.worldMapId))
			{
				isThePoint.SetActive(true);
			}
			else
			{
				isThePoint.SetActive(false);
			}

			GameObject aboutQuest = go.transform.Find("img_Quest").gameObject;

			// The quest icon starts hidden at QuestIconPosition1 and is shown if any entry in
			// worldmapQuestLst has a matching WorldMap_Id; several matches just set it active
			// again.
			aboutQuest.SetActive(false);
			aboutQuest.transform.localPosition = QuestIconPosition1;

			for (int j = 0; j < worldmapQuestLst.Count; j++)
			{
				if (worldmapQuestLst[j].WorldMap_Id.Equals(mainWorldmapInfo[i].id))
				{
					aboutQuest.SetActive(true);
				}
			}

			GameObject iconObj = go.transform.Find("img_Icon").gameObject;
			iconObj.SetActive(false);
			// img_Flag is treated as optional, while the other Find results above are used without
			// a check.
			Transform nowMap = go.transform.Find("img_Flag");
			if(null != nowMap)
				nowMap.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroys each tracked node item, then empties the list; Unity defers Destroy to the end of
	/// the frame, so the objects still exist until then.
	/// </summary>
	private void NodeItemClear()
	{
		for (int i = 0; i < NodeItems.Count; i++)
		{
			Destroy(NodeItems[i].gameObject);
		}
		NodeItems.Clear();
	}

	/// <summary>
	/// Destroys npcNode, drops each item's component references, destroys its obj when one is set,
	/// and then empties the list.
	/// </summary>
	private void ListItemClear()
	{
		Destroy(worldMapPopupObject.npcNode);
		for (int i = 0; i < ListItems.Count; i++)
		{
			ListItems[i].Eff = null;		ListItems[i].Button = null;
			ListItems[i].Icon = null;		ListItems[i].Area = null;
			ListItems[i].NameTag = null;	ListItems[i].NodeTw = null;
			if (ListItems[i].obj != null)
			{
				Destroy(ListItems[i].obj);
			}
		}
		ListItems.Clear();
	}

	/// <summary>
	/// User icons are only hidden, not destroyed, so the list stays populated.
	/// </summary>
	private void UserIconClear()
	{
		for (int i = 0; i < lstUserIcon.Count; i++)
		{
			lstUserIcon[i].SetActive(false);
		}
	}

	/// <summary>
	/// Only indices 1 to 3 are labelled, with the world, region and base map names in that order;
	/// index 0 is left as is.
	/// </summary>
	private void TopButtonNameSetting()
	{
		worldMapPopupObject.RegionNameButtons[1].text = CommonMethod.GetLocalText(worldmapTableInfo.worldMap.name);
		worldMapPopupObject.RegionNameButtons[2].text = CommonMethod.GetLocalText(worldmapTableInfo.regionMap.name);
		worldMapPopupObject.RegionNameButtons[3].text = CommonMethod.GetLocalText(worldmapTableInfo.baseMap.name);
	}

	/// <summary>
	/// Each state sets the same panels, and the top buttons grow with depth: MAIN_WORLD shows none,
	/// WORLD shows 1, SUB_WORLD shows 1 and 2, REGION shows 1 to 3 plus the ticket count. Any other
	/// state value changes nothing.
	/// </summary>
	private void WoldMapViewSetting(WorldMapState state)
	{
		switch (state)
		{
			case WorldMapState.MAIN_WORLD:
				worldMapPopupObject.MainWorldScrollObj.gameObject.SetActive(false);
				worldMapPopupObject.WorldMapBG.gameObject.SetActive(true);
				worldMapPopupObject.ZoneMap.SetActive(false);
				worldMapPopupObject.ZoneInfo.SetActive(false);
				worldMapPopupObject.BlackBG.SetActive(false);
				
				worldMapPopupObject.RegionNameButtons[1].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.RegionNameButtons[2].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.RegionNameButtons[3].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.TicketCount.transform.parent.gameObject.SetActive(false);
				break;
			case WorldMapState.WORLD:
				worldMapPopupObject.MainWorldScrollObj.gameObject.SetActive(true);
				worldMapPopupObject.WorldMapBG.gameObject.SetActive(false);
				worldMapPopupObject.ZoneMap.SetActive(false);
				worldMapPopupObject.ZoneInfo.SetActive(false);
				worldMapPopupObject.BlackBG.SetActive(false);
				
				worldMapPopupObject.RegionNameButtons[1].transform.parent.gameObject.SetActive(true);
				worldMapPopupObject.RegionNameButtons[2].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.RegionNameButtons[3].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.TicketCount.transform.parent.gameObject.SetActive(false);
				break;
			case WorldMapState.SUB_WORLD:
				worldMapPopupObject.MainWorldScrollObj.gameObject.SetActive(false);
				worldMapPopupObject.WorldMapBG.gameObject.SetActive(true);
				worldMapPopupObject.ZoneMap.SetActive(false);
				worldMapPopupObject.ZoneInfo.SetActive(false);
				worldMapPopupObject.BlackBG.SetActive(false);

				worldMapPopupObject.RegionNameButtons[1].transform.parent.gameObject.SetActive(true);
				worldMapPopupObject.RegionNameButtons[2].transform.parent.gameObject.SetActive(true);
				worldMapPopupObject.RegionNameButtons[3].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.TicketCount.transform.parent.gameObject.SetActive(false);
				break;
			case WorldMapState.REGION:
				worldMapPopupObject.MainWorldScrollObj.gameObject.SetActive(false);
				worldMapPopupObject.WorldMapBG.gameObject.SetActive(true);
				worldMapPopupObject.ZoneMap.SetActive(true);
				worldMapPopupObject.ZoneInfo.SetActive(true);
				worldMapPopupObject.BlackBG.SetActive(true);

				worldMapPopupObject.RegionNameButtons[1].transform.parent.gameObject.SetActive(true);
				worldMapPopupObject.RegionNameButtons[2].transform.parent.gameObject.SetActive(true);
				worldMapPopupObject.RegionNameButtons[3].transform.parent.gameObject.SetActive(true);
				worldMapPopupObject.TicketCount.transform.parent.gameObject.SetActive(true);
				// The ticket count is read again each time the REGION view is shown.
				worldMapPopupObject.TicketCount.text = GetTicketCount().ToString();

				ButtonQuestIcon[ 0 ].SetActive( false );
				ButtonQuestIcon[ 1 ].SetActive( false );
				ButtonQuestIcon[ 2 ].SetActive( false );

				break;
		}
	}

	/// <summary>
	/// In MINE or CASTLE sub-scenes only the first top button stays visible, disabled and
	/// relabelled with the region map name. MINE also builds the NPC list with the OTHER type, and
	/// any other subtype re-enables button 1.
	/// </summary>
	private void ExceptionMapSetting()
	{
		E_FIELDSCENE_SUBTYPE subtype = GlobalUtil.GetApplicationLoaded_SubSceneType();

		switch ( subtype )
		{
			case E_FIELDSCENE_SUBTYPE.MINE:
			case E_FIELDSCENE_SUBTYPE.CASTLE:
				worldMapPopupObject.RegionNameButtons[3].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.RegionNameButtons[2].transform.parent.gameObject.SetActive(false);
				worldMapPopupObject.RegionNameButtons[1].transform.parent.GetComponent<UIButton>().enabled = false;
				worldMapPopupObject.RegionNameButtons[1].text = CommonMethod.GetLocalText(worldmapTableInfo.regionMap.name);
				if(subtype == E_FIELDSCENE_SUBTYPE.MINE)
				{
					BaseMapNpcListSetting(NPC_Info_Type.OTHER);
				}
				
				break;
			default:
				worldMapPopupObject.RegionNameButtons[1].transform.parent.GetComponent<UIButton>().enabled = true;	
				break;
		}
	}

	/// <summary>
	/// Returns the count of item id 57001001 from the local player: field scenes ask
	/// WorldMap_FieldManager, and the lobby-type and base scenes ask WorldMapLobby. A missing
	/// manager or player, or any other scene type, gives 0, and a negative count is clamped to 0.
	/// </summary>
	public int GetTicketCount()
	{
		int ticketCount = 0;

		E_SceneType newSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
		switch ( newSceneType )
		{
			case E_SceneType.FIELD:
				if (null == WorldMap_FieldManager.instance)
					break;

				WorldMap_PC_Controller fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if (null == fieldController)
					break;

				ticketCount = fieldController.GetItemCount(57001001u);
				break;
			case E_SceneType.PRIVATELOBBY:
			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
				if (null == WorldMapLobby.instance)
					break;
				
				WorldMap_PC_LobbyController player = WorldMapLobby.instance.GetLocalPlayerController();
				if (null == player)
				{
					LogMgr.LogError(LogEnum.Default,"SupportManager / GetTicketCount - Player Error");
					break;
				}

				ticketCount = player.GetItemCount(57001001u);
				break;
		}

		if (ticketCount < 0)
		{
			ticketCount = 0;
		}

		return ticketCount;
	}
	#endregion
	#endregion

	/// <summary>
	/// Only delegates to CommonMethod.ResetNavController.
	/// </summary>
	public void AutoMoveStop()
	{
		CommonMethod.ResetNavController();
	}
}
