/*
 * Connects the game to the QuickSDK platform SDK. A single persistent instance registers itself as
 * the SDK listener in Start. It keeps one GameRoleInfo record that game code fills in step by step
 * (role ID, server, name, level) and sends to the SDK on role creation, game entry, level-up and
 * every purchase. SDK callbacks come back through the overridden listener methods, which log
 * through ShowLog and then hand off to the network layer, return to the login screen, retry login,
 * or open a localized one-button popup. A switch-account callback stores the new user's
 * credentials in switchAccountUserInfo for other code to read and clear.
 */
using System;
using UnityEngine;
using quicksdk;
using MMO;

public class QuickSDKEventHandler : QuickSDKListener
{
	#region 動作相關

	/// <summary>
	/// Singleton set by the first Awake; later duplicates remove their own component and leave this
	/// reference unchanged.
	/// </summary>
	public static QuickSDKEventHandler instance = null;
	/// <summary>
	/// Set after EnterGame has reported to the SDK; both EnterGame overloads return early while it
	/// is true, so entry is sent at most once unless other code clears it.
	/// </summary>
	public bool enterGame = false;
	/// <summary>
	/// Shared role record sent with every SDK report and pay call; it is created in Start, so the
	/// setter and report methods below need Start to have run first.
	/// </summary>
	private GameRoleInfo gameRoleInfo = null;
	/// <summary>
	/// Credentials copied from the last switch-account callback; null until one arrives and again
	/// after ResetSwitchAccountUserInfo.
	/// </summary>
	private UserInfo switchAccountUserInfo = null;

	// Use this for initialization
	void Awake()
	{
		// The first instance survives scene loads; any other instance destroys only this
		// component, not its GameObject.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		else if(instance != this)
		{
			Destroy(this);
		}

		ShowLog("Awake()", string.Empty);
	}

	void Start()
	{
		// Registering here routes all later SDK callbacks to this object's overrides below.
		QuickSDK.getInstance().setListener(this);

		// Empty strings rather than nulls mean every field the SDK receives is a string, including
		// fields no method here ever fills.
		if(gameRoleInfo == null)
		{
			gameRoleInfo = new GameRoleInfo();
			gameRoleInfo.serverID = string.Empty;
			gameRoleInfo.serverName = string.Empty;
			gameRoleInfo.gameRoleName = string.Empty;
			gameRoleInfo.gameRoleID = string.Empty;
			gameRoleInfo.gameRoleBalance = string.Empty;
			gameRoleInfo.vipLevel = string.Empty;
			gameRoleInfo.gameRoleLevel = string.Empty;
			gameRoleInfo.partyName = string.Empty;
			gameRoleInfo.roleCreateTime = string.Empty;
			gameRoleInfo.gameRoleGender = string.Empty;
			gameRoleInfo.gameRolePower = string.Empty;
			gameRoleInfo.partyId = string.Empty;
			gameRoleInfo.professionId = string.Empty;
			gameRoleInfo.profession = string.Empty;
			gameRoleInfo.partyRoleId = string.Empty;
			gameRoleInfo.partyRoleName = string.Empty;
			gameRoleInfo.friendlist = string.Empty;
		}

		ShowLog("Start()", string.Empty);
	}
    #endregion

    #region GameRoleInfo
    public void SetGameRoleInfo(ulong roleID)
    {
        // Stores the numeric role ID as decimal text, e.g. 1234 becomes "1234".
        gameRoleInfo.gameRoleID = roleID.ToString();
    }

    public void SetGameRoleInfo(string serverID, string serverName)
    {
        gameRoleInfo.serverID = serverID;
        gameRoleInfo.serverName = serverName;
        // roleCreateTime is overwritten with the current UTC timestamp here and in each report
        // method below, so the SDK gets the time of the latest call.
        gameRoleInfo.roleCreateTime = CommonMethod.GetUtcTimeStamp().ToString();
    }

    public void CreateRole(string nickname)
    {
        gameRoleInfo.gameRoleName = nickname;
        gameRoleInfo.roleCreateTime = CommonMethod.GetUtcTimeStamp().ToString();
        // Reports creation with whatever server and ID were set earlier; any field not set yet is
        // still an empty string.
        QuickSDK.getInstance().createRole(gameRoleInfo);
    }

