/*
 * Builds stat totals from a character's passive skills. Activate(CharacterStatus) lets the base
 * class set ID and level and zero status, then reads the level cap from the character table.
 * AddPassiveSkill then walks the owned skills and keeps those whose skill-table type is
 * "passive_character". For each one it finds the level-up row for the skill's id and level and
 * adds each listed rune's stat to status.
 */
using System.Collections.Generic;

/// <summary>
/// 캐릭터의 패시브 스킬 스테이터스 정보를 모아놓은 클래스
/// </summary>
public class Status_Skill_Passive : Status_Player
{
    public Status_Skill_Passive()
    {
    }

    public Status_Skill_Passive(Status_Skill_Passive _data)
    {
        // A null source leaves all fields at their defaults, including a null status.
        if(_data == null) return;

        ID = _data.ID;          
        level = _data.level;       
        levelLimite = _data.levelLimite; 
        status = new Status_Info_Player(_data.status);
    }

    #region *Activate*
    /// <summary>
    /// 캐릭터의 패시브 스킬 스테이터스 정보를 초기화 시켜줌
    /// </summary>
    /// <param name="_stat"></param>
    public override void Activate(CharacterStatus _stat)
    {
        // The base call zeroes status, which keeps a repeated Activate from adding the passive
        // stats twice.
        base.Activate(_stat);

        TableDataBaseCharacter tb = TableManager.instance.tableBaseCharacter.GetData(_stat.ID);
        levelLimite = tb.limiteLevel;

        if (_stat == null) return;

        InitState(_stat);
    }
    #endregion


    public void InitState(CharacterStatus _stat)
    {

        AddPassiveSkill(_stat.Skills);
	}

    public void AddPassiveSkill(List<CSkillV> _Skills)
    {
        for(int i = 0; i < _Skills.Count; ++i)
        {
            TableDataSkillInfo tb = TableManager.instance.tableDataSkillInfo.GetData(_Skills[i].ID);

            if (tb == null)
            {
                continue;
            }

            if(tb.type != "passive_character")
            {
                continue;
            }

            TableDataSkillLevelUp<int> skilllvTb = TableManager.instance.tableSkillLevelUp.GetData(_Skills[i].ID, _Skills[i].Lv);

            if (skilllvTb == null)
            {
                continue;
            }

            for (int j = 0; j < skilllvTb.runeID.Length; ++j)
            {
                // Every rune is read at level 1. The skill's level matters only through which rune
                // ids its level-up row lists.
                TableDataBaseRune<int> tbRune = TableManager.instance.tableDataBaseRune.GetData(skilllvTb.runeID[j], 1);

                if (tbRune == null)
                {
                    continue;
                }

                UpdateAbilityStatusData(tbRune.statusID, tbRune.statusValue, 0.0001f);
            }
        }
    }


    #region *Activate*
    /// <summary>
    /// Id에 해당하는 Status를 설정해서 Status목록을 갱신하다.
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
    }
    #endregion
}
