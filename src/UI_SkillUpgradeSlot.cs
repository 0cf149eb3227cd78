/*
 * Drives one slot in the skill-upgrade screen. The slot shows either a skill (active, passive or
 * metamorphosis tab) or a rune, filled from the game tables and the local player's state. One of
 * the two InitSlot overloads sets the icon, the level label and the max-level mark, then decides
 * the lock overlay, first by the player's job step and then by character level. InitSlot stores
 * the slot's type, skill info and rune info in fields before SetMaxLevel runs, because SetMaxLevel
 * reads those fields and not its argument. The click handlers hand this slot to the
 * UI_SkillManagement singleton along with the matching tab.
 */
using UnityEngine;

public class UI_SkillUpgradeSlot : MonoBehaviour
{
    public UISprite icon_skill;
    public UILabel lb_usePoint;
    public UILabel lb_level;    
    public GameObject selectMark;
    public UIButton btn_slot;
    public GameObject maxLvMark;
    public GameObject obj_Lock;
    public UILabel lb_lock_lv;

    /// <summary>
    /// Optional children found by path in InitObjectLink. Each stays null when its path is absent,
    /// and every use checks for null.
    /// </summary>
    GameObject obj_point_view;
    UISprite spt_dimmid;

    /// <summary>
    /// Table id of the shown skill or rune. The skill overload copies it from the skill info and
    /// the rune overload from the rune info.
    /// </summary>
    public int Id;

    /// <summary>
    /// Only drives selectMark. SwitchSelectObject and SelectObject change it.
    /// </summary>
    bool isSelect = false;
    public SKILLTAB type;
    public CSkillV skillInfo;
    public VInfo runeInfo;

    int needUpgradePoint;

    /// <summary>
    /// Set by InitObjectLink so the child lookups run once, whether Awake or the skill InitSlot
    /// comes first.
    /// </summary>
    bool isInit = false;

    private void Awake()
    {
        if ( isInit == false )
        {
            InitObjectLink();
        }
    }


    /// <summary>
    /// Fills the slot for a skill. _info must not be null, since its ID, Lv and UnlockLv are read
    /// directly.
    /// </summary>
    public void InitSlot( CSkillV _info, SKILLTAB _type )
    {
        if( isInit == false )
        {
            InitObjectLink();
        }

        // Assigned before SetMaxLevel, which branches on the type and skillInfo fields.
        type = _type;

        skillInfo = _info;
        Id = _info.ID;

        SetIcon( Id );
        SetLevel( Id, _info.Lv );
		SetMaxLevel( _type );

        // Only passive and metamorphosis skills are checked against the job step. Active skills go
        // straight to the level check.
        if( _type == SKILLTAB.Passive || _type == SKILLTAB.Metamorphosis )
        {
            bool lockState = false;

            // 직업 단계 조건 비교하기
            int userJobStep = CommonMethod.GetLocalPlayerJobStep();
            TableDataSkillList skillListData = TableManager.instance.tableDataSkillList.GetData( Id );
            Transform jobStepTrm = this.transform.Find( "Dimmed_Rune/lbl_JobStepLock" );

            UILabel lb_jobStep = jobStepTrm.GetComponent<UILabel>();

            if( skillListData != null )
            {
                // 불가
                lockState = userJobStep >= skillListData.unlockJobStep ? false : true;

                if ( lockState == true )
                {
                    // Only requirements 2 and 3 have a text key. Any other requirement leaves the
                    // label empty.
                    string stepStr = string.Empty;

                    if ( skillListData.unlockJobStep == 2 )
                    {
                        stepStr = CommonMethod.GetLocalText( "IDS_Job_Step_First" );
                    }
                    else if ( skillListData.unlockJobStep == 3 )
                    {
                        stepStr = CommonMethod.GetLocalText( "IDS_Job_Step_Second" );
                    }

                    lb_jobStep.gameObject.SetActive( true );
                    if ( lb_jobStep != null )
                    {
                        lb_jobStep.text = stepStr;
                    }

                    this.obj_Lock.SetActive( true );
                    // The level-lock icon and label are hidden so only the job-step text shows.
                    // SetLock(true) turns them back on.
                    this.obj_Lock.transform.Find( "obj_Lock_Lv/icon_lockLv" ).gameObject.SetActive( false );
                    this.lb_lock_lv.gameObject.SetActive( false );

                    // Returning here skips the level check, so a job-locked slot never reaches
                    // SetLock.
                    return;
                }
            }

            // Reached when the slot is unlocked or the table row is missing. It hides any job-step
            // text left from an earlier fill.
            lb_jobStep.gameObject.SetActive( false );
        }

        // Used only as a gate: with no base-character row for the leader, the method returns and
        // the lock state is left unchanged.
        TableDataBaseCharacter charData = TableManager.instance.tableBaseCharacter.GetData( NetworkData.UserInfo.instance.data.LeaderCharater );

        if( charData == null )
        {
            return;
        }

        int skillUnlockReq = _info.UnlockLv;
        int userLevel = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;

        // Example: at level 15 with UnlockLv 20 the slot locks and shows "20". At level 20 or
        // above the overlay hides.
        if( userLevel < skillUnlockReq )
        {
            SetLock( true, skillUnlockReq );
        }
        else
        {
            SetLock( false, skillUnlockReq );
        }
    }

