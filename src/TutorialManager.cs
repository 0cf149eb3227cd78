/*
 * Runs the game's guided tutorials from one MonoBehaviour in two modes: a scripted in-game battle
 * tutorial played in its own scene, and out-of-game menu and dungeon tutorials started by quests.
 * Both modes load a tutorial group from the tutorial table into TutorialInfo, build or reuse the
 * NGUI tutorial prefab, and step through its conversation lines with NextStep, FadeIn and FadeOut,
 * which hand control to each other through NGUI tween finish callbacks. Out-of-game tutorials can
 * switch into a touch phase that shows numbered overlay objects one at a time through
 * TouchTutorialNextStep, until TouchTutorialStop either ends the run or starts the next talk
 * group. The in-game mode is a state machine over InGameTutorial, moved on by IngameTutoNext and
 * by success callbacks from stage events. TutorialEnd is the shared teardown: it destroys the
 * tutorial UI and character instances, clears OutGameOBJ and records the quest tutorial as
 * complete.
 */
#define ENABLE_LOGS2

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;
using RENNOTIA;

public class TutorialManager : MonoBehaviour
{
    #region Variable

    #region Setting
    /// <summary>
    /// Singleton reference assigned by Initialize; other code reaches the manager through it.
    /// </summary>
    public static TutorialManager instance;
    public RES_INIT userdata;
    private bool IsTutorialState;                                        // 튜토리얼 중인가?
    /// <summary>
    /// Reset to false by Initialize and returned by IsFinish.
    /// </summary>
    private bool IsFinished = false;
    /// <summary>
    /// True while a conversation line is on screen (set in FadeIn, cleared in FadeOut) and during
    /// the InGameTutorialMoveArea pause. TutorialButtonCheck returns false while it is set, so
    /// tutorial buttons are refused in that time.
    /// </summary>
    public bool TalkState;
    /// <summary>
    /// True while the overlay touch phase runs or is armed to run next. StartOutTutorial reads it
    /// to skip the talk and open the overlays first, and TouchTutorialNextStep does nothing while
    /// it is false.
    /// </summary>
    public bool TouchTutorialState = false;
    public bool MaxSkillEventCheck;
    /// <summary>
    /// While true, Update keeps the NPC talk button pinned to the NPC's on-screen position every
    /// frame.
    /// </summary>
    private bool TalkBoxCheck = false;
    private bool IsGift;
    /// <summary>
    /// True from InGameTutorialStart until TutorialSceneLoadEnd finishes; TutorialCriticalExit
    /// returns without doing anything while it is set.
    /// </summary>
    private bool FirstTutorialState;
    /// <summary>
    /// Set through TutorialFreeCheck. At gacha touch step 3 it ends the touch phase early and is
    /// cleared.
    /// </summary>
    private bool FreeGachaCheck;
    /// <summary>
    /// Records whether the game was already paused when the exit popup opened, so cancelling only
    /// unpauses a pause that ExitButtonClick itself made.
    /// </summary>
    private bool TimeCheck;

    /// <summary>
    /// Index of the current conversation line inside the current TutorialData; it indexes all the
    /// parallel per-line lists (Descript, Sprite1-3, Pivot1-3, CharPosition) together.
    /// </summary>
    private int SceneStep = 0;
    /// <summary>
    /// Index of the current row in TutorialInfo.lstTutorialData. Row IDs from the table are
    /// 1-based, so row ID n sits at index n - 1.
    /// </summary>
    private int TutorialStep = 0;
    /// <summary>
    /// Index into Sprite2Obj of the next picture to show in an out-game talk; it grows by one for
    /// each line whose Sprite1 is not "0".
    /// </summary>
    private int SpriteStep = 0;
    /// <summary>
    /// Group built by TableSetting; NextStep returns at once while it is null.
    /// </summary>
    private TutorialGroupData TutorialInfo = null;
    /// <summary>
    /// Quest tutorial kinds already finished in this session. QuestTutorialStart refuses to start
    /// any kind listed here; TutorialEnd and SetTutorialComplete add entries and
    /// ResetTutorialComplete empties it.
    /// </summary>
    private List<QuestTutorial> TutorialCompleteList = new List<QuestTutorial>();

    /// <summary>
    /// Which side is speaking. Its values also index FadeChecker, where Right is 0 and Left is 1,
    /// the reverse of TweenCom (Left_Character 0, Right_Character 1). FadeChecker must therefore
    /// always be indexed through AniDirection, and aniCom and tutorialCharObj through TweenCom.
    /// </summary>
    public enum AniDirection 
    { 
        Right,
        Left,
        None
    }

    #endregion
    #region Basic
    private UIButton SkipButton = null;
    private UIButton TutorialSkipButton = null;
    private UIButton NextButton = null;
    private GameObject BG = null;
    private GameObject tutorialUi = null;
    private GameObject InGameTutorialSubUi = null;
    private TweenPosition TutorialNpctw = null;
    private GameObject NpcTalkBox = null;
    private UILabel TuorialInfolabel;
    private UILabel TutorialInfoTitle;
    private UILabel tutorialdiscriptLable = null;
    /// <summary>
    /// The three NGUI position tweens, indexed by TweenCom: left character point, right character
    /// point and description box. FadeIn plays them forward and FadeOut in reverse, and finish
    /// callbacks registered on them carry the conversation from line to line.
    /// </summary>
    private TweenPosition[] aniCom = new TweenPosition[3];
    /// <summary>
    /// True while the matching element is shown. Slots 0 and 1 are addressed by AniDirection (0 =
    /// Right, 1 = Left) and slot 2 by TweenCom.Descript. AniDirection.None is also 2, so the centre
    /// character has no flag of its own.
    /// </summary>
    private bool[] FadeChecker = new bool[3];
    /// <summary>
    /// IN is the in-game battle tutorial and OUT the out-game tutorials. The numeric value times
    /// 100 plus a tutorial number forms the table key for the all-skip flag in TutorialSceneLoad,
    /// e.g. OUT (2) with MARBLE (9) gives 209.
    /// </summary>
    private enum TutorialType
    {
        NONE,
        IN,
        OUT,
    }
    /// <summary>
    /// Slot index for aniCom, tutorialCharPivot, tutorialCharObj and tutorialCharName; Max is the
    /// number of tween slots.
    /// </summary>
    private enum TweenCom
    {
        Left_Character,
        Right_Character,
        Descript,
        Max
    }
    /// <summary>
    /// Chooses which branch NextStep, DescriptSetting, FadeOut and Skip take. StartOutTutorial sets
    /// OUT and InGameTutorialStart sets IN.
    /// </summary>
    private TutorialType SelectTutoType = TutorialType.IN;
    private AniDirection aniDirection = AniDirection.None;
    #endregion
    #region OutGameTutorial
    /// <summary>
    /// Numbering of out-game tutorials. StartOutTutorial keeps table id % 100 as this value, so 207
    /// becomes SKILL_BOOK (7) and 997 becomes EXIT (97). Only values up to MARBLE (9) can own a
    /// picture group in OutGameOBJ.
    /// </summary>
    private enum OutGameTutorial
    {
        NONE = -1,
        TALK_SUPPRESS,
        TALK_ASCETICISM,
        TALK_TOWER,
        TALK_MEMORY,
        TALK_PVE,
        SKILL,
        SKILL_TOUCH,
        SKILL_BOOK,
        INVEN,
        MARBLE,
        POTION,
        POTION_EQUIP,
        STAT,
        QUIST_EQUIP,
        BUFF_EQUIP,
        WEAPON_EQUIP,
        QUEST_CHARGE,
        QUEST_EXIT,
        QUEST_CHARGE_TALK,
        QUEST_GRADE,
        MAKE_ITEM,
        NICKNAME_ATTACH,
        COLLECTIONBOOK,
        GUILD,
        MARKET,
        TOUCH_SUPPRESS,
        TOUCH_ASCETICISM,
        TOUCH_MINE,
        TOUCH_TOWER,
        TOUCH_MEMORY,
        TOUCH_PVE,
        TOUCH_PVP,
        WEAPON_REINFORCE,
        WEAPON_COMBINE,
        USE_NORMAL_SKILL,
        USE_SPECIAL_SKILL,
        USE_DEMON_SKILL,
        WEAPON_ENCHANT,
        EXIT = 97,
        GACHA = 99,
    }
    /// <summary>
    /// The out-game tutorial now running; TutorialEnd branches on it to choose the follow-up phase.
    /// </summary>
    private OutGameTutorial OutTutoState = OutGameTutorial.NONE;
    /// <summary>
    /// Picture groups under Camera/Out, keyed by tutorial, registered once when the UI prefab is
    /// built. It must be emptied whenever tutorialUi is destroyed, because Dictionary.Add throws on
    /// a key that is already present when the UI is built again.
    /// </summary>
    private Dictionary<OutGameTutorial, GameObject> OutGameOBJ;
    /// <summary>
    /// Children named "0", "1", … of the current picture group. DescriptSetting shows one of them
    /// for each line that has a picture.
    /// </summary>
    private List<GameObject> Sprite2Obj;
    /// <summary>
    /// Quest-side tutorial kinds read from the quest_tutorial column. Some values match
    /// OutGameTutorial numbers (Marble and MARBLE are both 9, WeaponEnchant and WEAPON_ENCHANT both
    /// 37), but most do not (Potion is 1, POTION is 10).
    /// </summary>
    public enum QuestTutorial
    {
        None = 0,
        Potion = 1,
        Gacha,
        Skill,
        PotionEquip,
        Stat,
        BuffEquip,
        QuestEquip,
        WeaponEquip,
        Marble,
        Exit,
        QuestCharge,
        QuestExit,
        QuestGrade,
        MakeItem,
        NickNameAttach,
        CollectionBook,
        GuildGuide,
        Market,
        Suppress = 20,
        Asceticism,
        Mine,
        Tower,
        Memory,
        Pve,
        Pvp,
        WeaponReinforce = 32,
        WeaponCombine,
        UseNormalSkill,
        UseSpecialSkill,
        UseDemonSkill,
        WeaponEnchant,
    }
    /// <summary>
    /// The quest tutorial in progress. It picks the overlay texts and the per-step rules of the
    /// touch phase, and TutorialEnd records it as complete.
    /// </summary>
    private QuestTutorial QuestTutorialState = QuestTutorial.None;
    #endregion
    #region TouchTutorial
    /// <summary>
    /// Index of the next overlay TouchTutorialNextStep will show. It is incremented after each
    /// display, so without a jump it equals the number of overlays already shown.
    /// </summary>
    private int TouchTutorialStep = 0;
    /// <summary>
    /// Overlay objects of the touch phase, in child-name order "0".."n-1", all hidden between
    /// steps.
    /// </summary>
    private List<GameObject> TouchTutorialObj = new List<GameObject>();
    /// <summary>
    /// Labels found under each overlay's ButtonBox. Only children that have a UILabel add one, so
    /// indices match TouchTutorialObj only when every overlay has its label.
    /// </summary>
    private List<UILabel> TouchTutorialLabel = new List<UILabel>();
    #endregion

    #region IntroUI
    /// <summary>
    /// References into the area-name intro prefab. The AreaName tween chain uses them, and
    /// EndAreaNaumUI discards them.
    /// </summary>
    public class InTutoIntroUI_Data
    {
        public GameObject MainObj;
        public TweenPosition[] DarkImg = new TweenPosition[2];
        public TweenAlpha MainDarkImg;
        public TweenAlpha MainNameObj;
        public TweenPosition[] AngleObj = new TweenPosition[2];
        public TweenAlpha NameObj;
        public UILabel[] NameLabel = new UILabel[2];
    }
    private InTutoIntroUI_Data IntroAni;
    private GameObject TutorialEventObj;
    /// <summary>
    /// Class of the current character; FadeInCharacter picks the equipment set from it.
    /// </summary>
    private E_CHARACTER characterType;
    /// <summary>
    /// Weapon hit area of the player character; AttackAreaDataReset clears its targets.
    /// </summary>
    private UnitWeaponArea WeaponArea;
    private PC_AI AIState;
    /// <summary>
    /// Player unit controller found in FadeInCharacter. MOVE_AREA forces it idle and NpcPointLook
    /// places the guide arrow at its position.
    /// </summary>
    private PlayerUnitController2 unitCon;
    private BoxCollider autoMovebtnColl;
    private BoxCollider AutoMoveButtonBox;
    #endregion

    #region SubUI
    /// <summary>
    /// Index into TuorialSubImg, the highlight images over in-game buttons; Max is their count.
    /// </summary>
    public enum SubUIImg
    {
        Attack,
        Escape,
        Shinmu,
        Skill,
        Max,
    }
    /// <summary>
    /// Index into TutorialSubImg2 and TutorialSubImgLabel, the text boxes placed next to those
    /// buttons.
    /// </summary>
    public enum SubUIImg2
    {
        Attack_Small,
        Attack_Big,
        Escape_Small,
        Escape_Big,
        Shinmu,
        Skill,
        Attack_Charge,
        Max
    }
    private GameObject IngameTutoTooltipObj;
    private UILabel IngameTutoTooltipLabel;
    private int ComboPushCnt = 0;
    private bool ComboPushCh = false;
    /// <summary>
    /// BossCutSceneEnd calls FinishBossCut on the boss event only while this is true.
    /// </summary>
    private bool TestCheck = false;
    /// <summary>
    /// Makes FirstGuideEffect show guide effect 0 at most once per in-game run.
    /// </summary>
    private bool FirstGuideEffectCh = false;
    #endregion

    #region NPC
    /// <summary>
    /// While true, Update turns the guide arrow from the player toward the NPC each frame.
    /// </summary>
    private bool GuidePointCh = false;
    private UILabel[] tutorialCharName = new UILabel[2];
    /// <summary>
    /// Parents for character instances: left point, right point and centre point (index 2).
    /// </summary>
    private GameObject[] tutorialCharPivot = new GameObject[3];
    private GameObject GuidePoint;
    private Vector3 talkButtonPosition;
    private Vector3 NickNamePosition;
    /// <summary>
    /// Offset added to the NPC points before projecting them to the screen; TutorialNpcSetting sets
    /// it to zero.
    /// </summary>
    private Vector3 pivot;
    #endregion

    #region GrabTutorial
    /// <summary>
    /// Whether the "in grab range" text is shown. GrabRangeIn and GrabRangeOut only rewrite the
    /// text when this flips.
    /// </summary>
    private bool GrabTextState = false;
    #endregion

    #region AutoGacha
    /// <summary>
    /// Set when the gacha touch phase ends; GachaCloseTuto then starts the exit talk once and
    /// clears it.
    /// </summary>
    private bool GachaTutoCh = false;
    #endregion

    #region BuffTutorial
    /// <summary>
    /// Set for the Stat quest. When the Exit touch phase ends it makes TutorialEnd run with the
    /// STAT state instead of NONE.
    /// </summary>
    private bool TouchBackDouble = false;
    #endregion

    #region MarbleTutorial
    /// <summary>
    /// Set by QuestTutorialStart for Marble and cleared by TutorialEnd on the first talk end, so
    /// the first end opens the touch phase and the second completes the quest.
    /// </summary>
    private bool MarbleTutoCh = false;
    #endregion

    #region MarketTutorial
    /// <summary>
    /// In the market tutorial the first NextStep shows the talk and sets this flag, and the next
    /// NextStep ends it. TouchTutorialNextStep stops the touch phase at steps 2 to 4 while it is
    /// false.
    /// </summary>
    private bool MarketTutoTalkCh = false;
    #endregion

    /// <summary>
    /// Stages of the in-game battle tutorial in play order, moved on by IngameTutoNext and by the
    /// success callbacks.
    /// </summary>
    public enum InGameTutorial
    {
        NONE,
        START,
        FIRST_NPC_TALK_PUSH,
        FIRST_NPC_TALK,
        NORMAL_ATTACK,
        CHARGE_ATTACK,
        SKILL,
        THIRD_FREE_BATTLE,
        MOVE_AREA,
        GRAB,
        BOSS_FREE_BATTLE,
        BOSS_TALK,
        ESCAPE,
        BOSS_FREE_BATTLE_2,
        SHINMU,
        END
    }
    private InGameTutorial InTutoState = InGameTutorial.NONE;
    /// <summary>
    /// Loaded character prefabs keyed by asset path, so each path is loaded only once; the
    /// instances themselves live in tutorialCharObj.
    /// </summary>
    private Dictionary<string, ConversationCharData> CharPool = new Dictionary<string, ConversationCharData>();
    /// <summary>
    /// The character instance shown in each slot: left, right and centre.
    /// </summary>
    private ConversationCharData[] tutorialCharObj = new ConversationCharData[3];
    /// <summary>
    /// Stage event of the current in-game step. Methods cast it explicitly to Event_Stage_Tutorial
    /// or Event_Stage_Boss, and such a cast throws InvalidCastException if the stored event is of
    /// another type.
    /// </summary>
    private Event_Stage CurrTutorialEvent;
    /// <summary>
    /// Index into EventButtons, the in-game buttons that AutoBtnOff finds and hides.
    /// </summary>
    private enum EventButton
    {
        Escape,
        Shinmu,
        Skill0,
        Skill1,
        Skill2,
        Charge,
        Max
    }
    private GameObject TutorialNpc;
    private GameObject nickNameLabel;
    private GameObject nickNamePos;
    public float ChaseDis = 50f;
    private GameObject[] EventButtons = new GameObject[6];
    private UISprite[] TuorialSubImg = new UISprite[4];
    private GameObject[] TutorialSubImg2 = new GameObject[7];
    private UILabel[] TutorialSubImgLabel = new UILabel[7];
    private UISprite[] ingameTutoTooltipBg = new UISprite[2];
    public bool IsHold;
    public bool bossEventCheck = false;
    /// <summary>
    /// Index into ButtonEffect; Max is the array size.
    /// </summary>
    private enum btnEffect
    {
        Escape,
        Guard,
        Charge,
        Base,
        Max
    }
    private GameObject[] ButtonEffect = new GameObject[(int)btnEffect.Max];

    #region Effect
    /// <summary>
    /// Children "0", "1" and "2" of GuideEffectPos. Effect 0 appears at the first normal attack,
    /// effect 1 on entering MOVE_AREA and effect 2 after the grab succeeds.
    /// </summary>
    private GameObject[] GuideEffect = new GameObject[3];

    #endregion
    #endregion

    #region MonoBehaviour
    /// <summary>관련 초기값 설정</summary>
    public bool Initialize()
    {
        // Makes this the singleton, resets the run flags and creates the collections the out-game
        // path needs. A second manager destroys only its own component; Destroy is deferred to the
        // end of the frame, so the resets below still run on it. Both loaders return true, so the
        // result is true.
        if (instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            Destroy(this);
        }

        IsTutorialState = false;
        IsFinished = false;
        TutorialStep = 0;
        IsTutorialSkip = false;

        // These are created here and not at declaration, so AniAllOff and TutorialSceneLoad need
        // Initialize to have run first.
        OutGameOBJ = new Dictionary<OutGameTutorial, GameObject>();
        Sprite2Obj = new List<GameObject>();

        if (!LoadServerData()) return false;                // Server Data 가져오기
        if (!MyInfoSetting()) return false;             // 튜토리얼에 필요한 캐릭터 정보 셋팅
        return true;
    }

    public void TutorialCriticalExit()
    {
        // Tears down character instances and the tutorial UI on a hard exit. It does nothing
        // between InGameTutorialStart and the end of TutorialSceneLoadEnd, while
        // FirstTutorialState is set.
        if (FirstTutorialState) return;

        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            if (tutorialCharObj[DirCo] != null)
            {
                if (tutorialCharObj[DirCo].obj != null)
                {
                    Destroy(tutorialCharObj[DirCo].obj);
                }

                // Requires meshs to be filled, as DescriptCharacterSetting does for every instance
                // it creates.
                for (int i = 0; i < tutorialCharObj[DirCo].meshs.Length; i++)
                {
                    tutorialCharObj[DirCo].meshs[i] = null;
                }
            }
            tutorialCharObj[DirCo] = null;
        }
        // Emptied together with destroying tutorialUi, so the next TutorialSceneLoad can register
        // the picture groups again.
        if (OutGameOBJ != null)
        {
            OutGameOBJ.Clear();
        }

