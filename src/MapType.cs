/// <summary>
/// Kind of a map (TableDataBaseMap.map_type); MAP_NORMAL 0 is an ordinary field map.
/// </summary>
public enum MapType
{
    MAP_NORMAL = 0,
}
