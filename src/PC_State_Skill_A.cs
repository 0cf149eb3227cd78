/*
 * Drives skill slot 0 by forwarding to one of two skill components that stateMgr looks up by ID:
 * the normal skill from unitData.skill_ID[0] and the special one from unitData.special_skillID[0].
 * ActivateState swaps in the special component when unitData reports it ready, spends its charge
 * and records the active ID in unitData.currentUseSkillID. DeactivateState clears that ID, swaps
 * back to the normal component and ends the special camera. Start has to run first, because it
 * fills the IDs and components and, when direct special skills are enabled, loads the special
 * camera.
 */
using System;
using RENNOTIA;
using UnityEngine;

public class PC_State_Skill_A : PC_AbstractState {
    /// <summary>
    /// The component that receives every forwarded call; it holds the special skill only between an
    /// ActivateState with a ready special and the next DeactivateState.
    /// </summary>
    public PC_AbstractState skill;
    /// <summary>
    /// Kept paired with skill and passed to its ActivateState.
    /// </summary>
    private int m_skillid;
    private bool isSpecial;
    private int normalSkill_id;
    private int specialSkill_id;
    private PC_AbstractState normalSkill;
    private PC_AbstractState specialSkill;
    /// <summary>
    /// Index into the unitData skill arrays and the slot passed to GetUserSpecialSkill and
    /// ClearSpecialSkillCharge.
    /// </summary>
    private int slotNumber;
    private SpacialDirectCamera specialCameraSc;

    public PC_State_Skill_A() {
    }

    public override void Start() {
        base.Start();
        // A slot with no skill (0 or less) returns here and leaves skill null, so the guarded
        // forwards below do nothing.
        if (this.unitData.skill_ID[0] <= 0) return;
        this.slotNumber = 0;
        this.normalSkill_id = this.unitData.skill_ID[0];
        this.specialSkill_id = this.unitData.special_skillID[0];
        this.m_skillid = this.normalSkill_id;
        this.normalSkill = this.stateMgr.GetSkillComponent(this.normalSkill_id);
        // Each component gets this manager so it changes state on the same character.
        this.normalSkill.stateMgr = this.stateMgr;
        this.specialSkill = this.stateMgr.GetSkillComponent(this.specialSkill_id);
        this.specialSkill.stateMgr = this.stateMgr;
        this.skill = this.normalSkill;
        if (this.con.isUseDirect_SpecialSkill) this.SetSpecialCamera(this.specialSkill_id);
    }

    private void SetSpecialCamera(int _skill_id) {
        // Guard so the camera model is loaded and instantiated only once.
        if (this.specialCameraSc != null) return;
        string path = string.Empty;
        TableDataSkillInfo skillData = TableManager.instance.tableDataSkillInfo.GetData(_skill_id);
        if (skillData == null) return;
        if (skillData.skill_job == 10101001) {
            path = "Model/DirectCamera/Player/Warrior_SkillCamera_Ani/";
        } else if (skillData.skill_job == 10102001) {
            path = "Model/DirectCamera/Player/Macho_SkillCamera_Ani/";
        } else if (skillData.skill_job == 10103001) {
            path = "Model/DirectCamera/Player/Archer_SkillCamera_Ani/";
        } else if (skillData.skill_job == 10104001) {
            path = "Model/DirectCamera/Player/Sorcerer_SkillCamera_Ani/";
        }
        // The asset name is the job folder, then animationParamater, then "_Camera"; for example,
        // animationParamater 12 under the first job gives ".../Warrior_SkillCamera_Ani/12_Camera".
        // Any other job leaves the folder empty.
        GameObject specialCameraModel = AssetBundleManager.instance.Load(path + skillData.animationParamater.ToString() + "_Camera", false, false) as GameObject;
        if (specialCameraModel == null) return;
        GameObject _cameraModel = UnityEngine.Object.Instantiate(specialCameraModel);
        if (_cameraModel == null) return;
        // Parented with an identity local transform so the camera rig follows this character.
        _cameraModel.transform.parent = this.transform;
        _cameraModel.transform.localPosition = Vector3.zero;
        _cameraModel.transform.localRotation = Quaternion.identity;
        _cameraModel.transform.localScale = Vector3.one;
        this.specialCameraSc = _cameraModel.GetComponent<SpacialDirectCamera>();
        if (this.specialCameraSc != null) this.specialCameraSc.InitCamera(SpecialCameraType.SKILL);
    }

    public void AcitveSpecialCamera() {
        // Shows the camera only during a special activation and flags StageManager that a cutscene
        // is running.
        if (this.con.isUseDirect_SpecialSkill && this.isSpecial) {
            if (this.specialCameraSc != null) this.specialCameraSc.ShowCamera();
            if (StageManager.instance != null) StageManager.instance.activate_cutscene = true;
        }
    }

    public void DeactiveCamera() {
        if (this.con.isUseDirect_SpecialSkill) {
            if (this.specialCameraSc != null) this.specialCameraSc.EndCamera();
            if (StageManager.instance != null) StageManager.instance.activate_cutscene = false;
        }
    }

    public override void ActivateState() {
        // When the special is ready, the charge is cleared at once, so the next activation uses
        // the normal skill unless it has been recharged.
        if (this.unitData.GetUserSpecialSkill(this.slotNumber)) {
            this.isSpecial = true;
            this.m_skillid = this.specialSkill_id;
            // Fetched here if Start did not fetch it.
            if (this.specialSkill == null) {
                this.specialSkill = this.stateMgr.GetSkillComponent(this.m_skillid);
                this.specialSkill.stateMgr = this.stateMgr;
            }
            this.skill = this.specialSkill;
            this.unitData.ClearSpecialSkillCharge(this.slotNumber);
        }
        // Recorded for normal and special use alike, before the component is activated.
        this.unitData.currentUseSkillID = this.m_skillid;
        if (this.skill != null) this.skill.ActivateState(this.m_skillid);
    }

    public override void DeactivateState() {
        this.unitData.currentUseSkillID = 0;
        if (this.skill != null) this.skill.DeactivateState();
        // Only a special use needs undoing: restore the normal skill, bring a slowed time scale
        // back to 1 (a value above 1 is left alone), and end the camera and cutscene flag.
        if (this.isSpecial) {
            this.isSpecial = false;
            this.m_skillid = this.normalSkill_id;
            if (this.normalSkill == null) {
                this.normalSkill = this.stateMgr.GetSkillComponent(this.m_skillid);
                this.normalSkill.stateMgr = this.stateMgr;
            }
            this.skill = this.normalSkill;
            if (Time.timeScale < 1f) Time.timeScale = 1f;
            this.DeactiveCamera();
        }
    }

    public override void UpdateCustom() {
        if (this.skill != null) this.skill.UpdateCustom();
    }

    public override void StateHit(Hit_Data hit_data_) {
        if (this.skill != null) this.skill.StateHit(hit_data_);
    }

    public override void StateOnTriggerEnter(Collider collider_) {
        base.StateOnTriggerEnter(collider_);
        if (this.skill != null) this.skill.StateOnTriggerEnter(collider_);
    }

    public override void Move() {
        base.Move();
    }

    /// <summary>
    /// AI calls go straight to the current component; they never swap in the special skill or touch
    /// currentUseSkillID.
    /// </summary>
    public override void AI_ActivateState() {
        this.skill.AI_ActivateState();
    }

    public override void AI_DeactivateState() {
        this.skill.AI_DeactivateState();
    }

    public override void AI_UpdateCustom() {
        this.skill.AI_UpdateCustom();
    }
}
