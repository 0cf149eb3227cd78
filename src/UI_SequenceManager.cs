/*
 * Plays a stage result screen as a chain of sequences, one at a time. Awake hands each sequence
 * its wait and order time from two lists kept parallel by index, SetData passes each sequence the
 * result fields that match its type, and Activate starts the first. Update then ticks only the
 * current sequence, moves on when it reports completion, and after the last one raises the end
 * event carrying the dungeon play data and disables itself. Skip forwards to every sequence, and
 * Update still advances on their completion flags.
 */
using System.Collections.Generic;
using UnityEngine;
using static CommonClass;
using System;
using Newtonsoft.Json;


public class UI_SequenceManager : MonoBehaviour
{
    public UI_SequenceManager Instance { get; private set; }
    private void Awake()
    {
        Instance = this;

        // lst_SequenceTime and lst_OrderTime need at least as many entries as lst_Sequence; e.g.
        // the third sequence gets lst_SequenceTime[2] as its wait and lst_OrderTime[2] as its
        // order time.
        for(int i = 0; i < lst_Sequence.Count; i++)
        {
            lst_Sequence[i].SetSequenceTime(lst_SequenceTime[i], lst_OrderTime[i]);
        }
    }

    /// <summary>
    /// Kept from SetData for the end event, so SetData has to run before the chain finishes.
    /// </summary>
    private StageResultInfo completeResult;
    private int sequenceIndex = 0;
    private bool isEndSequence = false;
    public List<UI_Sequence> lst_Sequence = new List<UI_Sequence>();
    public List<float> lst_SequenceTime = new List<float>();
    public List<float> lst_OrderTime = new List<float>();

    /// <summary>
    /// Assumes lst_Sequence is not empty and sequenceIndex is in range on every frame this
    /// component is enabled.
    /// </summary>
    public virtual void Update()
    {
        lst_Sequence[sequenceIndex].SequenceUpdate();
        if(lst_Sequence[sequenceIndex].currentSequenceComplete)
        {
            sequenceIndex++;
            // Past the last sequence the end event is raised here, once; isEndSequence keeps it
            // from repeating.
            if(sequenceIndex >= lst_Sequence.Count)
            {
                if(!isEndSequence)
                {
                    EndSuequence();
                    isEndSequence = true;
                }
                this.enabled = false;
                return;
            }

            // The next sequence's object may be inactive in the scene, so it is switched on before
            // Activate.
            if(!lst_Sequence[sequenceIndex].gameObject.activeSelf)
            {
                lst_Sequence[sequenceIndex].gameObject.SetActive(true);
            }

            lst_Sequence[sequenceIndex].Activate();
        }

        // Fires the end event only once the last sequence has finished; isEndSequence keeps it
        // from repeating every frame.
        if(!isEndSequence && sequenceIndex + 1 == lst_Sequence.Count && lst_Sequence[sequenceIndex].currentSequenceComplete)
        {
            EndSuequence();
            isEndSequence = true;
        }
    }

    /// <summary>
    /// Gives the single number for the plain types; WINDOWTEXT becomes 0 on a clear and 1
    /// otherwise, and types not listed give -1.
    /// </summary>
    long GetData(E_Result_Sequence type, StageResultInfo result, bool isStageClear) 
    {
        switch(type)
        {
            case E_Result_Sequence.WINDOWTEXT:
                return isStageClear ? 0 : 1;
            case E_Result_Sequence.CLEARGRADE:
                return result.ClearGrade;
            case E_Result_Sequence.CLEARTIME:
                return result.ClearTime;
            case E_Result_Sequence.EXP:
                return result.Exp;
            case E_Result_Sequence.GOLD:
                // Gold shows only what this stage added: Gold 1500 with beforeHaveGold 1200 gives
                // 300, narrowed to int.
                int gold = 0;
                gold = (int)(result.Gold - result.beforeHaveGold);
                return gold;
            case E_Result_Sequence.ADDPOINT:
                return result.AddScore;
            case E_Result_Sequence.WINNIG_STREAK:
                return result.SuccScore;
            case E_Result_Sequence.FINAL_POINT:
                return result.GradeScore;

            default:
                return -1;

        }
    }

