/*
 * Runs a guild war stage's spawning, splitting the stage's spawn points by monster index into
 * stage monsters and soldiers. Indexes below 100 or above 10000 are stage monsters and count
 * toward clearing the stage; indexes 100 to 10000 are soldiers tied to the stage monster whose
 * index is their own divided by 100. Awake must run first, because it resolves table data and
 * rebuilds arr_SpawnInfo, which SetMonsterCount, _SpawnMonster and CheckFinishEvent all read.
 * After the base spawn finishes, a coroutine respawns soldiers every frame. Each death lowers
 * monsterCount until NextStage is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event_GuildWar_Spawn : Event_Stage_Spawn
{
    /// <summary>
    /// Spawn point for the enemy guild's character; stays null unless one of its guardian entries
    /// maps to an existing spawn point.
    /// </summary>
    private Spawn_Info _character_spawn_info = null;
    /// <summary>
    /// Soldier respawners built in Awake; an entry is removed when the stage monster whose index
    /// equals its index divided by 100 dies.
    /// </summary>
    private List<SoldierSpawnInfo> lst_soldier_spawn_info = new List<SoldierSpawnInfo>();

    public Event_GuildWar_Spawn()
    {

    }

    public override void Awake()
    {
        base.Awake();

        // Without the monster table nothing is resolved or split, so arr_SpawnInfo stays as the
        // base left it and no soldiers are created.
        if (TableManager.instance.tableDataStageMonsters == null) {
            return;
        }

        // 캐릭터 스폰 정보
        if (NetworkData.UserInfo.instance.attack_guild_war_enemy.Character != null)
        {
            int unit_index = 0;
            // Takes the key of the first guardian entry holding the constant below and turns it
            // into a spawn index, e.g. key 3 gives 10003.
            foreach (KeyValuePair<int, int> pair in NetworkData.UserInfo.instance.attack_guild_war_enemy.Guardians)
            {
                if (pair.Value == 2147483646)
                {
                    unit_index = 10000 + pair.Key;
                    break;
                }
            }

            // Zero means no matching guardian, so no character spawn point is looked up.
            if (unit_index != 0)
            {
                for (int i = 0; i < arr_SpawnInfo.Length; ++i)
                {
                    if (arr_SpawnInfo[i].monsterIndex == unit_index)
                    {
                        _character_spawn_info = arr_SpawnInfo[i];
                        break;
                    }
                }
            }
        }

        List<Spawn_Info> lst_spawn_info = new List<Spawn_Info>();
        Spawn_Info spawn_info = null;
        for (int i = 0; i < arr_SpawnInfo.Length; ++i)
        {
            TableDataStageMonsters data = TableManager.instance.tableDataStageMonsters.GetData(arr_SpawnInfo[i].monsterIndex);
            // Spawn points with no table row go into neither list, so they drop out of the rebuilt
            // arr_SpawnInfo.
            if (data == null)
            {
                continue;
            }
            // Spawn_Info is a reference type, so these writes change the entry in arr_SpawnInfo
            // itself.
            spawn_info = arr_SpawnInfo[i];
            spawn_info.statusIndex = data.status_index;
            spawn_info.monster_id = data.monster_id;

            // Same index rule used by SetMonsterCount and CheckFinishEvent; soldiers take the else
            // branch and get their own respawner.
            if (spawn_info.monsterIndex < 100 || spawn_info.monsterIndex > 10000)
            {
                lst_spawn_info.Add(spawn_info);
            } else
            {
                lst_soldier_spawn_info.Add(new SoldierSpawnInfo(spawn_info, SpawnMonster));
            }
        }

        Spawn_Info[] arr_new_spawn_info = new Spawn_Info[lst_spawn_info.Count];
        for (int i=0; i < arr_new_spawn_info.Length; ++i)
        {
            arr_new_spawn_info[i] = lst_spawn_info[i];
        }
         
        // From here on arr_SpawnInfo holds only stage monsters, so the base spawn never places
        // soldiers.
        arr_SpawnInfo = arr_new_spawn_info;
    }

    public override void ActivateEvent()
    {
        base.ActivateEvent();
    }

    /// <summary>
    /// Adds one for each stage-monster spawn point and one more when an enemy character spawn point
    /// was found.
    /// </summary>
    public override void SetMonsterCount()
    {
        // stage monster count 
        for (int i = 0; i < arr_SpawnInfo.Length; ++i)
        {
            if ((arr_SpawnInfo[i].monsterIndex < 100) || (arr_SpawnInfo[i].monsterIndex > 10000))
            {
                ++monsterCount;
            }
        }

        if (_character_spawn_info != null)
        {
            ++monsterCount;
        }
    }

    public override IEnumerator _SpawnMonster()
    {
        // Super.
        yield return base._SpawnMonster();

        // Soldiers start only after the base spawn coroutine has finished.
        base.StartCoroutine(_SpawnSoldier());

        // 적 캐릭터 스폰
        if (_character_spawn_info != null)
        {
            // The enemy character is activated and placed at its spawn point's transform, using
            // its 10000-plus index.
            CharacterManager.instance.ActivateEnemy();
            CharacterManager.instance.SpawnEnemyCharacter_GuildWar(_character_spawn_info.transform, _character_spawn_info.monsterIndex);
        }
    }

    public override void CheckFinishEvent(object game_object_ = null)
    {
        LogMgr.Log(LogEnum.Default, "CheckFinishEvent game_object : " + game_object_);
        GameObject death_unit_obj = game_object_ as GameObject;
        if (death_unit_obj != null)
        {
            // Every GameObject death is posted as a guild war unit-death event, with the dead
            // object as its parameter.
            EventManager.instance.CreateEventRegister((int)GuildWarManager.eGuildWarEvents.BossStageUnitDeath, (int)EventManager.eEventTriggerType.DeathMonster).event_param.param = game_object_;
            UnitData unit_data = death_unit_obj.GetComponentInChildren<UnitData>();
            if (unit_data == null)
            {
                return;
            }

            // The dead unit is treated as the enemy character when its name contains the nickname
            // of the clicked guild member.
            if ((unit_data.unitName != null) && unit_data.unitName.Contains(UI_GuildWarData.GetClickedMember().nick_name))
            {
                --monsterCount;
            } else
            {
                // Otherwise the death is matched to a stage monster through the spawn_index that
                // SpawnMonster stored on the unit.
                for (int i = 0; i < arr_SpawnInfo.Length; ++i)
                {
                    if ((arr_SpawnInfo[i].monsterIndex < 100) || (arr_SpawnInfo[i].monsterIndex > 10000))
                    {
                        if (arr_SpawnInfo[i].monsterIndex == unit_data.spawn_index)
                        {
                            SoldierSpawnInfo find_soldier_spawn_info = null;
                            // Removes every soldier whose index divided by 100 equals the dead
                            // stage monster's index; for example, monster 3 removes soldiers 300
                            // to 399, so they stop respawning.
                            while((find_soldier_spawn_info = lst_soldier_spawn_info.Find(x => (x.GetParentTowerIndex() == arr_SpawnInfo[i].monsterIndex))) != null)
                            {
                                lst_soldier_spawn_info.Remove(find_soldier_spawn_info);
                            }
                            --monsterCount;
                        }
                    }
                }
            }
        }

        LogMgr.Log(LogEnum.Default, "CheckFinishEvent monster_count : " + monsterCount);

        // Also reached with a non-GameObject argument, so any call can finish the stage once the
        // count is zero or below.
        if (monsterCount <= 0)
        {
            // 스테이지 끝.
            NextStage();
        }
    }

    /// <summary>
    /// Never ends; each frame it ticks every soldier still in the list, so removals in
    /// CheckFinishEvent take effect on the next frame.
    /// </summary>
    virtual public IEnumerator _SpawnSoldier()
    {
        while (true)
        {
            for(int i=0; i < lst_soldier_spawn_info.Count; ++i)
            {
                lst_soldier_spawn_info[i].Update();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Spawn delegate given to each SoldierSpawnInfo; it pulls a pooled object for the table's
    /// monster id, or the raw index with knockback 1 when there is no table.
    /// </summary>
    private UnitController SpawnMonster(Spawn_Info info)
    {
        GameObject obj = null;
        TableDataStageMonsters data = null;
        if (TableManager.instance.tableDataStageMonsters != null)
        {
            data = TableManager.instance.tableDataStageMonsters.GetData(info.monsterIndex);
            if (data == null)
            {
                return null;
            }
            obj = SpawnManager.instance.Fetch(data.monster_id, info.transform.position, info.transform.rotation);
            if (obj == null)
                return null;
            MonsterController controller = obj.GetComponentInChildren<MonsterController>();
            if (controller)
            {
                controller.m_KnockBackIs = data.monster_IsKnockback;
            }
        } else
        {
            obj = SpawnManager.instance.Fetch(info.monsterIndex, info.transform.position, info.transform.rotation);
            if (obj == null)
                return null;
            MonsterController controller = obj.GetComponentInChildren<MonsterController>();
            if (controller)
            {
                controller.m_KnockBackIs = 1;
            }
        }

        // If the current character stands within the body collider's radius of the new monster,
        // that collider becomes a trigger.
        GameObject obj_character = CharacterManager.instance.GetCurrentCharacter();
        if (obj_character != null)
        {
            MonsterController MC = obj.GetComponentInChildren<MonsterController>();
            if (MC)
            {
                float distance = Vector3.Distance(obj_character.transform.transform.position, MC.transform.transform.position);
                if (distance <= MC.bodyCol.radius)
                {
                    MC.bodyCol.isTrigger = true;
                } else
                {
                    MC.bodyCol.isTrigger = false;
                }
            }
        }

        if (obj != null)
        {
            // The monster details are logged only when running in the Windows editor.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                LogMgr.Log(LogEnum.Default, "==================================");
                LogMgr.Log(LogEnum.Default, "몬스터 정보");
                LogMgr.Log(LogEnum.Default, "----------------------------------");
                if (data != null)
                {
                    LogMgr.Log(LogEnum.Default, "이름 : {0}", data.monster_name);
                    LogMgr.Log(LogEnum.Default, "적용 인덱스 {0}: ", data.reference_id);
                }
            }
            UnitData UnitData = obj.GetComponent<UnitData>();
            // Without table data the unit is initialized as a fixed monster type.
            if (data != null)
                UnitData.Initialize(data.monster_id, 1, null, data, null);
            else
                UnitData.Initialize((int)eMonsterType.Saggitario1_Monster, 1, null, null, null);

            // CheckFinishEvent compares this with arr_SpawnInfo indexes to tell which stage
            // monster died.
            UnitData.spawn_index = info.monsterIndex;
            SpawnEffect(info.transform.position);
            obj.GetComponent<MonsterController>().ActivateBodyCollider(false);

            MonsterStateManager monster_state_manager = obj.GetComponent<MonsterStateManager>();
            if (monster_state_manager != null)
            {
                monster_state_manager.IsActivate = true;
                monster_state_manager.unit.ActivateBodyCollider(true);
            }
        }

        return obj.GetComponent<UnitController>();
    }

    /// <summary>
    /// Holds one soldier's respawn timer and current unit, and recreates the unit through the
    /// delegate.
    /// </summary>
    private class SoldierSpawnInfo
    {
        public Spawn_Info spawn_info = null;
        public float gen_time = 0;
        public float remained_gen_time = 0;
        public UnitController controller = null;
        public RPDelegate<UnitController, Spawn_Info> DelegeteSpwan = null;

        public SoldierSpawnInfo(Spawn_Info spawn_info_, RPDelegate<UnitController, Spawn_Info> delegate_)
        {
            // Respawn delay comes from the war unit table by monster id, or 3 seconds when there
            // is no row.
            TableDataBaseInfoWarUnit table_soldier_gen_time = TableManager.instance.tableDataBaseInfoWarUnit.GetData(spawn_info_.monster_id);
            if (table_soldier_gen_time != null)
            {
                gen_time = table_soldier_gen_time.regen_time;
            } else
            {
                gen_time = 3f;
            }

            spawn_info = spawn_info_;
            remained_gen_time = 0;
            controller = null;
            DelegeteSpwan = delegate_;
        }

        public void SetUnitController(UnitController controller_)
        {
            controller = controller_;
        }

        public int GetParentTowerIndex()
        {
            // Integer division links a soldier to its stage monster, e.g. 305 / 100 = 3.
            return spawn_info.monsterIndex / 100;
        }

        public void Update()
        {
            if (DelegeteSpwan == null)
            {
                return;
            }

            // The timer is refilled at each spawn and counts down only while the unit is dead, so
            // with gen_time 3 a new unit comes about 3 seconds after the death is seen.
            if ((controller != null) && controller.IsDie)
            {
                if (remained_gen_time > 0)
                {
                    remained_gen_time -= Time.deltaTime;
                } else
                {
                    controller = DelegeteSpwan(spawn_info);
                    remained_gen_time = gen_time;
                }
            }
            else if (controller == null)
            {
                controller = DelegeteSpwan(spawn_info);
                remained_gen_time = gen_time;
            }
        }
    }
}
