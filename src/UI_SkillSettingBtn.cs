/*
 * Displays one slot button of the equip popup: the skill icon, the localized slot number and a
 * level lock. UI_SkillSetting calls ChangeLock and then ChangeEmpty or SetBtnInfo for each button.
 */
using UnityEngine;

public class UI_SkillSettingBtn : MonoBehaviour {

    public UISprite icon_skill;
    public UILabel lb_skillNum;
    public GameObject obj_Lock;
    public UILabel lb_LockLv;

    private bool isLock;
    private int lockLv;

    private int slotIndex;

    public void SetBtnInfo(int _slotIndex, int _id){

        slotIndex = _slotIndex;

        SetIcon(_id);
        
        SetSkillNum(slotIndex);
    }

    public void ChangeEmpty(bool _isEmpty){
        
        if (icon_skill != null){
            icon_skill.gameObject.SetActive(!_isEmpty);
        }
    }

    public void ChangeLock(int _slotIndex){

        // Unlock levels come from the manager's current character row, indexed by slot. A missing
        // row leaves the button unchanged.
        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(UI_SkillManagement.instance.curCharId);
        if (data == null){
            return;
        }

        int level = NetworkData.UserInfo.instance.Character.Level;
 

        if (data.skillSlot_unlockLv[_slotIndex] > level){
            isLock = true;
            lockLv = data.skillSlot_unlockLv[_slotIndex];
        }
        else{
            isLock = false;
        }
        SetLock(isLock, lockLv);

    }

    private void SetLock(bool _isLock, int _lockLv){

        // Without the lock object nothing changes, including the icon and the collider.
        if (obj_Lock == null){
            return;
        }

        // A locked slot hides the icon; an unlocked one shows it until a later ChangeEmpty call.
        ChangeEmpty(_isLock);

        obj_Lock.SetActive(_isLock);

        if (_isLock){

            // Disabling the BoxCollider stops the button from receiving clicks while it is locked.
            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            if (box != null){
                box.enabled = false;
            }


            if (lb_LockLv != null){
                lb_LockLv.text = _lockLv.ToString();
            }

        }else{

            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            if (box != null){
                box.enabled = true;
            }

        }
    }

    private void SetIcon(int _id){
        
        TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(_id);
        if (data == null){
            return;
        }

        if (icon_skill != null){
            CommonMethod.SetSprite(icon_skill, data.icon_path);
        }
    }

    public void SetSkillNum(int _id){

        // The slot number is 1-based: index 0 reads key IDS_Skill_Skillslot_1.
        string str = "IDS_Skill_Skillslot_" + (_id + 1).ToString();

        str = CommonMethod.GetLocalText(str);
        
        if (lb_skillNum != null){
            lb_skillNum.text = str;
        }
    }
}
