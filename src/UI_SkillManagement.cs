/*
 * Drives the skill management screen. It loads a UI prefab, binds its panels, labels and buttons,
 * and builds three lists from the leader character's network data and table data: active skills,
 * passive skills grouped by passive group, and transform skills. Opening runs Initialize once,
 * then OpenSkillManagement, which calls ActiveSkillManagement; that rebuilds the lists, picks a
 * first selection for the tab and hands drawing to InitSkillManagement. Tab switches and server
 * replies go through UpdateSkillManagement. Before redrawing, the Complete_ methods re-read
 * network data with UpdateSkillInfos, UpdateSelectSkill, UpdateEquipSkills and
 * SetCharacterSkillPoint, in that order. The selection fields, a static instance and a half-second
 * packet cooldown are shared state that the popups and slots reach through public members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using static CommonClass;
using MMO;

/// <summary>
/// Single screen controller: Initialize must succeed before any other public method is used,
/// because every panel, label and the slot prefab reference are filled in by SkillObjSetting and
/// TopInfoObjSetting.
/// </summary>
public class UI_SkillManagement : MonoBehaviour
{
    /// <summary>
    /// Set in Initialize. CheckPoint, SaveEquipList, GetPossibleBuyPoint and UpgradeSkillLevel read
    /// their own state back through this reference instead of through this.
    /// </summary>
    public static UI_SkillManagement instance = null;

    /// <summary>
    /// Slot prefab loaded in SkillObjSetting and cloned once per list entry. UpdateActiveSlotList
    /// returns without drawing while it is null.
    /// </summary>
    public GameObject skillSlotObject = null;
    /// <summary>
    /// Grid object under the scroll view. Every slot clone is parented here, and its UIGrid lays
    /// them out after each rebuild; its parent carries the UIScrollView kept in SkillScr.
    /// </summary>
    public GameObject grid = null;
    public UI_InvenTap panel_Tap = null;
    public UI_PanelActiveSkill panel_activeMain = null;
    public UI_PanelPassiveSkill panel_passiveMain = null;
    public UI_PanelMetamorphosisSkill panel_MetamorphosisMain = null;
    public UI_PanelSkillDesc panel_skillDesc = null;
    public UI_SkillSetting panel_skillSettingDesc = null;
    public UI_PanelUpgradeSkill panel_upgrade_skill = null;
    public UI_PanelSkillBook panel_skillBook = null;
    public UI_PoupBuyPoint popupBuyPoint = null;
    public UI_PopupResetPoint popupResetPoint = null;
    public UILabel curHavePoint = null;
    public UISprite icon_new = null;

    /// <summary>
    /// Stays -1 until ActiveSkillManagement copies the leader character id. It is the key for the
    /// base character table in SortSlotList and GetPossibleBuyPoint, and it is passed to the skill
    /// setting popup.
    /// </summary>
    [HideInInspector]
    public int curCharId = -1;
    [HideInInspector]
    public int open_active_index = 0;
    /// <summary>
    /// Total of return_skillPoint over learned skills and runes, computed in CalculateUsePoint. A
    /// value of 0 blocks the reset popup, and CheckPoint subtracts it from maxSkillpoint to find
    /// the room left.
    /// </summary>
    [HideInInspector]
    public int curUseSkillPoint = 0;
    /// <summary>
    /// Copy of the character's SkillPoint. It is shown as the first number of the "remain/max"
    /// label, and CheckPoint refuses any upgrade while it is 0 or less.
    /// </summary>
    [HideInInspector]
    public int curRemainSkillpoint = 0;
    /// <summary>
    /// Copy of the character's TotalSkillPoint, refreshed in CalculateMaxPoint each time
    /// SetCharacterSkillPoint runs.
    /// </summary>
    public int maxSkillpoint = 0;
    /// <summary>
    /// Index into listObjectSlot of the slot that the Complete_ methods click again after a redraw.
    /// It is reset to 0 when the screen opens and on tab touches, and it has to stay below the
    /// number of slots the redraw creates.
    /// </summary>
    [HideInInspector]
    public int preSelectSkillIndex = -1;
    /// <summary>
    /// Tab currently drawn. UpdateSkillManagement and InitSkillManagement set it before drawing,
    /// and UpdateMainPanel compares against it to decide whether the passive or transform selection
    /// should jump to the first entry.
    /// </summary>
    [HideInInspector]
    public SKILLTAB curTab = SKILLTAB.Active;
    /// <summary>
    /// Skill the side panels show. UpdateSelectSkill swaps it for the matching object in the
    /// character's skill list after data reloads, so it can point into network data rather than
    /// into the sorted lists.
    /// </summary>
    [HideInInspector]
    public CSkillV selectSkill = null;
    /// <summary>
    /// Rune chosen on the rune tab. CheckPoint and UpgradeSkillLevel read it when curTab is Rune,
    /// and ShowDescInfo draws the rune description only when it is not null.
    /// </summary>
    [HideInInspector]
    public VInfo selectRune = null;
    [HideInInspector]
    //스킬 업그레이드인지
    private bool upgradeSkill = false;

    /// <summary>
    /// True from the moment SetSendPacket accepts a request until _coPacketCoolTime clears it half
    /// a second later.
    /// </summary>
    private bool isSendPacket = false;
    /// <summary>
    /// Number of equip slots. Slots are keyed by the strings "0" up to this count minus one, both
    /// in dicEquipSkill and in the character's SelectSkills.
    /// </summary>
    public int MAX_SKILLSLOT_COUNT = 3;
    [HideInInspector]
    public bool IsSkillManagement = false;

    [HideInInspector]
    public UI_SkillUpgradeSlot preUpgradSkill = null;

    [HideInInspector]
    //페이지에 리스트에 보여지는 슬롯들.
    List<GameObject> listObjectSlot = new List<GameObject>();
    [HideInInspector]
    public Dictionary<string, CSkillV> dicEquipSkill = new Dictionary<string, CSkillV>();

    [HideInInspector]
    //전체 액티브 리스트.
    public List<CSkillV> listActiveSkill = new List<CSkillV>();
    [HideInInspector]
    //Sort전 패시브 리스트.. 그룹화(Dictionary Key), 원본(Dic Value)
    public Dictionary<int, List<CSkillV>> dicPassiveGroupInfo = new Dictionary<int, List<CSkillV>>();
    [HideInInspector]
    //변신 리스트
    public List<CSkillV> listMetamorphosisSkill = new List<CSkillV>();

    /// <summary>
    /// Index of the highlighted slot in the passive list. Passive groups take indices 0 to the
    /// group count minus one and the transform slot is last. ActiveSkillManagement sets 2 for the
    /// transform tab, which lands on the transform slot only when there are exactly two passive
    /// groups.
    /// </summary>
    public int select_passiveTap { get; set; }

    private GameObject UIBody = null;
    private UILabel lbGold = null;
    private UILabel lbCrystal = null;
    private UILabel lbCash = null;
    private UILabel lbTitle = null;
    /// <summary>
    /// UIScrollView on the grid's parent, fetched in SkillObjSetting and driven by ScrollVeiwState.
    /// </summary>
    private UIScrollView SkillScr = null;

    /// <summary>
    /// Coroutine that creates a SoundManager from its prefab when none exists, waits one frame
    /// before using SoundManager.instance, then starts the BGM connection.
    /// </summary>
    private IEnumerator LoadSoundManager()
    {
        if(SoundManager.instance == null)
        {
            Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager", false));
        }

        // 처리 확인을 위해 한 프레임 넘김.
        yield return null;

        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM);
    }

    /// <summary>
    /// Registers this component as the shared instance, then builds the UI. Any missing child
    /// object or component logs an error and makes it return false. When another instance is
    /// already registered, Destroy(this) removes only this component at the end of the frame, and
    /// the setup below still runs.
    /// </summary>
    public bool Initialize()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            GameObject.Destroy(this);
        }

        // SkillObjSetting has to run first because it creates UIBody, and TopInfoObjSetting
        // searches inside UIBody.
        if (SkillObjSetting() == false)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting Fail");
            return false;
        }

        if (TopInfoObjSetting() == false)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - TopInfoObjSetting Fail");
            return false;
        }

        if (lbTitle != null)
            lbTitle.text = CommonMethod.GetLocalText("IDS_Skill_Tab_0");

        return true;
    }

    /// <summary>
    /// Entry point from outside. It stops with a tooltip when no world quest manager exists.
    /// Otherwise it gives SupportManager CloseSkillManagement as the close delegate, opens the
    /// requested tab, and clears both the skill point notice and the new mark.
    /// </summary>
    public void OpenSkillManagement(SKILLTAB _tab_type = SKILLTAB.Active)
    {
        // 메인 퀘스트 실행 체크
        if (UI_WorldQuest_Manager.instance == null)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_Tutorial_NotComplete"));
            return;
        }

        SupportManager.instance.OpenUI(UI_STATE.SKILL, new EventDelegate(CloseSkillManagement));

        ActiveSkillManagement(_tab_type);

        if (SupportManager.instance != null)
            SupportManager.instance.SetNoticeSkillPoint(false);

        SetNewMark(false);
    }

    /// <summary>
    /// Advances the tutorial when one is running, then leaves closing to SupportManager, which
    /// received CloseSkillManagement as its close delegate in OpenSkillManagement.
    /// </summary>
    private void BackButtonClick()
    {
        if (TutorialManager.instance != null)
            if (TutorialManager.instance.IsTutorial())
                TutorialManager.instance.TouchTutorialNextStep();


        SupportManager.instance.CloseUI();
    }

    /// <summary>
    /// Hides the screen and clears IsSkillManagement so the next open rebuilds everything. It then
    /// restores the chat state for the active scene's name, refreshes the skill notice and asks the
    /// world quest manager to recheck the tutorial quest.
    /// </summary>
    public void CloseSkillManagement()
    {
        UIBody.SetActive(false);

        // 메인 카테고리 나가기
        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.Exit_MainCategory();

        IsSkillManagement = false;

        if (UI_Chatting.instance)
            UI_Chatting.instance.SetChattingState(SceneManager.GetActiveScene().name);

        // 알림 조건 체크.       
        if (NoticeManager.instance != null)
            NoticeManager.instance.RefreshNotice(NoticeType.SKILL, true, true);

        if (UI_WorldQuest_Manager.instance != null)
            UI_WorldQuest_Manager.instance.Exception_TutorialQuest_ReguestInfo();
    }

    /// <summary>
    /// Builds the screen for one tab. The leader id comes first because the sort and point code
    /// need it. The lists are rebuilt before the initial selection is chosen, since that choice
    /// takes element 0 of a rebuilt list. Drawing, skill books, currencies, chat and the tutorial
    /// step follow.
    /// </summary>
    public void ActiveSkillManagement(SKILLTAB _tab_type)
    {
        // Guard against reopening while already open; the selection and lists from the earlier
        // open are left as they are.
        if (IsSkillManagement)
            return;

        IsSkillManagement = true;

        #region LeaderCharater

        curCharId = NetworkData.UserInfo.instance.data.LeaderCharater;

        #endregion

        UIBody.SetActive(true);

        // NetworkData에서 정리해서 카테고리별로 정렬되어 넘어온다.
        UpdateSkillInfos();
        UpdateEquipSkills();

        // The first slot becomes the one re-clicked after later upgrades or resets.
        preSelectSkillIndex = 0;

        if (_tab_type == SKILLTAB.Active || _tab_type == SKILLTAB.Rune)
        {
            if (listActiveSkill.Count > 0)
            {
                // Element 0 is the skill with TypeIndex 1, or an empty placeholder if no learned
                // active skill has that index.
                selectSkill = listActiveSkill[0];
                if (_tab_type == SKILLTAB.Rune)
                {
                    if (selectSkill.Rune != null && selectSkill.Rune.Count > 0)
                    {
                        // Only the rune tab chooses a rune here. On the active tab selectRune
                        // keeps whatever value it had before.
                        selectRune = selectSkill.Rune[0];
                    }
                }
            }
        }
        else if (_tab_type == SKILLTAB.Passive)
        {
            select_passiveTap = 0;
            // Expects passive group key 0 to exist and to hold at least one entry; the indexer
            // throws otherwise.
            selectSkill = dicPassiveGroupInfo[0][0];
        }
        else if (_tab_type == SKILLTAB.Metamorphosis)
        {
            select_passiveTap = 2;
            // Expects at least one transform skill, since element 0 is read without a count check.
            selectSkill = listMetamorphosisSkill[0];
        }

        InitSkillManagement(_tab_type);

        // Feeds the skill book panel every inventory item of kind SKILL_BOOK;
        // Complete_SkillSecretBookInfo keeps only the entries that carry book data.
        Complete_SkillSecretBookInfo(GameItem.instance.GetFindItems_Kind(ItemKind.SKILL_BOOK));

        TopInfoSetting();

        UI_Chatting.instance.StopChat_UI();

        // 튜토리얼 확인
        if (TutorialManager.instance.IsTutorial())
            TutorialManager.instance.TouchTutorialNextStep();
    }

    /// <summary>
    /// Instantiates the screen prefab under this object, loads the slot prefab, then finds each
    /// child by path and fetches its component. The first miss logs and returns false, so fields
    /// after that point stay null. It also attaches click delegates to eight buttons and leaves the
    /// whole screen hidden at the end.
    /// </summary>
    private bool SkillObjSetting()
    {
        UIBody = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/SkillManagement/UI SkillManagement")) as GameObject;
        if (UIBody == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - UI SkillManagement Load Fail");
            return false;
        }
        // Assigning transform.parent keeps the clone's world position. The clone then moves and
        // activates together with this object.
        UIBody.transform.parent = this.transform;

        // Only the prefab asset is loaded here, without a null check. Clones are made later in the
        // slot list methods.
        skillSlotObject = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/SkillManagement/SkillSlot") as GameObject;

        Transform trans = null;

        trans = UIBody.transform.Find("SKill_Left/Panel_SkillList/Scroll View/Grid");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - SKill_Left/Panel_SkillList/Scroll View/Grid is null");
            return false;
        }
        grid = trans.gameObject;
        // The scroll view sits on the grid's parent; ScrollVeiwState uses it without a null check.
        SkillScr = grid.transform.parent.transform.GetComponent<UIScrollView>();

        trans = null;

        trans = UIBody.transform.Find("Skill_Top/Panel_Tap/InvenTab_Group");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - InvenTab_Group is null");
            return false;
        }
        panel_Tap = trans.GetComponent<UI_InvenTap>();
        if (panel_Tap == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - InvenTab_Group - UI_InvenTap Component is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("Skill_Right/Panel_ActiveMain");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_ActiveMain is null");
            return false;
        }
        panel_activeMain = trans.GetComponent<UI_PanelActiveSkill>();
        if (panel_activeMain == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_ActiveMain - UI_PanelActiveSkill Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("Skill_Right/Panel_PassiveMain");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_PassiveMain is null");
            return false;
        }
        panel_passiveMain = trans.GetComponent<UI_PanelPassiveSkill>();
        if (panel_passiveMain == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_PassiveMain - UI_PanelPassiveSkill Componenet is null");
            return false;
        }
        // The passive and transform panels start hidden, and the active panel is left as the
        // prefab sets it. ShowPanel later decides which one is visible.
        panel_passiveMain.gameObject.SetActive(false);

        trans = null;
        trans = UIBody.transform.Find("Skill_Right/Panel_MetamorphosisMain");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_MetamorphosisMain is null");
            return false;
        }
        panel_MetamorphosisMain = trans.GetComponent<UI_PanelMetamorphosisSkill>();
        if (panel_MetamorphosisMain == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_MetamorphosisMain - UI_PanelMetamorphosisSkill Componenet is null");
            return false;
        }
        panel_MetamorphosisMain.gameObject.SetActive(false);

        trans = null;

        trans = UIBody.transform.Find("Skill_Center/Panel_SkillDesc");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_ActiveDesc is null");
            return false;
        }
        panel_skillDesc = trans.GetComponent<UI_PanelSkillDesc>();
        if (panel_skillDesc == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_ActiveDesc - UI_PanelSkillDesc Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("PopupGroup/Panel_SkillSettingDesc");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_SkillSettingDesc is null");
            return false;
        }
        panel_skillSettingDesc = trans.GetComponent<UI_SkillSetting>();
        if (panel_skillSettingDesc == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_SkillSettingDesc - UI_SkillSetting Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("PopupGroup/Panel_UpgradeSkill");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_UpgradeSkill is null");
            return false;
        }
        panel_upgrade_skill = trans.GetComponent<UI_PanelUpgradeSkill>();
        if (panel_upgrade_skill == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_UpgradeSkill - UI_SkillSetting Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("PopupGroup/Panel_SkillBook");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_SkillBook is null");
            return false;
        }
        panel_skillBook = trans.GetComponent<UI_PanelSkillBook>();
        if (panel_skillBook == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_SkillBook - UI_PanelSkillBook Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("PopupGroup/Panel_BuyPoint");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_BuyPoint is null");
            return false;
        }
        popupBuyPoint = trans.GetComponent<UI_PoupBuyPoint>();
        if (popupBuyPoint == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_BuyPoint - UI_PoupBuyPoint Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("PopupGroup/Panel_ResetPoint");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_ResetPoint is null");
            return false;
        }
        popupResetPoint = trans.GetComponent<UI_PopupResetPoint>();
        if (popupResetPoint == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Panel_ResetPoint - UI_PopupResetPoint Componenet is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("Skill_Top/Panel_SkillPoint/LB_havePoint");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - LB_havePoint is null");
            return false;
        }
        curHavePoint = trans.GetComponent<UILabel>();
        if (curHavePoint == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - LB_havePoint - UILabel Componenet is null");
            return false;
        }

        trans = null;

        // The new-mark icon is looked up as a sibling of the point label, under the same parent.
        trans = curHavePoint.transform.parent.Find("icon_new");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - icon_new is null");
            return false;
        }
        icon_new = trans.GetComponent<UISprite>();
        if (icon_new == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - icon_new - UISprite Componenet is null");
            return false;
        }
        // The mark starts hidden; SetNewMark turns it on or off.
        icon_new.gameObject.SetActive(false);

        trans = null;

        trans = UIBody.transform.Find("Panel_TopMenu/BackGroup/LB_PageName");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - LB_PageName is null");
            return false;
        }
        lbTitle = trans.GetComponent<UILabel>();
        if (lbTitle == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - LB_PageName - UILabel Componenet is null");
            return false;
        }

        trans = null;
        UIButton btn = null;

        // The back button is looked up as a sibling of the title label.
        trans = lbTitle.transform.parent.Find("Btn_Back");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Back is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Back - UIButton Componenet is null");
            return false;
        }

        // Each call to SkillObjSetting adds a new delegate to the button, so running it a second
        // time on the same buttons would add a second handler.
        EventDelegate ed = new EventDelegate(BackButtonClick);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        // Only the active and passive tab buttons are bound. The rune and transform views are
        // reached from inside the panels, and ShowPanel maps them onto tab indices 0 and 1.
        trans = panel_Tap.transform.Find("Tab_Active");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Tab_Active is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Tab_Active - UIButton Componenet is null");
            return false;
        }
        ed = new EventDelegate(OnTouch_ActiveTab);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        trans = panel_Tap.transform.Find("Tab_Passive");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Tab_Passive is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Tab_Passive - UIButton Componenet is null");
            return false;
        }
        ed = new EventDelegate(OnTouch_PassiveTab);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        trans = UIBody.transform.Find("Skill_Top/Panel_SkillPoint/Btn_AddPoint");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_AddPoint is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_AddPoint - UIButton Componenet is null");
            return false;
        }
        ed = new EventDelegate(OnClick_OpenBuyPoint);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        trans = UIBody.transform.Find("Skill_Top/Panel_SkillPoint/Btn_ResetPoint");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_ResetPoint is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_ResetPoint - UIButton Componenet is null");
            return false;
        }
        ed = new EventDelegate(OnClick_ResetPoint);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        // The change-skill button on the active panel opens the equip popup with the current
        // selection and equip map.
        trans = UIBody.transform.Find("Skill_Right/Panel_ActiveMain/Btn_ChangeSkill");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_ChangeSkill is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_ChangeSkill - UIButton Componenet is null");
            return false;
        }
        ed = new EventDelegate(OnTouch_SkillSetting);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        // The upgrade button opens a confirmation popup; the upgrade request is sent only from its
        // accept callback.
        trans = UIBody.transform.Find("Skill_Center/Panel_SkillDesc/Btn_OpenUpgradeSkill");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_OpenUpgradeSkill is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_OpenUpgradeSkill - UIButton Componenet is null");
            return false;
        }
        ed = new EventDelegate(OnClick_OpenUpgradeSkill);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        // The three top menu buttons close the open UI and jump to the shop or the helper.
        trans = UIBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Gold/Btn_Gold");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Gold is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Gold - UIbutton Component is null");
            return false;
        }
        ed = new EventDelegate(OnClick_TopMenu_Gold);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        trans = UIBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash/Btn_Cash");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Cash is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Cash - UIbutton Component is null");
            return false;
        }
        ed = new EventDelegate(OnClick_TopMenu_GreenRuby);
        btn.onClick.Add(ed);

        trans = null;
        btn = null;

        trans = UIBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Helper/Btn_Helper");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Helper is null");
            return false;
        }
        btn = trans.GetComponent<UIButton>();
        if (btn == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_SkillManagement - Initialize - SkillObjSetting - Btn_Helper - UIbutton Component is null");
            return false;
        }
        ed = new EventDelegate(OnClick_TopMenu_Helper);
        btn.onClick.Add(ed);

        // Hidden until ActiveSkillManagement shows it.
        UIBody.SetActive(false);

        return true;
    }

    /// <summary>
    /// Adds GotoLobby to the shared back button's onClick event. Each call adds one more
    /// subscription, and nothing in this file removes it.
    /// </summary>
    public void RegistryBackBtnEvent()
    {
        UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick += GotoLobby;
    }

    public void GotoLobby(GameObject btn)
    {
        CommonMethod.GotoLobby();
    }

    // 초기화 및 매니저 클래스 셋팅
    private void InitSkillManagement(SKILLTAB _tab)
    {
        curTab = _tab;

        ShowPanel(curTab);

        ClearSlotList();

        // 캐릭터 스킬 포인트 계산.
        SetCharacterSkillPoint();

        // 들어온 탑 이미지에 맞춰서 슬롯과 디테일 수정
        if (curTab == SKILLTAB.Active || curTab == SKILLTAB.Rune)
        {
            // UpdateMainPanel assigns the passed selectSkill back to itself, and
            // UpdateActiveSlotList then marks the slot whose ID matches it.
            UpdateMainPanel(curTab, selectSkill);
            UpdateActiveSlotList(curTab);
        }
        else if (curTab == SKILLTAB.Passive || curTab == SKILLTAB.Metamorphosis)
        {
            // Here curTab already equals the tab, so UpdateMainPanel keeps the selection that
            // ActiveSkillManagement chose instead of resetting it to the first entry.
            UpdatePassiveSlotList(curTab);
            UpdateMainPanel(curTab);
        }

        ShowDescInfo(curTab);
    }

    //정렬
    private List<CSkillV> SortSlotList(SKILLTAB _type, List<CSkillV> orgList)
    {
        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(curCharId);
        if (data == null)
            return orgList;

        // Placeholders are created first so that skills can be placed by index in any order.
        List<CSkillV> listNew = new List<CSkillV>();
        for (int j = 0; j < orgList.Count; j++)
        {
            listNew.Add(new CSkillV());
        }

        // Skips an input entry already found in the new list.
        for (int i = 0; i < orgList.Count; i++)
        {
            // i번째 데이터는 이미 체크 되었을 경우 Pass
            if (listNew.Contains(orgList[i]))
                continue;

            // i번째 데이터 copy
            CSkillV copySkill = orgList[i];
            // 정보가 없으면 pass
            if (copySkill == null)
                continue;

            // TypeIndex is 1-based, so TypeIndex 1 goes to position 0.
            int ArrIndex = orgList[i].TypeIndex - 1;

            // copy 스킬은 정렬하고 넣어주기
            listNew[ArrIndex] = copySkill;
        }

        return listNew;
    }

    /// <summary>
    /// Same placement scheme as SortSlotList, keyed by the table's passive_group_index - 1 instead
    /// of TypeIndex. Each entry is a new CSkillV built from the input. An input without a table row
    /// is skipped, so its position keeps a placeholder.
    /// </summary>
    private List<CSkillV> SortSlotList_Passive(List<CSkillV> orgList)
    {
        List<CSkillV> listNew = new List<CSkillV>();
        for (int j = 0; j < orgList.Count; j++)
        {
            listNew.Add(new CSkillV());
        }

        for (int i = 0; i < orgList.Count; i++)
        {
            // i번째 데이터는 이미 체크 되었을 경우 Pass
            if (listNew.Contains(orgList[i]))
                continue;

            // i번째 데이터 copy
            CSkillV copySkill = new CSkillV(orgList[i]);
            // 정보가 없으면 pass
            if (copySkill == null)
                continue;

            // The position comes from the skill table, not from the skill object. For example,
            // passive_group_index 3 puts the skill at position 2, which must be below the group's
            // count.
            TableDataSkillInfo info = TableManager.instance.tableDataSkillInfo.GetData(copySkill.ID);
            if (info == null)
                continue;

            // copy 스킬은 정렬하고 넣어주기
            listNew[info.passive_group_index - 1] = copySkill;
        }

        return listNew;
    }

    // 슬롯 리스트 갱신
    private void UpdateActiveSlotList(SKILLTAB tab)
    {
        if (skillSlotObject == null)
            return;

        CharacterStatus data = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();

        int maxSkillCount = 0;

        int listCount = listActiveSkill.Count;
        // The pool only grows. Slots beyond the needed count are hidden below rather than
        // destroyed.
        if (listCount > listObjectSlot.Count)
        {
            int makeCount = listCount - listObjectSlot.Count;
            for (int i = 0; i < makeCount; i++)
            {
                // 슬롯 배치.
                GameObject slot = Instantiate(skillSlotObject) as GameObject;
                // Local transform values are reset after parenting so that the clone matches the
                // grid's space before UIGrid positions it.
                slot.transform.parent = grid.transform;
                slot.transform.localPosition = Vector3.zero;
                slot.transform.localRotation = Quaternion.identity;
                slot.transform.localScale = Vector3.one;

                listObjectSlot.Add(slot);
            }
        }

        for (int i = 0; i < listObjectSlot.Count; i++)
        {
            if (i >= listCount)
            {
                listObjectSlot[i].SetActive(false);
            }
            else
            {
                listObjectSlot[i].SetActive(true);

                //장착 슬롯
                int equipSkillSlot = -1;
                // Finds the first equip key, from "0" up, whose skill ID matches. With
                // dicEquipSkill holding "0" = A and "2" = B, skill B gets 2 and an unequipped
                // skill keeps -1.
                for (int j = 0; j < MAX_SKILLSLOT_COUNT; j++)
                {
                    string skillSlotIdx = j.ToString();
                    if (dicEquipSkill.ContainsKey(skillSlotIdx) == false)
                        continue;

                    if (dicEquipSkill[skillSlotIdx].ID == listActiveSkill[i].ID)
                    {
                        equipSkillSlot = j;
                        break;
                    }
                }

                UI_SkillSlot slotScr = listObjectSlot[i].GetComponent<UI_SkillSlot>();

                bool isSelectSkill = false;

                if (slotScr != null)
                {
                    // selectSkill must not be null here. Matching is by ID, so a placeholder can
                    // match another placeholder with the same ID.
                    if (selectSkill.ID == listActiveSkill[i].ID)
                        isSelectSkill = true;

                    if (slotScr != null)
                        slotScr.InitSlot_Active(i, listActiveSkill[i], tab, equipSkillSlot, isSelectSkill);
                }

                if (data != null && listActiveSkill[i].Lv > 0)
                {
                    maxSkillCount++;
                }
            }
        }

        // Lays the grid out again after slots were added, shown or hidden.
        if (grid != null)
        {
            UIGrid uiGrid = grid.GetComponent<UIGrid>();
            uiGrid.Reposition();
        }
    }

    /// <summary>
    /// Draws one slot per passive group plus one trailing transform slot. With two groups there are
    /// three slots: indices 0 and 1 show the first skill of groups 0 and 1, and index 2 shows the
    /// first transform skill. The slot whose index equals select_passiveTap is marked selected.
    /// Group keys must run from 0 without gaps, because each slot reads dicPassiveGroupInfo by its
    /// own index.
    /// </summary>
    private void UpdatePassiveSlotList(SKILLTAB _type)
    {
        bool select = false;

        // 리스트에 패시브 그룹 갯수 + 변신 슬롯만큼의 슬롯이 있는지 체크. 
        int listCount = dicPassiveGroupInfo.Count + 1;
        if (listCount > listObjectSlot.Count)
        {
            int makeCount = listCount - listObjectSlot.Count;
            for (int i = 0; i < makeCount; i++)
            {
                // 슬롯 배치.
                GameObject slot = Instantiate(skillSlotObject) as GameObject;
                slot.transform.parent = grid.transform;
                slot.transform.localPosition = Vector3.zero;
                slot.transform.localRotation = Quaternion.identity;
                slot.transform.localScale = Vector3.one;

                listObjectSlot.Add(slot);
            }
        }

        for (int i = 0; i < listObjectSlot.Count; i++)
        {
            if (i >= listCount)
            {
                listObjectSlot[i].SetActive(false);
            }
            else
            {
                listObjectSlot[i].SetActive(true);
                UI_SkillSlot slotScr = listObjectSlot[i].GetComponent<UI_SkillSlot>();
                // A clone without a UI_SkillSlot stays visible but is not initialized.
                if (slotScr == null) continue;

                //슬롯 정보 초기화
                if (i == select_passiveTap)
                    select = true;
                else
                    select = false;

                if (i == listCount - 1)
                {
                    // When there is no transform skill, the last slot is shown without being
                    // initialized.
                    if (listMetamorphosisSkill.Count > 0)
                        slotScr.InitSlot_Passive(listCount - 1, listMetamorphosisSkill[0], SKILLTAB.Metamorphosis, -1, select);
                }
                else
                {
                    // A group key can exist with an empty list; UpdateSkillInfos creates keys for
                    // passive skills of any subtype. Its slot is then shown without being
                    // initialized.
                    if (dicPassiveGroupInfo[i].Count > 0)
                        slotScr.InitSlot_Passive(i, dicPassiveGroupInfo[i][0], SKILLTAB.Passive, -1, select);
                }
            }
        }

        if (grid != null)
        {
            UIGrid uiGrid = grid.GetComponent<UIGrid>();
            uiGrid.Reposition();
        }
    }

    // 슬롯 리스트 삭제
    private void ClearSlotList()
    {
        if (listObjectSlot.Count > 0)
        {
            for (int i = 0; i < listObjectSlot.Count; ++i)
            {
                GameObject teampObj = listObjectSlot[i];

                teampObj.transform.parent = null;
                Destroy(teampObj);
            }
            listObjectSlot.Clear();
        }
    }

    //탭 설정
    private void SetTap(int index)
    {
        if (panel_Tap != null)
        {
            panel_Tap.InitTab("bg_tab_01_on", "bg_tab_01_off");
            panel_Tap.SetInvenTab(index);
        }
    }

    //스킬 포인트 설정
    private void SetCharacterSkillPoint()
    {
        // 사용 포인트 계산
        CalculateUsePoint();

        // 받아 올 구매가능 포인트 구하기
        CalculateMaxPoint();

        // 포인트 표시
        if (curHavePoint != null)
            curHavePoint.text = curRemainSkillpoint.ToString() + "/" + maxSkillpoint.ToString();
    }

    //최대 포인트
    private void CalculateMaxPoint()
    {
        maxSkillpoint = NetworkData.UserInfo.instance.Character.TotalSkillPoint;
    }

    //스킬 포인트 계산
    private void CalculateUsePoint()
    {
        int point = 0;
        int level = NetworkData.UserInfo.instance.Character.Level;

        // The remaining points are copied here, not in CalculateMaxPoint, so
        // SetCharacterSkillPoint must run this before the label is built.
        curRemainSkillpoint = NetworkData.UserInfo.instance.Character.SkillPoint;

        for (int i = 0; i < NetworkData.UserInfo.instance.Character.Skills.Count; i++)
        {
            int skillID = NetworkData.UserInfo.instance.Character.Skills[i].ID;
            if (skillID <= 0) continue;
            int lv = NetworkData.UserInfo.instance.Character.Skills[i].Lv;

            TableDataSkillInfo tableSkill = TableManager.instance.tableDataSkillInfo.GetData(skillID);
            if (tableSkill == null) continue;

            TableDataSkillLevelUp<int> skillLvUp = TableManager.instance.tableSkillLevelUp.GetData(skillID, lv);
            if (skillLvUp == null) continue;

            string[] splits = tableSkill.type.Split('_');

            if (splits[0] == "active")
            {
                // A locked active skill is skipped together with all of its runes.
                if (NetworkData.UserInfo.instance.Character.Skills[i].UnlockLv > level)
                    continue;

                point += skillLvUp.return_skillPoint;

                for (int j = 0; j < NetworkData.UserInfo.instance.Character.Skills[i].Rune.Count; j++)
                {
                    int runeID = NetworkData.UserInfo.instance.Character.Skills[i].Rune[j].ID;
                    // Rune entries with an ID of zero or below are empty rune positions and add
                    // nothing.
                    if (runeID <= 0) continue;
                    int runeLv = NetworkData.UserInfo.instance.Character.Skills[i].Rune[j].Value;

                    TableDataBaseRune<int> runeLvUp = TableManager.instance.tableDataBaseRune.GetData(runeID, runeLv);
                    if (runeLvUp == null) continue;

                    point += runeLvUp.return_skillPoint;
                }
            }
            else if (splits[0] == "passive")
            {
                point += skillLvUp.return_skillPoint;
            }
        }

        curUseSkillPoint = point;
    }

    /// <summary>
    /// Checks an upgrade before it is sent. It fails with a tooltip when no points remain or the
    /// max is 0. The cost is upgrade_skillPoint_value from the rune row at its current Value on the
    /// rune tab, or from the skill row at its current Lv otherwise; a missing row fails without a
    /// tooltip. The cost is then compared with maxSkillpoint minus curUseSkillPoint. With max 20,
    /// used 18 and cost 3, the check sees 3 &gt; 2 and shows the limit tooltip.
    /// </summary>
    private bool CheckPoint()
    {
        if (curRemainSkillpoint <= 0 || maxSkillpoint <= 0)
        {
            string title = CommonMethod.GetLocalText("IDS_Skill_Point_Lack");
            CommonMethod.CreateEventOpenTooltip(title);
            return false;
        }

        int usePoint = 0;
        if (curTab == SKILLTAB.Rune)
        {
            // On the rune tab selectRune must be set, since its ID and Value are read without a
            // null check.
            TableDataBaseRune<int> table = TableManager.instance.tableDataBaseRune.GetData(selectRune.ID, selectRune.Value);
            if (table != null)
            {
                usePoint = table.upgrade_skillPoint_value;
            }
            else
            {
                return false;
            }
        }
        else
        {
            TableDataSkillLevelUp<int> table = TableManager.instance.tableSkillLevelUp.GetData(selectSkill.ID, (int)selectSkill.Lv);
            if (table != null)
            {
                usePoint = table.upgrade_skillPoint_value;
            }
            else
            {
                return false;
            }
        }

        if (usePoint > (instance.maxSkillpoint - instance.curUseSkillPoint))
        {
            string title = CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit");
            CommonMethod.CreateEventOpenTooltip(title);
            return false;
        }

        return true;
    }

    /// <summary>
    /// After the lists are rebuilt, finds the active skill with the same ID as _info and, inside
    /// its runes, the rune whose ID matches the current selectRune. It then rebinds selectRune to
    /// that fresh object. Nothing changes when selectRune is null or no match is found.
    /// </summary>
    public void UpdateSelectRune(CSkillV _info)
    {
        for (int i = 0; i < listActiveSkill.Count; i++)
        {
            if (listActiveSkill[i].ID == _info.ID)
            {
                for (int j = 0; j < listActiveSkill[i].Rune.Count; j++)
                {
                    if (this.selectRune != null && listActiveSkill[i].Rune[j].ID == this.selectRune.ID)
                    {
                        selectRune = listActiveSkill[i].Rune[j];
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebinds selectSkill to the character's current object with the same ID, then rebinds the
    /// rune. When no character skill has that ID, selectSkill keeps its old object and upgradeSkill
    /// is raised for the Complete_ handlers. selectSkill must not be null.
    /// </summary>
    public void UpdateSelectSkill()
    {
        List<CSkillV> characterSkill = NetworkData.UserInfo.instance.Character.Skills;

        for (int i = 0; i < characterSkill.Count; i++)
        {
            if (characterSkill[i].ID == selectSkill.ID)
            {
                selectSkill = characterSkill[i];
                UpdateSelectRune(selectSkill);

                return;
            }
        }

        upgradeSkill = true;
    }

    /// <summary>
    /// Rebuilds the three lists from the character's skills. The type prefix sends a skill to
    /// active, to a passive group (group id above 0 and not 999, subtype "character") or to the
    /// transform list (group id 999, subtype "transform"). In each list, a skill replaces the first
    /// entry of the same skill_group that has a lower skill_grade. For example, A in group 5 with
    /// grade 1 is replaced in place by B in group 5 with grade 2. A skill is appended when it
    /// matches no entry. The lists are sorted at the end.
    /// </summary>
    public void UpdateSkillInfos()
    {
        #region 스킬 정보 초기화

        if(listActiveSkill != null)
        {
            listActiveSkill.Clear();
        }
        else
        {
            listActiveSkill = new List<CSkillV>();
        }

        if(dicPassiveGroupInfo != null)
        {
            // The inner lists are emptied before the dictionary is cleared. Any holder of one of
            // those lists, such as the passive panel given one through InitPassive, sees it empty
            // until it is handed the new list.
            Dictionary<int, List<CSkillV>>.Enumerator iter = dicPassiveGroupInfo.GetEnumerator();
            while(iter.MoveNext())
            {
                iter.Current.Value.Clear();
            }
            dicPassiveGroupInfo.Clear();
        }
        else
        {
            dicPassiveGroupInfo = new Dictionary<int, List<CSkillV>>();
        }

        if(listMetamorphosisSkill != null)
        {
            listMetamorphosisSkill.Clear();
        }
        else
        {
            listMetamorphosisSkill = new List<CSkillV>();
        }
        
        #endregion
        
        // Set when the current skill is already listed or has just replaced an entry. It is reset
        // for each skill.
        bool isDup = false;

        List<CSkillV> characterSkill = NetworkData.UserInfo.instance.Character.Skills;
        Dictionary<int, List<CSkillV>> orgPassiveInfos = new Dictionary<int, List<CSkillV>>();

        for (int i = 0; i < characterSkill.Count; i++)
        {
            isDup = false;

            TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(characterSkill[i].ID);
            if (skillInfo == null) continue;

            // Passive types are read at split[1], so a passive type must contain at least one
            // underscore.
            string[] split = skillInfo.type.Split('_');

            // skill 타입 분류
            if (split[0] == "active" && listActiveSkill.Contains(characterSkill[i]) == false)
            {
                for (int j = 0; j < listActiveSkill.Count; j++)
                {
                    // 이미 객체에 있으면 pass
                    if (characterSkill[i].ID == listActiveSkill[j].ID)
                    {
                        isDup = true;
                        break;
                    }

                    // A grade-0 active skill is appended only when the active list is still empty;
                    // otherwise the first loop pass marks it as a duplicate.
                    if (skillInfo.skill_grade == 0)
                    {
                        isDup = true;
                        break;
                    }

                    TableDataSkillInfo listInfo = TableManager.instance.tableDataSkillInfo.GetData(listActiveSkill[j].ID);
                    // Replacement happens only upward in grade. A lower-grade skill of a group
                    // already listed at a higher grade matches no entry and is appended.
                    if (listInfo != null &&
                        listInfo.skill_group == skillInfo.skill_group &&    //같은 그룹일 때
                        listInfo.skill_grade < skillInfo.skill_grade)       //그 중에 표시하는 스킬의 grade가 높은 경우
                    {
                        listActiveSkill[j] = characterSkill[i];
                        isDup = true;
                        break;
                    }
                }

                if (!isDup)
                    listActiveSkill.Add(characterSkill[i]);
                else
                    isDup = false;
            }

            if (split[0] == "passive")
            {
                if (skillInfo.passive_group_id > 0 && skillInfo.passive_group_id != 999)
                {
                    ///그룹 index = 그룹 id - 1로 처리 됩니다.
                    int index = skillInfo.passive_group_id - 1;
                    //소팅 전 원본 정보에 index가 해당하는 아이템이 없으면 key generate
                    if (orgPassiveInfos.ContainsKey(index) == false)
                        orgPassiveInfos.Add(index, new List<CSkillV>());

                    if (split[1] == "character" && orgPassiveInfos[index].Contains(characterSkill[i]) == false)
                    {
                        //정렬 전 리스트 정보 추가.
                        for (int j = 0; j < orgPassiveInfos[index].Count; j++)
                        {
                            // 이미 객체에 있으면 pass
                            if (characterSkill[i].ID == orgPassiveInfos[index][j].ID)
                            {
                                isDup = true;
                                break;
                            }

                            TableDataSkillInfo listInfo = TableManager.instance.tableDataSkillInfo.GetData(orgPassiveInfos[index][j].ID);
                            if (listInfo != null &&
                                listInfo.skill_group == skillInfo.skill_group &&    //같은 그룹일 때
                                listInfo.skill_grade < skillInfo.skill_grade)       //그 중에 표시하는 스킬의 grade가 높은 경우
                            {
                                orgPassiveInfos[index][j] = characterSkill[i];
                                isDup = true;
                                break;
                            }
                        }

                        if (!isDup)
                            orgPassiveInfos[index].Add(characterSkill[i]);
                        else
                            isDup = false;
                    }
                }
                else if (skillInfo.passive_group_id > 0 && skillInfo.passive_group_id == 999)
                {
                    if (split[1] == "transform" && listMetamorphosisSkill.Contains(characterSkill[i]) == false)
                    {
                        for (int j = 0; j < listMetamorphosisSkill.Count; j++)
                        {
                            // 이미 객체에 있으면 pass
                            if (characterSkill[i].ID == listMetamorphosisSkill[j].ID)
                            {
                                isDup = true;
                                break;
                            }

                            TableDataSkillInfo listInfo = TableManager.instance.tableDataSkillInfo.GetData(listMetamorphosisSkill[j].ID);
                            if (listInfo != null &&
                                listInfo.skill_group == skillInfo.skill_group &&    //같은 그룹일 때
                                listInfo.skill_grade < skillInfo.skill_grade)       //그 중에 표시하는 스킬의 grade가 높은 경우
                            {
                                listMetamorphosisSkill[j] = characterSkill[i];
                                isDup = true;
                                break;
                            }
                        }

                        if (!isDup)
                            listMetamorphosisSkill.Add(characterSkill[i]);
                        else
                            isDup = false;
                    }
                }
            }
        }

        // Active skills are placed by TypeIndex, which adds a placeholder at each position no
        // skill fills.
        listActiveSkill = SortSlotList(SKILLTAB.Active, listActiveSkill);

        // Each group is sorted by passive_group_index and stored in a fresh list, so the passive
        // lists hold new objects and not the character's skill objects.
        foreach (var keyValue in orgPassiveInfos)
        {
            dicPassiveGroupInfo.Add(keyValue.Key, new List<CSkillV>(SortSlotList_Passive(keyValue.Value)));
        }

        // Transform skills are placed by TypeIndex like the active ones.
        listMetamorphosisSkill = SortSlotList(SKILLTAB.Metamorphosis, listMetamorphosisSkill);
    }

    /// <summary>
    /// Rebuilds the equip map from the character's SelectSkills for keys "0" to MAX_SKILLSLOT_COUNT
    /// - 1. Missing keys and the value 0 leave a slot empty, and each remaining value is resolved
    /// to a skill object through FindEquipSkill. With SelectSkills holding "0" = 0 and "1" = 15,
    /// only key "1" is filled, with the skill found for 15.
    /// </summary>
    private void UpdateEquipSkills()
    {
        #region 스킬 정보 초기화

        if (dicEquipSkill != null)
            dicEquipSkill.Clear();
        else
            dicEquipSkill = new Dictionary<string, CSkillV>();

        #endregion

        for (int i = 0; i < MAX_SKILLSLOT_COUNT; ++i)
        {
            string key = i.ToString();
            if (NetworkData.UserInfo.instance.Character.SelectSkills.ContainsKey(key) == false)
                continue;

            if (NetworkData.UserInfo.instance.Character.SelectSkills[key].Equals(0))
                continue;

            // Whatever FindEquipSkill returns is stored as is, so a slot can hold null if the
            // lookup finds nothing.
            CSkillV equipSkill = NetworkData.UserInfo.instance.FindEquipSkill(NetworkData.UserInfo.instance.Character.SelectSkills[key]);

            if (dicEquipSkill != null)
                dicEquipSkill.Add(key, equipSkill);
        }
    }

    //SkillManagement 갱신
    public void UpdateSkillManagement(SKILLTAB _type)
    {
        curTab = _type;

        ShowPanel(curTab);

        if (curTab == SKILLTAB.Active)
        {
            UpdateMainPanel(curTab, selectSkill);

            ClearSlotList();
            UpdateActiveSlotList(curTab);

            if (panel_activeMain != null)
                panel_activeMain.SelectSkillSlot();
             
                
        }
        else if (curTab == SKILLTAB.Passive)
        {
            UpdateMainPanel(curTab);

            ClearSlotList();
            UpdatePassiveSlotList(curTab);

            if (panel_passiveMain != null)
                panel_passiveMain.SelectSkillSlot(selectSkill);
        }
        else if (curTab == SKILLTAB.Rune)
        {
            UpdateMainPanel(curTab, selectSkill);

            ClearSlotList();
            // The rune tab lists active skills, since runes belong to an active skill.
            UpdateActiveSlotList(SKILLTAB.Active);

            if (panel_activeMain != null)
                panel_activeMain.SelectRuneSlot(this.selectRune);
        }
        else if (curTab == SKILLTAB.Metamorphosis)
        {
            UpdateMainPanel(curTab);

            ClearSlotList();
            UpdatePassiveSlotList(curTab);

            if (panel_MetamorphosisMain != null)
                panel_MetamorphosisMain.SelectSkillSlot(selectSkill);
        }
    }

    //skillList.panelMain 상세 설정
    public void UpdateMainPanel(SKILLTAB _info, CSkillV _skill = null)
    {
        switch (_info)
        {
            case SKILLTAB.Active:
                {
                    selectSkill = _skill;

                    if (panel_activeMain != null)
                    {
                        panel_activeMain.InitSkill(selectSkill);
                        panel_activeMain.SelectSkillSlot();
                        ShowDescInfo(SKILLTAB.Active);
                    }
                }
                break;
            case SKILLTAB.Passive:
                {
                    // The group key select_passiveTap must exist, since it is read again below
                    // without this check.
                    if (dicPassiveGroupInfo != null && dicPassiveGroupInfo[select_passiveTap].Count > 0 && curTab != _info)
                    {
                        if (dicPassiveGroupInfo[select_passiveTap].Count > 0)
                        {
                            selectSkill = dicPassiveGroupInfo[select_passiveTap][0];
                        }
                    }

                    // The panel receives the live group list, which the next UpdateSkillInfos
                    // empties and replaces.
                    if (panel_passiveMain != null)
                        panel_passiveMain.InitPassive(dicPassiveGroupInfo[select_passiveTap], select_passiveTap);
                }
                break;
            case SKILLTAB.Rune:
                {
                    selectSkill = _skill;

                    if (panel_activeMain != null)
                    {
                        panel_activeMain.InitSkill(selectSkill);
                        panel_activeMain.SelectRuneSlot(this.selectRune);
                        ShowDescInfo(SKILLTAB.Rune);
                    }
                }
                break;
            case SKILLTAB.Metamorphosis:
                {
                    if (listMetamorphosisSkill != null && listMetamorphosisSkill.Count > 0 && curTab != _info)
                    {
                        if (listMetamorphosisSkill.Count > 0)
                        {
                            selectSkill = listMetamorphosisSkill[0];
                        }
                    }

                    if (panel_MetamorphosisMain != null)
                        panel_MetamorphosisMain.InitMetamorphosis();
                }
                break;
        }
    }

    /// <summary>
    /// Releases the send guard after the wait. It runs on this component, so it stops if this
    /// object is deactivated or destroyed before the time is up.
    /// </summary>
    private IEnumerator _coPacketCoolTime(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        isSendPacket = false;
    }

    /// <summary>
    /// Returns false while a request accepted in the last 0.5 s is still on cooldown. For example,
    /// of two taps 0.2 s apart, only the first is sent.
    /// </summary>
    public bool SetSendPacket()
    {
        if (isSendPacket)
            return false;

        isSendPacket = true;
        StartCoroutine(_coPacketCoolTime(0.5f));
        return true;
    }

    /// <summary>
    /// Shows or hides the new mark beside the skill point label.
    /// </summary>
    public void SetNewMark(bool isNew)
    {
        if (icon_new != null)
            icon_new.gameObject.SetActive(isNew);
    }

    /// <summary>
    /// Highlights the tab, shows the matching main panel and refreshes the description. Rune
    /// highlights tab index 0 with the active panel, and Metamorphosis highlights index 1 with the
    /// transform panel. The description here uses the selection as it stands, so callers refresh it
    /// again after changing the selection.
    /// </summary>
    public void ShowPanel(SKILLTAB _info)
    {
        switch (_info)
        {
            case SKILLTAB.Active:
                {
                    SetTap((int)_info);
                    ShowActivePanel();
                    ShowDescInfo(_info);
                }
                break;
            case SKILLTAB.Passive:
                {
                    SetTap((int)_info);
                    ShowPassivePanel();
                    ShowDescInfo(_info);
                }
                break;
            case SKILLTAB.Rune:
                {
                    SetTap(0);
                    ShowActivePanel();
                    ShowDescInfo(_info);
                }
                break;
            case SKILLTAB.Metamorphosis:
                {
                    SetTap(1);
                    ShowMetamorphosisPanel();
                    ShowDescInfo(_info);
                }
                break;
            default:
                {

                }
                break;
        }
    }

    /// <summary>
    /// Chooses the description for the tab from selectSkill. The rune description needs selectRune
    /// and is skipped without it, and transform skills use the passive description with the
    /// Metamorphosis tab.
    /// </summary>
    public void ShowDescInfo(SKILLTAB _info)
    {
        switch (_info)
        {
            case SKILLTAB.Active:
                {
                    if (panel_skillDesc != null)
                        panel_skillDesc.InitDesc_Active(selectSkill, SKILLTAB.Active);
                }
                break;
            case SKILLTAB.Passive:
                {
                    if (panel_skillDesc != null)
                        panel_skillDesc.InitDesc_Passive(selectSkill, SKILLTAB.Passive);
                }
                break;
            case SKILLTAB.Rune:
                {
                    if (panel_skillDesc != null && selectRune != null)
                        panel_skillDesc.InitDesc_Rune(selectSkill, selectRune);
                }
                break;
            case SKILLTAB.Metamorphosis:
                {
                    if (panel_skillDesc != null)
                        panel_skillDesc.InitDesc_Passive(selectSkill, SKILLTAB.Metamorphosis);
                }
                break;
        }
    }

    //스킬 장착시 마크 활성화, Skill_Right 장착시
    public void SelectSkillSlotMark(int _skillId, int _slotIndex, bool _isSelect)
    {
        for (int i = 0; i < listObjectSlot.Count; i++)
        {
            UI_SkillSlot slot = listObjectSlot[i].GetComponent<UI_SkillSlot>();

            if (slot != null && slot.skillInfo.ID == _skillId)
            {
                slot.SetEquipMark(_isSelect, _slotIndex);
                break;
            }
        }
    }

    //스킬 선택시 선택 마크 활성화, SkillList 선택시
    public void SelectActiveSkillSlot(CSkillV _info)
    {
        CSkillV select = new CSkillV();
        for(int i = 0; i < listActiveSkill.Count; i++)
        {
            if(listActiveSkill[i].ID == _info.ID)
            {
                select = listActiveSkill[i];
                break;
            }
        }
        for (int i = 0; i < listObjectSlot.Count; i++)
        {
            UI_SkillSlot slot = listObjectSlot[i].GetComponent<UI_SkillSlot>();
            if (slot != null)
            {
                if (slot.skillInfo.ID == _info.ID)
                    slot.SelectObject(true);
                else
                    slot.SelectObject(false);
            }
        }
    }

    /// <summary>
    /// Highlights by slot type rather than by skill. Every passive group slot is initialized as
    /// Passive, so passing Passive highlights all of them, while Metamorphosis highlights only the
    /// trailing transform slot.
    /// </summary>
    public void SelectPassiveSkillSlot(SKILLTAB _type)
    {
        for (int i = 0; i < listObjectSlot.Count; i++)
        {
            UI_SkillSlot slot = listObjectSlot[i].GetComponent<UI_SkillSlot>();
            if (slot != null)
            {
                if (slot.slotType == _type)
                    slot.SelectObject(true);
                else
                    slot.SelectObject(false);
            }
        }
    }

    /// <summary>
    /// Replaces both the local equip map and the character's SelectSkills with the entries of
    /// _dicEquipList whose keys run from "0" to MAX_SKILLSLOT_COUNT - 1. Other keys are dropped,
    /// and the network side stores only skill IDs.
    /// </summary>
    public void SaveEquipList(Dictionary<string, CSkillV> _dicEquipList)
    {
        NetworkData.UserInfo.instance.Character.SelectSkills.Clear();
        instance.dicEquipSkill.Clear();

        for (int i = 0; i < instance.MAX_SKILLSLOT_COUNT; ++i)
        {
            string key = i.ToString();
            if (_dicEquipList.ContainsKey(key) == false)
                continue;

            instance.dicEquipSkill.Add(key, _dicEquipList[key]);
            NetworkData.UserInfo.instance.Character.SelectSkills.Add(key, _dicEquipList[key].ID);
        }
    }

    /// <summary>
    /// Returns how many points can still be bought: the character table's buy limit minus the
    /// points already bought. A limit of 10 with 7 bought gives 3. It returns 0 when the table has
    /// no row for curCharId. OnClick_OpenBuyPoint blocks only when the result is exactly 0.
    /// </summary>
    public int GetPossibleBuyPoint()
    {
        int point = 0;

        // 캐릭터 정보에 들어가 있는 구매 제약 수치
        TableDataBaseCharacter chatData = TableManager.instance.tableBaseCharacter.GetData(instance.curCharId);
        if (chatData == null)
            return 0;
        int limit = chatData.skillPoint_buyLimit;

        // 사용자가 구매하여 가지고 있는 수치.
        int buyPoint = NetworkData.UserInfo.instance.Character.BuySkillPoint;

        point = limit - buyPoint;

        return point;
    }

    /// <summary>
    /// 액티브 패널 show/hide
    /// </summary>
    ///
    private void ShowActivePanel()
    {
        // The active panel is turned on, and the others are turned off only if they are currently
        // active.
        if (panel_activeMain != null)
            panel_activeMain.gameObject.SetActive(true);

        if (panel_passiveMain != null && panel_passiveMain.gameObject.activeSelf == true)
            panel_passiveMain.gameObject.SetActive(false);

        if (panel_MetamorphosisMain != null && panel_MetamorphosisMain.gameObject.activeSelf == true)
            panel_MetamorphosisMain.gameObject.SetActive(false);
    }


    /// <summary>
    /// 패시브 패널 show/hide
    /// </summary>
    private void ShowPassivePanel()
    {
        if (panel_passiveMain != null)
            panel_passiveMain.gameObject.SetActive(true);

        // Unlike the active panel, the transform panel is turned off without checking its state.
        if (panel_MetamorphosisMain != null)
            panel_MetamorphosisMain.gameObject.SetActive(false);

        if (panel_activeMain != null && panel_activeMain.gameObject.activeSelf == true)
            panel_activeMain.gameObject.SetActive(false);
    }

    private void ShowMetamorphosisPanel()
    {
        if (panel_passiveMain != null)
            panel_passiveMain.gameObject.SetActive(false);

        if (panel_MetamorphosisMain != null)
            panel_MetamorphosisMain.gameObject.SetActive(true);

        if (panel_activeMain != null && panel_activeMain.gameObject.activeSelf == true)
            panel_activeMain.gameObject.SetActive(false);
    }

    //Buypopup
    public void OpenPopup_BuyPoint(int maxPoint)
    {
        // The popup forwarders below pass their arguments straight to the bound popup components
        // and do nothing if the popup is not bound.
        if (popupBuyPoint != null)
        {
            popupBuyPoint.OpenPopup(maxPoint);
        }
    }

    public void ClosePopup_BuyPoint()
    {
        if (popupBuyPoint != null)
        {
            popupBuyPoint.ClosePopup();
        }
    }

    //Reset
    public void OpenPopup_ResetPoint(CSkillV _info)
    {
        if (popupResetPoint != null)
        {
            popupResetPoint.OpenPopup(_info);
        }
    }

    public void ClosePopup_ResetPoint()
    {
        if (popupResetPoint != null)
        {
            popupResetPoint.ClosePopup();
        }
    }

    //SkillManagement
    public void OpenPopup_SkillSetting(CSkillV _select_skill, Dictionary<string, CSkillV> _dicEquipList, int _charId)
    {
        if (panel_skillSettingDesc != null)
        {
            // The popup receives the live dicEquipSkill map, not a copy made here.
            panel_skillSettingDesc.OpenPopup(_select_skill, _dicEquipList, _charId);
        }
    }

    public void ClosePopup_SkillSetting()
    {
        if (panel_skillSettingDesc != null)
        {
            panel_skillSettingDesc.ClosePopup();
        }
    }

    //Upgrade
    public void OpenPopup_UpgradeSkill(CSkillV _select, SKILLTAB _tab)
    {
        // Skill upgrades and rune upgrades open the same popup through two different OpenPopup
        // overloads.
        if (panel_upgrade_skill != null)
            panel_upgrade_skill.OpenPopup(_select, _tab);
    }

    public void OpenPopup_UpgradeSkill_Rune(CSkillV _select, VInfo _rune)
    {
        if (panel_upgrade_skill != null)
            panel_upgrade_skill.OpenPopup(_select, _rune);
    }

    public void ClosePopup_UpgradeSkill()
    {
        if (panel_upgrade_skill != null)
            panel_upgrade_skill.ClosePopup();
    }

    #region OnClick 관련

    /// <summary>
    /// Ignored when the active tab is already drawn; from the rune tab it still runs. It selects
    /// the first active entry, makes slot 0 the one clicked again later, redraws, and scrolls the
    /// list back to the top.
    /// </summary>
    public void OnTouch_ActiveTab()
    {
        if (curTab == SKILLTAB.Active)
            return;

        if (listActiveSkill.Count > 0)
        {
            selectSkill = listActiveSkill[0];
        }

        preSelectSkillIndex = 0;
        UpdateSkillManagement(SKILLTAB.Active);

        if(grid != null)
            if (grid.transform.parent.GetComponent<UIScrollView>() != null)
                grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    public void OnTouch_PassiveTab()
    {
        // Both the passive and transform views count as already being on the passive tab.
        if (curTab == SKILLTAB.Passive || curTab == SKILLTAB.Metamorphosis)
            return;

        select_passiveTap = 0;
        // Expects passive group key 0 to exist.
        if (dicPassiveGroupInfo[select_passiveTap].Count > 0)
        {
            selectSkill = dicPassiveGroupInfo[select_passiveTap][0];
        }

        preSelectSkillIndex = 0;
        UpdateSkillManagement(SKILLTAB.Passive);

        if (grid != null)
            if (grid.transform.parent.GetComponent<UIScrollView>() != null)
                grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Opens the equip popup with the current selection, the live equip map and the character id,
    /// then advances the tutorial if one is running.
    /// </summary>
    public void OnTouch_SkillSetting()
    {
        OpenPopup_SkillSetting(selectSkill, dicEquipSkill, curCharId);

        if (TutorialManager.instance.IsTutorial())
            TutorialManager.instance.TouchTutorialNextStep();
    }

    /// <summary>
    /// When no points can be bought, it shows the limit tooltip instead of the popup.
    /// </summary>
    public void OnClick_OpenBuyPoint()
    {
        int point = GetPossibleBuyPoint();
        if (point == 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Skill_Point_Buy_Max"));
            return;
        }

        OpenPopup_BuyPoint(point);
    }

    /// <summary>
    /// Reset is offered only when some points are in use. The popup gets the current selection.
    /// </summary>
    public void OnClick_ResetPoint()
    {
        if (curUseSkillPoint == 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Skill_Reset_Noting"));
            return;
        }

        OpenPopup_ResetPoint(selectSkill);
    }

    /// <summary>
    /// Asks for confirmation first. The cancel side gets no callback, and UpgradeSkillLevel is
    /// passed in the position that matches the accept label.
    /// </summary>
    public void OnClick_OpenUpgradeSkill()
    {
        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Skill_Tab_2"),
                                                      CommonMethod.GetLocalText("IDS_Skill_Tab_2_Desc"),
                                                      CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
                                                      CommonMethod.GetLocalText("IDS_System_Button_Accept"),
                                                      null,
                                                      UpgradeSkillLevel);
    }

    /// <summary>
    /// Closes every open UI before opening the shop, with the shop category set on CommonMethod
    /// beforehand.
    /// </summary>
    public void OnClick_TopMenu_Gold()
    {
        if (SupportManager.instance != null)
        {
            SupportManager.instance.AllClose();
            CommonMethod.showshopcategory = 5;
            SupportManager.instance.OpenShop();
        }
    }

    public void OnClick_TopMenu_GreenRuby()
    {
        
        if (SupportManager.instance != null)
        {
            SupportManager.instance.AllClose();
            CommonMethod.showshopcategory = 2;
            SupportManager.instance.OpenShop();
        }
    }

    /// <summary>
    /// The helper opens only when SupportManager exists, even though the call itself goes through
    /// CommonMethod.
    /// </summary>
    public void OnClick_TopMenu_Helper()
    {
        if (SupportManager.instance != null)
            CommonMethod.CallHelper(HelperType.SKILL_MANAGER);
    }

    #endregion

    #region Complete 관리

    /// <summary>
    /// After the server confirms new equips, it reloads the equip map, redraws the active tab,
    /// shows the equip condition tooltip and updates the stage-ready icons. Action buttons are
    /// refreshed only when the world map packet manager exists.
    /// </summary>
    public void Complete_EquipSkills()
    {
        UpdateEquipSkills();
        UpdateSkillManagement(SKILLTAB.Active);

        // 액티브 스킬 세팅이 바뀌면 카운트가 바뀌므로 중간 팝업을 띄워준다.
        string txt = CommonMethod.GetLocalText("IDS_Skill_EquipCondition");
        CommonMethod.CreateEventOpenTooltip(txt);

        if (UI_StageReady.instance != null)
            UI_StageReady.instance.UpdateSkillIcon();

        if (WorldMap_PacketManager.instance == null)
            return;

        if (NetworkData.UserInfo.instance != null)
            CommonMethod.UpdateActionButtons(NetworkData.UserInfo.instance.data.LeaderCharater);
    }

    /// <summary>
    /// After a skill upgrade, it reloads in order: the lists first, so UpdateSelectRune can search
    /// them; then the selection, the equips and the points. It then redraws the current tab and
    /// clicks the remembered slot again. The awaken sound plays when UpdateSelectSkill raised
    /// upgradeSkill, and the upgrade sound otherwise.
    /// </summary>
    public void Complete_ImproveSkill()
    {
        UpdateSkillInfos();
        UpdateSelectSkill();
        UpdateEquipSkills();
        SetCharacterSkillPoint();

        if (curTab == SKILLTAB.Active)
        {
            UpdateSkillManagement(SKILLTAB.Active);

            // 현재 슬롯 강제 클릭.
            UI_SkillSlot slot = listObjectSlot[preSelectSkillIndex].GetComponent<UI_SkillSlot>();

            if (upgradeSkill == true)
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_AWAKEN));
                upgradeSkill = false;
            }
            else
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_UPGRADE));
            }

            slot.OnClick();
        }
        else if (curTab == SKILLTAB.Passive)
        {
            UpdateSkillManagement(SKILLTAB.Passive);

            // On passive and transform tabs, only a raised upgradeSkill makes it click
            // preUpgradSkill again.
            if (upgradeSkill)
            {
                upgradeSkill = false;

                if (preUpgradSkill != null)
                {
                    preUpgradSkill.OnClick_PassiveSlot();
                    preUpgradSkill = null;
                }

                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_AWAKEN));
            }
            else
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_UPGRADE));
            }
        }
        else if (curTab == SKILLTAB.Metamorphosis)
        {
            UpdateSkillManagement(SKILLTAB.Metamorphosis);

            if (upgradeSkill)
            {
                upgradeSkill = false;

                if (preUpgradSkill != null)
                {
                    preUpgradSkill.OnClick_MetamorphosisSlot();
                    preUpgradSkill = null;
                }

                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_AWAKEN));
            }
            else
            {
                SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_UPGRADE));
            }
        }
    }

    /// <summary>
    /// Same reload order as Complete_ImproveSkill, but it always redraws the rune tab and plays the
    /// upgrade sound.
    /// </summary>
    public void Complete_ImproveRune()
    {
        UpdateSkillInfos();
        UpdateSelectSkill();
        UpdateEquipSkills();
        SetCharacterSkillPoint();

        // 룬 강화 => 룬 탭으로 갱신해야 InitDesc_Rune에 selectRune가 적용됨.
        UpdateSkillManagement(SKILLTAB.Rune);
        // Cleared without checking, so a flag raised by UpdateSelectSkill here does not change the
        // sound of the next skill upgrade.
        upgradeSkill = false;
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SKILL_UPGRADE));
    }

    /// <summary>
    /// After a partial reset it reloads everything and redraws. The rune tab falls back to the
    /// active tab, and the remembered slot is clicked again. It clears upgradeSkill and closes the
    /// reset popup last.
    /// </summary>
    public void Complete_ResetPartSkill()
    {
        UpdateSkillInfos();
        UpdateSelectSkill();
        UpdateEquipSkills();
        SetCharacterSkillPoint();

        if (curTab == SKILLTAB.Active || curTab == SKILLTAB.Rune)
        {
            UpdateSkillManagement(SKILLTAB.Active);

            UI_SkillSlot slot = listObjectSlot[preSelectSkillIndex].GetComponent<UI_SkillSlot>();

            if (slot != null)
            {
                slot.OnClick();
            }
        }
        else if (curTab == SKILLTAB.Passive)
        {
            UpdateSkillManagement(SKILLTAB.Passive);

            if (preUpgradSkill != null)
            {
                preUpgradSkill.OnClick_PassiveSlot();
                preUpgradSkill = null;
            }
        }
        else if (curTab == SKILLTAB.Metamorphosis)
        {
            UpdateSkillManagement(SKILLTAB.Metamorphosis);

            if (preUpgradSkill != null)
            {
                preUpgradSkill.OnClick_MetamorphosisSlot();
                preUpgradSkill = null;
            }
        }

        upgradeSkill = false;
        ClosePopup_ResetPoint();
    }

    /// <summary>
    /// After a full reset it reloads and redraws the tab, with Rune falling back to Active. The
    /// slot at preSelectSkillIndex is clicked on every tab, including passive tabs, where the list
    /// holds group slots.
    /// </summary>
    public void Complete_ResetAllSkill()
    {
        UpdateSkillInfos();
        UpdateSelectSkill();
        UpdateEquipSkills();
        SetCharacterSkillPoint();

        if (curTab == SKILLTAB.Active || curTab == SKILLTAB.Rune)
        {
            UpdateSkillManagement(SKILLTAB.Active);
        }
        else if (curTab == SKILLTAB.Passive)
        {
            UpdateSkillManagement(SKILLTAB.Passive);
        }
        else if (curTab == SKILLTAB.Metamorphosis)
        {
            UpdateSkillManagement(SKILLTAB.Metamorphosis);
        }

        UI_SkillSlot slot = listObjectSlot[preSelectSkillIndex].GetComponent<UI_SkillSlot>();

        if (slot != null)
        {
            slot.OnClick();
        }

        upgradeSkill = false;
        ClosePopup_ResetPoint();
    }

    /// <summary>
    /// A purchase changes only the point counts, so the skill lists are not rebuilt before the
    /// redraw. Rune falls back to Active.
    /// </summary>
    public void Complete_BuyPoint()
    {
        SetCharacterSkillPoint();

        if (curTab == SKILLTAB.Active || curTab == SKILLTAB.Rune)
        {
            UpdateSkillManagement(SKILLTAB.Active);
        }
        else if (curTab == SKILLTAB.Passive)
        {
            UpdateSkillManagement(SKILLTAB.Passive);
        }
        else if (curTab == SKILLTAB.Metamorphosis)
        {
            UpdateSkillManagement(SKILLTAB.Metamorphosis);
        }

        ClosePopup_BuyPoint();
        string title = CommonMethod.GetLocalText("IDS_Skill_Point_Buy_Success");
        CommonMethod.CreateEventOpenTooltip(title);
    }

    /// <summary>
    /// Passes the skill book panel only the entries that are not null and carry skill_book data.
    /// </summary>
    public void Complete_SkillSecretBookInfo(List<CommonClass.ItemInfo> _listData)
    {
        List<SecretBook> _list = new List<SecretBook>();

        for (int i = 0; i < _listData.Count; ++i)
        {
            if (_listData[i] == null)
                continue;

            if (_listData[i].skill_book == null)
                continue;

            _list.Add(_listData[i].skill_book);
        }

        if (panel_skillBook != null)
            panel_skillBook.UpdateSkillBookList_MMO(_list);
    }

    /// <summary>
    /// Marks the newly equipped book in the inventory, attaches it to the skill in the character
    /// data and removes it from the book list. The book it replaced, if any, is marked unequipped
    /// and added back to the list. The shared refresh runs last.
    /// </summary>
    public void Complete_EquipSkillSecretBook_MMO(MMO.Receive_Inven_SkillBook_EquipItem _result)
    {
        CommonClass.ItemInfo info = GameItem.instance.GetInventoryItem((long)_result.info.item_DB_index);
        if (info != null)
        {
            GameItem.instance.SetInventoryItem_EquipInfo((long)_result.info.item_DB_index, true);
            NetworkData.UserInfo.instance.UpdateUnitData_EquipSkillBook((int)_result.info.skill_id, info.skill_book);

            if (panel_skillBook != null)
                panel_skillBook.RemoveSkillBookInfo((long)_result.info.item_DB_index);
        }

        CommonClass.ItemInfo beforeInfo = GameItem.instance.GetInventoryItem((long)_result.info.unEquipItem_DB_index);
        if (beforeInfo != null)
        {
            GameItem.instance.SetInventoryItem_EquipInfo((long)_result.info.unEquipItem_DB_index, false);

            if (panel_skillBook != null)
                panel_skillBook.AddSkillBookInfo(beforeInfo.skill_book);
        }

        Complete_EquipSkillSecretBook();
    }

    /// <summary>
    /// Marks the book unequipped, detaches it from the skill in the character data and returns it
    /// to the book list, then runs the shared refresh.
    /// </summary>
    public void Complete_UnEquipSkillSecretBook_MMO(MMO.Receive_Inven_SkillBook_UnEquipItem _result)
    {
        CommonClass.ItemInfo info = GameItem.instance.GetInventoryItem((long)_result.info.item_DB_index);
        if (info != null)
        {
            GameItem.instance.SetInventoryItem_EquipInfo((long)_result.info.item_DB_index, false);
            NetworkData.UserInfo.instance.UpdateUnitData_UnEquipSkillBook((int)_result.info.skill_id);

            if (panel_skillBook != null)
                panel_skillBook.AddSkillBookInfo(info.skill_book);
        }

        Complete_EquipSkillSecretBook();
    }

    /// <summary>
    /// Rebuilds the selection from FindEquipSkill for the same ID before reloading, then redraws
    /// the active tab and reopens the book panel on the inventory view. The panel gets the selected
    /// skill's BookInfo, or null when there is none.
    /// </summary>
    public void Complete_EquipSkillSecretBook()
    {
        if (selectSkill != null)
        {
            CSkillV select = NetworkData.UserInfo.instance.FindEquipSkill(selectSkill.ID);
            selectSkill = null;
            // The new object is built from the lookup result. UpdateSelectSkill below then rebinds
            // selectSkill to the character's own object whenever the ID is found there.
            selectSkill = new CSkillV(select);
        }

        UpdateSkillInfos();
        UpdateSelectSkill();
        UpdateEquipSkills();

        UpdateSkillManagement(SKILLTAB.Active);

        if (panel_skillBook != null)
        {
            panel_skillBook.ClearMultiSelectItem();
            if (selectSkill != null && selectSkill.BookInfo != null)
            {
                panel_skillBook.InitSkillBook(selectSkill.ID, selectSkill.BookInfo, SkillBook_InvenTab.INVEN);
            }
            else
            {
                panel_skillBook.InitSkillBook(selectSkill.ID, null, SkillBook_InvenTab.INVEN);
            }
        }
    }

    /// <summary>
    /// Removes every sold item from the inventory first, then from the book panel. Entries equal to
    /// 0 are skipped for the panel only.
    /// </summary>
    public void Complete_SellSkillSecretBook_MMO(MMO.Receive_Inven_SkillBook_SellItem _result)
    {
        for (int i = 0; i < _result.item_list.Count; ++i)
        {
            GameItem.instance.RemoveInventoryItemData((long)_result.item_list[i]);
        }

        for (int i = 0; i < _result.item_list.Count; ++i)
        {
            if (_result.item_list[i] == 0)
                continue;

            if (panel_skillBook != null)
                panel_skillBook.RemoveSkillBookInfo((long)_result.item_list[i]);
        }
        Complete_SellSkillSecretBook();
    }

    /// <summary>
    /// Clears the multi-select and redraws the book panel for the current selection without
    /// reloading skill data.
    /// </summary>
    public void Complete_SellSkillSecretBook()
    {
        if (panel_skillBook != null)
        {
            panel_skillBook.ClearMultiSelectItem();

            if (selectSkill != null && selectSkill.BookInfo != null)
            {
                panel_skillBook.InitSkillBook(selectSkill.ID, selectSkill.BookInfo, SkillBook_InvenTab.INVEN);
            }
            else
            {
                panel_skillBook.InitSkillBook(selectSkill.ID, null, SkillBook_InvenTab.INVEN);
            }
        }
    }

    #endregion

    /// <summary>
    /// Binds the three currency labels inside UIBody and returns false at the first one missing.
    /// LB_CashNum goes to lbCrystal and LB_CashNum_2 goes to lbCash, and TopInfoSetting fills them
    /// to match that pairing.
    /// </summary>
    private bool TopInfoObjSetting()
    {
        Transform trans = null;

        trans = UIBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - LB_GoldNum is null");
            return false;
        }
        lbGold = trans.GetComponent<UILabel>();
        if (lbGold == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - LB_GoldNum - UILabel Component is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - LB_CashNum is null");
            return false;
        }
        lbCrystal = trans.GetComponent<UILabel>();
        if (lbCrystal == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - LB_CashNum - UILabel Component is null");
            return false;
        }

        trans = null;

        trans = UIBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2");
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - LB_CashNum_2 is null");
            return false;
        }
        lbCash = trans.GetComponent<UILabel>();
        if (lbCash == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - LB_CashNum_2 - UILabel Component is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes comma-grouped gold, cash and crystal amounts, and only when the user data is loaded.
    /// </summary>
    public void TopInfoSetting()
    {
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (lbGold != null)
                lbGold.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            if (lbCash != null)
                lbCash.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
            if (lbCrystal != null)
                lbCrystal.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
        }
    }

    //ScrollView AutoProgressing Control.
    public void ScrollVeiwState(bool value)
    {
        if (value == false)
        {
            SkillScr.ResetPosition();
        }

        SkillScr.enabled = value;
    }

    /// <summary>
    /// The cooldown is taken before CheckPoint, so a rejected upgrade still blocks new requests for
    /// 0.5 s. The rune tab sends 1 with the skill and rune IDs, and every other tab sends 0 with
    /// the skill ID and a rune ID of 0. Nothing is sent when the world map packet manager is
    /// absent.
    /// </summary>
    public void UpgradeSkillLevel()
    {
        if (instance.SetSendPacket() == false)
            return;

        if (curTab == SKILLTAB.Rune)
        {
            if (CheckPoint())
            {
                if (WorldMap_PacketManager.instance != null)
                    WorldMap_PacketManager.instance.SendPacket(new Request_Skill_LevelUp(WorldMap_CM_Protocol.CM_SKILL_LEVELUP, 1, selectSkill.ID, selectRune.ID));
            }

        }
        else
        {
            if (CheckPoint())
            {
                if (WorldMap_PacketManager.instance != null)
                    WorldMap_PacketManager.instance.SendPacket(new Request_Skill_LevelUp(WorldMap_CM_Protocol.CM_SKILL_LEVELUP, 0, selectSkill.ID, 0));
            }
        }
    }
}