    /// <summary>
    /// Fills the slot for a rune. Unlike the skill overload it does not call InitObjectLink, so
    /// obj_point_view and spt_dimmid are set only if Awake or an earlier skill fill ran.
    /// </summary>
    public void InitSlot( int _objectID, CSkillV _skillInfo, VInfo _info, SKILLTAB _type )
    {
        this.skillInfo = _skillInfo;
        this.runeInfo = _info;
        this.type = _type;

        // The rune's Value is used as its level throughout: for the icon, the label, the max check
        // and the unlock row.
        Id = _info.ID;

        SetIcon_Rune( Id, _info.Value );
        SetLevel_Rune( Id, _info.Value );
        SetMaxLevel( SKILLTAB.Rune );

        bool lockState = false;

        // 직업 단계 조건 비교하기
        int userJobStep = CommonMethod.GetLocalPlayerJobStep();
        TableDataSkillList skillListData = TableManager.instance.tableDataSkillList.GetData( Id );        
        // Every rune is checked against the job step, but only when the label child exists.
        // Without that child the job-step check is skipped entirely.
        Transform jobStepTrm = this.transform.Find( "Dimmed_Rune/lbl_JobStepLock" );

        if( jobStepTrm != null )
        {
            UILabel lb_jobStep = jobStepTrm.GetComponent<UILabel>();

            if ( skillListData != null )
            {
                // 불가
                lockState = userJobStep >= skillListData.unlockJobStep ? false : true;

                if ( lockState == true )
                {
                    string stepStr = string.Empty;

                    if ( skillListData.unlockJobStep == 2 )
                    {
                        stepStr = CommonMethod.GetLocalText( "IDS_Job_Step_First" );
                    }
                    else if ( skillListData.unlockJobStep == 3 )
                    {
                        stepStr = CommonMethod.GetLocalText( "IDS_Job_Step_Second" );
                    }

                    lb_jobStep.gameObject.SetActive( true );
                    if ( lb_jobStep != null )
                    {
                        lb_jobStep.text = stepStr;
                    }

                    this.obj_Lock.SetActive( true );
                    this.obj_Lock.transform.Find( "obj_Lock_Lv/icon_lockLv" ).gameObject.SetActive( false );
                    this.lb_lock_lv.gameObject.SetActive( false );

                    return;
                }
            }

            lb_jobStep.gameObject.SetActive( false );
        }

        // The unlock level comes from the rune table row for this id and level. With no row, the
        // lock overlay keeps its previous state.
        TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData( Id, _info.Value );

        if( runeData != null )
        {
            int userLevel = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;

            if ( userLevel < runeData.rune_unlock_lv )
            {
                SetLock( true, runeData.rune_unlock_lv );
            }
            else
            {
                SetLock( false, runeData.rune_unlock_lv );
            }
        }
    }

    /// <summary>
    /// 슬롯의 레벨 반환
    /// </summary>
    /// <returns></returns>
    public int GetLevel()
    {
        // Reads the stored skill info, so it is only meaningful after the skill InitSlot.
        return skillInfo.Lv;
    }


    public int GetLevel_Rune()
    {
        // Returns the rune's Value, which this class treats as its level. It is only meaningful
        // after the rune InitSlot.
        return runeInfo.Value;
    }


