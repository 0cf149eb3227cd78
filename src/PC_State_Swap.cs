/*
 * Plays the character-swap animation and drives the swap around it. On entry the state reads
 * con.swapFlag, feeds it to the animator's swap parameter as 0 or 1, and restarts Base Layer.Swap.
 * When that clip finishes, the state either runs StartSwap or returns to IDLE. The Fx methods
 * spawn effects and sounds, and FxSwapCharacterHide also runs StartSwap, which switches characters
 * in CharacterManager and informs the user-info UI and an in-game event. The Shinmu UI stays
 * disabled while the state is active, and the AI_ methods mirror the player ones except that they
 * never call StartSwap.
 */
#define ENABLE_LOGS2
using UnityEngine;

public class PC_State_Swap : PC_AbstractState
{
    /// <summary>
    /// Animator values for the swap parameter: START (0) when the state is entered with
    /// con.swapFlag set, END (1) otherwise.
    /// </summary>
    private class SwapStateValue
    {
        public static float START = 0.0f;
        public static float END = 1.0f;
    }

    /// <summary>
    /// Copied from con.swapFlag on activation and cleared on deactivation; it picks both the
    /// animator value and what happens when the clip ends.
    /// </summary>
    bool isSwapStart = true;

    public PC_State_Swap()
    {
    }

    public override void UpdateCustom()
    {
        AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);

        // Check Animation state. [Animation 이벤트 존재]
        CheckPlayingAniMotion(currAnimState.IsName("Base Layer.Swap"), currAnimState.normalizedTime);

        // 끝나면 IDLE
        if (currAnimState.IsName("Base Layer.Swap") && currAnimState.normalizedTime >= 1.0f)
        {
            // With isSwapStart set, the finished clip triggers the character switch instead of
            // leaving the state.
            if (isSwapStart)
                StartSwap();
            else
                stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    public override void ActivateState()
    {
        if (animator == null)
            return;

        isSwapStart = con.swapFlag;
        animator.SetFloat(hashData.paramSwap, isSwapStart ? SwapStateValue.START : SwapStateValue.END);
        base.ActivateState();

        animator.Play("Base Layer.Swap", 0, 0.0f);

        if(UI_Shinmu.instance != null)
            UI_Shinmu.instance.isEnabled = false;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        // Clearing both flags means the next entry uses END unless con.swapFlag is set again
        // first.
        isSwapStart = false;
        con.swapFlag = false;

        if (UI_Shinmu.instance != null)
            UI_Shinmu.instance.isEnabled = true;
        
    }

    /// <summary>
    /// Moves the character onto t's position and rotation, then forces the SWAP state.
    /// </summary>
    public void Swap(Transform t)
    {
        this.transform.position = t.position;
        this.transform.rotation = t.rotation;

        stateMgr.SetStateForce(E_PC_State.SWAP);
    }

    public void StartSwap()
    {
        CharacterManager.instance.Swap();

        var info = CharacterManager.instance.GetCurrentCharacterInfo();
        var info2 = CharacterManager.instance.GetCurrentSwapCharacterInfo();

        // Both infos must exist; the swap character's type is passed first and the current one
        // second, in the same order to the UI and to the event.
        if (info != null && info2 != null)
        {
            if(UI_UserInfo.instance != null)
                UI_UserInfo.instance.Swap(info2.e_character, info.e_character);

            EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamSwap>(EventManager.Event.InGame/*로비*/, (int)InGameManager.InGameEvent.Swap, EventManager.eEventDisseminate.None).SetInfo(info2.e_character, info.e_character);
        }
    }

    public void SwapAttack()
    {
        if (SpawnManager.instance == null)
            return;

        var list = SpawnManager.instance.GetActivateMonster();

        // Monsters within 1.0 world unit of this character get a knock-down hit with isKnock 2;
        // SendMessage with DontRequireReceiver passes over monsters that have no KnockDownHit
        // handler without raising an error.
        for (int i = 0, cnt = list.Length; i < cnt; i++)
        {
            var distance = Vector3.Distance(this.transform.position, list[i].transform.position);
            
            if (distance < 1.0f)
            {
                var hitDatan = new Hit_Data(this.unitData, list[i], 0, false);
                hitDatan.isKnock = 2;

                list[i].SendMessage("KnockDownHit", hitDatan, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void FxSwapStart()
    {
        EffectManager.instance.Fetch(EffectType.SWAP_START, transform.position, transform.rotation);

        // SFX 사운드 틀기
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_JUMP1));       
    }

    public void FxSwapCharacterHide()
    {
        EffectManager.instance.Fetch(EffectType.SWAP_HIDE, this.stateMgr.unit.effectPos.position, this.transform.rotation);
        // Hiding the character is the point at which the character switch is applied.
        StartSwap();
    }

    public void FxSwapCharacterShow()
    {
        EffectManager.instance.Fetch(EffectType.SWAP_SHOW, this.transform.position, this.transform.rotation);

        // SFX 사운드 틀기
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.SWPA_LAND));
    }

    public override void AI_UpdateCustom()
    {
        AnimatorStateInfo currAnimState = animator.GetCurrentAnimatorStateInfo(0);

        if (currAnimState.IsName("Base Layer.Swap") && currAnimState.normalizedTime >= 1.0f)
        {
            // Under AI control the finished clip does nothing while isSwapStart is set; only the
            // non-start case returns to IDLE.
            if (isSwapStart)
                return;

            stateMgr.SetState(E_PC_State.IDLE);
        }
    }

    public override void AI_ActivateState()
    {
        if (animator == null)
            return;

        isSwapStart = con.swapFlag;
        animator.SetFloat(hashData.paramSwap, isSwapStart ? SwapStateValue.START : SwapStateValue.END);
        base.AI_ActivateState();

        animator.Play("Base Layer.Swap", 0, 0.0f);

        if (UI_Shinmu.instance != null)
            UI_Shinmu.instance.isEnabled = false;
    }

    public override void AI_DeactivateState()
    {
        // Unlike DeactivateState, this does not call the base version, but it clears the same
        // flags and re-enables Shinmu.
        isSwapStart = false;
        con.swapFlag = false;

        if (UI_Shinmu.instance != null)
            UI_Shinmu.instance.isEnabled = true;
    }
}
