/*
 * Shows a popup that previews waking one active skill into another. It fills both slot icons, a
 * title with the new skill's name, and a preview of the new skill. OpenPopup activates the group
 * and fills it, then shows the touch-blocking background, and ClosePopup hides both.
 */
using UnityEngine;

public class UI_UpgradeActiveView : MonoBehaviour
{
    public GameObject group_popup;
    public GameObject obj_noTouch_bg;
    public UILabel lb_skillName;

	public UI_SkillPreview popup_preview;

    public UI_SkillUpgradeSlot beforeSkill;
    public UI_SkillUpgradeSlot afterSkill;


    public void OpenPopup( int _id, int _nextID )
    {
        if( group_popup != null )
        {
            // Filled only when the group exists. The background is shown either way.
            group_popup.SetActive( true );

            InitUpgradeActiveView( _id, _nextID );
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

    public void InitUpgradeActiveView( int _id, int _nextID )
    {
        // Both ids must resolve in the skill info table. If either is missing, nothing is filled
        // and the popup's visibility is left as it is.
        TableDataSkillInfo beforeInfoData = TableManager.instance.tableDataSkillInfo.GetData(_id);

        if( beforeInfoData == null )
        {
            return;
        }

        TableDataSkillInfo afterInfoData = TableManager.instance.tableDataSkillInfo.GetData(_nextID);

        if( afterInfoData == null )
        {
            return;
        }

        SetName(CommonMethod.GetLocalText(afterInfoData.name_kor));
        // Slots get icons only through SetIcon, so their level, lock and max marks are not
        // refreshed here.
        SetSlot( _id, _nextID );
        SetPriview( _nextID );
    }

    void SetName( string _str )
    {
        if( lb_skillName != null )
        {
            // Prefixes the localized wake-up title and a space to the name the caller already
            // localized.
            lb_skillName.text = CommonMethod.GetLocalText("IDS_Skill_WakeUp_Title") + " " + _str;
        }
    }

    void SetSlot( int _beforeId, int _afterId )
    {
        if( beforeSkill != null )
        {
            beforeSkill.SetIcon( _beforeId );
        }

        if( afterSkill != null )
        {
            afterSkill.SetIcon( _afterId );
        }
    }

    void SetPriview( int _afterId )
    {
        if( popup_preview != null)
        {
            popup_preview.InitPriview( _afterId );
        }
    }

    public void OnClick_Confirm()
    {

    }
}
