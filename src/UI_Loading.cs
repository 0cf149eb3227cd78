/*
 * Runs the "Loading" scene. The static LoadLevel stores the target scene and type, then opens the
 * loading scene, from asset bundles when they are enabled. In that scene this component loads the
 * stored scene asynchronously and drives the progress bar. Meanwhile it shows a carousel of
 * loading tips: Awake picks a random index, Start builds one grid entry per tip between start and
 * end prefabs, and Update changes tips on a horizontal swipe or every 5 seconds.
 */
#define ENABLE_LOGS2

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using RENNOTIA;

public class UI_Loading : MonoBehaviour
{
    private enum DIRECTION
    {
        NONE = 0,   //! 자동
        LEFT,       //! 좌로 넘김.
        RIGHT       //! 우로 넘김.
    }

    public UISlider loadingBar;
    public UILabel loadingPer;
    /// <summary>
    /// Static so the value set by LoadLevel survives the switch into the loading scene, where Start
    /// reads it.
    /// </summary>
    public static string nextSceneName = null;
    public static string currentSceneName;
    public static E_SceneType nextSceneType;

    public UITexture loadingImg;
    public List<Texture> lstLoadingImg = new List<Texture>();
    public UILabel MainText;
    public UILabel SubText;
    public UIGrid grid;

    /// <summary>
    /// Indexes both the loading table and lstInfoImg, kept within 0..MaxLoadingDataCnt-1.
    /// </summary>
    private int CurrentDataNum;//현재 보여줄 테이블 데이터 번호 저장.
    private int MaxLoadingDataCnt;//최대숫자
    private TableDataBaseLoadingInfo currLoadingTBData;//현재 표시 데이터.
    private Vector2 DownPosition = new Vector2();
    private Vector2 UpPosition = new Vector2();
    /// <summary>
    /// Index 0 is set on press and index 1 on release; both must be true before a swipe is
    /// evaluated.
    /// </summary>
    private bool[] MouseChecker = new bool[2];//다운, 업의 bool값.
    private List<GameObject> lstInfoImg;
    /// <summary>
    /// Seconds accumulated since the last tip change.
    /// </summary>
    private float AutoTime;

    private void Awake()
    {
        DataSetting();
    }

    private void Start()
    {
        //! Loading 그림.
        UISetting();

        StartCoroutine("_LoadingScene", nextSceneName);
        TextureBgAnchorSetting();
    }

