/*
 * Displays one entry of the skill list in UI_SkillManagement: icon, name, summed skill-point cost,
 * equip mark, selection highlight, dimming and level or job locks. Active skills go through
 * InitSlot_Active. Passive groups and the metamorphosis entry go through InitSlot_Passive, which
 * uses fixed icon paths and text keys. Both paths fill the display, compute the point total from
 * the level-up and rune tables, and mark the slot active. OnClick then stores the slot's skill and
 * index in UI_SkillManagement and asks it to redraw.
 */
using UnityEngine;
using MMO;

public class UI_SkillSlot : MonoBehaviour {

    private UISprite        icon_skill;             // 스킬 아이콘
    private UILabel         lb_skillName;           // 스킬 이름

	private UILabel         lb_usePoint;			// 사용 포인트

    private GameObject      equipMark;              // 장착 마크
    private UILabel         equipNumber;            // 장착번호

    private GameObject      selectMark;             // 선택됬을때
    private GameObject      dimmed;                 // 딤드

    private UILabel         lb_lockLv;              // 잠금레벨 숫자
    private GameObject      obj_lock_lv;            // 잠금레벨 오브젝트

	// 커스텀 변수
    public int unLockLv { get; private set; }
    public CSkillV skillInfo;


    public SKILLTAB slotType;


    private bool isSelect = false;                  // 선택 여부
    /// <summary>
    /// Clicks are ignored until one of the init methods sets this.
    /// </summary>
    private bool isActive = false;                  // 액티브 여부

    private bool isEquip = false;                   // 장착 여부
    /// <summary>
    /// This holds a negative value when the skill is in no slot.
    /// </summary>
    private int equipIndex = 0;                     // 장착된 인덱스 값


    private int usePoint = 0;

    /// <summary>
    /// Position of this entry; for passive slots it is also the passive group index.
    /// </summary>
    public int objectIndex;                   // 오브젝트의 데이터 인덱스


    private bool isInit = false;

    // Use this for initialization
    private void Awake()
    {
        if (!isInit){
            InitObjectLink();
        }
    }

    // Use this for initialization
    public void InitSlot_Active(int _objectIndex, CSkillV _info, SKILLTAB _type, int _equipIndex, bool _isSelect = false)
    {
        if (!isInit){
            InitObjectLink();
        }

        slotType = _type;
        skillInfo = _info;

        objectIndex = _objectIndex;


        unLockLv = _info.UnlockLv;

        // A negative equip index means not equipped, so -1 hides the equip mark.
        if (_equipIndex >= 0)
        {
            isEquip = true;
        }
        else
        {
            isEquip = false;
        }
        equipIndex = _equipIndex;
        isSelect = _isSelect;
        

        SelectObject(isSelect);

        SetIcon(skillInfo.ID);
        SetName(skillInfo.ID);
        SetNameColor(isSelect);
        

		// UpdateJobState dims the slot and returns true when the job step is too low. Only when it
		// returns false does SetLock run, which undims the slot and handles the level lock.
		bool stateJob = UpdateJobState(skillInfo.ID);

        // 잠금상태라면 true
        if (!stateJob){
            SetLock(skillInfo.ID, unLockLv, _type);
        }
        

        isActive = true;
        SetEquipMark(isEquip, equipIndex);

        // The point total is computed after skillInfo is set, since it reads the skill level and
        // runes from it.
        usePoint = CalculatePoint_Active();

        SetUsePoint(usePoint);
    }
    // Use this for initialization
	public void InitSlot_Passive(int _objectIndex, CSkillV _info, SKILLTAB _type, int _equipIndex, bool _isSelect = false)
    {

        // This path does not call InitObjectLink, so the child references must already be linked
        // by Awake.
        slotType = _type;
		skillInfo = null;

        unLockLv = _info.UnlockLv;
		skillInfo = _info;

		objectIndex = _objectIndex;

        isActive = true;

		// An unlock level of 0 keeps the level lock hidden for any non-negative character level,
		// and this call also undims the slot.
		SetLock(_info.ID, 0, _type);

		equipIndex = _equipIndex;
		isSelect = _isSelect;
		SelectObject(isSelect);

		string skillName = string.Empty;
		if (_type == SKILLTAB.Passive) {
			
			int leaderId = NetworkData.UserInfo.instance.data.LeaderCharater;

			// The name key and icon use the 1-based group number: index 0 gives suffix _1 and icon
			// Skill_Passive_01.
			string stringCode = "IDS_Skill_Tab_PassiveGroup_" + leaderId.ToString() + "_" + (_objectIndex + 1).ToString();
			skillName = CommonMethod.GetLocalText (stringCode);
			SetIconPath("UI/prefab/Skill_Passive/Skill_Passive_0" + (_objectIndex + 1).ToString());
		} else if (_type == SKILLTAB.Metamorphosis) {
			
			int leaderId = NetworkData.UserInfo.instance.data.LeaderCharater;

			// Metamorphosis uses the fixed suffix 999 for both the name key and the icon.
			string stringCode = "IDS_Skill_Tab_PassiveGroup_" + leaderId.ToString() + "_" + 999.ToString();
			skillName = CommonMethod.GetLocalText (stringCode);
			SetIconPath("UI/prefab/Skill_Passive/Skill_Passive_" + 999.ToString());
		}
		SetName(skillName);
		SetNameColor(isSelect);
		// Passive entries never show an equip mark.
		SetEquipMark(false, -1);
		if (_type == SKILLTAB.Passive) {
			usePoint = CalculatePoint_Passive (objectIndex);
		} else if (_type == SKILLTAB.Metamorphosis){
			usePoint = CalculatePoint_Metamorphosis();
		}
		SetUsePoint(usePoint);
	}