    public void EnterGame(CSPACKET_HEROINFO heroInfo)
    {
        if (enterGame)
            return;

        gameRoleInfo.gameRoleName = heroInfo.nickName;
        // Balance and VIP level are reset to empty on each entry, and the guild name comes
        // straight from the packet.
        gameRoleInfo.gameRoleBalance = string.Empty;
        gameRoleInfo.vipLevel = string.Empty;
        gameRoleInfo.gameRoleLevel = heroInfo.level.ToString();
        gameRoleInfo.partyName = heroInfo.guild_name;
        gameRoleInfo.roleCreateTime = CommonMethod.GetUtcTimeStamp().ToString();
        QuickSDK.getInstance().enterGame(gameRoleInfo);
        enterGame = true;
    }

    /// <summary>
    /// Same steps as the overload above, for the lobby packet; both share the enterGame flag, so
    /// whichever arrives first is the only one reported.
    /// </summary>
    public void EnterGame(CSPACKET_LOBBY_HEROINFO heroInfo)
    {
        if (enterGame)
            return;

        gameRoleInfo.gameRoleName = heroInfo.nickName;
        gameRoleInfo.gameRoleBalance = string.Empty;
        gameRoleInfo.vipLevel = string.Empty;
        gameRoleInfo.gameRoleLevel = heroInfo.level.ToString();
        gameRoleInfo.partyName = heroInfo.guild_name;
        gameRoleInfo.roleCreateTime = CommonMethod.GetUtcTimeStamp().ToString();
        QuickSDK.getInstance().enterGame(gameRoleInfo);
        enterGame = true;
    }


    public void UpdateRole(int nextLevel)
    {
        // Only level and timestamp change; name, server and guild keep the values from earlier
        // calls.
        gameRoleInfo.gameRoleLevel = nextLevel.ToString();
        gameRoleInfo.roleCreateTime = CommonMethod.GetUtcTimeStamp().ToString();
        QuickSDK.getInstance().updateRole(gameRoleInfo);
    }
    #endregion

