/*
 * Declares the data shapes for the web client's request and response packets and the value types
 * they carry. Each REQ_ class picks its WebCmd in its constructor, and each RES_ class extends
 * RES_BASE with the fields a reply fills in. The helper types come in int-keyed forms (VInfo,
 * StatV, RStatV, CSkillV) and string-keyed forms (ValueInfo, StatInfo, RStatInfo, CSkill), with
 * constructors or methods that convert between them. Copy constructors and Clone methods build new
 * nested lists and objects, so edits to a copy do not reach the source.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using Newtonsoft.Json;

/// <summary>
/// Attendance reply. The empty constructor creates neither dictionary, so both stay null until
/// something assigns them.
/// </summary>
[System.Serializable]
public class RES_ATTEND_ROLL_INFO : RES_BASE
{
    public Dictionary<int, BaseItem> NormalAttendList { set; get; }
    /// <summary>
    /// Each value pairs a string with a list of StatV entries, keyed by an int.
    /// </summary>
    public Dictionary<int, KeyValuePair<string, List<StatV>>> ContAttendList { set; get; }
    public int ContAttend { set; get; }
    public int AttendType { set; get; }
    public int NormalAttend { set; get; }
    public RES_ATTEND_ROLL_INFO()
    {
    }
}

/// <summary>
/// Purchase request. The constructor sets the command and defaults IsTicket to false, so a caller
/// only has to set it for ticket purchases.
/// </summary>
public class REQ_BUY_SHOP_ITEM : REQ_BASE
{
    public REQ_BUY_SHOP_ITEM()
    {
        // The base class field cmd tells which web command this packet is. Every REQ_ type in this
        // file sets it once, in its own constructor.
        this.cmd = WebCmd.BUY_SHOP_ITEM;
        this.IsTicket = false;
    }

    public ShopIndexType ProductType { set; get; } //구매한 상품 테이블 타입 참조
    public bool IsTicket { set; get; } //입장권 구매여부 (IsTicket == true: 입장권 구매, IsTicket == false: 입장권 외 구매)
    public int ProductID { set; get; } //구매한 상품 ID
}

/// <summary>
/// Purchase reply. It carries the updated currency and stamina totals along with the items bought.
/// </summary>
[System.Serializable]
public class RES_BUY_SHOP_ITEM : RES_BASE
{
    public int ProductID { set; get; } //구매한 상품 ID
    public long Gold { set; get; } //마지막 골드
    public long Crystal { set; get; } //마지막 크리스탈
    public int Stamina { set; get; } //갱신된 스태미나
    public int MaxStamina { set; get; } //갱신된 최대 스태미나
    public DateTime UseStamina { set; get; } //갱신된 게이지차기 시작시간
    public List<ValueInfo> BuyItem { set; get; } //구매한 상품
    public List<BaseEquipItem> BuyEquip { set; get; } // 구매한 장비 아이템
    public List<RefillTicket> TicketList { set; get; } //구매한 입장권
    /// <summary>
    /// All three result lists start empty rather than null, so a fresh instance can be iterated
    /// before anything fills it.
    /// </summary>
    public RES_BUY_SHOP_ITEM()
    {
        this.BuyItem = new List<ValueInfo>();
        this.BuyEquip = new List<BaseEquipItem>();
        this.TicketList = new List<RefillTicket>();
    }
}

/// <summary>
/// Request to fill an equipment slot set. The item IDs are long, the same type as BaseEquipItem.ID.
/// </summary>
public class REQ_CHANGE_AUTO_EQUIPMENT_ITEM : REQ_BASE
{
    public int CharacterID { set; get; }
    public int SlotNum { set; get; }
    public List<long> EquipmentItemIDs { set; get; }
    /// <summary>
    /// A public field, unlike the properties above, and null unless the caller sets it.
    /// </summary>
    public string TokenID = null;

    public REQ_CHANGE_AUTO_EQUIPMENT_ITEM()
    {
        this.cmd = WebCmd.CHANGE_AUTO_EQUIPMENT_ITEM;
    }
}

/// <summary>
/// The equipments and slotInfo lists are created empty here, but charaters stays null until
/// assigned.
/// </summary>
[System.Serializable]
public class RES_CHANGE_AUTO_EQUIPMENT_ITEM : RES_BASE
{
    public CharacterStatus charaters = null;
    public List<BaseEquipItem> equipments = null;
    public int slotNum { set; get; }
    public List<BaseEquipItem> slotInfo { set; get; }

    /// <summary>
    /// Only the two lists are created, so charaters stays null until assigned.
    /// </summary>
    public RES_CHANGE_AUTO_EQUIPMENT_ITEM()
    {
        this.equipments = new List<BaseEquipItem>();
        this.slotInfo = new List<BaseEquipItem>();
    }
}

/// <summary>
/// Single-slot counterpart of REQ_CHANGE_AUTO_EQUIPMENT_ITEM. It takes one long item ID and a
/// SlotID instead of a list.
/// </summary>
public class REQ_CHANGE_EQUIPMENT_ITEM : REQ_BASE
{
    public int CharacterID { set; get; }
    public int SlotID { set; get; }
    public long EquipmentItemID { set; get; }
    public string TokenID = null;

    public REQ_CHANGE_EQUIPMENT_ITEM()
    {
        this.cmd = WebCmd.CHANGE_EQUIPMENT_ITEM;
    }
}

/// <summary>
/// Carries the same members as RES_CHANGE_AUTO_EQUIPMENT_ITEM, but as properties. The constructor
/// is empty, so both lists and charaters stay null until assigned.
/// </summary>
[System.Serializable]
public class RES_CHANGE_EQUIPMENT_ITEM : RES_BASE
{
    public RES_CHANGE_EQUIPMENT_ITEM()
    {

    }

    public CharacterStatus charaters { set; get; }

    public List<BaseEquipItem> equipments { set; get; }

    public int slotNum { set; get; }
    public List<BaseEquipItem> slotInfo { set; get; }
}

/// <summary>
/// Request to turn the removal lock on one inventory entry on or off. The entry is addressed by a
/// long InvenID.
/// </summary>
public class REQ_CHANGE_INVEN_REMOVE_LOCK : REQ_BASE
{
    public bool IsLock { set; get; } //변경할 잠금상태(IsLock == true: 잠금설정,  IsLock == false: 잠금해제)
    public long InvenID { set; get; } //대상 인벤ID

    public REQ_CHANGE_INVEN_REMOVE_LOCK()
    {
        this.cmd = WebCmd.CHANGE_INVEN_REMOVE_LOCK;
    }
}

/// <summary>
/// This reply adds no fields, so it carries only what RES_BASE holds.
/// </summary>
public class RES_CHANGE_INVEN_REMOVE_LOCK : RES_BASE
{
    public RES_CHANGE_INVEN_REMOVE_LOCK()
    {
    }
}

/// <summary>
/// Selects which equipment slot set is active. The reply returns the resulting CharacterStatus.
/// </summary>
public class REQ_CHANGE_EQUIP_SLOT_NUM : REQ_BASE
{
    public int SlotNum { set; get; }
    public REQ_CHANGE_EQUIP_SLOT_NUM()
    {
        this.cmd = WebCmd.CHANGE_EQUIP_SLOT_NUM;
    }
}
public class RES_CHANGE_EQUIP_SLOT_NUM : RES_BASE
{
    public RES_CHANGE_EQUIP_SLOT_NUM()
    {

    }
    public CharacterStatus character { set; get; }
}

/// <summary>
/// The target region is sent as a plain int.
/// </summary>
public class REQ_CHANGE_REGION_CODE : REQ_BASE
{
    public int Destination { set; get; }
    public REQ_CHANGE_REGION_CODE()
    {
        this.cmd = WebCmd.CHANGE_REGION_CODE;
    }
}

[System.Serializable]
public class RES_CHANGE_REGION_CODE : RES_BASE
{
    public RES_CHANGE_REGION_CODE()
    {

    }
}

/// <summary>
/// This request uses public fields instead of properties. SkillIDs is a dictionary keyed by string
/// and stays null until the caller creates it.
/// </summary>
public class REQ_CHARACTER_SKILL_CMD : REQ_BASE
{
    public SkillCmd SCmd;
    public int CharacterID;
    public Dictionary<string, int> SkillIDs;
    public int RuneID;
    public int BuyPoint;
    public REQ_CHARACTER_SKILL_CMD()
    {
        this.cmd = WebCmd.CHARACTER_SKILL_CMD;
    }
}

/// <summary>
/// Skill command reply. It returns the character status and the gold and crystal totals.
/// </summary>
[System.Serializable]
public class RES_CHARACTER_SKILL_CMD : RES_BASE
{
    public CharacterStatus charaters;
    public long Gold;
    public long Crystal;

    public RES_CHARACTER_SKILL_CMD()
    {

    }
}

/// <summary>
/// Cheat request that adds one value entry. The entry is described by a VInfo, with a token and a
/// useType string.
/// </summary>
public class REQ_CHEAT_ADD_ITEM : REQ_BASE
{
    public string token;
    public string useType;
    public VInfo valueInfo;

    public REQ_CHEAT_ADD_ITEM()
    {
        cmd = WebCmd.CHEAT_ADD_ITEM;
    }
}

public class RES_CHEAT_ADD_ITEM : RES_BASE
{
    public bool isSuccess;
    public RES_CHEAT_ADD_ITEM()
    {

    }
}

/// <summary>
/// Cheat request to open stages. The reply lists the affected StageInfo entries.
/// </summary>
public class REQ_CHEAT_OPEN_STAGE : REQ_BASE
{
    public string token;
    public int OpenTheme;
    public int Value;

    public REQ_CHEAT_OPEN_STAGE()
    {
        cmd = WebCmd.CHEAT_OPEN_STAGE;
    }
}

public class RES_CHEAT_OPEN_STAGE : RES_BASE
{
    public bool IsSuccess;
    public List<StageInfo> Stage;
    public RES_CHEAT_OPEN_STAGE()
    {

    }
}

/// <summary>
/// Sends a GuildBroadcast packet as a guild notice through the cheat command.
/// </summary>
public class REQ_CHEAT_SEND_GUILD_NOTICE : REQ_BASE
{
    public string token;
    public GuildBroadcast packet;
    public REQ_CHEAT_SEND_GUILD_NOTICE()
    {
        this.cmd = WebCmd.CHEAT_SEND_GUILD_NOTICE;
    }
}

public class RES_CHEAT_SEND_GUILD_NOTICE : RES_BASE
{
    public bool isSuccess;
    public RES_CHEAT_SEND_GUILD_NOTICE()
    {

    }
}

/// <summary>
/// Cheat request to post a message with an item list. ItemList is a field and stays null unless
/// set.
/// </summary>
public class REQ_CHEAT_SEND_MESSAGE : REQ_BASE
{
    public string NickName { set; get; }
    public string Message { set; get; }
    public List<BaseItem> ItemList;
    public int CharacterID { set; get; }
    public PostType MessageType { set; get; }

    public REQ_CHEAT_SEND_MESSAGE()
    {
        this.cmd = WebCmd.CHEAT_SEND_MESSAGE;
    }
}
public class RES_CHEAT_SEND_MESSAGE : RES_BASE
{
    public bool isSuccess;

    public RES_CHEAT_SEND_MESSAGE()
    {

    }
}

/// <summary>
/// Int-keyed value entry with an optional second value. ValueInfo(VInfo) converts it to the
/// string-keyed form.
/// </summary>
[System.Serializable]
public class VInfo
{
    public int ID { set; get; }
    public int Value { set; get; }
    public int Value2 { set; get; }

    public VInfo()
    {
        this.Value = 0;
    }
    public VInfo(int id)
    {
        this.ID = id;
        this.Value = 0;
    }
    public VInfo(int id, int value)
    {
        this.ID = id;
        this.Value = value;
    }
    public VInfo(int id, int value, int value2)
    {
        this.ID = id;
        this.Value = value;
        this.Value2 = value2;
    }
    /// <summary>
    /// Copies ID and Value from the source.
    /// </summary>
    public VInfo(VInfo value)
    {
        this.ID = value.ID;
        this.Value = value.Value;
    }
}

/// <summary>
/// Like VInfo but with a string Extra. The copy constructor copies all three members.
/// </summary>
[System.Serializable]
public class VInfoStr
{
    public int ID { set; get; }
    public int Value { set; get; }
    public string Extra { set; get; }

    public VInfoStr()
    {
    }
    public VInfoStr(int id, int value)
    {
        this.ID = id;
        this.Value = value;
    }
    public VInfoStr(int id, int value, string extra)
    {
        this.ID = id;
        this.Value = value;
        this.Extra = extra;
    }
    public VInfoStr(VInfoStr value)
    {
        this.ID = value.ID;
        this.Value = value.Value;
        this.Extra = value.Extra;
    }
}

/// <summary>
/// The int Extra variant. BaseEquipItem.Jewels holds these, and UseItemGemSlot reads their ID.
/// </summary>
[System.Serializable]
public class VInfoInt
{
    public int ID { set; get; }
    public int Value { set; get; }
    public int Extra { set; get; }

    public VInfoInt()
    {
    }
    public VInfoInt(int id, int value)
    {
        this.ID = id;
        this.Value = value;
    }
    public VInfoInt(int id, int value, int extra)
    {
        this.ID = id;
        this.Value = value;
        this.Extra = extra;
    }
    public VInfoInt(VInfoInt value)
    {
        this.ID = value.ID;
        this.Value = value.Value;
        this.Extra = value.Extra;
    }
}

/// <summary>
/// Variant with a DateTime. Constructors that take no date leave Date at default(DateTime), which
/// is DateTime.MinValue.
/// </summary>
[System.Serializable]
public class VInfoDate
{
    public int ID { set; get; }
    public int Value { set; get; }
    public DateTime Date { set; get; }

    public VInfoDate()
    {
        this.Value = 0;
    }
    public VInfoDate(int id)
    {
        this.ID = id;
        this.Value = 0;
    }
    public VInfoDate(int id, int value)
    {
        this.ID = id;
        this.Value = value;
    }
    public VInfoDate(int id, int value, DateTime date)
    {
        this.ID = id;
        this.Value = value;
        this.Date = date;
    }
    public VInfoDate(VInfoDate value)
    {
        this.ID = value.ID;
        this.Value = value.Value;
        this.Date = value.Date;
    }
}

/// <summary>
/// Pairs a long ID with an int array.
/// </summary>
[System.Serializable]
public class VInfoArr
{
    public long ID { set; get; }
    public int[] Value { set; get; }

    public VInfoArr()
    {
    }
    public VInfoArr(long id)
    {
        this.ID = id;
    }
    /// <summary>
    /// With no extra arguments, Value stays null rather than becoming an empty array. For example,
    /// new VInfoArr(5, 3, 7) gives ID 5 and Value {3, 7}.
    /// </summary>
    public VInfoArr(long id, params int[] values)
    {
        this.ID = id;
        if(0 < values.Length)
        {
            // A new array is filled element by element, so later writes to the caller's array do
            // not show up here.
            this.Value = new int[values.Length];
            for(short i=0; i<values.Length; ++i)
            {
                this.Value[i] = values[i];
            }
        }
    }
    public VInfoArr(VInfoArr data)
    {
        this.ID = data.ID;
        // A null Value in the source, which happens whenever it was built with the id-only or
        // parameterless constructor, leaves the copy's Value null. An empty array is not copied
        // either, so the copy's Value stays null.
        if (null != data.Value && 0 < data.Value.Length)
        {
            this.Value = new int[data.Value.Length];
            for (short i = 0; i < data.Value.Length; ++i)
            {
                this.Value[i] = data.Value[i];
            }
        }
    }
}

/// <summary>
/// Every constructor creates ValueList, so it is never null right after construction.
/// </summary>
[System.Serializable]
public class VInfoStrList
{
    public int ID { set; get; }
    public List<string> ValueList { set; get; }

    public VInfoStrList()
    {
        this.ValueList = new List<string>();
    }
    public VInfoStrList(int id)
    {
        this.ID = id;
        this.ValueList = new List<string>();
    }
    /// <summary>
    /// A null source list yields an empty list, not null. Strings are added one by one into a new
    /// list that does not share storage with the source.
    /// </summary>
    public VInfoStrList(VInfoStrList value)
    {
        this.ID = value.ID;
        this.ValueList = new List<string>();
        if(null != value.ValueList)
        {
            foreach(string i in value.ValueList)
            {
                this.ValueList.Add(i);
            }
        }
    }
}

/// <summary>
/// Same pattern as VInfoStrList, but for int values.
/// </summary>
[System.Serializable]
public class VInfoI32List
{
    public int ID { set; get; }
    public List<int> ValueList { set; get; }

    public VInfoI32List()
    {
        this.ValueList = new List<int>();
    }
    public VInfoI32List(int id)
    {
        this.ID = id;
        this.ValueList = new List<int>();
    }
    public VInfoI32List(VInfoI32List value)
    {
        this.ID = value.ID;
        this.ValueList = new List<int>();
        if (null != value.ValueList)
        {
            foreach (int i in value.ValueList)
            {
                this.ValueList.Add(i);
            }
        }
    }
}

/// <summary>
/// Same pattern as VInfoStrList, but for long values. The ID stays an int.
/// </summary>
[System.Serializable]
public class VInfoI64List
{
    public int ID { set; get; }
    public List<long> ValueList { set; get; }

    public VInfoI64List()
    {
        this.ValueList = new List<long>();
    }
    public VInfoI64List(int id)
    {
        this.ID = id;
        this.ValueList = new List<long>();
    }
    public VInfoI64List(VInfoI64List value)
    {
        this.ID = value.ID;
        this.ValueList = new List<long>();
        if (null != value.ValueList)
        {
            foreach (long i in value.ValueList)
            {
                this.ValueList.Add(i);
            }
        }
    }
}

/// <summary>
/// Stat entry pairing an int ID with a float value. BaseEquipItem uses it for its main ability,
/// extra abilities and attribute.
/// </summary>
[System.Serializable]
public class StatV
{
    public int ID { set; get; }
    public float Value { set; get; }

    public StatV()
    {

    }
    public StatV(int id, float value)
    {
        this.ID = id;
        this.Value = value;
    }
    public StatV(StatV stat)
    {
        this.ID = stat.ID;
        this.Value = stat.Value;
    }
}

/// <summary>
/// Stat entry with an int Extra, convertible to and from the string-keyed RStatInfo.
/// </summary>
[System.Serializable]
public class RStatV
{
    public int ID { set; get; }
    public float Value { set; get; }
    public int Extra { set; get; }

    public RStatV()
    {

    }
    public RStatV(int id, float value)
    {
        this.ID = id;
        this.Value = value;
    }
    public RStatV(int id, float value, int extra)
    {
        this.ID = id;
        this.Value = value;
        this.Extra = extra;
    }
    public RStatV(RStatV r_stat)
    {
        this.ID = r_stat.ID;
        this.Value = r_stat.Value;
        this.Extra = r_stat.Extra;
    }
    public RStatV(RStatInfo stat)
    {
        // Convert.ToInt32 returns 0 for a null ID and throws FormatException for text that is not
        // an integer.
        this.ID = Convert.ToInt32(stat.ID);
        this.Value = stat.value;
        this.Extra = stat.extra;
    }

    /// <summary>
    /// The reverse conversion writes ID as its decimal text. For example, RStatV(12, 1.5f, 3)
    /// becomes RStatInfo("12", 1.5, 3), and converting that back gives the same three values.
    /// </summary>
    public RStatInfo ToRStatInfo()
    {
        RStatInfo result = new RStatInfo();
        result.ID = this.ID.ToString();
        result.value = this.Value;
        result.extra = this.Extra;

        return result;
    }
}

/// <summary>
/// Int-keyed skill entry. It has a level, a rune list, a type index, an unlock level and an
/// equipped book. CSkillV(CSkill) and ToCSkill convert to and from CSkill, which keeps only ID,
/// level and runes.
/// </summary>
[System.Serializable]
public class CSkillV
{
    public int ID { set; get; }
    public short Lv { set; get; }
    public List<VInfo> Rune { set; get; }
    public short TypeIndex { set; get; }
    public short UnlockLv { set; get; }
    public long SecretBookID { set; get; } //(장착된) 비급서 ID
    public SecretBook BookInfo { set; get;  }

    public CSkillV()
    {
        this.Rune = new List<VInfo>();
    }
    public CSkillV(int id, short lv)
    {
        this.ID = id;
        this.Lv = lv;
        this.Rune = new List<VInfo>();
        this.SecretBookID = 0;
    }
    public CSkillV(int id, short lv, List<VInfo> rune)
    {
        this.ID = id;
        this.Lv = lv;
        this.Rune = rune;
        this.SecretBookID = 0;
    }
    /// <summary>
    /// This overload leaves Rune null. The copy constructor and ToCSkill both check for a null Rune
    /// before reading it.
    /// </summary>
    public CSkillV(int id, short lv, short typeIndex, short unlockLv)
    {
        this.ID = id;
        this.Lv = lv;
        this.TypeIndex = typeIndex;
        this.UnlockLv = unlockLv;
        this.SecretBookID = 0;
    }
    public CSkillV(int id, short lv, short typeIndex, short unlockLv, long secretBookID)
    {
        this.ID = id;
        this.Lv = lv;
        this.TypeIndex = typeIndex;
        this.UnlockLv = unlockLv;
        this.Rune = new List<VInfo>();
        this.SecretBookID = secretBookID;
    }
    /// <summary>
    /// The rune list is stored as given, not copied, so the caller and this skill share the same
    /// list.
    /// </summary>
    public CSkillV(int id, short lv, short typeIndex, short unlockLv, List<VInfo> rune)
    {
        this.ID = id;
        this.Lv = lv;
        this.TypeIndex = typeIndex;
        this.UnlockLv = unlockLv;
        this.Rune = rune;
        this.SecretBookID = 0;
    }
    public CSkillV(int id, short lv, short typeIndex, short unlockLv, List<VInfo> rune, long secretBookID)
    {
        this.ID = id;
        this.Lv = lv;
        this.TypeIndex = typeIndex;
        this.UnlockLv = unlockLv;
        this.Rune = rune;
        this.SecretBookID = secretBookID;
    }
    /// <summary>
    /// Each rune is rebuilt as a new VInfo, so editing the copy's runes leaves the source
    /// untouched. BookInfo is assigned by reference, so both skills point at the same SecretBook.
    /// </summary>
    public CSkillV(CSkillV skill)
    {
        this.ID = skill.ID;
        this.Lv = skill.Lv;
        this.TypeIndex = skill.TypeIndex;
        this.UnlockLv = skill.UnlockLv;
        this.Rune = new List<VInfo>();
        if (null != skill.Rune)
        {
            foreach (VInfo i in skill.Rune)
            {
                this.Rune.Add(new VInfo(i));
            }
        }
        this.SecretBookID = skill.SecretBookID;
        this.BookInfo = skill.BookInfo;
    }
    /// <summary>
    /// The string ID and each rune's string ID are parsed with Convert.ToInt32, and Lv is narrowed
    /// from int to short. TypeIndex, UnlockLv and SecretBookID keep their default 0 and BookInfo
    /// stays null, because CSkill has no such members.
    /// </summary>
    public CSkillV(CSkill skill)
    {
        this.ID = Convert.ToInt32(skill.ID);
        this.Lv = (short)skill.Lv;
        this.Rune = new List<VInfo>();
        if (null != skill.Rune)
        {
            foreach (ValueInfo i in skill.Rune)
            {
                this.Rune.Add(new VInfo(Convert.ToInt32(i.ID), i.value));
            }
        }
    }

    /// <summary>
    /// Delegates to the copy constructor, so it follows the same copying rules.
    /// </summary>
    public CSkillV Clone()
    {
        return new CSkillV(this);
    }

    /// <summary>
    /// Only ID, Lv and runes carry over, because CSkill has nothing for type index, unlock level or
    /// book. IDs become decimal text; for example, skill 301 with rune (5, 2) becomes "301" with
    /// rune ("5", 2).
    /// </summary>
    public CSkill ToCSkill()
    {
        CSkill result = new CSkill();
        result.ID = this.ID.ToString();
        result.Lv = this.Lv;
        result.Rune = new List<ValueInfo>();
        if (null != this.Rune)
        {
            foreach (VInfo i in this.Rune)
            {
                result.Rune.Add(new ValueInfo(i.ID.ToString(), i.Value));
            }
        }

        return result;
    }
}

/// <summary>
/// Generic item entry with a numeric type, ID, value and belong flag. The copy constructor copies
/// all four.
/// </summary>
[System.Serializable]
public class BaseItem
{
    public int Type { set; get; }
    public int ID { set; get; }
    public int Value { set; get; }
    public short belong { set; get; }

    public BaseItem()
    {
        this.Value = 0;
    }
    public BaseItem(int id)
    {
        this.ID = id;
    }
    public BaseItem(int id, int value)
    {
        this.ID = id;
        this.Value = value;
    }
    public BaseItem(int type, int id, int value)
    {
        this.Type = type;
        this.ID = id;
        this.Value = value;
    }
    public BaseItem(BaseItem item)
    {
        this.Type = item.Type;
        this.ID = item.ID;
        this.Value = item.Value;
        this.belong = item.belong;
    }
}
/// <summary>
/// Item subtype whose Type is set to 7 by every constructor. The copy constructor also writes 7
/// instead of reading the source's Type. UniqueID is a long instance ID, and ID holds the table ID
/// passed as tableID.
/// </summary>
[System.Serializable]
public class SecretBook : BaseItem
{
    public long UniqueID { set; get; }
    public int Percent { set; get; }
    public int LifeTime { set; get; }

    public SecretBook()
    {
        this.Type = 7;
    }
    public SecretBook(long uniqueID)
    {
        this.Type = 7;
        this.UniqueID = uniqueID;
    }
    public SecretBook(long uniqueID, int tableID)
    {
        this.Type = 7;
        this.UniqueID = uniqueID;
        this.ID = tableID;
    }
    public SecretBook(SecretBook data)
    {
        this.Type = 7;
        this.UniqueID = data.UniqueID;
        this.ID = data.ID;
        this.Percent = data.Percent;
        this.LifeTime = data.LifeTime;
        this.Value = data.Value;
        this.belong = data.belong;
    }
}
/// <summary>
/// Constructors that take an ID default Grade to 2 and ResetCnt to 0, while the parameterless one
/// leaves Grade at 0. For example, new QuestData(5) gives Value 0, Grade 2 and ResetCnt 0.
/// </summary>
public class QuestData
{
    public int ID { set; get; }
    public int Value { set; get; }
    public int Grade { set; get; }
    public int ResetCnt { set; get; }

    public QuestData()
    {
    }
    public QuestData(int _id)
    {
        this.ID = _id;
        this.Value = 0;
        this.Grade = 2;
        this.ResetCnt = 0;
    }
    public QuestData(int _id, int _value)
    {
        this.ID = _id;
        this.Value = _value;
        this.Grade = 2;
        this.ResetCnt = 0;
    }
    public QuestData(int _id, int _value, int _grade)
    {
        this.ID = _id;
        this.Value = _value;
        this.Grade = _grade;
        this.ResetCnt = 0;
    }
    public QuestData(int _id, int _value, int _grade, int _resetCnt)
    {
        this.ID = _id;
        this.Value = _value;
        this.Grade = _grade;
        this.ResetCnt = _resetCnt;
    }
    public QuestData(QuestData _data)
    {
        this.ID = _data.ID;
        this.Value = _data.Value;
        this.Grade = _data.Grade;
        this.ResetCnt = _data.ResetCnt;
    }
}

/// <summary>
/// Minimal ID and value pair with no defaults beyond zero.
/// </summary>
public class ScQuestData
{
    public int ID { set; get; }
    public int Value { set; get; }

    public ScQuestData()
    {
    }
    public ScQuestData(int _id, int _value)
    {
        this.ID = _id;
        this.Value = _value;
    }
}


/// <summary>
/// Equipment instance. ID is a long instance key and ItemID is the int item kind. Every constructor
/// creates RandomAbility, Attribute and Jewels, but MainAbility and Abilitys stay null unless
/// copied or assigned.
/// </summary>
[System.Serializable]
public class BaseEquipItem
{
    public long ID { set; get; }
    public int ItemID { set; get; }
    public int QualityGrade { set; get; }
    public int ItemLevel { set; get; }
    public int EquipType { set; get; }
    public int ItemExp { set; get; }
    public StatV MainAbility { set; get; }
    public float Maxdamage { set; get; }
    public List<StatV> Abilitys { set; get; }
    public List<RStatV> RandomAbility { set; get; }
    public StatV Attribute { set; get; }
    public int JobType { set; get; }
    public List<VInfoInt> Jewels { set; get; }
    public short belong { set; get; } //1: 캐릭터들 겹침 방지용 (0: 현재 캐릭터 장착, 1: 클라단에서 모든 캐릭슬롯 착용중으로 식별, -1: 장착된 아이템 x, 보관함, 슬롯 캐릭터 착용중)
    public int enchant_level { set; get; }
    public bool RemoveLock { set; get; }  
    public BaseEquipItem()
    {
        this.RandomAbility = new List<RStatV>();
        this.Attribute = new StatV();
        this.Jewels = new List<VInfoInt>();
    }
    /// <summary>
    /// The int overload puts the same number in both ID and ItemID, while the long overload below
    /// sets only ID. So new BaseEquipItem(5) gives ID 5 and ItemID 5, but new BaseEquipItem(5L)
    /// leaves ItemID 0.
    /// </summary>
    public BaseEquipItem(int id)
    {
        this.ID = id;
        this.ItemID = id;
        this.RandomAbility = new List<RStatV>();
        this.Attribute = new StatV();
        this.Jewels = new List<VInfoInt>();
    }
    public BaseEquipItem(long id)
    {
        this.ID = id;
        this.RandomAbility = new List<RStatV>();
        this.Attribute = new StatV();
        this.Jewels = new List<VInfoInt>();
    }
    /// <summary>
    /// Takes the instance key and the item kind separately.
    /// </summary>
    public BaseEquipItem(long guid, int id)
    {
        this.ID = guid;
        this.ItemID = id;
        this.RandomAbility = new List<RStatV>();
        this.Attribute = new StatV();
        this.Jewels = new List<VInfoInt>();
    }
    public BaseEquipItem(long id, int itemID, int itemLv, int itemExp )
    {
        this.ID = id;
        this.ItemID = itemID;
        this.ItemLevel = itemLv;
        this.ItemExp = itemExp;
        this.RandomAbility = new List<RStatV>();
        this.Attribute = new StatV();
        this.Jewels = new List<VInfoInt>();
    }
    public BaseEquipItem(long id, int itemID, int itemLv, int itemExp, int equipType )
    {
        this.ID = id;
        this.ItemID = itemID;
        this.ItemLevel = itemLv;
        this.ItemExp = itemExp;
        this.EquipType = equipType;
        this.RandomAbility = new List<RStatV>();
        this.Attribute = new StatV();
        this.Jewels = new List<VInfoInt>();
    }
    /// <summary>
    /// Builds new nested objects for every stat, random stat and jewel, so the copy shares no
    /// mutable parts with the source. A null MainAbility or Attribute in the source stays null
    /// here, while Abilitys, RandomAbility and Jewels always come out as lists, empty if the source
    /// had none.
    /// </summary>
    public BaseEquipItem(BaseEquipItem equip)
    {
        this.ID = equip.ID;
        this.ItemID = equip.ItemID;
        this.QualityGrade = equip.QualityGrade;
        this.ItemLevel = equip.ItemLevel;
        this.EquipType = equip.EquipType;
        this.ItemExp = equip.ItemExp;
        if (null != equip.MainAbility)
        {
            this.MainAbility = new StatV(equip.MainAbility);
        }
        this.Maxdamage = equip.Maxdamage;
        this.Abilitys = new List<StatV>();
        if (null != equip.Abilitys)
        {
            foreach (StatV i in equip.Abilitys)
            {
                this.Abilitys.Add(new StatV(i));
            }
        }
        this.RandomAbility = new List<RStatV>();
        if (null != equip.RandomAbility)
        {
            foreach (RStatV i in equip.RandomAbility)
            {
                this.RandomAbility.Add(new RStatV(i));
            }
        }
        if (null != equip.Attribute)
        {
            this.Attribute = new StatV(equip.Attribute);
        }
        this.JobType = equip.JobType;
        this.Jewels = new List<VInfoInt>();
        if (null != equip.Jewels)
        {
            foreach (VInfoInt i in equip.Jewels)
            {
                this.Jewels.Add(new VInfoInt(i));
            }
        }
        this.RemoveLock = equip.RemoveLock;
        this.enchant_level = equip.enchant_level;
    }

    /// <summary>
    /// Starts from the parameterless constructor, which already created an Attribute. So when this
    /// item's Attribute is null, the clone gets an empty StatV instead of null, unlike the copy
    /// constructor.
    /// </summary>
    public BaseEquipItem Clone()
    {
        BaseEquipItem result = new BaseEquipItem();
        result.ID = this.ID;
        result.ItemID = this.ItemID;
        result.QualityGrade = this.QualityGrade;
        result.ItemLevel = this.ItemLevel;
        result.EquipType = this.EquipType;
        result.ItemExp = this.ItemExp;
        result.RemoveLock = this.RemoveLock;
        result.enchant_level = this.enchant_level;
        if (null != this.MainAbility)
        {
            // Rebuilt from ID and Value, which gives the same result as the StatV copy
            // constructor.
            result.MainAbility = new StatV(this.MainAbility.ID, this.MainAbility.Value);
        }
        result.Maxdamage = this.Maxdamage;
        result.Abilitys = new List<StatV>();
        if (null != this.Abilitys)
        {
            foreach (StatV i in this.Abilitys)
            {
                result.Abilitys.Add(new StatV(i));
            }
        }
        result.RandomAbility = new List<RStatV>();
        if (null != this.RandomAbility)
        {
            foreach (RStatV i in this.RandomAbility)
            {
                result.RandomAbility.Add(new RStatV(i));
            }
        }
        if (null != this.Attribute)
        {
            result.Attribute = new StatV(this.Attribute.ID, this.Attribute.Value);
        }
        result.JobType = this.JobType;
        result.Jewels = new List<VInfoInt>();
        if (null != this.Jewels)
        {
            foreach (VInfoInt i in this.Jewels)
            {
                result.Jewels.Add(new VInfoInt(i));
            }
        }

        return result;
    }
    /// <summary>
    /// Counts jewel entries whose ID is above zero and treats 0 or a negative ID as an empty
    /// socket. For example, jewel IDs {0, 15, -1, 8} give 2. Every constructor creates Jewels, but
    /// if it is set to null, the Count access throws.
    /// </summary>
    public int UseItemGemSlot()
    {
        int result = 0;
        for(int i = 0; i < this.Jewels.Count; ++i)
        {
            if(0 < this.Jewels[i].ID)
            {
                result++;
            }
        }

        return result;
    }
}

/// <summary>
/// Ticket entry with a count and a last-use time. It has no constructors, so an unset LastUseTime
/// is DateTime.MinValue.
/// </summary>
[System.Serializable]
public class RefillTicket
{
    public int ID { set; get; }
    public int Value { set; get; }
    public DateTime LastUseTime { set; get; }
}

/// <summary>
/// String-keyed counterpart of VInfo, using the lowercase value property.
/// </summary>
[System.Serializable]
public class ValueInfo
{
    public string ID { set; get; }
    public int value { set; get; }

    public ValueInfo()
    {

    }
    public ValueInfo(string id, int value)
    {
        this.ID = id;
        this.value = value;
    }
    public ValueInfo(ValueInfo value)
    {
        this.ID = value.ID;
        this.value = value.value;
    }
    /// <summary>
    /// The int ID is written as decimal text, and only ID and Value are taken from the VInfo.
    /// </summary>
    public ValueInfo(VInfo value)
    {
        this.ID = value.ID.ToString();
        this.value = value.Value;
    }
}

/// <summary>
/// Adds a string extra to the string-keyed pair. The two-argument constructor leaves extra null.
/// </summary>
[System.Serializable]
public class ValueInfoEX
{
    public string ID { set; get; }
    public int value { set; get; }
    public string extra { set; get; }

    public ValueInfoEX()
    {

    }
    public ValueInfoEX(string id, int value)
    {
        this.ID = id;
        this.value = value;
    }
    public ValueInfoEX(string id, int value, string extra)
    {
        this.ID = id;
        this.value = value;
        this.extra = extra;
    }
}

/// <summary>
/// Same shape as ValueInfoEX, but with an int extra that defaults to 0.
/// </summary>
[System.Serializable]
public class ValueInfoIEX
{
    public string ID { set; get; }
    public int value { set; get; }
    public int extra { set; get; }

    public ValueInfoIEX()
    {

    }
    public ValueInfoIEX(string id, int value)
    {
        this.ID = id;
        this.value = value;
    }
    public ValueInfoIEX(string id, int value, int extra)
    {
        this.ID = id;
        this.value = value;
        this.extra = extra;
    }
}

/// <summary>
/// String-keyed counterpart of StatV.
/// </summary>
[System.Serializable]
public class StatInfo
{
    public string ID { set; get; }
    public float value { set; get; }

    public StatInfo()
    {

    }
    public StatInfo(string id, float value)
    {
        this.ID = id;
        this.value = value;
    }
    public StatInfo(StatInfo stat)
    {
        this.ID = stat.ID;
        this.value = stat.value;
    }
}

/// <summary>
/// String-keyed counterpart of RStatV. RStatV.ToRStatInfo and the RStatV(RStatInfo) constructor
/// convert between the two.
/// </summary>
[System.Serializable]
public class RStatInfo
{
    public string ID { set; get; }
    public float value { set; get; }
    public int extra { set; get; }

    public RStatInfo()
    {

    }
    public RStatInfo(string id, float value)
    {
        this.ID = id;
        this.value = value;
    }
    public RStatInfo(string id, float value, int extra)
    {
        this.ID = id;
        this.value = value;
        this.extra = extra;
    }
}

/// <summary>
/// String-keyed skill entry with an int level and ValueInfo runes. CSkillV converts it to and from
/// its int-keyed form.
/// </summary>
[System.Serializable]
public class CSkill
{
    public string ID { set; get; }
    public int Lv { set; get; }
    public List<ValueInfo> Rune { set; get; }

    public CSkill()
    {
        this.Rune = new List<ValueInfo>();
    }
    public CSkill(string id, int lv)
    {
        this.ID = id;
        this.Lv = lv;
        this.Rune = new List<ValueInfo>();
    }
    /// <summary>
    /// The rune list is kept by reference, so the caller and this skill share it.
    /// </summary>
    public CSkill(string id, int lv, List<ValueInfo> rune)
    {
        this.ID = id;
        this.Lv = lv;
        this.Rune = rune;
    }
    /// <summary>
    /// Every rune is copied into a new ValueInfo, and a null source list yields an empty one.
    /// </summary>
    public CSkill(CSkill skill)
    {
        this.ID = skill.ID;
        this.Lv = skill.Lv;
        this.Rune = new List<ValueInfo>();
        if (null != skill.Rune)
        {
            skill.Rune.ForEach(ele => { this.Rune.Add(new ValueInfo(ele)); });
        }
    }
    /// <summary>
    /// The short level widens to int without loss. Each VInfo rune becomes a ValueInfo with its ID
    /// as text and its Value.
    /// </summary>
    public CSkill(CSkillV skill)
    {
        this.ID = skill.ID.ToString();
        this.Lv = skill.Lv;
        this.Rune = new List<ValueInfo>();
        if (null != skill.Rune)
        {
            skill.Rune.ForEach(ele => { this.Rune.Add(new ValueInfo(ele)); });
        }
    }

    /// <summary>
    /// The (ID, Lv) constructor already creates a rune list, which is then replaced by a new one.
    /// Runes are copied entry by entry, so the clone does not share them with the source.
    /// </summary>
    public CSkill Clone()
    {
        CSkill result = new CSkill(this.ID, this.Lv);
        result.Rune = new List<ValueInfo>();
        foreach(ValueInfo i in this.Rune)
        {
            result.Rune.Add(new ValueInfo(i.ID, i.value));
        }
        
        return result;
    }
}
