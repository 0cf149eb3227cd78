/*
 * Guild-war variants of the stage events, which report to the GW event module through
 * EventManager. On Start, Event_GuildWar walks every Spawn_Info under its spawn groups and
 * classifies each as monster, tower, boss or player. It queues one register event per accepted
 * entry, then one event asking for the collected list to be sent. Event_GuildWar_Boss trims its
 * spawn arrays to entries that have stage-monster table data. Both it and Event_GuildWar_OpenDoor
 * forward finish notifications as a GW monster-clear event carrying the finished object.
 */
using System.Collections.Generic;
using UnityEngine;
using FrameWork.Event;

public class Event_GuildWar : Event_Stage {
    public List<GameObject> SpawnGroup;

    void Start() {
        // mon_type lives outside the loops, so a child whose name matches none of Monster, Tower
        // or Boss is registered with the type set for the previous child, or monster if none came
        // before.
        InGameGuildWar.GW_MON_TYPE mon_type = InGameGuildWar.GW_MON_TYPE.monster;

        for(int i=0; i<SpawnGroup.Count; ++i) {
            Spawn_Info[] children = SpawnGroup[i].GetComponentsInChildren<Spawn_Info>();

            // 하위의 info 들 한번 씩 참조 한다.
            for(int n=0; n<children.Length; ++n) {
                
                // Entries without stage-monster table data are resolved through the enemy's
                // Guardians map instead, and only when the object's name contains Boss.
                if(TableManager.instance.tableDataStageMonsters.GetData(children[n].monsterIndex) == null) {
                    // 수호자 들
                    if(children[n].gameObject.ToString().IndexOf("Boss") == -1) {
                        continue;
                    }
                    
                    int boss_guardian_id = 0;

                    // The key is monsterIndex modulo 10000, e.g. 10003 looks up 3; a missing key
                    // leaves boss_guardian_id at 0, which is skipped.
                    NetworkData.UserInfo.instance.attack_guild_war_enemy.Guardians.TryGetValue(
                            children[n].monsterIndex%10000,
                            out boss_guardian_id);
                    
                    // Only the value int.MaxValue - 1 registers the entry as a player; any other
                    // value skips it.
                    if(boss_guardian_id == int.MaxValue - 1) {
                        mon_type = InGameGuildWar.GW_MON_TYPE.player;
                    }
                    else {
                        continue;
                    }
                }
                else {
                    // GuildWarMonster 입니다.
                    if(children[n].gameObject.ToString().IndexOf("Monster") != -1) {
                        mon_type = InGameGuildWar.GW_MON_TYPE.monster;
                    }

                    // Tower 입니다.
                    else if(children[n].gameObject.ToString().IndexOf("Tower") != -1) {
                        mon_type = InGameGuildWar.GW_MON_TYPE.tower;
                    }

                    // Boss입니다.
                    else if(children[n].gameObject.ToString().IndexOf("Boss") != -1) {
                        mon_type = InGameGuildWar.GW_MON_TYPE.boss;
                    }
                }

                // One register event per accepted Spawn_Info, its param carrying the chosen type
                // and the Spawn_Info itself.
                EventManager.instance.CreateEventRegister(
                        Component_EventHandler.EVENT_MODULE.GW,
                        Component_EventHandler.E_GW_EVENT_REGISTER_SPAWN_INFO,
                        EventManager.eEventDisseminate.None).
                        event_param.param
                        =new InGameGuildWar.StrRegisterSpawnInfo( mon_type, children[n]);

            }
        }

        // Queued after all the registers, this asks the GW module to send the collected spawn
        // list.
        EventManager.instance.CreateEventRegister(
                        Component_EventHandler.EVENT_MODULE.GW,
                        Component_EventHandler.E_GW_EVENT_SEND_REGISTER_SPAWN_INFO,
                        EventManager.eEventDisseminate.None);
    }

    public override void ActivateEvent() {
        base.ActivateEvent();
    }

    public override void DeactivateEvent() {
        base.DeactivateEvent();
    }

    public override void CheckFinishEvent(object game_object_ = null) {
        
    }

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null) {
        
    }

    public override E_EVENT_TYPE GetEventType() {
        return E_EVENT_TYPE.SPAWN;
    }
}


public class Event_GuildWar_Boss : Event_Stage_Boss {
    public override void Awake() {
        base.Awake();

        List<Spawn_Info> spawn_list = new List<Spawn_Info>();

        // Without a stage-monster table the spawn arrays are left unfiltered.
        if(TableManager.instance.tableDataStageMonsters == null) {
            return;
        }

        TableDataStageMonsters temp_monster_data;

        // dic_spawnInfo is read at keys 0 to spawnGroups.Count - 1, one array per group.
        for(int i=0,max=spawnGroups.Count; i<max; ++i ) {
            spawn_list.Clear();

            // Entries with no table row are dropped, and kept ones take statusIndex from their
            // row; order is kept, so e.g. four entries with one missing become three.
            for(int j = 0; j < dic_spawnInfo[i].Length; ++j) {
                
                temp_monster_data = TableManager.instance.tableDataStageMonsters.GetData(
                                            dic_spawnInfo[i][j].monsterIndex);

                if(temp_monster_data == null) {
                    continue;
                }
                else {
                    spawn_list.Add(dic_spawnInfo[i][j]);
                    spawn_list[spawn_list.Count - 1].statusIndex =
                        temp_monster_data.status_index;
                    
                }
            }

            Spawn_Info[] temp_arr_spawn_info
                    = new Spawn_Info[spawn_list.Count];

            for(int n=0, count=spawn_list.Count; n<count; ++n) {
                temp_arr_spawn_info[n] = spawn_list[n];
            }

            // The filtered array replaces the group's original, so later spawning sees only
            // entries with table data.
            dic_spawnInfo[i] = temp_arr_spawn_info;
        }
    }

    public override void CheckFinishEvent(object game_object_ = null) {
        // Finish is forwarded to the GW module as a monster-clear event with the finished object
        // as param, even when that object is null.
        EventManager.instance.CreateEventRegister(
             Component_EventHandler.EVENT_MODULE.GW,
             Component_EventHandler.E_GW_EVENT_MONSTER_CLR,
             EventManager.eEventDisseminate.None).event_param.param = game_object_;
    }

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null) {
    }
}

public class Event_GuildWar_OpenDoor : Event_Stage_Open_Door {
    public override void CheckFinishEvent(object game_object_ = null) {
        LogMgr.Log(LogEnum.Default , "Event_GuildWar_OpenDoor CheckFinishEvent"  );

        // Unlike the boss event, nothing is sent when the param is null or not a GameObject.
        GameObject unit_game_object = game_object_ as GameObject;
        if(unit_game_object != null) {
            EventManager.instance.CreateEventRegister(
                Component_EventHandler.EVENT_MODULE.GW,
                Component_EventHandler.E_GW_EVENT_MONSTER_CLR,
                EventManager.eEventDisseminate.None).event_param.param = game_object_;
        }
    }
    public override void InitTargetEndArea() {
        
    }

    public override void _SummonSpawnMonster(int _index, int _count, MonsterController _con = null) {
        
    }
}
