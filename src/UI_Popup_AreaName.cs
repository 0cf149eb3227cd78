/*
 * Plays a banner with the area name and its safe or PK status when the player enters a new region
 * or area. Start registers handlers for four events. MoveFieldSetting stashes a region, position
 * and type that a later open event carrying region code 0 consumes once. The open handler resolves
 * a field-area table row from the region code and position. It takes the zone name from the
 * scene's localized name, replaced by the base-map name when one exists, and picks safe or PK
 * status from GlobalUtil.IsSafeZone. It then fills the labels and colour, starts a fade-in,
 * fade-out and hide chain, and sends the name to the minimap. The text stays hidden until the
 * first line tween finishes. Awake's Init caches every child and stops at the first one missing.
 */
using UnityEngine;

public class EventParamPopupAreaName : EventManager.EventParam
{
	public int WP_IDX;
	public NameType type;
	public enum NameType
	{
		NONE = 0,
		MOVE_REGION,
		MOVE_AREA,
	}
	public string _zonename;
}

/// <summary>
/// Payload read by both MoveFieldSetting and EventOpenPopup_AreaName; a regionCode of 0 on an open
/// means "use the stashed move values".
/// </summary>
public class EventParamPopupAreaName2 : EventManager.EventParam
{
	public int regionCode;
	public Vector3 pos;
	public NameType type;
	public enum NameType
	{
		NONE = 0,
		MOVE_REGION,
		MOVE_AREA,
	}
}

public class UI_Popup_AreaName : MonoBehaviour
{
	/// <summary>
	/// Indexes the FontColor array, and MAX sets its length.
	/// </summary>
	enum FONT_COLOR
	{
		LOBBY_TOP,
		LOBBY_BOTTOM,
		FIELD_TOP,
		FIELD_BOTTOM,
		MAX
	}
	enum AREA_TYPE
	{
		LOBBY,
		FIELD,
		MAX,
	}
	/// <summary>
	/// OFF (0) marks a safe zone and ON (1) a PK zone; this int is passed on as pkst.
	/// </summary>
	enum SWITCH
	{
		OFF,
		ON
	}

	enum TABLE_TYPE { REGION, FIELD, MAX }
	/// <summary>
	/// Indexes LineSprite and LineSpriteName, and MAX sets their length.
	/// </summary>
	enum SPRITE_TYPE
	{
		LINE0,
		LINE1,
		MAX
	}

	enum POTAL_IDX
	{
		SINGLE_LOBBY = 3,
		MMO_LOBBY = 9,
	}


	/// <summary>
	/// Stash written by MoveFieldSetting; FieldMoveIdx 0 means nothing is stashed.
	/// </summary>
	EventParamPopupAreaName2.NameType nameType;

	int FieldMoveIdx = 0;
	Vector3 FieldMovePos = Vector3.zero;

	EventParamPopupAreaName2 Currdata;
	UISprite[] LineSprite;

	UILabel AreaName;
	UILabel AreaType;
	Vector3[] FontColor;

	TweenAlpha AreaNameObjAlpha;
	string[] LineSpriteName;
	
	TweenPosition tweenPos_1;
	TweenPosition tweenPos_2;

	Transform img_BG;

	/// <summary>
	/// Public so they can be set per instance; Init copies the fade-in pair into the alpha tween
	/// and AlphaAnimaionRewind applies the fade-out pair.
	/// </summary>
	public float Ani_FadeInDelay = 2.0f;
	public float Ani_FadeInDuration = 2.0f;

	public float Ani_FadeOutDelay = 2.0f;
	public float Ani_FadeOutDuration = 2.0f;

