/// <summary>
/// Holds one character's progression, equipment, skills, stats and costume state, and fills it from
/// several kinds of server packet. Each packet constructor or SetInfo overload rebuilds the
/// collections it covers from the packet, and fields the packet lacks keep their defaults. The copy
/// constructor and Clone create new lists filled with new element objects built from each source
/// element, so adding or removing entries on one instance leaves the other unchanged. Costume
/// arrays are indexed by EQUIP_TYPE slot and are combined with Equip by GetCurrentCharEquipInfo to
/// decide what each slot displays. The skill setters merge packet data into the existing
/// collections instead of replacing them.
/// </summary>
[System.Serializable]
public class CharacterStatus
{
    /// <summary>
    /// Carried over by the copy constructor; Clone and the packet constructors leave it at zero.
    /// </summary>
    public long guid;

    /// <summary>
    /// Creates empty collections so callers can add entries without null checks; SlotLock stays
    /// null and ID stays zero here.
    /// </summary>
    public CharacterStatus()
    {
        Stats = new System.Collections.Generic.List<StatV>();
        MonsterBookStats = new System.Collections.Generic.List<StatV>();
        Equip = new System.Collections.Generic.List<BaseEquipItem>();
        Skills = new System.Collections.Generic.List<CSkillV>();
        SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        QuickUseInfo = new System.Collections.Generic.List<QuickUseItemInfo>();
        StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
    }
    /// <summary>
    /// Creates the same empty collections as the parameterless constructor, with only the character
    /// ID set.
    /// </summary>
    public CharacterStatus(int characterID)
    {
        ID = characterID;
        Stats = new System.Collections.Generic.List<StatV>();
        MonsterBookStats = new System.Collections.Generic.List<StatV>();
        Equip = new System.Collections.Generic.List<BaseEquipItem>();
        Skills = new System.Collections.Generic.List<CSkillV>();
        SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        QuickUseInfo = new System.Collections.Generic.List<QuickUseItemInfo>();
        StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
    }
    /// <summary>
    /// Every list and dictionary is newly created, and each element is rebuilt through its own copy
    /// constructor. A null source collection yields an empty one rather than null.
    /// </summary>
    public CharacterStatus(CharacterStatus character)
    {
        guid = character.guid;
        charleader = character.charleader;
        ID = character.ID;
        Level = character.Level;
        Exp = character.Exp;
        NextLevelExp = character.NextLevelExp;
        TotalExp = character.TotalExp;
        TotalPower = character.TotalPower;
        StatPoint = character.StatPoint;
        MaxInvenSize = character.MaxInvenSize;
        JobStep = character.JobStep;
        Stats = new System.Collections.Generic.List<StatV>();
        if (character.Stats != null)
        {
            var iter = character.Stats.GetEnumerator();
            while(iter.MoveNext())
            {
                Stats.Add(new StatV(iter.Current));
            }
        }
        MonsterBookStats = new System.Collections.Generic.List<StatV>();
        if (character.MonsterBookStats != null)
        {
            var iter = character.MonsterBookStats.GetEnumerator();
            while (iter.MoveNext())
            {
                MonsterBookStats.Add(new StatV(iter.Current));
            }
        }
        SkillPoint = character.SkillPoint;
        TotalSkillPoint = character.TotalSkillPoint;
        Skills = new System.Collections.Generic.List<CSkillV>();
        if (character.Skills != null)
        {
            var iter = character.Skills.GetEnumerator();
            while (iter.MoveNext())
            {
                Skills.Add(new CSkillV(iter.Current));
            }
        }
        SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        if (character.SelectSkills != null)
        {
            var iter = character.SelectSkills.GetEnumerator();
            while (iter.MoveNext())
            {
                SelectSkills.Add(iter.Current.Key, iter.Current.Value);
            }
        }
        SlotLock = new System.Collections.Generic.List<int>();
        if (character.SlotLock != null)
        {
            var iter = character.SlotLock.GetEnumerator();
            while (iter.MoveNext())
            {
                SlotLock.Add(iter.Current);
            }
        }
        EquipNum = character.EquipNum;
        BuySkillPoint = character.BuySkillPoint;
        Equip = new System.Collections.Generic.List<BaseEquipItem>();
        if (character.Equip != null)
        {
            var iter = character.Equip.GetEnumerator();
            while (iter.MoveNext())
            {
                Equip.Add(new BaseEquipItem(iter.Current));
            }
        }
        QuickUseInfo = new System.Collections.Generic.List<QuickUseItemInfo>();
        if (character.QuickUseInfo != null)
        {
            var iter = character.QuickUseInfo.GetEnumerator();
            while (iter.MoveNext())
            {
                QuickUseInfo.Add(new QuickUseItemInfo(iter.Current));
            }
        }
        CurrentInvenSize = character.CurrentInvenSize;
        MaxInvenSize = character.MaxInvenSize;
        // SetAbilitys is assigned rather than rebuilt, so both instances refer to the same list.
        SetAbilitys = character.SetAbilitys;
        MFragment = character.MFragment;
        LastBaseRegion = character.LastBaseRegion;
        LastRegion = character.LastRegion;
        RegionPosX = character.RegionPosX;
        RegionPosZ = character.RegionPosZ;
        MercConsume = character.MercConsume;
        DailyQuestTime = character.DailyQuestTime;
        StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
        if (character.StatusAbility != null)
        {
            var iter = character.StatusAbility.GetEnumerator();
            while (iter.MoveNext())
            {
                StatusAbility.Add(iter.Current.Key, iter.Current.Value);
            }
        }

        if (costume == null)
        {
            costume = new uint[(int)EQUIP_TYPE.MAX];
        }

        // Copies slot by slot over this instance's length, which the field initializer sets to
        // EQUIP_TYPE.MAX, so a shorter source array throws IndexOutOfRangeException; the same
        // holds for costumeShow below.
        for (int i = 0; i < costume.Length; i++)
        {
            costume[i] = character.costume[i];
        }

        if (costumeShow == null)
        {
            costumeShow = new byte[(int)EQUIP_TYPE.MAX];
        }

        for (int i = 0; i < costumeShow.Length; i++)
        {            
            costumeShow[i] = character.costumeShow[i];
        }
    }
    /// <summary>
    /// Builds a character from a guild battle member packet: level, power, job step, equipped
    /// items, selected skills, skills with any attached secret books, and status values. Fields the
    /// packet does not carry stay at their defaults.
    /// </summary>
    public CharacterStatus(MMO.CSPACKET_Guild_Battle_Member _data)
    {
        ID = (int)_data.charType;
        Level = (int)_data.charLevel;
        TotalPower = (int)_data.battlePower;
        JobStep = _data.jobStep;

        // Equip has no initializer, so on entry it is null and a new list is made; SelectSkills,
        // Skills and Stats behave the same way, while StatusAbility, a field with an initializer,
        // is cleared instead.
        if(Equip == null)
        {
            Equip = new System.Collections.Generic.List<BaseEquipItem>();
        }
        else
        {
            Equip.Clear();
        }
        for (int i = 0; i < _data.m_listEquips.Count; i++)
        {
            // Each equip entry is wrapped in ItemInfo and its equip_item becomes a BaseEquipItem,
            // keeping the packet's order.
            CommonClass.ItemInfo temp = new CommonClass.ItemInfo(_data.m_listEquips[i]);
            if (temp != null)
            {
                Equip.Add(new BaseEquipItem(temp.equip_item));
            }
        }

        if (SelectSkills == null)
        {
            SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        }
        else
        {
            SelectSkills.Clear();
        }
        // Keys are the slot index as a string, and zero entries are skipped; for example
        // m_selectSkill {5, 0, 7} gives {"0": 5, "2": 7}.
        for (int i = 0; i < _data.m_selectSkill.Length; i++)
        {
            if (_data.m_selectSkill == null)
                continue;
            if (_data.m_selectSkill[i].Equals(0))
                continue;

            SelectSkills.Add(i.ToString(), (int)_data.m_selectSkill[i]);
        }

        if (Skills == null)
        {
            Skills = new System.Collections.Generic.List<CSkillV>();
        }
        else
        {
            Skills.Clear();
        }
        for (int i = 0; i < _data.m_listSkill.Count; i++)
        {
            // A converted skill whose SecretBookID is above zero is paired with the first entry in
            // m_listSkillBook whose nSkillBookIdx matches it; a skill with no matching book is
            // still added, just without BookInfo.
            CSkillV temp = CommonMethod.Converter_SkillInfo(_data.m_listSkill[i]);
            if (temp != null)
            {
                if (temp.SecretBookID > 0)
                {
                    for (int k = 0; k < _data.m_listSkillBook.Count; k++)
                    {
                        if (temp.SecretBookID == (long)_data.m_listSkillBook[k].nSkillBookIdx)
                        {
                            CommonClass.ItemInfo secretTemp = new CommonClass.ItemInfo(_data.m_listSkillBook[k]);
                            if (secretTemp != null)
                            {
                                temp.BookInfo = new SecretBook(secretTemp.skill_book);
                            }
                            break;
                        }
                    }
                }

                Skills.Add(temp);
            }
        }

        if (StatusAbility == null)
        {
            StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
        }
        else
        {
            StatusAbility.Clear();
        }
        if (Stats == null)
        {
            Stats = new System.Collections.Generic.List<StatV>();
        }
        else
        {
            Stats.Clear();
        }
        // Every status is stored in StatusAbility under its id, and ids 101 to 104 are also added
        // to Stats; a repeated status_id makes Dictionary.Add throw ArgumentException.
        for (int i = 0; i < _data.m_listStatus.Count; i++)
        {
            StatusAbility.Add((int)_data.m_listStatus[i].status_id, _data.m_listStatus[i].value);

            if (_data.m_listStatus[i].status_id == 101)
            {
                Stats.Add(new StatV((int)_data.m_listStatus[i].status_id, _data.m_listStatus[i].value));
            }
            else if (_data.m_listStatus[i].status_id == 102)
            {
                Stats.Add(new StatV((int)_data.m_listStatus[i].status_id, _data.m_listStatus[i].value));
            }
            else if (_data.m_listStatus[i].status_id == 103)
            {
                Stats.Add(new StatV((int)_data.m_listStatus[i].status_id, _data.m_listStatus[i].value));
            }
            else if (_data.m_listStatus[i].status_id == 104)
            {
                Stats.Add(new StatV((int)_data.m_listStatus[i].status_id, _data.m_listStatus[i].value));
            }
        }
    }

