/*
 * Fills the stage-info panel of the asceticism page from WayOfAsceticismData: the difficulty
 * label, the title with its stage number, the type texts, the start button's look by entry cost,
 * the reward icon, and a one-to-three star grade from player level against stage level. Awake
 * resolves the child widgets by path through an NGUIContainer and loads the grade texts, and Start
 * binds EventInit to the Init event. The first Init redraws at once. Later ones play the panel's
 * TweenAlpha forward, redraw when it finishes, and then play it in reverse.
 * CreateEventClickedStageStart raises the event that the manager turns into a stage start.
 */
using UnityEngine;

public class UI_WayOfAsceticismPanelStageInfo : MonoBehaviour
{
    #region constants
    /// <summary>
    /// Looks up NGUI widgets under this transform by relative path; all widget access below goes
    /// through it using the path constants.
    /// </summary>
    private NGUIContainer ui_container;

    // 관련 로컬 텍스트
    private string local_easy;
    private string local_normal;
    private string local_hard;

    // 난이도 레이블
    private const string LB_LEVEL_OF_DIFFICULTY = "SpriteDifficulty/Label";

    // 난이도 관련 스프라이트
    private Color color_easy = new Color(0.34509804f, 1.0f, 0.03921569f);
    /// <summary>
    /// Easy, normal and hard grade colours; Init applies the chosen one to both the grade label and
    /// the stage value label.
    /// </summary>
    private Color color_normal = new Color(1.0f, 0.7372549f, 0.20784314f);
    private Color color_hard = new Color(0.8745098f, 0.2784314f, 0.16470589f);

    /// <summary>
    /// sprite_none fills the star slots above the grade, and the other three are the star sprite
    /// for each grade.
    /// </summary>
    private string sprite_none = "icon_difficulty_01";
    private string sprite_easy = "icon_difficulty_02";
    private string sprite_normal = "icon_difficulty_03";
    private string sprite_hard = "icon_difficulty_04";

    // 난이도 별 갯수~
    private string[] SPT_STAGE_TYPE_DESC = new string[grade_count];

    /// <summary>
    /// Number of star slots. Because it is a const, the array above can be sized by it even though
    /// it is declared later. Awake fills the paths SpriteFloorLevel/SpriteDifficulty0 to
    /// SpriteDifficulty2.
    /// </summary>
    private const int grade_count = 3;

    // 스테이지 타입 i.e 방어, 섬멸
    private const string LB_STAGE_TYPE_DESC = "SpriteStageTypeDesc/Label";

    // 스테이지 타이틀 i.e GT 방어 001
    private const string LB_TITLE = "LabelTitle";

    //스테이지 타이틀 관련 스프라이트
    private string sprite_name_title_bg_defence = "headline_bg_03";
    /// <summary>
    /// Init picks this sprite or the defence one above as the title background, according to the
    /// selected type.
    /// </summary>
    private string sprite_name_title_bg_annihilation = "headline_bg_07";

    // 스테이지 타이틀 그라데이션 칼라~
    private Color color_title_defence01 = new Color(0.8235294f, 0.92156863f, 1f);
    private Color color_title_defence02 = new Color(0.49411765f, 0.63529414f, 0.7647059f);

    /// <summary>
    /// Init applies each 01 colour to the title's gradientTop and each 02 colour to its
    /// gradientBottom.
    /// </summary>
    private Color color_title_annihilation01 = new Color(1f, 0.9490196f, 0.7137255f);
    private Color color_title_annihilation02 = new Color(0.8f, 0.62352943f, 0.62352943f);

    private const string SPT_TITLE = "LabelTitle/SpriteBG";


    // 스테이지 설명 i.e 쉐도우 타이탄
    private const string LB_STAGE_DESC = "SpriteStageInfo/LabelDesc";


    // 스테이지 시작 버튼에 관련된 컨테이너
    private const string SPT_START_BUTTON = "StartButton/SpriteButton";
    private const string LB_START_BUTTON = "StartButton/Label";
    /// <summary>
    /// LabelTicket shows the cost name (ticket name or reset text) and LabelTicketCount the amount.
    /// Both are hidden in the Free case, when Label shows the start text.
    /// </summary>
    private const string LB_START_BUTTON_TICKET = "StartButton/LabelTicket";
    private const string LB_START_BUTTON_TICKET_COUNT = "StartButton/LabelTicketCount";
    private const string SPT_START_BUTTON_ICON = "StartButton/SpriteIcon";

