/*
 * Drives the character create and select screen for four preset characters, each with a scene
 * object, a camera anchor and two animators. Display data for each character is built once from
 * the job-step table and localized text, then stored in a dictionary keyed by slot. Awake runs
 * Init and then either enters make mode at once or, when user data already exists, requests the
 * character list; SetCharacterInfomation later applies server values and enters a select mode.
 * Selecting a slot swaps the active model, moves the camera and highlight, refreshes labels and
 * shows a skip button until the intro animation ends. Confirming either opens the nickname popup,
 * which sends a create packet, or sends a select or change packet, while PageSetting toggles the
 * popup pages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MMO;

/// <summary>  
/// 캐릭터 생성, 선택 화면
/// </summary>  

public class UI_CharacterSelect_Renewal : MonoBehaviour
{
    /// <summary>
    /// Values index the Page array, so their order must match it; PageSetting walks from JOBSTEP up
    /// to MAX when returning to SELECT_INFO.
    /// </summary>
    private enum PageType   //페이지 종류
    {
        SELECT_INFO,    //캐릭터 선택화면
        JOBSTEP,        //직업군 확인 화면
        NICKNAME,       //닉네임 입력 화면
        SKIP,           //스킵 버튼
        MAX,            //막타
    }

    private enum SelectInfoLabelType
    {
        TITLE,
        BTN_SELECT,
        BTN_JOBINFO,
        MAX,
    }

    /// <summary>
    /// Indexes DiagramLabel, the captions shown with the diagram sprite.
    /// </summary>
    private enum DiagramLabelType
    {
        DIFFICULT,
        ATTACKPOWER,
        RETENSIONPOWER,
        HEALTH,
        INTELLIGENCE,
        MAX,
    }

    private enum InfoNameType
    {
        JOB_NAME,
        CHARACTER_NAME,
        MAX,
    }

    /// <summary>
    /// Indexes both InfoSubIcon and InfoSubValueLabel, so a slot's icon and text share one
    /// position.
    /// </summary>
    private enum InfoSubType
    {
        MAIN,
        ATTACK,
        SPECIAL,
        MAX,
    }

    /// <summary>
    /// Indexes InfoTitleLabel and InfoValueLabel inside each JobStepsUIGroup.
    /// </summary>
    private enum JobStepInfoType
    {
        STATUS,
        STYLEATK,
        SPECIAL,
        MAX,
    }

    private enum InputNameType
    {
        TITLE,
        SUBINFO,
        BTN_OK,
        BTN_RANDOM_NICKNAME,
        INPUT,
        MAX,
    }

    /// <summary>
    /// Indexes InputButtons, separately from InputNameType, which indexes InputNameLabel.
    /// </summary>
    private enum InputNameButtonType
    {
        OK,
        RANDOM_NICKNAME,
        MAX,
    }

    /// <summary>
    /// Slot order used as the index into CharacterObj, JobIcon, the animator arrays and
    /// dic_CharacterData; MAX is also the "none selected" value CurrChar starts with.
    /// </summary>
    private enum CharacterType
    {
        WARRIOR,
        TANKER,
        ARCHER,
        SORCERER,
        MAX,
    }

    /// <summary>
    /// MAKE leads to the create packet via the nickname popup, STARTSELECT and CHANGESELECT send
    /// different packets in OnCharacterSelectClicked, and MAX means no mode has been set yet.
    /// </summary>
    private enum SceneType
    {                  //신의 종류
        MAKE,                  //캐릭터 생성
        CHANGESELECT,          //캐릭터 체인지 선택
        STARTSELECT,           //캐릭터 시작 선택
        MAX,
    }

    /// <summary>
    /// Display strings and sprite names for one character, built in CharacterDataSetting; jobstep
    /// is created with two entries, one per JobStepsUI group.
    /// </summary>
    public struct CharacterData
    {
        public string diagram;
        public string jobName;
        public string CharacterName;
        public string mainStatus;
        public string mainStatusIcon;
        public string attackStyle;
        public string attackStyleIcon;
        public string specialSkill;
        public string specialSkillIcon;
        public string story;
        public JobStepData[] jobstep;
    }

    /// <summary>
    /// One advanced job step; skills holds four sprite names, read by index for the RepSkill
    /// sprites.
    /// </summary>
    public struct JobStepData
    {
        public string icon;
        public string jobName;
        public string status;
        public string styleAtk;
        public string special;
        public string[] skills;
    }

    //////////////////////////////////Inspector//////////////////////////////////
    public GameObject[] Page;
    /// <summary>
    /// Ordered by CharacterType; each needs a "Model" child and a "Camera" child, as read in
    /// ObjectInit.
    /// </summary>
    public GameObject[] CharacterObj;
    /// <summary>
    /// Reparented under the chosen character's camera anchor on each selection.
    /// </summary>
    public Transform CharacterCamera;
    /// <summary>
    /// Highlight that is moved onto the chosen slot's JobIcon.
    /// </summary>
    public Transform SelectEffect;
    public GameObject BackButton;

    [Header("Panel - select Info + Skip UI")]
    public UILabel[] SelectInfoLabel;
    public UISprite[] JobIcon;
    public UILabel[] LvLabel;
    public UISprite[] BattlePowerIcon;
    public UILabel[] BattlePowerLabel;
    public UISprite DiagramImg;
    public UILabel[] DiagramLabel;
    public UILabel[] InfoName;
    public UISprite[] InfoSubIcon;
    public UILabel[] InfoSubTitleLabel;
    public UILabel[] InfoSubValueLabel;
    public UILabel SkipLabel;

    [Header("Panel - JobStepInfo Popup UI")]
    public UILabel JobStepInfoTitleLabel;
    public UILabel JobStepInfoStoryLabel;
    /// <summary>
    /// Two groups, matching the two entries in CharacterData.jobstep.
    /// </summary>
    public JobStepsUIGroup[] JobStepsUI;

    [System.Serializable]
    public struct JobStepsUIGroup
    {
        public UISprite Icon;
        public UILabel  Title;
        public UILabel[] InfoTitleLabel;
        public UILabel[] InfoValueLabel;
        public UILabel  RepSkillLabel;
        /// <summary>
        /// Sprite j is filled from JobStepData.skills[j].
        /// </summary>
        public UISprite[] RepSkill;
    }

    [Header("Panel - InputName Popup UI")]
    public UILabel[] InputNameLabel;
    public UIButton[] InputButtons;
    /// <summary>
    /// Its value is the nickname checked by CheckInputName and sent in the create packet.
    /// </summary>
    public UIInput InputName;

    //////////////////////////////////Private//////////////////////////////////
    private Transform[] CameraParent;
    /// <summary>
    /// Per-slot animators: the model's current state length times the skip button, and both model
    /// and camera receive the "Skip" bool.
    /// </summary>
    private Animator[] AnimModel;
    private Animator[] AnimCamera;

    /// <summary>
    /// Set only by TweeningPage.
    /// </summary>
    private TweenAlpha tweenPage;

    /// <summary>
    /// MAX until SceneTypeSetting picks a mode.
    /// </summary>
    private SceneType CurrScene = SceneType.MAX;
    /// <summary>
    /// Defaults to SELECT_INFO, the first enum value, so PageSetting(SELECT_INFO) does nothing
    /// before a popup has opened.
    /// </summary>
    private PageType CurrPage;
    /// <summary>
    /// Starts at MAX so the first SelectCharacterSetting call never hits its same-slot early
    /// return.
    /// </summary>
    private CharacterType CurrChar = CharacterType.MAX;
    /// <summary>
    /// Id sent in the create, select and change packets, set per slot in SelectCharacterSetting.
    /// </summary>
    private int CurrCharId;
    /// <summary>
    /// Table character id to preselect in the select modes, set in SetCharacterInfomation.
    /// </summary>
    private int PreCharId;
    /// <summary>
    /// True while the select button is disabled; OnClickSelect ignores clicks while it is set.
    /// </summary>
    private bool isCharacterSelectLock;
    /// <summary>
    /// Looks up named NGUI widgets under this transform; created in Init.
    /// </summary>
    private NGUIContainer nguiContainer;

    //////////////////////////////////Static//////////////////////////////////
    private static UICommonEvent.OnClickConfirm confirmCallback;

    /// <summary>
    /// Keyed by CharacterType index and filled once in CharacterDataInit; entries are replaced
    /// whole because CharacterData is a struct.
    /// </summary>
    private Dictionary<int, CharacterData> dic_CharacterData = new Dictionary<int, CharacterData>();

    #region 이벤트 처리
    private void Awake()
    {
        // Runs first because both branches below need the animator arrays, labels and character
        // data it prepares.
        Init();

        // With user data present only the list request is sent here; the mode is set later when
        // SetCharacterInfomation calls SceneTypeSetting(false).
        if(NetworkData.UserInfo.instance.data != null)
        {
            // 캐릭터 선택 화면을 플레이 중에 열 경우 캐릭터 데이터를 요청한다.
            if (null != WorldMap_PacketManager.instance)
                WorldMap_PacketManager.instance.SendPacket(new Request_CharacterList(WorldMap_CM_Protocol.CM_HERO_CHARACTER_LIST));
        }
        else
        {
            // The default argument selects MAKE mode with the warrior slot.
            SceneTypeSetting();
        }
    }

    private void Init()
    {
        SupportManager.instance.EscapeDataInit();

        // Order matters: ObjectInit fills the camera and animator arrays and CharacterDataInit
        // fills dic_CharacterData, and every later selection reads both.
        ObjectInit();
        EventSetting();
        SelectInfoLabelSetting();
        JobStepInfoLabelSetting();
        InputNameLabelSetting();
        CharacterDataInit();

        if(SoundManager.instance != null)
            SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM_CharacterSelect, true, false);

        // Must exist before SetEnableCharacterSelectButton, which finds the select button and its
        // label through it.
        nguiContainer = new NGUIContainer(transform );

        QuickSDKEventHandler.instance.enterGame = false;
    }

    /// <summary>
    /// Releases the two local event objects registered in EventSetting so their handlers are not
    /// kept after this object is gone.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.instance.ReleaseEventObject(EventManager.EventGroup.Local, (int)LOCAL_EVENT.NETWORK_EVENT_CHARACTER_SELECT_ADD_CHARACTER_FAIL);
        EventManager.instance.ReleaseEventObject(EventManager.EventGroup.Local, (int)LOCAL_EVENT.NETWORK_EVENT_CHARACTER_SELECT_CHANGE_CHARACTER_FAIL);

        dic_CharacterData.Clear();
    }

    /// <summary>
    /// Builds per-slot references from each CharacterObj; the camera anchor is the second child
    /// (index 1) of "Camera", which also holds the camera Animator.
    /// </summary>
    private void ObjectInit()
    {
        CameraParent = new Transform[(int)CharacterType.MAX];
        AnimModel = new Animator[(int)CharacterType.MAX];
        AnimCamera = new Animator[(int)CharacterType.MAX];

        for (int i = 0; i < (int)CharacterType.MAX; i++)
        {
            AnimModel[i] = CharacterObj[i].transform.Find("Model").GetComponent<Animator>();

            Transform cameraRoot = CharacterObj[i].transform.Find("Camera");
            CameraParent[i] = cameraRoot.GetChild(1);
            AnimCamera[i] = cameraRoot.GetComponent<Animator>();
        }
    }
    #endregion

    #region 게임 이벤트 메서드
    /// <summary>
    /// Registers handlers for failed create and failed change; both are keyed with the hash of the
    /// UI_Common type and released in OnDestroy.
    /// </summary>
    private void EventSetting()
    {
        EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(EventManager.EventGroup.Local, (int)LOCAL_EVENT.NETWORK_EVENT_CHARACTER_SELECT_ADD_CHARACTER_FAIL, gameObject);
        eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventResultAddCharacterFail);

        eventObj = EventManager.instance.CreateEventObject(EventManager.EventGroup.Local, (int)LOCAL_EVENT.NETWORK_EVENT_CHARACTER_SELECT_CHANGE_CHARACTER_FAIL, gameObject);
        eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventResultCharacterChangeFail);
    }

    private void EventResultAddCharacterFail(EventManager.EventParam param)
    {
        // Undoes the flag OnClickNickNameOk sets before sending the create packet, so a failed
        // create leaves it false.
        if (SupportManager.instance.LoginTutorialStartCheck)
        {
            SupportManager.instance.LoginTutorialStartCheck = false;
        }
    }

    private void EventResultCharacterChangeFail(EventManager.EventParam param)
    {

    }
    #endregion

    #region 라벨 셋팅
    /// <summary>
    /// Fills static captions; level and battle power start as "Lv 01" and 0 until
    /// SetCharacterInfomation overwrites them.
    /// </summary>
    private void SelectInfoLabelSetting()
    {
        for (int i = 0; i < (int)CharacterType.MAX; i++)
        {
            // The "01" written here is the text SetCharacterInfomation later replaces with the
            // real level.
            LvLabel[i].text = CommonMethod.GetLocalText("IDS_Indun_ChaLv").Replace("LV[n1]", "Lv 01");
            BattlePowerLabel[i].text = string.Format("{0}", 0);
        }
        SelectInfoLabel[(int)SelectInfoLabelType.TITLE].text = CommonMethod.GetLocalText("IDS_Character_Select");
        SelectInfoLabel[(int)SelectInfoLabelType.BTN_SELECT].text = CommonMethod.GetLocalText("IDS_System_Menu_ChangeChara");
        SelectInfoLabel[(int)SelectInfoLabelType.BTN_JOBINFO].text = CommonMethod.GetLocalText("IDS_Job_Infromation");

        DiagramLabel[(int)DiagramLabelType.DIFFICULT].text = CommonMethod.GetLocalText("IDS_Difficult_Title");
        DiagramLabel[(int)DiagramLabelType.ATTACKPOWER].text = CommonMethod.GetLocalText("IDS_Rank_Btn_Character_AttackPower");
        DiagramLabel[(int)DiagramLabelType.RETENSIONPOWER].text = CommonMethod.GetLocalText("IDS_Rank_Btn_Character_RetensionPower");
        DiagramLabel[(int)DiagramLabelType.HEALTH].text = CommonMethod.GetLocalText("IDS_Rank_Btn_Character_Health");
        DiagramLabel[(int)DiagramLabelType.INTELLIGENCE].text = CommonMethod.GetLocalText("IDS_ChangeChara_Chara1_10104001");

        // Indices 0 to 2 line up with InfoSubType MAIN, ATTACK and SPECIAL, the same order used
        // for the sub values.
        InfoSubTitleLabel[(int)SelectInfoLabelType.TITLE].text = CommonMethod.GetLocalText("IDS_ChangeChara_CharaTitle1");
        InfoSubTitleLabel[(int)SelectInfoLabelType.BTN_SELECT].text = CommonMethod.GetLocalText("IDS_ChangeChara_CharaTitle2");
        InfoSubTitleLabel[(int)SelectInfoLabelType.BTN_JOBINFO].text = CommonMethod.GetLocalText("IDS_ChangeChara_CharaTitle3");

        SkipLabel.text = CommonMethod.GetLocalText("IDS_Gatcha_Btn_Skip");
    }

    private void JobStepInfoLabelSetting()
    {
        JobStepInfoTitleLabel.text = CommonMethod.GetLocalText("IDS_Job_Infromation");

        // A count of two matches JobStepsUI and the jobstep array.
        for (int i = 0; i < 2; i++)
        {
            JobStepsUI[i].InfoTitleLabel[(int)JobStepInfoType.STATUS].text = CommonMethod.GetLocalText("IDS_Job_Status");
            JobStepsUI[i].InfoTitleLabel[(int)JobStepInfoType.STYLEATK].text = CommonMethod.GetLocalText("IDS_Job_StyleAtk");
            JobStepsUI[i].InfoTitleLabel[(int)JobStepInfoType.SPECIAL].text = CommonMethod.GetLocalText("IDS_Job_Special");

            JobStepsUI[i].RepSkillLabel.text = CommonMethod.GetLocalText("IDS_Job_Rep");
        }
    }

    private void InputNameLabelSetting()
    {
        InputNameLabel[(int)InputNameType.TITLE].text = CommonMethod.GetLocalText("IDS_System_InputNicknameTitle");
        InputNameLabel[(int)InputNameType.SUBINFO].text = CommonMethod.GetLocalText("IDS_System_InputNicknameDesc");
        InputNameLabel[(int)InputNameType.BTN_OK].text = CommonMethod.GetLocalText("IDS_System_Button_Accept");
        InputNameLabel[(int)InputNameType.BTN_RANDOM_NICKNAME].text = CommonMethod.GetLocalText("IDS_Button_RandomMakeNickName");

        // 랜덤 닉네임 사용 유무 결정
        RandomNicknameBuilder.Build();
        // With random names available the OK button shifts right to share the row with the random
        // button; otherwise it is centred at x 0 and the random button is hidden.
        if (RandomNicknameBuilder.IsValid())
        {
            InputButtons[(int)InputNameButtonType.OK].transform.localPosition = new Vector3(115f, -55f, 0f);
            InputButtons[(int)InputNameButtonType.RANDOM_NICKNAME].gameObject.SetActive(true);           
        }
        else
        {
            InputButtons[(int)InputNameButtonType.OK].transform.localPosition = new Vector3(0, -55f, 0f);
            InputButtons[(int)InputNameButtonType.RANDOM_NICKNAME].gameObject.SetActive(false);
        }
    }
    #endregion

    #region 캐릭터 데이터
    /// <summary>
    /// 캐릭터 별로 캐릭터 데이터 셋팅을 한다.
    /// </summary>
    private void CharacterDataInit()
    {
        // Each call adds one dictionary entry; a second call for the same character would throw,
        // since Dictionary.Add rejects duplicate keys.
        CharacterDataSetting(E_CHARACTER.LONG_SWARD);
        CharacterDataSetting(E_CHARACTER.Macho);
        CharacterDataSetting(E_CHARACTER.BOW);
        CharacterDataSetting(E_CHARACTER.SORCERER);
    }

    private void CharacterDataSetting(E_CHARACTER character)
    {
        // The step 1 row supplies the base job name and icon; the two advanced steps come from
        // JobStepDataSetting.
        var jobdata = TableManager.instance.tableDataJobStep.GetData((int)character, 1);
        int index = GetCharacterIndex(character);

        string cName = GetCharacterName(character);

        JobIcon[index].spriteName = jobdata.stepIcon;

        CharacterData charData = new CharacterData();
        charData.diagram = "Character_" + cName + "_Status";
        charData.jobName = CommonMethod.GetLocalText(jobdata.stepName);
        charData.CharacterName = CommonMethod.GetLocalText("IDS_PC_Job_" + (index + 1).ToString());
        
        // Each slot owns three consecutive icon numbers: slot 0 gives 01, 02 and 03, slot 2 gives
        // 07, 08 and 09.
        charData.mainStatusIcon = "icon_character_stat_" + string.Format("{0:00}", index * 3 + 1);
        charData.attackStyleIcon = "icon_character_stat_" + string.Format("{0:00}", index * 3 + 2);
        charData.specialSkillIcon = "icon_character_stat_" + string.Format("{0:00}", index * 3 + 3);

        // These keys use the raw enum value, unlike the slot-based keys around them.
        charData.mainStatus = CommonMethod.GetLocalText("IDS_ChangeChara_Chara1_" + (int)character);
        charData.attackStyle = CommonMethod.GetLocalText("IDS_ChangeChara_Chara2_" + (int)character);
        charData.specialSkill = CommonMethod.GetLocalText("IDS_ChangeChara_Chara3_" + (int)character);
        // Story and character-name keys count from 1, so slot 0 reads suffix 1.
        charData.story = CommonMethod.GetLocalText("IDS_Character_Story" + (index+1).ToString());

        charData.jobstep = new JobStepData[2];
        charData.jobstep[0] = JobStepDataSetting(character, 1);
        charData.jobstep[1] = JobStepDataSetting(character, 2);

        // Keyed by slot index so CurrCharacterUISetting can find it from a CharacterType.
        dic_CharacterData.Add(index, charData);
    }

    private JobStepData JobStepDataSetting(E_CHARACTER character, int step)
    {
        // The table row read is step + 1, so step 1 reads row 2 and step 2 reads row 3, one past
        // the row CharacterDataSetting uses.
        var data = TableManager.instance.tableDataJobStep.GetData((int)character, step+1);
        string cName = GetCharacterName(character);

        // Only the BOW character uses a lower-case name in these localization keys.
        if (character == E_CHARACTER.BOW)
            cName = cName.ToLower();

        JobStepData jobStep = new JobStepData();
        jobStep.icon = data.stepIcon;
        jobStep.jobName = CommonMethod.GetLocalText(data.stepName);
        // Keys end in the step padded to two digits, so step 1 gives the suffix "_01".
        jobStep.status = CommonMethod.GetLocalText("IDS_Job_Status_" + cName + string.Format("_{0:00}", step));
        jobStep.styleAtk = CommonMethod.GetLocalText("IDS_Job_StyleAtk_" + cName + string.Format("_{0:00}", step));
        jobStep.special = CommonMethod.GetLocalText("IDS_Job_Special_" + cName + string.Format("_{0:00}", step));

        int[] skillNums = GetSkillNumbers(character);

        jobStep.skills = new string[4];
        // Each icon number is base + step - 1: base 110 gives "Skill_Active_3110_Icon" for step 1
        // and "Skill_Active_3111_Icon" for step 2; {0:00} only pads values below 10.
        jobStep.skills[0] = "Skill_Active_3" + string.Format("{0:00}", skillNums[0] + step - 1) + "_Icon";
        jobStep.skills[1] = "Skill_Active_3" + string.Format("{0:00}", skillNums[1] + step - 1) + "_Icon";
        jobStep.skills[2] = "Skill_Active_3" + string.Format("{0:00}", skillNums[2] + step - 1) + "_Icon";
        jobStep.skills[3] = "Skill_Active_3" + string.Format("{0:00}", skillNums[3] + step - 1) + "_Icon";

        return jobStep;
    }

    /// <summary>
    /// Maps a table character to its CharacterType slot; any unlisted value falls back to the
    /// warrior slot.
    /// </summary>
    private int GetCharacterIndex(E_CHARACTER characterId)
    {
        switch (characterId)
        {
            case E_CHARACTER.LONG_SWARD:
                return (int)CharacterType.WARRIOR;

            case E_CHARACTER.Macho:
                return (int)CharacterType.TANKER;

            case E_CHARACTER.BOW:
                return (int)CharacterType.ARCHER;

            case E_CHARACTER.SORCERER:
                return (int)CharacterType.SORCERER;

            default:
                return (int)CharacterType.WARRIOR;
        }
    }

    /// <summary>
    /// Gives the name fragment used in the diagram sprite name and the job-step localization keys;
    /// unlisted values give an empty string.
    /// </summary>
    private string GetCharacterName(E_CHARACTER characterId)
    {
        switch (characterId)
        {
            case E_CHARACTER.LONG_SWARD:
                return "Samun";

            case E_CHARACTER.Macho:
                return "Macheon";
                
            case E_CHARACTER.BOW:
                return "Haea";

            case E_CHARACTER.SORCERER:
                return "Yoseon";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Four base skill numbers per character, in the order the RepSkill sprites show them; unlisted
    /// values give null.
    /// </summary>
    private int[] GetSkillNumbers(E_CHARACTER characterId)
    {
        switch (characterId)
        {
            case E_CHARACTER.LONG_SWARD:
                int[] numsSWD = new int[] { 110, 119, 116, 107 };
                return numsSWD;

            case E_CHARACTER.Macho:
                int[] numsMAC = new int[] { 308, 305, 311, 302 };
                return numsMAC;

            case E_CHARACTER.BOW:
                int[] numsBOW = new int[] { 402, 405, 411, 408 };
                return numsBOW;

            case E_CHARACTER.SORCERER:
                int[] numsSOR = new int[] { 514, 505, 508, 502 };
                return numsSOR;

            default:
                return null;
        }
    }
    #endregion

    /// <summary>
    /// 신 타입을 디테일하게 설정해준다
    /// </summary>
    private void SceneTypeSetting(bool isMake = true)
    {
        // 이전에 선택된 직업 정보를 출력해준다.
        if (isMake == false)
        {
            // The packet manager flag chooses between the two select modes; OnClickNickNameOk sets
            // it true after sending a create.
            CurrScene = WorldMap_PacketManager.instance.isCharacterChangeSelect ? SceneType.CHANGESELECT : SceneType.STARTSELECT;
            // PreCharId is a table id, converted to a slot; an id the switch does not list shows
            // the warrior slot.
            SelectCharacterSetting((CharacterType)GetCharacterIndex((E_CHARACTER)PreCharId));

            // In change mode the intro is skipped at once; this must follow the selection so
            // CurrChar indexes a real animator.
            if (CurrScene == SceneType.CHANGESELECT)
            {
                SkipSetting();
            }
        }
        else
        {
            CurrScene = SceneType.MAKE;
            // Because CurrChar starts as MAX, this call always runs through.
            SelectCharacterSetting(CharacterType.WARRIOR);
        }
    }

    /// <summary>
    /// 선택한 캐릭터 정보로 UI를 갱신해준다.
    /// </summary>
    /// <param name="select"> 캐릭터 종류</param>
    private void CurrCharacterUISetting(CharacterType select)
    {
        // The indexer throws for a missing key, so CharacterDataInit must have run first.
        CharacterData charData = dic_CharacterData[(int)select];

        DiagramImg.spriteName = charData.diagram;
        InfoName[(int)InfoNameType.JOB_NAME].text = charData.jobName;
        InfoName[(int)InfoNameType.CHARACTER_NAME].text = charData.CharacterName;

        InfoSubIcon[(int)InfoSubType.MAIN].spriteName = charData.mainStatusIcon;
        InfoSubIcon[(int)InfoSubType.ATTACK].spriteName = charData.attackStyleIcon;
        InfoSubIcon[(int)InfoSubType.SPECIAL].spriteName = charData.specialSkillIcon;
        InfoSubValueLabel[(int)InfoSubType.MAIN].text = charData.mainStatus;
        InfoSubValueLabel[(int)InfoSubType.ATTACK].text = charData.attackStyle;
        InfoSubValueLabel[(int)InfoSubType.SPECIAL].text = charData.specialSkill;

        JobStepInfoStoryLabel.text = charData.story;

        for (int i = 0; i < 2; i++)
        {
            JobStepsUI[i].Icon.spriteName = charData.jobstep[i].icon;

            string strTitle = CommonMethod.GetLocalText("IDS_Job_Change" + (i+1).ToString());

            // Keeps the first six and last three characters of the localized title and puts the
            // job name between them; a 12-character title keeps characters 0–5 and 9–11.
            JobStepsUI[i].Title.text = strTitle.Substring(0, 6) + charData.jobstep[i].jobName + strTitle.Substring(strTitle.Length - 3, 3);

            JobStepsUI[i].InfoValueLabel[(int)JobStepInfoType.STATUS].text = charData.jobstep[i].status;
            JobStepsUI[i].InfoValueLabel[(int)JobStepInfoType.STYLEATK].text = charData.jobstep[i].styleAtk;
            JobStepsUI[i].InfoValueLabel[(int)JobStepInfoType.SPECIAL].text = charData.jobstep[i].special;

            // Sprite j takes icon j from the step's four skill names.
            for (int j = 0; j < JobStepsUI[i].RepSkill.Length; j++)
            {
                JobStepsUI[i].RepSkill[j].spriteName = charData.jobstep[i].skills[j];
            }
        }
    }

    /// <summary>
    /// Enables or greys out the select button and its label together and keeps
    /// isCharacterSelectLock in step, which OnClickSelect checks.
    /// </summary>
    private void SetEnableCharacterSelectButton(bool enable)
    {
        if (enable)
        {
            this.nguiContainer.GetNGUI<UIButton>("Btn_Select").isEnabled = true;
            this.nguiContainer.GetNGUI<UILabel>("txt_BtnSelect").color = Color.white;
            isCharacterSelectLock = false;
        }
        else
        {
            this.nguiContainer.GetNGUI<UIButton>("Btn_Select").isEnabled = false;
            this.nguiContainer.GetNGUI<UILabel>("txt_BtnSelect").color = Color.gray;
            isCharacterSelectLock = true;
        }
    }

    private IEnumerator OnCharacterSelectClicked()
    {
        // STARTSELECT sends the select packet and CHANGESELECT the change packet, both for
        // CurrCharId; MAKE sends nothing here.
        if (CurrScene == SceneType.STARTSELECT)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Account_Character_Select(WorldMap_CM_Protocol.CM_ACCOUNT_CHARACTER_SELECT, (uint)CurrCharId));
        }
        else if(CurrScene == SceneType.CHANGESELECT)
        {
            // The change request carries the id converted to float.
            WorldMap_PacketManager.instance.SendPacket(new Request_Channel_Change(WorldMap_CM_Protocol.CM_HERO_CHARACTER_CHANGE, (float)CurrCharId));
        }

        // Locks the button for one second so repeated clicks cannot resend the packet in that
        // window.
        SetEnableCharacterSelectButton(false);

        yield return new WaitForSeconds(1f);

        SetEnableCharacterSelectButton(true);

        SupportManager.instance.autoPartyRequestAtGameStart = false;
    }

    #region UI 이벤트
    /// <summary>
    /// 직업군 정보 팝업 열기
    /// </summary>
    public void OnClickJobStepInfo()
    {
        // The page opens first; the popup's close delegate CloseEvent returns to SELECT_INFO.
        PageSetting(PageType.JOBSTEP);
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.CHARACTER_SELECT_JOBSTEPINFO, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// 캐릭터 선택 및 캐릭터 생성 버튼 눌렸을 때
    /// </summary>
    public void OnClickSelect()
    {
        // In MAKE mode confirm only opens the nickname popup; the create packet is sent from
        // OnClickNickNameOk.
        if (CurrScene == SceneType.MAKE)
        {
            PageSetting(PageType.NICKNAME);
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.CHARACTER_SELECT_NICKNAME, new EventDelegate(CloseEvent));
        }
        else
        {
            if (isCharacterSelectLock == true)
                return;

            StartCoroutine(this.OnCharacterSelectClicked());
        }
    }

    public void OnClickClose()
    {
        SupportManager.instance.CloseUI();
    }

    public void OnClickNickNameOk()
    {
        if (CheckInputName())
        {
            // The flag is cleared again by EventResultAddCharacterFail if the create fails.
            SupportManager.instance.LoginTutorialStartCheck = true;

            // Leader character and nickname are written into local user data, created if absent,
            // before the create packet goes out.
            if (NetworkData.UserInfo.instance.data == null)
                NetworkData.UserInfo.instance.data = new RES_INIT();
            NetworkData.UserInfo.instance.data.LeaderCharater = CurrCharId;
            NetworkData.UserInfo.instance.data.NickName = InputName.value;

            CSPACKET_CHARACTER_MAKE_INFO info = new CSPACKET_CHARACTER_MAKE_INFO();

            info.nCharacter = (uint)CurrCharId;
            info.wstrNickName = InputName.value;

            WorldMap_PacketManager.instance.SendPacket(new Request_Character_create(WorldMap_CM_Protocol.CM_CHARACTER_CREATE, info));
            // Makes the next select screen open in change mode, as read in SceneTypeSetting.
            WorldMap_PacketManager.instance.isCharacterChangeSelect = true;

            SupportManager.instance.CloseUI();
        }
    }

    /// <summary>
    /// 랜덤 닉네임 버튼 눌렸을 때
    /// </summary>
    public void OnClickRandomNickname()
    {
        // Reachable only through the random button, which InputNameLabelSetting shows only when
        // RandomNicknameBuilder.IsValid() returned true.
        InputName.value = RandomNicknameBuilder.GetRandomNickname();
    }

    public void OnClickWarrior()
    {
        SelectCharacterSetting(CharacterType.WARRIOR);
    }

    public void OnClickTanker()
    {
        SelectCharacterSetting(CharacterType.TANKER);
    }

    public void OnClickArchor()
    {
        SelectCharacterSetting(CharacterType.ARCHER);
    }

    public void OnClickSorcerer()
    {
        SelectCharacterSetting(CharacterType.SORCERER);
    }

    public void OnClickSkip()
    {
        SkipSetting();
    }

    public void OnClickBack()
    {
        // MAKE confirms a return to the login scene; the select modes confirm a return to the
        // previous scene.
        if (CurrScene == SceneType.MAKE)
        {
            CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Character_Select"), CommonMethod.GetLocalText("IDS_Character_Back"), CommonMethod.GetLocalText("SysMsg_Yes"), CommonMethod.GetLocalText("SysMsg_No"),GoLoginScene);
        }
        else
        {
            CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Character_Change"), CommonMethod.GetLocalText("IDS_Character_ChangeDesc"), CommonMethod.GetLocalText("SysMsg_Yes"), CommonMethod.GetLocalText("SysMsg_No"),CommonMethod.GoPreScene);
        }
    }

    private void GoLoginScene()
    {
        CommonMethod.LoadLevel("Login");
    }
    #endregion

    #region 팝업 이벤트
    private void CloseEvent()
    {
        // Clears a half-typed nickname when its popup closes, then hides the popups through
        // PageSetting.
        if (CurrPage == PageType.NICKNAME)
            InputName.value = string.Empty;
        PageSetting(PageType.SELECT_INFO);
    }
    #endregion

    private bool CheckInputName()
    {
        // Length counts UTF-16 code units: "A" fails with 1, nine characters fail, and two to
        // eight pass.
        if (string.IsNullOrEmpty(InputName.value))
        {
            string err = CommonMethod.GetLocalText("IDS_System_CreateName"); // "이름을 입력해 주세요";
            CommonMethod.CreateEventOpenTooltip(err);
            return false;
        }
        else if (InputName.value.Length < 2 || InputName.value.Length > 8)
        {
            string err = CommonMethod.GetLocalText("IDS_System_LimitName"); // "이름은 2자 이상 8자 이하로 해주세요";
            CommonMethod.CreateEventOpenTooltip(err);
            return false;
        }

        return true;
    }

    private void SelectCharacterSetting(CharacterType select)
    {
        // Same slot returns early, so repeat clicks neither restart the skip timer nor reapply
        // camera and UI.
        if (CurrChar == select)
            return;

        CurrChar = select;

        for (int i = 0; i < (int)CharacterType.MAX; i++)
        {
            if (i == (int)CurrChar)
            {
                CharacterObj[i].SetActive(true);
            }
            else
            {
                CharacterObj[i].SetActive(false);
            }
        }

        // Each slot maps to a fixed id sent in packets; CurrCharId is left unchanged for MAX.
        switch (CurrChar)
        {
            case CharacterType.WARRIOR:
                CurrCharId = 10101001;
                break;

            case CharacterType.TANKER:
                CurrCharId = 10102001;
                break;

            case CharacterType.ARCHER:
                CurrCharId = 10103001;
                break;

            case CharacterType.SORCERER:
                CurrCharId = 10104001;
                break;
        }

        // UI, camera and highlight all follow the new CurrChar.
        CurrCharacterUISetting(CurrChar);
        CameraPosSetting(CurrChar);
        SelectEffectPosSetting(CurrChar);

        // Uses the string form because StopCoroutine(string) only stops coroutines started with
        // StartCoroutine(string), as below.
        StopCoroutine("HideSkipButton");

        Page[(int)PageType.SKIP].SetActive(true);
        // The skip button stays visible for the length of the model animator's current state on
        // layer 0.
        float waitTime = AnimModel[(int)CurrChar].GetCurrentAnimatorStateInfo(0).length;
        StartCoroutine("HideSkipButton", waitTime);
    }

    private void CameraPosSetting(CharacterType select)
    {
        // The camera takes the anchor's position with a fixed -90 degree yaw.
        CharacterCamera.parent = CameraParent[(int)select];
        CharacterCamera.localPosition = Vector3.zero;
        CharacterCamera.localEulerAngles = new Vector3(0f, -90f, 0f);
    }

    private void SelectEffectPosSetting(CharacterType select)
    {
        // The highlight sits on the chosen icon at 1.2 times the icon's scale.
        SelectEffect.parent = JobIcon[(int)select].transform;
        SelectEffect.localPosition = Vector3.zero;
        SelectEffect.localEulerAngles = Vector3.zero;
        SelectEffect.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    /// <summary>
    /// 스킵 버튼 클릭 시 UI 변화를 세팅해준다.
    /// </summary>
    private void SkipSetting()
    {
        // PageSetting leaves an active skip page on, so the next line hides it explicitly.
        PageSetting(PageType.SELECT_INFO);
        Page[(int)PageType.SKIP].SetActive(false);
        StopCoroutine("HideSkipButton");

        if (SoundManager.instance != null)
            SoundManager.instance.AllStopSFX();

        // Model and camera animators both get the bool so they skip together; each needs a "Skip"
        // parameter.
        AnimModel[(int)CurrChar].SetBool("Skip", true);
        AnimCamera[(int)CurrChar].SetBool("Skip", true);
    }

    /// <summary>
    /// Started by name in SelectCharacterSetting and stopped by name there and in SkipSetting.
    /// </summary>
    private IEnumerator HideSkipButton(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Page[(int)PageType.SKIP].SetActive(false);

        yield return null;
    }

    /// <summary>
    /// 팝업 또는 오브젝트 활성화를 제어한다.
    /// </summary>
    /// <param name="changePage">변경될 페이지</param>
    private void PageSetting(PageType changePage)
    {
        // Repeats are ignored, so CurrPage must stay in step with which pages are really active.
        if (CurrPage == changePage)
            return;

        switch (changePage)
        {
            case PageType.SELECT_INFO:
                // Page[0] is never hidden here; only the popup pages and the skip page are.
                for (int i = (int)PageType.JOBSTEP; i < (int)PageType.MAX; i++)
                {
                    // An active skip button is kept so closing a popup does not cut its timer
                    // short.
                    if (i == (int)PageType.SKIP && Page[i].activeSelf)
                        continue;

                    Page[i].SetActive(false);
                }
                break;

            case PageType.JOBSTEP:
                Page[(int)PageType.JOBSTEP].SetActive(true);    //직업군 확인 팝업
                break;

            case PageType.NICKNAME:
                Page[(int)PageType.NICKNAME].SetActive(true);   //닉네임 입력 팝업
                break;
        }

        CurrPage = changePage;
    }

    /// <summary>
    /// Fades the current page in from transparent over two seconds; the page needs a TweenAlpha
    /// component.
    /// </summary>
    private void TweeningPage()
    {
        tweenPage = Page[(int)CurrPage].GetComponent<TweenAlpha>();
        tweenPage.from = 0f;
        tweenPage.to = 1f;
        tweenPage.duration = 2f;
        tweenPage.ResetToBeginning();
        tweenPage.enabled = true;
    }

    private void BattlePowerLabelSetting(int index, int value)
    {
        // Values from 100000 to 999999 get RGB (238, 198, 78)/255, 10000 to 99999 get (67, 178,
        // 117)/255, and all others stay white; 250000 takes the first colour and 5000 stays white.
        Color areaColor = new Color(1f, 1f, 1f);

        if (100000 <= value && value < 1000000)
        {
            areaColor = new Color(238f/255, 198f/255, 78f/255);
        }
        else if (10000 <= value && value < 100000)
        {
            areaColor = new Color(67f/255, 178f/255, 117f/255);
        }

        BattlePowerLabel[index].color = areaColor;
        BattlePowerLabel[index].text = CommonMethod.GetCommaText(value);
    }

    /// <summary>
    /// Level and battle-power labels follow each entry's position in the list, while job name and
    /// icon follow its character type; the method ends by entering a select mode.
    /// </summary>
    public void SetCharacterInfomation(List<CSPACKET_CHARACTERLIST_CHARINFO> _list, int preCharacterId = 0)
    {
        int characterLv = 0;

        for (int i = 0; i < _list.Count; i++)
        {
            characterLv = TableManager.instance.GetExpToLevel(_list[i].characterExp);
            // Swaps the "01" from SelectInfoLabelSetting for the two-digit level, so level 5 shows
            // "05".
            LvLabel[i].text = LvLabel[i].text.Replace("01", string.Format("{0:00}", characterLv));

            SetCharacterNetworkData((int)_list[i].characterType, _list[i].characterJobStep, i);

            BattlePowerLabelSetting(i, (int)_list[i].characterBattlePower);
        }

        // Zero means no id was passed, so the leader character from user data is preselected.
        if (preCharacterId != 0)
        {
            PreCharId = preCharacterId;
        }
        else
        {
            PreCharId = NetworkData.UserInfo.instance.data.LeaderCharater;
        }

        SceneTypeSetting(false);
    }

    private void SetCharacterNetworkData(int characterID, int jobStepNum, int index)
    {
        var _stepData = TableManager.instance.tableDataJobStep.GetData(characterID, jobStepNum);

        // A missing table row leaves the defaults from CharacterDataInit.
        if (_stepData == null)
            return;

        int i_CharacterIndex = GetCharacterIndex((E_CHARACTER)characterID);
        // CharacterData is a struct, so this is a copy; the write-back below is what stores the
        // new job name.
        CharacterData charData = dic_CharacterData[i_CharacterIndex];

        charData.jobName = CommonMethod.GetLocalText(_stepData.stepName);
        dic_CharacterData[i_CharacterIndex] = charData;
        JobIcon[i_CharacterIndex].spriteName = _stepData.stepIcon;
    }
}