    /// <summary>
    /// Builds a summary character from the growth summary packet: only ID, level, power, job step
    /// and selected skills are filled, while Equip, Skills, StatusAbility and Stats are left empty.
    /// </summary>
    public CharacterStatus(MMO.CSPACKET_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO _data)
    {
        ID = (int)_data.nCharacter;
        Level = _data.nCharacterLevel;
        TotalPower = _data.nBattlePower;
        JobStep = (int)_data.jobStep;
        if (Equip == null)
        {
            Equip = new System.Collections.Generic.List<BaseEquipItem>();
        }
        else
        {
            Equip.Clear();
        }

        if (SelectSkills == null)
        {
            SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        }
        else
        {
            SelectSkills.Clear();
        }
        // Uses the same slot mapping as the guild constructor: index i becomes key i.ToString(),
        // and zero entries are skipped.
        for (int i = 0; i < _data.nUseSkillD.Length; i++)
        {
            if (_data.nUseSkillD == null)
                continue;
            if (_data.nUseSkillD[i].Equals(0))
                continue;

            SelectSkills.Add(i.ToString(), (int)_data.nUseSkillD[i]);
        }

        if (Skills == null)
        {
            Skills = new System.Collections.Generic.List<CSkillV>();
        }
        else
        {
            Skills.Clear();
        }
        if (StatusAbility == null)
        {
            StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
        }
        else
        {
            StatusAbility.Clear();
        }
        if (Stats == null)
        {
            Stats = new System.Collections.Generic.List<StatV>();
        }
        else
        {
            Stats.Clear();
        }
    }

