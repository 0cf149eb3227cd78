/*
 * Drives a world-map gacha panel with up to 20 item-box slots, of which the first
 * curItemBoxInventorySize are open, and a row of up to five beads. Incoming data from Initialize,
 * UpdateInventoryData, AddItemBox and AddBead updates lst_SlotData and lst_Bead, then redraws NGUI
 * sprites found by formatted child paths. While the panel is active, additions play as coroutines
 * with particle effects, and receiveItem and receiveBead hold the pending values so that Skip can
 * apply them at once. An open request goes out through SendItemBoxOpen; a Receive_OpenGacha passed
 * to OpenGacha shows the rewards, updates level and EXP, empties the slots and restarts the
 * free-box countdown. The panel is opened through SupportManager.OpenUI and destroyed in the close
 * callback it registers.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using System.Collections;
using System;
using static CommonClass;

public class UI_WorldMap_Inventory : MonoBehaviour
{
	#region Static
	/// <summary>
	/// Set in Awake, so the most recently awoken component wins; _ShowOpenEffect and SkipGachaOpen
	/// fetch the clear effect through it.
	/// </summary>
	public static UI_WorldMap_Inventory	instance						= null;

	/// <summary>
	/// 아이템 박스 슬롯 갯수
	/// </summary>
	private const int					MAX_ITEMBOX_COUNT				= 20;

	/// <summary>
	/// 비드 슬롯 갯수
	/// </summary>
	private const int					MAX_BEAD_COUNT					= 5;

	/// <summary>
	/// 아이템 박스 아이콘 경로
	/// </summary>
	private const string				ITEMBOX_SPRITE_PATH				= "Frame/ItemList/Item_{0}/spt_Item_Icon";

	/// <summary>
	/// 아이템 박스 배경 경로
	/// </summary>
	private const string				ITEMBOX_BG_SPRITE_PATH			= "Frame/ItemList/Item_{0}/spt_Item_BG";

	/// <summary>
	/// 비드 아이콘 경로
	/// </summary>
	private const string				BEAD_SPRITE_PATH				= "Frame/BeadGroup/spt_BeadBG_{0}/spt_BeadIcon";

	/// <summary>
	/// 무료 박스 타이머 경로
	/// </summary>
	private const string				FREE_BOX_OPEN_TIME				= "Frame/ButtonGroup/btn_Free/lbl_Time";

	/// <summary>
	/// UpdateBeadSlot draws bead type 1 with this sprite and any other nonzero type with
	/// BEAD_PURPLE.
	/// </summary>
	private const string				BEAD_YELLOW						= "icon_quest_stone_01";
	private const string				BEAD_PURPLE						= "icon_quest_stone_02";
	/// <summary>
	/// Shown as the icon of a closed slot, whose background sprite is disabled at the same time.
	/// </summary>
	private const string				ITEMBOX_LOCK					= "bg_mmo_box_lock_01";
	/// <summary>
	/// Applied through CommonMethod.SetSprite rather than assigned to spriteName, unlike the lock
	/// sprite.
	/// </summary>
	private const string				ITEMBOX_BG						= "ui/prefab/HUD/bg_mmo_box_00";

	#endregion

	/// <summary>
	/// Reset to 0 in Awake and Initialize and read only by UpdateBoxOpenCashCost as the slot-info
	/// row that picks the currency icon.
	/// </summary>
	private int							curItemBoxCount					= 0;					// 현재 아이템 박스 슬롯 개수
	/// <summary>
	/// Count of open slots: slot index i is OPEN when i is below this value. It starts at 10 until
	/// Initialize or an InventorySlotOpen call sets the size.
	/// </summary>
	private int							curItemBoxInventorySize			= MAX_BEAD_COUNT * 2;	// 현재 아이템 박스 인벤토리 사이즈

	#region Const
	
	/// <summary>
	/// 열린 아이템 박스 효과 타입
	/// </summary>
	private const int					ITEMBOX_GET						= 0;

	/// <summary>
	/// 평상시 아이템 박스 효과 타입
	/// </summary>
	private const int					ITEMBOX_IDLE					= 1;

	/// <summary>
	/// 열린 비드 획득 효과 황금 비드 타입
	/// </summary>
	private const int					BEAD_GET_YELLOW					= 0;

	/// <summary>
	/// 열린 비드 획득 효과 보라 비드 타입
	/// </summary>
	private const int					BEAD_GET_PURPLE					= 1;

	#endregion

	/// <summary>
	/// Filled in Awake with the free and cash buttons, in that order.
	/// </summary>
	private Transform[]					boxOpenButton					= new Transform[2];
	private UILabel						boxOpenPrice					= null;
	/// <summary>
	/// Index 0 plays while a new box arrives and index 1 after the slot has been filled; see
	/// ShowItemBoxEffect.
	/// </summary>
	public Transform[]					itemBoxGetEffect				= null;
	/// <summary>
	/// Index 0 is used for bead type 1 and index 1 for every other type.
	/// </summary>
	public Transform[]					beadGetEffect					= null;
	/// <summary>
	/// Bead types in arrival order; its count is also the 1-based sprite number of the last drawn
	/// bead, so the next bead goes to count + 1.
	/// </summary>
	private List<int>					lst_Bead						= new List<int>();
	/// <summary>
	/// One entry per slot, filled from index 0 upward. Every update copies an element out, changes
	/// it and stores it back, so the change reaches the list whether BeadBagSlotData is a struct or
	/// a class.
	/// </summary>
	private List<BeadBagSlotData>		lst_SlotData					= new List<BeadBagSlotData>();
	/// <summary>
	/// Cleared when the countdown coroutine starts and set once the countdown reaches zero;
	/// UpdateFreeBoxOpenButton reads it to enable the free button.
	/// </summary>
	private bool						isFreeOpenPossible				= false;

	/// <summary>
	/// 슬롯의 idx번 째의 아이템 정보 보기를 클릭했는지 : -1 클릭 안함
	/// </summary>
	private int							showItemInfoIndex				= -1;
	/// <summary>
	/// Tooltip X in local space; the Y comes from itemInfoPosY by slot row.
	/// </summary>
	private float itemInfoPosX                  						= -678f;
	/// <summary>
	/// One Y per row of five slots: slot index 7 is in row 7 / 5 = 1, so the tooltip sits at Y
	/// -162.
	/// </summary>
	private float[] itemInfoPosY   										= { -112f, -162f, -215f, -267f};
	/// <summary>
	/// Based on activeSelf, so it decides whether arrivals are animated and keeps the countdown
	/// loop running.
	/// </summary>
	private bool						isInventoryOpen
	{
		get { return gameObject.activeSelf; }
	}
	
	/// <summary>
	/// 이펙트 작동 전 받은 비드
	/// </summary>
	public int							receiveBead						= 0;

	/// <summary>
	/// 이펙트 작동 전 받은 아이템 박스
	/// </summary>
	public MMO.Receive_ItemGet			receiveItem						= null;

	/// <summary>
	/// 박스 열기
	/// </summary>
	private MMO.Receive_OpenGacha		openGacha						= null;

	// 1. 뽑기 관련
	public DateTime											nextBoxOpenDateTime;

	/// <summary>
	/// Set by the open-button handlers before sending and from the reply's openType;
	/// ClearItemBoxInventory reads it to restart the countdown after a free open, then resets it to
	/// NONE.
	/// </summary>
	private GachaOpenType curOpenType										= GachaOpenType.NONE;

	/// <summary>
	/// Awake sets NONE, and OnClickInventory only opens the panel for LOBBY, FIELD, BASE or
	/// GUILDLOBBY, so Initialize must run before the panel can be opened.
	/// </summary>
	private E_SceneType curSceneType										= E_SceneType.NONE;

	/// <summary>
	/// Open records whether auto-hunting was on before stopping it; Close restarts it only when
	/// this is true and then clears it.
	/// </summary>
	private bool localPlayerAutoHunting										= false;

	/// <summary>
	/// Blocks a second open request while one is pending; set by the open-button handlers and
	/// cleared by Initialize, Open and InitializeSend.
	/// </summary>
	private bool isSend														= false;

	/// <summary>
	/// Tooltip instance created in Awake under FrameButton and shown by ShowToolTip.
	/// </summary>
	private UI_SelectReward	selectReward									= null;
	private bool showItemInfo												= false;

    /// <summary>
    /// Local positions captured in Awake so OpenEvent can restore them after a guild-lobby shift.
    /// </summary>
    private Vector3[] default_transform = new Vector3[2];
    /// <summary>
    /// Guild-lobby positions: Frame moves to X -384 and FrameButton to X 0, keeping their Y and Z.
    /// </summary>
    private Vector3[] guildlobby_transform = new Vector3[2];

    private Transform[] frame_transform = new Transform[2];
    // 0 : frame
    // 1 : frame_button

	void Awake()
	{
		instance															= this;

		curItemBoxCount														= 0;

		curItemBoxInventorySize												= MAX_BEAD_COUNT * 2;

		boxOpenButton[0]													= transform.Find("Frame/ButtonGroup/btn_Free");
		boxOpenButton[1]													= transform.Find("Frame/ButtonGroup/btn_Cash");

		curSceneType														= E_SceneType.NONE;

		if(selectReward == null)
		{
			// The tooltip prefab is loaded through the asset bundle manager and instantiated once
			// per panel.
			GameObject reward												= Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/SelectReward", true, false) as GameObject);
			if(reward != null)
			{
				selectReward												= reward.GetComponent<UI_SelectReward>();
			}
			
			// Assigning parent keeps the world scale, so localScale is reset to one to match the
			// new parent.
			selectReward.transform.parent									= transform.Find("FrameButton");
			selectReward.transform.localScale								= Vector3.one;
			selectReward.gameObject.SetActive(false);
		}

        frame_transform[0] = transform.Find("Frame").GetComponent<Transform>();
        frame_transform[1] = transform.Find("FrameButton").GetComponent<Transform>();

        // Stored before any scene offset is applied, so they are the layout's own positions.
        default_transform[0] = frame_transform[0].localPosition;
        default_transform[1] = frame_transform[1].localPosition;

        // Only X changes; Y and Z come from the stored defaults.
        guildlobby_transform[0] = new Vector3(-384f, default_transform[0].y, default_transform[0].z);
        guildlobby_transform[1] = new Vector3(0f, default_transform[1].y, default_transform[1].z);
        // The panel starts hidden. The OnDisable that this triggers can already use selectReward
        // and the frames set up above.
        gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		// Started by name so that OnDisable can stop it by name.
		StartCoroutine("UpdateFreeBoxOpenTime");

		Transform trsFrame													= transform.Find("Frame");
		TweenScale tweenScale												= trsFrame.GetComponent<TweenScale>();
		if(tweenScale != null)
		{
			// Pop-in: the frame scales from zero to one over 0.1 seconds, and ResetToBeginning
			// makes each opening replay the tween.
			tweenScale.duration												= 0.1f;
			tweenScale.from													= Vector3.zero;
			tweenScale.to													= Vector3.one;
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
		}
	}

	private void OnDisable()
	{
		// Deactivation stops coroutines, so Skip commits any bead or box that was still animating.
		Skip();
		
		// A gacha reply whose effect was still running is applied without the effect and without
		// closing the panel.
		if(openGacha != null)
		{
			SkipGachaOpen();
		}

		showItemInfo														= false;
		// Any open tooltip is hidden, so the next opening starts without one.
		selectReward.gameObject.SetActive(showItemInfo);

		StopCoroutine("UpdateFreeBoxOpenTime");
		Transform trsFrame													= transform.Find("Frame");
		TweenScale tweenScale												= trsFrame.GetComponent<TweenScale>();
		if(tweenScale != null)
		{
			tweenScale.duration												= 0.1f;
			tweenScale.from													= Vector3.one;
			tweenScale.to													= Vector3.zero;
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// 초기 초기화 - 필드에서 사용
	/// </summary>
	public void Initialize( MMO.Receive_HeroDetailInfo _detail, E_SceneType _type )
	{
		// Always passes FIELD as the scene type, then fills slots and beads from the detail info.
		Initialize( (int)_detail.detailInfo.inventorySize, _detail.detailInfo.lastFreeBoxOpenTime, E_SceneType.FIELD );
		UpdateInventoryData( _detail.lst_itemIndex, _detail.detailInfo.bead );
    }

	public void Initialize( GachaInventoryInfo _info )
	{
		// Takes the scene type from the scene that is currently loaded rather than from the
		// caller.
		E_SceneType crrSceneType											= GlobalUtil.GetApplicationLoaded_SceneType();
		Initialize( _info.inventorySize, _info.preOpenTime, crrSceneType );
		UpdateInventoryData( _info.lstItem, _info.lstBead );
    }

	public void Initialize( int _inventorySize, long _freeTimeTick, E_SceneType _type )
	{
		// The tick is taken as seconds after the Unix epoch; the countdown compares it with
		// UtcNow, so it is read as UTC. A value of 90 gives the epoch plus 1 minute 30 seconds.
		nextBoxOpenDateTime													= new System.DateTime(1970, 1, 1).AddSeconds(_freeTimeTick);
		curItemBoxCount														= 0;
		curItemBoxInventorySize												= _inventorySize;
		curSceneType														= _type;
		isSend																= false;

		// Slot data must be rebuilt with the new size before the UI pass reads each slot's state.
		InitializeSlotData();
		UpdateUI_All_SlotState();
		InitializeBead();

		Transform trsFreeLB													= transform.Find("Frame/ButtonGroup/btn_Free/lbl_Text");
		UILabel lblFreeCost													= trsFreeLB.GetComponent<UILabel>();
		lblFreeCost.text													= CommonMethod.GetLocalText("IDS_BeadReward_Button_Open");

		Transform trsCashLB													= transform.Find("Frame/ButtonGroup/btn_Cash/lbl_Text");
		UILabel lblCashCost													= trsCashLB.GetComponent<UILabel>();
		lblCashCost.text													= CommonMethod.GetLocalText("IDS_BeadReward_Button_CashOpen");

		
		Transform trsCloLB													= transform.Find("FrameButton/spt_iconBG/lbl_Close");
		UILabel lblClose													= trsCloLB.GetComponent<UILabel>();
		lblClose.text														= CommonMethod.GetLocalText("SysMsg_Close_Window");
		
		// Beads are cleared last because SetBeadData appends; both Initialize overloads follow
		// with UpdateInventoryData, which refills the row.
		lst_Bead.Clear();
	}

	/// <summary>
	/// 박스 뽑기. 이펙트를 돌린다
	/// </summary>
	public void OpenGacha( MMO.Receive_OpenGacha _open )
	{
		// A null reply is ignored and leaves openGacha unchanged.
		if(_open == null)
		{
			return;
		}

		// When the panel is visible the reward plays with an effect; otherwise the reply is
		// applied at once.
		if(gameObject.activeInHierarchy == true)
		{
			// Started by name, so StopAllCoroutines in Skip or SkipGachaOpen can cut it short.
			StartCoroutine( "_ShowOpenEffect", _open );
        }
		else
		{
			openGacha = _open;
			SkipGachaOpen();
		}
	}

	// 박스 리워드 이펙트 출력
	private IEnumerator _ShowOpenEffect( MMO.Receive_OpenGacha _open )
	{
		// Stored first so that if the panel is disabled during the wait, OnDisable sees it and
		// applies it through SkipGachaOpen.
		openGacha															= _open;

		Transform effect													= null;
        if (instance != null)
		{
			// The clear effect is looked up through the static instance, which Awake sets to this
			// component.
			effect															= instance.GetClearEffect();
			if(effect != null)
			{
				effect.gameObject.SetActive(true);
			}
			
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_REWARD_BOX_OPEN), 0f);

			// The clear effect plays for two seconds before the rewards are shown.
			yield return new WaitForSeconds(2f);
		}
		else
		{
			yield return null;
		}

		if(effect != null)
		{
			effect.gameObject.SetActive(false);
		}

		// Passing true closes the gacha inventory through UI_WorldMap once the reward is applied.
		Open(_open, true);
	}
	
	/// <summary>
	/// Order matters: auto-hunting is paused, the reward list and level are handled, the open type
	/// is read, and only then are the slots emptied, because ClearItemBoxInventory reads
	/// curOpenType.
	/// </summary>
	private void Open( MMO.Receive_OpenGacha _open, bool _close )
	{
		if ( null != WorldMap_FieldManager.instance )
		{
			WorldMap_PC_Controller controller									= WorldMap_FieldManager.instance.GetLocalPlayerController();
			
			// 마지막에 그 뭔 짓을 해도 다시 돌아오게 한다
			// idle로 만들기.
			if ( null != controller )
			{
				// Remembered so that Close can resume auto-hunting after the reward popup.
				localPlayerAutoHunting											= controller.IsAuto();
				controller.AutoStop();
			}
		}
        
		int leaderCharacterID												= NetworkData.UserInfo.instance.data.LeaderCharater;
		int preLevel														= (int)_open.level;
		int curLevel														= NetworkData.UserInfo.instance.GetLevel();

		List<CommonClass.ItemInfo> 	itemInfolist										= new List<CommonClass.ItemInfo>();

		// Each call appends one category of the reply to itemInfolist through the ref parameter:
		// equipment, counted items, then skill books.
		GameItem.instance.AddInventoryItemData(_open.lst_equip, ref itemInfolist );
		GameItem.instance.AddInventoryItemData(_open.lst_countItemInfo, ref itemInfolist );
        GameItem.instance.AddInventoryItemData(_open.lst_skillBook, ref itemInfolist);

		// Gold and EXP are added as extra reward entries only when positive, with their amounts
		// cast to int.
		if(_open.addGold > 0)
		{
			itemInfolist.Add( new CommonClass.ItemInfo(0, 50000001, 50000001, (int)_open.addGold));
		}

		if(_open.addExp > 0)
		{
			itemInfolist.Add( new CommonClass.ItemInfo(0, 50000006, 50000006, (int)_open.addExp));
		}


		// When the reply's level is above the local level, the local level is raised to it and the
		// reward popup ends in the level-up display of the field manager, or of the lobby when
		// there is no field manager. In that branch Close is not the popup callback.
		if(_open.level > curLevel)
		{
			NetworkData.UserInfo.instance.SetLevel(preLevel);
			UI_UserInfo_mmo.instance.SetLevel(preLevel);
			CommonMethod.CreateEventControllInputLimitation(true, 0.5f );

			if(WorldMap_FieldManager.instance != null)
			{
				CommonMethod.CreateEventOpenDirectGetItem( itemInfolist, WorldMap_FieldManager.instance.ShowLevelUp_LocalCharacter );
			}
			else
			{
				CommonMethod.CreateEventOpenDirectGetItem( itemInfolist, WorldMapLobby.instance.ShowLevelUp_LocalCharacter );
			}
			
			if(QuestGuideManager.instance != null)
			{
				// Unlock messages are triggered for the new level when a quest guide exists.
				QuestGuideManager.instance.Call_UnlockMessage( QuestGuideManager.UnlockMessageCallType.LEVEL, preLevel);
			}
		}
		else
		{
			CommonMethod.CreateEventControllInputLimitation(true, 0.5f );
			// Without a level-up, the popup ends in Close, which releases input and resumes
			// auto-hunting.
			CommonMethod.CreateEventOpenDirectGetItem( itemInfolist, Close );
		}

        // EXP Bar
        if ( null != UI_PanelEXP.instance )
		{
			// lst_levelExp is indexed by level - 1 and subtracted from the reply's total EXP. For
			// level 5 with total 1200 and lst_levelExp[4] = 1000, the gauge gets 200. The gauge is
			// skipped for level 1 or when the table is too short.
			int preLevelUI = (int)_open.level - 1;
            if (preLevelUI > 0 && TableManager.instance.lst_levelExp.Count > preLevelUI)
            {
				long levelUpBaseExp											= (long)_open.totalExp - TableManager.instance.lst_levelExp[preLevelUI];
				UI_PanelEXP.instance.SetEXPGauge( levelUpBaseExp, leaderCharacterID, (int)_open.level );
            }
		}

		// openType 0 means a free open and any other value a cash open.
		curOpenType															= (_open.openType == 0)	? GachaOpenType.FREE : GachaOpenType.CASH;

		if(curOpenType == GachaOpenType.FREE)
		{
			// Only a free open moves the next free time; the reply gives it in seconds since the
			// epoch.
			nextBoxOpenDateTime											= new System.DateTime(1970, 1, 1).AddSeconds(_open.nextOpenTime);
		}
		
		// Cleared before the close below, so an OnDisable that the close may trigger does not
		// apply the same reply again.
		openGacha															= null;

		ClearItemBoxInventory();
		if(_close == true)
		{
			if( UI_WorldMap.instance != null )
			{
				UI_WorldMap.instance.CloseGachaInventory();
			}
		}
		// Allows the next open request.
		isSend = false;
	}
	/// <summary>
	/// 강제로 박스 뽑기
	/// </summary>
	private void SkipGachaOpen()
	{
		// Stops the effect coroutine as well as the countdown and any bead or box effect;
		// ClearItemBoxInventory restarts the countdown after a free open if the panel is active.
		StopAllCoroutines();
		// Passing false leaves the panel open and does not close the gacha inventory.
		Open( openGacha, false );

		Transform effect													= instance.GetClearEffect();
		if(null != effect)
		{
			effect.gameObject.SetActive(false);
		}

		openGacha															= null;
	}

	// ESC 키를 누르는 등의 Popup Box를 닫기
	public void Close()
	{
		// Lifts the input limitation set before the reward popup.
		CommonMethod.CreateEventControllInputLimitation(false, 0.1f );

		if ( null != WorldMap_FieldManager.instance )
		{
			WorldMap_PC_Controller controller									= WorldMap_FieldManager.instance.GetLocalPlayerController();

			// 마지막에 그 뭔 짓을 해도 다시 돌아오게 한다
			if ( null != controller && localPlayerAutoHunting )
			{
				controller.AutoRestart();
				localPlayerAutoHunting											= false;
			}
		}
	}

	public Transform GetClearEffect()
	{
		// The clear effect lives under the item list and is toggled by _ShowOpenEffect and
		// SkipGachaOpen.
		return transform.Find("Frame/ItemList/FX_UI_InventoryClear");
	}

	IEnumerator UpdateFreeBoxOpenTime()
	{
		Transform timeTransform												= transform.Find(FREE_BOX_OPEN_TIME);
		// The label under the free button shows the remaining wait.
		UILabel lblTimeText													= timeTransform.GetComponent<UILabel>();

		// Reset first, so the free button stays disabled until the countdown reaches zero again.
		isFreeOpenPossible													= false;

		// One WaitForSeconds is reused for every one-second tick.
		WaitForSeconds delay												= new WaitForSeconds(1f);
		while(isInventoryOpen == true)
		{
			DateTime curTime												= System.DateTime.UtcNow;
			System.TimeSpan span											= nextBoxOpenDateTime - curTime;

			if(span.Ticks > 0)
			{
				// Each part is formatted with two digits: 1 h 5 min 9 s shows as 01:05:09.
				lblTimeText.text											= string.Format("{0}:{1}:{2}", span.Hours.ToString("0#"), span.Minutes.ToString("0#"), span.Seconds.ToString("0#"));
			}
			else
			{
				// Once the time has passed, the free button is updated and the loop ends; the
				// coroutine does not run again until it is restarted.
				isFreeOpenPossible											= true;
				UpdateFreeBoxOpenButton(isFreeOpenPossible);
				break;
			}

			yield return delay;
		}

		yield return null;
	}

	public void UpdateInventoryData( List<int> _lstItemData, int[] _beads )
	{
		List<uint> lstData													= new List<uint>();
		// Item IDs are cast to uint for the shared SetItemBoxData overload.
		for(int i = 0; i < _lstItemData.Count; i++)
		{
			lstData.Add( (uint)_lstItemData[i] );
		}


		SetItemBoxData(lstData);

		byte[] beadArray													= new byte[_beads.Length];
		// Bead values are cast to byte for SetBeadData, where 0 marks an empty entry.
		for(int i = 0; i < _beads.Length; i++)
		{
			beadArray[i]													= (byte)_beads[i];
		}

		SetBeadData(beadArray);
    }

	public void UpdateInventoryData( List<System.Collections.Generic.KeyValuePair<ulong,uint>> _lstItemData, byte[] _bead )
	{
		SetItemBoxData( _lstItemData );
		SetBeadData( _bead );
    }

	public void UpdateInventoryData( List<uint> _lstItemData, byte[] _bead )
	{
		SetItemBoxData( _lstItemData );
		SetBeadData( _bead );
    }

	public void SetItemBoxData( List<System.Collections.Generic.KeyValuePair<ulong,uint>> _lstItemData )
	{
		// This overload builds at least MAX_ITEMBOX_COUNT slots, or one per entry if there are
		// more. The other overload always builds all MAX_ITEMBOX_COUNT slots and needs the
		// list to have no more than that.
		InitializeSlotData(Math.Max(_lstItemData.Count, MAX_ITEMBOX_COUNT));
		for(int i = 0; i < _lstItemData.Count; i++)
		{
			BeadBagSlotData data											= lst_SlotData[i];
			// Only the pair's Value is used as the item ID; the key is not read.
			data.itemID														= (int)_lstItemData[i].Value;
			lst_SlotData[i]													= data;
		}

		UpdateAllItemBoxSlot();
		UpdateBoxOpenCashCost();
	}

	public void SetItemBoxData( List<uint> lstItemData)
	{
		InitializeSlotData();

		// Item IDs go into slots 0, 1, 2 and so on, keeping the open or closed state set by
		// InitializeSlotData.
		for(int i = 0; i < lstItemData.Count; i++)
		{
			BeadBagSlotData data											= lst_SlotData[i];
			data.itemID														= (int)lstItemData[i];
			lst_SlotData[i]													= data;
		}

		UpdateAllItemBoxSlot();
		UpdateBoxOpenCashCost();
	}
	
	public void SetBeadData(byte[] bead)
	{
		// Beads are appended to those already held, so the caller must clear lst_Bead first to
		// replace the row.
		for(int i = 0; i < bead.Length; i++)
		{
			if(bead[i] == 0)
			{
				continue;
			}
			
			// The check stops once the count reaches MAX_BEAD_COUNT, so no more than 5 beads
			// are held. Zero entries in the array are empty slots
			// and are skipped.
			if(lst_Bead.Count >= MAX_BEAD_COUNT)
			{
				// Returning here also skips the redraw below.
				return;
			}

			lst_Bead.Add( (int)bead[i] );
		}

		// Redraws every held bead at sprite numbers 1 to count.
		UpdateAllBead();
	}

	/// <summary>
	/// Finishes any running bead or box effect at once, so the data matches what the effect would
	/// have produced.
	/// </summary>
	private void Skip()
	{
		StopAllCoroutines();

		// A bead that was still animating is added. If it makes the row full, the row is cleared
		// as ClearBead would have done: four beads plus a pending one reach five and the row
		// empties.
		if(receiveBead != 0)
		{
			lst_Bead.Add( receiveBead );
			receiveBead											= 0;

			if(lst_Bead.Count == MAX_BEAD_COUNT)
			{
				lst_Bead.Clear();
				InitializeBead();
			}
			else
			{
				UpdateBeadSlot( lst_Bead.Count, lst_Bead[lst_Bead.Count - 1] );
			}
		}
		else if(lst_Bead.Count == MAX_BEAD_COUNT)
		{
			lst_Bead.Clear();
			InitializeBead();
		}
		

		if(receiveItem != null)
		{
				
			// A pending box goes into the next free slot, GetItemCount, and is drawn there.
			AddSlotData( (int)receiveItem.itemID );
			
			receiveItem											= null;
		}

		// Leaves every effect object stopped and hidden.
		InitializeEffect();
	}

	private void InitializeEffect()
	{
		ParticleSystem[] arrSystem									= null;
		Animator[] animators										= null;
		// For each effect root, particle systems under it are stopped and the root is hidden; if
		// the particle array is null, its animators are disabled instead.
		for(int i = 0; i < itemBoxGetEffect.Length; i++)
		{
			arrSystem												= itemBoxGetEffect[i].GetComponentsInChildren<ParticleSystem>();
			if(arrSystem == null)
			{
				animators												= itemBoxGetEffect[i].GetComponentsInChildren<Animator>();
				if(animators == null)
				{
					continue;
				}
	
				for(int j = 0; j < animators.Length; j++)
				{
					animators[j].enabled									= false;
				}
			}
			else
			{
				for(int j = 0; j < arrSystem.Length; j++)
				{
					arrSystem[j].Stop();
				}

				itemBoxGetEffect[i].gameObject.SetActive(false);
			}
		}

		for(int i = 0; i < beadGetEffect.Length; i++)
		{
			arrSystem												= beadGetEffect[i].GetComponentsInChildren<ParticleSystem>();
			if(arrSystem == null)
			{
				animators												= beadGetEffect[i].GetComponentsInChildren<Animator>();
				if(animators == null)
				{
					continue;
				}
	
				for(int j = 0; j < animators.Length; j++)
				{
					animators[j].enabled									= false;
				}
			}
			else
			{
				for(int j = 0; j < arrSystem.Length; j++)
				{
					arrSystem[j].Stop();
				}

				beadGetEffect[i].gameObject.SetActive(false);
			}
		}
	}

	List<UISprite> GetSprites( int _count, string _path )
	{
		List<UISprite> lst												= new List<UISprite>();
		Transform t														= null;
		for(int i = 0; i < _count; i++)
		{
			// Numbers run from 1 to _count with two digits, so i = 0 finds Item_01. Missing
			// children are skipped, so the list can be shorter than _count and later entries shift
			// down.
			t															= transform.Find(string.Format(_path, (i + 1).ToString("0#")));
			if(t == null)
			{
				continue;
			}

			lst.Add(t.GetComponent<UISprite>());
		}

		return lst;
	}

	UISprite GetSprite(int _number, string _path)
	{
		// _number is used as given, so callers pass 1-based numbers: 1 formats to 01.
		string strPath													= string.Format(_path, (_number).ToString("0#"));
	
		Transform target												= transform.Find(strPath);
		if(target == null)
		{
			return null;
		}

		return target.GetComponent<UISprite>();
	}

	Vector3 GetSpritePosition(int _number, string _path)
	{
		// Any number of 20 or more gives Vector3.zero, for bead paths as well.
		if(_number >= MAX_ITEMBOX_COUNT)
		{
			return Vector3.zero;
		}
		
		UISprite sprite													= GetSprite(_number, _path);
		if(sprite == null)
		{
			return Vector3.zero;
		}

		// Returns the world position, which the effects use directly.
		return sprite.transform.position;
	}

	//아이템 슬롯을 초기화
	public void InitializeSlotData(int _maxCount = MAX_ITEMBOX_COUNT)
	{
		lst_SlotData.Clear();

		for(int i = 0; i < _maxCount; ++i)
		{
			BeadBagSlotData data										= new BeadBagSlotData();
			data.index													= i;
			data.itemID													= 0;
			// With an inventory size of 10, slots 0 to 9 are OPEN and 10 to 19 are CLOSE.
			data.slotState												= curItemBoxInventorySize > i ? E_BeadSlotState.OPEN : E_BeadSlotState.CLOSE;

			lst_SlotData.Add( data );
		}
	}

	// 서버에서 받은 아이템 갯수 반환
	public int GetItemCount()
	{
		int count														= 0;
		for(int i = 0; i < lst_SlotData.Count; i++)
		{
			// Counts slots with a nonzero ID. Slots are filled from index 0 in order, so the count
			// is also the index of the next free slot.
			if(lst_SlotData[i].itemID > 0)
			{
				count++;
			}
		}

		return count;
	}

	public void AddSlotData( int _itemID )
	{
		// The next free slot is found by count, so the list must have no gaps. Once every listed
		// slot is filled, the index is past the end of the list; AddItemBox checks the count
		// against the open size first.
		int slotIndex													= GetItemCount();

		BeadBagSlotData data											= lst_SlotData[ slotIndex ];
		data.itemID														= _itemID;
		lst_SlotData[slotIndex]											= data;

		// UpdateUI_Slot adds one to the index to get the sprite number.
		UpdateUI_Slot( slotIndex, _itemID, E_BeadSlotState.OPEN );
	}

	public void AddInventorySlot()
	{

		// Called after curItemBoxInventorySize has grown: with a new size of 11, slot index 10
		// opens and sprite Item_11 is redrawn.
		int slotIndex													= curItemBoxInventorySize - 1;
		BeadBagSlotData data											= lst_SlotData[ slotIndex ];
		data.slotState													= E_BeadSlotState.OPEN;
		lst_SlotData[slotIndex]											= data;

		UpdateUI_SlotState( curItemBoxInventorySize, data.slotState );
	}

	public void UpdateUI_SlotState( int _index, E_BeadSlotState _slotState )
	{
		// _index is the 1-based sprite number.
		UISprite iconSprite												= GetSprite( _index, ITEMBOX_SPRITE_PATH );
		UISprite slotSprite												= GetSprite( _index, ITEMBOX_BG_SPRITE_PATH );

		// A closed slot hides its background and shows the lock icon; an open slot shows the
		// default background and hides the icon.
		if(_slotState == E_BeadSlotState.CLOSE)
		{
			slotSprite.enabled											= false;
			iconSprite.spriteName										= ITEMBOX_LOCK;
		}
		else
		{
			slotSprite.enabled											= true;
			iconSprite.enabled											= false;

			CommonMethod.SetSprite(slotSprite, ITEMBOX_BG);
		}
	}

	public void UpdateUI_All_SlotState()
	{
		// Sprite lists are built for all 20 slots; slot index i maps to Item_(i + 1).
		List<UISprite> lstIcon											= GetSprites( MAX_ITEMBOX_COUNT, ITEMBOX_SPRITE_PATH);
		List<UISprite> lstBG											= GetSprites( MAX_ITEMBOX_COUNT, ITEMBOX_BG_SPRITE_PATH);

		for(int i = 0; i < lst_SlotData.Count; i++)
		{
			if(lst_SlotData[i].slotState == E_BeadSlotState.CLOSE)
			{
				lstBG[i].enabled										= false;
				lstIcon[i].spriteName									= ITEMBOX_LOCK;
			}
			else
			{
				lstBG[i].enabled										= true;
				lstIcon[i].enabled										= false;

				CommonMethod.SetSprite( lstBG[i], ITEMBOX_BG );
			}
		}
	}

	public void UpdateUI_Slot( int _index, int _itemID, E_BeadSlotState _slotstate)
	{
		// _index is 0-based here and is shifted by one to find the sprite.
		UISprite iconSprite												= GetSprite( _index + 1, ITEMBOX_SPRITE_PATH );
		UISprite slotSprite												= GetSprite( _index + 1, ITEMBOX_BG_SPRITE_PATH );

		// Three cases: a closed slot shows the lock, an empty slot shows the default background,
		// and a filled slot takes its icon and background from the gacha item table.
		if(lst_SlotData[_index].slotState == E_BeadSlotState.CLOSE)
        {
            slotSprite.enabled = false;
            iconSprite.spriteName = ITEMBOX_LOCK;
			return;
        }

		if(lst_SlotData[_index].itemID == 0)
        {
			CommonMethod.SetSprite( slotSprite, ITEMBOX_BG );
            iconSprite.enabled = false;
			return;
        }

		TableDataGachaItem data											= TableManager.instance.tableDataGachaItem.GetData( _itemID );
		// If the table has no row for the ID, the sprites keep what they showed before.
		if(data != null)
		{
			iconSprite.enabled											= true;
			slotSprite.enabled											= true;
			
			CommonMethod.SetSprite(iconSprite, data.sprite_name );
			CommonMethod.SetSprite(slotSprite, data.bg_sprite_name );
		}
	}

	// 슬롯 클릭 시 선택한 아이템의 정보보기
	public void	ShowToolTip( int _index, int _itemID, Vector3 _pos)
	{
        // A second click on the slot whose tooltip is shown hides it.
        if (showItemInfo == true && showItemInfoIndex == _index)
		{
			if(selectReward != null)
			{
				showItemInfo													= false;
				selectReward.gameObject.SetActive(showItemInfo);
				return;
			}
		}
        
        // The row index is _index / 5, so slot 12 uses row 2 and Y -215.
        float itemInfoPosY                                                      = this.itemInfoPosY[_index / 5];
		Vector3 resultPos														= new Vector3(itemInfoPosX, itemInfoPosY, 0.0f);
		selectReward.transform.localPosition									= resultPos;

		TableDataGachaItem table												= TableManager.instance.tableDataGachaItem.GetData(_itemID);
		// An unknown item moves the tooltip but does not show it.
		if(table == null)
		{
			return;
		}


		selectReward.gameObject.SetActive(true);

		selectReward.SetItemInfo(table.sprite_name, CommonMethod.GetLocalText(table.name), CommonMethod.GetLocalText(table.desc));
		showItemInfo															= true;
		// Remembered so that the next click on the same slot toggles the tooltip off.
		showItemInfoIndex														= _index;
	}

	void InitializeItemBoxSlots()
	{
		List<UISprite> lstIcon												= GetSprites(MAX_ITEMBOX_COUNT, ITEMBOX_SPRITE_PATH);
		List<UISprite> lstBG												= GetSprites(MAX_ITEMBOX_COUNT, ITEMBOX_BG_SPRITE_PATH);

		for(int i = 0; i < MAX_ITEMBOX_COUNT; i++)
		{
			// Slots at or beyond the open size are locked; the rest get the default background
			// with no icon.
			if(i >= curItemBoxInventorySize)
			{
				lstBG[i].enabled											= false;
				lstIcon[i].spriteName										= ITEMBOX_LOCK;
			}
			else
			{
				CommonMethod.SetSprite( lstBG[i], ITEMBOX_BG );
				lstIcon[i].enabled											= false;
			}
		}

	}

	private void UpdateAllItemBoxSlot()
	{
		for(int i = 0; i < lst_SlotData.Count; i++)
		{
			// Closed slots are skipped and keep the lock drawn for them earlier.
			if(lst_SlotData[i].slotState == E_BeadSlotState.CLOSE)
			{
				continue;
			}

			UpdateUI_Slot( i, lst_SlotData[i].itemID, lst_SlotData[i].slotState );
		}

		UpdateBoxOpenCashCost();
	}

	/// <summary>
	/// 콘솔
	/// </summary>
	public void AddItemBox( MMO.Receive_ItemGet _itemInfo )
	{
		// A full inventory shows a tooltip and drops the box.
		if(GetItemCount() >= curItemBoxInventorySize)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_BeadReward_Message_BoxFull"));
			return;
		}

		// 비드와 아이템의 이펙트가 겹칠 수 도있다.
		receiveItem														= _itemInfo;
		receiveBead														= _itemInfo.bead;
		if(isInventoryOpen == true)
		{
			StartCoroutine( "ShowItemBoxEffect", _itemInfo );
        }
		else
		{
			// Applied at once while hidden; the bead row is reset rather than given the box's
			// bead.
			AddSlotData( (int)_itemInfo.itemID );

			lst_Bead.Clear();
			InitializeBead();

			receiveItem													= null;
			receiveBead													= 0;

			UpdateBoxOpenCashCost();
			UpdateFreeBoxOpenButton(isFreeOpenPossible);
			// The cash button is enabled because at least one box is now held.
			UpdateBoxOpenButtonEnable( transform.Find("Frame/ButtonGroup/btn_Cash"), true );
		}
	}

	private void UpdateItemBoxSlot(int _number, int _itemID)
	{
		// _number is 1-based, as for GetSprite.
		UISprite iconSprite												= GetSprite(_number, ITEMBOX_SPRITE_PATH);
		UISprite slotSprite												= GetSprite(_number, ITEMBOX_BG_SPRITE_PATH);
		TableDataGachaItem data											= TableManager.instance.tableDataGachaItem.GetData( _itemID );
		if(data != null)
		{
			iconSprite.enabled											= true;
			slotSprite.enabled											= true;
			
			CommonMethod.SetSprite(iconSprite, data.sprite_name );
			CommonMethod.SetSprite(slotSprite, data.bg_sprite_name );
		}
	}

	private void AddItemBoxSlot()
	{
		// curItemBoxInventorySize is used as the 1-based number of the last open slot.
		UISprite iconSprite												= GetSprite(curItemBoxInventorySize, ITEMBOX_SPRITE_PATH);
		UISprite slotSprite												= GetSprite(curItemBoxInventorySize, ITEMBOX_BG_SPRITE_PATH);

		slotSprite.enabled												= true;
		iconSprite.enabled												= false;
		CommonMethod.SetSprite(slotSprite, ITEMBOX_BG );
	}

	private void UpdateBoxOpenCashCost()
	{
		UILabel lblCost =transform.Find("Frame/ButtonGroup/btn_Cash/lbl_Cash").GetComponent<UILabel>();
		UISprite sptIcon =transform.Find("Frame/ButtonGroup/btn_Cash/spt_cashIcon").GetComponent<UISprite>();
		// The label shows the cost for the current number of boxes.
		lblCost.text													= GetBoxOpenCost().ToString();
		// The icon's X is placed half of the two widths to the right of the label's X: a label at
		// 0, 40 wide, with a 20-wide icon puts the icon at 30.
		float labelX													= lblCost.transform.localPosition.x + (lblCost.width + sptIcon.width) * 0.5f;

		Vector3 pos														= sptIcon.transform.localPosition;
		pos.x															= labelX;
		sptIcon.transform.localPosition									= pos;

		// Row 1 is used when the table has no row for curItemBoxCount; if neither exists, the icon
		// keeps its current sprite.
		TableDataBoxSlotInfo slotInfo									= TableManager.instance.tableDataBoxSlotInfo.GetData(curItemBoxCount);
		if(slotInfo == null)
		{
			// 1을 넣는 방식으로 일단 출력하고 예외 에러
			slotInfo													= TableManager.instance.tableDataBoxSlotInfo.GetData( 1 );
			if(slotInfo == null)
			{
				return;
			}
		}
		
		// The currency row named by open_wealth supplies the icon image.
		TableDataWealth wealth											= TableManager.instance.tableDataWealth.GetData(slotInfo.open_wealth);
		if(wealth == null)
		{
			return;
		}
		
		CommonMethod.SetSprite(sptIcon, wealth.IconImage); 
	}

	public	int GetBoxOpenCost()
	{
		int cost														= 0;
		// The table row is keyed by the number of held boxes: three boxes use row 3's open_cost.
		// Returns 0 when there is no row.
		int boxOpenCount												= GetItemCount();

		TableDataBoxSlotInfo slotInfo									= TableManager.instance.tableDataBoxSlotInfo.GetData(boxOpenCount);
		if(slotInfo != null)
		{
			cost														= slotInfo.open_cost;
		}

		return cost;
	}

	public	int GetBoxOpenCostType()
	{
		int cost														= 0;
		// A box that is still animating counts as one more, and the result is the currency type,
		// not the amount.
		int boxOpenCount												= GetItemCount() + (receiveItem == null ? 0 : 1);

		TableDataBoxSlotInfo slotInfo									= TableManager.instance.tableDataBoxSlotInfo.GetData(boxOpenCount);
		if(slotInfo != null)
		{
			cost														= slotInfo.open_wealth;
		}

		return cost;
	}

	IEnumerator ShowItemBoxEffect( MMO.Receive_ItemGet _item )
	{
		// The bead effect runs first and the bead row is then wiped by ClearBead before the box
		// appears.
		yield return StartCoroutine( "ShowBeadEffect", _item.bead );
		yield return StartCoroutine( "ClearBead" );

		int itemCount													= GetItemCount();
		// The box flies to the next free slot; one is added because sprite numbers are 1-based.
		Vector3 itemBoxPosition											= GetSpritePosition(itemCount + 1, ITEMBOX_SPRITE_PATH);

		itemBoxGetEffect[0].position									= itemBoxPosition;
		itemBoxGetEffect[0].gameObject.SetActive(true);

		float waitTime													= GlobalUtil.GetParticleSystemDuration(itemBoxGetEffect[0].gameObject);
		// The slot is filled at 51% of the arrival effect's duration.
		yield return new WaitForSeconds(waitTime * 0.51f);

		AddSlotData( (int)_item.itemID);

		UpdateBoxOpenCashCost();
		UpdateFreeBoxOpenButton(isFreeOpenPossible);
		UpdateBoxOpenButtonEnable( transform.Find("Frame/ButtonGroup/btn_Cash"), true );

		// Cleared after the slot is filled, so Skip does not add the same box again.
		receiveItem														= null;

		itemBoxGetEffect[0].gameObject.SetActive(false);
		// The follow-up effect plays at the same slot for its full duration and is then hidden.
		itemBoxGetEffect[1].position									= itemBoxPosition;
		itemBoxGetEffect[1].gameObject.SetActive(true);
		waitTime														= GlobalUtil.GetParticleSystemDuration(itemBoxGetEffect[1].gameObject);
		yield return new WaitForSeconds(waitTime);

		itemBoxGetEffect[1].gameObject.SetActive(false);
	}

	private void InitializeBead()
	{
		// Hides every bead sprite without changing lst_Bead.
		List<UISprite> lstSprite										= GetSprites( MAX_BEAD_COUNT, BEAD_SPRITE_PATH);

		for(int i = 0; i < lstSprite.Count; i++)
		{
			lstSprite[i].enabled										= false;
		}
	}

	public void AddBead( byte[] _bead )
	{
		// Picks the element at the current bead count: with two beads held, _bead[2] is added.
		int beadIndex													= lst_Bead.Count;
		if(beadIndex >= _bead.Length)
		{
			return;
		}

		AddBead( (int)_bead[beadIndex] );
	}
	public void AddBead( int _type )
	{
		// Type 0 is an empty bead and is ignored, as is any bead once five are held.
		if(_type == 0)
		{
			return;
		}

		if(lst_Bead.Count >= MAX_BEAD_COUNT)
		{
			return;
		}

		// 비드를 넣었다!!

		receiveBead															= _type;
		if(isInventoryOpen == true)
		{
			StartCoroutine("ShowBeadEffect", _type);
        }
		else
		{
			// While the panel is hidden, the bead is added and drawn at once.
			lst_Bead.Add(_type);
			UpdateBeadSlot( lst_Bead.Count, lst_Bead[lst_Bead.Count - 1] );
			receiveBead														= 0;
		}
	}

	private void UpdateAllBead()
	{
		for(int i = 0; i < lst_Bead.Count; i++)
		{
			// Sprite numbers are 1-based, so list index 0 draws bead 1.
			UpdateBeadSlot( i + 1, lst_Bead[i]);
		}
	}

	// UI 업데이트 keyNumber = 1 ~
	private void UpdateBeadSlot(int _number, int _type)
	{
		// Numbers above the held count are ignored.
		if(_number > lst_Bead.Count)
		{
			return;
		}

		UISprite beadSpirte												= GetSprite(_number, BEAD_SPRITE_PATH);
		if(beadSpirte == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Found Bead Icon. Number = {0}", _number);
			return;
		}
		// Type 0 hides the sprite.
		if(_type == 0)
		{
			beadSpirte.enabled											= false;
			return;
		}

		beadSpirte.enabled												= true;
		beadSpirte.spriteName											= _type == 1 ? BEAD_YELLOW : BEAD_PURPLE;
	}

	private IEnumerator ShowBeadEffect(int _beadType)
	{
		// The effect appears at the next bead position, count + 1.
		Vector3 beadPosition											= GetSpritePosition(lst_Bead.Count + 1, BEAD_SPRITE_PATH);
		Transform effect												= beadGetEffect[_beadType == 1 ? 0 : 1];

		effect.position													= beadPosition;
		effect.gameObject.SetActive(true);
		float waitTime													= GlobalUtil.GetParticleSystemDuration(effect.gameObject);

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_BEAD_ROOT), 0f);
		
		// The bead is added halfway through the effect and the effect is hidden at the end.
		yield return new WaitForSeconds(waitTime * 0.5f);
		
		lst_Bead.Add( _beadType );
		UpdateBeadSlot( lst_Bead.Count, lst_Bead[ lst_Bead.Count - 1 ]);
		// Cleared once added, so Skip does not add the bead twice.
		receiveBead														= 0;
		
		yield return new WaitForSeconds(waitTime * 0.5f);
		effect.gameObject.SetActive(false);
	}

	private IEnumerator ClearBead()
	{
		UISprite beadSprite												= null;
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_BEAD_FULL), 0f);
		WaitForSeconds delay											= new WaitForSeconds(0.1f);
		// Counts down from 5 to 0, hiding one bead every 0.1 seconds from the right; number 0
		// formats to 00 and is skipped when no such sprite exists.
		for(int i = MAX_BEAD_COUNT; i >= 0; i--)
		{
			beadSprite													= GetSprite(i, BEAD_SPRITE_PATH);
			if(beadSprite == null)
			{
				continue;
			}
			beadSprite.enabled											= false;
			yield return delay;
		}

		// The list is emptied only after every sprite is hidden.
		lst_Bead.Clear();
	}

	// 비드 가방 오픈
	public void OnClickInventory() {
		// Does nothing until a local player exists.
		if(GlobalUtil.IsCreateLocalPlayer() == false)
		{
			return;
		}

		if(curSceneType == E_SceneType.LOBBY 
			|| curSceneType == E_SceneType.FIELD 
			|| curSceneType == E_SceneType.BASE 
			|| curSceneType == E_SceneType.GUILDLOBBY )
		{
			// When the panel is already shown, a click advances a running tutorial and closes it
			// through SupportManager; otherwise it opens.
			if(gameObject.activeSelf)
			{
				// 튜토리얼 진행 중
				if ( null != TutorialManager.instance && TutorialManager.instance.IsTutorial () )
					TutorialManager.instance.TouchTutorialNextStep();

				if ( null != SupportManager.instance )
					SupportManager.instance.CloseUI();
			}
			else
			{
				OpenEvent();
			}
		}
	}

	private void OpenEvent()
	{
		// The tutorial step advances only when the gacha box was not already marked open.
		if ( TutorialManager.instance.IsTutorial () == true && SupportManager.instance.ISGachaBox == false )
			TutorialManager.instance.TouchTutorialNextStep();

		if ( null != SupportManager.instance )
		{
			SupportManager.instance.ISGachaBox = true;
			// CloseEvent is registered as the close callback, so closing through SupportManager
			// hides and destroys this panel.
			SupportManager.instance.OpenUI ( UI_STATE.GACHA_GIFT, new EventDelegate ( CloseEvent ) );
		}

		// 이렇게 넘겨줘야 끝나고 Close에서 Destroy로 개체를 삭제할 수 있게 된다.
		gameObject.SetActive(!gameObject.activeSelf);
		
		// The cash button is enabled only when at least one box is held.
		bool isOpen														= GetItemCount() > 0;
		UpdateFreeBoxOpenButton(isFreeOpenPossible);

		UpdateBoxOpenButtonEnable( transform.Find("Frame/ButtonGroup/btn_Cash"), isOpen );
		UpdateBoxOpenCashCost();

		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType ();
		// In the guild lobby the frames move to their guild positions; elsewhere they return to
		// the stored defaults.
		if ( sceneType == E_SceneType.GUILDLOBBY ) {
			frame_transform [0].localPosition = guildlobby_transform [0];
			frame_transform [1].localPosition = guildlobby_transform [1];
		} else {
			frame_transform [0].localPosition = default_transform [0];
			frame_transform [1].localPosition = default_transform [1];
		}
	
	}

	private void CloseEvent()
	{
		if ( null != SupportManager.instance )
			SupportManager.instance.ISGachaBox = false;

		// Deactivating runs OnDisable, which applies any pending bead, box or gacha reply before
		// the object is destroyed.
		gameObject.SetActive(!gameObject.activeSelf);

		UpdateBoxOpenCashCost();

		// The panel is destroyed on close, so each opening uses a new instance.
		Destroy(gameObject);
	}


	public void InitializeSend()
	{
		isSend											= false;
	}

	///console
	public void OnClickOpenBox_Cash()
	{
		// Checks run in order: boxes held, room in the item inventory, a slot-info row for the
		// count, enough currency, and no request pending.
		int openableCount = GetItemCount();

		if(openableCount == 0)
		{
			ItemBoxEmpty();
			return;
		}

        if(CheckInventory(openableCount) == false)
        {
			return;
        }

		TableDataBoxSlotInfo data										= TableManager.instance.tableDataBoxSlotInfo.GetData( openableCount );
		if(data == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "WHAT");
			return;
		}

		// The cost and currency type come from the row for the current box count.
		if(data.open_cost > NetworkData.UserInfo.instance.GetGoods((WealthType)data.open_wealth))
		{
			MoneyLack(false);
			return;
		}

		if(isSend == true)
		{
			return;
		}
		isSend											= true;

		// Pending effects are finished before sending, so the slots match what the open consumes.
		Skip();

		curOpenType										= GachaOpenType.CASH;
		SendItemBoxOpen();
	}

	// console
	public void OnClickOpenBox_Free()
	{
		// Unlike the cash path, there is no currency check here.
		int openableCount = GetItemCount();

		if(openableCount == 0)
		{
			ItemBoxEmpty();
			return;
		}

		if(CheckInventory(openableCount) == false)
		{
			return;
		}

		if(isSend == true)
		{
			return;
		}
		isSend											= true;

		Skip();

		curOpenType										= GachaOpenType.FREE;
		SendItemBoxOpen();
	}

	public void OnClickOpenSlot()
	{
		int clickSlotNumber										= GetClickSlotIndex();
		// Clicking a filled slot shows its tooltip; any other click offers to buy the next slot.
		if (clickSlotNumber >= 0)
        {

			if (lst_SlotData[clickSlotNumber].itemID > 0)
			{ 
				ShowToolTip(clickSlotNumber, lst_SlotData[clickSlotNumber].itemID, GetClickSlotPosition());
				return;
			}
        }

		// The next slot's row is size + 1: with ten open slots, row 11 gives the price. Nothing
		// happens once all 20 are open.
		int nextOpenSlotIndex									= curItemBoxInventorySize + 1;
		if(nextOpenSlotIndex > MAX_ITEMBOX_COUNT)
		{
			return;
		}

		TableDataBoxSlotInfo data								= TableManager.instance.tableDataBoxSlotInfo.GetData( nextOpenSlotIndex );
		if(data == null)
		{
			return;
		}

		int wealthType											= data.buy_wealth;
		int wealthCost											= data.buy_cost;

		long myWealth											= NetworkData.UserInfo.instance.GetGoods((WealthType)data.buy_wealth);
		if(wealthCost > myWealth)
		{
			MoneyLack(true);
			return;
		}

		// A two-button popup shows the price; its confirm button calls SendSlotOpen.
		CommonMethod.CreateEventOpenPopupTwoButtonCost( CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
														, CommonMethod.GetLocalText("IDS_BeadReward_Message_BuySlot")
														, wealthCost
														, wealthType
														, CommonMethod.GetLocalText("IDS_System_Msg_BuyWelth")
														, SendSlotOpen );
	}

	public bool IsFull()
	{
		int curItemCount = GetItemCount();
		// True only when the count equals the open size exactly.
		if(curItemCount == curItemBoxInventorySize)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// 현재 클릭된 UI의 슬롯 번호를 받아온다.
	/// </summary>
	public int GetClickSlotIndex()
	{
		GameObject clickedObj = UICamera.selectedObject;
		if(clickedObj == null)
		{
			return -1;
		}

		if(clickedObj.transform.parent == null)
		{
			return -1;
		}

		Transform itemRoot = clickedObj.transform.parent;


		// The first five characters of the parent's name are dropped and the rest is parsed:
		// Item_07 gives 7, returned as index 6. A name shorter than five characters or a
		// non-numeric rest throws.
		string slotNumber = itemRoot.name.Remove(0,5);
		if(string.IsNullOrEmpty(slotNumber) == true)
		{
			return -1;
		}
		return Convert.ToInt32(slotNumber) - 1;
	}

	/// <summary>
	/// 클릭한 슬롯의 위치 반환
	/// </summary>
	public Vector3 GetClickSlotPosition()
	{
		GameObject clickedObj = UICamera.selectedObject;
		if (clickedObj == null)
		{
			return Vector3.zero;
		}

		// Returns the world position of the selected object, or zero when nothing is selected.
		return clickedObj.transform.position;
	}	

	public void SendItemBoxOpen()
	{
		if ( WorldMap_PacketManager.instance == null )
			return;

		List<ulong> itemIDlist = new List<ulong>();

		for(int i = 0; i < lst_SlotData.Count; i++)
		{
			if(lst_SlotData[i].itemID == 0)
			{
				continue;
			}

			itemIDlist.Add((ulong)lst_SlotData[i].itemID);
		}

		// The request carries only a flag that is true for a free open.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_OpenGacha( curOpenType == GachaOpenType.FREE ? true : false));
	}

	public void ClearItemBoxInventory()
	{
		// After a free open, the free button is dimmed and the countdown restarts with the new
		// next-open time when the panel is active.
		if(curOpenType == GachaOpenType.FREE)
		{
			UpdateFreeBoxOpenButton(false);
			if(gameObject.activeInHierarchy == true)
			{
				StartCoroutine("UpdateFreeBoxOpenTime");
			}
		}

		curOpenType														= GachaOpenType.NONE;
		
		// Every slot is emptied and redrawn with its open or closed state.
		InitializeSlotData();
		UpdateUI_All_SlotState();

		UpdateBoxOpenCashCost();
	}
	
	/// <summary>
	/// 가챠 슬롯 확장 서버 패킷 요청
	/// </summary>
	public void SendSlotOpen()
    {

		if ( WorldMap_PacketManager.instance == null )
			return;

		// The request carries no data; the new size comes back through InventorySlotOpen.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_GachaInventorySlot_Open());
		return;
		
	}

	public void InventorySlotOpen(RES_OPEN_MMO_ITEM_SLOT _result)
	{
		// The row for the new slot count names the currency whose balance is set from the result.
		TableDataBoxSlotInfo data										= TableManager.instance.tableDataBoxSlotInfo.GetData( _result.SlotCnt );
		curItemBoxInventorySize											= Convert.ToInt32( _result.SlotCnt );
		NetworkData.UserInfo.instance.SetGoods(((WealthType)(data.buy_wealth)), Convert.ToInt64(_result.Crystal));

		// Runs after the size update, so the newly opened last slot is unlocked.
		AddInventorySlot();
	}
	
	public void InventorySlotOpen( MMO.Receive_GachaInventorySlot_Open _slotOpen )
	{
		TableDataBoxSlotInfo data										= TableManager.instance.tableDataBoxSlotInfo.GetData( (int)_slotOpen.gachaInventorySize );
		// Same as the other overload, with the size and balance taken from the received packet.
		curItemBoxInventorySize											= _slotOpen.gachaInventorySize;
		NetworkData.UserInfo.instance.SetGoods( (WealthType)(data.buy_wealth), (long)_slotOpen.crystalGreen );

		AddInventorySlot();
	}

	private void UpdateBoxOpenButtonEnable(Transform _target, bool _isOpen)
	{
		UISprite sptBg 													= _target.GetComponent<UISprite>();
		BoxCollider colider												= _target.GetComponent<BoxCollider>();
		// Enabled buttons get their collider and normal sprite; disabled ones lose the collider
		// and get the dimmed sprite.
		if(_isOpen == true)
		{
			colider.enabled												= true;
			sptBg.spriteName											= "btn_party_02";
		}
		else
		{
			colider.enabled												= false;
			sptBg.spriteName											= "btn_party_02_dim";
		}



	}
	private void UpdateFreeBoxOpenButton(bool _isFreeOpen)
	{
		Transform freeButton											= transform.Find("Frame/ButtonGroup/btn_Free");
		Transform freeTextTransform										= transform.Find("Frame/ButtonGroup/btn_Free/lbl_Text");
		Transform freeButtonTimeTransform								= transform.Find(FREE_BOX_OPEN_TIME);

		UIButton button													= freeButton.GetComponent<UIButton>();
		BoxCollider colider												= freeButton.GetComponent<BoxCollider>();

		bool colliderActive												= false;
		string pathSprite												= string.Empty;
		Vector3 textPosition											= Vector3.zero;
		bool showFreeBoxOpenTime										= false;

		// When a free open is available, the button is active only if boxes are held and the text
		// is centred; otherwise it is dimmed, the text moves up 10 and the timer label is shown.
		if(_isFreeOpen == true)
		{
			// 무료 박스 오픈인데 아이템이 비었어 
			if(GetItemCount() == 0)
			{
				colliderActive											= false;
				pathSprite												= "btn_party_02_dim";
			}
			else
			{
				colliderActive											= true;
				pathSprite												= "btn_party_02";
			}
			
			showFreeBoxOpenTime											= false;
			freeTextTransform.localPosition								= new Vector3(0f, 0f, 0f);
		}
		else
		{
			colliderActive												= false;
			pathSprite													= "btn_party_02_dim";
			textPosition												= new Vector3(0f, 10f, 0f);
			showFreeBoxOpenTime											= true;
		}

		colider.enabled													= colliderActive;
		button.normalSprite												= pathSprite;
		freeTextTransform.localPosition									= textPosition;
		freeButtonTimeTransform.gameObject.SetActive( showFreeBoxOpenTime );
	}

	public void ShowItemList(List<BaseItem> _items, UICommonEvent.OnClickConfirm _contirm )
	{
		CommonMethod.CreateEventControllInputLimitation(true, 0.5f );
		CommonMethod.CreateEventOpenDirectGetItem( null, _items, null, _contirm );
		// The slots are emptied 0.5 seconds after the popup opens, by method name through Invoke.
		Invoke("ClearItemBoxInventory", 0.5f);
	}

	public void PopupCancel()
	{
	}

	public void ItemBoxEmpty()
	{
		CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_BeadReward_Message_NoBoxError"));
	}
	
	private bool CheckInventory(int _count)
	{
		int maxInventorySize											= GameItem.instance.GetMaxInvenSize();
		int curInventorySize											= GameItem.instance.GetCurInvenItemAmount();
		// Blocks when the boxes plus current items reach the maximum: 95 items plus 5 boxes
		// against a maximum of 100 is blocked.
		if(maxInventorySize <= (_count + curInventorySize))
		{
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_MMO_ChatMsg_PlunderboxFull_Inventory")
															, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
															, null
															, null
															, null);
			return false;
		}
		return true;
	}
	
	public void MoneyLack(bool _isSlot)
	{
		string lackType													= string.Empty;
		// The message depends on whether a slot purchase or a box open ran short of currency.
		if(_isSlot == true)
		{
			lackType													= CommonMethod.GetLocalText("IDS_BeadReward_Message_NoCashSlotError");
		}
		else
		{
			lackType													= CommonMethod.GetLocalText("IDS_BeadReward_Message_NoCashBoxError");
		}

		CommonMethod.CreateEventOpenTitlePopup_OneBtn(lackType, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), null, null, null);
	}

	public void GotoShop()
	{
		SupportManager.instance.OpenShop();
	}

	#region Console

	/// <summary>
	/// Test values used by BeadTest and ItemBoxTest.
	/// </summary>
	public int beadeType;
	public int itemBoxID;
	public int money;

	public void BeadTest()
	{
		AddBead( beadeType );
	}

	public void ItemBoxTest()
	{
		MMO.Receive_ItemGet item										= new MMO.Receive_ItemGet();
		// The test box always carries bead type 1.
		item.bead														= 1;
		item.itemID														= (uint)itemBoxID;
		AddItemBox(item);
    }
    #endregion
}
