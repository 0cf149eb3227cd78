/*
 * Runs a party-move answer popup with four member slots and Accept/Cancel buttons. Each slot shows
 * a member's nickname and either a countdown with a progress bar or a final result label.
 * Make_Slot gets the party list from UI_Party_mmo, calls InitSlot to look up child objects and
 * pick the layout, registers each member in dic_slot by object ID, draws it, and starts a
 * half-second countdown. SetStatus_Slot later redraws one member from a reply. InitSlot must run
 * before any slot update, because the arrays and buttons it fills are null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PartyMove_AnswerBox : MonoBehaviour
{
	#region Singleton
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened box.
	/// </summary>
	public static UI_PartyMove_AnswerBox instance;
	#endregion

	#region Inspector View Members
	public GameObject obj_background;
	public GameObject obj_contents;
	public GameObject obj_action;
	public GameObject obj_frame;
	#endregion

	#region Members (Non-Static)
	private  UISprite spt_bg;
	private UISprite spt_bg_dungeon;
	private UILabel lbl_title;
	// 중앙 4개의 Slot에 대한 Object
	private Transform[] obj_slot;
	private Transform[] obj_wait;		// 응답 결과를 기다리는 중
	private Transform[] obj_result;		// 응답 결과를 받음
	private UIProgressBar[] slotProgressBar;
	private UILabel[] slotNickName;
	private UILabel[] slotRemainTime;
	private UILabel[] slotResult;
	//하단 버튼
	private UIButton btn_Accept;
	private UIButton btn_Cancel;
	/// <summary>
	/// Index 0 colours the local player's nickname and index 1 colours everyone else's; see
	/// Update_Slot.
	/// </summary>
	private Color32[] colorNickName;
	private Color32[] colorResult;
	private eANSWERBOX_TYPE eCurrentType;
	// 제한시간의 마지막 Time
	private System.DateTime LimitTime_Day;
	/// <summary>
	/// Divisor for the progress bar. With 30, a remaining time of 0:15 gives 15 / 30 = 0.5.
	/// </summary>
	private float DialogTime;
	// 파티데이 길드 파티무브의 시작 position y 값
	private readonly float GAP_LOCAL_Y = 60;
	// 프레임의 Original Position
	private Vector3 Original_Pos;
	// 파티무브 Dic : Object Id를 넘겨주면, 해당 고객의 slot 정보를 결과값으로 리턴
	#endregion

	#region Members (Virtual)
	#endregion

	#region Members (Static)
	#endregion

	#region Properties
	private Dictionary<uint, SlotData> dic_slot = new Dictionary<uint, SlotData>();
	List<CrewInfo_Simple> _partyInfo = new List<CrewInfo_Simple>();
	#endregion

	#region Behavior Events
	/// <summary>
	/// Saves the frame's world position so Reset_Slot can put it back after SetFramePosition moves
	/// it, then hides the popup until it is opened.
	/// </summary>
	private void Awake()
	{
		instance = this;
		// 프레임의 Original Position 값을 저장
		if (obj_frame != null)
		{
			Original_Pos = new Vector3(obj_frame.transform.position.x , obj_frame.transform.position.y, obj_frame.transform.position.z);
		}
		this.gameObject.SetActive(false);
	}

	#endregion

	/// <summary>
	/// Looks up every child again by hard-coded path on each call. A renamed child makes
	/// GetComponent run on a null Find result and throw. It also hides all four slots and
	/// re-enables both buttons, so a reused box starts clean before Make_Slot fills it.
	/// </summary>
	public void InitSlot(int _type, string _alarm_message, float _dialogTime = 0)
	{
		DialogTime = _dialogTime;
		colorNickName = new Color32[2]{
                                new Color32( 255, 232, 127, 255 ),
           	 	  						new Color32( 255, 255, 255, 255 )};
		colorResult = new Color32[2]{
                							new Color32( 172, 197, 255, 255 ),
            							new Color32( 255, 122, 108, 255 )};
		
		spt_bg = obj_background.transform.Find("spt_bg").GetComponent<UISprite>();
		spt_bg_dungeon = obj_background.transform.Find("spt_bg_dungeon").GetComponent<UISprite>();
		lbl_title = this.transform.Find("Frame/lbl_title").GetComponent<UILabel>();

		obj_wait = new Transform[4];
		obj_result = new Transform[4];
		obj_slot = new Transform[4];

		for (int i = 0; i < 4; ++i)
		{
			string objName = "slot_" + i;
			obj_slot[i] = obj_contents.transform.Find(objName).GetComponent<Transform>();

			objName = "slot_" + i + "/Wait";
			obj_wait[i] = obj_contents.transform.Find(objName).GetComponent<Transform>();

			objName = "slot_" + i + "/Finish";
			obj_result[i] = obj_contents.transform.Find(objName).GetComponent<Transform>();

			// slot들을 일단 비활성화 해둠 : Make_Slot 호출시, 해당 Slot 정보만 활성화
			obj_slot[i].gameObject.SetActive(false);
		}

		slotProgressBar = new UIProgressBar[4];
		slotNickName = new UILabel[4];
		slotRemainTime = new UILabel[4];
		slotResult = new UILabel[4];

		for (int i = 0; i < 4; ++i)
		{
			string objName = "slot_" + i + "/lbl_nickname";
			slotNickName[i] = obj_contents.transform.Find(objName).GetComponent<UILabel>();

			objName = "slot_" + i + "/Wait";
			slotProgressBar[i] = obj_contents.transform.Find(objName).GetComponent<UIProgressBar>();
			// Shows a full bar until the first countdown tick overwrites it.
			slotProgressBar[i].value = 1;

			objName = "slot_" + i + "/Wait/lbl_text";
			slotRemainTime[i] = obj_contents.transform.Find(objName).GetComponent<UILabel>();

			objName = "slot_" + i + "/Finish/lbl_text";
			slotResult[i] = obj_contents.transform.Find(objName).GetComponent<UILabel>();
		}

		btn_Accept = obj_action.transform.Find("Accept/spt_bg").GetComponent<UIButton>();
		btn_Cancel = obj_action.transform.Find("Cancel/spt_bg").GetComponent<UIButton>();
		// Both buttons must be re-enabled here, because SetStatus_Slot disables them once the
		// local player has agreed.
		btn_Accept.isEnabled = true;
		btn_Cancel.isEnabled = true;

		SetUIMode(_type);

		lbl_title.text = _alarm_message;
	}

	/// <summary>
	/// 0 selects REPLY, 1 selects NOREPLY, and any other value falls back to REPLY. NOREPLY swaps
	/// in the dungeon background and hides the title and buttons, so no answer can be sent from
	/// that layout.
	/// </summary>
	public void SetUIMode (int _type)
	{
		switch (_type)
		{
			case 0: eCurrentType = eANSWERBOX_TYPE.REPLY; break;
			case 1: eCurrentType = eANSWERBOX_TYPE.NOREPLY; break;
			default: eCurrentType = eANSWERBOX_TYPE.REPLY; break;
		}

		switch (eCurrentType)
		{
			case eANSWERBOX_TYPE.REPLY:
				spt_bg.gameObject.SetActive(true);
				spt_bg_dungeon.gameObject.SetActive(false);
				lbl_title.gameObject.SetActive(true);
				obj_action.gameObject.SetActive(true);
				break;
			case eANSWERBOX_TYPE.NOREPLY:
				spt_bg.gameObject.SetActive(false);
				spt_bg_dungeon.gameObject.SetActive(true);
				lbl_title.gameObject.SetActive(false);
				obj_action.gameObject.SetActive(false);
				break;
		}

		SetUI_Position_Noreply();
	}

	/// <summary>
	/// REPLY puts the dungeon background and the contents at the local origin, and NOREPLY raises
	/// both by GAP_LOCAL_Y (60). It returns early while spt_bg_dungeon is still unset, which is the
	/// case when Reset_Slot runs before any InitSlot.
	/// </summary>
	public void SetUI_Position_Noreply()
	{
		if (spt_bg_dungeon == null || obj_contents == null)
			return;

		switch (eCurrentType)
		{
			case eANSWERBOX_TYPE.REPLY:
				spt_bg_dungeon.transform.localPosition = Vector3.zero;
				obj_contents.transform.localPosition = Vector3.zero;
				break;
			case eANSWERBOX_TYPE.NOREPLY:
				spt_bg_dungeon.transform.localPosition = new Vector3(0, GAP_LOCAL_Y, 0);
				obj_contents.transform.localPosition = new Vector3(0, GAP_LOCAL_Y, 0);
				break;
		}
	}

	void Update ()
	{

	}

	#region Slot
	/// <summary>
	/// Does nothing at all if the party UI or its player list is missing. Each member's slot index
	/// is its position in that list, so skipped entries leave gaps. For example, when entry 0 has
	/// objectID 0, the first real member fills slot_1.
	/// </summary>
	public void Make_Slot(int _type, string alarm_message, System.DateTime _limitTime, float _dialogTime)
	{
        if(UI_Party_mmo.instance == null)
        {
            return;
        }
        List<CrewInfo_Simple> _PlayerAll = UI_Party_mmo.instance.GetPlayerAll();
		if (_PlayerAll == null)
			return;
		
		// dic_slot is not cleared here. An ID registered by an earlier call keeps its old slot
		// index and info until Reset_Slot runs.
		InitSlot(_type, alarm_message, _dialogTime);
		for (int i = 0; i < _PlayerAll.Count; i++)
		{
			if (_PlayerAll[i].objectID.Equals(0))
				continue;
			
			bool IsSuccess = Add_Slot(_PlayerAll[i].objectID, i, _PlayerAll[i]);
			if (IsSuccess == true)
			{
				Update_Slot(_PlayerAll[i].objectID);
			}
		}

		// Starts the countdown only after all slots are drawn, since the first tick runs at once
		// and writes into every slot's labels.
		SetRemainTime(_limitTime);
	}

	public void SetFramePosition(Vector3 _pos)
	{
		if (obj_frame != null)
		{
			obj_frame.transform.position = _pos;
		}
	}

	/// <summary>
	/// Returns the box to its default REPLY state: it empties dic_slot, restores the frame's saved
	/// position and layout, and hides the popup.
	/// </summary>
	public void Reset_Slot()
	{
		dic_slot.Clear();
		_partyInfo.Clear();
		eCurrentType = eANSWERBOX_TYPE.REPLY;

		// 다시 OpenPopup 하는 경우가 있으니, 에러 발생 방지
		if (obj_frame == null)
		{
			// If the frame reference was lost, it is found again by child name, and its current
			// position becomes the new original.
			obj_frame = this.transform.Find("Frame").gameObject;
			if (obj_frame != null)
			{
				Original_Pos = new Vector3(obj_frame.transform.position.x, obj_frame.transform.position.y, obj_frame.transform.position.z);
			}
		}

		if (obj_frame != null)
		{
			obj_frame.transform.position = Original_Pos;
		}

		SetUI_Position_Noreply();

		this.gameObject.SetActive(false);
	}

	public void Visible(bool _visible)
	{
		this.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// Returns false only when the slot's Transform is missing. A duplicate ID returns true without
	/// replacing the stored data, so the caller redraws the old entry.
	/// </summary>
	private bool Add_Slot(uint _objectID, int _slotIndex, CrewInfo_Simple _playerInfo)
	{
		if (!dic_slot.ContainsKey(_objectID))
		{
			if (obj_slot[_slotIndex] != null)
			{
				SlotData data = new SlotData();
				data.Set((eSLOT_INDEX)_slotIndex, obj_slot[_slotIndex], _playerInfo);
				dic_slot.Add(_objectID, data);
			}
			else
			{
				LogMgr.LogWarning(LogEnum.Default, "[Error] Slot의 GameObject가 Load되어있지 않습니다.");
				return false;
			}
		}

		return true;
	}

	private SlotData Get_Slot(uint _objectID)
	{
		if (!dic_slot.ContainsKey(_objectID))
			return null;

		return dic_slot[_objectID];
	}

	/// <summary>
	/// Unknown IDs are ignored. A reply of 1 records AGREE and any other value records KICK.
	/// </summary>
	public void SetStatus_Slot(uint _objectID, eSLOT_STATUS _status, int _reply)
	{
		if (!dic_slot.ContainsKey(_objectID))
			return;

		dic_slot[_objectID].status = _status;
		if (_reply == 1)
		{
			dic_slot[_objectID].result = eSLOT_RESULT.AGREE;

			// Once the local player has agreed, both buttons are disabled so the answer cannot be
			// sent twice.
			if (dic_slot[_objectID].info.localPlayer == true)
			{
				btn_Accept.isEnabled = false;
				btn_Cancel.isEnabled = false;
			}
		}
		else
		{
			dic_slot[_objectID].result = eSLOT_RESULT.KICK;
		}
		Update_Slot(_objectID);
	}

	/// <summary>
	/// Redraws one slot from its stored data: nickname colour and text, then the Wait or Finish
	/// branch by status, then the result text. A status other than WAIT or FINISH leaves visibility
	/// unchanged, and a result other than AGREE or KICK keeps the old label text.
	/// </summary>
	private void Update_Slot(uint _objectID)
	{
		if (!dic_slot.ContainsKey(_objectID))
			return;

		int slotIndex = (int)dic_slot[_objectID].index;

		// 닉네임 & 색상 지정
		if (dic_slot[_objectID].info.localPlayer == true)
		{
			slotNickName[slotIndex].color = colorNickName[0];
		}
		else
		{
			slotNickName[slotIndex].color = colorNickName[1];
		}

		slotNickName[slotIndex].text = dic_slot[_objectID].info.nickName;

		// 응답 상태에 따라 GameObject 활성화/ 비활성화
		switch (dic_slot[_objectID].status)
		{
			case eSLOT_STATUS.WAIT:
				obj_wait[slotIndex].gameObject.SetActive(true);
				obj_result[slotIndex].gameObject.SetActive(false);
				slotProgressBar[slotIndex].gameObject.SetActive(true);
				slotRemainTime[slotIndex].gameObject.SetActive(true);
				slotResult[slotIndex].gameObject.SetActive(false);
				break;

			case eSLOT_STATUS.FINISH:
				obj_wait[slotIndex].gameObject.SetActive(false);
				obj_result[slotIndex].gameObject.SetActive(true);
				slotProgressBar[slotIndex].gameObject.SetActive(false);
				slotRemainTime[slotIndex].gameObject.SetActive(false);
				slotResult[slotIndex].gameObject.SetActive(true);
				break;
		}

		string strResult = string.Empty;
		switch (dic_slot[_objectID].result)
		{
			case eSLOT_RESULT.AGREE:
				strResult = CommonMethod.GetLocalText("IDS_Party_Button_Label_Accept");
				slotResult[slotIndex].text = strResult;
				break;

			case eSLOT_RESULT.KICK:
				strResult = CommonMethod.GetLocalText("IDS_Party_Button_Label_Cancel");
				slotResult[slotIndex].text = strResult;
				break;
		}
		// The slot root is activated last, after every child has been set, so the slot first
		// appears already filled in.
		dic_slot[_objectID].obj_slot.gameObject.SetActive(true);
		
	}

	/// <summary>
	/// A zero delay makes the first tick run at once, then every 0.5 s. ResetTime is the only
	/// method shown that cancels it by name.
	/// </summary>
	public void SetRemainTime(System.DateTime _limitTime)
	{
		LimitTime_Day = _limitTime;
		InvokeRepeating("UpdateLimitTime", 0, 0.5f);
	}

	public void ResetTime()
	{
		LimitTime_Day = System.DateTime.Now;
		CancelInvoke("UpdateLimitTime");
		this.gameObject.SetActive(false);
	}

	private void UpdateLimitTime()
	{
		System.DateTime curTime_Day = System.DateTime.Now;
		System.TimeSpan limitTime = System.TimeSpan.Zero;

		// Subtracts the current time from the stored limit time (limit − now), so a past limit
		// gives a zero or negative span.
		limitTime = LimitTime_Day.Subtract(curTime_Day);

		if (limitTime <= System.TimeSpan.Zero)
		{
			ResetTime();
			return;
		}

		// Only the minute and second components are used, so hours are dropped. For example,
		// 1:02:05 left displays 02 minutes and 05 seconds.
		int nMin = limitTime.Minutes;
		int nSec = limitTime.Seconds;

		string strRemainDay = string.Empty;

		// With 2:05 left this prints the zero-padded minutes, the localized minute suffix, a
		// space, and the seconds template with [n1] replaced by 05. With 0:45 left only the
		// seconds part appears.
		if (nMin > 0)
		{
			string strMin = string.Format("{0:00}{1}", nMin, CommonMethod.GetLocalText("IDS_Status_Min"));
			string strSec = CommonMethod.GetLocalText("Limit_Time_Desc_S").Replace("[n1]", string.Format("{0:00}", nSec));
			strRemainDay = strMin + " " + strSec;
		}
		else
		{
			string strSec = CommonMethod.GetLocalText("Limit_Time_Desc_S").Replace("[n1]", string.Format("{0:00}", nSec));
			strRemainDay = strSec;
		}

		// The same text and bar value go to all four slots, including hidden ones.
		for (int i = 0; i < 4; ++i)
		{
			slotRemainTime[i].text = strRemainDay;
			slotProgressBar[i].value = nSec / DialogTime;
		}
	}
	#endregion

	#region Button_Event
	public void OnClicked_Accept()
	{
		// Ignored when the alarm popup exists but is inactive. If no alarm instance exists at all,
		// the click goes through.
		if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf == false)
			return;
		
		// The reply packet, with 1 meaning accept, is sent only in the listed scene types. The box
		// is hidden in every scene that reaches this point.
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
		case E_SceneType.DUNGEON:
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Portal_PartyMove_Reply(MMO.WorldMap_CM_Protocol.CM_PORTAL_PARTYMOVE_REPLY, 1));
			break;
		}
		
		Visible(false);
	}

	/// <summary>
	/// Mirrors OnClicked_Accept but sends 0 as the reply. Hiding the box through Visible does not
	/// cancel the countdown invoke.
	/// </summary>
	public void OnClicked_Cancel()
	{
		if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf == false)
			return;
		
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
		case E_SceneType.DUNGEON:
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Portal_PartyMove_Reply(MMO.WorldMap_CM_Protocol.CM_PORTAL_PARTYMOVE_REPLY, 0));
			break;
		}

		Visible(false);
	}
	#endregion
}
