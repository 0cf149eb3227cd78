/*
 * Drives a 3D character creation and selection screen. Start uses the stored user data to decide
 * whether the screen creates a first character (Make) or changes the leader (Select), builds
 * display data for each class, and shows the leader's model, or Warrior if there is none. Picking
 * a class swaps the active model, parents the main camera to that class's camera target, fills the
 * info labels and plays an intro animation; a coroutine then fades in the character page, and Skip
 * cuts that short. In Make mode the confirm button opens a nickname popup whose checked input is
 * sent as a create request, and SelectCHst blocks repeats until a failure or a popup close resets
 * it. Arrays indexed by the Character enum need at least four elements.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UI_CharacterSelect_3D : MonoBehaviour
{
    /// <summary>
    /// Make runs the nickname flow for a new character and Select changes the current one; Init
    /// overwrites this from the stored user data.
    /// </summary>
    public enum CurrSceneType
    {
        Make = 0,
        Select,
        Max
    }

    /// <summary>
    /// Values double as indexes into AnimationObj, CameraTarget, ButtonEffect, LvSprite, LvLabel
    /// and jobName and as dicCharacterData keys; max is the count (4) and also means no character
    /// is shown yet.
    /// </summary>
    enum Character
    {
        Warrior = 0,
        Tanker,
        Sorcerer,
        Archer,
        max
    };

    /// <summary>
    /// Indexes into SceneLabel.
    /// </summary>
    enum SceneLabels
    {
        TITLE = 0,
        SELECTBUTTON,
        SKIP,
        MAX
    }

    /// <summary>
    /// Indexes into Page: 0 is the character info page, 1 the nickname page, and 2 the skip page
    /// shown while the intro plays; max means no page has been chosen yet.
    /// </summary>
    enum PageType
    {
        Character = 0,
        NickName,
        Skip,
        max
    };

    /// <summary>
    /// Indexes shared by StatusIcon, StatusLabel and StatusSubLabel.
    /// </summary>
    enum StatusType
    {
        MAIN = 0,
        ATTACK,
        SPECIAL,
        MAX
    }

    /// <summary>
    /// Indexes into CharacterName.
    /// </summary>
    enum NameLabelType
    {
        NAME = 0,
        INFO,
        MAX
    }
    /// <summary>
    /// Indexes into PopupLabel; LabelSetting fills every slot except Input.
    /// </summary>
    enum NickNamePopUpLabel
    {
        Title = 0,
        Subinfo,
        Button,
        Input,
        Max
    }

    /// <summary>
    /// Display texts and sprite names for one class, built once by CharacterDataSetting;
    /// UpdateCharacterJobData can later refresh Name and CharacterIcon.
    /// </summary>
    public class CharacterData
    {
        public string Name;
        public string CharacterInfo;
        public string MainStatus;
        public string MainStatusIcon;
        public string AttackStyle;
        public string AttackStyleIcon;
        public string SpecialSkill;
        public string SpecialSkillIcon;
        public string CharacterIcon;
    }

    /// <summary>
    /// Init overwrites this field in Start, so the inspector value never takes effect.
    /// </summary>
    public CurrSceneType SCENE_TYPE = CurrSceneType.Make;
    public GameObject[] Page = new GameObject[3];
    public UILabel[] CharacterName = new UILabel[2];
    public UISprite[] StatusIcon = new UISprite[3];
    public UILabel[] StatusLabel = new UILabel[3];
    public UILabel[] StatusSubLabel = new UILabel[3];
    public UILabel[] SceneLabel = new UILabel[3];
    /// <summary>
    /// Per-class objects indexed by Character: the model root, which must have Model and Camera
    /// children, the camera mount, and the button highlight.
    /// </summary>
    public UISprite Charactericon;

    public GameObject[] AnimationObj = new GameObject[4];
    public GameObject[] CameraTarget = new GameObject[4];
    public GameObject[] ButtonEffect = new GameObject[4];
    public GameObject MainCamera;
    public UIInput NickNameInput;

    /// <summary>
    /// Starts at max so the first CharacterSelect call is never treated as a repeat of the current
    /// class.
    /// </summary>
    Character CurrChar = Character.max;
    PageType pageType = PageType.max;

    /// <summary>
    /// Class id of the shown character, set by CharacterinfoSetting; it is sent in the create
    /// packet and compared with PreLoadedCharacterId.
    /// </summary>
    int SelectCharacterId;
    /// <summary>
    /// Leader class id read in Start; choosing a different class in Select mode triggers
    /// UnLockDataReset.
    /// </summary>
    int PreLoadedCharacterId;

    /// <summary>
    /// Keyed by (int)Character, created in Init and cleared in OnDestroy.
    /// </summary>
    Dictionary<int, CharacterData> dicCharacterData;        // 캐릭터 정보 

    /// <summary>
    /// Animators and collider of the class currently shown; AniControllerSetting replaces them on
    /// each selection and SkipSetting uses them.
    /// </summary>
    Animator animModel;
    Animator animCam;
    /// <summary>
    /// The model's BoxCollider stays disabled during the intro and is enabled once the intro ends
    /// or is skipped.
    /// </summary>
    BoxCollider RotationCol;
    /// <summary>
    /// TweenAlpha of the character page; Init fails without it, and CharacterPageActive drives it.
    /// </summary>
    TweenAlpha TweenCom;

    /// <summary>
    /// Stays true until the first selection in Select mode, which skips the intro at once.
    /// </summary>
    bool FirstCh = true;
    /// <summary>
    /// Level sprite, level label and job name label for each class slot, in Character enum order.
    /// </summary>
    public GameObject[] LvSprite = new GameObject[4];
    public UILabel[] LvLabel = new UILabel[4];
    public UILabel[] jobName = new UILabel[4];

    // skip / touchpage / nick name / // 
    // 최초 : skip / touchpage // 
    // 2회 : caharcter select + bak => touchpage  // 
    public UILabel[] PopupLabel = new UILabel[4];

    /// <summary>
    /// Set once a create or select request is under way so that later presses do nothing; a failed
    /// creation or a closed nickname popup clears it.
    /// </summary>
    bool              SelectCHst = false;

    private void Awake()
    {
    }

    /// <summary>
    /// Init must run before CharacterSelect, because the selection reads dicCharacterData, TweenCom
    /// and SCENE_TYPE, which Init sets.
    /// </summary>
    private void Start()
    {
        FirstCh = true;
        SelectCHst = false;

        // The success handler is registered only when user data exists at Start; OnDestroy
        // releases it under the same check.
        if (NetworkData.UserInfo.instance.data != null)
        {
            EventManager.EventObject evt_obj_1 = EventManager.instance.CreateEventObject(EventManager.EventType.Event_UI, (int)UI_Common.CommonEvent.ResultAddCharacter, gameObject);
            evt_obj_1.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UI_Common.EVENT_SUBCODE.RESULT_OK, EventResultAddCharacter);
        }

        EventManager.EventObject evt_obj_2 = EventManager.instance.CreateEventObject(EventManager.EventType.Event_UI, (int)UI_Common.CommonEvent.ResultAddCharacterFail, gameObject);
        evt_obj_2.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UI_Common.EVENT_SUBCODE.RESULT_OK, EventResultAddCharacterFail);


		// 캐릭터 선택입니다.
		if( SoundManager.instance != null )
		{
			SoundManager.instance.PlayConnection( SoundDefine.ConnectionName.BGM_CharacterSelect );
		}

        Init();
        // Reset to max so the CharacterSelect call below never takes its same-character early
        // return.
        CurrChar = Character.max;
        pageType = PageType.Character;
        if (NetworkData.UserInfo.instance.data != null)
        {
            int TempCharid = NetworkData.UserInfo.instance.data.LeaderCharater;
            PreLoadedCharacterId = TempCharid;
            // The stored leader class id picks the first model shown; for example 10104001 shows
            // Sorcerer, and an unknown id or missing user data falls back to Warrior.
            switch (TempCharid)
            {
                case 10101001:
                    CharacterSelect(Character.Warrior);
                    break;
                case 10104001:
                    CharacterSelect(Character.Sorcerer);
                    break;
                case 10103001:
                    CharacterSelect(Character.Archer);
                    break;
                case 10102001:
                    CharacterSelect(Character.Tanker);
                    break;
                default:
                    CharacterSelect(Character.Warrior);
                    break;
            }
        }
        else
        {
            CharacterSelect(Character.Warrior);
        }

        SupportManager.instance.EscapeDataInit();

        if (WorldMap_PacketManager.instance != null)
        {
            // Requests the character list from the server, but only when the packet manager
            // exists.
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_CharacterList(MMO.WorldMap_CM_Protocol.CM_HERO_CHARACTER_LIST));
            Debug.LogWarning("Send Request_CharacterList");
        }
    }

    /// <summary>
    /// Releases the UI event handlers registered in Start and drops the per-class data.
    /// </summary>
    void OnDestroy()
    {
        if (NetworkData.UserInfo.instance.data != null)
        {
            EventManager.instance.ReleaseEventObject(EventManager.EventType.Event_UI, (int)UI_Common.CommonEvent.ResultAddCharacter);
        }

        EventManager.instance.ReleaseEventObject(EventManager.EventType.Event_UI, (int)UI_Common.CommonEvent.ResultAddCharacterFail);

        dicCharacterData.Clear();
        dicCharacterData = null;
    }


    // Update is called once per frame
    void Update()
    {
        // F12 re-sends the character list request and logs the packet manager's processing lock
        // state.
        if(Input.GetKeyDown(KeyCode.F12))
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_CharacterList( MMO.WorldMap_CM_Protocol.CM_HERO_CHARACTER_LIST));
            Debug.LogWarning(WorldMap_PacketManager.instance.packetProcessLock);
        }
    }
    /// <summary>
    /// Skip button; SkipSetting ends the intro animation early.
    /// </summary>
    public void OnClickSkip()
    {
        SkipSetting();
    }

    /// <summary>
    /// Confirm button of the nickname popup.
    /// </summary>
    public void OnClickSelectNickName()
    {
        LogMgr.Log(LogEnum.Default, "OnClickSelectNickName");
        // Once a request has been sent, further presses have no effect.
        if (SelectCHst)
        {
            
        }
        else
        {


            // Accepted nicknames are 2 to 8 in string Length (UTF-16 units). An empty name shows
            // the create-name tooltip, "A" or a nine-character name shows the limit tooltip, and
            // "Ab" passes.
            if (string.IsNullOrEmpty(NickNameInput.value))
            {
                string Des = CommonMethod.GetLocalText("IDS_System_CreateName");
                CommonMethod.CreateEventOpenTooltip(Des);
                return;
            }
            else if (NickNameInput.value.Length < 2)
            {
                string Des = CommonMethod.GetLocalText("IDS_System_LimitName");
                CommonMethod.CreateEventOpenTooltip(Des);
                return;
            }
            else if (NickNameInput.value.Length > 8)
            {
                string Des = CommonMethod.GetLocalText("IDS_System_LimitName");
                CommonMethod.CreateEventOpenTooltip(Des);
                return;
            }

            // Set before sending so a second tap cannot send a second create request;
            // EventResultAddCharacterFail or CloseEvent clears it.
            SelectCHst = true;

            SupportManager.instance.LoginTutorialStartCheck = true;

            MMO.CSPACKET_CHARACTER_MAKE_INFO packet;
            packet = new MMO.CSPACKET_CHARACTER_MAKE_INFO();
            packet.nCharacter = (uint)SelectCharacterId;
            packet.wstrNickName = NickNameInput.value;

            // Local user data is created if absent, so the nickname and leader id can be stored
            // before the server answers.
            if(NetworkData.UserInfo.instance.data == null)
            {
                NetworkData.UserInfo.instance.data = new RES_INIT();
            }
            NetworkData.UserInfo.instance.data.NickName         = NickNameInput.value;
            NetworkData.UserInfo.instance.data.LeaderCharater   = SelectCharacterId;

            // Sends the create request with the class id of the character currently shown.
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Character_create(MMO.WorldMap_CM_Protocol.CM_CHARACTER_CREATE, packet));
        }
    }

    /// <summary>
    /// Confirm button on the character page. In Make mode it opens the nickname page. In Select
    /// mode it sends nothing itself: it resets unlock data when the choice differs from the leader
    /// loaded at Start, then blocks further presses.
    /// </summary>
    public void OnClickSelectCharacter()
    {
        if (SCENE_TYPE.Equals(CurrSceneType.Make))
        {
            PageSetting(PageType.NickName);
            return;
        }
        else if (SCENE_TYPE.Equals(CurrSceneType.Select))
        {
            if (SelectCHst)
            {
            }
            else
            {
                if (PreLoadedCharacterId != SelectCharacterId)
                {
                    SupportManager.instance.UnLockDataReset();

                }

                LogMgr.LogError(LogEnum.Default, "Not Use Web ============= OnClickSelectCharacter");
                SelectCHst = true;

            }

            return;
        }
    }

    /// <summary>
    /// Back button. In Make mode it asks to return to the Login scene, but only while the character
    /// page, not the nickname page, is current. In Select mode it asks to go back to the previous
    /// scene.
    /// </summary>
    public void OnClickBack()
    {
        if (SCENE_TYPE.Equals(CurrSceneType.Make))
        {
            if (pageType.Equals(PageType.Character))
            {
                CommonMethod.CreateEventOpenTitlePopup_TwoBtn("캐릭터선택", "로그인 화면으로 돌아가시겠습니까?", CommonMethod.GetLocalText("SysMsg_Yes"), CommonMethod.GetLocalText("SysMsg_No"), GoLogin);
            }
            return;
        }
        else if (SCENE_TYPE.Equals(CurrSceneType.Select))
        {
            CommonMethod.CreateEventOpenTitlePopup_TwoBtn("캐릭터변경", "이전화면으로 돌아가시겠습니까?", CommonMethod.GetLocalText("SysMsg_Yes"), CommonMethod.GetLocalText("SysMsg_No"), CommonMethod.GoPreScene);
            return;
        }
    }

    /// <summary>
    /// Closes the current popup through SupportManager with the NONE state.
    /// </summary>
    public void NickNamePopupBack()
    {
        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.NONE);
    }

    /// <summary>
    /// Close callback given to OpenUIPopup for the nickname popup; on the nickname page it clears
    /// the pending and tutorial flags and returns to the character page, which also empties the
    /// input.
    /// </summary>
    private void CloseEvent()
    {
        if (pageType.Equals(PageType.NickName))
        {
            SelectCHst = false;

            if (SupportManager.instance.LoginTutorialStartCheck)
            {
                SupportManager.instance.LoginTutorialStartCheck = false;
            }
            PageSetting(PageType.Character);
        }
    }

    private void GoLogin()
    {
        CommonMethod.LoadLevel("Login");
    }

    /// <summary>
    /// The four class buttons all go through CharacterSelect, which ignores a press on the class
    /// already shown.
    /// </summary>
    public void OnClickWarrior()
    {
        CharacterSelect(Character.Warrior);
    }

    public void OnClickTanker()
    {
        CharacterSelect(Character.Tanker);
    }
    public void OnClickSorcerer()
    {
        CharacterSelect(Character.Sorcerer);
    }
    public void OnClickArcher()
    {
        CharacterSelect(Character.Archer);
    }

    void EventResultAddCharacter(EventManager.EventParam event_param_)
    {
    }

    /// <summary>
    /// A failed create re-enables the confirm button and clears the tutorial start flag that was
    /// set before sending.
    /// </summary>
    void EventResultAddCharacterFail(EventManager.EventParam event_param_)
    {
        SelectCHst = false;

        if (SupportManager.instance.LoginTutorialStartCheck)
        {
            SupportManager.instance.LoginTutorialStartCheck = false;
        }
    }

    /// <summary>
    /// Handles the event the same way as a back button press.
    /// </summary>
    void EventResultAddCharacterBack(EventManager.EventParam event_param_)
    {
        OnClickBack();
    }



    // Init //
    bool Init()
    {
        // Scene type is Make when there is no user data, no character, or a character whose ID is
        // 0; it is Select only when a character with a nonzero ID exists.
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (NetworkData.UserInfo.instance.Character == null)
            {
                SCENE_TYPE = CurrSceneType.Make;
            }
            else
            {
                if (NetworkData.UserInfo.instance.Character.ID.Equals(0))
                {
                    SCENE_TYPE = CurrSceneType.Make;
                }
                else
                {

                    SCENE_TYPE = CurrSceneType.Select;
                }
            }
        }
        else
        {
            SCENE_TYPE = CurrSceneType.Make;
        }
        // Created before the TweenAlpha check so OnDestroy can clear it even when Init fails;
        // CharacterDataSetting must run after this line.
        dicCharacterData = new Dictionary<int, CharacterData>();

        TweenCom = Page[(int)PageType.Character].GetComponent<TweenAlpha>();
        // Without the tween, Init returns false before labels, data, models and pages are set up.
        if (TweenCom == null)
        {
            LogMgr.Log(LogEnum.Default, "UI_Character_3D - Init - CharacterPage TweenAlpha Component is null");
            return false;
        }


        LabelSetting();
        CharacterDataSetting();

        // MakeInit hides every model and level sprite; in Make mode
        // InitPlayerCharacterLevelSetting then shows the level sprites again at level 1.
        MakeInit();

        NickNameInit();

        if(SCENE_TYPE == CurrSceneType.Make)
        {
            InitPlayerCharacterLevelSetting();
        }

        // Starts on the skip page; the CharacterSelect call in Start then plays the intro that
        // leads to the character page.
        PageSetting(PageType.Skip);

        return true;
    }

 
    /// <summary>
    /// Loops over Character.max (4) entries, so AnimationObj and LvSprite need four elements.
    /// </summary>
    private bool MakeInit()
    {
        for (int i = 0; i < (int)Character.max; ++i)
        {
            AnimationObj[i].SetActive(false);
            LvSprite[i].SetActive(false);
        }
        return true;
    }
    private bool NickNameInit()
    {
        NickNameInput.value = string.Empty;
        return true;
    }


    /// <summary>
    /// Turns on only the effect at the selected class's index and turns off the other three.
    /// </summary>
    void ButtonEffectSetting(Character _char)
    {
        for (int i = 0; i < (int)Character.max; ++i)
        {
            if (i.Equals((int)_char))
            {
                ButtonEffect[i].SetActive(true);
            }
            else
            {
                ButtonEffect[i].SetActive(false);
            }
        }
    }

    // PageSetting //
    void PageSetting(PageType type)
    {
        // Shows only the requested page, except the nickname page, which keeps the character page
        // visible beneath it. Select mode has no nickname branch, so that request does nothing
        // there.
        if (
            SCENE_TYPE.Equals(CurrSceneType.Make)
            )
        {
            if (
            type.Equals(PageType.Character)
            )
            {
                Page[(int)PageType.Character].SetActive(true);
                Page[(int)PageType.NickName].SetActive(false);
                Page[(int)PageType.Skip].SetActive(false);
                pageType = PageType.Character;
                // Clears any typed nickname each time the character page is shown again.
                NickNameInit();
 
            }
            else if (
                type.Equals(PageType.NickName)
                )
            {
                Page[(int)PageType.Character].SetActive(true);
                Page[(int)PageType.NickName].SetActive(true);
                Page[(int)PageType.Skip].SetActive(false);
                pageType = PageType.NickName;

                // Opens the nickname popup, and CloseEvent runs when it closes.
                SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.CHARACTER_SELECT_NICKNAME, new EventDelegate(CloseEvent));
            }
            else if (
                type.Equals(PageType.Skip)
                )
            {
                Page[(int)PageType.Character].SetActive(false);
                Page[(int)PageType.NickName].SetActive(false);
                Page[(int)PageType.Skip].SetActive(true);
                pageType = PageType.NickName;
            }
        }
        else if (SCENE_TYPE.Equals(CurrSceneType.Select))
        {
            if (
                type.Equals(PageType.Character)
                )
            {
                Page[(int)PageType.Character].SetActive(true);
                Page[(int)PageType.NickName].SetActive(false);
                Page[(int)PageType.Skip].SetActive(false);
                pageType = PageType.Character;
                NickNameInit();
            }
            else if (
               type.Equals(PageType.Skip)
               )
            {
                Page[(int)PageType.Character].SetActive(false);
                Page[(int)PageType.NickName].SetActive(false);
                Page[(int)PageType.Skip].SetActive(true);
                pageType = PageType.NickName;
            }
        }
    }


    /// <summary>
    /// Shows the skip page first, then activates the chosen model and deactivates the others; the
    /// per-class setup runs inside the loop only at the chosen index.
    /// </summary>
    void CharacterSelect(Character _char)
    {
        // 캐릭터가 다를때만 Skip //
        if (CurrChar.Equals(_char))
        {
            return;
        }

        PageSetting(PageType.Skip);
        // Character Setting
        for (int i = 0; i < (int)Character.max; ++i)
        {
            if (i.Equals((int)_char))
            {
                AnimationObj[i].SetActive(true);
                // CurrChar is updated before CharacterinfoSetting runs, because that method's
                // switch reads CurrChar rather than its argument.
                CurrChar = _char;
                // Order matters: camera, labels, animators, then button highlight.
                // AniControllerSetting may call SkipSetting at once, and that call needs the
                // animators it has just found.
                CameraSetting(_char);
                CharacterinfoSetting(_char);
                AniControllerSetting(_char);
                ButtonEffectSetting(_char);
            }
            else
            {
                AnimationObj[i].SetActive(false);
            }
        }

    }



    void CharacterinfoSetting(Character _char)
    {
        // Maps the shown class to its class id, for example Archer to 10103001; the create packet
        // and OnClickSelectCharacter both use this id.
        switch (CurrChar)
        {
            case Character.Warrior:
                SelectCharacterId = 10101001;
                break;
            case Character.Sorcerer:
                SelectCharacterId = 10104001;
                break;
            case Character.Archer:
                SelectCharacterId = 10103001;
                break;
            case Character.Tanker:
                SelectCharacterId = 10102001;
                break;
        }

        // When the data is missing, the method logs and leaves the labels showing the previous
        // class.
        if (!dicCharacterData.ContainsKey((int)_char))
        {
            LogMgr.Log(LogEnum.Default, "UI_CharacterSelect3D - CharacterinfoSetting - CharacterData is null {0}", _char);
            return;
        }

        CharacterData _data = dicCharacterData[(int)_char];
        Charactericon.spriteName = _data.CharacterIcon;
        CharacterName[(int)NameLabelType.NAME].text = _data.Name;
        CharacterName[(int)NameLabelType.INFO].text = _data.CharacterInfo;
        StatusSubLabel[(int)StatusType.MAIN].text = _data.MainStatus;
        StatusSubLabel[(int)StatusType.ATTACK].text = _data.AttackStyle;
        StatusSubLabel[(int)StatusType.SPECIAL].text = _data.SpecialSkill;
        StatusIcon[(int)StatusType.MAIN].spriteName = _data.MainStatusIcon;
        StatusIcon[(int)StatusType.ATTACK].spriteName = _data.AttackStyleIcon;
        StatusIcon[(int)StatusType.SPECIAL].spriteName = _data.SpecialSkillIcon;
    }

    void AniControllerSetting(Character _char)
    {
        // Looks up the children named Model and Camera under the class's animation object.
        GameObject obj = AnimationObj[(int)_char].transform.Find("Model").gameObject;
        animModel = obj.GetComponent<Animator>();
        if (animModel == null)
        {
            LogMgr.Log(LogEnum.Default, "UI_CharacterSelect3D - AniControllerSetting - Model Animator is null");
            return;
        }

        RotationCol = obj.GetComponent<BoxCollider>();
        if (RotationCol == null)
        {
            LogMgr.Log(LogEnum.Default, "UI_CharacterSelect3D - AniControllerSetting - Model BoxCollider is null");
            return;
        }

        animCam = AnimationObj[(int)_char].transform.Find("Camera").GetComponent<Animator>();
        if (animCam == null)
        {
            LogMgr.Log(LogEnum.Default, "UI_CharacterSelect3D - AniControllerSetting - Camera Animator is null");
            return;
        }

        // Faces the model forward and undoes any rotation from an earlier visit; the collider
        // stays disabled until the intro ends.
        obj.transform.localEulerAngles = Vector3.zero;
        RotationCol.enabled = false;

        // Clears Skip on both animators; SkipSetting sets it back to true.
        animModel.SetBool("Skip", false);
        animCam.SetBool("Skip", false);

        // The length of the current state on layer 0 becomes the wait before the character page
        // appears.
        float time = animModel.GetCurrentAnimatorStateInfo(0).length;
        // In Select mode the first selection, the leader shown at Start, skips the intro; every
        // later selection plays it.
        if (SCENE_TYPE.Equals(CurrSceneType.Select)
            && FirstCh)
        {
            FirstCh = false;
            SkipSetting();
        }
        else
        {
            // Started by name so that StopCoroutine("SelectAnimation") in SkipSetting can cancel
            // it.
            StartCoroutine("SelectAnimation", time);
        }
    }

    /// <summary>
    /// After waiting the intro length, enables model rotation, shows the character page and fades
    /// it in over two seconds.
    /// </summary>
    IEnumerator SelectAnimation(float time)
    {
        yield return new WaitForSeconds(time);              //seconds 시간 만큼 동작을 멈춥니다.
        RotationCol.enabled = true;
        PageSetting(PageType.Character);
        CharacterPageActive(true);                          // ActiveToTween // 
        yield return true;
    }

    void SkipSetting()
    {
        // Cancels a pending intro wait so it cannot show and fade the page again later.
        StopCoroutine("SelectAnimation");
        PageSetting(PageType.Character);

        // If no class has been set up yet, the page is still shown but the animators are left
        // untouched.
        if (animModel == null)
        {
            LogMgr.Log(LogEnum.Default, "UI_CharacterSelect3D - SkipSetting - Model  Animator is null");
            return;
        }

        if (animCam == null)
        {
            LogMgr.Log(LogEnum.Default, "UI_CharacterSelect3D - SkipSetting - Camera Animator is null");
            return;
        }

        if (SoundManager.instance != null)
        {
            SoundManager.instance.AllStopSFX();         //Skip을 할때, 오브젝트에서 발생하던 소리를 없앤다.
        }


        // Enables rotation and flags both animators to skip, then snaps the page to full alpha.
        RotationCol.enabled = true;
        animModel.SetBool("Skip", true);
        animCam.SetBool("Skip", true);

        CharacterPageActive(false);
    }

    /// <summary>
    /// Parents the main camera to the class's camera target at zero offset, turned -90 degrees
    /// about Y relative to it.
    /// </summary>
    void CameraSetting(Character _char)
    {
        MainCamera.transform.parent = CameraTarget[(int)_char].transform;
        MainCamera.transform.localPosition = Vector3.zero;
        MainCamera.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
    }


    /// <summary>
    /// Fills static labels from the localized text table; without TableManager the labels keep the
    /// text set in the editor.
    /// </summary>
    void LabelSetting()
    {
        if (TableManager.instance == null)
        {
            return;
        }

        SceneLabel[(int)SceneLabels.TITLE].text = GetTableData("IDS_System_Menu_ChangeChara");
        // The title and the select button use the same text id.
        SceneLabel[(int)SceneLabels.SELECTBUTTON].text = GetTableData("IDS_System_Menu_ChangeChara");
        SceneLabel[(int)SceneLabels.SKIP].text = GetTableData("IDS_Gatcha_Btn_Skip");


        StatusLabel[(int)StatusType.MAIN].text = GetTableData("IDS_ChangeChara_CharaTitle1");
        StatusLabel[(int)StatusType.ATTACK].text = GetTableData("IDS_ChangeChara_CharaTitle2");
        StatusLabel[(int)StatusType.SPECIAL].text = GetTableData("IDS_ChangeChara_CharaTitle3");

        PopupLabel[(int)NickNamePopUpLabel.Title].text = GetTableData("IDS_System_InputNicknameTitle");
        PopupLabel[(int)NickNamePopUpLabel.Subinfo].text = GetTableData("IDS_System_InputNicknameDesc");
        PopupLabel[(int)NickNamePopUpLabel.Button].text = GetTableData("IDS_System_Button_Accept");

    }

    /// <summary>
    /// 최초 세팅값 강제 입력입니다.
    /// </summary>
    void CharacterDataSetting()
    {
        // Each class takes its name and icon from job step 1 in tableDataJobStep and its texts
        // from ids suffixed with its class id. Keys are Character values, so Sorcerer (10104001)
        // is key 2 and Archer (10103001) is key 3. Dictionary.Add throws on a repeated key, so
        // this must run only once per fresh dictionary.
        TableDataJobStep<int> _temp = TableManager.instance.tableDataJobStep.GetData(10101001, 1);
        CharacterData data = new CharacterData();
        data.Name = CommonMethod.GetLocalText(_temp.stepName);
        data.CharacterInfo = GetTableData("IDS_ChangeChara_Role_10101001");
        data.MainStatus = GetTableData("IDS_ChangeChara_Chara1_10101001");
        data.AttackStyle = GetTableData("IDS_ChangeChara_Chara2_10101001");
        data.SpecialSkill = GetTableData("IDS_ChangeChara_Chara3_10101001");
        data.MainStatusIcon = "icon_character_stat_01";
        data.AttackStyleIcon = "icon_character_stat_02";
        data.SpecialSkillIcon = "icon_character_stat_03";
        data.CharacterIcon = _temp.stepIcon;
        dicCharacterData.Add((int)Character.Warrior, data);

        _temp = TableManager.instance.tableDataJobStep.GetData(10102001, 1);
        data = new CharacterData();
        data.Name = CommonMethod.GetLocalText(_temp.stepName);
        data.CharacterInfo = GetTableData("IDS_ChangeChara_Role_10102001");
        data.MainStatus = GetTableData("IDS_ChangeChara_Chara1_10102001");
        data.AttackStyle = GetTableData("IDS_ChangeChara_Chara2_10102001");
        data.SpecialSkill = GetTableData("IDS_ChangeChara_Chara3_10102001");
        data.MainStatusIcon = "icon_character_stat_04";
        data.AttackStyleIcon = "icon_character_stat_05";
        data.SpecialSkillIcon = "icon_character_stat_06";
        data.CharacterIcon = _temp.stepIcon;
        dicCharacterData.Add((int)Character.Tanker, data);

        _temp = TableManager.instance.tableDataJobStep.GetData(10103001, 1);
        data = new CharacterData();
        data.Name = CommonMethod.GetLocalText(_temp.stepName);
        data.CharacterInfo = GetTableData("IDS_ChangeChara_Role_10103001");
        data.MainStatus = GetTableData("IDS_ChangeChara_Chara1_10103001");
        data.AttackStyle = GetTableData("IDS_ChangeChara_Chara2_10103001");
        data.SpecialSkill = GetTableData("IDS_ChangeChara_Chara3_10103001");
        data.MainStatusIcon = "icon_character_stat_07";
        data.AttackStyleIcon = "icon_character_stat_08";
        data.SpecialSkillIcon = "icon_character_stat_09";
        data.CharacterIcon = _temp.stepIcon;
        dicCharacterData.Add((int)Character.Archer, data);

        _temp = TableManager.instance.tableDataJobStep.GetData(10104001, 1);
        data = new CharacterData();
        data.Name = CommonMethod.GetLocalText(_temp.stepName);
        data.CharacterInfo = GetTableData("IDS_ChangeChara_Role_10104001");
        data.MainStatus = GetTableData("IDS_ChangeChara_Chara1_10104001");
        data.AttackStyle = GetTableData("IDS_ChangeChara_Chara2_10104001");
        data.SpecialSkill = GetTableData("IDS_ChangeChara_Chara3_10104001");
        data.MainStatusIcon = "icon_character_stat_10";
        data.AttackStyleIcon = "icon_character_stat_11";
        data.SpecialSkillIcon = "icon_character_stat_12";
        data.CharacterIcon = _temp.stepIcon;

        dicCharacterData.Add((int)Character.Sorcerer, data);
        // end  //
    }

    /// <summary>
    /// Converts a class id to its Character index; for example 10103001 gives 3 (Archer) and
    /// 10104001 gives 2 (Sorcerer), and unknown ids give 0, the Warrior slot.
    /// </summary>
    int GetClassIndex(int _classID)
    {
        switch (_classID)
        {
            case 10101001: return 0;
            case 10102001: return 1;
            case 10103001: return 3;
            case 10104001: return 2;
            default: return 0;
        }
    }



    /// <summary>
    /// Refreshes a class's name and icon from its job step 1 entry, shows its level sprite and
    /// writes the name into the job label at the class index; it returns early if the table has no
    /// entry.
    /// </summary>
    void UpdateCharacterJobData(int _classID, int _jobStep)
    {
        TableDataJobStep<int> jobStepData = TableManager.instance.tableDataJobStep.GetData(_classID, 1);
        if (jobStepData == null)
        {
            return;
        }

        int index = GetClassIndex(_classID);


        if (!dicCharacterData.ContainsKey(index))
        {
            return;
        }

        CharacterData charData = dicCharacterData[index];
        charData.Name = CommonMethod.GetLocalText(jobStepData.stepName);
        charData.CharacterIcon = jobStepData.stepIcon;
        LvSprite[index].SetActive(true);
        dicCharacterData[index] = charData;
        jobName[index].text = charData.Name;
    }

    /// <summary>
    /// Make-mode defaults: every slot shows level 1 and the step-1 job name of its class, with
    /// slots in Character enum order.
    /// </summary>
    void InitPlayerCharacterLevelSetting()
    {
        for (int i = 0; i < (int)Character.max; i++)
        {
            // Level labels or sprites that are missing are skipped.
            if(LvLabel[i] != null)
            {
                LvLabel[i].text = "1";
            }
            if (LvSprite[i] != null)
            {
                LvSprite[i].SetActive(true);
            }
        }

        TableDataJobStep<int> jobStepData = TableManager.instance.tableDataJobStep.GetData(10101001, 1);
        if (jobStepData != null)
        {
            jobName[0].text = CommonMethod.GetLocalText(jobStepData.stepName);
        }

        jobStepData = TableManager.instance.tableDataJobStep.GetData(10102001, 1);
        if (jobStepData != null)
        {
            jobName[1].text = CommonMethod.GetLocalText(jobStepData.stepName);
        }

        // Sorcerer id goes to slot 2 and Archer to slot 3, matching the enum order.
        jobStepData = TableManager.instance.tableDataJobStep.GetData(10104001, 1);
        if (jobStepData != null)
        {
            jobName[2].text = CommonMethod.GetLocalText(jobStepData.stepName);
        }

        jobStepData = TableManager.instance.tableDataJobStep.GetData(10103001, 1);
        if (jobStepData != null)
        {
            jobName[3].text = CommonMethod.GetLocalText(jobStepData.stepName);
        }
    }

    /// <summary>
    /// 캐릭터 레벨 및  계급 정보. 
    /// </summary>
    public void SetCharacterInfomation(MMO.Receive_CharacterList _list)
    {

        // For each received character, converts experience to a level and writes it by list
        // position, then writes the name of the actual job step, also by list position.
        int[] temp = new int[_list.lst_info.Count];
        for (int i = 0; i < _list.lst_info.Count; i++)
        {
            temp[i] = TableManager.instance.GetExpToLevel(_list.lst_info[i].characterExp);
            LvLabel[i].text = temp[i].ToString();

            SetCharacterInfo((int)_list.lst_info[i].characterType, _list.lst_info[i].characterJobStep, i);
            // Also writes jobName, at the class index and with the step-1 name; when that index
            // equals i, this later write is the one the label shows.
            UpdateCharacterJobData((int)_list.lst_info[i].characterType, _list.lst_info[i].characterJobStep);
        }
    }

    /// <summary>
    /// Writes the name of the given job step into jobName at the given slot; if the table has no
    /// entry, the label is left unchanged.
    /// </summary>
    void SetCharacterInfo(int _characterID, int _jobStep, int _index)
    {
        TableDataJobStep<int> jobStepData = TableManager.instance.tableDataJobStep.GetData(_characterID, _jobStep);
        if (jobStepData == null)
        {
            return;
        }

        jobName[_index].text = CommonMethod.GetLocalText(jobStepData.stepName);
    }
    //-------------------------------end---------------------------------//
    // GetTableData(Text Table Specific ID)
    string GetTableData(string Id)
    {
        // Returns an empty string when TableManager is missing, so callers set blank text instead
        // of reading the text table.
        if (TableManager.instance == null)
        {
            return string.Empty;
        }
        string Context = string.Empty;
        Context = CommonMethod.GetLocalText(Id);

        return Context;
    }



    /// <summary>
    /// 이펙트 컨트롤 함수 
    /// </summary>
    /// <param name="value">bool</param>
    void CharacterPageActive(bool value)
    {
        // true plays a two-second fade of the character page from alpha 0 to 1; false sets a
        // zero-length tween from 1 to 1, so the page appears fully opaque at once.
        if (value)
        {
            TweenCom.from = 0f;
            TweenCom.to = 1f;
            TweenCom.duration = 2f;
        }
        else
        {
            TweenCom.from = 1f;
            TweenCom.to = 1f;
            TweenCom.duration = 0f;
        }
        // Rewinds the tween to its from value and enables it, so it plays with the new settings.
        TweenCom.ResetToBeginning();
        TweenCom.enabled = true;
    }
}