    /// <summary>
    /// Builds a character from the full growth packet. On top of the summary fields it adds total
    /// experience, equipped items looked up by item id, selected skills and costume slots; Skills
    /// and the stat collections stay empty.
    /// </summary>
    public CharacterStatus(MMO.CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO _data)
    {
        ID = (int)_data.nCharacter;
        Level = _data.nCharacterLevel;
        TotalPower = _data.nBattlePower;
        JobStep = (int)_data.jobStep;
        TotalExp = (long)_data.nTotalExp;
        if (Equip == null)
        {
            Equip = new System.Collections.Generic.List<BaseEquipItem>();
        }
        else
        {
            Equip.Clear();
        }
        // Zero entries in nEquip mark empty slots and are skipped; every other id becomes an
        // ItemInfo lookup by item id.
        for (int i = 0; i < _data.nEquip.Length; i++)
        {
            if (_data.nEquip[i] == 0)
                continue;

            CommonClass.ItemInfo temp = new CommonClass.ItemInfo((int)_data.nEquip[i]);
            if (temp != null)
            {
                Equip.Add(new BaseEquipItem(temp.equip_item));
            }
        }

        if (SelectSkills == null)
        {
            SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        }
        else
        {
            SelectSkills.Clear();
        }
        for (int i = 0; i < _data.nUseSkillD.Length; i++)
        {
            if (_data.nUseSkillD == null)
                continue;
            if (_data.nUseSkillD[i].Equals(0))
                continue;

            SelectSkills.Add(i.ToString(), (int)_data.nUseSkillD[i]);
        }

        if (Skills == null)
        {
            Skills = new System.Collections.Generic.List<CSkillV>();
        }
        else
        {
            Skills.Clear();
        }
        if (StatusAbility == null)
        {
            StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
        }
        else
        {
            StatusAbility.Clear();
        }
        if (Stats == null)
        {
            Stats = new System.Collections.Generic.List<StatV>();
        }
        else
        {
            Stats.Clear();
        }

        if (costume == null)
        {
            costume = new uint[(int)EQUIP_TYPE.MAX];
        }
        // Costume ids and show flags are copied over EQUIP_TYPE.MAX slots, so both packet arrays
        // must be at least that long.
        for (int i = 0; i < costume.Length; i++)
        {
            costume[i] = _data.costume[i];
        }

        if (costumeShow == null)
        {
            costumeShow = new byte[(int)EQUIP_TYPE.MAX];
        }
        for (int i = 0; i < costumeShow.Length; i++)
        {
            costumeShow[i] = _data.nCostumeShow[i];
        }
    }
    public short charleader { get; set; }
    public int ID { get; set; }
    public int Level { get; set; }
    /// <summary>
    /// Experience within the current level; SetCharacterExpInfo derives it from the total through
    /// the experience table.
    /// </summary>
    public long Exp { get; set; }
    /// <summary>
    /// Set by SetCharacterExpInfo from the table for the current ID and Level.
    /// </summary>
    public long NextLevelExp { get; set; }
    public long TotalExp { get; set; }
    public int TotalPower { get; set; }
    public int StatPoint { get; set; }
    public System.Collections.Generic.List<StatV> Stats { get; set; }
    public System.Collections.Generic.List<StatV> MonsterBookStats { get; set; }
    public int SkillPoint { get; set; }
    public int BuySkillPoint { get; set; }
    public int TotalSkillPoint { get; set; }
    public System.Collections.Generic.List<CSkillV> Skills { get; set; }
    public System.Collections.Generic.Dictionary<string, int> SelectSkills { get; set; }
    public System.Collections.Generic.List<int> SlotLock { get; set; }
    public int EquipNum { get; set; }
    public System.Collections.Generic.List<BaseEquipItem> Equip { get; set; }
    public System.Collections.Generic.List<QuickUseItemInfo> QuickUseInfo { get; set; }
    public int CurrentInvenSize { get; set; }
    public int MaxInvenSize { get; set; }
    public int MaxStorageSize { get; set; }
    public System.Collections.Generic.List<StatV> SetAbilitys { get; set; }
    public int MFragment { get; set; }
    public int LastBaseRegion { get; set; }
    public int LastRegion { get; set; }
    public double RegionPosX { get; set; }
    public double RegionPosZ { get; set; }
    public int MercConsume { get; set; }
    public System.DateTime DailyQuestTime { get; set; }
    public int JobStep { get; set; }

