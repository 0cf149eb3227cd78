/*
 * A fixed-delay loading screen. The static LoadLevel stores the target, clears the quest ID unless
 * auto-pilot is on, and loads "Loading_2" synchronously. This component's Start then waits 1.3
 * seconds and loads the stored scene synchronously, with no progress display. It stops the chat UI
 * on enable and passes the next scene name to chat on destroy.
 */
#define ENABLE_LOGS2

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using RENNOTIA;

public class UI_Loading_2 : MonoBehaviour
{
    /// <summary>
    /// Static so the value set by LoadLevel is still there when Start runs in the "Loading_2"
    /// scene.
    /// </summary>
    public static string nextSceneName;
    private const float waitTime = 1.3f;

    private void Awake()
    {
    }

    private void Start()
    {
        StartCoroutine("_LoadingScene", nextSceneName);
    }

    private void OnEnable()
    {
        UI_Chatting.instance.StopChat_UI();

        CommonMethod.CreateEventClosePopupAreaName();
    }

    private void OnDestroy()
    {
        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.SetChattingState(nextSceneName);
        }
    }

    /// <summary>
    /// 로딩 시키는 코루틴
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    private IEnumerator _LoadingScene(string sceneName)
    {
        // WaitForSeconds uses scaled time, so the pause follows Time.timeScale.
        yield return new WaitForSeconds(waitTime);

        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// 다음 씬 정보를 저장하고 로딩 씬으로 이동.
    /// </summary>
    public static void LoadLevel(string sceneName)
    {
        nextSceneName = sceneName;

        if (NetworkData.UserInfo.instance.IsAutoPilot() == false)
        {
            NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
        }

        SceneManager.LoadScene("Loading_2");
    }
}