    /// <summary>
    /// Resets the chain to the first sequence but does not start it; Activate does that.
    /// </summary>
    public void SetData(StageResultInfo result, bool isStageClear)
    {
        completeResult = result;
        sequenceIndex = 0;

        for( int i = 0; i < lst_Sequence.Count; i++)
        {
            if(lst_Sequence[i].sequenceType == E_Result_Sequence.CHARACTER)
            {
                lst_Sequence[i].SetData(result.LevelUpChar, result.LevelUpInfos, isStageClear);
            }
            else if(lst_Sequence[i].sequenceType == E_Result_Sequence.ITEM)
            {
                lst_Sequence[i].SetData(result.lst_reward_item, result.LevelUpInfos, isStageClear);
            }
            else if (lst_Sequence[i].sequenceType == E_Result_Sequence.CHANGE_HIGH_RANK)
            {
                lst_Sequence[i].SetData(result.lst_reward_item);
            }
            else if(lst_Sequence[i].sequenceType == E_Result_Sequence.LEVELUP)
            {
                lst_Sequence[i].SetData(result.LevelUpChar, result.LevelUpInfos, isStageClear, result.listCharOriginStat);
            }
            else if (lst_Sequence[i].sequenceType == E_Result_Sequence.PVE_RESULT_INFO)
            {
                lst_Sequence[i].SetData(result.GradeID, result.ClearType, result.CombatType);
            }
            else if (lst_Sequence[i].sequenceType == E_Result_Sequence.PVE_CHAR_INFO)
            {
                // Kill counts are passed only when no PVE_Manager instance exists.
                if (PVE_Manager.instance != null)
                {
                    lst_Sequence[i].SetData(result.GradeID, SingleDungeonData.instance.listMyStatusData);
                }
                else
                {
                    lst_Sequence[i].SetData(result.GradeID, SingleDungeonData.instance.listMyStatusData, result.dicKillCount);
                }
            }
            else if (lst_Sequence[i].sequenceType == E_Result_Sequence.MY_NICKNAME)
            {
                lst_Sequence[i].SetData(result.attacker);
            }
            else if (lst_Sequence[i].sequenceType == E_Result_Sequence.OPPENENT_NICKNAME)
            {
                lst_Sequence[i].SetData(result.defender);
            }
            else if (lst_Sequence[i].sequenceType == E_Result_Sequence.DESTROYED_RATE)
            {
                // The rate is sent as text, e.g. 75 becomes 75%.
                lst_Sequence[i].SetData(result.destroyed_rate.ToString() + "%");
            }
            else
            {
                lst_Sequence[i].SetData(GetData(lst_Sequence[i].sequenceType, result, isStageClear), isStageClear);
            }
        }
    }

    public void Activate()
    {
        sequenceIndex = 0;
        lst_Sequence[sequenceIndex].Activate();
    }

    /// <summary>
    /// Each sequence jumps to its final state; Update still moves through the chain by their
    /// completion flags.
    /// </summary>
    public void Skip()
    {
        for(int i = 0; i < lst_Sequence.Count; i++)
        {
            lst_Sequence[i].Skip();
        }
    }

    /// <summary>
    /// Returns the first sequence of that type, or null if none has it.
    /// </summary>
    public object GetSuequence(E_Result_Sequence sequence_)
    {
        return lst_Sequence.Find(x=>x.sequenceType == sequence_);
    }

    public void EndSuequence()
    {
        // Registers event 59 with the play data held in completeResult.
        LogMgr.LogWarning(LogEnum.Default, "EndSuequence");
        EventManager.instance.CreateEventRegister((int)eEventCategory.EVENT, 59, EventManager.instance.CreateEventParam().SetInfo(completeResult.singleDungeonPlayData), true, EventManager.eEventDisseminate.None);
    }
}
