/*
 * Drives one entry in a guardian selection scroll list. Awake looks up the entry's child widgets
 * once by path and keeps each reference; a field stays null when its child is absent, so each
 * later step checks it before use. SetScrollItem copies a ScrollItemSelectGuardianParam into those
 * widgets and stores the parent panel and index. Clicked hands that index back to the panel, and
 * SetSelectedEffect toggles the highlight. Awake must run before SetScrollItem, because
 * SetScrollItem indexes the skill icon array that Awake creates.
 */
using UnityEngine;

public class UI_ScrollItemSelectGuardian : MonoBehaviour {

    /// <summary>
    /// Set by SetScrollItem; Clicked does nothing while it is unset.
    /// </summary>
    private UI_PanelSelectGuardian panel_parent;
    private int index;
    public string nickname;
    public int leader_character;
    public long char_guid;

    private UISprite sprite_char_icon;
    private UILabel label_level;
    private UILabel label_nickname;
    private UILabel label_combatpower;
    private UISprite sprite_tag_my_char;
    private UISprite sprite_tag_friend_char;
    private UISprite sprite_selected_effect;
    private UISprite[] sprite_skill_icon; 

    public struct ScrollItemSelectGuardianParam
    {
        public UI_PanelSelectGuardian  panel_parent;
        public bool is_my_character;
        public int level;
        public string nick_name;
        public int combat_power;
        public int leader_character;
        public int index;
        public int[] skill_ids;
        public long guid;
    }

    public void Awake() {

        Transform tr = transform.Find("SpriteIcon");
        if ( tr ) {
            sprite_char_icon = tr.GetComponent<UISprite>();
        }
        tr = transform.Find("LabelLV");
        if (tr) {
            label_level = tr.GetComponent<UILabel>();
        }
        tr = transform.Find("LabelNickName");
        if (tr) {
            label_nickname = tr.GetComponent<UILabel>();
        }
        tr = transform.Find("LabelCombatPower");
        if (tr) {
            label_combatpower = tr.GetComponent<UILabel>();
        }
        tr = transform.Find("SpriteTagMyChar");
        if (tr) {
            sprite_tag_my_char = tr.GetComponent<UISprite>();
        }
        tr = transform.Find("SpriteTabFriendChar");
        if (tr) {
            sprite_tag_friend_char = tr.GetComponent<UISprite>();
        }
        tr = transform.Find("SpriteSelectedEffect");
        if (tr) {
            sprite_selected_effect = tr.GetComponent<UISprite>();
        }

        // Always four slots, filled from Skill_Icons/skill_icon_1 through skill_icon_4; a missing
        // child leaves its slot null, and the skill loop in SetScrollItem then skips that slot.
        sprite_skill_icon = new UISprite[4];
        for ( int ii = 0; ii < 4; ++ii ) {
            tr = transform.Find("Skill_Icons/skill_icon_" + (ii + 1));
            if (tr) {
                sprite_skill_icon[ii] = tr.GetComponent<UISprite>();
            }
        }
    }
	
    public void SetScrollItem( ScrollItemSelectGuardianParam info_ )
    {
        panel_parent = info_.panel_parent;
        index = info_.index;

        this.nickname = info_.nick_name;
        this.leader_character = info_.leader_character;
        this.char_guid = info_.guid;

        // icon 이미지 변경
        ITableDataResources character_info = TableManager.instance.tableResources.GetData(info_.leader_character);
        // The icon row is keyed by leader_character; when no row matches, the sprite keeps the
        // name it had before.
        if (sprite_char_icon && character_info != null)
        {
            sprite_char_icon.spriteName = character_info.spriteName;
        }
        // 레벨
        if (label_level)
        {
            label_level.text = info_.level.ToString();
        }
        // 닉네임 변경
        if (info_.is_my_character)
        {
            // 내캐릭터는 로컬 닉네임이 없다
            TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(info_.leader_character);
            // For the player's own entry the label shows the localized base character name instead
            // of info_.nick_name; when the character row is missing, the label is left as it was.
            if (data != null)
            {
                if (label_nickname)
                {
                    label_nickname.text = CommonMethod.GetLocalText(data.name_kor);
                }
                else
                {
                    if (label_nickname)
                        label_nickname.text = NetworkData.UserInfo.instance.data.NickName;
                }
            }
        }
        else
        {
            if (label_nickname)
            {
                label_nickname.text = info_.nick_name;
            }
        }
        if (label_combatpower)
        {
            label_combatpower.text = CommonMethod.GetCommaText(info_.combat_power);
        }

        // 캐릭 태그 초기화
        if (sprite_tag_my_char)
        {
            // Both tags are hidden on every call, so a reused entry does not keep a tag from its
            // earlier data.
            sprite_tag_my_char.gameObject.SetActive(false);
        }
        if (sprite_tag_friend_char)
        {
            sprite_tag_friend_char.gameObject.SetActive(false);
        }

        // 스킬 썸네일 변경
        for (int ii = 0; ii < info_.skill_ids.Length; ++ii)
        {
            // skill_ids must not be null and may hold at most four ids, because slot ii of the
            // four-entry array is read; an id with no table row gets the empty skill sprite.
            if (sprite_skill_icon[ii] == null)
                continue;

            // 스킬 id 확인하고 테이블 아이콘 참조해서 이미지 변경
            TableDataSkillInfo skill_info = TableManager.instance.tableDataSkillInfo.GetData(info_.skill_ids[ii]);
            if (skill_info != null)
            {
                CommonMethod.SetSprite(sprite_skill_icon[ii], skill_info.icon_path);
            }
            else
            {
                CommonMethod.SetSprite(sprite_skill_icon[ii], "UI/prefab/Skill_Active/Skill_Empty");
            }
        }

        // 고유 스킬 변경
        TableDataBaseCharacter update_info = TableManager.instance.tableBaseCharacter.GetData(info_.leader_character);
        // The fourth slot is then overwritten with the character's special action icon when both
        // table rows exist, so ids {10,11,12,13} end up showing 10, 11, 12 and the special action.
        if (update_info != null)
        {
            var skillData = TableManager.instance.tableDataSkillInfo.GetData(update_info.specialActionID);
            if (skillData != null)
            {
                CommonMethod.SetSprite(sprite_skill_icon[3], skillData.icon_path);
            }
        }

        // 선택표시 초기화
        SetSelectedEffect(false);
    }

    public void SetSelectedEffect(bool clicked_)
    {
        if ( sprite_selected_effect )
        {
            sprite_selected_effect.gameObject.SetActive(clicked_);
        }
    }
   
    public void Clicked()
    {        
        if ( panel_parent )
        {
            // Sends the index stored by SetScrollItem, not a position worked out here.
            panel_parent.SelectedItem( index );
        }
    }

}
