/*
 * Runs a player character's skills on the world map and routes each skill call to a matching
 * handler. Initialize clears the handler tables, registers the delegates for the character's job,
 * and caches the sibling controller and unit-data components. Each public entry point first
 * reduces the given skill ID with GetMainSkillID. It then calls the registered handler for that
 * key, or a default one when none is registered. Strike packets from the server wait in que_Packet
 * until an animation event, a deactivation or a forced flush uses them. Those paths advance
 * unitData's section and hit counters and send a strike packet when a next section begins. For
 * local players, special skills also get preloaded camera objects that SkillStart and
 * SkillDeactive switch on and off.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMO;

/// <summary>
/// Expects WorldMap_PC_Controller and WorldMap_UnitData on the same GameObject. Initialize fetches
/// both with GetComponent and most methods dereference them, so Initialize must run before any
/// other call. Skill state lives in fields shared by every skill, so only one skill is tracked at a
/// time. The currently tracked skill is the last one SkillStart or DefaultSkillAttack stored in
/// skillID.
/// </summary>
public class Worldmap_PC_AllSkill : MonoBehaviour
{
    #region Variables..

    #region Registger variable

    /// <summary>
    /// Activation handlers keyed by main skill ID, looked up by SkillStart. SkillStart always
    /// passes a null state. A key that is missing here makes SkillStart call ActiveDefault instead.
    /// </summary>
    private Dictionary<int, SkillState> dic_Active = new Dictionary<int, SkillState>(new StatesComparer());
    /// <summary>
    /// Deactivation handlers keyed by main skill ID, called from SkillDeactive with the state it
    /// receives. If a skill has no entry, DeactiveDefault runs, which resets the attack state and
    /// forces a hit event.
    /// </summary>
    private Dictionary<int, SkillState> dic_Deactive = new Dictionary<int, SkillState>(new StatesComparer());
    /// <summary>
    /// Per-frame handlers keyed by main skill ID, run by SkillUpdate. Without an entry,
    /// UpdateDefault runs, which returns to IDLE once the skill's animation state has played
    /// through once.
    /// </summary>
    private Dictionary<int, Action> dic_Update = new Dictionary<int, Action>(new StatesComparer());
    /// <summary>
    /// Outgoing-request handlers keyed by main skill ID. SendSkillPacket passes them the full skill
    /// ID it received, not the reduced key, so each handler can send the exact level or special
    /// variant.
    /// </summary>
    private Dictionary<int, SendSkill> dic_SendPacket = new Dictionary<int, SendSkill>(new StatesComparer());
    /// <summary>
    /// Handlers for the server's attack reply, keyed by main skill ID. Skills without an entry go
    /// through DefaultSkillAttack, which accepts only Receive_SkillAttack packets.
    /// </summary>
    private Dictionary<int, SkillStrikeFun> dic_SkillAttack = new Dictionary<int, SkillStrikeFun>(new StatesComparer());
    /// <summary>
    /// Handlers for the server's strike packets, keyed by main skill ID. Most archer entries queue
    /// or resolve hits themselves. Skills without an entry go through DefaultSkillStrike.
    /// </summary>
    private Dictionary<int, SkillStrikeFun> dic_SkillStrike = new Dictionary<int, SkillStrikeFun>(new StatesComparer());
    /// <summary>
    /// Camera rigs keyed by the full special skill ID, not the main ID. UpdateSpecialSkillCamera
    /// and SetSpecialSkillCamera fill it, and AcitveSpecialCamera and DeactiveSpecialCamera look it
    /// up by the current skillID.
    /// </summary>
    private Dictionary<int, SpacialDirectCamera> dic_SpecialCamera = new Dictionary<int, SpacialDirectCamera>(new StatesComparer());
    /// <summary>
    /// Time.time of the last catapult activation per catapult ID. RegistSkillArcher seeds it.
    /// ActiveCatapult writes it through the indexer, which adds a missing key instead of throwing.
    /// ResetRegist does not clear it.
    /// </summary>
    public Dictionary<int, float> dic_catapultActiveTime = new Dictionary<int, float>(new StatesComparer());

    #endregion;

    #region Property variable

    /// <summary>
    /// Animator main-state value for the running skill, from GetSkillState. SkillStart and
    /// CounterAttackHit write it to the animator; it is NONE for IDs that GetSkillState does not
    /// list.
    /// </summary>
    protected E_PC_State skillState;
    /// <summary>
    /// Animator state name that SkillStart plays and that DefaultUpdate and CounterAttackUpdate
    /// watch for completion. It is the text of the table's name_eng before the first underscore, so
    /// a name such as "Abc_2" gives "Abc".
    /// </summary>
    protected string stateName;
    /// <summary>
    /// Set by SkillStart. SkillDeactive reads it to decide whether the special-skill camera must be
    /// ended, then clears it, so the camera is ended at most once per skill.
    /// </summary>
    private bool isSpecial;
    public int skillID;
    /// <summary>
    /// Slot index whose cooldown flag InitCool sets on the controller.
    /// </summary>
    public int pressSkillIndex;
    /// <summary>
    /// Grade of the running skill. SkillStart reads it from the table and turns 0 into 3.
    /// SkillAttackExplosionArrow overwrites it with the level offset, and Explosion uses that
    /// offset to decide on marker effects.
    /// </summary>
    public int skillGrade { get; set; }
    #endregion;

    /// <summary>
    /// Reads through controller, so it throws before Initialize has assigned controller.
    /// Initialize's own call to UpdateSpecialSkillCamera comes after that assignment.
    /// </summary>
    private bool IsLocalPlayer { get { return controller.IsLocalPlayer(); } }

    #region Animation & Effect object variable

    protected Transform myTransform;
    /// <summary>
    /// Child named "SkillEffectParent", cached by Initialize and null when the child is absent.
    /// AttachProjectileAttack reads its position without a check, so projectiles need this child.
    /// Several fetch methods instead look the child up again into a local variable of the same
    /// name.
    /// </summary>
    protected Transform skillEffectParent;
    /// <summary>
    /// Effect instance set by Skill_Effect_Setting. SetKnockData and Skill_ContinuousAttack call
    /// GetComponent on it directly, so those animation events must come after at least one
    /// Skill_Effect_Setting in the same skill.
    /// </summary>
    protected Transform skillEffectTransform;
    /// <summary>
    /// Follow flags toggled by the Skill_FollowChar and Skill_RotateFollowChar events or by the
    /// effect table in Skill_Effect_Setting. DefaultUpdate copies the character's local position or
    /// yaw onto skillEffectTransform while they are set.
    /// </summary>
    protected bool isUpdatePos;
    protected bool isUpdateRot;
    /// <summary>
    /// Number of effect steps shown since the last reset. Skill_Effect_Setting increments it per
    /// step and sets it back to 0 when it shows the step whose index equals lastIndex.
    /// </summary>
    protected int effectCount;
    /// <summary>
    /// Index of the final effect step, computed in SkillStart as the count of nonzero prefab
    /// entries minus one and never below 0. Skill_Effect_Setting compares step indices against it
    /// to mark the last effect.
    /// </summary>
    protected int lastIndex;
    #endregion;

    #region Skill logic variable
    /// <summary>
    /// Range and knock values copied in SkillStart from unitData.dic_skillInfo when that map holds
    /// the skill. Otherwise they keep the previous skill's values. Range is handed to
    /// CommonSkill_World on the first effect step.
    /// </summary>
    protected float range;
    protected int isKnock;
    protected int isKnockPer;
    /// <summary>
    /// FIFO of strike packets waiting to be applied. SetSkillStrike, Strike_SpiritTornado and
    /// SkillStrikeCatapult add to it. GetSkillStrikePacket, the SkillStrike_Force variants and
    /// DeactiveSpiritTornado remove from it, and SkillAttackExplosionArrow empties it.
    /// </summary>
    protected Queue<ReceivePacket> que_Packet = new Queue<ReceivePacket>();
    /// <summary>
    /// Despite its name this is a queue. It holds the explosion arrow's follow-up strike packets:
    /// SkillStrikeExplosionArrow adds one right before calling Explosion, which takes it straight
    /// back out.
    /// </summary>
    private Queue<ReceivePacket> dic_explosionPacket = new Queue<ReceivePacket>();
    /// <summary>
    /// Chain-arrow attack packets added by SkillAttackChainArrow. They are removed either by
    /// GetSkillPacketArcherTarget or, one per call, by DeactiveChainArrow, which turns the packet
    /// into queued hits.
    /// </summary>
    protected Queue<ReceivePacket> que_archerTargetPacket = new Queue<ReceivePacket>();
    /// <summary>
    /// While true, FetchSkillObject(int) returns without spawning anything. Battle shout
    /// (non-level-3, non-special variants) and catapult set it on activation, and their
    /// deactivation handlers clear it.
    /// </summary>
    public bool animationEventSkip;
    protected WorldMap_UnitData unitData;
    protected WorldMap_PC_Controller controller;
    Animator animator { get { return controller.animator; } }
    public int slotIndex;
    protected bool noHitMonster;
    /// <summary>
    /// Count of strikes to replay. SetSkillStrike calls SkillStrike once per count after it queues
    /// a packet, leaving the count at zero.
    /// </summary>
    protected int lateSkillAttackCount;
    protected float packetWaitTime;
    /// <summary>
    /// Depth-of-field setting saved by AcitveSpecialCamera before it disables depth of field, and
    /// restored by DeactiveSpecialCamera.
    /// </summary>
    bool beforeDof;
    #endregion;

    #region CouterAttack Skill variable

    /// <summary>
    /// Per-frame routine of the counter-attack guard. ActiveCounterAttack sets it to the ready
    /// routine (local player) or the timer-only routine (others). CounterAttackHit replaces it with
    /// CounterAttackUpdate, which waits for the attack animation to finish.
    /// </summary>
    Action counterAttackUpdate;
    bool isCounterAttackMove;
    /// <summary>
    /// Roll input value (0 or 1) from the previous local frame. CounterAttackUpdateReady compares
    /// it with the current value to detect pressing and releasing, and sends move start, update and
    /// end packets on those edges.
    /// </summary>
    float counterAttackMoveValue;
    /// <summary>
    /// Time accumulated since the last position-update packet while rolling. Updates are sent once
    /// it exceeds 0.2 seconds, and it is then reset to 0.
    /// </summary>
    float counterAttakcSendMoveUpdate;
    /// <summary>
    /// Roll direction of a remote player, filled by CounterAttackMoveUpdate. The packet's x and z
    /// go into the vector's x and y. It becomes zero on a move-end packet, and that zero vector
    /// stops the remote roll in UpdateCounterAttack.
    /// </summary>
    Vector3 counterAttackMoveDirection;
    /// <summary>
    /// Becomes true when CounterAttackHit starts the counter attack, so further hits during the
    /// same guard do not restart the animation. ActiveCounterAttack clears it.
    /// </summary>
    bool isCounterAttackStart;
    /// <summary>
    /// Seconds left in the guard window. The counter-attack routines count it down by
    /// Time.deltaTime and switch to IDLE at zero. Shield charge and counter-attack activation and
    /// deactivation reset it to 5.
    /// </summary>
    float remainTime;

    #endregion;

    #region ShildCharge Skill variable

    /// <summary>
    /// Set and cleared by AniEventAttackStart and AniEvetnAttackEnd. UpdateShieldCharge steers the
    /// charge only while it is true.
    /// </summary>
    bool attack;
    /// <summary>
    /// True for the shield-charge variants that allow steering during the attack window: level 3
    /// and the three specials. ActiveShieldCharge sets it.
    /// </summary>
    bool shieldChargeException;

    #endregion;

    #region Catapult Skill variable

    /// <summary>
    /// Time.time of the last catapult request sent. SendSkillCatapult allows another request only
    /// 1.5 seconds or more after it.
    /// </summary>
    public float catapultCoolTime;
    public bool supportingFireEnd;

    #endregion;

    #region ExplosionArrow Skill variable

    /// <summary>
    /// Attack reply of the current explosion arrow, kept so that Explosion can fill in the main
    /// target's hit data. When it is null, SkillStrikeExplosionArrow applies strike packets
    /// directly instead of treating them as explosions.
    /// </summary>
    public MMO.Receive_SkillArcher_Target explosionTargetPacket { get; private set; }
    /// <summary>
    /// Step passed to Explosion: 0 for the first follow-up strike after an attack, then 1 for all
    /// later ones. Explosion spawns marker effects only at step 0.
    /// </summary>
    private int explosionArrowStepCount;

    #endregion;

    #region ChainArrow Skill variable

    /// <summary>
    /// Target object ID from the last chain-arrow attack reply, stored by SkillAttackChainArrow for
    /// outside readers.
    /// </summary>
    public uint chainArrowTargetObjectID;

    #endregion;

    #endregion;

    #region Mono

    void Awake()
    {

    }

    #endregion;

    #region Register Function

    public void RegistSendPacket()
    {
        
    }

    /// <summary>
    /// Registers the warrior handlers. Only the entry at index 4 of the table gets delegates, and
    /// the key must equal the value GetMainSkillID returns for that skill family, or the
    /// dispatchers never find it. The other warrior skills use the default handlers for every step.
    /// </summary>
    public void RegistSkillWarrior()
    {
        #region Key value

        int[] skillValue = new int[]
        {
            3109,3106,3112,
            3118,3115,
        };

        #endregion;

        // Spirit tornado customises sending, striking and ending. It has no activation or update
        // entry, so SkillStart and SkillUpdate use the defaults for it. Its strike packets are
        // queued and then applied when the skill ends.
        dic_SendPacket.Add(skillValue[4], new SendSkill(SendSkillSpiritTornado));
        dic_Deactive.Add(skillValue[4], new SkillState(DeactiveSpiritTornado));
        dic_SkillStrike.Add(skillValue[4], new SkillStrikeFun(Strike_SpiritTornado));
    }

    /// <summary>
    /// Registers the Macho handlers. Counter attack and shield charge replace activation,
    /// deactivation and per-frame update, while battle shout replaces only activation and
    /// deactivation. Every key must be the main ID of its family, because dispatch looks up
    /// GetMainSkillID's result.
    /// </summary>
    public void RegistSkillMacho()
    {
        #region Key value

        int[] skillValue = new int[]
        {
            3307,3301,3313,
            3310,3304
        };

        #endregion;

        // Counter attack owns its whole cycle: activation starts a guard window, the update runs
        // the guard or attack routine, and deactivation clears the guard flag and forces a hit
        // event.
        dic_Active.Add(skillValue[3], new SkillState(ActiveCounterAttack));
        dic_Deactive.Add(skillValue[3], new SkillState(DeactiveCounterAttack));
        dic_Update.Add(skillValue[3], new Action(UpdateCounterAttack));

        dic_Active.Add(skillValue[1], new SkillState(ActiveShieldCharge));
        dic_Deactive.Add(skillValue[1], new SkillState(DeactiveShieldCharge));
        dic_Update.Add(skillValue[1], new Action(UpdateShieldCharge));

        dic_Active.Add(skillValue[4], new SkillState(ActiveBattleShout));
        dic_Deactive.Add(skillValue[4], new SkillState(DeactiveBattleShout));
    }

    /// <summary>
    /// Registers the archer handlers. Every archer skill here has its own attack-reply handler
    /// because the replies arrive as archer-specific packet types that DefaultSkillAttack would
    /// ignore. Adding a key twice throws, which is why Initialize clears the tables first.
    /// </summary>
    public void RegistSkillArcher()
    {
        #region Key value

        int[] skillValue = new int[]
        {
            3401,3413,3407,3404,3410,
        };

        #endregion;

        dic_SkillAttack.Add(skillValue[0], new SkillStrikeFun(SkillAttack_ArrowRain));
        dic_SendPacket.Add(skillValue[0], new SendSkill(SendSkillArrowRain));

        //Catapult

        dic_Active.Add(skillValue[1], new SkillState(ActiveCatapult));
        // The catapult's deactivation clears animationEventSkip, which SkillAttackCatapult set so
        // that animation events do not spawn effects while the gimmick handles the shot.
        dic_Deactive.Add(skillValue[1], new SkillState(DeactiveCatapult));
        dic_SkillAttack.Add(skillValue[1], new SkillStrikeFun(SkillAttackCatapult));
        dic_SkillStrike.Add(skillValue[1], new SkillStrikeFun(SkillStrikeCatapult));
        dic_SendPacket.Add(skillValue[1], new SendSkill(SendSkillCatapult));

        //Supportin Fire

        dic_SkillAttack.Add(skillValue[2], new SkillStrikeFun(SkillAttackSupportingArrow));
        // Supporting fire resolves its strike packets at once in SkillStrikeSupportingArrow
        // instead of queuing them. It has no activation or deactivation entry, so the defaults run
        // for those steps.
        dic_SkillStrike.Add(skillValue[2], new SkillStrikeFun(SkillStrikeSupportingArrow));
        dic_SendPacket.Add(skillValue[2], new SendSkill(SendSkillSupportingArrow));

        // Explosion Arrow

        dic_SkillAttack.Add(skillValue[3], new SkillStrikeFun(SkillAttackExplosionArrow));
        // Explosion arrow strikes go through SkillStrikeExplosionArrow, which either applies hits
        // directly or runs the Explosion sequence, depending on whether an explosion attack reply
        // is stored.
        dic_SkillStrike.Add(skillValue[3], new SkillStrikeFun(SkillStrikeExplosionArrow));
        dic_SendPacket.Add(skillValue[3], new SendSkill(SendSkillExplosionArrow));

        // Chain Arrow

        dic_SkillAttack.Add(skillValue[4], new SkillStrikeFun(SkillAttackChainArrow));
        // Chain arrow has no strike handler, so its strike packets go through DefaultSkillStrike.
        // Its deactivation turns the queued attack packet into hits.
        dic_Deactive.Add(skillValue[4], new SkillState(DeactiveChainArrow));
        dic_SendPacket.Add(skillValue[4], new SendSkill(SendSkillChainArrow));



        // Clear comes before the Adds because Dictionary.Add throws on an existing key, and
        // ResetRegist does not clear this map. Without it a second Initialize for an archer would
        // fail here.
        dic_catapultActiveTime.Clear();
        dic_catapultActiveTime.Add(3413, 0);
        dic_catapultActiveTime.Add(3414, 0);
        dic_catapultActiveTime.Add(3415, 0);
    }

    /// <summary>
    /// Registers the sorcerer handlers. Only the entry at index 0 gets a strike handler, so every
    /// other sorcerer skill uses the defaults.
    /// </summary>
    public void RegistSkillSorcerer()
    {
        #region Key value

        int[] skillValue = new int[]
        {
            3513,3501,3504,3507,3510,
        };

        #endregion;

        dic_SkillStrike.Add(skillValue[0], new SkillStrikeFun(SkillStrikeJudgement));
    }

    /// <summary>
    /// Empties every handler table so the Regist methods can Add again without duplicate-key
    /// exceptions. Camera entries are dropped from the map without their GameObjects being
    /// destroyed, and dic_catapultActiveTime is left as it is.
    /// </summary>
    public void ResetRegist()
    {
        dic_Active.Clear();
        dic_Deactive.Clear();
        dic_SkillAttack.Clear();
        dic_SkillStrike.Clear();
        dic_Update.Clear();
        dic_SendPacket.Clear();
        dic_SpecialCamera.Clear();
    }

    #endregion;

    #region Skill List function

    /// <summary>
    /// Prepares the component for a job. It resets and registers the handler tables (a job ID
    /// outside the four cases registers nothing, so every call then uses the defaults), then caches
    /// the components and the effect parent. It builds the special cameras last, because that step
    /// reads both controller and unitData.
    /// </summary>
    public void Initialize(int _jobID)
    {
        ResetRegist();

        switch ((JobType)_jobID)
        {
            case JobType.warrior:
                {
                    RegistSkillWarrior();
                }
                break;
            case JobType.Macho:
                {
                    RegistSkillMacho();
                }
                break;
            case JobType.archer:
                {
                    RegistSkillArcher();
                }
                break;
            case JobType.sorcerer:
                {
                    RegistSkillSorcerer();
                }
                break;
        }

        controller = GetComponent<WorldMap_PC_Controller>();
        unitData = GetComponent<WorldMap_UnitData>();
        myTransform = transform;
        skillEffectParent = transform.Find("SkillEffectParent");
        UpdateSpecialSkillCamera();
    }

    /// <summary>
    /// Entry point for a skill key press. It first turns the character toward the controller's
    /// current target (LookLookTarget with null), then hands the full skill ID to the registered
    /// sender. Skills without one go straight to the plain attack packet. For example, any level or
    /// special variant of spirit tornado reduces to the same key and reaches
    /// SendSkillSpiritTornado.
    /// </summary>
    public void SendSkillPacket(int _skillID)
    {
        LookTarget(null);
        int _mainSkillID = GetMainSkillID(_skillID);
        if (dic_SendPacket.ContainsKey(_mainSkillID))
        {
            dic_SendPacket[_mainSkillID](_skillID);
        }
        else
        {
            controller.pcState.SendSkillAttackPacket(_skillID);
        }
    }

    /// <summary>
    /// Applies the server's attack reply for a skill. The handler is chosen by main ID, and
    /// DefaultSkillAttack gets the full ID so it can store it in skillID and find the skill's slot.
    /// </summary>
    public void SkillAttack(ReceivePacket _packet, int _skillID)
    {
        int _mainID = GetMainSkillID(_skillID);
        if (dic_SkillAttack.ContainsKey(_mainID))
        {
            dic_SkillAttack[_mainID](_packet);
        }
        else
        {
            DefaultSkillAttack(_packet, _skillID);
        }
    }

    /// <summary>
    /// Applies a server strike packet. The handler is chosen by main ID, and DefaultSkillStrike
    /// receives only the packet, reading the skill ID from the packet itself.
    /// </summary>
    public void SkillStrike(ReceivePacket _packet, int _skillID)
    {
        int _mainID = GetMainSkillID(_skillID);
        if (dic_SkillStrike.ContainsKey(_mainID))
        {
            dic_SkillStrike[_mainID](_packet);
        }
        else
        {
            DefaultSkillStrike(_packet);
        }
    }

    /// <summary>
    /// Begins a skill on the local model: it records the ID and table data, plays the animation,
    /// and runs the activation handler. Activation handlers rely on the fields set first, such as
    /// skillID, unitData.currentUseSkillID, skillState and stateName. A skill ID missing from the
    /// table stops the call before any field changes.
    /// </summary>
    public void SkillStart(int _skillID, bool _isSpecial)
    {
        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skillID);
        if (skillInfo == null)
        {
            return;
        }

        skillID = _skillID;
        if (unitData != null)
        {
            // Records the skill on unitData as well as in skillID, so that SkillStrike and the
            // section counters read the same ID that this call plays.
            unitData.currentUseSkillID = skillID = _skillID;

            if (unitData.dic_skillInfo.ContainsKey(skillID))
            {
                range = unitData.dic_skillInfo[skillID].range;
                isKnock = unitData.dic_skillInfo[skillID].isKnock;
                isKnockPer = unitData.dic_skillInfo[skillID].isKnockPer;
            }
        }

        // A grade of 0 from the table is treated as 3.
        skillGrade = skillInfo.skill_grade;
        if (skillGrade == 0)
        {
            skillGrade = 3;
        }
        
                

        // Keeps the text before the first underscore as the animator state name. A name with no
        // underscore is used whole.
        string[] skillName = skillInfo.name_eng.Split('_');
        stateName = skillName[0];

        int maxCount = 0;

        // Counts nonzero prefab entries without regard to their position. For example, three
        // entries with one zero give maxCount 2 and lastIndex 1, so Skill_Effect_Setting treats
        // index 1 as the last effect.
        for (int i = 0; i < skillInfo.prefabs.Count; i++)
        {
            if (skillInfo.prefabs[i] != 0)
            {
                maxCount++;
            }
        }

        lastIndex = maxCount - 1;
        if (lastIndex < 0)
        {
            lastIndex = 0;
        }

        isSpecial = _isSpecial;

        skillState = GetSkillState(skillID);

        {
            int _mainSkillID = GetMainSkillID(skillID);

            // Counter attack skips the animation here. It starts in a guard pose, and
            // CounterAttackHit plays the attack animation later with the same three animator
            // calls.
            if (_mainSkillID != (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK1)
            {
                // The table stores the blend value multiplied by 10000, so 15000 becomes 1.5. Play
                // restarts the state at time 0, so DefaultUpdate's completion check measures this
                // run and not a previous one.
                float animValue = (float)skillInfo.animationParamater / 10000.0f;
                animator.SetFloat("SkillState", animValue);
                animator.SetInteger(controller.hashData.paramMainState, (int)skillState);
                animator.Play(stateName, 0, 0);
            }
        }

        // For the local player, hides a quest-guide entry, using a different guide ID for special
        // and normal skills.
        if (QuestGuideManager.instance != null && IsLocalPlayer)
        {
            if (isSpecial)
            {
                QuestGuideManager.instance.Exception_ShowGuideUI(false, 30208);
            }
            else
            {
                QuestGuideManager.instance.Exception_ShowGuideUI(false, 30204);
            }
        }

        int _ID = GetMainSkillID(skillID);
        if (dic_Active.ContainsKey(_ID))
        {
            // SkillStart always passes null here. ActiveDefault returns at once on null, so skills
            // without an activation handler get no extra setup.
            dic_Active[_ID](null);
        }
        else
        {
            ActiveDefault(null);
        }
    }

    /// <summary>
    /// Ends the running skill. It first drops pending move packets and ends the special camera
    /// while skillID still names the skill, then runs the deactivation handler chosen by that same
    /// main ID.
    /// </summary>
    public void SkillDeactive(WorldMap_PlayerState _state)
    {
        controller.RemoveMovePacket();

        if (isSpecial)
        {
            DeactiveSpecialCamera();
            isSpecial = false;
        }

        int _ID = GetMainSkillID(skillID);
        if (dic_Deactive.ContainsKey(_ID))
        {
            dic_Deactive[_ID](_state);
        }
        else
        {
            DeactiveDefault(_state);
        }
    }

    /// <summary>
    /// Called each frame while a skill runs. It dispatches on the current skillID, so it follows
    /// whatever SkillStart or DefaultSkillAttack last stored.
    /// </summary>
    public void SkillUpdate()
    {
        int _ID = GetMainSkillID(skillID);
        if (dic_Update.ContainsKey(_ID))
        {
            dic_Update[_ID]();
        }
        else
        {
            UpdateDefault();
        }
    }

    /// <summary>
    /// Turns the character toward a target, or toward the controller's target when none is given.
    /// The height difference is zeroed so the turn is horizontal only. With no target at all it
    /// looks along its own forward vector. Only the local player updates the target marker.
    /// </summary>
    public void LookTarget(Transform _target)
    {
        Transform target = _target;

        if (target == null)
        {
            target = controller.GetTargetMonster();
        }

        Vector3 targetPos = transform.forward;

        if (target != null)
        {
            targetPos = target.position - transform.position;
            targetPos.y = 0;
        }

        transform.rotation = Quaternion.LookRotation(targetPos, Vector3.up);

        if (controller.IsLocalPlayer())
        {
            controller.UpdateTargetEffect(target);
        }
    }

    #endregion;

    #region Animation Event Function

    /// <summary>
    /// Copies knock values onto the CommonSkill of the current effect. It needs
    /// skillEffectTransform to be set already, and does nothing if the effect has no CommonSkill.
    /// </summary>
    public void SetKnockData(int _knock, int per)
    {
        CommonSkill skill = skillEffectTransform.GetComponent<CommonSkill>();

        if (skill == null)
        {
            return;
        }

        skill.isknock = _knock;
        skill.isknockper = per;
    }

    /// <summary>
    /// 각 데이터에 맞는 외형을 바탕으로 상태 업데이트 하는 것.
    /// </summary>
    void DefaultUpdate()
    {
        // Returns the character to IDLE once the skill's animation state has played through once
        // (normalized time 1 or more). While the animator is in another state the check does
        // nothing. Effect following happens on every call regardless.
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName(stateName))
        {
            if (info.normalizedTime >= 1.0f)
            {

                controller.pcState.ChangeState(E_PC_State.IDLE);
            }
        }

        if (skillEffectTransform != null && isUpdatePos)
        {
            skillEffectTransform.localPosition = myTransform.localPosition;
        }

        if (skillEffectTransform != null && isUpdateRot)
        {
            // Builds a rotation from only the y and w components of the character's local
            // rotation, so the effect takes the yaw and drops pitch and roll.
            skillEffectTransform.localRotation = new Quaternion(0, myTransform.localRotation.y,
                                                        0, myTransform.localRotation.w);
        }
    }

    /// <summary>
    /// 스킬 외형의 정보값을 적용시키는 것.
    /// </summary>
    public void Skill_Effect_Setting(int skillIndex)
    {
        // Animation event that shows effect step skillIndex of the current skill. It fetches the
        // skill's effect object, activates the step through unitData, and applies that step's
        // transform and follow flags from the effect table. Nothing happens when effects are
        // hidden, when no prefab is returned, or when the index has no matching child.
        if (controller == null || controller.IsEffectVisible() == false)
        {
            return;
        }

        bool last = false;

        if (skillIndex == lastIndex)
        {
            last = true;
        }

        GameObject targetObject = null;

        if (unitData != null && controller.IsEffectVisible())
        {
            // The prefab fetched here becomes skillEffectTransform, which later events such as
            // Skill_ContinuousAttack and SetKnockData depend on.
            targetObject = unitData.FetchPrefab(skillID, 1);
        }

        if (targetObject == null)
        {
            return;
        }

        if (unitData != null && skillEffectParent != null)
        {
            unitData.SetActiveSkill_Character(skillID, skillEffectParent.position,
                transform.rotation, true, skillIndex, last, true);
        }

        skillEffectTransform = targetObject.transform;

        CommonSkill_World skill = skillEffectTransform.GetComponent<CommonSkill_World>();

        // Each effect step is a child of the effect object at the same index. An index beyond the
        // child count skips all the table-driven setup below.
        if (skill != null && skillIndex < skill.transform.childCount)
        {
            Transform target = skill.transform.GetChild(skillIndex);

            TableDataSkillInfo skillinfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
            if (skillinfo != null)
            {
                UnitData unit = GetComponent<UnitData>();

                // Only the first step activates the skill object for the owner and passes the
                // stored range with the "Enemy" tag, so later steps reuse that setup.
                if(skillIndex == 0)
                {
                    if (unit != null)
                    {
                        skill.Activate(unit);
                        skill.SetCommonSkillData(range, "Enemy");
                    }
                }


                if (target != null)
                {
                    EffectTransform(target, skillIndex);
                }

                effectCount++;

                TableDataBaseInfoSkillEffect skillEffect = null;
                // The bounds check keeps an index past the prefab list from throwing. In that case
                // the follow flags keep whatever state they had.
                if (skillinfo.prefabs.Count > skillIndex)
                {
                    skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(skillinfo.prefabs[skillIndex]);
                }

                if (skillEffect != null)
                {
                    // The effect table decides per step whether the effect tracks the character's
                    // position and rotation. DefaultUpdate applies this through isUpdatePos and
                    // isUpdateRot.
                    if (skillEffect.body_follow)
                    {
                        Skill_FollowChar_Start();
                    }
                    else
                    {
                        Skill_FollowChar_End();
                    }

                    if (skillEffect.rotation_follow)
                    {
                        Skill_RotateFollowChar_Start();
                    }
                    else
                    {
                        Skill_RotateFollowChar_End();
                    }
                }

                // Ending on the final step resets the counter for the next cast. lastIndex comes
                // from SkillStart's count of nonzero prefabs.
                if (skillIndex == lastIndex)
                {
                    effectCount = 0;
                }

            }
        }
    }

    /// <summary>
    /// 각 스킬 외형에서 적용되는 존재하는 타임라인 정보를 바탕으로 생성되는 것.
    /// </summary>
    /// <param name="effect_index_">캐릭터에 사용되는 스킬 타임라인의 인덱스</param>
    public void FetchSkillObject(int effect_index_)
    {
        // Animation event that spawns the skill object for one effect index and fires each enabled
        // SkillObject on it. It is skipped while animationEventSkip is set. The index must be
        // below the prefab count, and the effect row must exist, because both are used without
        // checks.
        if (animationEventSkip)
        {
            return;
        }

        // This local variable hides the cached field and is looked up again on each event.
        Transform skillEffectParent = transform.Find("SkillEffectParent");

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        if (skillInfo != null && skillEffectParent != null && skillInfo.prefabs.Count > 0)
        {
            TableDataBaseInfoSkillEffect skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[effect_index_]);
            // The pool key is the last segment of the prefab path, so "A/B/Name" is fetched as
            // "Name".
            string[] skillEffectName = skillEffect.prefab_path.Split('/');

            GameObject effectObject = controller.FetchEffect(skillEffectName[skillEffectName.Length - 1],
                skillEffectParent.position, transform.rotation, false);

            if (effectObject != null)
            {
                SkillObject[] skillObjects = effectObject.GetComponents<SkillObject>();

                WorldMap_UnitData owner = GetComponent<WorldMap_UnitData>();

                for (int i = 0; i < skillObjects.Length; i++)
                {
                    if (skillObjects[i] != null && skillObjects[i].enabled == true)
                    {
                        skillObjects[i].Activate(owner);
                        skillObjects[i].SetData(transform.forward);
                        skillObjects[i].SetSkillInfo(skillID);
                        skillObjects[i].Fire(0);
                    }
                }

                // The table offset is rotated into the character's facing and added after the
                // objects have fired, so the fire logic runs from the parent position.
                effectObject.transform.position += transform.rotation * skillEffect.position;

                // skillObject가 없는 경우 강제로 해제해주자.
                if (skillObjects.Length == 0)
                {
                    EffectManager.instance.Release(skillEffectName[skillEffectName.Length - 1], effectObject);
                }
            }
            else
            {
                // When the pool returns nothing, the hit is forced so that the pending hit is not
                // lost with the missing object.
                HitEventForce();
            }
        }
    }

    /// <summary>
    /// Variant for skills that fire at a given object. It always uses the first prefab entry,
    /// passes the object ID to each SkillObject before Fire, and does not check animationEventSkip.
    /// </summary>
    public void FetchSkillObject(uint _objectID)
    {
        Transform skillEffectParent = transform.Find("SkillEffectParent");

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        if (skillInfo != null && skillEffectParent != null && skillInfo.prefabs.Count > 0)
        {
            TableDataBaseInfoSkillEffect skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[0]);
            string[] skillEffectName = skillEffect.prefab_path.Split('/');

            if (skillEffectParent == null)
            {
                skillEffectParent = transform;
            }

            GameObject effectObject = controller.FetchEffect(skillEffectName[skillEffectName.Length - 1],
                skillEffectParent.position, transform.rotation, false);

            if (effectObject != null)
            {
                SkillObject[] skillObjects = effectObject.GetComponents<SkillObject>();

                WorldMap_UnitData owner = GetComponent<WorldMap_UnitData>();

                for (int i = 0; i < skillObjects.Length; i++)
                {
                    if (skillObjects[i] != null && skillObjects[i].enabled == true)
                    {
                        skillObjects[i].Activate(owner);
                        skillObjects[i].SetData(transform.forward);
                        skillObjects[i].SetSkillInfo(skillID);
                        skillObjects[i].SetObjectID(_objectID);
                        skillObjects[i].Fire(0);
                    }
                }

                effectObject.transform.position += transform.rotation * skillEffect.position;
            }
            else
            {
                HitEventForce();
            }
        }
    }

    /// <summary>
    /// Spawns the area object of a buff skill that lasts _duration. It reads prefab index 1, so the
    /// skill's row needs at least two prefab entries. It fires only when the owner's unit data is
    /// present.
    /// </summary>
    public void CreateZoneBuffObject(int _skillID, float _duration)
    {
        Transform skillEffectParent = transform.Find("SkillEffectParent");

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skillID);
        if (skillEffectParent != null && skillInfo != null && skillInfo.prefabs != null && skillInfo.prefabs.Count > 0)
        {
            TableDataBaseInfoSkillEffect skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[1]);

            if (skillEffect != null && controller != null)
            {
                string[] skillEffectName = skillEffect.prefab_path.Split('/');

                GameObject effectObject = controller.FetchEffect(skillEffectName[skillEffectName.Length - 1],
                    skillEffectParent.position, transform.rotation, false);

                if (effectObject != null)
                {
                    SkillObject[] skillObjects = effectObject.GetComponents<SkillObject>();

                    WorldMap_UnitData owner = GetComponent<WorldMap_UnitData>();

                    for (int i = 0; i < skillObjects.Length; i++)
                    {
                        if (skillObjects[i] != null && skillObjects[i].enabled == true && owner != null)
                        {
                            skillObjects[i].Activate(owner);
                            skillObjects[i].SetData(transform.forward);
                            skillObjects[i].SetSkillInfo(_skillID);
                            // The lifetime from the caller decides how long the zone stays, in
                            // place of any default on the object.
                            skillObjects[i].SetLifeTime(_duration);
                            skillObjects[i].Fire(0);
                        }
                    }

                    effectObject.transform.position += transform.rotation * skillEffect.position;

                    // skillObject가 없는 경우 강제로 해제해주자.
                    if (skillObjects.Length == 0)
                    {
                        if (EffectManager.instance != null)
                        {
                            EffectManager.instance.Release(skillEffectName[skillEffectName.Length - 1], effectObject);
                        }                        
                    }
                }
                else
                {
                    HitEventForce();
                }
            }
        }
    }

    /// <summary>
    /// 스킬 애니메이션에 삽입된 투사체로 추가되는 스킬 타임라인에 발생하는 스킬 오브젝트 정보를 생성하는 것.
    /// </summary>
    /// <param name="type">생성되는 스킬 오브젝트의 타입</param>
    public void AttachProjectileAttack(EffectType type)
    {
        // Animation event that spawns a projectile of the given effect type from skillEffectParent
        // and fires it forward. InitProjectile runs before Activate, so the type is set before the
        // owner binding. A failed fetch forces the hit instead.
        GameObject targObject = controller.FetchEffect(type, skillEffectParent.position, transform.rotation, true);
        if (targObject != null)
        {
            SkillObject[] skillObjs = targObject.GetComponents<SkillObject>();

            for (int i = 0; i < skillObjs.Length; i++)
            {
                if (skillObjs[i] != null && skillObjs[i].enabled == true)
                {
                    WorldMap_UnitData owner = GetComponent<WorldMap_UnitData>();
                    if (owner != null)
                    {
                        skillObjs[i].InitProjectile(type, -1f);
                        skillObjs[i].Activate(owner);
                        skillObjs[i].SetData(transform.forward);
                        skillObjs[i].SetSkillInfo(skillID);
                        skillObjs[i].Fire(0);
                    }
                }
            }
        }
        else
        {
            HitEventForce();
        }
    }

    /// <summary>
    /// The angle argument is not used. Each call counts as one hit of the current section through
    /// SkillStrike.
    /// </summary>
    public void Skill_OneAttack(float angle)
    {
        SkillStrike();
    }

    /// <summary>
    /// Passes the hit count to the current effect's CommonSkill_World. skillEffectTransform must
    /// already be set by Skill_Effect_Setting.
    /// </summary>
    public void Skill_ContinuousAttack(int hitCount)
    {
        CommonSkill_World skill = skillEffectTransform.GetComponent<CommonSkill_World>();

        if (skill != null)
        {
            skill.PlayContinuousAttack(hitCount);
        }
    }

    /// <summary>
    /// Releases one child effect of the current skill through the UnitData component, which is a
    /// different type from the cached WorldMap_UnitData.
    /// </summary>
    public void Skill_FxRelease(int childIndex)
    {
        UnitData unit = GetComponent<UnitData>();
        unit.NowReleaseSkill(skillID, childIndex);
    }

    /// <summary>
    /// The four follow events below only toggle flags. DefaultUpdate does the actual following on
    /// later frames.
    /// </summary>
    public void Skill_FollowChar_Start()
    {
        isUpdatePos = true;
    }

    public void Skill_FollowChar_End()
    {
        isUpdatePos = false;
    }

    public void Skill_RotateFollowChar_Start()
    {
        isUpdateRot = true;
    }

    public void Skill_RotateFollowChar_End()
    {
        isUpdateRot = false;
    }
    #endregion;

    /// <summary>
    /// 단순 스킬 맞아야하는 순간을 알려주는 것
    /// </summary>
    public virtual void SkillHit(bool _callScrpit = true)
    {
        // The argument is ignored, and every call counts as one hit through SkillStrike.
        SkillStrike();
    }

    /// <summary>
    /// 스킬 피격의 단순 수치 + 클라적 수치 처리.
    /// </summary>
    public void SkillStrike()
    {
        // Counts one hit toward the current section and notifies the controller. When the count
        // reaches the section's total and the next section has hits, it sends a strike packet and
        // starts that section at zero. Example with sections [2,3]: the second call reaches 2,
        // section 1 has 3, so a packet goes out and the counters become section 1, count 0. After
        // section 1 reaches 3 with no further section, nothing is sent and the count keeps rising.
        unitData.currentSkillHitCount++;
        controller.ObjectHit(false);

        int maxCount = TableManager.instance.GetCurSectionHitCount(
            unitData.currentUseSkillID,
            unitData.currentSkillSection);

        if (unitData.currentSkillHitCount >= maxCount)
        {
            int nextSectionNum = unitData.currentSkillSection + 1;

            int nextSectionHitCount = TableManager.instance.GetCurSectionHitCount(
                unitData.currentUseSkillID,
                nextSectionNum);

            if (nextSectionHitCount > 0)
            {
                controller.pcState.SendSkillStrikePacket(skillID);

                unitData.currentSkillSection = nextSectionNum;
                unitData.currentSkillHitCount = 0;
            }
        }
    }

    /// <summary>
    /// Same section counting as SkillStrike, but a completed section sends the targeted strike
    /// packet instead of the plain one.
    /// </summary>
    public void SkillArrowRainSecondPacket()
    {
        unitData.currentSkillHitCount++;
        controller.ObjectHit(false);

        int maxCount = TableManager.instance.GetCurSectionHitCount(
            unitData.currentUseSkillID,
            unitData.currentSkillSection);

        if (unitData.currentSkillHitCount >= maxCount)
        {
            int nextSectionNum = unitData.currentSkillSection + 1;

            int nextSectionHitCount = TableManager.instance.GetCurSectionHitCount(
                unitData.currentUseSkillID,
                nextSectionNum);

            if (nextSectionHitCount > 0)
            {
                controller.pcState.SendTargetSkillStrikePacket(skillID);

                unitData.currentSkillSection = nextSectionNum;
                unitData.currentSkillHitCount = 0;
            }
        }
    }

    /// <summary>
    /// Applies every queued strike packet at once, for when the remaining hits must land without
    /// waiting for animation events. For each packet it plays the hits left in the current section.
    /// When the section fills, it advances (sending a strike packet) or wraps at section 5, and
    /// then drops the packet. Example with sections [3,2], section 0 and 1 hit done: remainCount is
    /// 2, the second hit fills the section, a packet is sent, and the state becomes section 1,
    /// count 0.
    /// </summary>
    public void SkillStrike_Force()
    {
        int iterator = que_Packet.Count;

        for (int i = 0; i < iterator; i++)
        {
            Receive_SkillStrike skillStrikePacket = que_Packet.Peek() as Receive_SkillStrike;

            if (skillStrikePacket == null)
            {
                continue;
            }

            int[] hitCount = GetSkillHitCount(skillID);
            if (hitCount == null)
            {
                continue;
            }

            // Both the total and the remainder are read before any hit is counted, so the loop
            // below runs exactly the hits this section still owes.
            int hitCountInThisSection = hitCount[unitData.currentSkillSection];

            unitData.currentUseSkillID = skillID;

            int remainCount = hitCount[unitData.currentSkillSection] - unitData.currentSkillHitCount;


            // A section that is already full has nothing left to apply, so its packet is dropped
            // without hits.
            if(remainCount <= 0 && que_Packet.Count > 0)
            {
                que_Packet.Dequeue();
            }

            // 일반적으로 맞았을 때.
            for (int k = 0; k < remainCount; k++)
            {
                if (skillStrikePacket.lst_info.Count == 0)
                {
                    // A strike with no targets still counts as hits. UpdateNoHit handles the
                    // section change, and once it reports a full section the packet is dropped and
                    // the remaining iterations are skipped.
                    if (UpdateNoHit(skillStrikePacket.skillID))
                    {
                        que_Packet.Dequeue();
                        break;
                    }
                }
                else
                {
                    unitData.currentSkillHitCount++;

                    // Each hit is reported to both the monster and the player side with its number
                    // in the section, so the receivers can split damage across the section's hits.
                    WorldMap_FieldManager.instance.MonsterSkillAttackHits(skillStrikePacket, skillID, unitData.currentSkillHitCount, hitCountInThisSection, 0, IsLocalPlayer);
                    WorldMap_FieldManager.instance.PlayerSkillAttackHits(skillStrikePacket, skillID, unitData.currentSkillHitCount, hitCountInThisSection);

                    if (unitData.currentSkillHitCount == hitCountInThisSection)
                    {
                        int nextSectionNum = unitData.currentSkillSection + 1;

                        // if there is a skill in this attack next section
                        if (nextSectionNum < hitCount.Length && hitCount[nextSectionNum] > 0 && nextSectionNum < 5)
                        {
                            controller.pcState.SendSkillStrikePacket(skillID);

                            unitData.maxHitCount = hitCount[nextSectionNum];
                            unitData.currentSkillSection = nextSectionNum;
                            unitData.currentSkillHitCount = 0;
                        }
                        else if(nextSectionNum >= 5)
                        {
                            unitData.maxHitCount = 0;
                            unitData.currentSkillSection = 0;
                            unitData.currentSkillHitCount = 0;
                        }

                        que_Packet.Dequeue();
                    }
                }
            }
        }
    }


    /// <summary>
    /// SkillStrike_Force() without sending the strike packet.
    /// </summary>
    public void SkillStrike_Force_NoSendPacket()
    {
        // Same flush as SkillStrike_Force, but no strike packet is sent when a section advances.
        // Use it when the server must not receive a follow-up request.
        int iterator = que_Packet.Count;

        for (int i = 0; i < iterator; i++)
        {
            Receive_SkillStrike skillStrikePacket = que_Packet.Peek() as Receive_SkillStrike;

            if (skillStrikePacket == null)
            {
                continue;
            }

            int[] hitCount = GetSkillHitCount(skillID);
            if (hitCount == null)
            {
                continue;
            }

            int hitCountInThisSection = hitCount[unitData.currentSkillSection];

            unitData.currentUseSkillID = skillID;

            int remainCount = hitCount[unitData.currentSkillSection] - unitData.currentSkillHitCount;


            if (remainCount <= 0 && que_Packet.Count > 0)
            {
                que_Packet.Dequeue();
            }

            // 일반적으로 맞았을 때.
            for (int k = 0; k < remainCount; k++)
            {
                if (skillStrikePacket.lst_info.Count == 0)
                {
                    if (UpdateNoHit(skillStrikePacket.skillID, false))
                    {
                        // without sending packet
                        que_Packet.Dequeue();
                        break;
                    }
                }
                else
                {
                    unitData.currentSkillHitCount++;

                    WorldMap_FieldManager.instance.MonsterSkillAttackHits(skillStrikePacket, skillID, unitData.currentSkillHitCount, hitCountInThisSection, 0, IsLocalPlayer);
                    WorldMap_FieldManager.instance.PlayerSkillAttackHits(skillStrikePacket, skillID, unitData.currentSkillHitCount, hitCountInThisSection);

                    if (unitData.currentSkillHitCount == hitCountInThisSection)
                    {
                        int nextSectionNum = unitData.currentSkillSection + 1;

                        // if there is a skill in this attack next section
                        if (nextSectionNum < hitCount.Length && hitCount[nextSectionNum] > 0 && nextSectionNum < 5)
                        {
                            unitData.maxHitCount = hitCount[nextSectionNum];
                            unitData.currentSkillSection = nextSectionNum;
                            unitData.currentSkillHitCount = 0;
                        }
                        else if (nextSectionNum >= 5)
                        {
                            unitData.maxHitCount = 0;
                            unitData.currentSkillSection = 0;
                            unitData.currentSkillHitCount = 0;
                        }

                        que_Packet.Dequeue();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when no skill is recorded. Otherwise it returns the sum of all section hit counts
    /// minus unitData.currentSkillHitCount, which is the count within the current section.
    /// </summary>
    private int GetRemainAttackCount()
    {
        if (unitData.currentUseSkillID == 0)
        {
            return 0;
        }

        int curSkillTotalHitCount = GetSkillHitCountAllSum(unitData.currentUseSkillID);

        return curSkillTotalHitCount - unitData.currentSkillHitCount;
    }

    /// <summary>
    /// 다른 유저에게 스킬이 메시지가 왔을 때 패킷으로 몬스터에게 정보를 전송하며 디펜스정보 매니저에 스킬 정보를 전달해 피격 당하는 걸 알려주는 것.
    /// </summary>
    public void Strike(Receive_SkillStrike _strike)
    {
        // Turns a strike received from another player's skill into queued hits. It builds hit info
        // aimed at the controller's target and, for each target, adds the detail sectionHitCount
        // times with UpdateHP given the hit number, so the packet's result is split across the
        // section's hits. Example with 3 hits: each target gets three entries for j = 0, 1 and 2.
        // It stops early when the section count is 0.
        if (_strike == null)
        {
            return;
        }

        int sectionHitCount = TableManager.instance.GetCurSectionHitCount(_strike.skillID, unitData.currentSkillSection);

        if (sectionHitCount == 0)
        {
            return;
        }

        WorldMap_MonsterManager.WorldMap_HitInfo hitInfo = new WorldMap_MonsterManager.WorldMap_HitInfo(_strike,
                                                                                                    sectionHitCount,
                                                                                                    WorldMap_FieldManager.instance.GetTargetObjectID(controller.target));

        int maxCount = TableManager.instance.GetCurSectionHitCount(hitInfo.skillID, unitData.currentSkillSection);

        if (maxCount == 0)
        {
            return;
        }

        for (int i = 0; i < hitInfo.lst_HitDetail.Count; i++)
        {
            for(int j = 0; j < sectionHitCount; j++)
            {
                WorldMap_MonsterManager.WorldMap_HitInfo_Detail detail = hitInfo.lst_HitDetail[i];

                detail.UpdateHP(j, sectionHitCount);

                WorldMap_FieldManager.instance.AddHit(detail);
            }
        }

        if (controller == null)
        {
            controller = GetComponent<WorldMap_PC_Controller>();
        }

        // Hands the hit info to the controller, which keeps it as the record of what this attack
        // struck.
        controller.SaveHitTarget(hitInfo);
    }

    /// <summary>
    /// Queues a strike packet, then replays any strikes counted in lateSkillAttackCount. Packets
    /// that arrive while the GameObject is inactive are dropped, and they are neither queued nor
    /// replayed.
    /// </summary>
    public virtual void SetSkillStrike(ReceivePacket _packet)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }
        
        que_Packet.Enqueue(_packet);

        if (lateSkillAttackCount > 0)
        {
            for (int i = lateSkillAttackCount; i > 0; --i)
            {
                SkillStrike();
                lateSkillAttackCount--;
            }
        }
    }

    /// <summary>
    /// Counts one hit of a strike with no targets. When the count equals the section total, it
    /// moves to the next section. If that section exists below 5 and has hits, it optionally sends
    /// a strike packet and resets the counters. Returns true whenever a section was completed.
    /// Example with sections [2,0]: the second call moves to section 1, sends nothing because
    /// section 1 has 0 hits, and returns true. The skill needs hit-count data, because the array is
    /// used unchecked.
    /// </summary>
    private bool UpdateNoHit(int _skillID, bool _isSendPacket = true)
    {
        int[] hitCount = GetSkillHitCount(_skillID);

        unitData.currentSkillHitCount++;

        if (unitData.currentSkillHitCount == hitCount[unitData.currentSkillSection])
        {
            int nextSectionNum = ++unitData.currentSkillSection;

            if (nextSectionNum < 5 && hitCount[nextSectionNum] > 0)
            {
                if (_isSendPacket)
                {
                    controller.pcState.SendSkillStrikePacket(skillID);
                }

                unitData.maxHitCount = hitCount[nextSectionNum];
                unitData.currentSkillSection = nextSectionNum;
                unitData.currentSkillHitCount = 0;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 각 스킬들의 공격을 처리하는 함수 (SkillStruck에 의해 처리됨, 별도의 처리가 없다면 sendskillstruck에서 처리 - struck시에 처리하는건 아님)
    /// </summary>
    public ReceivePacket GetSkillStrikePacket()
    {
        // Takes the next queued strike packet for an animation event and counts one hit. A packet
        // whose skill has no hit-count data is dropped and null is returned. The section advances,
        // with a strike packet, on any call where a next section with hits exists, without
        // comparing against the current section's total. Example with sections [1,2]: the first
        // call sends a packet and moves to section 1, count 0.
        if (que_Packet.Count == 0)
        {
            return null;
        }

        Receive_SkillStrike p = que_Packet.Peek() as Receive_SkillStrike;

        if (p == null)
        {
            return null;
        }

        // This local variable hides the field, so the table lookup and the strike packet below use
        // the packet's skill ID rather than the running skill's.
        int skillID = p.skillID;
        int[] hitCount = GetSkillHitCount(skillID);

        if (hitCount == null)
        {
            que_Packet.Dequeue();
            return null;
        }

        unitData.currentSkillHitCount++;

        int next = unitData.currentSkillSection + 1;

        // if there is a skill in this attack next section
        if (next < hitCount.Length && hitCount[next] > 0)
        {
            controller.pcState.SendSkillStrikePacket(skillID);

            unitData.maxHitCount = hitCount[next];
            unitData.currentSkillSection = next;
            unitData.currentSkillHitCount = 0;
        }

        return que_Packet.Dequeue();
    }

    /// <summary>
    /// Hands out the oldest chain-arrow attack packet, or null when none is waiting.
    /// </summary>
    public ReceivePacket GetSkillPacketArcherTarget()
    {
        if (que_archerTargetPacket.Count == 0)
        {
            return null;
        }

        return que_archerTargetPacket.Dequeue();
    }

    /// <summary>
    /// Returns the same value as GetSkillPacketCount.
    /// </summary>
    public int GetPacketCount()
    {
        return que_Packet.Count;
    }

    /// <summary>
    /// Forces the controller's hit event. It serves as the fallback whenever an effect or
    /// projectile could not be spawned, and as the end-of-skill flush.
    /// </summary>
    public void HitEventForce()
    {
        controller.ObjectHitForce();
    }

    /// <summary>
    /// 스킬의 입력시 사용되는 id 값을 고유 스킬값으로 변경해주는 것
    /// </summary>
    public int GetMainSkillID(int _skillID)
    {
        // Reduces any level or special variant of a skill to its family's first-level ID. All
        // handler tables are keyed by that value. For example, SKILL_ARCHER_CATAPULT_SPECIAL2
        // becomes SKILL_ARCHER_CATAPULT1. IDs not listed are returned unchanged, so they can only
        // match handlers registered under that exact ID.
        int repreID = _skillID;

        switch ((E_PC_SKILL)repreID)
        {
            #region Warrior

            case E_PC_SKILL.SKILL_SWAYINGATTACK_1:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_2:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_3:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL1:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL2:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SWAYINGATTACK_1;
                }
                break;
            case E_PC_SKILL.SKILL_ONESWORDCUT_1:
            case E_PC_SKILL.SKILL_ONESWORDCUT_2:
            case E_PC_SKILL.SKILL_ONESWORDCUT_3:
            case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL1:
            case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL2:
            case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_ONESWORDCUT_1;
                }
                break;
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_1:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_2:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_3:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL1:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL2:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_1;
                }
                break;
            case E_PC_SKILL.SKILL_BLOODLUST_1:
            case E_PC_SKILL.SKILL_BLOODLUST_2:
            case E_PC_SKILL.SKILL_BLOODLUST_3:
            case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL1:
            case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL2:
            case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_BLOODLUST_1;
                }
                break;
            case E_PC_SKILL.SKILL_SPIRITTORNADO_1:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_2:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_3:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL1:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL2:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SPIRITTORNADO_1;
                }
                break;

            #endregion;

            #region Macho

            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP3:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP1;
                }
                break;
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE3:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE1;
                }
                break;
            case E_PC_SKILL.SKILL_MACHO_PULLING1:
            case E_PC_SKILL.SKILL_MACHO_PULLING2:
            case E_PC_SKILL.SKILL_MACHO_PULLING3:
            case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_MACHO_PULLING1;
                }
                break;
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK1:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK2:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK3:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK1;
                }
                break;
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT1:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT2:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT3:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT1;
                }
                break;

            #endregion;

            #region Archer

            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN1:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN2:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN3:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN1;
                }
                break;
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT1:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT2:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT3:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT1;
                }
                break;
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE1:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE2:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE3:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE1;
                }
                break;
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW1:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW2:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW3:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW1;
                }
                break;
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW1:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW2:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW3:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW1;
                }
                break;

            #endregion;

            #region Sorcerer

            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT1:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT2:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT3:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT1;
                }
                break;
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER1:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER2:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER3:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER1;
                }
                break;
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL1:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL2:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL3:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL1;
                }
                break;
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF1:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF2:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF3:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF1;
                }
                break;
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG1:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG2:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG3:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL3:
                {
                    repreID = (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG1;
                }
                break;

                #endregion;
        }

        return repreID;
    }

    /// <summary>
    /// Maps a full skill ID to the animator state of its family, with all six variants sharing one
    /// state. IDs not listed return NONE, which SkillStart then writes to the animator as is.
    /// </summary>
    private E_PC_State GetSkillState(int _skillId)
    {
        E_PC_State ret = E_PC_State.NONE;

        switch (_skillId)
        {
            #region Warrior

            case (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_1:
            case (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_2:
            case (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_3:
            case (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_HUNDREDLONGCUT;
                }
                break;
            case (int)E_PC_SKILL.SKILL_ONESWORDCUT_1:
            case (int)E_PC_SKILL.SKILL_ONESWORDCUT_2:
            case (int)E_PC_SKILL.SKILL_ONESWORDCUT_3:
            case (int)E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_ONESWORDCUT;
                }
                break;
            case (int)E_PC_SKILL.SKILL_SWAYINGATTACK_1:
            case (int)E_PC_SKILL.SKILL_SWAYINGATTACK_2:
            case (int)E_PC_SKILL.SKILL_SWAYINGATTACK_3:
            case (int)E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SWAYINGATTACK;
                }
                break;
            case (int)E_PC_SKILL.SKILL_SPIRITTORNADO_1:
            case (int)E_PC_SKILL.SKILL_SPIRITTORNADO_2:
            case (int)E_PC_SKILL.SKILL_SPIRITTORNADO_3:
            case (int)E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SPIRITTORNADO;
                }
                break;
            case (int)E_PC_SKILL.SKILL_BLOODLUST_1:
            case (int)E_PC_SKILL.SKILL_BLOODLUST_2:
            case (int)E_PC_SKILL.SKILL_BLOODLUST_3:
            case (int)E_PC_SKILL.SKILL_BLOODLUST_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_BLOODLUST_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_BLOODLUST_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_BLOODLUST;
                }
                break;

            #endregion;

            #region Macho

            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE1:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE2:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE3:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_MACHO_SHIELDCHARGE;
                }
                break;
            case (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT1:
            case (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT2:
            case (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT3:
            case (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_MACHO_BATTLESHOUT;
                }
                break;
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP1:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP2:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP3:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_MACHO_SHIELDSTAMP;
                }
                break;
            case (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK1:
            case (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK2:
            case (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK3:
            case (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_MACHO_COUNTERATTACK;
                }
                break;
            case (int)E_PC_SKILL.SKILL_MACHO_PULLING1:
            case (int)E_PC_SKILL.SKILL_MACHO_PULLING2:
            case (int)E_PC_SKILL.SKILL_MACHO_PULLING3:
            case (int)E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_MACHO_PULLING;
                }
                break;

            #endregion;

            #region Archer

            case (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN1:
            case (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN2:
            case (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN3:
            case (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_ARCHER_ARROWRAIN;
                }
                break;
            case (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW1:
            case (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW2:
            case (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW3:
            case (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_ARCHER_EXPLOSIONARROW;
                }
                break;
            case (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE1:
            case (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE2:
            case (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE3:
            case (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_ARCHER_SUPPORTINGFIRE;
                }
                break;
            case (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW1:
            case (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW2:
            case (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW3:
            case (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_ARCHER_CHAINARROW;
                }
                break;
            case (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT1:
            case (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT2:
            case (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT3:
            case (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_ARCHER_CATAPULT;
                }
                break;

            #endregion;

            #region Sorcerer

            case (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL1:
            case (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL2:
            case (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL3:
            case (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SORCERER_RETURNEDSOUL;
                }
                break;
            case (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT1:
            case (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT2:
            case (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT3:
            case (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SORCERER_JUDGMENT;
                }
                break;
            case (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER1:
            case (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER2:
            case (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER3:
            case (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SORCERER_INCREASEPOWER;
                }
                break;
            case (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG1:
            case (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG2:
            case (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG3:
            case (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SORCERER_ICEFOG;
                }
                break;
            case (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF1:
            case (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF2:
            case (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF3:
            case (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL1:
            case (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL2:
            case (int)E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL3:
                {
                    ret = E_PC_State.SKILL_SORCERER_HEAL;
                }
                break;

            #endregion;
        }

        return ret;
    }

    /// <summary>
    /// Controller의 pcState에서 WorldMap_CM_Protocol.FIELD_CM_ATTACK packet을 만들 때, 보내기전에 사용하는 함수
    /// </summary>
    public virtual WorldMap_PlayerState ChangePlayerState(ReceivePacket _packet)
    {
        // Turns a plain attack reply into the state the player switches to. The position keeps the
        // character's current height, the slot state comes from slotIndex, and the cooldown is
        // scaled by 0.1, so 25 becomes 2.5. A packet of any other type returns null.
        Receive_SkillAttack attackPacket = _packet as Receive_SkillAttack;
        if (attackPacket == null)
        {
            return null;
        }

        return new WorldMap_PlayerState()
        {
            curPos = new Vector3(attackPacket.info.pos.x, this.transform.position.y, attackPacket.info.pos.z)
            , dir = new Vector2(attackPacket.info.dir.x, attackPacket.info.dir.z)
            , nextState = GetSkillSlotState(this.slotIndex)
            , targetObject = null
            , objectID = attackPacket.info.objectID
            , skillID = attackPacket.info.skillID
            , coolTime = (float)attackPacket.info.coolTime * 0.1f
        };
    }
    /// <summary>
    /// Same conversion as ChangePlayerState for archer attack packets without a target.
    /// </summary>
    protected WorldMap_PlayerState ChangeNonTargetPlayerState(ReceivePacket _packet)
    {
        WorldMap_PlayerState packetRes = new WorldMap_PlayerState();

        Receive_SkillArcher attackPacket = _packet as Receive_SkillArcher;

        if (attackPacket == null)
        {
            return null;
        }

        packetRes.curPos = new Vector3(attackPacket.info.pos.x, this.transform.position.y, attackPacket.info.pos.z);
        packetRes.dir = new Vector2(attackPacket.info.dir.x, attackPacket.info.dir.z);
        packetRes.nextState = GetSkillSlotState(this.slotIndex);
        packetRes.targetObject = null;
        packetRes.objectID = attackPacket.info.objectID;
        packetRes.skillID = attackPacket.info.skillID;
        packetRes.coolTime = (float)attackPacket.info.coolTime * 0.1f;

        return packetRes;
    }

    /// <summary>
    /// Sets the effect step's local position, rotation and scale to the table values, replacing
    /// whatever the prefab had. The effect index must be within the prefab list and its row must
    /// exist.
    /// </summary>
    protected void EffectTransform(Transform obj, int count)
    {
        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        TableDataBaseInfoSkillEffect skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[count]);

        obj.localPosition = skillEffect.position;
        obj.localRotation = Quaternion.Euler(skillEffect.rotation);
        obj.localScale = skillEffect.scale;
    }

    /// <summary>
    /// Adds the table position offset and composes the table rotation onto the object's existing
    /// local transform, but still overwrites its scale.
    /// </summary>
    protected void EffectTransformForFetch(Transform obj, int count)
    {
        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
        TableDataBaseInfoSkillEffect skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(skillInfo.prefabs[count]);

        obj.localPosition += skillEffect.position;
        obj.localRotation *= Quaternion.Euler(skillEffect.rotation);
        obj.localScale = skillEffect.scale;
    }

    /// <summary>
    /// 해당 스킬의 공격횟수를 반환한다(스킬 레벨별)
    /// </summary>
    protected int[] GetSkillHitCount(int _skillID)
    {
        // Returns the per-section hit counts of a skill, indexed by section as
        // unitData.currentSkillSection is used. Levels 1, 6 and 0 are tried in turn. Null means no
        // row was found and a warning is logged, and callers such as UpdateNoHit and
        // GetSkillHitCountAllSum use the result without a null check.
        TableDataSkillLevelUp<int> skillValue = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 1);

        // 1으로 없으면 6, 그래도 없으면 0.

        if (skillValue == null)
        {
            skillValue = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 6);
            if (skillValue == null)
            {
                skillValue = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 0);
                if (skillValue == null)
                {
                    Debug.LogWarning(string.Format("[WorldMap_PC_State_Attack : AttackEnemys] Not Found Skill Attack Data. ID {0}", _skillID));
                    return null;
                }
            }
        }

        return skillValue.hitCount;
    }

    /// <summary>
    /// 해당 스킬의 공격각도를 반환한다(스킬 레벨별)
    /// </summary>
    protected int[] GetSkillHitAngle(int _skillID)
    {
        // Same level fallback as GetSkillHitCount, returning per-section hit angles instead of
        // counts.
        TableDataSkillLevelUp<int> skillValue = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 1);

        // 1으로 없으면 6, 그래도 없으면 0.

        if (skillValue == null)
        {
            skillValue = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 6);
            if (skillValue == null)
            {
                skillValue = TableManager.instance.tableSkillLevelUp.GetData(_skillID, 0);
                if (skillValue == null)
                {
                    Debug.LogWarning(string.Format("[WorldMap_PC_State_Attack : AttackEnemys] Not Found Skill Attack Data. ID {0}", _skillID));
                    return null;
                }
            }
        }

        return skillValue.hitAngle;
    }

    /// <summary>
    /// 해당 스킬의 공격횟수 합계
    /// </summary>
    protected int GetSkillHitCountAllSum(int _skillID)
    {
        // Adds up the hit counts of all sections, so [3,2,0] gives 5. The skill must have
        // hit-count data, because the array is used unchecked.
        int[] skillHitCountArr = GetSkillHitCount(_skillID);

        int returnValue = 0;
        for (int i = 0; i < skillHitCountArr.Length; ++i)
        {
            returnValue += skillHitCountArr[i];
        }

        return returnValue;
    }

    /// <summary>
    /// Gives the animation name for the current skillID family, or an empty string for IDs not
    /// listed.
    /// </summary>
    private string GetSkillAnimationName()
    {
        switch ((E_PC_SKILL)skillID)
        {
            #region Warrior

            case E_PC_SKILL.SKILL_SWAYINGATTACK_1:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_2:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_3:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL1:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL2:
            case E_PC_SKILL.SKILL_SWAYINGATTACK_SPECIAL3:
                {
                    return "Swayingattack";
                }
            case E_PC_SKILL.SKILL_ONESWORDCUT_1:
            case E_PC_SKILL.SKILL_ONESWORDCUT_2:
            case E_PC_SKILL.SKILL_ONESWORDCUT_3:
            case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL1:
            case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL2:
            case E_PC_SKILL.SKILL_ONESWORDCUT_SPECIAL3:
                {
                    return "Oneswordcut";
                }
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_1:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_2:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_3:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL1:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL2:
            case E_PC_SKILL.SKILL_HUNDREDLONGCUT_SPECIAL3:
                {
                    return "Hundredlongcut";
                }
            case E_PC_SKILL.SKILL_BLOODLUST_1:
            case E_PC_SKILL.SKILL_BLOODLUST_2:
            case E_PC_SKILL.SKILL_BLOODLUST_3:
            case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL1:
            case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL2:
            case E_PC_SKILL.SKILL_BLOODLUST_SPECIAL3:
                {
                    return "Bloodlust";
                }
            case E_PC_SKILL.SKILL_SPIRITTORNADO_1:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_2:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_3:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL1:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL2:
            case E_PC_SKILL.SKILL_SPIRITTORNADO_SPECIAL3:
                {
                    return "Spirittornado";
                }

            #endregion;

            #region Macho

            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP3:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDSTAMP_SPECIAL3:
                {
                    return "ShieldStamp";
                }
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE3:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL3:
                {
                    return "ShieldCharge";
                }
            case E_PC_SKILL.SKILL_MACHO_PULLING1:
            case E_PC_SKILL.SKILL_MACHO_PULLING2:
            case E_PC_SKILL.SKILL_MACHO_PULLING3:
            case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_PULLING_SPECIAL3:
                {
                    return "Pulling";
                }
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK1:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK2:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK3:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_COUNTERATTACK_SPECIAL3:
                {
                    return "CounterAttack";
                }
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT1:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT2:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT3:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL1:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL2:
            case E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL3:
                {
                    return "BattleShout";
                }

            #endregion;

            #region Archer

            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN1:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN2:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN3:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_ARROWRAIN_SPECIAL3:
                {
                    return "ArrowRain";
                }
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT1:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT2:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT3:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL3:
                {
                    return "Catapult";
                }
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE1:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE2:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE3:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL3:
                {
                    return "SupportingFire";
                }
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW1:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW2:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW3:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW_SPECIAL3:
                {
                    return "ExplosionArrow";
                }
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW1:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW2:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW3:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL1:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL2:
            case E_PC_SKILL.SKILL_ARCHER_CHAINARROW_SPECIAL3:
                {
                    return "ChainArrow";
                }

            #endregion;

            #region Sorcerer

            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT1:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT2:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT3:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_JUDGMENT_SPECIAL3:
                {
                    return "Judgment";
                }
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER1:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER2:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER3:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_INCREASEPOWER_SPECIAL3:
                {
                    return "IncreasePower";
                }
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL1:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL2:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL3:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_RETURNEDSOUL_SPECIAL3:
                {
                    return "RetunedSoul";
                }
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF1:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF2:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF3:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_HEALBUF_SPECIAL3:
                {
                    return "Heal";
                }
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG1:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG2:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG3:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL1:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL2:
            case E_PC_SKILL.SKILL_SORCERER_ICEFOG_SPECIAL3:
                {
                    return "IceFog";
                }

            #endregion;
        }

        return string.Empty;
    }

    /// <summary>
    /// Maps skill slots 0 to 2 to their animator states. Any other index, including the -1 that
    /// GetSkillSlotIndex returns for an unknown skill, gives NONE.
    /// </summary>
    public E_PC_State GetSkillSlotState(int index)
    {
        switch (index)
        {
            case 0:
                return E_PC_State.SKILL_A;
            case 1:
                return E_PC_State.SKILL_B;
            case 2:
                return E_PC_State.SKILL_C;
        }

        return E_PC_State.NONE;
    }

    /// <summary>
    /// Finds which slot holds the skill, checking the normal and special ID arrays at the same
    /// index. Returns -1 when neither matches. special_skillID must be at least as long as skill_ID
    /// because it is indexed with the same counter.
    /// </summary>
    private int GetSkillSlotIndex(int _skillID)
    {
        for (int i = 0; i < controller.unitData.skill_ID.Length; ++i)
        {
            if (_skillID == controller.unitData.skill_ID[i])
            {
                return i;
            }

            if (_skillID == controller.unitData.special_skillID[i])
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Number of strike packets still queued in que_Packet.
    /// </summary>
    public int GetSkillPacketCount()
    {
        return que_Packet.Count;
    }

    #region Switch Camera

    /// <summary>
    /// For the local player, preloads a camera rig for each equipped special skill that does not
    /// have one yet. It loads "&lt;job path&gt;&lt;animation parameter&gt;_Camera", so an archer
    /// with parameter 12 loads ".../Archer_SkillCamera_Ani/12_Camera". It then parents the instance
    /// at this transform's origin and initialises its SpacialDirectCamera. Zero IDs and skills
    /// without table data or a job path are skipped.
    /// </summary>
    public void UpdateSpecialSkillCamera()
    {
        if (IsLocalPlayer == false)
        {
            return;
        }

        for (int i = 0; i < unitData.special_skillID.Length; ++i)
        {
            if (unitData.special_skillID[i] == 0)
            {
                continue;
            }

            if (dic_SpecialCamera.ContainsKey(unitData.special_skillID[i]))
            {
                continue;
            }

            TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(unitData.special_skillID[i]);

            if (skillInfo == null)
            {
                continue;
            }

            string filePath = GetSpecialSkillCameraPath(skillInfo.skill_job);

            if (string.IsNullOrEmpty(filePath))
            {
                continue;
            }

            GameObject skillObject = RENNOTIA.AssetBundleManager.instance.Load(filePath + skillInfo.animationParamater.ToString() + "_Camera", false, false) as GameObject;

            if (skillObject == null)
            {
                // A failed load or instantiate ends the whole pass, so the special skills after
                // this one get no camera until a later call.
                return;
            }

            GameObject newObj = GameObject.Instantiate(skillObject);

            if (newObj == null)
            {
                return;
            }

            newObj.transform.parent = transform;
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localRotation = Quaternion.identity;
            newObj.transform.localScale = Vector3.one;
            // The instantiated prefab must carry SpacialDirectCamera, because InitCamera is called
            // on the stored component without a null check.
            dic_SpecialCamera.Add(unitData.special_skillID[i], newObj.GetComponent<SpacialDirectCamera>());


            dic_SpecialCamera[unitData.special_skillID[i]].InitCamera(SpecialCameraType.SKILL);
        }
    }

    /// <summary>
    /// Destroys and forgets the camera rig of one special skill. An ID without an entry is ignored.
    /// </summary>
    public void ReleaseSpecialSkillCamera(int _special_skill_id)
    {
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (dic_SpecialCamera.ContainsKey(_special_skill_id))
        {
            if (dic_SpecialCamera[_special_skill_id] != null)
            {
                Destroy(dic_SpecialCamera[_special_skill_id].gameObject);
            }

            dic_SpecialCamera.Remove(_special_skill_id);
        }
    }

    /// <summary>
    /// Single-skill version of UpdateSpecialSkillCamera for the local player. A zero ID or an ID
    /// that already has a rig leaves things unchanged.
    /// </summary>
    public void SetSpecialSkillCamera(int _special_skill_id)
    {
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (_special_skill_id == 0)
        {
            return;
        }

        if (dic_SpecialCamera.ContainsKey(_special_skill_id))
        {
            return;
        }

        TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(_special_skill_id);

        if (skillInfo == null)
        {
            return;
        }

        string filePath = GetSpecialSkillCameraPath(skillInfo.skill_job);

        if (string.IsNullOrEmpty(filePath))
        {
            return;
        }

        GameObject skillObject = RENNOTIA.AssetBundleManager.instance.Load(filePath + skillInfo.animationParamater.ToString() + "_Camera", false, false) as GameObject;

        if (skillObject == null)
        {
            return;
        }

        GameObject newObj = GameObject.Instantiate(skillObject);

        if (newObj == null)
        {
            return;
        }

        newObj.transform.parent = transform;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localRotation = Quaternion.identity;
        newObj.transform.localScale = Vector3.one;
        dic_SpecialCamera.Add(_special_skill_id, newObj.GetComponent<SpacialDirectCamera>());



        dic_SpecialCamera[_special_skill_id].InitCamera(SpecialCameraType.SKILL);
    }

    /// <summary>
    /// Chooses the asset folder from the job. Other job values give an empty path, which the
    /// callers treat as "no camera".
    /// </summary>
    private string GetSpecialSkillCameraPath(int jobType)
    {
        switch ((JobType)jobType)
        {
            case JobType.warrior:
                return "Model/DirectCamera/Player/Warrior_SkillCamera_Ani/";
            case JobType.Macho:
                return "Model/DirectCamera/Player/Macho_SkillCamera_Ani/";
            case JobType.archer:
                return "Model/DirectCamera/Player/Archer_SkillCamera_Ani/";
            case JobType.sorcerer:
                return "Model/DirectCamera/Player/Sorcerer_SkillCamera_Ani/";
        }

        return string.Empty;
    }

    /// <summary>
    /// Plays the rig stored under the current skillID when the controller allows direct
    /// special-skill cameras. With the free camera it saves the depth-of-field setting and turns
    /// depth of field off. SkillDeactive's call to DeactiveSpecialCamera restores it.
    /// </summary>
    public void AcitveSpecialCamera()
    {
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (controller.isUseDirect_SpecialSkill)
        {
            if (!dic_SpecialCamera.ContainsKey(skillID))
            {
                return;
            }

            
            dic_SpecialCamera[skillID].ShowCamera();  

            if (GlobalUtil.GetUseFreeCamera() && MainCameraManager.instance != null)
            {
                beforeDof = MainCameraManager.instance.GetCurrentDepthOfField();
                MainCameraManager.instance.EnabledDepthOfField(false);
            }
        }
    }

    /// <summary>
    /// Ends the rig started by AcitveSpecialCamera and restores the saved depth-of-field setting.
    /// It checks the same conditions, so an activation that was skipped is also skipped here.
    /// </summary>
    private void DeactiveSpecialCamera()
    {
        
        if (IsLocalPlayer == false)
        {
            return;
        }

        if (controller.isUseDirect_SpecialSkill)
        {
            if (!dic_SpecialCamera.ContainsKey(skillID))
            {
                return;
            }

            
            dic_SpecialCamera[skillID].EndCamera();

            if (GlobalUtil.GetUseFreeCamera() && MainCameraManager.instance != null)
            {
                MainCameraManager.instance.EnabledDepthOfField(beforeDof);
            }
        }
    }

    #endregion;

    #region Skill spirittonado (Warrior)

    /// <summary>
    /// Turns toward the target, then sends the plain attack packet for the exact variant ID.
    /// </summary>
    public void SendSkillSpiritTornado(int _skillID)
    {
        LookTarget(controller.GetTargetMonster());
        controller.pcState.SendSkillAttackPacket(_skillID);
    }

    /// <summary>
    /// When the tornado ends, applies every strike packet it queued through DefaultSkillStrike,
    /// then forces one hit event. The count is read before the loop because each Dequeue shrinks
    /// the queue.
    /// </summary>
    public void DeactiveSpiritTornado(WorldMap_PlayerState _state)
    {
        if (que_Packet.Count > 0)
        {
            int count = que_Packet.Count;
            for (int i = 0; i < count; i++)
            {
                DefaultSkillStrike(que_Packet.Dequeue ());
            }
            controller.ObjectHitForce();
        }
    }

    /// <summary>
    /// Queues a tornado strike instead of applying it, unless the GameObject is inactive or the
    /// packet is not a strike. The queue is then used by GetSkillStrikePacket, a forced flush or
    /// DeactiveSpiritTornado.
    /// </summary>
    public void Strike_SpiritTornado(ReceivePacket _packet)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        Receive_SkillStrike res = _packet as Receive_SkillStrike;

        if (res == null)
        {
            return;
        }

        que_Packet.Enqueue(_packet);
    }

    #endregion;

    #region Skill Countterattack (Macho)

    /// <summary>
    /// Enters the counter-attack guard: it sets a fixed animator main state and zero roll, and sets
    /// the controller's guard flag. The local player gets the routine that reads roll input and
    /// sends movement; others get a timer-only routine. The window lasts 5 seconds unless
    /// CounterAttackHit starts the attack first.
    /// </summary>
    public void ActiveCounterAttack(WorldMap_PlayerState _state)
    {
        animator.SetInteger(controller.hashData.paramMainState, 6);
        animator.SetFloat(controller.hashData.paramRoll, 0);

        if(controller.IsLocalPlayer())
        {
            counterAttackUpdate = CounterAttackUpdateReady;
        }
        else
        {
            counterAttackUpdate = CounterAttackNormalUpdate;
        }

        controller.isCounterGuard = true;

        isCounterAttackStart = false;
        isCounterAttackMove = false;
        remainTime = 5.0f; 
    }

    /// <summary>
    /// Clears the guard flag, resets the window and forces a hit event, whichever routine was
    /// running.
    /// </summary>
    public void DeactiveCounterAttack(WorldMap_PlayerState _state)
    {
        remainTime = 5.0f;
        controller.isCounterGuard = false;

        HitEventForce();

    }

    /// <summary>
    /// Remote players roll along the last direction received from the server until a move-end
    /// packet zeroes it. The active routine (ready, normal or attack) then runs for every player.
    /// </summary>
    public void UpdateCounterAttack()
    {
        if (controller.IsLocalPlayer() == false)
        {
            if (isCounterAttackMove)
            {
                controller.MoveInputForMachoRoll(counterAttackMoveDirection);

                if (counterAttackMoveDirection == Vector3.zero)
                {
                    isCounterAttackMove = false;
                }
            }
        }

        if (counterAttackUpdate == null)
        {
            return;
        }

        counterAttackUpdate();
    }

    /// <summary>
    /// Starts the counter attack when something hits the guarding character. It runs only once per
    /// guard, swaps to CounterAttackUpdate, and plays the animation that SkillStart skipped. The
    /// scale 0.0001 matches SkillStart's division by 10000. If the skill row is missing, the
    /// routine is swapped but the animation does not start and the flag stays false.
    /// </summary>
    public void CounterAttackHit(GameObject _targetObject)
    {
        if (_targetObject != null && isCounterAttackStart == false)
        {
            Quaternion targetRot = Quaternion.LookRotation((_targetObject.transform.position - transform.position), Vector3.up);
            targetRot.x = 0;
            targetRot.z = 0;

            counterAttackUpdate = CounterAttackUpdate;

            TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(skillID);
            if (skillInfo == null)
            {
                return;
            }

            isCounterAttackStart = true;

            float animValue = skillInfo.animationParamater * 0.0001f;
            animator.SetFloat("SkillState", animValue);
            animator.SetInteger(controller.hashData.paramMainState, (int)skillState);
            animator.Play(stateName, 0, 0);
        }
    }

    /// <summary>
    /// Local guard routine. It eases the roll parameter toward 1 or 0 at ten times deltaTime per
    /// frame, counts down the window and switches to IDLE at zero. It reports rolling to the
    /// server: a start packet when input begins, position updates while it lasts, and an end packet
    /// with zero direction when it stops.
    /// </summary>
    void CounterAttackUpdateReady()
    {
        float rollValue = controller.MoveInputForMachoRoll() ? 1.0f : 0.0f;

        animator.SetFloat(controller.hashData.paramRoll, Mathf.Lerp(animator.GetFloat(controller.hashData.paramRoll), rollValue, Time.deltaTime * 10));

        if ((remainTime -= Time.deltaTime) <= 0.0f)
        {
            controller.pcState.ChangeState(E_PC_State.IDLE);
        }

        if (controller.IsLocalPlayer())
        {
            // First frame with roll input: the previous value was 0 and no roll is running, so a
            // move-start packet is sent once.
            if (counterAttackMoveValue == 0 && rollValue > 0&& !isCounterAttackMove)
            {
                isCounterAttackMove = true;

                Vector2 inputDir = controller.GetInputDirection();

                // The packet vector is built from x and the world z position, and its second
                // component is read as z in the request.
                vector2 pos = new vector2(transform.position.x, transform.position.z);
                vector2 dir = new vector2(inputDir.x, inputDir.y);

                WorldMap_PacketManager.instance.SendPacket(new Request_MoveStart(WorldMap_CM_Protocol.FIELD_CM_MOVE_START, pos.x, pos.z, dir.x, dir.z)); 
            }
            else if (isCounterAttackMove && rollValue > 0 && counterAttackMoveValue > 0)
            {
                // Update packets are spaced more than 0.2 seconds apart. At 60 frames per second,
                // 12 frames sum to about 0.2 and return early, and the 13th sends.
                counterAttakcSendMoveUpdate += Time.deltaTime;

                if (counterAttakcSendMoveUpdate <= 0.2f)
                {
                    return;
                }

                counterAttakcSendMoveUpdate = 0;

                Vector2 inputDir = controller.GetInputDirection();

                vector2 pos = new vector2(transform.position.x, transform.position.z);
                vector2 dir = new vector2(inputDir.x, inputDir.y);

                WorldMap_PacketManager.instance.SendPacket(new Request_UpdateMove(WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION, pos.x, pos.z, dir.x, dir.z));
            }
            else if (isCounterAttackMove && counterAttackMoveValue > 0 && rollValue == 0)
            {
                isCounterAttackMove = false;

                Vector2 inputDir = controller.GetInputDirection();

                vector2 pos = new vector2(transform.position.x, transform.position.z);
                vector2 dir = new vector2(inputDir.x, inputDir.y);

                if (rollValue == 0)
                {
                    dir.x = 0;
                    dir.z = 0;
                }

                WorldMap_PacketManager.instance.SendPacket(new Request_MoveEnd(WorldMap_CM_Protocol.FIELD_CM_MOVE_END, pos.x, pos.z, dir.x, dir.z));
            }

            // Stores this frame's input so the next frame can detect a press or release.
            counterAttackMoveValue = rollValue;
        }
    }

    /// <summary>
    /// Routine for other players' guards. It only runs the timer, because their roll movement comes
    /// from server packets.
    /// </summary>
    void CounterAttackNormalUpdate()
    {
        if ((remainTime -= Time.deltaTime) <= 0.0f)
        {
            controller.pcState.ChangeState(E_PC_State.IDLE);
        }
    }

    /// <summary>
    /// After the counter attack starts, this routine returns to IDLE once the attack animation has
    /// played through once.
    /// </summary>
    void CounterAttackUpdate()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.IsName(stateName))
        {
            if (info.normalizedTime >= 1.0f)
            {
                controller.pcState.ChangeState(E_PC_State.IDLE);
            }
        }
    }

    /// <summary>
    /// Applies a remote player's roll packets during the guard. Start sets the roll animation and
    /// direction, update changes the direction, and end clears both. The packet's x and z are
    /// stored in the vector's x and y, as MoveInputForMachoRoll receives them.
    /// </summary>
    public void CounterAttackMoveUpdate(ReceivePacket _packet)
    {
        switch (_packet.protocol)
        {
            case WorldMap_SM_Protocol.FIELD_SM_MOVE_START:
                {
                    Receive_MoveStart res = _packet as Receive_MoveStart;
                    if (res == null)
                    {
                        return;
                    }

                    isCounterAttackMove = true;

                    animator.SetFloat(controller.hashData.paramRoll, 1.0f);
                    counterAttackMoveDirection = new Vector3(res.move.dir.x, res.move.dir.z, 0.0f);
                }
                break;
            case WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION:
                {
                    Receive_UpdateMove res = _packet as Receive_UpdateMove;
                    if (res == null)
                    {
                        return;
                    }

                    counterAttackMoveDirection = new Vector3(res.move.dir.x, res.move.dir.z, 0.0f);
                }
                break;
            case WorldMap_SM_Protocol.FIELD_SM_MOVE_END:
                {
                    Receive_MoveEnd res = _packet as Receive_MoveEnd;
                    if (res == null)
                    {
                        return;
                    }

                    animator.SetFloat(controller.hashData.paramRoll, 0.0f);
                    counterAttackMoveDirection = Vector3.zero;
                }
                break;
        }
    }

    #endregion;

    #region Skill shildcharge (Macho)

    /// <summary>
    /// Uses unitData.currentUseSkillID, which SkillStart has already set. Level 3 and the specials
    /// enable steering through shieldChargeException, and all variants reset the attack flag and
    /// the 5-second window.
    /// </summary>
    public void ActiveShieldCharge(WorldMap_PlayerState _state)
    {
        remainTime = 5.0f;
        attack = false;

        int key = unitData.currentUseSkillID;
        if (key == (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE3 ||
            key == (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL1 ||
            key == (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL2 ||
            key == (int)E_PC_SKILL.SKILL_MACHO_SHIELDCHARGE_SPECIAL3)
        {
            shieldChargeException = true;
        }
        else
        {
            shieldChargeException = false;
        }
    }

    public void DeactiveShieldCharge(WorldMap_PlayerState _state)
    {
        DeactiveDefault(_state);
    }

    /// <summary>
    /// For the steering variants, while the attack window is open, eases the roll parameter toward
    /// 1 when the controller moves toward the target monster and toward 0 otherwise. DefaultUpdate
    /// then handles returning to IDLE.
    /// </summary>
    public void UpdateShieldCharge()
    {
        if (shieldChargeException && attack)
        {
            animator.SetFloat(controller.hashData.paramRoll, Mathf.Lerp(animator.GetFloat(controller.hashData.paramRoll),
                controller.MoveInputForMachoShildCharge_World(controller.GetTargetMonster()) ? 1.0f : 0.0f, Time.deltaTime * 10));
        }

        DefaultUpdate();
    }

    #endregion;

    #region Skill BattleShout (Macho)

    /// <summary>
    /// Level 3 and the special variants keep animation events active. The other variants set
    /// animationEventSkip so that FetchSkillObject spawns nothing until DeactiveBattleShout clears
    /// it.
    /// </summary>
    public void ActiveBattleShout(WorldMap_PlayerState _state)
    {
        int key = skillID;
        if (key == (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL1 ||
            key == (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL2 ||
            key == (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT_SPECIAL3 ||
            key == (int)E_PC_SKILL.SKILL_MACHO_BATTLESHOUT3)
        {
            return;
        }

        animationEventSkip = true;
    }

    public void DeactiveBattleShout(WorldMap_PlayerState _state)
    {
        animationEventSkip = false;
    }

    #endregion;

    #region Skill arrowrain (Archer)

    /// <summary>
    /// Applies the arrow rain reply. It builds the next state from the packet and resets the
    /// section and hit counters, taking maxHitCount from the first section or 0 when there is no
    /// data. It makes the packet's target the controller's target and turns remote players toward
    /// it. It sends one targeted strike before switching state.
    /// </summary>
    private void SkillAttack_ArrowRain(ReceivePacket _packet)
    {
        Receive_SkillArcher_Target archerPacket = _packet as Receive_SkillArcher_Target;

        if (archerPacket == null)
            return;

        WorldMap_PlayerState state = new WorldMap_PlayerState();

        state.curPos = new Vector3(archerPacket.info.pos.x, transform.position.y, archerPacket.info.pos.z);
        state.newPos = state.curPos;
        state.dir = new Vector2(archerPacket.info.dir.x, archerPacket.info.dir.z);
        state.objectID = archerPacket.info.objectID;
        state.targetObject = WorldMap_FieldManager.instance.GetTarget(archerPacket.info.targetID);
        // The slot is looked up from the packet's skill ID, so a skill not equipped in any slot
        // yields NONE as the next state.
        state.nextState = GetSkillSlotState(GetSkillSlotIndex(archerPacket.info.skillID));
        state.skillID = archerPacket.info.skillID;
        state.coolTime = (float)archerPacket.info.coolTime * 0.1f;

        unitData.currentUseSkillID = archerPacket.info.skillID;
        unitData.currentSkillSection = 0;
        unitData.currentSkillHitCount = 0;
        int[] newPosAll = GetSkillHitCount(unitData.currentUseSkillID);
        unitData.maxHitCount = (newPosAll == null) ? 0 : newPosAll[0];

        controller.target = state.targetObject;

        if (IsLocalPlayer == false)
        {
            if (controller.target != null)
            {
                LookTarget(controller.target);
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(state.dir.x, 0, state.dir.y), Vector3.up);
            }
        }

        controller.TargetStrike(new WorldMap_MonsterManager.WorldMap_HitInfo(archerPacket, 1, WorldMap_FieldManager.instance.GetTargetObjectID(controller.GetTargetMonster())));
        controller.pcState.ChangeState(state);
    }

    /// <summary>
    /// Sends the target's ID only while the target is inside the weapon's detection radius.
    /// Otherwise it sends 0, as when there is no target.
    /// </summary>
    private void SendSkillArrowRain(int _skillID)
    {
        uint targetObjectID = 0;

        Transform target = controller.GetTargetMonster();

        if (target != null)
        {
            float maxDist = controller.weaponArea.GetTargetDetectAreaRadius();

            if (Vector3.Distance(transform.position, target.position) < maxDist)
            {
                targetObjectID = WorldMap_FieldManager.instance.GetTargetObjectID(target);
            }
        }

        controller.pcState.SendSkill_Target(_skillID, targetObjectID);
    }

    #endregion;

    #region Skill Catapult (Archer)

    /// <summary>
    /// Records when this catapult variant was activated, using the first-level key from
    /// GetCatapultSkillID. An ID outside the catapult family maps to 0, which the indexer adds as a
    /// new key.
    /// </summary>
    public void ActiveCatapult(WorldMap_PlayerState _state)
    {
        int catapultID = GetCatapultSkillID(skillID);
        dic_catapultActiveTime[catapultID] = Time.time;
    }

    public void DeactiveCatapult(WorldMap_PlayerState _state)
    {
        animationEventSkip = false;
    }

    /// <summary>
    /// Applies the catapult reply. It builds the next state from the packet and sets
    /// animationEventSkip so that animation events spawn nothing during the shot. It registers this
    /// player as the gimmick's owner for the skill, then changes state.
    /// </summary>
    public void SkillAttackCatapult(ReceivePacket _packet)
    {
        Receive_SkillArcher attackPacket = _packet as Receive_SkillArcher;

        if (attackPacket == null)
            return;

        WorldMap_PlayerState state = new WorldMap_PlayerState();

        state.curPos = new Vector3(attackPacket.info.pos.x, transform.position.y, attackPacket.info.pos.z);
        state.dir = new Vector2(attackPacket.info.dir.x, attackPacket.info.dir.z);
        state.nextState = GetSkillSlotState(GetSkillSlotIndex(attackPacket.info.skillID));
        state.targetObject = null;
        state.objectID = attackPacket.info.objectID;
        state.skillID = attackPacket.info.skillID;
        state.coolTime = (float)attackPacket.info.coolTime * 0.1f;

        animationEventSkip = true;

        WorldMap_GimmickManager.instance.AddOwnerInfo(controller.objectID, state.skillID);
        controller.pcState.ChangeState(state);
    }

    /// <summary>
    /// Queues catapult strikes for later consumption by GetSkillStrikePacket or a forced flush. It
    /// does not check whether the GameObject is active.
    /// </summary>
    public void SkillStrikeCatapult(ReceivePacket _packet)
    {

        Receive_SkillStrike res = _packet as Receive_SkillStrike;

        if (res == null)
        {
            return;
        }

        que_Packet.Enqueue(_packet);
    }

    /// <summary>
    /// Allows a catapult request once 1.5 seconds have passed since the last one. For example, a
    /// send at 10.0 blocks a press at 11.2 and allows one at 11.6. A blocked press clears the
    /// controller's sendSkillPacket flag.
    /// </summary>
    public void SendSkillCatapult(int _skillID)
    {
        if (Time.time - catapultCoolTime >= 1.5f)
        {
            controller.pcState.SendSkill_NoneTarget(_skillID);
            catapultCoolTime = Time.time;
        }
        else
        {
            controller.sendSkillPacket = false;
        }
    }

    /// <summary>
    /// Marks the cooldown of the slot stored in pressSkillIndex as active.
    /// </summary>
    private void InitCool()
    {
        controller.isCool[pressSkillIndex] = true;
    }

    /// <summary>
    /// Maps each catapult variant to its first-level ID for that level: special 1 goes to level 1,
    /// special 2 to level 2, and special 3 to level 3. Any other ID gives 0.
    /// </summary>
    public int GetCatapultSkillID(int _skillID)
    {
        E_PC_SKILL repreID = (E_PC_SKILL)_skillID;
        int _ID = 0;

        switch (repreID)
        {
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT1:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL1:
                {
                    _ID = (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT1;
                }
                break;
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT2:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL2:
                {
                    _ID = (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT2;
                }
                break;
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT3:
            case E_PC_SKILL.SKILL_ARCHER_CATAPULT_SPECIAL3:
                {
                    _ID = (int)E_PC_SKILL.SKILL_ARCHER_CATAPULT3;
                }
                break;
        }

        return _ID;
    }

    #endregion;

    #region Skill SupportingArrow (Archer)

    /// <summary>
    /// Applies the supporting-fire reply. It resets the section counters and faces the packet's
    /// direction for every player, local or not, before changing state.
    /// </summary>
    public void SkillAttackSupportingArrow(ReceivePacket _packet)
    {
        Receive_SkillArcher attackPacket = _packet as Receive_SkillArcher;

        if (attackPacket == null)
            return;

        WorldMap_PlayerState state = new WorldMap_PlayerState();

        state.curPos = new Vector3(attackPacket.info.pos.x, transform.position.y, attackPacket.info.pos.z);
        state.dir = new Vector2(attackPacket.info.dir.x, attackPacket.info.dir.z);


        state.nextState = GetSkillSlotState(GetSkillSlotIndex(attackPacket.info.skillID));
        state.targetObject = null;
        state.objectID = attackPacket.info.objectID;
        state.skillID = attackPacket.info.skillID;
        state.coolTime = (float)attackPacket.info.coolTime * 0.1f;

        unitData.currentUseSkillID = state.skillID;
        unitData.currentSkillSection = 0;
        unitData.currentSkillHitCount = 0;
        int[] newPosAll = GetSkillHitCount(unitData.currentUseSkillID);
        unitData.maxHitCount = (newPosAll == null) ? 0 : newPosAll[0];

        transform.rotation = Quaternion.LookRotation(new Vector3(state.dir.x, 0, state.dir.y), Vector3.up);
        controller.pcState.ChangeState(state);
    }

    /// <summary>
    /// Applies a supporting-fire strike at once, target by target. Objects whose type or transform
    /// cannot be resolved are skipped. The list index is passed on so that only the first entry
    /// counts as the first hit.
    /// </summary>
    public void SkillStrikeSupportingArrow(ReceivePacket _packet)
    {
        Receive_SkillStrike res = null;
        int objectType = -1;
        Transform targetTransform = null;

        res = _packet as Receive_SkillStrike;

        if (res == null)
        {
            return;
        }

        for (int i = 0; i < res.lst_info.Count; ++i)
        {
            objectType = WorldMap_FieldManager.instance.GetObjectIDType(res.lst_info[i].objectID);

            if (objectType == -1)
            {
                continue;
            }

            targetTransform = WorldMap_FieldManager.instance.GetTarget(res.lst_info[i].objectID, objectType);

            if (targetTransform == null)
            {
                continue;
            }

            SupportingArrowEnd_SkillStrike(objectType, res.attackerID, targetTransform, res.lst_info[i], i);
        }
    }

    /// <summary>
    /// Supporting fire is sent without a target.
    /// </summary>
    public void SendSkillSupportingArrow(int _skillID)
    {
        controller.pcState.SendSkill_NoneTarget(_skillID);
    }

    /// <summary>
    /// Applies one supporting-fire hit. Type 0 targets are players and get BaseHit with the
    /// server's position. Type 1 targets are monsters: they are knocked down when actionType is
    /// above 0, or otherwise get a queued hit detail and a hit event. The local controller
    /// variables hide the field, which is why the combo call uses this.controller.
    /// </summary>
    void SupportingArrowEnd_SkillStrike(int _targetObjectType, uint _attackerID, Transform _targetTransform, CSPACKET_SKILLSTRUCK _strike, int _index)
    {
        if (_targetObjectType == 0)
        {
            WorldMap_PC_Controller controller = _targetTransform.GetComponent<WorldMap_PC_Controller>();
            if (controller == null)
            {
                controller = _targetTransform.GetComponentInChildren<WorldMap_PC_Controller>();
            }

            if (controller == null) return;

            UI_Combo.instance.AddCombo(this.controller.objectID);
            Vector3 newPos = new Vector3(_strike.newPos.x, _targetTransform.position.y, _strike.newPos.z);
            Transform attackUnitData = WorldMap_FieldManager.instance.GetPlayer(_attackerID);
            controller.BaseHit(attackUnitData, (int)_strike.damageType, _strike.damage, (int)_strike.hp, (int)_strike.actionType, newPos, _strike.lstElementDamage);
        }
        else if (_targetObjectType == 1)
        {
            WorldMap_Monster_Controller controller = _targetTransform.GetComponent<WorldMap_Monster_Controller>();

            if (controller == null)
            {
                controller = _targetTransform.GetComponentInChildren<WorldMap_Monster_Controller>();
            }

            if (controller != null)
            {
                WorldMap_PC_Controller cUnitData = unitData.GetComponent<WorldMap_PC_Controller>();

                UI_Combo.instance.AddCombo(this.controller.objectID);


                if (_strike.actionType > 0)
                {
                    controller.KnockDownHit(transform, _attackerID,
                                                                                          _strike.newPos, _strike.damageType,
                                                                                          _strike.damage, _strike.hp,
                                                                                          1,
                                                                                          _strike.actionType, _strike.lstElementDamage);
                }
                else
                {
                    bool isFirstHit = (_index == 0);

                    controller.AddHitInfo(new WorldMap_MonsterManager.WorldMap_HitInfo_Detail(_strike, cUnitData.objectID, isFirstHit, isFirstHit, 1));
                    controller.HitEvent();
                }
            }
        }
    }

    #endregion;

    #region Explosion Arrow

    /// <summary>
    /// Applies the explosion arrow reply. It stores the packet for Explosion, resets the step, and
    /// empties both strike queues so that packets left from earlier skills are dropped. It derives
    /// skillGrade as the offset from the first level, so a grade of 1 or more enables markers. It
    /// makes the packet's target the controller's target and turns remote players.
    /// </summary>
    private void SkillAttackExplosionArrow(ReceivePacket _packet)
    {
        Receive_SkillArcher_Target res = _packet as Receive_SkillArcher_Target;

        if (res == null)
        {
            return;
        }

        WorldMap_PlayerState state = new WorldMap_PlayerState();

        state.curPos = new Vector3(res.info.pos.x, transform.position.y, res.info.pos.z);
        state.newPos = state.curPos;
        state.dir = new Vector2(res.info.dir.x, res.info.dir.z);
        state.objectID = res.info.objectID;
        state.targetObject = WorldMap_FieldManager.instance.GetTarget(res.info.targetID);
        state.nextState = GetSkillSlotState(GetSkillSlotIndex(res.info.skillID));
        state.skillID = res.info.skillID;
        state.coolTime = (float)res.info.coolTime * 0.1f;

        explosionTargetPacket = res;
        explosionArrowStepCount = 0;

        que_Packet.Clear();
        dic_explosionPacket.Clear();

        skillGrade = state.skillID - (int)E_PC_SKILL.SKILL_ARCHER_EXPLOSIONARROW1;

        controller.target = state.targetObject;

        if (IsLocalPlayer == false)
        {
            if (controller.target != null)
            {
                LookTarget(controller.target);
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(state.dir.x, 0, state.dir.y), Vector3.up);
            }
        }

        controller.pcState.ChangeState(state);
    }

    /// <summary>
    /// Without a stored attack reply, every listed target is hit directly as step 1. With one, the
    /// packet goes through Explosion, which receives step 0 the first time and 1 on every later
    /// strike.
    /// </summary>
    private void SkillStrikeExplosionArrow(ReceivePacket _packet)
    {
        Receive_SkillStrike res = _packet as Receive_SkillStrike;

        if (res == null)
        {
            return;
        }

        // 초기 들어오는 처리다.
        if (explosionTargetPacket == null)
        {
            int objectType = -1;
            Transform targetTransform = null;

            for (int i = 0; i < res.lst_info.Count; ++i)
            {
                objectType = WorldMap_FieldManager.instance.GetObjectIDType(res.lst_info[i].objectID);

                if (objectType == -1)
                {
                    continue;
                }

                targetTransform = WorldMap_FieldManager.instance.GetTarget(res.lst_info[i].objectID, objectType);

                if (targetTransform == null)
                {
                    continue;
                }

                AttackHit(objectType, res.attackerID, targetTransform, res.lst_info[i], 1);
            }
        }
        else
        {
            // 두번째 타격일 때 들어오는 처리다.
            dic_explosionPacket.Enqueue(res);

            Explosion(explosionTargetPacket.info.targetID, explosionArrowStepCount);
            explosionArrowStepCount = 1;
        }
    }

    /// <summary>
    /// Also stores the target's transform on the controller. With no target, the request carries 0.
    /// </summary>
    void SendSkillExplosionArrow(int _skillID)
    {
        uint targetObjectID = 0;

        Transform target = controller.GetTargetMonster();

        if (target != null)
        {
            targetObjectID = WorldMap_FieldManager.instance.GetTargetObjectID(target);
        }

        controller.target_transform = target;
        controller.pcState.SendSkill_Target(_skillID, targetObjectID);
    }

    /// <summary>
    /// Applies one explosion strike centred on the main target. It dequeues the packet its caller
    /// just added and hits the main target first, then every other listed object. At step 0 with
    /// grade 1 or more it places a marker on each of those others. When the main target can no
    /// longer be found, the queue is cleared and nothing is applied.
    /// </summary>
    public void Explosion(uint _objectID, int _stepCount)
    {
        Receive_SkillStrike res = dic_explosionPacket.Dequeue() as Receive_SkillStrike;

        if (res == null)
        {
            return;
        }

        int objectType = WorldMap_FieldManager.instance.GetObjectIDType(_objectID);

        if (objectType == -1)
        {
            return;
        }

        Transform targetTransform = WorldMap_FieldManager.instance.GetTarget(_objectID, objectType);

        if (targetTransform == null)
        {
            dic_explosionPacket.Clear();
            return;
        }

        CSPACKET_SKILLSTRUCK mainTargetHit = res.lst_info.Find(x => x.objectID == _objectID);

        // When the main target's entry has no element-damage list, its hit data is taken from the
        // stored attack reply, with no action and the reply's position.
        if (mainTargetHit.lstElementDamage == null)
        {
            mainTargetHit.objectID = explosionTargetPacket.info.objectID;
            mainTargetHit.hp = explosionTargetPacket.info.hp;
            mainTargetHit.damage = explosionTargetPacket.info.damage;
            mainTargetHit.damageType = explosionTargetPacket.info.damageType;
            mainTargetHit.actionType = 0;
            mainTargetHit.newPos = explosionTargetPacket.info.pos;
            mainTargetHit.lstElementDamage = explosionTargetPacket.info.lstElementDamage;
        }
       
        AttackHit(objectType, res.attackerID, targetTransform, mainTargetHit, _stepCount);

        for (int i = 0; i < res.lst_info.Count; ++i)
        {
            if (res.lst_info[i].objectID == _objectID)
            {
                continue;
            }

            objectType = WorldMap_FieldManager.instance.GetObjectIDType(res.lst_info[i].objectID);

            if (objectType == -1)
            {
                continue;
            }

            targetTransform = WorldMap_FieldManager.instance.GetTarget(res.lst_info[i].objectID, objectType);

            if (targetTransform == null)
            {
                continue;
            }



            AttackHit(objectType, res.attackerID, targetTransform, res.lst_info[i], _stepCount);

            if (skillGrade >= 1 && _stepCount == 0)
            {
                GameObject effect_obj = controller.FetchEffect(EffectType.SKILL_ARCHER_EXPLOSION_MARKER, targetTransform.position, Quaternion.identity, false);

                if (effect_obj != null)
                {
                    WorldMap_ExplosionArrow_Marker skillObject = effect_obj.GetComponent<WorldMap_ExplosionArrow_Marker>();

                    if (skillObject != null)
                    {
                        skillObject.Activate(unitData);
                        skillObject.SetData(transform.forward);
                        skillObject.SetSkillInfo(skillID);
                        skillObject.SetMarker(targetTransform, res.lst_info[i].objectID);
                        // The step counter is still 0 while this runs, because
                        // SkillStrikeExplosionArrow sets it to 1 only after Explosion returns, so
                        // markers are fired with step 1.
                        skillObject.SecondFire(skillGrade, explosionArrowStepCount + 1);
                        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_READY, false), 0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies one hit from a strike entry. Player targets get BaseHit with the entry's position
    /// kept at the target's current height. Monster targets are knocked down when actionType is
    /// above 0 and otherwise take a direct Hit attributed to this player's object ID.
    /// </summary>
    private void AttackHit(int _targetObjectType, uint _attackerID,
                                                         Transform _targetTransform, CSPACKET_SKILLSTRUCK _hitInfo, int _stepCount)
    {
        if (_targetObjectType == 0)
        {
            WorldMap_PC_Controller controller = _targetTransform.GetComponent<WorldMap_PC_Controller>();
            if (controller == null)
            {
                controller = _targetTransform.GetComponentInChildren<WorldMap_PC_Controller>();
            }

            if (controller != null)
            {
                UI_Combo.instance.AddCombo(this.controller.objectID);
                Vector3 newPos = new Vector3(_hitInfo.newPos.x, _targetTransform.position.y, _hitInfo.newPos.z);
                Transform attackUnitData = WorldMap_FieldManager.instance.GetPlayer(_attackerID);
                controller.BaseHit(attackUnitData, (int)_hitInfo.damageType, _hitInfo.damage, (int)_hitInfo.hp, (int)_hitInfo.actionType, newPos, _hitInfo.lstElementDamage);
            }
        }
        else if (_targetObjectType == 1)
        {
            WorldMap_Monster_Controller controller = _targetTransform.GetComponent<WorldMap_Monster_Controller>();

            if (controller == null)
            {
                controller = _targetTransform.GetComponentInChildren<WorldMap_Monster_Controller>();
            }

            if (controller != null)
            {
                UI_Combo.instance.AddCombo(this.controller.objectID);
                WorldMap_PC_Controller cUnitData = unitData.GetComponent<WorldMap_PC_Controller>();

                if (_hitInfo.actionType > 0)
                {
                    controller.KnockDownHit(transform, _attackerID, _hitInfo.newPos, _hitInfo.damageType,
                                                                                     _hitInfo.damage, _hitInfo.hp, 1,
                                                                                     _hitInfo.actionType, _hitInfo.lstElementDamage);
                }
                else
                {
                    controller.Hit(unitData.transform, cUnitData.objectID, _hitInfo.damageType,
                                                               _hitInfo.damage, _hitInfo.hp, 1, _hitInfo.lstElementDamage, true);
                }
            }
        }
    }

    #endregion;

    #region Chain Arrow

    /// <summary>
    /// Applies the chain-arrow reply. It stores the target ID, queues the packet so that
    /// DeactiveChainArrow or GetSkillPacketArcherTarget can use it, sets the controller's target
    /// and turns remote players, then changes state.
    /// </summary>
    public void SkillAttackChainArrow(ReceivePacket _packet)
    {
        Receive_SkillArcher_Target archerPacket = _packet as Receive_SkillArcher_Target;

        if (archerPacket == null)
            return;

        WorldMap_PlayerState state = new WorldMap_PlayerState();

        state.curPos = new Vector3(archerPacket.info.pos.x, transform.position.y, archerPacket.info.pos.z);
        state.newPos = state.curPos;
        state.dir = new Vector2(archerPacket.info.dir.x, archerPacket.info.dir.z);
        state.objectID = archerPacket.info.objectID;
        state.targetObject = WorldMap_FieldManager.instance.GetTarget(archerPacket.info.targetID);
        state.nextState = GetSkillSlotState(GetSkillSlotIndex(archerPacket.info.skillID));
        state.skillID = archerPacket.info.skillID;
        state.coolTime = (float)archerPacket.info.coolTime * 0.1f;

        chainArrowTargetObjectID = archerPacket.info.targetID;

        que_archerTargetPacket.Enqueue(archerPacket);

        controller.target = state.targetObject;

        if (IsLocalPlayer == false)
        {
            if (controller.target != null)
            {
                LookTarget(controller.target);
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(state.dir.x, 0, state.dir.y), Vector3.up);
            }
        }

        controller.pcState.ChangeState(state);
    }

    /// <summary>
    /// When the skill ends, takes one queued chain-arrow packet and splits it into hits across the
    /// current section's hit count, as DefaultSkillStrike does. It then records the hit target and
    /// forces the hit event. If the section count is 0, it returns before forcing anything.
    /// </summary>
    void DeactiveChainArrow(WorldMap_PlayerState _state)
    {
        if (que_archerTargetPacket.Count > 0)
        {
            Receive_SkillArcher_Target archerPacket = que_archerTargetPacket.Dequeue() as Receive_SkillArcher_Target;

            int sectionHitCount = TableManager.instance.GetCurSectionHitCount(archerPacket.info.skillID, unitData.currentSkillSection);

            if (sectionHitCount == 0)
            {
                return;
            }

            WorldMap_MonsterManager.WorldMap_HitInfo hitInfo = new WorldMap_MonsterManager.WorldMap_HitInfo(archerPacket,
                sectionHitCount, WorldMap_FieldManager.instance.GetTargetObjectID(controller.target));

            int maxCount = TableManager.instance.GetCurSectionHitCount(hitInfo.skillID, unitData.currentSkillSection);

            if (maxCount == 0)
            {
                return;
            }

            for (int i = 0; i < hitInfo.lst_HitDetail.Count; i++)
            {
                for (int j = 0; j < sectionHitCount; j++)
                {
                    WorldMap_MonsterManager.WorldMap_HitInfo_Detail detail = hitInfo.lst_HitDetail[i];

                    detail.UpdateHP(j, sectionHitCount);

                    WorldMap_FieldManager.instance.AddHit(detail);
                }
            }

            if (controller == null)
            {
                controller = GetComponent<WorldMap_PC_Controller>();
            }

            controller.SaveHitTarget(hitInfo);
            controller.ObjectHitForce();
        }
    }

    /// <summary>
    /// Chain arrow sends the target's ID, or 0 with no target.
    /// </summary>
    void SendSkillChainArrow(int _skillID)
    {
        uint targetObjectID = 0;

        Transform target = controller.GetTargetMonster();

        if (target != null)
        {
            targetObjectID = WorldMap_FieldManager.instance.GetTargetObjectID(target);
        }

        controller.pcState.SendSkill_Target(_skillID, targetObjectID);
    }

    #endregion;

    #region Judgement (Sorcerer)

    /// <summary>
    /// Applies the strike as usual, then runs the controller's hit event with true instead of
    /// false.
    /// </summary>
    void SkillStrikeJudgement(ReceivePacket _packet)
    {
        DefaultSkillStrike(_packet);
        controller.ObjectHit(true);
    }

    #endregion;

    #region Default Attack(All player)

    /// <summary>
    /// Faces the state's direction when one is given. SkillStart passes null, so this does nothing
    /// on the default activation path.
    /// </summary>
    private void ActiveDefault(WorldMap_PlayerState _state)
    {
        if (_state == null)
        {
            return;
        }

        transform.rotation = Quaternion.LookRotation(new Vector3(_state.dir.x, 0, _state.dir.y), Vector3.up);
    }

    /// <summary>
    /// Ends a skill with no custom handler. It resets the skill part index, reports the final
    /// position, clears the attack state, and forces the pending hit event, in that order.
    /// </summary>
    private void DeactiveDefault(WorldMap_PlayerState _state)
    {
        controller.pcState.InitSkillPartIndex();

        controller.pcState.SendUpdatePosition();
        controller.pcState.ResetAttack();

        controller.ObjectHitForce();
    }

    private void UpdateDefault()
    {
        DefaultUpdate();
    }

    /// <summary>
    /// Applies a plain attack reply. It stores the full skill ID, finds its slot to choose the next
    /// state, resets the section and hit counters (not maxHitCount), and turns toward the packet's
    /// position before changing state. Packets of other types are ignored.
    /// </summary>
    private void DefaultSkillAttack(ReceivePacket _packet, int _skillID)
    {
        Receive_SkillAttack res = _packet as Receive_SkillAttack;

        if (res == null)
        {
            return;
        }

        skillID = _skillID;
        int myIndex = GetSkillSlotIndex(_skillID);
        E_PC_State nextState = GetSkillSlotState(myIndex);

        WorldMap_PlayerState state = new WorldMap_PlayerState();
        state.curPos = new Vector3(res.info.pos.x, transform.position.y, res.info.pos.z);
        state.dir = new Vector2(res.info.dir.x, res.info.dir.z);
        state.nextState = nextState;
        state.targetObject = null;
        state.objectID = res.info.objectID;
        state.skillID = res.info.skillID;
        state.coolTime = (float)res.info.coolTime * 0.1f;

        unitData.currentSkillSection = 0;
        unitData.currentSkillHitCount = 0;
        transform.LookAt(state.curPos, Vector3.up);
        controller.pcState.ChangeState(state);
    }

    /// <summary>
    /// Splits a strike packet into hits for the current section. Each target's detail is added
    /// sectionHitCount times with UpdateHP given the hit number, so a 3-hit section queues three
    /// entries per target. It then records the hit info on the controller. A section with 0 hits
    /// applies nothing.
    /// </summary>
    private void DefaultSkillStrike(ReceivePacket _packet)
    {
        Receive_SkillStrike res = _packet as Receive_SkillStrike;

        if (res == null)
        {
            return;
        }

        int sectionHitCount = TableManager.instance.GetCurSectionHitCount(res.skillID, unitData.currentSkillSection);

        if (sectionHitCount == 0)
        {
            return;
        }

        WorldMap_MonsterManager.WorldMap_HitInfo hitInfo = new WorldMap_MonsterManager.WorldMap_HitInfo(res,
                                                                             sectionHitCount, WorldMap_FieldManager.instance.GetTargetObjectID(controller.target));

        int maxCount = TableManager.instance.GetCurSectionHitCount(hitInfo.skillID, unitData.currentSkillSection);

        if (maxCount == 0)
        {
            return;
        }

        for (int i = 0; i < hitInfo.lst_HitDetail.Count; i++)
        {
            for (int j = 0; j < sectionHitCount; j++)
            {
                WorldMap_MonsterManager.WorldMap_HitInfo_Detail detail = hitInfo.lst_HitDetail[i];

                detail.UpdateHP(j, sectionHitCount);

                WorldMap_FieldManager.instance.AddHit(detail);
            }
        }

        if (controller == null)
        {
            controller = GetComponent<WorldMap_PC_Controller>();
        }

        controller.SaveHitTarget(hitInfo);
    }

    #endregion;

    #region ExternalPlayer Attack

    /// <summary>
    /// Animation events that open and close the window in which UpdateShieldCharge allows steering.
    /// </summary>
    public void AniEventAttackStart()
    {
        attack = true;
    }

    public void AniEvetnAttackEnd()
    {
        attack = false;
    }

    #endregion;

    #region Delegate..

    /// <summary>
    /// Delegate types stored in the handler tables. SendSkill receives the full skill ID,
    /// SkillState receives the player state (null from SkillStart), and SkillStrikeFun receives the
    /// raw packet.
    /// </summary>
    delegate void SendSkill(int _skillID);
    delegate void SkillState(WorldMap_PlayerState _state);
    delegate void SkillStrikeFun(ReceivePacket _packet);

    /// <summary>
    /// Compares handler keys by integer value and uses the integer itself as its hash, so every
    /// table keys on the exact skill ID.
    /// </summary>
    class StatesComparer : IEqualityComparer<int>
    {
        public bool Equals(int x, int y)
        {
            return x == y;
        }

        public int GetHashCode(int obj)
        {
            return obj;
        }
    }

    #endregion;
}
