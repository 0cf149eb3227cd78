/*
 * Android login stage that follows the asset bundle stage. Activate shows the login panel, points
 * the client network at NetworkManager's URL, and sets the login type. It then arranges the UI for
 * that type: a typed test user ID, the SDK login, or Google and guest buttons. Once the TCP
 * connection is up, TCP_SERVER_READY sends the login packet matching the type stored on
 * EntryManager. The type must therefore be set before the connection is opened.
 */
using System;
using System.Security.Cryptography;
using Network;
using UnityEngine;
using quicksdk;

public class EntryLoginAOS : EntryLoginBase
{
	/// <summary>
	/// Seconds left before Update calls GoogleLogin; 0 means no countdown is running.
	/// </summary>
	private float countdownGoogleLogin;

	public EntryLoginAOS()
	{
	}

	public override void Activate(EntryManager entryManager)
	{
		base.Activate(entryManager);
		// Reset on each Activate so a countdown from an earlier activation does not carry over.
		countdownGoogleLogin = 0f;
		if (entry_manager.bg)
		{
			entry_manager.bg.gameObject.SetActive(value: true);
		}

		entry_manager.ui_container.GetNGUI<UISprite>("SpriteBlackBG").gameObject.SetActive(value: false);
		entry_manager.ui_container.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(value: false);
		entry_manager.ui_container.GetNGUI<UIPanel>("PanelLogin").gameObject.SetActive(value: true);
		entry_manager.ui_container.GetNGUI<UIPanel>("PanelVersionAndCopyright").gameObject.SetActive(value: true);
		entry_manager.ui_container.GetNGUI<UIButton>("ButtonServerList").gameObject.SetActive(value: false);
		entry_manager.ui_container.GetNGUI<UIButton>("ButtonRecentLogin").gameObject.SetActive(value: false);
		if (SoundManager.instance != null)
		{
			SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOGIN, true, false);
		}

