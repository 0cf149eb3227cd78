/// <summary>
/// Small serializable data holders: id and value pairs with an optional extra number or date, a
/// tower record with its mercenary list, a string list keyed by id, and an equipment item
/// description. They have no behaviour beyond constructors that set the fields they are given, and
/// fields that no constructor sets stay at their type defaults.
/// </summary>
[System.Serializable]
public class TowerInfo
{
    public TowerInfo()
    {
        Mercenary = new System.Collections.Generic.List<string>();
    }
    public TowerInfo(string id, int location)
    {
        ID = id;
        Location = location;
        Mercenary = new System.Collections.Generic.List<string>();
    }

    public TowerInfo(string id, string towerID, int level, int location)
    {
        ID = id;
        TowerID = towerID;
        Level = level;
        Location = location;
        Mercenary = new System.Collections.Generic.List<string>();
    }

    /// <summary>
    /// Copies the mercenary entries into a new list, so changes to one tower's list do not affect
    /// the other; a null source list yields an empty one.
    /// </summary>
    public TowerInfo(TowerInfo data)
    {
        ID = data.ID;
        TowerID = data.TowerID;
        Level = data.Level;
        Location = data.Location;
        Mercenary = new System.Collections.Generic.List<string>();
        if(data.Mercenary != null)
        {
            data.Mercenary.ForEach((string ele) =>
            {
                Mercenary.Add(ele);
            });
        }
    }

    public string ID { get; set; }
    public string TowerID { get; set; }
    public int Level { get; set; }
    public int Location { get; set; }
    public System.Collections.Generic.List<string> Mercenary { get; set; }
}

[System.Serializable]
public class IValueInfo
{
    /// <summary>
    /// Value is set to 0, which matches the int default, and ID stays 0.
    /// </summary>
    public IValueInfo()
    {

        Value = 0;
    }
    public IValueInfo(int id)
    {
        ID = id;
        Value = 0;
    }

    public IValueInfo(int id, int value)
    {
        ID = id;
        Value = value;
    }
    public int ID { get; set; }
    public int Value { get; set; }
}

[System.Serializable]
public class IValueInfoEx
{
    public IValueInfoEx()
    {

        Value = 0;
    }
    public IValueInfoEx(int id)
    {
        ID = id;
        Value = 0;
    }

    public IValueInfoEx(int id, int value)
    {
        ID = id;
        Value = value;
    }

    /// <summary>
    /// Only this overload sets Extra; the other constructors leave it at 0.
    /// </summary>
    public IValueInfoEx(int id, int value, int extra)
    {
        ID = id;
        Value = value;
        Extra = extra;
    }
    public int ID { get; set; }
    public int Value { get; set; }
    public int Extra { get; set; }
}

[System.Serializable]
public class IValueInfoDate
{
    public IValueInfoDate()
    {

        Value = 0;
    }
    public IValueInfoDate(int id)
    {
        ID = id;
        Value = 0;
    }

    public IValueInfoDate(int id, int value)
    {
        ID = id;
        Value = value;
    }    
    /// <summary>
    /// Only this overload sets Date; the other constructors leave it at the DateTime default.
    /// </summary>
    public IValueInfoDate(int id, int value, System.DateTime date)
    {
        ID = id;
        Value = value;
        Date = date;
    }
    public int ID { get; set; }
    public int Value { get; set; }
    public System.DateTime Date { get; set; }
}

[System.Serializable]
public class StrValueList
{
    /// <summary>
    /// ValueList starts empty so entries can be added at once; ID stays 0.
    /// </summary>
    public StrValueList()
    {
        ValueList = new System.Collections.Generic.List<string>();
    }
    public StrValueList(int id)
    {
        ID = id;
        ValueList = new System.Collections.Generic.List<string>();
    }
    public int ID { get; set; }
    public System.Collections.Generic.List<string> ValueList { get; set; }
}

[System.Serializable]
public class EquipItemInfo
{
    /// <summary>
    /// No constructor sets MainAbility, Abilitys, RandomAbility or Jewels, so they stay null until
    /// a caller assigns them.
    /// </summary>
    public EquipItemInfo()
    {
      
    }
    public EquipItemInfo(string ID)
    {
        this.ID = ID;
    }
    public EquipItemInfo(string ID, string itemID, int itemLv, int itemExp)
    {
        this.ID = ID;
        ItemID = itemID;
        ItemLevel = itemLv;
        ItemExp = itemExp;
    }    
    public EquipItemInfo(string ID, string itemID, int itemLv, int itemExp, int equipType)
    {
        this.ID = ID;
        ItemID = itemID;
        ItemLevel = itemLv;
        ItemExp = itemExp;
        EquipType = equipType;
    }
    public string ID { get; set; }
    public string ItemID { get; set; }
    public int QualityGrade { get; set; }
    public int ItemLevel { get; set; }
    public int EquipType { get; set; }
    public int ItemExp { get; set; }
    public StatInfo MainAbility { get; set; }
    public float Maxdamage { get; set; }
    public System.Collections.Generic.List<StatInfo> Abilitys { get; set; }
    public System.Collections.Generic.List<RStatInfo> RandomAbility { get; set; }
    public int SetID { get; set; }
    public string JobType { get; set; }
    public System.Collections.Generic.List<ValueInfo> Jewels { get; set; }
}
