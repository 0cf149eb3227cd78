/*
 * Tracks the stat bonuses granted by runes on a character's selected skills, and adds them to the
 * inherited status only while a skill is marked active. Activate(CharacterStatus) zeroes status
 * through the base class, sets the level cap, and runs InitState. InitState builds one RuneStat
 * per selected skill, and another for its upgrade skill id, holding the rune-table stats keyed by
 * skill id in dicSkillRuneStat. RegisterActiveRune and UnRegisterActiveRune record the skill in
 * listUseSkill and push its stats through UpdateAbilityStatusData with a positive or negated
 * value. Activate must therefore run before registration for any stats to apply.
 */
using System.Collections.Generic;

public class RuneStat
{
    public string skill_type;   // attack, buff, passive 스킬 타입

    public List<StatV> listStat = new List<StatV>();

    public RuneStat(){ }
    /// <summary>
    /// The copy gets its own list holding a new StatV per element, so adding or removing entries in
    /// one list leaves the other unchanged. A null source list leaves the copy's list empty.
    /// </summary>
    public RuneStat(RuneStat _data)
    {
        skill_type = _data.skill_type;          
        if(_data.listStat != null)
        {
            for (int i = 0; i < _data.listStat.Count; ++i)
            {
                listStat.Add(new StatV(_data.listStat[i]));
            }
        }
    }
}

public class Status_Rune : Status_Player
{
    /// <summary>
    /// Maps a skill id to the rune stats it grants; InitState fills it and UpdateStat reads it.
    /// </summary>
    Dictionary<int, RuneStat> dicSkillRuneStat = new Dictionary<int, RuneStat>();
    /// <summary>
    /// Holds the skill ids whose rune stats are currently added to status, so one skill's stats are
    /// not added or removed twice.
    /// </summary>
    List<int> listUseSkill = new List<int>();

    public Status_Rune() { }

    public Status_Rune(Status_Rune _data)
    {
        // A null source leaves every field at its default, including a null status. listUseSkill
        // is not copied, so the copy starts with no skills registered.
        if(_data == null) return;

        ID = _data.ID;          
        level = _data.level;       
        levelLimite = _data.levelLimite; 
        status = new Status_Info_Player(_data.status);

        dicSkillRuneStat = new Dictionary<int, RuneStat>();
        if(_data.dicSkillRuneStat != null)
        {
            foreach(var temp in _data.dicSkillRuneStat)
            {
                dicSkillRuneStat.Add(temp.Key, new RuneStat(temp.Value));
            }
        }
    }

    #region *Activate*

    /// <summary>
    /// 룬 버프 스탯 정보 초기화
    /// </summary>
    /// <param name="_stat"> 캐릭터 스탯 정보 </param>
    public override void Activate(CharacterStatus _stat)
    {
        // The base call zeroes status, which also drops any rune stats added earlier by
        // RegisterActiveRune.
        base.Activate(_stat);

        TableDataBaseCharacter tb = TableManager.instance.tableBaseCharacter.GetData(_stat.ID);
        levelLimite = tb.limiteLevel;

        if (_stat == null) return;

        InitState(_stat);
    }
    #endregion


    /// <summary>
    /// 스탯 입력해주는 부분
    /// 스킬이 장착된 경우, 스킬에 룬 적용이 되어있는게 추가될 경우 들어옴.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="value"></param>
    /// <param name="_rate"></param>
    public override void UpdateAbilityStatusData(int id, float value, float _rate)
    {
        base.UpdateAbilityStatusData(id, value, _rate);
    }

    public override void ClearStatusData()
    {
        base.ClearStatusData();
        dicSkillRuneStat.Clear();
    }

