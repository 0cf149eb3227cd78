/*
 * Drives the Java SDK helper singleton through Unity's JNI bridge. Init fetches the current Unity
 * activity and the helper instance, then registers a CallbackAndroid so that results come back to
 * the listener. The other methods call helper methods by name, and KillGame also passes the
 * activity. Role events and payments copy their C# fields onto one reused Java object per kind
 * before handing it over.
 */
using UnityEngine;

namespace SelviMex
{
    /// <summary>
    /// Thin wrapper over SelviMexHelper. Init must run first, because every other method uses the
    /// helper and the activity stored here.
    /// </summary>
    public class ImplAndroid : Impl
    {
        private AndroidJavaObject aoUnity;
        private AndroidJavaObject aoSelviMexHelper;
        /// <summary>
        /// These two Java objects are built when ImplAndroid is constructed and reused on every
        /// call, so each call overwrites all of their fields.
        /// </summary>
        private AndroidJavaObject aoUserInfo = new AndroidJavaObject("com.huosdk.selvimex.sdk.user.SelviMexUserInfo");
        private AndroidJavaObject aoOrder = new AndroidJavaObject("com.huosdk.selvimex.sdk.pay.Order");

        public override void Init(Listener listener)
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            aoUnity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
            javaClass = new AndroidJavaClass("com.huosdk.selvimex.sdk.SelviMexHelper");
            aoSelviMexHelper = javaClass.CallStatic<AndroidJavaObject>("getInstance");
            // Passed as the third argument of the Java init call.
            bool isDebug = true;
            aoSelviMexHelper.Call("init", aoUnity, new CallbackAndroid(listener), isDebug);
        }

        public override void KillGame()
        {
            aoSelviMexHelper.Call("killGame", aoUnity);
        }

        public override void ShowDefaultExitUI()
        {
            aoSelviMexHelper.Call("showDefaultExitUI");
        }

        public override void Login()
        {
            aoSelviMexHelper.Call("login");
        }

        /// <summary>
        /// Calls the same Java login method as Login does.
        /// </summary>
        public override void SwitchLogin()
        {
            aoSelviMexHelper.Call("login");
        }

        public override void Logout()
        {
            aoSelviMexHelper.Call("logout");
        }

        public override void ShowAccountCenter()
        {
            aoSelviMexHelper.Call("showAccountCenter");
        }

        public override void SubmitRoleEvent(UserInfo userInfo)
        {
            aoUserInfo.Set<string>("event", userInfo.eventName);
            aoUserInfo.Set<string>("server_id", userInfo.serverID);
            aoUserInfo.Set<string>("server_name", userInfo.serverName);
            aoUserInfo.Set<string>("role_id", userInfo.roleID);
            aoUserInfo.Set<string>("role_name", userInfo.roleName);
            aoUserInfo.Set<int>("role_level", userInfo.roleLevel);
            aoUserInfo.Set<int>("role_vip", userInfo.roleVip);
            // The generic type given to Set must match the Java field's type, which is why
            // onlineTime is set as a long and the role numbers as ints.
            aoUserInfo.Set<long>("onlineTime", userInfo.onlineTime);
            aoSelviMexHelper.Call("submitRoleEvent", aoUserInfo);
        }

        public override void Pay(PayInfo payInfo)
        {
            aoOrder.Set<int>("is_standard", payInfo.isStandard);
            aoOrder.Set<string>("currency", payInfo.currency);
            aoOrder.Set<string>("cp_order_id", payInfo.cpOrderID);
            // The price goes over as a Java float, and the count comes from the prouctCount field
            // as it stands.
            aoOrder.Set<float>("product_price", payInfo.productPrice);
            aoOrder.Set<string>("product_id", payInfo.productID);
            aoOrder.Set<int>("product_cnt", payInfo.prouctCount);
            aoOrder.Set<string>("product_name", payInfo.productName);
            aoOrder.Set<string>("product_desc", payInfo.productDesc);
            aoOrder.Set<string>("ext", payInfo.ext);
            aoSelviMexHelper.Call("pay", aoOrder);
        }

        public override void ShowFloatButton()
        {
            aoSelviMexHelper.Call("showFloatButton");
        }

        public override void HideFloatButton()
        {
            aoSelviMexHelper.Call("hideFloatButton");
        }

        public override void ExitGame()
        {
            aoSelviMexHelper.Call("exitGame");
        }
    }
}