    /// <summary>
    /// 버튼 스킬 아이콘 세팅
    /// </summary>
    /// <param name="_id"></param>
    public void SetIcon( int _id )
    {
        // Public so the upgrade popups can show a skill icon without a full InitSlot. The same
        // sprite goes to the normal icon and to the dimmed copy so the overlay matches. With no
        // skill info row, neither changes.
        TableDataSkillInfo skilInfoData = TableManager.instance.tableDataSkillInfo.GetData( _id );

        if( skilInfoData == null )
        {
            return;
        }

        if( icon_skill != null )
        {
            CommonMethod.SetSprite( this.icon_skill, skilInfoData.icon_path );
        }

        if( spt_dimmid != null )
        {
            CommonMethod.SetSprite( this.spt_dimmid, skilInfoData.icon_path );
        }
    }

    

    ////local function

    void InitObjectLink()
    {
        // Looks up the point view and the dimmed icon under fixed child paths. A missing child
        // leaves its field null, and isInit is set even when neither is found.
        Transform tr = null;

        tr = this.transform.Find( "PointView" );
        if( tr != null )
        {
            this.obj_point_view = tr.gameObject;

            tr = null;
        }

        tr = this.transform.Find( "Dimmed_Rune/img_Icon" );
        if ( tr != null )
        {
            this.spt_dimmid = tr.GetComponent<UISprite>();

            tr = null;
        }

        isInit = true;
    }

    /// <summary>
    /// Rune 스킬 아이콘 세팅
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    void SetIcon_Rune( int _id, int _lv )
    {
        // Same as SetIcon, but the sprite name comes from the rune table row for this id and
        // level.
        TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData( _id, _lv );

        if( runeData == null )
        {
            return;
        }

        if( icon_skill != null )
        {
            CommonMethod.SetSprite( this.icon_skill, runeData.icon_name );
        }

        if( spt_dimmid != null )
        {
            CommonMethod.SetSprite( this.spt_dimmid, runeData.icon_name );
        }
    }

    /// <summary>
    /// 버튼 스킬 레벨 세팅
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    void SetLevel( int _id, int _lv )
    {
        // The label is written only when a level-up row exists for this id and level. Otherwise it
        // keeps its previous text.
        TableDataSkillLevelUp<int> skillData = TableManager.instance.tableSkillLevelUp.GetData( _id, _lv );

        if( skillData == null )
        {
            return;
        }

        if( lb_level != null )
        {
            lb_level.text = _lv.ToString();
        }
    }
    

    /// <summary>
    /// Rune 스킬 레벨 세팅
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    void SetLevel_Rune( int _id, int _lv )
    {
        // Writes the level label only if the rune table has a row for this id and level.
        TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData( _id, _lv );

        if( runeData == null )
        {
            return;
        }

        if( lb_level != null )
        {
            lb_level.text = _lv.ToString();
        }
    }


    /// <summary>
    /// 맥스 레벨 표시
    /// </summary>
    /// <param name="_type"></param>
    void SetMaxLevel( SKILLTAB _type )
    {
        bool isMax = false;

        // Branches on the type field, not the argument, so the field must be set before this call.
        if( type == SKILLTAB.Active || type == SKILLTAB.Passive || type == SKILLTAB.Metamorphosis )
        {
            TableDataSkillInfo skillInfoData = TableManager.instance.tableDataSkillInfo.GetData( this.skillInfo.ID );

            if ( skillInfoData == null )
            {
                return;
            }

            TableDataSkillLevelUp<int> skillUpData = TableManager.instance.tableSkillLevelUp.GetData( this.skillInfo.ID, this.skillInfo.Lv );

            if( skillUpData == null )
            {
                return;
            }

            // Example: at Lv 10 with skill_maxLv 10 and upgradeID 0, the max mark shows and the
            // point view hides. With upgradeID above 0 the slot stays non-max.
            if( skillInfo.Lv >= skillUpData.skill_maxLv )
            {
                // 진화스킬이 있으면 진화 대상 목록. 그렇지 않으면 만렙 표시
                if( skillUpData.upgradeID > 0 )
                {
                    isMax = false;
                }
                else
                {
                    isMax = true;
                }
            }
            else
            {
                isMax = false;
            }
        }
        else if( type == SKILLTAB.Rune )
        {
            TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData( this.runeInfo.ID, this.runeInfo.Value );

            if( runeData == null )
            {
                return;
            }

            // Example: a rune at Value 5 with max_lv 5 counts as maxed, and one at Value 4 does
            // not.
            if( runeInfo.Value >= runeData.max_lv )
            {
                isMax = true;
            }
            else
            {
                isMax = false;
            }            
        }

        // Reached only when the needed table rows were found. A missing row returns early and
        // leaves both marks as they were. When the point view exists, it always takes the opposite
        // state to the max mark.
        if( obj_point_view != null )
        {
            obj_point_view.SetActive( !isMax );
        }

        maxLvMark.SetActive( isMax );
    }

