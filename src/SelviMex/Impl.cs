/*
 * Defines the platform-neutral set of SDK operations that Sdk forwards to; ImplAndroid is the
 * implementation Sdk creates, and its Init receives the Listener for results.
 */
namespace SelviMex
{
    public abstract class Impl
    {
        public abstract void Init(Listener listener);

        public abstract void KillGame();

        public abstract void ShowDefaultExitUI();

        public abstract void Login();

        public abstract void SwitchLogin();

        public abstract void Logout();

        public abstract void ShowAccountCenter();

        public abstract void SubmitRoleEvent(UserInfo userInfo);

        public abstract void Pay(PayInfo payInfo);

        public abstract void ShowFloatButton();

        public abstract void HideFloatButton();

        public abstract void ExitGame();
    }
}
