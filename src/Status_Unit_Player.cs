/*
 * Holds a player unit's status, built from character data and from per-unit stat-point tables.
 * Activate runs the base setup, reads the level limit from the base character table, then sends
 * each stat pair through UpdateAbilityStatusData. CalculateBodyStat turns four base body stats
 * into ability values and attack damage.
 */
using UnityEngine;

public class Status_Unit_Player : Status_Player
{
    public Status_Unit_Player() : base()
    {

    }

    /// <summary>
    /// When _data is null, the new object keeps its default field values. Otherwise it takes the ID
    /// and levels from _data and builds a new status object from _data's status.
    /// </summary>
    public Status_Unit_Player(Status_Unit_Player _data)
    {
        if (_data == null) return;

        this.ID = _data.ID;
        this.level = _data.level;
        this.levelLimite = _data.levelLimite;
        this.status = new Status_Info_Player(_data.status);
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    public override void Activate(CharacterStatus _stat)
    {
        base.Activate(_stat);

        // base.Activate is called before this null check, so it also receives a null _stat.
        if (_stat == null) return;

        TableDataBaseCharacter baseTB = TableManager.instance.tableBaseCharacter.GetData(_stat.ID);

        this.levelLimite = baseTB.limiteLevel;

        this.InitState(_stat);
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
    }

    /// <summary>
    /// Each stat is applied with UpdateAbilityStatusData's default rate of 0.0001.
    /// </summary>
    public void InitState(CharacterStatus _stat)
    {
        for (int i = 0; i < _stat.Stats.Count; i++)
        {
            UpdateAbilityStatusData(_stat.Stats[i].ID, _stat.Stats[i].Value);
        }
    }

    public override void UpdateAbilityStatusData(int id, float value, float _rate = 0.0001f)
    {
        base.UpdateAbilityStatusData(id, value, _rate);
    }

    /// <summary>
    /// Clears option data first and then re-adds each stat's contributions. The loop uses the
    /// strength row's target count for all four rows, so the other three rows need at least that
    /// many entries.
    /// </summary>
    public float CalculateBodyStat(int unitID, float baseStr, float baseDex, float baseInt, float baseVit)
    {
        this.status.ClearOptionData();

        TableDataStatusPoint<int> tbSPStr = TableManager.instance.tableDataStatusPoint.GetData(unitID, 101);
        TableDataStatusPoint<int> tbSPDex = TableManager.instance.tableDataStatusPoint.GetData(unitID, 102);
        TableDataStatusPoint<int> tbSPInt = TableManager.instance.tableDataStatusPoint.GetData(unitID, 103);
        TableDataStatusPoint<int> tbSPVit = TableManager.instance.tableDataStatusPoint.GetData(unitID, 104);

        TableDataStatusInfo<int> tbStatusInfo = TableManager.instance.tableStatusInfo.GetData(unitID, level);


        for (int i = 0; i < tbSPStr.target_Id.Count; i++)
        {
            UpdateAbilityStatusData(tbSPStr.target_Id[i], tbSPStr.target_value[i] * baseStr);
            UpdateAbilityStatusData(tbSPDex.target_Id[i], tbSPDex.target_value[i] * baseDex);
            UpdateAbilityStatusData(tbSPInt.target_Id[i], tbSPInt.target_value[i] * baseInt);
            UpdateAbilityStatusData(tbSPVit.target_Id[i], tbSPVit.target_value[i] * baseVit);
        }

        // Each stat is multiplied by its row's attack factor. For example, baseStr 10 with
        // atk_value 2 adds 20 to minimum damage.
        float atkStr = baseStr * tbSPStr.atk_value;
        float atkDex = baseDex * tbSPDex.atk_value;
        float atkInt = baseInt * tbSPInt.atk_value;
        float atkVit = baseVit * tbSPVit.atk_value;

        this.status.minAttackDamage += atkStr + atkDex + atkInt + atkVit;
        // The maximum grows by the updated minimum plus the level table's maximum. Critical damage
        // grows by the minimum critical plus the table value scaled by 0.0001.
        this.status.maxAttackDamage += this.status.minAttackDamage + tbStatusInfo.status.maxAttackDamage;
        this.status.maxCriticalDamage += this.status.minCriticalDamage + tbStatusInfo.status.maxCriticalDamage * 0.0001f;

        return this.status.minAttackDamage;
    }
}
