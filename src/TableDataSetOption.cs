/*
 * Parses one set option row: an option id and value, the set number as two_key, and up to eight
 * equipment slots. Parse reads the fixed columns, then passes each of the eight equipment cells to
 * SetConvertType. SetConvertType turns table codes into ItemKind values and appends them to
 * list_equip_types.
 */
using System.Collections.Generic;

public class TableDataSetOption<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public int option_id;
    public int option_value;
    public List<ItemKind> list_equip_types = new List<ItemKind>();

    public TableDataSetOption() { }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override TWO_KEY two_key { get; set; }
    public override int two_key_start { get; set; }
    public override int two_key_end { get; set; }
    public int index { get; set; }

    #region enum class COLUMN
    /// <summary>
    /// INDEX and INDEX_CODE are both 0. SET is 1, OPTION_TYPE 2 and OPTION_VALUE 3, and
    /// EQUIP_TYPE_1 to EQUIP_TYPE_8 are columns 4 to 11.
    /// </summary>
    enum COLUMN
    {
        INDEX = 0,
        INDEX_CODE = 0,
        SET,
        OPTION_TYPE,
        OPTION_VALUE,
        EQUIP_TYPE_1,
        EQUIP_TYPE_2,
        EQUIP_TYPE_3,
        EQUIP_TYPE_4,
        EQUIP_TYPE_5,
        EQUIP_TYPE_6,
        EQUIP_TYPE_7,
        EQUIP_TYPE_8,
        MAX
    };
    #endregion

    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        // reference_code, reference_id and index all come from column 0.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        index = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);

        // The set number becomes two_key through a boxed int, which unboxes only when TWO_KEY is
        // int; any other struct throws InvalidCastException.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.SET);
        option_id = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_TYPE);
        option_value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_VALUE);
        // List order follows column order. Because Parse appends, one parse of a new instance
        // yields at most eight entries.
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_1));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_2));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_3));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_4));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_5));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_6));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_7));
        SetConvertType(TableParserUtility.GetInt(node, (int)COLUMN.EQUIP_TYPE_8));

        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Codes 1 to 8 map to one ItemKind each; any other code, such as 0, adds nothing. Example:
    /// equipment cells 1, 3, 0, 0, 3, 0, 0, 0 give [WEAPON, ARMOR, ARMOR], since duplicates are
    /// kept.
    /// </summary>
    void SetConvertType(int _table_type)
    {

        switch (_table_type)
        {
            case 1: { list_equip_types.Add(ItemKind.WEAPON); } break;
            case 2: { list_equip_types.Add(ItemKind.HEAD); } break;
            case 3: { list_equip_types.Add(ItemKind.ARMOR); } break;
            case 4: { list_equip_types.Add(ItemKind.CLOAK); } break;
            case 5: { list_equip_types.Add(ItemKind.HANDS); } break;
            case 6: { list_equip_types.Add(ItemKind.BOOTS); } break;
            case 7: { list_equip_types.Add(ItemKind.NECKACE); } break;
            case 8: { list_equip_types.Add(ItemKind.RING); } break;
        }
    }
}
