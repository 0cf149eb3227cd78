/*
 * Drives the local player's automatic play in two modes. In hunting it picks a monster, walks into
 * range and uses normal attacks or skills; in collecting it finds a gadget, walks to it and
 * presses the gadget action button. The owner calls Initialize once and then Update every frame,
 * and Update runs whichever routine is stored in autoUpdate. HuntingStart and AutoCollectStart
 * install that routine and the stop methods clear it. Both routines share target, isAuto, isPause
 * and returnAutoTime, so pausing and resuming work alike, while autoMode decides which start, stop
 * or pause path the public entry points take.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMap_PC_AutoHunting
{

    #region VARIABLE
    /// <summary>
    /// Owning player controller; nearly every decision reads its flags (pcState, the send*Packet
    /// fields, pickingTarget) and its detect areas.
    /// </summary>
    WorldMap_PC_Controller controller;
    /// <summary>
    /// Path mover used for every approach; isMoving is polled each frame so a stopped route is
    /// restarted rather than reissued every frame.
    /// </summary>
    NavController navController;
    /// <summary>
    /// Current auto target, a monster while hunting or a gadget while collecting; null makes the
    /// next frame search again.
    /// </summary>
    Transform target;
    E_AutoHuntingBehavior huntingBehavior;
    E_AutoHuntingMode huntingMode;
    E_AutoCollect autoCollect;
    E_AutoMode autoMode;
    E_FindMode findMode;
    /// <summary>
    /// Seconds of qualifying idle time accumulated while paused; the update routines resume once it
    /// reaches 0.2.
    /// </summary>
    float returnAutoTime;
    /// <summary>
    /// Position in lst_huntingStep. Index 3 holds GATHER in both step orders, which is why the
    /// index is compared directly with (int)E_AutoHuntingMode.GATHER.
    /// </summary>
    int huntingModeIndex;
    
    /// <summary>
    /// START and STOP are indexes into lst_huntingStep: index 0 always holds NONE and index 1 the
    /// first attack mode.
    /// </summary>
    const int START = 1;
    const int STOP = 0;
    /// <summary>
    /// Per-frame routine run by Update: AutoHuntingUpdate, AutoCollectUpdate, or null when nothing
    /// runs.
    /// </summary>
    VoidVoidDelegate autoUpdate;
    public bool isAuto { get; private set; }  
    public bool isPause { get; private set; }

    /// <summary>
    /// Glow on the AUTO button, created once in Initialize and afterwards only shown or hidden.
    /// </summary>
    GameObject huntingEffect;

    /// <summary>
    /// Selection rule handed to the weapon area when GetHuntingTarget asks it for a target.
    /// </summary>
    public enum AutoHuntingFindTarget
    {
        NEAR = 0,
        FAR,
        HP_LESS,
        HP_MORE,
    }

    /// <summary>
    /// Collect steps; GetNextBehaviorCollect picks one each frame and UpdateCollectBehavior carries
    /// it out.
    /// </summary>
    protected enum E_AutoCollect
    {
        NONE = 0,
        FINDTARGET,
        MOVE,
        COLLECT,
    }

    /// <summary>
    /// Hunting steps chosen each frame by GetNextBehavior. SKILLA, SKILLB and SKILLC must stay
    /// consecutive because skill slots are computed as offsets from SKILLA.
    /// </summary>
    private enum E_AutoHuntingBehavior
    {
        NONE = 0,
        FINDTARGET,
        MOVE,
        ATTACK,
        SKILLA,
        SKILLB,
        SKILLC,
        GOTO_AUTO_HUNTING_START_POSITION,
    }

    /// <summary>
    /// Values run 0 to 3; UpdateCollectButtonUI copies a mode's value into huntingModeIndex, which
    /// matches lst_huntingStep for NONE at 0 and GATHER at 3.
    /// </summary>
    private enum E_AutoHuntingMode
    {
        NONE = 0,
        NORMAL,
        USE_SKILL,
        GATHER,
    }

    private enum E_AutoType
    {
        NONE = 0,
        HUNTING,
        COLLECT,
    }

    /// <summary>
    /// QUESTMODE makes GetHuntingTarget wait for the quest monster instead of falling back to any
    /// nearby target.
    /// </summary>
    protected enum E_FindMode
    {
        NONE = 0,
        NORMALMODE,
        QUESTMODE,
    }

    AutoHuntingFindTarget findTargetType = AutoHuntingFindTarget.NEAR; 

    /// <summary>
    /// Leash anchor; Vector3.zero means no anchor, so a run that starts exactly at the world origin
    /// is never pulled back.
    /// </summary>
    Vector3 huntingStartPosition = Vector3.zero;
    List<E_AutoHuntingMode> lst_huntingStep = new List<E_AutoHuntingMode>();
    int questTargetID;
    /// <summary>
    /// Timer for WaitCollect; GetCollectTarget primes it to 1 so the first gadget press comes
    /// without delay.
    /// </summary>
    float collectWaitTime;
    /// <summary>
    /// Set while walking back to the anchor; it keeps NeedApproachToAutoHuntingStartPosition true
    /// until arrival clears it.
    /// </summary>
    bool isGoingToStartPosition = false;
    #endregion VARIABLE

    #region FUNCTION 초기화
    /// <summary>
    /// Remote players keep only the two references. On a repeated call the step list and modes are
    /// rebuilt before the early return that keeps the existing effect.
    /// </summary>
    public void Initialize( WorldMap_PC_Controller _controller, NavController _navCon)
    {
        this.controller = _controller;
        this.navController = _navCon;

        if (_controller.IsLocalPlayer() == false) // 아군만 처리해도 된다    
            return;

        RegistHuntingStep();
        UpdateFindMode(GameOption.instance.questMonsterFind);
        this.huntingMode = E_AutoHuntingMode.NONE;
        this.autoCollect = E_AutoCollect.NONE;
        this.autoMode = E_AutoMode.HUNTING;

        if (huntingEffect != null) { LogMgr.LogWarning(LogEnum.Default, "Keep Hunting UI Effect"); return; }
        // The effect is parented under the AUTO button and its local transform reset so it sits
        // centred on the button at its own scale.
        GameObject prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_AutoBTNon", false, false) as GameObject;
        if (prefab == null)
            return;
        huntingEffect = GameObject.Instantiate(prefab);
        huntingEffect.transform.parent = UI_Buttons.instance.GetTargetUIParent(E_BUTTONS.AUTO); ;
        huntingEffect.transform.localPosition = Vector3.zero;
        huntingEffect.transform.localScale = Vector3.one;
        huntingEffect.transform.localRotation = Quaternion.identity;

        // In the MINE sub-scene the button starts in the collect-off look, elsewhere in the
        // hunting NONE look; the effect is hidden either way.
        if (GlobalUtil.GetApplicationLoaded_SubSceneType() != E_FIELDSCENE_SUBTYPE.MINE)
            UpdateButtonUI(huntingMode, false);
        else
            UpdateCollectButtonUI(false, false);
    }

    public void DestroyEffect()
    {
        if (huntingEffect != null)
            GameObject.Destroy(huntingEffect);
    }

    /// <summary>
    /// Rebuilds the four-entry cycle walked by the AUTO button. autoBattleType 0 gives NONE,
    /// NORMAL, USE_SKILL, GATHER; 2 gives NONE, USE_SKILL, NORMAL, GATHER. GATHER stays at index 3
    /// in both.
    /// </summary>
    void RegistHuntingStep()
    {
        lst_huntingStep.Clear();
        lst_huntingStep.Add(E_AutoHuntingMode.NONE);

        int autoBattleType = GameOption.instance.autoBattleType;

        if (autoBattleType <= 0)  // 0이하이면 NORMAL, SKILLA 순
        {
            lst_huntingStep.Add(E_AutoHuntingMode.NORMAL);
            lst_huntingStep.Add(E_AutoHuntingMode.USE_SKILL);
            lst_huntingStep.Add(E_AutoHuntingMode.GATHER);
        }
        else // 1 이상일때 SKILL 후 NORMAL
        {
            lst_huntingStep.Add(E_AutoHuntingMode.USE_SKILL);
            lst_huntingStep.Add(E_AutoHuntingMode.NORMAL);
            lst_huntingStep.Add(E_AutoHuntingMode.GATHER);
        }
    }
    #endregion    

    #region FUNCTION 세팅
    /// <summary>
    /// The argument is not read; the order comes from GameOption.autoBattleType, and Reset then
    /// drops any running mode so the cycle restarts from NONE.
    /// </summary>
    public void SetHuntingMode(int _huntingMode)
    {
        RegistHuntingStep();
        Reset();
    }

    public void SetFindTargetMode(AutoHuntingFindTarget autoHuntingFindTarget)
    {
        findTargetType = autoHuntingFindTarget;
    }
    #endregion

    #region FUNCTION 검색
    public void UpdateFindMode(bool _monsterFindMode)
    {
        findMode = _monsterFindMode ? E_FindMode.QUESTMODE : E_FindMode.NORMALMODE;
    }

    /// <summary>
    /// True whenever a mode other than NONE is selected, GATHER and paused runs included.
    /// </summary>
    public bool IsAutoHuntingMode()
    {
        return (huntingMode == E_AutoHuntingMode.NONE) ? false : true;
    }
    
    public int getQuestTargetID()
    {
        return questTargetID;
    }
    #endregion

    #region FUNCTION 클릭
    /// <summary>
    /// AUTO button handler that steps one place along lst_huntingStep, wrapping to 0. Index 0 to 1
    /// starts hunting, 1 to 2 only swaps the attack mode, 2 to 3 stops hunting and toggles
    /// collecting, and 3 to 0 stops collecting. A dead player is stopped instead and the index
    /// stays put.
    /// </summary>
    public void UpdateAutoHuntingMode()
    {
        if(this.controller.IsDie || this.controller.pcState.curState == E_PC_State.DIE)
        {
            this.Stop();
            return;
        }

        // autoMode is set from the index before it advances. Leaving GATHER therefore sends the
        // Stop below down the collect path, and entering GATHER sends it down the hunting path.
        if (huntingModeIndex == (int)E_AutoHuntingMode.GATHER)
            this.autoMode = E_AutoMode.COLLECT;
        else
            this.autoMode = E_AutoMode.HUNTING;

        huntingModeIndex++;
        if (huntingModeIndex >= lst_huntingStep.Count)
            huntingModeIndex = 0;
        huntingMode = lst_huntingStep[huntingModeIndex];

        bool isShow = true;
        // HuntingStart sets the index back to START and keeps the mode already chosen above.
        if (huntingModeIndex == START)
            HuntingStart();
        else if (huntingModeIndex == (int)E_AutoHuntingMode.GATHER)
        {
            // HuntingStop resets the index and mode to NONE; when autoCollect is NONE,
            // UpdateAutoCollect starts collecting and UpdateCollectButtonUI restores GATHER and
            // index 3.
            Stop();
            this.UpdateAutoCollect();
        }
        else if (huntingModeIndex ==STOP)
        {
            Stop();
            isShow = false;
        }

        // huntingMode is read after the calls above, which may have rewritten it.
        UpdateButtonUI(huntingMode, isShow);
        // A manual click drops any quest target, so a later AutoRestart hunts or collects without
        // one.
        this.questTargetID = 0;
    }
    #endregion

    #region FUNCTION 실행
    /// <summary>
    /// Quest-driven entry: GATHERING quests run the collector on the target ID, and every other
    /// type, NONE included, runs hunting with it. A target ID of 0 means no specific quest target.
    /// </summary>
    public void Start(QuestTitleType _questType = QuestTitleType.NONE, int _targetID = 0)
    {
        this.questTargetID = _targetID;

        if (_questType == QuestTitleType.BATTLE || _questType == QuestTitleType.MONSTER)
        {
            this.autoMode = E_AutoMode.HUNTING;
            this.HuntingStart(_targetID);
        }
        else if (_questType == QuestTitleType.GATHERING)
        {
            this.autoMode = E_AutoMode.COLLECT;
            this.AutoCollectStart(_targetID);
        }
        else
        {
            this.autoMode = E_AutoMode.HUNTING;
            this.HuntingStart(_targetID);
        }
    }
    /// <summary>
    /// Clears the quest target first, then dispatches on autoMode.
    /// </summary>
    public void Stop()
    {
        this.questTargetID = 0;
        if (autoMode == E_AutoMode.HUNTING)
            this.HuntingStop();
        else if (autoMode == E_AutoMode.COLLECT)
            this.AutoCollectStop();
        else
        {
            this.HuntingStop();
        }
    }

    /// <summary>
    /// Resumes whichever mode autoMode records, with the remembered quest target; because Stop
    /// zeroes questTargetID, a restart after Stop has none.
    /// </summary>
    public void AutoRestart()
    {
        if (autoMode == E_AutoMode.HUNTING)
            this.HuntingStart(questTargetID);
        else if (autoMode == E_AutoMode.COLLECT)
            this.AutoCollectStart(questTargetID);
        else
        {
            this.HuntingStart(0);
        }
    }


    #region - HUNTING
    /// <summary>
    /// Records the current position as the leash anchor and halts route navigation. The picked
    /// target is kept only if the field manager still recognises it under its object ID. It then
    /// chooses an initial target, sets a default attack mode if needed and installs
    /// AutoHuntingUpdate.
    /// </summary>
    public void HuntingStart()
    {
        huntingStartPosition = controller.transform.position;
        isGoingToStartPosition = false;

        if (controller.IsNavigation() == true)
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.AUTO_HUNTING, false);

        isAuto = true;
        isPause = false;

        bool isClearPickingTarget = true;
        if (controller.pickingTarget != null)
        {
            uint targetID = WorldMap_FieldManager.instance.GetTargetObjectID(controller.pickingTarget);
            if (WorldMap_FieldManager.instance.CheckTargetObject(targetID, controller.pickingTarget) == true)
                isClearPickingTarget = false;
        }

        if (isClearPickingTarget == true)
            controller.ClearPickingTarget();
            
        this.target = RefindHuntingTarget();
        this.huntingModeIndex = START;
        this.huntingBehavior = E_AutoHuntingBehavior.NONE;

        // With NONE selected, as when a quest starts hunting, lst_huntingStep[START] supplies
        // NORMAL or USE_SKILL depending on autoBattleType.
        if (huntingMode == E_AutoHuntingMode.NONE)
            huntingMode = lst_huntingStep[START];
        UpdateButtonUI(huntingMode, true);

        autoUpdate = new VoidVoidDelegate( AutoHuntingUpdate);

        if (UI_AutoHunting.instance)
            UI_AutoHunting.instance.Display(true);
    }

    public void HuntingStart(int _monsterID)
    {
        questTargetID = _monsterID;
        HuntingStart();
    }

    /// <summary>
    /// Undoes what HuntingStart set, anchor and per-frame routine included, and returns the button
    /// to the NONE look with the effect hidden; navigation is stopped only if auto was running.
    /// </summary>
    public void HuntingStop()
    {
        if (isAuto == true && controller.IsNavigation() == true)
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.AUTO_HUNTING, false);

        huntingStartPosition = Vector3.zero;
        isGoingToStartPosition = false;

        autoUpdate = null;
        isAuto = false;
        isPause = false;
        huntingModeIndex = 0;
        
        target = null;

        huntingBehavior = E_AutoHuntingBehavior.NONE;
        huntingMode = lst_huntingStep[STOP];
        
        UpdateButtonUI(huntingMode, false);

        controller.isCkicked_AutoHunting = false;

        if (UI_AutoHunting.instance)
            UI_AutoHunting.instance.Display(false);
    }

    /// <summary>
    /// Suspends hunting while leaving the update routine installed. Movement stops with PLAYER_HIT
    /// as the reason, the target is re-evaluated, and returnAutoTime restarts from zero so
    /// AutoHuntingUpdate resumes after 0.2 idle seconds.
    /// </summary>
    public void HuntingPause()
    {
        isPause = true;

        target = RefindHuntingTarget();
       
        if (navController.isMoving == true)
            navController.NavStop(eSTATUSPLAYER_AUTOPILOT.PLAYER_HIT);
       
        returnAutoTime = 0;
        UpdateButtonUI(huntingMode, true);
    }

    public void Pause()
    {
        if (autoMode == E_AutoMode.HUNTING)
            this.HuntingPause();
        else if (autoMode == E_AutoMode.COLLECT)
            this.AutoCollectPause();
    }
    /// <summary>
    /// Resumes at once, skipping the idle timer; the cleared target makes the next frame search
    /// again.
    /// </summary>
    public void Restart()
    {
        isPause = false;
        target = null;
        UpdateButtonUI(huntingMode, true);
    }
    #endregion

    #region - AutoCollect
    /// <summary>
    /// Toggles collecting: starts it when autoCollect is NONE, otherwise stops it.
    /// </summary>
    public void UpdateAutoCollect()
    {
        autoMode = E_AutoMode.COLLECT;
        if (autoCollect == E_AutoCollect.NONE)
            AutoCollectStart();
        else
            AutoCollectStop();
    }

    /// <summary>
    /// Installs AutoCollectUpdate in place of any hunting routine and shows the GATHER button with
    /// its effect. isPause is left as it is, so a pending pause still has to time out.
    /// </summary>
    public void AutoCollectStart()
    { 
        isAuto = true;

        autoUpdate = new VoidVoidDelegate(AutoCollectUpdate);
        autoCollect = E_AutoCollect.NONE;
        UpdateCollectButtonUI(true);
    }

    public void AutoCollectStart(int _id)
    {
        autoMode = E_AutoMode.COLLECT;
        questTargetID = _id;
        target = null;
        AutoCollectStart();
    }

    /// <summary>
    /// Like HuntingPause but without stopping movement; the target is dropped so collecting
    /// searches again on resume.
    /// </summary>
    public void AutoCollectPause()
    {
        isPause = true;
        target = null;
        returnAutoTime = 0;
    }
    /// <summary>
    /// Besides clearing state it releases the gadget action button. If the player is alive in
    /// ACTIVATE_GADGET, it is returned to IDLE.
    /// </summary>
    public void AutoCollectStop()
    {
        if (isAuto == true && controller.IsNavigation() == true)
            controller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.AUTO_HUNTING, false);

        // Collect stop leaves autoMode at HUNTING, so the next Stop, Pause or AutoRestart takes
        // the hunting path.
        this.autoMode = E_AutoMode.HUNTING;
        autoUpdate = null;
        isAuto = false;
        isPause = false;
        questTargetID = 0;

        controller.isCkicked_AutoHunting = false;
        autoCollect = E_AutoCollect.NONE;
        if(UI_Gadget_ActionButton.instance != null)
            UI_Gadget_ActionButton.instance.Release(0);

        if (UI_AutoHunting.instance)
            UI_AutoHunting.instance.Display(false);

        UpdateCollectButtonUI(false, false);
        if (controller.pcState.curState == E_PC_State.ACTIVATE_GADGET && controller.IsObjectDie()==false)
            controller.pcState.ChangeState(E_PC_State.IDLE);
    }
    #endregion
    #endregion

    /// <summary>
    /// Drops to NONE without uninstalling autoUpdate; both update routines return at once while
    /// isAuto is false, so the routine idles until a start call.
    /// </summary>
    public void Reset()
    {
        huntingBehavior = E_AutoHuntingBehavior.NONE;
        huntingMode = E_AutoHuntingMode.NONE;
        
        isAuto = false;
        isPause = false;

        target = null;
        huntingModeIndex = 0;

        returnAutoTime = 0;
        autoCollect = E_AutoCollect.NONE;
        UpdateButtonUI(huntingMode, false);
    }

    #region FUNCTION : Update 
    /// <summary>
    /// Forwards to the weapon detect area; without one the call does nothing.
    /// </summary>
    public void SetExcludedTarget(Transform excludedTarget)
    {
        WorldMap_UnitweaponArea weaponArea = controller.targetDetectArea;
        if (weaponArea != null)
            weaponArea.SetExcludedTarget(excludedTarget);
    }

    #region FUNCTION : 사냥 %%%%%%% TARGET %%%%%%%
    /// <summary>
    /// Target priority: the quest monster for questTargetID, then the player's active picked
    /// target, then the weapon area's pick under findTargetType, then the detect area's world
    /// target. An inactive picked target is cleared on the way. In QUESTMODE with a quest ID the
    /// area lookups are skipped and null is returned, so the player waits for the quest monster.
    /// </summary>
    public Transform GetHuntingTarget()
    {
        Transform ret = null;
        if (questTargetID > 0)
            ret = WorldMap_FieldManager.instance.monsterMgr.GetQuestMonster(questTargetID);

        if (ret != null)
            return ret;

        if (controller.pickingTarget != null)
        {
            if (controller.pickingTarget.gameObject.activeInHierarchy == true)
                return controller.pickingTarget;
            else
            {
                controller.ClearPickingTarget();
            }
        }
        if (findMode == E_FindMode.QUESTMODE && questTargetID > 0)
            return null;

        WorldMap_UnitweaponArea weaponArea = controller.targetDetectArea;
        if (weaponArea != null)
        {
            ret = weaponArea.GetShortDistanceTargetTransform_World(controller.transform, findTargetType);
        }

        if (ret == null)
        {
            WorldMap_UnitDetectArea area = controller.GetComponentInChildren<WorldMap_UnitDetectArea>();
            if (area == null)
                return null;

            ret = area.GetWorldTarget(false);
            if (ret == null)
            {
                return null;
            }
        }

        return ret;
    }

    /// <summary>
    /// Keeps the current target while it lies within the detect area radius, writing it into the
    /// controller's target fields too. Otherwise, or with no target or detect area, it runs
    /// GetHuntingTarget. Example: radius 8 keeps a target 6 away and searches again for one 9 away.
    /// </summary>
    public Transform RefindHuntingTarget()
    {
        if (target == null)
            return GetHuntingTarget();

        WorldMap_UnitDetectArea area = controller.GetComponentInChildren<WorldMap_UnitDetectArea>();
        if (area == null)
            return GetHuntingTarget();

        float distance = area.GetTargetDetectAreaRadius();
        float targetDist = Vector3.Distance(target.position, controller.transform.position);
        if (targetDist > distance)
            return GetHuntingTarget();

        controller.target = controller.target_transform = target;
        return target;
    }
    #endregion         
    
    public Transform GetTarget()
    {
        return target;
    }

    public void ChangeTarget(Transform _target)
    {
        target = _target;
    }

    /// <summary>
    /// Called every frame by the owner; a null autoUpdate means neither mode is running.
    /// </summary>
    public void Update()
    {
        if (autoUpdate == null)
            return;

        autoUpdate();
    }
    #endregion
       
    #region FUNCTION : AutoHunting
    /// <summary>
    /// One hunting tick. While paused it counts time only on frames where the player is IDLE with
    /// no normal-attack or skill packet pending, resuming once the total passes 0.2 seconds, about
    /// 12 or 13 such frames at 60 frames per second. Any movement input pauses it again, so manual
    /// steering overrides auto.
    /// </summary>
    void AutoHuntingUpdate()
    {
        if (isAuto == false)
            return;

        if (isPause == true)
        {
            if (controller.pcState.curState == E_PC_State.IDLE && controller.sendNormalAttackPacket == false && controller.sendSkillPacket == false)
            {
                returnAutoTime += Time.deltaTime;
                if (returnAutoTime > 0.2f)
                    isPause = false;
            }
            return;
        }
        if (controller.GetInputDirection() != Vector2.zero)
        {
            isPause = true;
            return;
        }


        // A step is carried out only when NextBehavior allows one this frame.
        if (NextBehavior() == false)
        {
            return;
        }
        UpdateBehavior();
    }

    /// <summary>
    /// Nothing is chosen while a skill packet is pending or the player is knocked down, knocked
    /// out, airborne or stunned. During an ATTACK state a chosen skill is held back, while moves
    /// and normal attacks go through; huntingBehavior keeps the chosen value either way.
    /// </summary>
    bool NextBehavior()
    {
        if (controller.sendSkillPacket)
            return false;

        if (controller.pcState.curState == E_PC_State.KNOCKDOWN ||
            controller.pcState.curState == E_PC_State.KNOCKOUT ||
            controller.pcState.curState == E_PC_State.KNOCKFLOATAIR ||
            controller.pcState.curState == E_PC_State.STUN)
            return false;

        huntingBehavior = GetNextBehavior();
        if (huntingBehavior == E_AutoHuntingBehavior.NONE)
        {
            return false;
        }
        if (controller.pcState.curState == E_PC_State.ATTACK)
        {
            if (huntingBehavior == E_AutoHuntingBehavior.SKILLA ||
                huntingBehavior == E_AutoHuntingBehavior.SKILLB ||
                huntingBehavior == E_AutoHuntingBehavior.SKILLC)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Fixed priority: return to the anchor, find a target, drop a dead or allied one, move into
    /// range, then attack. Random.Range(0, n) has an exclusive upper bound. NORMAL always attacks,
    /// USE_SKILL uses n = 4 so one draw in four attacks, and any other mode uses n = 2.
    /// </summary>
    E_AutoHuntingBehavior GetNextBehavior()
    {
        if (NeedApproachToAutoHuntingStartPosition() == true)
        {
            return E_AutoHuntingBehavior.GOTO_AUTO_HUNTING_START_POSITION;
        }

        if (target == null)
        {
            return E_AutoHuntingBehavior.FINDTARGET;
        }
        // FIND TARGET
        if (CheckTargetDie() == true)
        {
            controller.ClearPickingTarget();
            return E_AutoHuntingBehavior.FINDTARGET;
        }
        if (CheckTargetAlliance() == true)
        {
            controller.ClearPickingTarget();
            return E_AutoHuntingBehavior.FINDTARGET;
        }

        // This check may swap in the picked target or clear target; after a clear, whichever step
        // is chosen below does nothing because each attack and move returns early on a null
        // target.
        if (NeedApproachToTarget_Hunting() == true)
        {
            return E_AutoHuntingBehavior.MOVE;
        }

        int checkRanNum = 2;
        
        switch (huntingMode)
        {
            case E_AutoHuntingMode.NORMAL:
                return E_AutoHuntingBehavior.ATTACK;
            case E_AutoHuntingMode.USE_SKILL:
                checkRanNum = 4;
                break;
        }

        int attackSkill = Random.Range(0, checkRanNum);
        if (attackSkill == 0)
            return E_AutoHuntingBehavior.ATTACK;

        // Otherwise the first of up to three slots that is off cooldown and has a nonzero skill ID
        // is used, slot i mapping to SKILL1+i and SKILLA+i. With no such slot, or no skill IDs, it
        // falls back to a normal attack.
        if (!controller.sendSkillPacket)
        {
            for (int i = 0; i < 3; ++i)
            {
                if (controller.unitData.skill_ID == null)
                    break;
                if (controller.unitData.skill_ID.Length <= i)
                    break;



                if (UI_Buttons.instance.CheckCoolTime((E_BUTTONS)((int)E_BUTTONS.SKILL1 + i)) == true)
                    continue;

                if (controller.unitData.skill_ID[i] == 0)
                    continue;

                return (E_AutoHuntingBehavior)((int)E_AutoHuntingBehavior.SKILLA + i);
            }
        }
        return E_AutoHuntingBehavior.ATTACK;
    }

    /// <summary>
    /// Dead and allied checks both ask the field manager about target; a true result makes
    /// GetNextBehavior clear the picked target and search again.
    /// </summary>
    bool CheckTargetDie(Transform _target = null)
    {
        if (_target == null)
            _target = target;

        return WorldMap_FieldManager.instance.TargetObjectDie(target);
    }
    bool CheckTargetAlliance(Transform _target = null)
    {
        if (_target == null)
            _target = target;

        return WorldMap_FieldManager.instance.TargetObjectAlliance(target);
    }

    /// <summary>
    /// Carries out the chosen step. A FINDTARGET that finds nothing forces the player idle and
    /// halts navigation, unless a gadget is being activated.
    /// </summary>
    void UpdateBehavior()
    {
        switch (huntingBehavior)
        {
            // The first entry starts a route to the anchor. Later frames finish within 0.5 units,
            // dropping the target so a fresh search follows, or restart the route if navigation
            // stopped short.
            case E_AutoHuntingBehavior.GOTO_AUTO_HUNTING_START_POSITION:
                if (isGoingToStartPosition == false)
                {
                    navController.NavStart(huntingStartPosition, controller.unitData.moveSpeed);
                    isGoingToStartPosition = true;
                }
                else
                {
                    float distance = Vector3.Distance(controller.transform.position, huntingStartPosition);
                    if (distance < 0.5f)
                    {
                        target = null;
                        isGoingToStartPosition = false;
                        navController.NavStop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP);
                    }
                    else if (navController.isMoving == false)
                    {
                        navController.NavStart(huntingStartPosition, controller.unitData.moveSpeed);
                    }
                }

                break;
            case E_AutoHuntingBehavior.FINDTARGET:
                if(target == null)
                {
                    target = GetHuntingTarget();
                    controller.target = controller.target_transform = target;
                    if (target == null && controller.pcState.curState != E_PC_State.ACTIVATE_GADGET)
                    {
                        controller.ChangeStateForceIdle();
                        navController.NavStop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP);
                        return;
                    }
                }

                break;
            case E_AutoHuntingBehavior.MOVE:
                {
                    if (target == null)
                    {
                        return;
                    }
                    if (NeedApproachToTarget_Hunting() == false)
                    {
                        return;
                    }

                    if (navController.isMoving == false)
                    {
                        // The route stops at 80 percent of the weapon detect radius so the player
                        // ends inside attack range; a radius of 5 gives a stop distance of 4.
                        float targetRange = controller.weaponArea.GetTargetDetectAreaRadius();
                        navController.NavStart(target.position, controller.unitData.moveSpeed, targetRange - (targetRange * 0.2f));
                    }

                }
                break;
            case E_AutoHuntingBehavior.ATTACK:
                NormalAttack();
                break;
            case E_AutoHuntingBehavior.SKILLA:
            case E_AutoHuntingBehavior.SKILLB:
            case E_AutoHuntingBehavior.SKILLC:
                SkillAttack();
                break;
        }
    }

    /// <summary>
    /// Leash check. The allowed distance is twice GameOption.autobattle_range but never below the
    /// weapon detect radius, itself counted as at least 1. Range 5 with radius 3 gives 10; range
    /// 0.4 with radius 0.5 gives max(0.8, 1) = 1.
    /// </summary>
    bool NeedApproachToAutoHuntingStartPosition()
    {
        if (isGoingToStartPosition == true)
            return true;

        if (huntingStartPosition != Vector3.zero)
        {
            float autoHuntingDistance = GameOption.instance.autobattle_range * 2;
            float targetRange = controller.weaponArea.GetTargetDetectAreaRadius();

            targetRange = Mathf.Max(targetRange, 1);
            autoHuntingDistance = Mathf.Max(autoHuntingDistance, targetRange);

            float distance = Vector3.Distance(controller.transform.position, huntingStartPosition);
            if (distance > autoHuntingDistance)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Follows the player's own picked target: an active one replaces target, while an inactive one
    /// clears it and requests a move that then does nothing. A deactivated target is cleared with
    /// the picked target. In range it stops navigation, which is what ends an approach. target must
    /// be non-null on entry unless a picked target replaces it.
    /// </summary>
    bool NeedApproachToTarget_Hunting()
    {
        if (controller.pickingTarget != null && controller.pickingTarget != target)
        {
            if (controller.pickingTarget.gameObject.activeInHierarchy == true)
                target = controller.pickingTarget;
            else
            {
               target = null;
                Debug.LogWarning("WAHT");
                return true;
            }
        }
        if (target.gameObject.activeInHierarchy == false)
        {
            controller.ClearPickingTarget();
            target = null;
            Debug.LogWarning("Deactive Monster. Find New Target Monster");
            return false;
        }

        float targetRange = controller.weaponArea.GetTargetDetectAreaRadius();
        float distance = Vector3.Distance(controller.transform.position, target.position);
        if (distance > targetRange)
            return true;
        if (navController.isMoving == true)
            navController.NavStop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP);
        return false;
    }

    /// <summary>
    /// Attacks only in range; the GUNNER base unit uses the ranged attack, every other unit the
    /// melee one.
    /// </summary>
    void NormalAttack()
    {
        if (target == null)
            return;
        if (NeedApproachToTarget_Hunting() == false)
        {
            if (controller.unitData.unitId == (int)E_PC_BASICUNIT.GUNNER)
            {
                LongAttack();
            }
            else
            {
                ShortAttack();
            }
        }
    }

    /// <summary>
    /// Skips while a back-hold, skill or charge packet is pending, during counter guard, or when
    /// the packet manager refuses ATTACK from the current state. With the battle-catch option on, a
    /// stunned monster that allows back-hold is grabbed instead, and sendBackholdPacket then blocks
    /// further attacks while set.
    /// </summary>
    public void ShortAttack()
    {
        if (controller.sendBackholdPacket == true)
            return;
        if (controller.sendSkillPacket == true)
            return;
        if (controller.isCounterGuard == true)
            return;
        if (controller.sendChargePacket == true)
            return;
        if (WorldMap_PacketManager.instance.CheckSendPacketState(controller.pcState.curState, E_PC_State.ATTACK) == false)
            return;

        if (GameOption.instance.isBattleCatch == true)
        {
            Transform backHoldTarget = controller.GetBackHoldTarget();
            if (backHoldTarget != null)
            {
                controller.backHoldTarget = backHoldTarget;
                var pc = backHoldTarget.GetComponentInParent<WorldMap_Monster_Controller>();
                if (pc != null)
                {
                    if (pc.buffState.CheckBuff(StateAttribute.STUN) == true && pc.battleAttribute.canBackHold == true)
                    {
                        controller.pcState.SendGrabAttackPacket(pc.objectID);
                        controller.sendBackholdPacket = true;
                        return;
                    }
                }
            }
        }
        
        // No attack starts while a grab is in progress.
        if (controller.pcState.curState == E_PC_State.BACKHOLD)
            return;

        controller.pcState.BtnAttack();
        controller.SetBattleState();
    }
    /// <summary>
    /// Same gates and grab rule as ShortAttack, with 2 passed to the grab search. It also sets
    /// sendNormalAttackPacket, which stops the pause timer in the update routines from advancing
    /// while set.
    /// </summary>
    public void LongAttack()
    {
        if (controller.sendSkillPacket == true)
            return;
        if (controller.isCounterGuard == true)
            return;
        if (controller.sendBackholdPacket == true)
            return;
        if (controller.sendChargePacket == true)
            return;
        if (WorldMap_PacketManager.instance.CheckSendPacketState(controller.pcState.curState, E_PC_State.ATTACK) == false)
            return;

        if (GameOption.instance.isBattleCatch == true)
        {
            Transform backHoldTarget = controller.GetBackHoldTarget(2);
            if (backHoldTarget != null)
            {
                controller.backHoldTarget = backHoldTarget;
                var pc = backHoldTarget.GetComponentInParent<WorldMap_Monster_Controller>();
                if (pc != null)
                {
                    if (pc.buffState.CheckBuff(StateAttribute.STUN) == true && pc.battleAttribute.canBackHold == true)
                    {
                        controller.pcState.SendGrabAttackPacket(pc.objectID);
                        controller.sendBackholdPacket = true;
                        return;
                    }
                }
            }
        }
       
        if (controller.pcState.curState == E_PC_State.BACKHOLD)
            return;

        controller.pcState.BtnLongAttack();
        controller.SetBattleState();
        controller.sendNormalAttackPacket = true;
    }

    /// <summary>
    /// Turns the behavior into slot 0, 1 or 2; SKILLB gives slot 1 and state SKILL_B. The slot's
    /// user skill is sent only when off cooldown, allowed by the packet manager and nonzero, and
    /// the range check can still cancel it if the target moved out.
    /// </summary>
    void SkillAttack()
    {
        if (target == null)
            return;
        if (NeedApproachToTarget_Hunting() == true)
            return;
        if (controller.sendBackholdPacket == true)
            return;
        if (controller.sendSkillPacket == true)
            return;
        if (controller.isCounterGuard == true)
            return;

        int skillSlotNum = ((int)huntingBehavior - (int)E_AutoHuntingBehavior.SKILLA);
        E_PC_State skillState = skillSlotNum == 0 ? E_PC_State.SKILL_A :
            skillSlotNum == 1 ? E_PC_State.SKILL_B :
            E_PC_State.SKILL_C;
        int skillID = controller.unitData.GetUserSkillID(skillSlotNum);

        bool isCool = UI_Buttons.instance.CheckCoolTime((E_BUTTONS)((int)E_BUTTONS.SKILL1 + skillSlotNum));
        if (isCool == false)
        {
            if (WorldMap_PacketManager.instance.CheckSendPacketState(controller.pcState.curState, skillState) == true)
            {
                if (controller.sendSkillPacket == false)
                {
                    if (skillID != 0)
                    {
                        controller.pcState.allSkill.SendSkillPacket(controller.unitData.GetUserSkillID(skillSlotNum));
                        controller.SetBattleState();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Local player only. The glow is set before the sprite lookup, so it changes even without a
    /// UISprite. GATHER uses the HUD01 atlas and other modes HUD, so USE_SKILL loads
    /// UI/prefab/HUD/btn_auto_03.
    /// </summary>
    void UpdateButtonUI(E_AutoHuntingMode _mode, bool _showEffect = true)
    {
        if (controller.IsLocalPlayer() == false)
            return;

        GameObject modeBtn = UI_Buttons.instance.GetBtnObject(E_BUTTONS.AUTO);
        if (modeBtn == null)
            return;

        UpdateAutoHuntingUIEffect(_showEffect);

        string atlas = "HUD";
        string modeSprite = "btn_auto_01";
        switch (_mode)
        {
            case E_AutoHuntingMode.NONE:
                modeSprite = "btn_auto_01";
                break;
            case E_AutoHuntingMode.NORMAL:
                modeSprite = "btn_auto_02";
                break;
            case E_AutoHuntingMode.USE_SKILL:
                modeSprite = "btn_auto_03";
                break;
            case E_AutoHuntingMode.GATHER:
                atlas = "HUD01";
                modeSprite = "btn_auto_04";
                break;
            default:
                modeSprite = "btn_auto_01";
                break;
        }

        UISprite sp = modeBtn.GetComponentInChildren<UISprite>();
        if (sp == null)
            return;
        CommonMethod.SetSprite(sp, string.Format("UI/prefab/{0}/{1}", atlas, modeSprite));
    }

    void UpdateAutoHuntingUIEffect(bool _showEffect)
    {
        if (huntingEffect == null)
            return;
        huntingEffect.SetActive(_showEffect);
    }

    #endregion

    #region FUNCTION : AutoCollect
    /// <summary>
    /// One collecting tick with the hunting pause rule, except it resumes at exactly 0.2 seconds;
    /// movement input does not pause it, and a dead player stops collecting.
    /// </summary>
    void AutoCollectUpdate()
    {
        if (isAuto == false)
            return;

        if (isPause == true)
        {
            if (controller.pcState.curState == E_PC_State.IDLE &&
                controller.sendNormalAttackPacket == false &&
                controller.sendSkillPacket == false)
            {
                returnAutoTime += Time.deltaTime;
                if (returnAutoTime >= 0.2f)
                {
                    isPause = false;
                }
            }
            return;
        }

        if (controller.pcState.curState == E_PC_State.DIE)
        {
            Stop();
            return;
        }

        if (this.NextCollectBehavior() == false)
        {
            return;
        }
        UpdateCollectBehavior();
    }

    /// <summary>
    /// Records the next step in autoCollect, then executes nothing while the gadget action button
    /// reports an action in progress.
    /// </summary>
    bool NextCollectBehavior()
    {
        autoCollect = GetNextBehaviorCollect();
        if (autoCollect == E_AutoCollect.NONE)
        {
            return false;
        }
        if (UI_Gadget_ActionButton.instance.GadgetActionStart() == true)
        {
            return false;
        }
        return true;
    }

    void UpdateCollectBehavior()
    {
        switch (autoCollect)
        {
            // A second query runs at once when the first finds nothing; a found target also primes
            // the press timer.
            case E_AutoCollect.FINDTARGET:
                target = GetCollectTarget();
                if (target == null)
                {
                    target = GetCollectTarget();
                }
                break;
            case E_AutoCollect.MOVE:
                if (navController.isMoving == false)
                {
                    // No stopping distance is given; NeedApproachToTarget_Collect ends the move
                    // within 0.7 units.
                    navController.NavStart(target.position, controller.unitData.moveSpeed);
                }
                break;
            // Presses the gadget button when no action is running and WaitCollect allows it, once
            // per second after an immediate first press. A completed gadget is dropped here, and a
            // used one is dropped next frame by CheckUsed.
            case E_AutoCollect.COLLECT:
                {
                    if (target == null)
                    {
                        return;
                    }

                    WorldMap_Gaget_Controller gadgetController = target.GetComponent<WorldMap_Gaget_Controller>();
                    if (gadgetController == null)
                        return;

                    if (gadgetController.used == true)
                        return;

                    if (gadgetController.gadgetWorldObject.IsGadgetComplete() == true)
                    {
                        target = null;
                        return;
                    }

                    // 웨이팅 필요해
                    if (UI_Gadget_ActionButton.instance.GadgetActionStart() == false && WaitCollect() == true)
                    {
                        UI_Gadget_ActionButton.instance.OnClickGadget();
                        collectWaitTime = 0;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds the frame time and returns true once a full second has built up, then resets. Primed to
    /// 1 by GetCollectTarget, the first call reaches 1 + deltaTime and returns true.
    /// </summary>
    bool WaitCollect()
    {
        collectWaitTime += Time.deltaTime;
        if (collectWaitTime >= 1f)
        {
            collectWaitTime = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Once COLLECT is reached it sticks and skips the distance check until the target is used or
    /// lost; a used target also stops navigation before the new search.
    /// </summary>
    E_AutoCollect GetNextBehaviorCollect()
    {
        if (target == null)
        {
            return E_AutoCollect.FINDTARGET;
        }
        if (CheckUsed() == true)
        {
            target = null;
            navController.NavStop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP);
            return E_AutoCollect.FINDTARGET;
        }
        if (autoCollect == E_AutoCollect.COLLECT)
            return E_AutoCollect.COLLECT;

        if (NeedApproachToTarget_Collect() == true)
        {
            return E_AutoCollect.MOVE;
        }
        return E_AutoCollect.COLLECT;
    }

    /// <summary>
    /// Within 0.7 units it stops navigation and forces the player idle as a side effect of the
    /// check. target is non-null here because GetNextBehaviorCollect checks it first.
    /// </summary>
    bool NeedApproachToTarget_Collect()
    {
        float distance = Vector3.Distance(controller.transform.position, target.position);
        if (distance > 0.7f)
        {
            return true;
        }
        navController.NavStop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP);
        controller.ChangeStateForceIdle();
        return false;
    }

    /// <summary>
    /// Keeps an existing target; otherwise asks the field manager for any collect target, or one
    /// matching questTargetID when nonzero.
    /// </summary>
    Transform GetCollectTarget()
    {
        if (target != null)
            return target;

        Transform ret = null;
        if (questTargetID == 0)
        {
            ret = WorldMap_FieldManager.instance.GetCollectTarget();
        }
        else
        {
            ret = WorldMap_FieldManager.instance.GetCollectTarget(questTargetID);
        }
        
        if (ret == null)
            return null;

        collectWaitTime = 1 + 0f;
        return ret;
    }
    #endregion

    public bool IsAutoMode()
    {
        return isAuto ? true : false;
    }

    /// <summary>
    /// A missing target counts as used, sending the collector back to searching; a target without a
    /// gadget controller counts as unused.
    /// </summary>
    public bool CheckUsed()
    {
        if (target == null)
            return true;

        WorldMap_Gaget_Controller gadgetController = target.GetComponent<WorldMap_Gaget_Controller>();
        if(gadgetController != null)
            return gadgetController.used;

        return false;
    }

    /// <summary>
    /// Shows GATHER or NONE and copies the mode's value into huntingModeIndex, 3 or 0, exactly
    /// those modes' places in lst_huntingStep, so the next AUTO click continues the cycle from
    /// there. The hunting panel is hidden in both cases.
    /// </summary>
    void UpdateCollectButtonUI(bool _mode, bool _showEffect = true)
    {
        if (controller.IsLocalPlayer() == false)
            return;

        GameObject modeBtn = UI_Buttons.instance.GetBtnObject(E_BUTTONS.AUTO);
        if (modeBtn == null)
            return;

        if (_mode == true)
        {
            huntingMode = E_AutoHuntingMode.GATHER;
        }
        else
        {
             huntingMode = E_AutoHuntingMode.NONE;
        }

        huntingModeIndex = (int)huntingMode;
        UpdateButtonUI(huntingMode, _showEffect);

        if (UI_AutoHunting.instance)
            UI_AutoHunting.instance.Display(false);
    }
}
