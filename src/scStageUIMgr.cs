/*
 * Runs the stage-select screen: Awake builds dic_ThemeInfo, a lookup keyed by stage type, then
 * difficulty, then theme index, whose lists hold ThemeStageInfo entries at position stageIndex -
 * 1. It fills that lookup from the player's saved stages and works out per-theme flags from it.
 * Choosing a theme or a difficulty hides the field with timed tween coroutines and waits
 * ChangeThemeHideTotalTime. It then refills the icons, routes, star gauge and reward marker from
 * the lookup and plays the tweens in reverse to show them again. Theme rewards go out as a packet,
 * and the reply callback updates SingleDungeonData.ThemeReward and the marker.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared state across members is dic_ThemeInfo, curDifficulty (zero-based), the two-slot
/// SelectedIndex, bInit and bZoom; the order of calls in Awake matters because later setup steps
/// index arrays filled by earlier ones.
/// </summary>
public class scStageUIMgr : MonoBehaviour {
    //-------------------------- Public Component ---------------------
    public UI_StageInfo stageInfo;                 // StageInfo UI
    public TweenPosition StageFieldTweenPosition;
    public TweenScale StageFieldTweenScale;
    public TweenAlpha StageFieldTweenAlpha;
    public TweenScale StageFieldScale;
    public TweenAlpha StageFieldAlpha;
    public TweenPosition StageStarfFramePosition;

    public TweenPosition StageNamePosition;
    public TweenAlpha StageNameAlpha;
    public TweenPosition StageInfoPosition;
    public TweenAlpha StageInfoAlpha;
    public TweenPosition StageClearCountPosition;
    public TweenAlpha StageClearCountAlpha;

    /// <summary>
    /// Three icon slots; SetStageField logs an error when a theme list holds more entries than this
    /// array, and slot i is also paired with StageTitle entry i in the hide and show coroutines.
    /// </summary>
    public StageIcon[] StageIcons = new StageIcon[3];
    public BonusStage[] BonusStages = new BonusStage[4];
    /// <summary>
    /// Two route segments join the three icons; UpdateRoute reads stage entries 0 to 2 to set them.
    /// </summary>
    public TweenPosition[] RoutePosition = new TweenPosition[2];
    public TweenAlpha[] RouteAlpha = new TweenAlpha[2];
    public GameObject Route1, Route2;
    public UILabel StageName;
    public UISprite StageNameBG;
    public UISprite characterFace;
    public UISprite themeRewardComplete;
    public UITexture stageField;
    public UITexture stageFieldCharacter;
    public Color[] themeNameColors = new Color[2];
    public Texture[] stageFieldTexture = new Texture[2];
    public BoxCollider StageBlckBGCollider;
    private bool bInit;
    /// <summary>
    /// Rest position of the stage field; HideBG slides it from x 167 to -833 and ShowBG starts it
    /// at 1167 and slides it back to 167, so both moves run right to left.
    /// </summary>
    private Vector3 TweenDefaultPos = new Vector3(167, -30, 0);
    public Transform EpisodeClearParent;
    public GameObject GiftEff;

    //--------------------------- Base Property -----------------------
    public int MainThemeCount;               // 메인 시나리오 타입 개수
    public int subThemeCount;                // 서브 시나리오 타입 개수
    /// <summary>
    /// Each hide or show step waits its ...Time and then tweens for its ...DurationTime; the
    /// total-time methods take the largest delay-plus-duration pair.
    /// </summary>
    public float BackGroundHideTime = 0.1f;
    public float BackGroundHideDurationTime = 0.2f;
    public float StageIconHideTime = 0.05f;
    public float StageIconHideDurationTime = 0.1f;
    public float BonusIconHideTime;
    public float BonusIconHideDurationTime = 0.1f;
    public float BackGroundShowTime;
    public float BackGroundShowDurationTime = 0.2f;
    public float StageIconShowTime = 0.1f;
    public float StageIconShowDurationTime = 0.1f;
    public float BonusIconShowTime = 0.05f;
    public float BonusIconShowDurationTime = 0.1f;

    //--------------------------- Call Component -----------------------
    public UI_TopMenu topMenu;
    private UI_StageReady stageReady;
    private StageScroll[] scrolls;

    //-------------------------- artficial Property --------------------
    private int[] SelectedIndex = new int[2];
    /// <summary>
    /// Set by OnClickThemeReward so the packet callback and the reward popup's OK handler refresh
    /// the marker for the same id.
    /// </summary>
    private int reward_theme_stage_id;

    /// <summary>
    /// Keys are stage type, then difficulty (1-based, as in the table), then theme index. For stage
    /// types each list is indexed by stageIndex - 1, and UpdateThemeInfo writes theme flags onto
    /// element 0 of the lists under the *_THEME types.
    /// </summary>
    public Dictionary<E_StageEventType, Dictionary<int, Dictionary<int, List<ThemeStageInfo>>>> dic_ThemeInfo = new Dictionary<E_StageEventType, Dictionary<int, Dictionary<int, List<ThemeStageInfo>>>>();

    public bool changeTheme = false;
    /// <summary>
    /// Chooses which SelectedIndex slot and which theme type the reward, star and scroll code
    /// reads.
    /// </summary>
    public E_ScenarioType curScenarioType;

    void Awake()
    {
        if (GiftEff != null)
            GiftEff.SetActive(false);

        // The lookup must exist before UpdateThemeStageInfo writes saved progress into it and
        // UpdateAllTheme derives theme flags from those entries.
        CreateThemeStageInfo();
        UpdateThemeStageInfo();
        UpdateAllTheme();

        // Fills the title tween arrays and DifficultyButtonCom, which DifficultyTabSetting
        // (through DifficultyButtonSettin) and the hide and show coroutines read, so it runs
        // before them.
        StageTitleAniSetting();
        // The played stage's table difficulty, or 1 when it has no row, becomes curDifficulty; for
        // example a difficulty of 3 is stored as the zero-based value 2.
        int difficulty = GetFinalDifficult();
        SetStageDifficult(difficulty);
        // Must precede DifficultyEffSetting and DifficultyAni, which index DifficultyEff and
        // DifficultyButtonLabel filled here.
        DifficultyTabSetting();
        DifficultyEffSetting();
        // The field refill inside DifficultyAni runs only after a WaitForSeconds, so by then the
        // rest of Awake has assigned scrolls and stageReady, which SetStageScroll and SelectStage
        // use.
        DifficultyAni();

        // True only when curDifficulty is 2, the index whose label DifficultyTabSetting sets from
        // the very-hard text; a table difficulty of 3 gives 3 - 1 == 2 and enables the selector.
        if (GetStageDifficult() - 1 == 2)
        {
            ActivateDifficultySelectBtn();
        }
        else
        {
            DeactivateDifficultySelectBtn();
        }

        List<VInfo> temp1 = SingleDungeonData.instance.ThemeReward;

        changeTheme = false;
        GameObject UIParent = GameObject.Find("UI Root");

        // These lookups by fixed path replace whatever tweens were assigned in the inspector for
        // the clear-count box.
        StageClearCountPosition = UI_Utility<TweenPosition>.GetUIComponent(UIParent.transform, "Panel_Stage/Stage_new/Panel/btn_EpisodeClearRewardBox");
        StageClearCountAlpha = UI_Utility<TweenAlpha>.GetUIComponent(UIParent.transform, "Panel_Stage/Stage_new/Panel/btn_EpisodeClearRewardBox");

        // The ready panel is found and hidden here, and it is shown again only through SelectStage
        // calling Activate on it.
        stageReady = UIParent.GetComponentInChildren<UI_StageReady>();
        stageReady.gameObject.SetActive(false);

        // Scroll slot 0 is used for story stages and slot 1 for the other stage types by
        // NextStageReady and SetStageScroll, so the hierarchy order of the StageScroll components
        // decides which is which.
        scrolls = UIParent.GetComponentsInChildren<StageScroll>();
        for (int i = 0; i < scrolls.Length; i++)
        {
            scrolls[i].Activate();
        }

        UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick += GotoLobby;

        // UpdateThemeReward is handed over as the callback, so the reward UI can refresh the
        // marker with an id of its choosing.
        UI_ThemeReward.instance.Init(UpdateThemeReward);

        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOBBY_BGM, true);
    }

    private void StageTitleAniSetting()
    {
        // Missing tween components are only logged and leave null slots, which is why the hide and
        // show coroutines null-check the title tweens before playing them.
        for (int i = 0; i < 3; i++)
        {
            StageTitleAlpha[i] = StageTitle[i].GetComponent<TweenAlpha>();
            if (StageTitleAlpha[i] == null)
                LogMgr.Log(LogEnum.Default, "scStageUIMgr - StageTitleAniSetting - StageTitle TweenAlpha Component is null {0}", i);

            StageTitlePosition[i] = StageTitle[i].GetComponent<TweenPosition>();
            if (StageTitlePosition[i] == null)
                LogMgr.Log(LogEnum.Default, "scStageUIMgr - StageTitleAniSetting - StageTitle TweenPosition Component is null {0}", i);
        }

        // The difficulty button is taken from the main label's parent; DifficultyButtonSettin
        // swaps its normal sprite on every difficulty change.
        DifficultyButtonCom = DifficultyMainLabel.transform.parent.GetComponent<UIButton>();
        if (DifficultyButtonCom == null)
            LogMgr.Log(LogEnum.Default, "scStageUIMgr - StageTitleAniSetting - DifficultyButtonCom UIButton Component is null");
    }

    void Start()
    {
        if (topMenu != null)
        {
            topMenu.SetPageName("IDS_Dungeon_Tab_Growth1");
        }

        if (TutorialManager.instance != null)
        {
            TutorialManager.instance.ContentDungeonTutorialStart(200);
        }

        SupportManager.instance.EscapeDataInit();
    }

    /// <summary>
    /// Acts only when a next stage id is pending. It returns without changes if the stage's table
    /// row is not in the lookup or its type differs from _curType; otherwise it scrolls to the
    /// stage, fills the icons and clicks the matching one.
    /// </summary>
    public void NextStageReady(E_StageEventType _curType)
    {
        if(SingleDungeonData.instance.nextStageId > 0)
        {
            if (scrolls == null)
                return;
            int NextStageID = SingleDungeonData.instance.nextStageId;

            StageEventInfo stageinfo = TableManager.instance.stageEventBaseData.GetStageEventData(NextStageID);

            if (dic_ThemeInfo.ContainsKey(stageinfo.stageType) == false)
                return;

            if (dic_ThemeInfo[stageinfo.stageType].ContainsKey(stageinfo.stage_difficult) == false)
                return;

            if (dic_ThemeInfo[stageinfo.stageType][stageinfo.stage_difficult].ContainsKey(stageinfo.themeIndex) == false)
                return;

            if (stageinfo.stageType != _curType)
                return;

            int _index = 0; // StoryStage ScrollIndex

            if (stageinfo.stageType == E_StageEventType.STORY)
                _index = 0;
            else
                _index = 1;       //counter Stage ScrollIndex

            // The scroll arguments come from plain arithmetic on the id; for an id of 10203, the
            // main scenario passes 102 twice, and other scenarios pass 203 and 102.
            if (curScenarioType == E_ScenarioType.MAIN_SCENARIO)
                scrolls[_index].ScrollItemClicked(NextStageID / 100, NextStageID / 100);
            else
                scrolls[_index].ScrollItemClicked(NextStageID % 1000, NextStageID / 100);


            // Icons are filled for the next stage's own difficulty from the table, the same one
            // used to choose the stage below.
            List<ThemeStageInfo> InfosinTheme = GetThemeStageList(_curType, 
                stageinfo.themeIndex, stageinfo.stage_difficult);

            // Only the first min(3, Count) icons are filled; any further icon slot keeps whatever
            // it showed before.
            for (int i = 0; i < StageIcons.Length; i++)
            {
                if (i < InfosinTheme.Count)
                {
                    StageIcons[i].SetStageIcon(InfosinTheme[i]);
                }
            }

            ThemeStageInfo nextinfo = new ThemeStageInfo();

            // These checks repeat the ones above that already returned on a miss, so this branch
            // is taken whenever the method gets this far.
            if (dic_ThemeInfo.ContainsKey(stageinfo.stageType) == true)
            {
                if (dic_ThemeInfo[stageinfo.stageType].ContainsKey(stageinfo.stage_difficult) == true)
                {
                    if (dic_ThemeInfo[stageinfo.stageType][stageinfo.stage_difficult].ContainsKey(stageinfo.themeIndex) == true)
                    {
                        // Position stageIndex - 1 holds the stage; for stageIndex 2 this reads
                        // list entry 1 and clicks StageIcons[1].
                        nextinfo = dic_ThemeInfo[stageinfo.stageType][stageinfo.stage_difficult][stageinfo.themeIndex][stageinfo.stageIndex -1];
                        StageIcons[nextinfo.stageIndex - 1].OnClickStageSelect();
                        // The pending flag is cleared only on this path; every early return leaves
                        // it set.
                        SingleDungeonData.instance.isSettingNextStage = false;
                    }
                }
            }
        }
    }

    public void GotoLobby(GameObject btn)
    {
        CommonMethod.GotoLobby();
    }

    public void SetSelectedIndex(E_ScenarioType type, int index)
    {
        if (type == E_ScenarioType.MAIN_SCENARIO)
            this.SelectedIndex[0] = index;
        else
            this.SelectedIndex[1] = index;
    }
    private int GetSelectedIndex(E_ScenarioType type)
    {
        return type == E_ScenarioType.MAIN_SCENARIO ? this.SelectedIndex[0] : this.SelectedIndex[1];
    }

    /// <summary>
    /// The first call fills the field at once without animation; later calls hide it and refill it
    /// after the hide time through CallShowField.
    /// </summary>
    public void SelectTheme(int index, E_ScenarioType type)
    {
        SetSelectedIndex(type, index);

        if (bInit)
        {
            // When the field is zoomed out, it is zoomed back in first, and bZoom is flipped so
            // the next FieldEffectOnOff call starts from the zoomed-in state.
            if (bZoom)
            {
                ZoomInField();
                bZoom = !bZoom;
            }

            HideField();
            StartCoroutine(CallShowField(type));
        }
        else
        {
            SetStageField(type);
            bInit = true;
        }
    }

    public void SelectStage(int stageID, int clearGrade)
    {
        // curDifficulty is passed as the zero-based enum, while the lookup and the table use
        // GetStageDifficult's 1-based value.
        stageReady.Activate(stageID, clearGrade, curDifficulty);
    }

    /// <summary>
    /// True after FieldEffectOnOff has run ZoomOutField, false after it has run ZoomInField;
    /// SelectTheme resets it to false when it zooms back in.
    /// </summary>
    private bool bZoom;
    public void FieldEffectOnOff()
    {
        if (bZoom)
        {
            StartCoroutine("EventHideStageInfo");
            
        }
        else
        {
            StartCoroutine("EventShowStageInfo");
        }
        bZoom = !bZoom;
    }

    private void ShowField()
    {
        StartCoroutine("ShowBG");
        StartCoroutine("ShowStageIcon");
    }

    /// <summary>
    /// The three coroutines run side by side, each after its own delay, and the longest
    /// delay-plus-duration among them is what ChangeThemeHideTotalTime reports.
    /// </summary>
    private void HideField()
    {
        StartCoroutine("HideBG");
        StartCoroutine("HideStageIcon");
        StartCoroutine("HideBonusIcon");
    }

    //====================================== Coroutine Function =========================
    private IEnumerator HideStageIcon()
    {
        yield return new WaitForSeconds(this.StageIconHideTime);

        for (int i = 0; i < StageIcons.Length; i++)
        {
            if (StageIcons[i].GetComponent<TweenPosition>() != null)
            {
                StageIcons[i].GetComponent<TweenPosition>().duration = this.StageIconHideDurationTime;
                StageIcons[i].GetComponent<TweenPosition>().PlayForward();
            }

            for (int j = 0; j < StageIcons[i].GetComponentsInChildren<TweenAlpha>().Length; j++)
            {
                StageIcons[i].GetComponentsInChildren<TweenAlpha>()[j].duration = this.StageIconHideDurationTime;
                StageIcons[i].GetComponentsInChildren<TweenAlpha>()[j].PlayForward();
            }

            // The title arrays have three slots and are indexed with the icon index, so the loop
            // stays in range only while StageIcons has at most three entries.
            if (StageTitlePosition[i] != null)
            {
                StageTitlePosition[i].duration = this.StageIconHideDurationTime;
                StageTitlePosition[i].PlayForward();
            }
            if (StageTitleAlpha[i] != null)
            {
                StageTitleAlpha[i].duration = this.StageIconHideDurationTime;
                StageTitleAlpha[i].PlayForward();
            }
        }

        for (int i = 0; i < RoutePosition.Length; i++)
        {
            RoutePosition[i].duration = this.StageIconHideDurationTime;
            RoutePosition[i].PlayForward();
        }

        for (int i = 0; i < RouteAlpha.Length; i++)
        {
            RouteAlpha[i].duration = this.StageIconHideDurationTime;
            RouteAlpha[i].PlayForward();
        }

    }

    /// <summary>
    /// After BonusIconHideTime it fades the stage name, stage info and clear-count elements, not
    /// the BonusStages icons.
    /// </summary>
    private IEnumerator HideBonusIcon()
    {
        yield return new WaitForSeconds(this.BonusIconHideTime);

        StageNameAlpha.duration = this.BonusIconHideDurationTime;
        StageNameAlpha.PlayForward();

        StageInfoAlpha.duration = this.BonusIconHideDurationTime;
        StageInfoAlpha.PlayForward();

        StageClearCountAlpha.duration = this.BonusIconHideDurationTime;
        StageClearCountAlpha.PlayForward();
    }

    private IEnumerator HideBG()
    {
        yield return new WaitForSeconds(this.BackGroundHideTime);

        // Snapping to the rest position first makes the slide always start from x 167, even if an
        // earlier tween stopped part way.
        StageFieldTweenPosition.transform.localPosition = TweenDefaultPos;
        TweenPosition.Begin(StageFieldTweenPosition.gameObject, this.BackGroundHideDurationTime,
            new Vector3(TweenDefaultPos.x - 1000, TweenDefaultPos.y, TweenDefaultPos.z));
    }

    /// <summary>
    /// Reverses every tween that HideStageIcon played forward and also brings back the name, info
    /// and clear-count fades that HideBonusIcon played.
    /// </summary>
    private IEnumerator ShowStageIcon()
    {
        yield return new WaitForSeconds(this.StageIconShowTime);

        for (int i = 0; i < StageIcons.Length; i++)
        {
            if (StageIcons[i].GetComponent<TweenPosition>() != null)
            {
                StageIcons[i].GetComponent<TweenPosition>().duration = this.StageIconShowDurationTime;
                StageIcons[i].GetComponent<TweenPosition>().PlayReverse();
            }

            for (int j = 0; j < StageIcons[i].GetComponentsInChildren<TweenAlpha>().Length; j++)
            {
                StageIcons[i].GetComponentsInChildren<TweenAlpha>()[j].duration = this.StageIconShowDurationTime;
                StageIcons[i].GetComponentsInChildren<TweenAlpha>()[j].PlayReverse();
            }
            if (StageTitlePosition[i] != null)
            {
                StageTitlePosition[i].duration = this.StageIconShowDurationTime;
                StageTitlePosition[i].PlayReverse();
            }
            if (StageTitleAlpha[i] != null)
            {
                StageTitleAlpha[i].duration = this.StageIconShowDurationTime;
                StageTitleAlpha[i].PlayReverse();
            }
        }

        for (int i = 0; i < RoutePosition.Length; i++)
        {
            RoutePosition[i].duration = this.StageIconShowDurationTime;
            RoutePosition[i].PlayReverse();
        }

        for (int i = 0; i < RouteAlpha.Length; i++)
        {
            RouteAlpha[i].duration = this.StageIconShowDurationTime;
            RouteAlpha[i].PlayReverse();
        }

        StageNameAlpha.duration = this.StageIconShowDurationTime;
        StageNameAlpha.PlayReverse();

        StageInfoAlpha.duration = this.StageIconShowDurationTime;
        StageInfoAlpha.PlayReverse();

        StageClearCountAlpha.duration = this.BonusIconHideDurationTime;
        StageClearCountAlpha.PlayReverse();
    }

    /// <summary>
    /// Reverses the position and alpha tweens on every BonusStages entry after BonusIconShowTime,
    /// the same way ShowStageIcon does for stage icons.
    /// </summary>
    private IEnumerator ShowBonusIcon()
    {
        yield return new WaitForSeconds(this.BonusIconShowTime);

        for (int i = 0; i < BonusStages.Length; i++)
        {
            if (BonusStages[i].GetComponent<TweenPosition>() != null)
            {
                BonusStages[i].GetComponent<TweenPosition>().duration = this.BonusIconShowDurationTime;
                BonusStages[i].GetComponent<TweenPosition>().PlayReverse();
            }

            for (int j = 0; j < BonusStages[i].GetComponentsInChildren<TweenAlpha>().Length; j++)
            {
                BonusStages[i].GetComponentsInChildren<TweenAlpha>()[j].duration = this.BonusIconShowDurationTime;
                BonusStages[i].GetComponentsInChildren<TweenAlpha>()[j].PlayReverse();
            }
        }
    }

    private IEnumerator ShowBG()
    {
        yield return new WaitForSeconds(this.BackGroundShowTime);

        // The field re-enters from 1000 units right of rest, so with HideBG it appears to pass
        // through from right to left.
        StageFieldTweenPosition.transform.localPosition = new Vector3(TweenDefaultPos.x + 1000, TweenDefaultPos.y, TweenDefaultPos.z);
        TweenPosition.Begin(StageFieldTweenPosition.gameObject, this.BackGroundShowDurationTime,
            new Vector3(TweenDefaultPos.x, TweenDefaultPos.y, TweenDefaultPos.z));
    }

    private IEnumerator CallShowField(E_ScenarioType type)
    {
        // Waiting for the longest hide step means SetStageField swaps the content while nothing is
        // visible.
        yield return new WaitForSeconds(ChangeThemeHideTotalTime());

        SetStageField(type);
        ShowField();
    }

    private void SetStageField(E_ScenarioType type)
    {   
        // For the main scenario the theme type is THEME and maps to STORY; otherwise the leader
        // character picks it, for example ARCHER_THEME, which maps to the ARCHER stage lists.
        int index = this.SelectedIndex[type == E_ScenarioType.MAIN_SCENARIO ? 0 : 1];
        E_StageEventType themeType = (E_StageEventType)(type == E_ScenarioType.MAIN_SCENARIO ? E_StageEventType.STORY : GetCharacterThemeType());

        int tempDifficult = GetStageDifficult();

        // The returned list is the stored one, or an empty list after an error log and editor
        // break when the keys are missing.
        List<ThemeStageInfo> infos = GetThemeStageList(GetThemeTypeToStageType(themeType) , index, tempDifficult);

        if (StageIcons.Length < infos.Count)
            LogMgr.LogError(LogEnum.Default, "StageIcons.Length < infos.Count");

        // Icons beyond infos.Count keep their previous content because only the first Count slots
        // are written.
        for (int i = 0; i < infos.Count; i++)
        {
            StageIcons[i].SetStageIcon(infos[i]);
        }

        UpdateRoute(themeType, index, false);
        UpdateEpisodeCleraPercentage(infos, type);

        // Needs at least one stage entry; the reward marker is checked against the first stage's
        // id minus one, for example stage id 301 checks reward id 300.
        UpdateThemeReward(infos[0].stageID- 1);
        this.StageName.text = infos[0].stageName;
    }

    /// <summary>
    /// Points the scroll for the given type at the selected theme, first pulling the selection back
    /// when the played stage is on difficulty 3 and the selection lies past the played stage's
    /// theme.
    /// </summary>
    private void SetStageScroll(E_ScenarioType type)
    {
        E_StageEventType themeType = (E_StageEventType)(type == E_ScenarioType.MAIN_SCENARIO ? E_StageEventType.STORY : GetCharacterThemeType());
        int index = this.SelectedIndex[type == E_ScenarioType.MAIN_SCENARIO ? 0 : 1];
        int playStage = SingleDungeonData.instance.PlayStage;

        StageEventInfo playStageInfo = TableManager.instance.stageEventBaseData.GetStageEventData(playStage);

        if(playStageInfo != null)
        {
            // For example, a played stage in theme 4 with theme 6 selected resets both the local
            // index and the stored selection to 4.
            if (playStageInfo.stage_difficult - 1 == 2 && index > playStageInfo.themeIndex)
            {
                index = playStageInfo.themeIndex;
                SetSelectedIndex(type, playStageInfo.themeIndex);
            }
        }

        int Index = 0;

        if (themeType == E_StageEventType.STORY)
            Index = 0;
        else
            Index = 1;              // Counter Story Index

        // The theme list comes from curScenarioType, while the scroll slot comes from the type
        // argument.
        scrolls[Index].UpdateStageScroll(GetThemeList(curScenarioType, GetStageDifficult()), index);
    }

    private void ZoomInField()
    {
        // The black background collider is enabled only while the field is in its zoomed-out
        // state.
        StageBlckBGCollider.enabled = false;
        StageFieldScale.PlayReverse();
        StageFieldAlpha.PlayReverse();
    }
    private void ZoomOutField()
    {
        StageBlckBGCollider.enabled = true;
        StageFieldScale.PlayForward();
        StageFieldAlpha.PlayForward();
    }

    /// <summary>
    /// Zooming out happens at once, and the wait afterwards only delays the coroutine's end.
    /// </summary>
    private IEnumerator EventShowStageInfo()
    {
        ZoomOutField();
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Zooming in happens only after 0.1 seconds.
    /// </summary>
    private IEnumerator EventHideStageInfo()
    {

        yield return new WaitForSeconds(0.1f);
        ZoomInField();

    }

#region TimeFunction
    /// <summary>
    /// With the field initialisers the sums are 0.1 + 0.2 = 0.3 for the background, 0.05 + 0.1 =
    /// 0.15 for icons and 0 + 0.1 = 0.1 for the labels, so the result is 0.3 seconds.
    /// </summary>
    public float ChangeThemeHideTotalTime()
    {
        float total = this.BackGroundHideTime + this.BackGroundHideDurationTime;

        total = total < this.StageIconHideTime + this.StageIconHideDurationTime ?
            this.StageIconHideTime + this.StageIconHideDurationTime : total;

        total = total < this.BonusIconHideTime + this.BonusIconHideDurationTime ?
            this.BonusIconHideTime + this.BonusIconHideDurationTime : total;

        return total;
    }

    /// <summary>
    /// With the field initialisers the sums are 0 + 0.2, 0.1 + 0.1 and 0.05 + 0.1, so the result is
    /// 0.2 seconds.
    /// </summary>
    public float ChangeThemeShowTotalTime()
    {
        float total = this.BackGroundShowTime + this.BackGroundShowDurationTime;

        total = total < this.StageIconShowTime + this.StageIconShowDurationTime ?
            this.StageIconShowTime + this.StageIconShowDurationTime : total;

        total = total < this.BonusIconShowTime + this.BonusIconShowDurationTime ?
            this.BonusIconShowTime + this.BonusIconShowDurationTime : total;

        return total;
    }
#endregion
    /**
     * @des 에피소드 클리어율 정보 Update
     * @param infoList 각 Theme에 맞는 StageInfo List
     */
    public void UpdateEpisodeCleraPercentage(List<ThemeStageInfo> infoList, E_ScenarioType type)
    {
        UILabel clearStarCount = UI_Utility<UILabel>
            .GetUIComponent(EpisodeClearParent, "spt_Star/lbl_StarCount");

        UISprite clearPercentageGage = UI_Utility<UISprite>
            .GetUIComponent(EpisodeClearParent, "spt_GageBG/spt_Gage_Move");

        // Every stage can earn up to three stars; for grades 3, 2 and 0 the label reads 5/9 and
        // the gauge fill is 1 - 5/9, about 0.444, so the fill shrinks as stars grow. An empty list
        // gives 0f / 0f, which is NaN.
        int starcount = 0;
        for (int i = 0; i < infoList.Count; i ++)
        {
            starcount += infoList[i].clearGrade;
        }

        int maxstarcount = 3 * infoList.Count;

        float clearPercentage = (float)starcount / (float) maxstarcount;

        clearStarCount.text = string.Format("{0}/{1}", starcount, maxstarcount);
        clearPercentageGage.fillAmount = 1 - clearPercentage;
    }

    /**
     * @des Route Update
     */
    public void UpdateRoute(E_StageEventType type, int themeIndex, bool direction = false)
    {
        int _difficult = GetStageDifficult();
        List<ThemeStageInfo> infos = GetThemeStageList(GetThemeTypeToStageType(type), themeIndex, _difficult);
        
        int tempClearcount = 0;
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].iconState == ThemeStageInfo.E_StageIconState.CLEAR)
                tempClearcount++;
        }
 
        bool[] isClear = { infos[0].iconState == ThemeStageInfo.E_StageIconState.CLEAR , 
            infos[1].iconState == ThemeStageInfo.E_StageIconState.CLEAR };
        
        UI_StageSelectRoute[] routes = new UI_StageSelectRoute[2];

        routes[0] = Route1.GetComponent<UI_StageSelectRoute>();
        routes[1] = Route2.GetComponent<UI_StageSelectRoute>();

        if (direction == true)
        {
            for (int i = 0; i < routes.Length; i++)
            {
                routes[i].SetRoute((infos[i + 1].iconState == ThemeStageInfo.E_StageIconState.CLEAR), infos[i].isClear, infos[i + 1].isLock);
            }
        }
        else
        {

            // Route i joins stage i to stage i + 1 and gets whether stage i + 1 is CLEAR, stage
            // i's isClear and stage i + 1's isLock; with states CLEAR, CLEAR and a locked third
            // stage, route 0 gets true and route 1 gets false plus the third stage's lock.
            for (int i = 0; i < routes.Length; i++)
            {
                routes[i].SetRoute((infos[i + 1].iconState == ThemeStageInfo.E_StageIconState.CLEAR), infos[i].isClear, infos[i + 1].isLock);
            }
        } 
    }

    // like Theme
    #region Theme Stage Info

    private void CreateThemeStageInfo()
    {
        ThemeStageInfo info = new ThemeStageInfo();

        int MaxCount = TableManager.instance.stageEventBaseData.stageEventMaxCount;
        for (int i = 1; i <= MaxCount; i++)
        {
            // After Initialize(i), the entry's stageType, stageDifficult and themeIndex decide
            // which list it is appended to, and missing levels are created on demand.
            info.Initialize(i);

            if (dic_ThemeInfo.ContainsKey(info.stageType) == false)
            {
                dic_ThemeInfo.Add(info.stageType, new Dictionary<int, Dictionary<int, List<ThemeStageInfo>>>());
            }
            if (dic_ThemeInfo[info.stageType].ContainsKey(info.stageDifficult) == false)
            {
                dic_ThemeInfo[info.stageType].Add(info.stageDifficult, new Dictionary<int, List<ThemeStageInfo>>());
            }
            if (dic_ThemeInfo[info.stageType][info.stageDifficult].ContainsKey(info.themeIndex) == false)
            {
                dic_ThemeInfo[info.stageType][info.stageDifficult].Add(info.themeIndex, new List<ThemeStageInfo>());
            }
            dic_ThemeInfo[info.stageType][info.stageDifficult][info.themeIndex].Add(info);
        }
    }
     
    //-- update all theme stage 
    private void UpdateThemeStageInfo()
    {
        int playStage = SingleDungeonData.instance.PlayStage;

        ThemeStageInfo info;
        StageEventInfo stageInfo;
        StageEventInfo clearsaveStageInfo;
        StageInfo clearStageData = SingleDungeonData.instance.clearStageInfo;
        int tempPlayStage = 0;

        // A record for the played stage is added to the saved list when none exists, which
        // UpdateThemeInfo later relies on when it looks for the played stage among saved records.
        StageInfo Find = SingleDungeonData.instance.Stage.Find(x => x.ID == playStage);
        if(Find == null)
        {
            Find = new StageInfo();
            Find.ID = playStage;
            SingleDungeonData.instance.Stage.Add(Find);
        }

        for (int i = 0; i < SingleDungeonData.instance.Stage.Count; i++)
        {
            stageInfo = TableManager.instance.stageEventBaseData.GetStageEventData(SingleDungeonData.instance.Stage[i].ID);

            // Stages with no table row, or whose type, difficulty or theme was never built in
            // CreateThemeStageInfo, are skipped rather than indexed.
            if (stageInfo == null)
                continue;

            if (dic_ThemeInfo.ContainsKey(stageInfo.stageType) == false)
                continue;

            if (dic_ThemeInfo[stageInfo.stageType].ContainsKey(stageInfo.stage_difficult) == false)
                continue;

            if (dic_ThemeInfo[stageInfo.stageType][stageInfo.stage_difficult].ContainsKey(stageInfo.themeIndex) == false)
                continue;

            // Most entries get PlayStage; the saved stage whose table id matches the last cleared
            // stage gets the cleared id instead, so with PlayStage 12 and a clear record for 11,
            // entry 11 gets 11 and the rest get 12.
            tempPlayStage = playStage;
            if (clearStageData != null)
            {
                clearsaveStageInfo = TableManager.instance.stageEventBaseData.GetStageEventData(clearStageData.ID);
                if (stageInfo.stageID == clearsaveStageInfo.stageID)
                    tempPlayStage = clearStageData.ID;
            }

            info = dic_ThemeInfo[stageInfo.stageType][stageInfo.stage_difficult][stageInfo.themeIndex][stageInfo.stageIndex - 1];
            info.UpdateStageInfo(SingleDungeonData.instance.Stage[i], tempPlayStage);
            dic_ThemeInfo[stageInfo.stageType][stageInfo.stage_difficult][stageInfo.themeIndex][stageInfo.stageIndex - 1] = info;
        }
    }

    /// <summary>
    /// Each character theme type is refreshed with the sub scenario, but GetPlayStage returns the
    /// same PlayStage for every scenario type.
    /// </summary>
    private void UpdateAllTheme()
    {
        UpdateThemeInfo(E_StageEventType.THEME, E_ScenarioType.MAIN_SCENARIO);
        UpdateThemeInfo(E_StageEventType.WARRIOR_THEME, E_ScenarioType.SUB_SCENARIO);
        UpdateThemeInfo(E_StageEventType.MACHO_THEME, E_ScenarioType.SUB_SCENARIO);
        UpdateThemeInfo(E_StageEventType.ARCHER_THEME, E_ScenarioType.SUB_SCENARIO);
        UpdateThemeInfo(E_StageEventType.SORCERER_THEME, E_ScenarioType.SUB_SCENARIO);
    }

    /// <summary>
    /// Computes flags for every theme of one theme type at every difficulty. It reads the matching
    /// stage-type list and stores the flags on element 0 of the theme's own list.
    /// </summary>
    private void UpdateThemeInfo(E_StageEventType type, E_ScenarioType scenarioType)
    {
        bool isClear = true;
        bool isLock = true;
        bool isCurrentTheme = false;
        ThemeStageInfo info;
        List<ThemeStageInfo> current;
        Dictionary<int, Dictionary<int, List<ThemeStageInfo>>> temp = GetThemeList(type);
        StageInfo clearStage = SingleDungeonData.instance.clearStageInfo;

        int playStage = GetPlayStage(scenarioType);

        foreach (KeyValuePair<int, Dictionary<int, List<ThemeStageInfo>>> outsider in temp)
        {
            foreach (KeyValuePair<int, List<ThemeStageInfo>> insider in outsider.Value)
            {
                isClear = true;
                isLock = true;
                isCurrentTheme = false;

                // The stage list is found through the theme type mapped to its stage type, the
                // theme index held by the theme entry and the difficulty key.
                current = GetThemeStageList(GetThemeTypeToStageType(type), insider.Value[0].themeIndex, outsider.Key);

                for (int j = 0; j < current.Count; j++)
                {
                    // isClear and isLock are ANDed over every stage, so stages with isClear true,
                    // true, false give false; an empty list leaves both true.
                    isClear = isClear && current[j].isClear;
                    isLock = isLock && current[j].isLock;

                    // With no clear record, the theme is current when it holds the played stage;
                    // with one, it is current when it holds the cleared stage or a played stage
                    // that has a saved record.
                    if(clearStage == null)
                    {
                        if (current[j].stageID == playStage)
                            isCurrentTheme = true;
                    }
                    else if(clearStage != null)
                    {
                        if (current[j].stageID == clearStage.ID)
                        {
                            isCurrentTheme = true;
                        }
                        else if (current[j].stageID == playStage)
                        {
                            for (int k = 0; k < SingleDungeonData.instance.Stage.Count; k++)
                            {
                                if (playStage == SingleDungeonData.instance.Stage[k].ID)
                                    isCurrentTheme = isCurrentTheme || true;  
                            }
                        }
                    }
                }

                // Theme-level flags live on element 0 of the theme type's list, as GetThemeInfo
                // also reads.
                info = dic_ThemeInfo[type][outsider.Key][insider.Key][0];
                info.UpdateThemeInfo(isClear, isLock, isCurrentTheme);
                dic_ThemeInfo[type][outsider.Key][insider.Key][0] = info;
            }
        }
    }
    
    /// <summary>
    /// Refreshes one stage entry from a new save record and returns silently when the stage's type,
    /// difficulty or theme is not in the lookup.
    /// </summary>
    public void UpdateStageInfo(StageInfo clearStage, E_ScenarioType scenarioType)
    {
        StageEventInfo stageInfo = TableManager.instance.stageEventBaseData.GetStageEventData(clearStage.ID);

        if (dic_ThemeInfo.ContainsKey(stageInfo.stageType) == false)
            return;

        if (dic_ThemeInfo[stageInfo.stageType].ContainsKey(stageInfo.stage_difficult) == false)
            return;

        if (dic_ThemeInfo[stageInfo.stageType][stageInfo.stage_difficult].ContainsKey(stageInfo.themeIndex) == false)
            return;

        ThemeStageInfo info = dic_ThemeInfo[stageInfo.stageType][stageInfo.stage_difficult][stageInfo.themeIndex][stageInfo.stageIndex - 1];
        info.UpdateStageInfo(clearStage, GetPlayStage(scenarioType));
        dic_ThemeInfo[stageInfo.stageType][stageInfo.stage_difficult][stageInfo.themeIndex][stageInfo.stageIndex - 1] = info;
    }

    /// <summary>
    /// Returns the updated entry, or a fresh default ThemeStageInfo when the stage's keys are not
    /// in the lookup.
    /// </summary>
    public ThemeStageInfo AddNewStage(int addStageID)
    {
        StageEventInfo addstage = TableManager.instance.stageEventBaseData.GetStageEventData(addStageID);

        ThemeStageInfo info = new ThemeStageInfo();

        if (dic_ThemeInfo.ContainsKey(addstage.stageType) == true)
        {
            if (dic_ThemeInfo[addstage.stageType].ContainsKey(addstage.stage_difficult) == true)
            {
                if (dic_ThemeInfo[addstage.stageType][addstage.stage_difficult].ContainsKey(addstage.themeIndex) == true)
                {
                    info = dic_ThemeInfo[addstage.stageType][addstage.stage_difficult][addstage.themeIndex][addstage.stageIndex - 1];
                    info.AddNewStage();
                    dic_ThemeInfo[addstage.stageType][addstage.stage_difficult][addstage.themeIndex][addstage.stageIndex - 1] = info;
                }
            }
        }

        return info;
    }

    //-- can empty Stage
    public int GetPlayStage(E_ScenarioType scenarioType)
    {
        // scenarioType is not read; every caller gets the same PlayStage.
        return SingleDungeonData.instance.PlayStage;
    }
    #endregion

    #region Theme Difficulty

    /// <summary>
    /// Converts the 1-based table difficulty to the zero-based enum, so 2 becomes enum value 1;
    /// GetStageDifficult undoes it.
    /// </summary>
    public void SetStageDifficult(int _difficult)
    {
        curDifficulty = (Difficulty)(_difficult - 1);
    }

    public void SetStageDifficult(Difficulty _difficult)
    {
        curDifficulty = _difficult;
    }

    public int GetFinalDifficult()
    {
        StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventData(SingleDungeonData.instance.PlayStage);
        
        if(info != null)
            return info.stage_difficult;
        else
            return 1;           // empty Stage
    }

    public int GetStageDifficult()
    {
        return (int)curDifficulty + 1;
    }

    #endregion

    #region ThemeReward
    /// <summary>
    /// Requests the reward only when the selected theme's stars are full; with three stages that
    /// means all nine stars, and eight returns without sending anything.
    /// </summary>
    public void OnClickThemeReward()
    {
        int index = GetSelectedIndex(this.curScenarioType);
        int _difficult = GetStageDifficult();
        int curStar = GetThemeStarCount(curScenarioType, index, _difficult);
        int MaxStar = GetThemeMaxStarCount(curScenarioType, index, _difficult);

        if (MaxStar > curStar)
            return;

        // The stars are counted on the stage-type lists, while the stage id is taken from entry 0
        // of the theme-type list at the selected index, which must be a key of that dictionary.
        Dictionary<int, List<ThemeStageInfo>> tempStageInfo = GetThemeList(curScenarioType, _difficult);

        int _stageID = tempStageInfo[index][0].stageID;

       SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.THEMEREWARD));

        reward_theme_stage_id = _stageID;

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Theme_reward_Grow(MMO.WorldMap_CM_Protocol.CM_GAME_THEME_REWARD_GROW, _stageID));

        // The reply is matched by the protocol name, and PacketResultThemeReward handles it.
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_GROW.ToString(), PacketResultThemeReward, null);
    }

    public void PacketResultThemeReward(object result_)
    {
        // Replies of any other type are ignored.
        MMO.Receive_Game_Theme_reward_Grow _gameThemeRewardGrow = result_ as MMO.Receive_Game_Theme_reward_Grow;

        if (_gameThemeRewardGrow == null) return;

        List<CommonClass.ItemInfo> resultItemInfo = new List<CommonClass.ItemInfo>();
        // Both item lists go into the inventory and are collected in resultItemInfo for the popup
        // below.
        GameItem.instance.AddInventoryItemData(_gameThemeRewardGrow.listEquip, ref resultItemInfo);
        GameItem.instance.AddInventoryItemData(_gameThemeRewardGrow.listCost, ref resultItemInfo);

        // The reward keyed by the server's theme id is marked with value 1, and a new entry is
        // added when none exists.
        VInfo info = SingleDungeonData.instance.ThemeReward.Find(reward => _gameThemeRewardGrow.sInfo.nThemeID == reward.ID);
        if (info != null)
        {
            info.Value = 1;
        }
        else
        {
            SingleDungeonData.instance.ThemeReward.Add(new VInfo((int)_gameThemeRewardGrow.sInfo.nThemeID, 1));
        }

        UpdateThemeReward(reward_theme_stage_id);

        // The popup's OK handler refreshes the marker again for the same stored id.
        CommonMethod.CreateEventOpenDirectGetItem(resultItemInfo, new UICommonEvent.OnClickConfirm(OnClickRewardOK));
    }

    public void OnClickRewardOK()
    {
        UpdateThemeReward(this.reward_theme_stage_id);
    }

    /// <summary>
    /// The argument is matched against reward ids; the complete mark shows when that reward has
    /// value 1 or more. The gift effect shows only when the reward is not taken and the selected
    /// theme's stars are full.
    /// </summary>
    public void UpdateThemeReward(int themeIndex)
    {
        bool isReward = false;
        for (int i = 0; i < SingleDungeonData.instance.ThemeReward.Count; i++)
        {
            if (SingleDungeonData.instance.ThemeReward[i].ID == themeIndex
                && SingleDungeonData.instance.ThemeReward[i].Value >= 1)
            {
                isReward = true;
                break;
            }
        }

        themeRewardComplete.gameObject.SetActive(isReward);

        int _difficult = GetStageDifficult();

        int index = GetSelectedIndex(this.curScenarioType);
        int curStar = GetThemeStarCount(curScenarioType, index, _difficult);
        int MaxStar = GetThemeMaxStarCount(curScenarioType, index, _difficult);

        if (isReward == true && GiftEff != null)
            GiftEff.SetActive(false);
        else if (GiftEff != null)
            GiftEff.SetActive(MaxStar.Equals(curStar) ? true : false);
    }

    /// <summary>
    /// Records a zero-value reward entry for the selected theme's first theme-type id unless one
    /// with that id already exists, so repeated calls add no duplicates.
    /// </summary>
    public void AddThemeReward()
    {
        int index = GetSelectedIndex(this.curScenarioType);
        int _difficult = GetStageDifficult();
        Dictionary<int, List<ThemeStageInfo>> tempStageInfo = GetThemeList(curScenarioType, _difficult);

        int _stageID = tempStageInfo[index][0].stageID;

        bool isFind = false;

        for (int i = 0; i < SingleDungeonData.instance.ThemeReward.Count; i++)
        {
            if (SingleDungeonData.instance.ThemeReward[i].ID == _stageID)
            {
                isFind = true;
            }
        }

        if (isFind == false)
        {
            SingleDungeonData.instance.ThemeReward.Add(new VInfo(_stageID, 0));
        }
    }
    #endregion

    #region Theme Star Count
    /// <summary>
    /// Stars are summed over the scenario's stage-type list; GetThemeMaxStarCount allows three per
    /// stage, so a three-stage theme has a maximum of 9.
    /// </summary>
    private int GetThemeStarCount(E_ScenarioType type, int index, int _difficult)
    {
        E_StageEventType themeType = GetCurrentThemeType(type);
        List<ThemeStageInfo> temp = GetThemeStageList(themeType, index, _difficult);
        int starcount = 0;
       
        for(int i = 0; i < temp.Count; i ++)
        {
            starcount += temp[i].clearGrade;
        }

        return starcount;
    }

    private int GetThemeMaxStarCount(E_ScenarioType type, int index, int _difficult)
    {

        E_StageEventType themeType = GetCurrentThemeType(type);
        List<ThemeStageInfo> temp = GetThemeStageList(themeType, index, _difficult);

        return temp.Count * 3;
    }
    #endregion

    #region Theme Stage Get Info
    /// <summary>
    /// Returns the stored entry at position stageIndex - 1, or a fresh default ThemeStageInfo when
    /// the keys are missing.
    /// </summary>
    public ThemeStageInfo GetStageInfo(int _stageID)
    {
        StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventData(_stageID);
        ThemeStageInfo temp = new ThemeStageInfo();

        if (dic_ThemeInfo.ContainsKey(info.stageType) == true)
        {
            if (dic_ThemeInfo[info.stageType].ContainsKey(info.stage_difficult) == true)
            {
                if (dic_ThemeInfo[info.stageType][info.stage_difficult].ContainsKey(info.themeIndex) == true)
                {
                    temp = dic_ThemeInfo[info.stageType][info.stage_difficult][info.themeIndex][info.stageIndex - 1];
                }
            }
        }

        return temp;
    }

    public ThemeStageInfo GetThemeInfo(int _themeID)
    {
        StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventData(_themeID);
        ThemeStageInfo temp = new ThemeStageInfo();

        if (dic_ThemeInfo.ContainsKey(info.stageType) == true)
        {
            if (dic_ThemeInfo[info.stageType].ContainsKey(info.stage_difficult) == true)
            {
                if (dic_ThemeInfo[info.stageType][info.stage_difficult].ContainsKey(info.themeIndex) == true)
                {

                    // Unlike GetStageInfo this reads position stageIndex, not stageIndex - 1: a
                    // theme row has stageIndex 0 and is the only entry of its theme-type list.
                    temp = dic_ThemeInfo[info.stageType][info.stage_difficult][info.themeIndex][info.stageIndex];
                }
            }
        }

        return temp;
    }


    /// <summary>
    /// The main scenario reads STORY stage lists; other scenarios read the leader character's stage
    /// type.
    /// </summary>
    public E_StageEventType GetCurrentThemeType(E_ScenarioType scenarioType)
    {
        if (scenarioType == E_ScenarioType.MAIN_SCENARIO)
            return E_StageEventType.STORY;
        else
            return GetCharacterStageType();
    }

    /// <summary>
    /// Maps the scenario to THEME or to the leader's theme type, then returns the per-difficulty
    /// dictionary for it.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<ThemeStageInfo>>> GetThemeList(E_ScenarioType scenarioType)
    {
        E_StageEventType type;

        if (scenarioType == E_ScenarioType.MAIN_SCENARIO)
            type = E_StageEventType.THEME;
        else
            type = GetCharacterThemeType();

        return GetThemeList(type);
    }

    public Dictionary<int, List<ThemeStageInfo>> GetThemeList(E_ScenarioType scenarioType, int _difficult)
    {

        E_StageEventType type;

        if (scenarioType == E_ScenarioType.MAIN_SCENARIO)
            type = E_StageEventType.THEME;
        else
            type = GetCharacterThemeType();

        return GetThemeList(type, _difficult);
    }

    /// <summary>
    /// Returns the stored dictionary itself, not a copy, so changes through it reach dic_ThemeInfo;
    /// on a miss it logs, pauses the editor with Debug.Break and returns an empty dictionary.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<ThemeStageInfo>>> GetThemeList(E_StageEventType eventType)
    {
        Dictionary<int, Dictionary<int, List<ThemeStageInfo>>> temp = new Dictionary<int, Dictionary<int, List<ThemeStageInfo>>>();
        if (dic_ThemeInfo.ContainsKey(eventType) == true)
        {

            temp = dic_ThemeInfo[eventType];
        }
        if (temp.Count == 0)
        {
            LogMgr.LogError(LogEnum.Default, "[scStageUIMgr : GetThemeStageList] Not Found Theme List=> {0}", eventType.ToString());
            Debug.Break();
        }
        return temp;
    }
    /// <summary>
    /// Returns the stored theme-to-list dictionary for one difficulty, or an empty one after
    /// logging and Debug.Break when either key is missing.
    /// </summary>
    public Dictionary<int, List<ThemeStageInfo>> GetThemeList(E_StageEventType eventType, int _difficult)
    {
        Dictionary<int, List<ThemeStageInfo>> temp = new Dictionary<int, List<ThemeStageInfo>>();
        if (dic_ThemeInfo.ContainsKey(eventType) == true)
        {
            if(dic_ThemeInfo[eventType].ContainsKey(_difficult) == true)
            {
                temp = dic_ThemeInfo[eventType][_difficult];
            }
        }
        if (temp.Count == 0)
        {
            LogMgr.LogError(LogEnum.Default, "[scStageUIMgr : GetThemeStageList] Not Found Theme List=> {0}", eventType.ToString());
            Debug.Break();
        }
        return temp;
    }
    //-- call From ScrollSet Script
    public List<ThemeStageInfo> GetThemeStageList(int tempThemeIndex, int _difficult)
    {
        List<ThemeStageInfo> temp = new List<ThemeStageInfo>();

        // Every stage type other than BONUS and the five theme types is searched, and a later
        // match in enumeration order replaces an earlier one.
        foreach (KeyValuePair<E_StageEventType, Dictionary<int, Dictionary<int, List<ThemeStageInfo>>>> pair in dic_ThemeInfo)
        {
            if(pair.Key == E_StageEventType.BONUS)
                continue;

            if(pair.Key != E_StageEventType.THEME &&
                pair.Key != E_StageEventType.WARRIOR_THEME && pair.Key != E_StageEventType.MACHO_THEME &&
                pair.Key != E_StageEventType.ARCHER_THEME && pair.Key != E_StageEventType.SORCERER_THEME)
            {
                if (pair.Value.ContainsKey(_difficult) == true)
                {
                    if (pair.Value[_difficult].ContainsKey(tempThemeIndex) == true)
                        temp = pair.Value[_difficult][tempThemeIndex];
                }
            }
        }

        if (temp.Count == 0)
        {
            LogMgr.LogError(LogEnum.Default, "[scStageUIMgr : GetThemeStageList] Not Found Theme Stage Index => {0}", tempThemeIndex);
            Debug.Break();
        }

        return temp;
    }

    /// <summary>
    /// Returns the stored list for one stage type, difficulty and theme, or a new empty list after
    /// an error log and Debug.Break.
    /// </summary>
    public List<ThemeStageInfo> GetThemeStageList(E_StageEventType type, int tempThemeIndex, int _difficult)
    {
        List<ThemeStageInfo> temp = new List<ThemeStageInfo>();

        if (dic_ThemeInfo.ContainsKey(type) == true)
        {
            if (dic_ThemeInfo[type].ContainsKey(_difficult) == true)
            {

                if (dic_ThemeInfo[type][_difficult].ContainsKey(tempThemeIndex) == true)
                    temp = dic_ThemeInfo[type][_difficult][tempThemeIndex];
            }
        }

        if (temp.Count == 0)
        {
            LogMgr.LogError(LogEnum.Default, "[scStageUIMgr : GetThemeStageList] Not Found Theme Stage Index => {0}{1}", type.ToString(), tempThemeIndex);
            Debug.Break();
        }

        return temp;
    }

    public List<ThemeStageInfo> GetThemeBonusStageList(int tempThemeIndex, int _difficult)
    {
        List<ThemeStageInfo> temp = new List<ThemeStageInfo>();

        // The BONUS key is indexed directly, so a lookup without any bonus stages throws
        // KeyNotFoundException instead of returning an empty list.
        if (dic_ThemeInfo[E_StageEventType.BONUS].ContainsKey(_difficult) == true)
        {
            if (dic_ThemeInfo[E_StageEventType.BONUS][_difficult].ContainsKey(tempThemeIndex) == true)
            {
                temp = dic_ThemeInfo[E_StageEventType.BONUS][_difficult][tempThemeIndex];
            }
        }

        if (temp.Count == 0)
        {
            LogMgr.LogError(LogEnum.Default, "[scStageUIMgr : GetThemeBonusStageList] Not Found Theme Bonus Stage Index => {0}", tempThemeIndex);
            Debug.Break();
        }

        return temp;
    }
    #endregion

    #region Character
    /// <summary>
    /// Leader character id leads to its base row, then to the localized text of name_eng, and four
    /// texts select character theme types; an unmatched text or a missing localize row gives THEME.
    /// </summary>
    public E_StageEventType GetCharacterThemeType()
    {
        E_StageEventType info = E_StageEventType.THEME;
        int CharacterID = NetworkData.UserInfo.instance.data.LeaderCharater;
        TableDataBaseCharacter CharacterData = TableManager.instance.tableBaseCharacter.GetData(CharacterID);
        TableDataLocalize physicsTableLocalize;
        physicsTableLocalize = TableManager.instance.tableLocalize.GetData(CharacterData.name_eng);
        if (physicsTableLocalize == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[scStageUIMgr :GetCharacterThemeType] localize table is null");
            return E_StageEventType.THEME;
        }

        string str = physicsTableLocalize.text;
        switch (str)
        {
            case "Warrior":
                info = E_StageEventType.WARRIOR_THEME;
                break;
            case "Macho":
                info = E_StageEventType.MACHO_THEME;
                break;
            case "Archer":
                info = E_StageEventType.ARCHER_THEME;
                break;
            case "Sorcerer":
                info = E_StageEventType.SORCERER_THEME;
                break;
            default:
                info = E_StageEventType.THEME;
                LogMgr.LogWarning(LogEnum.Default, "[scStageUIMgr :GetCharacterThemeType] Default Theme => THEME");
                break;
        }

        return info;
    }

    /// <summary>
    /// Same chain as GetCharacterThemeType but it yields stage types; an unmatched text gives STORY
    /// while a missing localize row gives THEME.
    /// </summary>
    public E_StageEventType GetCharacterStageType()
    {
        int CharacterID = NetworkData.UserInfo.instance.data.LeaderCharater;
        TableDataBaseCharacter CharacterData = TableManager.instance.tableBaseCharacter.GetData(CharacterID);
        TableDataLocalize physicsTableLocalize;
        physicsTableLocalize = TableManager.instance.tableLocalize.GetData(CharacterData.name_eng);
        if (physicsTableLocalize == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[scStageUIMgr :GetCharacterStageType] localize table is null");
            return E_StageEventType.THEME;
        }

        string str = physicsTableLocalize.text;

        E_StageEventType info = E_StageEventType.THEME;

        switch (str)
        {
            case "Warrior":
                info = E_StageEventType.WARRIOR;
                break;
            case "Macho":
                info = E_StageEventType.MACHO;
                break;
            case "Archer":
                info = E_StageEventType.ARCHER;
                break;
            case "Sorcerer":
                info = E_StageEventType.SORCERER;
                break;
            default:
                info = E_StageEventType.STORY;
                LogMgr.LogWarning(LogEnum.Default, "[scStageUIMgr :GetCharacterStageType] Default Character Stage => STORY");
                break;
        }

        return info;
    }
    #endregion

    #region Wrapper Function

    /// <summary>
    /// Maps each theme type to the stage type whose lists hold its stages, for example ARCHER_THEME
    /// to ARCHER; any other value, THEME included, gives STORY.
    /// </summary>
    public E_StageEventType GetThemeTypeToStageType(E_StageEventType type)
    {
        switch (type)
        {
            case E_StageEventType.THEME:
                return E_StageEventType.STORY;

            case E_StageEventType.WARRIOR_THEME:
                return E_StageEventType.WARRIOR;

            case E_StageEventType.MACHO_THEME:
                return E_StageEventType.MACHO;

            case E_StageEventType.ARCHER_THEME:
                return E_StageEventType.ARCHER;

            case E_StageEventType.SORCERER_THEME:
                return E_StageEventType.SORCERER;

            default:
                return E_StageEventType.STORY;
        }
    }
    #endregion

    #region Difficulty Button Effect
    public GameObject[] StageTitle = new GameObject[3];
    /// <summary>
    /// ChangeBG indexes this array with the zero-based curDifficulty.
    /// </summary>
    public Texture[] StageBGTex = new Texture[3];        // 0 타이틀 이미지 easy, 1 타이틀 이미지 normal, 2 타이틀 이미지 hard

    private GameObject[] DifficultyEff = new GameObject[3];
    private UILabel[] DifficultyButtonLabel = new UILabel[3];
    private TweenAlpha[] StageTitleAlpha = new TweenAlpha[3];
    private TweenPosition[] StageTitlePosition = new TweenPosition[3];

    public GameObject DifficultyOBJ;
    public UIButton DifficultySelectBtn;

    private GameObject DifficultySelectArrow;

    public UILabel DifficultyMainLabel;

    //Tween
    private TweenScale DifficultyTabTS;

    /// <summary>
    /// True while the difficulty tab is open; each OnClickDifficultyTab call flips it.
    /// </summary>
    public bool DifficultyCheck = false;

    public Difficulty curDifficulty;

    private UIButton DifficultyButtonCom;

    /// <summary>
    /// Opening plays the tab scale forward and refreshes the highlights; closing plays it in
    /// reverse without a refresh.
    /// </summary>
    public void OnClickDifficultyTab()
    {
        DifficultyTabAni(!DifficultyCheck);
        if (!DifficultyCheck) DifficultyEffSetting();
        DifficultyCheck = !DifficultyCheck;
    }

    public void ActivateDifficultySelectBtn()
    {
        if (DifficultySelectBtn != null)
        {
            DifficultySelectBtn.enabled = true;
        }

        if (DifficultySelectArrow != null)
        {
            DifficultySelectArrow.SetActive(true);
        }
    }

    public void DeactivateDifficultySelectBtn()
    {
        if (DifficultySelectBtn != null)
        {
            DifficultySelectBtn.enabled = false;            
        }

        if (DifficultySelectArrow != null)
        {   
            DifficultySelectArrow.SetActive(false);
        }
    }

    void DifficultyTabAni(bool value)
    {
        DifficultyTabTS.duration = 0.1f;
        if (value) DifficultyTabTS.PlayForward();
        else DifficultyTabTS.PlayReverse();
    }
    void DifficultyTabSetting()
    {
        // Each lookup below needs the named child path to exist, since its result is used without
        // a null check.
        DifficultySelectArrow = DifficultySelectBtn.transform.Find("arrow").gameObject;

        DifficultyEff[0] = DifficultyOBJ.transform.Find("btn_EasyDifficulty/Light").gameObject;
        DifficultyEff[1] = DifficultyOBJ.transform.Find("btn_HardDifficulty/Light").gameObject;
        DifficultyEff[2] = DifficultyOBJ.transform.Find("btn_VeryHardDifficulty/Light").gameObject;

        DifficultyButtonLabel[0] = DifficultyOBJ.transform.Find("btn_EasyDifficulty/txt_EasyDifficulty").GetComponent<UILabel>();
        DifficultyButtonLabel[1] = DifficultyOBJ.transform.Find("btn_HardDifficulty/txt_HardDifficulty").GetComponent<UILabel>();
        DifficultyButtonLabel[2] = DifficultyOBJ.transform.Find("btn_VeryHardDifficulty/txt_VeryHardDifficulty").GetComponent<UILabel>();

        DifficultyButtonLabel[0].text = CommonMethod.GetLocalText("IDS_NORmalNanedo");
        DifficultyButtonLabel[1].text = CommonMethod.GetLocalText("IDS_DifficultNanedo");
        DifficultyButtonLabel[2].text = CommonMethod.GetLocalText("IDS_DifficultNanedo_VeryHard");

        // The tab starts with a y scale of 0, so it stays collapsed until DifficultyTabAni plays
        // the scale tween forward.
        DifficultyTabTS = DifficultyOBJ.GetComponent<TweenScale>();
        DifficultyOBJ.transform.localScale = new Vector3(1, 0, 1);
        DifficultyButtonSettin();
    }
    /// <summary>
    /// Every difficulty button sets the difficulty, refreshes the highlights, replays the field
    /// change and then calls OnClickDifficultyTab, which closes the tab because it is open at that
    /// point.
    /// </summary>
    public void OnClickDifficultyEasy()
    {
        SetStageDifficult(Difficulty.EASY);
        DifficultyEffSetting();
        DifficultyAni();
        OnClickDifficultyTab();
    }
    public void OnClickDifficultyHard()
    {
        SetStageDifficult(Difficulty.HARD);
        DifficultyEffSetting();
        DifficultyAni();
        OnClickDifficultyTab();
    }
    public void OnClickDifficultyVeryHard()
    {
        SetStageDifficult(Difficulty.VERY_HARD);
        DifficultyEffSetting();
        DifficultyAni();
        OnClickDifficultyTab();
    }
    /// <summary>
    /// Only the selected difficulty's light is active and its label white; the other labels get RGB
    /// 177, 199, 209 over 255. Any value other than EASY or HARD is treated as the third button.
    /// </summary>
    void DifficultyEffSetting()
    {
        if (curDifficulty.Equals(Difficulty.EASY))
        {
            DifficultyEff[0].SetActive(true);
            DifficultyEff[1].SetActive(false);
            DifficultyEff[2].SetActive(false);
            
            DifficultyButtonLabel[0].color = new Color(1f, 1f, 1f);
            DifficultyButtonLabel[1].color = new Color(177 / 255f, 199 / 255f, 209 / 255f);
            DifficultyButtonLabel[2].color = new Color(177 / 255f, 199 / 255f, 209 / 255f);
        }
        else if (curDifficulty.Equals(Difficulty.HARD))
        {
            DifficultyEff[0].SetActive(false);
            DifficultyEff[1].SetActive(true);
            DifficultyEff[2].SetActive(false);
            

            DifficultyButtonLabel[0].color = new Color(177 / 255f, 199 / 255f, 209 / 255f);
            DifficultyButtonLabel[1].color = new Color(1f, 1f, 1f);
            DifficultyButtonLabel[2].color = new Color(177 / 255f, 199 / 255f, 209 / 255f);
        }
        else
        {
            DifficultyEff[0].SetActive(false);
            DifficultyEff[1].SetActive(false);
            DifficultyEff[2].SetActive(true);
           

            DifficultyButtonLabel[0].color = new Color(177 / 255f, 199 / 255f, 209 / 255f);
            DifficultyButtonLabel[1].color = new Color(177 / 255f, 199 / 255f, 209 / 255f);
            DifficultyButtonLabel[2].color = new Color(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Unlike SelectTheme, the field is not slid; it is faded over ChangeThemeHideTotalTime while
    /// the icon and label hides run. ChangeBG and ShowDiffiAni wait that same time, so the texture
    /// swap and the MAIN_SCENARIO refill happen together.
    /// </summary>
    void DifficultyAni()
    {
        DifficultyButtonSettin();

        StartCoroutine("HideStageIcon");
        StartCoroutine("HideBonusIcon");

        StageFieldTweenAlpha.duration = ChangeThemeHideTotalTime();
        StageFieldTweenAlpha.PlayForward();

        StartCoroutine(ChangeBG());
        StartCoroutine(ShowDiffiAni(E_ScenarioType.MAIN_SCENARIO));
    }

    void DifficultyButtonSettin()
    {
        // The main label copies the text of the selected difficulty's button label, which is why
        // DifficultyTabSetting fills those labels first.
        DifficultyMainLabel.text = DifficultyButtonLabel[(int)curDifficulty].text;

        if (curDifficulty.Equals(Difficulty.EASY))
        {
            DifficultyButtonCom.normalSprite = "headline_bg_04";
            DifficultyMainLabel.color = new Color(215 / 255f, 0.86885244f, 1f);
        }
        else if (curDifficulty.Equals(Difficulty.HARD))
        {
            DifficultyButtonCom.normalSprite = "headline_bg_05";
            DifficultyMainLabel.color = new Color(1f, 0.60655737f, 148 / 255f);
        }
        else
        {
            // The third difficulty uses the same sprite and colour as HARD.
            DifficultyButtonCom.normalSprite = "headline_bg_05";
            DifficultyMainLabel.color = new Color(1f, 0.60655737f, 148 / 255f);
        }
    }

    IEnumerator ChangeBG()
    {
        yield return new WaitForSeconds(ChangeThemeHideTotalTime());
        stageField.mainTexture = StageBGTex[(int)curDifficulty];
    }

    IEnumerator ShowDiffiAni(E_ScenarioType type)
    {
        yield return new WaitForSeconds(ChangeThemeHideTotalTime());
        // The fade is reversed at the same moment the field and scroll are refilled for the main
        // scenario, and the icon show tweens then bring back the content.
        StageFieldTweenAlpha.PlayReverse();
        SetStageField(type);
        SetStageScroll(type);
        StartCoroutine("ShowStageIcon");
    }

    void DifficultyIMGSetting()
    {

    }

    #endregion
}
