// Stand-in for QuickSDK's QuickSDKListener: the component that receives the SDK's callbacks (QuickSDKEventHandler derives from it). It is compiled into the game's assembly (src/Game.csproj) because its callbacks take the types of src/quicksdk/QuickSDK.cs.
using UnityEngine;

namespace quicksdk
{
    public abstract class QuickSDKListener : MonoBehaviour
    {
        public abstract void onInitSuccess();
        public abstract void onInitFailed(ErrorMsg errMsg);
        public abstract void onLoginSuccess(UserInfo userInfo);
        public abstract void onSwitchAccountSuccess(UserInfo userInfo);
        public abstract void onLoginFailed(ErrorMsg errMsg);
        public abstract void onLogoutSuccess();
        public abstract void onPaySuccess(PayResult payResult);
        public abstract void onPayCancel(PayResult payResult);
        public abstract void onPayFailed(PayResult payResult);
        public abstract void onExitSuccess();
        public abstract void onSucceed(string infos);
        public abstract void onFailed(string msg);
    }
}