	public bool UpdateJobState(int _skillID){

		// A skill with no list row counts as unlocked and is not dimmed here.
		TableDataSkillList data = TableManager.instance.tableDataSkillList.GetData(_skillID);
		if (data == null){
			return false;
		}

		int curJobStep = CommonMethod.GetLocalPlayerJobStep();

		bool isLockJob = true;
		if (curJobStep >= data.unlockJobStep){
            isLockJob = false;
		}


		// Job-locked: hide the level lock and show the job-step text, which is empty for steps
		// other than 2 and 3.
		if (isLockJob){

            if (obj_lock_lv != null){
                obj_lock_lv.SetActive(false);
            }

			string stringCode = string.Empty;
			if (data.unlockJobStep == 2){
				stringCode = CommonMethod.GetLocalText("IDS_Job_Step_First");
			}
			else if (data.unlockJobStep == 3){
				stringCode = CommonMethod.GetLocalText("IDS_Job_Step_Second");
			}

			// The child must exist, as the Find result is used without a null check.
			UILabel jobLockText = transform.Find ("Group_Lock_Job/lbl_LockJobStep").GetComponent<UILabel> ();

			if (jobLockText != null) {

				jobLockText.gameObject.SetActive (true);

				jobLockText.text = stringCode;
			}
		}

        // This always dims the slot; InitSlot_Active undims it through SetLock when this method
        // returns false.
        SetDimmed(true);

		return isLockJob;
	}

    public int CalculatePoint_Passive(int _index){
        
        int usePoint = 0;

		// Sums return_skillPoint over every skill in the passive group at _index, each at its
		// current level. Skills without a level row add nothing. Example: rows of 3 and 5 give 8.
		for (int j = 0; j < UI_SkillManagement.instance.dicPassiveGroupInfo [_index].Count; j++) {

			TableDataSkillLevelUp<int> skillLVUpData = TableManager.instance.tableSkillLevelUp.GetData (UI_SkillManagement.instance.dicPassiveGroupInfo [_index][j].ID, (int)UI_SkillManagement.instance.dicPassiveGroupInfo [_index][j].Lv);
			if (skillLVUpData == null) {
				continue;
			}

			usePoint += skillLVUpData.return_skillPoint;
		}

        return usePoint;
    }

