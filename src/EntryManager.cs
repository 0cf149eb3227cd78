/*
 * Hosts the game's entry flow as a chain of steps. One EntryComponentBase is active at a time; it
 * gets Update each frame and receives the forwarded native and UI callbacks, and ChangeComponent
 * swaps one step for the next. Start hides the entry UI, fills the version and localized labels,
 * then picks the first step by platform. The class also holds login state the steps read (login
 * type, last server, test user ID, push token and setting). It sends account, push and version
 * packets through WorldMap_PacketManager and shows patch-server failures and the login wait queue
 * in its panels.
 */
using UnityEngine;
using System;
using System.Text;
using RENNOTIA;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MMO;
using Network;

public class EntryManager : MonoBehaviour
{
	/// <summary>
	/// Which login route is in use. It is stored in loginType, which starts as None because None is
	/// the zero value. MaxLoginType comes after the last route.
	/// </summary>
	public enum LoginType
	{
		None = 0,
		Develop = 1,
		Google = 2,
		Guest = 3,
		IOS = 4,
		QuickSDK = 5,
		SelviMexSDK = 6,
		DranetecSdk = 7,
		SMSdk = 8,
		MaxLoginType,
	}

	public enum PLATFORM_ID
	{
		GOOGLE = 0x01,
		GAMECENTER = 0x02,
		FACEBOOK = 0x03
	};

	/// <summary>
	/// Push consent state. Unseted is 255, so every value still fits the byte sent in the push
	/// packets.
	/// </summary>
	public enum PushSetting // maxidx is 2
	{
		Unseted = 255,
		Disagree = 0,
		Agree = 1,
		MaxPushSetting = 2
	}


	public UI_ServerScrollView server_scroll_view;
	public NGUIContainer ui_container;
	public GameObject bg;
	public GameObject Prologue;
	/// <summary>
	/// Widget paths under this transform that are passed to ui_container.GetNGUI, with '/' between
	/// child names. LOGO and TT_LOGO are the same path, and so are SPT_DEVICE_ID and IP_DEVICE_ID.
	/// </summary>
	public const string LOGO = "Logo";
	public const string SPT_LOGO_BG = "SpriteLogoBG";
	public const string SPT_BLACK_BG = "SpriteBlackBG";
	public const string TT_BG = "TextureBG";
	public const string PN_VERSION_AND_COPYRIGHT = "PanelVersionAndCopyright";
	public const string LB_VERSION = "PanelVersionAndCopyright/LabelVersion";
	public const string PN_PERMISSION = "PanelPermission";
	public const string BTN_PERMISSION_NEXT = "PanelPermission/Frame/Confirm";
	public const string PN_ASSETBUNDLE = "PanelAssetbundle";
	public const string LB_DOWNLOADING = "LabelDownloading";
	public const string PB_DOWNLOADING = "Progressbar";
	public const string PB_DOWNLOADING2 = "Progressbar2";
	public const string SPT_DOWNLOADING = "ConfirmDownloading";
	public const string LB_DOWNLOADING_TITLE = "ConfirmDownloading/LabelTitle";
	public const string LB_DOWNLOADING_BUTTON = "ConfirmDownloading/DownloadButton/Label";
	public const string LB_DOWNLOADING_DESC = "ConfirmDownloading/SpriteDescFrame/LabelDesc";
	public const string LB_DOWNLOADING_WARNING = "ConfirmDownloading/SpriteDescFrame/LabelWarning";
	public const string SPT_REDOWNLOADING = "ConfirmReDownloading";
	public const string LB_REDOWNLOADING_TITLE = "ConfirmReDownloading/LabelTitle";
	public const string LB_REDOWNLOADING_BUTTON = "ConfirmReDownloading/DownloadButton/Label";
	public const string LB_REDOWNLOADING_DESC = "ConfirmReDownloading/SpriteDescFrame/LabelDesc";
	public const string PN_TERMS = "PanelTerms";
	public const string SPT_AREA_01 = "SpriteFramePrivate01";
	public const string SPT_AREA_02 = "SpriteFramePrivate02";
	public const string BT_AGREE = "TermsAgreeButton";
	public const string PN_LOGIN = "PanelLogin";
	public const string BT_LOGIN = "ButtonTouch";
	public const string BT_GOOGLE_LOGIN = "GoogleLoginButton";
	public const string BT_APPLE_LOGIN = "AppleLoginButton";
	public const string BT_FACEBOOK_LOGIN = "FaceBookLoginButton";
	public const string BT_GUEST_LOGIN = "GuestLoginButton";
	public const string BT_PREV_LOGIN = "PrevLoginButton";
	public const string BT_PLATFORM_SELECT = "PlatformSelectButton";
	public const string LB_LOGIN = "LabelTouch2";
	public const string SPT_DEVICE_ID = "DeviceID";
	public const string IP_DEVICE_ID = "DeviceID";
	public const string SPT_GOOGLE_LOGIN = "GoogleLoginButton/Sprite";
	public const string LB_GOOGLE_LOGIN = "GoogleLoginButton/Label";
	public const string TT_LOGO = "Logo";
	public const string BT_SERVERLIST = "ButtonServerList";
	public const string BT_SERVERLOGIN = "ButtonLogin";
	public const string BT_RECENTLOGIN = "ButtonRecentLogin";
	public const string LB_SERVERLIST = "ButtonServerList/Label";
	public const string LB_SERVERLOGIN = "ButtonLogin/Label";
	public const string LB_RECENTLOGIN = "ButtonRecentLogin/Label";
	public const string SPT_SERVERLIST = "ServerList";
	public const string SPT_SERVERLISTLABEL = "ServerList/SpriteHeadLine/Label";
	public const string BT_CLOSE_SERVERLIST = "ServerList/CloseButton";
	public const string PN_CONFIRM = "PanelConfirm";
	public const string PN_READY = "PanelReady";
	public const string LB_READY = "PanelReady/Frame/Label";
	public const string BT_CANCEL_READY = "PanelReady/Frame/CancelButton";
	public const string BT_USER_ID = "UserID/Input";
	public const string PUB_LOGO = "LogoLeft";
	public const string COMPANY_LOGO = "LogoRight";
	public const string BT_LOGOUT = "LogOutButton";
	public const string LB_LOGOUT = "LogOutButton/Label";
	public const string SPT_RATING = "Sprite_rating";

