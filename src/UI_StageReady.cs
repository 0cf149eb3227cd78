/*
 * Drives the stage-ready panel shown before a single-dungeon stage starts. Awake caches the NGUI
 * widgets by hierarchy path and builds the character list. Activate then loads the stage's event
 * row and dungeon config row into static fields and fills the character, difficulty, star,
 * monster, drop-item and start-button sections. The leader sits at lst_Character index 0 and the
 * optional sub character at index 1, matching the two on-screen slots; SetFriendCharacter replaces
 * index 1 and redraws. CheckEnterType chooses free, ticket or one of two currencies, and that
 * choice decides both how the start button looks and what GameStart does: send a grow or memory
 * start packet, or open a cost popup whose confirm sends a free-use reset and restyles the button
 * when the reply arrives.
 */
#define ENABLE_LOGS2
using UnityEngine;
using System.Collections.Generic;
using MMO;


/// <summary>
/// Awake publishes the single panel through the static instance field. The static members, such as
/// InitGameStartBtn and the packet callback, reach the panel's widgets only through that field and
/// the static widget fields.
/// </summary>
public class UI_StageReady : MonoBehaviour
{
    /// <summary>
    /// Ways a stage can be entered. CheckEnterType returns one of them, and InitGameStartBtn and
    /// the three-argument GameStart both switch on the result.
    /// </summary>
    enum EnterTicketType_Stage
    {
        Free = 0,
        Ticket = 1,
        Cash1 = 2,
        Cash2 = 3,
        Dont = 4,
    }

    /// <summary>
    /// Awake sets this to the panel that awoke last. InitGameStartBtn returns early while it is
    /// null.
    /// </summary>
    public static UI_StageReady instance;

    /// <summary>
    /// Holds the stage event row that Activate loads. It is static so the static InitGameStartBtn
    /// can read it, including when it runs from the packet callback. SetModelViewUIInfo and
    /// SetDiffcultyLevel also read it, so Activate must set it before they run.
    /// </summary>
    static StageEventInfo baseInfo = null;
    /// <summary>
    /// Holds the first dungeon config row whose type matches the stage's dungeon type. It carries
    /// the free, ticket and two currency entry costs that CheckEnterType compares. If no row
    /// matches, the value from the last Activate remains.
    /// </summary>
    public static TableDataSingleDungeon table_data = null;
    /// <summary>
    /// Activate sets this. SetDiffcultyLevel uses it for the stage combat level, and
    /// OnClickGameStart passes it on to GameStart.
    /// </summary>
    public int stageID { get; set; }

    //난이도 정보
    bool preStageOpenEffectState = false;
    UILabel lbl_StageName;//스테이지명
    UILabel lbl_StageStory;//스테이지 설명
    UILabel lbl_Diffcult;//난이도명
    UILabel lbl_SumLocal;//나의 전투력 라벨
    UILabel lbl_SumBattlePower;//나의 전투력
    UILabel lbl_EncourageLocal;//권장 전투력 라벨
    UILabel lbl_EncourageBattlePower;//권장 전투력
    /// <summary>
    /// Shows baseInfo.cost, set in SetDiffcultyLevel.
    /// </summary>
    UILabel lbl_ConsumePoint;//차감되는 입림력
    UILabel lbl_dropItem_desc;


    //하단 유닛 정보
    UILabel[] lbl_CharacterLevel = new UILabel[2];//캐릭터별 레벨
    UILabel[] lbl_CharacterName = new UILabel[2];//캐릭터별 이름
    UILabel[] lbl_CharacterBattlePower = new UILabel[2];//캐릭터별 전투력
    /// <summary>
    /// Slot roots. Character_01 holds the leader and Character_02 the sub character. Activate hides
    /// index 1 for sealstone stages, and SetModelViewUIInfo skips any null slot.
    /// </summary>
    GameObject[] character_slot = new GameObject[2];

    /// <summary>
    /// SetModelViewUIInfo hides these for both slots, then shows them again only for slots that
    /// hold a character.
    /// </summary>
    GameObject[] level_icon = new GameObject[2];
    GameObject[] battle_power_icon = new GameObject[2];

    /// <summary>
    /// Three difficulty flags. Flags at or below the computed level get that level's sprite, and
    /// the rest get spriteName[0].
    /// </summary>
    UISprite[] spt_DifficultFlag = new UISprite[3];//난이도 깃발
    UISprite[] spt_GradeStar = new UISprite[3];//등급표시
    /// <summary>
    /// Awake replaces these array instances with whatever GetUIComponents returns for three slots.
    /// UpdateDropItemList reads indices 0 to 2, and the close paths loop over the returned length.
    /// </summary>
    UISprite[] spt_dropItems = new UISprite[15];//드랍아이템
    UILabel[] spt_dropItems_name = new UILabel[15];//드랍아이템
    UISprite[] character_image = new UISprite[2];//캐릭터 이미지
    /// <summary>
    /// Awake looks up only index 0. SetModelViewUIInfo shows it for story stages only.
    /// </summary>
    GameObject[] character_position_text = new GameObject[2];

    //스타트
    static UISprite spt_StartBtn_bg;
    /// <summary>
    /// The start button widgets are static so the static InitGameStartBtn can restyle them,
    /// including from the reply callback. They point at the widgets of the panel that awoke last.
    /// </summary>
    static UISprite spt_StartBtn_icon;
    static UILabel lbl_StartBtn;
    static UILabel lbl_StartBtn_Ticket;
    static UILabel lbl_StartBtn_Ticket_Count;
    
    // 에너지 이미지
    UISprite sprite_energy_icon;

    // 보조 캐릭터 관련 버튼
    UIButton btn_subCharSkill_info;
    /// <summary>
    /// The sub slot shows this hint while it has no character. SetModelViewUIInfo swaps it for the
    /// skill-info button once a sub character is drawn.
    /// </summary>
    GameObject spt_change_desc;
    UILabel lbl_change_desc;

    // 캐릭터 스킬 상세 정보
    UI_StageCharSkillDesc[] charSkill_desc = new UI_StageCharSkillDesc[2];

    //몬스터 정보
    GameObject obj_monster_info;
    /// <summary>
    /// Widgets of the single monster popup, filled by ShowMonsterInfo from the cached per-row
    /// arrays below.
    /// </summary>
    UISprite monster_icon;
    UILabel monster_attribute;
    UILabel monster_info;

    //스킬
    List<UISprite[]> listCharacter_SkillIconImages = new List<UISprite[]>();    // Sprite icon을 저장 할 변수

    //몬스터
    UISprite[] lst_Enemy_icon = new UISprite[6];

    /// <summary>
    /// Per-row monster details that UpdateMonsterList caches and ShowMonsterInfo reads. An id of 0
    /// marks a row with nothing to show.
    /// </summary>
    int[] lst_Enemy_info_id = new int[6];
    string[] lst_Enemy_info_icon_path = new string[6];
    int[] lst_Enemy_info_lv = new int[6];
    string[] lst_Enemy_info_name = new string[6];
    string[] lst_Enemy_info_attribute = new string[6];

    /// <summary>
    /// Index i is drawn in on-screen slot i. Index 0 is the leader and index 1 the optional sub
    /// character.
    /// </summary>
    List<CharacterStatus> lst_Character = new List<CharacterStatus>();

    /// <summary>
    /// Mark on the stage name frame. Activate sets its sprite and label from the chosen difficulty.
    /// </summary>
    UISprite spt_difficulty_mark;
    UILabel lbl_difficulty_mark;

    EnterTicketType_Stage enterTicketType;

