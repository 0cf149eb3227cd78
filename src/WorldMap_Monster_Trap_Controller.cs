/*
 * Plays a world-map trap monster's ready and attack effects and applies its hits to players.
 * TrapAttackStart and TrapAttack read the two sequence enums, point the TrapReadyEffect and
 * TrapAttackEffect delegates at matching routines, and record the skill ID. The animation-event
 * methods then invoke whichever routine is bound. One ready effect object is shared across calls:
 * it is fetched once from readyEffectPath, hidden later by a coroutine or by Update, and returned
 * to EffectManager in OnDisable. TrapAttack also sends damage to each player listed in the strike.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region Trap Effect Sequence
/// <summary>
/// Selects which routine TrapAttackStart binds to the ready animation event; the notes give each
/// effect's intended lifetime.
/// </summary>
public enum E_Trap_EffectRreadySequence
{
	NONE,                   // 없음
    READY_ONCE,             // n회 유지
    READY_AUTORELEASE,      // 지속하다가 끝나면 SetActive false
    READY_MAINTAIN,         // 지속형
    READY_MAINTAIN_RELEASE, // 지속형(수동 SetActive False)
}

/// <summary>
/// Selects which routine TrapAttack binds to the attack animation event; the ONCE variants share
/// isFirstEffect, so they spawn once per TrapAttackStart.
/// </summary>
public enum E_Trap_EffectAttackSequence
{
	NONE,                    // 없음
    ATTACK_ONCE,             // 1회 발동
    ATTACK_CONTINUING,       // 지속 발동
    STOP_IDLE_ATTACKONCE,    // Idle 멈추고 1회 발동
    STOP_IDLE_ATTACK_CONTINUING, // Idle 멈추고 지속 발동
}
#endregion Trap Effect Sequence

public class WorldMap_Monster_Trap_Controller : WorldMap_Monster_Controller
{
	#region Fields
	/// <summary>
	/// Every ready routine reuses this one instance until OnDisable releases it.
	/// </summary>
	GameObject readyEffect = null;
    /// <summary>
    /// Only the ONCE attack routines check this flag; TrapAttackStart clears it and their first
    /// spawn sets it.
    /// </summary>
    bool isFirstEffect = false;

    TrapEffect TrapReadyEffect = null;
    TrapEffect TrapAttackEffect = null;

    public E_Trap_EffectRreadySequence trapReadyEffectSequence = E_Trap_EffectRreadySequence.NONE;
    public E_Trap_EffectAttackSequence trapAttackEffectSequence = E_Trap_EffectAttackSequence.NONE;    
    public string readyEffectPath = string.Empty;
    /// <summary>
    /// Seconds a READY_MAINTAIN_RELEASE effect stays visible, counted in Update from
    /// readyEffectReleaseTime.
    /// </summary>
    public float readyEffectMaintainReleaseTime = 0.0f;
    #endregion Fields   

    int trapAttackskillID = 0;
    delegate void TrapEffect();

    /// <summary>
    /// readyRelease stops Update from hiding the effect again; ReadyMaintainRelease clears it and
    /// stamps the time to restart the countdown.
    /// </summary>
    bool readyRelease = false;
    float readyEffectReleaseTime = 0.0f;
    
	#region Unity Callback
	protected override void Awake()
	{
		base.Awake();

        isTrap = true;
        monsterType = e_MonsterType.TRAP;    
	}

    private void OnDisable()
    {
        // Coroutines stop first so a pending _WaitEffectOff cannot touch the effect after it is
        // released; if EffectManager is gone, the method returns and keeps the reference.
        StopAllCoroutines();

        if (readyEffect != null)
        {
            if (EffectManager.instance == null)
                return;

            EffectManager.instance.Release(readyEffectPath, readyEffect);
            readyEffect = null;
        }
    }

    protected override void Update()
    {
        if (readyEffect != null)
        {
            if (!readyRelease && trapReadyEffectSequence == E_Trap_EffectRreadySequence.READY_MAINTAIN_RELEASE)
            {
                // For example, with a stamp of 10.0 and a maintain time of 2, the effect is hidden
                // on the first frame where Time.time is 12.0 or more.
                float delta = Time.time - readyEffectReleaseTime;
                if (delta >= readyEffectMaintainReleaseTime)
                {
                    readyEffect.SetActive(false);
                    readyRelease = true;
                }
            }
        }
    }
    #endregion Unity Callback

    #region Public Method
    public override void Activate()
    {
        base.Activate();

        isTrap = true;

        // The trap never moves, so its agent is turned off and its body collider becomes a
        // trigger.
        navMeshAgent.enabled = false;

        bodyCol.isTrigger = true;
    }

    public override void TrapAttackStart(MMO.Receive_SkillAttack _skillAttack)
    {
        base.TrapAttackStart(_skillAttack);

        trapAttackskillID = _skillAttack.info.skillID;
        // A value outside these cases keeps the delegate from the previous attack.
        switch (trapReadyEffectSequence)
        {
            case E_Trap_EffectRreadySequence.NONE:              // 없음
                TrapReadyEffect = null;
                break;
            case E_Trap_EffectRreadySequence.READY_ONCE:
                TrapReadyEffect = ReadyOnce;
                break;
            case E_Trap_EffectRreadySequence.READY_AUTORELEASE:
                TrapReadyEffect = ReadyContinuing;
                break;
            case E_Trap_EffectRreadySequence.READY_MAINTAIN:
                TrapReadyEffect = ReadyMaintain;
                break;
            case E_Trap_EffectRreadySequence.READY_MAINTAIN_RELEASE:
                TrapReadyEffect = ReadyMaintainRelease;
                break;
        }

        // Clearing the flag here lets once-only attack effects fire again in the new attack.
        isFirstEffect = false;
    }

    public override void TrapAttack(MMO.Receive_SkillStrike _skillStrike)
    {
        base.TrapAttack(_skillStrike);        

        trapAttackskillID = _skillStrike.skillID;
        switch (trapAttackEffectSequence)
        {
            case E_Trap_EffectAttackSequence.NONE:              // 없음
                TrapAttackEffect = null;
                break;
            case E_Trap_EffectAttackSequence.ATTACK_ONCE:       // 1회 발동
                TrapAttackEffect = AttacEffectkOnce;
                break;
            case E_Trap_EffectAttackSequence.ATTACK_CONTINUING: // 지속 발동
                TrapAttackEffect = AttackEffectContinuing;
                break;
            case E_Trap_EffectAttackSequence.STOP_IDLE_ATTACKONCE:   // Idle 멈추고 1회 발동
                TrapAttackEffect = StopReadyAttackEffectOnce;
                break;
            case E_Trap_EffectAttackSequence.STOP_IDLE_ATTACK_CONTINUING: // Idle 멈추고 지속 발동
                TrapAttackEffect = StopReadyAttackEffectContinuing;
                break;
        }

        WorldMap_PC_Controller pcCon = null;
        // Each hit entry is matched to a player controller by objectID; entries with no matching
        // player are skipped.
        for (int i=0 ; i< _skillStrike.lst_info.Count ; i++)
        {
            pcCon = WorldMap_FieldManager.instance.GetPlayerController(_skillStrike.lst_info[i].objectID);
            if (pcCon != null)
            {
                pcCon.BaseHit(transform, 
                              (int)_skillStrike.lst_info[i].damageType, 
                              _skillStrike.lst_info[i].damage, 
                              (int)_skillStrike.lst_info[i].hp, 
                              _skillStrike.lst_info[i].lstElementDamage);
            }
        }
        
        // Removes one queued hit player per strike; the count check keeps Dequeue from throwing on
        // an empty queue.
        if(que_HitPlayer.Count > 0)
            que_HitPlayer.Dequeue();        
    }

    #endregion Public Method

    #region Private Method
    public void ActiveTrap(TableDataWorldMonster _monsterInfo)
    {
        // Only an immuneRate of exactly 10000 sets immunity; any other value leaves immune as it
        // was.
        if (_monsterInfo.immuneRate == 10000)       
        {
            immune = true;
            SetImmune();
        }

        state.ChangeStateForce(E_MonsterState.IDLE);
    }
    void SetImmune()
    {
        CheckCollider checkCollider = GetComponentInChildren<CheckCollider>();
        if (checkCollider != null)
            checkCollider.gameObject.SetActive(immune);
    }
    GameObject GetReadyEffect()
    {
        if (string.IsNullOrEmpty(readyEffectPath))
            return null;

        // The last backslash segment is written back into readyEffectPath, so OnDisable releases
        // under the same key. For example, "a\b\fx" becomes "fx", and later calls leave it
        // unchanged.
        string[] pathParts = readyEffectPath.Split('\\');
        readyEffectPath = pathParts[pathParts.Length - 1];

        return FetchEffect(readyEffectPath, transform.position, Quaternion.identity, false);
    }

    /// <summary>
    /// Looks up the skill row, takes its first prefab's effect ID, finds that effect's prefab_path,
    /// and fetches by the last '/' segment. A missing row at either lookup logs a warning and
    /// returns null.
    /// </summary>
    GameObject GetAttackEffect(int _skillID, bool _isAutoRelease = true)
    {
        // 스킬 ID로 스킬 이펙트 ID 구하기
        TableDataSkillInfo tableDataSkillInfo = TableManager.instance.tableDataSkillInfo.GetData(_skillID);
        if (tableDataSkillInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Monster_Controller : ShowTrapEffect] Not Found Table Data. Skill ID = {0}", _skillID);
            return null;
        }

        // 스킬 이펙트 ID로 Resource 경로 찾기
        TableDataBaseInfoSkillEffect skillEffectInfo = TableManager.instance.tableDataInfoSkillEffect.GetData(tableDataSkillInfo.prefabs[0]);
        if (skillEffectInfo == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_Monster_Controller : ShowTrapEffect] Not Found Skill Effect Data. Skill Effect ID = {0}", tableDataSkillInfo.prefabs[0]);
            return null;
        }

        string[] pathParts = skillEffectInfo.prefab_path.Split('/');

        // Unlike the ready effect, this one is placed with the trap's rotation and is fetched with
        // true as the last argument.
        return FetchEffect(pathParts[pathParts.Length - 1], transform.position, transform.rotation, true);
    }

    float GetEffectDuration(GameObject _obj)
    {
        return GlobalUtil.GetParticleSystemDuration(_obj);
    }
    #endregion Private Method

    #region AnimationEvent
    void ReadyOnce()
    {        
        if(readyEffect == null)
        {
            readyEffect = GetReadyEffect();
        }
        
        if(null !=readyEffect)
        {
            readyEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the effect after its particle duration; each call starts another coroutine.
    /// </summary>
    void ReadyContinuing()
    {
        if(readyEffect == null)
        {
            readyEffect = GetReadyEffect();
        }
        
        if(null !=readyEffect)
        {
            readyEffect.SetActive(true);
            float duration = GetEffectDuration(readyEffect);
            StartCoroutine(_WaitEffectOff(readyEffect, duration));
        }
    }

    void ReadyMaintain()
    {
        if(readyEffect == null)
        {
            readyEffect = GetReadyEffect();
        }

        if (readyEffect == null)
            return;

        readyEffect.SetActive(true);        
    }

    void ReadyMaintainRelease()
    {
        if (readyEffect == null)
        {
            readyEffect = GetReadyEffect();
        }

        if (readyEffect == null)
            return;

        // Restarting the stamp makes each ready event give a fresh visible window before Update
        // hides the effect.
        readyRelease = false;
        readyEffectReleaseTime = Time.time;
        readyEffect.SetActive(true);
    }

    /// <summary>
    /// Calls after the first return early until TrapAttackStart clears the flag; the spawned object
    /// is not kept.
    /// </summary>
    void AttacEffectkOnce()
    {
        if (isFirstEffect)
            return;

        GetAttackEffect(trapAttackskillID);
        isFirstEffect = true;
    }

    void AttackEffectContinuing()
    {
        GetAttackEffect(trapAttackskillID);
    }

    /// <summary>
    /// Behaves the same as AttacEffectkOnce.
    /// </summary>
    void StopReadyAttackEffectOnce()
    {
        if (isFirstEffect)
            return;

        GetAttackEffect(trapAttackskillID);
        isFirstEffect = true;
    }

    /// <summary>
    /// Spawns on every call whatever the flag holds.
    /// </summary>
    void StopReadyAttackEffectContinuing()
    {
        if (!isFirstEffect)
        {
            isFirstEffect = true;
        }

        GetAttackEffect(trapAttackskillID);
    }
    /// <summary>
    /// Unity's overloaded null check also catches an object destroyed during the wait.
    /// </summary>
    IEnumerator _WaitEffectOff(GameObject _obj, float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        if (_obj == null)
            yield break;
        _obj.SetActive(false);
    }

    /// <summary>
    /// Does nothing until TrapAttack binds a routine; the NONE sequence leaves the delegate null.
    /// </summary>
    public void AniEvent_TrapAttackEffect()
    {
        if (TrapAttackEffect != null)
        {
            TrapAttackEffect();
        }
    }
    /// <summary>
    /// Does nothing until TrapAttackStart binds a routine; the NONE sequence leaves the delegate
    /// null.
    /// </summary>
    public void AniEvent_TrapAttackReadyEffect()
    {
        if (TrapReadyEffect != null)
        {
            TrapReadyEffect();
        }
    }
	#endregion AnimationEvent
}
