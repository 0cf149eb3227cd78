/*
 * Shows a popup that previews waking a passive skill into its upgraded form.
 * InitUpgradePassiveView follows the skill's level-up rows to its max level, takes the upgradeID
 * from that row as the new skill, and fills two info views, the title and both slot icons.
 * OpenPopup and ClosePopup toggle the group and the touch-blocking background together.
 */
using UnityEngine;
public class UI_UpgradePassiveView : MonoBehaviour
{
    public GameObject group_popup;
    public GameObject obj_noTouch_bg;
    public UILabel lb_skillName;
    public UI_SkillUpgradeSlot beforeSkill;
    public UI_SkillUpgradeSlot afterSkill;
    public UI_UpgradePassiveViewInfo view_org;
    public UI_UpgradePassiveViewInfo view_Upgrade;

    public void OpenPopup( CSkillV _info )
    {
        if( group_popup != null )
        {
            group_popup.SetActive( true );

            InitUpgradePassiveView( _info );
        }

        if( obj_noTouch_bg != null )
        {
            obj_noTouch_bg.SetActive( true );
        }
    }

    public void ClosePopup()
    {
        if( group_popup != null )
        {
            group_popup.SetActive( false );
        }

        if( obj_noTouch_bg != null )
        {
            obj_noTouch_bg.SetActive( false );
        }
    }

    public void InitUpgradePassiveView( CSkillV _info )
    {
        TableDataSkillInfo skillData = TableManager.instance.tableDataSkillInfo.GetData( _info.ID );

        if( skillData == null )
        {
            return;
        }

        // The current level row only proves the skill and level exist. Its skill_maxLv is then
        // used to fetch the max-level row.
        TableDataSkillLevelUp<int> beforeSkillLvUpData = TableManager.instance.tableSkillLevelUp.GetData( _info.ID, (int)_info.Lv );

        if( beforeSkillLvUpData == null )
        {
            return;
        }

        // The upgrade id is read from the max-level row, so the result is the same whatever the
        // player's current level.
        beforeSkillLvUpData = TableManager.instance.tableSkillLevelUp.GetData( _info.ID, beforeSkillLvUpData.skill_maxLv );

        if( beforeSkillLvUpData == null )
        {
            return;
        }

        int afterSkillid = beforeSkillLvUpData.upgradeID;

        TableDataSkillInfo afterSkillData = TableManager.instance.tableDataSkillInfo.GetData( afterSkillid );

        if( afterSkillData == null )
        {
            return;
        }

        if( view_org != null )
        {
            // Example: with skill_maxLv 10, the original view shows the current skill at level 10
            // and the upgraded view shows the upgradeID skill at level 11.
            view_org.InitPassiveView_Info( _info.ID, beforeSkillLvUpData.skill_maxLv );
        }

        if( view_Upgrade != null )
        {
            view_Upgrade.InitPassiveView_Info( afterSkillid, beforeSkillLvUpData.skill_maxLv + 1 );
        }

        // The title uses the upgraded skill's name, not the current one.
        SetName( CommonMethod.GetLocalText( afterSkillData.name_kor));

        // As in the active popup, only the icons are set on the two slots, leaving their level and
        // lock marks untouched.
        SetSlot( _info.ID, afterSkillid );
    }

    void SetName( string _str )
    {
        if( lb_skillName != null )
        {
            lb_skillName.text = CommonMethod.GetLocalText("IDS_Skill_WakeUp_Title") + " " + _str;
        }
    }

    void SetSlot(int _beforeId, int _afterId)
    {
        if( beforeSkill != null )
        {
            beforeSkill.SetIcon(_beforeId);
        }

        if( afterSkill != null )
        {
            afterSkill.SetIcon(_afterId);
        }
    }

    public void OnClick_Confirm()
    {

    }
}