    // 난이도에 따른 텍스트 칼라 매칭
    readonly Color[] color = new Color[3]{
		 new Color(0f,1f,0f),
		 new Color(0.78f,0.88f,0.96f),
		 new Color(1f,0f,0f)
	};

    // 난이도에 따른 텍스트 Sprite 반전 갯수
    readonly string[] spriteName = new string[4]{
		"icon_difficulty_01",
		"icon_difficulty_02",
		"icon_difficulty_03",
		"icon_difficulty_04"
	};

    /// <summary>
    /// Awake 
    /// </summary>
    void Awake()
    {
        // The instance is published before anything else so the static helpers can reach this
        // panel.
        instance = this;

        /// 난이도 관련
        lbl_StageName = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/StageName/lbl_StageName"); // 스테이지 명
        lbl_StageStory = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/Description/lbl_Description");
        lbl_Diffcult = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/LevelOfDifficult/LevelFlag/lbl_Diffcult");//난이도 명
        lbl_SumLocal = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/LevelOfDifficult/BattlePowerSum/lbl_Sum"); // 좌측 하단 위치 전투력 명
        lbl_SumBattlePower = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/LevelOfDifficult/BattlePowerSum/lbl_BattlePower"); // 좌측 하단 위치 전투력
        lbl_EncourageLocal = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/LevelOfDifficult/BattlePowerEncourage/lbl_Encourage"); // 우측 하단 전투력 명
        lbl_EncourageBattlePower = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/LevelOfDifficult/BattlePowerEncourage/lbl_BattlePower"); // 우측 하단 위치 전투력
        lbl_ConsumePoint = UI_Utility<UILabel>.GetUIComponent(transform, "Frame/Game/spt_EnergyFrame/lbl_ConsumePoint");
        /// 하단 캐릭터 정보 관련
        lbl_CharacterLevel = UI_Utility<UILabel>.GetUIComponents(transform, 2, "Frame/Character_0{0}/spt_LevelIcon/lbl_Level");
        lbl_CharacterName = UI_Utility<UILabel>.GetUIComponents(transform, 2, "Frame/Character_0{0}/spt_LevelIcon/lbl_Name");
        lbl_CharacterBattlePower = UI_Utility<UILabel>.GetUIComponents(transform, 2, "Frame/Character_0{0}/spt_BattlePowerIcon/lbl_BattlePower");

        // Fixed two-slot layout. Every per-slot array below uses index 0 for Character_01 and
        // index 1 for Character_02.
        character_slot[0] = transform.Find("Frame/Character_01").gameObject;
        character_slot[1] = transform.Find("Frame/Character_02").gameObject;

        level_icon[0] = transform.Find("Frame/Character_01/spt_LevelIcon").gameObject;
        level_icon[1] = transform.Find("Frame/Character_02/spt_LevelIcon").gameObject;
        battle_power_icon[0] = transform.Find("Frame/Character_01/spt_BattlePowerIcon").gameObject;
        battle_power_icon[1] = transform.Find("Frame/Character_02/spt_BattlePowerIcon").gameObject;

        /// 난이도 플레그 및 스테이지 등급 별점
        spt_DifficultFlag = UI_Utility<UISprite>.GetUIComponents(transform, 3, "Frame/LevelOfDifficult/LevelFlag/spt_LevelFlag_0{0}"); // 난이도 플레그 이미지
        spt_GradeStar = UI_Utility<UISprite>.GetUIComponents(transform, 3, "Frame/Grade/spt_Star_Frame_0{0}/spt_StarIcon"); // 등급 별 표시 이미지
        // Only three drop slots are fetched. UpdateDropItemList, UIclose and CloseEvent toggle
        // each slot's parent object as a whole.
        spt_dropItems = UI_Utility<UISprite>.GetUIComponents(transform, 3, "Frame/DropItem/Stage_Reward_Item_Icon_{0}/Icon");
        spt_dropItems_name = UI_Utility<UILabel>.GetUIComponents(transform, 3, "Frame/DropItem/Stage_Reward_Item_Icon_{0}/Lb_Name");
        lbl_dropItem_desc = transform.Find("Frame/DropItem/lbl_Reward_Desc").GetComponent<UILabel>();

        sprite_energy_icon = UI_Utility<UISprite>.GetUIComponent(transform, "Frame/Game/spt_EnergyFrame/spt_EnergyIcon");

        /// 몬스터 정보
        lst_Enemy_icon = UI_Utility<UISprite>.GetUIComponents(transform, 6, "Frame/EntryMonster/Icons/spt_IconFrame_0{0}/spt_Icon");

        /// 보조 캐릭터 관련
        btn_subCharSkill_info = transform.Find("Frame/Character_02/btn_SkillInfo").GetComponent<UIButton>();
        spt_change_desc = transform.Find ("Frame/Character_02/spt_change_desc_bg").gameObject;
        lbl_change_desc = transform.Find ("Frame/Character_02/spt_change_desc_bg/lbl_Text").GetComponent<UILabel>();

        // 캐릭터 스킬 상세 정보
        charSkill_desc[0] = transform.Find("Frame/Character_01/Skill_Detail_Desc").GetComponent<UI_StageCharSkillDesc>();
        charSkill_desc[1] = transform.Find("Frame/Character_02/Skill_Detail_Desc").GetComponent<UI_StageCharSkillDesc>();
        // Both skill detail popups start hidden. Their localized title is set once here.
        for(int i = 0; i < 2; i++)
        {
            charSkill_desc[i].gameObject.SetActive(false);
            charSkill_desc[i].transform.Find("lbl_title_detail_desc").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_EquipSkill_info");
        }


        // Builds a four-icon array for each slot. Indices 0 to 2 follow the selected-skill keys,
        // and index 3 holds the special action icon.
        for(int i = 0; i < 2; i++)
        {
            character_image[i] = transform.Find("Frame/Character_0" + (i + 1).ToString() + "/spt_character_image").GetComponent<UISprite>();
            character_image[i].gameObject.SetActive(false);
            listCharacter_SkillIconImages.Add(new UISprite[4]);
            for(int j = 0; j < 4; j++)
            {
                // For example, i = 0 and j = 2 gives
                // Frame/Character_01/Skill_Icons/spt_skill_bg_3/spt_skill_icon_3.
                string path = "Frame/Character_0" + (i + 1).ToString() + "/Skill_Icons/spt_skill_bg_" + (j+1).ToString() + "/spt_skill_icon_" + (j+1).ToString();
                listCharacter_SkillIconImages[i][j] = transform.Find(path).GetComponent<UISprite>();
            }
        }

        // Only index 0 gets a position text. Index 1 stays null.
        character_position_text[0] = transform.Find ("Frame/Character_01/spt_Text").gameObject;
        
        // 스타트 버튼 제어
        spt_StartBtn_bg = transform.Find("Frame/Managed/StartButton/SpriteButton").GetComponent<UISprite>(); // 스타트 버튼 이미지
        spt_StartBtn_icon = transform.Find("Frame/Managed/StartButton/SpriteIcon").GetComponent<UISprite>(); // 스타트 버튼 an 모드 표시 아이콘
        lbl_StartBtn = transform.Find("Frame/Managed/StartButton/Label").GetComponent<UILabel>(); // 스타트 버튼 라벨
        lbl_StartBtn_Ticket = transform.Find("Frame/Managed/StartButton/LabelTicket").GetComponent<UILabel>();
        lbl_StartBtn_Ticket_Count = transform.Find("Frame/Managed/StartButton/LabelTicketCount").GetComponent<UILabel>();
        
        //몬스터 보기
        obj_monster_info = transform.Find ("Frame/EntryMonster/Monster_Info").gameObject;
        monster_icon = transform.Find("Frame/EntryMonster/Monster_Info/spt_Mon_Icon_bg/spt_Mon_Icon").GetComponent<UISprite>();
        monster_attribute = transform.Find("Frame/EntryMonster/Monster_Info/lbl_Mon_Attr").GetComponent<UILabel>();
        monster_info = transform.Find("Frame/EntryMonster/Monster_Info/lbl_Mon_Info").GetComponent<UILabel>();
        // The monster popup stays hidden until a monster icon is clicked.
        if (obj_monster_info != null){
            obj_monster_info.SetActive (false);
        }
        
        //난이도 마크
        spt_difficulty_mark = transform.Find ("Frame/StageName/spt_NameFrame/img_Difficulty").GetComponent <UISprite> ();
        lbl_difficulty_mark = transform.Find ("Frame/StageName/spt_NameFrame/img_Difficulty/Label").GetComponent <UILabel> ();
        
        // One temporary label is reused to set three fixed localized captions.
        UILabel temp;
        
        temp = transform.Find ("Frame/LevelOfDifficult/LevelFlag/lbl_LevelOfDiffcult").GetComponent <UILabel> ();
        if (temp != null ) {
            temp.text = CommonMethod.GetLocalText ("IDS_Difficult_Title");
        }
        
        //target
        temp = transform.Find("Frame/EntryMonster/lbl_Name").GetComponent <UILabel>();
        if (temp != null) {
            temp.text = CommonMethod.GetLocalText ("IDS_EntranceUI_Cast");
        }
        
        //dropitem
        temp = transform.Find("Frame/DropItem/lbl_Name").GetComponent <UILabel>();
        if (temp != null) {
            temp.text = CommonMethod.GetLocalText ("IDS_EntranceUI_RewardInfo");
        }
     
        // The list is created at declaration. Clearing it here means a panel that awakes again
        // starts from an empty list.
        if (lst_Character != null)
        {
            lst_Character.Clear();
        }
        else
        {
            lst_Character = new List<CharacterStatus>();
        }

        // The leader is added first so it lands at index 0. If its status is null, the list stays
        // empty and a sub character would take index 0.
        CharacterStatus charStatus = SingleDungeonData.instance.GetCharacterStatus (NetworkData.UserInfo.instance.data.LeaderCharater);
        if (charStatus != null) {
            lst_Character.Add (charStatus);
        }

        // 메인 캐릭으로 설정되어 있는 캐릭터라면 서브는 비우도록 한다.
        if( NetworkData.UserInfo.instance.data.LeaderCharater == SingleDungeonData.instance.subCharacter_idx )
        {
            // The leader can't also be the sub character. Zeroing the sub index makes the check
            // below skip it.
            SingleDungeonData.instance.subCharacter_idx = 0;
        }

        // A sub index of 0 means no sub character is chosen.
        if(SingleDungeonData.instance.subCharacter_idx > 0)
        {
            charStatus = SingleDungeonData.instance.GetCharacterStatus(SingleDungeonData.instance.subCharacter_idx);
            if (charStatus != null) {
                lst_Character.Add (charStatus);
            }
        }
        
        // Cleared until Activate records whether the stage-open idle effect was playing.
        preStageOpenEffectState = false;
    }

