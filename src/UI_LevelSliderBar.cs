/*
 * Fills a level and experience bar and its labels from a character status and a level cap.
 */
using UnityEngine;

public class UI_LevelSliderBar : MonoBehaviour {
    public UIProgressBar prg_ExpBar;
    public UILabel lbl_currentLevel;
    public UILabel lbl_maxLevel;
    public UILabel lbl_currentExp;
    public UILabel lbl_maxExp;

    public void Activate(CharacterStatus status, int maxLevel)
    {
        lbl_currentExp.text = status.Exp.ToString();
        lbl_maxExp.text = status.NextLevelExp.ToString();

        lbl_currentLevel.text = status.Level.ToString();
        lbl_maxLevel.text = maxLevel.ToString();

        // Fill is current over next-level experience, divided as floats so it is not truncated: 30
        // of 120 gives 0.25.
        prg_ExpBar.value = (float)status.Exp / (float)status.NextLevelExp;
    }
}
