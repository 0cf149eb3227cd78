/*
 * Runs the popup that lets the player place the selected skill into one of the equip slots.
 * OpenPopup shows the group and calls InitSkillSetting, which copies the manager's equip list into
 * a local dictionary keyed by slot index strings "0", "1", "2" and fills the buttons, the slot
 * widget and the texts. A slot button click edits the local copy through ChangSettingSlotData.
 * OnTouch_SaveSkillSetting then compares that copy with UI_SkillManagement.dicEquipSkill and saves
 * locally or sends a change request only when they differ, and the popup closes. Slot marks in
 * UI_SkillManagement are updated as the copy changes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using MMO;

public class UI_SkillSetting : MonoBehaviour {

    /// <summary>
    /// Button values match list indexes in listBtnGroup and the string slot keys: SKILL_1 is 0 and
    /// uses key "0".
    /// </summary>
    public enum SKILL_SETTING_BTN {
        SKILL_1 = 0,
        SKILL_2,
        SKILL_3,
    }


    public List<UI_SkillSettingBtn> listBtnGroup = new List<UI_SkillSettingBtn>();           // 버튼그룹
    public GameObject group_popup;                                                    // 팝업 그룹

    public UI_SkillUpgradeSlot skill_slot;

    public UILabel lb_name;
    public UILabel lb_desc;
    public UISprite spt_job_special;
    public UISprite spt_job_normal_attack;

    private bool isInit = false;                                                      // 초기화가 되었는지 여부

	/// <summary>
	/// A missing key means an empty slot, and ChangSettingSlotData edits this copy, not the
	/// manager's list.
	/// </summary>
	private Dictionary<string, CSkillV> dicEquipList = new Dictionary<string, CSkillV>();  // 스킬장착 리스트
    /// <summary>
    /// This skill is shown in the slot widget and the texts. Slot edits use
    /// UI_SkillManagement.selectSkill instead.
    /// </summary>
    private CSkillV select_skill_data;


    // 유니티 제공함수

    public void Awake(){

        // InitObjectLink runs at most once, here or in the first public init call, whichever comes
        // first.
        if (!isInit){
            InitObjectLink();
        }

    }

    // 팝업
    public void OpenPopup(CSkillV _select_skill, Dictionary<string, CSkillV> _dicEquipList, int _charId){

        if (!isInit){
            InitObjectLink();
        }

        // Without the popup group InitSkillSetting is skipped, but the popup is still registered
        // with SupportManager.
        if (group_popup != null){
            group_popup.SetActive(true);

            InitSkillSetting(_select_skill, _dicEquipList, _charId);
        }
		// CloseEvent is handed to SupportManager as the close delegate. ClosePopup closes through
		// SupportManager instead of hiding the group itself.
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SKILL_EQUIP_SKILL, new EventDelegate(CloseEvent));

	}
	public void ClosePopup() {
		SupportManager.instance.CloseUI ();
	}
	private void CloseEvent() {

		if (group_popup != null)
            group_popup.SetActive(false);
	}


    // 스킬셋팅 창
    public void InitSkillSetting(CSkillV _select_skill, Dictionary<string, CSkillV> _dicEquipList, int _charId){


        if (!isInit){
            InitObjectLink();
        }

        // _select_skill must not be null, since its ID is read for the name and description below.
        select_skill_data = _select_skill;

        InitJobActionBtn(_charId);

        // The equip list is copied before the buttons are refreshed, because UpdateSkillSetting
        // reads the local copy.
        InitEquipList(_dicEquipList);

        SkillBtnLocalTextSetting();                                             // (1),(2),(3) 설정텍스트 셋팅

        UpdateSkillSetting();                                                   // 버튼 상태 셋팅

        SetSkillSlot();                                                         // 스킬 슬롯 셋팅

        SetNameTitle(_select_skill.ID);                                             // 스킬 이름 텍스트 셋팅

        SetDescText(_select_skill.ID);                                              // 스킬 설명 텍스트 셋팅
    }
    // (1),(2),(3) 버튼 로컬텍스트 셋팅
    public void SkillBtnLocalTextSetting(){

        if (listBtnGroup != null){

            // Button i gets the localized text for slot number i + 1.
            for (int i = 0; i < listBtnGroup.Count; i++){
                listBtnGroup[i].SetSkillNum(i);
            }
        }

    }
    // 스킬셋팅 버튼 슬롯 업데이트
    public void UpdateSkillSetting(){

        if (listBtnGroup != null){

            for (int i = 0; i < listBtnGroup.Count; i++){

                // ChangeLock runs first because its lock handling can also toggle the icon. The
                // empty check after it then hides the icon for any slot with no equipped skill,
                // whatever the lock result.
                listBtnGroup[i].ChangeLock(i);

                string slotKey = i.ToString();


                if (!dicEquipList.ContainsKey(slotKey)){
                    listBtnGroup[i].ChangeEmpty(true);
                }
				else{
                    listBtnGroup[i].ChangeEmpty(false);
					listBtnGroup[i].SetBtnInfo(i, dicEquipList[slotKey].ID);
                }

            }
        }

    }
    // 스킬슬롯 셋팅
    public void SetSkillSlot(){

        if (skill_slot != null){

            // The slot widget always shows the skill in Active mode and without its selection
            // highlight.
            skill_slot.InitSlot(select_skill_data, SKILLTAB.Active);
            skill_slot.SelectObject(false);
        }
    }

    // 스킬슬롯데이터 변경
    public void ChangSettingSlotData(SKILL_SETTING_BTN _btnIndex){

        // index and indexStr name the target slot. findKey and findKeyIndex will hold the slot
        // where the selected skill already sits, if there is one.
        int index = (int)_btnIndex;
        string indexStr = ((int)_btnIndex).ToString();

        // This turns true only when the selected skill's ID is found in a slot during the scans
        // below.
        bool isFindSkill = false;

        string findKey = indexStr;
        int findKeyIndex = 0;

        // 선택된 스킬이 슬롯에 없다
        if (!dicEquipList.ContainsKey(indexStr))
        {

			// The target slot is empty, so every slot key is scanned for the selected skill's ID.
			// Absent keys are empty slots and are skipped.
			for (int i=0 ; i<UI_SkillManagement.instance.MAX_SKILLSLOT_COUNT ; i++) {
				
				if (!dicEquipList.ContainsKey (i.ToString())) {
					continue;
				}

				// 선택된 스킬이 이미 슬롯에 있다.
				if (dicEquipList [i.ToString ()].ID == UI_SkillManagement.instance.selectSkill.ID) {
					findKey = i.ToString (); // 슬롯에 등록된 키를 찾음
					findKeyIndex = i;
					isFindSkill = true;
					break;
				}
			}
				
			// 선택된 스킬이 이미 슬롯에 있다.
			if (isFindSkill)
			{
                // Move: clear the old slot's mark, place the skill in the target, mark it, then
                // drop the old key. Example: {"0":A} with A selected and SKILL_3 pressed gives
                // {"2":A}.
                UI_SkillManagement.instance.SelectSkillSlotMark(dicEquipList[findKey].ID, findKeyIndex, false);

                dicEquipList[indexStr] = UI_SkillManagement.instance.selectSkill;
                UI_SkillManagement.instance.SelectSkillSlotMark(UI_SkillManagement.instance.selectSkill.ID, index, true);

                dicEquipList.Remove(findKey);
			}
			// 선택한적이 없다
			else{

				// The skill was in no slot, so it is simply added to the empty target slot.
				dicEquipList.Add(indexStr, UI_SkillManagement.instance.selectSkill);
                UI_SkillManagement.instance.SelectSkillSlotMark(UI_SkillManagement.instance.selectSkill.ID, index, true);
			}
		}
        // 선택된 스킬이 슬롯에 있다.
        else{

			// 선택된 스킬과 해당 슬롯에 등록된 스킬이 다르다.
			if (dicEquipList [indexStr].ID != UI_SkillManagement.instance.selectSkill.ID) {

				// The target slot holds another skill, so the selected skill is looked for
				// elsewhere to decide between a swap and a replace.
				for (int i = 0; i < UI_SkillManagement.instance.MAX_SKILLSLOT_COUNT; i++) {

					if (!dicEquipList.ContainsKey (i.ToString ())) {
						continue;
					}

					// 선택된 스킬이 이미 슬롯에 있다.
					if (dicEquipList [i.ToString ()].ID == UI_SkillManagement.instance.selectSkill.ID) {
						findKey = i.ToString (); // 슬롯에 등록된 키를 찾음
						findKeyIndex = i;
						isFindSkill = true;
						break;
					}
				}

				// 선택된 스킬이 이미 슬롯에 있다.
				if (isFindSkill) {
                    // Swap: the target's old skill moves to the selected skill's former slot, and
                    // the selected skill takes the target. Example: {"0":A,"1":B} with A selected
                    // and SKILL_2 pressed gives {"0":B,"1":A}.
                    UI_SkillManagement.instance.SelectSkillSlotMark(dicEquipList[indexStr].ID, findKeyIndex, true);

					dicEquipList [findKey] = dicEquipList [indexStr];		// 찾은 슬롯의 데이터를 교체슬롯에 넣는다.
					dicEquipList [indexStr] = UI_SkillManagement.instance.selectSkill;  // 선택된 슬롯에 스킬 데이터를 넣음.
                    UI_SkillManagement.instance.SelectSkillSlotMark(UI_SkillManagement.instance.selectSkill.ID, index, true);
				} else {

                    // Replace: the old skill loses its mark and the selected skill takes the slot.
                    UI_SkillManagement.instance.SelectSkillSlotMark(dicEquipList[indexStr].ID, index, false);
					dicEquipList [indexStr] = UI_SkillManagement.instance.selectSkill;  // 선택된 슬롯에 스킬 데이터를 넣음.
                    UI_SkillManagement.instance.SelectSkillSlotMark(UI_SkillManagement.instance.selectSkill.ID, index, true);
				}
			} else {

                // Pressing the slot that already holds the selected skill works as a toggle off,
                // and its mark is cleared after removal.
                dicEquipList.Remove(indexStr);          // 선택한 슬롯의 스킬을 장착 해제한다.
                UI_SkillManagement.instance.SelectSkillSlotMark(UI_SkillManagement.instance.selectSkill.ID, index, false);
            }
		}

    }

    // 오브젝트와 컴포넌트 연결
    private void InitObjectLink(){

        // Children found by path replace the Inspector-assigned references. When a path is
        // missing, the assigned value is kept.
        Transform trGroup = transform.Find("Group_Popup");
        if (trGroup != null){
            group_popup = trGroup.gameObject;
        }


        trGroup = null;
        trGroup = transform.Find("Group_Popup/DescSkillSetting/SkillSlot");
        if (trGroup != null){
            skill_slot = trGroup.GetComponent<UI_SkillUpgradeSlot>();
        }

        // This is set even when no child was found, so linking is never retried.
        isInit = true;
    }
    // 장착리스트를 복사 data만 받아오므로 참조값이 필요없다.
	private void InitEquipList(Dictionary<string, CSkillV> _dicEquipList){

        // The copy is rebuilt from scratch each time, and only keys "0" to MAX_SKILLSLOT_COUNT - 1
        // are taken. Later edits to this dictionary leave the passed one unchanged.
        dicEquipList.Clear();

		for (int i = 0; i < UI_SkillManagement.instance.MAX_SKILLSLOT_COUNT; i++) {
			
			string slotKey = i.ToString ();
			if (!_dicEquipList.ContainsKey (slotKey)) {
                continue;
            }

			dicEquipList.Add(slotKey, _dicEquipList [slotKey]);
		}

    }

    /// <summary>
    /// Picks the normal-attack and special icons by character ID. Only the four listed IDs change
    /// the sprites; any other ID leaves them as they are.
    /// </summary>
    private void InitJobActionBtn(int _charId){

        if (spt_job_special == null){
            return;
        }

        if(_charId == 10101001){
            CommonMethod.SetSprite(spt_job_normal_attack, CommonData.WARRIOR_ATTACK_ICON_PATH);
            CommonMethod.SetSprite(spt_job_special, CommonData.WARRIOR_SPECIAL_ICON_PATH);
        }
        else if (_charId == 10103001){
            CommonMethod.SetSprite(spt_job_normal_attack, CommonData.BOW_ATTACK_ICON_PATH);
            CommonMethod.SetSprite(spt_job_special, CommonData.ARCHER_SPECIAL_ICON_PATH);
        }
        else if (_charId == 10102001){
            CommonMethod.SetSprite(spt_job_normal_attack, CommonData.MACHO_ATTACK_ICON_PATH);
            CommonMethod.SetSprite(spt_job_special, CommonData.MACHO_SPECIAL_ICON_PATH);
        }
        else if (_charId == 10104001){
            CommonMethod.SetSprite(spt_job_normal_attack, CommonData.SORCERER_ATTACK_ICON_PATH);
            CommonMethod.SetSprite(spt_job_special, CommonData.SORCERER_SPECIAL_ICON_PATH);
        }
    }

    // 스킬장착리스트와 동일여부비교
    private bool CompareEquipList(){

        // 순서가 아예 다르다.
        if (UI_SkillManagement.instance.dicEquipSkill.Count != dicEquipList.Count){
            // Different slot counts already mean a change.
            return false;
        }
        // 반복해서 비교
		for (int i = 0; i < UI_SkillManagement.instance.MAX_SKILLSLOT_COUNT; i++) {
			
			string slotKey = i.ToString ();
            // Only slots filled in the manager's list are checked. With equal counts, each of them
            // must hold the same ID locally for the result to be true.
            if (!UI_SkillManagement.instance.dicEquipSkill.ContainsKey(slotKey))
                continue;


            // 동일한 슬롯에 비교 데이터가 없다.
            if (!dicEquipList.ContainsKey(slotKey)){
                return false;
            }
            // 비교 데이터와 일치하지 않는다.
            if (UI_SkillManagement.instance.dicEquipSkill[slotKey].ID != dicEquipList[slotKey].ID){
                return false;
            }
        }
        // True means the local copy matches the manager's list, so nothing needs saving.
        return true;

    }

    // 스킬 이름
    private void SetNameTitle(int _id){
        
        // The label falls back to an empty string when the skill has no table row.
        string stringCode = string.Empty;

        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        if (data != null){
            stringCode = CommonMethod.GetLocalText(data.name_kor);
        }

        if (lb_name != null){
            lb_name.text = stringCode;
        }

    }

    // 스킬 디스크립션
    public void SetDescText(int _id)
    {
        // Same lookup as SetNameTitle, but using the description text key.
        string stringCode = string.Empty;

        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        if (data != null)
        {
            stringCode = CommonMethod.GetLocalText(data.desc);
        }

        if (lb_desc != null){
            lb_desc.text = stringCode;
        }

    }




    // 현재 장착된 스킬을 바꾼다.
    private void SaveSkillSetting(){
        
        // True when nothing changed; the branches below act on the false case.
        bool isUsedSkillSet = CompareEquipList();       // 스킬 슬롯 장착 변경 여부를 확인

        // 튜토리얼 중이라면 다음 스텝으로 넘어가준다.
        if(TutorialManager.instance.IsTutorial()){
            // The tutorial advance happens before the save path is chosen, so it also runs when
            // nothing changed.
            TutorialManager.instance.TouchTutorialNextStep();
        }

        // Local State
        if (!NetworkManager.instance.UseNetwork){
            // Without a network, the manager's list is replaced by the local copy and the active
            // tab is redrawn, only when a change exists.
            if (!isUsedSkillSet){
                UI_SkillManagement.instance.SaveEquipList(dicEquipList);

                UI_SkillManagement.instance.UpdateSkillManagement(SKILLTAB.Active);
            }
            return;
        }

        // 스킬 슬롯 장착 변경이 있을 경우 - 서버 요청
        if (!isUsedSkillSet){

            if (WorldMap_PacketManager.instance != null){

                // The request payload has one entry per slot in slot order, with 0 for an empty
                // slot. Example: with three slots and {"0":101,"2":303} it is [101, 0, 303].
                List<uint> skillList = new List<uint>();

                for (int i = 0; i < UI_SkillManagement.instance.MAX_SKILLSLOT_COUNT; ++i){
                    
                    string slotKey = i.ToString();
                    if (dicEquipList.ContainsKey(slotKey)){
                        skillList.Add((uint)dicEquipList[slotKey].ID);
                    }
                    else{
                        skillList.Add(0);
                    }
                }

                // Only the request is sent here; the manager's own list is not updated in this
                // method.
                WorldMap_PacketManager.instance.SendPacket(new Request_Skill_Change(WorldMap_CM_Protocol.CM_SKILL_CHANGE, skillList));
            }
        }

        // 변경이 없을 경우 기존 슬롯정보로 다시 갱신한다.
        else
        {
            // With no change, the local copy is reset from the manager's list and the tab is
            // redrawn.
            OnTouch_CancelSkillSetting();
        }
    }

    public void OnClick_Skill_1(){

        if (dicEquipList == null)
            return;

		// Edit, save, then close, in that order, so the save compares the edited copy before the
		// popup shuts.
		ChangSettingSlotData(SKILL_SETTING_BTN.SKILL_1);

		OnTouch_SaveSkillSetting ();

		ClosePopup ();

        // 튜토리얼 중이라면 다음 스텝으로 넘어가준다.
        if (TutorialManager.instance.IsTutorial())
        {
            // This tutorial step check exists only on the first slot button.
            TutorialManager.instance.TouchTutorialNextStep();
        }

    }

    public void OnClick_Skill_2(){
		
		if (dicEquipList == null)
			return;
        
		ChangSettingSlotData(SKILL_SETTING_BTN.SKILL_2);

		OnTouch_SaveSkillSetting ();

        ClosePopup();

    }

    public void OnClick_Skill_3(){
		
		if (dicEquipList == null)
			return;
        
		ChangSettingSlotData(SKILL_SETTING_BTN.SKILL_3);

		OnTouch_SaveSkillSetting ();

		ClosePopup ();
    }


    public void OnTouch_CancelSkillSetting(){
        // 원래값으로 초기화
        if (UI_SkillManagement.instance != null)
        {
            // Local edits are discarded by copying the manager's equip list again. Nothing happens
            // when the manager is missing.
            InitEquipList(UI_SkillManagement.instance.dicEquipSkill);
            UI_SkillManagement.instance.UpdateSkillManagement(SKILLTAB.Active);
        }
    }
    
    public void OnTouch_SaveSkillSetting(){

        bool possibleCheck = true;

        switch(GlobalUtil.GetApplicationLoaded_SceneType()){
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
            case E_SceneType.ADEVENTURE:
            case E_SceneType.SEALSTONE:
            case E_SceneType.PERFORM:
            case E_SceneType.INFERNO:
            case E_SceneType.MUTU:
                break;
            case E_SceneType.FIELD:
                break;
        }
        // The save runs when possibleCheck holds; otherwise the localized cooltime text is shown
        // as a tooltip.
        if (possibleCheck){
            SaveSkillSetting();
        }
        else{
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Skill_Skillslot_Change_Cooltime"));
        }
    }
}