    public int CalculatePoint_Metamorphosis ()
    {

        int usePoint = 0;

        // Same sum as CalculatePoint_Passive, over the metamorphosis skill list.
        for (int j = 0; j < UI_SkillManagement.instance.listMetamorphosisSkill.Count; j++)
        {

            TableDataSkillLevelUp<int> skillLVUpData = TableManager.instance.tableSkillLevelUp.GetData(UI_SkillManagement.instance.listMetamorphosisSkill[j].ID, (int)UI_SkillManagement.instance.listMetamorphosisSkill[j].Lv);
            if (skillLVUpData == null)
            {
                continue;
            }

            usePoint += skillLVUpData.return_skillPoint;
        }

        return usePoint;
    }

    public int CalculatePoint_Active(){
        
        int usePoint = 0;

        if (skillInfo == null) {
			return usePoint;
		}

		// A missing level row gives 0 even when runes would add points.
		TableDataSkillLevelUp<int> skillLVUpData = TableManager.instance.tableSkillLevelUp.GetData (skillInfo.ID, (int)skillInfo.Lv);
		if (skillLVUpData == null) {
			return 0;
		}

		usePoint = skillLVUpData.return_skillPoint;


		// 보석포인트 계산
		if (skillInfo == null) {
			return usePoint;
		}

		// Each rune adds the points of its row, looked up by rune ID and value. Example: a level
		// row of 4 plus runes of 2 and 1 gives 7.
		for (int j = 0; j < skillInfo.Rune.Count; j++) {

			TableDataBaseRune<int> RuneData = TableManager.instance.tableDataBaseRune.GetData (skillInfo.Rune[j].ID, skillInfo.Rune[j].Value);
			if (RuneData == null) {
				continue;
			}

			usePoint += RuneData.return_skillPoint;
		}

        return usePoint;
    }




    // 오브젝트와 컴포넌트 연결
    private void InitObjectLink(){

        // 스킬설정 버튼 슬롯
        icon_skill = transform.Find("Icon_Group/img_Icon").GetComponent<UISprite>();
        // Every path must exist under this object, since each Find result is used directly.
        lb_skillName = transform.Find("Label_SkillName").GetComponent<UILabel>();

		lb_usePoint = transform.Find ("UsePoint/Label_usePoint").GetComponent<UILabel> ();

        equipMark = transform.Find("Euiqp_Mark").gameObject;
        equipNumber = transform.Find("Euiqp_Mark/Label_equipMark").GetComponent<UILabel>();
                                      
        selectMark = transform.Find("Select_Hilight").gameObject;
        dimmed = transform.Find("Dimmed").gameObject;

        lb_lockLv = transform.Find("Group_LockLv/lb_lockLv").GetComponent<UILabel>();
        obj_lock_lv = transform.Find("Group_LockLv").gameObject;


        // Highlight and dimming start hidden, and the init methods turn them on as needed.
        if (selectMark != null){
            selectMark.SetActive(false);
        }

        if (dimmed != null){
            dimmed.SetActive(false);
        }

        isInit = true;
    }

    // 상태별 표시 처리
    private bool SetLock(int _id, int _unlockLv, SKILLTAB _type)
    {
		// The comparison uses the level from GetCurrentCharacterStatus, while the lock label shows
		// unLockLv, not _unlockLv.
		int level = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;

        //스킬 레벨잠금
        if (_unlockLv > level){
            ShowLockLv(true);
        }
        else{
            ShowLockLv(false);
        }

        // This also hides the job lock group and removes dimming, undoing the dim from
        // UpdateJobState.
        UnityEngine.Transform lockJobObj = transform.Find("Group_Lock_Job");
        if (lockJobObj != null){
            lockJobObj.gameObject.SetActive(false);
        }
        SetDimmed(false);


        return false;
	}


