/*
 * A portal trigger that sends the local player's warp request toward a sibling "WarpTarget" and
 * keeps a floating name label over the portal on the UI camera. Awake caches the warp target and,
 * when the world-map UI exists, reads the label offset and builds the label from table data keyed
 * by PotalIndex. Update projects the portal through the main camera to screen space and back
 * through the UI camera each frame, hiding the label when the index is 0 or a camera is missing.
 * OnDestroy removes the label, since it lives under the UI parent rather than this object.
 */
using UnityEngine;
using System;

public class WarpTrigger : MonoBehaviour 
{
	public int PotalIndex = 0;
	public int warpAreaIndex = 0;
	public UILabel potalLable = null;

	private Transform uiNameTransform = null;
	private Transform uiParent = null;
	private Transform myTransform = null;

	private Transform warpTarget = null;

	private Vector3 labelPosion = new Vector3();
	private Vector3 pivot = new Vector3();
	
	private string playerTag = "Player";
	
	void Awake()
	{
		myTransform = transform;

		// WarpTarget must be a sibling under the same parent as this trigger.
		warpTarget = myTransform.parent.Find("WarpTarget");
		
		if(warpTarget == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[WarpTrigger : Awake] Not Found WarpTarget Transform!!!!!!");
		}
		
		uiNameTransform = transform;

		// Without the world-map UI, neither the pivot nor the label is set up here.
		if(UI_WorldMap.instance == null)
			return;

		uiParent = UI_WorldMap.instance.gameObject.transform.Find("UI/Camera");
		
		PivotSetting();
		PotalLabelSetting();
	}

	void Update()
	{
		if (potalLable == null)
			return;

		if (PotalIndex.Equals(0))
		{
			UpdateReturn();
			return;
		}

		if(UI_Camera.GetCurrentCamera() == null || Camera.main == null)
		{
			UpdateReturn();
			return;
		}

		if (!potalLable.gameObject.activeSelf)
			potalLable.gameObject.SetActive(true);

		// The label anchor is the portal's world position plus the table offset.
		labelPosion = new Vector3(uiNameTransform.position.x + pivot.x, uiNameTransform.position.y + pivot.y, uiNameTransform.position.z + pivot.z);

		if (UI_Camera.GetCurrentCamera(potalLable.transform) != null)
			potalLable.transform.position = UI_Camera.GetCurrentCamera().ScreenToWorldPoint(Camera.main.WorldToScreenPoint(labelPosion));
	}

	void UpdateReturn()
	{
		if (potalLable.gameObject.activeSelf)
			potalLable.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (potalLable != null)
			Destroy(potalLable.gameObject);
	}

	void OnTriggerEnter(Collider col)
	{
		if (false == col.gameObject.CompareTag(playerTag))
			return;
		
		WorldMap_PC_Controller unit = col.gameObject.GetComponent<WorldMap_PC_Controller>();
		
		if (unit == null)
			return;
		
		// Only a player that is idle or moving can warp.
		if (!unit.IsIdleOrMoveState())
			return;
		
		if( false == WorldMap_FieldManager.instance.CheckLocalPlayer(unit.objectID))
			return;

		unit.SetWarpAreaIndex(warpAreaIndex);
		// Only the x and z of the warp target are sent; height is dropped.
		unit.SendWarp(new MMO.vector2(warpTarget.position.x, warpTarget.position.z));


		if (!PotalIndex.Equals(0))
			CommonMethod.CreateEventOpenPopupFieldName(PotalIndex);
	}

	void PivotSetting()
	{
		TableDataWP pivotData = null;
		pivotData = TableManager.instance.tableDataWP.GetData(PotalIndex);

		if (pivotData == null)
		{
			LogMgr.Log(LogEnum.Default, "WarpTrigger - PivotSetting - TableDataWP data is null({0})", PotalIndex);
			return;
		}

		// pivot stays zero when the table has no row for this index.
		pivot = new Vector3(pivotData.Offset_x, pivotData.Offset_y, pivotData.Offset_z);
	}

	void PotalLabelSetting()
	{
		if (PotalIndex.Equals(0))
			return;

		GameObject obj = ResourceManager.instance.LoadResource("Prefabs/OutGame/CommonLobby/WorldMap_ObjectTag");

		if (obj == null)
			return;
		// The label starts hidden; Update shows it once the cameras are ready.
		obj.gameObject.SetActive(false);

		TableDataWP wp_data = TableManager.instance.tableDataWP.GetData(PotalIndex);

		if (wp_data == null)
		{
			LogMgr.Log(LogEnum.Default, "WarpTrigger - PotalLabelSetting - TableDataWP data is null({0})", PotalIndex);
			return;
		}

		potalLable = obj.transform.GetComponent<UILabel>();

		if (potalLable == null)
		{
			LogMgr.Log(LogEnum.Default, "WarpTrigger - PotalLabelSetting - potalLable - UILabel Component is null");
			return;
		}

		Transform tmpTransform = potalLable.transform.Find("WorldMap_ObjectTagBG");
		
		if (tmpTransform == null)
		{
			LogMgr.Log(LogEnum.Default, "WarpTrigger - PotalLabelSetting - potalLable - PotalLabelSpriteObj BG is null");
			return;
		}

		UISprite bg = tmpTransform.GetComponent<UISprite>();
		
		if ( bg == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - WorldMap_ObjectTagBG - UISprite Component is null");
			return;
		}


		tmpTransform = null;
		tmpTransform = potalLable.transform.Find("WorldMap_ObjectTagIcon");
		
		if (tmpTransform == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - potalLable - PotalLabelSpriteObj Icon is null");
			return;
		}
		
		UISprite icon = tmpTransform.GetComponent<UISprite>();

		if ( icon == null)
		{
			LogMgr.Log(LogEnum.Default, "WorldMap_Field_PotalTrigger - PotalLabelSetting - WorldMap_ObjectTagIcon - UISprite Component is null");
			return;
		}

		// The label is moved under the UI camera with a reset transform so Update's positioning
		// starts from a clean pose.
		potalLable.transform.parent = uiParent;
		potalLable.transform.position = Vector3.zero;
		potalLable.transform.rotation = Quaternion.identity;
		potalLable.transform.localScale = Vector3.one;

		potalLable.text = CommonMethod.GetLocalText(wp_data.nametag);
		potalLable.applyGradient = true;


		// Field type picks sprites and gradient; colours are 0–255 RGB values divided by 255.
		// Other types keep the prefab's look.
		if (wp_data.fieldtype.Equals(E_FieldType.NONE))
		{
			bg.spriteName = "episode_complete_bg";
			icon.spriteName = "icon_lobby_name_02";
			potalLable.gradientTop = new Color(255 / 255f, 239 / 255f, 162 / 255f);
			potalLable.gradientBottom = new Color(230 / 255f, 175 / 255f, 84 / 255f);
		}
		else if (wp_data.fieldtype.Equals(E_FieldType.SAFETY))
		{
			bg.spriteName = "episode_complete_bg_2";
			icon.spriteName = "icon_lobby_name_01";
			potalLable.gradientTop = new Color(227 / 255f, 251 / 255f, 255 / 255f);
			potalLable.gradientBottom = new Color(179 / 255f, 220 / 255f, 255 / 255f);
		}
	}
}
