/*
 * Renames either the player's character or their guild. Open stores the type, finds the input
 * field, sets the title and description texts and subscribes to the name-change success channel,
 * so Open has to run before OnClickConfirm reads the input. Confirm sends a rename request
 * carrying the typed text. The popup closes when a success event arrives, after showing a
 * type-specific tooltip, or when the close button is pressed. TestPacket reproduces a success
 * locally by applying the new name to the user or guild data and to the player shown in the field
 * or lobby, then raising the same events.
 */
using UnityEngine;

public class UI_PopupNameChange : MonoBehaviour {
	#region Field
	UIInput inputName;

	public enum NameChangeType
	{
		CHARACTER,
		GUILD,
	}

	/// <summary>
	/// Chosen in Open; it picks the texts, the request packet and the local update path.
	/// </summary>
	NameChangeType currType;
	#endregion

	#region Method

	// Open
	public void Open(NameChangeType type)
	{
		currType = type;

		InitObjectSetting();
		LabelSetting();
		EventSetting();
	}

	// Event Setting - 이벤트 채널 생성
	void EventSetting()
	{
		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
		(int)EventManager.EventType.TOOLTIP,
		(int)EventManager.eEventChannel.NAME_CHANGE_SUCCESS, gameObject);							
		
		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode (),
		                      (int)UI_Common.e_UI_State.UI_POPUP, 
		                      EventReceiveNameChangeSuccess);
	}

	// Init Object Setting - 프리팹 인풋 오브젝트 참조
	void InitObjectSetting()
	{
		// If the child is missing, inputName keeps its previous value, which may be null.
		Transform trInput = transform.Find("InputGroup/InputName");
		if(trInput != null)
		{
			inputName = trInput.GetComponent<UIInput>();
			trInput = null;
		}
	}

	// Label Setting - 라벨 값 세팅
	void LabelSetting()
	{
		switch(currType)
		{
		    case NameChangeType.CHARACTER:
			{
				// UpdateLabel skips any label child that is missing.
				UpdateLabel(transform.Find("txt_Title"), CommonMethod.GetLocalText("IDS_Change_Nick_Title"));
				UpdateLabel(transform.Find("txt_Desc"), CommonMethod.GetLocalText("IDS_Change_Nick_Desc"));
			}
			break;
            case NameChangeType.GUILD:
			{
				UpdateLabel(transform.Find("txt_Title"), CommonMethod.GetLocalText("IDS_GuildNameChange_Title"));
				UpdateLabel(transform.Find("txt_Desc"), CommonMethod.GetLocalText("IDS_GuildNameChange_Desc"));
			}
			break;
		}
	}

	// UpdateLabel - 라벨값 갱신
	void UpdateLabel(Transform tr, string text)
	{
		if(tr != null)
		{
			tr.GetComponent<UILabel>().text = text;
		}
	}

	// 확정 버튼 응답
	public void OnClickConfirm()
	{
		switch(currType)
		{
		    case NameChangeType.CHARACTER:
			// Only the request is sent here; the popup stays open until the success event arrives
			// or the close button is pressed.
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Hero_Nickname_Change(MMO.WorldMap_CM_Protocol.CM_HERO_NICKNAME_CHANGE, inputName.value));
			break;
			
		    case NameChangeType.GUILD:
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Name_Change(MMO.WorldMap_CM_Protocol.CM_GUILD_NAME_CHANGE, inputName.value));
			break;
		}
	}

	// OnClickClose - 닫기 버튼 응답
	public void OnClickClose()
	{
		// Closes through SupportManager first and then through UI_Common's name change handler.
		SupportManager.instance.CloseUI ();
		UI_Common.instance.CloseNameChangeUI ();
	}

	// EventReceiveNameChangeSuccess - 닉네임 변경 응답 성공
	public void EventReceiveNameChangeSuccess(EventManager.EventParam param)                   
	{
		// The event's param carries the NameChangeType, as TestPacket sets it, and it chooses the
		// success text. Either way the popup then closes.
		switch((NameChangeType)param.param)
		{
		    case NameChangeType.CHARACTER:
		    {
			   CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Change_Nick_Success"));
		    }
			break;
		    case NameChangeType.GUILD:
		    {
			   CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildNameChange_Success"));
		    }
			break;
		}

		OnClickClose();
	}

	// 변경 확인을 위한 테스트 함수
	void TestPacket(string value, bool isNickNameChanged = false)
	{
		switch(currType)
		{
		    case NameChangeType.CHARACTER:
		    {
				// The stored nickname is updated first, then the player on screen. In the field
				// scene that is the local field player by object id; otherwise it is the lobby
				// controller, if one exists.
				NetworkData.UserInfo.instance.data.NickName = value;

				if(isNickNameChanged == false)
				{
					if(GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD)
					{
						uint objId = WorldMap_FieldManager.instance.GetPlayerMgr().GetLocalPlayerObjId();
						WorldMap_FieldManager.instance.GetPlayerMgr().UpdateUserData_NickName(objId, value as string);
					}
					else
					{
						WorldMap_PC_LobbyController controller = WorldMapLobby.instance.GetLocalPlayerController();
						if(controller != null)
							controller.SetNickName(value);
					}
				}
				else
				{
						// With isNickNameChanged set, the same updates run and a
						// GUILD_MEMBER_UPDATE event also carries the new name.
						if(GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD)
						{
							uint objId = WorldMap_FieldManager.instance.GetPlayerMgr().GetLocalPlayerObjId();
							WorldMap_FieldManager.instance.GetPlayerMgr().UpdateUserData_NickName(objId, value as string);

							EventManager.instance.CreateEventRegister((int)EventManager.eEventType.GUI, (int)EventManager.eEventChannel.GUILD_MEMBER_UPDATE, EventManager.eEventDisseminate.None).event_param.param = value;
						}
						else
						{
							WorldMap_PC_LobbyController controller = WorldMapLobby.instance.GetLocalPlayerController();
							if(controller != null)
								controller.SetNickName(value);

							EventManager.instance.CreateEventRegister((int)EventManager.eEventType.GUI, (int)EventManager.eEventChannel.GUILD_MEMBER_UPDATE, EventManager.eEventDisseminate.None).event_param.param = value;
						}
				}
				// Raising NAME_CHANGE_SUCCESS with the type reaches the handler that EventSetting
				// subscribed, which shows the tooltip and closes the popup.
				EventManager.instance.CreateEventRegister((int)EventManager.eEventType.UI,
				                                          (int)EventManager.eEventChannel.NAME_CHANGE_SUCCESS,
				                                          EventManager.eEventDisseminate.None).event_param.param = NameChangeType.CHARACTER;
		    }
			break;
		    case NameChangeType.GUILD:
		    {
				if(GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.FIELD)
				{
					// The guild name is stored in GuildData before the field player's guild info
					// is updated with 0 as its second value.
					GuildData.SetGuildName(value);

					uint objId = WorldMap_FieldManager.instance.GetPlayerMgr().GetLocalPlayerObjId();
					WorldMap_FieldManager.instance.GetPlayerMgr().UpdateUserData_GuildInfo(objId, value, 0);

					EventManager.instance.CreateEventRegister((int)EventManager.eEventType.GUI, (int)EventManager.eEventChannel.GUILD_MEMBER_UPDATE, EventManager.eEventDisseminate.None).event_param.param = value;
				}
				else
				{
					GuildData.SetGuildName(value);

					WorldMap_PC_LobbyController controller = WorldMapLobby.instance.GetLocalPlayerController();
					if(controller != null)
						controller.SetGuildInfo(value, 0);

					EventManager.instance.CreateEventRegister((int)EventManager.eEventType.GUI, (int)EventManager.eEventChannel.GUILD_MEMBER_UPDATE, EventManager.eEventDisseminate.None).event_param.param = value;
				}
				EventManager.instance.CreateEventRegister((int)EventManager.eEventType.UI,
				                                          (int)EventManager.eEventChannel.NAME_CHANGE_SUCCESS,
				                                          EventManager.eEventDisseminate.None).event_param.param = NameChangeType.GUILD;
		    }
			break;
		}
	}
	#endregion
}
