/*
 * Switches the lobby screen between three UI groups: the common lobby UI, the main category menu
 * and the single dungeon UI. Start shows the common group in private and guild lobbies.
 * FadeIN_MainCategory and FadeOUT_MainCategory then move between the groups, hiding the joystick
 * and chat while the menu is open and bringing them back on return.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_SingleMap : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach whichever instance awoke last.
    /// </summary>
    public static UI_SingleMap instance;
     
    // 1. 배열 role.
    public const int COMMON_UI = 0;
    public const int UI_MAINCATEGORY = 1;
    public const int UI_SINGLEDUNGEON = 2;

    /// <summary>
    /// Indexed by the constants above. Slots 0 to 2 are read directly, so the array must hold at
    /// least three groups.
    /// </summary>
    public GameObject[] arr_UIGroup;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Other scene types leave every group as it was set in the scene.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                
                arr_UIGroup[0].SetActive(true);     
                arr_UIGroup[1].SetActive(false);     
                arr_UIGroup[2].SetActive(false);    
                break;
        }
    }

    public void FadeIN_MainCategory()
    {
        // Every group is switched off before slot 1 is shown, so only the menu remains visible
        // whatever was open before.
        LogMgr.Log(LogEnum.Default, "FadeIN_MainCategory");

        // 조이스틱 숨기고 채팅창 닫기.
        if(null != Lobby.instance)
		    Lobby.instance.Visible_Joystick(false);

        if(UI_Chatting.instance)
        {
            UI_Chatting.instance.StopChat_UI();
        }

        //------ 기존 UI Group 전부 Deactive ------//
        for (int i = 0; i < arr_UIGroup.Length; i++)
            arr_UIGroup[i].SetActive(false);
        //----------------------------------------//

        arr_UIGroup[1].SetActive(true);
    }

    /// <summary>
    /// With _openDungeon true only the dungeon group is shown, and the joystick and chat stay as
    /// FadeIN_MainCategory left them.
    /// </summary>
    public void FadeOUT_MainCategory(bool _openDungeon = false)
    {
        if (_openDungeon)
        {

            //------ 기존 UI Group 전부 Deactive ------//
            for (int i = 0; i < arr_UIGroup.Length; i++)
                arr_UIGroup[i].SetActive(false);
            //----------------------------------------//

            arr_UIGroup[2].SetActive(true);
            
                    
        }
        else
        {
            arr_UIGroup[0].SetActive(true);
            arr_UIGroup[1].SetActive(false);
            arr_UIGroup[2].SetActive(false);
            if (null != Lobby.instance) Lobby.instance.Visible_Joystick(true); // 조이스틱 다시 표시.

            // 서폿터 사용시 window가 겹치지 않도록 채팅창을 열지 않음
            if (!SupportManager.instance.IsSupport())
            {
                if (UI_Chatting.instance)
                {
                    UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
                }
            }
        }

    }
}