	void Awake()
	{
		// On failure Awake only logs; every field after the failing child is left unassigned.
		if(Init() == false)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init error" );
			return;
		}
	}

	// Use this for initialization
	void Start ()
	{
		RegisterEventObject();
		
	}
	#region API
	void RegisterEventObject()
	{
		EventManager.EventObject obj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockNotice_Open_AreaName, this.gameObject);
		// All four handlers are bound to this gameObject and keyed on the UI_Common type hash.
		obj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eEventSlot.NONE, EventOpenPopup_AreaName, true);

		obj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockNotice_Close_LoadingSceneClose, this.gameObject);
		obj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eEventSlot.NONE, LoadingEventClosePopup, true);

		obj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockNotice_Open_FieldName, this.gameObject);
		obj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eEventSlot.NONE, EventOpenPopupField, true);

		obj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.Event_Info, (int)UnLockNotice_EventId.UnLockNotice_Move_FieldSetting, this.gameObject);
		obj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eEventSlot.NONE, MoveFieldSetting, true);

	}

	/// <summary>
	/// Records the values without showing anything; the code relies on the parameter being
	/// EventParamPopupAreaName2.
	/// </summary>
	void MoveFieldSetting(EventManager.EventParam data)
	{
		var data_ = data as EventParamPopupAreaName2;
		Currdata = data_;

		FieldMoveIdx = Currdata.regionCode;
		FieldMovePos = Currdata.pos;
		nameType = Currdata.type;
	}


	void EventOpenPopup_AreaName(EventManager.EventParam data)
	{
		EventParamPopupAreaName2 data_ = data as EventParamPopupAreaName2;

		Currdata = data_;

		int regionCode = Currdata.regionCode;
		Vector3 pos = Currdata.pos;
		EventParamPopupAreaName2.NameType type = Currdata.type;

		// 필드 무브의 값이 있으면 0으로 셋팅된 region, pos 값 다시 넣어준다

		if(regionCode == 0)
		{

			// Example: after MoveFieldSetting with region 5, position P and MOVE_AREA, an open
			// with region 0 uses 5, P and MOVE_AREA and resets FieldMoveIdx, so a second open with
			// region 0 returns here without showing anything.
			if (FieldMoveIdx == 0)
				return;

			regionCode = FieldMoveIdx;
			pos = FieldMovePos;
			type = nameType;

			FieldMoveIdx = 0;
		}

		
		string _zonename = string.Empty;
	
		E_SceneType SceneType = E_SceneType.NONE;
		UI_Popup_AreaName.TABLE_TYPE _tableType = UI_Popup_AreaName.TABLE_TYPE.MAX;

		// Safe zones give OFF (0) and anything else gives ON (1); the same value drives both the
		// status text and its colour.
		int PkstType = GlobalUtil.IsSafeZone(regionCode, pos) ? (int)SWITCH.OFF : (int)SWITCH.ON;
		int iconType = 0;

		// Area moves use TABLE_TYPE.FIELD and the FIELD scene type; the scene's fieldType_icon
		// goes to the minimap.
		if (type == EventParamPopupAreaName2.NameType.MOVE_AREA)
		{
			TableDataFieldArea table = WorldMap_Area.GetFieldAreaInfo(regionCode, pos);
			if (table == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "Fail. Not Found Portal Data");
				return;
			}
			// A missing area row or scene row aborts the whole banner, including the minimap
			// update.
			TableDataSceneInfo SceneType_ = TableManager.instance.tableDataSceneInfo.GetData(table.sceneNumber);
			if (SceneType_ == null)
				return;
		  
			_zonename = SceneType_.localizeName;

			TableDataBaseMap lookup = TableManager.instance.tableDataBaseMap.GetData(table.basemap_id);

			if (lookup != null)
			{
				_zonename = lookup.name;
			}
            
			SceneType = E_SceneType.FIELD;
			_tableType = UI_Popup_AreaName.TABLE_TYPE.FIELD;
			iconType = SceneType_.fieldType_icon;
		}
		else if (type == EventParamPopupAreaName2.NameType.MOVE_REGION)
		{
			int sceneNumber	= 0;
			int basemapId	= 0;
            
			E_SceneType thisSceneType	= GlobalUtil.GetApplicationLoaded_SceneType( null );

            // In a guild raid the region code is used directly as the scene number, and -1 is
            // passed to the base-map lookup, so the scene name stands unless that table has a row
            // for -1.
            if( thisSceneType == E_SceneType.GUILD_RAID )
            {
                sceneNumber = regionCode;
				basemapId	= -1;
            }
            else
            {
				// 포탈 데이터 가져옴
				TableDataFieldArea tableField = WorldMap_Area.GetFieldAreaInfo(regionCode, pos);

				if (tableField == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "Fail. Not Found Portal Data");
					return;
				}

				sceneNumber	= tableField.sceneNumber;
				basemapId	= tableField.basemap_id;
			}
		  
			TableDataSceneInfo SceneType_ = TableManager.instance.tableDataSceneInfo.GetData(sceneNumber);
			if (SceneType_ == null)
				return;

			_zonename = SceneType_.localizeName;

			TableDataBaseMap lookup = TableManager.instance.tableDataBaseMap.GetData(basemapId);
			if(lookup != null)
			{
				_zonename = lookup.name;
			}

			SceneType = E_SceneType.BASE;
			_tableType = UI_Popup_AreaName.TABLE_TYPE.REGION;
			iconType = SceneType_.fieldType_icon;
		}

		// With type NONE neither branch runs, so the banner still plays, with an empty name, table
		// type MAX and icon 0.
		AreaNameSetting((int)_tableType, _zonename, PkstType);             // 이름 맞추기
		ColorSetting((int)_tableType, SceneType, PkstType);                     // pk 색상 맞추기
		AlphaAnimation();                                                       // 떴다가 없어지는거 연출
		// Reads the already localized label text, so it must come after AreaNameSetting.
		UI_WorldMiniMap.instance.SetAreaName(AreaName.text, iconType);     // 미니맵 쪽에도 이름을 보여주기

		this.gameObject.SetActive(true);                                        // 푸시해줌
		// The object is activated first, then the text is hidden; ShowAreaName, hooked to
		// tweenPos_1 in Init, reveals it when that line tween finishes, while tweenPos_2 has no
		// callback.
		SetShowAreaName(false);                                                 // 이름 안보여주기
		if (tweenPos_1 != null)
		{
			tweenPos_1.ResetToBeginning();
			tweenPos_1.PlayForward();
		}
		if (tweenPos_2 != null)
		{
			tweenPos_2.ResetToBeginning();
			tweenPos_2.PlayForward();
		}
		
	}

	void EventOpenPopup(EventManager.EventParam data)
	{
	}

	/// <summary>
	/// Registered for the field-name open event, so that event currently has no visible effect.
	/// </summary>
	void EventOpenPopupField(EventManager.EventParam data)
	{
	}
	/// <summary>
	/// The loading-close event hides the banner immediately and drops the current data, whatever
	/// point the fade has reached.
	/// </summary>
	void LoadingEventClosePopup(EventManager.EventParam data)
	{
		Currdata = null;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Last step of the fade chain, set as the finish callback by AlphaAnimaionRewind.
	/// </summary>
	void EventClosePopup()
	{
		Currdata = null;
		this.gameObject.SetActive(false);
	}

	#endregion

	bool Init()
	{
		// Every array is sized from its enum's MAX, so a new enum entry needs a matching slot
		// filled below.
		LineSprite		= new UISprite[(int)SPRITE_TYPE.MAX];
		FontColor		= new Vector3[(int)FONT_COLOR.MAX];
		LineSpriteName	= new string[(int)SPRITE_TYPE.MAX];

		FontColor[(int)FONT_COLOR.LOBBY_TOP]		= new Vector3(255.0f, 233.0f, 131.0f);
		FontColor[(int)FONT_COLOR.LOBBY_BOTTOM]		= new Vector3(255.0f, 255.0f, 255.0f);
		FontColor[(int)FONT_COLOR.FIELD_TOP]		= new Vector3(149.0f, 197.0f, 255.0f);
		FontColor[(int)FONT_COLOR.FIELD_BOTTOM]		= new Vector3(255.0f, 255.0f, 255.0f);

		LineSpriteName[(int)SPRITE_TYPE.LINE0]		= "line_05";
		LineSpriteName[(int)SPRITE_TYPE.LINE1]		= "line_04";

		//Left Top
		Transform obj	= this.transform.Find("img_Line0");
		if(obj == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - img_Line0 is null");
			return false;
		}

		tweenPos_1 = obj.GetComponent<TweenPosition>();
		EventDelegate del = new EventDelegate(ShowAreaName);
		// Only the first line tween carries a callback; its finish is what makes the name, status
		// and background visible.
		tweenPos_1.SetOnFinished(del);


		LineSprite[(int)SPRITE_TYPE.LINE0]	= obj.GetComponent<UISprite>();
		if(LineSprite[(int)SPRITE_TYPE.LINE0] == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - img_Line0 - UISprite Component is null");
			return false;
		}


		//Right Bottom
		obj								= null;
		obj								= this.transform.Find("img_Line1");
		if(obj == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - img_Line1 is null");
			return false;
		}

		tweenPos_2 = obj.GetComponent<TweenPosition>();

		LineSprite[(int)SPRITE_TYPE.LINE1]	= obj.GetComponent<UISprite>();
		if(LineSprite[(int)SPRITE_TYPE.LINE1] == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - img_Line1 - UISprite Component is null");
			return false;
		}

		obj								= null;
		obj								= this.transform.Find("txt_AreaName");
		if(obj == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - txt_AreaName is null");
			return false;
		}

		AreaName						= obj.GetComponent<UILabel>();
		if(AreaName == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - txt_AreaName - UILabel Component is null");
			return false;
		}


		obj								= null;
		obj								= this.transform.Find("txt_AreaType");
		if(obj == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - txt_AreaType is null");
			return false;
		}

		AreaType						= obj.GetComponent<UILabel>();
		if(AreaType == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - AreaType - UILabel Component is null");
			return false;
		}

		AreaNameObjAlpha				= this.transform.GetComponent<TweenAlpha>();
		if(AreaNameObjAlpha == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - Panel_AreaName - TweenAlpha Component is null");
			return false;
		}

		UIPanel panel						= this.transform.GetComponent<UIPanel>();
		if (panel == null)
		{
			LogMgr.LogError(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - Init - Panel_AreaName - UIPanel Component is null");
			return false;
		}
		
		img_BG = this.transform.Find("img_BG");

		// The panel starts at alpha 0 with the tween disabled, so nothing shows until
		// AlphaAnimation enables the tween.
		panel.alpha							=0.0f;
		AreaNameObjAlpha.delay				= Ani_FadeInDelay;
		AreaNameObjAlpha.duration			= Ani_FadeInDuration;
		AreaNameObjAlpha.enabled			= false;

		SetShowAreaName(false);

		return true;
	}

	// AREA 연출
	void AlphaAnimation()
	{
		// Starts the chain fade-in → AlphaAnimaionRewind → fade-out → EventClosePopup; with the
		// default values it waits 2 s, fades in over 2 s, waits 2 s, fades out over 2 s, then
		// hides, about 8 s in all.
		AreaNameObjAlpha.delay				= Ani_FadeInDelay;
		AreaNameObjAlpha.from				= 0.0f;
		AreaNameObjAlpha.to					= 1.0f;

		EventDelegate del = new EventDelegate(AlphaAnimaionRewind);
		// SetOnFinished replaces any earlier callback, so a banner triggered during a fade-out
		// drops the pending EventClosePopup and begins a new cycle.
		AreaNameObjAlpha.SetOnFinished(del);


		// Resetting before enabling restarts from alpha 0 even if the previous banner was
		// mid-fade.
		AreaNameObjAlpha.ResetToBeginning();
		AreaNameObjAlpha.enabled			= true;
	}

	void AlphaAnimaionRewind()
	{
		AreaNameObjAlpha.delay				= Ani_FadeOutDelay;
		AreaNameObjAlpha.duration			= Ani_FadeOutDuration;
		AreaNameObjAlpha.from				= 1.0f;
		AreaNameObjAlpha.to					= 0.0f;

		EventDelegate del = new EventDelegate(EventClosePopup);
		AreaNameObjAlpha.SetOnFinished(del);

		AreaNameObjAlpha.ResetToBeginning();
		AreaNameObjAlpha.enabled			= true;
	}

	// PK neutral 부분
	void ColorSetting(int tableType, E_SceneType sceneType, int pkst)
	{
		// Only pkst affects the colour: OFF gives white, ON a tint built from 0–255 components
		// divided by 255, and any other value leaves the colour unchanged.
		if (pkst == (int)SWITCH.OFF)
		{
			AreaType.color = new UnityEngine.Color(1, 1, 1, 1);
		}
		else if (pkst == (int)SWITCH.ON)
		{
			AreaType.color = new UnityEngine.Color(1, 167f / 255f, 64f / 255f, 1);
		}
	}
	/// <summary>
	/// Applies the same colour rule as the overload above; the table arguments are not read.
	/// </summary>
	void ColorSetting(int tableType, TableDataRegionWP RegionTb, TableDataWP WpTb, TableDataPortal portal, TableDataSceneInfo scene, int pkst)
	{
		if (pkst == (int)SWITCH.OFF)
		{
			AreaType.color = new UnityEngine.Color(1, 1, 1, 1);
		}
		else if (pkst == (int)SWITCH.ON)
		{
			AreaType.color = new UnityEngine.Color(1, 167f / 255f, 64f / 255f, 1);
		}
	}

	// 이름 맞추기
	void AreaNameSetting(int tabletype, string nameTag, int pkst)
	{
		if (Currdata == null)
		{
			LogMgr.Log(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - AreaNameSetting - EventParamPopupAreaName data is null");
			return;
		}

		// nameTag is treated as a localization key, so the zone or base-map name found by the
		// caller is looked up here.
		AreaName.text = CommonMethod.GetLocalText(nameTag);



		//pk stete는?
		// pk = 0 세이프존 pk = 1 pk zone
		if (pkst.Equals((int)SWITCH.OFF))
		{
			AreaType.text = CommonMethod.GetLocalText("IDS_Mapname_SafeZone");
		}
		else
		{
			AreaType.text = CommonMethod.GetLocalText("IDS_Mapname_PKZone");
		}
	}
    
	/// <summary>
	/// Chooses the key by table type: REGION reads scene.localizeName, FIELD reads portal.nameTag,
	/// and any other type keeps an empty key.
	/// </summary>
	void AreaNameSetting(int tableType, TableDataRegionWP RegionTb, TableDataWP WpTb, TableDataPortal portal, int pkst, TableDataSceneInfo scene = null)
	{
		if (Currdata == null)
		{
			LogMgr.Log(LogEnum.Default, "UI_Popup_AreaName(UIRootCommon-CommonUI-Panel_AreaName) - AreaNameSetting - EventParamPopupAreaName data is null");
			return;
		}

		string nameTag = string.Empty;
        
		if (tableType.Equals((int)TABLE_TYPE.REGION))
		{
			nameTag = scene.localizeName;
		}
		else if (tableType.Equals((int)TABLE_TYPE.FIELD))
		{
			nameTag = portal.nameTag;
		}

		AreaName.text = CommonMethod.GetLocalText(nameTag);

		//pk stete는?
		// pk = 0 세이프존 pk = 1 pk zone
		if (pkst.Equals((int)SWITCH.OFF))
		{
			AreaType.text = CommonMethod.GetLocalText("IDS_Mapname_SafeZone");
		}
		else
		{
			AreaType.text = CommonMethod.GetLocalText("IDS_Mapname_PKZone");
		}
	}
	void ShowAreaName()
	{
		SetShowAreaName(true);
	}
	/// <summary>
	/// Shows or hides the name, status label and background together; Init and each open hide them,
	/// and the tweenPos_1 finish shows them.
	/// </summary>
	void SetShowAreaName(bool st)
	{
		// NGUI 출력 부분
		AreaName.gameObject.SetActive(st);
		AreaType.gameObject.SetActive(st);
		img_BG.gameObject.SetActive(st);
	}
}