    // 스테이지 시작 버튼에 관련된 스프라이트
    private string sprite_name_btn_regular_02 = "btn_regular_02";
    /// <summary>
    /// Init uses btn_regular_02 for Free and Ticket entry and btn_regular_03 for both cash cases.
    /// </summary>
    private string sprite_name_btn_regular_03 = "btn_regular_03";

    // 스테이지 시작 버튼에 관련된 칼라
    private Color color_ticket = new Color(1,1,1);
    /// <summary>
    /// Both are white, so ticket and cash cost labels look alike unless these are changed.
    /// </summary>
    private Color color_cash = new Color(1,1,1);

    // 아이콘 사이즈
    private int icon_size_ticket = 30;
    /// <summary>
    /// Start-button icon edge in pixels: 30 for a ticket icon and 64 for a cash icon. Init sets
    /// both width and height to it.
    /// </summary>
    private int icon_size_cash = 64;


    // 보상 아이템
    private const string SPT_REWARD_BG = "SpriteRewardItem";
    /// <summary>
    /// In Init, SpriteRewardItem takes its sprite from reward_bg and its child icon from
    /// reward_icon.
    /// </summary>
    private const string SPT_REWARD_ITEM = "SpriteRewardItem/SpriteIcon";
    private const string LB_REWARD_ITEM = "SpriteRewardItem/LabelDesc";

    // 스테이지 난이도 등급
    private const string LB_GRADE = "SpriteFloorLevel/LabelLevelValue";
    // 내 전투력
    private const string LB_MY_COMBATPOWER = "SpriteFloorLevel/LabelMonsterCombatValue";
    // 스테이지 전투력
    private const string LB_STAGE_COMBATPOWER = "SpriteFloorLevel/LabelMyCombatValue";
    #endregion

    /// <summary>
    /// Optional TweenAlpha on this GameObject; when it is missing, every Init event redraws at once
    /// with no fade.
    /// </summary>
    private TweenAlpha tween_alpha = null;