    // 아이콘 이미지
    private void SetIcon(int _id){

        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        if (data == null){
            return;
        }

        if (icon_skill != null){
            CommonMethod.SetSprite(icon_skill, data.icon_path);
        }

    }

    // 아이콘 이미지
    private void SetIconPath(string _path){
        if (icon_skill != null){
            CommonMethod.SetSprite(icon_skill, _path);
        }
    }


    // 스킬 이름
    private void SetName(int _id){

        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        if (data == null){
            return;
        }

        if (lb_skillName != null){
            lb_skillName.text = CommonMethod.GetLocalText(data.name_kor);
        }
    }

    // 스킬 이름
    private void SetName(string _str){
        if (lb_skillName != null){
            lb_skillName.text = _str;
        }
    }

    // 이름 컬러링
    private void SetNameColor(bool _isSelect){

        if (lb_skillName != null){

            if (_isSelect){
                // Selected names are near white (252/255) with a gradient; others are gray
                // (150/255) without it.
                lb_skillName.color = new Color(0.9882353f, 0.9882353f, 0.9882353f, 1.0f);

                lb_skillName.applyGradient = true;
            }
            else{
                lb_skillName.color = new Color(0.5882353f, 0.5882353f, 0.5882353f, 1.0f);
                lb_skillName.applyGradient = false;
            }
        }
    }

    private void SetUsePoint(int _num){
       
		if (lb_usePoint != null) {
            
			lb_usePoint.text = _num.ToString();
		}
    }

    private void SwitchSelectObject(){
        
        // Toggles the highlight state, whereas SelectObject sets it explicitly.
        isSelect = !isSelect;
        
        if (selectMark != null){
            selectMark.SetActive(isSelect);
        }

        SetNameColor(isSelect);
    }

	public void SelectObject (bool _isSelect){

		isSelect = _isSelect;

		if (selectMark != null) {
			selectMark.SetActive (isSelect);
		}

		SetNameColor (isSelect);
	}

    private void SetDimmed(bool _isDimmed){
        
        if (dimmed != null){
            dimmed.SetActive(_isDimmed);
        }
    }

    public void SetEquipMark(bool _isEquip, int _equipIndex){
        
        if(equipMark != null){
            equipMark.SetActive(_isEquip);
            
            // The number is 1-based after the localized prefix: index 0 shows the prefix followed
            // by "1". Hiding the mark leaves the old text.
            if (_isEquip && equipNumber != null && _equipIndex >= 0){
                equipNumber.text = CommonMethod.GetLocalText("IDS_Skill_Tab_1") + (_equipIndex + 1).ToString();
            }
        }
    }
    
    public void ShowLockLv(bool _isShow){

        if (obj_lock_lv != null){
            obj_lock_lv.SetActive(_isShow);
        }

        // The label text comes from unLockLv, so that value must be set before this call.
        if (_isShow && lb_lockLv != null){

            lb_lockLv.gameObject.SetActive(_isShow);

            lb_lockLv.text = unLockLv.ToString();
        }
    }

    public void OnClick()
    {
        if (!isActive){ return; }

		if (UI_SkillManagement.instance != null) {
			
			// UI_SkillSetting later places this stored skill into a slot.
			UI_SkillManagement.instance.selectSkill = skillInfo;

			// Active
			if (UI_SkillManagement.instance.curTab == SKILLTAB.Active) {
				UI_SkillManagement.instance.UpdateSkillManagement (slotType);
				UI_SkillManagement.instance.preSelectSkillIndex = objectIndex;
			} else { //Passive, Metamorphosis
				// Non-active tabs also record this entry as the selected passive group before the
				// redraw.
				UI_SkillManagement.instance.select_passiveTap = objectIndex;
				UI_SkillManagement.instance.UpdateSkillManagement (slotType);
                UI_SkillManagement.instance.preSelectSkillIndex = objectIndex;
			}
		}

        // 튜토리얼
        if(TutorialManager.instance.IsTutorial()){
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }
}
