/*
 * Unit information panel exposing a scene-wide instance set in Awake, stat labels, a level bar and
 * skill and equipment slots. Its status button opens the detail-status panel with the stored
 * character id and level and a fixed battle power argument.
 */
using UnityEngine;

public class UI_UnitDetailInfomation : MonoBehaviour {
    public static UI_UnitDetailInfomation instance;

    public int characterID { get; set; }
    public int characterLevel { get; set; }

    public UILabel lbl_attackPower;
    public UILabel lbl_defence;
    public UILabel lbl_HealthPoint;
    public UILabel lbl_StaminaPoint;
    public UILabel lbl_AttackSpeed;
    public UI_UnitDetailStatus ui_DetailStatus;
    public UI_LevelSliderBar ui_levelSlideBar;
    public UI_UnitDetailSkill[] ui_skillLayout;
    public UI_UnitDetailEquipment[] ui_equipmentLayout;

    void Awake()
    {
        instance = this;
    }

    public void Initialize(int id)
    {
    }

    public void OnClickStatusDetailWindow()
    {
        ui_DetailStatus.Activate(characterID, characterLevel, 9123123);
    }
}