    /// <summary>
    /// 보조 캐릭터를 강제로 설정
    /// 특정 상황에서 강제로 변경해야 되는 경우
    /// 현재로서는 기본 생산지 복귀 시
    /// </summary>
    /// <param name="status_"></param>
    public void SetFriendCharacter(CharacterStatus status_)
    {
        // Keeps only the leader: with Count 2 this removes one entry at index 1, and with Count 1
        // it removes none. The list must hold at least the leader, because on an empty list the
        // count argument becomes -1 and RemoveRange throws.
        lst_Character.RemoveRange(1, lst_Character.Count - 1);
        // Passing null leaves only the leader, so the sub slot shows its empty hint.
        if(status_ != null)
        {
            lst_Character.Add(status_);
        }
        // Slots are redrawn before the difficulty, and SetDiffcultyLevel reads lst_Character[0].
        SetModelViewUIInfo();
        SetDiffcultyLevel();
    }

    /// <summary>
    /// 하단 유닛 정보를 설정한다.
    /// </summary>
    public void SetModelViewUIInfo()
    {
        // Each slot's TotalPower is kept here while its label is filled.
        int[] each_power = new int[2];
        /// 캐릭터 기본 정보 설정
        for (int i = 0; i < 2; i++)
        {
            if(character_slot[i] == null)
            {
                continue;
            }

            // This first pass hides the level, power, portrait and skill icons in both slots, so a
            // slot with no character shows empty.
            level_icon[i].SetActive(false);
            battle_power_icon[i].SetActive(false);
            character_image[i].gameObject.SetActive(false);
            for(int j = 0; j < 4; j++)
            {
                listCharacter_SkillIconImages[i][j].gameObject.SetActive(false);
            }

            // By default the sub slot shows the change hint and hides the skill-info button.
            if (i == 1) {
                if (spt_change_desc != null) {
                    spt_change_desc.SetActive (true);
                }
                if(btn_subCharSkill_info != null) {
                    btn_subCharSkill_info.gameObject.SetActive(false);
                }
            }
        }

        // This second pass fills only the slots that have a character, in list order.
        for (int i = 0; i < lst_Character.Count; i++)
        {
            if(character_slot[i] == null)
            {
                continue;
            }

            // When a sub character is present, its slot shows the skill-info button in place of
            // the hint.
            if (i == 1)
            {
                if (spt_change_desc != null)
                {
                    spt_change_desc.SetActive(false);
                }
                if(btn_subCharSkill_info != null)
                {
                    btn_subCharSkill_info.gameObject.SetActive(true);
                }
            }

            each_power[i] = lst_Character[i].TotalPower;
            lbl_CharacterBattlePower[i].text = CommonMethod.GetCommaText(each_power[i]);
            lbl_CharacterLevel[i].text = lst_Character[i].Level.ToString();
            // The name comes from the base character row for the character's ID, passed through
            // localization.
            lbl_CharacterName[i].text = CommonMethod.GetLocalText(TableManager.instance.tableBaseCharacter.GetData(lst_Character[i].ID).name_kor);

            level_icon[i].SetActive(true);
            battle_power_icon[i].SetActive(true);

            SetCharacterImage(lst_Character[i].ID, i);

            // SelectSkills pairs a slot key with a skill id. Empty slots (value 0 or below) and
            // negative keys are skipped.
            var e = lst_Character[i].SelectSkills.GetEnumerator();

            while (e.MoveNext())
            {
                /// 스킬슬롯에 스킬이 없으면 pass
                if (e.Current.Value <= 0)
                {
                    continue;
                }
                // The key converted to int is the icon index. For example, key 2 with skill id
                // 5011 shows skill 5011's icon in icon slot 2.
                int current = System.Convert.ToInt32 (e.Current.Key);
                /// 액티브 스킬 체크
                if(current < 0)
                {
                    continue;
                }


                // Skill ids with no table row leave their icon hidden.
                TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(e.Current.Value);
                if (data == null)
                {
                    continue;
                }

                listCharacter_SkillIconImages[i][current].gameObject.SetActive(true);

                CommonMethod.SetSprite(listCharacter_SkillIconImages[i][current], data.icon_path);

            }

            // 특수기 설정
            TableDataBaseCharacter baseCharData = TableManager.instance.tableBaseCharacter.GetData (lst_Character [i].ID);
            // The special action icon always goes in index 3, whatever skills are selected.
            if (baseCharData != null) {
                TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData (baseCharData.specialActionID);
                if (data != null) {
                    listCharacter_SkillIconImages [i] [3].gameObject.SetActive (true);
                    CommonMethod.SetSprite (listCharacter_SkillIconImages [i] [3], data.icon_path);
                }
            }
        }

        // 스테이지에 따른 캐릭터 위치 표시 UI설정.
        SingleDungeonType type= SingleDungeonType.STORY;
        // Reads the static baseInfo, so Activate must have set it first.
        type = CommonMethod.GetSingleDungeonType (baseInfo.stageType);

        // The position text under slot 0 shows only for story stages.
        if (type == SingleDungeonType.STORY) {
            if (character_position_text [0] != null) {
                character_position_text [0].SetActive (true);
            }
        } else {
            if (character_position_text [0] != null) {
                character_position_text [0].SetActive (false);
            }
        }

        
        
    }

