/*
 * One skill slot: Awake hides the image and level frame, and Initialize looks up the skill's
 * resources row, then shows either a locked state or the skill icon with its level.
 */
using UnityEngine;

public class UI_UnitDetailSkill : MonoBehaviour {
    public UISprite spt_SkillImage;
    public UISprite spt_levelFrame;
    public UILabel lbl_skillLevel;
    public UILabel lbl_SkillDescription;

    public int skillID { get; set; }
    public int skillLevel { get; set; }

    void Awake()
    {
        spt_SkillImage.gameObject.SetActive(false);
        spt_levelFrame.gameObject.SetActive(false);
    }

    public void Initialize(int id, int level)
    {
        skillID = id;
        skillLevel = level;
        ITableDataResources resourcesData = TableManager.instance.tableResources.GetData(skillID);

        // With no row the slot keeps its previous look; the warning is logged only in the Windows
        // editor.
        if (resourcesData == null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                LogMgr.LogWarning(LogEnum.Default, "[UI_UnitDetailSkill : Initialize] Not Found Resources Data {0}",
                    skillID);
            }

            return;
        }

        // Level 0 counts as locked: the icon gets the _off suffix and the text names level 30 as
        // the unlock level; the image object is not reactivated here, so after Awake it stays
        // hidden.
        if (skillLevel == 0)
        {
            lbl_SkillDescription.gameObject.SetActive(true);
            spt_SkillImage.spriteName = resourcesData.spriteName + "_off";
            lbl_SkillDescription.text = string.Format("캐릭터 Lv.{0}\n 달성 시 오픈", 30);
        }
        else
        {
            spt_levelFrame.gameObject.SetActive(true);
            spt_SkillImage.gameObject.SetActive(true);
            lbl_SkillDescription.gameObject.SetActive(false);
            spt_SkillImage.spriteName = resourcesData.spriteName;
            lbl_skillLevel.text = level.ToString();
        }
    }
}
