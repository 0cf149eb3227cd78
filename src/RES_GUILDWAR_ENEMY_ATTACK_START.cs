/*
 * Builds the opponent's guild war layout for the start of an attack. The parameterless constructor
 * only creates empty collections. The second constructor rebuilds Guardians, Towers and
 * Mercernarys from a RES_GuildWarBattleStartDataContainer: it splits opponentGuildWarSettingList
 * by unit type, then joins each tower setting with its unit's level and exp and with the mercenary
 * setting on the same slot. Any inconsistency stops the build early, which leaves init_success
 * false and a message in debug_log. Callers should check init_success before using the
 * collections, because they may be partly filled.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class RES_GUILDWAR_ENEMY_ATTACK_START : RES_BASE
{
    public bool isSuccess;
    /// <summary>
    /// Set true only as the final step of the converting constructor, so every early return leaves
    /// it false. The parameterless constructor also leaves it false.
    /// </summary>
    public bool init_success;
    /// <summary>
    /// Holds the message from the first check that rejected the data, and stays empty when the
    /// build succeeds.
    /// </summary>
    public string debug_log = string.Empty;
    /// <summary>
    /// Maps a slot to a setting id, built from guardian-type settings.
    /// </summary>
    public Dictionary<int, int> Guardians { get; set; }
    /// <summary>
    /// Maps warUnitId to warUnitLevel for every entry in the container's unit list.
    /// </summary>
    public Dictionary<int, int> Mercernarys { get; set; }
    public List<GWTowerInfo> Towers { get; set; }

    public CharacterStatus Character { get; set; }

    public RES_GUILDWAR_ENEMY_ATTACK_START()
    {
        Guardians = new Dictionary<int, int>();
        Mercernarys = new Dictionary<int, int>();
        Towers = new List<GWTowerInfo>();
    }

    public RES_GUILDWAR_ENEMY_ATTACK_START( RES_GuildWarBattleStartDataContainer container_ )
    {
        Guardians = new Dictionary<int, int>();
        Mercernarys = new Dictionary<int, int>();
        Towers = new List<GWTowerInfo>();
        init_success = false;
        debug_log = string.Empty;
        //길드전 셋팅 정보들로 재구성

        //1. 정보가 이상하면 리턴한다.
        List<RES_GuildWarSettingEntity> _lst_guardian = container_.opponentGuildWarSettingList.FindAll(
            x => x.type == (int)RES_GuildWarSettingEntity.EWarUnitType.GUARDIAN_UNIT_TYPE );

        List<RES_GuildWarSettingEntity> _lst_tower = container_.opponentGuildWarSettingList.FindAll(
            x => x.type == (int)RES_GuildWarSettingEntity.EWarUnitType.TOWER_UNIT_TYPE );

        List<RES_GuildWarSettingEntity> _lst_merc = container_.opponentGuildWarSettingList.FindAll(
            x => x.type == (int)RES_GuildWarSettingEntity.EWarUnitType.MERCENARY_UNIT_TYPE );

        // Tower settings and mercenary settings must each number exactly
        // UI_GuildWarData.TOWER_NUM. The guardian count is not checked here.
        if ( null == _lst_guardian
            || null == _lst_tower
            || null == _lst_merc
            || _lst_tower.Count != UI_GuildWarData.TOWER_NUM
            || _lst_merc.Count != UI_GuildWarData.TOWER_NUM ) {
            debug_log = "잘못된 병력정보가 날라왔습니다. 빈슬롯 존재합니다.";
            return;
        }

        for ( int i = 0; i < _lst_guardian.Count; ++i ) {
            // A repeated guardian slot ends the build, because Dictionary.Add would throw
            // ArgumentException on a duplicate key.
            if ( Guardians.ContainsKey( (int)_lst_guardian[i].slot ) ) {
                debug_log = "대장셋팅중 대장에 슬롯이 중복되었습니다. 중복셋팅된 슬롯 값 : " + _lst_guardian[i].slot;
                return;
            }

            Guardians.Add( (int)_lst_guardian[i].slot , _lst_guardian[i].id );
        }


        GWTowerInfo _itemInfo = null;
        RES_GuildWarUnitEntity _imeUnitInfo = null;
        RES_GuildWarSettingEntity _itemSetting = null;

        for ( int i = 0; i < _lst_tower.Count; ++i ) {
            //1. 타워  값을 넣는다.
            _itemInfo = Towers.Find( x => x.Location == _lst_tower[i].slot );
            // A tower already present in Towers with this slot means the slot was set twice, so
            // the build stops.
            if ( _itemInfo != null ) {
                debug_log = "타워셋팅중 대장에 슬롯이 중복되었습니다. 중복셋팅된 슬롯 값 : " + _itemInfo.Location;
                return;
            }
            // Level and exp come from the unit-list entry whose warUnitId equals the tower
            // setting's id. If no entry matches, the build stops.
            _imeUnitInfo = container_.opponentGuildWarUnitList.Find( x => x.warUnitId == _lst_tower[i].id );
            if ( _imeUnitInfo == null ) {
                debug_log = "ID : " + _lst_tower[i].id + " 의 유닛정보가 없습니다.";
                return;
            }
            // Pairs the tower with the mercenary-type setting on the same slot, and that setting's
            // id becomes the last GWTowerInfo argument. For example, a tower setting with slot 3
            // and id 500 joins unit 500 and the mercenary setting on slot 3.
            _itemSetting = _lst_merc.Find( x => x.slot == _lst_tower[i].slot );
            if ( _itemSetting == null ) {
                debug_log = "SlotID : " + _lst_tower[i].slot + " 의 셋팅된 병사정보가 없습니다.";
                return;
            }


            // The tower setting's id is passed as both the first and the second GWTowerInfo
            // argument.
            _itemInfo = new GWTowerInfo( _lst_tower[i].id , _lst_tower[i].id , (int)_lst_tower[i].slot , _imeUnitInfo.warUnitLevel , _imeUnitInfo.warUnitExp , _itemSetting.id );

            Towers.Add( _itemInfo );
        }


        //2. 병사 정보를 넣는다.
        for ( int i = 0; i < container_.opponentGuildWarUnitList.Count; ++i ) {
            // A repeated warUnitId ends the build so that Dictionary.Add does not throw. Guardians
            // and Towers are already filled by this point and stay filled.
            if ( Mercernarys.ContainsKey( container_.opponentGuildWarUnitList[i].warUnitId ) ) {
                debug_log = "중복된 아이디값이 셋팅되었습니다. ID : " + container_.opponentGuildWarUnitList[i].warUnitId;
                return;
            }
            Mercernarys.Add( container_.opponentGuildWarUnitList[i].warUnitId , container_.opponentGuildWarUnitList[i].warUnitLevel );
        }

        // Assigned only after every check passes, so Character stays null whenever the build
        // fails.
        Character = container_.opponentStatus;

        init_success = true;
    }
}