    /// <summary>
    /// 난이도 정보를 정리한다.
    /// </summary>
    public void SetDiffcultyLevel()
    {
        ///캐릭터 전투력
        int characterPower = 0;

        ///한계 + 전투력 차이
        int monsterPower = 0;

        // The leader's Level is the player value, compared against the stage combat level from
        // GetStageCombatLevel.
        characterPower = lst_Character[0].Level;


        /// 몬스터 전투력 계산

        monsterPower = CommonMethod.GetStageCombatLevel (stageID);

        /// 난이도 표시
        int levelOfDiffcult = GetLevelOfDifficult(characterPower, monsterPower);

        // Level 0 is easy, 1 normal and 2 hard. The level picks the text, the flag sprite and the
        // color.
        string diffcultLevel = GetDifficultLevelText(levelOfDiffcult);
        string diffcultSpriteName = GetDifficultSpriteName(levelOfDiffcult);
        Color textColor = GetDifficultTextColor(levelOfDiffcult);

        // Stage title, story and energy cost come from baseInfo.
        lbl_StageName.text = baseInfo.themeTitle;
        lbl_StageStory.text = baseInfo.themeStory;
        lbl_ConsumePoint.text = baseInfo.cost.ToString();
        lbl_SumLocal.text = CommonMethod.GetLocalText("IDS_Sum_Level");
        lbl_SumBattlePower.text = CommonMethod.GetCommaText(characterPower);
        // Only the player value and the difficulty name take the difficulty color. The required
        // value keeps its default color.
        lbl_SumBattlePower.color = textColor;
        lbl_EncourageLocal.text = CommonMethod.GetLocalText("IDS_Require_Level");
        lbl_EncourageBattlePower.text = CommonMethod.GetCommaText(monsterPower);

        lbl_Diffcult.text = diffcultLevel;
        lbl_Diffcult.color = textColor;

        // For example, level 1 gives flags 0 and 1 the sprite icon_difficulty_03 and flag 2 the
        // sprite icon_difficulty_01.
        for (int i = 0; i < spt_DifficultFlag.Length; i++)
        {
            if (i <= levelOfDiffcult)
            {
                spt_DifficultFlag[i].spriteName = diffcultSpriteName;
            }
            else
            {
                spt_DifficultFlag[i].spriteName = spriteName[0];
            }
        }
    }

    /// <summary>
    /// stage_ready_start -> lv_ready_d & lv_ready_a -> ui_stage_ready 의 연결고리
    /// 희망 클리어 등급에 따른 정보에 뿌려 줄려고 함.
    /// </summary>

    bool isSendPacket_StageStart = false;

    /// <summary>
    /// Opens the panel for a stage and redraws every section. _clearGrade is the number of stars
    /// already earned, and _select_diffculty picks the mark on the name frame.
    /// </summary>
    public void Activate(int _stageID, int _clearGrade, Difficulty _select_diffculty = Difficulty.EASY)
    {
        // 스테이지 request 패킷 이후 패킷 결과 처리가 진행되기전에 다시 요청하지 못하도록 처리 지속 추가.
        if (isSendPacket_StageStart)
        {
            // The start flag is cleared each time the panel opens, so OnClickGameStart accepts one
            // new start per opening.
            isSendPacket_StageStart = false;
        }


        gameObject.SetActive(true);

        // Records whether the stage-open idle effect was playing before stopping it, so UIclose
        // and CloseEvent can restore that state.
        preStageOpenEffectState = UI_StageEffectList.instance.GetEffectActive(E_UIStageSelectEffect.STAGEOPENIDLE);
        UI_StageEffectList.instance.StopEffect(E_UIStageSelectEffect.STAGEOPENIDLE, false);

        stageID = _stageID;
        // Must run before anything that reads baseInfo, including the table scan below and both
        // redraw calls.
        baseInfo = TableManager.instance.stageEventBaseData.GetStageEventData(stageID);

        // stage data
        foreach ( var data in TableManager.instance.tableDataSingleDungeon ) {
            // Takes the first row, in the table's iteration order, whose type equals the stage's
            // dungeon type cast to int.
            if (data.Value.type == (int)CommonMethod.GetSingleDungeonType (baseInfo.stageType)) {
                table_data = data.Value;
                break;
            }
        }

        // Sub slot visibility changes only when the change-hint label was found in Awake.
        if (lbl_change_desc != null) {
            SingleDungeonType type;
            type = CommonMethod.GetSingleDungeonType (baseInfo.stageType);

            // Sealstone stages hide the sub slot. Other stage types show it again.
            if (type == SingleDungeonType.SEALSTONE) {
                // Sealstone stages hide the whole sub slot. Other types show it again, because the
                // panel is reused between stages.
                if (character_slot [1] != null) {
                    character_slot [1].SetActive (false);
                }
            } else {
                if (character_slot [1] != null) {
                    character_slot [1].SetActive (true);
                }
            }
        }

        // Both calls need baseInfo and stageID, which are set above.
        SetModelViewUIInfo();
        SetDiffcultyLevel();

        // Star k, for k from 1 to 3, shows when _clearGrade >= k. For example, grade 2 shows
        // frames 0 and 1 and hides frame 2.
        for (int clearStarNum = 1, frameIndex = 0;clearStarNum <= 3;clearStarNum++, frameIndex++)
        {
            spt_GradeStar[frameIndex].gameObject.SetActive((_clearGrade >= clearStarNum));
        }


        if(spt_difficulty_mark != null)
        {
            
            string spritePath = string.Empty;
            
            // Any difficulty other than EASY uses the second background sprite.
            if (_select_diffculty == Difficulty.EASY)
            {
                spritePath = "UI/prefab/Common/text_bg_14";
            }
            else
            {
                spritePath = "UI/prefab/Common/text_bg_12";
            }

            if (!string.IsNullOrEmpty (spritePath)) {
                CommonMethod.SetSprite (spt_difficulty_mark, spritePath);
            }
        }

        if (lbl_difficulty_mark != null) {
            // The enum value indexes the label keys. Values of 3 or more leave the label empty.
            int diffIndex = (int)_select_diffculty;
            string[] diffLabel = new string[3] {
                "IDS_Difficult_LevelNormal",
                "IDS_Difficult_Hard",
                "IDS_Difficult_VeryHard",
            };

            string labelText = string.Empty;
            if(diffIndex < diffLabel.Length) {
                labelText = CommonMethod.GetLocalText (diffLabel[(int)_select_diffculty]);
            }

            lbl_difficulty_mark.text = labelText;
        }
        
        // Fills the monster row cache first, then the drop slots.
        UpdateMonsterList(baseInfo);

        UpdateDropItemList(baseInfo);

        // Runs after table_data and baseInfo are set, because CheckEnterType reads both.
        InitGameStartBtn();
        
        // The open flag tells Deactivate and GameStart to close the panel. CloseEvent is
        // registered as the close handler for this UI state.
        SupportManager.instance.StageReadyIsOpen(true);
        SupportManager.instance.OpenUI(UI_STATE.ADEVENTURE_STAGE_SELECT, new EventDelegate(CloseEvent));

        //홈 버튼은 타입을 다시 지정해주어 종류별로 나갈수 있도록
        //초기화
        SupportManager.instance.Single_D_TypeSetting (SINGLE_MODE_TYPE.NONE);

        // The sub character is applied last through SetFriendCharacter, which trims the list to
        // the leader, re-adds the sub and redraws the slots and difficulty. A null status leaves
        // only the leader.
        if (SingleDungeonData.instance.subCharacter_idx > 0)
        {
            CharacterStatus charStatus = SingleDungeonData.instance.GetCharacterStatus((int)SingleDungeonData.instance.subCharacter_idx);
            SetFriendCharacter(charStatus);
        }
    }
    
