/*
 * Drives a level-up popup. InitLevelUp compares the before and after character status, fills the
 * job, level and point labels and up to four stat rows, fades the panel in, and schedules
 * UseButton after waitUseBtn seconds. Until that delay has passed, OnClick_EndPopup ignores
 * clicks. After it, a click raises levelupFinished, rewinds the fade and hides the panel. Start
 * attaches an effect and moves it and every child onto the panel's layer, so the effect sits on
 * the same layer as the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelLevelUp : MonoBehaviour
{
    [System.Serializable]
    public struct LevelUpMainStat_UI
    {
        public UILabel lb_name;
        public UILabel lb_beforeValue;
        public UILabel lb_afterValue;
        public UILabel lb_increaseValue;
        public UISprite icon_arrow;
    }

    public UILabel         lb_level;
    public UILabel         lb_levelUp_Desc;
    public UILabel         lb_statPoint;
    public UILabel         lb_skillPoint;
    public UILabel         lb_staminaPoint;

    /// <summary>
    /// Delay in seconds, passed to Invoke, before the close click is accepted.
    /// </summary>
    public float           waitUseBtn;

    [SerializeField]
    public List<LevelUpMainStat_UI> listUiStat = new List<LevelUpMainStat_UI>();

    private int            curLv = 0;
    private TweenAlpha     tweenAlpha;
    /// <summary>
    /// Set only by UseButton through the delayed Invoke; while false, the popup cannot be closed.
    /// </summary>
    private bool           isUseClick = false;
    private GameObject     effect = null;

    // Delegate
    public delegate void DelegateLevelUpEndEvent();
    /// <summary>
    /// Raised by OnClick_EndPopup just before the panel hides.
    /// </summary>
    public event DelegateLevelUpEndEvent levelupFinished;

    private void Awake()
    {
        // May be null; each later use checks it first.
        tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();
    }
    void Start()
    {
        effect = CommonMethod.AttachEffect(gameObject, "FX_UI_LevelUpInfo");

        if (effect != null)
        {
            effect.layer = gameObject.layer;
            // GetComponentsInChildren also returns the effect's own transform, so the root is
            // assigned the layer a second time here.
            Transform[] childTrans = effect.transform.GetComponentsInChildren<Transform>();
            foreach (Transform trans in childTrans)
            {
                trans.gameObject.layer = gameObject.layer;
            }
        }
    }

    public void InitLevelUp(int charId, CharacterStatus beforeState, CharacterStatus afterState)
    {
        // level
        int gainLv = afterState.Level - beforeState.Level; // levelup 레벨 구하기
        curLv = (int)afterState.Level;

        // job desc.
        SetJob(charId);

        // lv
        SetLevel((int)curLv);

        // point
        SetStatPoint(gainLv);
        SetSkillPoint(gainLv);
        SetStaminaPoint();

        // error check            
        if (beforeState == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] beforeState == null");
        }
        if (afterState == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] afterState == null");
        }
        if(beforeState.Stats == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] beforeState.Stats == null");
        }
        else
        {
            LogMgr.LogWarning(LogEnum.Default, "[Levelup Stat] beforeState.Stats Count {0}", beforeState.Stats.Count);
        }
        if(afterState.Stats == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] afterState.Stats == null");
        }
        else
        {
            LogMgr.LogWarning(LogEnum.Default, "[Levelup Stat] afterState.Stats Count {0}", afterState.Stats.Count);
        }

        // stat
        if (afterState.Stats.Count != 0 && beforeState.Stats.Count != 0)
        {
            if (afterState.Stats.Count >= 1 && beforeState.Stats.Count >= 1)
            {
                SetStat(beforeState.Stats[0].ID, beforeState.Stats[0].Value, afterState.Stats[0].Value); // leveup 스탯 증가분 구하기.

                if (afterState.Stats.Count >= 2 && beforeState.Stats.Count >= 2)
                {
                    SetStat(beforeState.Stats[1].ID, beforeState.Stats[1].Value, afterState.Stats[1].Value); // leveup 스탯 증가분 구하기.

                    if (afterState.Stats.Count >= 3 && beforeState.Stats.Count >= 3)
                    {
                        SetStat(beforeState.Stats[2].ID, beforeState.Stats[2].Value, afterState.Stats[2].Value); // leveup 스탯 증가분 구하기.

                        if (afterState.Stats.Count >= 4 && beforeState.Stats.Count >= 4)
                        {
                            SetStat(beforeState.Stats[3].ID, beforeState.Stats[3].Value, afterState.Stats[3].Value); // leveup 스탯 증가분 구하기.
                        }
                    }
                }
            }
        }

        if (tweenAlpha != null)
        {
            tweenAlpha.enabled = true;
            tweenAlpha.PlayForward();
        }

        // Invoke finds the method by its name string, so renaming UseButton would leave the popup
        // impossible to close.
        Invoke("UseButton", waitUseBtn);
    }

    private void SetJob(int _id)
	{
        string jobDesc = string.Empty;
        // Each known character ID picks its own job text key, and any ID not matched here falls
        // through to the Job_4 text.
        if (_id == (int)CharacterData.CharacterID.WARRIOR_MALE)
		{
            jobDesc = CommonMethod.GetLocalText("IDS_PC_Job_1");
		}
        else if (_id == (int)CharacterData.CharacterID.ARCHER_FEMALE)
		{
            jobDesc = CommonMethod.GetLocalText("IDS_PC_Job_2");
        }
        else if (_id == (int)CharacterData.CharacterID.MAGE_FEMALE)
        {
            jobDesc = CommonMethod.GetLocalText("IDS_PC_Job_3");
        }
        else if (_id == (int)CharacterData.CharacterID.THEIFKNIGHT_MALE)
        {
            jobDesc = CommonMethod.GetLocalText("IDS_PC_Job_5");
        }
        else // male thief
        {
            jobDesc = CommonMethod.GetLocalText("IDS_PC_Job_4");
        }

        if(lb_levelUp_Desc != null)
		{
            lb_levelUp_Desc.text = jobDesc + CommonMethod.GetLocalText("IDS_LevelUp_Msg_Notice");
        }
	}

    private void SetLevel(int _lv)
    {
        if(lb_level != null)
		{
            lb_level.text = "Level " + _lv.ToString();
        }
	}

    private void SetStatPoint(int _value)
    {
        if(lb_statPoint != null)
		{
            // The bracketed hex codes are color tags inside the label text; 6ADF27 is the same
            // green (106, 223, 39) that SetStat uses for raised values, so the point count stands
            // out from the surrounding text.
            lb_statPoint.text = "[F2E6C3FF]" + CommonMethod.GetLocalText("IDS_LevelUp_Msg_Stat") 
                              + " [6ADF27FF]" + _value.ToString() + " " + CommonMethod.GetLocalText("IDS_LevelUp_Msg_GainedGreen") + " [F2E6C3FF]" 
                              + CommonMethod.GetLocalText("IDS_LevelUp_Msg_GainedNormal");
        }
    }
    private void SetSkillPoint(int _value)
    {
        if (lb_skillPoint != null)
        {
            lb_skillPoint.text = "[F2E6C3FF]" + CommonMethod.GetLocalText("IDS_LevelUp_Msg_Skill")
                              + " [6ADF27FF]" + _value.ToString() + " " + CommonMethod.GetLocalText("IDS_LevelUp_Msg_GainedGreen") + " [F2E6C3FF]"
                              + CommonMethod.GetLocalText("IDS_LevelUp_Msg_GainedNormal");
        }
    }

    private void SetStaminaPoint()
    {
        if (lb_staminaPoint != null)
        {
            lb_staminaPoint.text = "[F2E6C3FF]" + CommonMethod.GetLocalText("IDS_LevelUp_Msg_AP");
        }
    }

    private void SetStat(int _statId, float _beforeStat, float _afterStat)
    {
        // For example, stat 103 fills row 2.
        int dataIdx = _statId - 101; // 101 ~ 107 => 0 ~ 6
        TableDataStatusID statData = TableManager.instance.tableDataStatusID.GetData(_statId);
        // With no table entry the row is left unchanged, still showing whatever it held before.
        if (statData == null)
            return;

        listUiStat[dataIdx].lb_name.text = CommonMethod.GetLocalText(statData.name_kor);
        listUiStat[dataIdx].lb_beforeValue.text = _beforeStat.ToString();
        listUiStat[dataIdx].lb_afterValue.text = _afterStat.ToString();

        // Before 10 and after 12 gives a green after value, "(2)" in the increase label and a
        // visible arrow; a zero or negative change uses the normal color and hides both the
        // increase label and the arrow.
        if (_afterStat - _beforeStat > 0) // green color and increase value
        {
            listUiStat[dataIdx].lb_afterValue.color = new Color(106.0f / 255.0f, 223.0f / 255.0f, 39.0f / 255.0f); // green color
                        
            // set increate value text
            if (listUiStat[dataIdx].lb_increaseValue != null)
            {
                listUiStat[dataIdx].lb_increaseValue.gameObject.SetActive(true);
                listUiStat[dataIdx].lb_increaseValue.text = "(" + (_afterStat - _beforeStat).ToString() + ")";
            }

            // set arrow icon active
            if (listUiStat[dataIdx].icon_arrow != null)
            {
                listUiStat[dataIdx].icon_arrow.gameObject.SetActive(true);
            }
        }
        else
        {
            listUiStat[dataIdx].lb_afterValue.color = new Color(244.0f / 255.0f, 242.0f / 255.0f, 200.0f / 255.0f); // normal color

            // set increase value text
            if (listUiStat[dataIdx].lb_increaseValue != null)
            {
                listUiStat[dataIdx].lb_increaseValue.gameObject.SetActive(false);
            }

            // set arrow icon inactive
            if (listUiStat[dataIdx].icon_arrow != null)
            {
                listUiStat[dataIdx].icon_arrow.gameObject.SetActive(false);
            }
        }
    }

    private void UseButton()
    {
        isUseClick = true;
    }
    public void OnClick_EndPopup()
	{
        // Clicks that arrive before the waitUseBtn delay are dropped.
        if (isUseClick == false) return;

        if (levelupFinished != null) levelupFinished();

        if (tweenAlpha != null)
        {
            // Rewinding lets the next InitLevelUp fade in from the start.
            tweenAlpha.ResetToBeginning();

            tweenAlpha.enabled = false;
        }
        this.gameObject.SetActive(false);
    }
}
