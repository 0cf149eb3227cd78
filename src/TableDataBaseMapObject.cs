/*
 * Parses a map-object row into a two-key record. reference_id and reference_code come from the
 * base group column (1), while two_key comes from the row's own index column (0). The rest of the
 * row gives the object's type, name, portal id, material type and count, and the layout values for
 * its icon, area image and name tag. two_key is filled by boxing the parsed int and unboxing it as
 * TWO_KEY, which throws InvalidCastException for TWO_KEY types such as long or float.
 */
using System.Text;

public class TableDataBaseMapObject<TWO_KEY> : ITableDataTwokey<TWO_KEY> where TWO_KEY : struct
{
    public int object_type;
    public string name;
    public int world_potal_id;


    public int material_type;
    public int material_type_count;

    public string icon;
    public float icon_scale_x;
    public float icon_scale_y;
    public string area_imgae;
    public float area_image_offset_x;
    public float area_image_offset_y;
    public float area_image_rotation_z;
    public float area_image_scale_x;
    public float area_image_scale_y;
    public string name_tag_id;
    public float name_tag_offset_x;
    public float name_tag_offset_y;
    public int node_index;

    /// <summary>
    /// Values after WORLD_POTAL_ID = 4 run on implicitly, so MATERIAL_TYPE is 5, ICON 7, AREA_IMAGE
    /// 10, NAME_TAG_ID 16 and NODE_INDEX 19.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,
        BASE_GROUP_ID = 1,
        OBJECT_TYPE = 2,
        NAME = 3,
        WORLD_POTAL_ID = 4,
        MATERIAL_TYPE,
        MATERIAL_TYPE_COUNT,
        ICON,
        ICON_SCALE_X,
        ICON_SCALE_Y,
        AREA_IMAGE,
        AREA_IMAGE_OFFSET_X,
        AREA_IMAGE_OFFSET_Y,
        AREA_IMAGE_ROTATION_Z,
        AREA_IMAGE_SCALE_X,
        AREA_IMAGE_SCALE_Y,
        NAME_TAG_ID,
        NAME_TAG_OFFSET_X,
        NAME_TAG_OFFSET_Y,
        NODE_INDEX
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override TWO_KEY two_key { get; set; }
    /// <summary>
    /// Parse never sets two_key_start or two_key_end, so they stay 0 after it.
    /// </summary>
    public override int two_key_start { get; set; }

    public override int two_key_end { get; set; }
    public override ITableDataTwokey<TWO_KEY> Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.BASE_GROUP_ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.BASE_GROUP_ID);
        // For example, a row whose column 0 reads 12 and column 1 reads 3 yields reference_id 3
        // and two_key 12.
        two_key = (TWO_KEY)(object)TableParserUtility.GetInt(node, (int)COLUMN.INDEX);

        object_type = TableParserUtility.GetInt(node, (int)COLUMN.OBJECT_TYPE);
        name = TableParserUtility.GetString(node, (int)COLUMN.NAME);
        world_potal_id = TableParserUtility.GetInt(node, (int)COLUMN.WORLD_POTAL_ID);
        material_type = TableParserUtility.GetInt(node, (int)COLUMN.MATERIAL_TYPE);

        material_type_count = TableParserUtility.GetInt(node, (int)COLUMN.MATERIAL_TYPE_COUNT);

        icon = TableParserUtility.GetString(node, (int)COLUMN.ICON);
        icon_scale_x = TableParserUtility.GetFloat(node, (int)COLUMN.ICON_SCALE_X);
        icon_scale_y = TableParserUtility.GetFloat(node, (int)COLUMN.ICON_SCALE_Y);
        // area_imgae holds the AREA_IMAGE column.
        area_imgae = TableParserUtility.GetString(node, (int)COLUMN.AREA_IMAGE);
        area_image_offset_x = TableParserUtility.GetFloat(node, (int)COLUMN.AREA_IMAGE_OFFSET_X);
        area_image_offset_y = TableParserUtility.GetFloat(node, (int)COLUMN.AREA_IMAGE_OFFSET_Y);
        area_image_rotation_z = TableParserUtility.GetFloat(node, (int)COLUMN.AREA_IMAGE_ROTATION_Z);
        area_image_scale_x = TableParserUtility.GetFloat(node, (int)COLUMN.AREA_IMAGE_SCALE_X);
        area_image_scale_y = TableParserUtility.GetFloat(node, (int)COLUMN.AREA_IMAGE_SCALE_Y);
        name_tag_id = TableParserUtility.GetString(node, (int)COLUMN.NAME_TAG_ID);
        name_tag_offset_x = TableParserUtility.GetFloat(node, (int)COLUMN.NAME_TAG_OFFSET_X);
        name_tag_offset_y = TableParserUtility.GetFloat(node, (int)COLUMN.NAME_TAG_OFFSET_Y);
        node_index = TableParserUtility.GetInt(node, (int)COLUMN.NODE_INDEX);

        return this;
    }

    public override ITableDataTwokey<TWO_KEY> Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