        IsTutorialState = false;
        Destroy(tutorialUi);
    }

    private void Update()
    {
        // Projects the NPC's icon point from world to screen with the main camera, then from
        // screen back to a world point of the UI camera, so the talk button tracks the NPC on
        // screen.
        if (TalkBoxCheck)
        {
            if (NpcTalkBox != null)
            {
                talkButtonPosition = new Vector3(TutorialNpc.transform.position.x + pivot.x, TutorialNpc.transform.position.y + pivot.y, TutorialNpc.transform.position.z + pivot.z);
                NpcTalkBox.transform.position = UI_Camera.GetCurrentCamera(NpcTalkBox.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(talkButtonPosition));
            }
        }
        if (GuidePointCh)
        {
            if (GuidePoint != null)
            {
                NpcPointLook();
            }
        }
        // The nickname label follows the NPC's NickName child the same way. It uses NpcTalkBox's
        // UI camera, so NpcTalkBox must exist whenever nickNameLabel does.
        if (nickNameLabel != null)
        {
            NickNamePosition = new Vector3(nickNamePos.transform.position.x + pivot.x, nickNamePos.transform.position.y + pivot.y, nickNamePos.transform.position.z + pivot.z);
            nickNameLabel.transform.position = UI_Camera.GetCurrentCamera(NpcTalkBox.transform).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(NickNamePosition));
        }
    }
    #endregion

    #region TutorialSetting
    /// <summary>
    /// Builds the tutorial UI prefab once and caches its parts; later calls reuse it and only redo
    /// the picture-list step. num is the OutGameTutorial number for OUT and 0 for IN. Every lookup
    /// failure logs and returns false with tutorialUi already kept, so a later call skips the
    /// build. The UI is left inactive on return.
    /// </summary>
    private bool TutorialSceneLoad(int num)
    {
        // 튜토리얼 UI를 불러온다.
        if (tutorialUi == null)
        {
            GameObject tutorial = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Tutorial/UI_Tutorial")) as GameObject;
            if (tutorial == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - UI_Tutorial Load Fail");
                return false;
            }
            tutorialUi = tutorial;

            tutorialUi.transform.parent = transform;
            tutorialUi.transform.localPosition = new Vector3(0, 10, 0);

            // 캐릭터 정보창을 불러온다..
            Transform childTransform = tutorialUi.transform.Find("CharacterCamera/LeftPoint/Pivot");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - img_Character_L is null");
                return false;
            }
            // The left and right points each hold a Pivot child for the character and a
            // TweenPosition on the point itself, so one tween slides the whole character.
            tutorialCharPivot[(int)TweenCom.Left_Character] = childTransform.gameObject;
            aniCom[(int)TweenCom.Left_Character] = childTransform.parent.GetComponent<TweenPosition>();

            childTransform = null;
            childTransform = tutorialUi.transform.Find("CharacterCamera/RightPoint/Pivot");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - img_Character_R is null");
                return false;
            }
            tutorialCharPivot[(int)TweenCom.Right_Character] = childTransform.gameObject;
            aniCom[(int)TweenCom.Right_Character] = childTransform.parent.GetComponent<TweenPosition>();

            childTransform = null;
            childTransform = tutorialUi.transform.Find("CharacterCamera/Point/Pivot");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - img_Character is null");
                return false;
            }
            // The centre point has no tween; centre characters are only switched active or
            // inactive.
            tutorialCharPivot[(int)AniDirection.None] = childTransform.gameObject;

            childTransform = null;
            childTransform = tutorialUi.transform.Find("BGCamera");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - BG is null");
                return false;
            }
            BG = childTransform.gameObject;

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Descript");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Camera/Descript is null");
                return false;
            }
            // Disabled so the description box does not play on its own; FadeIn and FadeOut drive
            // it.
            aniCom[(int)TweenCom.Descript] = childTransform.GetComponent<TweenPosition>();
            aniCom[(int)TweenCom.Descript].enabled = false;

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Descript/Speaker_L/Label");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Descript/Speaker_L/Label is null");
                return false;
            }
            tutorialCharName[(int)TweenCom.Left_Character] = childTransform.GetComponent<UILabel>();
            // Speaker name boxes start hidden; DescriptSetting shows the box of the speaking side.
            tutorialCharName[(int)TweenCom.Left_Character].transform.parent.gameObject.SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Descript/Speaker_R/Label");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Descript/Speaker_R/Label is null");
                return false;
            }
            tutorialCharName[(int)TweenCom.Right_Character] = childTransform.GetComponent<UILabel>();
            tutorialCharName[(int)TweenCom.Right_Character].transform.parent.gameObject.SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Asceticism");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Asceticism is null");
                return false;
            }
            // Each picture group is registered with Add, so building again without clearing
            // OutGameOBJ throws ArgumentException on the repeated key.
            OutGameOBJ.Add(OutGameTutorial.TALK_ASCETICISM, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.TALK_ASCETICISM].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Pve");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Pve is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.TALK_PVE, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.TALK_PVE].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Suppress");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Suppress is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.TALK_SUPPRESS, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.TALK_SUPPRESS].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Memory");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Memory is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.TALK_MEMORY, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.TALK_MEMORY].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Tower");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Tower is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.TALK_TOWER, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.TALK_TOWER].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Skill");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Skill is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.SKILL_BOOK, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.SKILL_BOOK].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Inven");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Inven is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.INVEN, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.INVEN].SetActive(false);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Out/Marble");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - Out/Marble is null");
                return false;
            }
            OutGameOBJ.Add(OutGameTutorial.MARBLE, childTransform.gameObject);
            OutGameOBJ[OutGameTutorial.MARBLE].SetActive(false);

            // 튜토리얼 Next 버튼.
            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Descript/SpriteNext");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - SpriteNext is null");
                return false;
            }
            NextButton = childTransform.GetComponent<UIButton>();
            if (NextButton == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - SpriteNext - UIButton Component is null");
                return false;
            }
            // NGUI calls NextStep by method name on this component whenever the next button is
            // clicked.
            EventDelegate Next = new EventDelegate(this, "NextStep");

            NextButton.onClick.Add(Next);

            // 튜토리얼 Skip 버튼.
            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/btn_Skip");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - btn_Skip is null");
                return false;
            }
            SkipButton = childTransform.GetComponent<UIButton>();
            if (SkipButton == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - btn_Skip - UIButton Component is null");
                return false;
            }
            EventDelegate Skip = new EventDelegate(this, "Skip");

            SkipButton.onClick.Add(Skip);

            // 튜토리얼 스킵.
            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/btn_TutorialSkip");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - btn_TutorialSkip is null");
                return false;
            }
            TutorialSkipButton = childTransform.GetComponent<UIButton>();
            if (TutorialSkipButton == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - btn_TutorialSkip - UIButton Component is null");
                return false;
            }

            EventDelegate TutorialSkip = new EventDelegate(this, "TutorialEndSkip");

            TutorialSkipButton.onClick.Add(TutorialSkip);

            // Table key for the all-skip flag: IN (1) with num 0 gives 100, and OUT (2) with
            // MARBLE (9) gives 209. Row 1 of that group decides whether the skip-whole-tutorial
            // button is shown. The flag is read only while building, so a reused UI keeps it.
            int TutoIdx = ((int)SelectTutoType * 100) + num;
            TableDataTutorial<int> tutoSkip = TableManager.instance.tableDataTutorial.GetData(TutoIdx, 1);
            bool ActSwitch = tutoSkip.tuto_all_skip == 0 ? false : true;

            TutorialSkipButton.gameObject.SetActive(ActSwitch);

            childTransform = null;
            childTransform = tutorialUi.transform.Find("Camera/Descript/LabelContent");
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - LabelContent is null");
                return false;
            }
            tutorialdiscriptLable = childTransform.GetComponent<UILabel>();
            if (tutorialdiscriptLable == null)
            {
                LogMgr.LogError(LogEnum.Default, "TutorialManager - TutorialSceneLoad - LabelContent - UILabel Component is null");
                return false;
            }
            // Fills the localized texts of the picture groups just found.
            LabelSetting();
        }

        if (SelectTutoType.Equals(TutorialType.OUT))
        {
            int SpriteCount = 0;
            // Only the eight registered tutorials have groups; SKILL (5) and SKILL_TOUCH (6) fail
            // ContainsKey and get a count of 0. For numbers above MARBLE, or a count of 0,
            // Sprite2Obj is left as it was.
            if (num <= (int)OutGameTutorial.MARBLE)
            {
                if (OutGameOBJ.ContainsKey((OutGameTutorial)num))
                {
                    SpriteCount = OutGameOBJ[(OutGameTutorial)num].transform.childCount;
                }
                else
                {
                    SpriteCount = 0;
                }
            }


            if(SpriteCount > 0)
            {
                Sprite2Obj.Clear();

                // Children are looked up by the names "0".."count-1"; any child named otherwise is
                // skipped, so Sprite2Obj can end up shorter than childCount.
                for (int SpriteIndex = 0; SpriteIndex < SpriteCount; SpriteIndex++)
                {
                    Transform childTransform = null;
                    childTransform = OutGameOBJ[(OutGameTutorial)num].transform.Find(SpriteIndex.ToString());
                    if (childTransform != null)
                    {
                        Sprite2Obj.Add(childTransform.gameObject);
                    }
                }
            }
        }
        
        tutorialUi.SetActive(false);

        return true;
    }

    /// <summary>
    /// Loads the in-game overlay prefab and caches highlight images, text boxes, tooltip, NPC talk
    /// button, auto-move button and exit button, wiring their clicks. It returns false with a log
    /// at the first missing part, leaving earlier parts cached.
    /// </summary>
    private bool SubUIinit()
    {
        // 튜토리얼 UI
        InGameTutorialSubUi = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Tutorial/InGameTutorialSubUI")) as GameObject;
        if (InGameTutorialSubUi == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi Object Load Error");
            return false;
        }
        Transform childTransform = InGameTutorialSubUi.transform.Find("Obj/AttackImg");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackImg Object is null");
            return false;
        }
        TuorialSubImg[(int)SubUIImg.Attack] = childTransform.GetComponent<UISprite>();
        if (TuorialSubImg[(int)SubUIImg.Attack] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackImg - UISprite Component is null");
            return false;
        }

        childTransform = null;
        childTransform = TuorialSubImg[(int)SubUIImg.Attack].transform.Find("Charge");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackImg - Charge Object is null");
            return false;
        }
        // Button effects start hidden; SubUiOnOff turns on the one for the current stage.
        ButtonEffect[(int)btnEffect.Charge] = childTransform.gameObject;
        ButtonEffect[(int)btnEffect.Charge].SetActive(false);

        childTransform = null;
        childTransform = TuorialSubImg[(int)SubUIImg.Attack].transform.Find("Base");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackImg - Base Object is null");
            return false;
        }
        ButtonEffect[(int)btnEffect.Base] = childTransform.gameObject;
        ButtonEffect[(int)btnEffect.Base].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/AttackTextBoxS");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackTextBoxS Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Attack_Small] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Attack_Small] = childTransform.transform.Find("txt_AttackTextBoxS").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Attack_Small].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/AttackTextBoxB");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackTextBoxB Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Attack_Big] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Attack_Big] = childTransform.transform.Find("txt_AttackTextBoxB").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Attack_Big].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/AttackTextBoxC");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackTextBoxC Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Attack_Charge] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Attack_Charge] = childTransform.transform.Find("txt_AttackTextBoxC").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Attack_Charge].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/EscapeImg");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - EscapeImg Object is null");
            return false;
        }
        TuorialSubImg[(int)SubUIImg.Escape] = childTransform.GetComponent<UISprite>();
        if (TuorialSubImg[(int)SubUIImg.Escape] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - EscapeImg - UISprite Component is null");
            return false;
        }

        childTransform = null;
        childTransform = TuorialSubImg[(int)SubUIImg.Escape].transform.Find("Escape");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackImg - Escape Object is null");
            return false;
        }
        ButtonEffect[(int)btnEffect.Escape] = childTransform.gameObject;
        ButtonEffect[(int)btnEffect.Escape].SetActive(false);

        childTransform = null;
        childTransform = TuorialSubImg[(int)SubUIImg.Escape].transform.Find("Guard");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - AttackImg - Guard Object is null");
            return false;
        }
        ButtonEffect[(int)btnEffect.Guard] = childTransform.gameObject;
        ButtonEffect[(int)btnEffect.Guard].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/EscapeTextBoxS");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - EscapeTextBoxS Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Escape_Small] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Escape_Small] = childTransform.transform.Find("txt_ExcapeTextBoxS").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Escape_Small].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/EscapeTextBoxB");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - EscapeTextBoxB Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Escape_Big] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Escape_Big] = childTransform.transform.Find("txt_EscapeTextBoxB").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Escape_Big].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/ShinmuImg");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - ShinmuImg Object is null");
            return false;
        }
        TuorialSubImg[(int)SubUIImg.Shinmu] = childTransform.GetComponent<UISprite>();
        if (TuorialSubImg[(int)SubUIImg.Shinmu] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - ShinmuImg - UISprite Component is null");
            return false;
        }

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/SkillImg");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - SkillImg Object is null");
            return false;
        }
        TuorialSubImg[(int)SubUIImg.Skill] = childTransform.GetComponent<UISprite>();
        if (TuorialSubImg[(int)SubUIImg.Skill] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - SkillImg - UISprite Component is null");
            return false;
        }
        // All four highlight images start hidden until SubUiOnOff picks one.
        for (int i = 0; i < (int)SubUIImg.Max; i++)
        {
            TuorialSubImg[i].gameObject.SetActive(false);
        }

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/SkillTextBox");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - ShinmuTextBox Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Skill] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Skill] = childTransform.transform.Find("txt_SkillTextBox").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Skill].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/ShinmuTextBox");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - ShinmuTextBox Object is null");
            return false;
        }
        TutorialSubImg2[(int)SubUIImg2.Shinmu] = childTransform.gameObject;
        TutorialSubImgLabel[(int)SubUIImg2.Shinmu] = childTransform.transform.Find("txt_ShinmuTextBox").GetComponent<UILabel>();
        TutorialSubImg2[(int)SubUIImg2.Shinmu].SetActive(false);

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/Info/txt_info");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - Info/txt_info Object is null");
            return false;
        }
        TuorialInfolabel = childTransform.GetComponent<UILabel>();
        if (TuorialInfolabel == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - Info/txt_info - UILabl Component is null");
            return false;
        }

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/Info/Sprite/txt_infoTitle");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - Info/Sprite/txt_infoTitle Object is null");
            return false;
        }
        TutorialInfoTitle = childTransform.GetComponent<UILabel>();
        if (TuorialInfolabel == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - Info/Sprite/txt_infoTitle - UILabl Component is null");
            return false;
        }
        TutorialInfoTitle.text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_01");

        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/btn_TalkBox");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - btn_TalkBox Object is null");
            return false;
        }
        NpcTalkBox = childTransform.gameObject;

        // Clicking the NPC talk button runs First_NPC_Talk_Success, which starts the first
        // conversation.
        EventDelegate FirstNpcTalkClick = new EventDelegate(this, "First_NPC_Talk_Success");
        NpcTalkBox.GetComponent<UIButton>().onClick.Add(FirstNpcTalkClick);
        NpcTalkBox.SetActive(false);

        // Npc 대사 창.
        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/Info");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - Info Object is null");
            return false;
        }
        TutorialNpctw = childTransform.GetComponent<TweenPosition>();
        if (TutorialNpctw == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi - Info - TweenPosition Componenet is null");
            return false;
        }
        TutorialNpctw.gameObject.SetActive(false);

        childTransform = null;
        childTransform = TutorialNpctw.transform.Find("btn_AutoMove");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Info - btn_AutoMove Object is null");
            return false;
        }
        autoMovebtnColl = childTransform.GetComponent<BoxCollider>();
        if (autoMovebtnColl == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Info - btn_AutoMove BoxCollider Componenet is null");
            return false;
        }
        // The auto-move button stays unclickable until FistNPCTalkPush. AutoMoveButtonBox below
        // reads the same BoxCollider again, so both fields point at one collider.
        autoMovebtnColl.enabled = false;
        UIButton btnAutoMove = childTransform.GetComponent<UIButton>();
        if (btnAutoMove == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Info - btn_AutoMove BoxCollider Componenet is null");
            return false;
        }
        EventDelegate AutoEvent = new EventDelegate(this, "AutoMoveStart");
        btnAutoMove.onClick.Add(AutoEvent);
        AutoMoveButtonBox = childTransform.GetComponent<BoxCollider>();


        // 튜토리얼 툴팁.
        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/Tooltip");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip Object is null");
            return false;
        }
        IngameTutoTooltipObj = childTransform.gameObject;

        childTransform = null;
        childTransform = IngameTutoTooltipObj.transform.Find("ToolTipLabel");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip tooltiplabel Object is null");
            return false;
        }
        IngameTutoTooltipLabel = childTransform.GetComponent<UILabel>();
        if (IngameTutoTooltipLabel == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip tooltiplabel UILabel Component is null");
            return false;
        }

        childTransform = null;
        childTransform = IngameTutoTooltipObj.transform.Find("TooltipBg0");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip TooltipBg0 Object is null");
            return false;
        }
        ingameTutoTooltipBg[0] = childTransform.GetComponent<UISprite>();
        if (ingameTutoTooltipBg[0] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip TooltipBg0 - UISprite component is null");
            return false;
        }

        childTransform = null;
        childTransform = IngameTutoTooltipObj.transform.Find("TooltipBg1");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip TooltipBg1 Object is null");
            return false;
        }
        ingameTutoTooltipBg[1] = childTransform.GetComponent<UISprite>();
        if (ingameTutoTooltipBg[1] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/Tooltip TooltipBg1 - UISprite component is null");
            return false;
        }

        IngameTutoTooltipObj.SetActive(false);

        // 튜토리얼 나가기 버튼 등록.
        childTransform = null;
        childTransform = InGameTutorialSubUi.transform.Find("Obj/btn_Exit");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/btn_Exit Object is null");
            return false;
        }

        UIButton exitbutton = childTransform.GetComponent<UIButton>();
        if(exitbutton == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - InGameTutorialStart- SubUIinit - InGameTutorialSubUi/btn_Exit - UIButton Component is null");
            return false;
        }

        EventDelegate exitevent = new EventDelegate(this, "ExitButtonClick");
        exitbutton.onClick.Add(exitevent);

        if (InGameManager.instance != null)
        {
            // Needs UI_InGameAction(Clone) under InGameManager; Find returns null otherwise and
            // the .transform access throws.
            InGameTutorialSubUi.transform.parent = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)").transform;
        }
        InGameTutorialSubUi.transform.position = Vector3.zero;
        InGameTutorialSubUi.transform.localScale = Vector3.one;
        InGameTutorialSubUi.SetActive(false);

        return true;
    }
    #endregion

    #region Setting
    /// <summary>각 스테이지 별 서버에서 정보 받기</summary>
    private bool LoadServerData()
    {
        // Returns true; Initialize would stop only if this returned false.
        return true;
    }
    /// <summary>튜토리얼 테이블 세팅</summary>
    private bool TableSetting(int id)
    {
        // TutorialInfo Initialize
        TutorialInfo = null;
        // Rebuilds TutorialInfo from every row of group id. Row 1 also supplies the group fields.
        // Each row becomes a TutorialData whose ID is its 1-based row number, matching the 1-based
        // NextID and SkipNext values. A group with no rows leaves the list empty, which NextStep
        // logs and ends. Always returns true.
        TutorialInfo = new TutorialGroupData();

        int tableCount = TableManager.instance.tableDataTutorial.GetCount(id);
        for (int Co = 1; Co <= tableCount; Co++)
        {
            TableDataTutorial<int> nData = TableManager.instance.tableDataTutorial.GetData(id, Co);

            if (Co.Equals(1))
            {
                TutorialInfo.GroupID = id;
                TutorialInfo.CutSceneID = nData.cutscene_group_id;
                TutorialInfo.Quest = nData.quest;
                TutorialInfo.Path = nData.path;
            }

            TutorialData TutData = new TutorialData();

            TutData.ID = Co;
            TutData.NextID = nData.tuto_next;
            TutData.SkipValue = nData.tuto_skip;
            TutData.SkipNext = nData.skip_next;
            TutData.buttonType = nData.quest_tutorial;
            TutData.Type = nData.tuto_type;

            // Only rows of tuto_type 1 receive conversation lines; other rows keep empty per-line
            // lists.
            if (nData.tuto_type.Equals(1))
            {
                int count = TableManager.instance.tableConversation.GetCount(nData.cutscene_group_id);

                // Conversation rows are 1-based too. Each one appends one entry to every parallel
                // list, so SceneStep reads the same line across Sprite1-3, Descript, CharPosition
                // and Pivot1-3.
                for (int Countco = 1; Countco <= count; Countco++)
                {
                    TableDataConversation<int> conData = TableManager.instance.tableConversation.GetData(nData.cutscene_group_id, Countco);

                    TutData.Sprite1.Add(conData.spriteAni_name_1);
                    TutData.Sprite2.Add(conData.spriteAni_name_2);
                    TutData.Sprite3.Add(conData.spriteAni_name_3);

                    TutData.Descript.Add(conData.text);
                    TutData.CharPosition.Add(conData.index);

                    TutData.Pivot1.Add(new Vector2(conData.sprite1_x, conData.sprite1_y));
                    TutData.Pivot2.Add(new Vector2(conData.sprite2_x, conData.sprite2_y));
                    TutData.Pivot3.Add(new Vector2(conData.sprite3_x, conData.sprite3_y));
                }
            }
            TutorialInfo.lstTutorialData.Add(TutData);
        }

        return true;
    }
    private bool MyInfoSetting()
    {
        // Returns true; Initialize would stop only if this returned false.
        return true;
    }
    #endregion

    #region OutGameTutorial
    /// <summary>
    /// Handler run when a talk ends: through the tween finish callback FadeOut(…, true) registers
    /// for OUT, and directly from the touch phase. Branches that chain into another phase return
    /// early, keeping the UI, characters and OutGameOBJ alive; every other path falls through to
    /// the shared teardown below.
    /// </summary>
    public void TutorialEnd()
    {
        // Stops all three tweens so none keeps moving toward its finish callback during teardown;
        // aniCom must already be filled.
        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            aniCom[DirCo].enabled = false;
        }
        // A whole-tutorial skip reports completion to the quest guide and goes straight to
        // teardown, with no follow-up phase.
        if (IsTutorialSkip)
        {
            QuestGuideManager.instance.ProgressQuest_TutorialComplete();
        }
        else if (SelectTutoType.Equals(TutorialType.OUT))
        {
            // These four talks continue with touch overlays on the same UI.
            if (OutTutoState.Equals(OutGameTutorial.SKILL) ||
                OutTutoState.Equals(OutGameTutorial.POTION) ||
                OutTutoState.Equals(OutGameTutorial.GACHA) ||
                OutTutoState.Equals(OutGameTutorial.WEAPON_EQUIP))
            {
                TouchTutorialStart();
                return;
            }
            else if (OutTutoState.Equals(OutGameTutorial.SKILL_TOUCH))
            {
                // SKILL_TOUCH chains to talk 207 (200 + SKILL_BOOK 7). QuestTutorialState becomes
                // Exit, so the touch phase after that talk follows the Exit rules.
                QuestTutorialState = QuestTutorial.Exit;
                StartOutTutorial((int)OutGameTutorial.SKILL_BOOK + 200);
                return;
            }
            else if (OutTutoState.Equals(OutGameTutorial.BUFF_EQUIP))
            {

            }
            else if (OutTutoState.Equals(OutGameTutorial.MARBLE))
            {
                // The first Marble end, with the flag set at start, clears the flag and opens the
                // touch phase. TouchTutorialStop later restarts talk 209, and that second end
                // completes the quest.
                if (MarbleTutoCh)
                {
                    if (IsTutorialSkip)
                    {
                        OutTutoState = OutGameTutorial.NONE;

                        QuestGuideManager.instance.ProgressQuest_TutorialComplete();
                    }
                    else
                    {
                        MarbleTutoCh = false;
                        TouchTutorialState = true;
                        TouchTutorialStart();
                        return;
                    }
                }
                else
                {
                    OutTutoState = OutGameTutorial.NONE;

                    QuestGuideManager.instance.ProgressQuest_TutorialComplete();
                }
            }
            else if (OutTutoState.Equals(OutGameTutorial.SKILL_BOOK) ||
                     OutTutoState.Equals(OutGameTutorial.INVEN)      ||
                     OutTutoState.Equals(OutGameTutorial.QUEST_EXIT))
            {
                // These talks hand over to their overlays; the ends of those overlays are handled
                // in TouchTutorialStop.
                TouchTutorialState = true;
                TouchTutorialStart();
                return;
            }
            else if (OutTutoState.Equals(OutGameTutorial.QUEST_CHARGE))
            {
                TouchTutorialState = true;
                TouchTutorialStart();
                return;
            }
            else if (OutTutoState.Equals(OutGameTutorial.STAT) ||
                     OutTutoState.Equals(OutGameTutorial.POTION_EQUIP) ||
                     OutTutoState.Equals(OutGameTutorial.QUIST_EQUIP))
            {
                // These three move on to the exit talk 997 (900 + EXIT 97), which StartOutTutorial
                // maps back to EXIT. The touch phase is pre-armed, so that talk starts directly on
                // its overlays.
                TouchTutorialState = true;
                QuestTutorialState = QuestTutorial.Exit;

                OutTutoState = OutGameTutorial.EXIT;
                StartOutTutorial((int)OutGameTutorial.EXIT + 900);
                return;
            }
            else if(OutTutoState.Equals(OutGameTutorial.QUEST_CHARGE_TALK))
            {
                QuestGuideManager.instance.ProgressQuest_TutorialComplete();
            }
            else if(OutTutoState.Equals(OutGameTutorial.GUILD))
            {
                OutTutoState = OutGameTutorial.NONE;

                QuestGuideManager.instance.ProgressQuest_TutorialComplete();
            }
            else if (OutTutoState.Equals(OutGameTutorial.MARKET))
            {
                // SceneStep 0 here completes the market quest; any other value resumes the touch
                // overlays at their next step and clears the talk flag.
                if (SceneStep == 0)
                {
                    MarketTutoTalkCh = false;

                    OutTutoState = OutGameTutorial.NONE;

                    QuestGuideManager.instance.ProgressQuest_TutorialComplete();
                }
                else
                {
                    TouchTutorialState = true;
                    TouchTutorialNextStep();
                    MarketTutoTalkCh = false;
                    return;
                }
            }
            else if(OutTutoState.Equals(OutGameTutorial.WEAPON_ENCHANT))
            {
                // 텍스트 튜토리얼 종료후 이니문양 튜토 연출 제거
                if (TouchTutorialStep == 2)
                {
                    BG.SetActive(false);
                    if (tutorialCharObj[(int)TweenCom.Left_Character] != null) tutorialCharObj[(int)TweenCom.Left_Character].obj.SetActive(false);
                    if (tutorialCharObj[(int)TweenCom.Right_Character] != null) tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(false);
                    if (tutorialCharObj[(int)AniDirection.None] != null) tutorialCharObj[(int)AniDirection.None].obj.SetActive(false);
                    aniCom[(int)TweenCom.Descript].gameObject.SetActive(false);
                    SkipButton.gameObject.SetActive(false);
                    // At touch step 2 the talk visuals are hidden and the overlays continue; at 4
                    // or above the quest is completed below.
                    TouchTutorialState = true;
                    TouchTutorialNextStep();
                    return;
                }
                else if(TouchTutorialStep >= 4)
                {
                    QuestGuideManager.instance.ProgressQuest_TutorialComplete();
                }
            }
        }

        // A talk-only dungeon tutorial (TALK_*) not followed by a touch phase is saved to the
        // server under curTutoId and marked done locally, so ContentDungeonTutorialStart will not
        // start it again.
        if (OutTutoState != OutGameTutorial.NONE && (OutTutoState.Equals(OutGameTutorial.TALK_SUPPRESS)
                                                 || OutTutoState.Equals(OutGameTutorial.TALK_ASCETICISM)
                                                 || OutTutoState.Equals(OutGameTutorial.TALK_TOWER)
                                                 || OutTutoState.Equals(OutGameTutorial.TALK_MEMORY)
                                                 || OutTutoState.Equals(OutGameTutorial.TALK_PVE)))
        {
            if (!TouchTutorialState)
            {
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Tutorial_Save(WorldMap_CM_Protocol.CM_TUTORIAL_SAVE, curTutoId));
                SetDungeonTutorialInfo(curTutoId, true);
            }
        }

        // Destroys the instances in all three character slots and empties the slots.
        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            if (tutorialCharObj[DirCo] != null)
            {
                if (tutorialCharObj[DirCo].obj != null)
                {
                    Destroy(tutorialCharObj[DirCo].obj);
                }

                for (int i = 0; i < tutorialCharObj[DirCo].meshs.Length; i++)
                {
                    tutorialCharObj[DirCo].meshs[i] = null;
                }
            }
            tutorialCharObj[DirCo] = null;
        }

        // Emptied together with destroying tutorialUi below, so the next build can register the
        // groups again.
        OutGameOBJ.Clear();

        // Recorded once. NONE-mapped runs record None too, after which QuestTutorialStart returns
        // early for every row whose quest_tutorial is None.
        if (!TutorialCompleteList.Contains(QuestTutorialState))
        {
            TutorialCompleteList.Add(QuestTutorialState);
        }

        TouchBackDouble = false;

        TouchTutorialState = false;
        IsTutorialSkip = false;
        IsTutorialState = false;

        // Unity destroys the object at the end of the frame; after that the reference compares
        // equal to null, and the next TutorialSceneLoad builds a fresh UI.
        Destroy(tutorialUi);
    }

    /// <summary>
    /// Shows or hides the picture group of the current out-game tutorial. Only the eight registered
    /// states have one; every other state does nothing.
    /// </summary>
    private void AniOnOff(bool value)
    {
        switch (OutTutoState)
        {
            case OutGameTutorial.NONE:
                break;
            case OutGameTutorial.TALK_ASCETICISM:
                OutGameOBJ[OutGameTutorial.TALK_ASCETICISM].SetActive(value);
                break;
            case OutGameTutorial.TALK_PVE:
                OutGameOBJ[OutGameTutorial.TALK_PVE].SetActive(value);
                break;
            case OutGameTutorial.TALK_SUPPRESS:
                OutGameOBJ[OutGameTutorial.TALK_SUPPRESS].SetActive(value);
                break;
            case OutGameTutorial.TALK_MEMORY:
                OutGameOBJ[OutGameTutorial.TALK_MEMORY].SetActive(value);
                break;
            case OutGameTutorial.TALK_TOWER:
                OutGameOBJ[OutGameTutorial.TALK_TOWER].SetActive(value);
                break;
            case OutGameTutorial.SKILL_BOOK:
                OutGameOBJ[OutGameTutorial.SKILL_BOOK].SetActive(value);
                break;
            case OutGameTutorial.INVEN:
                OutGameOBJ[OutGameTutorial.INVEN].SetActive(value);
                break;
            case OutGameTutorial.MARBLE:
                OutGameOBJ[OutGameTutorial.MARBLE].SetActive(value);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Hides all eight picture groups. The indexer throws KeyNotFoundException if they are not
    /// registered, so a full TutorialSceneLoad build must have succeeded first.
    /// </summary>
    private void AniAllOff()
    {
        OutGameOBJ[OutGameTutorial.TALK_SUPPRESS].SetActive(false);
        OutGameOBJ[OutGameTutorial.TALK_ASCETICISM].SetActive(false);
        OutGameOBJ[OutGameTutorial.TALK_PVE].SetActive(false);
        OutGameOBJ[OutGameTutorial.TALK_MEMORY].SetActive(false);
        OutGameOBJ[OutGameTutorial.TALK_TOWER].SetActive(false);

        OutGameOBJ[OutGameTutorial.SKILL_BOOK].SetActive(false);

        OutGameOBJ[OutGameTutorial.INVEN].SetActive(false);

        OutGameOBJ[OutGameTutorial.MARBLE].SetActive(false);
    }

    /// <summary>
    /// Entry point for every out-game talk. For id 207: Mod is 7, OutTutoState becomes SKILL_BOOK,
    /// TableSetting loads group 207 and TutorialSceneLoad gets 7. TableSetting and
    /// TutorialSceneLoad must run before TouchTutorialSetting, which needs both TutorialInfo.Path
    /// and tutorialUi.
    /// </summary>
    private void StartOutTutorial(int id)
    {
        // Stops any auto movement so the character does not keep walking under the tutorial.
        if (SupportManager.instance != null)
        {
            SupportManager.instance.AutoMoveStop();
        }

        IsTutorialState = true;
        SelectTutoType = TutorialType.OUT;

        // The last two digits pick the tutorial while the full id stays the table group, e.g. 997
        // gives EXIT (97) but loads group 997.
        int Mod = id % 100;
        OutTutoState = (OutGameTutorial)Mod;

        TableSetting(id);

        TutorialSceneLoad(Mod);

        // Groups flagged Quest 1 also load their touch overlays from TutorialInfo.Path into
        // tutorialUi.
        if (TutorialInfo.Quest.Equals(1))
        {
            TouchTutorialSetting();
        }

        // Clears fade flags and hides leftover characters before the first line.
        DescriptImgInit();

        TutorialStep = 0;
        SceneStep = 0;
        SpriteStep = 0;
        AniAllOff();

        // For these menu and dungeon tutorials an armed TouchTutorialState opens the overlays
        // first and skips the talk; otherwise, and for every other state, the talk starts with
        // NextStep.
        if(OutTutoState.Equals(OutGameTutorial.POTION_EQUIP) || OutTutoState.Equals(OutGameTutorial.STAT)                ||
           OutTutoState.Equals(OutGameTutorial.BUFF_EQUIP)   || OutTutoState.Equals(OutGameTutorial.QUIST_EQUIP)         ||
           OutTutoState.Equals(OutGameTutorial.MARBLE)       || OutTutoState.Equals(OutGameTutorial.EXIT)                || 
           OutTutoState.Equals(OutGameTutorial.QUEST_GRADE)  || OutTutoState.Equals(OutGameTutorial.MAKE_ITEM)           ||
           OutTutoState.Equals(OutGameTutorial.NICKNAME_ATTACH) || OutTutoState.Equals(OutGameTutorial.COLLECTIONBOOK)    ||
           OutTutoState.Equals(OutGameTutorial.GUILD)        || OutTutoState.Equals(OutGameTutorial.MARKET)             ||
           OutTutoState.Equals(OutGameTutorial.WEAPON_REINFORCE) || OutTutoState.Equals(OutGameTutorial.WEAPON_COMBINE)   ||
           OutTutoState.Equals(OutGameTutorial.USE_NORMAL_SKILL) || OutTutoState.Equals(OutGameTutorial.USE_SPECIAL_SKILL)||
           OutTutoState.Equals(OutGameTutorial.USE_DEMON_SKILL)  || OutTutoState.Equals(OutGameTutorial.WEAPON_ENCHANT) ||
           GetIsDungeonTutorial(OutTutoState))
        {
            if (TouchTutorialState)
            {
                if (!tutorialUi.activeSelf)
                {
                    // The UI is built inactive, so it has to be switched on before the overlays
                    // become visible.
                    tutorialUi.SetActive(true);
                }
                TouchTutorialStart();
            }
            else
            {
                NextStep();
            }
        }
        else
        {
            NextStep();
        }
    }
    #endregion

    #region TutorialScene
    /// <summary>이벤트 초기화</summary>
    private void EventClear()
    {
        // Removes the FadeIn callback from all three tweens. NGUI compares EventDelegates by
        // target and method name, so a freshly made delegate matches the one registered earlier.
        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            EventDelegate End = new EventDelegate(this, "FadeIn");

            aniCom[DirCo].RemoveOnFinished(End);
        }
    }

    /// <summary>TutorialHelper를 Fade In 시키는 함수</summary>
    private void FadeIn()
    {
        // Shows the next line: fills name and text through DescriptSetting, slides the description
        // box in, then slides in the speaking side's character unless FadeChecker says it is
        // already shown. A centre speaker is only switched on.
        TalkState = true;

        this.EventClear();

        DescriptSetting();

        FadeChecker[(int)TweenCom.Descript] = true;
        aniCom[(int)TweenCom.Descript].PlayForward();

        // FadeChecker is read through AniDirection here (Right is slot 0) while the tween and
        // character use TweenCom (Right_Character is slot 1).
        if (aniDirection.Equals(AniDirection.Right) && !FadeChecker[(int)AniDirection.Right])
        {
            if (tutorialCharObj[(int)TweenCom.Right_Character] != null && !tutorialCharObj[(int)TweenCom.Right_Character].obj.activeSelf)
            {
                tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(true);
            }
            FadeChecker[(int)AniDirection.Right] = true;
            aniCom[(int)TweenCom.Right_Character].PlayForward();
        }
        else if (aniDirection.Equals(AniDirection.Left) && !FadeChecker[(int)AniDirection.Left])
        {
            if (tutorialCharObj[(int)TweenCom.Left_Character] != null && !tutorialCharObj[(int)TweenCom.Left_Character].obj.activeSelf)
            {
                tutorialCharObj[(int)TweenCom.Left_Character].obj.SetActive(true);
            }

            FadeChecker[(int)AniDirection.Left] = true;
            aniCom[(int)TweenCom.Left_Character].PlayForward();
        }
        else if (aniDirection.Equals(AniDirection.None))
        {
            // The centre character has no tween; it only needs to be active.
            if (tutorialCharObj[(int)AniDirection.None] != null && !tutorialCharObj[(int)AniDirection.None].obj.activeSelf)
            {
                tutorialCharObj[(int)AniDirection.None].obj.SetActive(true);
            }
        }
    }
    /// <summary>
    /// End handler of in-game talks, registered by FadeOut for IN. It removes itself from the tween
    /// it was placed on, using the same side choice as FadeOut, then moves the in-game state
    /// machine on.
    /// </summary>
    private void IngameTutoUIFalse()
    {
        EventDelegate End = new EventDelegate(this, "IngameTutoUIFalse");
        if (aniDirection.Equals(AniDirection.Right))
        {
            aniCom[(int)TweenCom.Right_Character].RemoveOnFinished(End);
        }
        else
        {
            aniCom[(int)TweenCom.Left_Character].RemoveOnFinished(End);
        }
        IngameTutoNext();
    }
    /// <summary>TutorialHelper를 Fade Out 시키는 함수</summary>
    private void FadeOut(bool value, bool end = false)
    {
        // Hides the current line. With value true, FadeIn is chained to the description tween's
        // finish, so the next line appears once the box has slid out. With end true, an end
        // handler goes on the side character's tween instead: IngameTutoUIFalse for IN,
        // TutorialEnd for OUT. Left and None both use the left tween.
        TalkState = false;

        this.EventClear();

        if (end)
        {
            EventDelegate End;
            if (SelectTutoType.Equals(TutorialType.IN))
            {
                End = new EventDelegate(this, "IngameTutoUIFalse");
            }
            else
            {
                End = new EventDelegate(this, "TutorialEnd");
            }

            if (aniDirection.Equals(AniDirection.Right))
            {
                aniCom[(int)TweenCom.Right_Character].AddOnFinished(End);
            }
            else
            {
                aniCom[(int)TweenCom.Left_Character].AddOnFinished(End);
            }
        }

        // FadeIn is chained to the box tween and not to a character tween, so a line change
        // without a character change still waits for the box.
        if (value)
        {
            EventDelegate start = new EventDelegate(this, "FadeIn");

            aniCom[(int)TweenCom.Descript].AddOnFinished(start);
        }

        FadeChecker[(int)TweenCom.Descript] = false;
        aniCom[(int)TweenCom.Descript].PlayReverse();

        // A character slides out only when FadeChecker says it is shown, and its flag is cleared
        // so the next FadeIn slides it in again.
        if (aniDirection.Equals(AniDirection.Right) && FadeChecker[(int)AniDirection.Right])
        {
            FadeChecker[(int)AniDirection.Right] = false;
            aniCom[(int)TweenCom.Right_Character].PlayReverse();
        }
        else if (aniDirection.Equals(AniDirection.Left) && FadeChecker[(int)AniDirection.Left])
        {
            FadeChecker[(int)AniDirection.Left] = false;
            aniCom[(int)TweenCom.Left_Character].PlayReverse();
        }
        else if (aniDirection.Equals(AniDirection.None))
        {
            // A centre speaker hides both side characters and clears both side flags.
            FadeChecker[(int)AniDirection.Right] = false;
            FadeChecker[(int)AniDirection.Left] = false;
            aniCom[(int)TweenCom.Right_Character].PlayReverse();
            aniCom[(int)TweenCom.Left_Character].PlayReverse();
        }
    }
    /// <summary>TutorialHelper 이미지를 초기화하는 함수</summary>
    private void DescriptImgInit()
    {
        // Clears the fade flags and removes TutorialEnd callbacks, so the previous talk's end
        // handler cannot fire during this one. Characters are hidden here, not destroyed.
        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            FadeChecker[DirCo] = false;
            EventDelegate End = new EventDelegate(this, "TutorialEnd");

            aniCom[DirCo].RemoveOnFinished(End);
        }

        if (tutorialCharObj[(int)TweenCom.Left_Character] != null && tutorialCharObj[(int)TweenCom.Left_Character].obj != null
            && tutorialCharObj[(int)TweenCom.Left_Character].obj.activeSelf)
        {
            tutorialCharObj[(int)TweenCom.Left_Character].obj.SetActive(false);
        }
        if (tutorialCharObj[(int)TweenCom.Right_Character] != null && tutorialCharObj[(int)TweenCom.Right_Character].obj != null
            && tutorialCharObj[(int)TweenCom.Right_Character].obj.activeSelf)
        {
            tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(false);
        }
        if (tutorialCharObj[(int)AniDirection.None] != null && tutorialCharObj[(int)AniDirection.None].obj != null
            && tutorialCharObj[(int)AniDirection.None].obj.activeSelf)
        {
            tutorialCharObj[(int)AniDirection.None].obj.SetActive(false);
        }
    }
    ///<summary>튜토리얼 캐릭터 설정</summary>
    private void DescriptCharacterSetting(int dir, string Path, Vector2 pivot)
    {
        // "0" in a sprite column means no character in that slot.
        if (Path.Equals("0"))
        {
            return;
        }

        ConversationCharData curData = null;
        // Prefabs are loaded once per path and kept in CharPool. A failed load leaves curData
        // null, which clears the slot below.
        if (CharPool.ContainsKey(Path))
        {
            curData = CharPool[Path];
        }
        else
        {
            ConversationCharData NewData = new ConversationCharData();

            NewData.obj = RENNOTIA.AssetBundleManager.instance.Load(Path) as GameObject;
            if (NewData.obj != null)
            {
                curData = NewData;
                CharPool.Add(Path, NewData);
            }
        }
        bool canLoad = false;
        if (tutorialCharObj[dir] != null)
        {
            // Characters are reused by instance name. A different prefab, or one that failed to
            // load (curData null), destroys the old instance.
            if (curData == null || !tutorialCharObj[dir].obj.name.Equals(string.Format("{0}(Clone)", curData.obj.name)))
            {
                Destroy(tutorialCharObj[dir].obj);
                tutorialCharObj[dir] = null;
                canLoad = true;
            }
        }
        else
        {
            canLoad = true;
        }

        // A new instance is made only when the slot is empty or its old instance was just removed;
        // a matching instance stays in place.
        if (canLoad && curData != null && curData.obj != null)
        {
            GameObject CharObj = Instantiate(curData.obj) as GameObject;
            if (CharObj != null)
            {
                tutorialCharObj[dir] = new ConversationCharData();
                tutorialCharObj[dir].obj = CharObj;

                tutorialCharObj[dir].obj.transform.parent = tutorialCharPivot[dir].transform;
                tutorialCharObj[dir].obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                tutorialCharObj[dir].obj.transform.localPosition = new Vector3(pivot.x, pivot.y, 0);

                // Skinned meshes are collected once so DescriptSetting can retint this character
                // on every line.
                tutorialCharObj[dir].meshs = tutorialCharObj[dir].obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>();

                for (int i = 0; i < tutorialCharObj[dir].meshs.Length; i++)
                {
                    // Sets the first material's _TintColor to 0.5 grey, the shade DescriptSetting
                    // gives the speaking character.
                    tutorialCharObj[dir].meshs[i].materials[0].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f));
                }
            }
        }
    }
    /// <summary>
    /// Shows one conversation line. Descript holds "name_text": it is split on '_', element 0 goes
    /// to the speaker name and element 1 to the body, with '^' turned into ','. Example: "A_Hi^
    /// there" gives name "A" and text "Hi, there". Anything after a second '_' is dropped, and a
    /// line without '_' throws IndexOutOfRangeException.
    /// </summary>
    private void DescriptSetting()
    {
        char[] startSeperator = { '_' };
        string[] InfoText = TutorialInfo.lstTutorialData[TutorialStep].Descript[SceneStep].Split(startSeperator);
        InfoText[1] = InfoText[1].Replace('^', ',');

        if (SelectTutoType.Equals(TutorialType.IN))
        {
            if (!TutorialInfo.lstTutorialData[TutorialStep].Sprite1[SceneStep].Equals("0"))
            {
                DescriptCharacterSetting(0, TutorialInfo.lstTutorialData[TutorialStep].Sprite1[SceneStep], TutorialInfo.lstTutorialData[TutorialStep].Pivot1[SceneStep]);
            }
            if (!TutorialInfo.lstTutorialData[TutorialStep].Sprite2[SceneStep].Equals("0"))
            {
                DescriptCharacterSetting(1, TutorialInfo.lstTutorialData[TutorialStep].Sprite2[SceneStep], TutorialInfo.lstTutorialData[TutorialStep].Pivot2[SceneStep]);
            }
            if (!TutorialInfo.lstTutorialData[TutorialStep].Sprite3[SceneStep].Equals("0"))
            {
                DescriptCharacterSetting(2, TutorialInfo.lstTutorialData[TutorialStep].Sprite3[SceneStep], TutorialInfo.lstTutorialData[TutorialStep].Pivot3[SceneStep]);
            }
            // CharPosition 1 lights the left character (0.5 grey) and dims the right (0.25);
            // CharPosition 2 does the reverse. Only the speaker's name box is shown.
            if (TutorialInfo.lstTutorialData[TutorialStep].CharPosition[SceneStep].Equals(1))
            {
                tutorialCharName[(int)TweenCom.Left_Character].text = InfoText[0];

                if (tutorialCharObj[(int)TweenCom.Left_Character] != null && tutorialCharObj[(int)TweenCom.Left_Character].meshs != null)
                {
                    for (int i = 0; i < tutorialCharObj[(int)TweenCom.Left_Character].meshs.Length; i++)
                    {
                        tutorialCharObj[(int)TweenCom.Left_Character].meshs[i].materials[0].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f));
                    }
                }
                if (tutorialCharObj[(int)TweenCom.Right_Character] != null && tutorialCharObj[(int)TweenCom.Right_Character].meshs != null)
                {
                    for (int i = 0; i < tutorialCharObj[(int)TweenCom.Right_Character].meshs.Length; i++)
                    {
                        tutorialCharObj[(int)TweenCom.Right_Character].meshs[i].materials[0].SetColor("_TintColor", new Color(0.25f, 0.25f, 0.25f));
                    }
                }

                tutorialCharName[(int)TweenCom.Left_Character].transform.parent.gameObject.SetActive(true);
                tutorialCharName[(int)TweenCom.Right_Character].transform.parent.gameObject.SetActive(false);
            }
            else if (TutorialInfo.lstTutorialData[TutorialStep].CharPosition[SceneStep].Equals(2))
            {
                tutorialCharName[(int)TweenCom.Right_Character].text = InfoText[0];

                if (tutorialCharObj[(int)TweenCom.Left_Character] != null && tutorialCharObj[(int)TweenCom.Left_Character].meshs != null)
                {
                    for (int i = 0; i < tutorialCharObj[(int)TweenCom.Left_Character].meshs.Length; i++)
                    {
                        tutorialCharObj[(int)TweenCom.Left_Character].meshs[i].materials[0].SetColor("_TintColor", new Color(0.25f, 0.25f, 0.25f));
                    }
                }
                if (tutorialCharObj[(int)TweenCom.Right_Character] != null && tutorialCharObj[(int)TweenCom.Right_Character].meshs != null)
                {
                    for (int i = 0; i < tutorialCharObj[(int)TweenCom.Right_Character].meshs.Length; i++)
                    {
                        tutorialCharObj[(int)TweenCom.Right_Character].meshs[i].materials[0].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f));
                    }
                }

                tutorialCharName[(int)TweenCom.Left_Character].transform.parent.gameObject.SetActive(false);
                tutorialCharName[(int)TweenCom.Right_Character].transform.parent.gameObject.SetActive(true);
            }

            tutorialdiscriptLable.text = InfoText[1];
            // IN moves only SceneStep on; NextStep ends the talk once SceneStep reaches the row's
            // line count.
            SceneStep++;
        }
        else if (SelectTutoType.Equals(TutorialType.OUT))
        {
            // Out-game lines always use the right-hand name box. A Sprite3 entry other than "0"
            // puts the speaker in the centre slot; otherwise Sprite2 goes in the right slot. The
            // left slot is always hidden.
            tutorialCharName[(int)TweenCom.Right_Character].text = InfoText[0];

            if (tutorialCharObj[(int)TweenCom.Right_Character] != null)
            {
                for (int i = 0; i < tutorialCharObj[(int)TweenCom.Right_Character].meshs.Length; i++)
                {
                    tutorialCharObj[(int)TweenCom.Right_Character].meshs[i].materials[0].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f));
                }
            }

            if (TutorialInfo.lstTutorialData[TutorialStep].Sprite3[SceneStep].Equals("0"))
            {
                DescriptCharacterSetting(1, TutorialInfo.lstTutorialData[TutorialStep].Sprite2[SceneStep], TutorialInfo.lstTutorialData[TutorialStep].Pivot2[SceneStep]);
                if (tutorialCharObj[(int)TweenCom.Right_Character] != null)
                {
                    tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(true);
                }
                if (tutorialCharObj[(int)AniDirection.None] != null)
                {
                    tutorialCharObj[(int)AniDirection.None].obj.SetActive(false);
                }
            }
            else
            {
                DescriptCharacterSetting((int)AniDirection.None, TutorialInfo.lstTutorialData[TutorialStep].Sprite3[SceneStep], TutorialInfo.lstTutorialData[TutorialStep].Pivot3[SceneStep]);
                if (tutorialCharObj[(int)AniDirection.None] != null)
                {
                    tutorialCharObj[(int)AniDirection.None].obj.SetActive(true);
                }
                if (tutorialCharObj[(int)TweenCom.Right_Character] != null)
                {
                    tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(false);
                }
            }
            if (tutorialCharObj[(int)TweenCom.Left_Character] != null)
            {
                tutorialCharObj[(int)TweenCom.Left_Character].obj.SetActive(false);
            }

            tutorialCharName[(int)TweenCom.Left_Character].transform.parent.gameObject.SetActive(false);
            tutorialCharName[(int)TweenCom.Right_Character].transform.parent.gameObject.SetActive(true);
            tutorialdiscriptLable.text = InfoText[1];


            // Hides every picture of the group before showing the one for this line.
            for (int Co = 0; Co < Sprite2Obj.Count; Co++)
            {
                if (Sprite2Obj[Co] != null)
                {
                    Sprite2Obj[Co].SetActive(false);
                }
            }


            if (TutorialInfo.lstTutorialData[TutorialStep].Sprite1[SceneStep].Equals("0"))
            {
                AniOnOff(false);
            }
            else
            {
                AniOnOff(true);
                // SpriteStep counts lines that have a picture, so Sprite2Obj needs at least as
                // many entries as there are such lines in the talk.
                Sprite2Obj[SpriteStep].SetActive(true);
                SpriteStep++;
            }

            // OUT moves to the next row after the last line. With 3 lines: SceneStep goes 0→1→2,
            // then TutorialStep goes up by one and SceneStep returns to 0.
            if (SceneStep < TutorialInfo.lstTutorialData[TutorialStep].Descript.Count - 1)
            {
                SceneStep++;
            }
            else
            {
                TutorialStep++;
                SceneStep = 0;
            }
        }
    }
    /// <summary>각 튜토리얼 양식에 맞게 다음 단계로 이동</summary>
    public void NextStep()
    {
        // Advances the talk one line; the next button calls it as well. The first checks return
        // early, so ending, fading and text swapping are all decided from TutorialStep and
        // SceneStep.
        if (TutorialInfo == null)
        {
            return;
        }

        // The UI is built inactive, so the first line switches it on.
        if (!tutorialUi.activeSelf)
        {
            tutorialUi.SetActive(true);
        }

        // For IN, running past the last line ends the talk with FadeOut(end), and
        // IngameTutoUIFalse then moves the in-game state on.
        if (SelectTutoType.Equals(TutorialType.IN) && SceneStep >= TutorialInfo.lstTutorialData[TutorialStep].Descript.Count)
        {
            SceneStep = 0;
            AniOnOff(false);
            FadeOut(false, true);
            return;
        }

        // An empty group is logged and ends at once.
        if (TutorialInfo.lstTutorialData.Count.Equals(0))
        {
            LogMgr.LogError(LogEnum.Default, "Tutorial Data Error");
            TutorialEnd();
            return;
        }

        // Only rows before the last index are played. With 3 rows, rows 0 and 1 play and reaching
        // TutorialStep 2 ends the talk in the final else; a 1-row group ends on the first call.
        if (TutorialStep < TutorialInfo.lstTutorialData.Count - 1)
        {
            // A row's SkipValue of 0 hides the skip button for that row.
            if (TutorialInfo.lstTutorialData[TutorialStep].SkipValue.Equals(0))
            {
                SkipButton.gameObject.SetActive(false);
            }
            else
            {
                SkipButton.gameObject.SetActive(true);
            }

            // CharPosition 0, 1 and 2 mean centre, left and right; a Sprite3 entry other than "0"
            // forces the centre.
            if (TutorialInfo.lstTutorialData[TutorialStep].CharPosition[SceneStep].Equals(0))
            {
                aniDirection = AniDirection.None;
            }
            else if (TutorialInfo.lstTutorialData[TutorialStep].CharPosition[SceneStep].Equals(1))
            {
                aniDirection = AniDirection.Left;
            }
            else if (TutorialInfo.lstTutorialData[TutorialStep].CharPosition[SceneStep].Equals(2))
            {
                aniDirection = AniDirection.Right;
            }

            if (!TutorialInfo.lstTutorialData[TutorialStep].Sprite3[SceneStep].Equals("0"))
            {
                aniDirection = AniDirection.None;
            }

            // The market talk is two-phase: the first call shows the line and sets the flag, the
            // second call ends the talk.
            if (OutTutoState.Equals(OutGameTutorial.MARKET))
            {
                if (!MarketTutoTalkCh)
                {
                    MarketTutoTalkCh = true;
                    FadeIn();
                    return;
                }
                else
                {
                    FadeOut(false, true);
                    return;
                }
            }
            // The first line of a row always fades in from scratch.
            if (SceneStep.Equals(0))
            {
                FadeIn();
            }
            else if (SceneStep < TutorialInfo.lstTutorialData[TutorialStep].Descript.Count)
            {
                // Takes the file-name part of the next line's sprite path ("Folder/CharA" gives
                // "CharA") and compares it, ignoring case, with the current instance name
                // "CharA(Clone)". The same character still on screen gets its text swapped in
                // place; anything else goes through a full fade out and in.
                char[] startSeperator = { '/' };
                string[] leftCheck;
                if (SelectTutoType.Equals(TutorialType.OUT))
                {
                    leftCheck = TutorialInfo.lstTutorialData[TutorialStep].Sprite1[SceneStep].Split(startSeperator);
                }
                else
                {
                    if (aniDirection.Equals(AniDirection.Left))
                    {
                        leftCheck = TutorialInfo.lstTutorialData[TutorialStep].Sprite1[SceneStep].Split(startSeperator);
                    }
                    else
                    {
                        leftCheck = TutorialInfo.lstTutorialData[TutorialStep].Sprite2[SceneStep].Split(startSeperator);
                    }
                }

                int index = leftCheck.Length - 1;
                if (aniDirection.Equals(AniDirection.None))
                {
                    FadeOut(true, false);
                }
                else if (SelectTutoType.Equals(TutorialType.IN))
                {
                    // The Left and Right cases read the instance in that slot, so the slot must be
                    // filled by an earlier line of the same row.
                    if ((aniDirection.Equals(AniDirection.Left) &&
                        tutorialCharObj[(int)TweenCom.Left_Character].obj.name.Equals(string.Format("{0}(Clone)", leftCheck[index]),
                        System.StringComparison.OrdinalIgnoreCase)) ||
                        (aniDirection.Equals(AniDirection.Right) &&
                        tutorialCharObj[(int)TweenCom.Right_Character].obj.name.Equals(string.Format("{0}(Clone)", leftCheck[index]),
                        System.StringComparison.OrdinalIgnoreCase)))
                    {
                        if ((aniDirection.Equals(AniDirection.Left) && !FadeChecker[(int)AniDirection.Left]) ||
                            (aniDirection.Equals(AniDirection.Right) && !FadeChecker[(int)AniDirection.Right]))
                        {
                            FadeOut(true, false);
                        }
                        else
                        {
                            // The same speaker is already shown, so the text is swapped without
                            // any tween; stale FadeIn callbacks are removed first.
                            this.EventClear();
                            DescriptSetting();
                        }
                    }
                    else
                    {
                        FadeOut(true, false);
                    }
                }
                else if (SelectTutoType.Equals(TutorialType.OUT))
                {
                    // Out-game lines always swap the text in place, without fading.
                    this.EventClear();
                    DescriptSetting();
                }
            }
            else
            {
                // SceneStep is past the last line of this row, so the talk ends.
                FadeOut(false, true);
                return;
            }
        }
        else
        {
            // The last row is reached: hide the picture group and end the talk.
            AniOnOff(false);
            FadeOut(false, true);
        }
    }
    /// <summary>튜토리얼을 Skip 하는 함수</summary>
    public void Skip()
    {
        // Skip button. For OUT the target row's Type decides: a row with NextID 0 uses its own
        // Type, otherwise the row at SkipNext - 1 (SkipNext is a 1-based ID). Type 999 ends the
        // talk; any other value only repositions TutorialStep to SkipNext - 1 with SceneStep 0,
        // and nothing is shown until NextStep runs again.
        if (SelectTutoType.Equals(TutorialType.OUT))
        {
            int TypeStep = 0;
            int type = 0;
            if (TutorialInfo.lstTutorialData[TutorialStep].NextID.Equals(0))
            {
                type = TutorialInfo.lstTutorialData[TutorialStep].Type;
            }
            else
            {
                TypeStep = TutorialInfo.lstTutorialData[TutorialStep].SkipNext - 1;
                type = TutorialInfo.lstTutorialData[TypeStep].Type;
            }

            for (int Co = 0; Co < Sprite2Obj.Count; Co++)
            {
                if (Sprite2Obj[Co] != null)
                {
                    Sprite2Obj[Co].SetActive(false);
                }
            }
            // The market talk ends on skip regardless of row data.
            if (OutTutoState.Equals(OutGameTutorial.MARKET))
            {
                FadeOut(false, true);
                return;
            }

            if (type.Equals(999))
            {
                TutorialStep = 0;
                SceneStep = 0;
                FadeOut(false, true);
            }
            else
            {
                SceneStep = 0;
                // Example: SkipNext 4 moves to index 3, the row with ID 4.
                TutorialStep = TutorialInfo.lstTutorialData[TutorialStep].SkipNext - 1;
            }
        }
        else if (SelectTutoType.Equals(TutorialType.IN))
        {
            // For IN, skip moves to the next row and ends the current talk through FadeOut(end).
            TutorialStep++;
            SceneStep = 0;
            AniOnOff(false);
            FadeOut(false, true);
        }
    }
    /// <summary>튜토리얼 Skip!!!!</summary>
    public void TutorialEndSkip()
    {
        // Skips the whole tutorial: closes open UI, hides the tutorial and stops the touch phase.
        // Because IsTutorialSkip is set, TouchTutorialStop goes straight to TutorialEnd, which
        // reports completion and tears everything down.
        IsTutorialSkip = true;
        if (SupportManager.instance != null)
        {
            SupportManager.instance.CloseUIAll();
        }
        TalkState = false;
        tutorialUi.SetActive(false);

        if (IsTutorialSkip)
        {
            TouchTutorialStop();
        }
    }
    #endregion

    #region OutTutorial
    public void QuestTutorialStart(int tutoIdx)
    {
        // No tutorial starts while a web view is open or another tutorial is running.
        if (SupportManager.instance != null && SupportManager.instance.IsWebView)
        {
            return;
        }

        if (IsTutorialState)
        {
            return;
        }

        // Row 1 of the group gives the quest tutorial kind; a kind already in TutorialCompleteList
        // is not started again.
        QuestTutorial type = (QuestTutorial)TableManager.instance.tableDataTutorial.GetData(tutoIdx, 1).quest_tutorial;
        QuestTutorialState = type;

        if (TutorialCompleteList.Contains(QuestTutorialState))
        {
            return;
        }

        if (IsTutorialState && !type.Equals(QuestTutorial.Pvp))
        {
            return;
        }

        // Closes other UI before the tutorial takes the screen.
        if (SupportManager.instance != null)
        {
            SupportManager.instance.CloseUIAll();
            SupportManager.instance.SupportUIClose();
        }

        // Arms the touch phase for every kind except None and BuffEquip outside the field scene.
        TouchTutorialState = true;

        if (type.Equals(QuestTutorial.None))
        {
            TouchTutorialState = false;
        }
        else if (type.Equals(QuestTutorial.Skill))
        {
            // 205 is 200 + SKILL (5); TutorialEnd sends it to the server for talk-only dungeon
            // states.
            curTutoId = 205;
        }
        else if (type.Equals(QuestTutorial.PotionEquip))
        {
            // Equip kinds ask the character management UI to set up the item the overlays point
            // at.
            UI_CharManagement.instance.TutorialItemSetting(type);
        }
        else if (type.Equals(QuestTutorial.BuffEquip))
        {
            if (GlobalUtil.GetApplicationLoaded_SceneType(null).Equals(E_SceneType.FIELD))
            {
                UI_CharManagement.instance.TutorialItemSetting(type);
            }
            else
            {
                TouchTutorialState = false;
            }
        }
        else if (type.Equals(QuestTutorial.Stat))
        {
            TouchBackDouble = true;
        }
        else if (type.Equals(QuestTutorial.QuestEquip))
        {
            UI_CharManagement.instance.TutorialItemSetting(type);
        }
        else if (type.Equals(QuestTutorial.Marble))
        {
            MarbleTutoCh = true;
        }
        else if(type.Equals(QuestTutorial.QuestGrade))
        {
            // With more than three quest entries the list is scrolled to the first one.
            if (UI_WorldQuest_Manager.instance.listView.OnGetItemCount() > 3)
            {
                UI_WorldQuest_Manager.instance.listView.SetFocus(0, false);
            }
        }

        // tutoIdx is both the table group and, through % 100, the new OutTutoState.
        StartOutTutorial(tutoIdx);
    }
    #endregion

    #region TouchTutorial

    /// <summary>
    /// Loads the overlay prefab named by TutorialInfo.Path under tutorialUi and collects its
    /// numbered children as hidden overlays, then sets their texts. A missing child logs and stops,
    /// keeping the overlays collected so far.
    /// </summary>
    private void TouchTutorialSetting()
    {
        TouchTutorialLabel.Clear();
        TouchTutorialObj.Clear();

        Transform childTransform = null;

        UILabel label = null;

        GameObject TouchTutorialUi = null;

        TouchTutorialUi = RENNOTIA.AssetBundleManager.instance.Load(TutorialInfo.Path, true, false) as GameObject;

        if (TouchTutorialUi == null)
        {
            return;
        }
        if (TouchTutorialUi.name.Equals("UseSkillTutorial"))
        {
            tutorialUi.layer = LayerMask.NameToLayer("UI");      // 스킬 튜토리얼 정상작동을 위함
        }
        // Every child counts as a step; children must be named "0".."n-1".
        TutorialInfo.TouchCount = TouchTutorialUi.transform.childCount;

        // NGUITools.AddChild instantiates the overlays under tutorialUi, so they are destroyed
        // with it in TutorialEnd.
        GameObject ui_Instance = NGUITools.AddChild(tutorialUi, TouchTutorialUi);

        for (int Co = 0; Co < TutorialInfo.TouchCount; Co++)
        {
            childTransform = null;
            childTransform = ui_Instance.transform.Find(Co.ToString());
            if (childTransform == null)
            {
                LogMgr.LogError(LogEnum.Default, string.Format("TutorialManager - TouchTutorialSetting - {0} is null", Co));
                return;
            }

            // Each overlay needs a ButtonBox/txt_ButtonBox child; GetComponent on a missing Find
            // result throws.
            label = childTransform.transform.Find("ButtonBox/txt_ButtonBox").GetComponent<UILabel>();
            if (label != null)
            {
                TouchTutorialLabel.Add(label);
            }

            TouchTutorialObj.Add(childTransform.gameObject);
            TouchTutorialObj[Co].SetActive(false);
        }
        TouchTutorialDescriptSetting();
    }

    /// <summary>
    /// Writes localized texts into the overlay labels for the current quest kind. Index n needs at
    /// least n + 1 labels; kinds not listed keep the prefab's texts.
    /// </summary>
    private void TouchTutorialDescriptSetting()
    {
        if (QuestTutorialState.Equals(QuestTutorial.Potion))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_38");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_39");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_40");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_40");
            TouchTutorialLabel[4].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_41");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Gacha))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_38");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_17");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_18");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Skill))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Skill_05");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Skill_02");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Skill_01");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Skill_03");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.PotionEquip))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_33");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_21");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_22");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.BuffEquip))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_33");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_34");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_22");
            TouchTutorialLabel[4].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_41");
            TouchTutorialLabel[5].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_42");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestEquip))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_33");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_25");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_26");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Stat))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_23");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_27");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_28");
            TouchTutorialLabel[4].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_29");
            TouchTutorialLabel[5].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_30");
            TouchTutorialLabel[6].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_31");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.WeaponEquip))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_32");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Marble))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_36");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Exit))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_41");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestCharge))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_44");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_45");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_46");
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_47");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestExit))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_41");
        }
            else if (QuestTutorialState.Equals(QuestTutorial.QuestGrade))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_48");
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_49");
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_41");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.GuildGuide))
        {
            // Only label 3 is set for the guild guide; the others keep their prefab text.
            TouchTutorialLabel[3].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_50");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.UseNormalSkill))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Notice_11");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.UseSpecialSkill))
        {
            TouchTutorialLabel[0].text = CommonMethod.GetLocalText("IDS_Tutorial_Notice_12");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.UseDemonSkill))
        {
            TouchTutorialLabel[1].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_14");
        }
        else if (QuestTutorialState.Equals(QuestTutorial.WeaponEnchant))
        {
            TouchTutorialLabel[2].text = CommonMethod.GetLocalText("IDS_Tutorial_Desc_35");
        }
    }

    public void TutorialFreeCheck(bool value)
    {
        // Read at gacha touch step 3 to end the overlays early.
        FreeGachaCheck = value;
    }

    /// <summary>
    /// Shows the next overlay of the touch phase. Per-kind rules may stop the phase, end the
    /// tutorial or jump TouchTutorialStep before the shared step at the bottom shows
    /// TouchTutorialObj[TouchTutorialStep] and increments it.
    /// </summary>
    public void TouchTutorialNextStep()
    {
        if (!IsTutorialState)
        {
            return;
        }

        if (!TouchTutorialState)
        {
            return;
        }

        // Every overlay is hidden first, so only one is ever shown.
        for (int Co = 0; Co < TouchTutorialObj.Count; Co++)
        {
            TouchTutorialObj[Co].gameObject.SetActive(false);
        }

        // On the first step, other UI is closed except for kinds that run over a screen that is
        // already open.
        if (TouchTutorialStep.Equals(0) && 
            !QuestTutorialState.Equals(QuestTutorial.Exit) &&
            !QuestTutorialState.Equals(QuestTutorial.Marble) &&
            !QuestTutorialState.Equals(QuestTutorial.QuestExit))
        {
            SupportManager.instance.CloseUIAll();
        }

        if (QuestTutorialState.Equals(QuestTutorial.Gacha))
        {
            if (TouchTutorialStep.Equals(1))
            {
                // Before overlay 1, the store list is asked to reset through the event manager,
                // with param false.
                var req = EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.ListViewReset, EventManager.eEventDisseminate.None);
                req.event_param.param = false;
            }
            else if (TouchTutorialStep.Equals(3))
            {
                // At step 3 a free gacha ends the overlays early; otherwise step 3 is shown and
                // step 4 stops.
                if (FreeGachaCheck)
                {
                    FreeGachaCheck = false;
                    TouchTutorialStop();

                    return;
                }
            }
            else if (TouchTutorialStep.Equals(4))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Potion))
        {
            if (TouchTutorialStep.Equals(1))
            {
                var req = EventManager.instance.CreateEventRegister((int)EventManager.UIType.Store, (int)UI_StoreManager.StoreEvent.ListViewReset, EventManager.eEventDisseminate.None);
                req.event_param.param = false;
            }
            else if (TouchTutorialStep.Equals(4))
            {
                // Chooses the overlay's fit mode from the aspect ratio divided by 1.7777778.
                // Example: 1920x1080 gives 1.7778/1.7778 ≈ 1, so None; 1024x768 gives
                // 1.3333/1.7778 = 0.75 < 1, so Height.
                float orgSize = 1.7777778f;
                float curSize = (float)Screen.width / (float)Screen.height;
                float screenSize = curSize / orgSize;
                if (screenSize < 1f)
                {
                    TouchTutorialObj[TouchTutorialStep].GetComponent<UI_Resolution>().resolution_type = UI_Resolution.ResolutionType.Height;
                }
                else
                {
                    TouchTutorialObj[TouchTutorialStep].GetComponent<UI_Resolution>().resolution_type = UI_Resolution.ResolutionType.None;
                }
            }
            else if (TouchTutorialStep.Equals(5))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Skill))
        {
            if (TouchTutorialStep.Equals(1))
            {
                UI_SkillManagement.instance.ScrollVeiwState(false);
            }
            else if (TouchTutorialStep.Equals(4))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.PotionEquip) || QuestTutorialState.Equals(QuestTutorial.QuestEquip))
        {
            // PotionEquip and QuestEquip freeze the character list scroll at overlay 2 and stop at
            // step 4.
            if (TouchTutorialStep.Equals(2))
            {
                UI_CharManagement.instance.ScrollVeiwState(false);
            }
            else if (TouchTutorialStep.Equals(4))
            {
                if (QuestTutorialState.Equals(QuestTutorial.PotionEquip))
                {
                    // While quick slot 0 is still occupied, PotionEquip goes back to overlay 2
                    // instead of stopping, repeating steps 2 and 3.
                    if (CommonMethod.GetLocalPlayerQuickSlotCheck(0))
                    {
                        TouchTutorialStep = 2;
                    }
                    else
                    {
                        TouchTutorialStop();
                        return;
                    }
                }
                else
                {
                    TouchTutorialStop();
                    return;
                }
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.BuffEquip))
        {
            // When quick slot 1 is already occupied, BuffEquip jumps from overlay 0 to overlay 5.
            if (TouchTutorialStep.Equals(0))
            {
                if (CommonMethod.GetLocalPlayerQuickSlotCheck(1))
                {
                    TouchTutorialStep = 5;
                }
            }
            else if (TouchTutorialStep.Equals(2))
            {
                UI_CharManagement.instance.ScrollVeiwState(false);
            }
            else if (TouchTutorialStep.Equals(4))
            {
                float orgSize = 1.7777778f;
                float curSize = (float)Screen.width / (float)Screen.height;
                float screenSize = curSize / orgSize;
                if (screenSize < 1f)
                {
                    TouchTutorialObj[TouchTutorialStep].GetComponent<UI_Resolution>().resolution_type = UI_Resolution.ResolutionType.Height;
                }
                else
                {
                    TouchTutorialObj[TouchTutorialStep].GetComponent<UI_Resolution>().resolution_type = UI_Resolution.ResolutionType.None;
                }
            }
            else if (TouchTutorialStep.Equals(6))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Stat))
        {
            // Picks one of overlays 3, 4 or 5 by the current character id, then goes to 6 and
            // stops at 7. Example for the first id: step 2 becomes 3, overlay 3 shows, step 4; the
            // next call jumps to 6, shows it, step 7; the next call stops. An id matching none
            // shows overlay 2.
            if (TouchTutorialStep.Equals(2))
            {
                if (UI_CharManagement.instance.curCharId.Equals(10102001))
                {
                    TouchTutorialStep++;
                }
                else if (UI_CharManagement.instance.curCharId.Equals(10104001))
                {
                    TouchTutorialStep = TouchTutorialStep + 2;
                }
                else if (UI_CharManagement.instance.curCharId.Equals(10103001))
                {
                    TouchTutorialStep = TouchTutorialStep + 3;
                }
            }
            else if (TouchTutorialStep.Equals(3) || TouchTutorialStep.Equals(4) || TouchTutorialStep.Equals(5))
            {
                // Each class-specific overlay is followed by the shared overlay 6.
                TouchTutorialStep = 6;
            }
            else if (TouchTutorialStep.Equals(7))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.WeaponEquip))
        {
            if (TouchTutorialStep.Equals(1))
            {
                UI_CharManagement.instance.ScrollVeiwState(false);
            }
            else if (TouchTutorialStep.Equals(3))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Exit))
        {
            // The exit tutorial adapts overlay 0 to the aspect ratio and stops at step 1.
            if (TouchTutorialStep.Equals(0))
            {
                float orgSize = 1.7777778f;
                float curSize = (float)Screen.width / (float)Screen.height;
                float screenSize = curSize / orgSize;
                if (screenSize < 1f)
                {
                    TouchTutorialObj[TouchTutorialStep].GetComponent<UI_Resolution>().resolution_type = UI_Resolution.ResolutionType.Height;
                }
                else
                {
                    TouchTutorialObj[TouchTutorialStep].GetComponent<UI_Resolution>().resolution_type = UI_Resolution.ResolutionType.None;
                }
            }
            else if (TouchTutorialStep.Equals(1))
            {
                TouchTutorialStop();
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Market))
        {
            // At market steps 2 to 4 the talk visuals are hidden for the overlays; without the
            // talk flag the touch phase stops.
            if (TouchTutorialStep >= 2 && TouchTutorialStep <=4)
            {
                if (!MarketTutoTalkCh)
                {
                    TouchTutorialStop();
                    return;
                }
                BG.SetActive(false);
                if (tutorialCharObj[(int)TweenCom.Left_Character] != null)
                {
                    tutorialCharObj[(int)TweenCom.Left_Character].obj.SetActive(false);
                }
                if (tutorialCharObj[(int)TweenCom.Right_Character] != null)
                {
                    tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(false);
                }
                if (tutorialCharObj[(int)AniDirection.None] != null)
                {
                    tutorialCharObj[(int)AniDirection.None].obj.SetActive(false);
                }
                aniCom[(int)TweenCom.Descript].gameObject.SetActive(false);
                SkipButton.gameObject.SetActive(false);
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Suppress) ||
                 QuestTutorialState.Equals(QuestTutorial.Asceticism) ||
                 QuestTutorialState.Equals(QuestTutorial.Mine) ||
                 QuestTutorialState.Equals(QuestTutorial.Tower) ||
                 QuestTutorialState.Equals(QuestTutorial.Memory) ||
                 QuestTutorialState.Equals(QuestTutorial.Pve) ||
                 QuestTutorialState.Equals(QuestTutorial.Pvp))
        {
            // The dungeon kinds end at step 4: PvP only stops the touch phase, the others end the
            // tutorial.
            if (TouchTutorialStep.Equals(4))
            {
                if (QuestTutorialState.Equals(QuestTutorial.Pvp))
                {
                    TouchTutorialStop();
                }
                else
                {
                    TutorialEnd();
                }
                return;
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.WeaponEnchant))
        {
            if (TouchTutorialStep.Equals(1))
            {
                // Step 1 stops the touch phase, which for WeaponEnchant shows the talk again, and
                // still falls through to show overlay 1 with the step becoming 2.
                TouchTutorialStop();
            }
            else if (TouchTutorialStep.Equals(3))
            {
                // 무기 강화 팝업이 열려있으면
                Transform popup = UI_CharManagement.instance.selectPopup.transform.GetChild(0);
                if (popup.gameObject.activeSelf)
                {
                    // Jumps to overlay 4; the call after that reaches the >= 4 branch and ends the
                    // tutorial.
                    TouchTutorialStep = 4;
                }
            }
            else if (TouchTutorialStep >= 4)
            {
                TutorialEnd();

                return;
            }
        }
        else
        {
            // Kinds without their own rules stop once every overlay has been shown.
            if (TouchTutorialObj.Count == TouchTutorialStep)
            {
                TouchTutorialStop();

                return;
            }
        }

        // The step counter always ends one past the overlay just shown.
        TouchTutorialObj[TouchTutorialStep].gameObject.SetActive(true);
        TouchTutorialStep++;
    }

    public void CheckEndGuideTutorial(QuestTutorial takeState)
    {
        // External code ends the touch phase when the step it waited for belongs to the running
        // kind.
        if(QuestTutorialState == takeState)
        {
            TouchTutorialStop();
        }
    }

    /// <summary>
    /// Opens the touch phase: hides the talk background, characters, description box and skip
    /// button, then shows overlay 0.
    /// </summary>
    private void TouchTutorialStart()
    {
        BG.SetActive(false);
        if (tutorialCharObj[(int)TweenCom.Left_Character] != null)
        {
            tutorialCharObj[(int)TweenCom.Left_Character].obj.SetActive(false);
        }
        if (tutorialCharObj[(int)TweenCom.Right_Character] != null)
        {
            tutorialCharObj[(int)TweenCom.Right_Character].obj.SetActive(false);
        }
        if (tutorialCharObj[(int)AniDirection.None] != null)
        {
            tutorialCharObj[(int)AniDirection.None].obj.SetActive(false);
        }

        aniCom[(int)TweenCom.Descript].gameObject.SetActive(false);

        SkipButton.gameObject.SetActive(false);

        if (QuestTutorialState.Equals(QuestTutorial.Skill))
        {
            // SKILL_BOOK's object is Camera/Out/Skill, so its parent is the Camera/Out container
            // of every picture group; hiding it hides them all. TouchTutorialStop switches it back
            // on for Skill.
            OutGameOBJ[OutGameTutorial.SKILL_BOOK].transform.parent.gameObject.SetActive(false);
        }

        TouchTutorialStep = 0;

        TouchTutorialNextStep();
    }

    private void TouchTutorialStop()
    {
        // Disarmed first; branches that chain into another overlay phase arm it again.
        TouchTutorialState = false;

        // During a whole-tutorial skip, every touch phase goes straight to teardown.
        if(IsTutorialSkip)
        {
            SceneStep = 0;
            TutorialEnd();
            return;
        }

        // Potion and Gacha finish here. Gacha also arms GachaCloseTuto so closing the gacha starts
        // the exit talk.
        if (QuestTutorialState.Equals(QuestTutorial.Potion) ||
            QuestTutorialState.Equals(QuestTutorial.Gacha)  )
        {
            if(QuestTutorialState.Equals(QuestTutorial.Gacha))
            {
                GachaTutoCh = true;
            }
            QuestTutorialState = QuestTutorial.None;
            if (UI_StoreManager.instance != null)
            {
                UI_StoreManager.instance.ScrollVeiwState(true);
            }
            OutTutoState = OutGameTutorial.NONE;
            TutorialEnd();
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Skill))
        {
            // Skill restores the talk UI and picture container, then starts talk 206 (200 +
            // SKILL_TOUCH 6), which TutorialEnd later chains to 207.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);
            OutGameOBJ[OutGameTutorial.SKILL_BOOK].transform.parent.gameObject.SetActive(true);
            UI_SkillManagement.instance.ScrollVeiwState(true);
            OutTutoState = OutGameTutorial.SKILL_TOUCH;
            StartOutTutorial((int)OutGameTutorial.SKILL_TOUCH + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.WeaponEquip))
        {
            // WeaponEquip goes on to the exit talk 997 with the touch phase armed, so it opens on
            // the Exit overlays.
            UI_SkillManagement.instance.ScrollVeiwState(true);
            TouchTutorialState = true;
            QuestTutorialState = QuestTutorial.Exit;

            OutTutoState = OutGameTutorial.EXIT;
            StartOutTutorial((int)OutGameTutorial.EXIT + 900);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Marble))                  // 대룬 튜토리얼 3
        {
            // The first Marble touch phase restores the talk and starts 209; QuestTutorial.Marble
            // is 9 like OutGameTutorial.MARBLE, so the state comes back as MARBLE.
            if (MarbleTutoCh)
            {
                BG.SetActive(true);
                aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
                SkipButton.gameObject.SetActive(true);
                OutGameOBJ[OutGameTutorial.MARBLE].transform.parent.gameObject.SetActive(true);
                UI_SkillManagement.instance.ScrollVeiwState(true);

                OutTutoState = OutGameTutorial.MARBLE;

                StartOutTutorial((int)QuestTutorial.Marble + 200);
            }
            else
            {
                // Without the flag, the Marble run is finished.
                QuestTutorialState = QuestTutorial.None;
                TutorialEnd();
            }
        }
        else if (QuestTutorialState.Equals(QuestTutorial.PotionEquip))          // 캐릭터 창 1
        {
            // PotionEquip restores the talk and plays talk 211 (200 + POTION_EQUIP 11); its end in
            // TutorialEnd then leads to the exit talk 997.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);

            QuestTutorialState = QuestTutorial.None;
            UI_CharManagement.instance.ScrollVeiwState(true);
            StartOutTutorial((int)OutGameTutorial.POTION_EQUIP + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.BuffEquip))            // 캐릭터 창 0
        {
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);

            QuestTutorialState = QuestTutorial.None;
            // The list scroll is released only when the inventory view is open.
            if (UI_CharManagement.instance.IsInventory)
            {
                UI_CharManagement.instance.ScrollVeiwState(true);
            }
            StartOutTutorial((int)OutGameTutorial.BUFF_EQUIP + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestEquip))           // 캐릭터 창 1
        {
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);

            QuestTutorialState = QuestTutorial.None;
            UI_CharManagement.instance.ScrollVeiwState(true);
            StartOutTutorial((int)OutGameTutorial.QUIST_EQUIP + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Stat))                 // 캐릭터 창 3
        {
            // Stat plays talk 212 (200 + STAT 12), which TutorialEnd also chains to the exit talk.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);

            QuestTutorialState = QuestTutorial.None;
            StartOutTutorial((int)OutGameTutorial.STAT + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Exit))
        {
            // After the exit overlays, the Stat flag makes TutorialEnd see STAT and go to the exit
            // talk again once; otherwise the run ends with NONE.
            if (TouchBackDouble)
            {
                TouchBackDouble = false;
                QuestTutorialState = QuestTutorial.Stat;
                OutTutoState = OutGameTutorial.STAT;
            }
            else
            {
                QuestTutorialState = QuestTutorial.None;
                OutTutoState = OutGameTutorial.NONE;
            }
            TutorialEnd();
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestCharge))
        {
            // QuestCharge plays talk 217 (QUEST_EXIT 17). That talk is not in StartOutTutorial's
            // touch-first list, so it opens as a talk, and TutorialEnd's QUEST_EXIT branch then
            // opens its overlays.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);

            QuestTutorialState = QuestTutorial.QuestExit;
            StartOutTutorial((int)OutGameTutorial.QUEST_EXIT + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestExit))
        {
            // After the QuestExit overlays comes talk 218 (QUEST_CHARGE_TALK 18), whose end
            // completes the quest.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);
            QuestTutorialState = QuestTutorial.None;

            StartOutTutorial((int)OutGameTutorial.QUEST_CHARGE_TALK + 200);
        }
        else if (QuestTutorialState.Equals(QuestTutorial.QuestGrade))
        {
            // QuestGrade plays talk 219 after its overlays.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);
            QuestTutorialState = QuestTutorial.None;

            StartOutTutorial((int)OutGameTutorial.QUEST_GRADE + 200);
        }
        else if(QuestTutorialState.Equals(QuestTutorial.GuildGuide))
        {
            TutorialEnd();
            return;
        }
        else if (QuestTutorialState.Equals(QuestTutorial.Market))
        {
            // Market brings the talk back; MarketTutoTalkCh is already set, so NextStep fades the
            // talk out and ends it.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);
            DescriptImgInit();
            NextStep();
        }
        else if(QuestTutorialState.Equals(QuestTutorial.Pvp))
        {
            // PvP only hides the tutorial UI; the run is not torn down here.
            tutorialUi.SetActive(false);
        }
        else if(QuestTutorialState.Equals(QuestTutorial.WeaponEnchant))
        {
            // WeaponEnchant brings the talk back and lets NextStep carry on the current talk.
            BG.SetActive(true);
            aniCom[(int)TweenCom.Descript].gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);
            DescriptImgInit();
            NextStep();
        }
        else
        {
            // Kinds without a rule end the tutorial here.
            TutorialEnd();
        }
    }

    public void GachaCloseTuto()
    {
        // Starts the exit talk 997 once after a gacha touch phase, with its overlays armed.
        if (GachaTutoCh)
        {
            QuestTutorialState = QuestTutorial.Exit;

            TouchTutorialState = true;
            StartOutTutorial((int)OutGameTutorial.EXIT + 900);
            GachaTutoCh = false;
        }
    }

    public void SubUiOnOff(bool value)
    {
        // Shows the highlight image, in-game button and button effect for the current in-game
        // stage, after hiding all highlights. Needs SubUIinit and AutoBtnOff to have filled the
        // arrays.
        if (value)
        {
            for (int Co = 0; Co < (int)SubUIImg.Max; Co++)
            {
                TuorialSubImg[Co].gameObject.SetActive(false);
            }

            // Stages not listed only get the highlights hidden.
            switch (InTutoState)
            {
                case InGameTutorial.NORMAL_ATTACK:
                    TuorialSubImg[(int)SubUIImg.Attack].gameObject.SetActive(true);

                    ButtonEffect[(int)btnEffect.Base].SetActive(true);
                    break;
                case InGameTutorial.CHARGE_ATTACK:

                    TuorialSubImg[(int)SubUIImg.Attack].gameObject.SetActive(true);
                    EventButtons[(int)EventButton.Charge].SetActive(true);

                    ButtonEffect[(int)btnEffect.Charge].SetActive(true);
                    break;
                case InGameTutorial.SKILL:
                    TuorialSubImg[(int)SubUIImg.Skill].gameObject.SetActive(true);
                    EventButtons[(int)EventButton.Skill0].SetActive(true);
                    break;
                case InGameTutorial.GRAB:
                    TuorialSubImg[(int)SubUIImg.Attack].gameObject.SetActive(true);

                    ButtonEffect[(int)btnEffect.Base].SetActive(true);
                    break;
                case InGameTutorial.ESCAPE:
                    TuorialSubImg[(int)SubUIImg.Escape].gameObject.SetActive(true);
                    EventButtons[(int)EventButton.Escape].SetActive(true);
                    break;
                case InGameTutorial.SHINMU:
                    TuorialSubImg[(int)SubUIImg.Shinmu].gameObject.SetActive(true);
                    EventButtons[(int)EventButton.Shinmu].SetActive(true);
                    break;
            }
        }
        else
        {
            // Turning off hides every highlight and effect; the game buttons shown before stay
            // visible.
            for (int Co = 0; Co < (int)SubUIImg.Max; Co++)
            {
                TuorialSubImg[Co].gameObject.SetActive(false);
            }
            for (int Co = 0; Co < (int)btnEffect.Max; Co++)
            {
                ButtonEffect[Co].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the auto button and swap info, and finds the action buttons, hiding each until
    /// SubUiOnOff brings back the one a stage teaches. Needs the in-game UI clones at these paths.
    /// </summary>
    private void AutoBtnOff()
    {
        if (InGameManager.instance != null)
        {
            InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)/Btn_Auto").gameObject.SetActive(false);

            EventButtons[(int)EventButton.Escape] = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)/Buttons/btn_Dash").gameObject;
            EventButtons[(int)EventButton.Escape].SetActive(false);

            EventButtons[(int)EventButton.Shinmu] = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameShinmu(Clone)/btn_Shinmu").gameObject;
            EventButtons[(int)EventButton.Shinmu].SetActive(false);

            EventButtons[(int)EventButton.Skill0] = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)/Buttons/btn_Skill1").gameObject;
            EventButtons[(int)EventButton.Skill0].SetActive(false);

            EventButtons[(int)EventButton.Skill1] = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)/Buttons/btn_Skill2").gameObject;
            EventButtons[(int)EventButton.Skill1].SetActive(false);

            EventButtons[(int)EventButton.Skill2] = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)/Buttons/btn_Skill3").gameObject;
            EventButtons[(int)EventButton.Skill2].SetActive(false);


            EventButtons[(int)EventButton.Charge] = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameAction(Clone)/Buttons/btn_Charge").gameObject;
            EventButtons[(int)EventButton.Charge].SetActive(false);
            InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameUserInfo(Clone)/SwapInfo").gameObject.SetActive(false);
        }
    }
    #endregion

    #region InGameTutorial
    private void NormalAttackTextBoxStart()
    {
        string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_1");

        // The same localized text goes into the big attack text box and the tooltip; the tooltip
        // background is switched with ToolTipBGColorChange(true).
        TutorialSubImg2[(int)SubUIImg2.Attack_Big].gameObject.SetActive(true);
        TutorialSubImgLabel[(int)SubUIImg2.Attack_Big].text = descriptTuto;

        IngameTutoTooltipObj.SetActive(true);
        ToolTipBGColorChange(true);
        IngameTutoTooltipLabel.text = descriptTuto;
    }
    private void ChargeAttackTextBoxStart()
    {
        string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_2");

        TutorialSubImg2[(int)SubUIImg2.Attack_Charge].gameObject.SetActive(true);
        TutorialSubImgLabel[(int)SubUIImg2.Attack_Charge].text = descriptTuto;
        IngameTutoTooltipObj.SetActive(true);
        ToolTipBGColorChange(true);
        IngameTutoTooltipLabel.text = descriptTuto;
    }
    public void ChargeAttackTextBoxSecond()
    {
    }

    /// <summary>
    /// Waits 1.5 s of scaled time, then, if the charge attack stage is still running, swaps the
    /// tooltip to a monster count.
    /// </summary>
    private IEnumerator ChargeAttackTextBoxEnd()
    {
        yield return new WaitForSeconds(1.5f);
        if (InTutoState.Equals(InGameTutorial.CHARGE_ATTACK))
        {
            Event_Stage_Tutorial tutorialEvent = (Event_Stage_Tutorial)CurrTutorialEvent;
            if (tutorialEvent != null)
            {
                ChargeAttackToolTipPush(tutorialEvent.GetMonsterCount());
            }
        }
        yield return true;
    }
    /// <summary>
    /// Replaces the "[n1]" placeholder of the localized text with the count; the tooltip background
    /// is switched with false.
    /// </summary>
    public void ChargeAttackToolTipPush(int monsterCount)
    {
        ToolTipBGColorChange(false);
        IngameTutoTooltipLabel.text = CommonMethod.GetLocalText("IDS_Tutorial_Notice_7").Replace("[n1]", monsterCount.ToString());
    }

    public void SkillAttackTextBoxStart()
    {
        // Clears the special skill charge first; without a current character or UnitData it
        // returns and shows no text.
        if (CharacterManager.instance != null)
        {
            GameObject curCharObj = CharacterManager.instance.GetCurrentCharacter();
            if (curCharObj == null)
            {
                return;
            }
            UnitData ChargeCheck = curCharObj.GetComponent<UnitData>();
            if (ChargeCheck == null)
            {
                return;
            }
            ChargeCheck.ClearSpecialSkillCharge();
        }
        string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_3");

        TutorialSubImg2[(int)SubUIImg2.Skill].gameObject.SetActive(true);
        TutorialSubImgLabel[(int)SubUIImg2.Skill].text = descriptTuto;
        IngameTutoTooltipObj.SetActive(true);
        ToolTipBGColorChange(true);
        IngameTutoTooltipLabel.text = descriptTuto;
    }

    private void GrabTextBoxStart()
    {
        string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_4");

        TutorialSubImg2[(int)SubUIImg2.Attack_Big].gameObject.SetActive(true);
        TutorialSubImgLabel[(int)SubUIImg2.Attack_Big].text = descriptTuto;
        IngameTutoTooltipObj.SetActive(true);
        ToolTipBGColorChange(true);
        IngameTutoTooltipLabel.text = descriptTuto;
    }

    public void EscapeTextBoxStart()
    {
        string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_5");

        TutorialSubImg2[(int)SubUIImg2.Escape_Big].gameObject.SetActive(true);
        TutorialSubImgLabel[(int)SubUIImg2.Escape_Big].text = descriptTuto;
        IngameTutoTooltipObj.SetActive(true);
        ToolTipBGColorChange(true);
        IngameTutoTooltipLabel.text = descriptTuto;
    }

    /// <summary>
    /// Sets the current character's demon form gauge to 5000 and pushes it to UI_Shinmu before
    /// showing the text; it returns without text if the character or UnitData is missing.
    /// </summary>
    private void ShinmuTextBoxStart()
    {
        if (CharacterManager.instance != null)
        {
            GameObject curCharObj = CharacterManager.instance.GetCurrentCharacter();
            if (curCharObj == null)
            {
                return;
            }
            UnitData ChargeCheck = curCharObj.GetComponent<UnitData>();
            if (ChargeCheck == null)
            {
                return;
            }
            ChargeCheck.demonformGauge_amount = 5000;
            if (UI_Shinmu.instance != null)
            {
                UI_Shinmu.instance.AccumCharge(ChargeCheck.demonformGauge_amount);
            }
        }
        TutorialSubImgLabel[(int)SubUIImg2.Shinmu].text = CommonMethod.GetLocalText("IDS_Tutorial_Notice_6");
        TutorialSubImg2[(int)SubUIImg2.Shinmu].gameObject.SetActive(true);
    }

    /// <summary>
    /// Advances or shows the in-game tutorial stage. The tutorial UI is hidden first, and a passed
    /// event replaces CurrTutorialEvent. Some states move InTutoState on here; others only show the
    /// stage's UI and wait for a success callback to move the state.
    /// </summary>
    public void IngameTutoNext(Event_Stage_Tutorial currEvent = null)
    {
        if (tutorialUi.activeSelf)
        {
            tutorialUi.SetActive(false);
        }

        if (currEvent != null)
        {
            CurrTutorialEvent = currEvent;
        }

        switch (InTutoState)
        {
            // START starts the first NPC push: side text plus the guide arrow.
            case InGameTutorial.START:
                InTutoState = InGameTutorial.FIRST_NPC_TALK_PUSH;
                NpcSideTalkBox();
                FistNPCTalkPush();
                break;
            // Both talk states finish the current stage event, moving on by one state each.
            case InGameTutorial.FIRST_NPC_TALK_PUSH:
                InTutoState = InGameTutorial.FIRST_NPC_TALK;
                NpcTalkEnd();
                break;
            case InGameTutorial.FIRST_NPC_TALK:
                InTutoState = InGameTutorial.NORMAL_ATTACK;
                NpcTalkEnd();
                break;
            case InGameTutorial.NORMAL_ATTACK:
                SubUiOnOff(true);
                NpcSideTalkBox();
                NormalAttackTextBoxStart();
                break;
            case InGameTutorial.CHARGE_ATTACK:
                SubUiOnOff(true);
                NpcSideTalkBox();
                ChargeAttackTextBoxStart();
                break;
            case InGameTutorial.SKILL:
                SubUiOnOff(true);
                NpcSideTalkBox();
                SkillAttackTextBoxStart();
                break;
            // The free battle moves to MOVE_AREA and shows guide effect 1; the next call triggers
            // the move.
            case InGameTutorial.THIRD_FREE_BATTLE:
                InTutoState = InGameTutorial.MOVE_AREA;
                if(GuideEffect[1] != null)
                {
                    GuideEffect[1].SetActive(true);
                }
                break;
            // MOVE_AREA forces the player idle and runs the four-second thunder pause, which calls
            // IngameTutoNext again in GRAB.
            case InGameTutorial.MOVE_AREA:
                InTutoState = InGameTutorial.GRAB;
                unitCon.stateMgr.SetStateForce(E_PC_State.IDLE);
                StartCoroutine(InGameTutorialMoveArea());
                break;
            case InGameTutorial.GRAB:
                SubUiOnOff(true);
                NpcSideTalkBox();
                GrabTextBoxStart();
                break;
            case InGameTutorial.BOSS_FREE_BATTLE:
                break;
            // After the boss talk the boss is released and the side text appears;
            // CurrTutorialEvent must be an Event_Stage_Boss.
            case InGameTutorial.BOSS_TALK:
                Event_Stage_Boss tuto = (Event_Stage_Boss)CurrTutorialEvent;
                tuto.BossHold(false);
                NpcSideTalkBox();
                break;
            case InGameTutorial.ESCAPE:
                SubUiOnOff(true);
                break;
            case InGameTutorial.BOSS_FREE_BATTLE_2:
                break;
            case InGameTutorial.SHINMU:
                SubUiOnOff(true);
                NpcSideTalkBox();
                ShinmuTextBoxStart();
                break;
            // END runs the result sequence.
            case InGameTutorial.END:
                StartCoroutine(InGameTutorialReturn());
                break;
        }
    }

    /// <summary>
    /// Starts the in-game tutorial: sets IN mode and resets the stage flags, loads stage event
    /// 10000 with its monsters, loads tutorial group 1001 and builds the UI, then loads the
    /// tutorial scene.
    /// </summary>
    public void InGameTutorialStart()
    {
        IsTutorialState = true;
        FirstTutorialState = true;
        SelectTutoType = TutorialType.IN;
        TalkState = false;
        MaxSkillEventCheck = false;
        bossEventCheck = false;
        IsHold = false;
        FirstGuideEffectCh = false;

        StageEventInfo _info = TableManager.instance.stageEventBaseData.GetStageEventData(10000);
        Main.SetStageInfo(_info);
        TableManager.instance.LoadStageMonster(_info.monsterTableID);

        // 1001 / 1000 is 1, which is START.
        int Id = (int)InGameTutorial.START + 1000;
        int Mod = Id / 1000;

        InTutoState = (InGameTutorial)Mod;

        TableSetting(Id);

        // Builds the UI with num 0, so its skip-flag key is 100.
        TutorialSceneLoad(0);
        DescriptImgInit();
        AniAllOff();

        TutorialStep = 0;
        SceneStep = 0;
        SpriteStep = 0;
        ComboPushCnt = 0;

        if(NetworkData.UserInfo.instance.data == null)
        {
            NetworkData.UserInfo.instance.data = new RES_INIT();
        }

        // IsGift is true only when tutorialPlay is 2.
        if(NetworkData.UserInfo.instance.data.tutorialPlay.Equals(2))
        {
            IsGift = true;
        }
        else
        {
            IsGift = false;
        }

        InTutorialSceneLoad();
    }

    public void InTutorialSceneLoad()
    {
        CommonMethod.LoadLevel("TutorialScene_FV", true);
    }

    /// <summary>
    /// Scene-side setup for the in-game tutorial, in this order: overlay UI, buttons, NPC, guide
    /// effects, then the area-name intro. Clearing FirstTutorialState at the end lets
    /// TutorialCriticalExit act again.
    /// </summary>
    public void TutorialSceneLoadEnd()
    {
        SubUIinit();     // 튜토리얼 위에 쓰이는 UI 를 불러온다.
        AutoBtnOff();
        TutorialNpcSetting();
        GuideEffectSetting();
        AreaNameView();
        FirstTutorialState = false;
    }

    private void GuideEffectSetting()
    {
        // Needs a GuideEffectPos object with children "0" to "2".
        GameObject guidePos = GameObject.Find("GuideEffectPos");
        if (guidePos == null)
        {
            LogMgr.LogError(LogEnum.Default, "GuideEffect is null");
            return;
        }

        for (int Co = 0; Co < 3; Co++)
        {
            GuideEffect[Co] = guidePos.transform.Find(Co.ToString()).gameObject;
            GuideEffect[Co].SetActive(false);
        }
    }

    /// <summary>
    /// Shows guide effect 0 once, and only in the normal attack stage.
    /// </summary>
    public void FirstGuideEffect()
    {
        if (!FirstGuideEffectCh)
        {
            if (InTutoState.Equals(InGameTutorial.NORMAL_ATTACK))
            {
                if (GuideEffect[0] != null)
                {
                    GuideEffect[0].SetActive(true);
                }
                FirstGuideEffectCh = true;
            }
        }
    }

    /// <summary>
    /// Finds the NPC's icon and nickname points and creates its nickname label under the monster HP
    /// UI. Update then keeps that label on the NickName point.
    /// </summary>
    private void TutorialNpcSetting()
    {
        GameObject Npc = GameObject.Find("NPC");
        if (Npc == null)
        {
            LogMgr.LogError(LogEnum.Default, "Tutorial NPC Find Error");
            return;
        }
        Transform chilobj = Npc.transform.Find("IconPos");
        if (chilobj == null)
        {
            LogMgr.LogError(LogEnum.Default, "Tutorial NPC/IconPos Find Error");
            return;
        }
        TutorialNpc = chilobj.gameObject;
        pivot = new Vector3(0, 0, 0);

        chilobj = null;
        chilobj = Npc.transform.Find("NickName");
        nickNamePos = chilobj.gameObject;

        GameObject NickObj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CommonLobby/NPCNickName"),
                       Vector3.zero, Quaternion.identity) as GameObject;
        NickObj.transform.parent = InGameManager.instance.transform.Find("UI_InGame/UI/UI_InGameMonsterHP(Clone)").transform;
        nickNameLabel = NickObj.gameObject;

        nickNameLabel.transform.localScale = Vector3.one;
        nickNameLabel.transform.localPosition = Vector3.one;

        // The label shows a localized name and title and follows the icon point.
        UI_WorldMapNickName info = nickNameLabel.GetComponent<UI_WorldMapNickName>();
        if (info)
        {
            UI_WorldMapNickName.NpcInfo infoData = new UI_WorldMapNickName.NpcInfo();
            infoData.nick_name = CommonMethod.GetLocalText("IDS_NPC_Name_Guard_06");
            infoData.title = CommonMethod.GetLocalText("IDS_NPC_Title_Guard_01");
            info.SetInfo(infoData);
            info.SetTargetPos(TutorialNpc.transform);
        }
    }

    /// <summary>
    /// Prepares the intro UI, then starts its tween chain.
    /// </summary>
    private void AreaNameView()
    {
        AreaNameUISetting();
        AreaNameUIAniStart();
    }

    /// <summary>
    /// Runs at the end of the intro name tween. It hides the event object until TutorialEventStart,
    /// caches player components, equips a class-specific four-part set, creates the guide arrow and
    /// activates the character.
    /// </summary>
    private void FadeInCharacter()
    {
        // 이벤트 오브젝트
        TutorialEventObj = GameObject.Find("Level_Mount_Bonus_C_Tutorial(Clone)");
        if (TutorialEventObj == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialEventObj Find Error");
            return;
        }
        TutorialEventObj.SetActive(false);


        if (CharacterManager.instance != null)
        {
            characterType = CharacterManager.instance.GetCurrentCharacterInfo().e_character;
            GameObject chara = CharacterManager.instance.GetCurrentCharacter();
            WeaponArea = chara.GetComponent<UnitController>().weaponArea;
            AIState = chara.GetComponent<PC_AI>();
            unitCon = chara.GetComponent<PlayerUnitController2>();

            PlayerParts parts = chara.GetComponent<PlayerParts>();

            uint[] equips = new uint[4];

            if (characterType.Equals(E_CHARACTER.LONG_SWARD))
            {
                equips[0] = 32011009;
                equips[1] = 33011009;
                equips[2] = 36011009;
                equips[3] = 31011009;
            }
            else if (characterType.Equals(E_CHARACTER.Macho))
            {
                equips[0] = 32021009;
                equips[1] = 33021009;
                equips[2] = 36021009;
                equips[3] = 31021009;
            }
            else if (characterType.Equals(E_CHARACTER.BOW))
            {
                equips[0] = 32031009;
                equips[1] = 33031009;
                equips[2] = 36031009;
                equips[3] = 31031009;
            }
            else if (characterType.Equals(E_CHARACTER.SORCERER))
            {
                equips[0] = 32041009;
                equips[1] = 33041009;
                equips[2] = 36041009;
                equips[3] = 31041009;
            }

            // Classes not listed pass the array unfilled.
            parts.ChangeParts(equips);

            NpcPointSetting();

            CharacterManager.instance.ActiveCharacter();
        }
    }

    /// <summary>
    /// Creates the guide arrow object with its effect child offset 0.5 down and 0.5 forward, hidden
    /// until FistNPCTalkPush.
    /// </summary>
    private void NpcPointSetting()
    {
        GuidePoint = new GameObject("GuidePoint");
        GameObject effect = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_Map_GuideArrow001")) as GameObject;
        effect.transform.parent = GuidePoint.transform;
        effect.transform.localPosition = new Vector3(0, -0.5f, 0.5f);

        GuidePoint.SetActive(false);
        GuidePointCh = false;
    }

    /// <summary>
    /// Places the arrow at the player, aims it at the NPC and keeps only the yaw, so it stays
    /// level.
    /// </summary>
    private void NpcPointLook()
    {
        if (GuidePointCh)
        {
            GuidePoint.transform.position = unitCon.transform.position;
            GuidePoint.transform.LookAt(TutorialNpc.transform);
            GuidePoint.transform.eulerAngles = new Vector3(0, GuidePoint.transform.eulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Makes the auto-move button clickable and shows the arrow for the first NPC walk.
    /// </summary>
    private void FistNPCTalkPush()
    {
        autoMovebtnColl.enabled = true;
        GuidePoint.SetActive(true);
        GuidePointCh = true;
    }

    public void NPC_TalkBoxActive(bool value)
    {
        // Only acts in START and FIRST_NPC_TALK_PUSH. Entering range shows the talk button, hides
        // the side box and arrow, and stops auto movement; leaving does the reverse.
        if (InTutoState.Equals(InGameTutorial.FIRST_NPC_TALK_PUSH) || InTutoState.Equals(InGameTutorial.START))
        {
            TalkBoxCheck = value;
            NpcTalkBox.SetActive(value);



            if (value)
            {
                TutorialNpctw.PlayReverse();

                AutoMoveButtonBox.enabled = false;
                AutoMoveStop();
                GuidePoint.SetActive(false);
                GuidePointCh = false;
            }
            else
            {
                TutorialNpctw.PlayForward();
                AutoMoveButtonBox.enabled = true;
                GuidePoint.SetActive(true);
                GuidePointCh = true;
            }
        }
    }

    /// <summary>
    /// Talk-button click: hides the arrow and side box, then plays conversation group 100. Its end
    /// runs IngameTutoUIFalse, which moves FIRST_NPC_TALK on to NORMAL_ATTACK.
    /// </summary>
    public void First_NPC_Talk_Success()
    {
        GuidePoint.SetActive(false);
        GuidePointCh = false;
        TutorialNpctw.gameObject.SetActive(false);
        InTutoState = InGameTutorial.FIRST_NPC_TALK;
        TableSetting(100);

        TutorialSceneLoad(0);

        TutorialStep = 0;

        // NextStep is called before the talk button is hidden.
        NextStep();

        TalkBoxCheck = false;
        NpcTalkBox.SetActive(false);

        autoMovebtnColl.enabled = false;
        AutoMoveStop();
    }

    /// <summary>
    /// Hides this stage's text and highlight and moves to the next state; IngameTutoNext shows that
    /// stage on the next monster spawn.
    /// </summary>
    public void InGameTutorialNormalAttackSuccess()
    {
        TutorialSubImg2[(int)SubUIImg2.Attack_Big].gameObject.SetActive(false);
        IngameTutoTooltipObj.SetActive(false);
        SubUiOnOff(false);
        InTutoState = InGameTutorial.CHARGE_ATTACK;
    }
    public void InGameTutorialChargeAttackSuccess()
    {
        TutorialSubImg2[(int)SubUIImg2.Attack_Charge].gameObject.SetActive(false);
        IngameTutoTooltipObj.SetActive(false);
        SubUiOnOff(false);
        InTutoState = InGameTutorial.SKILL;
    }
    public void ComboPush()
    {
    }

    public void ComboPushSuccess()
    {
    }

    public void InGameTutorialSkillSuccess()
    {
        TutorialSubImg2[(int)SubUIImg2.Skill].gameObject.SetActive(false);
        IngameTutoTooltipObj.SetActive(false);
        SubUiOnOff(false);
        InTutoState = InGameTutorial.THIRD_FREE_BATTLE;
    }

    private IEnumerator InGameTutorialMoveArea()
    {
        // Blocks tutorial buttons for the pause: 2 s, thunder effect and sound at a fixed spot, 2
        // s more, then the grab stage.
        TalkState = true;
        yield return new WaitForSeconds(2f);
        GameObject thunderEff = EffectManager.instance.Fetch(EffectType.TUTORIAL_THUNDER, new Vector3(14.8f, 5.6f, 24.8f), Quaternion.Euler(new Vector3(-90f, 0f, 0f)), true);
        if (null != thunderEff)
        {
            thunderEff.transform.localScale = new Vector3(3.0f, 2.0f, 3.0f);
        }

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_ASURA_THUNDERSTOMP_BLAST, false), 0.0f);
        yield return new WaitForSeconds(2f);
        TalkState = false;
        IngameTutoNext();
    }

    /// <summary>
    /// Grab success moves to the boss battle, shows its side text and guide effect 2.
    /// </summary>
    public void InGameTutorialGrabSuccess()
    {
        TutorialSubImg2[(int)SubUIImg2.Attack_Big].gameObject.SetActive(false);
        IngameTutoTooltipObj.SetActive(false);
        SubUiOnOff(false);
        InTutoState = InGameTutorial.BOSS_FREE_BATTLE;
        NpcSideTalkBox();

        if (GuideEffect[2] != null)
        {
            GuideEffect[2].SetActive(true);
        }
    }


    public void GrabRangeIn()
    {
        // Swaps the grab text to the "in range" wording only on a change and only in the GRAB
        // stage.
        if (GrabTextState)
        {
            return;
        }
        if (InTutoState.Equals(InGameTutorial.GRAB))
        {
            string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_13");

            TutorialSubImgLabel[(int)SubUIImg2.Attack_Big].text = descriptTuto;
            IngameTutoTooltipLabel.text = descriptTuto;
            GrabTextState = true;
        }
    }

    public void GrabRangeOut()
    {
        if (!GrabTextState)
        {
            return;
        }
        if (InTutoState.Equals(InGameTutorial.GRAB))
        {
            string descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Notice_4");

            TutorialSubImgLabel[(int)SubUIImg2.Attack_Big].text = descriptTuto;
            IngameTutoTooltipLabel.text = descriptTuto;

            GrabTextState = false;
        }
    }

    public void BossCutSceneEnd()
    {
        // Plays boss conversation group 101 after the cut scene; FinishBossCut is called first
        // only while TestCheck is set.
        if (TestCheck)
        {
            if (CurrTutorialEvent != null)
            {
                Event_Stage_Boss tuto = (Event_Stage_Boss)CurrTutorialEvent;
                if (tuto != null)
                {
                    tuto.FinishBossCut();
                }
            }
        }
        InGameTutorialBossTalk();
    }

    /// <summary>
    /// Holds the boss during the talk; IngameTutoNext releases it in BOSS_TALK. CurrTutorialEvent
    /// must be an Event_Stage_Boss.
    /// </summary>
    public void InGameTutorialBossTalk()
    {
        InTutoState = InGameTutorial.BOSS_TALK;
        TableSetting(101);

        TutorialSceneLoad(0);

        TutorialStep = 0;

        NextStep();
        Event_Stage_Boss tutorial = (Event_Stage_Boss)CurrTutorialEvent;
        tutorial.BossHold(true);
    }

    /// <summary>
    /// Reports the escape to the boss event and moves to the second boss battle.
    /// </summary>
    public void InGameTutorialEscapeSuccess()
    {
        Event_Stage_Boss tutorial = (Event_Stage_Boss)CurrTutorialEvent;
        tutorial.EscapeSuccess();
        TutorialSubImg2[(int)SubUIImg2.Escape_Big].gameObject.SetActive(false);
        IngameTutoTooltipObj.SetActive(false);
        SubUiOnOff(false);
        InTutoState = InGameTutorial.BOSS_FREE_BATTLE_2;
    }

    public void BossEvent()
    {
        // Runs once per in-game run, guarded by bossEventCheck, which InGameTutorialStart resets.
        if (bossEventCheck)
        {
            return;
        }
        bossEventCheck = true;
        InTutoState = InGameTutorial.SHINMU;
        IngameTutoNext();
    }

    public void InGameTutorialShinmuSuccess()
    {
        // Runs once; later calls in END return.
        if (InTutoState.Equals(InGameTutorial.END))
        {
            return;
        }
        TutorialSubImg2[(int)SubUIImg2.Shinmu].gameObject.SetActive(false);
        SubUiOnOff(false);
        InTutoState = InGameTutorial.END;
    }
    private IEnumerator InGameTutorialReturn()
    {
        // Shows the victory popup and result text, sends the finish packet with 2 after 2 s,
        // clears the tutorial state and restores time scale 1, sends an app event, and closes the
        // popup 3 s later. WaitForSeconds uses scaled time.
        CommonMethod.CreateEventOpenPopupVictory();
        IngameTutoTooltipObj.SetActive(true);
        ToolTipBGColorChange(true);
        IngameTutoTooltipLabel.text = CommonMethod.GetLocalText("IDS_Tutorial_Result");
        yield return new WaitForSeconds(2f);
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Finish_Tutorial(WorldMap_CM_Protocol.CM_GAME_FINISH_TUTORIAL, 2));

        IsTutorialState = false;
        Time.timeScale = 1f;

        CommonMethod.FaceBookSendAppEvent("Tutorial Complete_1");

        yield return new WaitForSeconds(3f);
        CommonMethod.CreateEventClosePopupVictory();

        yield return null;
    }

    private void ExitButtonClick()
    {
        // Pauses the game for the confirm popup, remembering whether it was already paused.
        if(Time.timeScale.Equals(0f))
        {
            TimeCheck = true;
        }
        else
        {
            TimeCheck = false;
        }
        Time.timeScale = 0f;

        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(
            CommonMethod.GetLocalText("IDS_Tutorial_PlayEndTitle"),
            CommonMethod.GetLocalText("IDS_Tutorial_PlayEndDesc"),
            CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
            CommonMethod.GetLocalText("IDS_System_Button_Accept"),
            ExitCancelButtonClick,
            ExitEnterButtonClick);
    }

    /// <summary>
    /// Confirming sends the finish packet with 1, stores tutorialPlay 1, hides the tooltip,
    /// reconnects chat when present and asks the server to leave the dungeon.
    /// </summary>
    private void ExitEnterButtonClick()
    {
        Time.timeScale = 1f;
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Finish_Tutorial(WorldMap_CM_Protocol.CM_GAME_FINISH_TUTORIAL, 1));
        NetworkData.UserInfo.instance.data.tutorialPlay = 1;
        IngameTutoTooltipObj.SetActive(false);
        IsTutorialState = false;

        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.StartConnect();
        }
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Dungeon_Leave(WorldMap_CM_Protocol.CM_DUNGEON_LEAVE));
    }

    private void ExitCancelButtonClick()
    {
        // Cancelling resumes only when the game was not already paused before the popup.
        if(!TimeCheck)
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Shows the NPC side box with the text for the current stage; states not listed show empty
    /// text. Every stage except the first push hides the box again after 2 s through SideBoxOff.
    /// </summary>
    private void NpcSideTalkBox()
    {
        string descriptTuto = string.Empty;
        switch(InTutoState)
        {
            case InGameTutorial.FIRST_NPC_TALK_PUSH:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_02");
                break;
            case InGameTutorial.NORMAL_ATTACK:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_03");
                break;
            case InGameTutorial.CHARGE_ATTACK:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_04");
                break;
            case InGameTutorial.SKILL:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_05");
                break;
            case InGameTutorial.BOSS_TALK:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_07");
                break;
            case InGameTutorial.GRAB:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_06");
                break;
            case InGameTutorial.BOSS_FREE_BATTLE:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_12");
                break;
            case InGameTutorial.SHINMU:
                descriptTuto = CommonMethod.GetLocalText("IDS_Tutorial_Desc_08");
                break;
            default:
                break;
        }

        InGameTutorialSubUi.SetActive(true);
        TuorialInfolabel.text = descriptTuto;
        TutorialNpctw.gameObject.SetActive(true);
        TutorialNpctw.PlayForward();


        if (!InTutoState.Equals(InGameTutorial.FIRST_NPC_TALK_PUSH))
	    {
            StopCoroutine(SideBoxOff());
            StartCoroutine(SideBoxOff());
	    }
    }
    private IEnumerator SideBoxOff()
    {
        yield return new WaitForSeconds(2f);
        if (TutorialNpctw != null)        // 창을 닫기전에 바로 나가면 오브젝트도 파괴되어서 Null 처리
        {
            TutorialNpctw.PlayReverse();
        }
        yield return true;
    }

    /// <summary>
    /// Tells the current stage event to check whether it has finished.
    /// </summary>
    private void NpcTalkEnd()
    {
        if (CurrTutorialEvent != null)
        {
            CurrTutorialEvent.CheckFinishEvent();
        }
    }

    /// <summary>
    /// A tutorial monster spawned: store its event and show the current stage's UI.
    /// </summary>
    public void InGameTutorialMonsterSpawn(Event_Stage curevent)
    {
        IsHold = true;
        CurrTutorialEvent = curevent;
        IngameTutoNext();
    }

    /// <summary>
    /// Forwards a success to the current event only when the reported type matches the running
    /// stage. Charge attack also starts the delayed tooltip, and escape uses its own success path.
    /// </summary>
    public void CurrEventSuccess(InGameTutorial type)
    {
        if (CurrTutorialEvent != null)
        {
            if (InTutoState.Equals(InGameTutorial.NORMAL_ATTACK) &&
                type.Equals(InGameTutorial.NORMAL_ATTACK))
            {
                Event_Stage_Tutorial attack = (Event_Stage_Tutorial)CurrTutorialEvent;
                attack.CurrEventSuccess();
            }
            else if (InTutoState.Equals(InGameTutorial.CHARGE_ATTACK) &&
                     type.Equals(InGameTutorial.CHARGE_ATTACK))
            {
                Event_Stage_Tutorial attack = (Event_Stage_Tutorial)CurrTutorialEvent;
                attack.CurrEventSuccess();
                StartCoroutine(ChargeAttackTextBoxEnd());
            }
            else if (InTutoState.Equals(InGameTutorial.ESCAPE) &&
                     type.Equals(InGameTutorial.ESCAPE))
            {
                InGameTutorialEscapeSuccess();
            }
            else if (InTutoState.Equals(InGameTutorial.GRAB) &&
                     type.Equals(InGameTutorial.GRAB))
            {
                Event_Stage_Tutorial attack = (Event_Stage_Tutorial)CurrTutorialEvent;
                attack.CurrEventSuccess();
            }
            else if (InTutoState.Equals(InGameTutorial.SKILL) &&
                     type.Equals(InGameTutorial.SKILL))
            {
                Event_Stage_Tutorial attack = (Event_Stage_Tutorial)CurrTutorialEvent;
                attack.CurrEventSuccess();
            }
        }
    }

    public bool TutorialButtonCheck(SubUIImg button)
    {
        // Tutorial buttons are refused while a line or the move pause is on screen.
        bool check = true;
        if (TalkState)
        {
            check = false;
        }

        return check;
    }

    public void MonsterAttackStop(bool value)
    {
        // The monster attack pause starts the escape stage and its texts; false does nothing.
        if (value)
        {
            InTutoState = InGameTutorial.ESCAPE;
            EscapeTextBoxStart();
            IngameTutoNext();
        }
    }

    /// <summary>
    /// Clears the weapon area targets and disarms TouchTutorialState.
    /// </summary>
    public void AttackAreaDataReset()
    {
        WeaponArea.ClearTargets();
        TouchTutorialState = false;
    }

    public bool GetSuccessCheck()
    {
        bool check = false;

        // Only the charge attack and grab stages ask the event; other stages report false.
        if (!InTutoState.Equals(InGameTutorial.CHARGE_ATTACK) &&
            !InTutoState.Equals(InGameTutorial.GRAB))
        {
            return false;
        }

        if (CurrTutorialEvent != null)
        {
            Event_Stage_Tutorial tutorial = (Event_Stage_Tutorial)CurrTutorialEvent;
            if (tutorial != null)
            {
                check = tutorial.GetSuccessCheck();
            }
        }

        return check;
    }

    public void SuccessCheckOff()
    {
        if (CurrTutorialEvent != null)
        {
            // Resets the event's success flag only in the charge, skill and grab stages.
            if (InTutoState.Equals(InGameTutorial.CHARGE_ATTACK) ||
                InTutoState.Equals(InGameTutorial.SKILL) ||
                InTutoState.Equals(InGameTutorial.GRAB))
            {
                Event_Stage_Tutorial tutorial = (Event_Stage_Tutorial)CurrTutorialEvent;
                if (tutorial != null)
                {
                    tutorial.SuccessCheckOff();
                }
            }
        }
    }

    public void ToolTipBGColorChange(bool Blue)
    {
        // true selects sprite line_04 for both background pieces, false selects line_08.
        if (Blue)
        {
            ingameTutoTooltipBg[0].spriteName = "line_04";
            ingameTutoTooltipBg[1].spriteName = "line_04";
        }
        else
        {
            ingameTutoTooltipBg[0].spriteName = "line_08";
            ingameTutoTooltipBg[1].spriteName = "line_08";
        }
    }

    public InGameTutorial GetCurrIngameTutoState
    {
        get
        {
            return InTutoState;
        }
    }

    #endregion

    #region ETC

    /// <summary>
    /// Set by TutorialEndSkip and read by TouchTutorialStop and TutorialEnd; Initialize and
    /// TutorialEnd reset it to false.
    /// </summary>
    public bool IsTutorialSkip
    {
        get;
        set;
    }

    /// <summary>현재 튜토리얼 중인가?</summary>
    public bool IsTutorial()
    {
        return IsTutorialState;
    }

    public bool IsQUestChargeTutorial()
    {
        // True only while the QuestCharge touch phase is armed or running.
        if(QuestTutorialState.Equals(QuestTutorial.QuestCharge) &&
           TouchTutorialState == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>첫 튜토리얼 종료 체크</summary>
    public bool IsFinish()
    {
        return IsFinished;
    }

    #endregion

    #region 튜토리얼 완료 체크

    public void SetTutorialComplete(int tutorialIndex)
    {
        // Marks the quest kind from row 1 of the group as done, once; an unknown group adds
        // nothing.
        var tutoData = TableManager.instance.tableDataTutorial.GetData(tutorialIndex, 1);

        if (tutoData != null)
        {
            if (!TutorialCompleteList.Contains((QuestTutorial)tutoData.quest_tutorial))
            {
                TutorialCompleteList.Add((QuestTutorial)tutoData.quest_tutorial);
            }
        }
    }

    public void ResetTutorialComplete()
    {
        TutorialCompleteList.Clear();
    }
    #endregion
    #region MutiDungeonTutorial
    /// <summary>
    /// One shown character: its instance and its skinned meshes, kept for tinting.
    /// </summary>
    public class ConversationCharData
    {
        public GameObject obj;
        public SkinnedMeshRenderer[] meshs;
    }

    /// <summary>
    /// A loaded tutorial group: group fields from row 1, the overlay prefab path, the overlay count
    /// and the rows in table order.
    /// </summary>
    public class TutorialGroupData
    {
        public int GroupID;
        public int CutSceneID;
        public int Quest;
        public string Path;
        public int TouchCount;
        public List<TutorialData> lstTutorialData = new List<TutorialData>();
    }

    /// <summary>
    /// One table row. For conversation rows the lists run in parallel, one entry per line; NextID
    /// and SkipNext are 1-based row IDs.
    /// </summary>
    public class TutorialData
    {
        public int ID;
        public int Type;
        public int NextID;  // 다음 인덱스 번호
        public int SkipValue;
        public int SkipNext;
        public int buttonType;
        public List<int> CharPosition = new List<int>();
        public List<string> Sprite1 = new List<string>();
        public List<string> Sprite2 = new List<string>();
        public List<string> Sprite3 = new List<string>();
        public List<string> Descript = new List<string>();
        public List<Vector2> Pivot1 = new List<Vector2>();
        public List<Vector2> Pivot2 = new List<Vector2>();
        public List<Vector2> Pivot3 = new List<Vector2>();
    }

    /// <summary>
    /// Tutorial id sent with the save packet in TutorialEnd; set by ContentDungeonTutorialStart and
    /// by the Skill quest (205).
    /// </summary>
    private int curTutoId = 0;
    public void ContentDungeonTutorialStart(int TutorialId)
    {
        // Starts a dungeon tutorial only when it is not marked complete locally.
        bool isComplete = GetDungeonTutorialComplete(TutorialId);

        if(!isComplete)
        {
            curTutoId = TutorialId;
            StartOutTutorial(TutorialId);
        }
    }

    /// <summary>
    /// Local completion flags of dungeon tutorials by id.
    /// </summary>
    Dictionary<int, bool> dicTutorialInfo = new Dictionary<int, bool>();
    public void InitDungeonTutorialInfo(Dictionary<int, bool> _dicInfo)
    {
        if(_dicInfo == null)
        {
            _dicInfo = new Dictionary<int, bool>();
        }

        // Keeps a copy of the given flags, so later changes to the caller's dictionary do not
        // reach it; null gives an empty set.
        dicTutorialInfo.Clear();
        dicTutorialInfo = new Dictionary<int, bool>(_dicInfo);
    }

    public void SetDungeonTutorialInfo(int _index, bool _isComplete)
    {
        // Adds or overwrites the flag for the id.
        if(dicTutorialInfo == null)
        {
            dicTutorialInfo = new Dictionary<int, bool>();
        }

        if(dicTutorialInfo.ContainsKey(_index))
        {
            dicTutorialInfo[_index] = _isComplete;
        }
        else
        {
            dicTutorialInfo.Add(_index, _isComplete);
        }
    }

    public bool GetDungeonTutorialComplete(int _index)
    {
        // Missing ids count as not complete.
        bool result = false;

        if(dicTutorialInfo == null)
        {
            return result;
        }

        if(!dicTutorialInfo.ContainsKey(_index))
        {
            return result;
        }

        result = dicTutorialInfo[_index];

        return result;
    }

    public bool GetSingleDungeonTutoState(SingleDungeonType type)
    {
        // True when the running out-game tutorial is the TOUCH_ state matching the dungeon type,
        // e.g. MINE with TOUCH_MINE.
        bool tutorialCheck = false;

        switch(type)
        {
            case SingleDungeonType.STORY:
                if (OutTutoState.Equals(OutGameTutorial.TOUCH_SUPPRESS))
                {
                    tutorialCheck = true;
                }
                break;
            case SingleDungeonType.DAYDUNGEON:
                if (OutTutoState.Equals(OutGameTutorial.TOUCH_ASCETICISM))
                {
                    tutorialCheck = true;
                }
                break;
            case SingleDungeonType.TRIALTOWER:
                if (OutTutoState.Equals(OutGameTutorial.TOUCH_TOWER))
                {
                    tutorialCheck = true;
                }
                break;
            case SingleDungeonType.SEALSTONE:
                if (OutTutoState.Equals(OutGameTutorial.TOUCH_MEMORY))
                {
                    tutorialCheck = true;
                }
                break;
            case SingleDungeonType.HEROCOMBAT:
                if (OutTutoState.Equals(OutGameTutorial.TOUCH_PVE))
                {
                    tutorialCheck = true;
                }
                break;
            case SingleDungeonType.MINE:
                if(OutTutoState.Equals(OutGameTutorial.TOUCH_MINE))
                {
                    tutorialCheck = true;
                }
                break;
            case SingleDungeonType.PVP:
                if(OutTutoState.Equals(OutGameTutorial.TOUCH_PVP))
                {
                    tutorialCheck = true;
                }
                break;
        }

        return tutorialCheck;
    }

    bool GetIsDungeonTutorial(OutGameTutorial tutoType)
    {
        // The seven TOUCH_ dungeon states are touch-first in StartOutTutorial.
        bool isDungeonTuto = false;

        switch(tutoType)
        {
            case OutGameTutorial.TOUCH_SUPPRESS:
            case OutGameTutorial.TOUCH_ASCETICISM:
            case OutGameTutorial.TOUCH_MINE:
            case OutGameTutorial.TOUCH_TOWER:
            case OutGameTutorial.TOUCH_MEMORY:
            case OutGameTutorial.TOUCH_PVE:
            case OutGameTutorial.TOUCH_PVP:
                isDungeonTuto = true;
                break;
        }

        return isDungeonTuto;
    }
    #endregion

    #region Intro

    /// <summary>
    /// Loads the area-name intro prefab and caches its tweens and labels with every tween disabled,
    /// then leaves it hidden. AreaNameUIAniStart starts it.
    /// </summary>
    private void AreaNameUISetting()
    {
        IntroAni = new InTutoIntroUI_Data();

        // 들어갈 던전의 이름과 던전의 종류를 출력한다.
        IntroAni.MainObj = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Tutorial/UI_TutorialAreaName")) as GameObject;
        if (tutorialUi == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - UI_TutorialAreaName Load Fail");
            return;
        }
        tutorialUi.transform.parent = transform;

        Transform childTransform = null;

        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel/Dark_Up");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel/Dark_Up is null");
            return;
        }
        IntroAni.DarkImg[0] = childTransform.GetComponent<TweenPosition>();
        if (IntroAni.DarkImg[0] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel/Dark_Up - TweenPoition Component is null");
            return;
        }
        IntroAni.DarkImg[0].enabled = false;

        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel/Dark_Down");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel/Dark_Down is null");
            return;
        }
        IntroAni.DarkImg[1] = childTransform.GetComponent<TweenPosition>();
        if (IntroAni.DarkImg[1] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel/Dark_Down - TweenPoition Component is null");
            return;
        }
        IntroAni.DarkImg[1].enabled = false;

        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel/MainDark");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel/MainDark is null");
            return;
        }
        IntroAni.MainDarkImg = childTransform.GetComponent<TweenAlpha>();
        if (IntroAni.MainDarkImg == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel/MainDark - TweenAlpha Component is null");
            return;
        }
        IntroAni.MainDarkImg.enabled = false;

        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel_AreaName");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName is null");
            return;
        }
        IntroAni.MainNameObj = childTransform.GetComponent<TweenAlpha>();
        if (IntroAni.MainNameObj == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName - TweenAlpha Component is null");
            return;
        }
        IntroAni.MainNameObj.enabled = false;

        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel_AreaName/img_Line0");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/img_Line0 is null");
            return;
        }
        IntroAni.AngleObj[0] = childTransform.GetComponent<TweenPosition>();
        if (IntroAni.MainNameObj == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/img_Line0 - TweenPosition Component is null");
            return;
        }
        IntroAni.AngleObj[0].enabled = false;

        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel_AreaName/img_Line1");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/img_Line1 is null");
            return;
        }
        IntroAni.AngleObj[1] = childTransform.GetComponent<TweenPosition>();
        if (IntroAni.MainNameObj == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/img_Line1 - TweenPosition Component is null");
            return;
        }
        IntroAni.AngleObj[1].enabled = false;

        childTransform = null; 
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel_AreaName/Name");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/Name is null");
            return;
        }
        IntroAni.NameObj = childTransform.GetComponent<TweenAlpha>();
        if (IntroAni.MainNameObj == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/Name - TweenAlpha Component is null");
            return;
        }
        IntroAni.NameObj.enabled = false;
        
        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel_AreaName/Name/txt_AreaName");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/Name/txt_AreaName is null");
            return;
        }
        IntroAni.NameLabel[0] = childTransform.GetComponent<UILabel>();
        if (IntroAni.NameLabel[0] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/Name/txt_AreaName - UILabel Component is null");
            return;
        }

        childTransform = null;
        childTransform = IntroAni.MainObj.transform.Find("Camera/Panel_AreaName/Name/txt_AreaType");
        if (childTransform == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/Name/txt_AreaType is null");
            return;
        }
        IntroAni.NameLabel[1] = childTransform.GetComponent<UILabel>();
        if (IntroAni.NameLabel[1] == null)
        {
            LogMgr.LogError(LogEnum.Default, "TutorialManager - AreaNameUISetting - Camera/Panel_AreaName/Name/txt_AreaType - UILabel Component is null");
            return;
        }

        IntroAni.MainObj.SetActive(false);
    }

    /// <summary>
    /// First link of the intro chain: shows the intro, darkens the screen and bars, and moves to
    /// AreaNameUINameAni when the name panel finishes fading in.
    /// </summary>
    private void AreaNameUIAniStart()
    {
        IntroAni.MainObj.SetActive(true);
        IntroAni.MainDarkImg.PlayForward();
        IntroAni.DarkImg[0].PlayForward();
        IntroAni.DarkImg[1].PlayForward();

        EventDelegate End = new EventDelegate(this, "AreaNameUINameAni");
        IntroAni.MainNameObj.AddOnFinished(End);
        IntroAni.MainNameObj.PlayForward();
    }

    private void AreaNameUINameAni()
    {
        EventDelegate End = new EventDelegate(this, "AreaNameUINameAni");
        // Each link removes its own callback before adding the next, so a replayed tween does not
        // call it again.
        IntroAni.MainNameObj.RemoveOnFinished(End);

        IntroAni.AngleObj[0].PlayForward();
        IntroAni.AngleObj[1].PlayForward();
        EventDelegate EndTwo = new EventDelegate(this, "AreaNameUINameAniEnd");
        IntroAni.NameObj.AddOnFinished(EndTwo);
        IntroAni.NameObj.PlayForward();
    }

    private void AreaNameUINameAniEnd()
    {
        // The character is set up while the name panel fades back out.
        FadeInCharacter();
        EventDelegate End = new EventDelegate(this, "AreaNameUINameAniEnd");
        IntroAni.NameObj.RemoveOnFinished(End);

        EventDelegate Endthree = new EventDelegate(this, "FadeOutAreaNameUI");
        IntroAni.MainNameObj.AddOnFinished(Endthree);
        IntroAni.MainNameObj.PlayReverse();
    }

    private void FadeOutAreaNameUI()
    {
        EventDelegate End = new EventDelegate(this, "FadeOutAreaNameUI");
        IntroAni.MainNameObj.RemoveOnFinished(End);

        // The last link runs when the main dark image has faded out.
        EventDelegate endThree = new EventDelegate(this, "EndAreaNaumUI");
        IntroAni.MainDarkImg.AddOnFinished(endThree);
        IntroAni.MainDarkImg.PlayReverse();

        IntroAni.DarkImg[0].PlayReverse();
        IntroAni.DarkImg[1].PlayReverse();
    }

    /// <summary>
    /// Destroys the intro and starts the tutorial event on the next frame.
    /// </summary>
    private void EndAreaNaumUI()
    {
        IntroAni.MainObj.SetActive(false);
        Destroy(IntroAni.MainObj);
        IntroAni = null;
        StartCoroutine(TutorialEventStart());
    }

    private IEnumerator TutorialEventStart()
    {
        // Makes the event object active again and sets the START state.
        yield return new WaitForSeconds(0.0f);
        TutorialEventObj.SetActive(true);
        InTutoState = InGameTutorial.START;
        yield return true;
    }

    #region Language

    /// <summary>
    /// Fills the localized texts of the out-game picture groups and the skip button; each path must
    /// exist under Camera/Out, since GetComponent on a missing Find result throws.
    /// </summary>
    private void LabelSetting()
    {
        if (tutorialUi != null)
        {
            GameObject OutObj = tutorialUi.transform.Find("Camera/Out").gameObject;
            ((UILabel)OutObj.transform.Find("Suppress/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_01");
            ((UILabel)OutObj.transform.Find("Suppress/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_03");
            ((UILabel)OutObj.transform.Find("Suppress/1/Item0/InfoBG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Shop_Category_Name_4");
            ((UILabel)OutObj.transform.Find("Suppress/1/Item1/InfoBG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Result_UITitle_Exp");
            ((UILabel)OutObj.transform.Find("Suppress/1/Item2/InfoBG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_System_Menu_Inven");
            ((UILabel)OutObj.transform.Find("Suppress/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_04");

            ((UILabel)OutObj.transform.Find("Asceticism/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_06");
            ((UILabel)OutObj.transform.Find("Asceticism/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_07");
            ((UILabel)OutObj.transform.Find("Asceticism/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_08");
            ((UILabel)OutObj.transform.Find("Asceticism/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_09");
            ((UILabel)OutObj.transform.Find("Asceticism/4/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_04");
            ((UILabel)OutObj.transform.Find("Asceticism/5/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_05");

            ((UILabel)OutObj.transform.Find("Tower/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_10");
            ((UILabel)OutObj.transform.Find("Tower/0/Texture/Label_Floor").GetComponent<UILabel>()).text = (1 + CommonMethod.GetLocalText("IDS_Ordeal_Term_Floor"));
            ((UILabel)OutObj.transform.Find("Tower/0/Texture/Label_Progress").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Quest_Category_Progress");
            ((UILabel)OutObj.transform.Find("Tower/0/Texture/Label_Helmet").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("Item_Name_SaHwan_Helmet");
            ((UILabel)OutObj.transform.Find("Tower/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_11");
            ((UILabel)OutObj.transform.Find("Tower/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_04");
            ((UILabel)OutObj.transform.Find("Tower/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_05");

            ((UILabel)OutObj.transform.Find("Memory/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_13");
            ((UILabel)OutObj.transform.Find("Memory/0/Item0/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Inventory_Main_StatusPoint");
            ((UILabel)OutObj.transform.Find("Memory/0/Item1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Skill_String_2");
            ((UILabel)OutObj.transform.Find("Memory/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_13");
            ((UILabel)OutObj.transform.Find("Memory/1/Item0/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Inventory_Main_StatusPoint");
            ((UILabel)OutObj.transform.Find("Memory/1/Item1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Skill_String_2");
            ((UILabel)OutObj.transform.Find("Memory/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_14");
            ((UILabel)OutObj.transform.Find("Memory/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_15");
            ((UILabel)OutObj.transform.Find("Memory/4/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_15");

            ((UILabel)OutObj.transform.Find("Pve/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_16");
            // The PvE rank labels are Sprite_0 to Sprite_9.
            for(int co = 0; co < 10; ++co)
            {
                ((UILabel)OutObj.transform.Find("Pve/0/Item0/Sprite_" + co.ToString() + "/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Indun_Rank");
            }
            ((UILabel)OutObj.transform.Find("Pve/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_17");
            ((UILabel)OutObj.transform.Find("Pve/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_18");
            ((UILabel)OutObj.transform.Find("Pve/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_04");
            ((UILabel)OutObj.transform.Find("Pve/4/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_05");

            ((UILabel)OutObj.transform.Find("Skill/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_19");
            ((UILabel)OutObj.transform.Find("Skill/0/BG/Item0/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_03");
            ((UILabel)OutObj.transform.Find("Skill/0/BG/Item1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_04");
            ((UILabel)OutObj.transform.Find("Skill/0/BG/Item2/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_05");
            ((UILabel)OutObj.transform.Find("Skill/0/BG/Item3/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_06");

            ((UILabel)OutObj.transform.Find("Skill/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_19");
            ((UILabel)OutObj.transform.Find("Skill/1/BG/Item0/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_03");
            ((UILabel)OutObj.transform.Find("Skill/1/BG/Item1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_04");
            ((UILabel)OutObj.transform.Find("Skill/1/BG/Item2/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_05");
            ((UILabel)OutObj.transform.Find("Skill/1/BG/Item3/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_06");

            ((UILabel)OutObj.transform.Find("Skill/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_19");
            ((UILabel)OutObj.transform.Find("Skill/2/BG/Item0/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_03");
            ((UILabel)OutObj.transform.Find("Skill/2/BG/Item1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_04");
            ((UILabel)OutObj.transform.Find("Skill/2/BG/Item2/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_05");
            ((UILabel)OutObj.transform.Find("Skill/2/BG/Item3/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_06");

            ((UILabel)OutObj.transform.Find("Skill/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_19");
            ((UILabel)OutObj.transform.Find("Skill/3/BG/Item0/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_03");
            ((UILabel)OutObj.transform.Find("Skill/3/BG/Item1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_04");
            ((UILabel)OutObj.transform.Find("Skill/3/BG/Item2/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_05");
            ((UILabel)OutObj.transform.Find("Skill/3/BG/Item3/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Name_06");

            ((UILabel)OutObj.transform.Find("Skill/4/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_05");

            ((UILabel)OutObj.transform.Find("Skill/4/Sprite1/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Item_Category_60143");
            ((UILabel)OutObj.transform.Find("Skill/4/Sprite2/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Item_Category_60151");
            ((UILabel)OutObj.transform.Find("Skill/4/shortcut_slot_R/info/lbl_title").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_System_Menu_NormalMakeItem");

            ((UILabel)OutObj.transform.Find("Skill/5/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_20");

            ((UILabel)OutObj.transform.Find("Inven/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_21");
            ((UILabel)OutObj.transform.Find("Inven/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_22");
            ((UILabel)OutObj.transform.Find("Inven/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_23");
            ((UILabel)OutObj.transform.Find("Inven/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_05");

            ((UILabel)OutObj.transform.Find("Marble/0/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_24");
            ((UILabel)OutObj.transform.Find("Marble/1/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_24");
            ((UILabel)OutObj.transform.Find("Marble/2/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_11");
            ((UILabel)OutObj.transform.Find("Marble/3/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_25");
            ((UILabel)OutObj.transform.Find("Marble/4/BG/Label").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_Tutorial_Title_25");


            ((UILabel)tutorialUi.transform.Find("Camera/btn_Skip/txt_Skip").GetComponent<UILabel>()).text = CommonMethod.GetLocalText("IDS_TALK_SKIP");
        }
    }
    #endregion

    #region AutoMove
    public void AutoMoveStart()
    {
        // Sends the player toward the NPC by forced movement.
        AIState.SetCompulsionMoveTarget(TutorialNpc);
        CharacterManager.instance.SetMainCharacterControll(true);
    }

    /// <summary>
    /// Clears the forced target and calls SetMainCharacterControll(false).
    /// </summary>
    public void AutoMoveStop()
    {
        AIState.SetCompulsionMoveTarget(null);
        CharacterManager.instance.SetMainCharacterControll(false);
    }
    #endregion

    /// <summary>
    /// 메시지 창이 튀어나왔을때 튜토리얼 및 대화 중이었다면 혹시모르니 제어권 날려서 nullRef 막기
    /// 나올수 있는 모든 종류 강제 끊기
    /// </summary>
    public void TutorialErrorStop()
    {
        // Same teardown as TutorialEnd but without follow-ups, server save or completion records,
        // and skip flags are left as they are.
        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            aniCom[DirCo].enabled = false;
        }

        for (int DirCo = 0; DirCo < 3; DirCo++)
        {
            if (tutorialCharObj[DirCo] != null)
            {
                if (tutorialCharObj[DirCo].obj != null)
                {
                    Destroy(tutorialCharObj[DirCo].obj);
                }

                for (int i = 0; i < tutorialCharObj[DirCo].meshs.Length; i++)
                {
                    tutorialCharObj[DirCo].meshs[i] = null;
                }
            }
            tutorialCharObj[DirCo] = null;
        }

        OutGameOBJ.Clear();

        IsTutorialState = false;

        Destroy(tutorialUi);
    }

    /// <summary>
    /// True when the running quest tutorial kind equals type.
    /// </summary>
    public bool IsQuestTutorialState(QuestTutorial type)
    {
        return this.QuestTutorialState == type;
    }

    #endregion
}
