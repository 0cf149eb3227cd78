/*
 * Plays the tag-swap clip and chains it with the tag attack. Entry reads and clears con.tagFlag,
 * sets the swap parameter to 0 or 1, and restarts CharacterTag.TagSwap. At the clip's end, a set
 * flag leads to IDLE and a clear one to TAG_ATTACK. TAG_ATTACK in turn comes back here only if the
 * flag was set again while it played. The AI methods only forward to the base class.
 */
#define ENABLE_LOGS
using UnityEngine;

public class PC_State_Tag_Swap : PC_AbstractState
{
    private class SwapStateValue
    {
        public static float START = 0.0f;
        public static float END = 1.0f;
    }

    /// <summary>
    /// Holds the con.tagFlag value read on entry, because the flag itself is cleared right
    /// afterwards.
    /// </summary>
    bool isSwapStart = true;

    public PC_State_Tag_Swap()
    {
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);

        // 끝나면 IDLE
        if (currAnimState.IsName("TagSwap") && currAnimState.normalizedTime >= 1.0f)
        {
            if (isSwapStart)
                stateMgr.SetState(E_PC_State.IDLE);
            else
                stateMgr.SetState(E_PC_State.TAG_ATTACK);
        }
    }

    public override void ActivateState()
    {
        if (animator == null)
            return;

        isSwapStart = con.tagFlag;
        animator.SetFloat(hashData.paramSwap, isSwapStart ? SwapStateValue.START : SwapStateValue.END);
        base.ActivateState();

        animator.Play("CharacterTag.TagSwap", 0, 0.0f);

        if (UI_Shinmu.instance != null)
            UI_Shinmu.instance.isEnabled = false;

        // Clearing the flag here lets TAG_ATTACK tell whether a new tag request arrived while it
        // was playing.
        con.tagFlag = false;
    }

    public override void DeactivateState()
    {
        isSwapStart = false;
        if (UI_Shinmu.instance != null)
            UI_Shinmu.instance.isEnabled = true;
    }

    public void TagSwap(Transform t)
    {
        this.transform.position = t.position;
        this.transform.rotation = t.rotation;

        stateMgr.SetStateForce(E_PC_State.TAG_SWAP);
    }

    public void StartTagSwap()
    {
    }

    public void TagSwapAttack()
    {
    }

    public void FxTagSwapStart()
    {
        EffectManager.instance.Fetch(EffectType.SWAP_START, transform.position, transform.rotation);

        // SFX 사운드 틀기
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_JUMP1));
    }

    public void FxTagSwapCharacterHide()
    {
        EffectManager.instance.Fetch(EffectType.SWAP_HIDE, this.stateMgr.unit.effectPos.position, this.transform.rotation);

        // Clears the static CharacterManager.tagFlag, which is a separate value from con.tagFlag.
        CharacterManager.tagFlag = false;
    }

    public void FxTagSwapCharacterShow()
    {
        EffectManager.instance.Fetch(EffectType.SWAP_SHOW, this.transform.position, this.transform.rotation);

        // SFX 사운드 틀기
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_LAND));
    }


    public override void AI_ActivateState()
    {
        base.AI_ActivateState();
    }
    public override void AI_DeactivateState()
    {
        base.AI_DeactivateState();
    }
    public override void AI_UpdateCustom()
    {
        base.AI_UpdateCustom();
    }
}