    /// <summary>
    /// 사용포인트 세팅
    /// </summary>
    /// <param name="_num"></param>
    void SetUsePoint( int _num )
    {
        if( lb_usePoint != null )
        {
            lb_usePoint.text = _num.ToString();
        }        
    }


    /// <summary>
    /// 선택 상태 스위칭
    /// </summary>
    public void SwitchSelectObject()
    {
        // Toggles, so two calls return to the starting state. SelectObject sets an explicit state
        // instead.
        isSelect = !isSelect;

        if ( selectMark != null )
        {
            selectMark.SetActive( isSelect );
        }
    }

    public void SelectObject( bool _isSelect )
    {
        this.isSelect = _isSelect;

        if ( selectMark != null )
        {
            selectMark.SetActive( isSelect );
        }
    }

    void SetLock( bool _isLock, int _lv )
    {
        if ( this.obj_Lock != null )
        {
            // obj_Lock follows _isLock. The lock icon and level label are only turned on when
            // locking, so unlocking leaves them as they were under the hidden overlay.
            this.obj_Lock.SetActive( _isLock );
        }

        if ( _isLock == true )
        {

            this.obj_Lock.transform.Find( "obj_Lock_Lv/icon_lockLv" ).gameObject.SetActive( true );
            this.lb_lock_lv.gameObject.SetActive( true );

            if ( this.lb_lock_lv != null )
            {
                lb_lock_lv.text = _lv.ToString();
            }
        }
    }

    #region 슬롯 이벤트

    /// <summary>
    /// 액티브 스킬 슬롯 클릭 시 호출되는 이벤트
    /// </summary>
    public void OnClick_SkillSlot()
    {
        // With no UI_SkillManagement instance the click does nothing.
        if( UI_SkillManagement.instance != null )
        {
            // The slot and tab are assigned before the panel and description calls.
            UI_SkillManagement.instance.preUpgradSkill = this;
            UI_SkillManagement.instance.curTab = SKILLTAB.Active;

            UI_SkillManagement.instance.panel_activeMain.SelectSkillSlot();
            UI_SkillManagement.instance.ShowDescInfo( SKILLTAB.Active);
        }
    }


    /// <summary>
    ///액티브 룬 슬롯 클릭 시 호출되는 이벤트
    /// </summary>
    public void OnClick_RuneSlot()
    {
        if( UI_SkillManagement.instance != null )
        {
            UI_SkillManagement.instance.preUpgradSkill = this;
            UI_SkillManagement.instance.curTab = SKILLTAB.Rune;

            UI_SkillManagement.instance.panel_activeMain.SelectRuneSlot( runeInfo );
            // selectRune is assigned after the rune panel call and before ShowDescInfo.
            UI_SkillManagement.instance.selectRune = runeInfo;
            UI_SkillManagement.instance.ShowDescInfo( SKILLTAB.Rune );
        }
    }

    
    /// <summary>
    /// 패시브 스킬 슬롯 클릭 시 호출되는 이벤트
    /// </summary>
    public void OnClick_PassiveSlot()
    {
        if( UI_SkillManagement.instance != null )
        {
            UI_SkillManagement.instance.preUpgradSkill = this;
            UI_SkillManagement.instance.curTab = SKILLTAB.Passive;

            // Passes the skill info to the passive panel, whereas the active handler calls its
            // panel with no argument.
            UI_SkillManagement.instance.panel_passiveMain.SelectSkillSlot( skillInfo );
            UI_SkillManagement.instance.ShowDescInfo( SKILLTAB.Passive );
        }
    }


    /// <summary>
    /// 가호 스킬 슬롯 클릭 시 호출되는 이벤트
    /// </summary>
    public void OnClick_MetamorphosisSlot()
    {
        if ( UI_SkillManagement.instance != null )
        {
            // Same flow as the passive handler, for the metamorphosis tab and its own panel.
            UI_SkillManagement.instance.preUpgradSkill = this;
            UI_SkillManagement.instance.curTab = SKILLTAB.Metamorphosis;

            UI_SkillManagement.instance.panel_MetamorphosisMain.SelectSkillSlot( skillInfo );
            UI_SkillManagement.instance.ShowDescInfo( SKILLTAB.Metamorphosis );
        }
    }
    #endregion
}