		Network.ClientNetwork.Instance.m_url = NetworkManager.instance.url;
		EntryManager.instance.SetLoginType(EntryManager.LoginType.QuickSDK);
		if (EntryManager.instance.IsLoginType(EntryManager.LoginType.Develop))
		{
			entry_manager.ui_container.GetNGUI<UIButton>("PrevLoginButton").onClick.Clear();
			entry_manager.ui_container.GetNGUI<UIButton>("PrevLoginButton").onClick.Add(new EventDelegate(delegate
			{
				// An empty ID only shows a tooltip. A non-empty one is saved under TEST_USER_ID,
				// becomes NetworkManager's userId, and opens the TCP connection.
				string value = entry_manager.ui_container.GetNGUI<UIInput>("UserID/Input").value;
				if (string.IsNullOrEmpty(value))
				{
					CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_Nickname_Input"));
				}
				else
				{
					PlayerPrefs.SetString("TEST_USER_ID", value);
					NetworkManager.instance.userId = value;
					EntryManager.instance.TCP_Net_Setting();
				}
			}));
			entry_manager.ui_container.GetNGUI<UIButton>("PrevLoginButton").gameObject.SetActive(value: true);
		}
		else if (EntryManager.instance.IsLoginType(EntryManager.LoginType.QuickSDK))
		{
			entry_manager.ui_container.GetNGUI<UILabel>("UserID/Label").gameObject.SetActive(value: false);
			entry_manager.ui_container.GetNGUI<UIInput>("UserID/Input").gameObject.SetActive(value: false);
			entry_manager.ui_container.GetNGUI<UIButton>("PrevLoginButton").gameObject.SetActive(value: false);
			// A pending switch-account user logs in directly and is then cleared, so it is used
			// only once; otherwise the SDK's own login is started.
			UserInfo switchAccountUserInfo = QuickSDKEventHandler.instance.GetSwitchAccountUserInfo();
			if (switchAccountUserInfo == null)
			{
				QuickSDK.getInstance().login();
			}
			else
			{
				Network.ClientNetwork.Instance.OnLoginSuccessToQuickSDK(switchAccountUserInfo);
				QuickSDKEventHandler.instance.ResetSwitchAccountUserInfo();
			}
		}
		else
		{
			InitGooglePlayService();
			entry_manager.ui_container.GetNGUI<UIButton>("GoogleLoginButton").onClick.Clear();
			// Each button sets the login type before acting, since TCP_SERVER_READY picks the
			// packet from that type.
			entry_manager.ui_container.GetNGUI<UIButton>("GoogleLoginButton").onClick.Add(new EventDelegate(delegate
			{
				EntryManager.instance.SetLoginType(EntryManager.LoginType.Google);
				OnClickGoogleLogin();
			}));
			entry_manager.ui_container.GetNGUI<UIButton>("PlatformSelectButton").onClick.Clear();
			entry_manager.ui_container.GetNGUI<UIButton>("PlatformSelectButton").onClick.Add(new EventDelegate(delegate
			{
				EntryManager.instance.SetLoginType(EntryManager.LoginType.Google);
				OnClickSelectGoogleAccountLogin();
			}));
			entry_manager.ui_container.GetNGUI<UIButton>("GuestLoginButton").onClick.Clear();
			entry_manager.ui_container.GetNGUI<UIButton>("GuestLoginButton").onClick.Add(new EventDelegate(delegate
			{
				EntryManager.instance.SetLoginType(EntryManager.LoginType.Guest);
				OnClickGuestLogin();
			}));
			entry_manager.ui_container.GetNGUI<UIInput>("UserID/Input").gameObject.SetActive(value: false);
			entry_manager.ui_container.GetNGUI<UILabel>("UserID/Label").gameObject.SetActive(value: false);
			entry_manager.ui_container.GetNGUI<UIButton>("GoogleLoginButton").gameObject.SetActive(value: true);
			entry_manager.ui_container.GetNGUI<UIButton>("PlatformSelectButton").gameObject.SetActive(value: true);
			entry_manager.ui_container.GetNGUI<UIButton>("GuestLoginButton").gameObject.SetActive(value: true);
		}
	}

	/// <summary>
	/// Turns off the three buttons and their scale effect and greys their sprites.
	/// </summary>
	private void DisableLoginButtons()
	{
		entry_manager.ui_container.GetNGUI<UIButton>("GoogleLoginButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButton>("PlatformSelectButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButton>("GuestLoginButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButtonScale>("GoogleLoginButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButtonScale>("PlatformSelectButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButtonScale>("GuestLoginButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UISprite>("GoogleLoginButton").color = Color.gray;
		entry_manager.ui_container.GetNGUI<UISprite>("PlatformSelectButton").color = Color.gray;
		entry_manager.ui_container.GetNGUI<UISprite>("GuestLoginButton").color = Color.gray;
	}

	/// <summary>
	/// Re-enables the three buttons and restores their white sprites.
	/// </summary>
	private void EnableLoginButtons()
	{
		entry_manager.ui_container.GetNGUI<UIButton>("GoogleLoginButton").enabled = true;
		entry_manager.ui_container.GetNGUI<UIButton>("PlatformSelectButton").enabled = true;
		entry_manager.ui_container.GetNGUI<UIButton>("GuestLoginButton").enabled = true;
		entry_manager.ui_container.GetNGUI<UIButtonScale>("GoogleLoginButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButtonScale>("PlatformSelectButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UIButtonScale>("GuestLoginButton").enabled = false;
		entry_manager.ui_container.GetNGUI<UISprite>("GoogleLoginButton").color = Color.white;
		entry_manager.ui_container.GetNGUI<UISprite>("PlatformSelectButton").color = Color.white;
		entry_manager.ui_container.GetNGUI<UISprite>("GuestLoginButton").color = Color.white;
	}

	public override void Update()
	{
		base.Update();
		// Counts down by frame time. Once the value drops below zero it calls GoogleLogin and
		// resets to 0, so it fires only once. For example, 0.5 at 60 frames per second fires after
		// about 30 frames.
		if (countdownGoogleLogin != 0f)
		{
			countdownGoogleLogin -= Time.deltaTime;
			if (countdownGoogleLogin < 0f)
			{
				GoogleLogin();
				countdownGoogleLogin = 0f;
			}
		}
	}

	/// <summary>
	/// Fills 8 bytes from the system random generator and reads them as one ulong in machine byte
	/// order. Any 64-bit value can come out, zero included.
	/// </summary>
	private ulong GetRandomKey()
	{
		byte[] array = new byte[8];
		using (RandomNumberGenerator random = RandomNumberGenerator.Create())
		{
			random.GetBytes(array);
		}
		ulong key = BitConverter.ToUInt64(array, 0);
		return key;
	}

	public override void TCP_SERVER_READY()
	{
		string message = $"TCP Sever Ready - {EntryManager.instance.GetLoginType()}:{NetworkManager.instance.userId}";
		LogMgr.Log(LogEnum.Default, message);
		if (EntryManager.instance.IsLoginType(EntryManager.LoginType.Google))
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Account_login_Google_Auth(MMO.WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_GOOGLE, Network.ClientNetwork.Instance.TokenID));
		}
		else if (EntryManager.instance.IsLoginType(EntryManager.LoginType.QuickSDK))
		{
			// The product key stays 0 when there is no SupportManager.
			int productKey = 0;
			if (SupportManager.instance != null)
			{
				productKey = SupportManager.instance.GetQuickSDKProductKey();
			}

			int channelType = QuickSDK.getInstance().channelType();
			UserInfo userInfoForQuickSDK = ClientNetwork.Instance.userInfoForQuickSDK;
			// The SDK token is copied into TokenID before the packet is sent, so TokenID holds the
			// token used for this login.
			Network.ClientNetwork.Instance.TokenID = userInfoForQuickSDK.token;
			message = $"QuickSDK LoginInfo - {channelType}:{userInfoForQuickSDK.uid}:{productKey}";
			LogMgr.Log(LogEnum.QuickSDK, message);
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Account_Login_QuickSDK(MMO.WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK, channelType, userInfoForQuickSDK.uid, userInfoForQuickSDK.token, productKey));
		}
		else if (EntryManager.instance.IsLoginType(EntryManager.LoginType.Guest))
		{
			// Guest login: a fresh random key per connection, kept as TokenID text and sent with
			// the device identifier.
			ulong uid = GetRandomKey();
			Network.ClientNetwork.Instance.TokenID = uid.ToString();
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Account_login_Guest_Android(MMO.WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_GUEST_ANDROID, SystemInfo.deviceUniqueIdentifier, uid));
		}
		else if (EntryManager.instance.IsLoginType(EntryManager.LoginType.Develop))
		{
			// Develop login: the same kind of random key, sent with the typed user ID.
			ulong developKey = GetRandomKey();
			Network.ClientNetwork.Instance.TokenID = developKey.ToString();
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Account_login_unity(MMO.WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_UNITY, NetworkManager.instance.userId, developKey));
		}

		// After any login packet, the user ID field's parent and the test login button are hidden.
		entry_manager.ui_container.GetNGUI<UIInput>("UserID/Input").transform.parent.gameObject.SetActive(value: false);
		entry_manager.ui_container.GetNGUI<UIButton>("PrevLoginButton").gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Hides the three buttons so no second login can start. The guest packet itself is sent later
	/// from TCP_SERVER_READY, because the click handler has already set the type to Guest.
	/// </summary>
	public void OnClickGuestLogin()
	{
		entry_manager.ui_container.GetNGUI<UIButton>("GoogleLoginButton").gameObject.SetActive(value: false);
		entry_manager.ui_container.GetNGUI<UIButton>("PlatformSelectButton").gameObject.SetActive(value: false);
		entry_manager.ui_container.GetNGUI<UIButton>("GuestLoginButton").gameObject.SetActive(value: false);
		EntryManager.instance.TCP_Net_Setting();
	}

	private void InitGooglePlayService()
	{
	}

	private void OnClickSelectGoogleAccountLogin()
	{
	}

	private void OnClickGoogleLogin()
	{
	}

	public void GoogleLogin()
	{
	}
}