    // 코스튬
    public uint[] costume = new uint[(int)EQUIP_TYPE.MAX];
    /// <summary>
    /// Per-slot flag read by GetCurrentCharEquipInfo: 0 shows the equipped item, and any other
    /// value shows the costume id stored at the same index of costume.
    /// </summary>
    public byte[] costumeShow = new byte[(int)EQUIP_TYPE.MAX];

    /// <summary>
    /// Status values keyed by status id; SetCharcterAbilitys and the guild battle constructor
    /// rebuild it, and the growth constructors clear it.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, float> StatusAbility = new System.Collections.Generic.Dictionary<int, float>();

    /// <summary>
    /// Returns the item id to display for each EQUIP_TYPE slot. For example, costumeShow[2] = 1
    /// with costume[2] = 900 gives 900, while costumeShow[3] = 0 gives the ItemID of the first
    /// Equip entry whose EquipType is slot 3, or 0 if there is none. The loop runs over
    /// costumeShow's length and writes into an array sized EQUIP_TYPE.MAX, and Equip must not be
    /// null.
    /// </summary>
    public uint[] GetCurrentCharEquipInfo()
    {
        uint[] curCharInfo = new uint[(int)EQUIP_TYPE.MAX];
        for (int i = 0; i < costumeShow.Length; i++)
        {
            if (costumeShow[i] == 0)
            {
                var item = Equip.Find(x => x.EquipType.Equals((EQUIP_TYPE)i));
                if (item != null)
                {
                    curCharInfo[i] = (uint)item.ItemID;
                }
                else
                {
                    curCharInfo[i] = 0;
                }
            }
            else
            {
                curCharInfo[i] = costume[i];
            }
        }
        
        return curCharInfo;
    }

