/*
 * Base types for rows of game data tables. Each row type exposes an integer id and a string code
 * and fills itself from one record, either an XML node or an array of column strings. Parse
 * returns the row itself, so a caller can parse and store it in one expression. Three concrete row
 * types read column arrays by position through TableParserUtility: a resource row naming sprites
 * and a prefab, and two per-level stat rows, one with float values and one with integer costs. A
 * separate generic base describes rows keyed by a second struct value with a start and end range.
 */
using UnityEngine;

using System.Text;
using System.Xml;

public abstract class ITableData
{
    /// <summary>
    /// Every row type must provide storage for these; the concrete types here use auto-properties.
    /// </summary>
    public abstract int reference_id { get; set; }
    public abstract string reference_code { get; set; }

    // A row type overrides the overload its table is read with; the other returns the row unread.
    public virtual ITableData Parse(XmlNode node) { return this; }
    public virtual ITableData Parse(string[] node) { return this; }
}

public class ITableDataResources : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    public string spriteName { get; set; }
    public string sprite_square { get; set; }
    public string prefabName { get; set; }

    /// <summary>
    /// Column layout: 0 id, 1 code, 2 sprite name, 3 square sprite, 4 prefab name.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 1);
        spriteName = TableParserUtility.GetString(node, 2);
        sprite_square = TableParserUtility.GetString(node, 3);
        prefabName = TableParserUtility.GetString(node, 4);
        return this;
    }

   /// <summary>
   /// Rows of this type are read only from column arrays; an XML node leaves the row unchanged.
   /// </summary>
   public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}

public class TableDataAblity : ITableData
{
    public int level;
    public float attack;
    public float attackSpeed;
    public float defence;
    public float critical;
    public float moveSpeed;
    public float healthPoint;
    public float staminaPoint;
    public float manaPoint;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    /// <summary>
    /// Column 0 is read twice, as the code text and as the integer id, so the first column serves
    /// as both keys; columns 1 to 9 follow the field order from level to mana.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        level = TableParserUtility.GetInt(node, 1);
        attack = TableParserUtility.GetFloat(node, 2);
        attackSpeed = TableParserUtility.GetFloat(node, 3);
        defence = TableParserUtility.GetFloat(node, 4);
        critical = TableParserUtility.GetFloat(node, 5);
        moveSpeed = TableParserUtility.GetFloat(node, 6);
        healthPoint = TableParserUtility.GetFloat(node, 7);
        staminaPoint = TableParserUtility.GetFloat(node, 8);
        manaPoint = TableParserUtility.GetFloat(node, 9);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Maps a stat key to its value. Level has no key, and an unknown key, including one in a
    /// different case, returns 0. Example: "dp" returns defence.
    /// </summary>
    public float GetAttribute(string id)
    {
        switch(id)
        {
            case "atkDmg":          return attack;
            case "attack_speed":    return attackSpeed;
            case "dp":              return defence;
            case "criticalattack":  return critical;
            case "move_speed":      return moveSpeed;
            case "hp":              return healthPoint;
            case "mp":              return manaPoint;
            case "stm":             return staminaPoint;
        }

        return 0;
    }
}

public class TableDataAblityCost : ITableData
{
    public int level;
    public int attack;
    public int attackSpeed;
    public int defence;
    public int critical;
    public int moveSpeed;
    public int healthPoint;
    public int staminaPoint;
    public int manaPoint;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    /// <summary>
    /// Same column layout as TableDataAblity, read as integers instead of floats.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        level = TableParserUtility.GetInt(node, 1);
        attack = TableParserUtility.GetInt(node, 2);
        attackSpeed = TableParserUtility.GetInt(node, 3);
        defence = TableParserUtility.GetInt(node, 4);
        critical = TableParserUtility.GetInt(node, 5);
        moveSpeed = TableParserUtility.GetInt(node, 6);
        healthPoint = TableParserUtility.GetInt(node, 7);
        staminaPoint = TableParserUtility.GetInt(node, 8);
        manaPoint = TableParserUtility.GetInt(node, 9);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }
}


/// <summary>
/// Unlike ITableData, both Parse overloads are abstract, so every subclass must supply both; the
/// struct constraint keeps the second key a value type.
/// </summary>
public abstract class ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public abstract int reference_id { get; set; }
    public abstract string reference_code { get; set; }
    public abstract TWO_KEY two_key { get; set; }
    public abstract int two_key_start { get; set; }
    public abstract int two_key_end { get; set; }

    public abstract ITableDataTwokey<TWO_KEY> Parse(XmlNode node);
    public abstract ITableDataTwokey<TWO_KEY> Parse(string[] node);
}
