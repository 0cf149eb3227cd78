/*
 * Runs the job-step upgrade screen. Awake sets the fixed labels to localized text, wires the step
 * icons and buttons, and publishes the component through the static instance. Initialize reads the
 * player's character ID, job step and level, builds the step icons from the job-step table and
 * selects the current step. A step icon click goes to ButtonEvent_Job, which refreshes the
 * description, stats, skills, upgrade button and the wing on the preview model. The upgrade button
 * only sends a request packet; UpdateAllUI() starts the effect sequence, ShowUpgradeEffect hands
 * off to EndUpgradeEffect, and Skip and OK lead through the result panel back to the info page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UI_UpgradeClass : MonoBehaviour
{
    /// <summary>
    /// Set at the end of Awake and cleared in OnDestroy, so it stays null whenever Awake returned
    /// early because CharacterView was missing.
    /// </summary>
    public static UI_UpgradeClass instance = null;
    /// <summary>
    /// Preview of the player model. CreateWing, ReleaseWing and UpdateWing use it without a null
    /// check, so those methods assume Awake found CharacterView.
    /// </summary>
    private CharacterViewManager view;
    /// <summary>
    /// Four equipment ID arrays, one per class. SetCharacterView picks one by an index computed
    /// from the class ID.
    /// </summary>
    private List<uint[]> lst_Equips;
    /// <summary>
    /// The wing effect currently attached to the model. ReleaseWing must be called with the old
    /// value before UpdateWing overwrites it, or the pool gets the wrong type back.
    /// </summary>
    private EffectType wingType;

    private void Awake()
    {
        // If this child is missing, nothing below runs: no labels, no button wiring, and instance
        // stays null.
        Transform _characterViewTransform = transform.Find("CharacterView");
        if (_characterViewTransform == null)
            return;

        view = _characterViewTransform.GetComponent<CharacterViewManager>();

        // 한글화
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Name", CommonMethod.GetLocalText("IDS_Inventory_Subtitle_RandomOption"));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_01", CommonMethod.GetLocalText("IDS_Job_Step_Staus"));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_02", CommonMethod.GetLocalText("IDS_Job_Step_NormalAttack"));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_03", CommonMethod.GetLocalText("IDS_Job_Step_ChargeAttack"));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_04", CommonMethod.GetLocalText("IDS_Job_Step_SpecialAttack"));
        SetUILabel("ClassDescription/AddActiveSkill/lbl_Name", CommonMethod.GetLocalText("IDS_Job_Step_CoreActive"));
        SetUILabel("ClassDescription/AddPassiveSkill/lbl_Name", CommonMethod.GetLocalText("IDS_Job_Step_CorePassive"));
        SetUILabel("ClassDescription/btn_UpgradeButton/lbl_ButtonText", CommonMethod.GetLocalText("IDS_Job_Step_Title"));
        SetUILabel("Panel_UpgradeResult/ResultDescription/lbl_UpgradeSuccess", CommonMethod.GetLocalText("IDS_JobChange_Success"));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_01", CommonMethod.GetLocalText("IDS_Job_Step_Staus"));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_02", CommonMethod.GetLocalText("IDS_Job_Step_NormalAttack"));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_03", CommonMethod.GetLocalText("IDS_Job_Step_ChargeAttack"));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_04", CommonMethod.GetLocalText("IDS_Job_Step_SpecialAttack"));
        SetUILabel("Panel_UpgradeResult/btn_SkipButton/lbl_ButtonText", CommonMethod.GetLocalText("IDS_Gatcha_Btn_Skip"));
        SetUILabel("Panel_UpgradeResult/ResultDescription/btn_OkButton/lbl_ButtonText", CommonMethod.GetLocalText("IDS_System_Button_Accept"));

        // 더미 아이템 예시
        lst_Equips = new List<uint[]>();
        lst_Equips.Add(new uint[] { 10001, 10002, 10003, 10004 });
        lst_Equips.Add(new uint[] { 20001, 20002, 20003, 20004 });
        lst_Equips.Add(new uint[] { 30001, 30002, 30003, 30004 });
        lst_Equips.Add(new uint[] { 40001, 40002, 40003, 40004 });
        
        // 버튼 이벤트 연결
        string _buttonPath = "ClassIconGroup/IconStep_{0}";
        // Wires IconStep_1 through IconStep_3 only. An icon with a higher number gets no click
        // handler from here.
        for (int i = 0; i < 3; i++)
        {
            ButtonRegister((i + 1), string.Format(_buttonPath, (i + 1)));
        }

        // The result of GetComponent is checked, but Find is not, so these paths must exist in the
        // prefab.
        UIEventTrigger _upgradeButton = transform.Find("ClassDescription/btn_UpgradeButton").GetComponent<UIEventTrigger>();
        if (_upgradeButton != null)
        {
            _upgradeButton.onClick.Add(new EventDelegate(this, "ButtonEvent_UpgradeClass"));
        }

        UIEventTrigger _skipButton = transform.Find("Panel_UpgradeResult/btn_SkipButton").GetComponent<UIEventTrigger>();
        if (_skipButton != null)
        {
            _skipButton.onClick.Add(new EventDelegate(this, "ButtonEvent_Skip"));
        }

        UIEventTrigger _okButton = transform.Find("Panel_UpgradeResult/ResultDescription/btn_OkButton").GetComponent<UIEventTrigger>();
        if (_okButton != null)
        {
            _okButton.onClick.Add(new EventDelegate(this, "ButtonEvent_OK"));
        }

        // The screen starts on the info page. The result panel only appears through
        // SetMainPanelObject during the effect.
        SetActiveGameObject("Panel_UpgradeResult", false);

        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Keypad1 plays the upgrade effect and Keypad2 skips it, without any upgrade request being
    /// sent.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            StartCoroutine(ShowUpgradeEffect());
        }

        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            ButtonEvent_Skip();
        }
    }

    public void Initialize()
    {
        int _characterID = CommonMethod.GetLoclaPlayerCharacterID();
        int _jobStep = CommonMethod.GetLocalPlayerJobStep();
        // Maps step 2 to WING_01, step 3 to WING_02, and so on. SetCharacterView skips the wing
        // for step 1 or lower.
        wingType = EffectType.WING_01 + (_jobStep - 2);

        UI_TopMenu _topMenu = transform.Find("Panel_TopMenu").GetComponent<UI_TopMenu>();
        _topMenu.UpdateGoods();
        _topMenu.lbPageName.text = CommonMethod.GetLocalText("IDS_Job_Step_Title");

        int _playerLevel = CommonMethod.GetLocalPlayerLevel();

        // Registers CloseUpgradeClass as the callback that SupportManager invokes to close this
        // screen.
        SupportManager.instance.OpenUI(UI_STATE.UPGRADECLASS, new EventDelegate(CloseUpgradeClass));

        // 테이블의 정보에서 현재스탭 기준으로 탑 하나만 표시
        // 현재 캐릭터 정보 호출
        TableDataJobStep<int> _tableData = TableManager.instance.tableDataJobStep.GetData(_characterID, _jobStep);
        // If the table has no row for the current step, the method stops here, so the icons are
        // not built and no step is selected.
        if (_tableData == null)
        {
            Debug.LogWarning( $"Not Found JobStep Table Data. Class ID = {_characterID}, Job Step = {_jobStep}");
            return;
        }

        // 캐릭터 아이디의 정보에서 아이콘 충족 조건 정보 호출
        Dictionary<int, TableDataJobStep<int>> _tableClassData = TableManager.instance.tableDataJobStep.GetDictionary(_characterID);
        if (_tableClassData == null)
        {
            Debug.LogWarning( $"Not Found JobStep Class Info. Class ID = {_characterID}, " );
            return;
        }

        SetCharacterView(_characterID, string.Empty);

        int _index = 0;
        // 아이콘 갱신 및 풀기
        foreach (KeyValuePair<int, TableDataJobStep<int>> _tData in _tableClassData)
        {
            // The icon index is the 1-based position in the dictionary's enumeration, not the
            // dictionary key.
            _index += 1;
            SetJobStepIcon(_index, _tData.Value.unlockLevel, _playerLevel,_tData.Value.stepIcon, _jobStep, _tData.Value.two_key);
        }

        // 클릭 이벤트
        string _buttonPath = "ClassIconGroup/IconStep_{0}";
        // Selecting the player's own step shows its details, just as if that icon had been
        // clicked.
        Transform _target = transform.Find(string.Format(_buttonPath, _jobStep));
        ButtonEvent_Job(_target);
    }

    public void ButtonRegister(int _index, string _buttonPath)
    {
        Transform _tempTransform = transform.Find(_buttonPath);
        if (_tempTransform == null)
            return;

        UIEventTrigger _tempUIEventTrigger = _tempTransform.GetComponent<UIEventTrigger>();
        if (_tempUIEventTrigger == null)
            return;

        // NGUI resolves the method by name, and parameters[0] carries this icon's Transform.
        // ButtonEvent_Job then reads the step number from that Transform's name.
        EventDelegate _tempEvent = new EventDelegate(this, "ButtonEvent_Job");
        _tempEvent.parameters[0] = new EventDelegate.Parameter();
        _tempEvent.parameters[0].expectedType = typeof(Transform);
        _tempEvent.parameters[0].obj = _tempTransform;

        _tempUIEventTrigger.onClick.Add(_tempEvent);
    }


    /// <summary>
    /// Refreshes the screen for the player's current step and starts the upgrade effect. It then
    /// rebuilds the next step's icon, whose lock state depends on the current step.
    /// </summary>
    public void UpdateAllUI()
    {
        int _characterID = CommonMethod.GetLoclaPlayerCharacterID();
        int _jobStep = CommonMethod.GetLocalPlayerJobStep();

        TableDataJobStep<int> _tableData = TableManager.instance.tableDataJobStep.GetData(_characterID, _jobStep);
        if (_tableData == null)
        {
            Debug.LogWarning($"Not Found JobStep Table Data. Class ID = {_characterID}, Job Step = {_jobStep}");
            return;
        }

        UpdateAllUI(_tableData);
        UpdateButtonUI(_jobStep);

        StartCoroutine(ShowUpgradeEffect());

        // If no next step exists in the table, the update ends after the effect is started.
        _tableData = TableManager.instance.tableDataJobStep.GetData(_characterID, _jobStep+1);
        if (_tableData == null)
        {
            return;
        }

        SetJobStepIcon(_jobStep + 1, _tableData.unlockLevel, CommonMethod.GetLocalPlayerLevel(), _tableData.stepIcon, _jobStep + 1, _tableData.two_key);
    }

    public void UpdateAllUI(TableDataJobStep<int> _tableData)
    {
        UpdateJobDescUI(_tableData);
        UpdateStatusUI(_tableData);
        UpdateSkillIcons("ClassDescription/AddActiveSkill", _tableData.unlockActiveSkill);
        UpdateSkillIcons("ClassDescription/AddPassiveSkill", _tableData.unlockPassiveSkill);

        // The selection frame follows the player's current job step, not the step passed in
        // through _tableData.
        int _selectStep = CommonMethod.GetLocalPlayerJobStep();
        Transform _selectFrame = transform.Find("ClassIconGroup/spt_FrameSelect");
        Transform _tempTest = transform.Find(string.Format("ClassIconGroup/IconStep_{0}", _selectStep));

        if (_selectFrame == null || _tempTest == null)
            return;

        _selectFrame.position = _tempTest.position;
    }

    public void UpdateJobDescUI(TableDataJobStep<int> _tableData)
    {
        SetUILabel("ClassDescription/ClassDesc/lbl_ClassName", CommonMethod.GetLocalText(_tableData.stepName));
        SetUILabel("ClassDescription/ClassDesc/lbl_Desc", CommonMethod.GetLocalText(_tableData.stepDesc));
    }

    public void UpdateStatusUI(TableDataJobStep<int> _tableData)
    {
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_01/lbl_StatusValue", CommonMethod.GetLocalText(_tableData.stepStatusDesc));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_02/lbl_StatusValue", CommonMethod.GetLocalText("IDS_Job_NormalCombo_Decs", _tableData.normalAttackCount.ToString()));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_03/lbl_StatusValue", CommonMethod.GetLocalText("IDS_Job_ChargeCombo_Decs", _tableData.chargeAttackCombo.ToString()));
        SetUILabel("ClassDescription/AddStatusDesc/lbl_Status_04/lbl_StatusValue", CommonMethod.GetLocalText(_tableData.stepSpecialActionDesc));
    }

    /// <summary>
    /// The slot number is the list position plus one, so a skill with no table entry leaves its
    /// slot unchanged instead of shifting later skills forward.
    /// </summary>
    public void UpdateSkillIcons(string _targetParent, List<int> _skills)
    {
        TableDataSkillInfo _skillInfo = null;

        for (int i = 0; i < _skills.Count; ++i)
        {
            _skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skills[i]);
            if (_skillInfo == null)
                continue;

            UpdateSkillIcon(_targetParent, _skillInfo.icon_path, (i + 1));
        }
    }

    public void UpdateSkillIcon( string _targetPath, string _spritePath, int _index)
    {
        // Builds the path by concatenation. Index 1 gives "spt_SkillIcon_01", and index 10 would
        // give "spt_SkillIcon_010".
        Transform _tempTransform = transform.Find(string.Format("{0}/{1}{2}", _targetPath, "spt_SkillIcon_0", _index));
        if (_tempTransform == null)
            return;

        UISprite _tempSprite = _tempTransform.GetComponent<UISprite>();
        if (_tempSprite == null)
            return;

        CommonMethod.SetSprite(_tempSprite, _spritePath);
        SetUILabel(string.Format("{0}/{1}{2}/{3}", _targetPath, "spt_SkillIcon_0", _index, "lbl_Desc"), "01");
    }

    /// <summary>
    /// Chooses the upgrade button's text and clickability from the gap between the selected step
    /// and the player's step. An already reached step is disabled with the success text. A step
    /// more than one ahead is disabled with a "need" text. Only the next step is checked against
    /// its unlock level.
    /// </summary>
    public void UpdateButtonUI(int _selectStep)
    {
        string _text = string.Empty;
        bool _active = false;

        int _playerStep = CommonMethod.GetLocalPlayerJobStep();
        if (_playerStep >= _selectStep)
        {
            _active = false;
            _text = CommonMethod.GetLocalText("IDS_Job_Step_Success");
        }
        else if (_selectStep - _playerStep > 1)
        {
            _active = false;
            // Example: player at step 1 selects step 3, which gives the key "IDS_Job_Step_Need1".
            _text = CommonMethod.GetLocalText("IDS_Job_Step_Need" + ((_selectStep - 2).ToString()) ) ;
        }
        else
        {
            int _characterID = CommonMethod.GetLoclaPlayerCharacterID();
            TableDataJobStep<int> _tableData = TableManager.instance.tableDataJobStep.GetData( _characterID, _selectStep);

            // If the next step has no table row, the method returns before touching the collider
            // or label, so the button keeps its previous state.
            if (_tableData == null)
                return;

            int _playerLevel = CommonMethod.GetLocalPlayerLevel();
            if (_tableData.unlockLevel > _playerLevel)
            {
                _active = false;
                _text = CommonMethod.GetLocalText("IDS_Job_Step_Lack_Lv");
            }
            else
            {
                _active = true;
                _text = CommonMethod.GetLocalText("IDS_Job_Step_Title");                
            }
        }

        BoxCollider _tempCollider = transform.Find("ClassDescription/btn_UpgradeButton").GetComponent<BoxCollider>();
        if (_tempCollider == null)
            return;

        // Turning off the collider is what stops clicks. The label only reflects the reason.
        _tempCollider.enabled = _active;

        SetUILabel("ClassDescription/btn_UpgradeButton/lbl_ButtonText", _text);        
    }

    /// <summary>
    /// Fills the result panel with the stats of the player's step at the time it runs.
    /// EndUpgradeEffect calls it, so it shows the upgraded step.
    /// </summary>
    public void UpdateResultStatusUI()
    {
        int _characterID = CommonMethod.GetLoclaPlayerCharacterID();
        int _jobStep = CommonMethod.GetLocalPlayerJobStep();

        TableDataJobStep<int> _tableData = TableManager.instance.tableDataJobStep.GetData(_characterID, _jobStep);
        if (_tableData == null)
        {
            return;
        }

        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_01/lbl_StatusValue", CommonMethod.GetLocalText(_tableData.stepStatusDesc));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_02/lbl_StatusValue", CommonMethod.GetLocalText("IDS_Job_NormalCombo_Decs", _tableData.normalAttackCount.ToString()));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_03/lbl_StatusValue", CommonMethod.GetLocalText("IDS_Job_ChargeCombo_Decs", _tableData.chargeAttackCombo.ToString()));
        SetUILabel("Panel_UpgradeResult/ResultDescription/ClassStatusDesc/lbl_Status_04/lbl_StatusValue", CommonMethod.GetLocalText(_tableData.stepSpecialActionDesc));
    }

    /// <summary>
    /// The _wingPath argument is not read. The wing comes from wingType through CreateWing.
    /// </summary>
    private void SetCharacterView(int _classID, string _wingPath)
    {
        if (view == null)
            return;

        view.Initialize();
        view.OpenCharacterView(CharacterViewType.UserInfo, _classID, null);

        GameObject _model = view.GetCurrentModel();
        if (_model == null)
            return;

        PlayerParts _partsComponent = _model.GetComponentInChildren<PlayerParts>();
        if (_partsComponent == null)
            return;
        
        // 약간 꼼수지만, UpgradeClass의 CharacterView는 TemplateID에 클래스 ID값을 넣습니다.
        int _index = (_classID - 10101001) / 1000;
        
        _partsComponent.InitCharacterParts(lst_Equips[_index], _classID);

        // 1Step 캐릭터는 날개 없음.
        if (CommonMethod.GetLocalPlayerJobStep() <= 1)
            return;

        CreateWing();
    }



    /// <summary>
    /// Takes a wing from the EffectManager for the current wingType and attaches it at the spine's
    /// WingTransform, resetting its local position, rotation and scale. The object is named "Wing"
    /// so that ReleaseWing and UpdateWing can find it by name.
    /// </summary>
    private void CreateWing()
    {
        GameObject _model = view.GetCurrentModel();
        if (_model == null)
            return;
        
        Transform _wingTr = _model.transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
        GameObject _wingObj = EffectManager.instance.Fetch(wingType, false);
        if (null != _wingObj)
        {
            _wingObj.transform.parent = _wingTr;
            _wingObj.transform.localPosition = Vector3.zero;
            _wingObj.transform.localRotation = Quaternion.identity;
            _wingObj.transform.localScale = Vector3.one;
            _wingObj.transform.name = "Wing";
        }
    }

    private void ReleaseWing(EffectType _wingType)
    {
        GameObject _model = view.GetCurrentModel();
        if (_model == null)
            return;

        Transform _wingTr = _model.transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
        if (_wingTr == null)
            return;

        Transform _wingObj = _wingTr.Find("Wing");
        if (_wingObj == null)
            return;

        // Moves the wing out of the model's hierarchy before it is returned through
        // EffectManager.Release.
        _wingObj.parent = EffectManager.instance.transform;
        EffectManager.instance.Release(_wingType, _wingObj.gameObject);
    }

    /// <summary>
    /// A step below 2 only removes the wing. Otherwise any existing wing is released under the old
    /// wingType, then the new type is computed and attached. ShowUpgradeEffect uses UpdateWing(0)
    /// to strip the wing.
    /// </summary>
    public void UpdateWing(int _jobStep)
    {
        if (_jobStep - 2 < 0)
        {
            ReleaseWing(wingType);
            return;
        }

        GameObject _model = view.GetCurrentModel();
        if (_model == null)
            return;

        Transform _wingTr = _model.transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");
        if (_wingTr == null)
            return;

        Transform _wingObj = _wingTr.Find("Wing");
        if (_wingObj != null)
        {
            ReleaseWing(wingType);
        }

        wingType = EffectType.WING_01 + (_jobStep - 2);
        CreateWing();
    }

    /// <summary>
    /// Chooses one of three icon states. The first is level-locked, which shows the unlock level
    /// and required step. The second is step-locked, where the level is met but the icon is more
    /// than one step beyond _jobStep, so only the required step is shown. The third is unlocked,
    /// where the lock is hidden and _sprite is set on the icon.
    /// </summary>
    private void SetJobStepIcon(int _index, int _unlockLevel, int _level, string _sprite, int _jobStep, int unlockJobStep)
    {
        string _targetPath = string.Format("ClassIconGroup/IconStep_{0}", _index);

        bool _lockLevel = _level < _unlockLevel;

        if (_lockLevel)
        {
            SetActiveGameObject(string.Format("{0}/spt_IconFrame", _targetPath), false);
            SetUILabel(string.Format("{0}/spt_LockIcon/lbl_unlockStep", _targetPath), CommonMethod.GetLocalText("IDS_Job_Step_Need" + (unlockJobStep - 2).ToString()));
            SetUILabel(string.Format("{0}/spt_LockIcon/lbl_unlockLevel", _targetPath), _unlockLevel.ToString());
        }
        else
        {
            // Example: with _jobStep 1, icon 3 gives 3 - 1 = 2, so it stays step-locked, while
            // icon 2 is unlocked.
            if ( _index - _jobStep > 1 )
            {
                SetActiveGameObject(string.Format("{0}/spt_IconFrame", _targetPath), false);
                SetActiveGameObject(string.Format("{0}/spt_LockIcon/spt_LevelIcon", _targetPath), false);
                SetActiveGameObject(string.Format("{0}/spt_LockIcon/lbl_unlockLevel", _targetPath), false);
                SetActiveGameObject(string.Format("{0}/spt_LockIcon/lbl_unlockStep", _targetPath), true);
                SetUILabel(string.Format("{0}/spt_LockIcon/lbl_unlockStep", _targetPath), CommonMethod.GetLocalText("IDS_Job_Step_Need" + (unlockJobStep - 2).ToString()));
            }
            else
            {
                SetActiveGameObject(string.Format("{0}/spt_LockIcon", _targetPath), false);
                SetActiveGameObject(string.Format("{0}/spt_IconFrame", _targetPath), true);
                SetActiveGameObject(string.Format("{0}/spt_LockIcon/spt_LevelIcon", _targetPath), true);
                SetActiveGameObject(string.Format("{0}/spt_LockIcon/lbl_unlockLevel", _targetPath), false);
                SetActiveGameObject(string.Format("{0}/spt_LockIcon/lbl_unlockStep", _targetPath), false);
                SetSprite(string.Format("{0}/spt_IconFrame/spt_Icon", _targetPath), _sprite);
            }
        }
    }

    public void ButtonEvent_Job(Transform _target)
    {
        int _characterID = CommonMethod.GetLoclaPlayerCharacterID();
        // Drops the first nine characters, "IconStep_". For example "IconStep_3" gives 3, so icon
        // objects must keep this naming.
        int _index = int.Parse( _target.name.Remove(0,9) );

        TableDataJobStep<int> _tableData = TableManager.instance.tableDataJobStep.GetData(_characterID, _index);
        if (_tableData == null)
        {
            return;
        }

        UpdateAllUI(_tableData);
        UpdateButtonUI(_index);

        // The preview model wears the wing of the step being viewed, not necessarily the player's
        // own step.
        UpdateWing(_index);

        _tableData = TableManager.instance.tableDataJobStep.GetData(_characterID, _index + 1);
        if ( _tableData == null)
        {
            return;
        }

        // Unlike Initialize, this passes the player's real step as _jobStep, so the next icon's
        // lock state is measured from the player's progress.
        SetJobStepIcon(_index + 1, _tableData.unlockLevel, CommonMethod.GetLocalPlayerLevel(), _tableData.stepIcon, CommonMethod.GetLocalPlayerJobStep(), _tableData.two_key);
    }

    /// <summary>
    /// Destroys this object before notifying SupportManager. OnDestroy, which clears instance, runs
    /// later when Unity processes the destruction.
    /// </summary>
    public void CloseUpgradeClass()
    {
        view.CloseCharacterView();
        Destroy(gameObject);
        SupportManager.instance.CloseUpgradeClass();
    }

    public void Close_UpgradeClass()
    {
        CloseUpgradeClass();
        SupportManager.instance.CloseUI(0);
    }

    public void ButtonEvent_UpgradeClass()
    {
        Debug.LogWarning("Send Request Job Upgrade");
        // Only sends the request. The screen is refreshed when UpdateAllUI() is called, not here.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_JobUpgrade(MMO.WorldMap_CM_Protocol.CM_HERO_JOB_UPGRADE));
    }

    public void ButtonEvent_Skip()
    {
        // Stops ShowUpgradeEffect partway so its delayed effect activations do not fire after the
        // skip.
        StopAllCoroutines();

        // A duration of 0 snaps the camera to its forward end position instead of animating.
        TweenCameraPosition(0.0f, true);        
        StartCoroutine(EndUpgradeEffect(true));
    }

    public void ButtonEvent_OK()
    {
        // Restores the escape button, which ShowUpgradeEffect disabled. Skip does not restore it,
        // so only OK does.
        SupportManager.instance.EscapeButtonState = true;
        SetMainPanelObject(PageType.UPGRADE_INFO);
        // Plays the camera tween backwards, instantly because the duration is 0, back to the info
        // view.
        TweenCameraPosition(0.0f, false);

    }

    enum PageType
    {
        UPGRADE_INFO,
        UPGRADE_EFFECT,
    }

    private void SetUILabel(string _path, string _localtext)
    {
        Transform _tempTransform = transform.Find(_path);
        if (_tempTransform == null)
            return;

        UILabel _tempUILabel = _tempTransform.GetComponent<UILabel>();
        if (_tempUILabel == null)
            return;

        _tempUILabel.text = _localtext;
    }

    private void SetSprite(string _targetPath, string _spriteName)
    {
        Transform _tempTransform = transform.Find(_targetPath);
        if (_tempTransform == null)
            return;

        UISprite _tempUISprite = _tempTransform.GetComponent<UISprite>();
        if (_tempUISprite == null)
            return;

        _tempUISprite.spriteName = _spriteName;
    }

    private void SetActiveGameObject(string _targetPath, bool _active)
    {
        Transform _tempTransform = transform.Find(_targetPath);
        if (_tempTransform == null)
            return;

        _tempTransform.gameObject.SetActive(_active);
    }

    /// <summary>
    /// The sequence is: disable escape, strip the wing, switch to the effect page with the skip
    /// button, and move the camera over 0.3 s. After 0.5 s the first effect appears, and after 2 s
    /// more the second. EndUpgradeEffect then finishes.
    /// </summary>
    private IEnumerator ShowUpgradeEffect()
    {        
        SupportManager.instance.EscapeButtonState = false;
        UpdateWing(0);
        SetMainPanelObject(PageType.UPGRADE_EFFECT);
        SetResultPanelObject(true);

        TweenCameraPosition(0.3f, true);        
        yield return new WaitForSeconds(0.5f);

        SetActiveGameObject("CharacterView/Frame/Group_UserInfo/BackGroundCamera/Fx_UI_Quest_rank_up", true);
        yield return new WaitForSeconds(2f);

        SetActiveGameObject("CharacterView/Frame/Group_UserInfo/BackGroundCamera/FX_UI_Job_Upgrade", true);

        StartCoroutine(EndUpgradeEffect(false));

        yield return null;
    }

    private IEnumerator EndUpgradeEffect(bool isSkip)
    {
        // The wing goes back on before the delay, showing the wing for the new step while the
        // effects play.
        int _jobStep = CommonMethod.GetLocalPlayerJobStep();
        UpdateWing(_jobStep);

        // When skipping, the delay is 0, so the effects are hidden and the result shows with
        // almost no wait.
        yield return new WaitForSeconds(isSkip ? 0 : 1.3f);

        
        SetActiveGameObject("CharacterView/Frame/Group_UserInfo/BackGroundCamera/Fx_UI_Quest_rank_up", false);
        SetActiveGameObject("CharacterView/Frame/Group_UserInfo/BackGroundCamera/FX_UI_Job_Upgrade", false);

        SetResultPanelObject(false);

        UpdateResultStatusUI();

        // When skipping, the fade duration is 0, so the result description appears fully at once.
        float _tweenTime = isSkip ? 0 : 0.5f;
        TweenResultPanelAlpha(_tweenTime);
        yield return null;
    }


    /// <summary>
    /// The effect page shows the result panel and hides the top menu, icon group and description.
    /// The info page shows the reverse.
    /// </summary>
    private void SetMainPanelObject(PageType type)
    {
        bool _isEffect = type == PageType.UPGRADE_EFFECT ? true : false;

        SetActiveGameObject("Panel_UpgradeResult", _isEffect);

        SetActiveGameObject("Panel_TopMenu", !_isEffect);
        SetActiveGameObject("ClassIconGroup", !_isEffect);
        SetActiveGameObject("ClassDescription", !_isEffect);
    }

    /// <summary>
    /// During the effect only the skip button shows. Afterwards the result description with its OK
    /// button replaces it.
    /// </summary>
    private void SetResultPanelObject(bool isEffectOn)
    {
        SetActiveGameObject("Panel_UpgradeResult/btn_SkipButton", isEffectOn);
        SetActiveGameObject("Panel_UpgradeResult/ResultDescription", !isEffectOn);
    }

    private void TweenCameraPosition(float duration, bool isCameraPlay)
    {
        TweenPosition _tween = transform.Find("CharacterView/Frame/Group_UserInfo/CharacterCamera").GetComponent<TweenPosition>();
        _tween.duration = duration;

        if (isCameraPlay)
        {
            _tween.PlayForward();
        }
        else
        {
            _tween.PlayReverse();
        }
    }

    private void TweenResultPanelAlpha(float duration)
    {
        TweenAlpha _tween = transform.Find("Panel_UpgradeResult/ResultDescription").GetComponent<TweenAlpha>();
        // Resetting first makes the fade start from its beginning each time, even if an earlier
        // fade already finished.
        _tween.ResetToBeginning();
        _tween.duration = duration;
        _tween.PlayForward();
    }
}
