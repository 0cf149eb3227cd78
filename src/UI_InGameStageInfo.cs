/*
 * Sets up the stage title on Start. For guild stages the label and its background are hidden.
 * Otherwise both are shown and, when Main.instance exists, the label is filled from the stage
 * event table row for Main.stageId.
 */
using UnityEngine;

public class UI_InGameStageInfo : MonoBehaviour {
    public UILabel lb_StageName;
    public UISprite bg_StageName;

    // Use this for initialization
    void Start () {
        if (Main.stageType == E_StageEventType.GUILD)
        {
            if (lb_StageName != null)
                lb_StageName.gameObject.SetActive(false);

            if (bg_StageName != null)
                bg_StageName.gameObject.SetActive(false);
        }
        else
        {
            if (lb_StageName != null)
                lb_StageName.gameObject.SetActive(true);

            if (bg_StageName != null)
                bg_StageName.gameObject.SetActive(true);

            if (Main.instance != null)
                InitInGameStageInfo();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void InitInGameStageInfo()
    {
        if (Main.instance == null)
            return;

        // Stage ids of zero or below skip the table lookup, so the label keeps its prior text.
        if (Main.stageId <= 0)
            return;

        StageEventInfo eventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
        if (lb_StageName != null)
        {
            // Builds "title themeIndex-stageIndex", e.g. title "Forest", theme 2 and stage 5 give
            // "Forest 2-5".
            lb_StageName.text = eventInfo.themeTitle + " " + eventInfo.themeIndex + "-" + eventInfo.stageIndex;
        }
    }
}