    /// <summary>
    /// Writes the costume id without a range check, so a slot outside the costume array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetCostume(int _slot, uint _id)
    {
        if (costume == null)
        {
            costume = new uint[(int)EQUIP_TYPE.MAX];
        }

        costume[_slot] = _id;
    }

    /// <summary>
    /// A slot at or past the end of the array returns 0 instead of throwing; a negative slot still
    /// throws.
    /// </summary>
    public uint GetCostume(int _slot)
    {
        if (_slot < costume.Length)
        {
            return costume[_slot];
        }

        return 0;
    }

    /// <summary>
    /// Stores the flag as 1 or 0; a slot at or past the end of the array is ignored.
    /// </summary>
    public void SetCostumeView(int _slot, bool _isShow)
    {
        if (_slot >= costumeShow.Length)
            return;

        if (_isShow)
        {
            costumeShow[_slot] = 1;
        }
        else
        {
            costumeShow[_slot] = 0;
        }
    }

    /// <summary>
    /// Any positive byte counts as shown, so a flag set from a packet with a value other than 1
    /// still reads as true.
    /// </summary>
    public bool GetCostumeView(int _slot)
    {
        if (_slot >= costumeShow.Length)
        {
            return false;
        }

        return costumeShow[_slot] > 0 ? true : false;
    }

    /// <summary>
    /// Reads the enchant level of the first right-hand item in Equip, or returns 0 when none is
    /// equipped; Equip must not be null.
    /// </summary>
    public int GetWeaponEnchantLevel()
    {
        var equipInfo = Equip.Find(x => x.EquipType.Equals(EQUIP_TYPE.RHAND));
        if (equipInfo != null)
        {
            return equipInfo.enchant_level;
        }

        return 0;
    }
    /// <summary>
    /// Reloads ID, level, power, experience, job step, equipment and costumes from the full growth
    /// packet, then applies the weapon enchant. Skills, Stats, StatusAbility and SelectSkills are
    /// left as they were.
    /// </summary>
    public void SetInfo(MMO.CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO _data)
    {
        ID = (int)_data.nCharacter;
        Level = _data.nCharacterLevel;
        TotalPower = _data.nBattlePower;
        TotalExp = (long)_data.nTotalExp;
        JobStep = (int)_data.jobStep;
        if (Equip == null)
        {
            Equip = new System.Collections.Generic.List<BaseEquipItem>();
        }
        else
        {
            Equip.Clear();
        }
        for (int i = 0; i < _data.nEquip.Length; i++)
        {
            if (_data.nEquip[i] == 0)
                continue;

            CommonClass.ItemInfo temp = new CommonClass.ItemInfo((int)_data.nEquip[i]);
            if (temp != null)
            {
                Equip.Add(new BaseEquipItem(temp.equip_item));
            }
        }

        // 인챈트 적용
        BaseEquipItem WeaponItem = Equip.Find((BaseEquipItem item) => {
            return item.EquipType.Equals(EQUIP_TYPE.RHAND);
        });

        if(WeaponItem != null)
        {
            WeaponItem.enchant_level = _data.nWeaponEnchanLevel;

            // The enchant row is found by the weapon's enchant index and the packet's enchant
            // level, and its atkDmg_min is added to MainAbility.Value; for example, a value of 100
            // with atkDmg_min 15 becomes 115. If no row exists, the weapon keeps its base value.
            TableDataEnchantItem enchant = TableDataEnchantItemBuilder.GetData(GameItem.instance.GetItemEnchantIndex(WeaponItem.ItemID), WeaponItem.enchant_level);

            if(enchant != null)
            {
                WeaponItem.MainAbility.Value += enchant.atkDmg_min;
            }
        }

        if (costume == null)
        {
            costume = new uint[(int)EQUIP_TYPE.MAX];
        }
        for (int i = 0; i < costume.Length; i++)
        {
            costume[i] = _data.costume[i];
        }

        if (costumeShow == null)
        {
            costumeShow = new byte[(int)EQUIP_TYPE.MAX];
        }
        for (int i = 0; i < costumeShow.Length; i++)
        {
            costumeShow[i] = _data.nCostumeShow[i];
        }
    }