    #region 商品購買
    /// <summary>
    /// 購買商品
    /// </summary>
    /// <param name="orderID">訂單id</param>
    /// <param name="productID">商品id</param>
    public void BuyProduct(string orderID, string productID, StoreData.StoreItem item)
    {
        // Builds a single-unit order: count is 1, the charge goes into amount from
        // item.GetCostValue() while price stays 0, and the product ID doubles as extrasParams,
        // which the pay callbacks log back as extraParam.
        var orderInfo = new OrderInfo();
        orderInfo.goodsID = productID;  
        // Display name is the localized title text, looked up with the product amount passed along
        // as text.
        orderInfo.goodsName = CommonMethod.GetLocalText(item.title, item.product_amount.ToString());
        orderInfo.cpOrderID = orderID; 
        orderInfo.extrasParams = productID;
        orderInfo.count = 1;
        orderInfo.amount = item.GetCostValue();
        orderInfo.callbackUrl = string.Empty;
        orderInfo.price = 0;
        orderInfo.quantifier = string.Empty;
        orderInfo.goodsDesc = string.Empty;

        // Logs each order and role field before paying, so a failed purchase can be traced in the
        // QuickSDK log category.
        ShowLog("BuyProduct()", "OrderInfo");
        ShowLog("goodsID", orderInfo.goodsID);
        ShowLog("goodsName", orderInfo.goodsName);
        ShowLog("cpOrderID", orderInfo.cpOrderID);
        ShowLog("extrasParams", orderInfo.extrasParams);
        ShowLog("count", orderInfo.count.ToString());
        ShowLog("amount", orderInfo.amount.ToString());
        ShowLog("callbackUrl", orderInfo.callbackUrl);
        ShowLog("price", orderInfo.price.ToString());
        ShowLog("quantifier", orderInfo.quantifier);
        ShowLog("goodsDesc", orderInfo.goodsDesc);

        ShowLog("BuyProduct()", "GameRoleInfo");
        ShowLog("serverID", gameRoleInfo.serverID);
        ShowLog("serverName", gameRoleInfo.serverName);
        ShowLog("gameRoleName", gameRoleInfo.gameRoleName);
        ShowLog("gameRoleID", gameRoleInfo.gameRoleID);
        ShowLog("gameRoleBalance", gameRoleInfo.gameRoleBalance);
        ShowLog("vipLevel", gameRoleInfo.vipLevel);
        ShowLog("gameRoleLevel", gameRoleInfo.gameRoleLevel);
        ShowLog("partyName", gameRoleInfo.partyName);
        ShowLog("roleCreateTime", gameRoleInfo.roleCreateTime);

        // The SDK's result comes back through the onPay overrides below, which only log or show
        // popups.
        QuickSDK.getInstance().pay(orderInfo, gameRoleInfo);

        // The success tooltip depends on the game server's SM_SHOP_INAPP_COMPLETE packet, not on
        // onPaySuccess.
        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_SHOP_INAPP_COMPLETE.ToString()
            , delegate (object result) {            
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Trade_Right_Away_Success_Message"));
        });
    }
    #endregion

    #region 切帳號
    public void ResetSwitchAccountUserInfo()
    {
        // Clears the stored switch-account credentials, so later reads return null until the next
        // switch.
        switchAccountUserInfo = null;
    }

    public UserInfo GetSwitchAccountUserInfo()
    {
        // Can return null; callers need to check before using uid or token.
        return switchAccountUserInfo;
    }
    #endregion

    #region QuickSDKListener

	/// <summary>
	/// SDK初始化成功回调方法
	/// </summary>  
	public override void onInitSuccess()
	{
		ShowLog("onInitSuccess", string.Empty);
    }

	/// <summary>
	/// SDK初始化失败回调方法。
	/// </summary>  
	/// <param name="errMsg">错误信息:errMsg.errMsg =错误信息描述</param>
	public override void onInitFailed(ErrorMsg errMsg)
	{
        ShowLog("onInitFailed", "msg: " + errMsg.errMsg);

        // Title joins the localized failure text with the SDK's own message, in the form "QuickSDK
        // - <text> : <errMsg>".
        string title = string.Format("QuickSDK - {0} : {1}", CommonMethod.GetLocalText("IDS_QuickSDK_Initialize_Fail"), errMsg.errMsg);
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(title, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
	}

	/// <summary>
	/// 登陆成功回调方法
	/// </summary>  
	/// <param name="userInfo">
	/// 用户信息:userInfo.uid=用户ID, userInfo.userName=用户名.
	/// 用户ID不能为空，为null直接判定为登陆失败。
	/// </param>
	public override void onLoginSuccess(UserInfo userInfo)
	{
		ShowLog("onLoginSuccess", "uid: " + userInfo.uid + " ,username: " + userInfo.userName + ", msg: " + userInfo.errMsg);
        // Passes the whole UserInfo, token included, to the network client, which continues the
        // login from here.
        Network.ClientNetwork.Instance.OnLoginSuccessToQuickSDK(userInfo);
    }

	/// <summary>
	/// [cn][quicksdk接入手册 p1.5.1]
	/// 切换玩家的回调方法
	/// </summary>  
	/// <param name="userInfo">
	/// 用户信息:userInfo.uid=用户ID, userInfo.userName=用户名.
	/// 用户ID不能为空，为null直接判定为登陆失败。
	/// </param>
	public override void onSwitchAccountSuccess(UserInfo userInfo) // 切換帳號
	{
		ShowLog("onSwitchAccountSuccess", "uid: " + userInfo.uid + " ,username: " + userInfo.userName + ", msg: " + userInfo.errMsg);
        // Copies only uid, userName and token into a new object, so errMsg stays null.
        switchAccountUserInfo = new UserInfo();
        switchAccountUserInfo.uid = userInfo.uid;
        switchAccountUserInfo.userName = userInfo.userName;
        switchAccountUserInfo.token = userInfo.token;

        // Without a SupportManager the screen change is skipped, but the stored credentials still
        // remain.
        if (SupportManager.instance != null)
            SupportManager.instance.GoToLogin(); // 回到登入畫面
	}

	/// <summary>
	/// 登陆失败的回调方法
	/// </summary>  
	/// <param name="errMsg">错误信息:errMsg.errMsg =错误信息描述</param>
	public override void onLoginFailed(ErrorMsg errMsg)
	{
		ShowLog("onLoginFailed", "msg: " + errMsg.errMsg);

        // Lower-casing lets the check match any casing, e.g. "Cancel" or "CANCEL".
        string msg = errMsg.errMsg.ToLower();
        if (msg == "cancel")
        {
            // A cancelled login reopens the login prompt at once with no popup.
            QuickSDK.getInstance().login();
            return;
        }

        string title = string.Format("QuickSDK - {0} : {1}", CommonMethod.GetLocalText("IDS_QuickSDK_Login_Fail"), errMsg.errMsg);
        // Other failures show the message, and login is retried from the popup's callback.
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(title, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
            delegate {
                QuickSDK.getInstance().login();
            });
	}

    /// <summary>
    /// [cn][quicksdk接入手册 p1.7.1]
    /// 登出成功回调方法【一般为注销账号】
    /// </summary>
    public override void onLogoutSuccess()
	{
		ShowLog("onLogoutSuccess", string.Empty);

        // Logout uses the same return-to-login path as a switch-account, but it stores no
        // credentials.
        if (SupportManager.instance != null)
            SupportManager.instance.GoToLogin(); // 回到登入畫面
    }

	/// <summary>
	/// [cn][quicksdk接入手册 p1.8.2]
	/// 支付成功回调方法，支付成功后会回调这个方法
	/// </summary>
	/// <param name="payResult">
	/// 支付结果:payResult.orderId=SDK生成的订单号, payResult.cpOrderId=生成订单号时传入的订单号, payResult.extraParam=自定义参数
	/// 注意：当payResult.orderId为空时，为了保证数据统计的准确性，需要以payResult.cpOrderId值为准进行订单补偿
	/// </param>
	public override void onPaySuccess(quicksdk.PayResult payResult)
	{
		// Only logs; the purchase tooltip comes from the server packet registered in BuyProduct.
		ShowLog("onPaySuccess", "orderId: " + payResult.orderId + ", cpOrderId: " + payResult.cpOrderId + " ,extraParam" + payResult.extraParam);
	}

	/// <summary>
	/// [cn][quicksdk接入手册 p1.8.3]
	/// 支付取消的回调方法，支付渠道取消支付后回调这个方法
	/// </summary>
	/// <param name="payResult">
	/// 支付结果:payResult.orderId=SDK生成的订单号, payResult.cpOrderId=生成订单号时传入的订单号, payResult.extraParam=自定义参数
	/// 注意：当payResult.orderId为空时，为了保证数据统计的准确性，需要以payResult.cpOrderId值为准进行订单补偿
	/// </param>
	public override void onPayCancel(quicksdk.PayResult payResult)
	{
		ShowLog("onPayCancel", "orderId: " + payResult.orderId + ", cpOrderId: " + payResult.cpOrderId + " ,extraParam" + payResult.extraParam);

        // The title shows the SDK-generated orderId, not cpOrderId.
        string title = string.Format("QuickSDK - {0} : {1}", CommonMethod.GetLocalText("IDS_QuickSDK_Shop_buy_Cancel"), payResult.orderId);
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(title, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));

    }

	/// <summary>
	/// [cn][quicksdk接入手册 p1.8.4]
	/// 支付失败的回调方法，支付渠道返回错误码造成支付失败后回调这个方法
	/// </summary>
	/// <param name="payResult">
	/// 支付结果:payResult.orderId=SDK生成的订单号, payResult.cpOrderId=生成订单号时传入的订单号, payResult.extraParam=自定义参数
	/// 注意：当payResult.orderId为空时，为了保证数据统计的准确性，需要以payResult.cpOrderId值为准进行订单补偿
	/// </param>
	public override void onPayFailed(quicksdk.PayResult payResult)
	{
		ShowLog("onPayFailed", "orderId: " + payResult.orderId + ", cpOrderId: " + payResult.cpOrderId + " ,extraParam" + payResult.extraParam);

        string title = string.Format("QuickSDK - {0} : {1}", CommonMethod.GetLocalText("IDS_QuickSDK_Shop_buy_Fail"), payResult.orderId);
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(title, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
    }

	/// <summary>
	/// 游戏退出完成(有些渠道在退出界面点击退出会有退出完成的回调接口)
	/// </summary>  
	public override void onExitSuccess()
	{
		ShowLog("onExitSuccess", string.Empty);
		// Asks the SDK to finish exiting once the channel reports that its exit screen has
		// completed.
		QuickSDK.getInstance().exitGame();
	}

	/// <summary>
	/// 成功的回调
	/// </summary> 
	/// <param name="infos">返回内容</param>
	public override void onSucceed(string infos)
	{
		// Generic success is only logged, with no further action.
		ShowLog("onSucceed", infos);
	}

	/// <summary>
	/// 失败的回调
	/// </summary> 
	/// <param name="msg">返回信息</param>
	public override void onFailed(string msg)
	{
		// Generic failures are logged and then shown in a popup, using the same title pattern as
		// the other failure callbacks.
		ShowLog("onFailed", "msg: " + msg);

        string title = string.Format("QuickSDK - {0} : {1}", CommonMethod.GetLocalText("IDS_QuickSDK_Fail"), msg);
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(title, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
	}
    #endregion

    #region 功能方法

    /// <summary>
    /// 顯示Log
    /// </summary>
    /// <param name="title">Debug mesg</param>
    /// <param name="message">Debug mesg</param>
    private void ShowLog(string title, string message)
	{		
		// All logging in this class goes through LogMgr under the QuickSDK category with a fixed
		// prefix.
		LogMgr.Log(LogEnum.QuickSDK, "[QuickSDK] title: " + title + ", message: " + message);
	}
	#endregion
}
