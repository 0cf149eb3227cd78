/*
 * Sends signed step counts for one status to a status panel while the button is held. Pressing
 * sends one step at once; after retainPressTime seconds of holding, Update sends
 * defaultNum*AccelCount every oneChangeTime seconds until release. InitBtn must be called first,
 * otherwise SetChangeCount does nothing.
 */
using UnityEngine;

public class UI_ChangeStatusBtn : MonoBehaviour
{
    protected bool isBtnPlus = true; //- false : minus
    protected float oneChangeTime = 0.05f;
    protected float retainPressTime = 0.5f;
    protected int AccelCount = 1;

    protected int defaultNum = 1;
    protected float curOneChangeTime = 0;
    protected float curPressTime = 0;
    protected bool IsPress = false;
    protected int changeNum = 0;

    protected float deltaTime = 0;

    private MainStatusType statusType;
    private UI_PanelStatusInfo mainPanel;

    // Use this for initialization
    void Start ()
    {
	
	}

    public void InitBtn(UI_PanelStatusInfo panel , MainStatusType type, bool isPlus)
    {
        mainPanel = panel;
        statusType = type;
        isBtnPlus = isPlus;
    }

    protected virtual void Update ()
    {
        if (IsPress)
        {
            deltaTime = Time.deltaTime;
            // With the defaults, repetition starts after 0.5 s of holding, then sends at most one
            // step per frame and up to 20 per second.
            if(curPressTime >= retainPressTime)
            {
                curOneChangeTime += deltaTime;

                changeNum = defaultNum * AccelCount;
                if(curOneChangeTime >= oneChangeTime)
                {
                    SetChangeCount(changeNum);
                    curOneChangeTime = 0;
                }
            }
            else
            {
                curPressTime += deltaTime;
            }
            deltaTime = 0;
        }
    }

    public virtual void OnPress(bool state)
    {
        if(state)
        {
            IsPress = true;
            SetChangeCount(defaultNum);
        }
        else
        {
            IsPress = false;
            // curOneChangeTime is not reset here, so time left over from this hold carries into
            // the next one.
            curPressTime = 0;
        }
    }

    public virtual void SetChangeCount(int cnt)
    {
        if(mainPanel == null)
        {
            return;
        }

        if (!isBtnPlus) {
            // Minus buttons negate the count, so the panel receives -1 per default step.
            cnt = cnt * -1;
        }
        mainPanel.SetAddStatusNum(statusType, cnt);
    }
}