    /// <summary>
    /// Copies scalars from the lobby hero detail packet. costume and costumeShow are assigned the
    /// packet's own arrays, so later SetCostume or SetCostumeView calls write into those arrays,
    /// and their lengths become the bounds the costume accessors check.
    /// </summary>
    public void SetInfo(MMO.Receive_Lobby_HeroDetailInfo _data)
    {
        ID = (int)_data.heroInfo.character;
        Level = _data.heroInfo.level;
        TotalPower = _data.detailInfo.nBattlePower;
        EquipNum = _data.detailInfo.equipSet;
        MaxInvenSize = _data.detailInfo.itemInvenMaxSize;
        JobStep = _data.heroInfo.jobStep;
        costume = _data.heroInfo.costume;
        costumeShow = _data.heroInfo.nCostumeShow;
    }

    /// <summary>
    /// Uses the same field mapping as the lobby overload, for the other hero detail packet, and
    /// likewise shares the packet's costume arrays.
    /// </summary>
    public void SetInfo(MMO.Receive_HeroDetailInfo _data)
    {
        ID = (int)_data.heroInfo.character;
        Level = _data.heroInfo.level;
        TotalPower = _data.detailInfo.nBattlePower;
        EquipNum = _data.detailInfo.equipSet;
        MaxInvenSize = _data.detailInfo.itemInvenMaxSize;
        JobStep = _data.heroInfo.jobStep;
        costume = _data.heroInfo.costume;
        costumeShow = _data.heroInfo.nCostumeShow;
    }

    /// <summary>
    /// Exp and NextLevelExp are read from the experience tables for the current ID and Level, so
    /// both must be set before this call; TotalExp keeps the raw total cast to long.
    /// </summary>
    public void SetCharacterExpInfo(ulong _totalExp)
    {
        //출력용 경험치
        Exp = TableManager.instance.GetCurrentExp(ID, Level, (long)_totalExp);
        NextLevelExp = TableManager.instance.GetNextLevelExp(ID, Level);
        TotalExp = (long)_totalExp;
    }

    /// <summary>
    /// Ignores ids of 0 or below. A new id stores the given StatV object itself; an existing id
    /// adds the incoming value to the stored one, so a stored 10 plus an incoming 3 gives 13.
    /// MonsterBookStats must not be null.
    /// </summary>
    public void SetCharacterMonseterBookStat(StatV _info)
    {
        if (_info.ID <= 0)
            return;

        var statV = MonsterBookStats.Find(x => x.ID == _info.ID);
        if (statV == null)
            MonsterBookStats.Add(_info);
        else
        {
            statV.Value += _info.Value;
        }
    }

    /// <summary>
    /// Empties Equip in place, or creates it when null, so any code holding the same list sees it
    /// emptied.
    /// </summary>
    public void ClearCharacterEquipList()
    {
        if (Equip != null)
        {
            Equip.Clear();
        }
        else
        {
            Equip = new System.Collections.Generic.List<BaseEquipItem>();
        }
    }

    /// <summary>
    /// Merges skills into the existing list without clearing it; a null list is ignored, and
    /// entries with skillID 0 are skipped.
    /// </summary>
    public void SetCharacterSkillList(System.Collections.Generic.List<MMO.CSPACKET_SKILLINFO> lst_skill_)
    {
        if (lst_skill_ == null)
            return;

        if (Skills == null)
            Skills = new System.Collections.Generic.List<CSkillV>();

        for (int i = 0; i < lst_skill_.Count; i++)
        {
            if (lst_skill_[i].skillID == 0)
                continue;

            SetCharacterSkillItem(lst_skill_[i]);
        }
    }

