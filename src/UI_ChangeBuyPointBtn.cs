/*
 * A plus or minus step button for the buy-point popup: pressing applies the inherited default step
 * once, releasing clears the press timer, and every step reaches the popup through SetChangeCount,
 * which drops steps until InitBtn_BuyPoint has set the popup.
 */
using UnityEngine;

public class UI_ChangeBuyPointBtn : UI_ChangeStatusBtn
{
    UI_PoupBuyPoint buyPanel;

    protected override void Update()
    {
        base.Update();
    }

    public void InitBtn_BuyPoint(UI_PoupBuyPoint panel, bool isPlus)
    {
        buyPanel = panel;
        isBtnPlus = isPlus;
    }

    public override void OnPress(bool state)
    {
        if (state==true)
        {
            IsPress = true;
            SetChangeCount(defaultNum);
        }
        else
        {
            IsPress = false;
            curPressTime = 0;
        }
    }


    public override void SetChangeCount(int cnt)
    {
        if(buyPanel == null)
        {
            return;
        }

        // Minus buttons negate the step, so a defaultNum of 1 sends -1.
        if(!isBtnPlus)
        {
            cnt = cnt * -1;
        }

        buyPanel.SetAddNum(cnt);
    }
}
