/*
 * Tracks buff and debuff stat contributions on a Status_Player in a private dictionary of entries
 * keyed by the caller's key. After each change it recomputes a total and passes it to
 * SetAbilityStatusData with a 0.0001 rate. RegisterBuff and UnRegisterBuff total the entries by
 * StateAttribute type and map that type to a status id through the status-id table. Activate and
 * the _MMO methods key entries by status id and write that entry's value alone.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;


/// <summary>
/// ¹öÇÁ, ³×ÇÁ ¿Í °°Àº ¿ëÁ¦ÀÇ »ó¿ë»üÅ° »óÅÂ Á¤º¸¸¦ ´ã´çÇÏ´Â Å¬·¡½º.
/// </summary>
public class Status_Buff : Status_Player
{
    #region variables

    /// <summary>
    /// These counters feed only the log messages; the unregister count starts at 0 and counts down.
    /// </summary>
    private int register_count;
    private int unregister_count;

    private Dictionary<int, Status> dic_status = new Dictionary<int, Status>();


    #endregion
    #region public methods

    /// <summary>
    /// »ý¼ºÀÚ
    /// </summary>
    public Status_Buff()
    {

    }

    /// <summary>
    /// º¹»ç »ý¼ºÀÚ
    /// </summary>
    public Status_Buff(Status_Buff _data)
    {
        if (_data == null)
            return;

        ID = _data.ID;
        level = _data.level;
        levelLimite = _data.levelLimite;
        status = new Status_Info_Player(_data.status);

        // Entries are structs, so the loop copies their values, and the copy's dictionary can
        // change without affecting the source's.
        dic_status = new Dictionary<int, Status>();
        if (_data.dic_status != null)
        {
            var data = _data.dic_status.GetEnumerator();
            while (data.MoveNext())
            {
                dic_status.Add(data.Current.Key, data.Current.Value);
            }
        }

        register_count = _data.register_count;
        unregister_count = _data.unregister_count;
    }

    /// <summary>
    /// ÃÊ±âÈ­
    /// </summary>
    public override void Activate(List<CSPACKET_STATUS_INFO> _data)
    {
        // Creates status if it is missing, then ClearStatusData, which also runs ClearBuff,
        // empties the buffs. Each packet entry is then stored under its status_id and written.
        if (status == null)
        {
            status = new Status_Info_Player();
        }
        ClearStatusData();

        for (int i = 0; i < _data.Count; i++)
        {
            InitRegisterBuff_MMO(_data[i].status_id, _data[i].value);
        }
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
        ClearBuff();
    }

    /// <summary>
    /// ¹öÇÁ µî¿¡ ÇÇ·£ ºÐ¹è¸¦ ¤·
    /// </summary>
    public void RegisterBuff(int key_, StateAttribute type_, float value_)
    {
        // A repeated key replaces its entry. AddPoint then sums every entry of the same type: keys
        // 7 and 9 of one type holding 100 and 50 pass 150, and re-registering key 7 with 30 passes
        // 80.
        LogMgr.Log(LogEnum.Default, "RegisterBuff : {0}", ++register_count);
        Status _status = new Status();
        _status.key = key_;
        _status.type = type_;
        _status.value = value_;
        _status.accumulate_count = 1;

        if (!dic_status.ContainsKey(key_))
        {
            dic_status.Add(key_, _status);
        }
        else
        {
            dic_status[key_] = _status;
        }

        AddPoint(type_);
    }

    /// <summary>
    /// ¹öÇÁ µî¿¡ Áß¾Óµ¿ÇÑ ÇÇ·£ ºÐ¹è ÇØÁ¦¤·
    /// </summary>
    public void UnRegisterBuff(int key_)
    {
        LogMgr.Log(LogEnum.Default, "UnRegisterBuff : {0}", --unregister_count);
        // An unknown key changes nothing except the log counter. The type is read before Remove
        // because the entry is gone afterwards.
        if (dic_status.ContainsKey(key_))
        {
            StateAttribute type = dic_status[key_].type;
            dic_status.Remove(key_);
            // Recomputes the total from the keys with the same type that are still
            // registered.
            AddPoint(type);
        }
    }

    /// <summary>
    /// ¹öÇÁ ³»¿ë ÃÊ±âÈ­
    /// </summary>
    public void ClearBuff()
    {
        // Each entry zeroes its type's mapped stat through SubtractPoint before the dictionary is
        // emptied.
        var e = dic_status.GetEnumerator();
        while (e.MoveNext())
        {
            StateAttribute status_type = e.Current.Value.type;
            SubtractPoint(status_type);
        }
        dic_status.Clear();

        LogMgr.Log(LogEnum.Default, "ClearBuff");
    }

    #endregion
    #region private methods

    /// <summary>
    /// ½ºÅÈ ¿É¼Ç Ãß°¡
    /// </summary>
    private void AddPoint(StateAttribute type_)
    {
        float result = 0f;

        // A type with no status-id row writes nothing, and a positive convert_mmo_status redirects
        // the total to that id. The sum scans every entry on each call.
        TableDataStatusID table_name = TableManager.instance.tableDataStatusID.GetData((int)type_);
        if (table_name == null) return;

        var e = dic_status.GetEnumerator();
        while (e.MoveNext())
        {
            var _status = e.Current;
            if (_status.Value.type == type_)
            {
                result += _status.Value.value;
            }
        }

        int status_id = (int)type_;
        if (table_name.convert_mmo_status > 0) status_id = table_name.convert_mmo_status;

        SetAbilityStatusData(status_id, result, 0.0001f);
    }

    /// <summary>
    /// ½ºÅÈ ¿É¼Ç Á¦°Å
    /// </summary>
    private void SubtractPoint(StateAttribute type_)
    {
        TableDataStatusID table_name = TableManager.instance.tableDataStatusID.GetData((int)type_);
        if (table_name == null) return;

        // Passes 0 for the mapped id instead of subtracting one entry's value.
        int status_id = (int)type_;
        if (table_name.convert_mmo_status > 0) status_id = table_name.convert_mmo_status;

        SetAbilityStatusData(status_id, 0, 0.0001f);
    }

    private void InitRegisterBuff_MMO(int key_, float value_)
    {
        // Uses the packet's status_id as both key and stat id, with no table mapping; the entry's
        // type is left at its default.
        LogMgr.Log(LogEnum.Default, "RegisterBuff : {0}", ++register_count);
        Status _status = new Status();
        _status.key = key_;
        _status.value = value_;
        _status.accumulate_count = 1;

        if (!dic_status.ContainsKey(key_))
        {
            dic_status.Add(key_, _status);
        }
        else
        {
            dic_status[key_] = _status;
        }

        AddPoint_MMO(key_);
    }

    public void RegisterBuff_MMO(StateAttribute type_, float value_)
    {
        LogMgr.Log(LogEnum.Default, "RegisterBuff : {0}", ++register_count);

        // Maps the type to a status id before storing, so types sharing a convert_mmo_status share
        // one entry, the later replacing the earlier. With no table row it returns before storing,
        // after the log counter has already moved.
        TableDataStatusID table_name = TableManager.instance.tableDataStatusID.GetData((int)type_);
        if (table_name == null) return;

        int status_id = (int)type_;
        if (table_name.convert_mmo_status > 0) status_id = table_name.convert_mmo_status;

        Status _status = new Status();
        _status.key = status_id;
        _status.value = value_;
        _status.accumulate_count = 1;

        if (!dic_status.ContainsKey(status_id))
        {
            dic_status.Add(status_id, _status);
        }
        else
        {
            dic_status[status_id] = _status;
        }

        AddPoint_MMO(status_id);
    }

    /// <summary>
    /// ¹öÇÁ µî¿¡ Áß¾Óµ¿ÇÑ ÇÇ·£ ºÐ¹è ÇØÁ¦¤·
    /// </summary>
    public void UnRegisterBuff_MMO(StateAttribute type_)
    {
        LogMgr.Log(LogEnum.Default, "UnRegisterBuff : {0}", --unregister_count);

        TableDataStatusID table_name = TableManager.instance.tableDataStatusID.GetData((int)type_);
        if (table_name == null) return;

        int status_id = (int)type_;
        if (table_name.convert_mmo_status > 0) status_id = table_name.convert_mmo_status;

        // Removing an entry passes 0 for that id.
        if (dic_status.ContainsKey(status_id))
        {
            dic_status.Remove(status_id);
            SubtractPoint_MMO(status_id);
        }
    }

    /// <summary>
    /// ½ºÅÈ ¿É¼Ç Ãß°¡
    /// </summary>
    private void AddPoint_MMO(int key_)
    {
        float result = 0f;

        var e = dic_status.GetEnumerator();
        while (e.MoveNext())
        {
            var _status = e.Current;
            // Every shown insertion stores an entry under its own key, so at most one entry
            // matches and the result is that entry's value.
            if (_status.Value.key == key_)
            {
                result += _status.Value.value;
            }
        }

        SetAbilityStatusData(key_, result, 0.0001f);
    }

    /// <summary>
    /// ½ºÅÈ ¿É¼Ç Á¦°Å
    /// </summary>
    private void SubtractPoint_MMO(int key_)
    {
        SetAbilityStatusData(key_, 0, 0.0001f);
    }

    #endregion
    #region private class

    /// <summary>
    /// A value type: reading from the dictionary yields a copy, so an entry changes only when it is
    /// reassigned.
    /// </summary>
    private struct Status
    {
        public int key;
        public StateAttribute type;
        public float value;
        public int accumulate_count;
    }
    #endregion
}
