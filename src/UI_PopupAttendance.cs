/*
 * Builds and drives the attendance popup. On Start it binds the close button and the touch
 * background, wires 28 daily reward slots and 7 consecutive-attendance slots to their table rows,
 * and then subscribes to the open and close channels. An open event shows the object and fills the
 * labels and slots from the user's attendance counts through InitAttendance. It then hands the
 * popup to SupportManager with CloseEvent as its close callback. Every slot gets a reference back
 * to this popup, and SetHighlight, ActiveTouchBG and HideAllRewardPopup are the public hooks for
 * the today marker, the dismiss background and the slot reward popups.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PopupAttendance : MonoBehaviour
{
	/// <summary>
	/// The table's productType is cast straight to this enum, so the numeric order of these members
	/// has to match the product type values stored in the table.
	/// </summary>
	enum PRODUCT_TYPE
	{
		WEALTH,
		BASEINFO_ITEM,
		MATERIAL_ITEM,
		UPGRADE_ITEM,
		GACHA_ITEM,
		SHOP_PRODUCT,
		STAGERESULTGROUP,	//보상박스
		SKILL_SECRETBOOK,
	}
	
	private NGUIContainer ui_container;
	
	private const string LBL_ATTEND						= "AttendLabel";
	private const string BTN_CLOSE						= "CloseButton";
	private const string BTN_TOUCH_BG					= "TouchBG";
	private const string LBL_BUFF_INFO					= "BuffInfoLabel";
	private const string LBL_REWARD_INFO				= "RewardInfoLabel";

	private List<UI_DayAttandanceReward>	attendNormalList		= new List<UI_DayAttandanceReward>();
	private List<UI_DayAttandanceReward>	attendContinueList		= new List<UI_DayAttandanceReward>();
	private UIButton						touchBG;
	private UILabel							attendLabel;
	private UILabel							buffInfoLabel;
	private UILabel							rewardInfoLabel;
	private UISprite						highlight;

	/// <summary>
	/// Set at the end of the first InitAttendance. Once it is true, later opens repopulate only
	/// while the user data still reports firstLogin.
	/// </summary>
	private bool							initDirty				= false;

	/// <summary>
	/// Attendance counts copied from the user data on each repopulation. currentDay drives the
	/// normal slots and the reward label, and continueDay drives the consecutive slots.
	/// </summary>
	private int							_currentDay;
	private int							_continueDay;
	private AttendType					_attendType;

	public int				currentDay						{	get { return _currentDay;	}	set { _currentDay	= value; }	}
	public int				continueDay						{	get { return _continueDay;	}	set { _continueDay	= value; }	}
	public AttendType		attendType						{	get { return _attendType;	}	set { _attendType	= value; }	}


	/// <summary>
	/// Initialize must run before RegisterEventObject, because the open handler reads the labels
	/// and slot lists that Initialize fills.
	/// </summary>
	void Start()
	{
		Initialize();
		RegisterEventObject();
	}

	void Initialize()
	{
		ui_container	= new NGUIContainer(transform);
		ui_container.GetNGUI<UIButton>(BTN_CLOSE).onClick.Add(new EventDelegate(
			new EventDelegate.Callback(CreateEventClickedCloseButton)));
		touchBG			= ui_container.GetNGUI<UIButton>(BTN_TOUCH_BG);
		touchBG.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickTouchBG)));
		attendLabel		= ui_container.GetNGUI<UILabel>(LBL_ATTEND);
		buffInfoLabel	= ui_container.GetNGUI<UILabel>(LBL_BUFF_INFO);
		rewardInfoLabel	= ui_container.GetNGUI<UILabel>(LBL_REWARD_INFO);
		highlight		= ui_container.GetNGUI<UISprite>("AttendNormal/TodayHighlight");

		// Keeps the dismiss background hidden until a caller activates it; OnClickTouchBG hides it
		// again.
		ActiveTouchBG(false);

		// Slots DayReward_1 to DayReward_28 map one-to-one to normal attendance table rows 1 to
		// 28. The list index is the day minus one, which InitAttendance relies on.
		for(int i = 1; i <= 28; i++)
		{
			string name				= "DayReward_" + i;
			UI_DayAttandanceReward dayAttend = ui_container.GetNGUI<UISprite>(name).GetComponent<UI_DayAttandanceReward>();
			dayAttend.popupAttend	= this;
			dayAttend.attendNormalTable = TableManager.instance.tableDataAttendNormal.GetData(i);
			dayAttend.day			= i;
			attendNormalList.Add(dayAttend);
		}

		// Same pattern for the seven consecutive slots, ContinuousReward_1 to ContinuousReward_7,
		// against continue table rows 1 to 7.
		for(int i = 1; i <= 7; i++)
		{
			string name				= "ContinuousReward_" + i;
			UI_DayAttandanceReward dayAttend = ui_container.GetNGUI<UISprite>(name).GetComponent<UI_DayAttandanceReward>();
			dayAttend.popupAttend	= this;
			dayAttend.attendContinueTable = TableManager.instance.tableDataAttendContinue.GetData(i);
			dayAttend.day			= i;
			attendContinueList.Add(dayAttend);
		}
	}

	private void RegisterEventObject()
	{
		// Both subscriptions use the UI_ACTIVE type with UI_Common's UI_POPUP state, one on the
		// open channel and one on the close channel.
		EventManager.EventObject ev = EventManager.instance.CreateEventObject(
			(int)EventManager.eEventType.UI_ACTIVE,
			(int)EventManager.eEventChannel.UI_POPUP_ATTANDANCE_OPEN,
			gameObject);
		ev.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UI_Common.e_UI_State.UI_POPUP, EventOpen);

		ev = EventManager.instance.CreateEventObject(
			(int)EventManager.eEventType.UI_ACTIVE,
			(int)EventManager.eEventChannel.UI_POPUP_ATTANDANCE_CLOSE,
			gameObject);
		ev.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UI_Common.e_UI_State.UI_POPUP, EventClose);
	}

	/// <summary>
	/// Shows the popup, repopulates it, moves on to the next beginning notice and marks attendance
	/// as showing before registering with SupportManager.
	/// </summary>
	private void EventOpen(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);
		InitAttendance();
		CommonMethod.CreateEventImplementNextBeginingNotice();
		SupportManager.instance.IsAttand	= true;
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.ATTAND_POPUP, new EventDelegate(new EventDelegate.Callback(CloseEvent)), null);
	}
	
	/// <summary>
	/// Hides the popup and asks SupportManager to close its current UI before moving on to the next
	/// notice.
	/// </summary>
	private void EventClose(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
		SupportManager.instance.CloseUI();
		CommonMethod.CreateEventImplementNextBeginingNotice();
	}

	/// <summary>
	/// Close callback handed to SupportManager in EventOpen; it clears the IsAttand flag set there.
	/// </summary>
	void CloseEvent()
	{
		SupportManager.instance.IsAttand	= false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Both buttons hide every slot reward popup before raising their event, so no slot popup is
	/// left showing when the window changes state.
	/// </summary>
	public void CreateEventClickedOpenButton()
	{
		HideAllRewardPopup();
		CommonMethod.CreateEventOpenAttendance();
	}
	public void CreateEventClickedCloseButton()
	{
		HideAllRewardPopup();
		CommonMethod.CreateEventCloseAttendance();
	}

	/// <summary>
	/// A click on the background dismisses any open reward popup and then hides the background
	/// itself.
	/// </summary>
	void OnClickTouchBG()
	{
		HideAllRewardPopup();

		ActiveTouchBG(false);
	}

	private void InitAttendance()
	{
		//첫 로그인 이후에 데이터 갱신을 했다면 더이상 데이터를 갱신분을 뛰우지 않는다.
		if(!NetworkData.UserInfo.instance.data.firstLogin && initDirty)
		{
			// Skips repopulation, so the slots keep whatever the earlier run set.
			return;
		}

		// The type is fixed to NORMAL_USER here, so the switch below picks IDS_Attend_Title_02.
		_attendType		= AttendType.NORMAL_USER;
		_currentDay		= NetworkData.UserInfo.instance.data.attendNormal;
		_continueDay	= NetworkData.UserInfo.instance.data.attendContinue;

		//전체출석부 기획관련
		string attendTitle	= string.Empty;
		switch(attendType)
		{
			case AttendType.NEW_USER:	attendTitle = "IDS_Attend_Title_01";	break;		//신규유저
			case AttendType.NORMAL_USER: attendTitle = "IDS_Attend_Title_02";	break;		//일반유저
			case AttendType.COMBACK_USER: attendTitle = "IDS_Attend_Title_03";	break;		//휴먼유저
		}

		string attendance	= CommonMethod.GetLocalText(attendTitle);
		string buffInfo		= CommonMethod.GetLocalText("IDS_Attend_Message_01");
		string rewardInfo	= CommonMethod.GetLocalText("IDS_Attend_Message_02");

		attendLabel.text	= attendance;
		buffInfoLabel.text	= buffInfo;
		// The reward label's [n1] placeholder becomes the current attendance day; on day 5 the
		// text shows 5 in its place.
		rewardInfoLabel.text	= rewardInfo.Replace("[n1]", currentDay.ToString());

		// Hidden before the slots are refreshed; it reappears only through SetHighlight.
		highlight.gameObject.SetActive(false);

		for(int i = 1; i <= attendNormalList.Count; i++)
		{
			// Every seventh day is a milestone. For i = 7, 14, 21 and 28 the remainder is 0, so
			// those slots use IDS_Attend_Count_02 with item name and count, and the others use
			// IDS_Attend_Count_01 with the count only.
			bool highlightDay				= i % 7 == 0 ? true : false;
			// Rows are read again by day number here, not from the attendNormalTable stored on the
			// slot.
			TableDataAttendNormal attendTable	= TableManager.instance.tableDataAttendNormal.GetData(i);

			string iconName					= string.Empty;
			string itemName					= string.Empty;
			string cnt						= string.Format("{0:#,###}", attendTable.rewardCount.ToString());
			string type						= CommonMethod.GetLocalText(highlightDay ? "IDS_Attend_Count_02" : "IDS_Attend_Count_01");

			//일반 지급 품목 구하기
			GetAttendNormalReward(attendTable, ref iconName, ref itemName);
			// Example: on day 14 with a reward count of 500, [n1] becomes the item name and [n2]
			// becomes 500. On day 3, [n1] becomes the count.
			type							= highlightDay ? 
				type.Replace("[n1]", itemName).Replace("[n2]", cnt) :
				type.Replace("[n1]", cnt);

			// i starts at 1, so slot i - 1 is the one Initialize bound to day i.
			UI_DayAttandanceReward dayReward	= attendNormalList[i - 1];
			dayReward.SetTodayReward(currentDay, iconName, type);
		}

		for(int i = 1; i <= attendContinueList.Count; i++)
		{
			TableDataAttendContinue attendTable	= TableManager.instance.tableDataAttendContinue.GetData(i);
			// The row's localize key is resolved with the row index as its argument.
			string term							= CommonMethod.GetLocalText(attendTable.localize, new string[]{attendTable.index.ToString()});

			//연속 지급 품목 구하기
			UI_DayAttandanceReward dayReward	= attendContinueList[i - 1];
			dayReward.SetTodayBuff(continueDay, term);
		}

		// Marks that the slots have been populated at least once, which arms the early return
		// above.
		initDirty	= true;
	}

	/// <summary>
	/// Moves the single highlight sprite to a world position and resizes it: 240x94 for a seven-day
	/// slot, 94x94 otherwise.
	/// </summary>
	public void SetHighlight(Vector3 _pos, bool _sevenDay)
	{
		highlight.gameObject.SetActive(true);
		highlight.transform.position	= _pos;

		Vector2 image_size				= _sevenDay ? new Vector2(240, 94) : new Vector2(94, 94);
		highlight.SetDimensions((int)image_size.x, (int)image_size.y);
	}

	/// <summary>
	/// Resolves a normal reward row to an icon and a display name by looking up rewardId in the
	/// table that matches its product type. On a missing row it logs and leaves both ref strings as
	/// passed in. A product type outside the enum matches no case and also leaves them unchanged.
	/// </summary>
	public void GetAttendNormalReward(TableDataAttendNormal attendTable, ref string icon_name, ref string item_name)
	{
		switch((PRODUCT_TYPE)attendTable.productType)
		{
			case PRODUCT_TYPE.WEALTH:
			{
				TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(attendTable.rewardId);

				if(tableWealth != null)	
				{
					icon_name				= tableWealth.IconImage;
					item_name				= CommonMethod.GetLocalText(tableWealth.name_kor);
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "Wealth is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
			case PRODUCT_TYPE.BASEINFO_ITEM:
			{
				TableDataBaseItem tableItem	= TableManager.instance.tableBaseItemInfo.GetData(attendTable.rewardId);

				if(tableItem != null)	
				{
					icon_name				= tableItem.spriteName;
					item_name				= CommonMethod.GetLocalText(tableItem.name_kor);
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "BaseItem is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
			case PRODUCT_TYPE.MATERIAL_ITEM:
			{
				TableDataMaterialItem tableItem	= TableManager.instance.tableMaterialItem.GetData(attendTable.rewardId);
				if(tableItem != null)	
				{
					icon_name					= tableItem.spriteName;
					item_name					= CommonMethod.GetLocalText(tableItem.name_kor);
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "Material is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
			case PRODUCT_TYPE.UPGRADE_ITEM:
			{
				TableDataUpgradeItem tableItem	= TableManager.instance.tableDataUpgradeItem.GetData(attendTable.rewardId);
				if(tableItem != null)	
				{
					// Upgrade items supply a full sprite path rather than a sprite name.
					icon_name					= tableItem.sprite_fullpath;
					item_name					= CommonMethod.GetLocalText(tableItem.name_kor);
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "UpgradeItem is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
			case PRODUCT_TYPE.GACHA_ITEM:
			{
				TableDataGachaItem tableItem	= TableManager.instance.tableDataGachaItem.GetData(attendTable.rewardId);
				if(tableItem != null)	
				{
					icon_name					= tableItem.sprite_name;
					item_name					= CommonMethod.GetLocalText(tableItem.name);
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "GacahItem is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
			case PRODUCT_TYPE.SHOP_PRODUCT:
			{
				TableDataShopItem tableItem		= TableManager.instance.tableDataShopItem.GetData(attendTable.rewardId);
				if(tableItem != null)	
				{
					icon_name					= tableItem.Goods_Image;
					// Shop names are used as stored, with no localization lookup.
					item_name					= tableItem.Goods_Name;
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "ShopItem is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
			case PRODUCT_TYPE.STAGERESULTGROUP:
			{
				// Reward boxes clear only the icon; the item name keeps its incoming value.
				icon_name						= string.Empty;
			}break;
			case PRODUCT_TYPE.SKILL_SECRETBOOK:
			{
				TableDataSkillSecretBook tableItem	= TableManager.instance.tableDataSkillSecretBook.GetData(attendTable.rewardId);
				if(tableItem != null)	
				{
					icon_name					= tableItem.icon_name;
					item_name					= CommonMethod.GetLocalText(tableItem.local_name);
				}
				else
				{
					LogMgr.Log(LogEnum.Default, "TableSkillBook is invalid - Attend Reward Id ( {0} ) Error!!", attendTable.rewardId);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Each slot closes its own reward popup. This runs before the open and close events are raised
	/// and on a background click.
	/// </summary>
	public void HideAllRewardPopup()
	{
		for(int itr = 0; itr < attendNormalList.Count; itr++)
		{
			attendNormalList[itr].HideRewardPopup();
		}

		for(int itr = 0; itr < attendContinueList.Count; itr++)
		{
			attendContinueList[itr].HideRewardPopup();
		}
	}
	public void ActiveTouchBG(bool active)
	{
		touchBG.gameObject.SetActive(active);
	}
}
