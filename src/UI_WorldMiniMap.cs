/*
 * Draws a scrolling minimap and its icons for the loaded scene. SetZoneNumber picks the map
 * texture and zone bounds from the minimap table, and collects the gate and portal icons into
 * iconList. Every frame Update calls DisplayMap, which turns the local player's world position
 * into map texels and moves the map container the opposite way so the player marker stays centred.
 * While the component is enabled, Dynamic_PositionUpdate_NGUI runs every half second. It asks the
 * field, lobby and party managers to write positions into the shared iconList, turns new entries
 * into UI children keyed by object ID, and places and shows or hides every icon.
 */
#define ENABLE_LOGS2

using System.Collections.Generic;
using UnityEngine;

public class UI_WorldMiniMap : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened minimap is the one reached through this field;
	/// UpdatePosition_Bonginseck goes through it to call UpdateIconUnit.
	/// </summary>
	public static UI_WorldMiniMap		instance;
	public GameObject					obj_title;
	public GameObject					obj_minimap_ngui;
	public GameObject					btn_world_map;

	/// <summary>
	/// Last texture loaded by Load_Minimap_Texture; it is assigned to the map UITexture only when
	/// the asset load returns a Texture.
	/// </summary>
	private Texture						texture_obj;
	private UITexture					spt_map_uitex;

	/// <summary>
	/// The Full_Sprite node that parents the map and every icon group; DisplayMap moves it so the
	/// map scrolls under the player.
	/// </summary>
	private Transform					obj_container;
	/// <summary>
	/// The "Player" child that Enable_SceneChange creates under PC; DisplayMap positions and
	/// rotates it, and does nothing to it while this is null.
	/// </summary>
	private Transform					tran_player;
	private Transform					obj_player;
	private Transform					obj_playerother;
	private Transform					obj_playerparty;
	private Transform					obj_npc;
	private Transform					obj_monster;
	private Transform					obj_monster_boss;
	private Transform					obj_monster_raidboss;
	private Transform					obj_guardian;
	private Transform					obj_bonginseck;
	private Transform					obj_bonginseck_kill;
	private Transform					obj_raid_gadget;
	private Transform					obj_portal;
	private Transform					obj_warpgate;
	private Transform					obj_island;
	private Transform					obj_portal_field_raid;
	private Transform					obj_portal_field_dungeon;
	private Transform					obj_single_dungeon;
	private Transform					obj_waypoint;
	private Transform					obj_mine;
	private Transform					obj_grass;
	private Transform					obj_skull;
	private Transform					obj_questGimmick;

	/// <summary>
	/// Templates under IconList: Awake hides them, and CreateComponent_IconUnit copies their
	/// texture and depth into each new icon instead of drawing them directly.
	/// </summary>
	private UITexture					texPlayer;
	private UITexture					texPlayerOther;
	private UITexture					texPlayerParty;
	private UITexture					texNPC;
	private UITexture					texMonster;
	private UITexture					texMonster_Boss;
	private UITexture					texMonster_RaidBoss;
	private UITexture					texGuardian;
	private UITexture					texBonginseck;
	private UITexture					texBonginseck_Kill;
	private UITexture					texGadget;
	private UITexture					texPortal;
	private UITexture					texWarpgate;
	private UITexture					texIsland;
	private UITexture					texPortal_field_raid;
	private UITexture					texPortal_field_dungeon;
	private UITexture					texSingle_dungeon;
	private UITexture					texWaypoint;
	private UITexture					texMine;
	private UITexture					texGrass;
	private UITexture					texSkull;
	private UITexture					texQuestGimmick;

	/// <summary>
	/// At most one of these is used for the player position; the lobby controller wins if both are
	/// set, and both are cleared on each scene change.
	/// </summary>
	private WorldMap_PC_LobbyController	lobby_pc_con;
	private WorldMap_PC_Controller		world_pc_con;
	/// <summary>
	/// Vector3.zero means the player has not been located yet; DisplayMap keeps looking up a
	/// controller while it stays zero and skips all drawing.
	/// </summary>
	private Vector3						player_localPos;
	private float						player_localRot;
	private Vector2						StartOffset;
	private Vector2						Offset_Axis;
	private Vector2						mapSize;
	/// <summary>
	/// Public so they can be set from outside, but SetAdjustImage(FieldMapInfo) overwrites both
	/// whenever a new map texture loads, and AdjustImage copies them back into FieldMapInfo every
	/// frame.
	/// </summary>
	public Vector2						Offset_UV;
	public Vector2						OffsetIcon_UV;
	/// <summary>
	/// Geometry of the current zone: size, axis offset, image offset, UV offsets and the
	/// AreaMin/AreaMax bounds used by IsAreaContain.
	/// </summary>
	private MiniMapInfo				FieldMapInfo;
	/// <summary>
	/// Shared buffer of icon descriptions; the gate list fills it, the position providers write
	/// into it every tick, and UpdateIconStatus reads it to create or refresh units.
	/// </summary>
	private List<IconInfo>				iconList;
	private int							current_scene_id;
	private int							current_zone_id;
	/// <summary>
	/// Zero means no dungeon was found for the scene, and UpdatePosition_Bonginseck does nothing
	/// while it is not positive.
	/// </summary>
	private int							Bonginseok_DungeonID;
	/// <summary>
	/// One IconUnit per object ID; the key is also the name of the icon's GameObject, which is how
	/// CreateComponent_IconUnit detects duplicates.
	/// </summary>
	private Dictionary<int, IconUnit>	listIconUnit = new Dictionary<int, IconUnit>();

	private UISprite					spt_lobby_icon;
	private UILabel						lbl_areaName;

	/// <summary>
	/// Base IDs for gate icons; the i-th position of a type gets base + i, so types stay apart only
	/// while each has fewer than 10000 entries (warp gates would reach 90000, the portal base).
	/// </summary>
	const int							uniqueID_Portal_Gate			= 90000;
	const int							uniqueID_Warp_Gate				= 80000;
	const int							uniqueID_Island					= 100000;
	const int							uniqueID_Portal_FieldRaid		= 140000;
	const int							uniqueID_Portal_FieldDungeon	= 150000;
	const int							uniqueID_Portal_SingleDungeon	= 160000;
	const int							uniqueID_Portal_Waypoint		= 170000;

	private E_SceneType					eCurrentSceneType;
	private E_FIELDSCENE_SUBTYPE		eCurrentSceneSubType;

	/// <summary>
	/// Scratch target for TryGetValue in UpdateIconUnit; its value after a call is only meaningful
	/// when that call returned true.
	/// </summary>
	private IconUnit					result_iconUnit = null;
	/// <summary>
	/// Cleared by SetZoneNumber when the area table turns the minimap off; Update then stops
	/// calling DisplayMap.
	/// </summary>
	private bool						isDisplaying = true;

	#region Initial
	/// <summary>
	/// Every Find path below must exist in the prefab, because GetComponent is called on the result
	/// without a null check.
	/// </summary>
	private void Awake()
	{
		instance				= this;
		spt_lobby_icon			= obj_title.transform.Find("spt_icon").GetComponent<UISprite>();
		lbl_areaName			= obj_title.transform.Find("txt_headline").GetComponent<UILabel>();
		obj_container			= obj_minimap_ngui.transform.Find("Full_Sprite").GetComponent<Transform>();
		spt_map_uitex			= obj_minimap_ngui.transform.Find("Full_Sprite/Map").GetComponent<UITexture>();
		obj_player				= obj_minimap_ngui.transform.Find("Full_Sprite/PC").GetComponent<Transform>();
		obj_playerother			= obj_minimap_ngui.transform.Find("Full_Sprite/PC_OTHER").GetComponent<Transform>();
		obj_playerparty			= obj_minimap_ngui.transform.Find("Full_Sprite/PC_PARTY").GetComponent<Transform>();
		obj_npc					= obj_minimap_ngui.transform.Find("Full_Sprite/NPC").GetComponent<Transform>();
		obj_monster				= obj_minimap_ngui.transform.Find("Full_Sprite/MONSTER").GetComponent<Transform>();
		obj_monster_boss		= obj_minimap_ngui.transform.Find("Full_Sprite/MONSTER_BOSS").GetComponent<Transform>();
		obj_monster_raidboss	= obj_minimap_ngui.transform.Find("Full_Sprite/MONSTER_RAIDBOSS").GetComponent<Transform>();
		obj_guardian			= obj_minimap_ngui.transform.Find("Full_Sprite/GUARDIAN").GetComponent<Transform>();
		obj_bonginseck			= obj_minimap_ngui.transform.Find("Full_Sprite/BONGINSECK").GetComponent<Transform>();
		obj_bonginseck_kill		= obj_minimap_ngui.transform.Find("Full_Sprite/BONGINSECK_KILL").GetComponent<Transform>();
		obj_raid_gadget			= obj_minimap_ngui.transform.Find("Full_Sprite/GADGET").GetComponent<Transform>();
		obj_portal				= obj_minimap_ngui.transform.Find("Full_Sprite/PORTAL").GetComponent<Transform>();
		obj_warpgate			= obj_minimap_ngui.transform.Find("Full_Sprite/WARPGATE").GetComponent<Transform>();
		obj_island				= obj_minimap_ngui.transform.Find("Full_Sprite/ISLAND").GetComponent<Transform>();
		obj_portal_field_raid	= obj_minimap_ngui.transform.Find("Full_Sprite/PORTAL_FIELD_RAID").GetComponent<Transform>();
		obj_portal_field_dungeon= obj_minimap_ngui.transform.Find("Full_Sprite/PORTAL_FIELD_DUNGEON").GetComponent<Transform>();
		obj_single_dungeon		= obj_minimap_ngui.transform.Find("Full_Sprite/SINGLE_DUNGEON").GetComponent<Transform>();
		obj_waypoint			= obj_minimap_ngui.transform.Find("Full_Sprite/WAYPOINT").GetComponent<Transform>();
		obj_mine				= obj_minimap_ngui.transform.Find("Full_Sprite/MINE").GetComponent<Transform>();
		obj_grass				= obj_minimap_ngui.transform.Find("Full_Sprite/GRASS").GetComponent<Transform>();
		obj_skull				= obj_minimap_ngui.transform.Find("Full_Sprite/SKULL").GetComponent<Transform>();
		obj_questGimmick		= obj_minimap_ngui.transform.Find("Full_Sprite/QUEST_GIMMICK").GetComponent<Transform>();

		texPlayer				= this.obj_minimap_ngui.transform.Find("IconList/spt_pc").GetComponent<UITexture>();
		texPlayerOther			= this.obj_minimap_ngui.transform.Find("IconList/spt_pc_other").GetComponent<UITexture>();
		texPlayerParty			= this.obj_minimap_ngui.transform.Find("IconList/spt_pc_party").GetComponent<UITexture>();
		texNPC					= this.obj_minimap_ngui.transform.Find("IconList/spt_npc").GetComponent<UITexture>();
		texMonster				= this.obj_minimap_ngui.transform.Find("IconList/spt_monster").GetComponent<UITexture>();
		texMonster_Boss			= this.obj_minimap_ngui.transform.Find("IconList/spt_monster_boss").GetComponent<UITexture>();
		texMonster_RaidBoss		= this.obj_minimap_ngui.transform.Find("IconList/spt_monster_raidboss").GetComponent<UITexture>();
		texGuardian				= this.obj_minimap_ngui.transform.Find("IconList/spt_guardian").GetComponent<UITexture>();
		texBonginseck			= this.obj_minimap_ngui.transform.Find("IconList/spt_bonginseck").GetComponent<UITexture>();
		texBonginseck_Kill		= this.obj_minimap_ngui.transform.Find("IconList/spt_bonginseck_kill").GetComponent<UITexture>();
		texGadget				= this.obj_minimap_ngui.transform.Find("IconList/spt_gadget").GetComponent<UITexture>();
		texPortal				= this.obj_minimap_ngui.transform.Find("IconList/spt_portal").GetComponent<UITexture>();
		texWarpgate				= this.obj_minimap_ngui.transform.Find("IconList/spt_warpgate").GetComponent<UITexture>();
		texIsland				= this.obj_minimap_ngui.transform.Find("IconList/spt_island").GetComponent<UITexture>();
		texPortal_field_raid	= this.obj_minimap_ngui.transform.Find("IconList/spt_portal_field_raid").GetComponent<UITexture>();
		texPortal_field_dungeon = this.obj_minimap_ngui.transform.Find("IconList/spt_portal_field_dungeon").GetComponent<UITexture>();
		texSingle_dungeon		= this.obj_minimap_ngui.transform.Find("IconList/spt_single_dungeon").GetComponent<UITexture>();
		texWaypoint				= this.obj_minimap_ngui.transform.Find("IconList/spt_waypoint").GetComponent<UITexture>();
		texMine					= this.obj_minimap_ngui.transform.Find("IconList/spt_gimick_mine").GetComponent<UITexture>();
		texGrass				= this.obj_minimap_ngui.transform.Find("IconList/spt_gimick_grass").GetComponent<UITexture>();
		texSkull				= this.obj_minimap_ngui.transform.Find("IconList/spt_gimick_skull").GetComponent<UITexture>();
		texQuestGimmick			= this.obj_minimap_ngui.transform.Find("IconList/spt_gimick_quest").GetComponent<UITexture>();

		// The templates only supply textures; hiding them keeps the source images off the map.
		texPlayer.gameObject.SetActive(false);
		texPlayerParty.gameObject.SetActive(false);
		texNPC.gameObject.SetActive(false);
		texMonster.gameObject.SetActive(false);
		texMonster_Boss.gameObject.SetActive(false);
		texMonster_RaidBoss.gameObject.SetActive(false);
		texGuardian.gameObject.SetActive(false);
		texBonginseck.gameObject.SetActive(false);
		texBonginseck_Kill.gameObject.SetActive(false);
		texGadget.gameObject.SetActive(false);
		texPortal.gameObject.SetActive(false);
		texWarpgate.gameObject.SetActive(false);
		texIsland.gameObject.SetActive(false);
		texPortal_field_raid.gameObject.SetActive(false);
		texPortal_field_dungeon.gameObject.SetActive(false);
		texSingle_dungeon.gameObject.SetActive(false);
		texWaypoint.gameObject.SetActive(false);
		texMine.gameObject.SetActive(false);
		texGrass.gameObject.SetActive(false);
		texSkull.gameObject.SetActive(false);
		texQuestGimmick.gameObject.SetActive(false);

		// Starts with no icon units; icons are only built later from iconList.
		listIconUnit.Clear();

		obj_title.SetActive(true);
		obj_minimap_ngui.SetActive(true);

		FieldMapInfo				= new MiniMapInfo();
		iconList					= new List<IconInfo>();

		iconList.Clear();
		current_scene_id			= 0;
		current_zone_id				= 0;
		Bonginseok_DungeonID		= 0;
		lobby_pc_con				= null;
		world_pc_con				= null;
		player_localPos				= Vector3.zero;
		// Scene types stay NONE until Enable_SceneChange, so DisplayMap finds no controller and
		// draws nothing before then.
		eCurrentSceneType			= E_SceneType.NONE;
		eCurrentSceneSubType		= E_FIELDSCENE_SUBTYPE.NONE;
	}

	// Destroy
	public void OnDestroy()
	{
		this.ClearUI();
	}

	// Setup
	public void Enable_SceneChange()
	{
		// Must run after a scene is loaded, since the scene type and subtype decide which managers
		// DisplayMap and the position updaters query.
		this.eCurrentSceneType		= GlobalUtil.GetApplicationLoaded_SceneType();
		this.eCurrentSceneSubType	= GlobalUtil.GetApplicationLoaded_SubSceneType();

		switch (this.eCurrentSceneType)
		{
			case E_SceneType.PRIVATELOBBY:
			case E_SceneType.GUILDLOBBY:
				{
					// Deactivating also fires OnDisable, which stops the repeating icon update;
					// the player icon is not created for these lobbies.
					this.gameObject.SetActive(false);
				}
				return;
			default:
				{
					// Activating fires OnEnable, and with it the half-second icon update, only
					// when the object was inactive before.
					this.gameObject.SetActive(true);
				}
				break;
		}

		// Dropping the old controllers and the position forces DisplayMap to look the local player
		// up again in the new scene.
		this.lobby_pc_con	= null;
		this.world_pc_con	= null;

		player_localPos = Vector3.zero;

		// Built from the hidden player template under PC; if a child named "Player" already
		// exists, nothing new is created.
		this.CreateComponent_IconUnit(
			this.obj_player,
			this.texPlayer,
			null,
			"Player",
			eICON_TYPE.PLAYER);

		// Looked up by name after creation because CreateComponent_IconUnit does not return the
		// new object.
		tran_player = obj_player.Find("Player");
	}
	#endregion Initial

	#region Update després de reiniciar la pàgina
	public void ClearUI()
	{
		// Stops the repeating icon update; it restarts only through another OnEnable.
		this.CancelInvoke("Dynamic_PositionUpdate_NGUI");
		DeleteChild(this.obj_player);
		DeleteChild(this.obj_playerother);
		DeleteChild(this.obj_playerparty);
		DeleteChild(this.obj_npc);
		DeleteChild(this.obj_monster);
		DeleteChild(this.obj_monster_boss);
		DeleteChild(this.obj_monster_raidboss);
		DeleteChild(this.obj_guardian);
		DeleteChild(this.obj_bonginseck);
		DeleteChild(this.obj_bonginseck_kill);
		DeleteChild(this.obj_raid_gadget);
		DeleteChild(this.obj_portal);
		DeleteChild(this.obj_warpgate);
		DeleteChild(this.obj_island);
		DeleteChild(this.obj_portal_field_raid);
		DeleteChild(this.obj_portal_field_dungeon);
		DeleteChild(this.obj_single_dungeon);
		DeleteChild(this.obj_waypoint);
		DeleteChild(this.obj_mine);
		DeleteChild(this.obj_grass);
		DeleteChild(this.obj_skull);
		DeleteChild(this.obj_questGimmick);

		// The units are removed from the dictionary here, while their GameObjects were queued for
		// destruction above.
		listIconUnit.Clear();
		this.iconList.Clear();

		this.lobby_pc_con	= null;
		this.world_pc_con	= null;

		player_localPos = Vector3.zero;

		// Returning to NONE means nothing is drawn until Enable_SceneChange runs again.
		this.eCurrentSceneType		= E_SceneType.NONE;
		this.eCurrentSceneSubType	= E_FIELDSCENE_SUBTYPE.NONE;
	}

	//	Eliminar el hijo del padre [_tranParent]
	private void DeleteChild(Transform _tranParent)
	{
		// A null parent is ignored, and only direct children are removed; Unity defers Destroy to
		// the end of the frame, so the children still count toward childCount while this loop
		// runs.
		if (_tranParent != null)
		{
			// Se puede llamar al destructor y eliminar a los hijos directamente desde dentro del bucle
			for (int iChildIndex = 0; iChildIndex < _tranParent.childCount; iChildIndex++)
			{
				GameObject childObj = _tranParent.GetChild(iChildIndex).gameObject;
				Destroy(childObj);
				childObj = null;
			}
		}
	}
	#endregion Update després de reiniciar la pàgina

	#region Configurar UI
	// Ajustar el renderitzat de l'activació
	public void OnEnable()
	{
		// Starts at once and repeats every 0.5 seconds; the method is named by string, so renaming
		// Dynamic_PositionUpdate_NGUI would stop the updates without a compile error.
		InvokeRepeating("Dynamic_PositionUpdate_NGUI", 0, 0.5f);
	}
	// Configurar el renderitzat no actiu
	public void OnDisable()
	{
		CancelInvoke("Dynamic_PositionUpdate_NGUI");
	}

	//	Crea la instància UI que representa l'objecte de destí en el mapa actual
	//	[_parentTran] : El pare transform que guardarà la instància de gameobject
	//	[_refTexture] : Refer icon
	//	[_iconUnit]: A iconinfo que ha sortit del gameobject creat
	//	[_newTagName] : Nom del gameObject
	//	[_eIconType] : El tipus d'icona que representa l'objecte de Transfo
	private void CreateComponent_IconUnit(Transform _parentTran, UITexture _refTexture, IconUnit _iconUnit, string _newTagName, eICON_TYPE _eIconType = eICON_TYPE.NONE)
	{
		// A missing parent or template means no icon at all, and the caller's IconUnit keeps a
		// null tran_ui.
		if (null == _parentTran || null == _refTexture)
		{
			return;
		}

		// Confirmar si ja hi ha el mateix nom
		for (int iChildIndex = 0; iChildIndex < _parentTran.transform.childCount; iChildIndex++)
		{
			Transform child_tran = _parentTran.GetChild(iChildIndex);
			if (null != child_tran && child_tran.name.CompareTo(_newTagName) == 0)
			{
				return;
			}
		}

		// Crear Component UI
		GameObject new_gameobj		= new GameObject();
		new_gameobj.name			= _newTagName;
		// Assigning parent keeps the world position, so localPosition is reset to zero right
		// after.
		new_gameobj.transform.parent = _parentTran;
		Transform new_tran			= new_gameobj.GetComponent<Transform>();
		UITexture new_texture		= new_gameobj.AddComponent<UITexture>();
		new_tran.localPosition		= Vector2.zero;
		new_texture.mainTexture		= _refTexture.mainTexture;
		new_texture.depth			= _refTexture.depth;
		// Sizes the widget to the copied texture's pixel size.
		new_texture.MakePixelPerfect();

		if (eICON_TYPE.PLAYER == _eIconType)
		{
			// Only the player marker gets this scale; other icons keep whatever scale they
			// received when parented.
			new_texture.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
		}

		// Establir textura per gameobject return
		if (null != _iconUnit)
		{
			// The Dynamic_PositionUpdate_NGUI loop moves and toggles icons only through this
			// transform.
			_iconUnit.tran_ui = new_gameobj.transform;
		}
	}
	#endregion Configurar UI

	#region Minimapa
	//	Calcular el desplaçament de les coordenades mundials presionades
	public void AdjustImage()
	{
		// Pushes the working fields into FieldMapInfo, so values changed through SetAdjustImage or
		// the public fields take effect on the next DisplayMap.
		this.FieldMapInfo.Offset_Axis	= this.Offset_Axis;
		this.FieldMapInfo.Size			= this.mapSize;
		this.FieldMapInfo.Offset_Image	= this.StartOffset;
		this.FieldMapInfo.Offset_UV		= this.Offset_UV;
		this.FieldMapInfo.OffsetIcon_UV	= this.OffsetIcon_UV;
	}

	//	Establir el format de mapa actual
	public void SetAdjustImage(Vector2 _mapSize, Vector2 _offset_Axis, Vector2 _offset_image, Vector2 _offset_uv, Vector2 _offseticon_uv)
	{
		// These values reach FieldMapInfo only through the next AdjustImage call.
		this.mapSize		= _mapSize;
		this.Offset_Axis	= _offset_Axis;
		this.StartOffset	= _offset_image;
		this.Offset_UV		= _offset_uv;
		this.OffsetIcon_UV	= _offseticon_uv;
	}

	//	Establir el format de mapa actual
	public void SetAdjustImage(MiniMapInfo _mapInfo)
	{
		// Copies in the opposite direction to AdjustImage; Load_Minimap_Texture uses it to pull
		// the newly computed zone geometry into the working fields.
		this.mapSize		= _mapInfo.Size;
		this.Offset_Axis	= _mapInfo.Offset_Axis;
		this.StartOffset	= _mapInfo.Offset_Image;
		this.Offset_UV		= _mapInfo.Offset_UV;
		this.OffsetIcon_UV	= _mapInfo.OffsetIcon_UV;
	}

	//	Display miniMap
	void Update()
	{
		if (this.isDisplaying)
		{
			// Runs every frame, while the icons only refresh on the half-second timer.
			this.DisplayMap();
		}
	}

	//	Establir la informació de mapa de fitxers
	public void SetZoneNumber(int _zoneID)
	{
		// The area table decides whether this area shows a minimap at all; if no row is found, the
		// minimap is shown.
		int iWorldMapAreaIdx	= WorldMap_Area.LoadWorldMapAreaIndex();
		var worldMapAreaData	= TableManager.instance.tableDataFieldArea.GetData(iWorldMapAreaIdx);

		if (null != worldMapAreaData && false == worldMapAreaData.use_minimap)
		{
			this.isDisplaying = false;
			this.DisableMapView();
			return;
		}
		else
		{
			this.isDisplaying = true;
			this.EnableMapView();
		}

		// Without the minimap table the view stays enabled but keeps its previous texture and
		// geometry.
		if (null == TableManager.instance.tableDataWorldMiniMap)
		{
			return;
		}

		// Actualitza la posició de la porta
		SetPosition_Gate(_zoneID);

		int iCurrentSceneID					= GlobalUtil.GetApplicationLoaded_SceneIndex();
		int iMap_DataCount					= TableManager.instance.tableDataWorldMiniMap.GetCount();
		for (int iMapDataIndex = 0; iMapDataIndex < iMap_DataCount; ++iMapDataIndex)
		{
			var pMap_Data = TableManager.instance.tableDataWorldMiniMap.GetDataByIndex(iMapDataIndex);
			// Rows without a texture path are skipped, since there would be nothing to load.
			if ((null == pMap_Data) ||
				(0 == pMap_Data.filePath.Length))
			{
				continue;
			}

			// The first row matching both the loaded scene index and the zone is used and ends the
			// search.
			if (iCurrentSceneID == pMap_Data.scenetotalID &&
				_zoneID == pMap_Data.zoneID)
			{
				this.FieldMapInfo.Reset();

				// Zone size is the extent of the row's bounds; for min_x -500 and max_x 1500 the
				// width is 2000 world units.
				Vector2 vecMapSize	= new Vector2((pMap_Data.max_x - pMap_Data.min_x), (pMap_Data.max_y - pMap_Data.min_y));
				Vector2 vecMapMin	= new Vector2(pMap_Data.min_x, pMap_Data.min_y);
				Vector2 vecMapImage	= new Vector2(pMap_Data.offset_x, pMap_Data.offset_y);
				Vector2 vecMapIcon	= new Vector2(pMap_Data.offseticon_x, pMap_Data.offseticon_y);

				this.FieldMapInfo.init(vecMapSize, vecMapMin, Vector2.zero, vecMapImage, vecMapIcon, new Vector2(pMap_Data.min_x, pMap_Data.min_y), new Vector2(pMap_Data.max_x, pMap_Data.max_y));
				// Loads the texture only when the scene or zone changed, and also sets the image
				// offset from the texture size.
				this.Load_Minimap_Texture(iCurrentSceneID, pMap_Data);

				this.SetBonginseokDungeonID();

				return;
			}
		}
	}

	//	Obtener ID de mazmorra de Bonguinseok
	private void SetBonginseokDungeonID()
	{
		// Looks only at the three named high-difficulty and low-difficulty maps, matched
		// case-insensitively; any other scene leaves Bonginseok_DungeonID unchanged.
		if (null != WorldMap_FieldManager.instance)
		{
			string sLoadedMapName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

			// Mapa de alta dificultad
			if (sLoadedMapName.Equals("Level_Mmo01_A", System.StringComparison.OrdinalIgnoreCase)
			||	sLoadedMapName.Equals("Level_Mmo01_B", System.StringComparison.OrdinalIgnoreCase)
			||	sLoadedMapName.Equals("Level_Mmo01_C", System.StringComparison.OrdinalIgnoreCase))
			{
				int iRegionIndex_A = GlobalUtil.GetApplicationLoaded_Region("Level_Mmo01_A");
				int iRegionIndex_B = GlobalUtil.GetApplicationLoaded_Region("Level_Mmo01_B");
				int iRegionIndex_C = GlobalUtil.GetApplicationLoaded_Region("Level_Mmo01_C");

				this.Bonginseok_DungeonID = WorldMap_PortalManager.instance.GetRegionIncludeDungeon(iRegionIndex_A);
				this.Bonginseok_DungeonID = WorldMap_PortalManager.instance.GetRegionIncludeDungeon(iRegionIndex_B);
				this.Bonginseok_DungeonID = WorldMap_PortalManager.instance.GetRegionIncludeDungeon(iRegionIndex_C);
			}
			// Mapa de baja dificultad
			else if (sLoadedMapName.Equals("Level_Mmo02_A", System.StringComparison.OrdinalIgnoreCase)
				 ||  sLoadedMapName.Equals("Level_Mmo02_B", System.StringComparison.OrdinalIgnoreCase)
				 ||  sLoadedMapName.Equals("Level_Mmo02_C", System.StringComparison.OrdinalIgnoreCase))
			{
				int iRegionIndex_A = GlobalUtil.GetApplicationLoaded_Region("Level_Mmo02_A");
				int iRegionIndex_B = GlobalUtil.GetApplicationLoaded_Region("Level_Mmo02_B");
				int iRegionIndex_C = GlobalUtil.GetApplicationLoaded_Region("Level_Mmo02_C");

				this.Bonginseok_DungeonID = WorldMap_PortalManager.instance.GetRegionIncludeDungeon(iRegionIndex_A);
				this.Bonginseok_DungeonID = WorldMap_PortalManager.instance.GetRegionIncludeDungeon(iRegionIndex_B);
				this.Bonginseok_DungeonID = WorldMap_PortalManager.instance.GetRegionIncludeDungeon(iRegionIndex_C);
			}
		}
	}

	//	Establir posició de gateway
	public void SetPosition_Gate(int _portalArea)
	{
		// Clearing here also drops any dynamic entries the providers had written, until the next
		// tick fills them in again.
		if (null != WorldMap_PortalManager.instance)
		{
			this.iconList.Clear();

			//  Portal
			this.GetPathType_PosList(_portalArea, PathType.PORTAL, this.iconList);
			//  Portal de raid
			this.GetPathType_PosList(_portalArea, PathType.WARPGATE, this.iconList);
			//  Island
			this.GetPathType_PosList(_portalArea, PathType.ISLAND, this.iconList);
			//  Waypoint
			this.GetPathType_PosList(_portalArea, PathType.WAYPOINT, this.iconList);

			//  Portal de Raid de campo
			this.GetPathType_PosList(_portalArea, PathType.PORTAL_FIELD_RAID, this.iconList);
			//  Portal de Mazmorra de campo
			this.GetPathType_PosList(_portalArea, PathType.PORTAL_FIELD_DUNGEON, this.iconList);

			//	Single Dungeon
			this.GetPathType_PosList(_portalArea, PathType.SINGLE_DUNGEON, this.iconList);
		}
	}

	/// <summary>
	/// Appends one IconInfo per position of one gate type, with IDs that follow from the type's
	/// base ID.
	/// </summary>
	private void GetPathType_PosList(int _portalArea, PathType _ePathType, List<IconInfo> refContainer)
	{
		if (null == refContainer)
		{
			return;
		}

		List<Vector3> portalPos		= new List<Vector3>();
		int iSceneTotalID			= GlobalUtil.GetApplicationLoaded_SceneIndex();
		int iRegionIndex			= GlobalUtil.GetApplicationLoaded_Region();
		// Positions come from the portal manager for the current region, scene and the given area.
		portalPos = WorldMap_PortalManager.instance.GetRegionTypePos(iRegionIndex, iSceneTotalID, _portalArea, _ePathType);

		if (portalPos.Count > 0)
		{
			eICON_TYPE newIconType	= eICON_TYPE.NONE;
			// A path type with no case keeps NONE and -1, giving IDs -1, 0, 1 and so on;
			// UpdateIconStatus creates no unit for NONE.
			int newObjectID			= -1;
			switch (_ePathType)
			{
				case PathType.PORTAL:
					{
						newIconType	= eICON_TYPE.PORTAL;
						newObjectID	= uniqueID_Portal_Gate;
					}
					break;

				case PathType.WARPGATE:
					{
						newIconType	= eICON_TYPE.WARPGATE;
						newObjectID	= uniqueID_Warp_Gate;
					}
					break;

				case PathType.ISLAND:
					{
						newIconType	= eICON_TYPE.ISLAND;
						newObjectID	= uniqueID_Island;
					}
					break;

				case PathType.PORTAL_FIELD_RAID:
					{
						newIconType	= eICON_TYPE.PORTAL_FIELD_RAID;
						newObjectID	= uniqueID_Portal_FieldRaid;
					}
					break;

				case PathType.PORTAL_FIELD_DUNGEON:
					{
						newIconType	= eICON_TYPE.PORTAL_FIELD_DUNGEON;
						newObjectID	= uniqueID_Portal_FieldDungeon;
					}
					break;

				case PathType.SINGLE_DUNGEON:
					{
						newIconType	= eICON_TYPE.SINGLE_DUNGEON;
						newObjectID	= uniqueID_Portal_SingleDungeon;
					}
					break;

				case PathType.WAYPOINT:
					{
						newIconType	= eICON_TYPE.WAYPOINT;
						newObjectID	= uniqueID_Portal_Waypoint;
					}
					break;

				default:
					break;
			}

			for (int i = 0; i < portalPos.Count; i++)
			{
				IconInfo _iconInfo	= new IconInfo();
				_iconInfo.iconType	= newIconType;
				_iconInfo.position	= portalPos[i];
				// For three portals the IDs are 90000, 90001 and 90002, so they stay the same each
				// time the list is rebuilt for the same area.
				_iconInfo._objectID	= newObjectID + i;
				// Gate icons start visible, and the Dynamic_PositionUpdate_NGUI loop never resets
				// their status.
				_iconInfo._status	= true;

				// An entry with exactly the same position as one already listed, of any type, is
				// skipped, so only the first of overlapping gates is kept.
				if (refContainer.Exists(s => s.position == _iconInfo.position) == false)
				{
					refContainer.Add(_iconInfo);
				}
			}
		}
	}

	//	Cargar el format de mapa de fitxers
	private void Load_Minimap_Texture(int _scenetotalID, TableDataWorldMiniMap _minimapInfo)
	{
		// Skips the asset load when the scene and zone match the last load.
		if (this.current_scene_id == _scenetotalID &&
			this.current_zone_id == _minimapInfo.zoneID)
		{
			return;
		}
		else
		{
			// The IDs are stored before loading, so a failed load is not retried for the same
			// scene and zone.
			this.current_scene_id	= _scenetotalID;
			this.current_zone_id	= _minimapInfo.zoneID;
		}

		this.texture_obj			= RENNOTIA.AssetBundleManager.instance.Load(_minimapInfo.filePath) as Texture;

		if (null == texture_obj)
		{
			return;
		}

		// Half the texture size is compared with half of 1024: a 2048 texture gives 1024 - 512 =
		// 512; a 1024 texture gives 0; a 512 texture gives |256 - 512| = 256.
		Vector2 vecTextureSize	= new Vector2(texture_obj.width, texture_obj.height) * 0.5f;
		Vector2 vecSizeMax		= new Vector2(1024, 1024) * 0.5f;	//	1024
		Vector2 vecOffsetUVFix	= Vector2.zero;

		vecOffsetUVFix.x		= Mathf.Abs(vecTextureSize.x - vecSizeMax.x);
		vecOffsetUVFix.y		= Mathf.Abs(vecTextureSize.y - vecSizeMax.y);

		// The texel offset is stored in FieldMapInfo first and then copied into the working
		// fields, so the next AdjustImage keeps it.
		this.FieldMapInfo.Offset_Image = vecOffsetUVFix;
		this.SetAdjustImage(this.FieldMapInfo);
		

		if (null != texture_obj)
		{
			spt_map_uitex.mainTexture = texture_obj;
		}
	}

	//	Seleccionar el mapa actual
	public void DisplayMap()
	{
		// Obtén un objeto de jugador
		if (Vector3.zero == player_localPos)
		{
			// The controller is looked up by scene type; lobby and base scenes use the lobby's
			// controller, and field, dungeon and guild raid use the field manager's.
			switch (this.eCurrentSceneType)
			{
				case E_SceneType.LOBBY:
				case E_SceneType.BASE:
					{
						if (null == this.lobby_pc_con)
						{
							this.lobby_pc_con = WorldMapLobby.instance.GetLocalPlayerController();
						}
					}
					break;

				case E_SceneType.FIELD:
				case E_SceneType.DUNGEON:
				case E_SceneType.GUILD_RAID:
					{
						if (null == this.world_pc_con)
						{
							this.world_pc_con = WorldMap_FieldManager.instance.GetLocalPlayerController();
						}
					}
					break;

				default:
					break;
			}
		}

		// Read every frame once a controller is set, so the marker follows the live transform.
		if (null != lobby_pc_con)
		{
			player_localPos = lobby_pc_con.transform.localPosition;
		}
		else if (null != world_pc_con)
		{
			player_localPos = world_pc_con.transform.localPosition;
		}


		if (null != lobby_pc_con)
		{
			// Only the yaw is kept, because the map is a top-down view.
			player_localRot = lobby_pc_con.transform.localRotation.eulerAngles.y;
		}
		else if (null != world_pc_con)
		{
			player_localRot = world_pc_con.transform.localRotation.eulerAngles.y;
		}

		// Nothing moves until the player has a non-zero position and the map texture exists.
		if (player_localPos != Vector3.zero && spt_map_uitex != null)
		{
			this.AdjustImage();

			// Uses a fixed 512 texel map with no image offset. Example: position (150, y, 250),
			// axis offset (100, 200), zone size (200, 200) and zero icon UV give (0.25, 0.25) *
			// 512 = (128, 128).
			Vector2 pos_converttexel = this.ConvertPositionToTexel(
				player_localPos,
				this.FieldMapInfo.Size,
				this.FieldMapInfo.Offset_Axis,
				new Vector2(512, 512),
				Vector2.zero,
				this.FieldMapInfo.OffsetIcon_UV);

			// With an image offset of (512, 512) from a 2048 texture, the result is (512, 512) -
			// (128, 128) = (384, 384).
			Vector2 temp_offset = this.FieldMapInfo.Offset_Image - pos_converttexel;

			if (null != obj_player && null != tran_player)
			{
				// The player marker gets the negated offset and the container the positive one;
				// these cancel, so the marker stays at the container parent's origin while the map
				// scrolls.
				tran_player.GetComponent<Transform>().localPosition = new Vector2(temp_offset.x * -1.0f, temp_offset.y * -1.0f);
				// The yaw is negated because a positive UI z rotation turns counterclockwise on
				// screen, while a positive world yaw turns clockwise seen from above.
				tran_player.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, 0, -player_localRot));
				obj_container.transform.localPosition = new Vector2(temp_offset.x, temp_offset.y);
			}
		}
	}
	#endregion Minimapa

	#region Convert Position
	//	Convierte la posición del mundo en UV
	//	[_position] : 3D Position
	//	[_offset] : Minimap offset
	//	[_size] : Tamaño de minimap
	public Vector2 ConvertPositionToUV(Vector3 _position, Vector2 _offset, Vector2 _size)
	{
		// Maps the world x and z, taken relative to the offset, to 0..1 by zone size, then shifts
		// both by 0.25; a zero size returns (0, 0).
		Vector2 posUV = Vector2.zero;
 
		// Prevent division by zero
		if (_size == Vector2.zero)
		{
			return posUV;
		}

		// The absolute value makes positions on either side of the offset give the same UV. For x
		// 300, offset 100 and size 800 the result is 200 / 800 = 0.25, and 0 after the shift.
		posUV.x = Mathf.Abs(_position.x + (_offset.x * -1));
		if (posUV.x != 0)
		{
			posUV.x /= _size.x;
		}

		posUV.y = Mathf.Abs(_position.z + (_offset.y * -1));
		if (posUV.y != 0)
		{
			posUV.y /= _size.y;
		}

		posUV.x -= 0.25f;
		posUV.y -= 0.25f;

		return posUV;
	}

	//	Convierte la posición del mundo en UV
	//	[_position] : 3D Position
	//	[_offset] : Minimap offset
	//	[_size] : Tamaño de minimap
	public Vector2 ConvertPositionToUV(Vector3 _position, Vector2 _offset, Vector2 _size, Vector2 _texSizeIN, Vector2 _texSizeOUT)
	{
		// Like the first overload, but the 0..1 value is then fitted into the part of an output
		// texture covered by an input texture of the given size, and Offset_UV is added.
		Vector2 posUV = Vector2.zero;

		// Prevent division by zero
		if (_size == Vector2.zero)
		{
			return posUV;
		}

		posUV.x = Mathf.Abs(_position.x + (_offset.x * -1));
		if (posUV.x != 0)
		{
			posUV.x /= _size.x;
		}

		posUV.y = Mathf.Abs(_position.z + (_offset.y * -1));
		if (posUV.y != 0)
		{
			posUV.y /= _size.y;
		}

		Vector2 uvMin		= Vector2.zero;
		Vector2 uvMax		= Vector2.zero;
		// For a 512 input inside a 1024 output, the centre is 512 and the half size 256, so uvMin
		// is 0.25, uvMax is 0.75 and the span is 0.5.
		Vector2 vecCenter	= _texSizeOUT * 0.5f;
		Vector2 vecOffset	= _texSizeIN * 0.5f;

		uvMin.x		= (vecCenter.x - vecOffset.x) / _texSizeOUT.x;
		uvMin.y		= (vecCenter.y - vecOffset.y) / _texSizeOUT.y;
		uvMax.x		= (vecCenter.x + vecOffset.x) / _texSizeOUT.x;
		uvMax.y		= (vecCenter.y + vecOffset.y) / _texSizeOUT.y;

		// Continuing that case, a raw 0.25 becomes 0.25 + 0.25 * 0.5 = 0.375.
		posUV.x		= uvMin.x + (posUV.x * Mathf.Abs(uvMax.x - uvMin.x));
		posUV.y		= uvMin.y + (posUV.y * Mathf.Abs(uvMax.y - uvMin.y));

		//	현재 좌표가 소형 맵에 비해 크기 때문에 y축이 반전되어 표시되는 관계로, 강제 보정 연산 추가함.
		if (Mathf.Abs(uvMax.x - uvMin.x) > 0.25f)
		{
			// A 0.5 span is above 0.25, so 0.125 is subtracted and 0.375 becomes 0.25; a span of
			// 0.25 or less would instead lose half of its span.
			posUV.x		-= (Mathf.Abs(uvMax.x - uvMin.x) * 0.25f);	//	0.25f 는 작은 지도 가로 세로의 비율. 1.0f / 4.0f
		}
		else
		{
			posUV.x		-= (Mathf.Abs(uvMax.x - uvMin.x) * 0.5f);
		}

		if (Mathf.Abs(uvMax.y - uvMin.y) > 0.25f)
		{
			posUV.y		-= (Mathf.Abs(uvMax.y - uvMin.y) * 0.25f);	//	0.25f 는 작은 지도 가로 세로의 비율. 1.0f / 4.0f
		}
		else
		{
			posUV.y		-= (Mathf.Abs(uvMax.y - uvMin.y) * 0.5f);
		}

		// Offset_UV is read from the instance, so this overload depends on the current map's
		// settings even though the other inputs are parameters.
		posUV.x += this.Offset_UV.x;
		posUV.y += this.Offset_UV.y;

		return posUV;
	}

	//	Convierte la posición 3D en posición de texel
	//	[_position] : 3D Position
	//	[_sizeZone] : Zone Size
	//	[_offset_axis] : Zone offset
	//	[_sizeMinimap] : Minimap Size
	//	[_offset_image] : Minimap offset
	public Vector2 ConvertPositionToTexel(Vector3 _position, Vector2 _sizeZone, Vector2 _offset_axis, Vector2 _sizeMinimap, Vector2 _offset_image, Vector2 _offset_uv)
	{
		// Used both for the player and for every icon, so both share one placement rule and stay
		// aligned.
		Vector2 posTexel	= Vector2.zero;

		// A zero or negative zone size leaves that axis at 0 instead of dividing.
		if (_sizeZone.x > 0.0f)
		{
			posTexel.x	= (_position.x - _offset_axis.x) / _sizeZone.x;
		}

		if (_sizeZone.y > 0.0f)
		{
			posTexel.y	= (_position.z - _offset_axis.y) / _sizeZone.y;
		}

		Vector2 converttexel = Vector2.zero;
		// The UV offset is added before scaling, so an offset of 0.1 moves the result by 51.2
		// texels at size 512.
		posTexel = posTexel + _offset_uv;

		// Flooring happens before the image offset is added, so results land on whole texels while
		// the offset keeps any fraction.
		converttexel.x = Mathf.FloorToInt(posTexel.x * _sizeMinimap.x) + _offset_image.x;
		converttexel.y = Mathf.FloorToInt(posTexel.y * _sizeMinimap.y) + _offset_image.y;

		return converttexel;
	}
	#endregion Convert Position

	#region UI
	//	Estableix la visibilitat de posició [UI]
	public void Display(bool _bVisible)
	{
		if (null == obj_minimap_ngui)
		{
			LogMgr.LogWarning(LogEnum.Default, "++++++++++++++++++++++++obj_minimap_ngui == null");
			return;
		}

		// Only the minimap view is toggled; the title and the timers keep running.
		obj_minimap_ngui.SetActive(_bVisible);
	}

	// Actualitza la posició de tots els mapes d'icones de UI minimapa que es mostren actualment
	private void Dynamic_PositionUpdate_NGUI()
	{
		// Called by InvokeRepeating by name; it does nothing until the minimap root and the map
		// texture are found.
		if ((null == obj_minimap_ngui) ||
			(null == spt_map_uitex))
		{
			return;
		}

		//  Jugadores aliados
		this.UpdatePosition_PlayerOther();

		//  Miembros de grupo
		UpdatePosition_Party();

		//	NPC
		this.UpdatePosition_NPC();

		//	Monstruos
		this.UpdatePosition_MonsterPos();

		//	Bonguinseok
		this.UpdatePosition_Bonginseck();

		//	Gadget de incursión
		UpdatePosition_RaidGadget();

		//	Minería
		UpdatePosition_Gimmick();

		//	Actualizar icono
		this.UpdateIconStatus();

		//	Establezca la posición de la imagen del icono para que coincida con las coordenadas del mapa
		//	Establecer rotación y posición de imagen en el mapa
		Dictionary<int, IconUnit>.Enumerator iterator = listIconUnit.GetEnumerator();
		while (iterator.MoveNext())
		{
			Transform		icon_tran	= null;

			Vector3			iconPos		= iterator.Current.Value.iconInfo.position;
			// The same texel conversion and offset as the player marker in DisplayMap, so icons
			// line up with it on the scrolled map.
			Vector2			iconConvertpos	= this.ConvertPositionToTexel(iconPos, this.FieldMapInfo.Size, this.FieldMapInfo.Offset_Axis, new Vector2(512, 512), Vector2.zero, this.FieldMapInfo.OffsetIcon_UV);
			Vector2			temp_offset		= this.FieldMapInfo.Offset_Image - iconConvertpos;

			// Establecer la posición de la imagen del icono
			if (null != iterator.Current.Value.tran_ui)
			{
				icon_tran = iterator.Current.Value.tran_ui.GetComponent<Transform>();
				if (null != icon_tran)
				{
					// The offset is negated here as for the player marker, placing the icon at its
					// texel within the container.
					icon_tran.localPosition = new Vector2(temp_offset.x * -1.0f, temp_offset.y * -1.0f);
				}
			}

			// Establecer el estado al actualizar
			if (null != icon_tran)
			{
				if (iterator.Current.Value.iconInfo._status)
				{
					icon_tran.gameObject.SetActive(true);
				}
				else
				{
					icon_tran.gameObject.SetActive(false);
				}
			}

			// Icona restablerta estat
			switch (iterator.Current.Value.iconInfo.iconType)
			{
				case eICON_TYPE.WARPGATE:
				case eICON_TYPE.PORTAL:
				case eICON_TYPE.PORTAL_FIELD_RAID:
				case eICON_TYPE.PORTAL_FIELD_DUNGEON:
				case eICON_TYPE.SINGLE_DUNGEON:
				case eICON_TYPE.WAYPOINT:
				case eICON_TYPE.ISLAND:
					break;

				default:
					iterator.Current.Value.iconInfo._status = false;
					break;
			}
		}
	}

	// Actualizar estado de Icon
	private void UpdateIconStatus()
	{
		// Actualitza l'estat de la icona
		// Si l'ID de l'objecte que es busca no es troba, la icona de l'objecte de destí està etiquetada com a visualització
		for (int index = 0; index < this.iconList.Count; index++)
		{
			int iconInfoID	= -1;
			iconInfoID		= this.iconList[index]._objectID;

			// Mobs que falta por actualizar
			IconUnit new_iconUnit	= null;
			// A unit is created only the first time an ID appears with a non-zero position;
			// entries still at the origin wait for a real position.
			if (false == listIconUnit.ContainsKey(iconInfoID) &&
				Vector3.zero != iconList[index].position) // -> New Tag	- No info icon
			{
				// Notice : Añadir icono por tipo de objeto
				switch (iconList[index].iconType)
				{
					//	Player_other
					case eICON_TYPE.PLAYER_OTHER:
						{
							if (null != this.obj_playerparty)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_playerother);
								this.CreateComponent_IconUnit(
									this.obj_playerother,
									texPlayerOther,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.PLAYER_OTHER);
							}
						}
						break;

					//	Miembros del party
					case eICON_TYPE.PARTY:
						{
							if (null != this.obj_playerparty)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_playerparty);
								this.CreateComponent_IconUnit(
									this.obj_playerparty,
									texPlayerParty,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.PLAYER);
							}
						}
						break;

					//	Monstruo normal
					case eICON_TYPE.MONSTER:
						{
							if (null != this.obj_monster)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_monster);
								this.CreateComponent_IconUnit(
									this.obj_monster,
									texMonster,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.MONSTER);
							}
						}
						break;

					//	Boss Monster
					case eICON_TYPE.BOSS_MONSTER:
						{
							if (null != this.obj_monster_boss)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_monster_boss);
								this.CreateComponent_IconUnit(
									this.obj_monster_boss,
									texMonster_Boss,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.BOSS_MONSTER);
							}
						}
						break;

					//	Raid Monster
					case eICON_TYPE.RAIDBOSS_MONSTER:
						{
							if (null != this.obj_monster_raidboss)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_monster_raidboss);
								this.CreateComponent_IconUnit(
									this.obj_monster_raidboss,
									texMonster_RaidBoss,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.RAIDBOSS_MONSTER);
							}
						}
						break;

					//	Guerdian
					case eICON_TYPE.GUARDIAN:
						{
							if (null != this.obj_guardian)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_guardian);
								this.CreateComponent_IconUnit(
									this.obj_guardian,
									texGadget,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.GUARDIAN);
							}
						}
						break;

					//	Bonginseck
					case eICON_TYPE.BONGINSECK:
						{
							if (null != this.obj_bonginseck)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_bonginseck);
								this.CreateComponent_IconUnit(
									this.obj_bonginseck,
									texBonginseck,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.BONGINSECK);
							}
						}
						break;

					//	Bonginseck Kill
					case eICON_TYPE.BONGINSECK_KILL:
						{
							if (null != this.obj_bonginseck_kill)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_bonginseck_kill);
								this.CreateComponent_IconUnit(
									this.obj_bonginseck_kill,
									texBonginseck_Kill,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.BONGINSECK_KILL);
							}
						}
						break;

					//	Gadget de invasión
					case eICON_TYPE.RAID_GADGET:
						{
							if (null != this.obj_raid_gadget)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_raid_gadget);
								this.CreateComponent_IconUnit(
									this.obj_raid_gadget,
									texGadget,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.RAID_GADGET);
							}
						}
						break;

					//	NPC Persona
					case eICON_TYPE.NPC_PLAYER:
						{
							if (null != this.obj_npc)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_npc);
								this.CreateComponent_IconUnit(
									this.obj_npc,
									texNPC,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.NPC_PLAYER);
							}
						}
						break;

					//	Porta
					case eICON_TYPE.PORTAL:
						{
							if (null != this.obj_portal)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_portal);
								this.CreateComponent_IconUnit(
									this.obj_portal,
									texPortal,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.PORTAL);
							}
						}
						break;

					//	Gate de Raid
					case eICON_TYPE.WARPGATE:
						{
							if (null != this.obj_warpgate)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_warpgate);
								this.CreateComponent_IconUnit(
									this.obj_warpgate,
									texWarpgate,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.WARPGATE);
							}
						}
						break;

					//	Isla
					case eICON_TYPE.ISLAND:
						{
							if (null != this.obj_island)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_island);
								this.CreateComponent_IconUnit(
									this.obj_island,
									texIsland,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.ISLAND);
							}
						}
						break;

					//	Portal de Raid de campo
					case eICON_TYPE.PORTAL_FIELD_RAID:
						{
							if (null != this.obj_portal_field_raid)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_portal_field_raid);
								this.CreateComponent_IconUnit(
									this.obj_portal_field_raid,
									texPortal_field_raid,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.PORTAL_FIELD_RAID);
							}
						}
						break;

					//	Portal de Mazmorra de campo
					case eICON_TYPE.PORTAL_FIELD_DUNGEON:
						{
							if (null != this.obj_portal_field_dungeon)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_portal_field_dungeon);
								this.CreateComponent_IconUnit(
									this.obj_portal_field_dungeon,
									texPortal_field_dungeon,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.PORTAL_FIELD_DUNGEON);
							}
						}
						break;

					//	Single Dungeon
					case eICON_TYPE.SINGLE_DUNGEON:
						{
							if (null != this.obj_single_dungeon)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_single_dungeon);
								this.CreateComponent_IconUnit(
									this.obj_single_dungeon,
									texSingle_dungeon,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.SINGLE_DUNGEON);
							}
						}
						break;

					//	Waypoint
					case eICON_TYPE.WAYPOINT:
						{
							if (null != this.obj_waypoint)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_waypoint);
								this.CreateComponent_IconUnit(
									this.obj_waypoint,
									texWaypoint,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.WAYPOINT);
							}
						}
						break;

					// icono de minería
					case eICON_TYPE.MINE:
						{
							if (null != this.obj_mine)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_mine);
								this.CreateComponent_IconUnit(
									this.obj_mine,
									this.texMine,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.MINE);
							}
						}
						break;

					//	Icono de hierba
					case eICON_TYPE.GRASS:
						{
							if (null != this.obj_grass)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_grass);
								this.CreateComponent_IconUnit(
									this.obj_grass,
									this.texGrass,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.GRASS);
							}
						}
						break;

					//	icono de esqueleto
					case eICON_TYPE.SKULL:
						{
							if (null != this.obj_skull)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_skull);
								this.CreateComponent_IconUnit(
									this.obj_skull,
									this.texSkull,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.SKULL);
							}
						}
						break;

					// Quest Quest icon
					case eICON_TYPE.QUEST_GIMMICK:
						{
							if (null != this.obj_questGimmick)
							{
								new_iconUnit = new IconUnit(iconList[index], this.obj_questGimmick);
								this.CreateComponent_IconUnit(
									this.obj_questGimmick,
									this.texQuestGimmick,
									new_iconUnit,
									iconInfoID.ToString(),
									eICON_TYPE.QUEST_GIMMICK);
							}
						}
						break;

					default:
						break;
				}

				// Zero or negative IDs, and types with no case, never enter the dictionary, so
				// they are rebuilt or skipped again on every tick.
				if (iconInfoID > 0 && new_iconUnit != null)
				{
					listIconUnit.Add(iconInfoID, new_iconUnit);
				}
			}
			// Registre icones de funció UI del Minimap (Actualització)
			else
			{
				// For a known ID, the unit takes over the list's latest IconInfo, but only while
				// the unit's current position is not zero.
				IconUnit val = null;
				listIconUnit.TryGetValue(iconInfoID, out val);
				if (null != val && Vector3.zero != val.iconInfo.position) // update
				{
					val.iconInfo = this.iconList[index];
				}
			}
		}
	}

	//	Retorna false si es ID es incorrecte
	public bool UpdateIconUnit(int _iconID, Vector3 _pos)
	{
		// Updates the stored IconInfo in place, so the new position and the visible status are
		// used on the next tick.
		if (listIconUnit.TryGetValue(_iconID, out result_iconUnit))
		{
			result_iconUnit.iconInfo.position	= _pos;
			result_iconUnit.iconInfo._status	= true;
			return true;
		}

		// False tells the caller that no unit exists yet for this ID, so it can add an entry to
		// iconList for UpdateIconStatus to build.
		return false;
	}
	#endregion UI

	#region Update Position
	//	Actualiza la posición del miembro del Grupo
	public void UpdatePosition_Party()
	{
		if (null == UI_Party_mmo.instance)
		{
			return;
		}

		// The party UI writes member positions straight into the shared iconList.
		UI_Party_mmo.instance.GetPartyPosition(this.iconList);
	}

	//	Actualiza la posición de los elementos de Minería
	public void UpdatePosition_Gimmick()
	{
		// Runs only once DisplayMap has found a field controller, that is in field, dungeon or
		// guild raid scenes after the player is located.
		if (null == WorldMap_FieldManager.instance ||
			null == this.world_pc_con)
		{
			return;
		}

		if (null != this.world_pc_con)
		{
			WorldMap_FieldManager.instance.GetGadgetPos(this.iconList);
		}
	}

	//	Actualiza la posición de Jugadores aliados
	//	La posición solo es mostrada cuando es mapa PvP
	public void UpdatePosition_PlayerOther()
	{
		// Other players are requested only in the PVP subtype; in every other subtype they get no
		// new positions.
		switch (this.eCurrentSceneSubType)
		{
			case E_FIELDSCENE_SUBTYPE.PVP:
				{
					if (null == WorldMap_FieldManager.instance ||
						null == this.world_pc_con)
					{
						return;
					}

					if (null != this.world_pc_con)
					{
						WorldMap_FieldManager.instance.GetPlayerPos_Other(this.iconList);
					}
				}
				break;

			default:
				break;
		}
	}

	//	Actualiza la posición de los Mobs
	public void UpdatePosition_MonsterPos()
	{
		if (null == WorldMap_PacketManager.instance)
		{
			return;
		}

		// Actualizar la posición del monstruo
		switch (eCurrentSceneType)
		{
			case E_SceneType.FIELD:
			case E_SceneType.DUNGEON:
			case E_SceneType.GUILD_RAID:
				{
					WorldMap_FieldManager.instance.ActivateMonsterPosList(this.iconList);
				}
				break;

			default:
				break;
		}
	}

	//	Actualiza la posición de las puertas Bongseck
	public void UpdatePosition_Bonginseck()
	{
		if (null != WorldMap_FieldManager.instance)
		{
			if (null == WorldMap_FieldManager.instance)
			{
				return;
			}

			// Needs both a local player controller and a dungeon ID set by SetBonginseokDungeonID.
			WorldMap_PC_Controller playerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if (playerController != null && this.Bonginseok_DungeonID > 0)
			{
				WorldMap_DungeonInfo dungeoninfo = playerController.Get_DungeonInfo(this.Bonginseok_DungeonID);
				if (null == dungeoninfo)
				{
					return;
				}

				// Reads the first four Bonginseok entries of the dungeon info, so that array must
				// hold at least four.
				for (int i = 0; i < 4L; ++i)
				{
					var respawn_table = TableManager.instance.tableDataWorldMapRP.GetData(dungeoninfo.Bonginseok[i].zenID);
					// A kill marker is shown only for entries that are terminated and have a
					// respawn row; its position uses the row's respawn X and Z with height 0.
					if (null != respawn_table &&
						dungeoninfo.Bonginseok[i].terminated)
					{
						// Kill icons use zenID + 100 as their ID, so zenID 2001 gives 2101.
						int bongiseckKillIconUnitID = dungeoninfo.Bonginseok[i].zenID + 100;
						// Moves an existing kill icon; if none exists, the list entry below lets
						// UpdateIconStatus create it on the same tick.
						if (instance.UpdateIconUnit(bongiseckKillIconUnitID, new Vector3(respawn_table.respawnX, 0, respawn_table.respawnZ)) == false)
						{
							IconInfo _iconInfo	= new IconInfo();
							_iconInfo.iconType	= eICON_TYPE.BONGINSECK_KILL;
							_iconInfo.position	= new Vector3(respawn_table.respawnX, 0, respawn_table.respawnZ);
							_iconInfo._objectID	= dungeoninfo.Bonginseok[i].zenID + 100;
							_iconInfo._status	= true;

							this.iconList.Add(_iconInfo);
						}
					}
				}
			}
		}
	}

	//	Actualiza la posición de los NPCs
	public void UpdatePosition_NPC()
	{
		// Guardar la posición final para tocar el NPC del mapa.
		switch (eCurrentSceneType)
		{
			case E_SceneType.LOBBY:
			case E_SceneType.BASE:
				{
					if (null != WorldMapLobby.instance)
					{
						WorldMapLobby.instance.ActiveNPC_PosList(this.iconList);
					}
				}
				break;

			case E_SceneType.FIELD:
				{
					if (null != WorldMap_FieldManager.instance)
					{
						var instanceWorldMap_PlayerManager = WorldMap_FieldManager.instance.GetPlayerManager();
						if (null != instanceWorldMap_PlayerManager)
						{
							WorldMap_FieldManager.instance.GetPlayerManager().ActiveNPC_PosList(iconList);
						}
					}
				}
				break;

			default:
				break;
		}
	}

	//	Actualiza la posición de las puertas de las incursiones
	public void UpdatePosition_RaidGadget()
	{
		if (null == WorldMap_FieldManager.instance)
		{
			return;
		}

		// Gadget positions are requested only inside dungeons.
		switch (this.eCurrentSceneType)
		{
			case E_SceneType.DUNGEON:
				{
					WorldMap_FieldManager.instance.ActivateGadgetPosList(iconList);
				}
				break;

			default:
				break;
		}			
	}
	#endregion Update Position

	#region State
	//	Obtener el nombre del area del texto UIlabel
	public string GetAreaName()
	{
		// Returns an empty string when the headline label was not found.
		return (null != this.lbl_areaName) ? this.lbl_areaName.text : string.Empty;
	}

	//	Establir el nombre del area del texto UIlabel
	public void SetAreaName(string _areaName, int icon)
	{
		// The icon sprite is chosen by the area number; see ChangeSpriteName for how the name is
		// built.
		string sSpriteName					= spt_lobby_icon.spriteName;
		sSpriteName							= ChangeSpriteName(sSpriteName, icon.ToString());
		this.spt_lobby_icon.spriteName		= sSpriteName;

		// An empty name keeps the current headline text; only the icon changes.
		if (_areaName.Length > 0)
		{
			this.lbl_areaName.text = _areaName;
		}
	}

	//	Cambia el nombre del Sprite
	private string ChangeSpriteName(string _oriName, string _changeName)
	{
		// "Spt_icon_areaname001"
		string sSubName = _oriName.Substring(0, _oriName.Length - 1);
		return (sSubName + _changeName);
	}
	#endregion State

	#region Button Action
	//	Abrir el mapa mundial
	//	Invocado por la acción de hacer clic en el botón
	public void WoldMapOpen()
	{
		// The world map opens only after the local player exists.
		if (false == GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}

		switch (this.eCurrentSceneType)
		{
			//	Ocultar el botón
			//		 1. No se puede mostrar nada cuando estás en el estudio.
			//		 2. El mapa mundial no se puede usar en el estudio.
			case E_SceneType.PRIVATELOBBY:
			case E_SceneType.GUILDLOBBY:
				{ 
				}
				break;

			default:
				{
					// In all other scene types the world map is opened through SupportManager when
					// it exists.
					if (null != SupportManager.instance)
					{
						SupportManager.instance.OpenWorldMap();
					}
				}
				break;
		}
	}
	#endregion Button Action

	public bool IsAreaContain(Vector2 _pos)
	{
		// Returns false only before Awake has created FieldMapInfo.
		if (this.FieldMapInfo == null)
		{
			return false;
		}

		// The bounds are inclusive on all four sides, so a point exactly on AreaMin or AreaMax
		// counts as inside.
		if (_pos.x >= this.FieldMapInfo.AreaMin.x && _pos.x <= this.FieldMapInfo.AreaMax.x &&
			_pos.y >= this.FieldMapInfo.AreaMin.y && _pos.y <= this.FieldMapInfo.AreaMax.y)
		{
			return true;
		}
		return false;
	}

	//	Nom del Map de minimapa
	public string GetMapSptiteName()
	{
		if (null == this.spt_map_uitex)
		{
			// Returns an empty string when the map widget is missing.
			return string.Empty;
		}

		return spt_map_uitex.mainTexture.name;
	}

	// Actualitza l'estat del minimapa
	// [_isPKZone] : true / false
	public void UpdateSafeZone(bool _isPKZone)
	{
		string sUI_Text_ID			= "IDS_Mapname_PKZone";
		// Color takes channels from 0 to 1, so each byte value is divided by 255: (255, 167, 64)
		// is orange and all 255 is white.
		Color textColor				= new Color(255.0f / 255.0f, 167.0f / 255.0f, 64.0f / 255.0f, 255.0f / 255.0f);

		// Safe Zone
		if (_isPKZone)
		{
			sUI_Text_ID				= "IDS_Mapname_SafeZone";
			textColor				= new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
		}

		// Página del mapa en tiempo real
		Transform tranLbl_PkState		= this.transform.Find("MiniMap/spt_PkState/lbl_PkState");
		if (null == tranLbl_PkState)
		{
			return;
		}

		UILabel lblMarket				= tranLbl_PkState.GetComponent<UILabel>();
		if (null == lblMarket)
		{
			return;
		}

		// The shown text comes from the localisation table by ID, not from a literal string.
		lblMarket.text					= CommonMethod.GetLocalText(sUI_Text_ID);
		lblMarket.color					= textColor;
	}

	#region Show Hide
	/// <summary>
	/// Shows the minimap view and the world map button together; missing objects are ignored.
	/// </summary>
	private void EnableMapView()
	{
		if (null != this.obj_minimap_ngui)
		{
			this.obj_minimap_ngui.SetActive(true);
		}

		if (null != this.btn_world_map)
		{
			this.btn_world_map.SetActive(true);
		}
	}

	/// <summary>
	/// Hides both parts, while this component stays active, so its timers keep running.
	/// </summary>
	private void DisableMapView()
	{
		if (null != this.obj_minimap_ngui)
		{
			this.obj_minimap_ngui.SetActive(false);
		}

		if (null != this.btn_world_map)
		{
			this.btn_world_map.SetActive(false);
		}
	}
	#endregion Show Hide
}
