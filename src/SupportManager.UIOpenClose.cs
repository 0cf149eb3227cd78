#define ENABLE_LOGS // 로그활성
using Newtonsoft.Json.Linq;
using RENNOTIA;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

///////////////////////////////////////////////////////////////
///
/// 역할: 게임의 전반적인 관리. 인벤토리, 상점, 퀘스트, 뽑기등
///
//////////////////////////////////////////////////////////////
public partial class SupportManager : MonoBehaviour
{
	//////////이벤트 관리//////////////////////////////////////////

	#region 외부 접근 Get / Set

	public void CloseCostumeShop()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		ISCostumeShop = false;
	}

	public Dictionary<int, CostumeItemData> GetCostumeShopData(int CharacterType)
	{
		if (CostumeShopData == null)
		{
			return null;
		}

		if (CostumeShopData.ContainsKey(CharacterType) == false)
		{
			return null;
		}

		return CostumeShopData[CharacterType];
	}

	public void CostumeBuyDataSetting(int CharacterType, int itemId)
	{
		if (CostumeShopData == null)
		{
			return;
		}

		if (CostumeShopData.ContainsKey(CharacterType) == false)
		{
			return;
		}

		CostumeShopData[CharacterType][itemId].IsBuy = true;
	}

	#endregion

	#region 함수
	/// <summary>
	/// 사냥터로 이동시 팝업
	/// </summary>
	/// <param name="_data"></param>
	public void OpenCastleHuntingGround(worldMapData _data)
	{
		GameObject huntingPrefab = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/Panel_Popup_Castle_HuntingGround", false, false)) as GameObject;
		if (huntingPrefab == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleHuntingGround] Prefab Instantiate Fail. Prefab = Prefabs/InGame/Panel_popup_CastleHunting");
			return;
		}

		Transform huntingTransform = huntingPrefab.transform;
		huntingTransform.name = "HuntingGround";
		huntingTransform.parent = worldMapPopupObject.PopupBody.transform.Find("Camera");
		huntingTransform.localPosition = Vector3.zero;
		huntingTransform.localScale = Vector3.one;

		UI_Castle_HuntingGround ui_script = huntingPrefab.GetComponent<UI_Castle_HuntingGround>();
		if (ui_script == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleHuntingGround] Failed Find Srcript. Script = UI_Castle_HuntingGround");
		}

		ui_script.Open(_data);
	}

	public void OpenCastleHuntingGround(MMO.Receive_CastleInfo _info)
	{
		GameObject huntingPrefab = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/Panel_Popup_Castle_HuntingGround", false, false)) as GameObject;
		if (huntingPrefab == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleHuntingGround] Prefab Instantiate Fail. Prefab = Prefabs/InGame/Panel_popup_CastleHunting");
			return;
		}

		Transform huntingTransform = huntingPrefab.transform;
		huntingTransform.name = "HuntingGround";
		huntingTransform.parent = worldMapPopupObject.PopupBody.transform.Find("Camera");
		huntingTransform.localPosition = Vector3.zero;
		huntingTransform.localScale = Vector3.one;

		UI_Castle_HuntingGround ui_script = huntingPrefab.GetComponent<UI_Castle_HuntingGround>();
		if (ui_script == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleHuntingGround] Failed Find Script. Script = UI_Castle_HuntingGround");
		}

		ui_script.Open(_info);
	}

	public UI_Castle_HuntingGround GetCastleGround()
	{
		if (worldMapPopupObject == null)
		{
			return null;
		}

		Transform _transform = worldMapPopupObject.PopupBody.transform.Find("Camera/HuntingGround");
		if (_transform == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : CloseCastleHuniting] Fail Transform Find. UI_Worldmap/Camera/HuntingGround");
			return null;
		}

		UI_Castle_HuntingGround ui_script = _transform.GetComponent<UI_Castle_HuntingGround>();
		if (ui_script == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupprotManager : CloseCastleHunting] Fail Script Find. UI_Castle_HuntingGround");
			return null;
		}

		return ui_script;
	}

	public void CloseCastleHunting()
	{
		UI_Castle_HuntingGround ui_script = GetCastleGround();
		if (ui_script == null)
		{
			return;
		}

		Destroy(ui_script.gameObject);
	}

	/// <summary>
	/// 경매장 오픈
	/// </summary>
	public void OpenCastleAuction()
	{
		GameObject auctionPrefab = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/UI_CastleAuction", false, false)) as GameObject;
		if (auctionPrefab == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleAuction] Prefab Instantiate Fail. Prefab = Prefabs/InGame/UI_CastleAuction");
			return;
		}

		Transform auctionTransform = auctionPrefab.transform;
		auctionTransform.name = "Castle_Auction";
		auctionTransform.parent = this.transform;

		UI_CastleAuction ui_script = auctionPrefab.GetComponentInChildren<UI_CastleAuction>();
		if (ui_script == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleAuction] Failed Find Script. Script = UI_CastleAuction");
		}

		ui_script.Open();

		UI_Chatting.instance.StopChat_UI();
	}

	public void OpenCastleAuction(MMO.Receive_CastleAuctionBasicInfo _castleAuctionBaseInfo)
	{
		GameObject auctionPrefab = UnityEngine.Object.Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/UI_CastleAuction", false, false)) as GameObject;
		if (auctionPrefab == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleAuction] Prefab Instantiate Fail. Prefab = Prefabs/InGame/UI_CastleAuction");
			return;
		}

		Transform auctionTransform = auctionPrefab.transform;
		auctionTransform.name = "Castle_Auction";
		auctionTransform.parent = this.transform;

		UI_CastleAuction ui_script = auctionPrefab.GetComponentInChildren<UI_CastleAuction>();
		if (ui_script == null)
		{
			LogMgr.LogError(LogEnum.Default, "[SupportManager : OpenCastleAuction] Failed Find Script. Script = UI_CastleAuction");
		}

		ui_script.Open(_castleAuctionBaseInfo);

		UI_Chatting.instance.StopChat_UI();
	}

	/// <summary>
	/// 경매장 가져옴
	/// </summary>
	/// <returns></returns>
	public UI_CastleAuction GetCastleAuction()
	{
		Transform auctionTransform = this.transform.Find("Castle_Auction");
		if (auctionTransform == null)
		{
			return null;
		}

		UI_CastleAuction ui_Script = auctionTransform.GetComponentInChildren<UI_CastleAuction>();
		if (ui_Script == null)
		{
			return null;
		}

		return ui_Script;
	}

	/// <summary>
	/// 경매장 종료
	/// </summary>
	public void CloseCastleAuction()
	{
		UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

		if(UI_WorldMap.instance != null)
			UI_WorldMap.instance.SetVisible_Joystick(true);
	}

	public void OpenGradeGuide()
	{
		GameObject prefab = Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/GradeGuide/UI_GradeGuide", false, false)) as GameObject;
		if (prefab == null)
		{
			return;
		}

		prefab.transform.parent = transform;
		prefab.transform.localPosition = Vector3.zero;
		IsGradeGuide = true;

		UI_GradeGuide UI_Script = prefab.transform.GetComponent<UI_GradeGuide>();
		if (UI_Script != null)
		{
			UI_Script.OpenGradeGuide();
		}
	}

	public void CloseGradeGuide()
	{
		IsGradeGuide = false;
	}

	private bool LoadingDataSetting()
	{
		lstLoadingInfo = new List<TableDataBaseLoadingInfo>();

		Dictionary<int, TableDataBaseLoadingInfo>.Enumerator enumerator = TableManager.instance.tableDataLoadingInfo.GetEnumerator();

		while (enumerator.MoveNext())
		{
			lstLoadingInfo.Add(enumerator.Current.Value);
		}

		return true;
	}

	public List<TableDataBaseLoadingInfo> GetLoadingData()
	{
		return lstLoadingInfo;
	}

	public int GetLoadingDataCnt()
	{
		if (lstLoadingInfo == null)
		{
			return 0;
		}

		return lstLoadingInfo.Count;
	}

	private void EscapeButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!EscapeButtonState) return;
			if (TutorialManager.instance != null)
			{
				if (TutorialManager.instance.IsTutorial() == true) 	return; //튜토리얼에서 esc 버튼 막자
			}
			if (IsAnimation)
			{
				return;
			}
			if (UI_StoreManager.instance != null)
			{
				if ((UI_StoreManager.instance.enable_buying == false))
				{
					return;
				}
			}

			CloseUI(0);
		}
	}

	/// <summary>
	/// 최초 한번 UI 리스트 정리.
	/// 이벤트 리스너에 추가하는 방식으로 추후 필요에 따라 변경
	/// </summary>
	/// <param name="param_"></param>
	private void UIFirstInitChecker(EventManager.EventParam param_)
	{
		FirstInitCheck = false;
	}

	public void EscapeDataInit()
	{
		if (UI_POPUP_STACK != null) UI_POPUP_STACK.Clear();
		if (UI_STACK != null) UI_STACK.Clear();

		MainCategoryInit();
	}

	public void CloseUIAll()
	{
		if (FirstInitCheck)
		{
			return;
		}

		EscapeData data = null;
		while (UI_POPUP_STACK.Count > 0)
		{
			data = UI_POPUP_STACK.Peek();
			UI_POPUP_STACK.Pop();

			if (data.closeEvent != null)
			{
				data.closeEvent.Execute();
			}
			else if (data.subcloseEvent != null)
			{
				data.subcloseEvent.Execute();
			}
		}
		while (UI_STACK.Count > 0)
		{
			data = UI_STACK.Peek();
			UI_STACK.Pop();

			if (data.subcloseEvent == null)
			{
				if (data.closeEvent != null)
				{
					data.closeEvent.Execute();
				}
			}
			else
			{
				if (data.subcloseEvent != null)
				{
					data.subcloseEvent.Execute();
				}
			}
		}

		if (IsMainCategoryOpen)
		{
			if (MainCategoryEvent.closeEvent != null)
			{
				MainCategoryEvent.closeEvent.Execute();
			}

			IsMainCategoryOpen = false;
			LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", MainCategoryEvent._uiState);
		}
		else if (QuestEvent != null)
		{
			if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() ==true) return; //튜토리얼에서 esc 버튼 막자
			if (QuestEvent.closeEvent != null)
			{
				QuestEvent.closeEvent.Execute();
			}

			LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", QuestEvent._uiPopupState);
			QuestEvent = null;
		}
	}

	public bool IsPopup()
	{
		if (UI_POPUP_STACK.Count > 0)
		{
			return true;
		}
		else if (UI_STACK.Count > 0)
		{
			return true;
		}

		return false;
	}

	public void CloseUI(int Type = 0)
	{
		if (FirstInitCheck)
		{
			return;
		}

		if (IsMainCategoryOpen)
		{
			if (Type.Equals(0))
			{
				if (MainCategoryEvent.closeEvent != null)
				{
					MainCategoryEvent.closeEvent.Execute();
				}
			}
			else if (Type.Equals(1))
			{
				if (MainCategoryEvent.subcloseEvent != null)
				{
					MainCategoryEvent.subcloseEvent.Execute();
				}
			}

			IsMainCategoryOpen = false;
			LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", MainCategoryEvent._uiState);
			return;
		}


		EscapeData data = null;
		EventDelegate callBack = null;
		if (UI_POPUP_STACK.Count > 0)
		{
			data = UI_POPUP_STACK.Peek();
			if (data._uiPopupState.Equals(UI_POPUP_STATE.QUEST_CATEGORY_POPUP))
			{
				if (QuestEvent == null)
				{
					if (Type.Equals(0))
					{
						if (data.closeEvent != null)
						{
							callBack = data.closeEvent;
						}
					}
					else if (Type.Equals(1))
					{
						if (data.subcloseEvent != null)
						{
							callBack = data.subcloseEvent;
						}
					}

					UI_POPUP_STACK.Pop();

					if (callBack != null)
					{
						callBack.Execute();
					}

					LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", data._uiPopupState);
				}
				else
				{
					if (QuestEvent.closeEvent != null)
					{
						QuestEvent.closeEvent.Execute();
					}

					LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", QuestEvent._uiPopupState);
					QuestEvent = null;
				}
			}
			else
			{
				if (Type.Equals(0))
				{
					if (data.closeEvent != null)
					{
						callBack = data.closeEvent;
					}
				}
				else if (Type.Equals(1))
				{
					if (data.subcloseEvent != null)
					{
						callBack = data.subcloseEvent;
					}
				}

				UI_POPUP_STACK.Pop();

				if (callBack != null)
				{
					callBack.Execute();
				}

				LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", data._uiPopupState);
			}

		}
		else if (UI_STACK.Count > 0)
		{
			data = UI_STACK.Peek();
			if (Type.Equals(0))
			{
				if (data.closeEvent != null)
				{
					callBack = data.closeEvent;
				}
			}
			else if (Type.Equals(1))
			{
				if (data.subcloseEvent != null)
				{
					callBack = data.subcloseEvent;
				}
			}

			UI_STACK.Pop();

			if (callBack != null)
			{
				callBack.Execute();
			}

			LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", data._uiState);
		}
		else if (QuestEvent != null)
		{
			if (QuestEvent.closeEvent != null)
			{
				QuestEvent.closeEvent.Execute();
			}

			LogMgr.Log(LogEnum.UILogs, "BACK!!! : {0}", QuestEvent._uiPopupState);
			QuestEvent = null;
		}
		else
		{
			Exit();
			LogMgr.Log(LogEnum.UILogs, "EXIT!!!");
		}

		if (UI_STACK != null && UI_POPUP_STACK != null)
		{
			if (UI_STACK.Count <= 0 && UI_POPUP_STACK.Count <= 0)
			{
				ExceptionOpenClose_SmithUI(true);
			}
		}
	}

	public void CloseMainUI(int Type = 0)
	{
		EscapeData data = null;

		if (UI_STACK.Count > 0)
		{
			data = UI_STACK.Peek();

			if (Type.Equals(0))
			{
				if (data.closeEvent != null)
				{
					data.closeEvent.Execute();
				}
			}
			else if (Type.Equals(1))
			{
				if (data.subcloseEvent != null)
				{
					data.subcloseEvent.Execute();
				}
			}

			UI_STACK.Pop();
#if ENABLE_LOGS
			LogMgr.Log(LogEnum.UILogs, "BACK!!!");
#endif
		}
		else
		{
			Exit();
#if ENABLE_LOGS
			LogMgr.Log(LogEnum.UILogs, "EXIT!!!");
#endif
		}
	}

	private void MainCategoryInit()
	{
		IsMainCategoryOpen = false;
	}

	public void OpenUI(UI_STATE state, EventDelegate CloseEvent)
	{
		ExceptionOpenClose_SmithUI(false);

		if (state.Equals(UI_STATE.MAIN_CATEGORY))
		{
			if (IsMainCategoryOpen)
			{
				IsMainCategoryOpen = false;
			}

			CloseUIAll();

			IsMainCategoryOpen = true;

			MainCategoryEvent                   = null;
			MainCategoryEvent                   = new EscapeData();
			MainCategoryEvent.closeEvent        = CloseEvent;
			MainCategoryEvent._uiState  = state;

			LogMgr.Log(LogEnum.UILogs, "OPEN!!! : {0}", state);
		}
		else
		{
			EscapeData data      = new EscapeData();
			data._uiState        = state;
			data._uiPopupState   = UI_POPUP_STATE.NONE;

			if (CloseEvent != null)
			{
				data.closeEvent = CloseEvent;
			}

			UI_STACK.Push(data);

			LogMgr.Log(LogEnum.UILogs, "OPEN!!! : {0}", state);
		}

	}

	public void OpenUIPopup(UI_POPUP_STATE state, EventDelegate CloseEvent, EventDelegate SubCloseEvent = null)
	{
		ExceptionOpenClose_SmithUI(false);

		if (IsMainCategoryOpen)
		{
			if (MainCategoryEvent.closeEvent != null)
			{
				MainCategoryEvent.closeEvent.Execute();
			}

			LogMgr.Log(LogEnum.UILogs, string.Format("BACK!!! : {0}", UI_STATE.MAIN_CATEGORY));

			IsMainCategoryOpen = false;
		}

		if (state.Equals(UI_POPUP_STATE.QUEST_INFO))
		{
			if (UI_STACK.Count > 0)
			{
				EscapeData info = UI_STACK.Peek();

				if (info._uiState.Equals(UI_STATE.GACHA_GIFT))
				{
					QuestEvent = null;
				}
				else
				{
					QuestEvent = null;
					QuestEvent = new EscapeData();

					QuestEvent._uiPopupState = state;
					QuestEvent.closeEvent = CloseEvent;

					LogMgr.Log(LogEnum.UILogs, "OPEN(P)!!! : {0}", state);

					return;
				}
			}
			else
			{
				QuestEvent = null;
				QuestEvent = new EscapeData();

				QuestEvent._uiPopupState = state;
				QuestEvent.closeEvent = CloseEvent;

				LogMgr.Log(LogEnum.UILogs, "OPEN(P)!!! : {0}", state);

				return;
			}
		}

		if (UI_POPUP_STACK.Count > 0)
		{
			if (state.Equals(UI_POPUP_STATE.RAID_POPUP))
			{
				EscapeData _info = UI_POPUP_STACK.Peek();
				if (_info._uiPopupState.Equals(UI_POPUP_STATE.NOTICE) || _info._uiPopupState.Equals(UI_POPUP_STATE.EVENT_POPUP))
				{
					CloseEvent.Execute();
					return;
				}
			}
			else if (state.Equals(UI_POPUP_STATE.EVENT_POPUP))
			{
				EscapeData _info = UI_POPUP_STACK.Peek();
				if (_info._uiPopupState.Equals(UI_POPUP_STATE.COMMONE_POPUP_ONE_BUTTON) || _info._uiPopupState.Equals(UI_POPUP_STATE.RAID_POPUP))
				{
					EventDelegate pop = null;

					if (_info.closeEvent != null)
					{
						pop = _info.closeEvent;
					}

					UI_POPUP_STACK.Pop();

					pop.Execute();
				}
			}
		}

		EscapeData data     = new EscapeData();
		data._uiPopupState  = state;
		data._uiState       = UI_STATE.NONE;

		if (CloseEvent != null)
		{
			data.closeEvent = CloseEvent;
		}

		if (SubCloseEvent != null)
		{
			data.subcloseEvent = SubCloseEvent;
		}

		UI_POPUP_STACK.Push(data);

		LogMgr.Log(LogEnum.UILogs, "OPEN(P)!!! : {0}", state);
	}

	/// <summary>
	/// 싱글모드 시 확인용
	/// </summary>
	/// <param name="type"></param>
	public void Single_D_TypeSetting(SINGLE_MODE_TYPE type)
	{
		this.single_mode_Type = type;
	}

	public void SetSingleFailCheck(bool value)
	{
		this.singleFailCheck = value;
	}

	public bool GetSingleFailCheck()
	{
		return this.singleFailCheck;
	}

	/// <summary>
	/// UI 닫기
	/// </summary>
	void Exit()
	{
		E_SceneType scenetype = E_SceneType.NONE;

		scenetype = GlobalUtil.GetApplicationLoaded_SceneType();
		if (scenetype.Equals(E_SceneType.LOBBY) || scenetype.Equals(E_SceneType.PRIVATELOBBY) || 
			scenetype.Equals(E_SceneType.BASE) || scenetype.Equals(E_SceneType.FIELD) ||
			scenetype.Equals(E_SceneType.DUNGEON) || scenetype.Equals(E_SceneType.GUILDLOBBY))
		{
			E_FIELDSCENE_SUBTYPE subscenetype = GlobalUtil.GetApplicationLoaded_SubSceneType();
			if (subscenetype == E_FIELDSCENE_SUBTYPE.MINE
				|| subscenetype == E_FIELDSCENE_SUBTYPE.PVP
				|| subscenetype == E_FIELDSCENE_SUBTYPE.CASTLE 
				|| scenetype.Equals(E_SceneType.GUILDLOBBY)
				) //광산/pvp 나가기 버튼인 경우 
			{
				//광산 나가기 버튼
				if (UI_Shortcut_MMO.instance != null)
				{
					UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
				}
			}
			else if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
			{
				UI_CharManagement.instance.BackButton();
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! INVEN BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! INVEN BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif
			}
			else if (IsWorldMap)
			{
				//월드맵
				BackButton();
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! WORLDMAP BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! WORLDMAP BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif
			}
			else if (IsFriend)
			{
				FriendCloseEvent();
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! FRIEND BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! FRIEND BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif
			}
			else if (UI_StoreManager.instance != null && UI_StoreManager.instance.IsShop)
			{
				UI_StoreManager.instance.CloseEvent();
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! SHOP BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! SHOP BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif

			}
			else if (UI_SkillManagement.instance != null && UI_SkillManagement.instance.IsSkillManagement)
			{
				UI_SkillManagement.instance.CloseSkillManagement();
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! SKILL BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! SKILL BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif

			}
			else if (IsMainCategoryOpen)
			{
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! MAIN CATEGORY BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! MAIN CATEGORY BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif
			}
			else if (UI_QuestListAll.instance != null && UI_QuestListAll.instance.IsAchievement)
			{
#if ENABLE_LOGS
				LogMgr.Log(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! UI_QuestListAll BACK!!!!!!!!!!!!!!!!!!!!!!!");
				LogMgr.LogWarning(LogEnum.UILogs, "ERROR!!!!!!!!!!!!! UI_QuestListAll BACK!!!!!!!!!!!!!!!!!!!!!!!");
#endif
				UI_QuestListAll.instance.CloseEvent();

			}
			else
			{
				LogMgr.Log(LogEnum.Default, "EXIT BASE Scene");
				OpenExitPopup(EXIT_POPUP_TYPE.EXIT);
			}
		}
		else if (scenetype.Equals(E_SceneType.ADEVENTURE) ||
				scenetype.Equals(E_SceneType.PERFORM) ||
				scenetype.Equals(E_SceneType.MUTU) ||
				scenetype.Equals(E_SceneType.INFERNO) ||
				scenetype.Equals(E_SceneType.SEALSTONE)
								)
		{
			LogMgr.Log(LogEnum.Default, "EXIT SINGLE");
			CommonMethod.GotoLobby();
		}
		else if (SceneManager.GetActiveScene().name.Equals("CharacterSelect_Renewal"))
		{
			OpenExitPopup(EXIT_POPUP_TYPE.EXIT);
		}
		else if (SceneManager.GetActiveScene().name.Equals("TutorialScene_FV"))
		{
			//튜토리얼 씬
			LogMgr.Log(LogEnum.Default, "EXIT Tutorial Scene");
			OpenExitPopup(EXIT_POPUP_TYPE.EXIT);
		}
		else if (SceneManager.GetActiveScene().name.Equals("GuildSetting"))
		{
			CommonMethod.GotoLobby();
		}
		else if (!this.single_mode_Type.Equals(SINGLE_MODE_TYPE.NONE))
		{
			if (_SingleResultIsOpen)
			{
				if (this.single_mode_Type.Equals(SINGLE_MODE_TYPE.ADEVENTURE))
				{
					EventManager.instance.CreateEventRegister(EventManager.eEventType.UI_InGame, EventManager.InGame_UI.Single_D_Exit, EventManager.eEventDisseminate.None);
				}
				else if (this.single_mode_Type.Equals(SINGLE_MODE_TYPE.PERFORM))
				{
					EventManager.instance.CreateEventRegister(EventManager.eEventType.UI_InGame, EventManager.InGame_UI.Single_D_Exit, EventManager.eEventDisseminate.None);
				}
				else if (this.single_mode_Type.Equals(SINGLE_MODE_TYPE.INFERNO))
				{
					EventManager.instance.CreateEventRegister(EventManager.eEventType.UI_InGame, EventManager.InGame_UI.Single_D_Exit, EventManager.eEventDisseminate.None);
				}
				else if (this.single_mode_Type.Equals(SINGLE_MODE_TYPE.SEALSTONE))
				{
					EventManager.instance.CreateEventRegister(EventManager.eEventType.UI_InGame, EventManager.InGame_UI.Single_D_Exit, EventManager.eEventDisseminate.None);
				}
				else if (this.single_mode_Type.Equals(SINGLE_MODE_TYPE.MUTU))
				{
					EventManager.instance.CreateEventRegister(EventManager.eEventType.UI_InGame, EventManager.InGame_UI.Single_D_Exit, EventManager.eEventDisseminate.None);
				}
			}
			else
			{
				EventManager.instance.CreateEventRegister(EventManager.eEventType.UI_InGame, EventManager.InGame_UI.Single_D_Quit, EventManager.eEventDisseminate.None);
			}
		}
		else if (this.single_mode_Type.Equals(SINGLE_MODE_TYPE.ADEVENTURE))
		{
			LogMgr.Log(LogEnum.Default, "EXIT ADEVENTURE Scene");
			OpenExitPopup(EXIT_POPUP_TYPE.EXIT);
		}
	}

	void GoTitle()
	{
		LogMgr.Log(LogEnum.Default, "Title");
		CommonMethod.LoadLevel("Login", true);
	}

	public void GoToLogin()
	{
		WorldMap_PacketManager.instance.Disconnect();
		IsLogout = true;
		CommonMethod.LoadLevel("Login", true);
        UI_Chatting.instance.StopChat_UI();

		Network.ClientNetwork.Instance.ResetReconnect();
    }

    void AppExit()
	{
		LogMgr.Log(LogEnum.Default, "Quit");
		Application.Quit();
	}

	public void FirstInitChecker(bool value)
	{
		FirstInitCheck = value;
	}

	public void StageReadyIsOpen(bool value)
	{
		_StageReadyIsOpen = value;
	}

	public bool GetStageReadyIsOpen()
	{
		return _StageReadyIsOpen;
	}

	public void SingleResultIsOpen(bool value)
	{
		_SingleResultIsOpen = value;

		if (value)
		{
			StartCoroutine("AniCheck");
		}
	}

	System.Collections.IEnumerator AniCheck()
	{
		yield return new WaitForSeconds(4.0f); // delay time
												// esc 버튼 활성화
		instance.EscapeButtonState = true; 
	}

	public bool GetSingleResultIsOpen()
	{
		return _SingleResultIsOpen;
	}

	public void ResetNavController()
	{
		if (WorldMap_PacketManager.instance == null)
		{
			return;
		}

		if (UI_Shortcut_MMO.instance != null)
		{
			UI_Shortcut_MMO.instance.ResetNavController();
		}
	}

	public bool OnClick_Exception()
	{
		if (WorldMap_PacketManager.instance == null)
		{
			return false;
		}

		if (UI_Shortcut_MMO.instance != null)
		{
			return UI_Shortcut_MMO.instance.OnClick_Exception();
		}

		return false;
	}

	private void Disconnect_WorldMap()
	{
		if (WorldMap_PacketManager.instance == null)
		{
			return;
		}

		if (UI_Shortcut_MMO.instance != null)
		{
			UI_Shortcut_MMO.instance.Disconnect_WorldMap();
		}
	}

	/// <summary>
	/// 20191106 수정 최적화
	/// </summary>
	/// <param name="_visible"></param>
	public void ExceptionOpenClose_SmithUI(bool _visible)
	{
		if (makeNPCId>0||bossInfoNPCId>0)
		{
			if (_visible)
			{
				EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(EventManager.eEventType.UI_PopupArea, EventManager.PopupArea.VisibleSmithUI, EventManager.eEventDisseminate.None).event_param.param = true;
			}
			else
			{
				EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(EventManager.eEventType.UI_PopupArea, EventManager.PopupArea.VisibleSmithUI, EventManager.eEventDisseminate.None).event_param.param = false;
			}
		}
	}


	#endregion
}