    /// <summary>
    /// Hides the panel, restores the idle effect's earlier state and hides every drop slot. It
    /// leaves SupportManager's open flag as it is.
    /// </summary>
    public void UIclose()
    {
        gameObject.SetActive(false);

        if(UI_StageEffectList.instance != null)
        {
            UI_StageEffectList.instance.StopEffect(E_UIStageSelectEffect.STAGEOPENIDLE, preStageOpenEffectState);
        }

        for (int i = 0; i < spt_dropItems.Length;i++){
            spt_dropItems [i].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes through SupportManager only while the open flag is set, then clears the flag, so a
    /// second call does nothing.
    /// </summary>
    public void Deactivate()
    {
        if (SupportManager.instance.GetStageReadyIsOpen())
        {
            SupportManager.instance.CloseUI(0);
            SupportManager.instance.StageReadyIsOpen(false);          
        }
    }

    /// <summary>
    /// Close handler passed to SupportManager in Activate. It does the same hiding and effect
    /// restore as UIclose.
    /// </summary>
    void CloseEvent()
    {
        gameObject.SetActive(false);
        if (UI_StageEffectList.instance != null)
        {
            UI_StageEffectList.instance.StopEffect(E_UIStageSelectEffect.STAGEOPENIDLE, preStageOpenEffectState);
        }

        for (int i = 0; i < spt_dropItems.Length; i++)
        {
            spt_dropItems[i].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the icon beside the energy cost label to the given sprite path.
    /// </summary>
    public void SetEnergyIcon (string energy_icon_)
    {
        CommonMethod.SetSprite (sprite_energy_icon, energy_icon_);
    }

    /// <summary>
    /// Character ids of 0 or below hide the portrait. Otherwise the portrait is shown and, when the
    /// base row exists, gets its short sprite.
    /// </summary>
    void SetCharacterImage(int _char_id, int _parentIndex)
    {
        if(_char_id <= 0)
        {
            character_image[_parentIndex].gameObject.SetActive(false);
            return;
        }

        character_image[_parentIndex].gameObject.SetActive(true);

        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(_char_id);

        if (data != null)
        {
            CommonMethod.SetSprite(character_image[_parentIndex], data.fath_spritename_short);
        }
    }

    /// <summary>
    /// Monster table을 읽어와서 해당 스테이지의 요구 전투력을 계산한다.
    /// </summary>
    /// <param name="_tableName">Monster table의 이름</param>
    /// <returns>해당 스테이지의 요구 전투력</returns>
    int GetMonsterPower(string _tableName)
    {
        // Loads the named monster table, then reads ids 1 through its count. Only rows of
        // monster_type 1 or 2 that have a monster info entry add their battlePoint.
        TableManager.instance.LoadStageMonster(_tableName);
        int count = TableManager.instance.tableDataStageMonsters.GetCount();
        int sumPower = 0; int avgCount = 0;

        for (int j = 1; j <= count; j++)
        {
            var data = TableManager.instance.tableDataStageMonsters.GetData(j);
            if (data != null)
            {
                if (data.monster_type == 1 || data.monster_type == 2)
                {
                    var monsterData = TableManager.instance.tableMonsterInfo.GetData(data.status_index);
                    if (monsterData != null)
                    {
                        sumPower += monsterData.battlePoint;
                        avgCount++;
                    }
                }
            }
        }
        // Returns an integer average. For example, 1000, 1500 and 2001 give 4501 / 3 = 1500. With
        // no qualifying rows it returns 0 and avoids dividing by zero.
        if(avgCount == 0)
        {
            return 0;
        }
        else
        {
            return sumPower / avgCount;
        }
    }

    /// <summary>
    /// 난이도를 계산한다.
    /// </summary>
    /// <param name="_characterpower">캐릭터 전투력 총합</param>
    /// <param name="_monsterPower">몬스터 전투력</param>
    /// <returns>공식에 의해 계산 된 1 ~ 3 레벨의 난이도 중 하나</returns>
    int GetLevelOfDifficult(int _characterpower, int _monsterPower)
    {
        //캐릭의 여유
        int level = 1;

        // The gap is 20% of the required value, truncated. For example, 50 gives a gap of 10.
        int gap = (int)(_monsterPower * 0.2f);


        // With a required value of 50, a player value of 61 or more is easy (0), 40 to 60 is
        // normal (1) and 39 or less is hard (2). A required value of 0 makes any positive player
        // value easy.
        if (_characterpower > (_monsterPower + gap))
        {
            level = 0;
        }
        else if ((_monsterPower - gap) > _characterpower)
        {
            level = 2;
        }
        
        return level;
    }

    /// <summary>
    /// 난이도 텍스트를 얻는다.
    /// </summary>
    /// <param name="level">8레벨 난이도 중 1 ~ 3레벨</param>
    /// <returns>난이도 텍스트</returns>
    string GetDifficultLevelText(int level)
    {
        // Any level outside 0 to 2 falls back to the normal text.
        switch (level)
        {
            case 0:
                return CommonMethod.GetLocalText("IDS_Difficult_Easy");
            case 1:
                return CommonMethod.GetLocalText("IDS_Difficult_Normal");
            case 2:
                return CommonMethod.GetLocalText("IDS_Difficult_Hard");
            default:
                return CommonMethod.GetLocalText("IDS_Difficult_Normal");
        }
    }

    /// <summary>
    /// 난이도 텍스트 색상값을 얻는다.
    /// </summary>
    /// <param name="level">8레벨 난이도 중 1 ~ 3레벨</param>
    /// <returns></returns>
    Color GetDifficultTextColor(int level)
    {
        // Any level outside 0 to 2 falls back to the normal color, color[1].
        switch (level)
        {
            case 0:
                return color[0];
            case 1:
                return color[1];
            case 2:
                return color[2];
            default:
                return color[1];
        }
    }

    /// <summary>
    /// 난이도 이미지를 얻는다.
    /// </summary>
    /// <param name="level">8레벨 난이도 중 1 ~ 3레벨</param>
    /// <returns></returns>
    string GetDifficultSpriteName(int level)
    {
        // The sprite index is level + 1, which leaves spriteName[0] for unlit flags and for
        // out-of-range levels.
        switch (level)
        {
            case 0:
                return spriteName[1];
            case 1:
                return spriteName[2];
            case 2:
                return spriteName[3];
            default:
                return spriteName[0];
        }
    }

    /// <summary>
    /// Fills the six enemy icons and the per-row popup cache from the stage's enemy ids and its
    /// monster table.
    /// </summary>
    void UpdateMonsterList(StageEventInfo _stage)
    {
        // The stage's monster table is loaded first, because the enemy ids are looked up in
        // tableDataStageMonsters.
        TableManager.instance.LoadStageMonster(_stage.monsterTableID);
        for (int row = 0; row < 6; row++)
        {
            // The id is reset first, so a row that fails any lookup below stays unclickable in
            // ShowMonsterInfo.
            lst_Enemy_info_id [row] = 0;
            var id = _stage.enemy_id[row];
            
            // An enemy id of 0 means the row is empty, so its icon is hidden.
            if (id != 0)
            {
                // 캐릭터 설정
                lst_Enemy_icon [row].gameObject.SetActive (true);
            }
            else
            {
                // 캐릭터 설정 없음
                lst_Enemy_icon [row].gameObject.SetActive (false);
                continue;
            }

            TableDataStageMonsters monster_base = TableManager.instance.tableDataStageMonsters.GetData(id);
            if (monster_base == null)
            {
                continue;
            }

            //몬스터 이름 가져옴
            TableDataBaseMonster base_monster = TableManager.instance.tableBaseMonster.GetData(monster_base.monster_id);
            if (base_monster == null)
            {
                continue;
            }

            //몬스터 이미지 경로 가져옴
            CommonMethod.SetSprite (lst_Enemy_icon[row], base_monster.image_name);

            // Caches the reference id, icon, and localized name for ShowMonsterInfo.
            lst_Enemy_info_id[row] = base_monster.reference_id;
            lst_Enemy_info_icon_path[row] = base_monster.image_name;
            lst_Enemy_info_name[row] = CommonMethod.GetLocalText(base_monster.name_kor);

            // Level and attribute are written only when the monster info row exists.
            TableDataMonsterInfo monster_info = TableManager.instance.tableMonsterInfo.GetData(monster_base.status_index);
            if (monster_info == null)
            {
                continue;
            }

            //몹 정보에서 몹의 종족으로 몬스터 종족 UI 띄우기
            string temp_lst_Enemy_info_attribute = "<" + CommonMethod.GetLocalText("IDS_Title_MobClass_" + monster_info.sub_class) + ">" + CommonMethod.GetLocalText(monster_info.race_ui);
            // The format is "<class>race". For example, a sub_class of 3 looks up the key
            // IDS_Title_MobClass_3 for the part in angle brackets.
            lst_Enemy_info_attribute[row] = temp_lst_Enemy_info_attribute;
            lst_Enemy_info_lv[row] = monster_info.level;
        }
    }

    void UpdateDropItemList(StageEventInfo _stage)
    {
        // Three reward slots. A slot with an empty or null sprite name is hidden and skipped.
        for (int row = 0; row < 3; row++)
        {
            GameObject dropItem_go = spt_dropItems [row].transform.parent.gameObject; 
            if (string.IsNullOrEmpty (_stage.drop_item_sprite [row])) {
                dropItem_go.SetActive(false);
                continue;
            }
            dropItem_go.SetActive(true);
            CommonMethod.SetSprite (spt_dropItems[row], _stage.drop_item_sprite [row]);

            // ui_reward_type 0 hides the name, 1 shows ui_reward_id as written, and 2 localizes
            // it. Any other value leaves the label as it was.
            switch (_stage.ui_reward_type [row]) {
            case 0:
                spt_dropItems_name [row].gameObject.SetActive (false);
                break;
            case 1:
                spt_dropItems_name [row].gameObject.SetActive (true);
                spt_dropItems_name [row].text = _stage.ui_reward_id [row];
                break;
            case 2:
                spt_dropItems_name [row].gameObject.SetActive (true);
                spt_dropItems_name [row].text = CommonMethod.GetLocalText (_stage.ui_reward_id [row]);
                break;
            default:
                break;
            }
        }

        // The reward description is a localization key taken from the stage row.
        if (lbl_dropItem_desc != null) {
            lbl_dropItem_desc.text = CommonMethod.GetLocalText (_stage.drop_info_desc);
        }
    }

    /// <summary>
    /// Tries free entry, then ticket, then the first currency, then the second, and returns the
    /// first that applies.
    /// </summary>
    static EnterTicketType_Stage CheckEnterType (TableDataSingleDungeon table_data_, StageEventInfo base_info_) {
        // The condition reduces to play count >= free_entercount. For example, with max 5, free 0
        // and 3 plays: 5 - 3 + 0 = 2, which is at most 5, so entry is Free.
        if ( table_data_.free_maxentercount - NetworkData.UserInfo.instance.GetDungeonPlayCount(CommonMethod.GetSingleDungeonType (base_info_.stageType)) +  table_data_.free_entercount <=  table_data_.free_maxentercount ) {
            return EnterTicketType_Stage.Free;
        }

        SingleDungeonType type = CommonMethod.GetSingleDungeonType (base_info_.stageType);
        // The ticket item id comes from the dungeon type. It is held when the owned amount reaches
        // ticket_entercount.
        int item_amount = GameItem.instance.GetItemAmount_UniqueID (CommonMethod.GetItemId_SingleTicket(type));
        if ( item_amount >= table_data_.ticket_entercount) {
            return EnterTicketType_Stage.Ticket;
        } else if (NetworkData.UserInfo.instance.GetGoods ((WealthType)table_data_.cash_id) >= table_data_.cash_entercount) {
            return EnterTicketType_Stage.Cash1;
        } else if ( NetworkData.UserInfo.instance.GetGoods ((WealthType)table_data_.cash_id2) >= table_data_.cash_entercount2) {
            return EnterTicketType_Stage.Cash2;
        }
            
        // When nothing is affordable the result is still Cash2, so the button and GameStart use
        // the second-currency path.
        return EnterTicketType_Stage.Cash2;
    }

    static void InitGameStartBtn() {
        // With no panel instance the widgets were never cached, so there is nothing to restyle.
        if (instance == null) {
            return;
        }

        switch ( CheckEnterType(table_data, baseInfo)) {
        case EnterTicketType_Stage.Free:
            spt_StartBtn_bg.spriteName = "btn_regular_02";
            spt_StartBtn_icon.gameObject.SetActive (false);
            lbl_StartBtn.gameObject.SetActive (true);
            // The label reads start text with (played/max). For example, 2 plays with a max of 5
            // gives "(2/5)" after the text.
            lbl_StartBtn.text = string.Format ("{0}({1}/{2})", CommonMethod.GetLocalText ("IDS_Story_Term_Start" ), NetworkData.UserInfo.instance.GetDungeonPlayCount(CommonMethod.GetSingleDungeonType (baseInfo.stageType)), table_data.free_maxentercount);
            lbl_StartBtn_Ticket.gameObject.SetActive (false);
            lbl_StartBtn_Ticket_Count.gameObject.SetActive (false);
            break;
        case EnterTicketType_Stage.Ticket:
            
            // The ticket look is applied only when the ticket_id row exists in the material item
            // table.
            var ticket_data = TableManager.instance.tableMaterialItem.GetData(table_data.ticket_id);
            if ( ticket_data != null) {
                spt_StartBtn_bg.spriteName = "btn_regular_02";
                spt_StartBtn_icon.gameObject.SetActive (true);
                CommonMethod.SetSprite(spt_StartBtn_icon, ticket_data.spriteName);
                lbl_StartBtn.gameObject.SetActive (false);
                lbl_StartBtn_Ticket.gameObject.SetActive (true);
                // Both color_ticket and color_cash are white, so ticket and currency labels look
                // the same.
                lbl_StartBtn_Ticket.color = color_ticket;
                lbl_StartBtn_Ticket.text = CommonMethod.GetLocalText (ticket_data.name_kor);

                lbl_StartBtn_Ticket_Count.gameObject.SetActive(true);
                lbl_StartBtn_Ticket_Count.text = table_data.ticket_entercount.ToString();

            }
            break;
        case EnterTicketType_Stage.Cash1:
            
            // The first-currency look uses the wealth row for cash_id and shows cash_entercount as
            // the cost.
            var cash_data = TableManager.instance.tableDataWealth.GetData(table_data.cash_id);
            if ( cash_data != null) {
                spt_StartBtn_bg.spriteName = "btn_regular_03";
                spt_StartBtn_icon.gameObject.SetActive (true);
                CommonMethod.SetSprite(spt_StartBtn_icon, cash_data.IconImage);
                lbl_StartBtn.gameObject.SetActive (false);
                lbl_StartBtn_Ticket.gameObject.SetActive (true);
                lbl_StartBtn_Ticket.color = color_cash;
                lbl_StartBtn_Ticket.text = CommonMethod.GetLocalText ("IDS_Dungeon_Btn_Text_Reset");
                lbl_StartBtn_Ticket_Count.gameObject.SetActive (true);
                lbl_StartBtn_Ticket_Count.text = table_data.cash_entercount.ToString();
            }
            break;
        case EnterTicketType_Stage.Cash2:
            
            // The second-currency look uses cash_id2 and cash_entercount2 in the same way.
            var cash_data2 = TableManager.instance.tableDataWealth.GetData(table_data.cash_id2);
            if ( cash_data2 != null) {
                spt_StartBtn_bg.spriteName = "btn_regular_03";
                spt_StartBtn_icon.gameObject.SetActive (true);
                CommonMethod.SetSprite(spt_StartBtn_icon, cash_data2.IconImage);
                lbl_StartBtn.gameObject.SetActive (false);
                lbl_StartBtn_Ticket.gameObject.SetActive (true);
                lbl_StartBtn_Ticket.color = color_cash;
                lbl_StartBtn_Ticket.text = CommonMethod.GetLocalText ("IDS_Dungeon_Btn_Text_Reset");
                lbl_StartBtn_Ticket_Count.gameObject.SetActive (true);
                lbl_StartBtn_Ticket_Count.text = table_data.cash_entercount2.ToString();
            }
            break;
        default:
            // Any other entry type shows a plain label with a fixed message and hides the ticket
            // parts.
            spt_StartBtn_icon.gameObject.SetActive (false);
            lbl_StartBtn.gameObject.SetActive (true);
            lbl_StartBtn.text = "재화가 없습니다.";
            lbl_StartBtn_Ticket.gameObject.SetActive (false);
            lbl_StartBtn_Ticket_Count.gameObject.SetActive (false);
            break;
        }
    }

    static Color color_ticket = new Color (1.0f, 1.0f, 1.0f);
    static Color color_cash = new Color (1.0f, 1.0f, 1.0f);

    /// <summary>
    /// 몬스터 정보 보기
    /// </summary>
    /// <param name="_index">보기를 원하는 몬스터의 인덱스</param>
    void ShowMonsterInfo(int _index)
    {
        // An id of 0 marks an empty row or one whose monster lookup failed, so the popup stays
        // closed.
        if (lst_Enemy_info_id [_index] == 0)
        {
            return;
        }
        

        if (obj_monster_info != null)
        {
            obj_monster_info.SetActive (true);
        }

        if (monster_icon != null) {
            CommonMethod.SetSprite(monster_icon, lst_Enemy_info_icon_path[_index]);
        }

        if (monster_attribute != null)
        {
            monster_attribute.text = lst_Enemy_info_attribute[_index];
        }

        if(monster_info != null)
        {
            // The text is "Lv." followed by the level, a space and the localized name, for example
            // "Lv.12" and the name.
            monster_info.text = "Lv." + lst_Enemy_info_lv[_index].ToString() + " " + lst_Enemy_info_name[_index];
        }
    }

    /// <summary>
    /// Hides the monster popup that ShowMonsterInfo opened.
    /// </summary>
    public void CloseMonsterInfo()
    {
        if(obj_monster_info != null)
        {
            obj_monster_info.SetActive (false);
        }
    }

    

    /// <summary>
    /// stage_id_ 를 통하여 종류를 알아낸 후 stage_ready를 꺼야하는지 정한 뒤, 시작함. 
    /// </summary>
    /// <param name="stage_id_"></param>
    /// <param name="base_info_"></param>
    /// <returns></returns>
    public static bool GameStart(int stage_id_, StageEventInfo base_info_)
    {
        // The current stage is recorded before any check, so it is set even when the story check
        // below returns false.
        SingleDungeonData.instance.CurrentStage = stage_id_;

        //types -> adventurefield,main_copy
        if (base_info_.stageType == E_StageEventType.STORY)
        {
            // Story stages need a sub character. Returning false with a tooltip leaves
            // OnClickGameStart's flag clear, so the player can retry.
            if (base_info_.stageType == E_StageEventType.STORY && SingleDungeonData.instance.subCharacter_idx == 0) {
                CommonMethod.CreateEventOpenTooltip (CommonMethod.GetLocalText ("IDS_Dungeon_SubChar"));
                return false;
            }

            CSPACKET_SINGLE_DUNGEON_GROW_START_INFO packetInfo;
            packetInfo = new CSPACKET_SINGLE_DUNGEON_GROW_START_INFO();
            packetInfo.nSubCharacter = (uint)SingleDungeonData.instance.subCharacter_idx;
            packetInfo.nStageID = (uint)stage_id_;
            // The grow start packet carries the sub character index and the stage id, both cast to
            // uint.
            WorldMap_PacketManager.instance.SendPacket(new Request_Game_Start_Grow(WorldMap_CM_Protocol.CM_GAME_START_GROW, packetInfo));
            
            //adventurefield stage_ready object inactivation
            SupportManager.instance.Single_D_TypeSetting(SINGLE_MODE_TYPE.ADEVENTURE);

            // Closes the panel through SupportManager only if it is marked open, then clears the
            // mark.
            if (SupportManager.instance.GetStageReadyIsOpen())
            {
                SupportManager.instance.CloseUI(0);
                SupportManager.instance.StageReadyIsOpen(false);
            }
        }
        else
        {
            CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO packetInfo;
            packetInfo = new CSPACKET_SINGLE_DUNGEON_MEMORY_START_INFO();
            // Non-story stages send the memory start packet with the stage id only.
            packetInfo.nStageID = (uint)stage_id_;
            WorldMap_PacketManager.instance.SendPacket(new Request_Game_Start_Memory(WorldMap_CM_Protocol.CM_GAME_START_MEMORY, packetInfo));

            //main_copy stage_ready object inactivation
            SupportManager.instance.Single_D_TypeSetting(SINGLE_MODE_TYPE.SEALSTONE);

            if (SupportManager.instance.GetStageReadyIsOpen())
            {
                SupportManager.instance.CloseUI(0);
                SupportManager.instance.StageReadyIsOpen(false);
            }
        }

        // True means a start packet was sent.
        return true;
    }
    /// <summary>
    /// Asks the server to reset the free-use count. The reply, matched by protocol name, runs
    /// PacketResultRestoreCount.
    /// </summary>
    public void RestoreCount()
    {
        WorldMap_PacketManager.instance.SendPacket(new Request_Game_Freeuse_Init(WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount);
    }

    /// <summary>
    /// Ignores the reply body and only restyles the start button from the current counts and
    /// holdings.
    /// </summary>
    static void PacketResultRestoreCount(object result_) {
        InitGameStartBtn();
    }


    /// <summary>
    /// Free and ticket entry start right away. Both currency types open a cost popup offering a
    /// reset and return false, so OnClickGameStart does not mark a start as sent.
    /// </summary>
    public static bool GameStart(TableDataSingleDungeon table_data_, StageEventInfo base_info_, int stage_id_) {
        string time = string.Empty;
        string message = string.Empty;

        bool return_value = false;

        switch ( CheckEnterType(table_data_, base_info_)) {
        case EnterTicketType_Stage.Free:
            return_value = GameStart(stage_id_, base_info_);
            break;
        case EnterTicketType_Stage.Ticket:
			return_value = GameStart(stage_id_, base_info_);
			
            break;
        case EnterTicketType_Stage.Cash1:
            
            // The remaining reset count is charge_day_max minus resets used. For example, 3 - 1
            // gives "2", which is inserted into the localized message.
            time = (table_data_.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(CommonMethod.GetSingleDungeonType (base_info_.stageType))).ToString();
            message = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoingreen", time);
            
            // The popup shows cash_entercount of currency cash_id as the cost. Confirming sends
            // the free-use reset, and the button is restyled when the reply arrives.
            CommonMethod.CreateEventOpenPopupTwoButtonCost(
                CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                message, 
                table_data_.cash_entercount, 
                table_data_.cash_id, 
                CommonMethod.GetLocalText ("IDS_SingleIndun_Reset"),
                () =>
                {
                        WorldMap_PacketManager.instance.SendPacket(new Request_Game_Freeuse_Init(WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
                        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount);
            },
                null,
                UI_Common.CostType.WEALTH, true);
            break;
        case EnterTicketType_Stage.Cash2:
            
            time = (table_data_.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(CommonMethod.GetSingleDungeonType (base_info_.stageType))).ToString();
            // Same reset popup as the first-currency case, but with the second currency's message
            // key, amount and id.
            message = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoin", time);
            CommonMethod.CreateEventOpenPopupTwoButtonCost(
                CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                message, 
                table_data_.cash_entercount2, 
                table_data_.cash_id2, 
                CommonMethod.GetLocalText ("IDS_SingleIndun_Reset"), 
                () =>
                {
                    WorldMap_PacketManager.instance.SendPacket(new Request_Game_Freeuse_Init(WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
                    PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount);
                },
                null,
                UI_Common.CostType.WEALTH, true);
            break;
        }
        return return_value;
    }

    /// <summary>
    /// 캐릭터 정보의 GameStart 버튼을 누르면 호출 됨
    /// </summary>
    public void OnClickGameStart()
    {
        // The flag blocks repeated start packets. It takes GameStart's result, so a false result
        // lets the player press start again.
        if (isSendPacket_StageStart)
        {
            LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
        }
        else
        {
            isSendPacket_StageStart = GameStart(table_data, baseInfo, stageID);
        }
    }

    public static void ResultSealedMemeoryGameStart(object result_) {        
    }

    /// <summary>
    /// Opens skill management on the active skill tab.
    /// </summary>
    public void OnClikcSkillManaged()
    {
		UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
    }

    /// <summary>
    /// Opens character management with no category or sort filter.
    /// </summary>
    public void OnClickEquipManaged()
    {
	    SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
    }
    
    public void OnClickSuppression()
    {
        LogMgr.LogWarning(LogEnum.Default, "[UI_StageReady : OnClickSuppressioin] On Click Suppression Button");
    }

    public void OnClickMainCharacterChange()
    {
        LogMgr.LogWarning(LogEnum.Default, "[UI_StageReady : OnClickMainCharacterChange] On Click Main Character Change");
    }

    public void OnClickSubCharacterChange()
    {
        LogMgr.LogWarning(LogEnum.Default, "[UI_StageReady : OnClickSubCharacterChange] On Click Sub Character Change");
    }

    public void OnClick_OpenSkillDesc_MainCharacter()
    {
        LogMgr.LogWarning(LogEnum.Default, "[UI_StageReady : OnClick_OpenSkillDesc] On Click Open Skill Desc MainCharacter");

        // A three-entry array indexed by selected-skill key holds skill ids. Entries with no key
        // stay 0, and keys must be below 3.
        int[] arrSelectSkillIndex = new int[3];
        var e = lst_Character[0].SelectSkills.GetEnumerator();

        while (e.MoveNext())
        {
            int current = System.Convert.ToInt32 (e.Current.Key);
            /// 액티브 스킬 체크
            if (current < 0)
            {
                continue;
            }
            arrSelectSkillIndex[current] = e.Current.Value;
        }

        // Shows the leader's skill popup with the leader's id and selected skills.
        if(charSkill_desc != null)
        {
            charSkill_desc[0].gameObject.SetActive(true);
            charSkill_desc[0].InitSkillDesc(lst_Character[0].ID, arrSelectSkillIndex);
        }
        
        
    }

    public void OnClick_OpenSkillDesc_SubCharacter()
    {
        LogMgr.LogWarning(LogEnum.Default, "[UI_StageReady : OnClick_OpenSkillDesc] On Click Open Skill Desc SubCharacter");

        // Same as the leader's version but reads lst_Character[1], so it needs a sub character in
        // the list.
        int[] arrSelectSkillIndex = new int[3];
        var e = lst_Character[1].SelectSkills.GetEnumerator();

        while (e.MoveNext())
        {
            int current = System.Convert.ToInt32 (e.Current.Key);
            /// 액티브 스킬 체크
            if (current < 0)
            {
                continue;
            }
            arrSelectSkillIndex[current] = e.Current.Value;
        }

        if (charSkill_desc != null)
        {
            charSkill_desc[1].gameObject.SetActive(true);
            charSkill_desc[1].InitSkillDesc(lst_Character[1].ID,arrSelectSkillIndex);
        }
    }

    /// <summary>
    /// Each of the six handlers opens the popup for its icon: icon n reads cache row n - 1.
    /// </summary>
    public void OnClick_MonsterIcon_1()
    {
        ShowMonsterInfo(0);
    }

    public void OnClick_MonsterIcon_2()
    {
        ShowMonsterInfo(1);
    }

    public void OnClick_MonsterIcon_3()
    {
        ShowMonsterInfo(2);
    }

    public void OnClick_MonsterIcon_4()
    {
        ShowMonsterInfo(3);
    }

    public void OnClick_MonsterIcon_5()
    {
        ShowMonsterInfo(4);
    }

    public void OnClick_MonsterIcon_6()
    {
        ShowMonsterInfo(5);
    }

    //스킬 아이콘 업데이트만
    public void UpdateSkillIcon()
    {
        // Redraws only the skill icons, using the same rules as SetModelViewUIInfo. Icons are only
        // switched on here; SetModelViewUIInfo does the hiding.
        for (int i = 0; i < lst_Character.Count; i++)
        {
            var e = lst_Character[i].SelectSkills.GetEnumerator();

            while (e.MoveNext())
            {
                /// 스킬슬롯에 스킬이 없으면 pass
                if (e.Current.Value <= 0)
                {
                    continue;
                }
                // The key converted to int picks the icon index, and negative keys are skipped, as
                // in SetModelViewUIInfo.
                int current = System.Convert.ToInt32 (e.Current.Key);
                /// 액티브 스킬 체크
                if(current < 0)
                {
                    continue;
                }


                TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(e.Current.Value);
                if (data == null)
                {
                    continue;
                }

                listCharacter_SkillIconImages[i][current].gameObject.SetActive(true);

                CommonMethod.SetSprite(listCharacter_SkillIconImages[i][current], data.icon_path);

            }

            // 특수기 추가.
            TableDataBaseCharacter baseCharData = TableManager.instance.tableBaseCharacter.GetData (lst_Character [i].ID);
            // The special action icon is written to index 3 again from the base character row.
            if (baseCharData != null) {
                TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData (baseCharData.specialActionID);
                if (data != null) {
                    listCharacter_SkillIconImages [i] [3].gameObject.SetActive (true);
                    CommonMethod.SetSprite (listCharacter_SkillIconImages [i] [3], data.icon_path);
                }
            }
        }
    }
}
