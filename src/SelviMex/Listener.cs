/*
 * Abstract MonoBehaviour that receives SDK results, with CallbackAndroid calling each abstract
 * method from the matching Java callback.
 */
using UnityEngine;

namespace SelviMex
{
    public abstract class Listener : MonoBehaviour
    {
        /// <summary>
        /// STATUS_ERROR and STATUS_NO_PROVIDE share the value -1, so a code alone cannot tell the
        /// two apart.
        /// </summary>
        public static int STATUS_SUCCESS = 1;
        public static int STATUS_ERROR = -1;
        public static int STATUS_CANCEL = 0;
        public static int STATUS_NO_PROVIDE = -1;
        public static int STATUS_UNKOWN = 2;

        /// <summary>
        /// These are the logout type values that OnLogoutFinished receives.
        /// </summary>
        public static int TYPE_LOGOUT_NOMAL = 0;
        public static int TYPE_LOGOUT_SWITCH = 1;
        public static int TYPE_LOGOUT_INVALID = -1;

        public abstract void OnInitResult(int code, string message);

        public abstract void OnLoginSuccess(UserToken userToken);

        public abstract void OnLoginFail(int code, string message);

        public abstract void OnLogoutFinished(int type);

        public abstract void OnPaySuccess();

        public abstract void OnPayFail(int code, string message);

        public abstract void OnExitGameResult(int code);

        public abstract void SubmitRoleEventResult(int code, string message);
    }
}
