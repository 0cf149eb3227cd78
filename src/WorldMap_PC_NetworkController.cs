/*
 * Drives a player character on the world map from received packets rather than from input. Awake
 * caches components and child transforms, creates a BeadPos anchor and makes sure a buff component
 * exists, and Start hides the root mesh and FX markers. SetPacket and SetMoveEndPacket put player
 * states into que_State, and Update takes at most one state off that queue each frame and hands it
 * to pcState. SetWarp clears the queue, while GrabAttack and MoveStart skip the queue and change
 * state at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMap_PC_NetworkController : WorldMap_PC_Controller
{
	protected override void Awake()
	{
        AniEventInitialize(false);

        controller = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();

        magnification = GetComponent<UnitMagnification>();
        targetCon = GetComponent<UnitTarget>();
        damageUITransform = transform.Find("TargetMark");
        damageUITransform.gameObject.SetActive(false);

        nickNameUITransform = transform.Find("NickNameUIPosition");

        unitData = GetComponent<WorldMap_UnitData>();

        // Each child weapon area that is not a detect area overwrites weaponArea, so if there are
        // several, the last one found wins; if there are none, the field keeps its previous value.
        foreach (WorldMap_UnitweaponArea tempArea in GetComponentsInChildren<WorldMap_UnitweaponArea>())
        {
            if( tempArea is WorldMap_UnitDetectArea == false )
            {
                weaponArea = tempArea;
            }
        }

        arrowStartPos = transform.Find("EffectPos/AttackArrow");

        // The effect point under the Bip001 bone is preferred, and a direct child named EffectPos
        // is used as a fallback.
        effectPos = transform.Find("Bip001/EffectPos");
        if (effectPos == null)
        {
            effectPos = transform.Find("EffectPos");
        }

        // These waits are built once so coroutines can reuse them, for 0.2, 0.5 and 1.0 seconds.
        m_Hit03fSecond = new WaitForSeconds(0.2f);
        m_Hit05fSecond = new WaitForSeconds(0.5f);
        m_Hit10fSecond = new WaitForSeconds(1.0f);


        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _rigidbody = GetComponent<Rigidbody>();

        buffState = this.gameObject.GetComponent<WorldMap_BuffState>();
        // The component is added when the prefab lacks one, so buffState is never null after
        // Awake.
        if( buffState == null )
        {
            buffState = this.gameObject.AddComponent<WorldMap_BuffState>();
        }

        partyDungeonInfo = new Dictionary<int, WorldMap_DungeonInfo>();
        partyDungeonInfo.Clear();

        gadgetController = null;

        // The Demonform child is looked up only when no script is already assigned, and its effect
        // is initialised only if that child carries a DemonForm.
        if ( demonformSc == null )
        {
            Transform demon_trans = transform.Find("Demonform");
            if (demon_trans != null)
            {
                demonformSc = demon_trans.GetComponent<DemonForm>();
            }

            if (demonformSc != null)
            {
                demonformSc.InitDemonFormEffect();
            }
        }

        unitData.demonformGauge_amount = 0;

        // The new BeadPos sits 0.2 units along the bone's local z with identity rotation and unit
        // scale; if root_bone/Bip001 is missing, its parent is null and it stays at the scene
        // root.
        Transform beadParent = this.transform.Find("root_bone/Bip001");
        GameObject beadObject = new GameObject();
        beadPos = beadObject.transform;
        beadPos.parent = beadParent;
        beadPos.name = "BeadPos";
        beadPos.localPosition = new Vector3(0f, 0f, 0.2f);
        beadPos.localRotation = Quaternion.identity;
        beadPos.localScale = Vector3.one;


        navController = GetComponent<NavController>();
        prePos = Vector3.zero;

        // 인첸트얼굴쪽
        this.EnChantNode_Parent = this.transform.Find("root_bone/Bip001/Bip001 Prop1");
        this.EnChantNode        = null;


    }

	protected override void Start()
	{
		// This needs a scene object named HashData that carries a PlayerHashData.
		hashData = GameObject.Find ("HashData").GetComponent<PlayerHashData>();
        boxIndex = -1;

        Transform root_bone = transform.Find("root_bone");
        if(root_bone != null)
        {
            // The root_bone mesh renderer is switched off, so only the skinned character shows.
            MeshRenderer meshTemp = root_bone.GetComponent<MeshRenderer>();
            if (meshTemp != null)
            {
                meshTemp.enabled = false;
            }
        }

        navigationFX = transform.Find("NavigationFX/FX_CH_GuideMarkBlue");
        if (navigationFX != null)
        {
            navigationFX.gameObject.SetActive(false);
        }

        changeEquipFX = transform.Find("ChangeEquipFX/FX_CH_PowerUp");
        if (changeEquipFX != null)
        {
            changeEquipFX.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        detectArea              = null;
        weaponArea              = null;
        stateMgr                = null;
        pcState                 = null;
    }
    
	// Update is called once per frame
	protected override void Update () 
	{
        if (ui_nickName != null )
        {
            // Each frame the anchor's screen point from the main camera is mapped back into the UI
            // camera's world space, so the nickname label follows the character.
            if(UI_Camera.GetCurrentCamera(ui_nickName.transform) != null && Camera.main != null )
            {
                ui_nickName.transform.position 
                    = UI_Camera.GetCurrentCamera(ui_nickName.transform).ScreenToWorldPoint( Camera.main.WorldToScreenPoint(nickNameUITransform.position) );
            }
        }

        // When the current state is IDLE or MOVE, the front entry starts a new state. Otherwise
        // the front entry is used only to update a state it already matches. For example, with
        // ATTACK queued while IDLE, ATTACK starts; on the next frame, a second ATTACK entry
        // updates it, while a queued SKILL waits until the state returns to IDLE or MOVE.
        if(que_State.Count == 0)
        {
            return;
        }
        else if (pcState.curState == E_PC_State.IDLE || pcState.curState == E_PC_State.MOVE)
        {
            pcState.ChangeState(que_State.Dequeue());
        }
        else if ( pcState.curState == que_State.Peek().nextState )
        {
            pcState.UpdatePlayerState(que_State.Dequeue());
        }
    }

    public override void SendWarp(MMO.vector2 _warpPos)
    {
        base.SendWarp(_warpPos);
    }

    public override void SetWarp( MMO.vector2 _warpPos )
    {
        this.gameObject.SetActive( true );
        ui_nickName.gameObject.SetActive( true );

        // Pending states are dropped so they are not replayed at the new position.
        this.que_State.Clear();

        this.transform.position = GlobalUtil.GetWorldPosition(_warpPos) ;

        // A forced IDLE happens only when the current state allows cancelling; otherwise only the
        // position changes.
        if(pcState.CheckCancelState() == false)
        {
            return;
        }

        pcState.ChangeStateForce( E_PC_State.IDLE );
    }

    public override void Initialize( MMO.CSPACKET_HEROINFO heroInfo, UI_WorldMapNickName _nickName )
    {
        base.Initialize(heroInfo, _nickName);

        this.controller.enabled = true;

        string localPlayerGuildName = string.Empty;
        WorldMap_PC_Controller localPlayer = WorldMap_FieldManager.instance.GetLocalPlayerController();
        if (localPlayer != null)
        {
            localPlayerGuildName = localPlayer.guildName;
        }

        // The guild group is used only when the local player has a non-empty guild name equal to
        // this hero's.
        if (string.IsNullOrEmpty(localPlayerGuildName) == false && localPlayerGuildName == heroInfo.guild_name)
        {
            SetGroup(E_Player_Group.GUILD);
        }
        else
        {
            SetGroup(E_Player_Group.NONE);
        }
    }

    public override void SetPacket( MMO.ReceivePacket _packet )
    {
        WorldMap_PlayerState worldMapPlayer = PacketToPlayerInfo( _packet );

        if( worldMapPlayer == null )
        {
            return;
        }

        // While the object is inactive, only the position is applied and no state is queued.
        if ( this.gameObject.activeSelf == false )
        {
            this.transform.position = worldMapPlayer.curPos;
            return;
        }

        que_State.Enqueue(worldMapPlayer);
    }

	public override void GrabAttack( MMO.Receive_GrabStruck grab )
    {
        WorldMap_PlayerState playerTemp = new WorldMap_PlayerState();

        // The server's old x and z are used with the current height, and the BACKHOLD state is
        // forced at once without the queue.
        playerTemp.curPos       = new Vector3( grab.mainInfo.oldPos.x, this.transform.position.y, grab.mainInfo.oldPos.z );
        playerTemp.nextState    = E_PC_State.BACKHOLD;
        playerTemp.skillID      = grab.mainInfo.skillID;
        playerTemp.targetObject = WorldMap_FieldManager.instance.GetMonster( grab.mainInfo.targetID );
        this.grabInfo           = grab;

        this.backHoldTarget     = playerTemp.targetObject;

        pcState.ChangeStateForce(playerTemp);
    }

    public override void MoveStart(MMO.Receive_MoveStart _move)
    {
        WorldMap_PlayerState move = new WorldMap_PlayerState();
        move.nextState = E_PC_State.MOVE;
        move.objectID = _move.objectID;
        // The packet's x and z direction components become the 2D direction's x and y.
        move.curPos = new Vector3(_move.move.pos.x, this.transform.position.y, _move.move.pos.z);
        move.dir = new Vector2(_move.move.dir.x, _move.move.dir.z);
        move.targetObject = null;
        pcState.ChangeState(move); 
    }

    public override void SetMoveEndPacket(MMO.CSPACKET_HEROMOVE _move )
    {
        // Only MOVE entries at the front are dropped. For example, [MOVE, MOVE, ATTACK, MOVE]
        // becomes [ATTACK, MOVE], and then the final move is appended.
        while (que_State.Count > 0)
        {
            if (que_State.Peek().nextState == E_PC_State.MOVE)
            {
                que_State.Dequeue();
            }
            else
            {
                break;
            }
        }

        WorldMap_PlayerState moveEnd = new WorldMap_PlayerState();
        moveEnd.nextState = E_PC_State.MOVE;
        moveEnd.objectID = _move.objectID;
        moveEnd.curPos = new Vector3(_move.pos.x, this.transform.position.y, _move.pos.z);
        // A zero direction marks this as the stopping move to the final position.
        moveEnd.dir = Vector2.zero;
        moveEnd.targetObject = null;

        que_State.Enqueue(moveEnd);
    }

    public override void SetSkill(MMO.ReceivePacket _skillAttack, int _skillID)
    {
        TableDataBaseCharacter tableData = TableManager.instance.tableBaseCharacter.GetData(unitData.unitId);
        if (tableData == null)
        {
            return;
        }

        // The character's demon form skill is ignored here, and so is any skill when the character
        // has no table row.
        if (tableData.demonformID == _skillID)
        {
            return;
        }

        pcState.allSkill.SkillAttack(_skillAttack, _skillID);
    }
}
