/*
 * Bow player unit logic on top of PlayerUnitController2: hit reactions, tap-to-target input,
 * revival and a forced idle pose. Tuple hits apply damage here directly, and Hit_Data hits go
 * through stateMgr.StateHit. In both paths, charging stops and base hit handling runs only while
 * the state is HIT. CheckTouch raycasts a tap against the Enemy layer and then either enters
 * ATTACK or sends TouchEnemy with the enemy it hit.
 */
using UnityEngine;



public class PC_BowController : PlayerUnitController2
{ 
    public Transform arrowStartPos;
    public GameObject obj_arrow;
    public Transform trs_weapon;
    public Transform wingTransform;

    protected override void Awake()
    {
        base.Awake();

        // Transform.Find returns null when this bone path is absent, so wingTransform can still be
        // null when Start calls UpdateWing.
        wingTransform                           =       transform.Find("root_bone/Bip001/Bip001 Pelvis/Bip001 Spine/WingTransform");

    }
    protected override void Start()
    {
        base.Start();

        UpdateWing();
    }

    protected override void Update()
    {
        base.Update();

    }
    public override void Hit(System.Tuple<GameObject, UnitData> tuple)
    {
        if (!gameObject.activeSelf)
            return;

        // Hits that arrive while dying, swapping, rolling, jumping, in SKILL_B or guarding are
        // ignored entirely, and no damage is applied.
        if (stateMgr.state == E_PC_State.DIE || stateMgr.state == E_PC_State.SWAP || stateMgr.state == E_PC_State.ROLL || stateMgr.state == E_PC_State.JUMP || stateMgr.state == E_PC_State.SKILL_B || stateMgr.state == E_PC_State.GUARD)
            return;

        UnitData attackUnitData = tuple.Item2;
        int hit = (int)attackUnitData.GetDamage(1, unitData, attackUnitData.GetCriticalDamage(), 0);
        unitData.HitDamage(hit);

        // This method sets no state itself, so this branch runs only if the unit was already in
        // HIT when the hit arrived.
        if (stateMgr.state == E_PC_State.HIT)
        {
            SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
            base.Hit(tuple);
        }

    }
    public override void Hit(Hit_Data hitData)
    {
        if (stateMgr.state == E_PC_State.SWAP)
            return;

        stateMgr.SetState(E_PC_State.HIT);
        stateMgr.StateHit(hitData);

        // StateHit may move the unit out of the HIT state set just above; the follow-up runs only
        // if HIT remains.
        if (stateMgr.state == E_PC_State.HIT)
        {
            SendMessage("StopCharging", SendMessageOptions.DontRequireReceiver);
            base.Hit(hitData);
        }
    }
    public void CheckTouch()
    {
        Vector2 touchPosition = Vector2.zero;

        // In the Windows editor only a left-button release counts; on Android any frame with a
        // finger down counts, so a held touch repeats every frame.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonUp(0) == false)
                return;

            touchPosition = UnityEngine.Input.mousePosition;

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // touch

            if (UnityEngine.Input.touchCount <= 0)
                return;
            touchPosition = UnityEngine.Input.GetTouch(0).position;
        }


        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touchPosition);
        RaycastHit hit;

        // The ray hits only the Enemy layer, and the enemy collider it hits is passed as the touched
        // object.
        LayerMask enemy = 1 << LayerMask.NameToLayer("Enemy");
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, enemy) == false)
        {
            return;
        }

        // A tap while not in ATTACK only switches to ATTACK; TouchEnemy is sent only for taps made
        // while already attacking.
        if (stateMgr.state != E_PC_State.ATTACK)
        {
            stateMgr.SetState(E_PC_State.ATTACK);
            return;
        }

        SendMessage("TouchEnemy", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
    }
    public void MessageEnemyHit()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.BOW_HIT), 0.0f);
    }
    public override void Revival()
    {
        base.Revival();

        controller.enabled = true;
        // Only the currently selected character is forced into SWAP after revival.
        if (CharacterManager.instance.GetCurrentCharacter() == gameObject)
        {
            stateMgr.SetStateForce(E_PC_State.SWAP);
        }
    }
    public override void MessageForceIdleState()
    {
        animator.Play("Idle", 0, 0f);
        animator.SetInteger("State", 1);
        moveStick.ResetJoystickPosition();
    }
}
