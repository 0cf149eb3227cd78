/*
 * Fills a panel of five skill description groups, each made of an icon, a name and a description.
 * InitObjectLink caches the three widgets of every group once, guarded by isInit, and all fifteen
 * children must exist for it to succeed. InitSkillDesc hides every group, packs the selected
 * skills that exist in the skill table into consecutive groups, and then uses the next free group
 * for the character's special action.
 */
using UnityEngine;

public class UI_StageCharSkillDesc : MonoBehaviour
{

    private UISprite[] skill_icon;
    private UILabel[] skill_name;
    private UILabel[] skill_desc;

    private bool isInit = false;

    void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    private void InitObjectLink()
    {
        skill_icon = new UISprite[5];
        skill_name = new UILabel[5];
        skill_desc = new UILabel[5];

        for (int i = 0; i < 5; ++i)
        {
            skill_icon[i] = transform.Find("Desc_group_" + (i + 1) + "/spt_skill_icon").GetComponent<UISprite>();
            skill_name[i] = transform.Find("Desc_group_" + (i + 1) + "/lbl_skill_name").GetComponent<UILabel>();
            skill_desc[i] = transform.Find("Desc_group_" + (i + 1) + "/lbl_skill_desc").GetComponent<UILabel>();
        }

        isInit = true;
    }

    public void InitSkillDesc(int _char_id, int[] _select_skill)
    {
        int count = 0;

        for (int i = 0; i < 5; ++i)
        {
            skill_icon[i].gameObject.SetActive(false);
            skill_name[i].gameObject.SetActive(false);
            skill_desc[i].gameObject.SetActive(false);
        }

        // Ids with no table row are skipped without using up a group, so {A, unknown, B} fills
        // groups 0 and 1 and count ends at 2.
        for (int i = 0; i < _select_skill.Length; ++i)
        {
            TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_select_skill[i]);

            if (skillInfo == null)
                continue;

            skill_icon[count].gameObject.SetActive(true);
            skill_name[count].gameObject.SetActive(true);
            skill_desc[count].gameObject.SetActive(true);

            CommonMethod.SetSprite(skill_icon[count], skillInfo.icon_path);
            skill_name[count].text = CommonMethod.GetLocalText(skillInfo.name_kor);
            skill_desc[count].text = CommonMethod.GetLocalText(skillInfo.dungeon_reinforce_desc);
            count += 1;
        }

        // The group at count is shown even when the character or its special skill is not found,
        // and it then keeps whatever it displayed before; count must be below five here, so at
        // most four selected skills may be found.
        skill_icon[count].gameObject.SetActive(true);
        skill_name[count].gameObject.SetActive(true);
        skill_desc[count].gameObject.SetActive(true);

        TableDataBaseCharacter characterInfo = TableManager.instance.tableBaseCharacter.GetData(_char_id);

        if (characterInfo != null)
        {
            TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(characterInfo.specialActionID);

            if (skillInfo != null)
            {
                CommonMethod.SetSprite(skill_icon[count], skillInfo.icon_path);
                skill_name[count].text = CommonMethod.GetLocalText(skillInfo.name_kor);
                skill_desc[count].text = CommonMethod.GetLocalText(skillInfo.dungeon_reinforce_desc);
            }
        }
    }

    public void OnClick_Close()
    {
        // Only hides the panel; the groups keep their content until the next InitSkillDesc call.
        this.gameObject.SetActive(false);
    }

}