    /// <summary>
    /// Updates or adds one skill by ID and, when slotNum is non-zero, records it in SelectSkills.
    /// </summary>
    public void SetCharacterSkillItem(MMO.CSPACKET_SKILLINFO skill_)
    {
        if (Skills == null)
        {
            Skills = new System.Collections.Generic.List<CSkillV>();
        }

        if (skill_.skillID == 0)
            return;

        CSkillV skill = Skills.Find(x => x.ID == (int)skill_.skillID);
        // An existing skill gets its level, sort index and unlock level updated, but its Rune list
        // is not rebuilt.
        if (skill != null)
        {
            skill.Lv = (short)skill_.skillLevel;
            skill.TypeIndex = (short)skill_.sortIndex;
            skill.UnlockLv = (short)skill_.unlockLevel;
        }
        else
        {
            skill = new CSkillV();
            skill.ID = (int)skill_.skillID;
            skill.Lv = (short)skill_.skillLevel;
            skill.TypeIndex = (short)skill_.sortIndex;
            skill.UnlockLv = (short)skill_.unlockLevel;

            // Each rune id and level pair is looked up in the rune table; missing rows are
            // skipped, and statusValue is cast to int before it is stored.
            for (int i = 0; i < skill_.listRune.Count; i++)
            {
                TableDataBaseRune<int> runeData = TableManager.instance.tableDataBaseRune.GetData(
                    (int)skill_.listRune[i].nID, (int)skill_.listRune[i].nLv);
                if (runeData != null)
                {
                    VInfo statInfo = new VInfo(runeData.statusID, (int)runeData.statusValue);
                    skill.Rune.Add(statInfo);
                }
            }

            Skills.Add(skill);
        }

        // slotNum is one-based while SelectSkills keys are zero-based strings, so slotNum 3 writes
        // key "2". An existing key is overwritten; otherwise a new key is added.
        if (skill_.slotNum != 0)
        {
            bool IsEquipSlot = false;
            if (SelectSkills == null)
            {
                SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
            }
            var iter = SelectSkills.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current.Key == (skill_.slotNum - 1).ToString())
                {
                    SelectSkills[iter.Current.Key] = (int)skill_.skillID;
                    IsEquipSlot = true;
                    // Leaving the loop right after the write keeps the enumerator from advancing
                    // over a dictionary that was just modified.
                    break;
                }
            }

