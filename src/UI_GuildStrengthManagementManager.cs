/*
 * Drives the guild strengthening screen: it keeps a per-type model of towers, soldiers and
 * generals built from the static war-unit tables and the guild's server data, turns UI events into
 * state changes and server requests, and raises panel events so the views redraw.
 * GuildStrengthMercenary holds one unit's level and exp together with its cached table rows.
 * MercenaryManager groups those units by type and tracks the selected unit, one remembered
 * selection per tab, the growth targets, the daily injection limits and the injection amount being
 * edited. The MonoBehaviour binds its event handlers in Awake, builds status flags and state
 * predicates in Start, and creates a fresh MercenaryManager each time the Open event arrives.
 * Handlers that need the server send a request and register a result callback; that callback
 * applies the reply to the manager and raises the panel events again, each carrying the manager or
 * the selected unit as its parameter.
 */
using MMO;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildStrengthManagementManager : MonoBehaviour
{
    #region [단축어]
    /// <summary>
    /// Event parameter that carries an injection command together with the id of the unit it
    /// targets. Set fills both fields in one call, and the parameterless constructor leaves cmd at
    /// its default value and target_id at 0.
    /// </summary>
    public class EventParamInjection : EventManager.EventParam
    {
        public GuildTowerCmd cmd;
        public int target_id;

        public EventParamInjection()
        {
        }


        public void Set(GuildTowerCmd cmd_, int target_id_)
        {
            cmd = cmd_;
            target_id = target_id_;
        }
    }
    #endregion

    #region [스킬 레벨업]
    /// <summary>
    /// One war unit (tower, soldier or general) as the screen sees it. Level and exp come from the
    /// server, while cost, material, sprite and description come from table rows cached by
    /// SetTable. Every getter reads those cached rows, so after level or table_id changes the rows
    /// must be reloaded, or the getters keep answering for the level the rows were loaded for. The
    /// clicked and target flags are UI state that MercenaryManager sets.
    /// </summary>
    public class GuildStrengthMercenary
    {
        /// <summary>
        /// id is what the manager and the server replies match on, and table_id keys the war-unit
        /// table that SetTable reads. MercenaryManager.Initialize passes the same reference id for
        /// both.
        /// </summary>
        private int id;
        private int table_id;
        private int level;
        private int exp;
        /// <summary>
        /// Set while this unit is the guild's growth target for its type. Initialize marks at most
        /// one unit per list, and UpdateTarget clears the old holder before setting a new one, so
        /// each list keeps at most one target.
        /// </summary>
        private bool target;
        private GuildStrengthType type;
        /// <summary>
        /// Marks the unit highlighted in its list. MercenaryManager.ClickedMercenary clears the
        /// previous holder in the same list before it sets a new one.
        /// </summary>
        private bool clicked;
        private TableDataBaseInfoWarUnit war_unit;
        /// <summary>
        /// exp_war_unit is the level-up row for the current level and next_exp_war_unit the row for
        /// level + 1. The next row supplies the gold cost and material count of the coming
        /// level-up, and the getters treat a null row as 0.
        /// </summary>
        private TableDataLevelUpExpWarUnit<int> exp_war_unit;
        private TableDataLevelUpExpWarUnit<int> next_exp_war_unit;
        private TableDataBaseMonster base_monster_info;

        /// <summary>
        /// Loads table rows at once, so table_id must exist in the war-unit table, because SetTable
        /// reads war_unit.reference_id without a null check.
        /// </summary>
        public GuildStrengthMercenary(int id_, int table_id_, int level_, int exp_)
        {
            this.id = id_;
            this.table_id = table_id_;
            this.level = level_;
            this.exp = exp_;
            this.clicked = false;
            SetTable();
        }

        /// <summary>
        /// Applies a GWTowerInfo snapshot. Level and exp always overwrite the stored values.
        /// _level_changed is taken before the overwrite because it is needed afterwards to decide
        /// whether the rows must be reloaded.
        /// </summary>
        public void UpdateInfo(GWTowerInfo info_)
        {
            bool _level_changed = (this.level != info_.Level);
            this.level = info_.Level;
            this.exp = info_.Exp;

            // Table rows are reloaded when the tower id or the level differs. A change of exp
            // alone keeps the rows already loaded.
            if (table_id != info_.TowerID || _level_changed)
            {
                this.table_id = info_.TowerID;
                SetTable();
            }
        }

        /// <summary>
        /// Copies level and exp from a server entity without calling SetTable. The cached rows
        /// (cost, material, max-level lookup) therefore stay those of the level they were loaded
        /// for.
        /// </summary>
        public void UpdateInfo(RES_GuildWarUnitEntity info_)
        {
            this.level = info_.warUnitLevel;
            this.exp = info_.warUnitExp;
        }

        /// <summary>
        /// Used by MercenaryManager for unlock, level-up and injection replies; the packet fields
        /// are cast to int. Rows are reloaded only when the level differs. For example, a level-up
        /// from 3 to 4 reloads them, so GetNecessaryMaterial then reads the level-5 row, while an
        /// injection that only raises exp keeps the loaded rows.
        /// </summary>
        public void UpdateInfo(MMO.CSPACKET_Guild_War_Unit info_)
        {
            if (this.level != (int)info_.warUnitLevel)
            {
                this.level = (int)info_.warUnitLevel;
                SetTable();
            }

            this.exp = (int)info_.warUnitExp;
        }

        /// <summary>
        /// Resolves every cached row from table_id. The war-unit row comes first, then the current
        /// and next level-up rows and the monster row, all keyed by that row's reference_id. Last,
        /// the row's type string is mapped to GuildStrengthType, and any other string gives Error.
        /// The order matters because every later lookup reads war_unit.
        /// </summary>
        private void SetTable()
        {
            war_unit = TableManager.instance.tableDataBaseInfoWarUnit.GetData(table_id);
            exp_war_unit = TableManager.instance.tableDataLevelUpExpWarUnit.GetData(war_unit.reference_id, level);
            next_exp_war_unit = TableManager.instance.tableDataLevelUpExpWarUnit.GetData(war_unit.reference_id, level + 1);
            base_monster_info = TableManager.instance.tableBaseMonster.GetData(war_unit.reference_id);
            type = (war_unit.type == "tower" ? GuildStrengthType.Tower :
                    war_unit.type == "merc" ? GuildStrengthType.Soldier :
                    war_unit.type == "mboss" ? GuildStrengthType.General : GuildStrengthType.Error
                    );
        }

        public int GetID()
        {
            return id;
        }

        public int GetTableID()
        {
            return table_id;
        }

        public int GetLevel()
        {
            return level;
        }

        /// <summary>
        /// Pads to two digits: level 5 gives "05" and level 12 gives "12".
        /// </summary>
        public string GetLevelToString()
        {
            return (level < 10 ? "0" : string.Empty) + level.ToString();
        }

        /// <summary>
        /// Takes the highest level as the number of level-up rows for this unit's reference id
        /// minus one, so 11 rows give 10. It returns 0 when the current-level row or the row
        /// dictionary is missing, and then IsMaxLevel is true for every level of 0 or more.
        /// </summary>
        public int GetMaxLevel()
        {
            int max_level = 0;
            if (exp_war_unit != null)
            {
                Dictionary<int, TableDataLevelUpExpWarUnit<int>> dic = TableManager.instance.tableDataLevelUpExpWarUnit.GetDictionary(exp_war_unit.reference_id);
                if (dic != null)
                {
                    max_level = dic.Count - 1;
                }
            }
            return max_level;
        }

        public int GetExp()
        {
            return exp;
        }

        public void SetTarget(bool target_)
        {
            this.target = target_;
        }

        public bool IsTarget()
        {
            return target;
        }

        /// <summary>
        /// Gold for the next level-up, taken from the level + 1 row, or 0 when that row is missing.
        /// GetNecessaryGold and GetNecessaryChangeGold return this same value.
        /// </summary>
        public int GetNecessaryBaseGold()
        {
            return (next_exp_war_unit != null ? next_exp_war_unit.upgrade_cost : 0);
        }

        public int GetNecessaryGold()
        {
            return GetNecessaryBaseGold();
        }

        public int GetNecessaryChangeGold()
        {
            return GetNecessaryBaseGold();
        }

        /// <summary>
        /// Material count the unit must hold in exp before it can level, read from the level + 1
        /// row; 0 when that row is missing.
        /// </summary>
        public int GetNecessaryMaterial()
        {
            return (next_exp_war_unit != null ? next_exp_war_unit.material_value : 0);
        }

        public GuildStrengthType GetMercenaryType()
        {
            return type;
        }

        public int GetBaseStatusID()
        {
            return (war_unit != null ? war_unit.status_id : 0);
        }

        /// <summary>
        /// Passes the monster row's name key through CommonMethod.GetLocalText. Returns an empty
        /// string when no monster row was found.
        /// </summary>
        public string GetMonsterName()
        {
            return (base_monster_info != null ? CommonMethod.GetLocalText(base_monster_info.name_kor) : string.Empty);
        }

        public string GetSmallSpritePath()
        {
            return (base_monster_info != null ? base_monster_info.image_name : string.Empty);
        }

        public string GetLargeSpritePath()
        {
            return (base_monster_info != null ? base_monster_info.sprite_name_1 : string.Empty);
        }

        public string GetGSpritePath()
        {
            return (base_monster_info != null ? base_monster_info.sprite_name_g : string.Empty);
        }

        public string GetMonsterDesc()
        {
            return (war_unit != null ? war_unit.desc : string.Empty);
        }

        /// <summary>
        /// Unlike the cost and material-count getters, the material item id comes from the
        /// current-level row, not from the next one.
        /// </summary>
        public int GetMaterialID()
        {
            return (exp_war_unit != null ? exp_war_unit.material_id : 0);
        }

        public void SetClicked(bool clicked_)
        {
            this.clicked = clicked_;
        }

        /// <summary>
        /// True once the accumulated exp covers the next level's material count, for example exp 30
        /// with 30 required. When the next row is missing the requirement is 0 and this is true,
        /// which is why the handlers test IsMaxLevel first.
        /// </summary>
        public bool IsMaterialFull()
        {
            return (GetExp() >= GetNecessaryMaterial());
        }

        public bool IsMaxLevel()
        {
            return (GetLevel() >= GetMaxLevel());
        }

        /// <summary>
        /// Level 0 means locked. MercenaryManager.Initialize gives level 0 to every table unit that
        /// the server list does not contain.
        /// </summary>
        public bool IsLock()
        {
            return (GetLevel() == (int)0);
        }

        /// <summary>
        /// Materials still missing for the next level: 30 required minus 12 held gives 18. The
        /// result is negative when exp exceeds the requirement. MaterialInjectionInitialize uses it
        /// as one of the caps on the injection amount.
        /// </summary>
        public virtual int GetLevelUpRemainedMaterial()
        {
            return (GetNecessaryMaterial() - GetExp());
        }

        public bool IsClicked()
        {
            return clicked;
        }
    }

    /// <summary>
    /// Holds all units of the screen grouped by GuildStrengthType, plus the selected unit and one
    /// remembered selection per type for tab switches. It also holds the growth targets, the daily
    /// injection limits and the injection amount being edited. The UI class creates a new instance
    /// on every Open event and passes it as the parameter of most of its panel events.
    /// </summary>
    public class MercenaryManager
    {
        private GuildStrengthMercenary clicked_mercenary;
        /// <summary>
        /// Remembered selections that ChangeTab restores. Initialize seeds each one with the first
        /// unlocked unit of its type.
        /// </summary>
        private GuildStrengthMercenary prev_clicked_tower;
        private GuildStrengthMercenary prev_clicked_soldier;
        private GuildStrengthMercenary prev_clicked_general;

        /// <summary>
        /// Result of the constructor's Initialize call. It stays false when GuildData has no
        /// tower-info container or when a type has no unlocked unit, and EventOpen leaves the
        /// screen in either case.
        /// </summary>
        public bool initialize;
        private Dictionary<GuildStrengthType, List<GuildStrengthMercenary>> dic_mercenary = new Dictionary<GuildStrengthType, List<GuildStrengthMercenary>>();
        public List<TableDataBaseInfoWarUnit> lst_tower_war_unit = new List<TableDataBaseInfoWarUnit>();
        /// <summary>
        /// Tower chosen in the change-tower panel; -1 means none, which
        /// EventClickedChangeTowerButton checks.
        /// </summary>
        private int selected_change_target_tower_id = -1;
        /// <summary>
        /// Daily injection allowance per type. Initialize fills it from the server container and
        /// each injection reply replaces it; MaterialInjectionInitialize reads it as the third cap.
        /// </summary>
        private Dictionary<GuildStrengthType, int> dic_dayily_limit = new Dictionary<GuildStrengthType, int>();
        /// <summary>
        /// Struct held in a field: the setters assign its members through the field itself, so the
        /// changes persist. Copying it into a local first would edit only the copy.
        /// </summary>
        private MaterialInjectInfo material_injection_info = new MaterialInjectInfo();


        public MercenaryManager()
        {
            if (GuildData.GetGuildTowerInfoDataContainer() != null)
            {
                initialize = Initialize(GuildData.GetGuildTowerInfoDataContainer());
            }
        }

        /// <summary>
        /// Builds the unit lists from the war-unit table and the server container, picks the
        /// default selections, marks the growth targets and stores the daily limits. The three
        /// lists are created only if they are missing, but units are always appended, so a second
        /// call adds a second copy of every unit.
        /// </summary>
        public bool Initialize(RES_GuildTowerInfoDataContainer strength_info_)
        {
            #region [단축어]
            List<GuildStrengthMercenary> list = null;
            #endregion

            if (!dic_mercenary.ContainsKey(GuildStrengthType.Tower))
            {
                dic_mercenary.Add(GuildStrengthType.Tower, new List<GuildStrengthMercenary>());
            }

            if (!dic_mercenary.ContainsKey(GuildStrengthType.Soldier))
            {
                dic_mercenary.Add(GuildStrengthType.Soldier, new List<GuildStrengthMercenary>());
            }

            if (!dic_mercenary.ContainsKey(GuildStrengthType.General))
            {
                dic_mercenary.Add(GuildStrengthType.General, new List<GuildStrengthMercenary>());
            }


            TableDataBaseInfoWarUnit _war_unit_table = null;
            RES_GuildWarUnitEntity _data;
            int level;
            int exp;

            // Each table row becomes one unit, placed in a list chosen by the row's type string. A
            // row with no matching server entry gets level 0 and exp 0, which makes it locked.
            foreach (KeyValuePair<int, TableDataBaseInfoWarUnit> kv in TableManager.instance.tableDataBaseInfoWarUnit)
            {
                _war_unit_table = kv.Value;

                if (_war_unit_table.type == "merc")
                {
                    list = dic_mercenary[GuildStrengthType.Soldier];
                }
                else if (_war_unit_table.type == "mboss")
                {
                    list = dic_mercenary[GuildStrengthType.General];
                }
                else if (_war_unit_table.type == "tower")
                {
                    list = dic_mercenary[GuildStrengthType.Tower];
                }

                // Matches the server entry by warUnitId against the table row's reference_id. That
                // reference_id is also passed as both the id and the table id of the new unit.
                _data = strength_info_.guildWarUnitList.Find(x => x.warUnitId == _war_unit_table.reference_id);
                if(_data != null)
                {
                    level = _data.warUnitLevel;
                    exp = _data.warUnitExp;
                }
                else
                {
                    level = 0;
                    exp = 0;
                }

                list.Add(new GuildStrengthMercenary(_war_unit_table.reference_id, _war_unit_table.reference_id, level, exp));
            }

            
            List<GuildStrengthMercenary> guild_strenth_list = null;


            // For each type, the first unlocked unit in table order becomes the remembered
            // selection and gets the clicked flag, so every tab opens with something selected.
            guild_strenth_list = dic_mercenary[GuildStrengthType.Tower];
            for (int i = 0; i < guild_strenth_list.Count; ++i)
            {
                if (guild_strenth_list[i].IsLock() == false)
                {
                    prev_clicked_tower = guild_strenth_list[i];
                    break;
                }
            }

            guild_strenth_list = dic_mercenary[GuildStrengthType.Soldier];
            for (int i = 0; i < guild_strenth_list.Count; ++i)
            {
                if (guild_strenth_list[i].IsLock() == false)
                {
                    prev_clicked_soldier = guild_strenth_list[i];
                    break;
                }
            }

            guild_strenth_list = dic_mercenary[GuildStrengthType.General];
            for (int i = 0; i < guild_strenth_list.Count; ++i)
            {
                if (guild_strenth_list[i].IsLock() == false)
                {
                    prev_clicked_general = guild_strenth_list[i];
                    break;
                }
            }

            // A type with no unlocked unit aborts here, before the targets and daily limits are
            // set. The caller must not go on using the manager in that case.
            if (prev_clicked_tower == null || prev_clicked_soldier == null || prev_clicked_general == null)
            {
                LogMgr.LogWarning(LogEnum.GuildStrength, "Server Data is error, check the monster level");
                return false;
            }

            prev_clicked_tower.SetClicked(true);
            prev_clicked_soldier.SetClicked(true);
            prev_clicked_general.SetClicked(true);


            #region [단축어]
            // Marks the unit whose id equals the server's growth-target id for the given type. An
            // id with no matching unit leaves that list without a target.
            GuildStrengthMercenary _target_mercenary = null;
            VoidPDelegate<GuildStrengthType, int> SetMercenary = new VoidPDelegate<GuildStrengthType, int>((type_, id_) =>
            {
                _target_mercenary = dic_mercenary[type_].Find(x => x.GetID() == id_);
                if (_target_mercenary != null)
                {
                    _target_mercenary.SetTarget(true);
                }
            });
            #endregion

            SetMercenary(GuildStrengthType.Tower, strength_info_.guildGrowTargetEntity.growTargetTower);
            SetMercenary(GuildStrengthType.Soldier, strength_info_.guildGrowTargetEntity.growTargetMerc);
            SetMercenary(GuildStrengthType.General, strength_info_.guildGrowTargetEntity.growTargetMercBoss);


            #region [일일 강화 횟수 - 길드 레벨에 종속]
            // Daily limits come from the character injection entity, one value per type.
            dic_dayily_limit[GuildStrengthType.Tower] = strength_info_.characterInjectionEntity.towerValue;
            dic_dayily_limit[GuildStrengthType.Soldier] = strength_info_.characterInjectionEntity.mercValue;
            dic_dayily_limit[GuildStrengthType.General] = strength_info_.characterInjectionEntity.mercBossValue;
            #endregion

            return true;
        }

        #region [패킷 반영/ Receive ]
        /// <summary>
        /// Applies an injection reply. First the unit's level and exp are updated through the
        /// shared packet overload, then the daily limits are replaced with the values in the reply.
        /// </summary>
        public void Update(Receive_Guild_Injection_Unit result_)
        {
            Update(result_.m_WarUnitInfo);

            #region [일일 강화 횟수 - 길드 레벨에 종속]
            dic_dayily_limit[GuildStrengthType.Tower] = (int)result_.m_CharUnitInjection.towerValue;
            dic_dayily_limit[GuildStrengthType.Soldier] = (int)result_.m_CharUnitInjection.mercValue;
            dic_dayily_limit[GuildStrengthType.General] = (int)result_.m_CharUnitInjection.mercBossValue;
            #endregion
        }

        public void Update(Receive_Guild_Unlock_Unit unit_)
        {
            Update(unit_.m_GuildWarUnit);
        }

        public void Update(Receive_Guild_Level_Up_Unit unit_)
        {
            Update(unit_.m_GuildWarUnit);
        }

        /// <summary>
        /// Finds the unit by warUnitId, searching generals, then towers, then soldiers, and updates
        /// the first match. An id that is found in no list is ignored.
        /// </summary>
        private void Update(CSPACKET_Guild_War_Unit war_unit_)
        {
            GuildStrengthMercenary _target = dic_mercenary[GuildStrengthType.General].Find(x => x.GetID() == war_unit_.warUnitId);
            if (_target == null)
            {
                _target = dic_mercenary[GuildStrengthType.Tower].Find(x => x.GetID() == war_unit_.warUnitId);
            }

            if (_target == null)
            {
                _target = dic_mercenary[GuildStrengthType.Soldier].Find(x => x.GetID() == war_unit_.warUnitId);
            }

            if (_target == null)
            {
                return;
            }

            _target.UpdateInfo(war_unit_);
        }


        /// <summary>
        /// Moves the growth target of the reply's unit type. The current target is cleared first,
        /// and the named unit is set only if its id differs from the old one, so a reply naming the
        /// current target just clears it. With no current target, the named unit becomes the target
        /// if it is found.
        /// </summary>
        public void UpdateTarget(Receive_Guild_Setting_Unit unit_)
        {
            #region [단축어]
            GuildStrengthMercenary _target_mercenary = null;
            VoidPDelegate<GuildStrengthType, int> SetMercenary = new VoidPDelegate<GuildStrengthType, int>((type_, id_) =>
            {
                // Find returns the first unit with the target flag, and it is the only one,
                // because every path sets at most one per list.
                _target_mercenary = dic_mercenary[type_].Find(x => x.IsTarget());
                if (_target_mercenary != null)
                {
                    _target_mercenary.SetTarget(false);
                    if (_target_mercenary.GetID() != id_)
                    {
                        _target_mercenary = dic_mercenary[type_].Find(x => x.GetID() == id_);
                        if (_target_mercenary != null)
                        {
                            _target_mercenary.SetTarget(true);
                        }
                    }
                }
                else
                {
                    _target_mercenary = dic_mercenary[type_].Find(x => x.GetID() == id_);
                    if (_target_mercenary != null)
                    {
                        _target_mercenary.SetTarget(true);
                    }
                }
            });
            #endregion

            SetMercenary((GuildStrengthType)unit_.m_GuildUnit.unitType, (int)unit_.m_GuildUnit.unitId);
        }


        #region [서버에서 가지고 있는 캐쉬 데이터 갱신]
        /// <summary>
        /// Subtracts the pending injection amount from the local inventory entry of the selected
        /// unit's material. It needs both a selected unit and an inventory entry for that material.
        /// </summary>
        public void AdjustCacheDataAfterInjection()
        {
            CommonClass.ItemInfo item_info = GameItem.instance.GetInventoryItem(clicked_mercenary.GetMaterialID(), clicked_mercenary.GetMaterialID());
            item_info.item_amount -= material_injection_info.value;
        }
        #endregion
        #endregion

        /// <summary>
        /// Stores the tower picked in the change-tower panel.
        /// EventClickedOpenChangeTowerPanelButton resets it to -1 before the panel opens.
        /// </summary>
        public void SetChageTowerTargetID(int target_id_)
        {
            selected_change_target_tower_id = target_id_;
        }

        public int GetChangeTowerTargetID()
        {
            return selected_change_target_tower_id;
        }

        /// <summary>
        /// Selects unit id_ in list type_, and that id must exist there. Clicking the selected unit
        /// again deselects it and clears clicked_mercenary, unless force_ is true, in which case
        /// nothing changes. Clicking another unit moves both the clicked flag and the selection to
        /// it. The long-press handlers pass true so the unit stays selected while the target
        /// request is sent.
        /// </summary>
        public void ClickedMercenary(GuildStrengthType type_, int id_, bool force_=false)
        {
            // Both lookups run before any flag changes. prev is whichever unit in this list
            // carries the clicked flag, and Initialize seeded that flag.
            GuildStrengthMercenary prev = dic_mercenary[type_].Find(x => x.IsClicked());
            GuildStrengthMercenary current = dic_mercenary[type_].Find(x => x.GetID() == id_);

            if (prev == current)
            {
                if (force_ == false)
                {
                    current.SetClicked(false);
                    SetClickedMercenary(null);
                }
            }
            else
            {
                if (prev != null)
                {
                    prev.SetClicked(false);
                }

                current.SetClicked(true);
                SetClickedMercenary(current);
            }
        }

        #region [이전에 선택된 친구 기억]
        /// <summary>
        /// Saves the current selection into the remembered slot of its own type, then makes the
        /// remembered unit of the new tab the selection. With tab None the selection is left
        /// unchanged.
        /// </summary>
        public void ChangeTab(GuildStrenghTabType change_type_)
        {
            if (clicked_mercenary != null)
            {
                switch (clicked_mercenary.GetMercenaryType())
                {
                    case GuildStrengthType.Tower:
                        {
                            prev_clicked_tower = clicked_mercenary;
                        }
                        break;

                    case GuildStrengthType.Soldier:
                        {
                            prev_clicked_soldier = clicked_mercenary;
                        }
                        break;

                    case GuildStrengthType.General:
                        {
                            prev_clicked_general = clicked_mercenary;
                        }
                        break;
                }
            }

            switch (change_type_)
            {
                case GuildStrenghTabType.Tower:
                    {
                        SetClickedMercenary(prev_clicked_tower);
                    }
                    break;

                case GuildStrenghTabType.Soldier:
                    {
                        SetClickedMercenary(prev_clicked_soldier);
                    }
                    break;

                case GuildStrenghTabType.General:
                    {
                        SetClickedMercenary(prev_clicked_general);
                    }
                    break;
            }
        }
        #endregion

        public void SetClickedMercenary(GuildStrengthMercenary mercenary_)
        {
            clicked_mercenary = mercenary_;
        }

        public GuildStrengthMercenary GetClickedMercenary()
        {
            return clicked_mercenary;
        }

        /// <summary>
        /// Returns null only for a type without a list, which after Initialize means any type other
        /// than Tower, Soldier and General.
        /// </summary>
        public List<GuildStrengthMercenary> GetMercenaryList(GuildStrengthType type_)
        {
            if (dic_mercenary.ContainsKey(type_) == false)
            {
                return null;
            }

            return dic_mercenary[type_];
        }

        #region [강화석 Injection]
        /// <summary>
        /// Count of the selected unit's material in the local inventory. Returns 0 when nothing is
        /// selected or the inventory has no such item. The material id is passed as both arguments
        /// of GetInventoryItem.
        /// </summary>
        public int GetClickedPossessionMaterialCount()
        {
            GuildStrengthMercenary _clicked_mercenary = GetClickedMercenary();
            if (_clicked_mercenary == null)
            {
                return 0;
            }

            CommonClass.ItemInfo _item_info = GameItem.instance.GetInventoryItem(clicked_mercenary.GetMaterialID(), clicked_mercenary.GetMaterialID());

            return (_item_info == null ? 0 : _item_info.item_amount);
        }

        #region [Material Injection 관련]


        /// <summary>
        /// Prepares the injection amount for the selected unit, and a unit must be selected. The
        /// command follows the unit's type and the current amount resets to 0. The maximum is the
        /// smallest of the materials held, the materials still missing and today's remaining
        /// allowance.
        /// </summary>
        public void MaterialInjectionInitialize()
        {
            // The command stays INJECTION_TOWER for a unit whose type is Error.
            GuildTowerCmd _cmd = GuildTowerCmd.INJECTION_TOWER;
            int _target_id =  GetClickedMercenary().GetID();
            int _possession_material = GetClickedPossessionMaterialCount();
            int _need_material_count = GetClickedMercenary().GetLevelUpRemainedMaterial();
            int _dayily_remaind_material_count = GetDayilyRemaindEnableMaterialCount(GetClickedMercenary().GetMercenaryType());
            int _value=0;

            switch (GetClickedMercenary().GetMercenaryType())
            {
                case GuildStrengthType.Tower:
                    {
                        _cmd = GuildTowerCmd.INJECTION_TOWER;
                    }
                    break;

                case GuildStrengthType.Soldier:
                    {
                        _cmd = GuildTowerCmd.INJECTION_MERCENARY;
                    }
                    break;

                case GuildStrengthType.General:
                    {
                        _cmd = GuildTowerCmd.INJECTION_MERCENARY_BOSS;
                    }
                    break;
            }

            // For example, 50 held, 18 missing and 10 left today give a maximum of 10, while 5
            // held, 18 missing and 10 left give 5.
            _value = _possession_material;
            _value = (_value > _need_material_count ? _need_material_count : _value);
            _value = (_value > _dayily_remaind_material_count ? _dayily_remaind_material_count : _value);

            SetMaterialInjectionInfo(_cmd, _target_id, 0, _value);
        }

        public void SetMaterialInjectionInfo(GuildTowerCmd cmd_, int target_id_, int value_, int max_value_)
        {
            material_injection_info.cmd = cmd_;
            material_injection_info.target_id = target_id_;
            material_injection_info.value = value_;
            material_injection_info.max_value = max_value_;
        }

        /// <summary>
        /// Adds value_ to the current amount and clamps the result to 0..max. An amount of 10 with
        /// max 10 plus 1 stays 10, and an amount of 0 minus 1 stays 0.
        /// </summary>
        public void AccumulateMaterialInjectionInfo(int value_)
        {
            int _after_value = GetMaterialInjectionValue() + value_;
            if (_after_value < 0)
            {
                _after_value = 0;
            }
            else if (_after_value > GetMaterialInjectionMaxValue())
            {
                _after_value = GetMaterialInjectionMaxValue();
            }

            SetMaterialInjectionInfo(_after_value);
        }

        /// <summary>
        /// Turns a slider fraction into an amount by multiplying it with the maximum and
        /// truncating. Adding 0.1 before the truncation keeps float error from losing one: max 7
        /// times 0.4285714 gives 2.9999998, which becomes 3 instead of 2. The result is not clamped
        /// here.
        /// </summary>
        public void SliderValueToMaterialValue(float value_)
        {
            LogMgr.Log(LogEnum.Default, "SliderValueToMaterialValue value : " + value_ + ", max_value : " + GetMaterialInjectionMaxValue() + ", max_value * value : " + (GetMaterialInjectionMaxValue() * value_) + ", to int : " + (int)(GetMaterialInjectionMaxValue() * value_ + 0.1f));
            SetMaterialInjectionInfo((int)(GetMaterialInjectionMaxValue() * value_ + 0.1f));
        }

        public void SetMaterialInjectionInfo(int value_)
        {
            material_injection_info.value = value_;
        }

        public GuildTowerCmd GetCmd()
        {
            return material_injection_info.cmd;
        }

        /// <summary>
        /// Sent as the unit type in every request. It reads the selected unit's GuildStrengthType,
        /// not the cmd stored by MaterialInjectionInitialize.
        /// </summary>
        public short GetUnitTypeByCmd()
        {
            return (short)GetClickedMercenary().GetMercenaryType();
        }

        public int GetTargetID()
        {
            return material_injection_info.target_id;
        }

        public int GetMaterialInjectionValue()
        {
            return material_injection_info.value;
        }

        public int GetMaterialInjectionMaxValue()
        {
            return material_injection_info.max_value;
        }

        private struct MaterialInjectInfo
        {
            public GuildTowerCmd cmd;
            public int target_id;
            public int value;
            public int max_value;
        }

        /// <summary>
        /// Reads the daily-limit dictionary through its indexer, so it throws KeyNotFoundException
        /// when Initialize stopped before the limits were stored.
        /// </summary>
        public int GetDayilyRemaindEnableMaterialCount(GuildStrengthType type_)
        {
            return dic_dayily_limit[type_];
        }
        #endregion
        #endregion
    }
    #endregion

    #region [상수/열거체]

    /// <summary>
    /// None lets EventOpen reset the tab field so that the first tab change always goes through.
    /// </summary>
    public enum GuildStrenghTabType
    {
        None,
        Tower,
        Soldier,
        General,
    }

    /// <summary>
    /// Members take positional values, and those values are the event ids used by
    /// RegisterEventObject and the CreateEvent methods. Inserting a member shifts the id of every
    /// member after it.
    /// </summary>
    public enum GuildStrengthEvent
    {
        Open,                                        //! 길드 강화 패널 열린다.
        OpenPanelGuildStrengthManagement,            //! PanelGuidStrengthManagement를 기준으로 열림.
        ClosePanelGuildStrengthManagement,           //! PanelGuidStrengthManagement를 기준으로 닫힘.
        Refresh,                //! 상태 갱신 요청

        #region [길드 강화]
        ClickedGuildStrengthTab,
        #endregion

        #region [기지]
        SetTowerPanel,                                  //! 타워 테이블 셋
        UpdateTowerInfo,                                //! 타워 정보 업데이트
        ClickedTower,                                   //! 타워 클릭
        ClickedOpenReinforceTowerConfirmPanelButton,    //! 기지 강화버튼 클릭
        ClickedOpenChangeTowerPanelButton,              //! 기지 변경버튼 클릭
        #endregion

        #region [기지 강화 버튼 클릭 후]
        ClickedTowerReinforceOKButton,                  //! 기지 강화 ok버튼 클릭
        ClickedTowerReinforceCancelButton,              //! 기지 강화 cancel버튼 클릭
        #endregion

        #region [기지 강화확인창]
        SetTowerReinforcePanel,                         //! 기지 강화창 셋
        #endregion

        #region [기지 변경창]
        SetChangeTowerPanel,                            //! 기지 변경창 셋
        ClickedSelectChangeTower,                       //! 기지 변경창 내에 특정 기지 선택
        ClickedCloseChangeTowerPanelButton,             //! 기지 변경창 내에 close버튼 클릭
        ClickedChangeTowerButton,                       //! 기지 변경창 내에 변경 버튼 클릭
        #endregion

        #region [기지 변경창 내 확인 버튼 클릭 후]
        ClickedTowerChangeOKButton,                     //! 기지 변경창 내에 변경창 OK버튼 클릭
        ClickedTowerChangeCancelButton,                 //! 기지 변경창 내에 변경창 Cancel버튼 클릭
        #endregion

        #region [병사]
        SetSoldierPanel,                                //! 병사 테이블 셋
        SetGeneralPanel,                                //! 대장 테이블 셋
        UpdateSoldierPanel,                             //! 병사 정보 업데이트
        UpdateGeneralPanel,                             //! 대장 정보 업데이트
        ClickedSoldierScrollItem,                       //! 병사 스크롤 아이템 클릭
        ClickedGeneralScrollItem,                       //! 대장 스크롤 아이템 클릭
        ClickedLockedSoldierScollItem,
        ClickedLockedGeneralScollItem,
        ClickedOpenReinforceMercenaryConfirmPanelButton,//! 병사/대장 강화/언락버튼 클릭
        #endregion

        #region [병사/대장 강화/언락버튼 클릭 후]
        ClickedMercenaryReinforceOkButton,              //! 병사/대장창 확인 버튼클릭
        ClickedMercenaryReinforceCancelButton,          //! 병사/대장창 취소 버튼클릭
        #endregion

        #region [병사/대장 강화확인창]
        SetMercenaryReinforcePanel,                     //! 병사/대장 강화창 셋
        #endregion

        #region [병사/대장 정보]
        SetMercenaryInfoFrame,                          //! 병사/대장 icon 및 level 셋
        #endregion

        #region [강화 재료 주입창]
        ClickedMaterialInjectionCloseButton,            //! 강화 재료 주입창 Close버튼 클릭
        InitMaterialInjection,                          //! 강화 재료 주입창 초기화
        SetMaterialInjectionByButton,                   //! 주입창 값
        SetMaterialInjectionBySlider,
        SetMaterialInjectionBySliderFinish,


        ClickedMaterialMinusButton,                     //! 주입창 값 감소 클릭
        ClickedMaterialPlusButton,                      //! 주입창 값 증가 클릭
        ClickedMaterialSliderBar,                       //! 주입창 값 슬라이더
        FinishMaterialSliderBar,                        //! 주입창 값 슬라이더
        SelectInjectionValue,                           //! 몇개를 넣을 것인지 상황

        ClickedInjectionButton,                         //! 강화재료 주입 버튼 클릭
        #endregion

        PressScrollItem,
        ReleaseScrollItem,
    }

    #region [State]
    /// <summary>
    /// Values are positional, from GuildStrength 0 to HasReinforceAuthority 9. They are the state
    /// keys registered in CreateEventState, and they also appear as text in the combined keys built
    /// in RegisterEventObject.
    /// </summary>
    public enum GuildStrengthState
    {
        GuildStrength,                  //! 길드 강화 상태
        Tower,                          //! 기지
        ReinforceTower,                 //! 기지 강화
        ChangeTower,                    //! 기지 변경
        ChangeTowerConfirm,             //! 기지 변경 확인
        Soldier,                        //! 병사
        General,                        //! 대장
        ReinforceMercenary,             //! 병사/대장 강화
        MaterialInjection,              //! 강화 재료 주입
        HasReinforceAuthority,          //! 강화 권한 유무
    }
    #endregion

    // State keys of the panels (GuildStrengthState numbers, which CreateEventState registers).
    public enum ePanelMode_GuildStrengthManagement { OnPanel = (int)GuildStrengthState.GuildStrength, TowerReinforcePanel = (int)GuildStrengthState.ReinforceTower, TowerChangePanel = (int)GuildStrengthState.ChangeTower, TowerChangeConfirmPanel = (int)GuildStrengthState.ChangeTowerConfirm, MercenaryReinforcePanel = (int)GuildStrengthState.ReinforceMercenary }
    /// <summary>
    /// Several members share a value, so they compare equal. OPEN_GUILDSTRENGTH_PANEL and
    /// ENFORCE_MERCENARY both equal GuildStrength (0), and CLICK_GENERAL_PANEL and
    /// OPEN_GENERAL_PANEL both equal General (6).
    /// </summary>
    public enum eIndex_MercenaryManagerParamType { GUILDSTRENGTH_MANAGEMENT__OPEN_GUILDSTRENGTH_PANEL = (int)GuildStrengthState.GuildStrength, GUILDSTRENGTH_MANAGEMENT__CLICK_SOLDIER_PANEL = (int)GuildStrengthState.Soldier, GUILDSTRENGTH_MANAGEMENT__CLICK_GENERAL_PANEL = (int)GuildStrengthState.General, GUILDSTRENGTH_MANAGEMENT__OPEN_GENERAL_PANEL = (int)GuildStrengthState.General, GUILDSTRENGTH_MANAGEMENT__ENFORCE_MERCENARY = (int)GuildStrengthState.GuildStrength, GUILDSTRENGTH_MANAGEMENT__OPEN_INJECTION_MATERIAL_PANEL = (int)GuildStrengthState.MaterialInjection, GUILDSTRENGTH_MANAGEMENT__MATERIAL_INJECTION_SET_BY_BUTTON = (int)GuildStrengthState.MaterialInjection, GUILDSTRENGTH_MANAGEMENT__MATERIAL_INJECTION_SET_BY_SLIDER = (int)GuildStrengthState.MaterialInjection }
    /// <summary>
    /// Maps to the Soldier (5) and General (6) state numbers.
    /// </summary>
    public enum e_AddEvent { USED_SOLDIER_SELECTED = (int)GuildStrengthState.Soldier, USED_MATERIAL_SELECTED = (int)GuildStrengthState.General }

    #region [Status]
    /// <summary>
    /// Integer keys for the UI_Status flags. Each flag marks one popup as open, and the state
    /// predicates in CreateEventState read them.
    /// </summary>
    public enum GuildStrengthStatus
    {
        TowerChangePanelOpend,              //! 기지 교체 버튼 팝업 창이 열렸니?
        ReinforceTowerConfirmPanelOpend,    //! 기지 강화버튼 누른 후 팝업창이 열렸니?
        ChangeTowerConfirmPanelOpend,       //! 기지 교체버튼 누른 후 팝업창이 열렸니?
        ReinforceMercenaryConfirmPanelOpend,//! 병사/대장 강화버튼 누른 후 팝업창이 열렸니?
        InjectMaterialPanelOpend,           //! 강화 재료 주입 후 팝업창이 열렸니?

    }
    #endregion

    #endregion

    #region [public, protected 멤버 변수]
    /// <summary>
    /// Set in Awake only while it is still null, so a later instance leaves the first one in place.
    /// </summary>
    public static UI_GuildStrengthManagementManager instance;

    public UI_TopMenu top_menu;
    #endregion

    #region [private 멤버 변수]
    /// <summary>
    /// Current tab. The Tower, Soldier and General state predicates compare against it, so at most
    /// one of those three states is true at a time, and none while it is None.
    /// </summary>
    private GuildStrenghTabType guild_strength_tab_type;
    private UI_Status status;
    /// <summary>
    /// Replaced on every Open event; the handlers that use it assume Open has already run.
    /// </summary>
    private MercenaryManager mercenary_manager;
    /// <summary>
    /// Time of the last PressScrollItem event. A click that arrives at least decision_time (0.5 s)
    /// later counts as a long press.
    /// </summary>
    private DateTime press_time;
    private float decision_time = 0.5f;
    #endregion

    #region [MonoBehaviour 상속 Method]
    /// <summary>
    /// Binds the event handlers in Awake, so they exist before Start builds the states and
    /// registers the first events.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        RegisterEventObject();
    }

    private void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Releases the event objects of the panel indexer and the event states registered under this
    /// type's hash.
    /// </summary>
    private void OnDestroy()
    {

        EventManager.instance.ReleaseEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel);
        EventManager.instance.ReleaseEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode());
    }
    #endregion



    #region [initialize Method]
    /// <summary>
    /// All popup flags start false, so until a popup opens only the GuildStrength state and the tab
    /// states can be true. The states must be created before any event that depends on them is
    /// dispatched. The last call registers a ClosePanelGuildStrengthManagement event, the event
    /// whose handler starts the chat UI.
    /// </summary>
    private void Initialize()
    {
        #region [Status 초기설정]
        status = new UI_Status();
        status.SetStatus((int)GuildStrengthStatus.TowerChangePanelOpend, false);
        status.SetStatus((int)GuildStrengthStatus.ReinforceTowerConfirmPanelOpend, false);
        status.SetStatus((int)GuildStrengthStatus.ChangeTowerConfirmPanelOpend, false);
        status.SetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend, false);
        status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, false);
        #endregion

        CreateEventState();
        CreateEventRefresh();

        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)GuildStrengthEvent.ClosePanelGuildStrengthManagement, EventManager.eEventDisseminate.None);
    }

    /// <summary>
    /// Each state is a predicate registered with EventManager under this type's hash, and the
    /// handlers bound in RegisterEventObject name one of these states. GuildStrength is always true
    /// and the tab states follow guild_strength_tab_type. The popup states follow the status flags,
    /// and HasReinforceAuthority holds for the guild leader or sub-leader.
    /// </summary>
    private void CreateEventState()
    {
        #region [길드 강화 창의 EventState]
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),    //! type
                                               (int)GuildStrengthState.GuildStrength,                       //! state
                                               (int)EventManager.eEventState.None,                                    //! granule
                                               new EventManager.SetState(() =>
                                               {
                                                   return true;
                                               })
                                              );
        #endregion

        #region [기지 상태와 관련된 EventState]
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),    //! type
                                               (int)GuildStrengthState.Tower,                               //! state
                                               (int)EventManager.eEventState.None,                                    //! granule
                                               new EventManager.SetState(() =>
                                               {
                                                   return guild_strength_tab_type == GuildStrenghTabType.Tower;
                                               })
                                              );
        #endregion

        #region [기지 강화 Confirm 패널 관련 EventState]
        // The two tower popups are registered with Tower as their granule, and the confirm step of
        // the tower change uses ChangeTower, the state it is opened from.
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),    //! type
                                               (int)GuildStrengthState.ReinforceTower,                      //! state
                                               (int)GuildStrengthState.Tower,                               //! granule
                                               new EventManager.SetState(() =>
                                               {
                                                   return status.GetStatus((int)GuildStrengthStatus.ReinforceTowerConfirmPanelOpend);
                                               })
                                              );

        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),    //! type
                                               (int)GuildStrengthState.ChangeTower,                         //! state
                                               (int)GuildStrengthState.Tower,                               //! granule
                                               new EventManager.SetState(() =>
                                               {
                                                   return status.GetStatus((int)GuildStrengthStatus.TowerChangePanelOpend);
                                               })
                                              );


        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(), //! type
                                               (int)GuildStrengthState.ChangeTowerConfirm,              //! state
                                               (int)GuildStrengthState.ChangeTower,                     //! granule   (기지 변경 단계)
                                               new EventManager.SetState(() =>
                                               {
                                                   return status.GetStatus((int)GuildStrengthStatus.ChangeTowerConfirmPanelOpend);
                                               })
                                              );
        #endregion

        #region [병사 상태와 관련된 EventState]
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(), //! type
                                               (int)GuildStrengthState.Soldier,                         //! state
                                               (int)EventManager.eEventState.None,                                    //! granule   
                                               new EventManager.SetState(() =>
                                               {
                                                   return guild_strength_tab_type == GuildStrenghTabType.Soldier;
                                               })
                                              );
        #endregion

        #region [대장 상태와 관련된 EventState]
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(), //! type
                                               (int)GuildStrengthState.General,                         //! state
                                               (int)EventManager.eEventState.None,                                    //! granule   
                                               new EventManager.SetState(() =>
                                               {
                                                   return guild_strength_tab_type == GuildStrenghTabType.General;
                                               })
                                              );
        #endregion

        #region [병사/대장 강화 Confirm 패널 관련 EventState]
        // The mercenary reinforce and injection popups use None as their granule, unlike the tower
        // popups.
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),             //! type
                                               (int)GuildStrengthState.ReinforceMercenary,                          //! state
                                               (int)EventManager.eEventState.None,                                            //! granule   
                                               new EventManager.SetState(() =>
                                               {
                                                   return status.GetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend);
                                               })
                                              );
        #endregion

        #region [강화 재료 주입]
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),   //! type
                                               (int)GuildStrengthState.MaterialInjection,                 //! state
                                               (int)EventManager.eEventState.None,                        //! granule
                                               new EventManager.SetState(() =>
                                               {
                                                   return status.GetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend);
                                               })
                                              );
        #endregion

      
        #region [강화권 유무]
        EventManager.instance.CreateEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),         //! type
                                               (int)GuildStrengthState.HasReinforceAuthority,                               //! state
                                               (int)EventManager.eEventState.None,                                          //! granule
                                               new EventManager.SetState(() =>
                                               {
                                                   // The predicate asks GuildData each time it is
                                                   // called, so it reflects the current rank without
                                                   // registering the state again.
                                                   return (GuildData.IsGuildLeader() || GuildData.IsGuildSubLeader());
                                               })
                                              );
        #endregion
    }

    /// <summary>
    /// Binds each GuildStrengthEvent to a handler under a state key. Some events get a pair of
    /// string keys, "state,authority" and "state,!authority", each paired with its own handler: the
    /// normal one and a NoAuthority one.
    /// </summary>
    private void RegisterEventObject()
    {
        #region [길드 강화 창]
        EventManager.EventObject _event_object;

        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.Open,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.GuildStrength,
                                   EventOpen,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.OpenPanelGuildStrengthManagement,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.GuildStrength,
                                   EventOpenPanelGuildStrengthManagement,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClosePanelGuildStrengthManagement,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.GuildStrength,
                                   EventClosePanelGuildStrengthManagement,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedGuildStrengthTab,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.GuildStrength,
                                   EventClickedGuildStrengthTab,
                                   true);
        #endregion

        #region [기지]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedTower,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.GuildStrength,
                                   EventClickedTower,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedOpenReinforceTowerConfirmPanelButton,
                                                                gameObject);

        // With the positional enum values this key is "1,9", and the next one is "1,!9".
        string _key = ((int)GuildStrengthState.Tower).ToString() + "," + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedOpenReinforceTowerConfirmPanelButton);

        _key = ((int)GuildStrengthState.Tower).ToString() + ",!" + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedOpenReinforceTowerConfirmPanelButtonNoAuthority);

        
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedOpenChangeTowerPanelButton,
                                                                gameObject);

        _key = ((int)GuildStrengthState.Tower).ToString() + "," + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedOpenChangeTowerPanelButton);

        _key = ((int)GuildStrengthState.Tower).ToString() + ",!" + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedOpenChangeTowerPanelButtonNoAuthority);

        #endregion

        #region [기지 강화 OK, Cancel 버튼 클릭]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedTowerReinforceOKButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ReinforceTower,
                                   EventClickedTowerReinforceOKButton,
                                   true);

        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedTowerReinforceCancelButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ReinforceTower,
                                   EventClickedTowerReinforceCancelButton,
                                   true);
        #endregion

        #region [기지 교체창 및 변경 버튼]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedSelectChangeTower,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ChangeTower,
                                   EventClickedSelectChangeTower,
                                   true);

        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedCloseChangeTowerPanelButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ChangeTower,
                                   EventClickedCloseChangeTowerPanelButton,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedChangeTowerButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ChangeTower,
                                   EventClickedChangeTowerButton,
                                   true);
        #endregion

        #region [기지 변경창 버튼]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedTowerChangeOKButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ChangeTowerConfirm,
                                   EventClickedTowerChangeOKButton,
                                   true);

        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedTowerChangeCancelButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.ChangeTowerConfirm,
                                   EventClickedTowerChangeCancelButton,
                                   true);
        #endregion

        #region [병사/대장]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedSoldierScrollItem,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.Soldier,
                                   EventClickedSoldierScrollItem,
                                   true);

        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedGeneralScrollItem,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.General,
                                   EventClickedGeneralScrollItem,
                                   true);



        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedLockedSoldierScollItem,
                                                                gameObject);

        // Locked scroll items use the same authority split, but both handlers forward to the
        // ordinary scroll-item click.
        _key = ((int)GuildStrengthState.Soldier).ToString() + "," + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedLockedSoldierScollItem);

        _key = ((int)GuildStrengthState.Soldier).ToString() + ",!" + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedLockedSoldierScollItemNoAuthority);

        
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedLockedGeneralScollItem,
                                                                gameObject);

        _key = ((int)GuildStrengthState.General).ToString() + "," + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedLockedGeneralScollItem);

        _key = ((int)GuildStrengthState.General).ToString() + ",!" + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedLockedGeneralScollItemNoAuthority);



        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedOpenReinforceMercenaryConfirmPanelButton,
                                                                gameObject);

        _key = ((int)GuildStrengthState.Soldier).ToString() + "," + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   _key,
                                   EventClickedOpenReinforceMercenaryConfirmPanelButtonSoldier);

        _key = ((int)GuildStrengthState.Soldier).ToString() + ",!" + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                    _key,
                                    EventClickedOpenReinforceMercenaryConfirmPanelButtonSoldierNoAuthority);


        // The general keys ("6,9" and "6,!9") sit on the same event object as the soldier keys, so
        // the open tab decides which reinforce handler applies.
        _key = ((int)GuildStrengthState.General).ToString() + "," + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
                _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                    _key,
                                    EventClickedOpenReinforceMercenaryConfirmPanelButtonGeneral);
        _key = ((int)GuildStrengthState.General).ToString() + ",!" + ((int)GuildStrengthState.HasReinforceAuthority).ToString();
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                    _key,
                                    EventClickedOpenReinforceMercenaryConfirmPanelButtonGeneralNoAuthority);
        #endregion

        #region [병사/대장창 버튼]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedMercenaryReinforceOkButton,
                                                                gameObject);

        // The OK button is bound twice, once under Soldier and once under General, so only the
        // handler of the open tab applies.
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.Soldier,
                                   EventClickedSoldierMercenaryReinforceOkButton,
                                   true);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.General,
                                   EventClickedGeneralMercenaryReinforceOkButton,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedMercenaryReinforceCancelButton,
                                                                gameObject);

        // The cancel button is bound under EventManager.eEventState.None rather than under a
        // screen state.
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)EventManager.eEventState.None,
                                   EventClickedMercenaryReinforceCancelButton,
                                   true);
        #endregion

        #region [강화 재료 주입창 Close 버튼]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedMaterialInjectionCloseButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.MaterialInjection,
                                   EventClickedMaterialInjectionCloseButton,
                                   true);
        #endregion

        #region [강화재료 주입 버튼]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedInjectionButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.MaterialInjection,
                                   EventClickedInjectionButton,
                                   true);
        #endregion

        #region [강화 재료 주입창]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedMaterialMinusButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.MaterialInjection,
                                   EventClickedMaterialMinusButton,
                                   true);


        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedMaterialPlusButton,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.MaterialInjection,
                                   EventClickedMaterialPlusButton,
                                   true);



        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.ClickedMaterialSliderBar,
                                                                gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.MaterialInjection,
                                   EventClickedMaterialSliderBar,
                                   true);

        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                        (int)GuildStrengthEvent.FinishMaterialSliderBar,
                                                                        gameObject);

        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)GuildStrengthState.MaterialInjection,
                                   EventFinishMaterialSliderBar,
                                   true);
        #endregion

        #region [누른 유저의 스크롤 아이템]
        _event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                                (int)GuildStrengthEvent.PressScrollItem,
                                                                gameObject);

        // The scroll press is bound under None, so it records the press time on every tab.
        _event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                   (int)EventManager.eEventState.None,
                                   EventPressScrollItem,
                                   true);
        #endregion
    }

    /// <summary>
    /// The button argument is ignored, and nothing happens when top_menu is unassigned.
    /// </summary>
    public void SetBackButtonToLobby(GameObject btn)
    {
        if (top_menu != null)
        {
            top_menu.OnClickGotoLobby();
        }
    }
    #endregion

    #region [강화 주입창]
    /// <summary>
    /// Recomputes the injection limits for the selected unit, then raises InitMaterialInjection so
    /// the panel reads the new values. The manager must be updated before the event is raised.
    /// </summary>
    private void MaterialInjectionInitialize()
    {
        mercenary_manager.MaterialInjectionInitialize();
        CreateEventInitMaterialInjection();
    }
    #endregion

    /// <summary>
    /// Long-press test: a press at 10.0 s and a click at 10.7 s give 0.7, which is at least 0.5, so
    /// the result is true.
    /// </summary>
    private bool ScrollItemPressed()
    {
        return (DateTime.Now - press_time).TotalSeconds >= decision_time;
    }

    #region [Create Event]
    /// <summary>
    /// The CreateEvent methods each register one panel event on the panel indexer. All but
    /// SetTowerReinforcePanel pass the whole manager as the parameter, and the receivers read what
    /// they need from it.
    /// </summary>
    private void CreateEventRefresh()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, 
                                                  (int)GuildStrengthEvent.Refresh, 
                                                  EventManager.eEventDisseminate.None);
    }

    private void CreateEventSetTowerPanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, 
                                                  (int)GuildStrengthEvent.SetTowerPanel, 
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    /// <summary>
    /// Passes the selected unit itself, which is null when nothing is selected.
    /// </summary>
    private void CreateEventSetTowerReinforcePanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetTowerReinforcePanel,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager.GetClickedMercenary();
    }


    private void CreateEventSetChangeTowerPanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetChangeTowerPanel,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetSoldierPanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, 
                                                  (int)GuildStrengthEvent.SetSoldierPanel, 
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetGeneralPanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, 
                                                  (int)GuildStrengthEvent.SetGeneralPanel, 
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }


    private void CreateEventUpdateSoldierPanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, 
                                                  (int)GuildStrengthEvent.UpdateSoldierPanel, 
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventUpdateGeneralPanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, 
                                                  (int)GuildStrengthEvent.UpdateGeneralPanel, 
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetMercenaryReinforcePanel()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetMercenaryReinforcePanel,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetMercenaryInfoFrame()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetMercenaryInfoFrame,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventInitMaterialInjection()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.InitMaterialInjection,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetMaterialInjectionByButton()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetMaterialInjectionByButton,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetMaterialInjectionBySlider()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetMaterialInjectionBySlider,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }

    private void CreateEventSetMaterialInjectionBySliderFinish()
    {
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                  (int)GuildStrengthEvent.SetMaterialInjectionBySliderFinish,
                                                  EventManager.eEventDisseminate.None).event_param.param = mercenary_manager;
    }
    #endregion

    #region [Click Event]
    /// <summary>
    /// Takes the new tab from the parameter and ignores a null parameter or the tab already shown.
    /// Otherwise the tab field changes before ChangeTab, so the tab predicates already report the
    /// new tab when the panel and refresh events are raised.
    /// </summary>
    private void EventClickedGuildStrengthTab(EventManager.EventParam event_param_)
    {
        if (event_param_.param == null)
        {
            return;
        }

        GuildStrenghTabType _type = (GuildStrenghTabType)event_param_.param;

        if (guild_strength_tab_type == _type)
        {
            return;
        }

        guild_strength_tab_type = _type;
        mercenary_manager.ChangeTab(guild_strength_tab_type);

        CreateEventSetTowerPanel();
        CreateEventSetMercenaryInfoFrame();
        CreateEventRefresh();
    }
    #endregion

    #region [Event Method]
    /// <summary>
    /// Builds a fresh manager from GuildData and goes back to the lobby if that fails. Otherwise it
    /// picks the tab of the unit that GuildData reports as the clicked development target,
    /// defaulting to Tower. It then selects that unit, opens the panel and raises the initial panel
    /// events.
    /// </summary>
    private void EventOpen(EventManager.EventParam param_)
    {
        mercenary_manager = new MercenaryManager();
        if (mercenary_manager.initialize == false)
        {
            LogMgr.LogWarning(LogEnum.GuildStrength, "to initialize the mercenary_manager is fail, so return to the previous scene");
            SetBackButtonToLobby(null);
            return;
        }

        GuildStrengthMercenary _on_view_target = GuildData.GetClickedDevelopmentTarget();
        EventManager.EventParam _gui_tab_type = EventManager.instance.CreateEventParam<EventManager.EventParam>();   //! UI3_GuildStrengthManagementPanel의 관심탭

        _gui_tab_type.param = GuildStrenghTabType.Tower;
        // The target object comes from GuildData and is not one of the new manager's units, so it
        // is selected again by type and id; a Tower target keeps the default tab. The selection
        // must come before the tab call: ChangeTab stores the selection in its type's remembered
        // slot and then restores that slot, so the target stays selected.
        if (_on_view_target != null)
        {
            switch (_on_view_target.GetMercenaryType())
            {
                case GuildStrengthType.Soldier:
                    {
                        _gui_tab_type.param = GuildStrenghTabType.Soldier;
                    }
                    break;

                case GuildStrengthType.General:
                    {
                        _gui_tab_type.param = GuildStrenghTabType.General;
                    }
                    break;
            }

            //! 기본적으로 관심이 있는 친구가 무엇인지 셋해준다.
            mercenary_manager.ClickedMercenary(_on_view_target.GetMercenaryType(), _on_view_target.GetID());
        }

        // Raises OpenPanelGuildStrengthManagement, whose handler stops the chat UI.
        EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,
                                                   (int)GuildStrengthEvent.OpenPanelGuildStrengthManagement,
                                                   EventManager.eEventDisseminate.None);

        // The tab field is reset to None, so this first call always differs and runs fully.
        guild_strength_tab_type = GuildStrenghTabType.None;
        EventClickedGuildStrengthTab(_gui_tab_type);
        // All three list panels and the tower reinforce panel are set here, not only those of the
        // open tab, and Refresh is raised last.
        CreateEventSetTowerPanel();
        CreateEventSetSoldierPanel();
        CreateEventSetGeneralPanel();
        CreateEventSetTowerReinforcePanel();
        CreateEventRefresh();
    }

    private void EventOpenPanelGuildStrengthManagement(EventManager.EventParam param_)
    {
        UI_Chatting.instance.StopChat_UI();

    }
    /// <summary>
    /// Starts the chat UI again with a fixed channel string when the panel closes.
    /// </summary>
    private void EventClosePanelGuildStrengthManagement(EventManager.EventParam param_)
    {
        UI_Chatting.instance.StartChat_UI("Level_GuildLobby_A");
    }
    #endregion

    #region [Event Method 기지]
    /// <summary>
    /// Handles tower clicks. A long press by a leader or sub-leader sends a growth-target request
    /// and returns, and the panels are refreshed later by MMOPacketResultPressedScrollItem. Any
    /// other click toggles the selection and refreshes the tower panels.
    /// </summary>
    private void EventClickedTower(EventManager.EventParam event_param_)
    {
        #region [스크롤 아이템을 누를 때 마다 크리쳐 상태 갱신하면 패킷 과다, 이를 방지하기 위해 특정시간이 지나서 스크롤 아이템 상태를 체크하도록 한다.]
        // Both conditions are required, so a long press without authority falls through to a
        // normal click.
        if (ScrollItemPressed() && EventManager.instance.GetEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                                                       (int)GuildStrengthState.HasReinforceAuthority) == true)
        {
            // Sending 0 when the pressed tower already is the target clears that target. Pressing
            // target 12 sends 0, while pressing tower 15 when 12 is the target sends 15.
            int _target_id = ((int)event_param_.param == GuildData.GetTargetID(GuildStrengthType.Tower) ? 0 : (int)event_param_.param);

            // Passing true keeps the pressed tower selected even when it was already selected.
            mercenary_manager.ClickedMercenary(GuildStrengthType.Tower, (int)event_param_.param, true);
            if (WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Setting_Unit(WorldMap_CM_Protocol.CM_GUILD_SETTING_UNIT,
                                                                                          (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                          (uint)_target_id
                                                                                          ));

                // The callback is registered right after sending, keyed by the reply protocol
                // name. Nothing is sent or registered when no packet manager exists.
                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT.ToString(),
                                                     MMOPacketResultPressedScrollItem);
            }
            return;
        }
        #endregion

        // A short click is a non-forced toggle, so clicking the selected tower again deselects it,
        // and SetTowerReinforcePanel then carries null.
        mercenary_manager.ClickedMercenary(GuildStrengthType.Tower, (int)event_param_.param, false);
        CreateEventSetTowerPanel();
        CreateEventSetTowerReinforcePanel();
    }

    #region [기지 강화 Open, OK, Cancel 버튼 클릭]
    /// <summary>
    /// Reinforce button for units with authority. At max level a tooltip shows. With enough
    /// material the level-up confirm popup opens; otherwise the injection popup opens with freshly
    /// computed limits. A selected unit is assumed.
    /// </summary>
    private void EventClickedOpenReinforceTowerConfirmPanelButton(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaxLevel() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit"));
            return;
        }

        if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            status.SetStatus((int)GuildStrengthStatus.ReinforceTowerConfirmPanelOpend, true);
        }
        else
        {
            MaterialInjectionInitialize();
            status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, true);
        }

        CreateEventRefresh();
        CreateEventSetTowerReinforcePanel();
    }

    /// <summary>
    /// Without authority only injection is allowed. A unit whose material is full gets the
    /// no-authority tooltip instead of the confirm popup.
    /// </summary>
    private void EventClickedOpenReinforceTowerConfirmPanelButtonNoAuthority(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaxLevel() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit"));
            return;
        }

        if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_NonAuth"));
            return;
        }


        MaterialInjectionInitialize();
        status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, true);

        CreateEventRefresh();

    }

    /// <summary>
    /// The tower can be changed only while its material is full. The chosen target is reset to -1,
    /// so the change button asks for a selection first.
    /// </summary>
    private void EventClickedOpenChangeTowerPanelButton(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            mercenary_manager.SetChageTowerTargetID(-1);

            CreateEventSetChangeTowerPanel();
            status.SetStatus((int)GuildStrengthStatus.TowerChangePanelOpend, true);
            CreateEventRefresh();
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_TypeChangeDenied"));
        }

    }

    private void EventClickedOpenChangeTowerPanelButtonNoAuthority(EventManager.EventParam event_param_)
    {
        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_NonAuth"));
    }

    /// <summary>
    /// Sends the level-up request for the selected tower. The confirm popup stays open until
    /// MMOPacketResultTowerLevelUp clears its flag.
    /// </summary>
    private void EventClickedTowerReinforceOKButton(EventManager.EventParam event_param_)
    {
        #region [기지 레벨 업 요청]
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Level_Up_Unit(WorldMap_CM_Protocol.CM_GUILD_LEVEL_UP_UNIT,
                                                                                       (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                       (uint)mercenary_manager.GetClickedMercenary().GetID()
                                                                                       ));

            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT.ToString(),
                                                 MMOPacketResultTowerLevelUp);

        }
        #endregion
    }

    private void EventClickedTowerReinforceCancelButton(EventManager.EventParam event_param_)
    {
        status.SetStatus((int)GuildStrengthStatus.ReinforceTowerConfirmPanelOpend, false);
        CreateEventRefresh();
    }
    #endregion

    #region [기지 변경 버튼 클릭]
    /// <summary>
    /// The parameter is the tower id chosen in the panel, and the panel event is raised again so
    /// the panel can show the choice.
    /// </summary>
    private void EventClickedSelectChangeTower(EventManager.EventParam event_param_)
    {
        mercenary_manager.SetChageTowerTargetID((int)event_param_.param);
        CreateEventSetChangeTowerPanel();
    }

    private void EventClickedCloseChangeTowerPanelButton(EventManager.EventParam event_param_)
    {
        status.SetStatus((int)GuildStrengthStatus.TowerChangePanelOpend, false);
        CreateEventRefresh();
    }

    /// <summary>
    /// The confirm popup opens only once a tower has been chosen.
    /// </summary>
    private void EventClickedChangeTowerButton(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetChangeTowerTargetID() == -1)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_SelectTower"));
        }
        else
        {
            status.SetStatus((int)GuildStrengthStatus.ChangeTowerConfirmPanelOpend, true);
            CreateEventRefresh();
        }
    }

    #endregion

    #region [기지 변경 OK, Cancel 버튼 클릭]
    private void EventClickedTowerChangeOKButton(EventManager.EventParam event_param_)
    {
    }

    /// <summary>
    /// Closes both change popups together: the confirm popup and the selection popup.
    /// </summary>
    private void EventClickedTowerChangeCancelButton(EventManager.EventParam event_param_)
    {
        status.SetStatus((int)GuildStrengthStatus.ChangeTowerConfirmPanelOpend, false);
        status.SetStatus((int)GuildStrengthStatus.TowerChangePanelOpend, false);
        CreateEventRefresh();
    }
    #endregion
    #endregion

    #region [Event Method 병사/대장]
    /// <summary>
    /// Applies the same long-press rule as EventClickedTower to soldiers. A short click uses the
    /// non-forced toggle and refreshes the info frame and the soldier panel.
    /// </summary>
    private void EventClickedSoldierScrollItem(EventManager.EventParam event_param_)
    {
        #region [스크롤 아이템을 누를 때 마다 크리쳐 상태 갱신하면 패킷 과다, 이를 방지하기 위해 특정시간이 지나서 스크롤 아이템 상태를 체크하도록 한다.]
        if (ScrollItemPressed() && EventManager.instance.GetEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                                                       (int)GuildStrengthState.HasReinforceAuthority) == true)
        {
            int _target_id = ((int)event_param_.param == GuildData.GetTargetID(GuildStrengthType.Soldier) ? 0 : (int)event_param_.param);

            mercenary_manager.ClickedMercenary(GuildStrengthType.Soldier, (int)event_param_.param, true);
            if (WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Setting_Unit(WorldMap_CM_Protocol.CM_GUILD_SETTING_UNIT,
                                                                                          (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                          (uint)_target_id
                                                                                          ));

                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT.ToString(),
                                                     MMOPacketResultPressedScrollItem);
            }
            return;
        }
        #endregion

        mercenary_manager.ClickedMercenary(GuildStrengthType.Soldier, (int)event_param_.param);

        CreateEventSetMercenaryInfoFrame();
        CreateEventUpdateSoldierPanel();
    }

    /// <summary>
    /// General counterpart of EventClickedSoldierScrollItem, using the general target id and the
    /// general panels.
    /// </summary>
    private void EventClickedGeneralScrollItem(EventManager.EventParam event_param_)
    {
        #region [스크롤 아이템을 누를 때 마다 크리쳐 상태 갱신하면 패킷 과다, 이를 방지하기 위해 특정시간이 지나서 스크롤 아이템 상태를 체크하도록 한다.]
        if (ScrollItemPressed() && EventManager.instance.GetEventState(typeof(UI_GuildStrengthManagementManager).GetHashCode(),
                                                                       (int)GuildStrengthState.HasReinforceAuthority) == true)

        {
            int _target_id = ((int)event_param_.param == GuildData.GetTargetID(GuildStrengthType.General) ? 0 : (int)event_param_.param);

            mercenary_manager.ClickedMercenary(GuildStrengthType.General, (int)event_param_.param, true);
            if (WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Setting_Unit(WorldMap_CM_Protocol.CM_GUILD_SETTING_UNIT,
                                                                                          (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                          (uint)_target_id
                                                                                          ));

                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT.ToString(),
                                                     MMOPacketResultPressedScrollItem);
            }
            return;
        }
        #endregion

        mercenary_manager.ClickedMercenary(GuildStrengthType.General, (int)event_param_.param);

        CreateEventSetMercenaryInfoFrame();
        CreateEventUpdateGeneralPanel();
    }
    #region [자물쇠 있는 애들] - 실제로 로직은 기존 클릭로직과 동일하다
    private void EventClickedLockedSoldierScollItem(EventManager.EventParam event_param_)
    {
        EventClickedSoldierScrollItem(event_param_);
    }

    private void EventClickedLockedSoldierScollItemNoAuthority(EventManager.EventParam event_param_)
    {
        EventClickedSoldierScrollItem(event_param_);
    }

    private void EventClickedLockedGeneralScollItem(EventManager.EventParam event_param_)
    {
        EventClickedGeneralScrollItem(event_param_);
    }

    private void EventClickedLockedGeneralScollItemNoAuthority(EventManager.EventParam event_param_)
    {
        EventClickedGeneralScrollItem(event_param_);
    }
    #endregion
    #region [강화/언락 버튼 클릭]
    /// <summary>
    /// Soldier reinforce button for units with authority. At max level a tooltip shows. With full
    /// material, an unlocked soldier opens the confirm popup and a locked one (level 0) sends the
    /// unlock request; with too little material the injection popup opens. Both full-material
    /// branches return before the final Refresh, and the confirm branch raises its own.
    /// </summary>
    private void EventClickedOpenReinforceMercenaryConfirmPanelButtonSoldier(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaxLevel() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit"));
            return;
        }

        if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            if (mercenary_manager.GetClickedMercenary().IsLock() == false)
            {
                CreateEventSetMercenaryReinforcePanel();
                status.SetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend, true);
                CreateEventRefresh();
            }
            else
            {
                #region [언락 관련 처리 요청]
                // A locked unit is unlocked rather than leveled. Nothing closes or refreshes here;
                // that waits for the unlock reply.
                if (WorldMap_PacketManager.instance)
                {
                    WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Unlock_Unit(WorldMap_CM_Protocol.CM_GUILD_UNLOCK_UNIT,
                                                                                             (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                             (uint)mercenary_manager.GetClickedMercenary().GetID()
                                                                                             ));

                    PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT.ToString(),
                                                         MMOPacketResultUnLoackSoldier);
                }
                #endregion
            }
            return;
        }
        else
        {
            MaterialInjectionInitialize();
            status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, true);
        }

        CreateEventRefresh();
    }

    /// <summary>
    /// Soldier path without authority: only the injection popup can open, and full material ends in
    /// the no-authority tooltip.
    /// </summary>
    private void EventClickedOpenReinforceMercenaryConfirmPanelButtonSoldierNoAuthority(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaxLevel() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit"));
            return;
        }

        else if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_NonAuth"));
            return;
        }
        else
        {
            MaterialInjectionInitialize();
            status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, true);
        }

        CreateEventRefresh();
    }

    /// <summary>
    /// General counterpart of the soldier handler with authority, with
    /// MMOPacketResultUnLoackGeneral as the unlock callback.
    /// </summary>
    private void EventClickedOpenReinforceMercenaryConfirmPanelButtonGeneral(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaxLevel() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit"));
            return;
        }


        if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            if (mercenary_manager.GetClickedMercenary().IsLock() == false)
            {
                CreateEventSetMercenaryReinforcePanel();
                status.SetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend, true);
                CreateEventRefresh();
            }
            else
            {
                #region [언락 관련 처리 요청]
                if (WorldMap_PacketManager.instance)
                {
                    WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Unlock_Unit(WorldMap_CM_Protocol.CM_GUILD_UNLOCK_UNIT,
                                                                                             (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                             (uint)mercenary_manager.GetClickedMercenary().GetID()
                                                                                             ));

                    PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT.ToString(),
                                                         MMOPacketResultUnLoackGeneral);
                }
                #endregion
            }
            return;
        }
        else
        {
            MaterialInjectionInitialize();
            status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, true);
        }

        CreateEventRefresh();
    }

    /// <summary>
    /// General counterpart of the soldier handler without authority.
    /// </summary>
    private void EventClickedOpenReinforceMercenaryConfirmPanelButtonGeneralNoAuthority(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaxLevel() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit"));
            return;
        }

        else if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_NonAuth"));
            return;
        }
        else
        {
            MaterialInjectionInitialize();
            status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, true);
        }

        CreateEventRefresh();
    }
    #endregion
    #region [OK, Cancel 버튼 클릭]
    /// <summary>
    /// Sends the level-up request for the selected soldier. The confirm popup stays open until the
    /// reply handler clears its flag.
    /// </summary>
    private void EventClickedSoldierMercenaryReinforceOkButton(EventManager.EventParam event_param_)
    {
        #region [병사 레벨 업 요청]
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Level_Up_Unit(WorldMap_CM_Protocol.CM_GUILD_LEVEL_UP_UNIT,
                                                                                       (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                       (uint)mercenary_manager.GetClickedMercenary().GetID()
                                                                                       ));

            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT.ToString(),
                                                 MMOPacketResultSoldierLevelUp);

        }
        #endregion
    }

    private void EventClickedGeneralMercenaryReinforceOkButton(EventManager.EventParam event_param_)
    {
        #region [대장 레벨 업 요청]
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Level_Up_Unit(WorldMap_CM_Protocol.CM_GUILD_LEVEL_UP_UNIT,
                                                                                       (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                       (uint)mercenary_manager.GetClickedMercenary().GetID()
                                                                                       ));

            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT.ToString(),
                                                 MMOPacketResultGeneralLevelUp);

        }
        #endregion
    }

    private void EventClickedMercenaryReinforceCancelButton(EventManager.EventParam event_param_)
    {
        status.SetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend, false);
        CreateEventRefresh();
    }
    #endregion
    #endregion

    #region [Event Method 강화 재료 주입창]
    private void EventClickedMaterialInjectionCloseButton(EventManager.EventParam event_param_)
    {
        status.SetStatus((int)GuildStrengthStatus.InjectMaterialPanelOpend, false);
        CreateEventRefresh();
    }

    /// <summary>
    /// Rejects the request when the material is already full or the chosen amount is 0 or less.
    /// Otherwise it sends the amount with the selected unit's type and the target id stored by
    /// MaterialInjectionInitialize.
    /// </summary>
    private void EventClickedInjectionButton(EventManager.EventParam event_param_)
    {
        if (mercenary_manager.GetClickedMercenary().IsMaterialFull() == true)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Message_InjectFail_Full"));
            return;
        }

        int _count = mercenary_manager.GetMaterialInjectionValue();

        if (_count <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Message_InjectFail_PutZero"));
            return;
        }

        #region [주입 요청]
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Injection_Unit(WorldMap_CM_Protocol.CM_GUILD_INJECTION_UNIT,
                                                                                        (ushort)mercenary_manager.GetUnitTypeByCmd(),
                                                                                        (uint)mercenary_manager.GetTargetID(),
                                                                                        (uint)_count
                                                                                        ));

            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT.ToString(),
                                                 MMOPacketResultClickedInjectionButton);

        }
        #endregion
    }

    /// <summary>
    /// The minus and plus buttons step the amount by one within 0..max, then raise
    /// SetMaterialInjectionByButton for the display.
    /// </summary>
    private void EventClickedMaterialMinusButton(EventManager.EventParam event_param_)
    {
        mercenary_manager.AccumulateMaterialInjectionInfo(-(int)1);

        CreateEventSetMaterialInjectionByButton();
    }

    private void EventClickedMaterialPlusButton(EventManager.EventParam event_param_)
    {
        mercenary_manager.AccumulateMaterialInjectionInfo((int)1);

        CreateEventSetMaterialInjectionByButton();
    }

    /// <summary>
    /// The parameter must be a boxed float, because the unboxing cast throws for any other type.
    /// </summary>
    private void EventClickedMaterialSliderBar(EventManager.EventParam event_param_)
    {
        LogMgr.Log(LogEnum.Default, "EventClickedMaterialSliderBar value : " + (float)event_param_.param);

        mercenary_manager.SliderValueToMaterialValue((float)event_param_.param);
        CreateEventSetMaterialInjectionBySlider();
    }

    private void EventFinishMaterialSliderBar(EventManager.EventParam event_param_)
    {
        CreateEventSetMaterialInjectionBySliderFinish();
    }
    #endregion

    #region [Event Method 스크롤 아이템]
    /// <summary>
    /// Records the press time that ScrollItemPressed compares against when the click arrives.
    /// </summary>
    private void EventPressScrollItem(EventManager.EventParam event_param_)
    {
        press_time = DateTime.Now;
    }
    #endregion

    #region [Packet 결과 Event Method]
    #region [인젝션]
    /// <summary>
    /// Every result callback ignores a parameter that is not the expected reply type. On an
    /// injection reply, the unit and the daily limits are updated, all panels are raised again and
    /// the injection limits are recomputed from the new exp and allowance.
    /// </summary>
    private void MMOPacketResultClickedInjectionButton(object param_)
    {
        Receive_Guild_Injection_Unit _mmo_packet = param_ as Receive_Guild_Injection_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        // Besides the unit's level and exp, this overload also replaces the daily limits.
        mercenary_manager.Update(_mmo_packet);

        CreateEventSetTowerPanel();
        CreateEventSetMercenaryInfoFrame();
        CreateEventSetSoldierPanel();
        CreateEventSetGeneralPanel();

        MaterialInjectionInitialize();
    }
    #endregion

    #region [기지 강화]
    /// <summary>
    /// Tower level-up reply: updates the tower, stores the wealth amount from the reply, closes the
    /// confirm popup and refreshes the view before the success tooltip.
    /// </summary>
    private void MMOPacketResultTowerLevelUp(object param_)
    {
        Receive_Guild_Level_Up_Unit _mmo_packet = param_ as Receive_Guild_Level_Up_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        mercenary_manager.Update(_mmo_packet);

        #region [재화표시]
        // The wealth type and amount from the reply are written straight into the user's goods.
        NetworkData.UserInfo.instance.SetGoods((WealthType)_mmo_packet.m_WealthInfo.wealthType, (long)_mmo_packet.m_WealthInfo.amount);
        #endregion

        //! 팝업창 닫기
        status.SetStatus((int)GuildStrengthStatus.ReinforceTowerConfirmPanelOpend, false);

        //! Ui 재설정
        CreateEventSetTowerPanel();
        CreateEventRefresh();

        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_LevelUp"));
    }
    #endregion

    #region [스크롤 아이템 클릭 관련 EventMethod]
    /// <summary>
    /// Stores the reply in GuildData and moves the growth target in the manager, then refreshes all
    /// three list panels.
    /// </summary>
    private void MMOPacketResultPressedScrollItem(object param_)
    {
        Receive_Guild_Setting_Unit _mmo_packet = param_ as Receive_Guild_Setting_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        // The long-press handlers read the current target from GuildData.GetTargetID, not from the
        // manager's target flags, so both are given the reply.
        GuildData.SetData(_mmo_packet);

        mercenary_manager.UpdateTarget(_mmo_packet);

        CreateEventSetTowerPanel();
        CreateEventSetSoldierPanel();
        CreateEventSetGeneralPanel();
    }
    #endregion

    #region [병사 관련 EventMethod]
    /// <summary>
    /// Applies the unlock, refreshes the soldier views and recomputes the injection limits, because
    /// the level change reloads the unit's rows.
    /// </summary>
    private void MMOPacketResultUnLoackSoldier(object param_)
    {
        Receive_Guild_Unlock_Unit _mmo_packet = param_ as Receive_Guild_Unlock_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        mercenary_manager.Update(_mmo_packet);

        //! Ui 재설정
        CreateEventSetMercenaryInfoFrame();
        CreateEventSetSoldierPanel();
        MaterialInjectionInitialize();


        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_got_soldiers"));


    }

    /// <summary>
    /// Soldier level-up reply: the same sequence as the tower reply, but with the mercenary confirm
    /// popup and the soldier panels.
    /// </summary>
    private void MMOPacketResultSoldierLevelUp(object param_)
    {
        Receive_Guild_Level_Up_Unit _mmo_packet = param_ as Receive_Guild_Level_Up_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        mercenary_manager.Update(_mmo_packet);

        #region [재화표시]
        NetworkData.UserInfo.instance.SetGoods((WealthType)_mmo_packet.m_WealthInfo.wealthType, (long)_mmo_packet.m_WealthInfo.amount);
        #endregion

        //! 팝업창 닫기
        status.SetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend, false);

        //! Ui 재설정
        CreateEventSetMercenaryInfoFrame();
        CreateEventSetSoldierPanel();
        CreateEventRefresh();


        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_LevelUp"));
    }
    #endregion
    
    #region [대장 관련 Event Method]
    /// <summary>
    /// General unlock reply: the same sequence as the soldier unlock, with a fixed tooltip text.
    /// </summary>
    private void MMOPacketResultUnLoackGeneral(object param_)
    {
        Receive_Guild_Unlock_Unit _mmo_packet = param_ as Receive_Guild_Unlock_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        mercenary_manager.Update(_mmo_packet);

        //! Ui 재설정
        CreateEventSetMercenaryInfoFrame();
        CreateEventSetGeneralPanel();
        MaterialInjectionInitialize();

        CommonMethod.CreateEventOpenTooltip("대장을 획득하였습니다");
    }

    /// <summary>
    /// General level-up reply. It clears the popup flag before the wealth update, the reverse of
    /// the soldier handler's order; both happen before Refresh is raised.
    /// </summary>
    private void MMOPacketResultGeneralLevelUp(object param_)
    {
        Receive_Guild_Level_Up_Unit _mmo_packet = param_ as Receive_Guild_Level_Up_Unit;
        if (_mmo_packet == null)
        {
            return;
        }

        mercenary_manager.Update(_mmo_packet);

        //! 팝업창 닫기
        status.SetStatus((int)GuildStrengthStatus.ReinforceMercenaryConfirmPanelOpend, false);

        #region [재화표시]
        NetworkData.UserInfo.instance.SetGoods((WealthType)_mmo_packet.m_WealthInfo.wealthType, (long)_mmo_packet.m_WealthInfo.amount);
        #endregion

        //! Ui 재설정
        CreateEventSetMercenaryInfoFrame();
        CreateEventSetGeneralPanel();
        CreateEventRefresh();

        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_LevelUp"));
    }
    #endregion
    #endregion

}
