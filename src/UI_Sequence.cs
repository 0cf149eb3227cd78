/*
 * Base component for one step of a result sequence. Subclasses override the SetData overload that
 * fits their data, plus Activate, SequenceUpdate and the completion methods; the base versions are
 * empty except where they touch the flags. currentSequenceComplete is the step's finished flag:
 * Awake clears it, and Skip and Deacitvate set it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Sequence : MonoBehaviour
{
    public E_Result_Sequence sequenceType;
    /// <summary>
    /// The setter is private, so a subclass can change it only by calling one of the two base
    /// SetData overloads that store isClear.
    /// </summary>
    protected bool isStageClear { get; private set; }
    public float completedWait;//순서별 클리어 이펙트 보여주는 시간
    public bool currentSequenceComplete { get; protected set; }//해당 순서 끝났는지
    protected float currentTime;

    #region
    private void Awake()
    {
        currentSequenceComplete = false;
    }
    #endregion
    public virtual void SetSequenceTime(float waitTime, float orderTime)
    {

    }

    /// <summary>
    /// Only this overload and the string one record isClear; every other overload here ignores its
    /// arguments.
    /// </summary>
    public virtual void SetData(long data, bool isClear)
    {
        isStageClear = isClear;
    }

    public virtual void SetData(string data, bool isClear)
    {
        isStageClear = isClear;
    }

    public virtual void SetData(long id, int levelUpCount, CharacterStatus status, bool isClear)
    {

    }

    public virtual void SetData(List<VInfo> levelUpData, List<CharacterStatus> status, bool isClear)
    {

    }

    public virtual void SetData(List<VInfo> levelUpData, List<CharacterStatus> status, bool isClear, List<CharacterStatus> origin_status)
    {

    }

    public virtual void SetData(List<ValueInfo> itmeInfos, CharacterStatus status, bool isClear)
    {

    }

    public virtual void SetData(List<ResultItemData> info)
    {

    }

    public virtual void SetData(ValueInfo info)
    {

    }

    public virtual void SetData(List<ValueInfo> info)
    {

    }

    public virtual void SetData(long id, List<CharacterStatus> status)
    {

    }

    public virtual void SetData(long id, List<CharacterStatus> status, Dictionary<int, List<int>> dicKillCount_)
    {

    }

    public virtual void SetData(List<CommonClass.ItemInfo> equipItemData)
    {

    }

    public virtual void SetData(List<ValueInfo> info, List<EquipItemInfo> equipItemData)
    {

    }

    public virtual void SetData(long id, int isClear, int combatType)
    {

    }

    public virtual void SetData(string value_)
    {

    }

    public virtual void SetData(List<CommonClass.ItemInfo> lst_item_info_, List<CharacterStatus> character_status_, bool is_clear_)
    {

    }

    public virtual void Activate()
    {

    }

    public virtual void Skip()
    {
        currentSequenceComplete = true;
    }

    public virtual void Deacitvate()
    {
        currentSequenceComplete = true;
        // Disabling the component also stops Unity's per-frame callbacks on it, in addition to
        // marking the step complete.
        this.enabled = false;
    }

    public virtual void SequenceUpdate()
    {

    }
}