            if (!IsEquipSlot)
                SelectSkills.Add((skill_.slotNum - 1).ToString(), (int)skill_.skillID);
        }
    }

    /// <summary>
    /// 마스터 스킬 효과 수치 가져오기
    /// </summary>
    public int GetCharcterStatusAbility(int skillID, int runeStatusID)
    {
        // Returns the Value of the first rune entry with runeStatusID, taken from skills whose ID
        // equals skillID in list order, or 0 if none matches; Skills must not be null.
        for (int i = 0; i < Skills.Count; i++)
        {
            CSkillV skill = Skills[i];
            if (skill != null)
            {
                if (skill.ID == skillID)
                {
                    for (int j = 0; j < skill.Rune.Count; j++)
                    {
                        VInfo data = skill.Rune[j];
                        if (data != null)
                        {
                            if (data.ID == runeStatusID)
                            {
                                return data.Value;
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Replaces StatusAbility with the packet's statuses; a null list is logged and leaves both
    /// collections unchanged.
    /// </summary>
    public void SetCharcterAbilitys(System.Collections.Generic.List<MMO.CSPACKET_STATUS_INFO> _data)
    {
        if (_data == null)
        {
            LogMgr.LogError(LogEnum.Default, "SetCharcterAbilitys === _data is null");
            return;
        }

        if (StatusAbility != null)
        {
            StatusAbility.Clear();
        }
        else
        {
            StatusAbility = new System.Collections.Generic.Dictionary<int, float>();
        }

        // Stats is created when null but not cleared, so entries for ids 101 to 104 are appended
        // to whatever it already holds.
        if (Stats == null)
        {
            Stats = new System.Collections.Generic.List<StatV>();
        }

        for (int i = 0; i < _data.Count; i++)
        {
            // Status id 0 is skipped; any other repeated id makes Dictionary.Add throw
            // ArgumentException.
            if (_data[i].status_id == 0)
                continue;

            StatusAbility.Add((int)_data[i].status_id, _data[i].value);

            if (_data[i].status_id == 101)
            {
                Stats.Add(new StatV((int)_data[i].status_id, _data[i].value));
            }
            else if (_data[i].status_id == 102)
            {
                Stats.Add(new StatV((int)_data[i].status_id, _data[i].value));
            }
            else if (_data[i].status_id == 103)
            {
                Stats.Add(new StatV((int)_data[i].status_id, _data[i].value));
            }
            else if (_data[i].status_id == 104)
            {
                Stats.Add(new StatV((int)_data[i].status_id, _data[i].value));
            }
        }
    }

    /// <summary>
    /// Starts from the parameterless constructor and copies lists element by element like the copy
    /// constructor. guid, charleader, JobStep, MonsterBookStats, StatusAbility and the costume
    /// arrays are not copied and keep that constructor's values, and SetAbilitys is shared by
    /// reference.
    /// </summary>
    public CharacterStatus Clone()
    {
        CharacterStatus newData = new CharacterStatus();

        newData.ID = ID;
        newData.Level = Level;
        newData.Exp = Exp;
        newData.NextLevelExp = NextLevelExp;
        newData.TotalExp = TotalExp;
        newData.TotalPower = TotalPower;
        newData.StatPoint = StatPoint;
        newData.MaxInvenSize = MaxInvenSize;
        newData.Stats = new System.Collections.Generic.List<StatV>();
        if (Stats != null)
        {
            var iter = Stats.GetEnumerator();
            while (iter.MoveNext())
            {
                newData.Stats.Add(new StatV(iter.Current));
            }
        }

        newData.SkillPoint = SkillPoint;
        newData.TotalSkillPoint = TotalSkillPoint;
        newData.Skills = new System.Collections.Generic.List<CSkillV>();
        if (Skills != null)
        {
            var iter = Skills.GetEnumerator();
            while (iter.MoveNext())
            {
                newData.Skills.Add(new CSkillV(iter.Current));
            }
        }
        newData.SelectSkills = new System.Collections.Generic.Dictionary<string, int>();
        if (SelectSkills != null)
        {
            var iter = SelectSkills.GetEnumerator();
            while (iter.MoveNext())
            {
                newData.SelectSkills.Add(iter.Current.Key, iter.Current.Value);
            }
        }
        newData.SlotLock = new System.Collections.Generic.List<int>();
        if (SlotLock != null)
        {
            var iter = SlotLock.GetEnumerator();
            while (iter.MoveNext())
            {
                newData.SlotLock.Add(iter.Current);
            }
        }
        newData.EquipNum = EquipNum;
        newData.BuySkillPoint = BuySkillPoint;
        newData.Equip = new System.Collections.Generic.List<BaseEquipItem>();
        if (Equip != null)
        {
            var iter = Equip.GetEnumerator();
            while (iter.MoveNext())
            {
                newData.Equip.Add(new BaseEquipItem(iter.Current));
            }
        }
        newData.QuickUseInfo = new System.Collections.Generic.List<QuickUseItemInfo>();
        if (QuickUseInfo != null)
        {
            var iter = QuickUseInfo.GetEnumerator();
            while (iter.MoveNext())
            {
                newData.QuickUseInfo.Add(new QuickUseItemInfo(iter.Current));
            }
        }
        newData.CurrentInvenSize = CurrentInvenSize;
        newData.MaxInvenSize = MaxInvenSize;
        newData.SetAbilitys = SetAbilitys;
        newData.MFragment = MFragment;
        newData.LastBaseRegion = LastBaseRegion;
        newData.LastRegion = LastRegion;
        newData.RegionPosX = RegionPosX;
        newData.RegionPosZ = RegionPosZ;
        newData.MercConsume = MercConsume;
        newData.DailyQuestTime = DailyQuestTime;

        return newData;
    }
}

/// <summary>
/// Guild member record; each constructor sets only the fields it takes, and the copy constructor
/// copies all five properties.
/// </summary>
[System.Serializable]
public class GMemberInfo
{
    public GMemberInfo()
    {
    }
    public GMemberInfo(string nickname, int level)
    {
        this.nickname = nickname;
        this.level = level;
    }
    public GMemberInfo(string nickname, int level, System.DateTime date)
    {
        this.nickname = nickname;
        this.level = level;
        this.date = date;
    }
    public GMemberInfo(string nickname, int level, GuildPosion position, System.DateTime date)
    {
        this.nickname = nickname;
        this.level = level;
        this.position = position;
        this.date = date;
    }

    public GMemberInfo(string nickname, int level, System.DateTime date, int isEntryWar)
    {
        this.nickname = nickname;
        this.level = level;
        IsEntryWar = isEntryWar;
        this.date = date;
    }

    public GMemberInfo(GMemberInfo data)
    {
        nickname = data.nickname;
        level = data.level;
        position = data.position;
        date = data.date;
        IsEntryWar = data.IsEntryWar;
    }
    public string nickname { get; set; }
    public int level { get; set; }
    public GuildPosion position { get; set; }
    public System.DateTime date { get; set; }
    public int IsEntryWar { get; set; }
}
