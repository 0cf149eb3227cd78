/*
 * Runs a timed PVE battle as a scene singleton. Awake publishes the instance and turns input
 * limitation on, and Start registers a default event state and shows the 300-second limit on the
 * score UI. StartCount plays a countdown coroutine. After the last step it calls the caller's
 * completion callback, sets isBattle, starts the UI battle timer and lifts input limitation. While
 * isBattle is set, Update polls the score UI each frame and passes any result other than None to
 * FinishBattle, which clears isBattle, stops the characters and starts the finish coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVE_Manager : MonoBehaviour
{
    #region 이벤트 플레그
    public enum PVEEvent
    {
        Count
    };

    public enum PVE_State
    {
        PVE_Default,
    }
    #endregion

    public static PVE_Manager instance = null;

    public PVE_Battle_State curState_PVE { get; set; }

    public bool isResult { get; set; }

    /// <summary>
    /// The countdown start value. _StartCount decrements it and never resets it, so a second
    /// StartCount begins from 1 and posts only that step.
    /// </summary>
    int curCount = 3;
    float battleTime = 300.0f;
    bool isBattle;
    Action onCompleteAction;

    /// <summary>
    /// SetKillCount adds to an existing tally or creates the entry, so repeated kills by one
    /// character id add up.
    /// </summary>
    public Dictionary<int, int> dicKillCount = new Dictionary<int, int>(); //key :: char ID / value :: KillCount

    void Awake()
    {
        instance = this;
        CommonMethod.CreateEventControllInputLimitation(true, 0.1f);
    }

    void Start()
    {
        CreateEventState();

        if(UI_PVE_BattleScore.instance != null)
            UI_PVE_BattleScore.instance.SetTime((int)battleTime);
    }

    void Update()
    {
        if (isBattle && UI_PVE_BattleScore.instance != null)
        {
            curState_PVE = UI_PVE_BattleScore.instance.CheckEndBattle();
            if (curState_PVE != PVE_Battle_State.None)
            {
                FinishBattle(curState_PVE);
            }
        }
    }

    void CreateEventState()
    {
        EventManager.instance.CreateEventState(instance.GetHashCode(), (int)PVE_State.PVE_Default, (int)PVE_State.PVE_Default, () =>
        {
            return true;
        });
    }

    public void CreateEventCount()
    {
        CommonMethod.CreateEventOpenPopupCount(curCount);
    }

    public void StartCount(Action onComplete = null)
    {
        onCompleteAction = onComplete;
        StartCoroutine("_StartCount");
    }

    public void SetKillCount(int _id, int _addCount)
    {
        if(dicKillCount.ContainsKey(_id))
        {
            dicKillCount[_id] += _addCount;
        }
        else
        {
            dicKillCount.Add(_id, _addCount);
        }
    }

    public void FinishBattle(PVE_Battle_State _type)
    {
        if (isResult)
            return;

        // Clearing isBattle first stops Update from polling again and re-entering FinishBattle on
        // the next frame.
        isBattle = false;
        curState_PVE = _type;

        if (CharacterManager.instance != null)
            CharacterManager.instance.StopCharacters_PVE();

        StartCoroutine(_Finish_PVE(_type));
    }

    IEnumerator _StartCount()
    {
        WaitForSeconds delay = new WaitForSeconds(0.8f);

        // With curCount 3, this loop posts 3 and then 2, 0.8 s apart. The lines below post 1 and
        // wait once more, so the whole countdown takes about 2.4 s.
        while (curCount > 1)
        {
            CreateEventCount();

            yield return delay;
            curCount--;
        }

        CreateEventCount();
        yield return new WaitForSeconds(0.8f);

        if (onCompleteAction != null)
            onCompleteAction();

        onCompleteAction = null;
        isBattle = true;

        if (UI_PVE_BattleScore.instance != null)
            UI_PVE_BattleScore.instance.StartBattleTime(battleTime);

        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    IEnumerator _Finish_PVE(PVE_Battle_State _type)
    {
        yield return new WaitForSeconds(3.0f);

        yield return null;
    }
}
