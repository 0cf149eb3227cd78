/*
 * Parses one safe zone row into a region code, a zone type, a circle centre with its distance, and
 * up to six polygon points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TableDataSafeZone : ITableData
{
    public int regionCode;
    public SafeZoneType safeZoneType;
    public Vector2 circle;
    public float circleDistance;
    public List<Vector2> lstPoint = new List<Vector2>();

    public TableDataSafeZone()
    {

    }
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Cells are taken by direct array indexing. The highest column read is 18, so a row with
        // fewer than 19 cells throws IndexOutOfRangeException.
        reference_code = TableParserUtility.GetString(node[(int)COLUMN.INDEX]);
        reference_id = TableParserUtility.GetInt(node[(int)COLUMN.INDEX]);
        regionCode = TableParserUtility.GetInt(node[(int)COLUMN.REGION_CODE]);
        safeZoneType = (SafeZoneType)TableParserUtility.GetInt(node[(int)COLUMN.SAFEZONE_TYPE]);
        circle = new Vector2(TableParserUtility.GetFloat(node[(int)COLUMN.CIRCLE_X]), TableParserUtility.GetFloat(node[(int)COLUMN.CIRCLE_Y]));
        circleDistance = TableParserUtility.GetFloat(node[(int)COLUMN.CIRCLE_DISTANCE]);

        Vector2 vec2 = Vector2.zero;
        // Six points sit in x, y pairs starting at POINT1_X, which is 7: i = 0 reads columns 7 and
        // 8, and i = 5 reads 17 and 18. A point equal to (0, 0) is skipped, so blank slots drop
        // out and lstPoint keeps the rest in column order.
        for (int i = 0; i < 6; ++i)
        {
            vec2 = new Vector2(TableParserUtility.GetFloat(node[(int)COLUMN.POINT1_X + i * 2]), TableParserUtility.GetFloat(node[(int)COLUMN.POINT1_Y + i * 2]));
            if (vec2.Equals(Vector2.zero)) continue;
            lstPoint.Add(vec2);
        }

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

#region Enum 인덱스
    /// <summary>
    /// WORLDMAP_ID, column 2, is never read, but it keeps SAFEZONE_TYPE at 3 and the later columns
    /// in place.
    /// </summary>
    private enum COLUMN
    {
        INDEX,
        REGION_CODE,
        WORLDMAP_ID,
        SAFEZONE_TYPE,
        CIRCLE_X,
        CIRCLE_Y,
        CIRCLE_DISTANCE,
        POINT1_X,
        POINT1_Y,
    };

#endregion
}
