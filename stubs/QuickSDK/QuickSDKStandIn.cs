// Stand-in for QuickSDK's QuickSDK entry point: a plain sign-in service that answers through the listener's callbacks. It makes no key and takes no payment. It is compiled into the game's assembly (src/Game.csproj) because it hands the types of src/quicksdk/QuickSDK.cs to the listener.
using System;
using UnityEngine;

namespace quicksdk
{
    /// <summary>
    /// login answers onLoginSuccess with the user id named by the environment variable
    /// QUICKSDK_USER_ID (user name and token the same: the token names the user, as the game server's
    /// check of a QuickSDK token would find it), or onLoginFailed when it is not set.
    /// channelType is QUICKSDK_CHANNEL_TYPE as a number, 0 when not set. There is no channel, so
    /// no exit dialog of its own; exit answers onExitSuccess. pay always answers onPayFailed.
    /// Role reports go nowhere. Every answer comes at once, through the listener set last.
    /// </summary>
    public class QuickSDK
    {
        public const string UserIdVariable = "QUICKSDK_USER_ID";
        public const string ChannelTypeVariable = "QUICKSDK_CHANNEL_TYPE";

        private static QuickSDK instance = null;
        private QuickSDKListener listener = null;

        public static QuickSDK getInstance()
        {
            if (instance == null)
                instance = new QuickSDK();
            return instance;
        }

        public void setListener(QuickSDKListener listener)
        {
            this.listener = listener;
        }

        public void login()
        {
            if (listener == null)
                return;

            string uid = Environment.GetEnvironmentVariable(UserIdVariable);
            if (string.IsNullOrEmpty(uid))
            {
                ErrorMsg errMsg = new ErrorMsg();
                errMsg.errMsg = UserIdVariable + " is not set";
                listener.onLoginFailed(errMsg);
                return;
            }

            UserInfo userInfo = new UserInfo();
            userInfo.uid = uid;
            userInfo.userName = uid;
            userInfo.token = uid;
            listener.onLoginSuccess(userInfo);
        }

        public void logout()
        {
            if (listener != null)
                listener.onLogoutSuccess();
        }

        public int channelType()
        {
            int type;
            if (int.TryParse(Environment.GetEnvironmentVariable(ChannelTypeVariable), out type))
                return type;
            return 0;
        }

        public bool isChannelHasExitDialog()
        {
            return false;
        }

        public void exit()
        {
            if (listener != null)
                listener.onExitSuccess();
        }

        public void exitGame()
        {
            Application.Quit();
        }

        public void createRole(GameRoleInfo gameRoleInfo)
        {
        }

        public void enterGame(GameRoleInfo gameRoleInfo)
        {
        }

        public void updateRole(GameRoleInfo gameRoleInfo)
        {
        }

        public void pay(OrderInfo orderInfo, GameRoleInfo gameRoleInfo)
        {
            if (listener == null)
                return;

            PayResult payResult = new PayResult();
            payResult.orderId = string.Empty;
            payResult.cpOrderId = orderInfo.cpOrderID;
            payResult.extraParam = orderInfo.extrasParams;
            listener.onPayFailed(payResult);
        }
    }
}
