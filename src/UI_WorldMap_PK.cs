using UnityEngine;
using MMO;
using System.Collections.Generic;
using System;

/// <summary>
/// PK mode window. It shows the current mode, state and point, plus the last five fights, newest
/// first, with a paid jump to whoever killed the player.
/// </summary>
public class UI_WorldMap_PK : MonoBehaviour
{
#region [ Class, Enum, Struct ]
	/// <summary>
	/// This is the number of record slots in the prefab. Slot paths are built as
	/// "spt_Kill_Record_0{i}", so past 10 the names would stop matching.
	/// </summary>
	const int MAX_PK_RECORD = 5;

	/// <summary>
	/// The order of these values is the int sent to the server, and it also sets the select frame
	/// offset: y = -100 - mode*40.
	/// </summary>
	enum E_PK_MODE
	{
		NORMAL,
		JUDGEMENT,
		PARTY_GUILD,
		MURDERER,
	}
	
	/// <summary>
	/// Values match CSPACKET_PK_HISTROY.pkType. DEAD (0) means this player was killed, and only
	/// those rows get a teleport button.
	/// </summary>
	enum E_PK_RECORD
	{
		DEAD,
		KILL,
	}
#endregion	

#region [ Variable ]
	float MAX_HISTORY_UPDATE_TIME = 1.0f;
	float historyUpdateTime = 0.0f;
	int revengIndex = -1;
	const int REVENG_MOVE_TICKET_COUNT = 1;
	const int REVENG_MOVE_TICKET_ITEM_ID = 57001001;
#endregion
	
#region [ Function ]

	#region [ MonoBehaviour Functions ]
	/// <summary>
	/// The history is redrawn at most about once a second, so later server updates to lst_pkHistory
	/// show up without an explicit refresh call.
	/// </summary>
	void Update()
	{
		if(UnityEngine.Time.time - historyUpdateTime > MAX_HISTORY_UPDATE_TIME)
		{
			UpdatePKRecord();
		}
	}
	#endregion
	