    #region MonoBehaviour events
    void Awake()
    {
        // Each GetNGUI call below only resolves a path. The returned widgets are not stored here,
        // and Init calls GetNGUI again with the same constants.
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>(LB_LEVEL_OF_DIFFICULTY);
        ui_container.GetNGUI<UILabel>(LB_STAGE_TYPE_DESC);
        ui_container.GetNGUI<UILabel>(LB_TITLE);
        ui_container.GetNGUI<UISprite>(SPT_TITLE);
        ui_container.GetNGUI<UILabel>(LB_STAGE_DESC);
        ui_container.GetNGUI<UISprite>(SPT_START_BUTTON);
        ui_container.GetNGUI<UILabel>(LB_START_BUTTON);
        ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET);
        ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT);
        ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON);        
        ui_container.GetNGUI<UISprite>(SPT_REWARD_ITEM);
        ui_container.GetNGUI<UILabel>(LB_GRADE);
        ui_container.GetNGUI<UILabel>(LB_MY_COMBATPOWER);
        ui_container.GetNGUI<UILabel>(LB_STAGE_COMBATPOWER);

        // The reward text label is hidden, and nothing in this class shows it again.
        ui_container.GetNGUI<UILabel>(LB_REWARD_ITEM).gameObject.SetActive(false);

        for (int i = 0; i < grade_count; ++i)
        {
            // Builds the star-slot paths SpriteDifficulty0, 1 and 2 under SpriteFloorLevel; Init
            // indexes them the same way.
            SPT_STAGE_TYPE_DESC[i] = "SpriteFloorLevel/SpriteDifficulty" + i;
            ui_container.GetNGUI<UISprite>(SPT_STAGE_TYPE_DESC[i]);
        }

        tween_alpha = GetComponent<TweenAlpha>();
        local_easy = CommonMethod.GetLocalText("IDS_Difficult_Easy");
        local_normal = CommonMethod.GetLocalText("IDS_Difficult_Normal");
        local_hard = CommonMethod.GetLocalText("IDS_Difficult_Hard");
    }

    void Start()
    {
        RegisterEvent();
    }
    #endregion

    private void RegisterEvent()
    {
        // Listens for the manager's Init event in state Main, under the manager type's hash, which
        // is the same key the manager creates its state with.
        EventManager.EventObject eobj = EventManager.instance.CreateEventObject(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.Init, gameObject);
        eobj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, EventInit, true);
    }

    /// <summary>
    /// Redraws the panel from the current selection. Each section reads WayOfAsceticismData afresh,
    /// so repeated calls just repaint the same way.
    /// </summary>
    void Init()
    {
        // A difficulty outside the four levels leaves the label text as it was.
        switch (WayOfAsceticismData.GetSelectedDifficulty())
        {
            case (int) DAYDUNGEON_LEVEL.DAYDUNGEON_LEVEL1:
                ui_container.GetNGUI<UILabel>(LB_LEVEL_OF_DIFFICULTY).text = CommonMethod.GetLocalText("IDS_DayDungeon_First_Difficulty");
                break;

            case (int) DAYDUNGEON_LEVEL.DAYDUNGEON_LEVEL2:
                ui_container.GetNGUI<UILabel>(LB_LEVEL_OF_DIFFICULTY).text = CommonMethod.GetLocalText("IDS_DayDungeon_Second_Difficulty");
                break;

            case (int) DAYDUNGEON_LEVEL.DAYDUNGEON_LEVEL3:
                ui_container.GetNGUI<UILabel>(LB_LEVEL_OF_DIFFICULTY).text = CommonMethod.GetLocalText("IDS_DayDungeon_Third_Difficulty");
                break;           

			case (int) DAYDUNGEON_LEVEL.DAYDUNGEON_LEVEL4:
                ui_container.GetNGUI<UILabel>(LB_LEVEL_OF_DIFFICULTY).text = CommonMethod.GetLocalText("IDS_DayDungeon_fourth_Difficulty");
                break;
        }
        // May be null, in which case the title ends in "0" instead of the stage id.
        TableDataStageResultDayDungeon table_data = WayOfAsceticismData.GetSelectedTableData();

        // 타이틀 텍스트, 그라디언트, 스프라이트 바꾸기
        switch (WayOfAsceticismData.GetSelectedType())
        {
            // Any type other than these two leaves the title, type description and detail texts
            // unchanged, since all three switches branch on the same value.
            case E_WayOfAsceticismType.Annihilation:
                // The stage number is appended directly to the localized name; for example,
                // StageID 12 yields that text followed by "12".
                ui_container.GetNGUI<UILabel>(LB_TITLE).text = CommonMethod.GetLocalText("IDS_DayDungeon_Hghost") + (table_data != null ? table_data.StageID.ToString() : "0");
                ui_container.GetNGUI<UILabel>(LB_TITLE).gradientTop = color_title_annihilation01;
                ui_container.GetNGUI<UILabel>(LB_TITLE).gradientBottom = color_title_annihilation02;
                ui_container.GetNGUI<UISprite>(SPT_TITLE).spriteName = sprite_name_title_bg_annihilation;
                break;

            case E_WayOfAsceticismType.Defence:
                ui_container.GetNGUI<UILabel>(LB_TITLE).text = CommonMethod.GetLocalText("IDS_DayDungeon_GTDeffense") + (table_data != null ? table_data.StageID.ToString() : "0");
                ui_container.GetNGUI<UILabel>(LB_TITLE).gradientTop = color_title_defence01;
                ui_container.GetNGUI<UILabel>(LB_TITLE).gradientBottom = color_title_defence02;
                ui_container.GetNGUI<UISprite>(SPT_TITLE).spriteName = sprite_name_title_bg_defence;
                break;
        }

        // 스테이지 타입 설명 바꾸기
        switch (WayOfAsceticismData.GetSelectedType())
        {
            case E_WayOfAsceticismType.Annihilation:
                ui_container.GetNGUI<UILabel>(LB_STAGE_TYPE_DESC).text = CommonMethod.GetLocalText("IDS_DayDungeon_Notice_2");
                break;
            case E_WayOfAsceticismType.Defence:
                ui_container.GetNGUI<UILabel>(LB_STAGE_TYPE_DESC).text = CommonMethod.GetLocalText("IDS_DayDungeon_Notice_1");
                break;            
        }

        // 스테이지 상세 설명 바꾸기
        switch (WayOfAsceticismData.GetSelectedType())
        {            
            case E_WayOfAsceticismType.Annihilation:
                ui_container.GetNGUI<UILabel>(LB_STAGE_DESC).text = CommonMethod.GetLocalText("IDS_DayDungeon_Notice_5");
                break;

            case E_WayOfAsceticismType.Defence:
                ui_container.GetNGUI<UILabel>(LB_STAGE_DESC).text = CommonMethod.GetLocalText("IDS_DayDungeon_Notice_4");
                break;
        }

        // The entry type decides the start button's look. Free shows the start text with plays
        // used over free_maxentercount; for example, 2 plays with a maximum of 5 gives "(2/5)"
        // after the text.
        switch (WayOfAsceticismData.CheckEnterType())
        {
            case UI_WayOfAsceticismManager.EnterTicketType.Free:
                ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(false);

                ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_02;

                ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LB_START_BUTTON).text = CommonMethod.GetLocalText("IDS_Ordeal_Term_Start")
                    + "(" + NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.DAYDUNGEON)+"/"+WayOfAsceticismData.table_data_single_dungeon.free_maxentercount + ")";

                ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(false);
                ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(false);
                break;

            case UI_WayOfAsceticismManager.EnterTicketType.Ticket:
                // The ticket item is looked up by ticket_id. If it is missing, the main label
                // shows an error text with that id instead of a ticket icon.
                TableDataMaterialItem table_data_material = TableManager.instance.tableMaterialItem.GetData(WayOfAsceticismData.table_data_single_dungeon.ticket_id);
                   
                if(table_data_material != null)
                {
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_02;

                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(true);
                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON), table_data_material.spriteName);
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).width = icon_size_ticket;
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).height = icon_size_ticket;

                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(false);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).color = color_ticket;
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).text = CommonMethod.GetLocalText(table_data_material.name_kor);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).text = WayOfAsceticismData.table_data_single_dungeon.ticket_entercount.ToString();
                }
                else
                {
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON).text = "Error, The ReferenceID that refernce a material table is wrong, id is " + WayOfAsceticismData.table_data_single_dungeon.ticket_id;
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(false);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(false);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(false);                    
                }
                break;

            case UI_WayOfAsceticismManager.EnterTicketType.Cash1:
                // If the wealth entry for cash_id is missing, this case changes nothing, and the
                // button keeps whatever the previous redraw set.
                TableDataWealth table_data_wealth = TableManager.instance.tableDataWealth.GetData(WayOfAsceticismData.table_data_single_dungeon.cash_id);

                if (table_data_wealth != null)
                {
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(true);

                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_03;

                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON), table_data_wealth.IconImage);
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).width = icon_size_cash;
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).height = icon_size_cash;

                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(false);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).color = color_cash;
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).text = CommonMethod.GetLocalText("IDS_Dungeon_Btn_Text_Reset");
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).text = WayOfAsceticismData.table_data_single_dungeon.cash_entercount.ToString();
                }
                break;

            case UI_WayOfAsceticismManager.EnterTicketType.Cash2:
                // Same layout as Cash1, but with cash_id2 and cash_entercount2; a missing entry
                // likewise leaves the button unchanged.
                TableDataWealth table_data_wealth_cash2 = TableManager.instance.tableDataWealth.GetData(WayOfAsceticismData.table_data_single_dungeon.cash_id2);

                if(table_data_wealth_cash2 != null)
                {
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(true);

                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_03;

                    CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON), table_data_wealth_cash2.IconImage);
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).width = icon_size_cash;
                    ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).height = icon_size_cash;

                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(false);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(true);
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).color = color_cash;
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).text = CommonMethod.GetLocalText("IDS_Dungeon_Btn_Text_Reset");
                    ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).text = WayOfAsceticismData.table_data_single_dungeon.cash_entercount2.ToString();
                }
                
                break;

            // Any other entry type hides the icon and cost labels and shows a fixed text on the
            // main label.
            default:
                ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(false);
                ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(true);
                ui_container.GetNGUI<UILabel>(LB_START_BUTTON).text = "재화가 없습니다.";
                ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(false);
                ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(false);
                break;
        }


        // 보상 아이템 아이콘 
        TableDataStageResultDayDungeon table_data_dayDungeon = WayOfAsceticismData.GetSelectedTableData();

        // Without table data, both reward sprites keep their previous images.
        if (table_data_dayDungeon != null)
        {
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_REWARD_ITEM), table_data_dayDungeon.reward_icon);
            CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_REWARD_BG), table_data_dayDungeon.reward_bg);
        }




        /**
         * 
         * 전투력에 따른 등급 알고리즘...
            
            등급               내 전투력 - 스테이지 전투력 값 
            별3개 (하드)         <0.8
            별2개 (노멀)         0.8~1.2
            별1개 (이지)         >1.2

         * **/

        StatusData my_unit_status = NetworkData.UserInfo.instance.GetCurrentCharacterStatusData();

        // The grade compares the character's unit level, not a combat power value, against the
        // stage value from GetStageCombatLevel.
        int myLv = my_unit_status.unitLevel;                                            // 내 레벨
        int stage_lv = CommonMethod.GetStageCombatLevel(WayOfAsceticismData.GetSelectedStageReferenceId());     // 스테이지 전투력

        // myLv goes to LB_MY_COMBATPOWER, whose path is the child LabelMonsterCombatValue, and
        // stage_lv goes to LB_STAGE_COMBATPOWER, which is LabelMyCombatValue.
        ui_container.GetNGUI<UILabel>(LB_MY_COMBATPOWER).text = CommonMethod.GetCommaText(myLv);
        ui_container.GetNGUI<UILabel>(LB_STAGE_COMBATPOWER).text = CommonMethod.GetCommaText(stage_lv);

        // Fallback values; one of the three branches below always overwrites them.
        string stage_grade = "error";
        Color color_grade = Color.red;

        string sprite_grade = sprite_none;
        int sprite_grade_number = 0;

        // The strict comparisons push boundary values to the harder grade. With stage_lv 100, myLv
        // 121 is easy, 120 and 81 are normal, and 80 and below are hard. A stage_lv of 0 makes any
        // positive level easy.
        if (myLv > stage_lv * 1.2f)
        {
            // 1 별
            stage_grade = local_easy;
            color_grade = color_easy;

            sprite_grade = sprite_easy;
            sprite_grade_number = 1;
        }
        else if (myLv > stage_lv * 0.8f)
        {
            // 2 별
            stage_grade = local_normal;
            color_grade = color_normal;

            sprite_grade = sprite_normal;
            sprite_grade_number = 2;
        }
        else
        {
            // 3 별
            stage_grade = local_hard;
            color_grade = color_hard;

            sprite_grade = sprite_hard;
            sprite_grade_number = 3;
        }

        ui_container.GetNGUI<UILabel>(LB_GRADE).text = stage_grade;
        ui_container.GetNGUI<UILabel>(LB_GRADE).color = color_grade;

        // The first sprite_grade_number slots get the grade's sprite and the rest get sprite_none;
        // for example, normal fills slots 0 and 1 and gives slot 2 sprite_none.
        for (int i = 0; i < grade_count; ++i)
        {
            if (i < sprite_grade_number)
                ui_container.GetNGUI<UISprite>(SPT_STAGE_TYPE_DESC[i]).spriteName = sprite_grade;
            else
                ui_container.GetNGUI<UISprite>(SPT_STAGE_TYPE_DESC[i]).spriteName = sprite_none;
        }

        // Only the label at LB_STAGE_COMBATPOWER takes the grade colour; the other level label
        // keeps its own colour.
        ui_container.GetNGUI<UILabel>(LB_STAGE_COMBATPOWER).color = color_grade;

       // Plays the fade backward once the content is set, and clears onFinished so that Init,
       // attached in EventInit, does not run again when this reverse play ends.
       if (tween_alpha)
        {
            tween_alpha.PlayReverse();
            tween_alpha.onFinished.Clear();
        }

        // Marks the first redraw as done, so later Init events go through the tween in EventInit.
        init = true;
    }

    /// <summary>
    /// Raises ClickedStageStart with an empty parameter. The manager's handler reads the stored
    /// stage id instead, so no id travels with the event.
    /// </summary>
    public void CreateEventClickedStageStart()
    {
        EventManager.Event e = EventManager.instance.CreateEvent(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.ClickedStageStart, EventManager.eEventDisseminate.None);
        e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(e);
    }

    #region event function
    /// <summary>
    /// False until Init first completes; EventInit reads it to choose between redrawing at once and
    /// fading first.
    /// </summary>
    private bool init = false;

    private void EventInit(EventManager.EventParam param_)
    {
        // 타입선택으로 인한 변경이 아니고.. 단계별선택으로 의해 바뀌었다면..
        if (tween_alpha && init)
        {
            // ResetToBeginning restarts the tween from its start, and SetOnFinished makes Init run
            // when the forward play ends, so the content changes only after the fade; Init then
            // reverses the tween.
            tween_alpha.ResetToBeginning();
            tween_alpha.SetOnFinished(Init);
            tween_alpha.PlayForward();
        }
        else
        {
            // On the first event, or with no tween on this object, the panel redraws immediately.
            Init();
        }

    }
    #endregion
}
