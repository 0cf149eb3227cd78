/*
 * A portal marker in a field map. It builds a floating name tag from region table data and, each
 * frame, keeps the tag over the portal by projecting a world point through the main camera into
 * the UI camera. A mapIndex of -1 disables the object. Awake needs UI_WorldMap to find the UI
 * parent before PivotSetting and PotalLabelSetting run, and both map index 0 to region row 5. A
 * local player leaving the trigger closes the two-button tooltip. SendGoToField records the target
 * map and sends a reserve-field request, and SendGoToLobby asks the field manager to leave the
 * field.
 */
using UnityEngine;

public class WorldMap_Field_PotalTrigger : MonoBehaviour
{
	// 이동할 맵 인덱스
	public int mapIndex;
	public string mapName;
	public UILabel potalLable;

	/// <summary>
	/// Child anchor named UITransform; the label is placed at its position plus pivot.
	/// </summary>
	private Transform uiNameTransform;
	private Transform uiParent;
	private EventManager.Event _tooltipevent;
	private Vector3 labelPosion = new Vector3();
	private WorldMap_PC_Controller conLocal_PC = null;
	private GameObject obj_joystick = null;
	/// <summary>
	/// Filled from the region row's offsets, and stays zero if that row is missing.
	/// </summary>
	private Vector3 pivot = new Vector3(); 	// 라벨 위치 팩터

	void Awake()
	{
		// -1 marks a trigger with no destination, so the whole object is switched off.
		if(mapIndex == -1)
		{
			gameObject.SetActive(false);
			return;
		}

		uiNameTransform = transform.Find("UITransform");
		// Without UI_WorldMap, setup stops here and the label is neither cloned nor hidden.
		if(UI_WorldMap.instance == null)
			return;
		uiParent = UI_WorldMap.instance.transform.Find("UI/Camera");

		PivotSetting();
		PotalLabelSetting();

		// The tag starts hidden, and Update shows it once both cameras are available.
		potalLable.gameObject.SetActive(false);
		conLocal_PC = null;
	}

	private void Start()
	{
	}

	void OnDestroy()
	{
		// After setup the label is a clone parented under the UI camera, outside this object, so
		// it has to be destroyed here.
		if(potalLable != null)
		{
		    Object.Destroy(potalLable.gameObject);
		}
	}

	void Update()
	{
		if(mapIndex == -1)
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
			// The anchor plus pivot is projected to screen space by the main camera and back to
			// world space by the label's UI camera, so the tag overlays the portal.
			labelPosion = new Vector3(uiNameTransform.position.x + pivot.x, uiNameTransform.position.y + pivot.y, uiNameTransform.position.z + pivot.z);
			labelPosion = UI_Camera.GetCurrentCamera(potalLable.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(labelPosion));
			// In free-camera mode the tag is shown only when the projected point has positive z,
			// and hidden otherwise.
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
			// With the fixed camera the tag is always shown, with no z test.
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

	/// <summary>
	/// There is no tag check here; any collider carrying a PC controller counts, but only the local
	/// player closes the tooltip.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		WorldMap_PC_Controller conPCLobby = col.GetComponent<WorldMap_PC_Controller>();
		if(conPCLobby == null)
			return;
		
		if(WorldMap_FieldManager.instance.CheckLocalPlayer(conPCLobby.objectID) == true)
		{
			CommonMethod.CreateEventCloseTooltip_TwoBtn();
		}
	}

	public void OnClickCancel()
	{
	}

	// 이동할 필드 맵으로
	public void SendGoToField()
	{
		// The target map is stored on the packet manager before the reserve request goes out.
		WorldMap_PacketManager.instance.fieldMapID = mapIndex;

		// The request is built with the portal-warp protocol and the destination map index.
		MMO.Request_ReserveField _sendPkt = new MMO.Request_ReserveField(MMO.WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, mapIndex);
		WorldMap_PacketManager.instance.SendPacket(_sendPkt);
	}
	
	// 로비로 복귀 신청
	public void SendGoToLobby()
	{
		// The navigation reset runs only when a local PC controller is held.
		if(conLocal_PC != null)
			conLocal_PC.NavReset_EnterPortal();
		WorldMap_FieldManager.instance.OnClickFieldLeave();
	}

	private void PivotSetting()
	{
		int regionIndex = 0;
		// Map 0 reads region row 5, so mapIndex 0 gets row 5 and mapIndex 3 gets row 3.
		if(mapIndex.Equals(0))
		{
			regionIndex = 5;
		}
		else
		{
			regionIndex = mapIndex;
		}
		
		TableDataRegionWP tData = null;
		tData = TableManager.instance.tableDataRegionWP.GetData(regionIndex);
		if(tData == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PivotSetting - TableDataRegionWP data is null({0})", regionIndex);
			return;
		}
		
		pivot = new Vector3(tData.Offset_x, tData.Offset_y, tData.Offset_z);
	}
	
	private void PotalLabelSetting()
	{
		// The inspector label serves as a template, and its clone replaces potalLable only once
		// the region row is found.
		GameObject lobbyNameObj = Instantiate(potalLable.gameObject) as GameObject;
		if(lobbyNameObj == null)
			return;
		
		int regionIndex = 0;
		if(mapIndex.Equals(0))
		{
			regionIndex = 5;
		}
		else
		{
			regionIndex = mapIndex;
		}
		
		TableDataRegionWP tData = TableManager.instance.tableDataRegionWP.GetData(regionIndex);
		if(tData == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - TableDataRegionWP data is null({0})", regionIndex);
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
		
		// The clone is reparented under the UI camera with a reset transform, and Update sets its
		// real position later.
		potalLable.transform.parent = uiParent;
		potalLable.transform.position = Vector3.zero;
		potalLable.transform.rotation = Quaternion.identity;
		potalLable.transform.localScale = Vector3.one;
		potalLable.text = CommonMethod.GetLocalText(tData.nametag);
		potalLable.applyGradient = true;
		
		// fieldtype 0 and 1 pick the background, icon and gradient, and any other value keeps the
		// template's sprites. Colours are 0–255 channel values divided by 255 into Unity's 0–1
		// range, so 239/255 is about 0.937.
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