	#region [ Public Functions ]
	public void Initialize()
	{
		LabelSetting("PKSelectWindow/MyPkInfo/spt_PkState/lbl_Name", 		CommonMethod.GetLocalText("IDS_PK_Status_PKState"));
		LabelSetting("PKSelectWindow/MyPkInfo/spt_PkPoint/lbl_Name", 		CommonMethod.GetLocalText("IDS_PK_Status_PKResetTime"));
		LabelSetting("MyPkRecord/spt_PKRecord/lbl_Name", 	 											CommonMethod.GetLocalText("IDS_PK_Record"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_Normal/lbl_PkMode_Normal_Name", CommonMethod.GetLocalText("IDS_PKMode_PeaceTitle"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_Judgement/lbl_PkMode_Party_Name", 	CommonMethod.GetLocalText("IDS_PKMode_JudgeTitle"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_ParyAndGuild/lbl_PkMode_Guild_Name", 	CommonMethod.GetLocalText("IDS_PKMode_ResolutionTitle"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_Murderer/lbl_PkMode_Murderer_Name", 	CommonMethod.GetLocalText("IDS_PKMode_MurderTitle"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_Normal/lbl_PkMode_Normal_Desc",	CommonMethod.GetLocalText("IDS_PKMode_PeaceDesc"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_Judgement/lbl_PkMode_Party_Desc", 	CommonMethod.GetLocalText("IDS_PKMode_JudgeDesc"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_ParyAndGuild/lbl_PkMode_Guild_Desc", 	CommonMethod.GetLocalText("IDS_PKMode_ResolutionDesc"));
		LabelSetting("PKSelectWindow/PKModeButton/btn_PKMode_Murderer/lbl_PkMode_Murderer_Desc", 	CommonMethod.GetLocalText("IDS_PKMode_MurderDesc"));
		LabelSetting("MyPkRecord/lbl_Record_Desc", 	CommonMethod.GetLocalText("IDS_PK_RecordDesc"));
			
		SetButtonEvent(	"PKSelectWindow/PKModeButton/btn_PKMode_Normal", 	new EventDelegate(this, "OnClickPKNormal"));
		SetButtonEvent(	"PKSelectWindow/PKModeButton/btn_PKMode_Judgement",	new EventDelegate(this, "OnClickPKJudgement"));
		SetButtonEvent(	"PKSelectWindow/PKModeButton/btn_PKMode_ParyAndGuild",	new EventDelegate(this, "OnClickPKPartyAndGuild"));
		SetButtonEvent(	"PKSelectWindow/PKModeButton/btn_PKMode_Murderer",	new EventDelegate(this, "OnClickPKMurderer"));
		SetButtonEvent(	"btn_Close",	new EventDelegate(this, "OnClickClose"));
		
		/// Teleport 버튼 이벤트 설정
		for(int i = 0 ; i < MAX_PK_RECORD ; ++i)
		{
			// A missing slot or trigger is skipped quietly, so a prefab with fewer slots still
			// works.
			Transform targetTrans = transform.Find(string.Format("MyPkRecord/Pk_Record/spt_Kill_Record_0{0}/btn_Teleport", i));
			
			if(targetTrans == null)
				continue;
			
			UIEventTrigger eventTrigger = targetTrans.GetComponent<UIEventTrigger>();
			
			if(eventTrigger == null)
				continue;
			
			// A handler is added only to an empty onClick list, so calling Initialize again does
			// not stack teleport callbacks.
			if(eventTrigger.onClick.Count == 0)
            {
				EventDelegate callback = new EventDelegate(this, "OnClickTeleport");
				EventDelegate.Parameter param = new EventDelegate.Parameter();
				// The row's Transform is passed as the parameter; OnClickTeleport reads the slot
				// index from the last character of its name.
				param.obj = transform.Find(string.Format("MyPkRecord/Pk_Record/spt_Kill_Record_0{0}", i));
				param.expectedType = typeof(Transform);
				callback.parameters[0] = param;
				eventTrigger.onClick.Add(callback);
			}
		}
	}
	
	
	/// <summary>
	/// Opening the popup and requesting history both happen before the labels are filled. The first
	/// UpdatePKRecord may still show old history until the reply lands.
	/// </summary>
	public void Initialize(int _pkMode, int _pkState, int _pkPoint)
	{
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.PK_MODE_POPUP, new EventDelegate(CloseEvent));
		Request_PK_History pk_history = new Request_PK_History(WorldMap_CM_Protocol.CM_HERO_PK_HISTORY);
		WorldMap_PacketManager.instance.SendPacket(pk_history);
		Initialize();
		UpdatePKPoint(_pkPoint);
		UpdateSelectPosition(_pkMode);
		UpdatePKState(_pkState);
		UpdatePKRecord();
	}
	
	public void UpdateSelectPosition(int pkMode)
	{
		float originY = -100.0f;
		Transform selectFrameTrans = transform.Find("PKSelectWindow/PKModeButton/spt_SelectFrame");
		Vector3 position = selectFrameTrans.localPosition;
		// Each mode row is 40 units below the one before. For example, mode 2 (PARTY_GUILD) puts
		// the frame at y = -180.
		position.y = originY - (pkMode*40);
		selectFrameTrans.localPosition = position;
	}
	
	public void UpdatePKPoint(int _point)
	{
		LabelSetting("PKSelectWindow/MyPkInfo/lbl_PkPoint", _point.ToString());
	}
	
	public void UpdatePKState(int _state)
	{
		string resName = string.Empty;
		
		switch(_state)
		{
			// States 0 and 1 both show as normal; any other value shows as murderer.
			case 0 : 
			case 1 :
				resName = CommonMethod.GetLocalText("IDS_PK_Status_Normal");
			break;
			default:
				resName = CommonMethod.GetLocalText("IDS_PK_Status_Murderer");
			break;
		}

		LabelSetting("PKSelectWindow/MyPkInfo/lbl_PkState", resName);
	}
	#endregion	
	
	#region [ Private Functions ]
	
	void UpdatePKRecord()
	{
		string basePath 	= "MyPkRecord/Pk_Record/spt_Kill_Record_0{0}";
		string iconPath 	= "MyPkRecord/Pk_Record/spt_Kill_Record_0{0}/spt_Kill_Icon";
		string labelNamePath 	= "MyPkRecord/Pk_Record/spt_Kill_Record_0{0}/lbl_Kill_Name";
		string labelDescPath 	= "MyPkRecord/Pk_Record/spt_Kill_Record_0{0}/lbl_Kill_Desc";
		
		List<CSPACKET_PK_HISTROY> pkList = NetworkData.UserInfo.instance.lst_pkHistory;
		int pkIndex = 0;
		bool isTeleport = false;
		
		// Slot i shows entry Count-1-i, so slot 0 holds the newest record. Slots past Count are
		// hidden.
		for(int i = 0; i < MAX_PK_RECORD; ++i)
		{
			isTeleport = false;
			
			if(pkList.Count <= i)
				UpdateGameObjectVisible(string.Format(basePath, i), false); 			
			else
			{
				pkIndex = (pkList.Count-1)-i;
				UpdateGameObjectVisible	(string.Format(basePath, 	i), 											true);
				UpdatePKRecordIcon			(string.Format(iconPath, i), 											pkList[pkIndex].pkType);
				UpdatePKRecordState			(string.Format(labelNamePath, i), 								pkList[pkIndex].pkType);
				UpdatePKRecordDesc			(pkList[pkIndex].pkType,	string.Format(labelDescPath, i), 	pkList[pkIndex].nickName, pkList[pkIndex].guildName);
		
				isTeleport = (pkList[pkIndex].pkType == (int)E_PK_RECORD.DEAD);
				CommonMethod.UpdateGameObjectVisible(transform.Find(string.Format(basePath, i)), "btn_Teleport", isTeleport);
			}
		}
		
		// The throttle timestamp resets only here, so a call from Initialize also delays the next
		// Update-driven refresh.
		historyUpdateTime = UnityEngine.Time.time;
	}
	
	void SetButtonEvent(string _path, EventDelegate _eventDelegate)
	{ 
		Transform transform = this.transform.Find(_path);
		UIEventTrigger buttonEvent = transform.GetComponent<UIEventTrigger>();
		buttonEvent.onClick.Add(_eventDelegate);
	}
	
	void LabelSetting(string _path, string _localize)
	{
		Transform transform = this.transform.Find(_path);
		UILabel label = transform.GetComponent<UILabel>();
		label.text = _localize;
	}

	void SpriteSetting(string _path, string _icon)
	{
		Transform transform = this.transform.Find(_path);
		UISprite sprite = transform.GetComponent<UISprite>();
		sprite.spriteName = _icon;
	}
	
	void UpdateGameObjectVisible(string _gameObjectPath, bool _visible)
	{
		Transform transform = this.transform.Find(_gameObjectPath);
		transform.gameObject.SetActive(_visible);
	}
	
	void UpdatePKRecordIcon(string _iconPath, int _record)
	{
		string iconName = string.Empty;
		
		switch( (E_PK_RECORD) _record)
		{
			case E_PK_RECORD.KILL:
				iconName = "icon_status_02";
			break;
			
			case E_PK_RECORD.DEAD:
				iconName = "icon_status_04";
			break;
		}
		
		SpriteSetting(_iconPath, iconName);
	}
	
	void UpdatePKRecordState(string _labelPath, int _record)
	{
		string resName = string.Empty;
		
		switch( (E_PK_RECORD) _record)
		{
			case E_PK_RECORD.KILL:
				resName = "IDS_PK_Record_Kill";
			break;
			
			case E_PK_RECORD.DEAD:
				resName = "IDS_PK_Record_Dead";
			break;
		}
		
		LabelSetting(_labelPath, CommonMethod.GetLocalText(resName));
	}	
	
	void UpdatePKRecordDesc(int _record, string _labelPath, string _nickName, string _guildName)
	{
		string resName = string.Empty;

		switch( (E_PK_RECORD) _record)
		{
			case E_PK_RECORD.KILL:
				resName = "IDS_PK_Record_KillDesc";
			break;
			
			case E_PK_RECORD.DEAD:
				resName = "IDS_PK_Record_DeadDesc";
			break;
		}
		
		// The guild name is passed before the nickname; the localized format decides where each
		// one goes.
		LabelSetting(_labelPath, CommonMethod.GetLocalText(resName, _guildName, _nickName));
	}
	
	/// <summary>
	/// The frame moves right away, before the server confirms the mode change.
	/// </summary>
	void BtnPKModeChange(int _pkMode)
	{
		UpdateSelectPosition(_pkMode);
		Request_Hero_PKMode request = new Request_Hero_PKMode(WorldMap_CM_Protocol.FIELD_CM_HERO_PKMODE, _pkMode);
		WorldMap_PacketManager.instance.SendPacket(request);
	}
	#endregion    
	
	#region [ Event Functions ]	
	public void OnClickPKNormal()
	{
		BtnPKModeChange((int)E_PK_MODE.NORMAL);
	}
	
	public void OnClickPKJudgement()
	{
		BtnPKModeChange((int)E_PK_MODE.JUDGEMENT);
	}
	
	public void OnClickPKPartyAndGuild()
	{
		BtnPKModeChange((int)E_PK_MODE.PARTY_GUILD);
	}
	
	public void OnClickPKMurderer()
	{
		BtnPKModeChange((int)E_PK_MODE.MURDERER);
	}
	
	/// <summary>
	/// A teleport needs at least REVENG_MOVE_TICKET_COUNT tickets; otherwise only a notice popup is
	/// shown.
	/// </summary>
	public void OnClickTeleport(Transform _target)
	{
		if( GameItem.instance.GetItemCount(ProductType.MaterialItem, REVENG_MOVE_TICKET_ITEM_ID) < REVENG_MOVE_TICKET_COUNT)
		{
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Chat_Location_NotMoveDesc")
					, CommonMethod.GetLocalText("IDS_Chat_Location_NotMove"), false, null, null );
			return;
		}
		
		string revengIndexStr = _target.name;
		// Keeps only the last character of the row name. With row "spt_Kill_Record_03" and 5
		// records, index 3 maps to dataIndex 5-(3+1)=1.
		revengIndexStr = revengIndexStr.Remove(0,revengIndexStr.Length-1);
		int revengIndex = int.Parse(revengIndexStr);
		
		List<CSPACKET_PK_HISTROY> pkList = NetworkData.UserInfo.instance.lst_pkHistory;
		int dataIndex = pkList.Count-(revengIndex+1);
		
		string targetName = pkList[dataIndex].nickName;
		// The list index is stored so the confirm callback can find the same record. If the list
		// changes before confirm, it points at whatever now sits there.
		this.revengIndex = dataIndex;
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Chat_Location_Move")
				, CommonMethod.GetLocalText("IDS_PK_Location_MoveDesc", targetName)
				, CommonMethod.GetLocalText("IDS_System_Button_Cancel")
				, CommonMethod.GetLocalText("IDS_System_Button_Accept")
				, null, new UICommonEvent.OnClickCancel(OnClick_PopupTeleport), eTitlePopupTwoBtn_Type.DEFAULT);
	}
	
	public void OnClick_PopupTeleport()
	{
		CSPACKET_PK_HISTROY pkData = NetworkData.UserInfo.instance.lst_pkHistory[revengIndex];
		Debug.LogWarning(string.Format("Data Index = {0}, History Index = {1}, Target User Name = {2}", revengIndex, pkData.historyIDX, pkData.nickName));
		Request_PKRevengeMove revengeMoveReq = new Request_PKRevengeMove((ulong)pkData.historyIDX);
		WorldMap_PacketManager.instance.SendPacket(revengeMoveReq);
		// The target's nickname is saved so later code can find who the jump was toward.
		NetworkData.UserInfo.instance.revengTargetNickName = pkData.nickName;
		
		OnClickClose();
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
		SupportManager.instance.CloseUI(UI_POPUP_STATE.NONE);
	}

	public void CloseEvent()
	{
		Destroy(gameObject);
	}
	#endregion

#endregion	
}