    /// <summary>
    /// 초기화시점 - 장착해논 스킬을 보유 스킬에서 찾아서 : 캐릭터 기본스킬 + 장착한 스킬
    /// </summary>
    /// <param name="_stat"></param>
    private void InitState(CharacterStatus _stat)
    {
        if(_stat.SelectSkills != null)
        {
            foreach(var temp in _stat.SelectSkills)
            {
                // temp.Value is the skill id in that selected slot. A slot whose id the character
                // does not own is skipped.
                CSkillV skill = FindEquipSkill(temp.Value, _stat);

                if(skill == null)
                    continue;

                string skill_type = string.Empty;
                TableDataSkillInfo skillinfo = TableManager.instance.tableDataSkillInfo.GetData(skill.ID);
                if (skillinfo != null)
                {
                    skill_type = skillinfo.type;
                }

                RuneStat runestat = new RuneStat();
                runestat.skill_type = skill_type;

                // Each rune is looked up by its ID and Value pair. Rows missing from the rune
                // table are dropped, so a skill can end up with an empty stat list.
                for (int j = 0; j < skill.Rune.Count; ++j)
                {
                    TableDataBaseRune<int> tb = TableManager.instance.tableDataBaseRune.GetData(skill.Rune[j].ID, skill.Rune[j].Value);

                    if (tb == null)
                        continue;

                    StatV stat = new StatV();
                    stat.ID = tb.statusID;
                    stat.Value = tb.statusValue;

                    runestat.listStat.Add(stat);
                }

                if (dicSkillRuneStat == null)
                {
                    dicSkillRuneStat = new Dictionary<int, RuneStat>();
                }

                // The entry is replaced if two selected slots hold the same skill id, or if an earlier
                // upgrade entry already used this id.
                dicSkillRuneStat[skill.ID] = runestat;

                // When the skill has an upgrade id, the same runes are stored again under that id,
                // so registering either id applies the stats. For example, skill 500 with
                // max_skill_id 510 gets entries under both 500 and 510. An upgrade id that is
                // already present is left as it is.
                int upgrade_skillID = skillinfo != null ? skillinfo.max_skill_id : 0;
                if (upgrade_skillID <= 0)
                    continue;

                if (dicSkillRuneStat.ContainsKey(upgrade_skillID))
                    continue;

                CSkillV tmp = new CSkillV(upgrade_skillID, 0);

                if (tmp == null)
                    continue;

                tmp.Rune = new List<VInfo>(skill.Rune);

                TableDataSkillInfo upgrade_skillinfo = TableManager.instance.tableDataSkillInfo.GetData(upgrade_skillID);

                RuneStat upgradeRuneStat = new RuneStat();
                upgradeRuneStat.skill_type = upgrade_skillinfo.type;

                for (int j = 0; j < tmp.Rune.Count; ++j)
                {
                    TableDataBaseRune<int> tb = TableManager.instance.tableDataBaseRune.GetData(tmp.Rune[j].ID, tmp.Rune[j].Value);

                    if (tb == null)
                        continue;

                    StatV stat = new StatV();
                    stat.ID = tb.statusID;
                    stat.Value = tb.statusValue;

                    upgradeRuneStat.listStat.Add(stat);
                }

                dicSkillRuneStat.Add(tmp.ID, upgradeRuneStat);
            }
        }
    }

    /// <summary>
    /// 스킬사용시 해당 스킬을 활성화 시켜준다. 스킬아이디
    /// </summary>
    /// <param name="_skillId"></param>
    public void RegisterActiveRune(int _skillId)
    {
        if (listUseSkill == null) return;

        // An id already in listUseSkill is ignored, so repeated calls add the stats only once.
        if (listUseSkill.Contains(_skillId)) return;

        listUseSkill.Add(_skillId);

        UpdateStat(_skillId, true);
    }

    public void UnRegisterActiveRune(int _skillId)
    {
        if (listUseSkill == null) return;

        // Only a registered id is subtracted, so unregistering without an earlier register changes
        // nothing.
        if (!listUseSkill.Contains(_skillId)) return;

        listUseSkill.Remove(_skillId);

        UpdateStat(_skillId, false);
    }

    /// <summary>
    /// Adds or subtracts directly without touching listUseSkill. An id with no dicSkillRuneStat
    /// entry has no effect.
    /// </summary>
    public void UpdateStat(int _skillId, bool _isAdd)
    {
        

        foreach (var temp in dicSkillRuneStat)
        {
            if (temp.Key == _skillId)
            {
                UpdateRuneStatus(temp.Value.listStat, _isAdd);
                break;
            }
        }
    }

    public void UpdateRuneStatus(List<StatV> _skillinfo, bool _isAdd)
    {
        for (int i = 0; i < _skillinfo.Count; ++i)
        {
            float value = _skillinfo[i].Value;
            // Removal negates the same value. A rate-type stat of 300, for example, adds 0.03 on
            // register and subtracts 0.03 on unregister.
            if(!_isAdd)
            {
                value *= -1;
            }

            UpdateAbilityStatusData(_skillinfo[i].ID, value, 0.0001f);
        }
        
    }

    /// <summary>
    /// Returns the first owned skill with a matching id, or null when there is none.
    /// </summary>
    public CSkillV FindEquipSkill(int _id, CharacterStatus _status)
    {
        for(int i = 0; i <_status.Skills.Count; ++i)
        {
            if(_status.Skills[i].ID == _id)
            {
                return _status.Skills[i];
            }
        }

        return null;
    }
}
