/*
 * Reads one monster row of nine columns, 0 to 8, into a key and a set of display names: image,
 * prefab, sprites and material. Column 0 gives both reference_id and reference_code. Parse returns
 * the filled instance, and the XmlNode overload changes nothing.
 */
using System.Text;
using UnityEngine;

public class TableDataBaseMonster : ITableData
{

    private enum COLUMN
    {
        INDEX = 0,  
        INDEX_CODE = 0,  
        NAME_KOR = 1, 
        ISFIXSKILL = 2,  
        IMAGE_NAME = 3, 
        PREFABNAME = 4, 
        SPRITE_NAME_1 = 5, 
        MATERIAL_NAME = 6,  
        SPRITE_NAME_DISPOSE = 7, 

        SPRITE_NAME_G = 8, 

        /// <summary>
        /// MAX is 9, the number of columns read; Parse doesn't compare the row length with it.
        /// </summary>
        MAX 
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }


    /// <summary>
    /// The properties below map in order to columns 1 to 8.
    /// </summary>
    public string name_kor { get; set; }
    public int isfixskill { get; set; }
    public string image_name { get; set; }
    public string prefabname { get; set; }
    public string sprite_name_1 { get; set; }
    public string material_name { get; set; }

    public string sprite_name_dispose { get; set; }
    public string sprite_name_g { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        // reference_code is read from the INDEX_CODE column, the same column as the index. It therefore
        // holds that column's text.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX_CODE);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        // isfixskill is the one numeric field besides the key; every other field is kept as text.
        isfixskill = TableParserUtility.GetInt(node, (int)COLUMN.ISFIXSKILL);
        image_name = TableParserUtility.GetString(node, (int)COLUMN.IMAGE_NAME);
        prefabname = TableParserUtility.GetString(node, (int)COLUMN.PREFABNAME);
        sprite_name_1 = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME_1);
        material_name = TableParserUtility.GetString(node, (int)COLUMN.MATERIAL_NAME);
        sprite_name_dispose = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME_DISPOSE);

        sprite_name_g = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME_G);
        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
