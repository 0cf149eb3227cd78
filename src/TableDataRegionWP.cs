/// <summary>
/// Holds one row of the region waypoint table: a departure and an arrival point, each a region code
/// plus x and z, with a description, a field type, a name tag and a three-axis offset.
/// </summary>
public class TableDataRegionWP : ITableData
{
    /// <summary>
    /// Departure and arrival positions carry only x and z, with no height, unlike the offset below,
    /// which has x, y and z.
    /// </summary>
    public int departure_region_code;
    public float departure_x;
    public float departure_z;
    public int arrival_region_code;
    public float arrival_x;
    public float arrival_z;
    public string desc;
    public int fieldtype;
    public string nametag;
    public float Offset_x;
    public float Offset_y;
    public float Offset_z;

    public TableDataRegionWP() { }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        departure_region_code = TableParserUtility.GetInt(node, (int)COLUMN.DEPARTURE_REGION_CODE);
        departure_x = TableParserUtility.GetFloat(node, (int)COLUMN.DEPARTURE_X);
        departure_z = TableParserUtility.GetFloat(node, (int)COLUMN.DEPARTURE_Z);
        arrival_region_code = TableParserUtility.GetInt(node, (int)COLUMN.ARRIVAL_REGION_CODE);
        arrival_x = TableParserUtility.GetFloat(node, (int)COLUMN.ARRIVAL_X);
        arrival_z = TableParserUtility.GetFloat(node, (int)COLUMN.ARRIVAL_Z);
        desc = TableParserUtility.GetString(node, (int)COLUMN.DESC);
        fieldtype = TableParserUtility.GetInt(node, (int)COLUMN.FIELDTYPE);
        nametag = TableParserUtility.GetString(node, (int)COLUMN.NAMETAG);
        
        // OFFSET_X to OFFSET_Z are columns 10 to 12, directly after NAMETAG at 9.
        Offset_x = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_X);
        Offset_y = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_Y);
        Offset_z = TableParserUtility.GetFloat(node, (int)COLUMN.OFFSET_Z);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }


    /// <summary>
    /// Values run consecutively from INDEX at 0 to OFFSET_Z at 12, and Parse reads every member, so
    /// reordering members changes which cell feeds each field.
    /// </summary>
    private enum COLUMN
    {
        INDEX = 0,
        DEPARTURE_REGION_CODE,
        DEPARTURE_X,
        DEPARTURE_Z,
        ARRIVAL_REGION_CODE,
        ARRIVAL_X,
        ARRIVAL_Z,
        DESC,
        FIELDTYPE,
        NAMETAG,
        OFFSET_X,
        OFFSET_Y,
        OFFSET_Z
    };

}
