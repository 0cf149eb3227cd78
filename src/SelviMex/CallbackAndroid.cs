/*
 * Receives calls from the Java SDK through an AndroidJavaProxy that implements the named Java
 * callback interface, and forwards each call to the Listener given at construction. Every method
 * does nothing when that listener is null. The method names match the Java interface's methods
 * because the proxy dispatches calls by name.
 */
using UnityEngine;

namespace SelviMex
{
    internal class CallbackAndroid : AndroidJavaProxy
    {
        private Listener listener;

        /// <summary>
        /// The string names the Java interface this proxy implements, and SDK callbacks on it land
        /// in the same-named methods below.
        /// </summary>
        public CallbackAndroid(Listener listener) : base("com.huosdk.selvimex.sdk.plugin.ISelviMexSDKCallback")
        {
            this.listener = listener;
        }

        private void onInitResult(int code, string message)
        {
            if (listener != null)
            {
                listener.OnInitResult(code, message);
            }
        }

        /// <summary>
        /// Reads the Java login result's fields by name, including those of its nested authInfo
        /// object, into a UserToken before passing it to the listener.
        /// </summary>
        private void onLoginSuccess(AndroidJavaObject ao)
        {
            if (listener != null)
            {
                UserToken userToken = new UserToken();
                userToken.cpMemID = ao.Get<string>("cp_mem_id");
                userToken.cpUserToken = ao.Get<string>("cp_user_token");
                AndroidJavaObject authInfo = ao.Get<AndroidJavaObject>("authInfo");
                userToken.authInfo.isAuthentication = authInfo.Get<bool>("isAuthentication");
                userToken.authInfo.birthday = authInfo.Get<string>("birthday");
                userToken.authInfo.realname = authInfo.Get<string>("realname");
                userToken.authInfo.idNumber = authInfo.Get<string>("idNumber");
                listener.OnLoginSuccess(userToken);
            }
        }

        private void onLoginFail(int code, string message)
        {
            if (listener != null)
            {
                listener.OnLoginFail(code, message);
            }
        }

        private void onLogoutFinished(int type)
        {
            if (listener != null)
            {
                listener.OnLogoutFinished(type);
            }
        }

        private void onPaySuccess()
        {
            if (listener != null)
            {
                listener.OnPaySuccess();
            }
        }

        private void onPayFail(int code, string message)
        {
            if (listener != null)
            {
                listener.OnPayFail(code, message);
            }
        }

        private void onExitGameResult(int code)
        {
            if (listener != null)
            {
                listener.OnExitGameResult(code);
            }
        }

        private void submitRoleEventResult(int code, string message)
        {
            if (listener != null)
            {
                listener.SubmitRoleEventResult(code, message);
            }
        }
    }
}
