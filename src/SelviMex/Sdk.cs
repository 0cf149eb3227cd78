/*
 * Provides a lazily created singleton facade over Impl. Init always creates a fresh ImplAndroid
 * and initializes it with the listener, and every other method forwards to that implementation.
 * Calling Init again replaces the implementation and runs the SDK init again.
 */
namespace SelviMex
{
    public class Sdk
    {
        /// <summary>
        /// Created on the first GetInstance call and kept for the rest of the run.
        /// </summary>
        private static Sdk instance = null;

        /// <summary>
        /// Stays null until Init runs, and each forwarding method checks it, so calls made before
        /// Init do nothing.
        /// </summary>
        private Impl impl;

        public static Sdk GetInstance()
        {
            if (instance == null)
            {
                instance = new Sdk();
            }
            return instance;
        }

        public void Init(Listener listener)
        {
            impl = new ImplAndroid();
            if (impl != null)
            {
                impl.Init(listener);
            }
        }

        public void KillGame()
        {
            if (impl != null)
            {
                impl.KillGame();
            }
        }

        public void ShowDefaultExitUI()
        {
            if (impl != null)
            {
                impl.ShowDefaultExitUI();
            }
        }

        public void Login()
        {
            if (impl != null)
            {
                impl.Login();
            }
        }

        public void SwitchLogin()
        {
            if (impl != null)
            {
                impl.SwitchLogin();
            }
        }

        public void Logout()
        {
            if (impl != null)
            {
                impl.Logout();
            }
        }

        public void ShowAccountCenter()
        {
            if (impl != null)
            {
                impl.ShowAccountCenter();
            }
        }

        public void SubmitRoleEvent(UserInfo userInfo)
        {
            if (impl != null)
            {
                impl.SubmitRoleEvent(userInfo);
            }
        }

        public void Pay(PayInfo payInfo)
        {
            if (impl != null)
            {
                impl.Pay(payInfo);
            }
        }

        public void ShowFloatButton()
        {
            if (impl != null)
            {
                impl.ShowFloatButton();
            }
        }

        public void HideFloatButton()
        {
            if (impl != null)
            {
                impl.HideFloatButton();
            }
        }

        public void ExitGame()
        {
            if (impl != null)
            {
                impl.ExitGame();
            }
        }
    }
}
