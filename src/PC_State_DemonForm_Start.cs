/*
 * Starts the demon form. Activation plays the start animation, credits the shinmu tutorial step,
 * and sets isDemonAni; UpdateCustom returns to IDLE once the animation reaches its end.
 * ChangeDemonForm swaps the parts, turns on the demon effect, and schedules CharacterManager's
 * DeactivateDemonForm.
 */
using UnityEngine;

/// <summary>
/// 변신 시작
/// </summary>
public class PC_State_DemonForm_Start : PC_AbstractState
{
    public override void ActivateState()
    {
        base.ActivateState();

        animator.Play(hashData.stateDemonFormStart);

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial()) { TutorialManager.instance.InGameTutorialShinmuSuccess(); }

        // isDemonAni stays true only while this state is active; DeactivateState clears it.
        con.isDemonAni = true;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();

        if (null != con.demonformSc)
        {
            con.demonformSc.EnableChangeStartEffect(false);
        }

        con.isDemonAni = false;
    }

    public override void UpdateCustom()
    {
        var animInfo = animator.GetCurrentAnimatorStateInfo(0);
        CheckPlayingAniMotion(animInfo.IsName("DemonForm.DemonForm_Start"), animInfo.normalizedTime);
        if (animInfo.IsName("DemonForm.DemonForm_Start") && 1f <= animInfo.normalizedTime)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    public void ChangeDemonForm()
    {
        PlayerParts parts = GetComponent<PlayerParts>();
        if (parts != null)
        {
            parts.ChangeDemonform();
        }

        if (null != con.demonformSc) { con.demonformSc.EnableDemonEffect(true); }

        if (null != UI_Shinmu.instance)
        {
            // The end is scheduled UI_Shinmu.coolTime seconds ahead through Invoke, and only when
            // a UI_Shinmu instance exists.
            CharacterManager.instance.Invoke("DeactivateDemonForm", UI_Shinmu.instance.coolTime);
        }
    }
}
