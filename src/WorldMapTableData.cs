/*
 * Plain data classes for the world map. They cover a bundle of base, region, world and world list
 * table records, the widget references for one NPC node, and per-NPC display settings such as
 * icon, area image and name tag transforms. There are also a quest location record and region and
 * world entries.
 */
using UnityEngine;

public class WorldMapTableData
{
    public TableDataBaseMap         baseMap;
    public TableDataRegionMap       regionMap;
    public TableDataWorld           worldMap;
    public TableDataWorldList       worldMapList;
}

public class NpcListItemData
{
    public int objType;
    public GameObject obj;
    public GameObject Button;
    public GameObject Eff;
    public TweenScale NodeTw;
    public UISprite Icon;
    public UISprite Area;
    public UILabel NameTag;
    public GameObject QuestIcon;

}

/// <summary>
/// Offsets, rotation and scales are separate floats per axis rather than vectors.
/// </summary>
public class baseMapNpcData
{
    public int id;
    public int tbIdx;
    public int obj_type;
    public int potal_id;
    public int wealth_type;
    public int wealty_count;
    public string name;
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
    public int node_idx;
};

/// <summary>
/// Groups an NPC id with a base, region and world map id.
/// </summary>
public class WorldmapQuestData
{
    public int Npc_Id;
    public int BaseMap_Id;
    public int RegionMap_Id;
    public int WorldMap_Id;
};

public class regionMapData
{
    public int id;
    public int node_no;
    public int limit_level;
    public string name;
    public string scene_name;
    public string bg;
    public string icon;
    public int min_lv;
    public int max_lv;
    public int type;
};

/// <summary>
/// Mirrors regionMapData, but has regionType and regionCode in place of scene_name and type.
/// </summary>
public class worldMapData
{
    public int id;
    public int node_no;
    public int limit_level;
    public string name;
    public string bg;
    public string icon;
    public int min_lv;
    public int max_lv;
    public int regionType;
    public int regionCode;
};
