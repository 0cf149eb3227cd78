/*
 * Controls the Sinmu player unit. It resets its state to START whenever it is enabled, feeds state
 * and button press into per-frame recovery, and applies incoming damage after the base hit
 * handling. Each hit publishes an HP update event for the UI, and a lethal hit schedules Die,
 * which cancels the Shinmu through CharacterManager before the base death runs.
 * SetShinmuSkinShader drives a gray value on the body and weapon materials.
 */
using UnityEngine;

public class PC_SinmuController : PlayerUnitController2
{

    public SkinnedMeshRenderer skinnedRenderBody;
    public SkinnedMeshRenderer skinnedRenderWeapon;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        // State is written directly to IDLE before SetState(START), so the START transition always
        // begins from IDLE, whatever state the unit was in when disabled.
        stateMgr.state = E_PC_State.IDLE;
        stateMgr.SetState(E_PC_State.START);

        // The UI refresh and the SetCurrentUnitInfoData event are raised only once unitData is
        // set; the event carries a null parameter.
        if (unitData != null)
        {
            if (UI_UserInfo.instance != null)
            {
                UI_UserInfo.instance.SetCurrentUnitInfoData();
            }

            var ege = EventManager.instance.CreateEventRegister(
                EventManager.Event.InGame,
                (int)InGameManager.InGameEvent.SetCurrentUnitInfoData,
                EventManager.eEventDisseminate.None);
            ege.event_param.param = null;
        }

    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        unitData.UpdateRecovery((int)stateMgr.state, isBtnPress);

    }

    

    public override void Hit(System.Tuple<GameObject, UnitData> tuple)
    {
        if (!gameObject.activeSelf)
            return;

        // base.Hit runs before this hit's damage is subtracted below.
        base.Hit(tuple);

        UnitData attackUnitData = tuple.Item2;
        float hit = attackUnitData.GetDamage(1, unitData, attackUnitData.GetCriticalDamage(), 0);
        unitData.HitDamage((int)hit);

        // Player-controlled companions always raise SetUserInfoHP; auto-controlled ones raise SetUserInfoHP_Sub
        // only in STORY stages.
        if (!isAutoChar)
        {
            var ege = EventManager.instance.CreateEventRegister(
                    EventManager.Event.InGame,
                    (int)InGameManager.InGameEvent.SetUserInfoHP,
                    EventManager.eEventDisseminate.None);
            ege.event_param.param = gameObject;
        }
        else
        {
            if (Main.stageType == E_StageEventType.STORY)
            {
                var ege = EventManager.instance.CreateEventRegister(
                    EventManager.Event.InGame,
                    (int)InGameManager.InGameEvent.SetUserInfoHP_Sub,
                    EventManager.eEventDisseminate.None);
                ege.event_param.param = gameObject;
            }
        }

        if (unitData.hp <= 0 && !IsInvoking("Die"))
        {
            // Death is delayed by 0.1 s; repeated lethal hits in that window queue only one
            // Die call.
            Invoke("Die", 0.1f);
        }
    }

    public override void Die()
    {
        CharacterManager.instance.CancelShinmu();

        base.Die();
    }
    public void MessageEnemyHit()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(SoundDefine.FX_GROUP.HIT), 0.0f);
    }

    public override void MessageForceIdleState()
    {
        animator.Play("Idle", 0, 0f);
        animator.SetInteger("State", 1);
        moveStick.ResetJoystickPosition();
    }

    /// <summary>
    /// Empty override: the dodge button has no effect on this unit.
    /// </summary>
    public override void BtnEventDodge(GameObject btn)
    {

    }

    /// <summary>
    /// Sets _ColorGray on the first material of the body and weapon renderers and skips any
    /// renderer left unassigned. Renderer.materials gives this renderer its own material instances,
    /// so other objects sharing the material are unaffected.
    /// </summary>
    public void SetShinmuSkinShader(float fColorGray)
	{
		if (skinnedRenderBody != null)
		{
            skinnedRenderBody.materials[0].SetFloat("_ColorGray", fColorGray);
        }

        if (skinnedRenderWeapon != null)
        {
            skinnedRenderWeapon.materials[0].SetFloat("_ColorGray", fColorGray);
        }
    }
}