	private LoginType loginType;
	public bool IsLoginType(LoginType type)
	{
		if (loginType == type)
		{
			return true;
		}
		return false;
	}
	public void SetLoginType(LoginType type)
	{
		loginType = type;
	}
	public LoginType GetLoginType()
	{
		return loginType;
	}

	/// <summary>
	/// Set in Awake, which Unity runs before any Start in the loaded scene, so Start methods
	/// elsewhere already see this instance.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Builds the widget container from this transform and hides the entry panels and login
	/// buttons, so the first step decides what appears. Then it starts the flow.
	/// </summary>
	private void Start()
	{
		CommonMethod.FaceBookInit();
		ui_container = new NGUIContainer(transform);
		UISprite spt_black_bg = ui_container.GetNGUI<UISprite>(SPT_BLACK_BG);
		ui_container.GetNGUI<UIPanel>(PN_TERMS).gameObject.SetActive(false);
		ui_container.GetNGUI<UIPanel>(PN_VERSION_AND_COPYRIGHT).gameObject.SetActive(false);
		Version ver = new Version(UnityEngine.Application.version);
		ui_container.GetNGUI<UILabel>(LB_VERSION).text = string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision);

		ui_container.GetNGUI<UIPanel>(PN_PERMISSION).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BTN_PERMISSION_NEXT);

		ui_container.GetNGUI<UIPanel>(PN_ASSETBUNDLE).gameObject.SetActive(false);
		ui_container.GetNGUI<UIPanel>(PN_LOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UITexture>(TT_BG).gameObject.SetActive(true);
		ui_container.GetNGUI<UITexture>(TT_LOGO);
		ui_container.GetNGUI<UILabel>(LB_DOWNLOADING).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_LOGIN);
			
		ui_container.GetNGUI<UIButton>(BT_GOOGLE_LOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UISprite>(SPT_GOOGLE_LOGIN);
		ui_container.GetNGUI<UILabel>(LB_GOOGLE_LOGIN);

		ui_container.GetNGUI<UIButton>(BT_APPLE_LOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_FACEBOOK_LOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_GUEST_LOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_PREV_LOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_PLATFORM_SELECT).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_LOGOUT).gameObject.SetActive(false);


		ui_container.GetNGUI<UI_ProgressBar>(PB_DOWNLOADING);
		ui_container.GetNGUI<UI_ProgressBar>(PB_DOWNLOADING2);

		// download large size details
		ui_container.GetNGUI<UISprite>(SPT_DOWNLOADING).gameObject.SetActive(false); 
		ui_container.GetNGUI<UILabel>(LB_DOWNLOADING_TITLE);
		ui_container.GetNGUI<UILabel>(LB_DOWNLOADING_BUTTON);
		ui_container.GetNGUI<UILabel>(LB_DOWNLOADING_DESC);
		ui_container.GetNGUI<UILabel>(LB_DOWNLOADING_WARNING);
 
		// re download network failed
		ui_container.GetNGUI<UISprite>(SPT_REDOWNLOADING).gameObject.SetActive(false); 
		ui_container.GetNGUI<UILabel>(LB_REDOWNLOADING_TITLE);
		ui_container.GetNGUI<UILabel>(LB_REDOWNLOADING_BUTTON);
		ui_container.GetNGUI<UILabel>(LB_REDOWNLOADING_DESC);

		ui_container.GetNGUI<UIButton>(BT_SERVERLIST).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_SERVERLOGIN).gameObject.SetActive(false);
		ui_container.GetNGUI<UIButton>(BT_RECENTLOGIN).gameObject.SetActive(false);

		ui_container.GetNGUI<UIButton>(BT_LOGIN).gameObject.SetActive(false);

		ui_container.GetNGUI<UILabel>(LB_SERVERLIST);
		ui_container.GetNGUI<UILabel>(LB_SERVERLOGIN);
		ui_container.GetNGUI<UILabel>(LB_RECENTLOGIN);
		ui_container.GetNGUI<UISprite>(SPT_SERVERLIST).gameObject.SetActive(false);
		ui_container.GetNGUI<UISprite>(SPT_DEVICE_ID).gameObject.SetActive(false);

		// Closing the server list only hides its sprite; it doesn't change the active step.
		ui_container.GetNGUI<UIButton>(BT_CLOSE_SERVERLIST).onClick.Add(new EventDelegate(() =>
		{
			ui_container.GetNGUI<UISprite>(SPT_SERVERLIST).gameObject.SetActive(false);
		}));

		ui_container.GetNGUI<UIPanel>(PN_CONFIRM).gameObject.SetActive(false);

		ui_container.GetNGUI<UIPanel>(PN_READY).gameObject.SetActive(false);
		ui_container.GetNGUI<UILabel>(LB_READY);
		ui_container.GetNGUI<UIButton>(BT_CANCEL_READY).onClick.Add(new EventDelegate(() =>
		{
		}));

		// bg may be unassigned in the scene, hence the Unity null check before hiding it.
		if (bg)
		{
			bg.gameObject.SetActive(false);
		}

		ui_container.GetNGUI<UILabel>(LB_REDOWNLOADING_DESC).text = GetLocalize("IDS_System_NetworkDesc");
		ui_container.GetNGUI<UILabel>(LB_REDOWNLOADING_BUTTON).text = GetLocalize("IDS_System_NetworkButton");
		ui_container.GetNGUI<UILabel>(LB_DOWNLOADING_TITLE).text = GetLocalize("IDS_System_Alarm");
		ui_container.GetNGUI<UITexture>(PUB_LOGO).gameObject.SetActive(false);
		ui_container.GetNGUI<UISprite>(COMPANY_LOGO).gameObject.SetActive(false);
		ui_container.GetNGUI<UISprite>(SPT_RATING).gameObject.SetActive(false);		
		
		// 개발체크인경우에만 유저 아이디 입력 칸이 보이도록 설정

		if (GameSetting.GetInstance().useDevLogin)
		{
			// Prefills the input with the ID saved under TEST_USER_ID, or leaves it empty when
			// nothing is saved.
			TestUserId = PlayerPrefs.GetString("TEST_USER_ID", string.Empty);
			if (string.IsNullOrEmpty(TestUserId)) {
				TestUserId = string.Empty;
			}

			ui_container.GetNGUI<UIInput>(BT_USER_ID).transform.parent.gameObject.SetActive(true);
			ui_container.GetNGUI<UIInput>(BT_USER_ID).value = TestUserId;
		}
		else
		{
			ui_container.GetNGUI<UIInput>(BT_USER_ID).transform.parent.gameObject.SetActive(false);
		}

		//SDK 초기화 후 permission 체크하고 다음 컴포넌트로넘어감.
		SDKInitAndNext();
		TextureBgAnchorSetting();

		//기타 서포트 초기화
		if (SupportManager.instance != null)
		{
			SupportManager.instance.UnLockDataReset();
		}

		// This runs after the first step is chosen; because ChangeComponent activates
		// synchronously, that step's Activate has already finished.
		SetLoadingImage();

	}

	public void SetLoadingImage()
	{
		// Random.Range with int arguments excludes the upper bound, so randNum is 7 to 10. Values
		// below 10 get a leading zero, giving the suffix 07, 08, 09 or 10; for example, 8 gives
		// {nation}_loading_bg_08.
		int randNum = UnityEngine.Random.Range(7, 11);
		string loadingImageString = randNum.ToString();
		if (randNum < 10)
		{
			loadingImageString = string.Format("0{0}",randNum);
		}

		string nationCode = GameOption.instance.GetNationCode();
		string path = string.Format("notbundle/localize/{0}_loading_bg_{1}", nationCode, loadingImageString);
		// The texture is loaded from the non-bundled localize folder for the current nation code.
		// The as cast leaves null if the asset is not a Texture.
		Texture loadingTex = AssetBundleManager.instance.Load(path) as Texture;

		ui_container.GetNGUI<UITexture>(TT_BG).mainTexture = loadingTex;

	}

	/// <summary>
	/// Picks the first step by platform. On iPhone and Android it goes to EntryLogo, or straight to
	/// EntryLoginAOS after a logout; the Windows and macOS editors go to EntryLoginWOS. On any
	/// other platform no step is set, so Update forwards nothing.
	/// </summary>
	private void SDKInitAndNext()
	{
		ui_container.GetNGUI<UIPanel>(PN_PERMISSION).gameObject.SetActive(false);
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
				if (SupportManager.instance != null && SupportManager.instance.IsLogout)
				{
					// 로그아웃 한 상태에서는 로고 재생없이 바로 로그인 화면으로
					ChangeComponent(new EntryLoginAOS());
				}
				else
				{
					ChangeComponent(new EntryLogo());
				}
				break;
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.OSXEditor:
				ChangeComponent(new EntryLoginWOS());
				break;
		}
	}
	private void Update()
	{
		if (null != entry_component)
			entry_component.Update();
	}
	/// <summary>
	/// Looks up a string in the download localize CSV chosen by nation code. The parser is cached
	/// in the static tableLocalize on the first call, so later calls reuse that table even if the
	/// nation code changes. An unknown ID returns the literal "undefined".
	/// </summary>
	public static string GetLocalize(string id)
	{
		string g_language = GameOption.instance.GetNationCode();
		string file_name = string.Format("NotBundle/Data/Table/GameData/Download_Localize_{0}", g_language);
		tableLocalize = tableLocalize ?? new TableParser<TableDataLocalize>(file_name, E_TABLE_EXTENSION.CSV);
		TableDataLocalize table_data = tableLocalize.GetData(id);
		if (null != table_data)
			return table_data.text;
		return "undefined";
	}
	/// <summary>
	/// Deactivates the old step before assigning and activating the new one. Assigning before
	/// Activate lets a step's Activate call ChangeComponent again, as EntryLogo and
	/// EntryPermissionAOS do; the nested call then deactivates the step that is still activating.
	/// Passing null just ends the current step.
	/// </summary>
	public void ChangeComponent(EntryComponentBase changing_component_)
	{
		CommonMethod.CreateEventOpenLog("ChangeComponent " + entry_component + " to " + changing_component_);
		if (null != entry_component)
			entry_component.DeActivate();
		entry_component = changing_component_;
		if (null != entry_component)
			entry_component.Activate(this);
	}
	/// <summary>
	/// Forwards the native permission result to the active step, and does nothing when no step is
	/// active.
	/// </summary>
	public void onRequestPermissionsResult(string result_)
	{
		if (null != entry_component)
			entry_component.onRequestPermissionsResult(result_);
	}

	public void onChangeDeviceID()
	{
		entry_component.onChangeDeviceID();
	}

	public void onConfirmDownloading()
	{
		if (null != entry_component)
			entry_component.onConfirmDownloading();
	}
	public void  onConfirmReDownloading()
	{
		if (null != entry_component)
			entry_component.onConfirmReDownloading();
	}
	public void OnServerList()
	{
		if (null != entry_component)
			entry_component.OnServerList();
	}
	public void  DownloadAssetBundleCancel()
	{
		if (null != entry_component)
			entry_component.DownloadAssetBundleCancel();
	}
	/// <summary>
	/// Shows the ready panel with the player's position in the login queue, filled into the
	/// IDS_Server_Watting text.
	/// </summary>
	public void  WaitServerLogin(Receive_Waitqueue_info info)
	{
		ui_container.GetNGUI<UIPanel>(PN_READY).gameObject.SetActive(true);
		ui_container.GetNGUI<UILabel>(LB_READY).text = CommonMethod.GetLocalText("IDS_Server_Watting", info.nMySequence.ToString());
	}

	/// <summary>
	/// Opens a confirm popup with the localized default message. That message is replaced by
	/// downloadErrorMessage when the patch config has an entry keyed by connectServerID that
	/// contains it.
	/// </summary>
	public void FaillToConnectToPatchServer()
	{
		ui_container.GetNGUI<UIPanel>(PN_CONFIRM).gameObject.SetActive(true);
		string title = GetLocalize("IDS_System_Alarm");
		string message = GetLocalize("IDS_System_message_01");	// 패치 서버 점검에 따른 안내. 서버로부터 받아온 메시지에 포함하려고 했으나 필수 코드는 reset 명령어를 통한 배치 파일의 수정이 필요해서 client 에서 지정

		JObject jsonData = AssetBundleManager.instance.jsonPatchConfig;
		if (jsonData != null)
		{
			string serverId = GameSetting.GetInstance().connectServerID.ToString();
			if (jsonData[serverId] != null && jsonData[serverId]["downloadErrorMessage"] != null)
			{
				message = (string)jsonData[serverId]["downloadErrorMessage"];
			}
		}

		ui_container.GetNGUI<UIPanel>(PN_CONFIRM).gameObject.GetComponent<UI_PanelConfirm>().Set(title, message, OnFaillToConnectToPatchServer);
	}

	/// <summary>
	/// Confirm handler. If this server's config entry has an openUrl, it opens the link, clears the
	/// patch config and shows the popup again. That second popup finds no config, so it shows the
	/// default message, and its confirm quits the app. Without a URL, the app quits at once.
	/// </summary>
	private void OnFaillToConnectToPatchServer()
	{
		string url = string.Empty;

		JObject jsonData = AssetBundleManager.instance.jsonPatchConfig;
		if (jsonData != null)
		{
			string serverId = GameSetting.GetInstance().connectServerID.ToString();
			if (jsonData[serverId] != null && jsonData[serverId]["openUrl"] != null)
			{
				url = (string)jsonData[serverId]["openUrl"];
			}
		}

		if (url != string.Empty)
		{
			Application.OpenURL(url);
			AssetBundleManager.instance.jsonPatchConfig = null;
			FaillToConnectToPatchServer();
		}
		else
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Hides the queue panel if it is still showing and starts the chat connection when a chat UI
	/// exists. Then it has the packet manager disconnect and reconnect.
	/// </summary>
	public void LoginSuccess()
	{
		LogMgr.Log(LogEnum.Default, "TCP_LOGIN_SUCCESS");
		if(ui_container.GetNGUI<UIPanel>(PN_READY).gameObject.activeSelf)
		{
			ui_container.GetNGUI<UIPanel>(PN_READY).gameObject.SetActive(false);
		}
		if (UI_Chatting.instance != null)
		{
			UI_Chatting.instance.StartConnect();
		}		
		WorldMap_PacketManager.instance.DisconnectAndConnect();
	}


	private void OnApplicationQuit()
	{
		
	}

	/// <summary>
	/// Compares height divided by width with 0.56. At 1920x1080 the ratio is 0.5625, so the
	/// background keeps its aspect based on width. At 2340x1080 the ratio is about 0.46, so it is
	/// left free.
	/// </summary>
	private void TextureBgAnchorSetting()
	{
		float width = Screen.width;
		float height = Screen.height;
		float ratio = height / width;
		if(ratio > 0.56f)
		{
			ui_container.GetNGUI<UITexture>(TT_BG).keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		}
		else
		{
			ui_container.GetNGUI<UITexture>(TT_BG).keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}
	}

	/// <summary>
	/// Makes sure NetworkManager's object carries a WorldMap_PacketManager. A missing one is added,
	/// and an existing one is reset through init.
	/// </summary>
	public void  TCP_Net_Setting()
	{
		GameObject mapPacketManagerObject = NetworkManager.instance.gameObject;
		WorldMap_PacketManager mapPacketManager = mapPacketManagerObject.GetComponent<WorldMap_PacketManager>();
		if (mapPacketManager == null)
		{
			mapPacketManager = mapPacketManagerObject.AddComponent<WorldMap_PacketManager>();
		}
		else
		{
			mapPacketManager.init();
		}
	}

	/// <summary>
	/// Reapplies the stored setting, which pushes Agree or Disagree into GameOption again.
	/// </summary>
	public void SetCurrentPushSetting()
	{
		SetPushSetting(pushSetting);
	}

	/// <summary>
	/// Unseted sends the push info as it stands, without changing the setting. For any other value,
	/// the first call on a device (PlayerPrefs has no SendPushCode yet) applies it, saves it and
	/// sends it; later calls only apply it locally. Example: Agree on first launch sends 1, while
	/// Disagree on a later launch changes GameOption but sends nothing.
	/// </summary>
	public void SetFirstPushSetting(PushSetting settingValue)
	{
		PushSetting oldSetting = pushSetting;
		if (settingValue == PushSetting.Unseted)
		{
			SendAccountPushInfo();
		}
		else if (!PlayerPrefs.HasKey("SendPushCode"))
		{
			SetPushSetting(settingValue);
			PlayerPrefs.SetInt("SendPushCode", (int)settingValue);
			SendAccountPushInfo();
		}
		else
		{
			SetPushSetting(settingValue);
		}
		LogMgr.Log(LogEnum.Default, string.Format("SetFirstPushSetting():{0}->{1}", oldSetting, pushSetting));
	}

	/// <summary>
	/// Only Agree and Disagree change GameOption. Unseted and MaxPushSetting are stored without
	/// touching it.
	/// </summary>
	public void SetPushSetting(PushSetting settingValue)
	{
		LogMgr.Log(LogEnum.Default, string.Format("SetPushSetting():{0}->{1}", pushSetting, settingValue));
		pushSetting = settingValue;
		if (pushSetting == PushSetting.Agree)
		{
			GameOption.instance.SetPush(true);
		}
		else if (pushSetting == PushSetting.Disagree)
		{
			GameOption.instance.SetPush(false);
		}
	}

	/// <summary>
	/// Sends the push token together with the setting cast to a byte, so Unseted goes out as 255.
	/// </summary>
	public void SendAccountPushInfo()
	{
		Request_Account_Push_Info sendPacket = new Request_Account_Push_Info(WorldMap_CM_Protocol.CM_ACCOUNT_PUSH_INFO,
				pushToken, (byte)pushSetting);
		WorldMap_PacketManager.instance.SendPacket(sendPacket);
		LogMgr.Log(LogEnum.Default, string.Format("SendAccountPushInfo():{0}:{1}", pushToken, pushSetting));
	}

	/// <summary>
	/// Sends the given value to the server but leaves pushSetting unchanged.
	/// </summary>
	public void SendAccountPushSetting(PushSetting settingValue)
	{
		Request_Account_Push_Agreement sendPacket = new Request_Account_Push_Agreement(WorldMap_CM_Protocol.CM_ACCOUNT_PUSH_AGREEMENT,
			(byte)settingValue);
		WorldMap_PacketManager.instance.SendPacket(sendPacket);
		LogMgr.Log(LogEnum.Default, string.Format("SendAccountPushSetting():{0}", settingValue));
	}

	public void SendClientVersionCheck(int major, int minor, int build, int revision)
	{
		Request_Client_Version_Check sendPacket = new Request_Client_Version_Check(WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK, major, minor, build, revision);
		WorldMap_PacketManager.instance.SendPacket(sendPacket);
	}

	/// <summary>
	/// First hides the dev user ID input and the previous-login button. Result 1850 opens the
	/// CHECK_VERSION exit popup and 1851 opens UNDER_CHECKING_EXIT; any other result starts the
	/// account login on the active step. The explicit cast needs that step to be an EntryLoginBase
	/// or null.
	/// </summary>
	public void OnCheckClientVersion(Receive_Client_Version_Check receiveClientVersionCheck)
	{
		if (GameSetting.GetInstance().useDevLogin)
		{
			ui_container.GetNGUI<UIInput>(BT_USER_ID).transform.parent.gameObject.SetActive(false);
		}
		ui_container.GetNGUI<UIButton>(BT_PREV_LOGIN).gameObject.SetActive(false);

		if (receiveClientVersionCheck.nResult == 1850)
		{
			SupportManager.instance.OpenExitPopup(EXIT_POPUP_TYPE.CHECK_VERSION);
		}
		else if (receiveClientVersionCheck.nResult == 1851)
		{
			SupportManager.instance.OpenExitPopup(EXIT_POPUP_TYPE.UNDER_CHECKING_EXIT);
		}
		else
		{
			EntryLoginBase loginBase = (EntryLoginBase)entry_component;
			if (loginBase != null)
			{
				loginBase.TCP_SERVER_READY();
			}
		}
	}

	public void OnClickClientVersion()
	{
		//클라이언트 버전체크 팝업창에서 확인버튼을 누르고 하는 짓에 차단있을 시 처리.
		if (SupportManager.instance != null)
		{
			SupportManager.instance.isNotCheckChatCondition = true;
		}
	}

	#region data
	/// <summary>
	/// Data classes made only of public fields. UDW nests a Data holding versionStatus, and Notice
	/// nests a Data holding Front_Data.
	/// </summary>
	public class UDW
	{
		public string Code;
		public string Msg;
		public string Url;
		public string ext;
		public Data data;

		public class Data
		{
			public string versionStatus;
		}
	}

	public class Notice
	{
		public int code;
		public string message;
		public string debug;
		public Data data;

		public class Data
		{
			public int latest_stamp;
			public string lobby;
			public Front_Data front_data;

			public class Front_Data
			{
				public string campid;
				public string content;
				public int frontViewOrder;
				public string frontImageUrl;
			}
		}
	}
	#endregion

	/// <summary>
	/// Parser cache shared by GetLocalize. It is static, so it outlives any single manager
	/// instance.
	/// </summary>
	public static TableParser<TableDataLocalize> tableLocalize;
	public UDW udw;
	/// <summary>
	/// The active step, or null before the first ChangeComponent.
	/// </summary>
	public EntryComponentBase entry_component;
	public static EntryManager instance;
	public const string key_check_first = "first";
	/// <summary>
	/// Set from the world list reply when it contains the last world played.
	/// </summary>
	public RES_AccountWorldListEntity lastServerinfo;
	public RES_WorldEntity lastWorldInfo;

	/// <summary>
	/// Filled from the TEST_USER_ID preference in Start when dev login is on.
	/// </summary>
	public string TestUserId = "";

	public string pushToken = "";
	/// <summary>
	/// Stays Unseted until SetPushSetting applies a value.
	/// </summary>
	public PushSetting pushSetting = PushSetting.Unseted;
}