    private void Update()
    {
        TouchState();
        AutoChange();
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

    private void DataSetting()                                    //로딩정보에 들어갈 데이터 세팅.
    {
        //////////////////////////////////////////////////////////////////////////
        MaxLoadingDataCnt = SupportManager.instance.GetLoadingDataCnt(); //! 최대치 획득.
        // The integer overload excludes the max; with 4 rows the start index is 0..3.
        CurrentDataNum = Random.Range(0, MaxLoadingDataCnt);//테이블데이터 보여줄 index. 획득. 
        currLoadingTBData = SupportManager.instance.GetLoadingData()[CurrentDataNum];//현재 데이타 획득.

        //////////////////////////////////////////////////////////////////////////
    }

    private void AutoChange()
    {
        AutoTime += Time.deltaTime;

        // After 5 seconds of accumulated frame time the carousel advances right; swipes reset the
        // timer through AutoTimeReset.
        if (AutoTime >= 5)
        {
            AutoTime = 0;
            UIChange(DIRECTION.RIGHT);
        }
    }

    private void AutoTimeReset()
    {
        AutoTime = 0;
    }

    private void UISetting()                                      //UI세팅
    {
        // Start and end prefabs bracket the per-tip entries, so grid.Reposition lays them out in
        // that order.
        GameObject grid_start = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/LoadingInfoStart", true, false) as GameObject;
        GameObject grid_info = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/LoadingInfo", true, false) as GameObject;
        GameObject grid_end = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/LoadingInfoEnd", true, false) as GameObject;

        lstInfoImg = new List<GameObject>();                               //임시용 테이블.

        NGUITools.AddChild(grid.gameObject, grid_start);

        for (int i = 0; i < MaxLoadingDataCnt; i++)
        {
            GameObject CreateInfoImg = NGUITools.AddChild(grid.gameObject, grid_info);
            Transform FindTrans = CreateInfoImg.transform.Find("img_LoadingInfo");

            if (FindTrans == null)
            {
                LogMgr.LogError(LogEnum.Default, "img_LoadingInfo is null");
                return;
            }

            // Each image object is renamed to its index and hidden, so lstInfoImg[i] pairs with
            // table row i until selected.
            FindTrans.transform.name = i.ToString();

            FindTrans.gameObject.SetActive(false);

            lstInfoImg.Add(FindTrans.gameObject);//리스일 안에 gameObject 적용
        }

        NGUITools.AddChild(grid.gameObject, grid_end);

        grid.Reposition();

        lstInfoImg[CurrentDataNum].gameObject.SetActive(true);          //현재 데이터 보이게 처리함.

        //! Setting
        MainText.text = CommonMethod.GetLocalText(currLoadingTBData.localize_id);
        SubText.text = CommonMethod.GetLocalText(currLoadingTBData.sub_localize_Id);
    }

    private void TouchState()                                     //터치 이벤트(UI 스와이프)
    {
        if (Input.GetMouseButtonDown(0))
        {
            DownPosition = Input.mousePosition;
            MouseChecker[0] = true;
        }

        else if (Input.GetMouseButtonUp(0))
        {
            UpPosition = Input.mousePosition;
            MouseChecker[1] = true;
        }

        // Example: a press at x=100 and a release at x=180 give a distance of 80, which is over 50
        // and moving right, so LEFT is chosen and the flags clear. A release at x=130 gives 30:
        // nothing happens and both flags stay set until the next press and release overwrite the
        // positions.
        if (MouseChecker[0] && MouseChecker[1])
        {
            float distance = Vector2.Distance(DownPosition, UpPosition);

            if (distance > 50.0f)
            {
                if (UpPosition.x > DownPosition.x)
                {
                    UIChange(DIRECTION.LEFT);
                }

                else
                {
                    UIChange(DIRECTION.RIGHT);
                }

                AutoTimeReset();
                MouseChecker[0] = MouseChecker[1] = false;
            }
        }
    }

    /// <summary>
    /// Wraps around with 4 tips: RIGHT from 3 gives 4, which becomes 0, and LEFT from 0 gives -1,
    /// which becomes 3. NONE keeps the index but still refreshes the texts.
    /// </summary>
    private void UIChange(DIRECTION _direction)                   //UI 전환
    {
        //현재 이미지 비활성화
        lstInfoImg[CurrentDataNum].gameObject.SetActive(false);

        //방향에 따라 현재 넘버수정.
        if (_direction.Equals(DIRECTION.LEFT))
        {
            CurrentDataNum--;
        }

        else if (_direction.Equals(DIRECTION.RIGHT))
        {
            CurrentDataNum++;
        }
        //만약 넘버수가 음수값 혹은 최대치를 넘기면.
        if (CurrentDataNum < 0)
        {
            CurrentDataNum = MaxLoadingDataCnt - 1;
        }
        else if (CurrentDataNum >= MaxLoadingDataCnt)
        {
            CurrentDataNum = 0;
        }

        //바뀐 데이터 획득.
        currLoadingTBData = SupportManager.instance.GetLoadingData()[CurrentDataNum];

        //바뀐 UI(CurrentDataNum 기준으로) 활성화
        lstInfoImg[CurrentDataNum].gameObject.SetActive(true);

        //! Setting
        MainText.text = CommonMethod.GetLocalText(currLoadingTBData.localize_id);
        SubText.text = CommonMethod.GetLocalText(currLoadingTBData.sub_localize_Id);
    }

    /// <summary>
    /// 로딩 시키는 코루틴
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    private IEnumerator _LoadingScene(string sceneName)
	{
        // 유니티 2017, LoadSceneAsync 까지 실행되면 개체 정리(GC)가 한번 발생된다. 명시적으로 호출
        // https://forum.unity.com/threads/gc-collect-runs-on-loadsceneasync-2017-big-bug.498434/
        System.GC.Collect();

        AsyncOperation oper = SceneManager.LoadSceneAsync(sceneName);
        while (!oper.isDone)
        {
            // AsyncOperation.progress stalls at 0.9 until activation; dividing by 0.9 and clamping
            // maps it onto 0..1, so 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(oper.progress / 0.9f);
            loadingBar.value = progress;
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// 다음 씬 정보를 저장하고 로딩 씬으로 이동.
    /// </summary>
    public static void LoadLevel(string sceneName, E_SceneType _type = E_SceneType.NONE)
    {
        nextSceneName = sceneName;
        nextSceneType = _type;

        // Unless auto-pilot is on, the current quest ID is cleared to -1 before leaving the scene.
        if (NetworkData.UserInfo.instance.IsAutoPilot() == false)
        {
            NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
        }

        //에셋번들을 사용하면 에셋번들에서 로딩 씬을 불러온다.
        if (GameSetting.GetInstance().UseAssetBundle())
        {
            AssetBundleManager.instance.LoadScene("Loading");
        }
        else
        {
            SceneManager.LoadScene("Loading");
        }
    }

    private void TextureBgAnchorSetting()
    {
        float width = Screen.width;
        float height = Screen.height;

        // Height over width. At 1920x1080 the value is 0.5625, over 0.56, so the image keeps the
        // aspect based on width; a wider 2340x1080 screen gives about 0.46 and uses Free.
        float resolution = height / width;

        //! 16:10 resolution = 0.625
        //! 16:9 resolution = 0.5625
        if (resolution > 0.56f)
        {
            loadingImg.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        }
        else
        {
            loadingImg.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        }
    }
}
