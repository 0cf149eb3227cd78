/*
 * A lobby portal marker that builds a name tag from region row mapIndex and keeps it over the
 * portal each frame, projecting through the main and UI cameras. A mapIndex of 0 disables the
 * object. Awake needs UI_WorldMap to find the UI parent before the pivot and label are built. When
 * the local lobby player leaves the trigger, the held controller is cleared and the two-button
 * tooltip closes. SendGoToField sends a portal-warp request with destination 0. The private and
 * guild lobby requests only log an error.
 */
using UnityEngine;

public class WorldMap_Lobby_PotalTrigger : MonoBehaviour
{
	// 이동할 맵 인덱스
	public int mapIndex;
	public string mapName;
	public UILabel potalLable;

	private Transform uiNameTransform;
	private Transform uiParent;
	private Vector3 labelPosion = new Vector3();
	/// <summary>
	/// Cleared in Awake and on local exit.
	/// </summary>
	private WorldMap_PC_LobbyController con_LocalPCLobby;
	private GameObject obj_joystick;
	private Vector3 pivot = new Vector3(); 	// 라벨 위치 팩터

	void Awake()
	{
		// In the lobby, 0 marks an unused portal, unlike the -1 used by the field trigger.
		if(mapIndex == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		
		uiNameTransform = transform.Find("UITransform");
		// Setup stops here when UI_WorldMap is missing, so the tag is neither cloned nor hidden.
		if(UI_WorldMap.instance == null)
			return;
		uiParent = UI_WorldMap.instance.transform.Find("UI/Camera");
		
		PivotSetting();
		PotalLabelSetting();
		
		// The cloned tag stays hidden until Update finds both cameras.
		potalLable.gameObject.SetActive(false);
		
		con_LocalPCLobby = null;
	}
	
	private void Start()
	{
	}
	
	void OnDestroy()
	{
		if(potalLable != null)
		{
			// The tag lives under the UI camera, not under this object, so it is destroyed
			// explicitly.
			Object.Destroy(potalLable.gameObject);
		}
	}
	
	void Update()
	{
		if(mapIndex == 0)
		{
			UpdateReturn();
			return;
		}
		
		if(UI_Camera.GetCurrentCamera(potalLable.transform) == null || Camera.main == null)
		{
			UpdateReturn();
			return;
		}
		
		if(GlobalUtil.GetUseFreeCamera() == true)
		{
			// The anchor plus pivot goes to the screen through the main camera, then back through
			// the UI camera. A non-positive z hides the tag.
			labelPosion = new Vector3(uiNameTransform.position.x + pivot.x, uiNameTransform.position.y + pivot.y, uiNameTransform.position.z + pivot.z);
			labelPosion = UI_Camera.GetCurrentCamera(potalLable.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(labelPosion));
			if(labelPosion.z > 0)
			{
				if(potalLable.gameObject.activeSelf == false)
					potalLable.gameObject.SetActive(true);
				
				potalLable.transform.position = labelPosion;
			}
			else
			{
				potalLable.gameObject.SetActive(false);
			}
		}
		else
		{
			// With the fixed camera the tag is shown every frame without a depth check.
			if(potalLable.gameObject.activeSelf == false)
			{
				potalLable.gameObject.SetActive(true);
			}
			
			labelPosion = new Vector3(uiNameTransform.position.x + pivot.x, uiNameTransform.position.y + pivot.y, uiNameTransform.position.z + pivot.z);
			potalLable.transform.position = UI_Camera.GetCurrentCamera(potalLable.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(labelPosion));
		}
	}
	
	void UpdateReturn()
	{
		if(potalLable.gameObject.activeSelf == true)
		{
			potalLable.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		// Only objects with a lobby controller count, and only the local one clears the held
		// reference and closes the tooltip.
		WorldMap_PC_LobbyController conPCLobby = col.GetComponent<WorldMap_PC_LobbyController>();
		if(conPCLobby == null)
			return;
		
		if(WorldMapLobby.instance.CheckLocalPlayer(conPCLobby.objectID) == true)
		{
			con_LocalPCLobby = null;
			CommonMethod.CreateEventCloseTooltip_TwoBtn();
		}
	}
	
	public void OnClickCancel()
	{
	}
	
	// 이동할 필드 맵으로
	public void SendGoToField()
	{
		// The destination sent is 0, not mapIndex.
		MMO.Request_PortalWarp _sendPkt = new MMO.Request_PortalWarp(MMO.WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, 0);
		WorldMap_PacketManager.instance.SendPacket(_sendPkt);
	}

	public void SendGoToPrivateLobby()
	{
		LogMgr.LogError(LogEnum.Default, "Not Use Web ============= SendGoToPrivateLobby");
	}

	public void SendGoToGuildLobby()
	{
		LogMgr.LogError(LogEnum.Default, "Not Use Web ============= SendGoToGuildLobby");
	}
	private void PivotSetting()
	{
		TableDataRegionWP tData = null;
		// The table row is keyed directly by mapIndex, with no remapping.
		tData = TableManager.instance.tableDataRegionWP.GetData(mapIndex);
		if(tData == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Lobby_PotalTrigger - PivotSetting - TableDataRegionWP data is null({0})", mapIndex);
			return;
		}
		
		pivot = new Vector3(tData.Offset_x, tData.Offset_y, tData.Offset_z);
	}
	
	private void PotalLabelSetting()
	{
		// The clone takes the place of potalLable only after the region row is found.
		GameObject lobbyNameObj = Instantiate(potalLable.gameObject) as GameObject;
		if(lobbyNameObj == null)
			return;
		
		TableDataRegionWP tData = TableManager.instance.tableDataRegionWP.GetData(mapIndex);
		if(tData == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - TableDataRegionWP data is null({0})", mapIndex);
			return;
		}
		
		potalLable = lobbyNameObj.GetComponent<UILabel>();
		if(potalLable == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - potalLable - UILabel Component is null");
			return;
		}
		
		Transform uiObj = potalLable.transform.Find("WorldMap_ObjectTagBG");
		if(uiObj == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - potalLable - PotalLabelSpriteObj BG is null");
			return;
		}
		UISprite BGsprite = uiObj.GetComponent<UISprite>();
		if(BGsprite == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - WorldMap_ObjectTagBG - UISprite Component is null");
			return;
		}
		
		uiObj = null;
		uiObj = potalLable.transform.Find("WorldMap_ObjectTagIcon");
		if(uiObj == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - potalLable - PotalLabelSpriteObj Icon is null");
			return;
		}
		UISprite Iconsprite = uiObj.GetComponent<UISprite>();
		if(Iconsprite == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - WorldMap_ObjectTagIcon - UISprite Component is null");
			return;
		}
		
		// Reparented under the UI camera with identity rotation and unit scale, and then
		// positioned by Update.
		potalLable.transform.parent = uiParent;
		potalLable.transform.position = Vector3.zero;
		potalLable.transform.rotation = Quaternion.identity;
		potalLable.transform.localScale = Vector3.one;
		potalLable.text = CommonMethod.GetLocalText(tData.nametag);
		potalLable.applyGradient = true;
		
		// fieldtype 0 and 1 choose the sprites and gradient, with channel values scaled from 0–255
		// into 0–1 (for example 175/255 ≈ 0.686). Other types keep the template's look.
		if(tData.fieldtype.Equals(0))
		{
			BGsprite.spriteName = "episode_complete_bg";
			Iconsprite.spriteName = "icon_lobby_name_02";	
			potalLable.gradientTop = new Color(255f/255f, 239f/255f, 162f/255f);
			potalLable.gradientBottom = new Color(230f/255f, 175f/255f, 84f/255f);
		}
		else if(tData.fieldtype.Equals(1))
		{
			BGsprite.spriteName = "episode_complete_bg_2";
			Iconsprite.spriteName = "icon_lobby_name_01";	
			potalLable.gradientTop = new Color(227f/255f, 251f/255f, 255f/255f);
			potalLable.gradientBottom = new Color(179f/255f, 220f/255f, 255f/255f);
		}
	}
}
