/*
 * Turns a long press on a skill slot into repeated OpenPreview calls, using press timers inherited
 * from UI_ChangeStatusBtn.
 */
using UnityEngine;

/// <summary>
/// 스킬 슬롯을 꾹 눌렀을 때 상세 페이지를 열기 위한 스크립트
/// </summary>
public class UI_PressSkillSlot : UI_ChangeStatusBtn
{
    protected override void Update()
    {
        if (IsPress)
        {
            deltaTime = Time.deltaTime;
            // After the slot is held for retainPressTime, OpenPreview fires every oneChangeTime;
            // releasing resets only curPressTime.
            if (curPressTime >= retainPressTime)
            {
                curOneChangeTime += deltaTime;
                if (curOneChangeTime >= oneChangeTime)
                {
                    OpenPreview();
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

    public override void OnPress(bool state)
    {
        if(state)
        {
            IsPress = true;
        }
        else
        {
            IsPress = false;
            curPressTime = 0.0f;
        }
    }


    public void OpenPreview()
    { 
        
    }
}
