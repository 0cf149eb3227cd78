/*
 * Sets up one shared system popup for five cases: confirming quit, offering reconnect after a
 * disconnect, reporting a failed reconnect, forcing quit for an outdated app, and forcing quit
 * during maintenance. Init chooses the texts and shows either the left/right button pair or the
 * single centre button. Unless ReTray is set, it registers CloseEvnet with SupportManager, and it
 * always raises SupportManager's IsExit flag. Every button handler and CloseEvnet branch on the
 * type stored by Init, so Init must run before any press. CloseEvnet and the reconnect button
 * clear IsExit, close the popup through SupportManager and destroy this object.
 */
using UnityEngine;

public class UI_PopupExit : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel ContentLabel;
    public UILabel LeftButtonLable;
    public UILabel RightButtonLable;
    public UILabel CenterButtonLabel;
    /// <summary>
    /// While this stays NONE, Init sets no texts or button visibility, and CloseEvnet falls through
    /// to the failed-reconnect handling.
    /// </summary>
    private EXIT_POPUP_TYPE currType = EXIT_POPUP_TYPE.NONE;

    //초기화 합니다.
    public void Init(EXIT_POPUP_TYPE type,bool ReTray = false)
    {
        currType = type;
        if(currType.Equals(EXIT_POPUP_TYPE.EXIT))
        {
            //종료
            TitleLabel.text = CommonMethod.GetLocalText("IDS_Option_Category_01");//현재 타이틀은 옵션 > 게임 종료로 등록되어 있습니다.
            ContentLabel.text = CommonMethod.GetLocalText("IDS_Game_Exit_Message");
            LeftButtonLable.text = CommonMethod.GetLocalText("SysMsg_Yes");
            RightButtonLable.text = CommonMethod.GetLocalText("SysMsg_No");
            // Buttons are shown or hidden through each label's parent object, so each label must
            // sit directly under its button object.
            CenterButtonLabel.transform.parent.gameObject.SetActive(false);
            LeftButtonLable.transform.parent.gameObject.SetActive(true);
            RightButtonLable.transform.parent.gameObject.SetActive(true);
        }
        else if (currType.Equals(EXIT_POPUP_TYPE.RECONNECT))
        {
            //서버에서 접속해제 했을 경우
            TitleLabel.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
            ContentLabel.text = CommonMethod.GetLocalText("IDS_System_Msg_ServerConnect");
            LeftButtonLable.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");//현재 타이틀은 확인(접속 시도)로 등록되어 있습니다.
            RightButtonLable.text = CommonMethod.GetLocalText("IDS_System_Button_Cancel"); ;
            CenterButtonLabel.transform.parent.gameObject.SetActive(false);
            LeftButtonLable.transform.parent.gameObject.SetActive(true);
            RightButtonLable.transform.parent.gameObject.SetActive(true);
        }
        else if (currType.Equals(EXIT_POPUP_TYPE.RECONECT_FAIL))
        {
            //서버에서 접속해제 했을 경우
            SupportManager.instance.IsReconnectFail = true;
            TitleLabel.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
            ContentLabel.text = CommonMethod.GetLocalText("SysMsg_Notification");
            CenterButtonLabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");//현재 타이틀은 확인(접속 시도)로 등록되어 있습니다.
            CenterButtonLabel.transform.parent.gameObject.SetActive(true);
            LeftButtonLable.transform.parent.gameObject.SetActive(false);
            RightButtonLable.transform.parent.gameObject.SetActive(false);
            // The joystick and world-map backgrounds are hidden only if those singletons exist, so
            // this type also works outside the world map.
            if(UI_Joystick.instance != null)
            {
                UI_Joystick.instance.SetVisible_BG(false);
            }
            if(UI_WorldMap.instance != null)
            {
                UI_WorldMap.instance.SetVisible_BG(false);
            }
        }
        else if (currType.Equals(EXIT_POPUP_TYPE.CHECK_VERSION))
        {
            //앱스토어나 마켓에 버전이 낮을 경우 띄웁니다.
            TitleLabel.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
            ContentLabel.text = CommonMethod.GetLocalText("IDS_Login_Message_101");
            CenterButtonLabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
            CenterButtonLabel.transform.parent.gameObject.SetActive(true);
            LeftButtonLable.transform.parent.gameObject.SetActive(false);
            RightButtonLable.transform.parent.gameObject.SetActive(false);
		}
        else if (currType.Equals(EXIT_POPUP_TYPE.UNDER_CHECKING_EXIT))
        {
            //점검중일 경우 띄웁니다.
            TitleLabel.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
            // Three localized lines are joined with newlines into one body text.
            string desc = string.Format("{0}\n{1}\n{2}",
                CommonMethod.GetLocalText("IDS_Login_Message_103"),
                CommonMethod.GetLocalText("IDS_Login_Message_104"),
                CommonMethod.GetLocalText("IDS_Login_Message_102"));
            ContentLabel.text = desc;
            CenterButtonLabel.text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
            CenterButtonLabel.transform.parent.gameObject.SetActive(true);
            LeftButtonLable.transform.parent.gameObject.SetActive(false);
            RightButtonLable.transform.parent.gameObject.SetActive(false);
        }
        else
        {

        }

        // With ReTray true, the popup is only relabelled, and this call does not register
        // CloseEvnet with SupportManager again.
        if (ReTray == false)
        {
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.EXIT, new EventDelegate(this.CloseEvnet));
        }
        // IsExit is raised for every type, including NONE and calls with ReTray set.
        SupportManager.instance.IsExit = true;
    }

    //팝업이 닫힐 때 실행됩니다.
    private void CloseEvnet()
    {
        // Only EXIT and RECONNECT have their own close handling; every other type, including
        // CHECK_VERSION and NONE, takes the failed-reconnect path toward login and tutorial exit.
        if(currType.Equals(EXIT_POPUP_TYPE.EXIT))
        {
            ExitRightButton();
        }
        else if(currType.Equals(EXIT_POPUP_TYPE.RECONNECT))
        {
            ReConnectRightButton();
        }
        else
        {
            ReConnetFailButton();
        }
        SupportManager.instance.IsExit = false;
        SupportManager.instance.CloseExitPopup();
        Destroy(transform.gameObject);
    }

    //좌버튼 이벤트
    public void LeftButtonClick()
    {
        // Other types need no left action, since Init hides their left button.
        if (currType.Equals(EXIT_POPUP_TYPE.EXIT))
        {
            ExitLeftButton();
        }
        else if (currType.Equals(EXIT_POPUP_TYPE.RECONNECT))
        {
            ReConnectLeftButton();
        }
    }

    //우버튼 리스너
    public void RightButtonClick()
    {
        // The right button only asks SupportManager to close the UI; any type-specific cleanup is
        // left to the close callback registered in Init.
        SupportManager.instance.CloseUI();
    }
    
    //중앙 버튼 리스너
    public void CenterButtonClick()
    {
        // The UI is closed first, then the type decides between quitting the application and
        // returning to login.
        SupportManager.instance.CloseUI();
        if (currType.Equals(EXIT_POPUP_TYPE.CHECK_VERSION))
        {
            //앱 종료
            Application.Quit();
        }
        else if (currType.Equals(EXIT_POPUP_TYPE.UNDER_CHECKING_EXIT))
        {
            Application.Quit();
        }
        else if(currType.Equals(EXIT_POPUP_TYPE.RECONECT_FAIL))
        {
            SupportManager.instance.GoToLogin();
        }
    }


    //접속종료 했을 경우
    private void ExitLeftButton()
    {
        LogMgr.Log(LogEnum.Default, "Quit");
        // Quitting goes through the QuickSDK exit call instead of Application.Quit.
        quicksdk.QuickSDK.getInstance().exit();
    }

    /// <summary>
    /// Declining the quit needs nothing beyond the shared cleanup CloseEvnet does afterwards.
    /// </summary>
    private void ExitRightButton()
    {

    }

    //월드 맵에 들어와 있는 경우 왼쪽 버튼을 누르면 재접속을 시도한다.
    private void ReConnectLeftButton()
    {
        // A reconnect is tried only when the world-map packet manager exists, but the popup is
        // cleared and destroyed either way.
        if(WorldMap_PacketManager.instance!=null)
        {
            //서버연결 끊김
            //소켓 초기화후 기본 연결 인증 과정을 실행한다.
            WorldMap_PacketManager.instance.DefaultReconnect();
        }

        SupportManager.instance.IsExit = false;
        SupportManager.instance.CloseExitPopup();
        Destroy(transform.gameObject);
    }

    //World 맵에 들어와서 재접속이 불가능 할 때 딸피에서 사용합니다.
    private void ReConnectRightButton()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.GoToLogin();
        }
        TutorialManager.instance.TutorialCriticalExit();
    }

    //재접속 시도 후 다시 서버 연결이 끊어진 경우
    private void ReConnetFailButton()
    {
        // Returning to login depends on the world-map packet manager, while the tutorial critical
        // exit runs regardless.
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.GoToLogin();
        }
        TutorialManager.instance.TutorialCriticalExit();
    }
}
